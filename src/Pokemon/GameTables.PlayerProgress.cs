/*
 * Static lookup and setup helpers over the game's configuration tables for player progress: VIP
 * tiers, quests, guild buildings and science, secret-realm floors, equipment, ornaments, wings,
 * tips and mining loot. Most getters share one pattern: they look up a keyed table with
 * TryGetValue, log through EasyGame.Log on a miss and return the type's default. A few use 1-based
 * list indexes or LINQ scans instead. The Init* methods build a fresh player record from the
 * level-0 or first-in-chain rows, and the matching Check* methods update an existing record by
 * adding rows the player lacks. Several helpers make weighted random picks with a caller-supplied
 * Random, summing the weights and walking a running total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;

namespace Pokemon
{
    public static partial class GameTables
    {
        /// <summary>
        /// Picks a random pokemonId among capture-task rows whose rarity equals quality. At least
        /// one such row must exist: with none, rand.Next(0, 0) yields 0 and indexing the empty list
        /// throws.
        /// </summary>
        public static int RefreshElfTaskPm(int quality, Random rand)
        {
            List<table_精灵中心捕捉任务范围> array = 精灵中心捕捉任务范围.Where(e => e.rarity == quality).ToList();
            // rand.Next's upper bound is exclusive, so every matching row has an equal chance.
            int index = rand.Next(0, array.Count);
            return array[index].pokemonId;
        }

        /// <summary>
        /// On a missing id this logs an error and returns the default value left in temp by
        /// TryGetValue; callers must handle that.
        /// </summary>
        public static TTowerShop GetTTowerShop(int id)
        {
            TTowerShop temp;
            if (TTowerShopTbl.TryGetValue(id, out temp))
                return temp;
            Log.Error("GetTTowerShop:no data for id:{0}", id);
            return temp;
        }

        //pvp竞技场挑战范围
        public static List<Item> GetPvPRefreshRanges(int rank, int count)
        {
            List<Item> items = new List<Item>();
            table_普通竞技场匹配规则 temp = 普通竞技场匹配规则[0];
            // Builds one range per match-rule row, with the lower bound stored in Item.type and
            // the upper bound in Item.count. Worked example: rank 100, battleMax 0.5, battleMin
            // 0.8 gives v1 = 50 and v2 = 80. The table must have at least one row, because row 0
            // is read directly.
            int v1 = Math.Max(1, (int)((rank) * (temp.battleMax)));
            // v2 is forced to at least v1 + 1, so each range spans at least two values even when
            // battleMin and battleMax would collapse it.
            int v2 = Math.Max(v1 + 1, (int)Math.Ceiling(rank * temp.battleMin));
            items.Add(new Item() { type = v1, count = v2 });
            for (int i = 1, len = 普通竞技场匹配规则.Count; i < len; i++)
            {
                temp = 普通竞技场匹配规则[i];
                // Each later lower bound starts at least one past the previous upper bound, so the
                // ranges never overlap. Continuing the example, a second row with battleMax 0.7
                // gives max(81, 70) = 81.
                v1 = Math.Max(items[i - 1].count + 1, (int)((rank) * (temp.battleMax)));
                v2 = Math.Max(v1 + 1, (int)Math.Ceiling(rank * temp.battleMin));
                items.Add(new Item() { type = v1, count = v2 });
            }
            return items;
        }

        public static TPlayerBadge GetLevelPassBadge(int level)
        {
            // Returns the first level-0 badge whose openLevel equals the given level exactly, or
            // null if none matches.
            return TPlayerBadgeTbl.Values.FirstOrDefault(e => e.data.openLevel == level && e.data.level == 0);
        }

        public static List<TPlayerBadge> GetLevelPassBadges(int level)
        {
            // Unlike the single lookup above, this collects every level-0 badge with a nonzero
            // openLevel at or below the level. That covers all badges unlocked so far, not just
            // the one for this level.
            return TPlayerBadgeTbl.Values.Where(e => e.data.level == 0 && e.data.openLevel != 0 && e.data.openLevel <= level).ToList();
        }

        public static TPlayerBadge GetTPlayerBadge(int id)
        {
            TPlayerBadge temp;
            if (TPlayerBadgeTbl.TryGetValue(id, out temp))
                return temp;
            Log.Error("GetTPlayerBadge:none for id:{0}", id);
            return temp;
        }

        /// <summary>
        /// Same TryGetValue, log-and-return-default pattern as the other keyed getters, keyed by
        /// role.
        /// </summary>
        public static TPlayerRole GetTPlayerRole(int role)
        {
            TPlayerRole temp;
            if (TPlayerRoleTbl.TryGetValue(role, out temp))
                return temp;
            Log.Error("GetTPlayerRole:none for id:{0}", role);
            return temp;
        }

        //根据充值金额获取vip等级
        public static int GetVipLevel(int recharge)
        {
            // Scans the VIP rows from last to first and returns the level of the first row whose
            // threshold the recharge reaches. When the rows run in rising threshold order, this is
            // the highest tier reached. Example: thresholds 0, 100 and 500 with recharge 300 check
            // 500 (no), then 100 (yes). Below every threshold the result is 0.
            table_vip设置[] list = TVipTbl.Values.ToArray();
            for (int i = list.Length - 1; i >= 0; i--)
            {
                if (recharge >= list[i].threshold)
                    return list[i].level;
            }
            return 0;
        }

        /// <summary>
        /// 通过vip等级得到vip相关信息
        /// </summary>
        public static table_vip设置 GetTVip(int vipLevel)
        {
            // Uses the dictionary indexer directly, so an unknown vipLevel throws
            // KeyNotFoundException instead of logging.
            return TVipTbl[vipLevel];
        }

        /// <summary>
        /// 通过充值得到vip相关信息
        /// </summary>
        public static table_vip设置 GetVipBenifit(int recharge)
        {
            // Same backward threshold scan as GetVipLevel, but it returns the whole row, and null
            // when the recharge is below every threshold.
            table_vip设置[] list = TVipTbl.Values.ToArray();
            for (int i = list.Length - 1; i >= 0; i--)
            {
                if (recharge >= list[i].threshold)
                    return list[i];
            }
            return null;
        }

        /// <summary>
        /// 得到宝可梦升星变化
        /// </summary>
        public static int GetPmStarChange(int oldStar)
        {
            // Expects a row for oldStar: FirstOrDefault gives the default when none matches, and
            // reading newLever from it is then not guarded.
            return 宝可梦星级改变.FirstOrDefault(e => e.oldLever == oldStar).newLever;
        }
        /// <summary>
        /// 得到宝可梦品阶相关数据
        /// </summary>
        public static table_宝可梦品阶相关 GetElfQualityClassData(int quality)
        {

            // quality is 1-based: quality 1 reads row 0. Values outside 1..Count throw from the
            // list indexer.
            return 宝可梦品阶相关[quality - 1];
        }

        public static table_狩猎区 GetTHuntClassData(int id)
        {
            // Linear scan by id. A miss is logged and null is returned.
            table_狩猎区 data = 狩猎区.FirstOrDefault(e => e.id == id);
            if (data == null)
                Log.Error("GetTHuntClassData:no data for:{0}", id);
            return data;
        }

        public static THunt GetTHunt(int id)
        {
            // ids are 1-based positions in THuntTbl: id 3 reads index 2. Out-of-range ids are
            // logged and give null instead of throwing.
            if (id < 1 || id > THuntTbl.Count)
            {
                Log.Error("GetTHunt:invalid id:{0}", id);
                return null;
            }
            return THuntTbl[id - 1];
        }

        public static List<table_狩猎区掉落> GetTHuntLoots(int lootId)
        {
            // Returns every drop row sharing this loot id. The list is empty, not null, when none
            // match.
            return 狩猎区掉落.Where(e => e.ID == lootId).ToList();
        }

        #region 爬塔

        public static table_塔信息 GetTower(int id)
        {
            table_塔信息 data;
            // Unlike most getters, a missing tower id returns the default silently, with no log.
            if (TTowerTbl.TryGetValue(id, out data))
                return data;
            return data;
        }

        #endregion

        #region 充值字典
        public static TRecharge GetTRechargeById(int id)
        {
            // Linear scan of the recharge list. An unknown id gives null.
            return TRechargeTbl.FirstOrDefault(e => e.id == id);
        }

        /// <summary>
        /// 显示用
        /// </summary>
        public static TRecharge GetTRechargeIOSById(int id)
        {
            // Looks up the iOS recharge list instead of TRechargeTbl. An unknown id gives null.
            TRecharge data = TRechargeIOSTbl.FirstOrDefault(e => e.id == id);
            return data;
        }
        #endregion

        /// <summary>
        /// 初始化玩家永久任务数据
        /// </summary>
        public static List<Quest> InitQuest(QuestCategory category)
        {
            List<Quest> list = new List<Quest>();
            // Only rows with number == 1 of the category are taken, so each quest chain starts
            // from its first step.
            table_任务[] array = 任务.Where(q => q.number == 1 && q.type == (int)category).ToArray();
            for (int i = 0, len = array.Length; i < len; i++)
            {
                table_任务 data = array[i];
                Quest info = new Quest();
                info.id = data.id;
                // start holds the chain's first quest id. Later steps keep it, and CheckNewQuest
                // uses it to tell whether a chain is already present.
                info.start = data.id;
                info.state = 0;
                list.Add(info);
            }
            return list;
        }

        public static List<Quest> InitMissionQuest(QuestCategory category)
        {
            List<Quest> list = new List<Quest>();
            // Unlike InitQuest, this takes every row of the category, not just chain heads. Each
            // row's LimitedNum is copied into progress as the level requirement.
            table_任务[] array = 任务.Where(q => q.type == (int)category).ToArray();
            for (int i = 0, len = array.Length; i < len; i++)
            {
                table_任务 data = array[i];
                Quest info = new Quest();
                info.id = data.id;
                info.start = data.id;
                info.progress = data.LimitedNum;
                info.state = 0;
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 检查任务是否开始
        /// </summary>
        public static void CheckMissionState(ref List<Quest> quests, int level)
        {
            // Walks the quests in list order and stops at the first one whose progress is at or
            // above the level. The list must therefore be ordered by rising progress. Example:
            // progress 5, 10 and 20 at level 12 opens the first two and stops at the third.
            for (int i = 0; i < quests.Count; i++)
            {
                if (level <= quests[i].progress)
                    return;
                else
                {
                    // Done quests are left as they are. Only UnDown quests become Open; any other
                    // state is untouched.
                    if (quests[i].state == (int)QuestStatus.Done)
                    {
                    }
                    else if (quests[i].state == (int)QuestStatus.UnDown)
                    {
                        quests[i].state = (int)QuestStatus.Open;
                    }
                }
            }
        }
        /// <summary>
        ///检查永久任务是否添加新的任务
        /// </summary>
        public static bool CheckNewQuest(QuestCategory category, ref List<Quest> quests)
        {
            bool result = false;
            // Phase one: adds every chain head of the category for which the player has no quest
            // whose start matches the head's id.
            table_任务[] array = 任务.Where(q => q.number == 1 && q.type == (int)category).ToArray();

            for (int i = 0, len = array.Length; i < len; i++)
            {
                table_任务 questData = array[i];
                // The match is on start rather than id, so a chain that has moved past its head is
                // still recognised and not added again.
                Quest quest = quests.FirstOrDefault(q => q.start == questData.id);
                if (quest == null)
                {
                    result = true;
                    quest = new Quest();
                    quest.id = questData.id;
                    quest.start = questData.id;
                    quest.state = (int)QuestStatus.UnDown;
                    quests.Add(quest);
                }
            }
            //移除无法使用的任务
            for (int i = 0; i < quests.Count; )
            {
                // Phase two drops every quest whose id is no longer in the quest table. The index
                // advances only when nothing was removed, so the element that shifts into slot i
                // is not skipped.
                Quest quest = quests[i];
                TQuest questData = GetTQuest(quest.id);
                if (questData == null)
                {
                    Log.Error("CheckNewQuest:no quest:{0} any more", quest.id);
                    quests.RemoveAt(i);
                    continue;
                }
                else
                {
                }
                i++;
            }
            // Daily quests stop here and never move along chains.
            if (category == QuestCategory.Daily) return result;

            for (int i = 0; i < quests.Count; )
            {
                Quest quest = quests[i];
                TQuest questData = GetTQuest(quest.id);
                if (questData == null)
                {
                    Log.Error("CheckNewQuest:no quest:{0} any more", quest.id);
                    quests.RemoveAt(i);
                    continue;
                }
                // Phase three: a quest whose state value equals its own id is replaced by the rows
                // listed in its nexts, provided at least one of them exists in the table.
                if (quest.state == quest.id)
                {
                    if (questData.nexts != null)
                    {
                        array = 任务.Where(q => questData.nexts.Contains(q.id)).ToArray();
                        if (array.Length != 0)
                        {
                            int start = quest.start;
                            result = true;
                            // The finished step is removed, and its successors are appended at the
                            // end of the list, so this same loop reaches them later.
                            quests.Remove(quest);
                            for (int j = 0, len = array.Length; j < len; j++)
                            {
                                quest = new Quest();
                                quest.id = array[j].id;
                                // Successors inherit the chain's start, which keeps phase one from
                                // re-adding the head on later calls.
                                quest.start = start;
                                quest.state = (int)QuestStatus.UnDown;
                                quests.Add(quest);
                            }
                        }
                    }
                }
                i++;
            }
            // true when any quest was added or any chain advanced. Removals alone leave it false.
            return result;
        }

        public static void CheckNewMissionQuest(ref List<Quest> quests)
        {
            // Adds mission rows the player lacks, matching on id, with progress taken from
            // LimitedNum as in InitMissionQuest. Existing quests are never removed.
            table_任务[] array = 任务.Where(q => q.type == (int)QuestCategory.Mission).ToArray();
            for (int i = 0, len = array.Length; i < len; i++)
            {
                table_任务 questData = array[i];
                // This is re-evaluated on each row, because quests grows inside the loop. Once the
                // player holds as many quests as there are mission rows, the remaining rows are
                // skipped.
                if (quests.Count != len)
                {
                    if (quests.FirstOrDefault(e => e.id == questData.id) == null)
                    {
                        Quest quest = new Quest();
                        quest.id = questData.id;
                        quest.progress = questData.LimitedNum;
                        quest.start = questData.id;
                        quest.state = (int)QuestStatus.UnDown;
                        quests.Add(quest);
                    }
                }
            }
        }


        public static TQuest GetTQuest(int id)
        {
            TQuest temp;
            if (TQuestTbl.TryGetValue(id, out temp))
                return temp;
            // Logs and returns the default on a miss. CheckNewQuest relies on this default being
            // null to prune quests.
            Log.Error("GetTQuest:no data for id:{0}", id);
            return temp;
        }

        #region 活跃度
        public static TActiveReward GetTActiveReward(int id)
        {
            TActiveReward temp;
            if (TActiveRewardTbl.TryGetValue(id, out temp))
                return temp;
            Log.Error("GetTActiveReward:no data for id:{0}", id);
            return temp;
        }
        #endregion

        public static List<GuildBuildingInfo> InitGuildBuilding(GuildBuildingType buildingType)
        {
            List<GuildBuildingInfo> list = new List<GuildBuildingInfo>();
            // Builds one entry per building from the level-0 rows, with type taken from the row id
            // and the starting degree from level 0.
            table_公会建筑[] array = 公会建筑.Where(b=>b.level==0).ToArray();
            for (int i = 0, len = array.Length; i < len; i++)
            {
                table_公会建筑 data = array[i];
                GuildBuildingInfo info = new GuildBuildingInfo();
                info.degree = data.degree;
                info.type = (GuildBuildingType)data.id;
                if (info.type == buildingType)
                {
                    // The building type passed in starts from its level-1 degree instead, if such
                    // a row exists.
                    data = 公会建筑.FirstOrDefault(b => b.id == (int)buildingType && b.level == 1);
                    if (data != null)
                        info.degree = data.degree;
                }
                list.Add(info);
            }
            return list;
        }

        public static int GetGuildMemberLimit(List<GuildBuildingInfo> buildings)
        {
            // Starts from Constant.guildMember and adds addMemberCount for every row of each
            // building whose degree threshold has been reached. The bonuses therefore stack across
            // levels. Example: rows at degree 0 (+0), 100 (+5) and 300 (+5), with the building at
            // degree 150, add 5.
            int maxCount = Constant.guildMember;
            for (int i = 0, len = buildings.Count; i < len; i++)
            {
                GuildBuildingInfo building = buildings[i];
                foreach (var data in 公会建筑.Where(b => b.id == (int)building.type))
                {
                    if (building.degree >= data.degree)
                        maxCount += data.addMemberCount;
                }
            }
            return maxCount;
        }

        //通过id和贡献度得到建筑等级
        public static int GetGuildBuildingLv(GuildBuildingType type, int degree)
        {
            int lv = 0;
            // Keeps the level of the last row, in table order, whose degree threshold is reached,
            // and returns 0 if none is. This gives the highest level only when the rows are listed
            // by rising degree.
            foreach (var data in 公会建筑.Where(b => b.id == (int)type))
            {
                if (degree >= data.degree)
                    lv = data.level;
            }
            return lv;
        }

        public static int GetGuildBuildingLv(GuildBuildingInfo building)
        {
            // Same threshold walk as the overload above, reading the type and degree from the
            // building info.
            int lv = 0;
            foreach (var data in 公会建筑.Where(b => b.id == (int)building.type))
            {
                if (building.degree >= data.degree)
                    lv = data.level;
            }
            return lv;
        }

        public static table_公会建筑 GetTGuildBuildingByAttibute(int attribute)
        {
            // Returns the row of the first guild building whose contains collection includes the
            // attribute. Otherwise it logs and returns null.
            TGuildBuilding fristGuildBuilding = TGuildBuildingTbl.FirstOrDefault(b => b.contains.Contains(attribute));
            if (fristGuildBuilding != null)
                return fristGuildBuilding.data;
            else
            {
                Log.Error("GetTGuildBuildingByAttibute:find no data for attribute:{0}", attribute);
                return null;
            }
        }

        public static table_公会建筑 GetTGuildBuilding(GuildBuildingInfo building)
        {
            table_公会建筑 result = null;
            // Same last-reached-threshold rule as GetGuildBuildingLv, but it returns the row
            // itself, and null when no threshold is reached.
            foreach (var data in 公会建筑.Where(b => b.id == (int)building.type))
            {
                if (building.degree >= data.degree)
                    result = data;
            }
            return result;
        }

        public static table_公会科技 GetTSocietyScience(int type, int level)
        {
            // Matches on both science id and level. An unknown pair gives FirstOrDefault's
            // default.
            return 公会科技.FirstOrDefault(e => e.id == type && e.level == level);
        }

        public static table_公会个人科技 GetTSocietyPersonalScience(int type, int level)
        {
            return 公会个人科技.FirstOrDefault(e => e.id == type && e.level == level);
        }

        #region 公会副本
        /// <summary>
        /// 通过副本id得到副本数据
        /// </summary>
        public static TGuildBoss GetTGuildBoss(int id)
        {
            TGuildBoss temp;
            if (TGuildBossTbl.TryGetValue(id, out temp))
                return temp;
            Log.Error("GetTGuildBoss:no data for id:{0}", id);
            return temp;
        }
        #endregion

        #region 邮件
        public static TMail GetTMail(MailType mailType)
        {
            TMail temp;
            // The mail table is keyed by the enum's integer value. The log prints both the enum
            // name and the number.
            if (TMailTbl.TryGetValue((int)mailType, out temp))
                return temp;
            Log.Error("GetTMail:no data for:{0},{1}", mailType, (int)mailType);
            return temp;
        }
        #endregion

        #region 秘境
        public static table_秘境层数 GetTFamLv(int lv)
        {
            table_秘境层数 temp;
            if (TFamLvTbl.TryGetValue(lv, out temp))
                return temp;
            // Logs and returns the default on a miss. InitFamLvInfo checks that result for null.
            Log.Error("GetTFamLv:no data for id:{0}", lv);
            return temp;
        }

        public static List<int> GetFamEvents(int count, Random rand)
        {
            List<int> events = new List<int>();
            var array = 秘境事件.ToArray();
            // Each event's chance is its Weight divided by the total. Example: weights 3 and 1
            // give sum 4; values 0–2 pick the first event and 3 picks the second.
            int sum = array.Sum(e => e.Weight);
            int value = 0;
            int temp = 0;
            for (int i = 0; i < count; i++)
            {
                // Each draw is independent, so the same event id can appear more than once. A
                // count of 0 returns an empty list.
                value = rand.Next(0, sum);
                temp = 0;
                for (int j = 0, len = array.Length; j < len; j++)
                {
                    table_秘境事件 data = array[j];
                    temp += data.Weight;
                    // If every weight is 0, sum is 0 and rand.Next(0, 0) returns 0. No value is
                    // then below the running total, so nothing is added for that draw.
                    if (value < temp)
                    {
                        events.Add(data.id);
                        break;
                    }
                }
            }
            return events;
        }

        public static FamLvInfo InitFamLvInfo(int lv, Random rand)
        {
            table_秘境层数 data = GetTFamLv(lv);
            if (data == null)
                return null;
            FamLvInfo info = new FamLvInfo();
            info.lv = lv;
            // The capacity is the random event count plus the two fixed entries added around them.
            info.events = new List<int>(data.Events + 2);
            // The list always begins with 0 and ends with 10, with data.Events random picks
            // between them.
            info.events.Add(0);
            info.events.AddRange(GetFamEvents(data.Events, rand));
            info.events.Add(10);
            return info;
        }
        #endregion

        public static List<PlayerEquip> InitPlayerEquip()
        {
            List<PlayerEquip> equips = new List<PlayerEquip>();
            // Creates one PlayerEquip per level-0 strengthen row, so every equipment slot starts
            // at its base entry.
            TPlayerEquipStren[] array = TPlayerEquipStrenTbl.Values.Where(e=>e.data.level==0).ToArray();
            var tEquipDevil = TPlayerEquipDevilTbl.Values.Where(e=>e.level==0).ToList();
            var tEquipRefine = TPlayerEquipRefineTbl.Values.Where(e => e.data.level == 0).ToList();
            for (int i = 0, len = array.Length; i < len; i++)
            {
                TPlayerEquipStren equipData = array[i];
                PlayerEquip info = new PlayerEquip();
                info.equipId = equipData.data.id;
                // enchantingId and refineId start as the equip id. They stay that way only when
                // the lookups below find no level-0 row of the same type, a case that is logged.
                info.enchantingId = info.equipId;
                info.refineId = info.equipId;
                // The enchant and refine rows are matched to the equip by type, not by id.
                var temp = tEquipDevil.FirstOrDefault(e => e.type == equipData.data.type);
                if (temp != null)
                    info.enchantingId = temp.id;
                else
                    Log.Error("InitPlayerEquip:no data for equip enchantingId");
                var temp2 = tEquipRefine.FirstOrDefault(e => e.data.type == equipData.data.type);
                if (temp2 != null)
                    info.refineId = temp2.data.id;
                else
                    Log.Error("InitPlayerEquip:no data for equip refineId");
                equips.Add(info);
            }
            return equips;
        }

        public static void InitPlayerEquipRefineId(ref List<PlayerEquip> equips)
        {
            // temCount counts entries whose refineId was 0, including those skipped because their
            // strengthen row is missing. When it differs from the list length, meaning some
            // entries already had a refineId, an error is logged after the loop.
            int temCount = 0;
            int len = equips.Count;
            var tEquipRefine = TPlayerEquipRefineTbl.Values.Where(e => e.data.level == 0).ToList();
            for (int i = 0; i < len; i++)
            {
                PlayerEquip info = equips[i];
                // Only entries with no refine id yet are filled in, from the level-0 refine row of
                // the same type.
                if (info.refineId == 0)
                {
                    temCount++;
                    TPlayerEquipStren equipData = GetTPlayerEquipStren(info.equipId);
                    if (equipData == null)
                        continue;
                    var temp2 = tEquipRefine.FirstOrDefault(e => e.data.type == equipData.data.type);
                    if (temp2 != null)
                        info.refineId = temp2.data.id;
                    else
                        Log.Error("InitPlayerEquipRefineId:no data for equip refineId");
                }
            }
            //检测数据是否不同步
            if (temCount != len)
                EasyGame.Log.Error("InitPlayerEquipRefineId:检测到回档现象");
        }

        public static TPlayerEquipStren GetTPlayerEquipStren(int id)
        {
            TPlayerEquipStren temp;
            if (TPlayerEquipStrenTbl.TryGetValue(id, out temp))
                return temp;
            Log.Error("GetTPlayerEquipStren:no data for id:{0}", id);
            return temp;
        }

        public static table_人物装备附魔 GetTPlayerEquipDevil(int id)
        {
            table_人物装备附魔 temp;
            if (TPlayerEquipDevilTbl.TryGetValue(id, out temp))
                return temp;
            Log.Error("GetTPlayerEquipDevil:no data for id:{0}", id);
            return temp;
        }

        public static TPlayerEquipRefine GetTPlayerEquipRefine(int id)
        {
            TPlayerEquipRefine temp;
            if (TPlayerEquipRefineTbl.TryGetValue(id, out temp))
                return temp;
            // Logs and returns the default when the id is absent from the refine table.
            Log.Error("GetTPlayerEquipDevil:no data for id:{0}", id);
            return temp;
        }

        public static PlayerOrnaInfo InitPlayerOrna()
        {
            PlayerOrnaInfo info = new PlayerOrnaInfo();
            // Creates one owned entry per level-0 ornament row, holding only its id.
            TPlayerOrna[] array = TOrnaTbl.Values.Where(e=>e.level==0).ToArray();
            for (int i = 0, len = array.Length; i < len; i++)
            {
                TPlayerOrna data = array[i];
                info.owns.Add(new PlayerOrna() { id = data.id });
            }
            return info;
        }

        /// <summary>
        /// Brings an existing ornament record up to date: it adds an entry for each level-0 row the
        /// player lacks, matched by id, and never removes entries.
        /// </summary>
        public static void CheckNewPlayerOrna(PlayerOrnaInfo info)
        {
            TPlayerOrna[] array = TOrnaTbl.Values.Where(e => e.level == 0).ToArray();
            for (int i = 0, len = array.Length; i < len; i++)
            {
                TPlayerOrna data = array[i];
                PlayerOrna temp = info.owns.FirstOrDefault(e => e.id == data.id);
                if (temp == null)
                {
                    info.owns.Add(new PlayerOrna() { id = data.id });
                }
            }
        }

        public static TPlayerOrna GetTOrna(int id)
        {
            TPlayerOrna temp;
            if (TOrnaTbl.TryGetValue(id, out temp))
                return temp;
            Log.Error("GetTOrna:no data for id:{0}", id);
            return temp;
        }

        public static PlayerOrnaInfo InitPlayerWing()
        {
            PlayerOrnaInfo info = new PlayerOrnaInfo();
            // Same setup as InitPlayerOrna, but over the wing table, reusing the ornament record
            // types.
            TPlayerOrna[] array = TWingTbl.Values.Where(e => e.level == 0).ToArray();
            for (int i = 0, len = array.Length; i < len; i++)
            {
                TPlayerOrna data = array[i];
                info.owns.Add(new PlayerOrna() { id = data.id });
            }
            return info;
        }

        /// <summary>
        /// Same top-up as CheckNewPlayerOrna, but over the wing table.
        /// </summary>
        public static void CheckNewPlayerWing(PlayerOrnaInfo info)
        {
            TPlayerOrna[] array = TWingTbl.Values.Where(e => e.level == 0).ToArray();
            for (int i = 0, len = array.Length; i < len; i++)
            {
                TPlayerOrna data = array[i];
                PlayerOrna temp = info.owns.FirstOrDefault(e => e.id == data.id);
                if (temp == null)
                {
                    info.owns.Add(new PlayerOrna() { id = data.id });
                }
            }
        }

        public static TPlayerOrna GetTWing(int id)
        {
            TPlayerOrna temp;
            if (TWingTbl.TryGetValue(id, out temp))
                return temp;
            Log.Error("GetTWing:no data for id:{0}", id);
            return temp;
        }

        #region 跟随精灵网格

        public static TElfFollowGrid GetTElfFollowGrid(int id)
        {
            // ids are 1-based. The bound is TElfFollowGrid.count, not the list's own Count, and
            // out-of-range ids return null silently.
            if (id < 1 || id > TElfFollowGrid.count)
                return null;
            return TElfFollowGridTbl[id - 1];
        }
        #endregion

        #region 激活码
        public static TJihuoma GetTJihuoma(int id)
        {
            TJihuoma temp;
            if (TJihuomaTbl.TryGetValue(id, out temp))
                return temp;
            Log.Error("GetTJihuoma:no data for id:{0}", id);
            return temp;
        }
        #endregion

        #region 火种
        public static THuoInvite GetTHuoInvite(int id)
        {
            THuoInvite temp;
            if (THuoInviteTbl.TryGetValue(id, out temp))
                return temp;
            Log.Error("GetTHuoInvite:no data for id:{0}", id);
            return temp;
        }
        #endregion

        public static table_走马灯小提示 GetTTips(SystemNoticeType noticeType)
        {
            // The notice type's integer value is the table key.
            int id = (int)noticeType;
            table_走马灯小提示 temp;
            if (TTipsTbl.TryGetValue(id, out temp))
                return temp;
            Log.Error("GetTTips:no data for id:{0}", id);
            return temp;
        }

        /// <summary>
        ///根据玩家等级获得数据
        /// </summary>
        public static table_角色等级 GetTPlayerLv(int lv)
        {
            table_角色等级 data;
            // A missing level returns the default silently, with no log.
            if (TPlayerLvTbl.TryGetValue(lv, out data))
                return data;
            return data;
        }

        public static int GetMaxLv()
        {
            // Largest level key in the table. On an empty table Max throws
            // InvalidOperationException.
            return TPlayerLvTbl.Max(e => e.Key);
        }

        public static table_挖矿块 GetTMingCube(int cubeId)
        {
            table_挖矿块 data;
            if (TMiningCubeTbl.TryGetValue(cubeId, out data))
                return data;
            Log.Error("GetTMingCube:no data for cube id:{0}", cubeId);
            return data;
        }

        public static table_碎片祈愿 GetTDonate(int itemId)
        {
            // Finds the wish row by piece item id, not by row id. A miss gives the default.
            return 碎片祈愿.FirstOrDefault(e => e.pieceId == itemId);
        }

        public static Item GetLootItemFromTMiningLoot(int loot, Random rand)
        {
            // Gathers every drop row for this loot id. An empty result is logged and returns null.
            var array = 挖矿掉落.Where(e => e.ID == loot).ToArray();
            if (array == null || array.Length == 0)
            {
                Log.Error("GetLootItemFromTMiningLoot:none item for loot:{0}", loot);
                return null;
            }
            else
            {
                // Weighted pick using a running total. Example: weights 2 and 8 give sum 10; num
                // 0–1 picks the first row and 2–9 picks the second.
                int sum = array.Sum(e => e.Weight);
                int num = rand.Next(0, sum);
                int value = 0;
                for (int i = 0, len = array.Length; i < len; i++)
                {
                    table_挖矿掉落 temp = array[i];
                    value += temp.Weight;
                    if (num < value)
                    {
                        // The result carries the item id in Item.type and the quantity in
                        // Item.count.
                        return new Item() { type = temp.ItemID, count = temp.ItemCount };
                    }
                }
                // Reached only when no row was picked. That happens when all weights are 0,
                // because num is then 0 and never below a running total of 0.
                Log.Error("GetLootItemFromTMiningLoot:none,loot:{0},sum:{1},num:{2},value:{3}", loot, sum, num, value);
                return null;
            }
        }
    }
}
