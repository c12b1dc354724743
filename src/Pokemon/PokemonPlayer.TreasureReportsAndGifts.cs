/*
 * Player-side logic for the resource-station mode and for timed activity rewards. The first region
 * keeps this player's battle-report and revenge lists capped at 20 entries, routes reports for
 * another player either into that player's live object or into their stored JSON row, and builds
 * the team, fight-value and expiry snapshot used to occupy a station. ClearEventInfo compares each
 * server activity's version with the version stored in the matching event-info slot, resets stale
 * slots, then saves once. The claim and buy methods all follow one order: check that the activity
 * is open, the claimed-state, the table row and the threshold; then record the claim, save with
 * UpdateEventInfo or UpdateExts, and only then grant the reward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EasyGame;

namespace Pokemon
{
    public partial class PokemonPlayer : Game.Player
    {
        #region 资源站功能
        /// <summary>
        /// Appends a report to this player's station data and trims the list so at most 20 remain.
        /// Trimming removes from the front of the list, so the earliest entries in list order are
        /// dropped. With 23 reports, RemoveRange(0, 3) leaves the last 20. When notify is true the
        /// new report is pushed to this player's connection.
        /// </summary>
        public void AddRepot(TreasureBattleReport repot, bool notify = true)
        {
            List<TreasureBattleReport> reports = _Treasure.reports;
            reports.Add(repot);
            // Trimming only runs after the add, so the list can briefly hold 21 items before
            // RemoveRange brings it back to 20.
            if (reports.Count > 20)
            {
                reports.OrderBy(e => e.id);
                reports.RemoveRange(0, reports.Count - 20);
            }
            if (notify)
                IGameNotifyProxy.OnTreasureReport(Connection, repot);
        }
        // 有人进攻，被储存到了缓冲区
        public void OnTreasureRepotNotify(long their, TreasurePlayer data, TreasureBattleReport report)
        {
            // The report is appended to the passed-in data before anything else, so the online and
            // offline paths both persist or install a list that already contains it.
            data.reports.Add(report);
            // A non-null result means the target player is loaded in this process. In that case
            // the whole station object is replaced in memory instead of being written to the
            // database.
            PokemonPlayer player = GetPlayerOrEmpty(their);
            if (player != null)
            {
                // This swaps in the attacker-supplied data wholesale. Any change the online player
                // made to _Treasure since that data was read is replaced, and UpdateTreasure(true)
                // then saves and syncs the new object.
                player._Treasure = data;
                IGameNotifyProxy.OnTreasureReport(player.Connection, report);
                player.UpdateTreasure(true);
            }
            else
            {
                // Offline path. The long id is split into server id and player id, which together
                // select the storage row that holds the serialized station JSON.
                Game.PlayerKey key = new Game.PlayerKey(their);
                string jsonstr = JSON.Serialize(data);
                // A return of zero or less means no row was updated, for example when the player
                // has no storage row. This is logged as a warning and the report is not saved
                // anywhere else.
                int ret = Game.DatabaseMysql.ExecuteNonQuery("update t_player_storage set treasure=@p0 where sid=@p1 and pid=@p2;",
                    jsonstr, key.sid, key.pid);
                if (ret <= 0)
                    Log.Warning("修改资源站数据失败! sid:{0} pid:{1}", key.sid, key.pid);
            }
        }
        /// <summary>
        /// 发送复仇消息
        /// 1、对自己找复仇信息
        /// 2、将复仇信息缓存
        /// </summary>
        public void Addrevenge(TreasurePlayer their, TreasureRevenge data, bool notify = false)
        {
            // Adds a revenge entry to the supplied station data, which may belong to any player,
            // and keeps only the last 20 by removing from the front. When notify is set, the push
            // goes to the rival named in the entry, not to the owner of the list, and only if that
            // rival is online.
            their.revenges.Add(data);
            if (their.revenges.Count > 20)
                their.revenges.RemoveRange(0, their.revenges.Count - 20);
            if (notify)
            {
                PokemonPlayer p = GetPlayerOrEmpty(data.Rival.id);
                if (p != null)
                {
                    IGameNotifyProxy.OnTeasureRevenge(p.Connection, data);
                }
            }
        }

        // 根据队伍数据，构建资源站数据
        public TreasureItemPlayer BuildTreasureItem(ThresurePmsTeam team, table_资源战 t)
        {
            // Snapshots the team for occupying a station. Fight and Pokemon types are computed at
            // build time from this player's current Pokemon. RemainSeconds converts the table's
            // Time from hours, so Time 8 gives 28800 seconds. StartTime uses local server time,
            // and protection length comes from the global constant.
            return new TreasureItemPlayer()
            {
                player = this.Info,
                team = GetPmsType(team.pmsId),
                args = 0,
                fight = CalcFight(team.pmsId),
                ProtectSeconds = GameTables.Constant.TreasureProtection,
                RemainSeconds = t.Time * 3600,
                StartTime = DateTime.Now,
                teamid = team.teamId
            };
        }

        /// <summary>
        /// Thin wrapper that returns whatever PlayerTreasureInfo builds for this player.
        /// </summary>
        public TreasurePlayer GetTreasurePlayerInfo()
        {
            return PlayerTreasureInfo();
        }

        /// <summary>
        /// Loads another player's station data, with memory taking priority over the database. An
        /// online player's live object is returned directly, so callers that change it are changing
        /// live state. Otherwise the stored JSON column is read asynchronously and parsed.
        /// </summary>
        public async Task<TreasurePlayer> GetTreasurePlayerDataByDB(Game.PlayerKey key)
        {
            PokemonPlayer player = GetPlayerOrEmpty((long)key);
            if (player != null)
            {
                return player._Treasure;
            }
            var _data = await Game.DatabaseMysql.QueryValuesAsync<string>("SELECT treasure FROM t_player_storage where sid=@p0 and pid=@p1;",
                key.sid, key.pid);
            // Null is returned when no storage row exists for this sid and pid. Callers must
            // handle null before using the result.
            if (_data == null || _data.Count == 0)
            {
                return null;
            }
            // Only the first returned value is used. The column text is parsed straight into
            // TreasurePlayer.
            TreasurePlayer ret = JSON.Parse<TreasurePlayer>(_data[0]);
            return ret;
        }

        // 将篮子转为资源战使用的类型
        public List<Item> GetPmsType(List<int> pms)
        {
            // A null or empty id list gives an empty list, never null, so callers can iterate the
            // result without checking.
            if (pms == null || pms.Count == 0)
            {
                return new List<Item>();
            }
            // Each Pokemon id becomes an Item of (Pokemon id, type id). Order and count follow the
            // input list, so duplicate ids produce duplicate items.
            return pms.Select(e => new Item(e, GetElfById(e).Type.id)).ToList();
        }

        // 计算总战力
        public int CalcFight(List<int> pms)
        {
            // -1 marks an empty or null team. It is logged as a warning rather than thrown, so
            // callers comparing fight values must treat -1 as invalid.
            if (pms == null || pms.Count == 0)
            {
                Log.Warning("计算宝可梦战力不存在的宝可梦！");
                return -1;
            }
            // Fight is computed over the Pokemon looked up by id, together with this player's
            // _team, with 0 passed as the last argument.
            return CalcFightValue(pms.Select(e => GetElfById(e)), _team, 0);
        }

        // 检验队伍数据
        public List<int> CheckTeamPms(ref List<int> pms)
        {
            // Removes, in place, every id whose Pokemon no longer exists on this player. The
            // caller's list is changed through the ref parameter, and the same list is also
            // returned. Each removal decrements i so the element that shifts into slot i is
            // checked next. Without that, two missing ids next to each other would leave the
            // second one in the list.
            for (int i = 0; i < pms.Count; i++)
            {
                int id = pms[i];
                // 验证宝可梦ID是否还存在
                PmInfo elf = GetElfById(id);
                if (elf == null)
                {
                    Log.Warning("矿洞由于数据问题下阵宝可梦id:{0}", id);
                    pms.RemoveAt(i);
                    i--;
                };
            }
            return pms;
        }
        #endregion

        #region 资源站战报奖励
        /// <summary>
        /// Grants the reward attached to a defence-win report and then clears it. Setting reward to
        /// null before UpdateTreasure saves is what stops a second claim on the same report id.
        /// Reports of any type other than 3, missing reports and reports with no reward all return
        /// null with only a log entry.
        /// </summary>
        public Item GetTreasureReward(int repotId)
        {
            TreasureBattleReport repot = _Treasure.reports.FirstOrDefault(e => e.id == repotId);
            if (repot == null)
            {
                Log.Warning("资源战战报:{0} 不存在!", repotId);
                return null;
            }
            // Type 3 is the only report type that can be claimed here, per the log message a
            // successful defence.
            if (repot.repotType != 3)
            {
                Log.Warning("只有防守胜利才能领取战报奖励:{0}", repot.repotType);
                return null;
            }
            Item item = repot.reward;
            if (item == null)
            {
                Log.Warning("资源战战报:{0} 没有奖励!", repotId);
                return null;
            }
            // The reward is granted before the report is cleared and saved. If AddAnything throws,
            // the reward stays on the report and can be claimed again.
            AddAnything(item.type, item.count, "领取资源战战报防守方奖励!");
            repot.reward = null;
            UpdateTreasure(true);
            return item;
        }

        #endregion

        #region 活动钻石
        // 由于Event表只有add，和get，而活动刷新周期不同，因此需要在此处理刷新
        // 不用set原因:活动刷新是一个长期的过程，有可能是几年，这样buff信息传到前端会很大
        //      前端每次存储都會覆盖以前的信息，这样Event表会越来越大
        public void ClearEventInfo(bool notify = false)
        {
            // Tracks whether any slot was reset, so the save and the client push below happen at
            // most once per call, however many activities changed.
            bool isChanged = false;
            List<Activity> activities = GetServerAcitives(Key.sid);
            EventInfo eventinfo = _activityInfo.eventInfo;
            // Walks every activity configured for this player's server. Types not listed in the
            // switch fall through without action, and their stored slots are left unchanged.
            for (int i = 0; i < activities.Count; i++)
            {
                Activity ac = activities[i];
                switch (ac.type)
                {
                    // Each case below follows the same rule: equal versions mean this player's
                    // state already belongs to the current run and is kept. A different version
                    // means a new run has started, so the slot's progress is reset and stamped
                    // with the new version.
                    case 3:
                        {
                            if (eventinfo.acBattle.version == ac.version)
                                break;
                            eventinfo.acBattle.aBBC = 0;
                            eventinfo.acBattle.aBUC = Math.Max(eventinfo.acBattle.aBUC, GameTables.Constant.HuoBOSSCount); //以前是用免费挑战次数保存的，所以免费挑战次数保留
                            eventinfo.acBattle.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 4:
                        {
                            if (eventinfo.sumRecharge.version == ac.version)
                                break;
                            // Most cases replace the whole object, which drops all recorded
                            // progress and claims. Some later cases only reset selected fields on
                            // the existing object.
                            eventinfo.sumRecharge = new SumRecharge();
                            eventinfo.sumRecharge.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 5:
                        {
                            if (eventinfo.diamondSpend.version == ac.version)
                                break;
                            eventinfo.diamondSpend = new DiamondSpend();
                            eventinfo.diamondSpend.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 6:
                        {
                            if (eventinfo.flashElf.version == ac.version)
                                break;
                            eventinfo.flashElf = new DiamondSpend();
                            eventinfo.flashElf.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 7:
                        {
                            if (eventinfo.premiumPacks.version == ac.version)
                                break;
                            eventinfo.premiumPacks = new DiamondSpend();
                            eventinfo.premiumPacks.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 8:
                        {
                            if (eventinfo.superElf.version == ac.version)
                                break;
                            // Only the claim flag is cleared and the version updated. Other fields
                            // on this object are kept across runs.
                            eventinfo.superElf.state = false;
                            eventinfo.superElf.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 10:
                        {
                            if (eventinfo.appointment.version == ac.version)
                                break;
                            eventinfo.appointment = new SumRecharge();
                            eventinfo.appointment.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 12:
                        {
                            if (eventinfo.christmasEve.version == ac.version)
                                break;
                            eventinfo.christmasEve = new SumRecharge();
                            eventinfo.christmasEve.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 106:
                        {
                            if (eventinfo.shenShou.version == ac.version)
                                break;
                            eventinfo.shenShou = new ShenShou();
                            eventinfo.shenShou.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 107:
                        {
                            if (eventinfo.dailyDiamondSpend.version == ac.version)
                                break;
                            eventinfo.dailyDiamondSpend = new DailyDiamondSpend();
                            eventinfo.dailyDiamondSpend.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 108:
                        {
                            if (eventinfo.dailyRecharged.version == ac.version)
                                break;
                            // A stored version of 0 is treated as data that has never been
                            // versioned. The existing object, with any spend or claims already
                            // recorded, is kept and only given the new version. Any other mismatch
                            // replaces it with a fresh object.
                            if (eventinfo.dailyRecharged.version != 0)
                                eventinfo.dailyRecharged = new DailyDiamondSpend();
                            eventinfo.dailyRecharged.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 110:
                        {
                            if (eventinfo.dailyRechargeGift.version == ac.version)
                                break;
                            eventinfo.dailyRechargeGift = new DailyDiamondSpend();
                            eventinfo.dailyRechargeGift.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 111:
                        {
                            if (eventinfo.mammonRabbit.version == ac.version)
                                break;
                            eventinfo.mammonRabbit = new MammonRabbit();
                            eventinfo.mammonRabbit.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 112:
                        {
                            if (eventinfo.collent.version == ac.version)
                                break;
                            eventinfo.collent = new HuoMidfestival();
                            eventinfo.collent.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 113:
                        {
                            if (eventinfo.tdecennium.version == ac.version)
                                break;
                            // This slot is reset field by field on the existing object: the
                            // counter is zeroed and the claim list emptied. Other fields survive
                            // the version change.
                            eventinfo.tdecennium.number = 0;
                            eventinfo.tdecennium.states = new List<int>();
                            eventinfo.tdecennium.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 114:
                        {
                            if (eventinfo.fesLogin.version == ac.version)
                                break;
                            eventinfo.fesLogin = new FesLogin();
                            eventinfo.fesLogin.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 115:
                        {
                            if (eventinfo.goldenEggs.version == ac.version)
                                break;
                            // The new state is pre-filled with one empty entry per row the table
                            // reports for this server. With a count of 6 the items list starts
                            // with six default GoldenEggsItem entries, which later code can
                            // address by position.
                            eventinfo.goldenEggs = new GoldenEggs();
                            int count;
                            GameTables.GetTGoldenEggs(Key.sid, 0, out count);
                            for (int iv = 0; iv < count; iv++)
                            {
                                eventinfo.goldenEggs.items.Add(new GoldenEggsItem());
                            }
                            eventinfo.goldenEggs.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 116:
                        {
                            if (eventinfo.drawDiamond.version == ac.version)
                                break;
                            eventinfo.drawDiamond = new DrawDiamond();
                            eventinfo.drawDiamond.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 117:
                        {
                            if (eventinfo.firstGroupon.version == ac.version)
                                break;
                            int count;
                            // Only the out count from this lookup is used. The returned row itself
                            // is not read in this case.
                            table_首充团购 tTFirstGroupon = GameTables.GetTFirstGroupon(Key.sid, 0, out count);
                            eventinfo.firstGroupon.recharge = 0;
                            // States starts as one zero per table row, for example [0, 0, 0, 0]
                            // for four rows, and the recharge total is reset to 0. The object
                            // itself is reused.
                            eventinfo.firstGroupon.states = new List<int>(count);
                            for (int iv = 0; iv < count; iv++)
                            {
                                eventinfo.firstGroupon.states.Add(0);
                            }
                            eventinfo.firstGroupon.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 118:
                        {
                            if (eventinfo.openCompetition.version == ac.version)
                                break;
                            eventinfo.openCompetition.items = new List<OpenCompetitionItem>();
                            eventinfo.openCompetition.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 119:
                        {
                            if (eventinfo.thuoMidfestival.version == ac.version)
                                break;
                            eventinfo.thuoMidfestival.collents = new List<Item>();
                            eventinfo.thuoMidfestival.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 120:
                        {
                            if (eventinfo.tmoonCake.version == ac.version)
                                break;
                            eventinfo.tmoonCake.money = 0;
                            eventinfo.tmoonCake.pickUp = new List<int>();
                            eventinfo.tmoonCake.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 121:
                        {
                            if (eventinfo.tyuanyuan.version == ac.version)
                                break;
                            eventinfo.tyuanyuan.Feedexp = 0;
                            eventinfo.tyuanyuan.PickUp = new List<int>();
                            eventinfo.tyuanyuan.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 122:
                        {
                            if (eventinfo.guoqing.version == ac.version)
                                break;
                            eventinfo.guoqing.GuoQingrecharge = new List<Item>();
                            eventinfo.guoqing.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 123:
                        {
                            if (eventinfo.consumption.version == ac.version)
                                break;
                            eventinfo.consumption.amount = 0;
                            eventinfo.consumption.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 127:
                        {
                            if (eventinfo.everyday.version == ac.version)
                                break;
                            eventinfo.everyday = new Everyday();
                            eventinfo.everyday.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    #region 活动结束,将以前活动相关信息清空
                    case 9:
                        {
                            // 宝可梦续充
                            if (eventinfo.rechargeElf.version == ac.version)
                                break;
                            eventinfo.rechargeElf = new SumRecharge();
                            eventinfo.rechargeElf.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 11:
                        {
                            // 限时商店
                            if (eventinfo.timing.version == ac.version)
                                break;
                            eventinfo.timing = new Timing();
                            eventinfo.timing.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 131:
                        {
                            // 幸运转盘
                            if (eventinfo.luckZhuanPan.version == ac.version)
                                break;
                            eventinfo.luckZhuanPan = new LuckZhuanPan();
                            eventinfo.luckZhuanPan.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 132:
                        {
                            // 元旦活动
                            if (eventinfo.yuandanReward.version == ac.version)
                                break;
                            eventinfo.yuandanReward = new YuandanReward();
                            eventinfo.yuandanReward.version = ac.version;
                            // Starting a new run also counts one progress step toward the
                            // persistence quest. It runs right after the slot is replaced, so it
                            // applies to the fresh state, and it passes notify through to that
                            // update.
                            UpdateYuandanRewardProgress(YuandanRewardQuestType.坚持不懈, 1, notify);
                            isChanged = true;
                            break;
                        }
                    case 133:
                        {
                            // 七日活动版本
                            int day = (DateTime.Now.Date - ac.start.Date).Days + 1;
                            List<table_七日任务> tSevendaysRewardByDay = GameTables.GetTSevendaysRewardByDay(Key.sid, day);
                            // For the current run, no reset happens. Only an entry for today is
                            // added if missing, so each day gets exactly one item built from that
                            // day's table rows, and sevendays.day moves to today.
                            if (eventinfo.sevendays.version == ac.version)
                            {
                                SevendaysItem item = eventinfo.sevendays.items.FirstOrDefault(e => e.day == day);
                                if (item == null)
                                {
                                    item = InitSevendaysaByDay(day, tSevendaysRewardByDay);
                                    eventinfo.sevendays.items.Add(item);
                                    eventinfo.sevendays.day = day;
                                    isChanged = true;
                                }
                                break;
                            }
                            // For a new run the whole structure is replaced and seeded with
                            // today's entry only. Earlier days of the new run are not back-filled.
                            eventinfo.sevendays = new Sevendays();
                            eventinfo.sevendays.version = ac.version;
                            SevendaysItem item1 = InitSevendaysaByDay(day, tSevendaysRewardByDay);
                            eventinfo.sevendays.items.Add(item1);
                            eventinfo.sevendays.day = day;
                            isChanged = true;
                            break;
                        }
                    case 137:
                        {
                            if (eventinfo.lvAc2.version == ac.version)
                                break;
                            eventinfo.lvAc2 = new Timing();
                            eventinfo.lvAc2.version = ac.version;
                            isChanged = true;
                            break;
                        }
                    case 138:
                        {
                            //七日嘉年华第二版
                            int day = 1;
                            // Day counts from the activity start in elapsed time, not calendar
                            // days. Under 18 hours is day 1; otherwise whole elapsed days plus
                            // one. 20 hours gives 0.83 days, which truncates to day 1; 30 hours
                            // gives 1.25, which becomes day 2.
                            if ((DateTime.Now - ac.start).TotalHours >= 18)
                            {
                                day = (int)(DateTime.Now - ac.start).TotalDays + 1;
                            }
                            // Unlike the previous case, the computed day is only stored when a new
                            // run starts. While the version matches, sevendayCompetition.day is
                            // not advanced here.
                            if (eventinfo.sevendayCompetition.version == ac.version)
                                break;
                            eventinfo.sevendayCompetition = new SevenDayCompetition();
                            eventinfo.sevendayCompetition.version = ac.version;
                            eventinfo.sevendayCompetition.day = day;
                            isChanged = true;
                            break;
                        }
                    #endregion

                    #region  以前出现过，此版本活动已经不存在
                    case 109:
                    #endregion

                    #region 没出现过的(扩展用)
                    case 124:
                    case 125:
                    case 126:
                    case 128:
                    case 129:
                    case 130:
                    case 134:
                    case 135:
                    case 136:
                        #endregion
                        // These types are listed only so they share a no-op break. They behave the
                        // same as any type missing from the switch.
                        break;
                }
            }
            if (isChanged)
            {
                // Saves once for all resets. The client push of the full activity info happens
                // only when notify is requested and something actually changed.
                UpdateEventInfo(true);
                if (notify)
                    IGameNotifyProxy.OnActivityInfo(Connection, _activityInfo);

            }
        }
        /// <summary>
        /// Routes a reward claim to the handler for the three supported activity types. Any other
        /// type is logged as an error and returns null, the same failure value the handlers use.
        /// </summary>
        public GetMailItemRet GetActivityReward(ActivityType type, int id)
        {
            if (type == ActivityType.七日登陆)
                return GetSevenLgReward(id);
            else if (type == ActivityType.终身卡)
                return ChooseSuperPet(id);
            else if (type == ActivityType.成长计划)
                return GetGrowthPlan(id);
            else
            {
                Log.Error("GetActivityReward:unhandled activity type:{0}", type);
                return null;
            }
        }
        // 七日登陆领取奖励
        public GetMailItemRet GetSevenLgReward(int id)
        {
            // The list holds ids already claimed. A repeated id returns null without touching
            // state.
            DailyDiamondSpend ds = _activityInfo.eventInfo.sevenLg;
            if (ds.states.Contains(id))
                return null;
            table_七日登陆 t = GameTables.GetTHuoSevenLg(Key.sid, id);
            if (t == null)
                return null;
            // The claim needs the recorded spend value to be at least the row's id. The row's id
            // is the threshold this check compares against.
            if (ds.spend < t.id)
                return null;
            // The id is recorded and saved before the reward is granted, so a second request
            // cannot claim it twice.
            ds.states.Add(id);
            UpdateEventInfo(true);
            GetMailItemRet ret = new GetMailItemRet();
            GetReward(ref ret, t.parsedGetItem, "七日登陆");
            return ret;
        }
        /// <summary>
        /// 获得火转盘需要开启的id
        /// </summary>
        public int GetHuoZhuanPan()
        {
            // Picks a wheel row through the table lookup using the player's random source. A null
            // row returns 0, which callers receive the same way as the not-enough-currency case.
            table_转盘活动 t = GameTables.GetTHuoZhuanPan(Key.sid, rand);
            if (t == null)
                return 0;

            //判断额外的钻石
            MammonRabbit data = _activityInfo.eventInfo.zp;
            // The counter on the zp slot counts free spins used. Once it reaches the daily free
            // count, every spin costs the configured price and the counter is no longer increased.
            // Below that limit the spin is free and the counter goes up by one and is saved.
            if (data.mammonRabbit >= GameTables.Constant.dailyZhuanPanFreeCount)
            {
                Item discount = GameTables.Constant.HuoZhuanPanPrice;

                // A 0 return means the player could not pay. Nothing is spent and nothing is
                // granted in that case.
                if (!CheckAnything(discount.type, discount.count))
                {
                    return 0;
                }
                // The spend call is also given a description of what the spin yields, so the item
                // or a zero placeholder is recorded along with the cost.
                this.SpendAnything(discount.type, discount.count, "转盘活动", "转盘活动",
                    1, OperationType.转盘活动, t.parsedItems != null ? MakeGet(t.parsedItems) : MakeGet(0, 0));
            }
            else
            {
                data.mammonRabbit++;
                this.UpdateEventInfo(true);
            }
            // The item is granted on both the free and the paid path. A row with no parsed
            // items grants nothing.
            if (t.parsedItems != null)
                this.AddAnything(t.parsedItems.type, t.parsedItems.count, "转盘活动获得");
            // Returns the id of the chosen row so the client can show which segment was hit.
            return t.id;
        }

        /// <summary>
        /// 获取累计充值活动的礼包
        /// </summary>
        public GetMailItemRet GetSumRechargeGift(int index)
        {
            // Claiming is refused while the cumulative-recharge activity is not open on this
            // server, even if progress is stored.
            if (!HasActivity(Key.sid, ActivityType.累计充值))
            {
                Log.Debug("累计充值活动未开启");
                return null;
            }
            SumRecharge sr = _activityInfo.eventInfo.sumRecharge;
            // Claimed tiers are bits in State: tier index n uses bit 1 << n. With State 5 (binary
            // 101), tiers 0 and 2 are claimed, and a request for index 2 is rejected here.
            if ((sr.State & (1 << index)) != 0)
            {
                Log.Debug("第{0}档的累计充值礼包已领取", index);
                return null;
            }
            table_累计充值活动 t = GameTables.GetTHuoRechargeSum(Key.sid, index);
            if (t == null)
            {
                Log.Error("GetSumRechargeGift:no data,sid:{0},pid:{1}", Key.sid, Key.pid);
                return null;
            }
            // The tier is claimable once the stored recharge total reaches the row's price. Note
            // that the debug log prints price first and recharge second.
            if (sr.Recharge < t.price)
            {
                Log.Debug("充值额度不足 r:{0} need:{1}", t.price, sr.Recharge);
                return null;
            }
            // The bit is set and saved before the reward goes out, so a repeated request stops at
            // the check above.
            sr.State |= 1 << index;
            // 刷新Event
            UpdateEventInfo(true);
            GetMailItemRet ret = new GetMailItemRet();
            GetReward(ref ret, t.parsedReward, "累计充值活动");
            OpLog("领取累计充值奖励", index.ToString(), null);
            return ret;
        }
        /// <summary>
        /// 钻石消费领奖
        /// </summary>
        public GetMailItemRet GetDiamondSpendGif(int id)
        {
            DiamondSpend di = _activityInfo.eventInfo.diamondSpend;
            // Claimed entries are stored as Item(type = tier id, count = target). This first check
            // blocks the same tier id from being claimed twice.
            if (di.states.FirstOrDefault(e => e.type == id) != null)
            {
                return null;
            }
            THuoReach t = GameTables.GetTDiamondCon(Key.sid, id);
            if (t == null)
            {
                return null;
            }
            // The accumulated diamond spend must reach the tier's target.
            if (di.spent < t.target)
            {
                return null;
            }
            // A second guard rejects any tier whose target equals an already claimed one. Two
            // table rows with the same target can therefore only pay out once between them.
            if (di.states.FirstOrDefault(e => e.count == t.target) != null)
            {
                return null;
            }
            Item item = new Item(id, t.target);
            di.states.Add(item);
            UpdateEventInfo(true);
            GetMailItemRet ret = new GetMailItemRet();
            GetReward(ref ret, t.reward, "钻石消费活动");
            return ret;
        }

        /// <summary>
        /// Follows the same shape as the diamond-spend claim but reads the flash-elf slot and
        /// table. It keeps only the duplicate-id guard, not the duplicate-target guard.
        /// </summary>
        public GetMailItemRet GetFlashElfGif(int id)
        {
            DiamondSpend data = _activityInfo.eventInfo.flashElf;
            if (data.states.FirstOrDefault(e => e.type == id) != null)
            {
                return null;
            }
            THuoReach t = GameTables.GetTFlashElf(Key.sid, id);
            if (t == null)
            {
                return null;
            }
            if (data.spent < t.target)
            {
                return null;
            }
            Item item = new Item(id, t.target);
            data.states.Add(item);
            UpdateEventInfo(true);
            GetMailItemRet ret = new GetMailItemRet();
            GetReward(ref ret, t.reward, "闪光精灵活动");
            return ret;
        }
        public GetMailItemRet BuyPremiumPacks(int id)
        {
            // Buys one pack from the premium-pack activity, limited to a per-pack purchase count.
            // Affordability is checked before the count, so a player who cannot pay gets null even
            // if the limit has not been reached.
            if (!HasActivity(Key.sid, ActivityType.超值优惠))
            {
                return null;
            }
            THuoPacks tPremiumPacks = GameTables.GetTPremiumPacks(Key.sid, id);
            if (tPremiumPacks == null)
            {
                return null;
            }
            if (!CheckAnything(tPremiumPacks.moneyType, tPremiumPacks.price))
            {
                return null;
            }
            List<Item> states = _activityInfo.eventInfo.premiumPacks.states;
            Item item = states.FirstOrDefault(e => e.type == id);
            // A pack bought for the first time gets a counter entry with count 0. The entry is
            // added to the list even if the purchase then fails the limit check.
            if (item == null)
            {
                item = new Item(id, 0);
                states.Add(item);
            }
            // The table count is the per-run purchase limit. With a limit of 3, the fourth request
            // stops here because item.count is already 3.
            if (item.count >= tPremiumPacks.count)
            {
                return null;
            }
            // The spend log gets a source string of "330" followed by the id and an operation type
            // of 80 plus the id. Pack 5 logs "3305" with operation 85, so ids map directly onto
            // operation values.
            SpendAnything(tPremiumPacks.moneyType, tPremiumPacks.price, "购买超值优惠礼包", "330" + id.ToString(), 1,
                (OperationType)(80 + id), MakeGet(tPremiumPacks.reward));
            item.count++;
            UpdateEventInfo(true);
            GetMailItemRet ret = new GetMailItemRet();
            GetReward(ref ret, tPremiumPacks.reward, "购买超值优惠礼包");
            return ret;
        }
        /// <summary>
        /// Grants one Pokemon picked from the table's list by index, once per run, to players whose
        /// recharge reaches the table's money threshold. A result is returned whenever the index is
        /// valid. Its data field is always the slot, while get stays null unless this call made the
        /// grant, so callers must check get to detect success.
        /// </summary>
        public GetSumRechargeRet GetChristmasEve(int index)
        {
            if (!HasActivity(Key.sid, ActivityType.元旦精灵))
            {
                return null;
            }
            table_元旦精灵 data = GameTables.GetTChristmasEve(Key.sid);
            if (data == null)
            {
                return null;
            }
            if (index < 0 || index >= data.parsedItemBuy.Count)
            {
                return null;
            }
            int petId = data.parsedItemBuy[index];
            SumRecharge sr = _activityInfo.eventInfo.christmasEve;
            GetSumRechargeRet ret = new GetSumRechargeRet();
            ret.data = sr;
            // Any set bit blocks further claims, so only one choice per run is possible. The bit
            // position only records which index was chosen; for example index 2 stores 4.
            if (sr.State != 0)
            {
                return ret;
            }
            if (sr.Recharge < data.money)
            {
                return ret;
            }
            sr.State |= 1 << index;
            UpdateEventInfo(true);
            GetMailItemRet _ret = new GetMailItemRet();
            GetReward(ref _ret, new Item(petId, 1), "领取元旦精灵");
            ret.get = _ret;
            // The log records the recharge total as the amount alongside the granted Pokemon.
            // Nothing is spent in this method.
            this.ConsumeLog((int)OperationType.领取元旦精灵, (int)DiamondStatistical.Diamond,
                sr.Recharge, MakeGet(petId, 1));
            return ret;
        }
        public GetMailItemRet ChooseSuperPet(int id)
        {
            // superCard equal to 1 is the only state in which a choice is allowed. After a
            // successful choice it holds the chosen Pokemon id, so later calls are refused unless
            // that id is itself 1.
            if (_activityInfo.superCard != 1)
                return null;//没有在活动状态
            // The id is an index into the configured list of selectable pets, not a Pokemon id.
            if (id < 0 || id >= GameTables.ZhongShengPets.Count)
                return null;
            int petId = GameTables.ZhongShengPets[id];
            table_宝可梦 elf = GameTables.GetTElf(petId, rand);
            if (elf == null)
                return null;

            //添加精灵并返回
            PmInfo pet = AddPet(petId, 0, "终生卡选", false, true);
            if (pet == null)
                return null;

            GetMailItemRet ret = new GetMailItemRet();
            ret.pokemons.Add(pet.Info);
            _activityInfo.superCard = petId;
            UpdateSuperCard(true);
            TRecharge t;
            // The extra reward comes from recharge row 10, read from the iOS table or the other
            // platform table depending on a global flag. It is delivered by system mail only when
            // that row has a non-empty rewardsAdd string.
            if (!Game.VeldaTec._isIOS)
            {
                t = GameTables.GetTRechargeById(10);
            }
            else
            {
                t = GameTables.GetTRechargeIOSById(10);
            }
            if (t != null)
            {
                if (!string.IsNullOrEmpty(t.rewardsAdd))
                {
                    string sr = "终身卡";
                    string cont = "终身卡额外奖励";
                    this.SendSystemMail(sr, cont, t.rewardsAdd, true);
                }
            }
            return ret;
        }
        public GetMailItemRet GetDailyVipGift(int id)
        {
            // Claimed daily VIP gift ids are kept in the player extension data, not in event info,
            // which is why UpdateExts saves it below. Nothing in this method clears the list for a
            // new day.
            List<int> list = Ext.dVipGift;
            if (list.Contains(id))
            {
                Log.Warning("GetDailyVipGift:has got id:{0}", id);
                return null;
            }
            table_vip设置 data = VipBenifit;
            table_VIP每日礼包 t = GameTables.GetVipDailyBag(id);
            if (t == null)
                return null;
            // The player's current VIP level from VipBenifit must reach the gift's required level.
            if (data.level < t.vipLevel)
            {
                Log.Warning("GetDailyVipGift:vip level limit:{0}/{1}", data.level, t.vipLevel);
                return null;
            }
            list.Add(id);
            UpdateExts(true);
            GetMailItemRet ret = new GetMailItemRet();
            // The reward list is stored as a string and parsed with the table's two item
            // separators.
            GetReward(ref ret, t.rewardList.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2,""), "vip每日礼包");
            return ret;
        }

        /// <summary>
        /// 购买成长计划
        /// </summary>
        public bool BuyGrowthPlan()
        {
            // An empty list means the plan has not been bought. Buying adds 0 as a marker, so the
            // same list records both the purchase and every claimed reward id.
            Timing growth = _activityInfo.eventInfo.growthPlan;
            if (growth.list.Count != 0)
            {
                Log.Warning("BuyGrowthPlan:has bought");
                return false;
            }
            table_vip设置 vip = VipBenifit;
            // Buying is refused below the configured VIP level, without a log entry.
            if (vip.level < GameTables.Constant.HuoChengZhangVip)
            {
                return false;
            }
            Item price = GameTables.Constant.HuoChengZhangPrice;
            if (!CheckPrice(price))
            {
                Log.Warning("BuyGrowthPlan:not enough price:{0};{1}", price.type, price.count);
                return false;
            }
            // The marker is added before spending. Both changes happen in memory and are saved
            // together by UpdateEventInfo.
            growth.list.Add(0);
            SpendPrice(price, "购买成长计划", "购买成长计划", 1, OperationType.购买成长计划, MakeGet(0, 1));
            UpdateEventInfo(true);
            return true;
        }
        /// <summary>
        /// 选择成长计划
        /// </summary>
        public GetMailItemRet GetGrowthPlan(int id)
        {
            // Claims one growth-plan reward by row id. It requires an open activity, a bought
            // plan, a row not yet claimed and a player level id at least the row's level.
            if (!HasActivity(Key.sid, ActivityType.成长计划))
            {
                return null;
            }
            Timing growth = _activityInfo.eventInfo.growthPlan;
            if (growth.list.Count == 0)
            {
                Log.Debug("GetGrowthPlan:has not bought");
                return null;
            }
            // Because the purchase marker is 0, a row with id 0 always counts as claimed here.
            if (growth.list.Contains(id))
            {
                Log.Warning("GetGrowthPlan:has got id:{0}", id);
                return null;
            }
            table_成长计划 t = GameTables.GetTHuoChengZhang(Key.sid, id);
            if (t == null)
                return null;
            Extension data = Ext;
            // The threshold compares the extension's levelId with the row's level field.
            if (data.levelId < t.level)
            {
                Log.Warning("GetGrowthPlan:level limit:{0}/{1}", data.levelId, t.level);
                return null;
            }
            growth.list.Add(id);
            UpdateEventInfo(true);
            GetMailItemRet ret = new GetMailItemRet();
            GetReward(ref ret, t.item, "领取成长计划");
            return ret;
        }

        /// <summary>
        /// 每日钻石消费领取奖励
        /// </summary>
        public GetMailItemRet GetDailyDiamondSpendGift(int id)
        {
            if (!HasActivity(Key.sid, ActivityType.单日钻石消费))
                return null;
            // Daily spend claims follow the common pattern: open activity, not yet claimed, row
            // exists, spend reaches the row's Price, then record, save and grant.
            DailyDiamondSpend data = _activityInfo.eventInfo.dailyDiamondSpend;
            if (data.states.Contains(id))
                return null;//已领取
            table_每日消费 t = GameTables.GetTDailyCon(Key.sid, id);
            if (t == null)
                return null;
            if (data.spend < t.Price)
                return null;
            data.states.Add(id);
            UpdateEventInfo(true);
            GetMailItemRet ret = new GetMailItemRet();
            GetReward(ref ret, t.parsedRewardList, "每日钻石消费活动");
            return ret;
        }

        /// <summary>
        /// 每日充值领取奖励
        /// </summary>
        public GetMailItemRet GetDailyRechargedGift(int id)
        {

            if (!HasActivity(Key.sid, ActivityType.单日充值))
                return null;

            // This slot is reset per run by ClearEventInfo case 108. States only clears when a new
            // version replaces the object.
            DailyDiamondSpend data = _activityInfo.eventInfo.dailyRecharged;
            if (data.states.Contains(id))
                return null;//已领取
            table_每日充值 t = GameTables.GetTDailyRecharge(Key.sid, id);
            if (t == null)
                return null;
            if (data.spend < t.Price)
                return null;
            data.states.Add(id);
            UpdateEventInfo(true);
            GetMailItemRet ret = new GetMailItemRet();
            GetReward(ref ret, t.parsedRewardList, "每日充值活动");
            return ret;
        }

        /// <summary>
        /// 领取开服冲冲冲奖励
        /// </summary>
        public GetMailItemRet GetPlayerLvReachGift(int id)
        {
            if (!HasActivity(Key.sid, ActivityType.开服冲冲冲))
                return null;
            // Claimed ids for the level-reach activity are kept in the list field of a Timing
            // object.
            Timing data = _activityInfo.eventInfo.playerLvReach;
            if (data.list.Contains(id))
            {
                Log.Warning("GetPlayerLvReachGift:has got id:{0}", id);
                return null;//已领取
            }
            THuoReach t = GameTables.GetTLvActivity(Key.sid, id);
            if (t == null)
            {
                return null;
            }
            PlayerInfo info = Info;
            // The threshold is the player's account level against the row's target.
            if (info.level < t.target)
            {
                Log.Warning("GetPlayerLvReachGift:level limit:{0}/{1}", info.level, t.target);
                return null;//等级不够无法领取
            }
            data.list.Add(id);
            UpdateEventInfo(true);
            GetMailItemRet ret = new GetMailItemRet();
            GetReward(ref ret, t.reward, "开服冲冲冲");
            return ret;
        }

        /// <summary>
        /// 领取49元豪礼
        /// </summary>
        public GetMailItemRet GetDailyRechargeGiftReward(int id)
        {
            if (!HasActivity(Key.sid, ActivityType.专属49元豪礼))
                return null;
            DailyDiamondSpend data = _activityInfo.eventInfo.dailyRechargeGift;
            // Any recorded entry blocks further claims, so only one tier can ever be claimed per
            // run, whichever id the request names.
            if (data.states.Count != 0)
            {
                Log.Warning("GetDailyRechargeGiftReward:has got id:{0}", data.states[0]);
                return null;//已领取
            }
            THuoReach t = GameTables.GetTRecharge49(Key.sid, id);
            if (t == null)
                return null;
            // Spend here is the recharge amount stored in the slot, compared with the tier's
            // target.
            if (data.spend < t.target)
            {
                Log.Warning("GetDailyRechargeGiftReward:recharge limit:{0}/{1}", data.spend, t.target);
                return null;
            }
            data.states.Add(id);
            UpdateEventInfo(true);
            GetMailItemRet ret = new GetMailItemRet();
            GetReward(ref ret, t.reward, "49元豪礼");
            return ret;
        }
        #endregion
    }
}
