/*
 * Checks configuration ids against loaded lookup tables, builds several of those tables from raw
 * record lists, and generates random equipment attributes. The Invalid* checks return true when an
 * id has no usable entry, and InvalidResource routes an id by its category to the matching check;
 * the Check* methods use these checks to log bad references in loaded data. The Parse* methods
 * turn record lists into dictionaries keyed by id, level, rare or group id. They must run before
 * the getters and generators that index those dictionaries directly, because a missing key throws.
 * Equipment generation makes weighted random draws from the rare-indexed groups built during
 * parsing, using the Random the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;

namespace Pokemon
{
    public static partial class GameTables
    {
        #region 资源判断
        /// <summary>
        /// Returns true when a resource id should be rejected. The id's category comes from
        /// GetItemType. Currency-like categories are accepted on category alone, and object-like
        /// categories are passed to the table check for that kind. Any category not listed in the
        /// switch falls through to the final return and counts as invalid.
        /// </summary>
        public static bool InvalidResource(int type)
        {
            var ct = GetItemType(type);
            // -1, GetItemType's unknown value, marks a type that falls in no known id range.
            if (ct == (TID_ID分段表)(-1))
                return true;
            switch (ct)
            {
                // These categories have no per-id table, so any id in their range is valid.
                case TID_ID分段表.金币:
                case TID_ID分段表.钻石:
                case TID_ID分段表.经验池经验:
                case TID_ID分段表.友情点数:
                case TID_ID分段表.对战积分:
                case TID_ID分段表.精灵币:
                case TID_ID分段表.公会成员贡献:
                case TID_ID分段表.人物经验:
                case TID_ID分段表.探索力:
                case TID_ID分段表.VIP经验:
                case TID_ID分段表.道馆经验:
                    return false;
                // All three pet categories share the same pet table, so a shiny or mega id must
                // also have an entry in TElfTbl.
                case TID_ID分段表.宝可梦:
                case TID_ID分段表.闪光宝可梦:
                case TID_ID分段表.超进化宝可梦:
                    return InvalidPet(type);
                // Pet fragments are validated against the item table, the same as ordinary items.
                case TID_ID分段表.宝可梦碎片:
                case TID_ID分段表.道具:
                    return InvalidItem(type);
                case TID_ID分段表.宝可梦技能:
                    return InvalidPetSkill(type);
                case TID_ID分段表.携带品:
                    return InvalidNewEquip(type);
                case TID_ID分段表.时装:
                    return InvalidPlayerRole(type);
                case TID_ID分段表.称号:
                    return InvalidTitle(type);
                case TID_ID分段表.翅膀:
                    return InvalidPlayerWing(type);
                case TID_ID分段表.家具建筑:
                    return InvalidFurniture(type);
                case TID_ID分段表.精灵蛋:
                    return InvalidPetEgg(type);
            }
            // Reached by categories the switch does not name; they are reported as invalid rather
            // than silently allowed.
            return true;
        }
        /// <summary>
        /// 无效的道具
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool InvalidItem(int type)
        {
            table_道具 tabel;
            // Like the other single-table checks below, this returns true exactly when TryGetValue
            // misses; the record found is not inspected.
            if (GameTables.TItemTbl.TryGetValue(type, out tabel))
                return false;
            return true;
        }
        /// <summary>
        /// 无效的宠物
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool InvalidPet(int type)
        {
            table_宝可梦 tabel;
            if (GameTables.TElfTbl.TryGetValue(type, out tabel))
                return false;
            return true;
        }
        /// <summary>
        /// 无效的宠物技能
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool InvalidPetSkill(int type)
        {
            table_宝可梦技能 tabel;
            if (GameTables.TElfSkillTbl.TryGetValue(type, out tabel))
                return false;
            return true;
        }
        /// <summary>
        /// 无效的装备
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool InvalidNewEquip(int type)
        {
            table_携带品总表 tabel;
            // Equip validity uses TEquipTbl, which exists only after ParseTEquipTbl has run.
            if (TEquipTbl.TryGetValue(type, out tabel))
                return false;
            return true;
        }
        /// <summary>
        /// 无效的携带品
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool InvalidPetBring(int type)
        {
            table_宝可梦携带品 tabel;
            if (GameTables.TElfBringTbl.TryGetValue(type, out tabel))
                return false;
            return true;
        }
        /// <summary>
        /// 无效的时装
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool InvalidPlayerRole(int type)
        {
            TPlayerRole tabel;
            if (TPlayerRoleTbl.TryGetValue(type, out tabel))
                return false;
            return true;
        }
        // <summary>
        /// 无效的翅膀
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool InvalidPlayerWing(int type)
        {
            TPlayerOrna tabel;
            if (TWingTbl.TryGetValue(type, out tabel))
                return false;
            return true;
        }
        /// <summary>
        /// 无效的道具技能书
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool InvalidPetSkillBook(int type)
        {
            table_道具 tabel;
            // Only an item record whose type field is 8 counts as a skill book; a missing id and
            // an item of any other type both return true.
            if (GameTables.TItemTbl.TryGetValue(type, out tabel))
            {
                if (tabel.type == 8)
                    return false;
            }
            return true;
        }

        public static bool InvalidEffect(int id)
        {
            table_所有装备效果引用表 tabel;
            if (TEffectTbl.TryGetValue(id, out tabel))
                return false;
            return true;
        }

        public static bool InvalidDungeonsMonsters(int id)
        {
            // Validity here means only that the id has an entry; an entry holding an empty list
            // still counts as valid.
            List<TDungeonsMonsters> tabel;
            if (TDungeonsMonstersTbl.TryGetValue(id, out tabel))
                return false;
            return true;
        }

        public static bool InvalidAbility(int id)
        {
            table_宝可梦特性 tabel;
            if (GameTables.TAbilityTbl.TryGetValue(id, out tabel))
                return false;
            return true;
        }

        public static bool InvalidNormalLoot(int loot, out table_普通的掉落[] items)
        {
            // On a miss, TryGetValue leaves items null, so callers must check the return value
            // before using items.
            if (!TLootTbl.TryGetValue(loot, out items))
                return true;
            // A loot id whose array is empty is also reported as invalid, because nothing could be
            // drawn from it.
            if (items.Length == 0)
                return true;
            return false;
        }

        public static bool InvalidGashaponLoot(int loot, out table_扭蛋掉落[] items)
        {
            // Same contract as InvalidNormalLoot: true on a missing or empty entry, and items is
            // only usable when the result is false.
            if (!TGashaponLootTbl.TryGetValue(loot, out items))
                return true;
            if (items.Length == 0)
                return true;
            return false;
        }

        public static bool InvalidItemLoot(int loot, out table_使用道具的掉落[] items)
        {
            // Same contract as the other loot checks, but applied to the item-use loot table.
            if (!TLootItemTbl.TryGetValue(loot, out items))
                return true;
            if (items.Length == 0)
                return true;
            return false;
        }
        /// <summary>
        /// 判断家具建筑是否有效
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool InvalidFurniture(int id)
        {
            table_家具 tabel;
            if (GameTables.TFurnitureTbl.TryGetValue(id, out tabel))
                return false;
            return true;
        }

        /// <summary>
        /// 无效的神器
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool InvalidArtifact(int id)
        {
            table_神器 tabel;
            if (TEArtifactTbl.TryGetValue(id, out tabel))
                return false;
            return true;
        }

        /// <summary>
        /// 无效的神器特性类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool InvalidArtifactAbilityType(int type)
        {
            // Only key presence is tested, with no record fetched.
            return !TEArtifactAbilityTbl.ContainsKey(type);
        }

        /// <summary>
        /// 无效的精灵蛋
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool InvalidPetEgg(int id)
        {
            // Relies on GetTPethatch returning null for an unknown id.
            var model = GetTPethatch(id);
            if (model == null)
                return true;
            return false;
        }

        /// <summary>
        /// 无效的种类类型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool InvalidGridType(int id)
        {
            // Relies on GetFormationUpgradeData returning null for an unknown id.
            var formation = GetFormationUpgradeData(id);
            if (formation == null)
                return true;
            return false;
        }

        /// <summary>
        /// 无效的称号
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public static bool InvalidTitle(int title)
        {
            // A linear scan of the raw title list by its title field, not a dictionary lookup, so
            // the cost grows with the list length.
            var model = 称号.FirstOrDefault(t => t.title == title);
            if (model != null)
                return false;
            return true;
        }

        /// <summary>
        /// 无效的精灵天赋组
        /// </summary>
        /// <param name="talentGroupId"></param>
        /// <returns></returns>
        public static bool InvalidElfTalentGroup(int talentGroupId)
        {
            List<table_精灵天赋> tabel;
            // Like InvalidDungeonsMonsters, this tests only that the group key exists.
            if (TElfTalentTbl.TryGetValue(talentGroupId, out tabel))
                return false;
            return true;
        }

        /// <summary>
        /// 无效的精灵天赋类能力
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool InvalidElfTalentAbility(int id)
        {
            table_精灵特性类天赋 tabel;
            if (TElfTalentAbilityTbl.TryGetValue(id, out tabel))
                return false;
            return true;
        }
        #endregion
        #region 签到相关
        /// <summary>
        /// Month selects a list and day is a zero-based index into it. An unknown month returns
        /// null, and so does a day outside the range 0 to Count-1; for example, a list of 7 entries
        /// accepts days 0 to 6.
        /// </summary>
        public static table_签到 GetTHuoQianDao(int month, int day)
        {
            List<table_签到> week;
            if (THuoQianDaoTbl.TryGetValue(month, out week))
            {
                if (day < 0 || day >= week.Count)
                    return null;
                return week[day];
            }
            return null;
        }

        /// <summary>
        /// Returns one Item per entry of that month, in list order, or null when the month has no
        /// entry.
        /// </summary>
        public static List<Item> GetSignRewards(int month)
        {
            List<table_签到> week;
            if (THuoQianDaoTbl.TryGetValue(month, out week))
            {
                return week.Select(e => e.item).ToList();
            }
            return null;
        }
        #endregion
        #region 装备系统

        /// <summary>
        /// Builds TEquipTbl and fills each record's parsedLvs so that index 0 holds basicAttributes
        /// and index n holds lvn for n from 1 to 15. That makes a list index equal to the level. A
        /// duplicate id makes Dictionary.Add throw. parsedLvs is appended to and never cleared, so
        /// this must run once per loaded record set.
        /// </summary>
        private static void ParseTEquipTbl()
        {
            var count = 携带品总表.Count;
            TEquipTbl = new Dictionary<int, table_携带品总表>(count);

            for (var i = 0; i < count; i++)
            {
                var tabel = 携带品总表[i];
                tabel.parsedLvs.Add(tabel.basicAttributes);
                tabel.parsedLvs.Add(tabel.lv1);
                tabel.parsedLvs.Add(tabel.lv2);
                tabel.parsedLvs.Add(tabel.lv3);
                tabel.parsedLvs.Add(tabel.lv4);
                tabel.parsedLvs.Add(tabel.lv5);
                tabel.parsedLvs.Add(tabel.lv6);
                tabel.parsedLvs.Add(tabel.lv7);
                tabel.parsedLvs.Add(tabel.lv8);
                tabel.parsedLvs.Add(tabel.lv9);
                tabel.parsedLvs.Add(tabel.lv10);
                tabel.parsedLvs.Add(tabel.lv11);
                tabel.parsedLvs.Add(tabel.lv12);
                tabel.parsedLvs.Add(tabel.lv13);
                tabel.parsedLvs.Add(tabel.lv14);
                tabel.parsedLvs.Add(tabel.lv15);
                TEquipTbl.Add(tabel.id, tabel);
            }
        }

        public static table_携带品总表 GetTEquip(int type)
        {
            return TEquipTbl[type];
        }

        private static void ParseTEquipInitialTbl()
        {
            // Records with zero or negative weight are dropped before grouping, so they can never
            // be drawn. A rare value whose records all have weight 0 gets no key at all.
            TEquipInitialTbl = 携带品初始属性.Where(e => e.weight > 0).GroupBy(e => e.rare).ToDictionary(g => g.Key, g => g.ToList());
        }

        public static List<table_携带品初始属性> GetEquipInitialRareGroup(int rare)
        {
            // Throws KeyNotFoundException when the rare has no group.
            return TEquipInitialTbl[rare];
        }

        /// <summary>
        /// Draws how many extra attributes a new equip gets. With a single entry it returns that
        /// entry's number without consuming a random value. Otherwise it walks a running weight
        /// sum; for weights 3, 5 and 2 the sum is 10, and num 4 passes 3, then stops at 8 and picks
        /// the second entry. If no entry is picked, the method logs and returns 0.
        /// </summary>
        private static int GetEquipInitialAttibuteNumber(int rare, System.Random rand)
        {
            var group = GetEquipInitialRareGroup(rare);
            if (group.Count == 1)
                return group[0].number;
            var sum = group.Sum(e => e.weight);
            var num = rand.Next(0, sum);
            var value = 0;
            for (int i = 0, count = group.Count; i < count; i++)
            {
                var item = group[i];
                value += item.weight;
                if (num < value)
                {
                    return item.number;
                }
            }
            Log.Error("GetLootItemFromTLoot:none,rare:{0},sum:{1},num:{2},value:{3}", rare, sum, num, value);
            return 0;
        }

        private static void ParseTEquipAttibuteTbl()
        {
            // Indexes growth attributes by attributeId; a duplicate attributeId makes ToDictionary
            // throw.
            TEquipAttributeByAttributeIdTbl = 携带品成长属性.ToDictionary(e => e.attributeId);
            // For each attribute type, builds six lists where index rare-1 holds the records with
            // a positive weight for that rare, paired with that weight. A record can appear in
            // several lists, and a list can be empty.
            TEquipAttributeByTypeTbl = 携带品成长属性.GroupBy(e => e.type).ToDictionary(g => g.Key, g =>
            {
                var groups = new List<List<EquipAttibuteGroupItem>>(6);
                groups.Add(g.Where(e => e.rare1 > 0).Select(e => new EquipAttibuteGroupItem() { data = e, weight = e.rare1 }).ToList());
                groups.Add(g.Where(e => e.rare2 > 0).Select(e => new EquipAttibuteGroupItem() { data = e, weight = e.rare2 }).ToList());
                groups.Add(g.Where(e => e.rare3 > 0).Select(e => new EquipAttibuteGroupItem() { data = e, weight = e.rare3 }).ToList());
                groups.Add(g.Where(e => e.rare4 > 0).Select(e => new EquipAttibuteGroupItem() { data = e, weight = e.rare4 }).ToList());
                groups.Add(g.Where(e => e.rare5 > 0).Select(e => new EquipAttibuteGroupItem() { data = e, weight = e.rare5 }).ToList());
                groups.Add(g.Where(e => e.rare6 > 0).Select(e => new EquipAttibuteGroupItem() { data = e, weight = e.rare6 }).ToList());
                return groups;
            });
        }

        private static List<List<EquipAttibuteGroupItem>> GetTEquipAttributeGroupByType(int type)
        {
            return TEquipAttributeByTypeTbl[type];
        }

        /// <summary>
        /// Picks number distinct attribute types without replacement. Each pass draws an index
        /// among the remaining types and then removes that type, with count shrinking in step.
        /// Within the chosen type, the rare-1 group gives a weighted pick of one attributeId. If
        /// that group's weights never reach the draw, nothing is added for that pass, so the result
        /// can be shorter than number.
        /// </summary>
        private static List<int> GetEquipInitialAttibutes(int number, int rare, System.Random rand)
        {
            var attributes = new List<int>(number);
            var types = TEquipAttributeByTypeTbl.Keys.ToList();
            for (int i = 0, count = types.Count; i < number; i++, count--)
            {
                var index = rand.Next(0, count);
                var attributeRareGroups = GetTEquipAttributeGroupByType(types[index]);
                // Rare is 1-based here, so rare 1 reads list 0 and rare 6 reads list 5.
                var attributeGroups = attributeRareGroups[rare - 1];
                // A single candidate is taken directly and no random value is consumed, which also
                // changes the random sequence seen by later draws.
                if (attributeGroups.Count == 1)
                    attributes.Add(attributeGroups[0].data.attributeId);
                else
                {
                    var sum = attributeGroups.Sum(e => e.weight);
                    var num = rand.Next(0, sum);
                    var value = 0;
                    for (int j = 0, groupCount = attributeGroups.Count; j < groupCount; j++)
                    {
                        var item = attributeGroups[j];
                        value += item.weight;
                        if (num < value)
                        {
                            attributes.Add(item.data.attributeId);
                            break;
                        }
                    }
                }
                // Removing the drawn type keeps the next draw among unused types, matching the
                // decremented count.
                types.RemoveAt(index);
            }
            return attributes;
        }

        /// <summary>
        /// 生成新装备
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static NewEquipInfo GenNewEquip(int type, System.Random rand)
        {
            // GetTEquip throws for an unknown type, so callers should validate with
            // InvalidNewEquip first.
            var equip = new NewEquipInfo();
            var tabel = GetTEquip(type);
            var effectNum = GetEquipInitialAttibuteNumber(tabel.rare, rand);
            // When the count draw gives 0, extEffect is left as NewEquipInfo's default.
            if (effectNum != 0)
            {
                equip.extEffect = GetEquipInitialAttibutes(effectNum, tabel.rare, rand);
            }
            equip.type = type;
            return equip;
        }

        /// <summary>
        /// Builds the candidate pool for a level-up attribute. The types already present are
        /// collected from the given effects. While there are fewer than 4 effects, so 1 + Count is
        /// below 5, only types not yet present are offered; for example 3 effects give 4, which is
        /// below 5, so a new type is added. From 4 effects on, only existing types can be
        /// reinforced.
        /// </summary>
        private static List<EquipAttibuteGroupItem> GetNewEquipLevelUpgradeAttributeItems(int rare, List<int> effects)
        {
            var effectItems = new List<EquipAttibuteGroupItem>();
            var effectKeys = new HashSet<int>();

            for (int i = 0, count = effects.Count; i < count; i++)
            {
                effectKeys.Add(TEquipAttributeByAttributeIdTbl[effects[i]].type);
            }
            List<int> tempTypes;
            //随机选属性
            if ((1 + effects.Count) < 5)
            {
                var types = TEquipAttributeByTypeTbl.Keys.ToList();
                tempTypes = types.Except(effectKeys).ToList();
            }
            else//只选已有的属性
            {
                tempTypes = effectKeys.ToList();
            }

            for (int i = 0, count = tempTypes.Count; i < count; i++)
            {
                // Every candidate type contributes its whole rare-1 group, so types with more or
                // heavier entries are more likely to be drawn.
                effectItems.AddRange(GetTEquipAttributeGroupByType(tempTypes[i])[rare - 1]);
            }
            return effectItems;
        }

        /// <summary>
        /// Returns one attributeId for an equip level-up, drawn by weight from the pool above. The
        /// pool is built from the union of the initial and level effects. If the draw matches no
        /// entry, for example because the pool is empty, it throws with the equip type and draw
        /// values in the message.
        /// </summary>
        public static int GenNewEquipLevelUpgradeAttribute(NewEquipInfo equip, System.Random rand)
        {
            var type = GetTEquip(equip.type);

            var effects = equip.extEffect.Union(equip.levelEffect).Distinct().ToList();
            var effectItems = GetNewEquipLevelUpgradeAttributeItems(type.rare, effects);
            var sum = effectItems.Sum(e => e.weight);
            var num = rand.Next(0, sum);
            var value = 0;
            for (int i = 0, count = effectItems.Count; i < count; i++)
            {
                var item = effectItems[i];
                value += item.weight;
                if (num < value)
                {
                    return item.data.attributeId;
                }
            }
            throw new System.Exception(string.Format("type:{0},count:{1},sum:{2},num:{3},value:{4}", equip.type, equip.extEffect.Count, sum, num, value));
        }

        private static void ParseTEquipLvTbl()
        {
            // Keyed by level; a duplicate lv makes ToDictionary throw. Each level holds six items
            // whose exp comes from rare1 to rare6, stored at index rare-1.
            TEquipLvTbl = 携带品升级.ToDictionary(e => e.lv, e =>
            {
                var groups = new List<EquipLvItem>(6);
                groups.Add(new EquipLvItem() { data = e, exp = e.rare1 });
                groups.Add(new EquipLvItem() { data = e, exp = e.rare2 });
                groups.Add(new EquipLvItem() { data = e, exp = e.rare3 });
                groups.Add(new EquipLvItem() { data = e, exp = e.rare4 });
                groups.Add(new EquipLvItem() { data = e, exp = e.rare5 });
                groups.Add(new EquipLvItem() { data = e, exp = e.rare6 });
                return groups;
            });
        }

        public static EquipLvItem GetTEquipLv(int lv, int rare)
        {
            // Throws for an unknown level and for a rare outside 1 to 6.
            return TEquipLvTbl[lv][rare - 1];
        }

        private static void ParseTEquipExpTbl()
        {
            // Same layout as TEquipLvTbl: keyed by level, with the exp for rare r stored at index
            // r-1.
            TEquipExpTbl = 携带品吞噬提供的经验值.ToDictionary(e => e.lv, e =>
            {
                var groups = new List<EquipExpItem>(6);
                groups.Add(new EquipExpItem() { data = e, exp = e.rare1 });
                groups.Add(new EquipExpItem() { data = e, exp = e.rare2 });
                groups.Add(new EquipExpItem() { data = e, exp = e.rare3 });
                groups.Add(new EquipExpItem() { data = e, exp = e.rare4 });
                groups.Add(new EquipExpItem() { data = e, exp = e.rare5 });
                groups.Add(new EquipExpItem() { data = e, exp = e.rare6 });
                return groups;
            });
        }

        public static EquipExpItem GetTEquipExp(int lv, int rare)
        {
            return TEquipExpTbl[lv][rare - 1];
        }
        #endregion

        /// <summary>
        /// Calls Parse on every record before indexing by level, so records are prepared before the
        /// dictionary is built. A duplicate level throws.
        /// </summary>
        private static void ParseTPlayerLvRewardTbl()
        {
            for (int i = 0, count = 等级奖励.Count; i < count; i++)
            {
                等级奖励[i].Parse();
            }
            TPlayerLvRewardTbl = 等级奖励.ToDictionary(e => e.level);
        }

        /// <summary>
        /// Only logs each reward type that InvalidResource rejects, with its level; bad entries
        /// stay in the table.
        /// </summary>
        private static void CheckTPlayerLvRewardTbl()
        {
            for (int i = 0, count = 等级奖励.Count; i < count; i++)
            {
                var items = 等级奖励[i].parsedItems;
                for (int j = 0, cj = items.Count; j < cj; j++)
                {
                    if (GameTables.InvalidResource(items[j].type))
                        Log.Error("等级奖励表:未知的获得奖励:{0},level:{1}", items[j].type, 等级奖励[i].level);
                }
            }
        }

        /// <summary>
        /// 主角升级奖励
        /// </summary>
        /// <param name="pre">起始等级</param>
        /// <param name="now">结束等级</param>
        /// <returns></returns>
        public static List<Item> GetPlayerLvReward(int pre, int now)
        {
            // Adds up rewards over the levels pre+1 through now inclusive; going from 3 to 5
            // collects levels 4 and 5. Levels with no entry are skipped. Counts of the same type
            // are summed, so two grants of 100 of one type give a single Item of 200. When now is
            // not above pre, the result is an empty list.
            var items = new Dictionary<int, int>();
            table_等级奖励 tabel;
            for (int i = pre + 1; i <= now; i++)
            {
                if (!TPlayerLvRewardTbl.TryGetValue(i, out tabel))
                    continue;
                var reward = tabel.parsedItems;
                for (int j = 0, count = reward.Count; j < count; j++)
                {
                    if (items.ContainsKey(reward[j].type))
                    {
                        items[reward[j].type] += reward[j].count;
                    }
                    else
                        items[reward[j].type] = reward[j].count;
                }
            }
            // The output order follows the dictionary's enumeration, not level order.
            return items.Select(e => new Item(e.Key, e.Value)).ToList();
        }

        #region 敏感词过滤
        public static void InitWordFilter(string path, string fileName = "NG_WORDS.txt")
        {
            // Any exception from WordFilter.Init is logged with its stack trace and swallowed, so
            // startup goes on even if the word list fails to load.
            try
            {
                WordFilter.Init(path, fileName);
            }
            catch (Exception e)
            {
                Log.Error("{0}\n{1}", e.Message, e.StackTrace);
            }
        }
        #endregion

        /// <summary>
        /// Parses each record, then groups by talentGroupId. GroupBy keeps the source order inside
        /// each group, which is the order GetTElfTalent indexes by.
        /// </summary>
        public static void ParseTElfTalentTbl()
        {
            for (int i = 0, count = 精灵天赋.Count; i < count; i++)
            {
                精灵天赋[i].Parse();
            }
            TElfTalentTbl = 精灵天赋.GroupBy(e => e.talentGroupId).ToDictionary(g => g.Key, g => g.ToList());
        }

        /// <summary>
        /// Checks each parsed talent entry against the table for its kind: skills against the pet
        /// skill table, abilities against the talent ability table, and effects against the effect
        /// table. Entries of any other type are not checked. Problems are only logged.
        /// </summary>
        public static void CheckTElfTalentTbl()
        {
            for (int i = 0, ci = 精灵天赋.Count; i < ci; i++)
            {
                var params21 = 精灵天赋[i].parsedTalentIdArray;
                for (int j = 0, cj = params21.Count; j < cj; j++)
                {
                    var item = params21[j];
                    switch (item.type)
                    {
                        case TalentType.Skill:
                            if (InvalidPetSkill(item.skill))
                                Log.Error("精灵天赋表:未知的可学习内容:{0},type:{1},talentGroupId:{2},askLv:{3}", item.skill, item.type, 精灵天赋[i].talentGroupId, 精灵天赋[i].askLv);
                            break;
                        case TalentType.Ability:
                            if (InvalidElfTalentAbility(item.skill))
                                Log.Error("精灵天赋表:未知的可学习内容:{0},type:{1},talentGroupId:{2},askLv:{3}", item.skill, item.type, 精灵天赋[i].talentGroupId, 精灵天赋[i].askLv);
                            break;
                        case TalentType.Effect:
                            if (InvalidEffect(item.skill))
                                Log.Error("精灵天赋表:未知的可学习内容:{0},type:{1},talentGroupId:{2},askLv:{3}", item.skill, item.type, 精灵天赋[i].talentGroupId, 精灵天赋[i].askLv);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 获取精灵天赋组
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public static List<table_精灵天赋> GetTElfTalentGroup(int groupId)
        {
            // On a miss, TryGetValue leaves params21 null, so an unknown group returns null.
            List<table_精灵天赋> params21;
            if (GameTables.TElfTalentTbl.TryGetValue(groupId, out params21))
                return params21;
            return params21;
        }

        /// <summary>
        /// 获取精精天赋
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="index"></param>
        /// <param name="maxIndex"></param>
        /// <returns></returns>
        public static table_精灵天赋 GetTElfTalent(int groupId, int index, ref int maxIndex)
        {
            // Returns the talent at a zero-based index within a group. maxIndex is written only
            // when index is at or past the end, where it becomes the group size; for a group of 4,
            // index 4 sets maxIndex to 4 and returns null. A negative index or an unknown group
            // returns null and leaves maxIndex unchanged.
            if (index < 0)
                return null;
            var group = GetTElfTalentGroup(groupId);
            if (group == null)
                return null;
            if (index >= group.Count)
            {
                maxIndex = group.Count;
                return null;
            }
            return group[index];
        }

        public static void ParseTElfTalentAbilityTbl()
        {
            // Indexes by id; a duplicate id makes ToDictionary throw.
            TElfTalentAbilityTbl = 精灵特性类天赋.ToDictionary(e => e.id);
        }

        public static void CheckTElfTalentAbilityTbl()
        {
        }


        /// <summary>
        /// 获取精灵特性类天赋
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static table_精灵特性类天赋 GetTElfTalentAbility(int id)
        {
            // Returns null for an unknown id, because TryGetValue leaves the out value at its
            // default.
            table_精灵特性类天赋 tabel;
            if (GameTables.TElfTalentAbilityTbl.TryGetValue(id, out tabel))
                return tabel;
            return tabel;
        }

        /// <summary>
        /// 初始化随机名称
        /// </summary>
        public static void InitName()
        {
        }
    }
}
