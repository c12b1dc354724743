/*
 * Ends the player's battles of several kinds and pays out their rewards: main dungeon passes, paid
 * and free quick battles, the idle legendary battle, the 秘境 board game of dice rolls and events,
 * activity battles and guild boss battles. Most ending calls first call PmsUnchecked, which
 * accepts a result only if CheckBattlePms has just passed for the team the client sent. It then
 * clears the flags, so each such ending needs its own fresh check. The 秘境 methods share _famInfo:
 * EnterFam picks the level, FamDice moves along its events, FamEventLoot resolves the square
 * reached and SweepFam pays a fixed reward. State changes are saved through the matching Update*
 * calls before the method returns.
 */
namespace Pokemon
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using EasyGame;

    using Game;

    public partial class PokemonPlayer : Player
    {
        #region 战斗
        /// <summary>
        /// Records a cleared main dungeon level. It raises the boss-challenge quest counters, moves
        /// the stored progress forward, updates ranks, titles, quests and activities, and for level
        /// 20 may reward whoever invited this player.
        /// </summary>
        public void PassLevel(int level)
        {
            // The total, daily and weekly counters are raised before the dungeon lookup, so they
            // count even when no dungeon follows this level.
            this._questProgress.challengeBoss++;
            this._questProgress.dailyChallengeBoss++;
            this._questProgress.wChallengeBoss++;

            var ext = this.Ext;
            // When the table gives no dungeon after this level, the stored progress and level rank
            // stay as they are, but titles, quests and activities below still update.
            var dungeon = GameTables.GetTDungeonsAfter(level);
            if (dungeon != null)
            {
                // Progress never moves back. Example: a stored levelId of 12 and a next dungeon id
                // of 11 keep 12, so replaying an old level changes nothing here.
                ext.levelId = Math.Max(ext.levelId, dungeon.id);
                this.data.info.n3 = ext.levelId;
                // The team and fight value are refreshed only when passing the level earned at
                // least one new badge.
                if (this.CheckNewBadge() > 0)
                {
                    this.UpdateTeam();
                    this.UpdateFightValue(false);
                }

                // The level rank is written only once the player's level reaches the table
                // threshold.
                if (this.Info.level >= GameTables.Constant.Rankinglist)
                {
                    //上排行榜
                    PRankServer.SetRankValue(Info, RankType.Level, ext.levelId);
                }
            }

            // The quest updates run after the counters above were raised, so they see the new
            // values.
            this.CheckNewTitle(TitleType.BattleLevel);
            this.UpdateQuestProgress(QuestCategory.Daily, false, true);
            this.UpdateQuestProgress(QuestCategory.Weekly, false, true);
            this.UpdateQuestProgress(QuestCategory.OnceStart, false, true);
            this.UpdateQuestProgress();


            // The open-competition progress uses the stored levelId, which is the highest reached
            // and not necessarily the level just passed.
            UpdatePlayerOpenCompetionPrgress(OpenCompetitionType.NormalMissionLv, ext.levelId);
            UpdatePlayerOpenCompetionPrgress(OpenCompetitionType.NormalMissionLv2, ext.levelId);

            if (HasActivity(Key.sid, ActivityType.元旦扭蛋))
            {
                // 扭蛋活动--前进前进任务进度增加
                UpdateYuandanRewardProgress(YuandanRewardQuestType.前进前进, 1);
            }
            if (HasActivity(Key.sid, ActivityType.列车预热))
            {
                //七天任务--挑战副本
                UpdateSevendaysRewardProgress(SevendaysType.列车预热, 1);
            }

            // This branch runs whenever the level argument is 20, and it gives the inviter credit
            // for this player.
            if (level == 20)
            {
                string info;
                // The account table is read through the default connection when no separate
                // account connection string is set, and through that string otherwise.
                if (string.IsNullOrEmpty(VeldaTec.AccountConnString))
                    info = DatabaseMysql.QueryValues<string>("select platformInfo from t_account where pid=@p0;", this.PID).FirstOrDefault();
                else info = DatabaseMysql.QueryValuesUseConn<string>(VeldaTec.AccountConnString, "select platformInfo from t_account where pid=@p0;", this.PID).FirstOrDefault();

                // A player with no platform info has no inviter, and this is the last block, so
                // returning skips nothing else.
                if (string.IsNullOrEmpty(info))
                    return;

                var user = JSON.Parse<AWYUserInfo>(info);
                if (user == null)
                    return;
                Log.Info("account信息 fpid:{0} fsid:{1}", user.fpid, user.fsid);
                // An inviter is recorded only when both the inviter's pid and sid are non-zero.
                if (user.fpid != 0 && user.fsid != 0)
                {
                    var fcountList = DatabaseMysql.QueryValues<int>("select fcount from t_player where sid=@p0 and pid=@p1;", user.fsid, user.fpid);
                    if (fcountList.Count == 0)
                    {
                        Log.Info("没能找到邀请自己的好友信息 fuid:{0} pid:{1} sid:{2}", user.fuid, user.fpid, user.fsid);
                        return;
                    }
                    // The inviter's count is read, raised by one here and written back in a
                    // separate statement.
                    var fcount = fcountList[0] + 1;
                    Log.Info("fcount:{0}", fcount);
                    DatabaseMysql.ExecuteSQL("update t_player set fcount=@p0 where sid=@p1 and pid=@p2;", fcount, user.fsid, user.fpid);
                    // The break stops the scan at the first table row whose count equals the new
                    // total, so at most one reward mail is sent per pass.
                    foreach (var item in GameTables.THuoInviteTbl.Values)
                    {
                        if (fcount == item.data.count)
                        {
                            SendSystemMail(new PlayerKey(user.fsid, user.fpid), "邀请奖励", string.Format("您邀请的第{0}名好友[{1}]通过了20关", fcount, this.data.info.name), item.data.rewardList);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ends the idle legendary battle. On a loss there is no reward, but the current legendary
        /// is still cleared.
        /// </summary>
        public BattleEndRet EndOnhookLegendary(bool win)
        {
            // A failed or missing team check refuses the result and leaves currentLegendaryId as
            // it is.
            if (PmsUnchecked("EndOnhookLegendary"))
                return null;
            var ext = this.Ext;
            var ret = new BattleEndRet { win = win };
            if (win)
            {
                var tLegendary = GameTables.GetTMapsLegendary(ext.currentLegendaryId);
                if (tLegendary == null)
                {
                    // An unknown legendary id returns null before the reset below, so the id stays
                    // stored.
                    return null;
                }
                var items = GameTables.GetLootItemsFromTLoot(tLegendary.parsedLoot, rand);
                this.GetReward(ref ret, items, "挂机神兽");
            }

            // The legendary is cleared and saved on both a win and a loss, so each legendary pays
            // out at most once.
            ext.currentLegendaryId = 0;
            this.UpdateExts();
            return ret;
        }

        /// <summary>
        /// Runs a quick battle on the highest dungeon reached. It charges gems once the free uses
        /// are spent, pays gold, pool exp and loot, and advances quest counters.
        /// </summary>
        public BattleEndRet EndQuickBattle()
        {
            var info = this.Info;
            // Quick battle stays closed below the table's opening level.
            if (info.level < GameTables.Constant.fastBattleOpenLv)
            {
                return null;
            }
            var ext = this.Ext;
            var dungeon = GameTables.GetTDungeons(ext.levelId);
            if (dungeon == null)
                return null;
            var benifits = VipBenifit;
            // quickBattleCount counts every quick battle and quickBattleBuyCount only paid ones,
            // so their difference is the number of free uses taken. Example: 3 free uses, count 3
            // and 0 bought give 3 - 0 >= 3, so this battle is paid.
            if (ext.quickBattleCount - ext.quickBattleBuyCount >= benifits.quickBattle)
            {
                // A negative purchase limit in the VIP benefits skips this cap, so paid quick
                // battles are then unlimited.
                if (benifits.quickBattleBuy >= 0 && (ext.quickBattleBuyCount >= benifits.quickBattleBuy))
                {
                    Log.Debug("达到每日购买次数");
                    return null;
                }
                var price = GameTables.Constant.quickBattlePrice;
                // The price rises by the add price for each battle beyond the free ones. Example:
                // 3 free, count 4 and 1 bought cost the base price plus one add price.
                price += GameTables.Constant.quickBattleAddPrice * (ext.quickBattleCount - benifits.quickBattle);
                if (!this.CheckGem(price))
                {
                    Log.Error("EndQuickBattle:not enough gem:{0}/{1},{2}/{3}", price, info.gem, ext.quickBattleCount, benifits.quickBattle);
                    return null;
                }
                // The gems are spent before the bought count rises, so MakeGet receives the count
                // from before this purchase.
                this.SpendGem(price, "购买快速战斗", "快速战斗", 1, OperationType.购买快速战斗, MakeGet(ext.quickBattleBuyCount, 1));
                ext.quickBattleBuyCount++;
            }

            var ret = new BattleEndRet();
            // The rewards are the current dungeon's gold and exp multiplied by the table's
            // quick-battle times.
            var gold = dungeon.Gold * GameTables.Constant.quickBattleTimes;
            var exp = dungeon.Exp * GameTables.Constant.quickBattleTimes;
            this.AddMoney(gold, "快速战斗");
            this.AddPoolExp(exp, "快速战斗");
            // Player exp is given only when the dungeon's expLead is positive. The amount is
            // playExp times the quickBattleLead constant.
            if (dungeon.expLead > 0)
            {
                this.AddPlayerExp(dungeon.playExp* GameTables.Constant.quickBattleLead, "快速战斗", true);
            }
            ret.gold = gold;
            ret.exp = exp;

            // The extra loot rolls only when the constant loot table is configured. An empty roll
            // adds nothing.
            if (GameTables.Constant.quickBattleLoot != null)
            {
                var items = GameTables.GetLootItemsFromTLoot(GameTables.Constant.quickBattleLoot.ToList(), rand);
                if (items != null && items.Count > 0)
                {
                    this.GetReward(ref ret, items, "快速战斗");
                }
            }
            // The total count rises only after the rewards are paid. One save stores it together
            // with any bought count raised above.
            ext.quickBattleCount++;
            this.UpdateExts();

            var progress = this._questProgress;
            progress.dailyQuickBattleCount++;
            progress.quickBattleCount++;
            progress.wQuickBattleCount++;

            this.UpdateQuestProgress(QuestCategory.Daily, false, true);
            this.UpdateQuestProgress(QuestCategory.Weekly, false, true);
            this.UpdateQuestProgress(QuestCategory.OnceStart, false, true);
            this.UpdateQuestProgress();

            return ret;
        }

        /// <summary>
        /// 开始一场战斗，tip：结束的时候返回奖励
        /// </summary>
        public bool StartEngageWith(PlayerKey rival)
        {
            // Only the rival is stored. No check is made here, and the result is always true.
            engageWith = rival;
            return true;
        }
        #endregion //战斗

        #region 秘境
        /// <summary>
        /// Picks or creates the 秘境 level the player is on. The result is clamped to the range 1
        /// through the table maximum, and to at most one level beyond the highest cleared. Example:
        /// table maximum 20, highest cleared 4 and a request of 9 give 5.
        /// </summary>
        public FamLvInfo EnterFam(int lv)
        {
            lv = Math.Max(1, lv);
            lv = Math.Min(lv, table_秘境层数.maxLv);
            var famInfo = this._famInfo;
            lv = Math.Min(lv, famInfo.maxLv + 1);
            FamLvInfo lvInfo;
            // _famInfo.levels holds at most one entry, and this path keeps it at one.
            if (famInfo.levels.Count > 0)
            {
                var li = famInfo.levels[0];
                // Re-entering the same level returns the stored entry, so its board position and
                // hp are kept. Only the current level is saved when it differs.
                if (li.lv == lv)
                {
                    lvInfo = li;
                    if (famInfo.lv != lv)
                    {
                        famInfo.lv = lv;
                        this.UpdateFamInfo();
                    }
                    return lvInfo;
                }
            }
            // Any other level gets a fresh board. If the table gives none, nothing is changed and
            // null is returned.
            lvInfo = GameTables.InitFamLvInfo(lv, rand);
            if (lvInfo != null)
            {
                // The list is reduced to the new entry alone. With one entry it is overwritten.
                // With none or several, the new one is put first and the rest are removed.
                if (famInfo.levels.Count == 1)
                    famInfo.levels[0] = lvInfo;
                else
                {
                    famInfo.levels.Insert(0, lvInfo);
                    if (famInfo.levels.Count > 1)
                    {
                        famInfo.levels.RemoveRange(1, famInfo.levels.Count - 1);
                    }
                }
                famInfo.lv = lv;
                this.UpdateFamInfo();
            }

            return lvInfo;
        }
        /// <summary>
        /// Rolls the 秘境 die and moves along the current level's events. A num below 1 is a free
        /// random roll. A num from 1 to 6 is a chosen roll paid with items. The method returns the
        /// steps moved, or 0 when refused.
        /// </summary>
        public int FamDice(int num)
        {
            // Above 6 is rejected, while 0 and negative values select the free roll below.
            if (num > 6)
            {
                Log.Error("FamDice:invalid num:{0}", num);
                return 0;
            }
            var famInfo = this._famInfo;
            if (famInfo.lv == 0)
            {
                Log.Error("FamDice:invalid lv:{0}", 0);
                return 0;
            }
            // The current level must have a stored board, which EnterFam creates.
            var fLv = famInfo.levels.FirstOrDefault(e => e.lv == famInfo.lv);
            if (fLv == null)
            {
                Log.Error("FamDice:invalid lv:{0}", famInfo.lv);
                return 0;
            }
            //免费
            if (num < 1)
            {
                if (famInfo.count >= GameTables.Constant.Famtruns)
                {
                    Log.Error("FamDice:use out free count:{0}/{1}", famInfo.count, GameTables.Constant.Famtruns);
                    return 0;
                }
                // Next(1, 7) excludes its upper bound, so the roll is 1 to 6. It uses up one of
                // the free rolls.
                num = rand.Next(1, 7);
                famInfo.count++;
            }
            else
            {
                Log.Debug("限制次数{0},默认值{1}", famInfo.buyCount, GameTables.Constant.FamDemtruns);
                // Chosen rolls are capped by buyCount against the table limit.
                if (famInfo.buyCount >= GameTables.Constant.FamDemtruns)
                {
                    Log.Debug("购买定点筛子的次数已达到最大值");
                    return 0;
                }
                var price = new Item(GameTables.Constant.FamAdvtrunsPrice.type, GameTables.Constant.FamAdvtrunsPrice.count);
                if (!this.CheckAnything(price.type, price.count))
                {
                    Log.Error("FamDice:not enough:{0};{1}", price.type, price.count);
                    return 0;
                }
                // The items are spent before buyCount rises, so MakeGet receives the count from
                // before this purchase.
                this.SpendAnything(price.type, price.count, "定点骰子", "定点骰子", 1, OperationType.定点骰子, MakeGet(famInfo.buyCount, 1));
                famInfo.buyCount++;
            }

            var newIndex = fLv.index + num;
            // The move stops at the last event, which FamEventLoot treats as the boss. Example:
            // index 10, 13 events and a roll of 5 give 15, clamped to 12.
            newIndex = Math.Min(newIndex, fLv.events.Count - 1);
            fLv.index = newIndex;
            this.UpdateFamInfo();
            return num;
        }
        /// <summary>
        /// Resolves the event on the current board square and returns its rewards. The hp change is
        /// applied for every kind of event. The boss ends the level on a win and steps back one
        /// square on a loss. Other squares give loot, gold per click or a boost to the first
        /// follower pokemon.
        /// </summary>
        public BattleEndRet FamEventLoot(bool win, int click)
        {
            // An out-of-range click count is logged and clamped to the range 0 to 200 rather than
            // rejected.
            if (click < 0 || click > 200)
            {
                Log.Error("FamEventLoot:click:{0}", click);
                click = Math.Max(0, click);
                click = Math.Min(click, 200);
            }
            var famInfo = this._famInfo;
            if (famInfo.lv == 0)
            {
                Log.Error("FamEventLoot:invalid lv:{0}", famInfo.lv);
                return null;
            }
            var index = famInfo.levels.FindIndex(e => e.lv == famInfo.lv);
            if (index == -1)
            {
                Log.Error("FamEventLoot:invalid lv:{0}", famInfo.lv);
                return null;
            }

            var fLv = famInfo.levels[index];
            var tFamLv = GameTables.GetTFamLv(fLv.lv);
            if (tFamLv == null)
            {
                Log.Error("FamEventLoot:no data for lv:{0}", fLv.lv);
                return null;
            }
            // Index 0 is the start square and holds no event to resolve.
            if (fLv.index == 0)
            {
                Log.Error("FamEventLoot:start postion:{0}", fLv.index);
                return null;
            }
            // The highest cleared level is kept from before resolution, so the title check at the
            // end runs only when this call clears a new level.
            int maxLv = famInfo.maxLv;
            var eventId = fLv.events[fLv.index];
            // Event ids stored on the board are 1-based positions into the table's event list.
            var f = tFamLv.events[eventId - 1];
            fLv.hp += f.hpRecover;
            fLv.hp -= f.hpReduce;
            var ret = new BattleEndRet();
            List<Item> items = null;
            // The last square is the boss, because FamDice never moves past it.
            if (fLv.index == fLv.events.Count - 1)
            {
                // Only the boss and NPC events require a passed team check.
                if (PmsUnchecked("FamBOSS"))
                    return null;
                if (win)
                {
                    // Winning the boss records the level as cleared, removes its board and sets
                    // the current level to 0. Further rolls then fail until EnterFam is called
                    // again.
                    famInfo.maxLv = Math.Max(famInfo.maxLv, fLv.lv);
                    items = f.loots;
                    famInfo.levels.RemoveAt(index);
                    famInfo.lv = 0;
                }
                else
                {
                    // A lost boss fight moves the player back one square, never below the start.
                    fLv.index = Math.Max(0, fLv.index - 1);
                }
            }
            else if (f.unkown)
            {
                // Next(1, 9) gives an id from 1 to 8. It replaces the unknown square on the board
                // and is returned in levelId.
                ret.levelId = rand.Next(1, 9);
                fLv.events[fLv.index] = ret.levelId;
                items = f.loots;
            }
            else if (f.moleCount != null)
            {
                // Gold is paid per click and clamped so it is never negative.
                var gold = f.moleGold * click;
                gold = Math.Max(0, gold);
                ret.gold = gold;
                this.AddMoney(gold, "秘境事件");
                // moleCount holds three rising thresholds. Example: thresholds 10, 20 and 30 with
                // 25 clicks give the first two loots. With fewer than 10 clicks the gold is paid
                // but no items are given.
                if (click >= f.moleCount[0] && click < f.moleCount[1])
                    items = f.loots.Take(1).ToList();
                else if (click >= f.moleCount[1] && click < f.moleCount[2])
                    items = f.loots.Take(2).ToList();
                else if (click >= f.moleCount[2])
                    items = f.loots.Take(3).ToList();
            }
            else if (f.weights != null)
            {
                // The first non-zero follow slot is used, since 0 marks an empty slot. Without a
                // found pokemon this event gives nothing.
                var followPmId = this._team.follows.FirstOrDefault(e => e != 0);
                var pm = this.GetElfById(followPmId);
                if (pm != null)
                {
                    // The selected index picks one effect: 0 adds effort to all six stats, 1 adds
                    // love exp and 2 adds exp straight to the stored data. Any other index changes
                    // no value, but the pokemon is still saved and returned.
                    var effIndex = f.LeafSelect(rand);
                    if (effIndex == 0)
                    {
                        var effort = f.leafEffort;
                        pm.AddEffort(effort, effort, effort, effort, effort, effort, "秘境事件");
                    }
                    else if (effIndex == 1)
                    {
                        pm.AddLoveExp(f.leafLove);
                    }
                    else if (effIndex == 2)
                    {
                        pm.Data.exp += f.leafExp;
                    }
                    pm.Update();
                    this.UpdatePms();
                    ret.pokemons.Add(pm.Info);
                }
            }
            else if (f.npc)
            {
                if (PmsUnchecked("FamNPC"))
                    return null;
                items = f.loots;
            }
            else
            {
                items = f.loots;
            }
            if (items != null && items.Count > 0)
            {
                this.GetReward(ref ret, items, "秘境事件");
            }

            // While a collect-word activity runs and the level table has its loot, each resolved
            // event rolls extra items.
            if (HasActivity(Key.sid, ActivityType.普通关卡集字) && tFamLv.normalCollectLoots != null)
            {
                var aitems = GameTables.GetLootItemsFromTLoot(tFamLv.normalCollectLoots, rand);
                if (aitems.Count > 0)
                {
                    this.GetReward(ref ret, aitems, "秘境事件集字");
                }
            }

            if (HasActivity(Key.sid, ActivityType.中秋集字) && tFamLv.festivalCollectLoots != null)
            {
                var aitems = GameTables.GetLootItemsFromTLoot(tFamLv.festivalCollectLoots, rand);
                if (aitems.Count > 0)
                {
                    this.GetReward(ref ret, aitems, "中秋活动集字(秘境事件)");
                }
            }
            // A single save at the end covers every branch. It is reached only after all of the
            // early returns above have been passed.
            UpdateFamInfo();
            if (famInfo.maxLv > maxLv)
            {
                this.CheckNewTitle(TitleType.Rift);
            }
            return ret;
        }
        /// <summary>
        /// Pays the level's fixed sweep reward in place of playing. It needs a non-zero superCard
        /// and a current level with table data. It spends SweepAward10 free rolls at once and
        /// leaves the board position and cleared level unchanged.
        /// </summary>
        public BattleEndRet SweepFam()
        {
            if (_activityInfo.superCard == 0)
            {
                Log.Error("SweepFam:sid:{0},pid:{1}需要终身卡:{2}", Key.sid, Key.pid, _activityInfo.superCard);
                return null;
            }
            var famInfo = this._famInfo;
            if (famInfo.lv == 0)
            {
                Log.Error("SweepFam:invalid lv:{0}", 0);
                return null;
            }
            var lvInfo = famInfo.levels.FirstOrDefault(e => e.lv == famInfo.lv);
            if (lvInfo == null)
            {
                Log.Error("SweepFam:invalid lv:{0}", famInfo.lv);
                return null;
            }
            var tFam = GameTables.GetTFamLv(lvInfo.lv);
            if (tFam == null)
            {
                Log.Error("SweepFam:no data for lv:{0}", lvInfo.lv);
                return null;
            }
            // The whole batch of free rolls must fit. Example: 20 free rolls, 12 used and a cost
            // of 10 give 22 > 20, so the sweep is refused.
            if (famInfo.count + GameTables.Constant.SweepAward10 > GameTables.Constant.Famtruns)
            {
                Log.Error("SweepFam:use out free count:{0}/{1}", famInfo.count, GameTables.Constant.Famtruns);
                return null;
            }
            // The free count is raised and saved before the rewards are granted.
            famInfo.count += GameTables.Constant.SweepAward10;
            this.UpdateFamInfo();
            var ret = new BattleEndRet();
            this.GetReward(ref ret, tFam.sweepReward, "秘境扫荡");

            if (HasActivity(Key.sid, ActivityType.普通关卡集字) && tFam.normalCollectLootAll != null)
            {
                var items = GameTables.GetLootItemsFromTLoot(tFam.normalCollectLootAll, rand);
                if (items.Count > 0)
                    this.GetReward(ref ret, items, "秘境扫荡集字");
            }
            if (HasActivity(Key.sid, ActivityType.中秋集字) && tFam.festivalCollectLootAll != null)
            {
                var items = GameTables.GetLootItemsFromTLoot(tFam.festivalCollectLootAll, rand);
                if (items.Count > 0)
                    this.GetReward(ref ret, items, "中秋活动集字(秘境扫荡)");
            }

            return ret;
        }
        #endregion

        #region //活动
        /// <summary>
        /// Buys one activity battle use for items whose cost grows with each purchase. aBBC counts
        /// purchases, and aBUC is the number of uses that EndActivityBattle spends.
        /// </summary>
        public bool BuyActivityBattleCount()
        {
            if (!HasActivity(Key.sid, ActivityType.活动副本))
                return false;
            var acb = this._activityInfo.eventInfo.acBattle;
            var price = GameTables.Constant.HuoBOSSPrice;
            // The count is raised on this new Item, and GameTables.Constant.HuoBOSSPrice is only
            // read.
            price = new Item(price.type, price.count);
            var add = GameTables.Constant.HuoBOSSAddPrice;
            // Only the count of the add price is used, and the item type comes from the base
            // price. Example: base 50, add 10 and 2 earlier purchases cost 70.
            price.count += add.count * acb.aBBC;
            if (!this.CheckAnything(price.type, price.count))
                return false;
            this.SpendAnything(price.type, price.count, "购买活动副本", "活动副本", 1, OperationType.购买活动副本, MakeGet(acb.aBBC, 1));

            acb.aBUC++;
            acb.aBBC++;
            this.UpdateEventInfo();
            return true;
        }
        /// <summary>
        /// Ends an activity battle. A use is spent whenever the team check passed, the battle id
        /// exists for this server and a use is left. Loot is rolled only on a win.
        /// </summary>
        public BattleEndRet EndActivityBattle(bool win, int id)
        {
            if (PmsUnchecked("EndActivityBattle"))
                return null;
            var tBattle = GameTables.GetTHuoZhandou(Key.sid, id);
            if (tBattle == null)
                return null;

            var acb = this._activityInfo.eventInfo.acBattle;
            if (acb.aBUC < 1)
                return null;
            // The use is spent and saved before the outcome is checked, so a loss also uses it up.
            acb.aBUC--;
            this.UpdateEventInfo();
            var ret = new BattleEndRet();
            if (win)
            {
                var items = GameTables.GetLootItemsFromTLoot(tBattle.parsedLoot, rand);
                this.GetReward(ref ret, items, "活动副本");
            }
            return ret;
        }
        #endregion

        #region 公会
        /// <summary>
        /// 进入公会副本（进入之前先检查是否可以战斗）
        /// </summary>
        /// <param name="pk">玩家key</param>
        /// <param name="id">公会副本Id</param>
        public GuildBossInfo EnterGuildBoss(PlayerKey pk, int id)
        {
            // Entering does not use the team check. Only EndGuildBoss consumes it.
            var guild = this.Guild;
            if (guild == null)
            {
                Log.Error("EnterGuildBoss:no guild");
                return null;
            }

            return guild.EnterGuildBoss(id, pk, Info);
        }
        /// <summary>
        /// 公会BOSS
        /// </summary>
        public GuildBossInfo EndGuildBoss(PlayerKey pk, int id, List<double> attack)
        {
            // The result is refused unless a team check has just passed. The guild receives the
            // player's own Key along with pk.
            if (PmsUnchecked("EndGuildBoss"))
                return null;
            var guild = this.Guild;
            if (guild == null)
            {
                Log.Error("EndGuildBoss:no guild");
                return null;
            }

            return guild.EndGuildBoss(Key, pk, id, attack);
        }
        #endregion

        #region //宠物
        /// <summary>
        /// Checks the team the client sent against the stored pokemon and records the outcome for
        /// PmsUnchecked. Stats may be reported equal or lower but never higher. Example: a stored
        /// effort.atk of 100 accepts 90 and rejects 110. Equip, skills, gender, nature and type
        /// must match exactly.
        /// </summary>
        public bool CheckBattlePms(List<PmInfoData> pms, PokemonStats stats)
        {
            // The check is marked as done and failed first, so every early return below leaves a
            // failed check that PmsUnchecked rejects.
            this._pmsChecked = true;
            this._pmsCheckedPass = false;
            if (pms == null || pms.Count == 0)
            {
                Log.Warning("CheckBattlePms:sid:{0},pid:{1},none pm", Key.sid, Key.pid);
                return false;
            }
            if (stats == null)
            {
                return false;
            }

            for (int i = 0, imax = pms.Count; i < imax; i++)
            {
                var pm = pms[i];
                if (pm == null)
                {
                    Log.Error("CheckBattlePms:sid:{0},pid:{1} null pm", Key.sid, Key.pid);
                    return false;
                }
                if (pm.effort == null)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1},invalid effort", Key.sid, Key.pid);
                    return false;
                }
                if (pm.iv == null)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1},invalid iv", Key.sid, Key.pid);
                    return false;
                }
                // Exactly four equip and four skill slots are required from the client. The loops
                // below then run over the stored arrays' length.
                if (pm.equip == null || pm.equip.Length != 4)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1},invalid equip", Key.sid, Key.pid);
                    return false;
                }
                if (pm.skills == null || pm.skills.Length != 4)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1},invalid skills", Key.sid, Key.pid);
                    return false;
                }

                // Each pokemon is matched by id among the player's own pokemon. An id the player
                // does not own fails the check.
                var dbPm = this._pms.FirstOrDefault(p => p.ID == pm.id);
                if (dbPm == null)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1},find none pm:{2}", Key.sid, Key.pid, pm.id);
                    return false;
                }
                var data = dbPm.Data;
                if (data.effort.atk < pm.effort.atk)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} effort.atk check failded, {2} vs {3},id:{4}", Key.sid, Key.pid, data.effort.atk, pm.effort.atk, pm.id);
                    return false;
                }
                if (data.effort.def < pm.effort.def)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} effort.def check failded, {2} vs {3},id:{4}", Key.sid, Key.pid, data.effort.def, pm.effort.def, pm.id);
                    return false;
                }
                if (data.effort.hp < pm.effort.hp)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} effort.hp check failded, {2} vs {3},id:{4}", Key.sid, Key.pid, data.effort.hp, pm.effort.hp, pm.id);
                    return false;
                }
                if (data.effort.spAtk < pm.effort.spAtk)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} effort.spAtk check failded, {2} vs {3},id:{4}", Key.sid, Key.pid, data.effort.spAtk, pm.effort.spAtk, pm.id);
                    return false;
                }
                if (data.effort.spDef < pm.effort.spDef)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} effort.spDef check failded, {2} vs {3},id:{4}", Key.sid, Key.pid, data.effort.spDef, pm.effort.spDef, pm.id);
                    return false;
                }
                if (data.effort.speed < pm.effort.speed)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} effort.speed check failded, {2} vs {3},id:{4}", Key.sid, Key.pid, data.effort.speed, pm.effort.speed, pm.id);
                    return false;
                }
                for (int j = 0, jmax = data.equip.Length; j < jmax; j++)
                {
                    if (data.equip[j] != pm.equip[j])
                    {
                        Log.Warning("CheckBattlePms:sid:{0},pid:{1} equip check failded, {2} vs {3},id:{4},index:{5}", Key.sid, Key.pid, data.equip[j], pm.equip[j], pm.id, j);
                        return false;
                    }
                }
                if (data.gender != pm.gender)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} gender check failed,{2} vs {3},id:{4}", Key.sid, Key.pid, data.gender, pm.gender, pm.id);
                    return false;
                }
                if (data.intimacyLv < pm.intimacyLv)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} intimacyLv check failed,{2} vs {3},id:{4}", Key.sid, Key.pid, data.intimacyLv, pm.intimacyLv, pm.id);
                    return false;
                }
                if (data.iv.atk < pm.iv.atk)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} iv.atk check failded, {2} vs {3},id:{4}", Key.sid, Key.pid, data.iv.atk, pm.iv.atk, pm.id);
                    return false;
                }
                if (data.iv.def < pm.iv.def)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} iv.def check failded, {2} vs {3},id:{4}", Key.sid, Key.pid, data.iv.def, pm.iv.def, pm.id);
                    return false;
                }
                if (data.iv.hp < pm.iv.hp)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} iv.hp check failded, {2} vs {3},id:{4}", Key.sid, Key.pid, data.iv.hp, pm.iv.hp, pm.id);
                    return false;
                }
                if (data.iv.spAtk < pm.iv.spAtk)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} iv.spAtk check failded, {2} vs {3},id:{4}", Key.sid, Key.pid, data.iv.spAtk, pm.iv.spAtk, pm.id);
                    return false;
                }
                if (data.iv.spDef < pm.iv.spDef)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} iv.spDef check failded, {2} vs {3},id:{4}", Key.sid, Key.pid, data.iv.spDef, pm.iv.spDef, pm.id);
                    return false;
                }
                if (data.iv.speed < pm.iv.speed)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} iv.speed check failded, {2} vs {3},id:{4}", Key.sid, Key.pid, data.iv.speed, pm.iv.speed, pm.id);
                    return false;
                }
                if (data.lv < pm.lv)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} lv check failed,{2} vs {3},id:{4}", Key.sid, Key.pid, data.lv, pm.lv, pm.id);
                    return false;
                }
                if (data.nature != pm.nature)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} nature check failed,{2} vs {3},id:{4}", Key.sid, Key.pid, data.nature, pm.nature, pm.id);
                    return false;
                }
                for (int j = 0, jmax = data.skills.Length; j < jmax; j++)
                {
                    if (data.skills[j] != pm.skills[j])
                    {
                        Log.Warning("CheckBattlePms:sid:{0},pid:{1} skills check failded, {2} vs {3},id:{4},index:{5}", Key.sid, Key.pid, data.skills[j], pm.skills[j], pm.id, j);
                        return false;
                    }
                }
                if (data.star < pm.star)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1} star check failed,{2} vs {3},id:{4}", Key.sid, Key.pid, data.star, pm.star, pm.id);
                    return false;
                }
                if (data.type != pm.type)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1},type mismatch:{2} vs {3},id:{4}", Key.sid, Key.pid, data.type, pm.type, pm.id);
                    return false;
                }
                if (data.advance < pm.advance)
                {
                    Log.Warning("CheckBattlePms:sid:{0},pid:{1},advance mismatch:{2} vs {3},id:{4}", Key.sid, Key.pid, data.advance, pm.advance, pm.id);
                    return false;
                }
            }

            // The pass is set only after every pokemon has cleared every comparison.
            this._pmsCheckedPass = true;

            return true;
        }
        /// <summary>
        /// Returns true when an ending call must refuse its result. Either way both flags are
        /// cleared, so one passed check allows exactly one ending. Example: after a passed check,
        /// the first EndActivityBattle is accepted and a second one without a new check is refused.
        /// </summary>
        public bool PmsUnchecked(string reason)
        {
            if (!this._pmsChecked || !this._pmsCheckedPass)
            {
                Log.Warning("{0}:sid:{1},pid:{2} unchecked:{3} or not pass check:{4}", reason, Key.sid, Key.pid, this._pmsChecked, this._pmsCheckedPass);
                this._pmsChecked = false;
                this._pmsCheckedPass = false;
                return true;
            }
            this._pmsChecked = false;
            this._pmsCheckedPass = false;
            return false;
        }
        #endregion //宠物

        #region //极限挑战(升级层数)
        public int UpgradeSubway()
        {
            return 0;
        }
        #endregion

        #region //极限挑战(购买能量)
        public BuyBattleSubwayRet BuyBattleSubway()
        {
            return null;
        }
        #endregion
    }
}
