/*
 * Tracks the resource war mines of each server, the players occupying them and the rewards paid
 * when an occupation ends. LoadWordTreasureData reads stored mines into the shared
 * _WordTreasureData map and adds a mine for each table row a server lacks. OnUpdateTreasure takes
 * the current and previous tick times and counts each occupation down. When one ends, it mails the
 * reward, frees the player's team and pushes the changed mine to players in OpenTreasurePlayers.
 * SaveTreasure deletes and rewrites all stored mines, converting item lists to and from JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pokemon;
using PokemonBackend;

namespace Game
{
    public class WordTreasure
    {
        /// <summary>
        /// Players whose connections receive mine updates from SendTreasureNotify.
        /// </summary>
        public static List<PokemonPlayer> OpenTreasurePlayers = new List<PokemonPlayer>(); 
        /// <summary>
        /// Maps a server id to its list of mines.
        /// </summary>
        public  static Dictionary<int, List<Pokemon.Treasure>> _WordTreasureData =new Dictionary<int,List<Treasure>>();
        public static async void LoadWordTreasureData()
        {
            string sql = string.Format("select * from t_treasure where sid in({0});", string.Join(",", VeldaTec.serverIdList));
            var TreasureData = await DatabaseMysql.QueryObjectsAsync<WordTreasureDB>(sql);
            if (TreasureData != null && TreasureData.Count > 0)
            {
                for (int i = 0; i < TreasureData.Count; i++)
                {
                    var treasureData = TreasureData[i];
                    var treasure = ConvertTreasureDB(treasureData);
                    if(_WordTreasureData.ContainsKey(treasureData.sid))
                        _WordTreasureData[treasureData.sid].Add(treasure);
                    else
                    {
                        List<Pokemon.Treasure> data = new List<Treasure>();
                        data.Add(treasure);
                        _WordTreasureData[treasureData.sid] = data;
                    }
                }
            }
            // Every configured server gets a list, empty if it had no rows, before missing mines
            // are added to it.
            foreach (var server in VeldaTec.serverIdList)
            {
                List<Pokemon.Treasure> data = new List<Treasure>();
                if (!_WordTreasureData.ContainsKey(server))
                    _WordTreasureData[server] = data;
                UpdateTreasures(_WordTreasureData[server]);
            }
        }
        static Pokemon.Treasure BuildTreasure(table_资源战 value, int id)
        {
            Pokemon.Treasure treasure = new Treasure();
            treasure.ID = id;
            treasure.tID = value.ID;
            return treasure;
        }
        /// <summary>
        /// Adds one mine for each table row that has no mine with that tID. New ids continue from
        /// the highest id. With mines 1 and 2 holding tIDs 10 and 20 and table rows 10, 20 and 30,
        /// a mine with ID 3 and tID 30 is added. An empty list starts at 1.
        /// </summary>
        private static void UpdateTreasures(List<Pokemon.Treasure> datas)
        {
            var table = GameTables.资源战;
            foreach (var value in table)
            {
                int tcount = datas.Count(e => e.tID == value.ID);
                //创造最大的id
                int maxid = datas.Count > 0 ? datas.Select(e => e.ID).Max(e => e) + 1 : 1;
                if (tcount > 0)
                    continue;
                else
                    datas.Add(BuildTreasure(value, maxid));
            }
        }
        /// <summary>
        /// The elapsed time is the whole seconds between pre and now. It is subtracted once per
        /// tick from each occupation.
        /// </summary>
        public static void OnUpdateTreasure(DateTime now, DateTime pre)
        {
            for (int i = 0; i < VeldaTec.serverIdList.Length; i++)
            {
                int sid = VeldaTec.serverIdList[i];
                List<Pokemon.Treasure> treasures = new List<Treasure>();
                if (!_WordTreasureData.TryGetValue(sid,out treasures))
                {
                    EasyGame.Log.Error("资源站更新未发现的服务器id:{0}",sid);
                    continue;
                }
                for (int k = 0; k < treasures.Count; k++)
                {
                    Pokemon.Treasure wordTreasure = treasures[k];
                    if (wordTreasure.treasureItems.Count > 0)
                    {
                        for (int j = 0; j < wordTreasure.treasureItems.Count; j++)
                        {
                            TreasureItemPlayer treasure = wordTreasure.treasureItems[j];
                            int num = (int)(now - pre).TotalSeconds;
                            // Only items with a player and a team other than -1 count down. Any
                            // other item is dropped and the change is pushed.
                            if (treasure.player != null&&treasure.teamid!=-1)
                            {
                                treasure.RemainSeconds -= num;
                                treasure.ProtectSeconds -= num;
                                // Protection time stops at zero, while remaining time may go
                                // negative.
                                treasure.ProtectSeconds = Math.Max(0, treasure.ProtectSeconds);
                                // When the table row is gone the whole mine is removed. The k
                                // index steps back, so the mine after it is still handled this tick.
                                var table = GameTables.资源战.FirstOrDefault(e => e.ID == wordTreasure.tID);
                                if (table == null)
                                {
                                    //表中删除了该地图直接移除
                                    treasures.RemoveAt(k);
                                    k--;
                                    break;
                                }
                                TimeSpan span = now - treasure.StartTime;
                                double hour = span.TotalHours;
                                // An occupation ends when its time has run out, when args is 1, or
                                // when more hours than the table's Time have passed since
                                // StartTime.
                                if ((treasure.RemainSeconds <= 0 || treasure.args == 1) || hour > table.Time)
                                {
                                    // The reward is hours times Efficiency, capped at Time times
                                    // Efficiency and never below 1. With Efficiency 10 and Time 2,
                                    // half an hour gives 5, three hours give 20 and three minutes
                                    // give 1.
                                    int count = (int)(hour * table.Efficiency);
                                    count = Math.Min(count, (int)(table.Time * table.Efficiency * 1));
                                    count = Math.Max(1, count);
                                    // The attachment string is the table's Type and the count,
                                    // separated by a semicolon.
                                    PokemonPlayer.SendSystemMail(treasure.player.id, "矿洞", "您的矿洞已经采集完成，获得了这些宝藏", string.Format("{0};{1}", table.Type, count));
                                    wordTreasure.treasureItems.RemoveAt(j);  
                                    // Stepping j back makes sure the next item, which has moved
                                    // into slot j, is not skipped.
                                    j--;
                                    // The team is cleared only when GetPlayerOrEmpty returns a
                                    // player. The mail is sent either way.
                                    var player = PokemonPlayer.GetPlayerOrEmpty(treasure.player.id);
                                    if(player!=null)
                                    {
                                        var t = player._Treasure.team.FirstOrDefault(e => e != null && e.teamId == treasure.teamid);
                                        t.treasureId = 0;
                                        IGameNotifyProxy.OnTreasureTeamChange(player.Connection, t);
                                    }                                    
                                    SendTreasureNotify(wordTreasure);
                                }
                            }
                            else
                            {
                                //角色不在线或者不小心产生了bug移除该项
                                wordTreasure.treasureItems.RemoveAt(j);
                                j--;
                                SendTreasureNotify(wordTreasure);
                            }
                        }
                    }
                }
            }    
        }
        /// <summary>
        /// Returns one entry for each mine the player occupies. Each entry holds that mine and the
        /// zone of its table row.
        /// </summary>
        public static List<AllWorldTreasure> FindPlayerTreasure(PlayerKey key)
        {
            List<AllWorldTreasure> wtreasure = new List<AllWorldTreasure>();
            //先找出玩家占领的矿坑
            List<Pokemon.Treasure> treasures = _WordTreasureData[key.sid].Where(e=>e.treasureItems.FirstOrDefault(f=>f.player!=null&&f.player.id==key)!=null).ToList();
            foreach (var t in treasures)
            {
                //返回玩家的宝藏
                var table = GameTables.资源战.FirstOrDefault(e=>e.ID==t.tID);
                AllWorldTreasure A = new AllWorldTreasure();
                A.mapId = table.Zone;
                A.treasures.Add(t);
                wtreasure.Add(A);
            }
            return wtreasure;
        }
        public static Pokemon.Treasure GetTreasure(int server,int id)
        {
            return _WordTreasureData[server].FirstOrDefault(e => e.ID == id);
        }
        /// <summary>
        /// A lazy query: it runs each time the result is enumerated, against the list as it is at
        /// that moment.
        /// </summary>
        public static IEnumerable<Pokemon.Treasure> CheckTeam(PlayerKey key)
        {
            return _WordTreasureData[key.sid].Where(e => e != null && e.treasureItems.FirstOrDefault(f=>f.player!=null&&f.player.id==key)!=null);
        }
        /// <summary>
        /// Returns true when the player occupies none of the mines whose table ids belong to the
        /// zone.
        /// </summary>
        public static bool CheckPlunder(int sid,int zone, long key)
        {
            List<int> args = GameTables.GetTreasureID(zone);
            Pokemon.Treasure treasure = _WordTreasureData[sid].FirstOrDefault(e=> args.Contains(e.tID) && e.treasureItems.FirstOrDefault(p => p.player != null && p.player.id == key)!=null);
            return treasure==null;
        }
        /// <summary>
        /// For an unknown server, TryGetValue leaves lists null, so null is returned after the
        /// warning.
        /// </summary>
        public static List<Pokemon.Treasure> AllTreasure(int server)
        {
            List<Pokemon.Treasure> lists = new List<Treasure>();
            if(!_WordTreasureData.TryGetValue(server,out lists))
                EasyGame.Log.Warning("服务器:{0} 不存在矿洞!", server);
                return lists;
        }
        /// <summary>
        /// Deletes all stored rows for the configured servers first, then saves every mine in
        /// memory again. Mines removed in memory therefore disappear from storage.
        /// </summary>
        public static void SaveTreasure()
        {
            string sql = string.Format("delete from t_treasure where sid in({0});", string.Join(",", VeldaTec.serverIdList));
            DatabaseMysql.ExecuteNonQueryAsync(sql);
            for (int i = 0; i < VeldaTec.serverIdList.Length; i++)
            {
                int sid = VeldaTec.serverIdList[i];
                if (!_WordTreasureData.ContainsKey(sid))
                {
                    continue;
                }
                List<Pokemon.Treasure> datas = _WordTreasureData[sid];
                for (int j = 0; j < datas.Count; j++)
                {
                    Pokemon.Treasure data = datas[j];
                    WordTreasureDB DB = ConvertTreasure(sid,data);
                    VeldaTec.DataStorage.SaveWorldTreasure(DB);
                }
                EasyGame.Log.Debug(string.Format("保存服务器 {0} 矿洞数据完成！", sid));
            }
        }
        /// <summary>
        /// Stores the occupation items as a JSON string, which ConvertTreasureDB parses back.
        /// </summary>
        public static WordTreasureDB ConvertTreasure(int sid, Pokemon.Treasure data)
        {
            WordTreasureDB DB = new WordTreasureDB();
            DB.id = data.ID;
            DB.sid = sid;
            DB.tid = data.tID;
            DB.treasureitems = EasyGame.JSON.Serialize(data.treasureItems);
            return DB;
        }
        public static Pokemon.Treasure ConvertTreasureDB(WordTreasureDB DB)
        {
            Pokemon.Treasure data = new Treasure();
            data.ID = DB.id;
            data.tID = DB.tid;
            List<TreasureItemPlayer> items = EasyGame.JSON.Parse<List<TreasureItemPlayer>>(DB.treasureitems);
            // When parsing yields null, the mine starts with no items.
            data.treasureItems = items == null ? new List<TreasureItemPlayer>() : items;
            return data;
        }
        /// <summary>
        /// Pushes the whole mine, not only the changed item, to every listed player's connection.
        /// </summary>
        public static void SendTreasureNotify(Pokemon.Treasure treasure)
        {
            if (OpenTreasurePlayers.Count == 0)
                return;
            foreach (var p in OpenTreasurePlayers)
                IGameNotifyProxy.OnTreasureData(p.Connection, treasure);
        }
    }
}
