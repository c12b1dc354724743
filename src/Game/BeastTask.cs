/*
 * Keeps one exchange-shop record per configured server id in _beastInfo, filled from the
 * t_beast_task table and completed with fresh week-1 records for servers that have no row.
 * LoadBeastTaskData converts the loaded rows with ToBeastInfo and then calls InitBeast. InitBeast
 * builds each missing record with RefreshBeastTask, inserts it in storage and, if it made any,
 * writes every record back through BeastTaskSave. Other code reads a record with GetBeastTaskInfo
 * and persists a changed one with UpdateBeastTaskData, which writes storage only and leaves the
 * dictionary as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;
using Pokemon;
using PokemonBackend;

namespace Game
{
    internal class BeastTask
    {
        /// <summary>
        /// Keyed by server id; after InitBeast every id in VeldaTec.serverIdList has a non-null
        /// entry.
        /// </summary>
        public static Dictionary<int, BeastTaskInfo> _beastInfo = new Dictionary<int, BeastTaskInfo>();

        /// <summary>
        /// 加载神兽任务数据
        /// </summary>
        public static async void LoadBeastTaskData()
        {
            // The id list is joined into the IN clause, e.g. servers 1 and 5 give "sid in(1,5)".
            String sql = String.Format("select * from t_beast_task where sid in({0});",
                 string.Join(",", VeldaTec.serverIdList));
            List<BeastTaskData> beastData = await DatabaseMysql.QueryObjectsAsync<BeastTaskData>(sql);
            for (int i = 0; i < beastData.Count; i++)
            {
                BeastTaskData beast = beastData[i];
                // If the table holds several rows for one sid, the later row replaces the earlier
                // one.
                if (_beastInfo.ContainsKey(beast.sid))
                {
                    _beastInfo[beast.sid] = ToBeastInfo(beast);
                    continue;
                }

                BeastTaskInfo info = new BeastTaskInfo();

                info = ToBeastInfo(beast);

                _beastInfo.Add(beast.sid, info);
            }
            InitBeast();
        }

        /// <summary>
        /// 检查神兽数据存在与否
        /// </summary>
        public static void InitBeast()
        {
            bool created = false;
            foreach (var serverId in VeldaTec.serverIdList)
            {
                BeastTaskInfo value;
                // Only servers with no loaded row get a new record; existing ones are written back
                // unchanged at the bottom of the loop.
                if (!_beastInfo.TryGetValue(serverId, out value))
                {
                    DateTime time = DateTime.Now;
                    value = new BeastTaskInfo();
                    value.sid = serverId;
                    value.week = 1;
                    // week and taskWeek start at 1, so the style-1 shop items come from index 0 of
                    // each pool.
                    value.items = RefreshBeastTask(value.week);
                    value.taskWeek = 1;
                    value.freshTime = time;

                    // The new row is inserted here, and the later BeastTaskSave rewrites it
                    // together with the records of all other servers.
                    VeldaTec.DataStorage.CreatePokemonBeastData(value.sid,
                        value.week, JSON.Serialize(value.items), value.freshTime, value.taskWeek);
                    created = true;
                }
                _beastInfo[serverId] = value;
            }
            if (created)
                BeastTaskSave();
        }
        /// <summary>
        /// 格式化data
        /// </summary>
        /// <param name="data">获取的data数据</param>
        /// <returns></returns>
        public static BeastTaskInfo ToBeastInfo(BeastTaskData data)
        {
            BeastTaskInfo info = new BeastTaskInfo
            {
                sid = data.sid,
                week = data.week,
                items = JSON.Parse<List<Item>>(data.item),
                freshTime = data.lastTime,
                taskWeek = data.taskWeek
            };
            return info;
        }
        /// <summary>
        /// 刷新神兽任务兑换的物品
        /// </summary>
        /// <returns></returns>
        public static List<Item> RefreshBeastTask(int weak)
        {
            List<Item> _items = new List<Item>();
            List<table_神兽任务活动兑换商店> Hitm1 = (from n in GameTables.神兽任务活动兑换商店
                                                     where n.refreshStyle == 1
                                                     select n).ToList();
            List<table_神兽任务活动兑换商店> Hitm2 = (from n in GameTables.神兽任务活动兑换商店
                                                     where n.refreshStyle == 2
                                                     select n).ToList();
            List<table_神兽任务活动兑换商店> Hitm3 = (from n in GameTables.神兽任务活动兑换商店
                                                     where n.refreshStyle == 3
                                                     select n).ToList();
            //刷新方式1：某一周固定刷新  
            for (int i = 0; i < Hitm1.Count; i++)
            {
                // weak is 1-based: for weak 3 each style-1 row contributes parseItem[2], so weak
                // must not exceed the size of any style-1 pool.
                _items.Add(Hitm1[i].parseItem[weak - 1]);//weak为第几周
            }
            //刷新方式2：每周随机刷新
            for (int j = 0; j < Hitm2.Count; j++)
            {
                int iRange = Hitm2[j].parseItem.Count();
                // The upper bound of Next is exclusive, so with 4 items PRange is 0 to 3.
                int PRange = PokemonPlayer.rand.Next(0, iRange);
                _items.Add(Hitm2[j].parseItem[PRange]);
            }
            //刷新方式3：每周一直刷新,
            for (int n = 0; n < Hitm3.Count; n++)
            {
                _items.Add(Hitm3[n].parseItem[0]);//随机池只有1个
            }
            return _items;
        }
        /// <summary>
        /// 保存神兽任务数据
        /// </summary>
        public static void BeastTaskSave()
        {
            foreach (var pair in _beastInfo)
            {
                BeastTaskInfo info = pair.Value;
                // A null value is logged and skipped instead of being written.
                if (info == null)
                {
                    Log.Error("不存在的服务器:{0}", pair.Key);
                    continue;
                }
                VeldaTec.DataStorage.UpdatePokemonBeastData(pair.Key, info.week,
                    JSON.Serialize(info.items), info.freshTime, info.taskWeek);
                Log.Debug("保存服务器 {0} 神兽任务数据完成!", pair.Key);
            }
        }
        /// <summary>
        /// 获取神兽任务信息
        /// </summary>
        /// <param name="sid"></param>
        /// <returns></returns>
        public static BeastTaskInfo GetBeastTaskInfo(int sid)
        {
            BeastTaskInfo info;
            if (!_beastInfo.TryGetValue(sid, out info))
            {
                // Callers get null for an unknown sid and must check for it.
                Log.Error("not found sid in " + sid + " beastTaskInfo!");
                return null;
            }
            return info;
        }
        /// <summary>
        /// 更新神兽任务信息
        /// </summary>
        /// <param name="info"></param>
        /// <param name="sid"></param>
        public static void UpdateBeastTaskData(BeastTaskInfo info, int sid)
        {
            // Writes only to storage; _beastInfo keeps whatever object it already holds, which is
            // the same instance when the caller got it from GetBeastTaskInfo.
            VeldaTec.DataStorage.UpdatePokemonBeastData(sid, info.week, JSON.Serialize(info.items), info.freshTime, info.taskWeek);
        }
    }
}
