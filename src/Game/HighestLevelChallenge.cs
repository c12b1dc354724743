/*
 * Keeps one best-cleared-level record per configured server id in _bestInfo, loaded from the
 * t_bestlevel table and converted with ToLevelInfo. After loading, InitLevel inserts a default
 * record for each server that has no row and, if it made any, writes every record back with
 * BestLevelSave. GetBestLevelInfo reads a record, and UpdateBestLevelData persists a changed one
 * without touching the dictionary.
 */
using System;
using System.Collections.Generic;
using Backend;
using EasyGame;
using Pokemon;
using PokemonBackend;

namespace Game
{
    class HighestLevelChallenge
    {
        public static Dictionary<int, LevelInfo> _bestInfo = new Dictionary<int, LevelInfo>();

        /// <summary>
        /// 初始化最高通关关卡数据
        /// </summary>
        public static async void LoadLevelData()
        {
            String sql = String.Format("select * from t_bestlevel where sid in({0});",
                 string.Join(",", VeldaTec.serverIdList));
            List<LevelData> levelData = await DatabaseMysql.QueryObjectsAsync<LevelData>(sql);
            for (int i = 0; i < levelData.Count; i++)
            {
                LevelData level = levelData[i];
                // If several rows share one sid, the last one stays in the dictionary.
                if (_bestInfo.ContainsKey(level.sid))
                {
                    _bestInfo[level.sid] = ToLevelInfo(level);
                    continue;
                }
               
                LevelInfo info = new LevelInfo();
                
                info = ToLevelInfo(level);
                
                _bestInfo.Add(level.sid, info);
            }
            InitLevel();
        }
       
        /// <summary>
        /// 检查最高通关关卡数据
        /// </summary>
        public static void InitLevel()
        {
            bool created = false;
            foreach (var serverId in VeldaTec.serverIdList)
            {
                LevelInfo value;
                // A row with pid -2 is stored as null by ToLevelInfo; TryGetValue still succeeds
                // for it, so no default record is created, and BestLevelSave later skips it.
                if (!_bestInfo.TryGetValue(serverId, out value))
                {
                    value = new LevelInfo();
                    // The default record has pid -1, no team (pms is null) and fight value 0, with
                    // the level taken from GetLevelLimit.
                    value.bestLevel = GameTables.GetLevelLimit();
                    value.key.pid = -1;
                    value.key.sid = serverId;
                    value.fightValue = 0;
                    value.pms = null;
                    // The create call takes pms before fightValue, while UpdatePokemonLevelData
                    // takes fightValue first.
                    VeldaTec.DataStorage.CreatePokemonLevelData(serverId,value.key.pid,value.bestLevel, JSON.Serialize(value.pms),value.fightValue);
                    created = true;
                }
                _bestInfo[serverId] = value;
            }
            if (created)
                BestLevelSave();
        }

        /// <summary>
        /// 保存最高通关关卡数据
        /// </summary>
        public static void BestLevelSave()
        {
            foreach (var pair in _bestInfo)
            {
                LevelInfo info = pair.Value;
                if (info == null)
                {
                    Log.Error("不存在的服务器:{0}", pair.Key);
                    continue;
                }
                VeldaTec.DataStorage.UpdatePokemonLevelData(pair.Key, info.key.pid, info.bestLevel,
                    info.fightValue, JSON.Serialize(info.pms)); 
                Log.Debug("保存服务器 {0} 最高通关关卡数据完成!",pair.Key);
            }
        }
        public static LevelInfo ToLevelInfo(LevelData data)
        {
            LevelInfo levelInfo;
            // pid -2 maps to null; any other pid becomes a record keyed by the row's sid and pid,
            // with pms parsed from the pmids JSON column.
            if (data.pid == -2)
            {
                levelInfo =null;
            }
            else
            {
                levelInfo= new LevelInfo();
                levelInfo.key = new PlayerKey(data.sid, data.pid);
                levelInfo.bestLevel = data.level;
                levelInfo.fightValue = data.fightValue;
                levelInfo.pms = JSON.Parse<List<PmInfoData>>(data.pmids);
            }
            return levelInfo;
        }
        /// <summary>
        /// 获取最高通关关卡信息
        /// </summary>
        /// <param name="sid"></param>
        /// <returns></returns>
        public static LevelInfo GetBestLevelInfo(int sid)
        {
            LevelInfo info;
            if (!_bestInfo.TryGetValue(sid, out info))
            {
                // Returns null for an unknown sid; a sid loaded with pid -2 also yields null, but
                // without this log.
                Log.Error("not found sid in " + sid + " bestLevelInfo!");
                return null;
            }
            return info;
        }
        /// <summary>
        /// 储存最高通关关卡信息
        /// </summary>
        /// <param name="info"></param>
        /// <param name="sid"></param>
        public static void UpdateBestLevelData(LevelInfo info, int sid)
        {
            // Writes only to storage, under the given sid rather than info.key.sid.
            VeldaTec.DataStorage.UpdatePokemonLevelData(sid, info.key.pid, info.bestLevel, info.fightValue, JSON.Serialize(info.pms));
        }
    }
}
