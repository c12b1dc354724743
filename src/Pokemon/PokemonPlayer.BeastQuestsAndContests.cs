/*
 * Handles several of the player's activity actions: battle-subway stage clears, the weekly beast
 * quest and its exchange shop, the opening-server competition and its ranking mails, the
 * cross-server elf contest, and the friend-suggestion list. Most methods validate against config
 * tables in GameTables or server-wide state, then change this player's fields, grant rewards
 * through GetReward, and persist the changed block with an Update*(true) call. Beast quest
 * progress is counted in _beastQuestProgress; UpdateBeastProgress copies those counters into the
 * quest list for display. The elf contest must run in order: ApplyCrossServerElfContest or
 * MatchElfContestPlayers fills ElfContestMatchPlayer, StartCrossServerElfContestBattle records the
 * opponent in ElfContestBattleRecode, and EndBttleElfContest settles that battle and clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using EasyGame;
using Pokemon;
using Game;
using Pokemon.Protocol;
using PokemonBackend;
using System.Xml.XPath;

namespace Pokemon
{
    #region Player

    public partial class PokemonPlayer : Game.Player
    {
        /// <summary>
        /// 结束战斗地铁战斗
        /// </summary>
        /// <param name="type">当前打的副本</param>
        /// <returns></returns>
        public BattleSubwayRet EndBattleSubway(int type)
        {
            //继续打这个类型
            var curMap = _battleProgress.BattleSubway.FirstOrDefault(e => e.id / 1000 == type / 1000);
            // Each subway line keeps one entry whose id / 1000 is the line number and whose id is
            // the next stage to clear. The three checks together accept only type equal to
            // curMap.id. Example: type 2005 finds the line-2 entry and passes only if that entry's
            // id is 2005. On any failure the method returns null and changes nothing.
            if (curMap == null)
            {
                Log.Warning($"不存在的线路:{type}!");
                return null;
            }
            else if (curMap.id > type)
            {
                Log.Warning($"战斗地铁线路:{type}已经通关过了,当前处于:{curMap.id}!");
                return null;
            }
            else if (type - curMap.id > 0)
            {
                Log.Warning($"不能跳跃性战斗!");
                return null;
            }

            var newMap = GameTables.战斗地铁.FirstOrDefault(e => e.ID == type);
            if (newMap == null)
            {
                Log.Warning($"策划表不存在的id：{type} 可能是已經通關了");
                return null;
            }

            // The reward is parsed from the row's Reward string with the two item separators. An
            // empty result aborts before any progress is written.
            List<Item> reward = GameTables.战斗地铁.FirstOrDefault(e => e.ID == type).Reward.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
            if (reward == null || reward.Count == 0)
            {
                Log.Warning("not found EndBattleSubway reward!");
                return null;
            }

            // Advancing the id makes the next stage the one to clear. If that id has no table row,
            // the line is finished and pet is incremented instead. Example: 2005 is the last
            // stage, so id becomes 2006, which is not found, and pet rises by 1.
            curMap.id++;
            newMap = GameTables.战斗地铁.FirstOrDefault(e => e.ID == curMap.id);
            if (newMap == null)
            {
                curMap.pet++;
            }

            GetMailItemRet ret = new GetMailItemRet();
            //发东西
            GetReward(ref ret, reward, $"战斗地铁通关type:{type}");

            // Progress is saved after the reward is granted. The returned info is the whole subway
            // list, so the client receives every line's state.
            UpdateBattleProgress(true);
            return new BattleSubwayRet() { gets = ret, info = _battleProgress.BattleSubway };
        }

        /// <summary>
        /// 领取神兽任务奖励
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public GetMailItemRet GetBeastQuestReward(int id)
        {
            // Whether the quest is complete is decided from the live counters in
            // _beastQuestProgress, not from the quest's own progress field. taskStyle picks the
            // counter and taskRequire is the threshold. Example: style 1 with taskRequire 10 needs
            // bGashaponCount of at least 10.
            table_神兽任务活动任务 quest = GameTables.GetBeastQuest(id);
            Quest q = _beastQuest.FirstOrDefault(e => e.id == id);
            GetMailItemRet ret = new GetMailItemRet();
            bool isReach = false;
            switch (quest.taskStyle)
            {
                case 1:
                    if (_beastQuestProgress.bGashaponCount >= quest.taskRequire)
                    {
                        isReach = true;
                    }
                    break;
                case 2:
                    if (_beastQuestProgress.bEquipSumScore >= quest.taskRequire)
                    {
                        isReach = true;
                    }
                    break;
                // Style 3 has no single counter. Quest ids 9 to 12 each read their own colour
                // count. Any other id with this style never counts as reached.
                case 3:
                    if (id == 9)
                    {
                        if (_beastQuestProgress.bBlueCount >= quest.taskRequire)
                        {
                            isReach = true;
                        }
                    }
                    else if (id == 10)
                    {
                        if (_beastQuestProgress.bPurpleCount >= quest.taskRequire)
                        {
                            isReach = true;
                        }
                    }
                    else if (id == 11)
                    {
                        if (_beastQuestProgress.bOrangeCount >= quest.taskRequire)
                        {
                            isReach = true;
                        }
                    }
                    else if (id == 12)
                    {
                        if (_beastQuestProgress.bRedCount >= quest.taskRequire)
                        {
                            isReach = true;
                        }
                    }

                    break;
                case 4:
                    if (_beastQuestProgress.bEvoSumScore >= quest.taskRequire)
                    {
                        isReach = true;
                    }
                    break;
                case 5:
                    if (_beastQuestProgress.bIvFreshCount >= quest.taskRequire)
                    {
                        isReach = true;
                    }
                    break;
                case 6:
                    if (_beastQuestProgress.bArtifactScore >= quest.taskRequire)
                    {
                        isReach = true;
                    }
                    break;
                default:
                    Log.Error("任务类别有误!");
                    break;
            }

            // State 1 marks the reward as claimed, so a second call cannot pay it out again. It is
            // set before the reward is granted. A claim that is not reached and a claim already
            // taken both end in the same warning branch.
            if (isReach && q.state != 1)
            {
                q.state = 1;
                GetReward(ref ret, quest.parsedBeastReward, "神兽任务完成获得");
                UpdateBeastQuest(true);
            }
            else
            {
                Log.Warning("GetBeastQuestReward ,quest:{0} do not reach!", id);
            }

            // Player info is saved on every call, whether or not a reward was given.
            UpdatePlayerInfo(true);
            return ret;
        }

        /// <summary>
        /// 神兽任务活动初始化
        /// </summary>
        /// <param name="taskWeek"></param>
        public void BeastQuestInit(int taskWeek)
        {
            // Builds a fresh quest list from every table row in the given week's task group. Each
            // quest starts unclaimed with zero progress. Quests from an earlier week are
            // discarded, but the counters in _beastQuestProgress are left as they are.
            List<table_神兽任务活动任务> quests = GameTables.神兽任务活动任务.Where(e => e.taskGroup == taskWeek).ToList();
            if (_beastQuest == null) _beastQuest = new List<Quest>();
            _beastQuest.Clear();
            for (int i = 0; i < quests.Count; i++)
            {
                Quest q = new Quest()
                {
                    start = taskWeek,
                    id = quests[i].taskId,
                    state = 0,
                    progress = 0
                };
                _beastQuest.Add(q);
            }

            UpdateBeastQuest(true);
        }

        /// <summary>
        /// 神兽任务重置进度
        /// </summary>
        public void ReastBeastProgress()
        {
            // Replacing the object zeroes every counter. Quest states in _beastQuest are not
            // touched, so claimed quests stay claimed.
            Log.Debug("重置神兽任务进度");
            _beastQuestProgress = new BeastQuestProgress();
            UpdateBeastQuestProgress(true);
        }

        /// <summary>
        /// 获取神兽任务活动数据
        /// </summary>
        /// <returns></returns>
        public BeastTaskRet GetBeastTaskInfo()
        {
            // Server-wide beast data (week, shop items, refresh time) is looked up by server id
            // and combined with this player's quest list. If that data is missing, an empty result
            // is returned, not null.
            BeastTaskRet ret = new BeastTaskRet();
            BeastTaskInfo info = Game.BeastTask.GetBeastTaskInfo(Key.sid);
            if (info == null)
            {
                Log.Error("服务器:{0}没有神兽信息", Key.sid);
                return ret;
            }
            ret.week = info.week;
            ret.items = info.items;
            ret.taskWeek = info.taskWeek;
            ret.quest = _beastQuest;
            ret.time = info.freshTime;
            return ret;
        }

        /// <summary>
        /// 更新神兽任务活动进度 
        /// </summary>
        /// <param name="week"></param>
        public void UpdateBeastProgress(int week, int id)
        {
            // Quests come in groups of four ids that share one counter, and week selects which
            // groups can be updated. Example: week 1 with id 3 sets quests 1 to 4 to
            // bGashaponCount. Any other week, or an id outside that week's groups, only saves the
            // quest list unchanged.
            switch (week)
            {
                case 1:
                    if (id >= 1 && id <= 4)
                    {
                        for (int i = 1; i <= 4; i++)
                        {
                            Quest q = _beastQuest.FirstOrDefault(e => e.id == i);
                            if (q != null) q.progress = _beastQuestProgress.bGashaponCount;
                        }
                    }

                    if (id >= 5 && id <= 8)
                    {
                        for (int i = 5; i <= 8; i++)
                        {
                            Quest q = _beastQuest.FirstOrDefault(e => e.id == i);
                            if (q != null) q.progress = _beastQuestProgress.bEquipSumScore;
                        }
                    }
                    break;
                case 2:
                    // In week 2, the group of 13 to 16 is refreshed only if a quest with the
                    // passed id exists. Ids 9 to 12 each update just their own quest.
                    Quest q2 = _beastQuest.FirstOrDefault(e => e.id == id);
                    if (q2 != null)
                    {
                        if (id == 9) q2.progress = _beastQuestProgress.bBlueCount;
                        if (id == 10) q2.progress = _beastQuestProgress.bPurpleCount;
                        if (id == 11) q2.progress = _beastQuestProgress.bOrangeCount;
                        if (id == 12) q2.progress = _beastQuestProgress.bRedCount;
                        if (id >= 13 && id <= 16)
                        {
                            for (int i = 13; i <= 16; i++)
                            {
                                q2 = _beastQuest.FirstOrDefault(e => e.id == i);
                                if (q2 != null) q2.progress = _beastQuestProgress.bEvoSumScore;
                            }
                        }
                    }
                    break;
                case 3:
                    if (id >= 17 && id <= 20)
                    {
                        for (int i = 17; i <= 20; i++)
                        {
                            Quest q = _beastQuest.FirstOrDefault(e => e.id == i);
                            if (q != null) q.progress = _beastQuestProgress.bIvFreshCount;
                        }
                    }

                    if (id >= 21 && id <= 24)
                    {
                        for (int i = 21; i <= 24; i++)
                        {
                            Quest q = _beastQuest.FirstOrDefault(e => e.id == i);
                            if (q != null) q.progress = _beastQuestProgress.bArtifactScore;
                        }
                    }
                    break;
                default:
                    Log.Warning("任务ID错误");
                    break;
            }

            UpdateBeastQuest(true);
        }

        /// <summary>
        /// 神兽任务活动兑换商城购买
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public GetMailItemRet BuyBeastShop(int id)
        {
            // Per-shelf purchase limits are stored in Ext. They are built once from the table's
            // countLimit values, in table row order, and are not reset here.
            GetMailItemRet ret = new GetMailItemRet();
            table_神兽任务活动兑换商店 shop = GameTables.神兽任务活动兑换商店.FirstOrDefault(e => e.id == id);
            if (Ext.beastCountLimit == null)
            {
                Ext.beastCountLimit = new List<int>();
                for (int i = 0; i < GameTables.神兽任务活动兑换商店.Count; i++)
                {
                    table_神兽任务活动兑换商店 s = GameTables.神兽任务活动兑换商店[i];
                    Ext.beastCountLimit.Add(s.countLimit);
                }
            }

            BeastTaskInfo info = Game.BeastTask.GetBeastTaskInfo(Key.sid);
            if (info == null)
            {
                Log.Error("服务器:{0}没有神兽信息", Key.sid);
                return null;
            }

            // Shelf id n uses list index n - 1, so id 1 is the first table row. The remaining
            // limit is checked before the shelf is checked against the server's item list.
            if (Ext.beastCountLimit[id - 1] <= 0)
            {
                Log.Warning("兑换次数已不足");
                return null;
            }

            if (info.items.Count < id)
            {
                Log.Error("不存在的货架:{0}", id);
                return null;
            }

            // The price type and count come from the shop row. The currency is spent before the
            // item is granted, and the remaining limit drops by one after the grant.
            if (!CheckAnything(shop.price.type, shop.price.count))
            {
                Log.Warning("神兽礼券不足");
                return null;
            }

            SpendAnything(shop.price.type, shop.price.count, "神兽兑换商店消耗", "神兽兑换商店", 1, OperationType.神兽任务兑换商店, MakeGet(id, 1));
            UpdatePlayerInfo(true);
            // The item granted is taken from the server's current shelf list at the same index,
            // not from the shop table row.
            Item item = info.items[id - 1];
            GetReward(ref ret, item, "神兽任务商店购买");
            Ext.beastCountLimit[id - 1] -= 1;
            UpdateExts(true);
            return ret;
        }

        #region 运营活动 直接在player中处理了

        /// <summary>
        /// 是否开启运营活动
        /// </summary>
        /// <param name="sid"></param>
        /// <param name="comType"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        public static bool HasOpenCompetition(int sid, OpenCompetitionType comType, DateTime time)
        {
            // The opening-server competition is treated as open while the elapsed time is within
            // the summed durations of the first comType table rows.
            Activity activity;
            if (HasActivity(sid, ActivityType.OpenCompetition, out activity) == false)
                return false;

            var comTbl = GameTables.GetTOpneCompetitionTbl(sid);
            if (comTbl == null)
            {
                Log.Error("find no TOpneCompetitionTbl for sid:{0}", sid);
                return false;
            }

            // comType is used as a count of leading rows, so it must not exceed the table length.
            if ((int)comType > comTbl.Count)
            {
                Log.Error("invalid comType for current tbl,comType:{0},tbl.Count:{1}", comType, comTbl.Count);
                return false;
            }

            // Example: comType 3 with durations 24, 48 and 24 gives 96 hours.
            int hours = 0;
            for (int i = 0, end = (int)comType; i < end; ++i)
            {
                var com = comTbl[i];
                hours += com.duration;
            }

            // The start is cut to midnight of the activity's start day. The method therefore
            // answers true up to 96 hours after that midnight in the example, and false after.
            var start = activity.start.Date;
            if ((time - start).TotalHours > hours)
                return false;
            return true;

        }

        /// <summary>
        /// 发送开服大比拼
        /// </summary>
        /// <param name="sid"></param>
        public static void SendBigCompeteReward(int sid)
        {
            // The last table row's upper rank bound sets how many top players are rewarded, for
            // both the level and the power ranking.
            var tbl = GameTables.GetTBigCompeteTbl(sid);
            int maxRank = tbl == null ? 0 : tbl.Count;
            if (maxRank == 0)
            {
                Log.Error("SendBigCompeteReward:no reward data,sid:{0}", sid);
                return;
            }

            string title = "开服大比拼";
            //发送等级
            var rd = tbl[maxRank - 1];
            int topCount = rd.parsedRank.count;

            var tops = PRankServer.GetRankList(sid, RankType.Lv);
            // Each table row covers ranks from parsedRank.type to parsedRank.count. Its reward
            // string is appended once per rank, up to the number of ranked players. Example: rows
            // 1–1, 2–3 and 4–10 with 5 ranked players give rewards row1, row2, row2, row3, row3.
            // The loop stops at rank 6.
            var rankTops = tops.Take(topCount).ToList();
            int rankTopsCount = Math.Min(topCount, rankTops.Count);

            List<string> ranksReward = new List<string>(rankTopsCount);
            {
                bool find = false;
                foreach (var t in tbl)
                {
                    int iter = t.parsedRank.type;
                    int target = t.parsedRank.count;
                    // Hitting a rank beyond the player count sets find, which also stops the outer
                    // loop, so no later rows are read.
                    while (iter <= target)
                    {
                        if (iter <= rankTopsCount)
                        {
                            ranksReward.Add(t.lv);
                        }
                        else
                        {
                            find = true;
                            break;
                        }

                        ++iter;
                    }

                    if (find)
                        break;
                }
            }

            string content = "开服大比拼:玩家等级排行{0}名奖励";
            SendBigCompeteReward(rankTops, rankTopsCount, ranksReward, title, content);


            //发送战力
            tops = PRankServer.GetRankList(sid, RankType.Power);
            // Same expansion as for level, using each row's fighting reward for the power ranking.
            // topCount is reused because it comes from the table, not from the ranking.
            rankTops = tops.Take(topCount).ToList();
            rankTopsCount = Math.Min(topCount, rankTops.Count);

            ranksReward = new List<string>(rankTopsCount);
            {
                bool find = false;
                foreach (var t in tbl)
                {
                    int iter = t.parsedRank.type;
                    int target = t.parsedRank.count;
                    while (iter <= target)
                    {
                        if (iter <= rankTopsCount)
                        {
                            ranksReward.Add(t.fighting);
                        }
                        else
                        {
                            find = true;
                            break;
                        }

                        ++iter;
                    }

                    if (find)
                        break;
                }
            }

            content = "开服大比拼:队伍战力排行{0}名奖励";
            SendBigCompeteReward(rankTops, rankTopsCount, ranksReward, title, content);
        }

        /// <summary>
        /// 推送开服大比拼奖励
        /// </summary>
        /// <param name="tops"></param>
        /// <param name="topsCount"></param>
        /// <param name="ranksReward"></param>
        /// <param name="title"></param>
        /// <param name="content"></param>
        private static void SendBigCompeteReward(List<PlayerRankData> tops, int topsCount, List<string> ranksReward, string title, string content)
        {
            // Rank position i receives ranksReward[i]. The rows' ranges, in table order, therefore
            // decide which reward each position gets.
            for (int i = 0; i < topsCount; ++i)
            {
                var top = tops[i];
                try
                {
                    // Entries with a zero or negative ranking value receive no mail.
                    if (top.value <= 0)
                        continue;
                    string text = string.Format(content, top.rank);
                    // The receiver id is read by casting the rank entry's info to PlayerBaseInfo
                    // and converting its id to long.
                    var receiverID = (long)((Game.PlayerBaseInfo)top.info).id;
                    SendSystemMail(receiverID, title, text, ranksReward[i]);
                }
                catch (Exception ex)
                {
                    // Each mail is wrapped in its own try, so one failure is logged and the
                    // remaining players still get their mail.
                    Log.Error("{0}\n{1}", ex.Message, ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// 更新玩家运营活动进度
        /// </summary>
        /// <param name="comType"></param>
        /// <param name="progress"></param>
        public void UpdatePlayerOpenCompetionPrgress(OpenCompetitionType comType, int progress)
        {
            // Progress is recorded only while this stage is still inside its time window.
            if (HasOpenCompetition(Key.sid, comType, DateTime.Now) == false)
                return;

            //update activity info
            var openCompetition = _activityInfo.eventInfo.openCompetition;
            // The progress entry for a stage is created on first update. After that its value is
            // overwritten, not added to.
            var item = openCompetition.items.FirstOrDefault(e => e.id == (int)comType);
            if (item == null)
            {
                item = new OpenCompetitionItem() { id = (int)comType };
                openCompetition.items.Add(item);
            }
            item.progress = progress;
            UpdateEventInfo(true);

            // The updated activity info is pushed to the client right away.
            IGameNotifyProxy.OnActivityInfo(Connection, _activityInfo);
        }

        /// <summary>
        /// 获取运营活动
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public GetMailItemRet GetOpenCompetition(int id)
        {
            // Stage id becomes claimable once the durations of all table rows with a smaller id
            // have passed since midnight of the activity's start day. Example: durations of 24 and
            // 48 for ids 1 and 2 make id 3 claimable 72 hours after that midnight.
            var now = DateTime.Now;
            Activity activity;
            if (HasActivity(Key.sid, ActivityType.OpenCompetition, out activity) == false)
            {
                return null;
            }

            var openCompetition = _activityInfo.eventInfo.openCompetition;
            var com = GameTables.GetTOpenCompetition(Key.sid, id);
            if (com == null)
                return null;

            var comTbl = GameTables.GetTOpneCompetitionTbl(Key.sid);
            if (comTbl == null)
                return null;

            //检测时间控制
            var hours = comTbl.Where(e => e.id < id).Sum(e => e.duration);
            if (now < activity.start.Date.AddHours(hours))
            {
                Log.Error("GetOpenCompetition:sid:{0},pid:{1}试图提前领取奖励id:{2}", Key.sid, Key.pid, id);
                return null;
            }

            var item = openCompetition.items.FirstOrDefault(e => e.id == id);
            if (item == null)
                return null;
            // State 0 means unclaimed. It is set to 1 before the reward is granted, so a stage
            // pays out once. Progress must reach the stage's condition.
            if (item.state != 0)
                return null;
            if (com.reward == null) return null;
            if (item.progress < com.condition)
                return null;

            GetMailItemRet itemRet = new GetMailItemRet();
            item.state = 1;
            GetReward(ref itemRet, com.reward, "开服竞赛");
            // A stage with a positive title id also grants that title.
            if (com.title > 0)
            {
                AddTitle(com.title);
            }
            UpdateEventInfo(true);
            return itemRet;
        }

        /// <summary>
        /// Returns the server's rank-PvP ranking used by the opening-server competition for this
        /// player's server.
        /// </summary>
        public List<RankPvPMemberInfo> GetOpenCompetitionRankPvPRankList()
        {
            return RankPvP.GetOpenCompetitionRankPvPRankList(Key.sid);
        }
        #endregion




        #region 精灵大赛

        /// <summary>
        /// 跨服精灵大赛报名
        /// </summary>
        /// <returns></returns>
        public CrossServerElfContestRet ApplyCrossServerElfContest()
        {
            // Registers the player on the first call and returns the current contest state on
            // later calls. Either way, a list of matched opponents is cached in
            // ElfContestMatchPlayer for the battle calls.
            CrossServerElfContestRet ret = new CrossServerElfContestRet();
            PokemonBackend.CrossServerElfInfo info = Game.CSElfContest.GetPlayerElfInfo(Key.sid, Key.pid);
            // A new entry starts with the configured attempt count and score, an empty report list
            // and the current time. It is stored through ConvertToElfInfo together with the
            // player's data.
            if (info == null)
            {
                //没有报名过，开始报名
                int count = GameTables.Constant.CrossServerElfContestCount;
                int socre = GameTables.Constant.CrossServerElfContestSocre;
                List<PokemonBackend.BattleReport> report = new List<PokemonBackend.BattleReport>();
                PokemonBackend.CrossServerElfExtra ex = new PokemonBackend.CrossServerElfExtra()
                {
                    count = count,
                    report = report,
                    time = DateTime.Now
                };
                info = new PokemonBackend.CrossServerElfInfo();
                Game.CSElfContest.UpdateElfContestInfo(Game.CSElfContest.ConvertToElfInfo(Key.sid, Key.pid, socre, 0, data, ex), false, true);
                ret.count = count;
                ret.integral = socre;
                ret.matchPlayer = Game.CSElfContest.MatchPlayers(Key, socre);
                ElfContestMatchPlayer = ret.matchPlayer;
                ret.winCount = 0;
            }
            else
            {
                ret.count = info.ElfExtra.count;
                ret.integral = info.integral;
                // The cached opponent list is reused while it is non-empty. Matching again here
                // costs nothing, unlike MatchElfContestPlayers.
                if (ElfContestMatchPlayer == null || ElfContestMatchPlayer.Count == 0)
                {
                    ret.matchPlayer = Game.CSElfContest.MatchPlayers(Key, info.integral);
                    ElfContestMatchPlayer = ret.matchPlayer;
                }
                else
                    ret.matchPlayer = ElfContestMatchPlayer;
                // Backend reports are converted into protocol reports. An empty backend list
                // leaves report unset.
                if (info.ElfExtra.report.Count > 0)
                    ret.report = info.ElfExtra.report.Select(e => new BattleReport(e.id, ToPokemonPlayerInfo(e.attack), ToPokemonPlayerInfo(e.defend), e.repotType, e.change)).ToList();
                ret.winCount = info.winCount;
            }

            return ret;
        }

        /// <summary>
        /// 购买精灵大赛次数
        /// </summary>
        /// <returns></returns>
        public int BuyBttleElfContestCount()
        {
            // Returns the new attempt count on success. Failures return -1 when the player has not
            // registered, -2 when the buy limit is reached, and -3 when there are not enough gems.
            PokemonBackend.CrossServerElfInfo info = Game.CSElfContest.GetPlayerElfInfo(Key.sid, Key.pid);
            if (info == null)
            {
                Log.Error("当前玩家pid:{0}还未报名参加过精灵大赛!", Key.pid);
                return -1;
            }

            if (info.ElfExtra.BuyCount >= GameTables.Constant.CrossServerElfContestMaxBuyCount)
            {
                Log.Error("当前玩家已经达到精灵大赛次数购买上限了!pid:{0}", Key.pid);
                return -2;
            }

            int spend = GameTables.Constant.CrossServerElfContestBuyChallengeCountSpend;
            if (!CheckGem(spend))
            {
                Log.Warning("跨服精灵大赛购买挑战次数失败,道具不足:sid:{0} pid:{1}", Key.sid, Key.pid);
                return -3;
            }

            // Each purchase adds one attempt and one to the purchase tally that is checked against
            // the limit.
            SpendGem(spend, "跨服精灵大赛购买挑战次数消耗", "获得一次", 1, OperationType.跨服精灵大赛购买次数消耗, "1");
            info.ElfExtra.count += 1;
            info.ElfExtra.BuyCount += 1;
            Game.CSElfContest.UpdateElfContestInfo(info, false, false);
            return info.ElfExtra.count;
        }

        /// <summary>
        /// 开始跨服精灵大赛战斗
        /// </summary>
        /// <param name="pk"></param>
        /// <returns></returns>
        public BattleStartRet StartCrossServerElfContestBattle(Game.PlayerKey pk)
        {
            // Status codes: 1 means not registered, 2 means no attempts left, 3 means the target
            // is not in the cached match list, 0 means the battle may start. No attempt is used
            // here; EndBttleElfContest takes it.
            PokemonBackend.CrossServerElfInfo info = Game.CSElfContest.GetPlayerElfInfo(Key.sid, Key.pid);
            if (info == null)
            {
                Log.Error("当前玩家pid:{0}还未报名参加过精灵大赛!", Key.pid);
                return new BattleStartRet() { status = 1 };
            }

            if (info.ElfExtra.count <= 0)
            {
                Log.Warning("当前玩家挑战次数不足！");
                return new BattleStartRet() { status = 2 };
            }

            BattleStartRet ret = new BattleStartRet();
            ret.mine = GetPlayerDetail(this);
            //去已经匹配的玩家列表查找
            PlayerDetail pd = ElfContestMatchPlayer.FirstOrDefault(e => (long)((Game.PlayerBaseInfo)e.playerInfo).id == (long)pk);
            // The opponent's detail is taken from the cached match list, compared by the long form
            // of the player key.
            if (pd == null)
            {
                Log.Error("当前玩家pid:{0}未匹配到玩家:sid:{1} pid:{2}", Key.pid, pk.sid, pk.pid);
                return new BattleStartRet() { status = 3 };
            }

            ret.their = pd;
            ret.status = 0;
            // The recorded key is what EndBttleElfContest settles against. Starting again before
            // ending replaces it.
            ElfContestBattleRecode = pk;
            return ret;
        }

        /// <summary>
        /// 匹配精灵大赛玩家
        /// </summary>
        /// <returns></returns>
        public List<PlayerDetail> MatchElfContestPlayers()
        {
            // Paid refresh: gems are spent before matching, and the new list replaces the cached
            // one that StartCrossServerElfContestBattle checks.
            PokemonBackend.CrossServerElfInfo info = Game.CSElfContest.GetPlayerElfInfo(Key.sid, Key.pid);
            if (info == null)
            {
                Log.Error("当前玩家pid:{0}还未报名参加过精灵大赛!", Key.pid);
                return null;
            }


            int spend = GameTables.Constant.CrossServerElfContestRefreshSpend;
            if (!CheckGem(spend))
            {
                Log.Warning("跨服精灵大赛刷新失败,道具不足:sid:{0} pid:{1}", Key.sid, Key.pid);
                return null;
            }

            SpendGem(spend, "跨服精灵大赛刷新玩家消耗", "获得一次刷新", 1, OperationType.跨服精灵大赛刷新消耗, "1");
            
            var players = Game.CSElfContest.MatchPlayers(Key, info.integral);
            ElfContestMatchPlayer = players;
            return players;
        }

        /// <summary>
        /// 结束一次跨服精灵大赛
        /// </summary>
        /// <param name="win"></param>
        public CrossServerElfContestRet EndBttleElfContest(bool win)
        {
            // A zero key means no battle was started. The key is cleared before settling, so the
            // same battle cannot be settled twice.
            Game.PlayerKey pk = ElfContestBattleRecode;
            if ((long)pk == 0)
            {
                Log.Error("非法调用战斗结束接口:EndBttleElfContest  sid:{0} pid:{1}", Key.sid, Key.pid);
                return null;
            }
            ElfContestBattleRecode = default(Game.PlayerKey);

            //当前玩家
            PokemonBackend.CrossServerElfInfo my = Game.CSElfContest.GetPlayerElfInfo(Key.sid, Key.pid);
            //对手玩家
            PokemonBackend.CrossServerElfInfo their = Game.CSElfContest.GetPlayerElfInfo(pk.sid, pk.pid);
            if (my == null || their == null)
            {
                Log.Error("当前玩家sid:{0} pid:{1} 对手玩家:sid:{2} pid:{3} 精灵大赛数据缺失!", Key.sid, Key.pid, pk.sid, pk.pid);
                return null;
            }

            if (my.ElfExtra.count <= 0)
            {
                Log.Warning("当前玩家挑战次数不足！");
                return null;
            }
            // One attempt is used per settled battle, win or lose.
            my.ElfExtra.count -= 1;

            if (win)
            {
                //获胜得分=20*（1+对手名次整数位分变化/当前玩家名次整数位分变化）
                int mySore = (int)Math.Floor(20 * (1 + (their.integral - my.integral) / (my.integral / 10f)));
                //释放得分=8* （1+当前玩家名次整数位分变化/对手名次整数位分变化）
                int targetScore = (int)Math.Ceiling(8 * (1 + (my.integral - their.integral) / (my.integral / 10f)));

                // The score change is scaled by the score gap divided by a tenth of the player's
                // score. Example win with my score 1000 and theirs 1100: 100 / 100 = 1, so the
                // gain is floor(20 × 2) = 40 and the opponent's loss is ceil(8 × 0) = 0. The
                // opponent's loss is then cut so they do not fall below the configured floor.
                // Example: floor 1000, their score 1010, loss 16 gives 1000 − 994 = 6, so the loss
                // becomes 10.
                int targetSocreDis = GameTables.Constant.CrossServerElfContestLowIntergal - (their.integral - targetScore);
                //如果目标超过下限，就另算
                targetScore = targetSocreDis > 0 ? targetScore - targetSocreDis : targetScore;

                // Both sides get a report with this player as attacker. Types 1 and 2 mark a win
                // and types 3 and 4 a loss, from each side's view.
                List<PokemonBackend.BattleReport> reportMy = Game.CSElfContest.AddBattleReport(my.ElfExtra.report, ToPokemonBackendPlayerInfo(Info), ToPokemonBackendPlayerInfo(((PokemonBackend.PlayerBattleData)their).info.ToPayerInfo((long)pk)), 1, mySore);
                List<PokemonBackend.BattleReport> reportTaget = Game.CSElfContest.AddBattleReport(their.ElfExtra.report, ToPokemonBackendPlayerInfo(Info), ToPokemonBackendPlayerInfo(((PokemonBackend.PlayerBattleData)their).info.ToPayerInfo((long)pk)), 2, -targetScore);

                my.integral += mySore;
                my.ElfExtra.report = reportMy;
                my.winCount++;
                // This player's record is rebuilt from current data. The opponent's record is
                // saved directly, with its first flag set to true.
                PokemonBackend.CrossServerElfInfo mydata = Game.CSElfContest.ConvertToElfInfo(Key.sid, Key.pid, my.integral, my.winCount, data, my.ElfExtra);
                their.integral -= targetScore;
                their.ElfExtra.report = reportTaget;
                Game.CSElfContest.UpdateElfContestInfo(mydata, false, true);
                Game.CSElfContest.UpdateElfContestInfo(their, true, true);
            }
            else
            {
                //倍击得分=16*（1+对手名次整数位分变化/当前玩家名次整数位分变化）
                int mySore = (int)Math.Ceiling(16 * (1 + (my.integral - their.integral) / (my.integral / 10f)));
                ////被击得分=10* （1+当前玩家名次整数位分变化/对手名次整数位分变化）
                int targetScore = (int)Math.Floor(10 * (1 + (their.integral - my.integral) / (my.integral / 10f)));

                List<PokemonBackend.BattleReport> reportMy = Game.CSElfContest.AddBattleReport(my.ElfExtra.report, ToPokemonBackendPlayerInfo(Info), ToPokemonBackendPlayerInfo(((PokemonBackend.PlayerBattleData)their).info.ToPayerInfo((long)pk)), 3, mySore);
                List<PokemonBackend.BattleReport> reportTaget = Game.CSElfContest.AddBattleReport(their.ElfExtra.report, ToPokemonBackendPlayerInfo(Info), ToPokemonBackendPlayerInfo(((PokemonBackend.PlayerBattleData)their).info.ToPayerInfo((long)pk)), 4, -targetScore);
                // The loss is reduced so this player's score stays at the configured floor or
                // above. A loss also resets the win streak to zero.
                int sum = GameTables.Constant.CrossServerElfContestLowIntergal - (my.integral - mySore);
                //如果已经超过下限了
                mySore = sum > 0 ? mySore - sum : mySore;

                my.integral -= mySore;
                my.ElfExtra.report = reportMy;
                my.winCount = 0;
                their.integral += targetScore;
                their.ElfExtra.report = reportTaget;

                PokemonBackend.CrossServerElfInfo mydata = Game.CSElfContest.ConvertToElfInfo(Key.sid, Key.pid, my.integral, my.winCount, data, my.ElfExtra);

                Game.CSElfContest.UpdateElfContestInfo(mydata, false, true);
                Game.CSElfContest.UpdateElfContestInfo(their, true, true);
            }

            // Opponents are matched again from the new score and cached, so the next battle must
            // use this list.
            List<PlayerDetail> players = Game.CSElfContest.MatchPlayers(Key, my.integral);
            ElfContestMatchPlayer = players;
            return new CrossServerElfContestRet()
            {
                count = my.ElfExtra.count,
                integral = my.integral,
                matchPlayer = players,
                report = my.ElfExtra.report.Select(e => new BattleReport(e.id, ToPokemonPlayerInfo(e.attack), ToPokemonPlayerInfo(e.defend), e.repotType, e.change)).ToList(),
                winCount = my.winCount
            };
        }

        #endregion

        /// <summary>
        /// Returns pending friend requests when there are any. Only when none are pending does it
        /// return suggested friends, which are loaded on first use and then kept.
        /// </summary>
        public async Task<List<PlayerInfo>> GetCommendFriends()
        {
            //先查询好友申请
            if (_friendNotices.Count != 0)
                return _friendNotices;

            //如果没有好友申请，切换到推荐好友逻辑
            if (_commendFriends == null)
            {
                await LoadCommendFriends();
            }

            return _commendFriends;
        }


    }
    #endregion
}
