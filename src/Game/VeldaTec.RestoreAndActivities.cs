/*
 * Server-side game actions and admin restore commands. The thin public methods forward player
 * requests to the matching PokemonPlayer method and return its result unchanged. CreateRestoreBack
 * saves a player's info and selected extra data into a per-name `t_restoreBack_` table.
 * CallBackRestore reads that table back and replays each row through RestorePlayerPoint.
 * AllPlayersRestore and PlayersRestore pick snapshots from t_restore_storage within a time window
 * and replay them the same way. The activity helpers load ongoing and expired activities per
 * server, mark expired ones Ended, hand out end-of-activity rewards and clear per-player event
 * data.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Backend;
using EasyGame;
using Pokemon;
using PokemonBackend;
#endregion

namespace Game
{
    // 服务器基本功能
    internal partial class VeldaTec : GameServiceBase, ICmdLine, IDataStorageNotify, IPokemonCrossServerNotify, IGameServiceImpl
    {
        /// <summary>
        /// Like the other forwarding methods down to ReplenishSign, this adds no checks of its own,
        /// so validation and result codes come entirely from the PokemonPlayer method it calls.
        /// </summary>
        public BeastTaskRet GetBeastTaskInfo(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetBeastTaskInfo();
        }

        public GetMailItemRet BuyBeastShop(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.BuyBeastShop(id);
        }

        public GetMailItemRet GetBeastQuestReward(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetBeastQuestReward(id);
        }

        public BattleEndRet AutoPassLevel(PokemonPlayer pokemonPlayer, int level)
        {
            return pokemonPlayer.AutoPassLevel(level);
        }

        public GetMailItemRet GetMissionQuestReward(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetMissionQuestReward(id);
        }

        public GashaponRet SuperGashapon(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.SuperGashapon(index);
        }

        /// <summary>
        /// The player-side method is spelled GetELfTask and is called exactly as written.
        /// </summary>
        public List<ElfTaskRet> GetElfTask(PokemonPlayer pokemonPlayer)
        {

            return pokemonPlayer.GetELfTask();
        }
        public GetMailItemRet GetElfTaskReward(PokemonPlayer pokemonPlayer, int taskId,
            List<int> pmids)
        {

            return pokemonPlayer.GetElfTaskReward(taskId, pmids);
        }
        /// <summary>
        /// The cross-server contest calls below only forward to the player, so apply, match, battle
        /// start, battle end and count purchases are sequenced by the player object, not here.
        /// </summary>
        public CrossServerElfContestRet ApplyCrossServerElfContest(PokemonPlayer pokemonPlayer)
        {

            return pokemonPlayer.ApplyCrossServerElfContest();
        }

        public BattleStartRet StartCrossServerElfContestBattle(PokemonPlayer pokemonPlayer, PlayerKey pk)
        {

            return pokemonPlayer.StartCrossServerElfContestBattle(pk);
        }

        public List<PlayerDetail> MatchElfContestPlayers(PokemonPlayer pokemonPlayer)
        {

            return pokemonPlayer.MatchElfContestPlayers();
        }
        public CrossServerElfContestRet EndBttleElfContest(PokemonPlayer pokemonPlayer, bool win)
        {

            return pokemonPlayer.EndBttleElfContest(win);
        }
        public int BuyBttleElfContestCount(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.BuyBttleElfContestCount();
        }

        public bool InitDonate(PokemonPlayer pokemonPlayer, Item donateItem)
        {

            return pokemonPlayer.InitDonate(donateItem);
        }

        /// <summary>
        /// Unlike the other forwarders, this awaits the player's asynchronous donation, so callers
        /// get the mail result only after that task completes.
        /// </summary>
        public async Task<GetMailItemRet> DonateOther(PokemonPlayer pokemonPlayer, PlayerKey playerKey, Item donateItem)
        {

            return await pokemonPlayer.DonateOther(playerKey, donateItem);
        }
        public GetMailItemRet ReplenishSign(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.ReplenishSign();
        }
        /// <summary>
        /// Returns false without touching the database when there is no player data, or when none
        /// of the copied extra keys or PvP records exist. Otherwise it writes one row keyed by the
        /// player's sid and pid.
        /// </summary>
        public static async Task<bool> CreateRestoreBack(PlayerData data, string guild)
        {
            if (data == null)
            {
                return false;
            }
            var extra = new Dictionary<string, string>();
            var pk = data.id;
            var pvp = PRankServer.GetPokemonPvPInfo(pk);
            var petPvp = PRankServer.GetPokemonPetPvPInfo(pk);
            // Each guild value gets its own table, created on first use. Backticks in the name are
            // doubled so it stays inside the quoted identifier, and a null guild yields the bare
            // prefix. The composite primary key allows one row per player per table, so a second
            // insert for the same sid and pid hits the key constraint.
            var sql =
                string.Format(
                    "CREATE TABLE IF NOT EXISTS `t_restoreBack_{0}` (\r\n  `sid` int(11) not NULL,\r\n  `pid` int(11) not NULL,\r\n  `info` json not null,\r\n  `extra` json not null,\r\n  PRIMARY KEY(`sid`,`pid`)\r\n) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4;\r\nINSERT INTO `t_restoreBack_{0}` (sid,pid,info,extra) VALUES(@p0,@p1,@p2,@p3)",
                    (guild ?? string.Empty).Replace("`", "``"));
            if (data == null || data.extra == null)
            {
                EasyGame.Log.Error("restore fail,the playerdata is null!");
                return false;
            }
            // Only these named extra sections are copied; any other keys in data.extra are left
            // out of the backup.
            if (data.extra.ContainsKey("items")) extra.Add("items", data.extra["items"]);
            if (data.extra.ContainsKey("units")) extra.Add("units", data.extra["units"]);
            if (data.extra.ContainsKey("team")) extra.Add("team", data.extra["team"]);
            if (data.extra.ContainsKey("throne")) extra.Add("throne", data.extra["throne"]);
            if (data.extra.ContainsKey("home")) extra.Add("home", data.extra["home"]);
            if (data.extra.ContainsKey("battleProgress"))
                extra.Add("battleProgress", data.extra["battleProgress"]);
            if (data.extra.ContainsKey("equips")) extra.Add("equips", data.extra["equips"]);
            if (data.extra.ContainsKey("ext")) extra.Add("ext", data.extra["ext"]);
            if (data.extra.ContainsKey("newEquips")) extra.Add("newEquips", data.extra["newEquips"]);
            // The PvP records come from the rank server, not from PlayerData, and are stored as
            // serialized JSON strings inside the extra JSON.
            if (pvp != null)
            {
                extra.Add("pvpInfo", JSON.Serialize(pvp));
            }
            if (petPvp != null)
            {
                extra.Add("petPvpInfo", JSON.Serialize(petPvp));
            }
            // With no copied sections and no PvP records there is nothing worth restoring, so no
            // row is written.
            if (extra.Count == 0)
            {
                EasyGame.Log.Error("restore fail,the playerdata extra is null");
                return false;
            }
           
            var info = JSON.Serialize(data.info);
            // The values go in as parameters @p0..@p3 in the column order sid, pid, info, extra.
            await DatabaseMysql.ExecuteSQLAsync(sql,
                new object[] { pk.sid, pk.pid, info, JSON.Serialize(extra) });

            return true;
        }

        async Task ICmdLine.AllPlayersRestore(int sid, string type, string point, string callBackName)
        {
            // Replacing '&' with a space lets a command pass a date and time as one token that
            // DateTime.TryParse can read.
            point = point.Replace('&', ' ');
            // The first part is the upper bound (before) and the second the lower bound (later),
            // separated by '|' or ';'.
            string[] pts = point.Split(new char[] { '|', ';' }, StringSplitOptions.RemoveEmptyEntries);
            DateTime before, later;
            // The window must be non-empty: later has to be strictly earlier than before, or the
            // command is rejected.
            if (pts.Length < 2 || !DateTime.TryParse(pts[0], out before) || !DateTime.TryParse(pts[1], out later) ||
                later >= before)
            {
                Log.Warning("point is error");
                return;
            }

            var sql =
                string.Format("SELECT *  FROM t_restore_storage a,(SELECT MAX(id) AS maxid,pid,sid FROM t_restore_storage p where p.`point`<'{0}' and p.`point`>'{1}' and sid={2} GROUP BY pid,sid) t where a.id=t.maxid and a.pid=t.pid and a.sid=t.sid;",
                    before.ToString("yyyy-MM-dd HH:mm:ss"), later.ToString("yyyy-MM-dd HH:mm:ss"), sid);
            EasyGame.Log.Error(sql);
            // For every player of the server, the inner query keeps the highest id whose point
            // lies strictly between the two bounds. The join then returns that single newest
            // snapshot row per player.
            var db = await DatabaseMysql.QueryObjectsAsync<RestoreDB>(
                "SELECT *  FROM t_restore_storage a,(SELECT MAX(id) AS maxid,pid,sid FROM t_restore_storage p where p.`point`<@p0 and p.`point`>@p1 and sid=@p2 GROUP BY pid,sid) t where a.id=t.maxid and a.pid=t.pid and a.sid=t.sid;",
                new object[]
                {
                    before.ToString("yyyy-MM-dd HH:mm:ss"), later.ToString("yyyy-MM-dd HH:mm:ss"), sid
                });
            if (db == null || db.Count == 0)
            {
                EasyGame.Log.Warning("not found restore data for sid:{0}", sid);
                return;
            }
            // Each matched player's newest snapshot is replayed with the type and callback name
            // given to the command.
            foreach (var py in db)
            {
                RestorePlayerPoint(py, type, callBackName);
            }

        }

        /// <summary>
        /// Reads back a table written by CreateRestoreBack under the same name and replays every
        /// saved row.
        /// </summary>
        async Task ICmdLine.CallBackRestore(string callBackName)
        {
            if (string.IsNullOrEmpty(callBackName))
            {
                EasyGame.Log.Warning("callBackName is null");
                return;
            }
            // Backticks are doubled as in CreateRestoreBack, so the same name resolves to the same
            // table.
            string sql = string.Format("select * from `t_restoreBack_{0}`", callBackName.Replace("`", "``"));
            var db = await DatabaseMysql.QueryObjectsAsync<RestoreDB>(sql);
            if (db == null || db.Count == 0)
            {
                EasyGame.Log.Warning("not found restoreCallBack!");
                return;
            }
            foreach (var py in db)
            {
                // Rows from the backup table are replayed with the fixed type "10" and the extra
                // true flag, unlike the snapshot-based commands.
                RestorePlayerPoint(py, "10", callBackName, true);
            }


        }

        /// <summary>
        /// pks lists players as "sid;pid" pairs joined by '|'. For example, "3;1001|3;1002"
        /// restores two players of server 3.
        /// </summary>
        async Task ICmdLine.PlayersRestore(string pks, string type, string point, string callBackName)
        {
            if (string.IsNullOrEmpty(pks) || string.IsNullOrEmpty(point))
            {
                EasyGame.Log.Warning("pks is null!");
                return;
            }
            point = point.Replace('&', ' ');
            string[] pts = point.Split(new char[] { '|', ';' }, StringSplitOptions.RemoveEmptyEntries);
            DateTime before, later;
            // Unlike AllPlayersRestore, the order of the two bounds is not checked here; reversed
            // bounds make the query find no rows.
            if (pts.Length < 2 || !DateTime.TryParse(pts[0], out before) || !DateTime.TryParse(pts[1], out later))
            {
                Log.Warning("point is error");
                return;
            }
            // Malformed entries are logged and skipped, so one bad pair does not stop the
            // remaining players.
            var pkStrs = pks.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var pkStr in pkStrs)
            {
                if (pkStr.IndexOf(';') == -1)
                {
                    EasyGame.Log.Warning("部分源串不正确:{0}", pkStr);
                    continue;
                }
                string[] args = pkStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (args.Length < 2)
                {
                    EasyGame.Log.Warning("部分源串不正确:{0}", pkStr);
                    continue;
                }
                int sid;
                int pid;
                // Both parts must parse as integers; for example, "3;abc" is skipped with a
                // warning.
                if (!int.TryParse(args[0], out sid) || !int.TryParse(args[1], out pid))
                {
                    EasyGame.Log.Warning("当前不存在的玩家key:{0}", pkStr);
                    continue;
                }

                // The subquery takes the newest id for this player with point strictly between the
                // bounds, and the outer query fetches that row.
                var db = await DatabaseMysql.QueryObjectsAsync<RestoreDB>(
                    "select * from t_restore_storage where sid=@p0 and pid=@p1 and id= (SELECT id FROM t_restore_storage where sid=@p0 and pid=@p1 and point<@p2 and point>@p3 order by id desc limit 1);",
                    new object[] { sid, pid, before, later });
                if (db == null || db.Count == 0)
                {
                    EasyGame.Log.Warning("not found restore data for player{{sid:{0} pid:{1}}}", sid, pid);
                    continue;
                }
                // Players are restored one at a time, each awaited before the next entry is
                // parsed.
                await RestorePlayerPoint(db[0], type, callBackName);
            }
            Log.Info("局部回档成功!");
        }

        void IDataStorageNotify.OnActivities(List<ActivityData> newActivities, List<ActivityData> currentActivities, List<ActivityData> endedActivities)
        {
            EasyGame.Log.Error("OnActivities:not implemented");
        }
        /// <summary>
        /// For each configured server, loads rewards for both still-running and expired activities.
        /// Only the running ones are published to PokemonPlayer.
        /// </summary>
        private async Task FirstLoadActivities(DateTime now)
        {
            for (int i = 0, length = serverIdList.Length; i < length; i++)
            {
                int sid = serverIdList[i];
                // Running means marked OnGoing with now strictly between start and end.
                var currActivities =
                       await
                           DatabaseMysql.QueryObjectsAsync<ActivityData>(
                               "select * FROM t_activities WHERE state=@p0 AND start<@p1 AND end>@p1 and sid=@p2; ",
                               new object[] { (int)ActivityState.OnGoing, now, sid });
                // These rows are still marked OnGoing but now falls outside their start/end range.
                // This query only reads them; it does not change their state.
                var endActivities =
                    await
                        DatabaseMysql.QueryObjectsAsync<ActivityData>(
                            "select * FROM t_activities WHERE state=@p0 AND (start>@p1 OR end<@p1) and sid=@p2; ",
                            new object[] { (int)ActivityState.OnGoing, now, sid });

                await LoadEventReward(sid, currActivities, true);
                await LoadEventReward(sid, endActivities, true);
                // Each row is converted to an Activity, and the resulting list becomes the
                // server's activity set.
                List<Activity> cur = currActivities.Select(e => e.ToActivity()).ToList();
                PokemonPlayer.SetServerActivities(sid,cur);
            }
        }
        /// <summary>
        /// The UPDATE uses the same window test as the expired-activity query in
        /// FirstLoadActivities, so those rows move from OnGoing to Ended before rewards are loaded
        /// and handed out.
        /// </summary>
        private async Task HandleEndActivities(int sid, List<ActivityData> endActivities, DateTime now)
        {
            await DatabaseMysql.ExecuteSQLAsync("UPDATE t_activities SET state=@p0 WHERE state=@p1 AND (start>@p2 OR end<@p2) and sid=@p3;", new object[] { (int)ActivityState.Ended, (int)ActivityState.OnGoing, now, sid });
            await LoadEventReward(sid, endActivities, false);

            // Activity types without a case here end with no extra reward step.
            for (int j = 0, c = endActivities.Count; j < c; j++)
            {
                switch ((ActivityType)endActivities[j].type)
                {
                    // This case takes the server id and p0 from the activity row itself, while the
                    // other cases use the sid parameter.
                    case ActivityType.PokemonTreasure:
                        PRankServer.SendConsumptionRankReward(endActivities[j].sid, endActivities[j].p0);
                        break;
                    case ActivityType.RetRank:
                        PokemonPlayer.SendRetRankReward(sid);
                        break;
                    case ActivityType.BigCompete:
                        PokemonPlayer.SendBigCompeteReward(sid);
                        break;
                    case ActivityType.SevenCompetition:
                        await PRankServer.ClearSevenCompetition(sid);
                        break;
                }
            }
        }

        /// <summary>
        /// Walks every loaded player and resets event info for those on the given server, then logs
        /// how many were cleared.
        /// </summary>
        private void ClearEventData(int sid)
        {
            int num = 0;
            foreach (PokemonPlayer player in PokemonPlayer.AllPlayers)
            {
                if ((player != null) && (player.Info != null))
                {
                    // Null players, players without Info and players of other servers are skipped
                    // and not counted.
                    if (player.Key.sid != sid) continue;
                    player.ClearEventInfo(true);
                    num++;
                }
            }
            EasyGame.Log.Info("ClearEventData:finish clear new events data, count:{0},sid:{1}", num,sid);
        }
    }
}
