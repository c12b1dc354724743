/*
 * Runs background polling loops for the game service and keeps per-server activity state in
 * memory. Once a minute, for each server id, it reads activity rows from MySQL, handles ended
 * ones, resets data for newly due ones, marks them begun and publishes the active list to players.
 * Every two minutes it rebuilds the mute and ban tables, and once a minute it flushes.
 * SystemActivity holds one shared record per server id, created on demand by Alloc, filled by Load
 * and written back by Save under a string key. Only the "firstGroupon" key is read or written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EasyGame;
using Backend;

namespace Game
{
    partial class VeldaTec : GameServiceBase, ICmdLine,
                               Backend.IDataStorageNotify,
                               PokemonBackend.IPokemonCrossServerNotify,
                               Pokemon.IGameServiceImpl
    {
        /// <summary>
        /// Compared against ActivityData.type in the switch of UpdateActivities to choose which
        /// per-server data to reset when an activity starts.
        /// </summary>
        const int FirstGrouponActivityType = 117;
        const int YuanYuanActivityType = 121;
        const int ConsumptionActivityType = 123;
        const int SevenCompetitionActivityType = 138;

        #region UpdateActivity
        /// <summary>
        /// Endless loop that never returns. Failures inside one pass are logged and the loop goes
        /// on, and when DataStorage is null the pass is skipped but the delay still runs.
        /// </summary>
        async void UpdateActivities()
        {
            while (true)
            {
                if (DataStorage != null)
                {
                    try
                    {
                        foreach (var sid in serverIdList)
                        {
                            // One timestamp is shared by the three queries and the closing UPDATE,
                            // so all of them judge the same start/end window.
                            var now = System.DateTime.Now;
                            // Ready means state 0 inside the window, begun means state 1 inside
                            // it, and ended means state 1 with start after now or end before now.
                            var readyActivities = await DatabaseMysql.QueryObjectsAsync<ActivityData>("select * FROM t_activities WHERE state=@p0 AND start<@p1 AND end>@p1 and sid=@p2;", 0, now, sid);
                            var beginActivities = await DatabaseMysql.QueryObjectsAsync<ActivityData>("select * FROM t_activities WHERE state=@p0 AND start<@p1 AND end>@p1 and sid=@p2; ", 1, now, sid);
                            var endActivities = await DatabaseMysql.QueryObjectsAsync<ActivityData>("select * FROM t_activities WHERE state=@p0 AND (start>@p1 OR end<@p1) and sid=@p2; ", 1, now, sid);
                            if(endActivities.Count > 0)
                                await HandleEndActivities(sid, endActivities, now);
                            // Ready and begun rows together make the server's current activity
                            // list, which is passed to LoadEventReward and then converted into the
                            // player-facing list.
                            var activities = readyActivities.Concat(beginActivities).ToList();
                            await LoadEventReward(sid, activities, false);
                            var pList = activities.Select(a => Pokemon.ExtMethods.ToActivity(a)).ToList();
                            // Ready rows are taken again from the merged list by state 0, after
                            // LoadEventReward has run.
                            readyActivities = activities.Where(a => a.state == 0).ToList();
                            if (readyActivities.Count > 0)
                            {
                                // Each newly due activity resets its per-server data before the
                                // rows are marked begun. Types not listed in the switch need no
                                // reset and pass through unchanged.
                                for (int i = 0, count = readyActivities.Count; i < count; i++)
                                {
                                    switch (readyActivities[i].type)
                                    {
                                        case FirstGrouponActivityType:
                                            // For the first-groupon type, recharge is zeroed and
                                            // the pid list emptied, then the record is persisted
                                            // and pushed to that server's online players.
                                            var sActivity = SystemActivity.Alloc(sid);
                                            sActivity._firstGroupon.recharge = 0;
                                            sActivity._firstGroupon.pids = new List<int>();
                                            await SystemActivity.Save(sid, "firstGroupon");
                                            sActivity.BroadcastSFirstGroupon(sid);
                                            break;
                                        case YuanYuanActivityType:
                                            await Pokemon.PRankServer.ClearYuanYuan(sid);
                                            break;
                                        case ConsumptionActivityType:
                                            await Pokemon.PRankServer.ClearConsumption(sid, readyActivities[i].p0);
                                            break;
                                        case SevenCompetitionActivityType:
                                            await Pokemon.PRankServer.ClearSevenCompetition(sid);
                                            break;
                                    }
                                }
                                // A bulk update moves every state-0 row in the window for this sid
                                // to state 1, using the same timestamp, so the same rows are not
                                // treated as ready on the next pass.
                                await DatabaseMysql.ExecuteSQLAsync("UPDATE t_activities SET state=@p0 WHERE state=@p1 AND start<@p2 AND end>@p2 and sid=@p3;", 1, 0, now, sid);
                            }
                            Pokemon.PokemonPlayer.SetServerActivities(sid, pList);
                            // Event data is cleared only on a pass where at least one activity
                            // began.
                            if(readyActivities.Count > 0)
                                ClearEventData(sid);
                        }
                    }
                    catch (Exception ex)
                    {
                        EasyGame.Log.Error("UpdateAcitivites:message:{0}", ex.Message);
                    }
                }
                // 60000 ms gives one pass per minute.
                await Context.Delay(60000);
            }
        }
        #endregion

        #region Ban
        async void UpdateBanList()
        {
            while (true)
            {
                try
                {
                    var list = await DatabaseMysql.QueryObjectsAsync<BanData>("select * from `t_player_ban`;");
                    // banType 1 rows become mutes and banType 2 rows become bans, keyed by
                    // PlayerKey cast to long. A repeated sid/pid within one type makes
                    // ToDictionary throw, and then the old tables stay in place.
                    var mlist = list.Where(e => e.banType == 1).ToDictionary(e => (long)new PlayerKey(e.sid, e.pid));
                    var blist = list.Where(e => e.banType == 2).ToDictionary(e => (long)new PlayerKey(e.sid, e.pid));
                    // Both tables are swapped by reference rather than edited, so a reader sees
                    // either the old dictionary or the new one.
                    Pokemon.PokemonPlayer._playerMutes = mlist;
                    Pokemon.PokemonPlayer._playerBans = blist;
                }
                catch (Exception e)
                {
                    Log.Error("UpdateBanList:{0}\n{1}", e.Message, e.StackTrace);
                }
                // 120 * 1000 ms is two minutes between reloads.
                await Context.Delay(120 * 1000);
            }
        }


        #endregion

        /// <summary>
        /// Calls Flush once a minute. There is no try/catch here.
        /// </summary>
        async void FlushLoop()
        {
            while (true)
            {
                Flush();
                await Context.Delay(60000);
            }
        }

        public enum ShopType : int
        {
            神奇商店 = 1,
            神兽商店 = 2,
        }
    }


    #region ExtraPokemonSave
    [System.Serializable]
    public class ExtraPokemonSave
    {
        public string units;
        public string items;
        public string ext;
        public string equips;
        public string team;
        public string newEquips;
        public string pvpInfo;
        public string petPvpInfo;
        public string home;
        public string battleProgress;
        public string throne;
    }

    [System.Serializable]
    public class RestoreDB
    {
        public int id;
        public int sid;
        public int pid;
        public string info;
        public string extra;
        public DateTime point;
    }
    #endregion

    #region SystemActivity
    public class SystemActivityData
    {
        public int sid;
        public string key;
        public string value;
    }
    public class EventRankData
    {
        public int sid;
        public int pid;
        public int rank;
        public int value;
    }
    public class SystemActivity
    {
        /// <summary>
        /// Shared map from server id to its record. Load replaces it, and Alloc creates it when it
        /// is still null.
        /// </summary>
        public static Dictionary<int, SystemActivity> _sActivities;

        private int _sid;
        /// <summary>
        /// Builds a fresh dictionary, so records allocated before this call are dropped. Rows are
        /// grouped by sid, and a non-empty firstGroupon JSON value replaces the default object.
        /// Servers without rows get a record only later, through Alloc.
        /// </summary>
        public async static Task Load()
        {
            _sActivities = new Dictionary<int, SystemActivity>();
            var sids = string.Join(",", VeldaTec.serverIdList);
            var sql = string.Format("select * from t_system_activity where sid in({0});", sids);
            var datas = await DatabaseMysql.QueryObjectsAsync<SystemActivityData>(sql);
            var groups = from d in datas
                         group d by d.sid into dg
                         select dg;

            foreach (var group in groups)
            {
                var sActivities = SystemActivity.Alloc(group.Key);
                foreach (var data in group)
                {
                    if (data.key == "firstGroupon")
                    {
                        if (!string.IsNullOrEmpty(data.value)) sActivities._firstGroupon = JSON.Parse<Pokemon.SFirstGroupon>(data.value);
                    }
                }
            }
        }
        /// <summary>
        /// REPLACE INTO inserts the row or overwrites the one that collides on a unique key, so
        /// saving again keeps a single row.
        /// </summary>
        static string updateSql = "replace into t_system_activity values(@p0,@p1,@p2);";
        /// <summary>
        /// Only the "firstGroupon" key produces JSON. Any other key leaves json null, and nothing
        /// is written.
        /// </summary>
        public async static Task Save(int sid, string key)
        {
            var sActivities = SystemActivity.Alloc(sid);
            var json = (string)null;
            if (key == "firstGroupon")
            {
                json = JSON.Serialize(sActivities._firstGroupon);
            }


            if (!string.IsNullOrEmpty(json))
            {
                await DatabaseMysql.ExecuteSQLAsync(updateSql, sid, key, json);
            }
        }

        /// <summary>
        /// Returns the existing record for sid or creates and registers a new one, so callers
        /// always get a record.
        /// </summary>
        public static SystemActivity Alloc(int sid)
        {
            if (_sActivities == null)
                _sActivities = new Dictionary<int, SystemActivity>();
            if (_sActivities.ContainsKey(sid))
                return _sActivities[sid];
            var a = new SystemActivity();
            a._sid = sid;
            _sActivities.Add(sid, a);
            return a;
        }
        public static Pokemon.SystemEventData GetSystemEventData(int sid)
        {
            var sys = SystemActivity.Alloc(sid);
            var data = new Pokemon.SystemEventData();
            // The same _firstGroupon object is handed out, not a copy.
            data.firstGroupon = sys._firstGroupon;

            return data;
        }

        /// <summary>
        /// Enumerates _sActivities directly, so Load or Alloc must have run first. While
        /// first-groupon is active it empties only the pid list, keeps recharge, and saves. A
        /// failure on one server is logged and the loop moves on to the next.
        /// </summary>
        public static async Task NewDay()
        {
            foreach (var item in _sActivities)
            {
                var sid = item.Key;
                var sActivity = item.Value;
                try
                {
                    if (Pokemon.PokemonPlayer.HasActivity(sid, Pokemon.ActivityType.firstGroupon))
                    {
                        var firstGroupon = sActivity._firstGroupon;
                        firstGroupon.pids = new List<int>();
                        await Save(sid, "firstGroupon");
                    }
                }
                catch (Exception e)
                {
                    EasyGame.Log.Error("{0}\n{1}\nsid:{2}", e.Message, e.StackTrace, sid);
                }
            }
        }
        public static async Task Update(DateTime pre, DateTime now)
        {
            // Keys are copied into an array before the loop, so the dictionary can change while it
            // runs.
            var keys = _sActivities.Keys.ToArray();
            for (int i = 0, length = keys.Length; i < length; i++)
            {
                var sid = keys[i];
                var sActivity = _sActivities[sid];
                try
                {
                }
                catch (Exception e)
                {
                    EasyGame.Log.Error("{0}\n{1},sid:{2}", e.Message, e.StackTrace, sid);
                }
            }
        }

        public void BroadcastSFirstGroupon(int sid)
        {
            try
            {
                // Sends to every connected player whose key carries this sid. Send errors are
                // logged by message only.
                EasyGame.Connection connection = User.Multicast(Pokemon.PokemonPlayer.AllPlayers.Where(u => u.Key.sid == sid).Select(u => u.ID).ToList());
                Pokemon.IGameNotifyProxy.OnSFirstGroupon(connection, _firstGroupon);
            }
            catch (Exception ex)
            {
                EasyGame.Log.Error("{0}", ex.Message);
            }
        }
        /// <summary>
        /// Starts as an empty object. Load replaces it when stored JSON exists.
        /// </summary>
        public Pokemon.SFirstGroupon _firstGroupon = new Pokemon.SFirstGroupon();

    }
    #endregion

    #region BanData
    /// <summary>
    /// Row of t_player_ban. UpdateBanList reads banType 1 as a mute and 2 as a ban, and ignores
    /// every other value.
    /// </summary>
    public class BanData
    {
        public int sid;
        public int pid;
        public int banType;
        public string banReason;
        public DateTime releaseTime;
        public DateTime time;
    }
    #endregion
}
