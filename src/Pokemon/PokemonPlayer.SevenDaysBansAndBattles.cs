/*
 * Tracks per-player progress for a 元旦任务 task list and a seven-day task list, and holds the ban and
 * mute helpers and the level-battle and mythical-challenge handling. Progress updaters add to
 * counters stored in _activityInfo.eventInfo. Claim methods check those counters against table
 * thresholds, set a claimed flag, and then grant rewards through GetReward. State changes are
 * saved through UpdateEventInfo or UpdateExts. Ban and mute calls write a t_player_ban row and
 * mirror it in the static _playerBans or _playerMutes map, keyed by the combined PlayerKey value.
 * Battle methods check the level against Ext.levelId, grant gold, pool experience and drops, call
 * PassLevel, and may replace the server's best-level record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EasyGame;
using Game;
namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        #region util
        //把今日消耗的重置
        private void NewDayResetYuandanReward()
        {
            // When the server has no 元旦任务 activity, the method returns before touching any state.
            if (!HasActivity(Key.sid, ActivityType.YuandanReward)) return;

            List<table_元旦任务> tables = GameTables.GetTYuandanRewardTbl(Key.sid);
            if (tables == null) return;

            YuandanReward data = _activityInfo.eventInfo.yuandanReward;

            for (int i = 0, icount = tables.Count; i < icount; i++)
            {
                table_元旦任务 tYuandanReward = tables[i];

                // A row whose Unreset is not 1 is a daily task, so its entry has its claim count
                // and progress zeroed. If the row has no entry yet, an empty one is created. Rows
                // with Unreset equal to 1 keep their progress across days.
                if (tYuandanReward.Unreset != 1)
                {
                    // Entries are matched on item.type, which holds the table row id. The item's
                    // count is used as the progress counter, and state is the number of claims
                    // already taken.
                    GoldenEggsItem reward = data.states.FirstOrDefault(e => e.item.type == tYuandanReward.id);
                    if (reward != null)
                    {
                        reward.state = 0;
                        reward.item.count = 0;
                    }
                    else
                    {
                        reward = new GoldenEggsItem()
                        {
                            item = new Item(tYuandanReward.id, 0)
                        };
                        data.states.Add(reward);
                    }
                }
            }
            // Saved once after the whole loop rather than once per row.
            UpdateEventInfo(true);
        }

        private void UpdateYuandanRewardProgress(YuandanRewardQuestType type, int count, bool notify = true)
        {
            if (!HasActivity(Key.sid, ActivityType.YuandanReward)) return;

            List<table_元旦任务> tables = GameTables.GetTYuandanRewardTbl(Key.sid);
            if (tables == null) return;

            YuandanReward data = _activityInfo.eventInfo.yuandanReward;

            // Progress is stored under the quest type's numeric value. GetYuandanRewardIntegral
            // finds entries by table row id, so this progress only counts toward a row whose id
            // equals that value.
            GoldenEggsItem reward = data.states.FirstOrDefault(e => e.item.type == (int)type);
            if (reward != null)
            {
                // Progress has no upper bound here; the limit applies only when a claim is made.
                reward.item.count += count;
            }
            else
            {
                reward = new GoldenEggsItem()
                {
                    item = new Item((int)type, count)
                };
                data.states.Add(reward);
            }
            UpdateEventInfo(true);

            // The client receives the updated entry after it has been saved.
            if (notify) IGameNotifyProxy.OnYuandanRewardProgress(Connection, reward);
        }

        /// <summary>
        /// 领取指定任务的积分
        /// </summary>
        /// <param name="id"></param>
        public YuandanReward GetYuandanRewardIntegral(int id)
        {
            if (!HasActivity(Key.sid, ActivityType.YuandanReward)) return null;

            List<table_元旦任务> tables = GameTables.GetTYuandanRewardTbl(Key.sid);
            if (tables == null) return null;

            table_元旦任务 tYuandanReward = tables.FirstOrDefault(e => e.id == id);
            if (tYuandanReward == null) return null;

            // A row whose Acquisitionactive is below 1 grants no points and can never be claimed.
            if (tYuandanReward.Acquisitionactive < 1) return null;

            YuandanReward data = _activityInfo.eventInfo.yuandanReward;

            GoldenEggsItem reward = data.states.FirstOrDefault(e => e.item.type == tYuandanReward.id);
            if (reward == null)
            {
                reward = new GoldenEggsItem()
                {
                    item = new Item(tYuandanReward.id, 0)
                };
                data.states.Add(reward);
            }

            // totaldegree caps the number of claims. The next check requires LimitedNum of
            // progress for every claim, counted cumulatively. Example: with LimitedNum 3 and state
            // 1 (one claim taken), count must be at least 6 for the second claim.
            if (reward.state >= tYuandanReward.totaldegree) return null;
            if (reward.item.count < tYuandanReward.LimitedNum * (reward.state + 1)) return null;

            // Each claim adds the row's Acquisitionactive to the shared points total, which
            // GetYuandanReward compares against milestones.
            data.integral += tYuandanReward.Acquisitionactive;
            reward.state++;
            UpdateEventInfo(true);

            // Returns the whole activity data so the caller can send back points and per-row
            // states. A null return means nothing changed.
            return data;
        }
        /// <summary>
        /// 根据索引获取积分领取对应的奖励
        /// </summary>
        /// <param name="index"></param>
        public GetYuandanRewardRet GetYuandanReward(int index)
        {
            // index selects both the table row and the bit in data.state.
            if (index < 0) return null;

            if (!HasActivity(Key.sid, ActivityType.YuandanReward)) return null;

            List<table_元旦任务> tables = GameTables.GetTYuandanRewardTbl(Key.sid);
            if (tables == null) return null;
            if (index >= tables.Count) return null;

            table_元旦任务 tduty = tables[index];
            // Only rows with parsed rewards are point milestones.
            if (tduty.parsedRewards1 == null) return null;

            YuandanReward data = _activityInfo.eventInfo.yuandanReward;
            // Points are a threshold and are not spent. Claiming leaves data.integral unchanged,
            // so one total can unlock several milestones.
            if (data.integral < tduty.integral) return null;
            // data.state is a bit mask of claimed milestones; for example, index 3 tests the bit
            // with value 8.
            if ((data.state & (1 << index)) != 0) return null;//判断里面是否已经领取了指定的奖励

            // The bit is set and saved before the reward is granted, so a repeated request is
            // refused by the check above.
            data.state |= (1 << index);
            UpdateEventInfo(true);

            GetMailItemRet retItem = new GetMailItemRet();
            GetReward(ref retItem, tduty.parsedRewards1, "元旦任务");

            GetYuandanRewardRet ret = new GetYuandanRewardRet()
            {
                data = data,
                get = retItem
            };

            return ret;
        }
        //七日的更新进度
        enum SevendaysType
        {
            /// <summary>
            /// Values start at 1 and rise by one in declaration order. These numbers are compared
            /// with the table's type column, so inserting or reordering members changes which tasks
            /// match.
            /// </summary>
            订阅成功 = 1,
            玩家等级,
            VIP等级,
            竞技场第一名,
            竞技场予苏多次数,
            竞技场前十名,
            抽卡,
            完成千层回廊,
            购买体力次数,
            竞技场获得钻石兑换,
            技巧培养次数,
            勤奋培养次数,
            通路妙蛙种子神兽次数,
            通路波波鸽神兽次数,
            通路小拉达神兽次数,
            通路蝶毛虫神兽次数,
            通路超梦神兽次数,
            通路电海龟神兽次数,
            通路波古怪鼠神兽次数,
            通路比比鸟神兽次数,
            通路绿毛虫神兽次数,
            通路皮卡丘神兽次数,
            通路黄杦杦神兽次数,
            通路杰尼龟神兽次数,
            通路火球鼠神兽次数,
            通路神兽捕获次数,
            十连抽次数,
            enterHunt,
            Dungon,
            rankPvP,
            refreshShopCount,
            买钻够狂,
            列车预热,
            完成特殊副本,
            竞技场胜利,
            道馆名望
        }

        /// <summary>
        /// 更新今日的七日奖励进度
        /// </summary>
        /// <param name="type"></param>
        /// <param name="count"></param>
        private void UpdateSevendaysRewardProgress(SevendaysType type, int count = 1, bool notify = true)
        {
            Activity activity;
            if (!HasActivity(Key.sid, ActivityType.Sevendays, out activity)) return;

            // Day 1 is the activity's start date, and only the date parts are compared. Example: a
            // start on the 5th and a current date of the 7th give 2 + 1 = 3.
            int day = (DateTime.Now.Date - activity.start.Date).Days + 1;
            List<table_七日任务> dayTaskItems = GameTables.GetTSevendaysRewardByDay(Key.sid, day);

            table_七日任务 taskTbl = dayTaskItems.FirstOrDefault(e => e.type == (int)type);
            // If today's table has no row of this type, the event is dropped. Progress is never
            // recorded for other days' tasks.
            if (taskTbl == null) return;

            Sevendays data = _activityInfo.eventInfo.sevendays;

            SevendaysItem dayTaskEvent = data.items.FirstOrDefault(e => e.day == day);
            // The day record is built on the first relevant event, with one entry for every task
            // of that day. data.day then holds the latest day that was initialized.
            if (dayTaskEvent == null)
            {
                dayTaskEvent = InitSevendaysaByDay(day, dayTaskItems);
                data.items.Add(dayTaskEvent);
                data.day = day;
            }

            SevendaysTypeItem taskEvent = dayTaskEvent.tasks.FirstOrDefault(t => t.type == (int)type);
            // A task may be missing if the day record was built before the row existed; it is
            // added with zero progress.
            if (taskEvent == null)
            {
                taskEvent = new SevendaysTypeItem(taskTbl.type, 0);
                dayTaskEvent.tasks.Add(taskEvent);
            }

            int cur = taskEvent.count;
            taskEvent.count += count;
            // finish counts tasks that have reached LimitedNum, and it rises only when this update
            // crosses the threshold. Example: with LimitedNum 5, a count of 4 plus 2 reaches 6 and
            // adds one. A later +1 starting from 6 adds nothing.
            if (cur < taskTbl.LimitedNum && taskEvent.count >= taskTbl.LimitedNum)
                data.finish++;

            UpdateEventInfo(true);

            // The notification carries the day, the running finish total and the changed task.
            if (notify) IGameNotifyProxy.OnSevendaysProgress(Connection, day, data.finish, taskEvent);
        }

        //初始化当天的奖励
        private SevendaysItem InitSevendaysaByDay(int day, List<table_七日任务> dayTaskItems)
        {
            // Builds a day record with one unclaimed, zero-progress task for each table row of
            // that day, in table order.
            SevendaysItem dayTaskEvent = new SevendaysItem()
            {
                day = day
            };

            for (int i = 0, icount = dayTaskItems.Count; i < icount; i++)
            {
                SevendaysTypeItem taskEvent = new SevendaysTypeItem(dayTaskItems[i].type, 0);
                dayTaskEvent.tasks.Add(taskEvent);
            }
            return dayTaskEvent;
        }
        //进入每日的时候重置今日奖励进度
        private void NewDayResetSevendaysReward()
        {
            Activity activity;
            if (!HasActivity(Key.sid, ActivityType.Sevendays, out activity)) return;

            // Uses the same day numbering as UpdateSevendaysRewardProgress.
            int day = (DateTime.Now.Date - activity.start.Date).Days + 1;
            List<table_七日任务> dayTaskItems = GameTables.GetTSevendaysRewardByDay(Key.sid, day);

            Sevendays data = _activityInfo.eventInfo.sevendays;

            SevendaysItem dayTaskEvent = data.items.FirstOrDefault(e => e.day == day);
            // A record is created only if the day has none, so existing progress is kept. The save
            // below runs either way.
            if (dayTaskEvent == null)
            {
                dayTaskEvent = InitSevendaysaByDay(day, dayTaskItems);
                data.items.Add(dayTaskEvent);
                data.day = day;
            }
            UpdateEventInfo(true);
        }
        /// <summary>
        /// 重新计算指定活动的可领取任务数量
        /// </summary>
        /// <param name="sevendays"></param>
        private void RecalcSevendaysFinish(Sevendays sevendays)
        {
            // Rebuilds finish from scratch. It walks every stored day against that day's current
            // table and counts tasks whose count reaches LimitedNum. Tasks with no stored entry
            // are skipped. The result is saved only when it differs from the stored value.
            int finish = 0;
            for (int i = 0, icount = sevendays.items.Count; i < icount; i++)
            {
                SevendaysItem item = sevendays.items[i];
                List<table_七日任务> dayTaskItems = GameTables.GetTSevendaysRewardByDay(Key.sid, item.day);

                for (int j = 0, jcount = dayTaskItems.Count; j < jcount; j++)
                {
                    SevendaysTypeItem taskItem = item.tasks.FirstOrDefault(e => e.type == dayTaskItems[j].type);
                    if (taskItem == null) continue;

                    if (taskItem.count >= dayTaskItems[j].LimitedNum)
                        finish++;
                }
            }

            if (sevendays.finish != finish)
            {
                sevendays.finish = finish;
                UpdateEventInfo(true);
            }
        }

        /// <summary>
        /// 领取当天的奖励
        /// </summary>
        /// <param name="index"></param>
        public GetSevendaysRewardRet GetSevendaysTypeReward(int day, int index)
        {
            // day is not compared with the current day, so any stored day can still be claimed.
            if (index < 0) return null;

            if (!HasActivity(Key.sid, ActivityType.Sevendays)) return null;

            List<table_七日任务> tables = GameTables.GetTSevendaysRewardByDay(Key.sid, day);
            // index is a position in that day's table list, not a task type. The stored entry is
            // then found by the row's type.
            if (index >= tables.Count) return null;
            table_七日任务 sevendaysReward = tables[index];

            Sevendays data = _activityInfo.eventInfo.sevendays;

            SevendaysItem dayTaskEvent = data.items.FirstOrDefault(e => e.day == day);
            if (dayTaskEvent == null) return null;//该天没有此类的任务 直接返回

            SevendaysTypeItem taskEvent = dayTaskEvent.tasks.FirstOrDefault(e => e.type == sevendaysReward.type);
            if (taskEvent == null) return null;//此类任务没有进度/没完成
            // state 0 means unclaimed. It is set to 1 and saved before the reward is granted.
            if (taskEvent.state != 0) return null;//判断是否已经领取过
            if (taskEvent.count < sevendaysReward.LimitedNum) return null;//判断进度是否到了领取要求

            taskEvent.state = 1;
            UpdateEventInfo(true);

            GetSevendaysRewardRet ret = new GetSevendaysRewardRet();

            GetMailItemRet retItem = new GetMailItemRet();
            ret.get = retItem;
            GetReward(ref retItem, sevendaysReward.parsedReward, "七日任务");
            ret.data = data;

            return ret;
        }

        /// <summary>
        /// 根据索引获取积分领取对应的奖励
        /// </summary>
        /// <param name="index"></param>
        public GetSevendaysRewardRet GetSevendaysReward(int index)
        {
            if (!HasActivity(Key.sid, ActivityType.Sevendays)) return null;

            table_七日任务 tduty = GameTables.GetTSevendaysReward(Key.sid, index);
            if (tduty == null) return null;
            // A milestone needs a nonzero integral and a Reward1 string. Here integral is compared
            // with the number of completed tasks, not with points.
            if (tduty.integral == 0 || string.IsNullOrEmpty(tduty.Reward1)) return null;

            Sevendays data = _activityInfo.eventInfo.sevendays;
            GetSevendaysRewardRet ret = new GetSevendaysRewardRet();
            // An already-claimed or not-yet-reached milestone returns data with no get, while the
            // other failures return null.
            if (data.Got(index))
            {
                ret.data = data;
                return ret;
            }
            // The stored count is recomputed from the tables before the request is refused. The
            // scan runs only when the stored count falls short.
            if (data.finish < tduty.integral)
            {
                RecalcSevendaysFinish(data);
            }
            if (data.finish < tduty.integral)
            {
                ret.data = data;
                return ret;
            }

            // Set and Got mark and test the milestone by index. The mark is saved before the
            // reward is granted.
            data.Set(index);
            UpdateEventInfo(true);

            GetMailItemRet retItem = new GetMailItemRet();
            ret.get = retItem;
            GetReward(ref retItem, tduty.parsedReward1, "七日任务达成");

            ret.data = data;
            return ret;
        }
        #endregion
        #region 管理员操作
        /// <summary>
        /// 检查内容中的禁言词，返回对应的禁言时长
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static int CheckMuteWords(String content)
        {
            // Scans the keywords in list order and returns the time of the first one contained in
            // content, so earlier entries win when several match. A return of 0 means no keyword
            // matched.
            for (int i = 0, icount = _muteWords.Count; i < icount; i++)
            {
                Backend.MuteWordData data = _muteWords[i];
                string word = data.keyword;
                if (content.Contains(word))
                {
                    return data.time;
                }
            }
            return 0;
        }
        public static void Ban(int sid, int pid, string reason)
        {
            // Bans have a fixed length of 720 hours, which is 30 days.
            var time = DateTime.Now.AddHours(720);

            BanData data = new BanData()
            {
                sid = sid,
                pid = pid,
                banType = 2,
                banReason = reason,
                releaseTime = time,
                time = DateTime.Now
            };
            // REPLACE overwrites any existing row with the same table key instead of failing. The
            // stored time column comes from the database's now(), not from data.time.
            string sql = "replace into t_player_ban(`sid`,`pid`,`banType`,`banReason`,`releaseTime`,`time`) values(@p0,@p1,@p2,@p3,@p4,now());";
            // The write is not awaited, so the in-memory map below is updated without waiting for
            // the database.
            DatabaseMysql.ExecuteSQLAsync(sql, data.sid, data.pid, data.banType, data.banReason, data.releaseTime);

            PlayerKey key = new PlayerKey(sid, pid);
            // PlayerKey converts to a long, which is the key used by the static ban and mute maps.
            long rpid = key;

            _playerBans[rpid] = data;
            // An online player is notified at once with the reason and release time. An offline
            // player only gets the map entry.
            if (HasPlayer(rpid))
            {
                PokemonPlayer onlinePlayer = GetPlayer(rpid);
                IGameNotifyProxy.OnPlayerBan(onlinePlayer.Connection, data.banReason, data.releaseTime);
            }
        }

        public static void ReleaseBan(int sid, int pid)
        {
            PlayerKey key = new PlayerKey(sid, pid);
            long rpid = key;

            _playerBans.Remove(rpid);

            // The delete filters on banType 2, so a mute row for the same player (banType 1)
            // stays.
            DatabaseMysql.ExecuteSQLAsync("delete from t_player_ban where sid=@p0 and pid=@p1 and banType=2;", sid, pid);
        }

        public static void Mute(int sid, int pid, int hours, string reason)
        {
            // The mute length comes from the caller, for example the time returned by
            // CheckMuteWords.
            var time = DateTime.Now.AddHours(hours);

            BanData data = new BanData()
            {
                sid = sid,
                pid = pid,
                banType = 1,
                banReason = reason,
                releaseTime = time,
                time = DateTime.Now
            };
            string sql = "replace into t_player_ban(`sid`,`pid`,`banType`,`banReason`,`releaseTime`,`time`) values(@p0,@p1,@p2,@p3,@p4,now());";
            DatabaseMysql.ExecuteSQLAsync(sql, data.sid, data.pid, data.banType, data.banReason, data.releaseTime);

            PlayerKey key = new PlayerKey(sid, pid);
            long rpid = key;

            // Unlike Ban, a mute sends no notification to an online player.
            _playerMutes[rpid] = data;
        }

        public static void ReleaseMute(int sid, int pid)
        {
            PlayerKey key = new PlayerKey(sid, pid);
            long rpid = key;

            _playerMutes.Remove(rpid);

            // The filter on banType 1 leaves any ban row untouched.
            DatabaseMysql.ExecuteSQLAsync("delete from t_player_ban where sid=@p0 and pid=@p1 and banType=1;", sid, pid);
        }
        #endregion
        #region operator
        /// <summary>
        /// 获取本服最高通关信息
        /// </summary>
        public async Task<LevelDataRet> GetLevelInfo()
        {
            // Failure paths return this empty result rather than null.
            LevelDataRet ret = new LevelDataRet();

            LevelInfo levelDatas = HighestLevelChallenge.GetBestLevelInfo(Key.sid);
            if (levelDatas == null)
            {
                Log.Error("服务器:{0}没有最高通关信息", Key.sid);
                return ret;
            }

            // A pid of -1 is answered without a player query. The result holds the stored level
            // and fight value, plus a detail that contains only the key.
            if (levelDatas.key.pid == -1)
            {
                ret.level = levelDatas.bestLevel;
                ret.fightValue = levelDatas.fightValue;
                PlayerDetail retDetail = new PlayerDetail() { playerInfo = new PlayerInfo() { id = levelDatas.key } };
                ret.player = retDetail;
                return ret;
            }

            PlayerKey key = new PlayerKey()
            {
                sid = Key.sid,
                pid = levelDatas.key.pid
            };

            PlayerDetail playerData = await QueryPlayerDetail(key);

            if (playerData == null)
            {
                Log.Error(string.Format("不存在的玩家sid:{0} pid:{1}", key.sid, key.pid));
                return ret;
            }

            var py = new PlayerDetail();
            py = playerData;
            // When the best-level record stored its team, that team replaces the queried player's
            // battle team.
            if (levelDatas.pms != null)
            {
                py.battlePms.Clear();
                py.battlePms = levelDatas.pms;
            }
            ret.level = levelDatas.bestLevel;
            ret.fightValue = levelDatas.fightValue;
            ret.player = py;
            // The VIP level is recomputed from vipExp through the tables.
            ret.player.playerInfo.vip = GameTables.GetVipLevel(py.playerInfo.vipExp);

            return ret;
        }

        /// <summary>
        /// Reading this property has side effects: it writes the total to Info.fight and, while a
        /// rank activity runs, posts the strongest single pokemon's value to the FightPerHero rank.
        /// </summary>
        public int FightValue
        {
            get
            {
                int max = 0;
                int val;
                int sum = 0;

                PmInfo[] pms = this.GetBattlePms().ToArray();
                int vip = VipBenifit.level;
                GuildScience guildScience = null;

                if (Guild != null)
                {
                    GuildMember self = Guild.FindMember(Key);
                    if (self != null)
                    {
                        guildScience = Guild.GetMemberGuildScience(self);
                    }
                }

                PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;
                // Without gym data the honor level defaults to 1.
                int honorLv = gymInfo != null ? gymInfo.info.honorLevel : 1;
                TeamConfig tc = _team;
                for (int i = 0, icount = pms.Length; i < icount; i++)
                {
                    PmInfo pokemon = pms[i];
                    // A pokemon with no grid config entry is calculated with grid 0.
                    GridConfig grid = tc.gridConfig.FirstOrDefault(g => g.id == pokemon.ID);
                    val = pokemon.CalcuBattleCount(tc.formation, grid == null ? 0 : grid.grid, tc.roles, tc.titles, tc.badges, vip, tc, homeAttribute, guildScience, tc.artifacts, honorLv);
                    sum += val;
                    if (val > max) max = val;
                }

                Info.fight = sum;

                if (HasActivity(Key.sid, ActivityType.Rank)) 
                    PRankServer.SetRankValue(Info, RankType.FightPerHero, max);
                return sum;
            }
        }

        /// <summary>
        /// Computes the same sum for any pokemon set and team without touching player state. It
        /// passes no home attribute, no guild science and an honor level of 0.
        /// </summary>
        public static int CalcFightValue(IEnumerable<Pokemon.PmInfo> pms, TeamConfig config, int vipLv)
        {
            int sum = 0;

            Pokemon.PmInfo[] rpms = pms.ToArray();
            for (int i = 0, icount = rpms.Length; i < icount; i++)
            {
                Pokemon.PmInfo pokemon = rpms[i];
                GridConfig grid = config.gridConfig.FirstOrDefault(g => g.id == pokemon.ID);
                sum += pokemon.CalcuBattleCount(config.formation, grid == null ? 0 : grid.grid, config.roles, config.titles, config.badges, vipLv, config, null, null, config.artifacts, 0);
            }

            return sum;
        }
        #region 条件触发
        public void UpdatePreBattle()
        {
            // Counts battles started since the last EndBattle, which resets the counter to 0.
            Ext.fights++;
            UpdateExts(true);
        }

        public BattleStartParam StartBattle()
        {
            // Logs the current Ext.levelId and returns an empty parameter object.
            OpLog("开始战斗", JSON.Serialize(new { levelId = Ext.levelId }), "{}");

            BattleStartParam ret = new BattleStartParam();
            return ret;
        }
        /// <summary>
        /// 名词解释：
        /// 
        /// 精灵池》玩家都知道当战斗结束，玩家所有精灵（不管入队没入队）都可以获得经验。我们把
        /// 这一部分经验称为精灵池经验。这是因为获得这部分经验不是因为这个精灵使用了经验道具，
        /// 而是因为表示精灵自己真实上战斗过了。
        /// 
        /// 玩家经验》为了简化代码。玩家经验尽量在战斗胜利时再考虑获得。
        /// </summary>
        /// <param name="level"></param>
        /// <param name="win"></param>
        public BattleEndRet EndBattle(int seed, int level, bool win, List<int> pokemons, List<BattleOperation> ops)
        {
            // If PmsUnchecked returns true, the battle is ignored and null is returned.
            if (PmsUnchecked("EndBattle")) return null;

            Extension Exts = Ext;
            // Any level up to the unlocked Ext.levelId is accepted, so earlier levels can be
            // replayed.
            if (level > Exts.levelId)
            {
                Log.Error("EndBattle:bad level {0}/{1}", level, Exts.levelId);
                return null;
            }

            bool trainEffect = false;

            table_关卡信息 levelTbl = GameTables.GetTDungeons(level);
            if (levelTbl == null) return null;
            DateTime now = DateTime.Now;

            BattleEndRet ret = new BattleEndRet();

            // The best-level record is read before the result is applied so it can be compared and
            // replaced below.
            LevelInfo bestInfo = HighestLevelChallenge.GetBestLevelInfo(Key.sid);

            ret.win = win;
            ret.levelTime = now;
            Exts.levelTime = now;
            // The pre-battle counter is reset whether the battle was won or lost.
            Exts.fights = 0;

            if (win)
            {
                if (levelTbl != null)
                {
                    ret.exp = levelTbl.expElf;
                    ret.gold = levelTbl.goldGet;
                    AddMoney(ret.gold, "战斗结束");
                    AddPoolExp(ret.exp, "战斗结束");
                    if (levelTbl.expLead > 0) AddPlayerExp(levelTbl.expLead, "战斗结束", true);

                    if (levelTbl.reward != null)
                    {
                        Random random = rand;
                        // Drops are rolled with the player's own random generator.
                        List<Item> rewards = GameTables.GetProbReward(levelTbl.reward, random);
                        if (rewards.Count != 0)
                        {
                            GetReward(ref ret, rewards, "战斗结束");
                        }
                    }
                    // 战斗操作
                    if (pokemons != null && pokemons.Count != 0)
                    {
                        PmInfo[] fighters = GetBattlePms(pokemons).ToArray();
                        table_怪物能力[] totals = GameTables.GetLevelMonsters(level).ToArray();
                        if (fighters.Length != 0 && totals.Length != 0)
                        {
                            // Each training total is summed over all of the level's monsters, and
                            // every listed fighter receives the full sums. Example: monsters with
                            // LoveExp 10 and 5 give each fighter 15.
                            int loveTotal = totals.Sum(e => e.LoveExp);
                            int addAtkTotal = totals.Sum(e => e.AddAtkBase);
                            int addDefTotal = totals.Sum(e => e.AddDefBase);
                            int addHpTotal = totals.Sum(e => e.AddHpBase);
                            int addAtkSpTotal = totals.Sum(e => e.AddAtkSpBase);
                            int addDefSpTotal = totals.Sum(e => e.AddDefSpBase);
                            int addSpeTotal = totals.Sum(e => e.AddSpeBase);
                            // trainEffect records that pokemon data changed, which triggers the
                            // extra saves after the battle.
                            if (loveTotal != 0 ||
                                addAtkTotal != 0 || addDefTotal != 0 || addHpTotal != 0 || addAtkSpTotal != 0 || addDefSpTotal != 0 || addSpeTotal != 0
                                || addDefSpTotal != 0
                                || addSpeTotal != 0)
                                trainEffect = true;

                            for (int i = 0, icount = fighters.Length; i < icount; i++)
                            {
                                fighters[i].AddLoveExp(loveTotal);

                                fighters[i].AddEffort(addAtkTotal, addDefTotal, addHpTotal, addAtkSpTotal, addDefSpTotal, addSpeTotal, "战斗结束");

                                // Each fighter is updated before its Info is added to the result.
                                fighters[i].Update(null);

                                ret.pokemons.Add(fighters[i].Info);
                            }
                        }
                    }
                }

                // PassLevel runs after the rewards and before mission state is checked against the
                // level.
                PassLevel(level);

                OpLog("战斗胜利", JSON.Serialize(new { levelId = level }), "{}");

                GameTables.CheckMissionState(ref _missionQuest, level);

                UpdateMissionQuest(true);

                if (bestInfo != null)
                {
                    // The server record is replaced only when this level exceeds it. The record
                    // stores the submitted pokemons and Info.fight as last calculated.
                    if (level > bestInfo.bestLevel)
                    {
                        bestInfo.bestLevel = level;
                        List<PmInfoData> infos = new List<PmInfoData>();
                        for (int i = 0; pokemons != null && i < pokemons.Count; i++)
                        {
                            infos.Add(GetElfById(pokemons[i]).Info);
                        }
                        bestInfo.pms = infos;
                        bestInfo.key.pid = Key.pid;
                        bestInfo.fightValue = Info.fight;
                        HighestLevelChallenge.UpdateBestLevelData(bestInfo, Key.sid);
                    }
                }
            }

            // _bestInfo is refreshed on a loss as well, using the record read at the start.
            _bestInfo = bestInfo;

            //更新关卡进度
            UpdateExts(true);

            // levelId is read after PassLevel, so it reflects any level just unlocked.
            ret.levelId = Exts.levelId;
            if (trainEffect)
            {
                UpdatePms(true);
                // Helper stats are saved again only when a helper took part in the battle.
                if (_team.helps.Intersect(pokemons).Count() > 0)
                {
                    UpdateHelpPokemonStats(true);
                }
                UpdateFightValue(true);
            }

            return ret;
        }

        public BattleEndRet AutoPassLevel(int level)
        {
            Extension Exts = Ext;
            BattleEndRet ret = new BattleEndRet();
            // Same unlock check as EndBattle: only levels up to Ext.levelId can be auto-passed.
            if (level > Exts.levelId)
            {
                Log.Error("level error！ {0}/{1}", level, Exts.levelId);
                return null;
            }
            table_关卡信息 levelTbl = GameTables.GetTDungeons(level);
            table_关卡自动 tAutoDungeon = GameTables.GetTDungeonsAuto(level);
            if (levelTbl == null)
            {
                Log.Error("level tables is null");
                return null;
            }
            // Boss levels cannot be auto-passed.
            if (levelTbl.boss == 1)
            {
                Log.Warning("the level is boss");
                return null;
            }

            bool isHaveActivity = false;
            DateTime now = DateTime.Now;

            // isHaveActivity is true while the current time is earlier than
            // _activityInfo.monthEnd.
            if ((now - _activityInfo.monthEnd).TotalSeconds < 0)
            {
                isHaveActivity = true;
            }
            // The win is granted without a battle when fight value reaches the row's autoPower or
            // the activity window is open. Otherwise the result keeps win false and grants no
            // rewards.
            if (Info.fight >= tAutoDungeon.autoPower | isHaveActivity)
            {
                ret.win = true;
                ret.levelTime = now;
                Exts.levelTime = now;
                Exts.fights = 0;

                LevelInfo bestInfo = HighestLevelChallenge.GetBestLevelInfo(Key.sid);
                if (levelTbl != null)
                {
                    ret.exp = levelTbl.expElf;
                    ret.gold = levelTbl.goldGet;
                    AddMoney(ret.gold, "战斗结束");
                    AddPoolExp(ret.exp, "战斗结束");
                    if (levelTbl.expLead > 0) AddPlayerExp(levelTbl.expLead, "战斗结束", true);

                    if (levelTbl.reward != null)
                    {
                        Random random = rand;
                        List<Item> rewards = GameTables.GetProbReward(levelTbl.reward, random);
                        if (rewards.Count != 0)
                        {
                            GetReward(ref ret, rewards, "战斗结束");
                        }
                    }
                }

                PassLevel(level);

                OpLog("战斗胜利", JSON.Serialize(new { levelId = level }), "{}");

                GameTables.CheckMissionState(ref _missionQuest, level);

                UpdateMissionQuest(true);

                if (bestInfo != null)
                {
                    if (level > bestInfo.bestLevel)
                    {
                        bestInfo.bestLevel = level;
                        List<PmInfoData> infos = new List<PmInfoData>();
                        // The stored team comes from the team grid config rather than a submitted
                        // list. An empty team is created if none exists.
                        if (_team == null)
                            _team = new TeamConfig();
                        List<GridConfig> gridConfig = _team.gridConfig;

                        for (int i = 0; i < gridConfig.Count; i++)
                        {
                            infos.Add(GetElfById(gridConfig[i].id).Info);
                        }
                        bestInfo.pms = infos;
                        bestInfo.key.pid = Key.pid;
                        bestInfo.fightValue = Info.fight;
                        HighestLevelChallenge.UpdateBestLevelData(bestInfo, Key.sid);
                    }
                }
            }

            //更新关卡进度
            UpdateExts(true);

            // Ext is saved and levelId returned whether or not the pass was granted.
            ret.levelId = Exts.levelId;

            return ret;
        }
        public MythicalInfo StartChallenge(int pmid)
        {
            Extension ext = Ext;
            table_神兽捕获 tmythicalData = GameTables.GetMythicalAnimalByPmid(pmid);

            // Each call appends a new challenge entry that starts now and is open for challenge.
            MythicalInfo mythicalData = new MythicalInfo()
            {
                appearTime = DateTime.Now,
                pmid = pmid,
                isChallenge = true
            };
            if (ext.mythicalAnimal == null)
            {
                ext.mythicalAnimal = new List<MythicalInfo>();
            }
            List<MythicalInfo> mythicalAnimal = ext.mythicalAnimal;
            mythicalAnimal.Add(mythicalData);
            UpdateExts(true);

            return mythicalData;
        }

        public BattleEndRet EndChallenge(bool win, int pmid)
        {
            BattleEndRet ret = new BattleEndRet();
            Extension ext = Ext;
            List<MythicalInfo> mythicalAnimal = ext.mythicalAnimal;
            
            // Only a win with a real pmid takes the capture path. Every other call is handled as a
            // challenge against the highest-level player.
            if(pmid != -1 && win)
            {
                DateTime now = DateTime.Now;
                table_神兽捕获 tmythicalData = GameTables.GetMythicalAnimalByPmid(pmid);
                // The first entry with this pmid is used, so if StartChallenge ran more than once,
                // the earliest entry takes precedence.
                MythicalInfo info = mythicalAnimal.FirstOrDefault(e => e.pmid == pmid);
                if (info == null)
                {
                    Log.Warning("没有这个神兽ID：{0}", pmid);
                    return null;
                }

                // isChallenge false means this entry's challenge was already used.
                if (!info.isChallenge)
                {
                    Log.Warning("该神兽已经挑战过");//判断是否挑战过这个神兽
                    return null;
                }

                if (tmythicalData.Limit > ext.maxFightValue)
                {
                    Log.Warning("玩家战力小于挑战神兽的战力限制");
                    return null;
                }

                // The challenge window is Times seconds from appearTime. Example: with Times 600,
                // a win reported after 601 seconds is refused.
                if ((now - info.appearTime).TotalSeconds - tmythicalData.Times > 0)
                {
                    Log.Warning("挑战神兽时间已过");//判断挑战神兽时间是否已过
                    return null;
                }

                if (ext.MapInfoData != null)
                {
                    // The current location must equal the row's Area or be 25. The check is
                    // skipped when MapInfoData is null.
                    if (ext.MapInfoData.location != tmythicalData.Area && ext.MapInfoData.location != 25)
                    {
                        Log.Warning("当前人物不在此地图：{0}", tmythicalData.Area);//判断此前是否在挑战神兽 该地图
                        return null;
                    }
                }
                // The entry is marked used before the catch starts, so it cannot be claimed twice.
                info.isChallenge = false;

                OnhookCatchMythicalPm(pmid);

                info.startCatchTime = DateTime.Now;
                info.isCatch = 2;
                UpdateExts(true);
            }
            else
            {
                // The row is chosen by the player's current level.
                table_最高通关等级 tabLevel = GameTables.GetLevelInfoByLevel(Info.level);//获取当前玩家的等级

                if (tabLevel == null)
                {
                    Log.Error("没有获得最高通关表的数据");
                    return null;
                }

                // When the row's Player is 1, a best-level record must exist and belong to another
                // player.
                if (tabLevel.Player == 1)
                {
                    LevelInfo levelDatas = HighestLevelChallenge.GetBestLevelInfo(Key.sid);//获取最高通关的数据
                    if (levelDatas == null)
                    {
                        Log.Error("没有获得最高通关的数据");
                        return null;
                    }

                    if (levelDatas.key.pid == Key.pid)
                    {
                        Log.Warning("玩家不能挑战自己");//判断挑战对象是不是自己
                        return null;
                    }
                }

                if (win)
                {
                    if (ext.ChallengeRewardCount == null)
                    {
                        // The array has one slot per table row, indexed by ID - 1, so row ID 1
                        // uses slot 0.
                        ext.ChallengeRewardCount = new int[GameTables.最高通关等级.Count];
                    }
                    int[] rewardCount = ext.ChallengeRewardCount;

                    // Each row's reward can be taken only once; slot value 1 marks it as taken.
                    if (rewardCount[tabLevel.ID - 1] == 0)
                    {
                        // The slot is marked when Loots is set or the row has no items. Items are
                        // granted only when there are some.
                        if (tabLevel.Loots != null || tabLevel.parsedItem.Count == 0)
                        {
                            ext.ChallengeRewardCount[tabLevel.ID - 1] = 1;

                            if (tabLevel.parsedItem.Count != 0)
                            {
                                GetReward(ref ret, tabLevel.parsedItem, "挑战最高通关玩家");
                            }
                        }
                    }
                }
                // Ext is saved after a loss as well as a win.
                UpdateExts(true);
            }

            return ret;
        }
        #endregion
        #endregion
    }
}
