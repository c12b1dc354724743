/*
 * Handles the player's team and equipment actions: share-gift claims, special-dungeon attempt
 * counting and settlement, follow and help slots, formations and the battle grid, badges,
 * equipment strengthen/enchant/refine, and wing equipping. Most actions read a config row from
 * GameTables and validate against player state held in _team, _activityInfo, _battleProgress and
 * _questProgress. Where costs apply, every cost is checked before anything is spent, then state is
 * mutated, then the matching Update* calls run. Special-dungeon counters are created by
 * InitSpecialBattle, reset by SpecialBattleNewDayClear, and consumed by UseSpecialBattleCount when
 * EndSpecialBattle settles a fight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;

namespace Pokemon
{
    public partial class PokemonPlayer : Game.Player
    {
        /// <summary>
        /// 分享得到物品
        /// </summary>
        /// <param name="id">小于等于零表示每日分享；大于零表示指定分享累计任务</param>
        public GetMailItemRet GetShareGift(int id)
        {
            // Clamping makes -3 and 0 take the same daily branch, so only positive ids reach the
            // cumulative-task lookup.
            id = Math.Max(0, id);
            // ret is returned empty on success; the reward itself goes out by system mail, and
            // null is the only failure signal callers get.
            GetMailItemRet ret = new GetMailItemRet();
            if (id == 0)
            {
                // dShare counts today's claims; with inviteCountDay 3, the fourth claim returns
                // null. This method sets shareCD but does not check it.
                if (_activityInfo.ext.dShare >= GameTables.Constant.inviteCountDay)
                {
                    Log.Warning("GetShareGift:daily share count limit:{0}/{1}", _activityInfo.ext.dShare, GameTables.Constant.inviteCountDay);
                    return null;
                }
                // Checked before the counter moves, so a missing reward config does not use up one
                // of the day's shares.
                if (string.IsNullOrEmpty(GameTables.Constant.inviteReward))
                {
                    Log.Warning("GetShareGift:none daily share reward");
                    return null;
                }
                _activityInfo.ext.dShare++;
                // The cooldown is now plus inviteTime minutes, e.g. inviteTime 10 at 12:00 gives
                // 12:10.
                _activityInfo.ext.shareCD = DateTime.Now + TimeSpan.FromMinutes(GameTables.Constant.inviteTime);
                this.UpdateDShare();
                this.SendSystemMail("游戏分享", "每日分享礼包", GameTables.Constant.inviteReward);
            }
            else
            {
                // shares lists the cumulative task ids already paid out, so each task can be
                // claimed once.
                if (_activityInfo.ext.shares.Contains(id))
                {
                    Log.Warning("GetShareGift:has got id:{0}", id);
                    return null;
                }
                var table = GameTables.GetTHuoInvite(id);
                if (table == null) return null;
                // share is the running total of shares; a task with count 5 is refused while share
                // is 4 or lower.
                if (_activityInfo.ext.share < table.data.count)
                {
                    Log.Warning("GetShareGift:share count limit:{0}/{1}", _activityInfo.ext.share, table.data.count);
                    return null;
                }
                // The mail goes out before the id is recorded, and no return path lies between the
                // two, so both happen or neither does.
                this.SendSystemMail("游戏分享", "累计分享礼包", table.data.rewardList);
                _activityInfo.ext.shares.Add(id);
            }
            // Runs for both branches, because the daily branch also changed share-related state.
            this.UpdateShares();
            return ret;
        }

        /// <summary>
        /// Replaces the special data with a new object, then pads its counts list up to maxCount
        /// with fresh CountItem entries; entry i serves dungeon type i + 1.
        /// </summary>
        void InitSpecialBattle()
        {
            _battleProgress.special = new SpecialBattleData();
            var list = _battleProgress.special.counts;
            for (int i = list.Count, len = table_特殊副本类型相关.maxCount; i < len; i++)
            {
                CountItem item = new CountItem();
                list.Add(item);
            }
        }

        /// <summary>
        /// Daily reset of every per-type counter. On a type's open weekday used goes to 0. On other
        /// days used is preset to the full allowance plus the recovery budget, so the
        /// remaining-count formula in UseSpecialBattleCount stays at or below zero even after all
        /// recoveries.
        /// </summary>
        void SpecialBattleNewDayClear(table_vip设置 vip, DayOfWeek week)
        {
            var list = _battleProgress.special.counts;
            // DayOfWeek as an integer string, Sunday "0" through Saturday "6", matched against the
            // type's openWeek.
            var strWeek = ((int)week).ToString();
            for (int i = 0, len = list.Count; i < len; i++)
            {
                // Rows missing from the type table leave their counter untouched.
                var levelType = GameTables.GetTSpecialDungeonsType(i + 1);
                if (levelType != null)
                {
                    var item = list[i];
                    item.bought = 0;
                    item.recovered = 0;
                    item.reusable = 0;
                    item.time = DateTime.Now;
                    // Closed-day example for type 8: countBegin 3, Carry 2, CarryRecover 1 gives
                    // used 6; left is 3 + 2 + 0 - 6 + 0 = -1, and one recovery only lifts it to 0,
                    // so no attempt is allowed.
                    if (levelType.openWeek.Contains(strWeek))
                        item.used = 0;
                    else if (levelType.type == 8)
                        item.used = levelType.countBegin + vip.Carry + vip.CarryRecover;
                    else
                        item.used = levelType.countBegin + vip.spDunBuyCount + vip.spDunRecover;
                }
            }
        }

        /// <summary>
        /// Consumes one attempt for the dungeon type, returning false without consuming when the
        /// type is closed today or nothing remains. It first accrues time-based recoveries into
        /// reusable, then spends reusable before used.
        /// </summary>
        bool UseSpecialBattleCount(table_特殊副本 levelData, table_特殊副本类型相关 tSpecialDungeonsType, DateTime now)
        {
            var list = _battleProgress.special.counts;
            // A stored list shorter than maxCount is padded here, so the index lookup below does
            // not run past the end.
            if (list.Count < table_特殊副本类型相关.maxCount)
            {
                for (int i = list.Count, len = table_特殊副本类型相关.maxCount; i < len; i++)
                {
                    list.Add(new CountItem());
                }
            }
            var strWeek = ((int)now.DayOfWeek).ToString();
            bool open = tSpecialDungeonsType.openWeek.Contains(strWeek);
            if (!open)
            {
                // Five-minute grace: if today is closed but five minutes ago was still an open
                // day, the settlement is accepted, e.g. at 00:03 after an open day.
                strWeek = ((int)now.AddMinutes(-5).DayOfWeek).ToString();
                open = tSpecialDungeonsType.openWeek.Contains(strWeek);
                if (!open) return false;
            }
            // Type 1 maps to counts[0], the same i + 1 mapping used by SpecialBattleNewDayClear.
            var idx = levelData.type - 1;
            var item = list[idx];
            var vip = VipBenifit;
            // Type 8 draws its allowance and recovery budget from vip.Carry and vip.CarryRecover;
            // every other type uses spDunBuyCount and spDunRecover. The two branches otherwise
            // follow the same steps.
            if (tSpecialDungeonsType.type == 8)
            {
                // No recovery accrues once the daily recovery budget is used, the reusable cap
                // SpDunRecoTimeEnd is reached, or nothing has been used yet; the clock is
                // restarted at now so waiting begins from here.
                if (item.recovered >= vip.CarryRecover || item.reusable >= GameTables.Constant.SpDunRecoTimeEnd || item.used == 0)
                    item.time = now;
                else
                {
                    // Worked example: SpDunRecoverTime 30 gives spanNeed 1800 s; 4000 s elapsed
                    // yields 2 periods with 400 s left over, capped by the room left under
                    // SpDunRecoTimeEnd.
                    var timeSpan = (int)(now - item.time).TotalSeconds;
                    var spanNeed = GameTables.Constant.SpDunRecoverTime * 60;
                    if (timeSpan >= spanNeed)
                    {
                        var count = Math.Min(GameTables.Constant.SpDunRecoTimeEnd - item.reusable, timeSpan / spanNeed);
                        item.reusable += count;
                        item.recovered += count;
                        // After crediting periods, the clock moves to now, and while still under
                        // the cap it is pulled back by the leftover 400 s so the partial period is
                        // not lost.
                        item.time = now;
                        //周期数不够上限回退
                        if (item.reusable < GameTables.Constant.SpDunRecoTimeEnd)
                            item.time = item.time.AddSeconds(-(timeSpan % spanNeed));
                    }
                }
                //获取剩余次数
                var left = tSpecialDungeonsType.countBegin + vip.Carry + item.bought
                    - item.used + item.reusable;
                // Example: countBegin 3, Carry 2, bought 0, used 4, reusable 1 gives left 2, so
                // the attempt goes ahead.
                if (left <= 0) return false;
            }
            else
            {
                // Same recovery rule as the type 8 branch, limited by vip.spDunRecover instead of
                // CarryRecover.
                if (item.recovered >= vip.spDunRecover || item.reusable >= GameTables.Constant.SpDunRecoTimeEnd || item.used == 0)
                    item.time = now;
                else
                {
                    // Elapsed seconds are truncated to int, then whole periods of SpDunRecoverTime
                    // minutes are credited.
                    var timeSpan = (int)(now - item.time).TotalSeconds;
                    var spanNeed = GameTables.Constant.SpDunRecoverTime * 60;
                    if (timeSpan >= spanNeed)
                    {
                        var count = Math.Min(GameTables.Constant.SpDunRecoTimeEnd - item.reusable, timeSpan / spanNeed);
                        item.reusable += count;
                        item.recovered += count;
                        item.time = now;
                        //周期数不够上限回退
                        if (item.reusable < GameTables.Constant.SpDunRecoTimeEnd)
                            item.time = item.time.AddSeconds(-(timeSpan % spanNeed));
                    }
                }
                //获取剩余次数
                var left = tSpecialDungeonsType.countBegin + vip.spDunBuyCount + item.bought
                    - item.used + item.reusable;
                // left counts spDunBuyCount instead of Carry; zero or less refuses the attempt.
                if (left <= 0) return false;
            }
            //先扣重用次数
            if (item.reusable != 0)
                item.reusable--;
            else
                item.used++;
            // Reaching here means one attempt was taken, from reusable if any was banked,
            // otherwise by raising used.
            return true;
        }

        /// <summary>
        /// Settles a special-dungeon fight. An attempt is consumed whatever the outcome; only a win
        /// records the pass, rolls rewards and activity loot, grants love and effort experience,
        /// and advances quest counters. The result copies battle fields plus the live special
        /// progress.
        /// </summary>
        public SpecialBattleEndRet EndSpecialBattle(int seed, int level, bool win,
            List<int> pokemons, List<BattleOperation> ops)
        {
            // One timestamp is taken so the weekday check and recovery accounting all see the same
            // moment.
            DateTime now = DateTime.Now;
            var change = false;
            if (PmsUnchecked("EndSpecialBattle")) return null;
            var levelData = GameTables.GetSpecialLevelClassData(level);
            if (levelData == null) return null;
            // The type row is looked up from the level's type, the same value
            // UseSpecialBattleCount turns into a counter index.
            var chiptype = GameTables.GetTSpecialDungeonsType(levelData.type);
            if (chiptype == null)
            {
                return null;
            }
            // Consumed before the win check, so losses cost an attempt too; a closed day or empty
            // count returns null before any reward.
            if (!UseSpecialBattleCount(levelData, chiptype, now))
                return null;
            BattleEndRet battleEnd = new BattleEndRet();
            battleEnd.win = win;
            if (battleEnd.win)
            {
                //通关记录
                var index = _battleProgress.special.pass.FindIndex(e => e == levelData.id);
                if (index < 0)
                    _battleProgress.special.pass.Add(levelData.id);
                if (levelData.rewards != null && levelData.rewards.Count != 0)
                {
                    var r = rand;
                    var itemsAdd = levelData.rewards;
                    for (int i = 0, len = itemsAdd.Count; i < len; i++)
                    {
                        ProbReward item = itemsAdd[i];
                        // Each reward rolls on its own: Next(0, 100) yields 0 to 99, so prob 30
                        // succeeds on rolls 0 to 29, prob 100 on every roll and prob 0 on none.
                        int prob = r.Next(0, 100);
                        if (prob < item.prob)
                        {
                            AddAnything(item.type, item.count, "特殊副本胜利");
                            battleEnd.items.Add(new Item()
                            {
                                type = item.type,
                                count = item.count
                            });
                        }
                    }
                }
                // Activity loot is merged into battleEnd through GetReward, and only when the
                // level defines a loot set for that activity.
                if (HasActivity(Key.sid, ActivityType.CollectCardsOfNormalWeekend)
                    && levelData.normalCollectLoots != null)
                {
                    var lootItems = GameTables.GetLootItemsFromTLoot(levelData.normalCollectLoots, rand);
                    if (lootItems.Count != 0) GetReward(ref battleEnd, lootItems, "特殊副本集字");
                }
                if (HasActivity(Key.sid, ActivityType.CollectCardsOfFestival)
                    && levelData.festivalCollectLoots != null)
                {
                    var lootItems = GameTables.GetLootItemsFromTLoot(levelData.festivalCollectLoots, rand);
                    if (lootItems.Count != 0) GetReward(ref battleEnd, lootItems, "中秋活动集字（特舒副本）");
                }
                if (HasActivity(Key.sid, ActivityType._140730_追梦飞天之兔子报恩))
                    UpdateSevendaysRewardProgress(SevendaysType.完成特殊副本, 1);
                if (pokemons != null && pokemons.Count != 0)
                {
                    var pms = GetBattlePms(pokemons).ToArray();
                    var monsters = GameTables.GetLevelMonsters(level).ToArray();
                    if (pms.Length != 0 && monsters.Length != 0)
                    {
                        // Totals over all of the level's monsters are given in full to every
                        // listed pokemon, not split: monsters with LoveExp 5 and 3 give each
                        // pokemon 8.
                        int loveExp = monsters.Sum(e => e.LoveExp);
                        int effortAtk = monsters.Sum(e => e.AddAtkBase);
                        int effortDef = monsters.Sum(e => e.AddDefBase);
                        int effortHp = monsters.Sum(e => e.AddHpBase);
                        int effortAtkSp = monsters.Sum(e => e.AddAtkSpBase);
                        int effortDefSp = monsters.Sum(e => e.AddDefSpBase);
                        int effortSpe = monsters.Sum(e => e.AddSpeBase);
                        // change stays false when every gain is zero; the per-pokemon Update calls
                        // below still run, but the team-wide refresh is skipped.
                        if (loveExp != 0 || effortAtk != 0 || effortDef != 0
                            || effortHp != 0 || effortAtkSp != 0 || effortDefSp != 0 || effortSpe != 0)
                            change = true;
                        for (int i = 0, all = pms.Length; i < all; i++)
                        {
                            pms[i].AddLoveExp(loveExp);
                            pms[i].AddEffort(effortAtk, effortDef, effortHp,
                                effortAtkSp, effortDefSp, effortSpe, "特殊副本胜利");
                            pms[i].Update();
                            battleEnd.pokemons.Add(pms[i].Info);
                        }
                    }
                }
                if (change)
                {
                    UpdatePms();
                    // change can only be true after the pokemons null check above, so pokemons is
                    // non-null here; help stats are recalculated only when a rewarded pokemon is
                    // also a helper.
                    if (pokemons.Intersect(_team.helps).Count() > 0)
                    {
                        UpdateHelpPokemonStats();
                    }
                    UpdateFightValue(false);
                }
                {
                    var progress = _questProgress;
                    // Three quest counters move together on each win, then each quest category is
                    // refreshed.
                    progress.spBattle++;
                    progress.wSpBattle++;
                    progress.dailySpBattle++;
                    UpdateQuestProgress(QuestCategory.Main);
                    UpdateQuestProgress(QuestCategory.Week);
                    UpdateQuestProgress(QuestCategory.Daily);
                    UpdateQuestProgress();
                }
            }
            // Runs on losses as well, so the consumed attempt is recorded either way.
            UpdateBattleProgress();
            SpecialBattleEndRet ret = new SpecialBattleEndRet()
            {
                data = _battleProgress.special,
                exp = battleEnd.exp,
                gold = battleEnd.gold,
                items = battleEnd.items,
                levelId = battleEnd.levelId,
                levelTime = battleEnd.levelTime,
                newEgg = battleEnd.newEgg,
                newEquips = battleEnd.newEquips,
                pokemons = battleEnd.pokemons,
                win = battleEnd.win,
            };
            return ret;
        }

        public bool BuySpecialCopyCount()
        {
            return false;
        }

        /// <summary>
        /// Unlocks the next follow slot; table rows are keyed from 1, so with 2 slots open, row 3
        /// is read. A row with no open condition is free.
        /// </summary>
        public bool OpenFollowSlot()
        {
            var team = _team;
            var slot = team.follows.Count + 1;
            var slotData = GameTables.GetTElfFollowGrid(slot);
            if (slotData == null) return false;
            Item price = null;
            if (slotData.open != null)
            {
                if (slotData.open.type == 1)
                {
                    // Open type 1 is a progress gate on Ext.levelId, with nothing charged.
                    if (Ext.levelId < slotData.open.count) return false;
                }
                else if (slotData.open.type == 2)
                {
                    if (!CheckGem(slotData.open.count)) return false;
                    // Open type 2 is a gem cost, checked with CheckGem and later charged as item
                    // type 2 through SpendAnything.
                    price = new Item(2, slotData.open.count);
                }
                else
                {
                    Log.Error("OpenFollowSlot:unhandled open type:{0}", slotData.open.type);
                    return false;
                }
            }
            if (price != null) SpendAnything(price.type, price.count, "解锁跟随格子", "解锁跟随格子", 1, OperationType.解锁跟随格子, MakeGet(slot, 1));
            // The new slot starts empty; 0 marks a slot with no follower.
            team.follows.Add(0);
            UpdateTeam();
            return true;
        }

        public bool SetFollow(int slot, int id)
        {
            var team = _team;
            // slot is a 0-based index into follows and must name an already opened slot.
            if (slot < 0 || slot >= team.follows.Count) return false;
            if (team.follows[slot] == id) return true;
            if (id == 0)
            {
                //编队里有其他跟随精灵才能取消该跟随精灵
                if (team.follows.Where(e => e != 0).Count() < 2) return false;
                team.follows[slot] = 0;
            }
            else
            {
                var pm = _pms.FirstOrDefault(e => e.ID == id);
                if (pm == null)
                {
                    Log.Warning("SetFollow:find no sunch pokemon:{0}", id);
                    return false;
                }
                //已在跟随，交换位置
                if (team.follows.Contains(id))
                {
                    // Swap example: follows [5, 7, 0] and SetFollow(2, 5) moves the old occupant
                    // of slot 2 into slot 0, giving [0, 7, 5].
                    var currSlot = team.follows.FindIndex(e => e == id);
                    if (currSlot != -1) team.follows[currSlot] = team.follows[slot];
                }
                team.follows[slot] = id;
            }
            // followCount is recomputed from non-empty slots after any change and feeds the daily
            // quests.
            var count = team.follows.Where(e => e != 0).Count();
            _questProgress.followCount = count;
            UpdateQuestProgress(QuestCategory.Daily, true);
            UpdateQuestProgress();
            UpdateTeam();
            return true;
        }

        /// <summary>
        /// 设置助战精灵
        /// </summary>
        /// <param name="slot">助战格子序号</param>
        /// <param name="id">宝可梦id</param>
        /// <returns>null表示失败 <seealso cref="PokemonStats"/></returns>
        public PokemonStats SetHelp(int slot, int id)
        {
            // slot below zero means remove id from helpers; otherwise id is placed at slot,
            // swapping if it already helps. Every path that reaches the update block has set
            // changed.
            bool changed = false;
            var team = _team;
            if (slot < 0)
            {
                // Only the first matching slot is cleared to 0; an id that is not helping returns
                // null.
                var index = team.helps.IndexOf(id);
                if (index < 0) return null;
                team.helps[index] = 0;
                changed = true;
            }
            else
            {
                var pm = _pms.FirstOrDefault(e => e.ID == id);
                if (pm == null)
                {
                    Log.Warning("SetHelp:find no sunch pokemon:{0}", id);
                    return null;
                }
                if (!team.helps.Contains(id))
                {
                    int len = team.helps.Count;//当前助战数量
                    int lenMax = GameTables.宝可梦助阵格子.Count;
                    if (len > lenMax)
                    {
                        Log.Warning("助战个数大于格子上限");
                        return null;
                    }

                    // Grid rows are keyed slot + 1, and the player level must meet that row's
                    // unlockLevel before a new helper can be placed.
                    table_宝可梦助阵格子 grid = GameTables.宝可梦助阵格子.FirstOrDefault(g => g.id == slot + 1);
                    if (grid == null)
                    {
                        Log.Warning("格子尚未解锁");
                        return null;
                    }
                    if (Info.level < grid.unlockLevel)
                    {
                        Log.Warning("角色等级小于助战解锁等级");
                        return null;
                    }

                    // slot must already be a valid index of helps; the list is written in place,
                    // not grown.
                    team.helps[slot] = id;
                    changed = true;
                }
                else
                {
                    var oldSlot = team.helps.IndexOf(id);
                    // Swap example: helps [3, 0, 9] and SetHelp(1, 9) gives [3, 9, 0].
                    team.helps[oldSlot] = team.helps[slot];
                    team.helps[slot] = id;
                    changed = true;
                }
            }
            if (changed)
            {
                UpdateHelpPokemonStats(false);
                UpdateFightValue(true);
            }
            UpdateTeam();
            // Returns the team's helpAttribute after UpdateHelpPokemonStats has recalculated it.
            return team.helpAttribute;
        }

        /// <summary>
        /// levels stores one id per formation, the id of its current level; upgrading replaces that
        /// id with the table's nextId, so callers pass the current level id.
        /// </summary>
        public bool UpgradeFormation(int formation)
        {
            var team = _team;
            if (team.levels == null) team.levels = new List<int>();
            var upgrade = GameTables.GetFormationUpgradeData(formation);
            if (upgrade == null)
            {
                return false;
            }
            var levelIndex = team.levels.IndexOf(formation);//当前等级记录索引
            if (levelIndex == -1)
            {
                // A formation not yet in levels can only start from a level-1 row; that entry is
                // added now and stays even if a later check returns false.
                if (upgrade.data.level != 1)
                {
                    Log.Error("UpgradeFormation:invalid initial formation:{0}", formation);
                    return false;
                }
                //表示第一次升级
                team.levels.Add(formation);
                levelIndex = team.levels.Count - 1;
            }
            // No cost list, or a nextId lower than the current id, is treated as the end of the
            // chain.
            if (upgrade.items == null || upgrade.data.nextId < formation)
            {
                Log.Error("UpgradeFormation:full level or error table data, formation:{0}", formation);
                return false;
            }
            // Every cost is checked before anything is spent, so a shortage of any one item spends
            // nothing.
            for (int i = 0, len = upgrade.items.Count; i < len; i++)
            {
                Item item = upgrade.items[i];
                if (!CheckAnything(item.type, item.count))
                {
                    Log.Warning("UpgradeFormation:short of item:{0};{1}", item.type, item.count);
                    return false;
                }
            }

            for (int i = 0, len = upgrade.items.Count; i < len; i++)
            {
                Item item = upgrade.items[i];
                SpendAnything(item.type, item.count, "阵容升级", "阵容升级", 1, OperationType.阵容升级, MakeGet(upgrade.data.nextId, 1));
            }
            team.levels[levelIndex] = upgrade.data.nextId;
            //更新当前阵型
            if (team.formation == formation)
            {
                team.formation = team.levels[levelIndex];
                UpdateFightValue();
            }
            UpdateTeam();
            return true;
        }

        /// <summary>
        /// 阵形设置
        /// </summary>
        public bool SetFormationConfig(int formation, List<GridConfig> config)
        {
            var team = _team;
            if (team.levels == null) team.levels = new List<int>();
            var levelIndex = team.levels.IndexOf(formation);//当前等级记录索引
            // A formation used for the first time must be a level-1 id and is registered in levels
            // before the remaining checks run.
            if (levelIndex == -1)
            {
                var upgrade = GameTables.GetFormationUpgradeData(formation);
                if (upgrade == null || upgrade.data.level != 1)
                {
                    return false;
                }
                team.levels.Add(formation);
            }
            if (!GameTables.CheckBattleFormation(formation))
            {
                return false;
            }
            // A null or empty config keeps the current gridConfig and only switches the formation.
            if (config != null && config.Count != 0)
            {
                if (!GameTables.CheckGridConfig(team.gridConfig, config))
                {
                    return false;
                }
                for (int i = 0, all = config.Count; i < all; i++)
                {
                    // Every configured pokemon must be owned; one unknown id rejects the whole
                    // config.
                    if (_pms.FirstOrDefault(e => e.ID == config[i].id) == null)
                    {
                        return false;
                    }
                }
                // The caller's list object is stored as gridConfig; assigning a List does not copy
                // it.
                team.gridConfig = config;
            }
            team.formation = formation;
            UpdateFightValue();
            UpdateTeam();
            return true;
        }

        /// <summary>
        /// 从上阵宝可梦队列中移除某只已上阵宝可梦
        /// </summary>
        /// <param name="slot">slot小于1时返回失败</param>
        /// <seealso cref="GameTables.CheckGridConfig"/>
        public bool OffBattleTeam(int id, int slot)
        {
            // Data.slot 0 marks a pokemon in the battle grid, as AddBattleTeam and
            // ReplaceBattleTeam set it, so the destination slot here must be 1 or more.
            if (slot < 1)
            {
                EasyGame.Log.Warning("OffBattleTeam:slot[{0}] should gt 0", slot);
                return false;
            }
            var team = _team;
            // Removal is refused while only one pokemon is in the grid, keeping at least one
            // fighter.
            if (team.gridConfig.Count < 2)
            {
                EasyGame.Log.Warning("至少有一个出战宝可梦");
                return false;
            }
            var battle = team.gridConfig.FirstOrDefault(e => e.id == id);
            if (battle == null)
            {
                Log.Warning("出战队列里没有该宝可梦:{0}", id);
                return false;
            }
            var pm = GetElfById(id);
            if (pm == null)
            {
                // A grid entry pointing at an unowned pokemon is removed and saved, yet the call
                // still returns false.
                Log.Error("出战队列里出现玩家没有的宝可梦:{0}", id);
                team.gridConfig.Remove(battle);
                UpdateTeam();
                return false;
            }
            // The destination slot must be free; an occupied slot rejects the move without
            // changing anything.
            var occ = GetElfBySlot(slot);
            if (occ != null)
            {
                Log.Warning("OffBattleTeam:slot[{0}] occupied by pm of {1}", slot, occ.ID);
                return false;
            }
            team.gridConfig.Remove(battle);
            pm.Data.slot = slot;
            pm.Update();
            
            UpdateFightValue();
            UpdateTeam();
            UpdatePms();
            return true;
        }

        /// <summary>
        /// 添加一只新的上阵宝可梦
        /// </summary>
        /// <remarks>
        /// 如果原有队列里存在则做替换操作<seealso cref="ReplaceBattleTeam"/>
        /// </remarks>
        public bool AddBattleTeam(GridConfig config)
        {
            var team = _team;
            // The grid size is capped by maxBattlePmCount before the config itself is validated.
            if (team.gridConfig.Count >= GameTables.Constant.maxBattlePmCount)
            {
                EasyGame.Log.Warning("已达上阵数量上限");
                return false;
            }
            if (!GameTables.CheckGridConfig(team.gridConfig, config))
            {
                return false;
            }
            var pm = GetElfById(config.id);
            if (pm == null)
            {
                Log.Error("没有该宝可梦,不能上阵:{0}", config.id);
                return false;
            }
            team.gridConfig.Add(config);
            // Joining the grid sets the pokemon's slot to 0, freeing the slot it held.
            pm.Data.slot = 0;
            pm.Update();
            
            UpdateFightValue();
            UpdateTeam();
            UpdatePms();
            return true;
        }

        /// <summary>
        /// 替换上阵队列中宝可梦
        /// </summary>
        /// <remarks>
        ///  旧宝可梦和队伍中新宝可梦位置互换
        /// </remarks>
        public bool ReplaceBattleTeam(int target, int src)
        {
            // Swaps an outside pokemon into the grid entry of one already in it. Example: target
            // 10 in the grid and src 20 at slot 3 leave the entry holding 20, pokemon 10 at slot 3
            // and pokemon 20 at slot 0.
            if (target == src)
            {
                Log.Warning("已上阵和新上阵宝可梦相同");
                return false;
            }
            var team = _team;

            var grid = team.gridConfig.FirstOrDefault(e => e.id == target);
            if (grid == null)
            {
                Log.Warning("没有该已上阵宝可梦配置");
                return false;
            }
            var state = GetElfById(target);
            if (state == null)
            {
                Log.Error("找不到该已上阵宝可梦");
                return false;
            }
            // src must not already be in the grid, which would otherwise leave two entries with
            // one id.
            var battled = team.gridConfig.FirstOrDefault(e => e.id == src);
            if (battled != null)
            {
                Log.Warning("新上阵宝可梦已上阵");
                return false;
            }
            var poke = GetElfById(src);
            if (poke == null)
            {
                Log.Warning("该新上阵宝可梦不存在");
                return false;
            }

            // Only the id changes, so the entry keeps its grid position and other settings for the
            // new pokemon.
            grid.id = src;
            state.Data.slot = poke.Data.slot;
            poke.Data.slot = 0;
            state.Update();
            poke.Update();
            
            UpdateFightValue();
            UpdateTeam();
            UpdatePms();
            return true;
        }

        /// <summary>
        /// 玩家徽章升级
        /// </summary>
        /// <param name="id">徽章id</param>
        public bool UpgradeBadge(int id)
        {
            var team = _team;
            // badges holds each badge's current level id, so id must be an owned badge at its
            // present level.
            var index = team.badges.IndexOf(id);
            if (index == -1)
            {
                return false;
            }
            var data = GameTables.GetTPlayerBadge(id);
            if (data == null)
            {
                return false;
            }
            //判断是否达到最高级
            if (data.data.nextId <= id)
            {
                return false;
            }
            var nextData = GameTables.GetTPlayerBadge(data.data.nextId);
            if (nextData == null)
            {
                return false;
            }
            // Items and price are both checked before either is spent, so failing one check
            // charges nothing.
            if (data.upItems != null)
            {
                for (int i = 0, len = data.upItems.Count; i < len; i++)
                {
                    Item item = data.upItems[i];
                    if (!CheckItem(item.type, item.count))
                    {
                        return false;
                    }
                }
            }
            if (data.upPrice != null)
            {
                if (!CheckPrice(data.upPrice))
                {
                    return false;
                }
            }
            if (data.upItems != null)
            {
                SpendItems(data.upItems, "徽章升级", OperationType.徽章升级, MakeGet(nextData.id, 1));
            }
            if (data.upPrice != null)
            {
                SpendPrice(data.upPrice, "徽章升级", nextData.id.ToString(), 1, OperationType.徽章升级, MakeGet(nextData.id, 1));
            }
            // The badge's entry is replaced in place by the next level id.
            team.badges[index] = nextData.id;

            UpdateFightValue(false);
            UpdateTeam();
            UpdatePlayerInfo();
            _questProgress.dailyBadgeLv++;
            UpdateQuestProgress(QuestCategory.Main);
            UpdateQuestProgress(QuestCategory.Week);
            UpdateQuestProgress(QuestCategory.Daily);
            UpdateQuestProgress();
            return true;
        }

        /// <summary>
        /// 玩家装备强化
        /// </summary>
        /// <returns>null表示装备不存在或配置不存在</returns>
        public PlayerEquip UpgradePlayerEquip(int id, int count)
        {
            // Strengthens up to count levels, stopping early on a level gate, the top level, a
            // missing row or a shortage; the equip is found by its current strengthen id. Returns
            // null only for count below 1 or an unknown id.
            if (count < 1) return null;
            //装备是否存在
            var pe = _team.equips.FirstOrDefault(e => e.equipId == id);
            if (pe == null) return null;
            var several = GameTables.GetTPlayerEquipStren(pe.equipId);
            if (several == null) return pe;
            int upgrade = 0;
            //当前强化等级+升级次数
            for (; upgrade < count; upgrade++)
            {
                if (Info.level < several.data.openLevel) break;//等级不够不能强化
                // When checkEquipPlayerLv is non-zero, player level must exceed the current
                // level's value: player level 40 against data.level 40 stops.
                if (GameTables.Constant.checkEquipPlayerLv != 0
                    && Info.level <= several.data.level)//玩级等级比强化等级低
                    break;
                if (several.data.nextId == 0) break;//强化等级已达最高
                var next = GameTables.GetTPlayerEquipStren(several.data.nextId);
                if (next == null) break;
                if (several.upItem != null)
                {
                    if (!CheckItem(several.upItem.type, several.upItem.count))//道具是否足够
                        break;
                    // Each step charges the current level's upItem, then advances to nextId.
                    SpendItem(several.upItem.type, several.upItem.count, "玩家装备强化", OperationType.玩家装备强化,
                        MakeGet(several.data.nextId, 1));
                }
                pe.equipId = several.data.nextId;
                several = next;
            }
            // Example: count 5 with items for only 2 steps leaves upgrade 2, so the team is saved
            // and fight value refreshed; 0 steps skip both.
            if (upgrade != 0)
            {
                UpdateTeam();
                UpdateFightValue();
            }
            return pe;
        }

        /// <summary>
        /// 玩家装备附魔
        /// </summary>
        /// <returns>null表示装备不存在或配置不存在</returns>
        public PlayerEquip EnchantingPlayerEquip(int id, List<Item> items)
        {
            // Items must be non-empty, have positive counts and distinct types, so a type cannot
            // be listed twice.
            if (items == null || items.Count == 0) return null;
            if (items.Count(e => e.count <= 0) != 0) return null;
            if (items.GroupBy(e => e.type).Count() != items.Count) return null;

            // The equip is found by its current enchant id, and the level gates are checked
            // against that level before anything is consumed.
            var pe = _team.equips.FirstOrDefault(e => e.enchantingId == id);
            if (pe == null) return null;
            var several = GameTables.GetTPlayerEquipDevil(pe.enchantingId);
            if (several == null) return pe;
            if (several.nextId == 0) return pe;//等级已达最高
            if (Info.level < several.openLevel) return pe;//等级不够不能强化
            if (GameTables.Constant.checkEquipPlayerLv != 0
                && Info.level <= several.level)//玩级等级比强化等级低
                return pe;

            int exp = 0;
            for (int i = 0, len = items.Count; i < len; i++)
            {
                Item item = items[i];
                // Each item must be owned and have table type 12; exp adds number1 times count,
                // and any failure returns null before state changes.
                if (!CheckItem(item)) return null;
                var t_item = GameTables.GetItemClassData(item.type);
                if (t_item == null) return null;
                if (t_item.type != 12) return null;
                exp += t_item.number1 * item.count;
            }
            pe.enchantingProgress += exp;
            // Progress carries over: threshold 100, progress 30, add 150 gives 180, one level up
            // leaves 80, and a next threshold of 120 stops there.
            while (several.nextId != 0 && pe.enchantingProgress >= several.upItems)
            {
                var next = GameTables.GetTPlayerEquipDevil(several.nextId);
                if (next == null) break;
                pe.enchantingId = several.nextId;
                pe.enchantingProgress -= several.upItems;
                several = next;
                // After moving to a level whose gates fail, leveling stops but progress remains
                // stored for later.
                if (Info.level < several.openLevel) break;//等级不够不能强化
                if (GameTables.Constant.checkEquipPlayerLv != 0
                    && Info.level <= several.level)//玩级等级比强化等级低
                    break;

            }
            // All submitted items are spent even if gates stopped leveling early; their exp is
            // kept in enchantingProgress.
            SpendItems(items, "玩家装备附魔", OperationType.玩家装备附魔, MakeGet(pe.enchantingId, 1));
            UpdateTeam();
            UpdateFightValue();
            return pe;
        }

        /// <summary>
        /// 玩家装备精炼
        /// </summary>
        /// <returns>null表示装备不存在或配置不存在</returns>
        public PlayerEquip RefinePlayerEquip(int id, int count)
        {
            // Same stepping as UpgradePlayerEquip, keyed by the current refine id, with costs
            // taken through CheckAnything and SpendAnything so any resource type can be charged.
            if (count < 1) return null;
            //装备是否存在
            var pe = _team.equips.FirstOrDefault(e => e.refineId == id);
            if (pe == null) return null;
            var several = GameTables.GetTPlayerEquipRefine(pe.refineId);
            if (several == null) return pe;
            int upgrade = 0;
            //当前强化等级+升级次数
            for (; upgrade < count; upgrade++)
            {
                if (Info.level < several.data.openLevel) break;//等级不够不能强化
                if (GameTables.Constant.checkEquipPlayerLv != 0
                    && Info.level <= several.data.level)//玩级等级比强化等级低
                    break;
                if (several.data.nextId == 0) break;//强化等级已达最高
                var next = GameTables.GetTPlayerEquipRefine(several.data.nextId);
                if (next == null) break;
                if (several.upItem != null)
                {
                    if (!CheckAnything(several.upItem.type, several.upItem.count))//道具是否足够
                        break;
                    SpendAnything(several.upItem.type, several.upItem.count, "玩家装备精炼", "玩家装备精炼", 1, OperationType.玩家装备精炼, MakeGet(several.data.nextId, 1));
                }
                pe.refineId = several.data.nextId;
                several = next;
            }
            if (upgrade != 0)
            {
                UpdateTeam();
                UpdateFightValue();
            }
            return pe;
        }

        /// <summary>
        /// Toggles the wing: passing the current wing unequips it to 0; any other id must be owned
        /// and have a table row with boolEquip set.
        /// </summary>
        public bool EquipWing(int id)
        {
            var pi = Info;
            if (pi.wing == id)
            {
                pi.wing = 0;
            }
            else
            {
                var wing = _team.wing.owns.FirstOrDefault(e => e.id == id);
                if (wing == null)
                    return false;

                var data = GameTables.GetTWing(id);
                if (data == null)
                    return false;
                if (!data.boolEquip)
                    return false;
                pi.wing = id;
            }
            UpdatePlayerInfo();
            return true;
        }
    }
}
