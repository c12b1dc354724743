/*
 * Starts the game service and runs its background loops. SetServerImpl parses the server id list,
 * connects agents and data storage, loads each subsystem in sequence, then starts the minute-based
 * Update and UpdateRankPvP loops and a two-minute system notice timer. Update shares the previous
 * timestamp with SetServerImpl. It uses that timestamp to detect the daily reset moment, runs the
 * daily jobs, then runs the per-minute updates, including the hourly robot level-ups in
 * UpLvRobots. ConnectCrossServerDataStorage separately fills the cross-server message cache.
 */
using EasyGame;
using Backend;
using Pokemon;
using PokemonBackend;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Linq;

namespace Game
{
    partial class VeldaTec : GameServiceBase, ICmdLine, IDataStorageNotify, IPokemonCrossServerNotify, IGameServiceImpl
    {
        /// <summary>
        /// Each await finishes before the next load starts, so the subsystems load strictly in the
        /// order written.
        /// </summary>
        protected override async Task SetServerImpl(string agentPrefix, string dbName, string sids)
        {
            this.agentPrefix = agentPrefix;

            // For sids "1,,2", empty entries are dropped and sidList yields 1 and 2, giving
            // serivcePath "s1;s2" and serverIds "1,2". A non-numeric entry makes int.Parse throw.
            // The query is deferred, so it is re-parsed at each of its three uses.
            var sidList = from i in sids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries) select int.Parse(i);
            serivcePath = string.Join(";", from i in sidList select "s" + i);
            serverIdList = sidList.ToArray();
            serverIds = string.Join(",",sidList);
            Log.Info("SerivcePath: {0}\nagentPrefix:{1}", serivcePath, agentPrefix);
            var services = await ServiceManager.GetServicesInfo(agentPrefix);
            foreach (var si in services)
            {
                // Services without CustomInfo are skipped and get no agent connection.
                if (!string.IsNullOrEmpty(si.CustomInfo))
                {
                    var agentMainInfo = EasyGame.JSON.Parse<AgentInfo>(si.CustomInfo);
                    ConnectAgent(agentMainInfo);
                }
            }
            await ConnectDataStorage(Name, "hello", this, dbName);
            await PRankServer.LoadAllServerRankLists();
            await PRankServer.LoadPvPInfos();

            await PRankServer.LoadPetPvPInfos();

            Throne.LoadwangsData();
            await Guild.Load();
            await RankPvP.Load();
            await Pokemon_GYM.Load();
            HighestLevelChallenge.LoadLevelData();
            BeastTask.LoadBeastTaskData();
            ElfCenterTask.LoadElfTaskData();
            Init();
            BeginFlush();
            WordTreasure.LoadWordTreasureData();
            await FirstLoadActivities(DateTime.Now);
            UpdateActivities();
            await SystemActivity.Load();
            HuntingGround.LoadHunt();
            // previous is set to startup time, so a reset moment that passed before startup does
            // not trigger the daily block on the first tick.
            previous = DateTime.Now;
            Update();
            // Repeats every 120000 ms and does nothing while DataStorage is still null.
            Context.SetTimer(60 * 1000 * 2, () =>
            {
                if (VeldaTec.DataStorage != null)
                    VeldaTec.DataStorage.LoadSystemNoticesIn(VeldaTec.serverIdList);
            }, -1);
            UpdateMuteWords();
            UpdateBanList();
            // These loops are async void, so control returns here at their first await and startup
            // continues.
            UpdateRankPvP();            
            UpdateStatus(ServiceStatus.Busy);            
            UploadMonitorData();

        }


        /// <summary>
        /// Being async void, callers cannot await it. Cid is assigned only after the connection
        /// attempt completes.
        /// </summary>
        async void ConnectCrossServerDataStorage(string dbName, int cid)
        {
            await ConnectCrossServerDataStorage(Name, "hello", this, dbName);
            VeldaTec.Cid = cid;
            if (VeldaTec.CrossServerDataStorage != null)
            {
                List<PokemonBackend.Message> crossServerMessages = await VeldaTec.CrossServerDataStorage.GetAllMessage(cid);
                // Replaces the whole message cache with the converted cross-server messages,
                // rather than merging into it.
                PokemonPlayer._cachedMessages = (from e in crossServerMessages
                                                 select new Pokemon.Message
                                                 {
                                                     id = e.id,
                                                     sender = PokemonPlayer.ToPokemonPlayerInfo(e.sender),
                                                     content = e.content,
                                                     time = e.time
                                                 }).ToList();
                CSElfContest.LoadElfContest();

            }
        }
        /// <summary>
        /// Static, so it is shared by every instance. It stays null until the first call.
        /// </summary>
        static DateTime? robotLastUpTime = null;
        async void UpLvRobots(DateTime now)
        {
            // On the first call h is zero, so no robots are upgraded until an hour has passed.
            if (!robotLastUpTime.HasValue)
            {
                robotLastUpTime = now;
            }
            var r = new Random((int)DateTime.Now.Ticks);
            // With a last run at 10:00 and now at 11:00, h is 1, so the robots upgrade and the
            // mark moves to 11:00. Because Update calls this each minute, upgrades happen about
            // hourly.
            var h = (now - robotLastUpTime).Value.TotalHours;
            if (h >= 1)
            {
                robotLastUpTime = now;
                foreach (var sid in serverIdList)
                {
                    foreach (var upTable in Pokemon.GameTables.机器人升级表)
                    {
                        var ud = new UpUnit();
                        // Each robot is loaded under its server id with the negated table id as
                        // the player id.
                        var pk = new PlayerKey(sid, -upTable.id);
                        try
                        {
                            //开始升级机器人
                            ud.robot = await DataStorage.LoadPlayer(pk);
                            if (ud.robot == null)
                            {
                                EasyGame.Log.Warning("机器人升级未找到的机器人: sid:{0} pid:{1}", sid, -upTable.id);
                                continue;
                            }
                            //升级额度
                            var curLv = ud.robot.info.level;
                            // A robot already at or above lvLimit is left unchanged.
                            if (curLv >= upTable.lvLimit)
                                continue;

                            // With level 20 and upLvRand {1,2,3}, drawing 2 gives 22, and the next
                            // step caps this to lvLimit, for example 21.
                            curLv += upTable.upLvRand[r.Next(0, upTable.upLvRand.Length)];

                            //升级后的等级
                            ud.robot.info.level = Math.Min(upTable.lvLimit, curLv);

                            var pets = ud.robot.extra["units"];
                            if (string.IsNullOrEmpty(pets))
                            {
                                EasyGame.Log.Warning("机器人升级发现无宠物的机器人: sid:{0} pid:{1}", sid, -upTable.id);
                                continue; 
                            }
                            List<PetData> Pets = EasyGame.JSON.Parse<List<PetData>>(pets);
                            if (Pets == null || Pets.Count == 0)
                            {
                                EasyGame.Log.Warning("机器人升级发现无宠物的机器人: sid:{0} pid:{1}", sid, -upTable.id);
                                continue;
                            }
                            //升级机器人信息
                            DataStorage.UpdatePlayerData(pk, ud.robot.info, null);


                            //开始升级宠物
                            var up = upTable.pmStarUp.FirstOrDefault(e => e.level == ud.robot.info.level);
                            if (up == null)
                                continue;

                            foreach (var pet in Pets)
                            {
                                // Every pet of the robot gets the same star count.
                                pet.star = up.count;
                            }
                            ud.robot.extra["units"] = EasyGame.JSON.Serialize(Pets);
                            DataStorage.UpdatePlayerData(pk, null, ud.robot.extra);
                        }
                        catch (Exception ex)
                        {
                            // A failure on one robot is logged and the loop moves on to the next
                            // robot.
                            EasyGame.Log.Error("升级机器人发生错误: sid:{0} pid:{1} strace:{2} msg:{3}",
                                sid,
                                -upTable.id,
                                ex.StackTrace,
                                ex.Message);
                        }
                    }
                }
            }
        }
        sealed class UpUnit
        {
            public PlayerData robot;
        }



        async void Update()
        {
            while (true)
            {
                var now = DateTime.Now;
                try
                {
                    //每日刷新处理
                    var todayReset = now.Date + Pokemon.GameTables.Constant.DailyResetTime;
                    // With a reset time of 05:00, previous at 04:59:30 and now at 05:00:30, the
                    // block runs once. On the next tick previous is already past the reset, so it
                    // does not repeat.
                    if (previous < todayReset && now >= todayReset)
                    {
                        await SystemActivity.NewDay();

                        HuntingGround.LoadHunt();
                        Throne.ThroneDailyResult();

                        for (int i = 0; i < serverIdList.Length; i++)
                        {
                            int getSid = serverIdList[i];
                            Pokemon.Activity act;
                            if (PokemonPlayer.HasActivity(getSid, ActivityType.SevenCompetition, out act))
                            {
                                // Hours since act.start: under 18 sends nothing, up to 42 uses
                                // mode 1, up to 48 uses mode 2. After that the mode is ceil(days)
                                // − 1, so 50 hours gives ceil(2.08) − 1 = 2 and 73 hours gives 3.
                                int rankMode = 1;
                                if ((now - act.start).TotalHours >= 18)
                                {
                                    if ((now - act.start).TotalHours <= 42)
                                        rankMode = 1;
                                    else if ((now - act.start).TotalHours <= 48)
                                        rankMode = 2;
                                    else rankMode = (int)Math.Ceiling((now - act.start).TotalDays) - 1;
                                    
                                    await PRankServer.SendSevenCompetition(getSid, rankMode);
                                }
                            }
                        }

                        try
                        {
                            var dbplayers = PokemonPlayer.AllPlayers;

                            string t = now.ToString("yyyy-MM-dd HH:mm:ss");
                            int cur = dbplayers.Length;

                            // Builds one batch of inserts with a single shared timestamp, skipping
                            // null entries.
                            if (cur > 0)
                            {
                                StringBuilder sb = new StringBuilder();
                                for (int i = 0; i < cur; i++)
                                {
                                    var p = dbplayers[i];
                                    if (p != null)
                                        sb.AppendFormat("insert t_remain(sid,pid,time) values({0},{1},'{2}');", p.SID, p.PID, t);
                                }
                                // Not awaited, so the loop continues before the insert finishes.
                                DatabaseMysql.ExecuteSQLAsync(sb.ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error("隔日更新登录记录异常 {0}\n{1}", ex.Message, ex.StackTrace);
                        }

                        PokemonPlayer.SendPvPDailyReward();
                        Guild.ClearMemberDailyContribution();
                    }

                    PokemonPlayer.PlayersUpdate();
                    WordTreasure.OnUpdateTreasure(now, previous);
                    await SystemActivity.Update(previous, now);
                    await Pokemon_GYM.Update(previous, now);
                    UpdateOnlinePlayerCount(previous, now);
                    UpLvRobots(now);//更新机器人等级和技能

                }
                catch (Exception ex)
                {
                    // previous still advances after an error, so a daily block that failed partway
                    // is not retried that day.
                    Log.Error("{0}\n{1}", ex.Message, ex.StackTrace);
                }
                previous = now;

                // The next tick runs one minute after this one ends, not on a fixed schedule.
                await Context.Delay(1000 * 60);
            }
        }

        async void UpdateRankPvP()
        {
            while (true)
            {
                // While DataStorage is null the update is skipped and is checked again a minute
                // later.
                if (DataStorage != null)
                {
                    try
                    {
                        await RankPvP.Update();
                    }
                    catch (Exception ex)
                    {
                        // Only the message is logged, and the loop keeps running.
                        Log.Error("UpdateRankPvP:{0}", ex.Message);
                    }
                }
                await Context.Delay(1000 * 60);
            }
        }

    }
}
