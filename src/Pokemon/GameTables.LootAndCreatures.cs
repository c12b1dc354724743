/*
 * Draws random rewards and creature stat values from weighted game tables, and works out level
 * caps, refund totals and rebirth returns from the level, intimacy, star-up and advancement
 * tables. Every weighted pick here follows one scheme: sum the row weights, take a number in [0,
 * sum) from the caller's Random, then walk the rows with a running total until the number falls
 * below it. The list-taking loot methods call the single-entry ones and concatenate what they
 * return. RebornPokemon is built on the refund helpers and lookups further down, and merges every
 * category into one id-to-amount dictionary. The methods shown only read the shared static tables;
 * none of them write to a table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;

namespace Pokemon
{
    public static partial class GameTables
    {
        #region "Loot"
        /// <summary>
        /// 从掉落表中随机一个掉落的道具
        /// </summary>
        public static Item GetLootItemFromTLoot(int loot, Random rand)
        {
            table_普通的掉落[] lootGroup;
            // On a missing key TryGetValue leaves lootGroup null, so the check below covers both
            // an unknown loot id and a row list with no entries.
            TLootTbl.TryGetValue(loot, out lootGroup);
            if (lootGroup == null || lootGroup.Length == 0)  //无
            {
                Log.Error("GetLootItemFromTLoot:none item for loot:{0}", loot);
                return null;
            }
            // The weights are summed on every call instead of being cached, so a table reload
            // takes effect at once.
            int sum = lootGroup.Sum(e => (int)e.Weight);
            // num is in [0, sum). For example, with weights 5, 3 and 2 the sum is 10. If num is 6,
            // the running total goes 5 (not above 6) and then 8, so the second row is chosen. Each
            // row wins with probability weight/sum.
            int num = rand.Next(0, sum);
            int value = 0;
            for (int i = 0, count = lootGroup.Length; i < count; i++)
            {
                table_普通的掉落 item = lootGroup[i];
                value += item.Weight;
                if (num < value)
                {
                    // A row with a non-positive item id or count is a real outcome that means
                    // "nothing dropped". It takes its share of the weight and returns null without
                    // logging.
                    if (item.ItemID > 0 && item.ItemCount > 0)
                        return new Item(item.ItemID, item.ItemCount); //道具ID，道具量
                    else
                        return null;
                }
            }
            // With non-negative weights this line is reached only when every weight is zero.
            // Next(0, 0) returns 0, and a running total that stays at 0 is never greater than it.
            Log.Error("GetLootItemFromTLoot:none,loot:{0},sum:{1},num:{2},value:{3}", loot, sum, num, value);
            return null;
        }
        /// <summary>
        /// 从掉落表中随机一个掉落的道具，可以掉落N个
        /// </summary>
        public static List<Item> GetLootItemsFromTLoot(List<Item> loots, Random rand)
        {
            // Each entry is a loot-table id (type) paired with a number of draws (count). The
            // draws from all entries are concatenated in entry order.
            List<Item> lootIt = new List<Item>();
            for (int i = 0, count = loots.Count; i < count; i++)
            {
                // A null result means the table was missing (already logged) and is skipped. An
                // empty list means every draw hit a "nothing" row.
                var temp = GetLootItemsFromTLoot(loots[i], rand);
                if (temp != null && temp.Count != 0)
                    lootIt.AddRange(temp);
            }
            return lootIt;
        }
        public static List<Item> GetLootItemsFromTLoot(Item loot, Random rand)
        {
            List<Item> lootIt = new List<Item>();
            table_普通的掉落[] lootGroup;
            // Here loot.type is the table key and loot.count is how many independent draws to make
            // from it. A count of zero or less gives an empty list, not null.
            TLootTbl.TryGetValue(loot.type, out lootGroup);
            if (lootGroup == null || lootGroup.Length == 0)  //无
            {
                Log.Error("GetLootItemsFromTLoot:none item for loot:{0}", loot.type);
                return null;
            }
            int sum = lootGroup.Sum(e => (int)e.Weight);
            int num = 0;
            int value = 0;
            // Draws are made with replacement, so the same row can be picked more than once. Each
            // pick becomes its own Item and items with the same id are not merged.
            for (int j = 0, d = loot.count; j < d; j++)
            {
                value = 0;
                // The running total is reset before each draw. Without the reset, later draws
                // would always match the first row.
                num = rand.Next(0, sum);
                for (int i = 0, count = lootGroup.Length; i < count; i++)
                {
                    table_普通的掉落 item = lootGroup[i];
                    value += item.Weight;
                    if (num < value)
                    {
                        if (item.ItemID > 0 && item.ItemCount > 0)
                        {
                            lootIt.Add(new Item(item.ItemID, item.ItemCount)); //道具ID，道具量
                        }
                        // The break ends the scan after the first matching row, so one draw yields
                        // at most one Item. "Nothing" rows still use up the draw.
                        break;
                    }
                }
            }
            return lootIt;
        }
        /// <summary>
        /// Each id in the list gets exactly one draw through GetLootItemFromTLoot. Missing tables
        /// and "nothing" outcomes come back null and are dropped.
        /// </summary>
        public static List<Item> GetLootItemsFromTLoot(List<int> loots, Random rand)
        {
            List<Item> lootIt = new List<Item>();
            for (int i = 0, count = loots.Count; i < count; i++)
            {
                Item temp = GetLootItemFromTLoot(loots[i], rand);
                // The type > 0 test is a second filter. Items built by the single-draw method
                // already have a positive id.
                if (temp != null && temp.type > 0)
                    lootIt.Add(temp);
            }
            return lootIt;
        }
        /// <summary>
        /// This is the same aggregation as the List&lt;Item&gt; overload above, but it reads
        /// TLootItemTbl through GetLootItemsFromTLootItem instead of TLootTbl.
        /// </summary>
        public static List<Item> GetItemLootItems(List<Item> loots, Random rand)
        {
            List<Item> lootIt = new List<Item>();
            for (int i = 0, count = loots.Count; i < count; i++)
            {
                var temp = GetLootItemsFromTLootItem(loots[i], rand);
                if (temp != null && temp.Count != 0)
                    lootIt.AddRange(temp);
            }
            return lootIt;
        }
        /// <summary>
        /// This uses the same multi-draw algorithm as GetLootItemsFromTLoot(Item, Random), applied
        /// to the item-use drop table, keyed by loot.type and drawn loot.count times.
        /// </summary>
        public static List<Item> GetLootItemsFromTLootItem(Item loot, Random rand)
        {
            List<Item> lootIt = new List<Item>();
            table_使用道具的掉落[] lootGroup;
            TLootItemTbl.TryGetValue(loot.type, out lootGroup);
            if (lootGroup == null || lootGroup.Length == 0)  //无
            {
                Log.Error("GetLootItemsFromTLootItem:none item for loot:{0}", loot.type);
                return null;
            }
            int sum = lootGroup.Sum(e => (int)e.Weight);
            int num = 0;
            int value = 0;
            for (int j = 0, d = loot.count; j < d; j++)
            {
                value = 0;
                num = rand.Next(0, sum);
                for (int i = 0, count = lootGroup.Length; i < count; i++)
                {
                    table_使用道具的掉落 item = lootGroup[i];
                    value += item.Weight;
                    if (num < value)
                    {
                        if (item.ItemID > 0 && item.ItemCount > 0)
                        {
                            lootIt.Add(new Item(item.ItemID, item.ItemCount)); //道具ID，道具量
                        }
                        break;
                    }
                }
            }
            return lootIt;
        }
        /// <summary>
        /// 获取抚摸掉落精灵
        /// </summary>
        public static int GetPmHatchPetId(int loot, Random rand)
        {
            // This reuses the item-use drop table, but the chosen row's ItemID is returned as a
            // plain int. A result of 0 is the failure value for both a missing table and a zero
            // total weight.
            table_使用道具的掉落[] lootGroup;
            TLootItemTbl.TryGetValue(loot, out lootGroup);
            if (lootGroup == null || lootGroup.Length == 0)  //无
            {
                Log.Error("GetPmHatchPet:none item for loot:{0}", loot);
                return 0;
            }
            int sum = lootGroup.Sum(e => (int)e.Weight);
            int num = 0;
            int value = 0;
            num = rand.Next(0, sum);
            for (int i = 0, count = lootGroup.Length; i < count; i++)
            {
                table_使用道具的掉落 item = lootGroup[i];
                value += item.Weight;
                if (num < value)
                {
                    // Unlike the item draws, ItemCount is ignored and ItemID is not checked here.
                    // A row with ItemID 0 is indistinguishable from failure to the caller.
                    return item.ItemID;
                }
            }
            Log.Error("GetPmHatchPet:none,loot:{0},sum:{1},num:{2},value:{3}", loot, sum, num, value);
            return 0;
        }
        /// <summary>
        /// 从对决几率里提取出掉落数组
        /// </summary>
        public static List<int> GetEngageLoots(Random rand)
        {
            // The rows are collected into an array so they can be indexed. The pick order follows
            // the table's enumeration order, which determines which row each value of num lands
            // on.
            Tengage[] siegeArr = TengageTbl.ToArray();
            int sum = siegeArr.Sum(e => e.weight);
            int num = rand.Next(0, sum);
            int value = 0;
            for (int i = 0, count = siegeArr.Length; i < count; i++)
            {
                Tengage item = siegeArr[i];
                value += item.weight;
                if (num < value)
                {
                    // The caller receives the row's loots list itself, with no copy made here. A
                    // zero total weight leads to the null return below.
                    return item.loots;
                }
            }
            Log.Error("GetEngageLoots:none,sum:{0},num:{1},value:{2}", sum, num, value);
            return null;
        }
        #endregion

        /// <summary>
        /// Six independent weighted picks choose a value band for each stat, and then a uniform
        /// value is drawn within that band. The draws run in the fixed order atk, def, hp, spAtk,
        /// spDef, speed. Reordering them would change which random numbers each stat gets from a
        /// seeded Random.
        /// </summary>
        public static void InitPmIv(ref PokemonStats ivs, Random r)
        {
            // When the table is empty the ivs are left exactly as the caller passed them, with
            // nothing written.
            if (宝可梦个体值 == null || 宝可梦个体值.Count == 0)  //无
            {
                Log.Error("InitPmIv:none item");
                return;
            }
            // One total weight is shared by all six stat picks, because they all read the same
            // table.
            int sum = 宝可梦个体值.Sum(e => e.Weight);
            int num = r.Next(0, sum);
            int value = 0;
            for (int i = 0, count = 宝可梦个体值.Count; i < count; i++)
            {
                table_宝可梦个体值 item = 宝可梦个体值[i];
                value += item.Weight;
                if (num < value)
                {
                    int min = item.valueMIX;
                    int max = item.valueMAX;
                    // Random.Next(min, max) excludes max, so a stat lands in [valueMIX, valueMAX -
                    // 1]. If valueMIX equals valueMAX the result is valueMIX.
                    ivs.atk = r.Next(min, max);  //攻击值
                    break;
                }
            }
            //---------------
            num = r.Next(0, sum);
            // The band is redrawn for each stat, so one creature can mix high and low bands.
            value = 0;
            for (int i = 0, count = 宝可梦个体值.Count; i < count; i++)
            {
                table_宝可梦个体值 item = 宝可梦个体值[i];
                value += item.Weight;
                if (num < value)
                {
                    int min = item.valueMIX;
                    int max = item.valueMAX;
                    ivs.def = r.Next(min, max);  //防御值
                    break;
                }
            }
            //---------------
            num = r.Next(0, sum);
            value = 0;
            for (int i = 0, count = 宝可梦个体值.Count; i < count; i++)
            {
                table_宝可梦个体值 item = 宝可梦个体值[i];
                value += item.Weight;
                if (num < value)
                {
                    int min = item.valueMIX;
                    int max = item.valueMAX;
                    ivs.hp = r.Next(min, max);  //体力
                    break;
                }
            }
            //---------------
            num = r.Next(0, sum);
            value = 0;
            for (int i = 0, count = 宝可梦个体值.Count; i < count; i++)
            {
                table_宝可梦个体值 item = 宝可梦个体值[i];
                value += item.Weight;
                if (num < value)
                {
                    int min = item.valueMIX;
                    int max = item.valueMAX;
                    ivs.spAtk = r.Next(min, max);  //特攻值
                    break;
                }
            }
            //---------------
            num = r.Next(0, sum);
            value = 0;
            for (int i = 0, count = 宝可梦个体值.Count; i < count; i++)
            {
                table_宝可梦个体值 item = 宝可梦个体值[i];
                value += item.Weight;
                if (num < value)
                {
                    int min = item.valueMIX;
                    int max = item.valueMAX;
                    ivs.spDef = r.Next(min, max);  //特防值
                    break;
                }
            }
            //---------------
            num = r.Next(0, sum);
            value = 0;
            for (int i = 0, count = 宝可梦个体值.Count; i < count; i++)
            {
                table_宝可梦个体值 item = 宝可梦个体值[i];
                value += item.Weight;
                if (num < value)
                {
                    int min = item.valueMIX;
                    int max = item.valueMAX;
                    ivs.speed = r.Next(min, max);  //速度
                    // return here ends the method after the last stat. This matches what break
                    // would do, since nothing follows the loop.
                    return;
                }
            }
        }
        /// <summary>
        /// This rerolls every ivs slot whose index is not in locked. It uses the same bands as
        /// InitPmIv, but each band's weight is raised by a bonus that grows with freshedCount,
        /// which evens out the odds after repeated refreshes.
        /// </summary>
        public static void FreshIv(ref int[] ivs, int freshedCount, List<int> locked, Random r)
        {
            // A null locked list is treated the same as an empty one, so all slots are rerolled.
            int lockedCount = locked == null ? 0 : locked.Count;
            if (宝可梦个体值 == null || 宝可梦个体值.Count == 0)  //无
            {
                Log.Error("InitPmIv:none item");
                return;
            }
            int count = 宝可梦个体值.Count;
            // Example: with weights 60, 30 and 10, an IVAgainAddWeight of 5 and a freshedCount of
            // 2, each row gets 10 extra. The total becomes 130 and the last band's chance rises
            // from 10% to 20/130, about 15.4%. A freshedCount of 0 gives the plain table odds.
            int faultWeight = Constant.IVAgainAddWeight * freshedCount;
            int sum = 宝可梦个体值.Sum(e => e.Weight);
            // The bonus is added once per row so that the total matches the running total below.
            // Without this line the last rows could never be reached.
            sum += faultWeight * count;
            int num = 0;  //0-sum
            int value = 0;
            int ivsCount = ivs.Length;
            for (int i = 0; i < ivsCount; i++)
            {
                // Locked slots keep their old value and draw no random numbers. Changing which
                // slots are locked therefore shifts the random sequence for the slots that follow.
                if (lockedCount != 0 && locked.Contains(i))
                    continue;
                num = r.Next(0, sum);
                value = 0;
                for (int d = 0; d < count; d++)
                {
                    table_宝可梦个体值 v = 宝可梦个体值[d];
                    // The per-row bonus is added here in step with the bonus folded into sum
                    // above.
                    value += v.Weight + faultWeight;
                    if (num < value)
                    {
                        int min = v.valueMIX;
                        int max = v.valueMAX;
                        // The band's upper value is exclusive here too, the same as in InitPmIv.
                        ivs[i] = r.Next(min, max);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 计算精灵的最大等级等级
        /// </summary>
        public static int GetPmMaxLevel(List<int> badges)
        {
            // The level cap can never exceed the number of rows in the level table.
            int num = 宝可梦等级.Count;
            if (badges == null || badges.Count == 0)
            {
                // With no badges the cap is 10, or the table size if that is smaller.
                num = Math.Min(10, num);
            }
            else
            {
                // Only the badge with the highest id counts, on the assumption that a higher id
                // gives the higher cap. GetTPlayerBadge must return a row for that id.
                int maxId = badges.Max();
                var playerBadge = GetTPlayerBadge(maxId);
                // Example: badges 2, 5 and 3 select badge 5. If its elfLvMax is 40 and the table
                // has 100 rows, the cap is 40.
                num = Math.Min(playerBadge.data.elfLvMax, num);
            }
            return num;
        }
        public static int GetPmLevelUpgradeExp(int level)
        {
            // Levels are 1-based, so level 1 reads row 0. The valid range is 1 to the row count;
            // level 0 or lower throws.
            return 宝可梦等级[level - 1].exp;
        }
        public static table_宝可梦等级 GetPmLevelClassData(int level)
        {
            // This uses the same 1-based indexing as GetPmLevelUpgradeExp.
            return 宝可梦等级[level - 1];
        }
        public static table_宝可梦进阶 GetTAdvanced(PokemonQuality quality)
        {
            // Returns the first row for the quality, or null when no row matches. Callers must
            // check for null.
            table_宝可梦进阶 tADvanced = 宝可梦进阶.FirstOrDefault(e => e.quality == (int)quality);
            return tADvanced;
        }
        public static table_神兽任务活动任务 GetBeastQuest(int id)
        {
            // Returns the first row with a matching taskId, or null.
            return 神兽任务活动任务.FirstOrDefault(e => e.taskId == id);
        }
        /// <summary>
        /// 计算精灵的放生获得的经验和金币
        /// </summary>
        public static int GetPmCallback(PetData data, bool isMoney)
        {
            // This is the refund for a creature's progress. For exp it is the exp held in the
            // current level plus the exp of every level row below the current level. For money it
            // is the sum of the money column over those same rows.
            int lv = data.lv;
            int num;
            if (!isMoney)
            {
                int numExp = data.exp;
                if (lv > 1)
                {
                    // Example: at lv 3 with data.exp of 40, the rows for levels 1 and 2 are summed
                    // and 40 is added. At lv 1 only data.exp counts.
                    numExp += 宝可梦等级.Where(e => e.level < lv).Sum(e => e.exp);
                }
                num = numExp;
            }
            else
            {
                // Exp carried within the current level does not add to the money refund. Only
                // completed levels count.
                int numMoney = 宝可梦等级.Where(e => e.level < lv).Sum(e => e.money);
                num = numMoney;
            }
            return num;
        }
        public static int GetPmCallbackLoveExp(PetData data)
        {
            // This follows the same pattern as the exp refund, using intimacy level and intimacy
            // points against the intimacy table.
            int lv = data.intimacyLv;
            int num = data.intimacy;
            if (lv > 1)
            {
                num += 宝可梦亲密度.Where(e => e.level < lv).Sum(e => e.exp);
            }
            return num;
        }
        public static int GetPmCallbackSpriteCoin(int star)
        {
            int num = 0;
            if (star > 0)
            {
                // This sums the first cost item's count over every star-up row below the given
                // star. Each of those rows must have at least one parsed cost item.
                num += TElfStarUpTbl.Values.Where(e => e.level < star).Sum(e => e.parsedCostItem[0].count);
            }
            return num;
        }
        public static int GetPmUpStarGold(int star)
        {
            int num = 0;
            // This is the same as above but sums the first price entry of each row. A star of 0 or
            // less gives 0.
            if (star > 0)
                num = TElfStarUpTbl.Values.Where(e => e.level < star).Sum(e => e.parsedPrice[0].count);
            return num;
        }
        public static Item GetPmUpStarCost(int star)
        {
            // The result packs two totals into one Item: type holds the summed cost-item count and
            // count holds the summed price. RebornPokemon reads them back in that order.
            Item it = new Item();
            if (star > 0)
                TElfStarUpTbl.Values.Where(e => e.level < star).ForEach(e =>
                {
                    // This accumulates the same sums that GetPmCallbackSpriteCoin and
                    // GetPmUpStarGold compute separately, in a single pass.
                    it.type += e.parsedCostItem[0].count;
                    it.count += e.parsedPrice[0].count;
                });
            return it;
        }
        /// <summary>
        /// Adds up what a creature gives back when reborn. type 0 returns the amounts scaled by the
        /// rebirth row's rates; type 1 multiplies each amount by Constant.RebirthGoldPercent
        /// as well. Any other type collects almost nothing. Amounts for the same item id are merged
        /// in one dictionary, and entries below 1 are dropped at the end. oraginal is set to the
        /// creature's type before anything else.
        /// </summary>
        public static List<Item> RebornPokemon(PetData pmInfo, table_宝可梦 tElf, table_宠物重生 tPetRebirth, out int oraginal, int type)
        {
            // This is assigned first so the out value is set on every return path.
            oraginal = pmInfo.type;
            // Every category scales by this rate under type 1 and ignores it under type 0.
            double percent = Constant.RebirthGoldPercent; //物品再生比率
            List<Item> list = new List<Item>();
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            // The exp and money refund applies only to a creature that has progressed past the
            // starting level or holds exp.
            if (pmInfo.lv > Constant.initPokemonLevel || pmInfo.exp > 0)
            {
                //经验 金钱
                int exp = GameTables.GetPmCallback(pmInfo, false);
                int mon = GameTables.GetPmCallback(pmInfo, true);
                // Both amounts are scaled by the rebirth row's rates and truncated. Example: 1000
                // money at a gold rate of 0.5 gives 500, and under type 1 with a percent of 0.8
                // that gives 400.
                mon = (int)(mon * tPetRebirth.gold);
                exp = (int)(exp * tPetRebirth.experience);
                // The money is recorded only when the scaled exp is positive. A creature whose exp
                // rounds to 0 gets no money from this step. Exp goes under id 3 and money under id
                // 1.
                if (exp > 0 && type == 0)
                {
                    dictionary.Add(3, exp);
                    dictionary.Add(1, mon);
                }
                else if (exp > 0 && type == 1)
                {
                    dictionary.Add(3, (int)(exp * percent));
                    dictionary.Add(1, (int)(mon * percent));
                }
            }
            if (pmInfo.star > 0)
            {
                //升星
                Item cost = GameTables.GetPmUpStarCost(pmInfo.star);
                // cost.type carries the summed cost-item count from GetPmUpStarCost. It is scaled
                // by the row's bluecrystal rate and stored under id 6.
                int friendshipStone = (int)(cost.type * tPetRebirth.bluecrystal);//友情结晶
                if (friendshipStone > 0 && type == 0)
                    dictionary.Add(6, friendshipStone);
                else if (friendshipStone > 0 && type == 1)
                    dictionary.Add(6, (int)(friendshipStone * percent));
                // The star-up gold is the summed price. It is not scaled by any rebirth-row rate,
                // only by percent under type 1.
                int gold = cost.count;
                // Id 1 is created at 0 if needed so the += below cannot fail. A leftover 0 is
                // dropped by the final filter.
                if (!dictionary.ContainsKey(1))
                    dictionary.Add(1, 0);
                if (type == 0)
                    dictionary[1] += gold;
                else if (type == 1)
                    dictionary[1] += (int)(gold * percent);
                table_宝可梦 tElf1 = GameTables.GetPmClassData(pmInfo.type);
                // All refunded star-up items are credited under the id of the first star-up cost
                // entry, even if later entries name other items.
                int constB = tElf1.parseStarUpCost[0].type;
                int starCostItems = 0;
                // Only the first star - 1 entries are summed. Example: at star 3, entries 0 and 1
                // are added. The creature's parseStarUpCost must hold at least star - 1 entries,
                // and at least one.
                for (int i = 0; i < pmInfo.star - 1; i++)
                {
                    starCostItems += tElf1.parseStarUpCost[i].count;
                }
                if (starCostItems > 0 && type == 0)
                    dictionary.Add(constB, starCostItems);
                else if (starCostItems > 0 && type == 1)
                    dictionary.Add(constB, (int)(starCostItems * percent));
            }
            if (pmInfo.intimacyLv > 1 || pmInfo.intimacy > 0)
            {
                //亲密度
                int love = GameTables.GetPmCallbackLoveExp(pmInfo);
                // The gold is computed from the unscaled intimacy total, before love is
                // overwritten with the scaled value below. Swapping the two steps would change the
                // gold.
                int gold = love * Constant.eachLoveNeedGold;
                if (dictionary.ContainsKey(1) && type == 0)
                    dictionary[1] += gold;
                else if (dictionary.ContainsKey(1) && type == 1)
                    dictionary[1] += (int)(gold * percent);
                else if (type == 1)
                    dictionary.Add(1, (int)(gold * percent));
                else if (type == 0)
                    dictionary.Add(1, gold);
                // Intimacy is also returned as items: the scaled total is divided by the item's
                // number1 and the remainder is discarded. Example: love of 250 at an Intimacy rate
                // of 0.8 gives 200, and a number1 of 60 gives 3 items.
                table_道具 tItem = GameTables.GetItemClassData(Constant.ElfRecycleScaleLoveItem);
                if (tItem != null && tItem.number1 > 0)
                {
                    love = (int)(love * tPetRebirth.Intimacy);
                    int loveItems = love / tItem.number1;
                    if (loveItems > 0 && type == 0)
                        dictionary.Add(Constant.ElfRecycleScaleLoveItem, loveItems);
                    else if (loveItems > 0 && type == 1)
                        dictionary.Add(Constant.ElfRecycleScaleLoveItem, (int)(loveItems * percent));
                }
            }
            if (pmInfo.stage > 0)
            {
                //阶段
                table_宝可梦 tElf2 = GameTables.GetPmClassData(tElf.upElf);
                // The advancement row is chosen by the quality of the creature named by
                // tElf.upElf, not by the reborn creature's own quality.
                var tUpElf = GameTables.GetTAdvanced((PokemonQuality)tElf2.quality);
                if (tUpElf != null)
                {
                    // num is the multiplier for every advancement cost. Example: stage 2 with an
                    // AdvancedPricePer of 0.5 gives 1.0, so a price count of 300 is refunded as
                    // 300.
                    double num = pmInfo.stage * tUpElf.AdvancedPricePer;
                    if (tElf.parsedUpPrice != null)
                    {
                        if (type == 0)
                        {
                            if (dictionary.ContainsKey(tElf.parsedUpPrice.type))
                                dictionary[tElf.parsedUpPrice.type] += (int)(tElf.parsedUpPrice.count * num);
                            else
                                dictionary.Add(tElf.parsedUpPrice.type, (int)(tElf.parsedUpPrice.count * num));
                        }
                        else if (type == 1)
                        {
                            if (dictionary.ContainsKey(tElf.parsedUpPrice.type))
                                dictionary[tElf.parsedUpPrice.type] += (int)(tElf.parsedUpPrice.count * num * percent);
                            else
                                dictionary.Add(tElf.parsedUpPrice.type, (int)(tElf.parsedUpPrice.count * num * percent));

                        }
                    }
                    if (tElf.parsedUpItem != null)
                    {
                        // Each listed item is scaled by num, truncated per item, and merged into
                        // any amount already collected for the same id.
                        List<Item> buy = tElf.parsedUpItem;
                        if (type == 0)
                        {
                            for (int i = 0, count = buy.Count; i < count; i++)
                            {
                                if (dictionary.ContainsKey(buy[i].type))
                                    dictionary[buy[i].type] += (int)(buy[i].count * num);
                                else
                                    dictionary.Add(buy[i].type, (int)(buy[i].count * num));
                            }
                        }
                        else if (type == 1)
                        {
                            for (int i = 0, count = buy.Count; i < count; i++)
                            {
                                if (dictionary.ContainsKey(buy[i].type))
                                    dictionary[buy[i].type] += (int)(buy[i].count * num * percent);
                                else
                                    dictionary.Add(buy[i].type, (int)(buy[i].count * num * percent));
                            }
                        }
                    }
                }
            }
            // Each index below pmInfo.advance adds the full cost of the GetTREvoleUp row for that
            // index. Nothing is scaled by a rebirth-row rate here; the card and stone rates are
            // applied in the final pass.
            for (int i = pmInfo.advance - 1; i >= 0; i--)
            {
                //超进化
                var tUpgradeElf = GameTables.GetTREvoleUp(i);
                if (tUpgradeElf != null)
                {
                    if (tUpgradeElf.costPrice != null)
                    {
                        Item fee = tUpgradeElf.costPrice;
                        if (type == 0)
                        {
                            if (dictionary.ContainsKey(fee.type))
                                dictionary[fee.type] += fee.count;
                            else
                                dictionary.Add(fee.type, fee.count);
                        }
                        else if (type == 1)
                        {
                            if (dictionary.ContainsKey(fee.type))
                                dictionary[fee.type] += (int)(fee.count * percent);
                            else
                                dictionary.Add(fee.type, (int)(fee.count * percent));
                        }
                    }
                    if (tUpgradeElf.costItems != null)
                    {
                        List<Item> buy = tUpgradeElf.costItems;
                        if (type == 0)
                        {
                            for (int j = 0, count = buy.Count; j < count; j++)
                            {
                                if (dictionary.ContainsKey(buy[j].type))
                                    dictionary[buy[j].type] += buy[j].count;
                                else
                                    dictionary.Add(buy[j].type, buy[j].count);
                            }
                        }
                        else if (type == 1)
                        {
                            for (int j = 0, count = buy.Count; j < count; j++)
                            {
                                if (dictionary.ContainsKey(buy[j].type))
                                    dictionary[buy[j].type] += (int)(buy[j].count * percent);
                                else
                                    dictionary.Add(buy[j].type, (int)(buy[j].count * percent));
                            }
                        }
                    }
                }
            }
            // Trait fragments are refunded only at or above the star limit. They are scaled by the
            // row's debris rate.
            if (tElf.parsedDebrisNeed != null && pmInfo.star >= Constant.debrisStarLimit)
            {
                //特性碎片
                int num = (int)(tElf.parsedDebrisNeed.count * tPetRebirth.debris);
                if (num > 0)
                {
                    int id = 0;
                    // The fragment id depends on the creature's quality. Qualities 3, 4 and 5 map
                    // to the three fragment ids, and any other quality refunds no fragments.
                    switch (tElf.quality)
                    {
                        case 3:
                            id = Constant.purpleDebrisId;
                            break;
                        case 4:
                            id = Constant.orangeDebrisId;
                            break;
                        case 5:
                            id = Constant.redDebrisId;
                            break;
                        default:
                            break;
                    }
                    if (id > 0 && type == 0)
                        dictionary.Add(id, num);
                    else if (id > 0 && type == 1)
                        dictionary.Add(id, (int)(num * percent));
                }
            }
            //---洗练
            if (pmInfo.effort.atk > 0)
            {
                // Each effort stat converts to its own stone id at the row's strive rate,
                // truncated. Example: an effort of 25 at a strive of 0.4 gives 10 stones.
                int atkStones = (int)(pmInfo.effort.atk * tPetRebirth.strive);
                if (atkStones > 0 && type == 0)
                    dictionary.Add(Constant.rebornAtkStone, atkStones);
                else if (atkStones > 0 && type == 1)
                    dictionary.Add(Constant.rebornAtkStone, (int)(atkStones * percent));
            }
            if (pmInfo.effort.def > 0)
            {
                int defStones = (int)(pmInfo.effort.def * tPetRebirth.strive);
                if (defStones > 0 && type == 0)
                    dictionary.Add(Constant.rebornDefStone, defStones);
                else if (defStones > 0 && type == 1)
                    dictionary.Add(Constant.rebornDefStone, (int)(defStones * percent));
            }
            if (pmInfo.effort.hp > 0)
            {
                int hpStones = (int)(pmInfo.effort.hp * tPetRebirth.strive);
                if (hpStones > 0 && type == 0)
                    dictionary.Add(Constant.rebornHpStone, hpStones);
                else if (hpStones > 0 && type == 1)
                    dictionary.Add(Constant.rebornHpStone, (int)(hpStones * percent));
            }
            if (pmInfo.effort.spAtk > 0)
            {
                int spAtkStones = (int)(pmInfo.effort.spAtk * tPetRebirth.strive);
                if (spAtkStones > 0 && type == 0)
                    dictionary.Add(Constant.rebornSpAtkStone, spAtkStones);
                else if (spAtkStones > 0 && type == 1)
                    dictionary.Add(Constant.rebornSpAtkStone, (int)(spAtkStones * percent));
            }
            if (pmInfo.effort.spDef > 0)
            {
                int spDefStones = (int)(pmInfo.effort.spDef * tPetRebirth.strive);
                if (spDefStones > 0 && type == 0)
                    dictionary.Add(Constant.rebornSpDefStone, spDefStones);
                else if (spDefStones > 0 && type == 1)
                    dictionary.Add(Constant.rebornSpDefStone, (int)(spDefStones * percent));
            }
            if (pmInfo.effort.speed > 0)
            {
                int speedStones = (int)(pmInfo.effort.speed * tPetRebirth.strive);
                if (speedStones > 0 && type == 0)
                    dictionary.Add(Constant.rebornSpeedStone, speedStones);
                else if (speedStones > 0 && type == 1)
                    dictionary.Add(Constant.rebornSpeedStone, (int)(speedStones * percent));
            }
            // This pass runs after every category has been merged, so a card or stone id picked up
            // from several sources is scaled once on its total. Under type 0 the row's per-item
            // rate applies on top of any rate used earlier; under type 1 the same row rates apply
            // to amounts that were already multiplied by the percent.
            if (type == 0)
            {
                // Example: if the low card total merged from the earlier steps is 7 and the low
                // rate is 0.5, the result is 3, because the cast truncates.
                if (dictionary.ContainsKey(Constant.lowEvolveCardId))
                    dictionary[Constant.lowEvolveCardId] = (int)(dictionary[Constant.lowEvolveCardId] * tPetRebirth.low);

                if (dictionary.ContainsKey(Constant.medEvolveCardId))
                    dictionary[Constant.medEvolveCardId] = (int)(dictionary[Constant.medEvolveCardId] * tPetRebirth.scalamedia);
                if (dictionary.ContainsKey(Constant.megaStoneId))
                    dictionary[Constant.megaStoneId] = (int)(dictionary[Constant.megaStoneId] * tPetRebirth.mega);
                if (dictionary.ContainsKey(Constant.stone1))
                    dictionary[Constant.stone1] = (int)(dictionary[Constant.stone1] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone2))
                    dictionary[Constant.stone2] = (int)(dictionary[Constant.stone2] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone3))
                    dictionary[Constant.stone3] = (int)(dictionary[Constant.stone3] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone4))
                    dictionary[Constant.stone4] = (int)(dictionary[Constant.stone4] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone5))
                    dictionary[Constant.stone5] = (int)(dictionary[Constant.stone5] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone6))
                    dictionary[Constant.stone6] = (int)(dictionary[Constant.stone6] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone7))
                    dictionary[Constant.stone7] = (int)(dictionary[Constant.stone7] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone8))
                    dictionary[Constant.stone8] = (int)(dictionary[Constant.stone8] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone9))
                    dictionary[Constant.stone9] = (int)(dictionary[Constant.stone9] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone10))
                    dictionary[Constant.stone10] = (int)(dictionary[Constant.stone10] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone11))
                    dictionary[Constant.stone11] = (int)(dictionary[Constant.stone11] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone12))
                    dictionary[Constant.stone12] = (int)(dictionary[Constant.stone12] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone13))
                    dictionary[Constant.stone13] = (int)(dictionary[Constant.stone13] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone14))
                    dictionary[Constant.stone14] = (int)(dictionary[Constant.stone14] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone15))
                    dictionary[Constant.stone15] = (int)(dictionary[Constant.stone15] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone16))
                    dictionary[Constant.stone16] = (int)(dictionary[Constant.stone16] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone17))
                    dictionary[Constant.stone17] = (int)(dictionary[Constant.stone17] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone18))
                    dictionary[Constant.stone18] = (int)(dictionary[Constant.stone18] * tPetRebirth.stone);
            }
            else if (type == 1)
            {
                // This branch applies exactly the same per-id rates as the type 0 branch. For any
                // other type no rates are applied.
                if (dictionary.ContainsKey(Constant.lowEvolveCardId))
                    dictionary[Constant.lowEvolveCardId] = (int)(dictionary[Constant.lowEvolveCardId] * tPetRebirth.low);

                if (dictionary.ContainsKey(Constant.medEvolveCardId))
                    dictionary[Constant.medEvolveCardId] = (int)(dictionary[Constant.medEvolveCardId] * tPetRebirth.scalamedia);
                if (dictionary.ContainsKey(Constant.megaStoneId))
                    dictionary[Constant.megaStoneId] = (int)(dictionary[Constant.megaStoneId] * tPetRebirth.mega);
                if (dictionary.ContainsKey(Constant.stone1))
                    dictionary[Constant.stone1] = (int)(dictionary[Constant.stone1] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone2))
                    dictionary[Constant.stone2] = (int)(dictionary[Constant.stone2] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone3))
                    dictionary[Constant.stone3] = (int)(dictionary[Constant.stone3] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone4))
                    dictionary[Constant.stone4] = (int)(dictionary[Constant.stone4] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone5))
                    dictionary[Constant.stone5] = (int)(dictionary[Constant.stone5] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone6))
                    dictionary[Constant.stone6] = (int)(dictionary[Constant.stone6] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone7))
                    dictionary[Constant.stone7] = (int)(dictionary[Constant.stone7] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone8))
                    dictionary[Constant.stone8] = (int)(dictionary[Constant.stone8] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone9))
                    dictionary[Constant.stone9] = (int)(dictionary[Constant.stone9] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone10))
                    dictionary[Constant.stone10] = (int)(dictionary[Constant.stone10] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone11))
                    dictionary[Constant.stone11] = (int)(dictionary[Constant.stone11] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone12))
                    dictionary[Constant.stone12] = (int)(dictionary[Constant.stone12] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone13))
                    dictionary[Constant.stone13] = (int)(dictionary[Constant.stone13] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone14))
                    dictionary[Constant.stone14] = (int)(dictionary[Constant.stone14] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone15))
                    dictionary[Constant.stone15] = (int)(dictionary[Constant.stone15] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone16))
                    dictionary[Constant.stone16] = (int)(dictionary[Constant.stone16] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone17))
                    dictionary[Constant.stone17] = (int)(dictionary[Constant.stone17] * tPetRebirth.stone);
                if (dictionary.ContainsKey(Constant.stone18))
                    dictionary[Constant.stone18] = (int)(dictionary[Constant.stone18] * tPetRebirth.stone);
            }
            // The returned list follows the dictionary's enumeration order. Any amount truncated
            // to 0, or negative, is left out.
            foreach (var kv in dictionary)
            {
                if (kv.Value < 1)
                    continue;
                list.Add(new Item(kv.Key, kv.Value));
            }
            return list;
        }
        /// <summary>
        /// 获取心情等级上限
        /// </summary>
        public static int GetPmMaxLoveLevel()
        {
            // The maximum intimacy level is simply the row count of the intimacy table.
            return 宝可梦亲密度.Count;
        }
        public static table_宝可梦亲密度 GetPmLoveLevelClassData(int level)
        {
            // Levels are 1-based. A level of 0 or below is clamped to the first row, while a level
            // above the row count throws.
            return 宝可梦亲密度[level <= 0 ? 0 : level - 1];
        }
        /// <summary>
        /// 根据传入的级别获取努力值分配量数据
        /// </summary>
        public static table_努力值升阶 GetTElfSeerValue(int lv)
        {
            // Unlike the level lookups, lv here is 0-based and clamped at both ends. Example: with
            // 5 rows, lv 7 returns row 4 and lv -1 returns row 0. A null or empty table returns
            // null.
            int count = 努力值升阶 != null ? 努力值升阶.Count : 0;
            if (count == 0)
                return null;
            else if (lv < 0)
                return 努力值升阶[0];
            else if (lv >= count)
                return 努力值升阶[count - 1];
            else
                return 努力值升阶[lv];
        }
        public static table_宝可梦 GetPmClassData(int id)
        {
            table_宝可梦 tElf;
            if (TElfTbl.TryGetValue(id, out tElf))
                return tElf;
            else
            {
                // A missing id is logged and the out default, null for a reference row type, is
                // returned. Callers such as RebornPokemon read it without checking.
                Log.Error("GetPmClassData:no data for id:{0}", id);
                return tElf;
            }
        }
    }
}
