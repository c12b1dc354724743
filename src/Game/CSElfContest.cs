/*
 * Holds the cross-server elf contest standings for the group VeldaTec.Cid in two parallel forms:
 * _CrossServerElfContest with full player snapshots, and MatchUse with just player key and score,
 * kept sorted for matching. LoadElfContest fills both from cross-server storage and seeds robot
 * entries when storage returns no list. UpdateElfContestInfo upserts one player into both,
 * optionally notifies that player, and pushes the change to storage with a new request id.
 * MatchPlayers picks opponents from MatchUse by score, then looks up their snapshots in
 * _CrossServerElfContest, so a key with no snapshot is dropped from the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Backend;
using EasyGame;
using Pokemon;
using PokemonBackend;

namespace Game
{
    public class CSElfContest
    {
        /// <summary>
        /// Replaced with a new 32-digit hex id on every UpdateElfContestInfo call and sent to
        /// storage with that change.
        /// </summary>
        public static string _RequestGuid;
        //跨服精灵大赛排行数据
        public static List<CrossServerElfInfo> _CrossServerElfContest = new List<CrossServerElfInfo>();
        /// <summary>
        /// Each entry's assists holds the player's contest score (integral); the list is resorted
        /// with PRank.Comparer4 after each change, so neighbour search in MatchPlayers works on the
        /// sorted order.
        /// </summary>
        public static Ranking<AssistInfo> MatchUse = new Ranking<AssistInfo>();

        /// <summary>
        /// 加载跨服精灵大赛数据
        /// </summary>
        public static async void LoadElfContest()
        {


            List<CrossServerElfInfo> temp = await VeldaTec.CrossServerDataStorage.GetCrossServerElfContest(VeldaTec.Cid);
            // Only a null result triggers robot seeding; an empty list is kept as it is.
            if (temp == null)
            {
                // The constant lists robot player ids separated by '|' or ';', e.g. "101|102;103"
                // gives 101, 102 and 103; a non-numeric id makes int.Parse throw.
                var robots = GameTables.Constant.CrossServerElfContestRobots.Split(new char[] { '|', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(e => int.Parse(e));

                var basescreo = GameTables.Constant.CrossServerElfContestSocre;
                var sid = VeldaTec.serverIdList[0];//机器人的服务器ID为用户的第一个服务器

                temp = new List<CrossServerElfInfo>();
                foreach (var pid in robots)
                {

                    Backend.PlayerData playerdata = await VeldaTec.DataStorage.LoadPlayer(new PlayerKey(sid, pid));
                    // A robot id with no player on the first server is logged and skipped, so
                    // fewer robots than listed may be seeded.
                    if (playerdata == null)
                    {
                        Log.Error("跨服精灵大赛机器人设置失败:{0}", VeldaTec.Cid);
                        continue;
                    }

                    var extra = new CrossServerElfExtra()
                    {
                        count = 10,
                        report = new List<PokemonBackend.BattleReport>(),
                        time = DateTime.Now
                    };

                    // Robots start at the base score with zero wins, a count of 10 and an empty
                    // report list.
                    var elfInfo = ConvertToElfInfo(sid, pid, basescreo, 0, playerdata, extra);
                    temp.Add(elfInfo);
                    // Each robot is written to cross-server storage with its own fresh request id
                    // and notify set to true.
                    VeldaTec.CrossServerDataStorage.UpdateElfContest(VeldaTec.Cid, elfInfo, Guid.NewGuid().ToString("N"), true);
                }
                
            }
            // Matching entries are built from the same list before it is published, so both start
            // in step; those of an earlier connect go.
            MatchUse.RankList.Clear();
            MatchUse.RankList.AddRange(temp.Select(e => new Pokemon.AssistInfo() { fkey = new PlayerKey(e.sid, e.pid), assists = e.integral }));//添加精灵大赛匹配数据
            MatchUse.Sort(PRank.Comparer4);
            _CrossServerElfContest = temp;
        }



        /// <summary>
        /// 获取玩家精灵大赛数据
        /// </summary>
        /// <param name="sid"></param>
        /// <param name="pid"></param>
        /// <returns></returns>
        public static CrossServerElfInfo GetPlayerElfInfo(int sid, int pid)
        {
            // Linear search over all entries; returns null when the player has no entry.
            return _CrossServerElfContest.FirstOrDefault(e => e.sid == sid && e.pid == pid);
        }


        /// <summary>
        /// 转换为精灵大赛数据
        /// </summary>
        /// <param name="sid"></param>
        /// <param name="pid"></param>
        /// <param name="integral"></param>
        /// <param name="winCount"></param>
        /// <param name="playerData"></param>
        /// <param name="extra"></param>
        /// <returns></returns>
        public static CrossServerElfInfo ConvertToElfInfo(int sid, int pid, int integral, int winCount, Backend.PlayerData playerData, CrossServerElfExtra extra)
        {
            CrossServerElfInfo info = new CrossServerElfInfo();
            // The snapshot fields are read from the player's extra data under fixed keys, while
            // sid and pid come from the arguments rather than from playerData.
            info.battleProgress = playerData.extra["battleProgress"];
            info.home = playerData.extra["home"];
            info.info = playerData.info;

            info.integral = integral;
            info.newEquips = playerData.extra["newEquips"];
            info.pid = pid;
            info.sid = sid;
            info.team = playerData.extra["team"];
            info.units = playerData.extra["units"];
            info.winCount = winCount;
            info.ElfExtra = extra;
            return info;
        }

        /// <summary>
        /// 玩家匹配精灵大赛对手
        /// </summary>
        /// <param name="pk"></param>
        /// <param name="integral"></param>
        /// <returns></returns>
        public static List<PlayerDetail> MatchPlayers(PlayerKey pk, int integral)
        {
            // Tries a score window first and falls back to rank neighbours when the window yields
            // fewer than MatchRange candidates. Returns null only when the fallback is needed and
            // the player is not in MatchUse.
            var MatchRange = GameTables.Constant.CrossServerElfContestMaxMtachCount;
            var matchPrecent = GameTables.Constant.CrossServerElfContestMtach;
            // With integral 1005 and a factor of 0.1, the offset truncates to 100, giving max 1105
            // and min 905; both bounds are excluded. A score of 0 gives an empty window, so it
            // always goes to the fallback.
            var max = integral + (int)(integral * matchPrecent);
            var min = integral - (int)(integral * matchPrecent);
            var finds = MatchUse.RankList.Where(e => e.assists < max && e.assists > min).ToList(); //匹配机器人
            if (finds.Count() < MatchRange)
            {
                Log.Warning("本次精灵大赛匹配结果少于三人!sid:{0} pid:{1} 积分:{2} cid:{3} 已进行匹配方案二", pk.sid, pk.pid, integral, VeldaTec.Cid);
                var index = MatchUse.RankList.FindIndex(e => e.fkey == pk);
                if (index == -1)
                {
                    Log.Error("当前的玩家不处于MatchUse，sid:{0} pid:{1}", pk.sid, pk.pid);
                    return null;
                }

                finds.Clear(); //清空匹配的机器人
                int CheckRange = 5; //相差5位。
                // Collects up to 5 entries on each side of the player's rank in the sorted list,
                // so at most 10 candidates; near either end of the list fewer are taken.
                for (int i = 1; i <= CheckRange; i++)
                {
                    var load = index - i;
                    var up = index + i;
                    if (load >= 0)
                    {
                        finds.Add(MatchUse.RankList[load]);
                    }
                    if (up < MatchUse.RankList.Count)
                    {
                        finds.Add(MatchUse.RankList[up]);
                    }
                }
            }
            // The window branch can include the player, so self is removed here for both branches.
            finds = finds.Where(e => e.fkey != pk).ToList();//去掉自己
            Shuffle(ref finds);
            var select = finds.Take(MatchRange).Select(e => e.fkey);

            List<PlayerDetail> details = new List<PlayerDetail>();
            foreach (var e in select)
            {
                CrossServerElfInfo elfInfo = _CrossServerElfContest.FirstOrDefault(ee => ee.sid == e.sid && e.pid == ee.pid);
                // A key without a snapshot is logged and skipped, so the result can be shorter
                // than MatchRange.
                if (elfInfo == null)
                {
                    Log.Error("出现匹配错误!sid:{0} pid:{1}", e.sid, e.pid);
                    continue;
                }
                PlayerDetail detail = Pokemon.PokemonPlayer.GetCrossServerPlayerDetail(e.sid, e.pid, elfInfo);
                
                details.Add(detail);
            }
            return details;
        }

        /// <summary>
        /// 本领主跨服精灵大赛数据改变
        /// </summary>
        /// <param name="change"></param>
        /// <param name="localnotify"></param>
        /// <param name="notify"></param>
        public static void UpdateElfContestInfo(CrossServerElfInfo change, bool localnotify = false, bool notify = true)
        {
            // Upsert by sid and pid: a new player is appended, and an existing entry is
            // overwritten field by field.
            CrossServerElfInfo data = _CrossServerElfContest.FirstOrDefault(e => e.sid == change.sid && e.pid == change.pid);
            if (data == null)
                _CrossServerElfContest.Add(change);
            else
                UpdateElfInfo(ref data, change);
            if (localnotify)
            {
                PokemonPlayer player = PokemonPlayer.GetPlayerOrEmpty(new PlayerKey(change.sid, change.pid));
                // Only players found here are notified; the notify carries the new score and the
                // report with the highest id.
                if (player != null)
                {
                    //通知当前领主返回的信息
                    int maxid = change.ElfExtra.report.Max(e => e.id);
                    var report = change.ElfExtra.report.FirstOrDefault(e => e.id == maxid);
                    Pokemon.IGameNotifyProxy.OnCrossElfContestNotify(player.Connection, new Pokemon.CrossServerElfContestNotify()
                    {
                        integral = change.integral,
                        report = new Pokemon.BattleReport(report.id, PokemonPlayer.ToPokemonPlayerInfo(report.attack), PokemonPlayer.ToPokemonPlayerInfo(report.defend), report.repotType, report.change)
                    });
                }
                
            }

            // MatchUse is updated after the list, so both hold the new score before storage is
            // told.
            UpdateMatchUse(change.sid, change.pid, change.integral);
            _RequestGuid = Guid.NewGuid().ToString("N");
            VeldaTec.CrossServerDataStorage.UpdateElfContest(VeldaTec.Cid, change, _RequestGuid, notify); 
        }

        /// <summary>
        /// 更新匹配信息
        /// </summary>
        /// <param name="sid"></param>
        /// <param name="pid"></param>
        /// <param name="integral"></param>
        private static void UpdateMatchUse(int sid, int pid, int integral)
        {
            PlayerKey pk = new PlayerKey(sid, pid);
            var matchValue = MatchUse.RankList.FirstOrDefault(e => e.fkey == pk);
            // An unknown key is appended, and a known one has its score changed in place; sorting
            // afterwards keeps neighbour search in MatchPlayers valid.
            if (matchValue == null)
                MatchUse.RankList.Add(new AssistInfo() { fkey = pk, assists = integral });
            else
                matchValue.assists = integral;
            MatchUse.Sort(PRank.Comparer4);
        }

        /// <summary>
        /// 对第一份数据进行更新赋值
        /// </summary>
        /// <param name="data"></param>
        /// <param name="update"></param>
        private static void UpdateElfInfo(ref CrossServerElfInfo data, CrossServerElfInfo update)
        {
            // Only copies between records of the same player; ElfExtra is copied as well.
            if (data.sid != update.sid || data.pid != update.pid)
            {
                Log.Error("精灵大赛无法将不匹配的值进行赋值!");
                return;
            }
            // Fields are written into the object already held in _CrossServerElfContest, so any
            // other holder of that object sees the new values.
            data.info = update.info;
            data.home = update.home;
            data.battleProgress = update.battleProgress;
            data.integral = update.integral;
            data.newEquips = update.newEquips;
            data.team = update.team;
            data.units = update.units;
            data.winCount = update.winCount;
            data.ElfExtra = update.ElfExtra;
        }

        /// <summary>
        /// 随机列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        public static void Shuffle<T>(ref List<T> data)
        {
            // Each slot swaps with an index at or after it, so all orders are equally likely.
            for (int i = 0; i < data.Count; i++)
            {
                // Next excludes its upper bound, so load lies between i and Count - 1, and the
                // last slot can only swap with itself.
                int load = PokemonPlayer.rand.Next(i, data.Count);
                T t = data[i];
                data[i] = data[load];
                data[load] = t;
            }
        }


        /// <summary>
        /// 添加战报
        /// </summary>
        /// <param name="repots"></param>
        /// <param name="attack"></param>
        /// <param name="defend"></param>
        /// <param name="repotType"></param>
        /// <param name="change"></param>
        /// <returns></returns>
        public static List<PokemonBackend.BattleReport> AddBattleReport(List<PokemonBackend.BattleReport> repots, PokemonBackend.PlayerInfo attack, PokemonBackend.PlayerInfo defend, int repotType, int change = 0)
        {
            // A null or empty input starts a new list whose first report has id 1; callers must
            // keep the returned list, since in this case it is not the one passed in.
            if (repots == null || repots.Count == 0)
            {
                repots = new List<PokemonBackend.BattleReport>();
                repots.Add(new PokemonBackend.BattleReport(1, attack, defend, repotType, change));
            }
            else
            {
                // The next id is one more than the largest, e.g. ids 5, 6, 7 give 8, even after
                // older reports were removed.
                int maxid = repots.Max(e => e.id) + 1;
                repots.Add(new PokemonBackend.BattleReport(maxid, attack, defend, repotType, change));
                // Keeps the newest 20 by dropping from the front: with 23 reports, the first 3 are
                // removed.
                if (repots.Count > 20)
                {
                    repots.RemoveRange(0, repots.Count - 20);
                }
            }
            return repots;
        }
    }
}
