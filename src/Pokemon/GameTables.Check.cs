/*
 * Cross-checks the loaded configuration tables of GameTables against each other and reports each
 * reference or value that breaks a rule through Log.Error, without stopping. CheckTable runs all
 * checks in one fixed order: the Constant gate first, then CheckEventTable, then one loop per
 * table, with a few tables handed to separate Check methods along the way. Each loop asks the
 * Invalid* predicates or Get* lookups of the same partial class whether an id resolves, and logs
 * the id with the row key when it does not. Loot references resolve to arrays of loot rows, and
 * the weight, count and item id of each of those rows are then checked as well.
 */
using System;
using System.Collections.Generic;
using EasyGame;
using Pokemon.Protocol;
using System.Linq;

namespace Pokemon
{
public static partial class GameTables
{
    /// <summary>
    /// Changes no table, and its only output is log lines. A failed rule logs and the loop carries
    /// on, so one run reports every bad row it reaches instead of halting at the first.
    /// </summary>
    public static void CheckTable()
    {
        // Constant.checkTable works as a switch. A value of 0 or any negative value skips every
        // check below, CheckEventTable included, and leaves a single Info line with the value so
        // the skip shows in the log.
        if (Constant.checkTable < 1)
        {
            Log.Info("CheckTable:Constant.checkTable:{0}", Constant.checkTable);
            return;
        }

        // Event tables are checked by their own method before any loop here. That method runs only
        // when the gate above passed.
        CheckEventTable();

        // These three arrays are shared by all the loot checks below. Each InvalidNormalLoot,
        // InvalidGashaponLoot or InvalidItemLoot call assigns one of them through its out
        // parameter and overwrites the rows from the previous call. The loops read them only on
        // the branch where that call returned false.
        table_普通的掉落[] m_NormalLootRows;
        table_扭蛋掉落[] m_GashaponLootRows;
        table_使用道具的掉落[] m_ItemLootRows;

        // Each parsed reward of each active-reward row must name a known resource. The row id is
        // logged with the bad type.
        foreach (TActiveReward tab in TActiveRewardTbl.Values)
        {
            foreach (Item item in tab.parsedReward)
            {
                if (InvalidResource(item.type))
                    Log.Error("任务活跃度奖励:未知的奖励物品:{0},id:{1}", item.type, tab.id);
            }
        }

        // One counter serves the many flat loops below. Wherever loops nest, one level gets its
        // own variable (k, i2, j or index), so the other level's position is not overwritten.
        int i;
        // Starter entries in Constant are checked in turn. Pets go through InvalidPet, roles
        // through InvalidPlayerRole, and the item and cost entries through InvalidResource on the
        // type of each Item.
        for (i = 0; i < Constant.initPokemon.Length; i++)
        {
            if (InvalidPet(Constant.initPokemon[i]))
                Log.Error("常量表:未知的初始宝可梦:{0}", Constant.initPokemon[i]);
        }
        for (i = 0; i < Constant.initRole.Length; i++)
        {
            if (InvalidPlayerRole(Constant.initRole[i]))
                Log.Error("常量表:未知的初始人物:{0}", Constant.initRole[i]);
        }
        for (i = 0; i < Constant.initItems.Length; i++)
        {
            if (InvalidResource(Constant.initItems[i].type))
                Log.Error("常量表:未知的初始道具:{0}", Constant.initItems[i].type);
        }
        if (InvalidResource(Constant.IVCostItem.type))
            Log.Error("常量表:未知的洗个体值要消耗的道具:{0}", Constant.IVCostItem.type);
        if (InvalidResource(Constant.IVCostDiamond.type))
            Log.Error("常量表:未知的洗个体值要消耗的钻石:{0}", Constant.IVCostDiamond.type);
        if (InvalidResource(Constant.charaItem.type))
            Log.Error("常量表:未知的性格洗练道具:{0}", Constant.charaItem.type);

        // The red-pet bonus string is optional. It is parsed with ToItemList only when it holds
        // text, and a null or empty value leaves nothing to check.
        if (!string.IsNullOrEmpty(Constant.HuoRedElfItems))
        {
            List<Item> huoRedElfItems = Constant.HuoRedElfItems.ToItemList(itemSeparator1, itemSeparator2);
            foreach (Item item in huoRedElfItems)
            {
                if (InvalidResource(item.type))
                    Log.Error("常量表:未知充值送红宠物品:{0}", item.type);
            }
        }

        // A debris swap row names one source debris, a list of debris it can be swapped for, and a
        // price. Both debris sides must be known items, but the price only has to be a known
        // resource.
        foreach (table_碎片互换 tdebris in TDebrisSwapTbl.Values)
        {
            if (InvalidItem(tdebris.FDebris))
                Log.Error("碎片互换表:未知的碎片:{0},id:{1}", tdebris.FDebris, tdebris.id);
            for (i = 0; i < tdebris.parsedTDebris.Count; i++)
            {
                if (InvalidItem(tdebris.parsedTDebris[i].type))
                    Log.Error("碎片互换表:未知的可兑换碎片:{0},id:{1}", tdebris.parsedTDebris[i].type, tdebris.id);
            }
            if (InvalidResource(tdebris.parsedPrice.type))
                Log.Error("碎片互换表:未知的兑换价格:{0},id:{1}", tdebris.parsedPrice.type, tdebris.id);
        }

        // DayElfShow, NightElfShow and ItemsShow are preview lists that may be null, and a null
        // list is skipped. Each entry that is present is logged with map.data.ID when its pet or
        // item id does not resolve.
        foreach (TDungeonMap map in TDungeonMapTbl.Values)
        {
            if (map.DayElfShow != null)
            {
                for (i = 0; i < map.DayElfShow.Count; i++)
                {
                    if (InvalidPet(map.DayElfShow[i]))
                        Log.Error("副本地图表:未知的区域宝可梦预览:{0},id:{1}", map.DayElfShow[i], map.data.ID);
                }
            }
            if (map.NightElfShow != null)
            {
                for (i = 0; i < map.NightElfShow.Count; i++)
                {
                    if (InvalidPet(map.NightElfShow[i]))
                        Log.Error("副本地图表:未知的区域宝可梦预览:{0},id:{1}", map.NightElfShow[i], map.data.ID);
                }
            }
            if (map.ItemsShow != null)
            {
                for (i = 0; i < map.ItemsShow.Count; i++)
                {
                    if (InvalidItem(map.ItemsShow[i]))
                        Log.Error("副本地图表:未知的区域道具预览:{0},id:{1}", map.ItemsShow[i], map.data.ID);
                }
            }
        }

        // Each stage must have monster data under its own id, which is checked through
        // InvalidDungeonsMonsters.
        foreach (table_关卡信息 df in TDungeonsTbl.Values)
        {
            if (InvalidDungeonsMonsters(df.id))
                Log.Error("关卡信息表:关卡没有怪物,id:{0}", df.id);
            for (i = 0; i < df.reward.Count; i++)
            {
                // Rewards are routed by the class that GetItemType reports. An id classed as 携带品
                // must resolve through GetTEquip, where null means unknown. Any other id goes
                // through InvalidResource. Each path has its own log text.
                TID_ID分段表 type = GetItemType(df.reward[i].type);
                if (type == TID_ID分段表.携带品)
                {
                    table_携带品总表 data = GetTEquip(df.reward[i].type);
                    if (data == null)
                        Log.Error("关卡信息表:未知的关卡携带品掉落:{0},id:{1}", df.reward[i].type, df.id);
                }
                else
                {
                    if (InvalidResource(df.reward[i].type))
                        Log.Error("关卡信息表:未知的关卡可能掉落的道具:{0},id:{1}", df.reward[i].type, df.id);
                }
            }
        }

        // TDungeonsMonstersTbl maps a level key to its monster list. Two monsters of one level
        // must not share a Grid position.
        foreach (KeyValuePair<int, List<TDungeonsMonsters>> p in TDungeonsMonstersTbl)
        {
            List<TDungeonsMonsters> monsters = p.Value;
            // Grouping by Grid counts the distinct positions, and that count equals the list size
            // only when no position repeats. For Grid values 1, 2, 2 there are two groups for
            // three monsters, so the level is logged.
            if (monsters.GroupBy(m => m.Grid).Count() != monsters.Count)
                Log.Error("怪物能力表:位置重复,level:{0}", p.Key);
            for (i = 0; i < monsters.Count; i++)
            {
                // An ElfID of -1 is passed over without a lookup. Every other ElfID must be a
                // known pet.
                if (monsters[i].ElfID == -1)
                    continue;
                if (InvalidPet(monsters[i].ElfID))
                    Log.Error("怪物能力表:未知的宝可梦:{0},id:{1}", monsters[i].ElfID, p.Key);
            }
        }

        // Every artifact row must carry an ability type that InvalidArtifactAbilityType accepts.
        foreach (table_神器 t in TEArtifactTbl.Values)
        {
            if (InvalidArtifactAbilityType(t.abilityType))
                Log.Error("神器表:未知的特性类型:{0},id:{1}", t.abilityType, t.id);
        }

        foreach (table_神器特性 at in 神器特性)
        {
            // A trait is looked up with GetXiaoGuo only when its first effect type equals the 神器特性
            // value of EItemEffectType and its effect number is positive. The number is cast to
            // int for the lookup, and a null result is logged.
            if (at.xiaoGuoType1 == (int)EItemEffectType.神器特性 && at.xiaoGuoNum1 > 0)
            {
                table_效果序号 effect = GetXiaoGuo((int)at.xiaoGuoNum1);
                if (effect == null)
                    Log.Error("神器特性表:未知的效果:{0},id:{1}", at.xiaoGuoNum1, at.id);
            }
        }

        foreach (table_神器附加属性 ea in 神器附加属性)
        {
            // An effectId of 0 or below counts as none and is skipped. A positive id must resolve.
            if (ea.effectId > 0)
                if (InvalidEffect(ea.effectId))
                    Log.Error("神器附加属性表:未知的附加属性效果id:{0},type:{1}", ea.effectId, ea.type);
        }

        // Each additional-type id needs an entry under that id in TEArtifactEtrAbilityTbl. Only
        // the presence of the key is tested; the list it maps to is not inspected.
        foreach (table_神器附加类型 ea in 神器附加类型)
        {
            List<table_神器附加属性> value;
            if (!TEArtifactEtrAbilityTbl.TryGetValue(ea.id, out value))
                Log.Error("神器附加类型表:未知的神器附加类型:{0}", ea.id);
        }

        // Every star-up row needs a valid effectId. etrEffect is optional and is checked only when
        // it is not 0. Both logs carry starLv as the row key.
        foreach (table_神器升星相关 sa in 神器升星相关)
        {
            if (InvalidEffect(sa.effectId))
                Log.Error("神器升星相关表:未知当前升星属性值:{0},starLv:{1}", sa.effectId, sa.starLv);
            if (sa.etrEffect != 0 && InvalidEffect(sa.etrEffect))
                Log.Error("神器升星相关表:未知额外效果id:{0},starLv:{1}", sa.etrEffect, sa.starLv);
        }

        // Each enhancement row must have a known effectId.
        foreach (table_神器强化相关 ea in 神器强化相关)
        {
            if (InvalidEffect(ea.effectId))
                Log.Error("神器强化相关表:未知的当前等级属性值id:{0},id:{1}", ea.effectId, ea.id);
        }

        // Each pet row is checked for its ability, skills, quality range, normal evolution,
        // special evolution, star-up pets and talent group. Every failure is logged with elf.id.
        foreach (table_宝可梦 elf in TElfTbl.Values)
        {
            if (InvalidAbility(elf.ability))
                Log.Error("宝可梦表:未知特性ID:{0},id:{1}", elf.ability, elf.id);
            List<Item> elfSkill = elf.parsedSkill;
            for (i = 0; i < elfSkill.Count; i++)
            {
                if (InvalidPetSkill(elfSkill[i].type))
                    Log.Error("宝可梦表:未知的宝可梦技能:{0},id:{1}", elfSkill[i].type, elf.id);
            }
            // Quality must lie from 1 to Constant.PokemonQuality inclusive. If that constant were
            // 5, a quality of 0 or 6 would be logged, while 1 through 5 pass.
            if (elf.quality < 1 || elf.quality > Constant.PokemonQuality)
                Log.Error("宝可梦表:unhanled pokemon:{0} quality:{1}", elf.id, elf.quality);
            // An upElf of 0 means no normal evolution, and this block is skipped. Otherwise the
            // target pet must exist, and both the parsed item list and the parsed price must be
            // present. A null one is logged as missing and not looked into further.
            if (elf.upElf != 0)
            {
                if (InvalidPet(elf.upElf))
                    Log.Error("宝可梦表:未知的进化后宝可梦:{0},id:{1}", elf.upElf, elf.id);
                if (elf.parsedUpItem != null)
                {
                    for (i = 0; i < elf.parsedUpItem.Count; i++)
                    {
                        if (InvalidResource(elf.parsedUpItem[i].type))
                            Log.Error("宝可梦表:未知的进化所需道具:{0},id:{1}", elf.parsedUpItem[i].type, elf.id);
                    }
                }
                else
                    Log.Error("宝可梦表:缺少进化所需道具,id:{0}", elf.id);

                if (elf.parsedUpPrice != null)
                {
                    if (InvalidResource(elf.parsedUpPrice.type))
                        Log.Error("宝可梦表:未知的进化所需货币:{0},id:{1}", elf.parsedUpPrice.type, elf.id);
                }
                else
                    Log.Error("宝可梦表:缺少进化所需货币,id:{0}", elf.id);
            }
            // Special evolution is held in parallel data. parsedUpElfSp lists the target pets,
            // parsedUpItemSp holds one item list per target, and parsedUpPriceSp holds one price
            // per target. Once targets are given, the item and price sides must both be present.
            if (elf.parsedUpElfSp != null)
            {
                for (i = 0; i < elf.parsedUpElfSp.Count; i++)
                {
                    if (InvalidPet(elf.parsedUpElfSp[i]))
                        Log.Error("宝可梦表:未知的特殊进化后宝可梦:{0},id:{1}", elf.parsedUpElfSp[i], elf.id);
                }
                if (elf.parsedUpItemSp != null)
                {
                    // Only a shorter side is flagged. Three targets with two item lists are
                    // logged, while three targets with four lists pass this check. Every list that
                    // is present is still scanned in full.
                    if (elf.parsedUpItemSp.Length < elf.parsedUpElfSp.Count)
                        Log.Error("宝可梦表:特殊进化所需道具长度与特殊进化后宝可梦长度不符,id:{0}", elf.id);
                    for (i = 0; i < elf.parsedUpItemSp.Length; i++)
                    {
                        List<Item> items = elf.parsedUpItemSp[i];
                        foreach (Item item in items)
                        {
                            if (InvalidResource(item.type))
                                Log.Error("宝可梦表:未知的特殊进化所需道具:{0},id:{1}", item.type, elf.id);
                        }
                    }
                }
                else
                    Log.Error("宝可梦表:缺少特殊进化所需道具,id:{0}", elf.id);

                if (elf.parsedUpPriceSp != null)
                {
                    // The same length rule applies to prices: fewer prices than targets is logged,
                    // more prices is not.
                    if (elf.parsedUpPriceSp.Length < elf.parsedUpElfSp.Count)
                        Log.Error("宝可梦表:特殊进化所需货币长度与特殊进化后宝可梦长度不符,id:{0}", elf.id);
                    for (i = 0; i < elf.parsedUpPriceSp.Length; i++)
                    {
                        if (InvalidResource(elf.parsedUpPriceSp[i].type))
                            Log.Error("宝可梦表:未知的特殊进化所需货币:{0},id:{1}", elf.parsedUpPriceSp[i], elf.id);
                    }
                }
                else
                    Log.Error("宝可梦表:缺少特殊进化所需货币,id:{0}", elf.id);
            }
            // The star-up pet list is optional. When it is given, each entry must be a known pet.
            if (elf.parsedStarPokemon != null)
            {
                for (i = 0; i < elf.parsedStarPokemon.Count; i++)
                {
                    if (InvalidPet(elf.parsedStarPokemon[i]))
                        Log.Error("宝可梦表:未知的升星可用宝可梦:{0},id:{1}", elf.parsedStarPokemon[i], elf.id);
                }
            }
            // A talentGroupId of 0 means no talent tree. A nonzero id must name a known group.
            if (elf.talentGroupId != 0)
            {
                if (InvalidElfTalentGroup(elf.talentGroupId))
                    Log.Error("宝可梦表:未知的可学习的天赋树:{0},id:{1}", elf.talentGroupId, elf.id);
            }
        }

        // Carry items form upgrade chains through upItems, where 0 ends the chain.
        foreach (table_宝可梦携带品 elf in TElfBringTbl.Values)
        {
            if (elf.upItems != 0)
            {
                // The next row must exist, keep the same type and have a strictly higher level.
                // Level 3 followed by level 3 is logged, while 3 followed by 5 passes.
                table_宝可梦携带品 nextElfList = GetBringClassData(elf.upItems);
                if (nextElfList == null)
                {
                    Log.Error("宝可梦携带品表:未知的下一级道具:{0},id:{1}", elf.upItems, elf.id);
                    // Moving on to the next row here also skips the effectId check below for this
                    // row.
                    continue;
                }
                if (nextElfList.type != elf.type)
                    Log.Error("宝可梦携带品表:下一级类型与上一级类型不一致,id:{0}", elf.id);
                if (nextElfList.level <= elf.level)
                    Log.Error("宝可梦携带品表:下一级比上一级等级低,id:{0}", elf.id);
            }
            // Runs for every row that gets this far, whether or not it ends a chain.
            if (InvalidEffect(elf.effectId))
                Log.Error("宝可梦携带品表:未知的效果:{0},id:{1}", elf.effectId, elf.id);
        }

        // Each combo row needs a known effectId, and every pet it lists must exist.
        foreach (table_宝可梦组合 elf in 宝可梦组合)
        {
            if (InvalidEffect(elf.effectId))
                Log.Error("宝可梦组合表:未知的组合属性id:{0},id:{1}", elf.effectId, elf.id);
            for (i = 0; i < elf.elfs.Count; i++)
            {
                if (InvalidPet(elf.elfs[i]))
                    Log.Error("宝可梦组合表:未知宝可梦:{0},id:{1}", elf.elfs[i], elf.id);
            }
        }

        // The range must be strictly increasing, so valueMAX has to exceed valueMIX. A pair of 10
        // and 10 is logged, and so is a maximum of 10 with a minimum of 12.
        foreach (table_宝可梦个体值 elf in 宝可梦个体值)
        {
            if (elf.valueMAX <= elf.valueMIX)
                Log.Error("宝可梦个体值表:valueMIX:{0},valueMAX:{1},id:{2}", elf.valueMIX, elf.valueMAX, elf.ID);
        }
        // Both cost lists are optional, and the log keys them by level. Each entry that is present
        // must pass InvalidItem, prices included.
        foreach (table_宝可梦星级加成 elf in TElfStarUpTbl.Values)
        {
            if (elf.parsedCostItem != null)
            {
                for (i = 0; i < elf.parsedCostItem.Count; i++)
                {
                    Item t = elf.parsedCostItem[i];
                    if (InvalidItem(t.type))
                        Log.Error("宝可梦星级加成表:未知的消耗道具:{0},level:{1}", t.type, elf.level);
                }
            }
            if (elf.parsedPrice != null)
            {
                for (i = 0; i < elf.parsedPrice.Count; i++)
                {
                    Item t = elf.parsedPrice[i];
                    if (InvalidItem(t.type))
                        Log.Error("宝可梦星级加成表:未知的消耗货币:{0},level:{1}", t.type, elf.level);
                }
            }
        }

        // Talent tables are checked by their own method at this point, after the pet table loop.
        CheckTElfTalentTbl();

        // An encounter row lists loot ids. Each id must resolve to normal loot rows, and those
        // rows are then checked one by one.
        foreach (Tengage tab in TengageTbl)
        {
            for (i = 0; i < tab.loots.Count; i++)
            {
                if (InvalidNormalLoot(tab.loots[i], out m_NormalLootRows))
                    Log.Error("遭遇战表:未知的掉落:{0}", tab.loots[i]);
                else
                    for (var k = 0; k < m_NormalLootRows.Length; k++)
                    {
                        var n = m_NormalLootRows[k];
                        // Rows with ItemID 0 are passed over entirely. Every other row needs a
                        // positive Weight and ItemCount and a known ItemID. A row with weight 0
                        // for item 5 logs once for the weight, and logs again if item 5 is
                        // unknown.
                        if (n.ItemID != 0)
                        {
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                            {
                                Log.Error("普通的掉落表 referred 遭遇战表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);
                            }
                            if (InvalidResource(n.ItemID))
                            {
                                Log.Error("普通的掉落表 referred 遭遇战表:未知的掉落ID:{0},ID:{1}"
                                    , n.ItemID, n.ID);
                            }
                        }
                    }
            }
        }

        // Each floor needs monster data for both bossID and npcID, a known display pet in
        // bossShow, and at least one event.
        foreach (table_秘境层数 tab in TFamLvTbl.Values)
        {
            if (InvalidDungeonsMonsters(tab.bossID))
                Log.Error("秘境事件表:未知BOSS:{0},id:{1}", tab.bossID, tab.id);
            if (InvalidDungeonsMonsters(tab.npcID))
                Log.Error("秘境事件表:未知NPC阵容:{0},id:{1}", tab.npcID, tab.id);

            if (InvalidPet(tab.bossShow))
                Log.Error("秘境事件表:BOSS展示宝可梦:{0},id:{1}", tab.bossShow, tab.id);
            if (tab.Events < 1)
                Log.Error("秘境事件表:事件数错误:{0},id:{1}", tab.Events, tab.id);

            // Every sweep reward must be a known item.
            for (i = 0; i < tab.sweepReward.Count; i++)
            {
                Item item = tab.sweepReward[i];
                if (InvalidItem(item.type))
                    Log.Error("秘境事件表:扫荡奖励错误:{0},id:{1}", item.type, tab.id);
            }

            // j walks the events so that i stays free for each event's loots. An event whose loots
            // are null has nothing to check.
            for (int j = 0; j < tab.events.Count; ++j)
            {
                FamEvent fevent = tab.events[j];
                if (fevent.loots == null)
                    continue;
                for (i = 0; i < fevent.loots.Count; i++)
                {
                    Item item = fevent.loots[i];
                    if (InvalidItem(item.type))
                        Log.Error("秘境事件表:事件奖励错误:{0},index:{1},id:{2}", item.type, j, tab.id);
                }
            }

            // Four collect-loot lists follow the same pattern. The type of each entry is a normal
            // loot id whose rows are checked as above, and its count must be at least 1. The index
            // and id in the log give the list position and the floor.
            for (i = 0; i < tab.festivalCollectLoots.Count; i++)
            {
                if (InvalidNormalLoot(tab.festivalCollectLoots[i].type, out m_NormalLootRows))
                    Log.Error("秘境事件表:未知的扫荡集字掉落:{0},index:{1},id:{2}", tab.festivalCollectLoots[i].type, i, tab.id);
                else
                    for (var k = 0; k < m_NormalLootRows.Length; k++)
                    {
                        var n = m_NormalLootRows[k];
                        if (n.ItemID != 0)
                        {
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                            {
                                Log.Error("普通的掉落表 referred 秘境事件表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);
                            }
                            if (InvalidResource(n.ItemID))
                            {
                                Log.Error("普通的掉落表 referred 秘境事件表:未知的掉落ID:{0},ID:{1}"
                                    , n.ItemID, n.ID);
                            }
                        }
                    }
                // The count check runs whether or not the loot id resolved.
                if (tab.festivalCollectLoots[i].count < 1)
                    Log.Error("秘境事件表:错误的扫荡集字掉落次数:{0},index:{1},id:{2}", tab.festivalCollectLoots[i].count, i, tab.id);
            }

            for (i = 0; i < tab.festivalCollectLootAll.Count; i++)
            {
                if (InvalidNormalLoot(tab.festivalCollectLootAll[i].type, out m_NormalLootRows))
                    Log.Error("秘境事件表:未知的普通集字掉落:{0},index:{1},id:{2}", tab.festivalCollectLootAll[i].type, i, tab.id);
                else
                    for (var k = 0; k < m_NormalLootRows.Length; k++)
                    {
                        var n = m_NormalLootRows[k];
                        if (n.ItemID != 0)
                        {
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                            {
                                Log.Error("普通的掉落表 referred 秘境事件表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);
                            }
                            if (InvalidResource(n.ItemID))
                            {
                                Log.Error("普通的掉落表 referred 秘境事件表:未知的掉落ID:{0},ID:{1}"
                                    , n.ItemID, n.ID);
                            }
                        }
                    }
                if (tab.festivalCollectLootAll[i].count < 1)
                    Log.Error("秘境事件表:错误的普通集字掉落次数:{0},index:{1},id:{2}", tab.festivalCollectLootAll[i].count, i, tab.id);
            }

            for (i = 0; i < tab.normalCollectLoots.Count; i++)
            {
                if (InvalidNormalLoot(tab.normalCollectLoots[i].type, out m_NormalLootRows))
                    Log.Error("秘境事件表:未知的普通集字掉落:{0},index:{1},id:{2}", tab.normalCollectLoots[i].type, i, tab.id);
                else
                    for (var k = 0; k < m_NormalLootRows.Length; k++)
                    {
                        var n = m_NormalLootRows[k];
                        if (n.ItemID != 0)
                        {
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                            {
                                Log.Error("普通的掉落表 referred 秘境事件表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);
                            }
                            if (InvalidResource(n.ItemID))
                            {
                                Log.Error("普通的掉落表 referred 秘境事件表:未知的掉落ID:{0},ID:{1}"
                                    , n.ItemID, n.ID);
                            }
                        }
                    }
                if (tab.normalCollectLoots[i].count < 1)
                    Log.Error("秘境事件表:错误的普通集字掉落次数:{0},index:{1},id:{2}", tab.normalCollectLoots[i].count, i, tab.id);
            }

            for (i = 0; i < tab.normalCollectLootAll.Count; i++)
            {
                if (InvalidNormalLoot(tab.normalCollectLootAll[i].type, out m_NormalLootRows))
                    Log.Error("秘境事件表:未知的普通集字掉落:{0},index:{1},id:{2}", tab.normalCollectLootAll[i].type, i, tab.id);
                else
                    for (var k = 0; k < m_NormalLootRows.Length; k++)
                    {
                        var n = m_NormalLootRows[k];
                        if (n.ItemID != 0)
                        {
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                            {
                                Log.Error("普通的掉落表 referred 秘境事件表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);
                            }
                            if (InvalidResource(n.ItemID))
                            {
                                Log.Error("普通的掉落表 referred 秘境事件表:未知的掉落ID:{0},ID:{1}"
                                    , n.ItemID, n.ID);
                            }
                        }
                    }
                if (tab.normalCollectLootAll[i].count < 1)
                    Log.Error("秘境事件表:错误的普通集字掉落次数:{0},index:{1},id:{2}", tab.normalCollectLootAll[i].count, i, tab.id);
            }
        }

        // Home search loot lists use the type of each entry as a normal loot id. Unlike the floor
        // lists, there is no count check here.
        foreach (table_家园搜素 tab in 家园搜素)
        {
            for (i = 0; i < tab.loots.Count; i++)
            {

                if (InvalidNormalLoot(tab.loots[i].type, out m_NormalLootRows))
                    Log.Error("家园搜素表:未知的普通掉落id:{0},id:{1}", tab.loots[i].type, tab.id);
                else
                    for (var k = 0; k < m_NormalLootRows.Length; k++)
                    {
                        var n = m_NormalLootRows[k];
                        if (n.ItemID != 0)
                        {
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                            {
                                Log.Error("普通的掉落表 referred 家园搜素表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);
                            }
                            if (InvalidResource(n.ItemID))
                            {
                                Log.Error("普通的掉落表 referred 家园搜素表:未知的掉落ID:{0},ID:{1}"
                                    , n.ItemID, n.ID);
                            }
                        }
                    }
            }
        }

        // Gashapon loot rows get no ItemID 0 exemption, unlike normal loot. Every row must have a
        // positive Weight and ItemCount and a known ItemID.
        foreach (table_家园寻宝搜神 tab in TFGashaponTbl.Values)
        {
            if (InvalidGashaponLoot(tab.loot, out m_GashaponLootRows))
                Log.Error("家园寻宝搜神表:未知的掉落loot:{0},id:{1}", tab.loot, tab.id);
            else
                for (var k = 0; k < m_GashaponLootRows.Length; k++)
                {
                    var n = m_GashaponLootRows[k];
                    if (n.Weight <= 0 || n.ItemCount <= 0)
                        Log.Error("扭蛋掉落表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                            , n.ID, n.Weight, n.ItemID, n.ItemCount);
                    if (InvalidResource(n.ItemID))
                        Log.Error("扭蛋掉落表:未知掉落ID:{0},id:{1}"
                            , n.ItemID, n.ID);
                }

            // SpLoots may be null. For each entry it is the count field that is passed as the
            // gashapon loot id.
            if (tab.SpLoots != null)
            {
                for (i = 0; i < tab.SpLoots.Count; i++)
                {
                    if (InvalidGashaponLoot(tab.SpLoots[i].count, out m_GashaponLootRows))
                        Log.Error("家园寻宝搜神表:未知的特殊掉落loot:{0},id:{1}", tab.SpLoots[i].count, tab.id);
                    else
                        for (var k = 0; k < m_GashaponLootRows.Length; k++)
                        {
                            var n = m_GashaponLootRows[k];
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                                Log.Error("扭蛋掉落表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);
                            if (InvalidResource(n.ItemID))
                                Log.Error("扭蛋掉落表:未知掉落ID:{0},id:{1}"
                                    , n.ItemID, n.ID);
                        }
                }
            }

            // A Fristloot of 0 means there is no first-draw loot, and it is skipped.
            if (tab.Fristloot != 0)
            {
                if (InvalidGashaponLoot(tab.Fristloot, out m_GashaponLootRows))
                    Log.Error("家园寻宝搜神表:未知的首次掉落:{0},id:{1}", tab.Fristloot, tab.id);
                else
                    for (var k = 0; k < m_GashaponLootRows.Length; k++)
                    {
                        var n = m_GashaponLootRows[k];
                        if (n.Weight <= 0 || n.ItemCount <= 0)
                            Log.Error("扭蛋掉落表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                , n.ID, n.Weight, n.ItemID, n.ItemCount);
                        if (InvalidResource(n.ItemID))
                            Log.Error("扭蛋掉落表:未知掉落ID:{0},id:{1}"
                                , n.ItemID, n.ID);
                    }
            }
        }

        // Each furniture row needs a known base effectId.
        foreach (table_家具 tf in TFurnitureTbl.Values)
        {
            if (InvalidEffect(tf.effectId))
                Log.Error("家具表:未知的基础属性id:{0},家具id{1}", tf.effectId, tf.id);
        }

        foreach (table_家具附加属性品质随机 ea in 家具附加属性品质随机)
        {
            // count1 may not exceed count2. A pair of 5 and 3 is logged, while 3 and 3 passes.
            if (ea.count1 > ea.count2)
                Log.Error("家具附加属性品质随机表:count1:{0},count2:{1}", ea.count1, ea.count2);
        }

        foreach (table_家具附加属性类型随机 fa in 家具附加属性类型随机)
        {
            if (InvalidEffect(fa.effectId))
                Log.Error("家具附加属性类型随机表:未知的附加属性值id:{0},id:{1}", fa.effectId, fa.id);
        }

        // upItems is optional. Each entry must be a known item, and its list index appears in the
        // log.
        foreach (table_家具升级相关 fa in 家具升级相关)
        {
            if (fa.upItems != null)
            {
                for (i = 0; i < fa.upItems.Count; i++)
                    if (InvalidItem(fa.upItems[i].type))
                        Log.Error("家具升级相关表:未知的升级所需道具:{0},index:{1},id:{2}", fa.upItems[i].type, i, fa.ID);
            }
        }

        foreach (table_制作商城家具 fa in TFurnitureMakeTbl.Values)
        {
            // What itemID refers to depends on type1: a furniture id for 家具 and an artifact id for
            // 神器. Any other type1 leaves itemID unchecked. The price and materials are checked in
            // every case and logged with itemID.
            if (fa.type1 == (Int32)E制作台类型.家具)
            {
                if (InvalidFurniture(fa.itemID))
                    Log.Error("制作商城家具表:未知家具:{0}", fa.itemID);
            }
            else if (fa.type1 == (int)E制作台类型.神器)
            {
                if (InvalidArtifact(fa.itemID))
                    Log.Error("制作商城家具表:未知家具:{0}", fa.itemID);
            }
            if (InvalidItem(fa.parsedPrice.type))
                Log.Error("制作商城家具表:未知的需求货币:{0},id:{1}", fa.parsedPrice.type, fa.itemID);

            for (i = 0; i < fa.makeItems.Count; i++)
            {
                if (InvalidItem(fa.makeItems[i].type))
                    Log.Error("制作商城家具表:未知的需求素材:{0},id:{1}", fa.makeItems[i].type, fa.itemID);
            }
        }

        // Every gashapon needs a known cost item. The 超级扭蛋 id is left out of the loot and
        // special-loot checks here. The rows of the 超级扭蛋 table are checked in their own loop near
        // the end.
        foreach (TGashapon gsp in TGashaponTbl.Values)
        {
            if (InvalidItem(gsp.costItemType))
                Log.Error("扭蛋表:未知的需要消耗道具ID:{0},id:{1}", gsp.costItemType, gsp.id);
            if (gsp.id != (int)EGashaponType.超级扭蛋)
            {
                if (InvalidGashaponLoot(gsp.loot, out m_GashaponLootRows))
                    Log.Error("扭蛋表:未知的掉落:{0},id:{1}", gsp.loot, gsp.id);
                else
                    for (var i2 = 0; i2 < m_GashaponLootRows.Length; i2++)
                    {
                        var n = m_GashaponLootRows[i2];
                        if (n.Weight <= 0 || n.ItemCount <= 0)
                            Log.Error("扭蛋掉落表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                , n.ID, n.Weight, n.ItemID, n.ItemCount);
                        if (InvalidResource(n.ItemID))
                            Log.Error("扭蛋掉落表:未知掉落ID:{0},id:{1}"
                                , n.ItemID, n.ID);
                    }
            }

            // A firstLoot of 0 means none. Otherwise it must resolve to gashapon rows, which are
            // checked like the main loot, for every gashapon id including 超级扭蛋.
            if (gsp.firstLoot != 0)
            {
                if (InvalidGashaponLoot(gsp.firstLoot, out m_GashaponLootRows))
                    Log.Error("扭蛋表:未知的首次掉落:{0},id:{1}", gsp.firstLoot, gsp.id);
                else
                    for (var i2 = 0; i2 < m_GashaponLootRows.Length; i2++)
                    {
                        var n = m_GashaponLootRows[i2];
                        if (n.Weight <= 0 || n.ItemCount <= 0)
                            Log.Error("扭蛋掉落表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                , n.ID, n.Weight, n.ItemID, n.ItemCount);
                        if (InvalidResource(n.ItemID))
                            Log.Error("扭蛋掉落表:未知掉落ID:{0},id:{1}"
                                , n.ItemID, n.ID);
                    }
            }

            // As in the home table, the count field of each spLoot entry is what is passed as the
            // loot id.
            if (gsp.spLoot != null && gsp.id != (int)EGashaponType.超级扭蛋)
            {
                for (i = 0; i < gsp.spLoot.Count; i++)
                {
                    if (InvalidGashaponLoot(gsp.spLoot[i].count, out m_GashaponLootRows))
                        Log.Error("扭蛋表:未知的特殊掉落:{0},id:{1}", gsp.spLoot[i].count, gsp.id);
                    else
                        for (var i2 = 0; i2 < m_GashaponLootRows.Length; i2++)
                        {
                            var n = m_GashaponLootRows[i2];
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                                Log.Error("扭蛋掉落表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);
                            if (InvalidResource(n.ItemID))
                                Log.Error("扭蛋掉落表:未知掉落ID:{0},id:{1}"
                                    , n.ItemID, n.ID);
                        }
                }
            }
        }

        // Formation grid rows chain to their next level through data.nextId, with 0 marking the
        // top. The upgrade resources are checked only for rows that have a next level.
        foreach (TGridType gtt in TGridTypeTbl.Values)
        {
            if (gtt.data.nextId != 0)
            {
                for (i = 0; i < gtt.items.Count; i++)
                {
                    if (InvalidItem(gtt.items[i].type))
                        Log.Error("阵容格子类型表:未知的升下一级所需资源:{0},id:{1}", gtt.items[i].type, gtt.id);
                }

                TGridType nextGtt = GetFormationUpgradeData(gtt.data.nextId);
                if (nextGtt == null)
                {
                    Log.Error("阵容格子类型表:错误的升下一级id:{0},id:{1}", gtt.data.nextId, gtt.id);
                }
                else
                {
                    // The next row must keep the same typeid and have a strictly higher level.
                    if (nextGtt.data.typeid != gtt.data.typeid)
                        Log.Error("阵容格子类型表:阵型类型不匹配:{0} vs {1},id:{2}", gtt.data.typeid, nextGtt.data.typeid, gtt.id);
                    if (nextGtt.data.level <= gtt.data.level)
                        Log.Error("阵容格子类型表:阵型等级错误:{0} vs {1},id:{2}", gtt.data.level, nextGtt.data.level, gtt.id);
                }
            }
        }

        foreach (table_阵容格子加成 fc in 阵容格子加成)
        {
            TGridType type = GetFormationUpgradeData(fc.id);
        }

        // Each guild boss needs a known display pet and a formation that GetFormationUpgradeData
        // resolves. Both the opener and helper loot lists must resolve to normal loot rows.
        foreach (TGuildBoss tgb in TGuildBossTbl.Values)
        {
            if (InvalidPet(tgb.data.showPokemon))
                Log.Error("公会boss表:未知的展示宝可梦:{0},id:{1}", tgb.data.showPokemon, tgb.data.id);

            TGridType type = GetFormationUpgradeData(tgb.data.formation);
            if (type == null)
                Log.Error("公会boss表:未知阵型:{0}", tgb.data.formation);

            List<TDungeonsMonsters> monsters = GetTDungeonsMonsters(tgb.data.missionId);
            List<Int32> openLoots = tgb.openLoot;
            // maxIndex stores the list count once before the loop starts.
            for (int index = 0, maxIndex = openLoots.Count; index < maxIndex; ++index)
            {
                if (InvalidNormalLoot(openLoots[index], out m_NormalLootRows))
                    Log.Error("公会boss表:未知开启者的掉落:{0},id:{1}", openLoots[index], tgb.data.id);
                else
                    for (var k = 0; k < m_NormalLootRows.Length; k++)
                    {
                        var n = m_NormalLootRows[k];
                        if (n.ItemID != 0)
                        {
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                            {
                                Log.Error("普通的掉落表 referred 公会boss表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);
                            }
                            if (InvalidResource(n.ItemID))
                            {
                                Log.Error("普通的掉落表 referred 公会boss表:未知的掉落ID:{0},ID:{1}"
                                    , n.ItemID, n.ID);
                            }
                        }
                    }
            }

            List<Int32> helpLoots = tgb.helpLoot;
            for (int index = 0, maxIndex = helpLoots.Count; index < maxIndex; ++index)
            {
                if (InvalidNormalLoot(helpLoots[index], out m_NormalLootRows))
                    Log.Error("公会boss表:未知助攻者的掉落:{0},id:{1}", helpLoots[index], tgb.data.id);
                else
                    for (var k = 0; k < m_NormalLootRows.Length; k++)
                    {
                        var n = m_NormalLootRows[k];
                        if (n.ItemID != 0)
                        {
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                            {
                                Log.Error("普通的掉落表 referred 公会boss表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);
                            }
                            if (InvalidResource(n.ItemID))
                            {
                                Log.Error("普通的掉落表 referred 公会boss表:未知的掉落ID:{0},ID:{1}"
                                    , n.ItemID, n.ID);
                            }
                        }
                    }
            }
        }

        // The gym, gym stage and gym reward tables are checked by their own methods at this point.
        CheckTGYMTbl();
        CheckTGYMStageInfoTbl();
        CheckGYMRewardTbl();

        // An item row may list items granted on use and loot drawn on use, and either list may be
        // null.
        foreach (table_道具 ti in TItemTbl.Values)
        {
            if (ti.getItems != null)
            {
                for (i = 0; i < ti.getItems.Count; i++)
                {
                    if (InvalidResource(ti.getItems[i].type))
                        Log.Error("道具表:未知的获得道具:{0},id:{1}", ti.getItems[i].type, ti.id);
                }
            }

            if (ti.loots != null)
            {
                for (i = 0; i < ti.loots.Count; i++)
                {
                    // Each loot entry needs a count of at least 1, and its type must resolve
                    // through InvalidItemLoot. Item-loot rows get no ItemID 0 exemption. The
                    // unknown-item log names the id and name of the owning item.
                    if (ti.loots[i].count < 1)
                        Log.Error("道具表:loot次数错误:{0},id:{1}", ti.loots[i].count, ti.id);
                    if (InvalidItemLoot(ti.loots[i].type, out m_ItemLootRows))
                        Log.Error("道具表:none loot for:{0},id:{1}", ti.loots[i].type, ti.id);
                    else
                        for (var i2 = 0; i2 < m_ItemLootRows.Length; i2++)
                        {
                            var n = m_ItemLootRows[i2];
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                                Log.Error("使用道具的掉落表 referred 道具表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);

                            if (InvalidResource(n.ItemID))
                                Log.Error("使用道具的掉落表 referred 道具表 {0},{1}:未知的物品类型:{2},loot:{3}"
                                    , ti.id, ti.name, n.ItemID, n.ID);
                        }
                }
            }
        }

        foreach (table_宠物孵化 t in 宠物孵化)
        {
            // Each hatch row points at one item-loot id. Only the ItemID of each resolved row is
            // checked, not its weight or count.
            if (InvalidItemLoot(t.loot, out m_ItemLootRows))
                Log.Error("宠物孵化表:未知的掉落列表:{0},id:{1}", t.loot, t.id);
            else
                for (var i2 = 0; i2 < m_ItemLootRows.Length; i2++)
                {
                    var n = m_ItemLootRows[i2];
                    if (InvalidResource(n.ItemID))
                        Log.Error("使用道具的掉落表 referred 宠物孵化表{0}:未知的物品类型:{1},loot:{2}", t.id, n.ItemID, n.ID);
                }
        }

        // Each idle legendary row needs a known pet, monster data for its mission, resolvable
        // normal loot, and a formation that InvalidGridType accepts.
        foreach (table_挂机神兽 hjs in TMapsLegendaryTbl.Values)
        {
            if (InvalidPet(hjs.goods))
                Log.Error("挂机神兽表:未知的宝可梦id:{0},id:{1}", hjs.goods, hjs.id);
            if (InvalidDungeonsMonsters(hjs.missionId))
                Log.Error("挂机神兽表:未知的关卡id:{0},id:{1}", hjs.missionId, hjs.id);
            List<Int32> drops = hjs.parsedLoot;
            for (i = 0; i < drops.Count; i++)
            {
                if (InvalidNormalLoot(drops[i], out m_NormalLootRows))
                    Log.Error("挂机神兽表:未知的掉落:{0},id:{1}", drops[i], hjs.id);
                else
                    for (var k = 0; k < m_NormalLootRows.Length; k++)
                    {
                        var n = m_NormalLootRows[k];
                        if (n.ItemID != 0)
                        {
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                            {
                                Log.Error("普通的掉落表 referred 挂机神兽表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);
                            }
                            if (InvalidResource(n.ItemID))
                            {
                                Log.Error("普通的掉落表 referred 挂机神兽表:未知的掉落ID:{0},ID:{1}"
                                     , n.ItemID, n.ID);
                            }
                        }
                    }
            }
            if (InvalidGridType(hjs.formation))
                Log.Error("挂机神兽表:未知的阵型:{0},id:{1}", hjs.formation, hjs.id);
        }

        for (i = 0; i < 挖矿块生成.Count; i++)
        {
            GetTMingCube(挖矿块生成[i].CubeID);
        }

        GetTMingCube(Constant.miningBOSS);

        // Mystery shop goods and prices must both be known resources, and are logged with data.id.
        foreach (TMysteryShop tm in TMysteryShopTbl.Values)
        {
            if (InvalidResource(tm.goods.type))
                Log.Error("未知的神秘商店物品类型:{0},id:{1}", tm.goods.type, tm.data.id);
            if (InvalidResource(tm.price.type))
                Log.Error("未知的神秘商店价格类型:{0},id:{1}", tm.price.type, tm.data.id);
        }

        // Each online reward must be a known item.
        foreach (table_在线领奖 og in 在线领奖)
        {
            if (InvalidItem(og.reward.type))
                Log.Error("在线领奖表:未知的奖励物品:{0},id:{1}", og.reward.type, og.ID);
        }

        // Ornaments chain through nextId. Unlike carry items, the next level must be exactly one
        // higher: level 3 to 4 passes, and 3 to 5 is logged. The upgrade material is checked only
        // when a next level exists.
        foreach (TPlayerOrna to in TOrnaTbl.Values)
        {
            if (InvalidEffect(to.effectId))
                Log.Error("主角饰品表:未知的效果:{0},id:{1}", to.effectId, to.id);
            if (to.nextId != 0)
            {
                if (InvalidItem(to.upItems))
                    Log.Error("主角饰品表:未知的升级材料:{0},id:{1}", to.upItems, to.id);
                TPlayerOrna data = GetTOrna(to.nextId);
                if (data == null)
                {
                    Log.Error("主角饰品表:未知的下一级饰品ID:{0},id:{1}", to.nextId, to.id);
                }
                else
                {
                    if (data.type != to.type)
                        Log.Error("主角饰品表:与下一级饰品类型不匹配,id:{0}", to.id);
                    if (data.level != to.level + 1)
                        Log.Error("主角饰品表:等级错误,id:{0}", to.id);
                }
            }
        }

        // Badges follow the ornament rules: a known effect, known upgrade items when nextId is
        // set, and a next row with the same type at exactly level + 1.
        foreach (TPlayerBadge tb in TPlayerBadgeTbl.Values)
        {
            if (InvalidEffect(tb.data.effectId))
                Log.Error("角色徽章表:未知的效果:{0},id:{1}", tb.data.effectId, tb.id);
            if (tb.data.nextId != 0)
            {
                List<Item> items = tb.upItems;
                for (i = 0; i < items.Count; i++)
                {
                    if (InvalidItem(items[i].type))
                        Log.Error("角色徽章表:未知的升级下一级所需道具:{0},id:{1}", items[i].type, tb.id);
                }
                TPlayerBadge data = GetTPlayerBadge(tb.data.nextId);
                if (data == null)
                {
                    Log.Error("角色徽章表:未知的下一级:{0},id:{1}", tb.data.nextId, tb.id);
                }
                else
                {
                    if (data.data.type != tb.data.type)
                        Log.Error("角色徽章表:与下一级饰品类型不匹配,id:{0}", tb.id);
                    if (data.data.level != tb.data.level + 1)
                        Log.Error("角色徽章表:等级错误,id:{0}", tb.id);
                }
            }
        }

        // Enchant rows use the same exact-next-level chain rule, but have no upgrade item check.
        foreach (table_人物装备附魔 td in TPlayerEquipDevilTbl.Values)
        {
            if (InvalidEffect(td.effectId))
                Log.Error("人物装备附魔表:未知的效果:{0},id:{1}", td.effectId, td.id);
            if (td.nextId != 0)
            {
                table_人物装备附魔 data = GetTPlayerEquipDevil(td.nextId);
                if (data == null)
                {
                    Log.Error("人物装备附魔表:未知的下一级饰品ID:{0},id:{1}", td.nextId, td.id);
                }
                else
                {
                    if (data.type != td.type)
                        Log.Error("人物装备附魔表:与下一级饰品类型不匹配,id:{0}", td.id);
                    if (data.level != td.level + 1)
                        Log.Error("人物装备附魔表:等级错误,id:{0}", td.id);
                }
            }
        }

        // Refine rows follow the same chain rule and read their fields through data.
        foreach (TPlayerEquipRefine tp in TPlayerEquipRefineTbl.Values)
        {
            if (InvalidEffect(tp.data.effectId))
                Log.Error("人物装备精炼表:未知的效果:{0},id:{1}", tp.data.effectId, tp.data.id);
            if (tp.data.nextId != 0)
            {
                TPlayerEquipRefine data = GetTPlayerEquipRefine(tp.data.nextId);
                if (data == null)
                {
                    Log.Error("人物装备精炼表:未知的下一级饰品ID:{0},id:{1}", tp.data.nextId, tp.data.id);
                }
                else
                {
                    if (data.data.type != tp.data.type)
                        Log.Error("人物装备精炼表:与下一级饰品类型不匹配,id:{0}", tp.data.id);
                    if (data.data.level != tp.data.level + 1)
                        Log.Error("人物装备精炼表:等级错误,id:{0}", tp.data.id);
                }
            }
        }

        // Strengthen rows follow the same chain rule as refine rows.
        foreach (TPlayerEquipStren tp in TPlayerEquipStrenTbl.Values)
        {
            if (InvalidEffect(tp.data.effectId))
                Log.Error("人物装备强化表:未知的效果:{0},id:{1}", tp.data.effectId, tp.data.id);
            if (tp.data.nextId != 0)
            {
                TPlayerEquipStren data = GetTPlayerEquipStren(tp.data.nextId);
                if (data == null)
                {
                    Log.Error("人物装备强化表:未知的下一级饰品ID:{0},id:{1}", tp.data.nextId, tp.data.id);
                }
                else
                {
                    if (data.data.type != tp.data.type)
                        Log.Error("人物装备强化表:与下一级饰品类型不匹配,id:{0}", tp.data.id);
                    if (data.data.level != tp.data.level + 1)
                        Log.Error("人物装备强化表:等级错误,id:{0}", tp.data.id);
                }
            }
        }

        foreach (table_人物道具回收强化 tp in TPlayerItemRecoverTbl.Values)
        {
            // Recovery rows only require the next level to be higher, not exactly one higher. The
            // continue on a missing next row also skips the effectId check for that row.
            if (tp.nextId != 0)
            {
                table_人物道具回收强化 data = GetTPlayerItemRecover(tp.nextId);
                if (data == null)
                {
                    Log.Error("人物道具回收强化表:未知的下一级nextId:{0},id:{1}", tp.nextId, tp.id);
                    continue;
                }
                if (data.type != tp.type)
                    Log.Error("人物道具回收强化表:下一级类型与上一级类型不一致,id:{0}", tp.id);
                if (data.level <= tp.level)
                    Log.Error("人物道具回收强化表:下一级比上一级等级低,id:{0}", tp.id);
            }
            // An effectId of 0 means none here and is not looked up.
            if (tp.effectId != 0)
            {
                if (InvalidEffect(tp.effectId))
                    Log.Error("人物道具回收强化表:未知的效果:{0},id:{1}", tp.effectId, tp.id);
            }
        }

        // Each recovery experience row must reference a known item.
        foreach (table_人物道具回收经验 tp in TPlayerItemReExpTbl.Values)
        {
            if (InvalidItem(tp.itemId))
                Log.Error("人物道具回收经验表:未知的物品类型:{0},id:{1}", tp.itemId, tp.id);
        }

        // Player level rewards are checked by their own method at this point.
        CheckTPlayerLvRewardTbl();

        // Each role needs a known effect. upItems is optional, and when present its type must be a
        // known item.
        foreach (TPlayerRole tp in TPlayerRoleTbl.Values)
        {
            if (InvalidEffect(tp.data.effectId))
                Log.Error("人物角色表:未知的效果ID:{0},id:{1}", tp.data.effectId, tp.id);
            if (tp.upItems != null)
            {
                if (InvalidItem(tp.upItems.type))
                    Log.Error("人物角色表:未知物品类型:{0},id:{1}", tp.upItems.type, tp.id);
            }
        }

        // Each arena bot id must have monster data, and its Formation must pass InvalidGridType.
        foreach (table_普通竞技场机器人 tp in 普通竞技场机器人)
        {
            if (InvalidDungeonsMonsters(tp.id))
                Log.Error("普通竞技场机器人表:未知的机器人ID:{0}", tp.id);
            if (InvalidGridType(tp.Formation))
                Log.Error("普通竞技场机器人表:未知的阵型:{0},id:{1}", tp.Formation, tp.id);
        }

        // The daily and weekly rewards of each honor level must be known resources. A nextLv or
        // proLv of 0 skips the link check for that side.
        foreach (TRankHonorLv ri in TRankHonorLvTbl.Values)
        {
            for (i = 0; i < ri.dayReward.Count; i++)
            {
                if (InvalidResource(ri.dayReward[i].type))
                    Log.Error("排位赛荣誉等级:未知的每日奖励物品类型:{0},id:{1}", ri.dayReward[i].type, ri.data.ID);
            }
            for (i = 0; i < ri.weekReward.Count; i++)
            {
                if (InvalidResource(ri.weekReward[i].type))
                    Log.Error("排位赛荣誉等级:未知的每周奖励物品类型:{0},id:{1}", ri.weekReward[i].type, ri.data.ID);
            }
            if (ri.data.nextLv != 0)
                if (ri.data.ID != ri.data.nextLv + 1)
                    Log.Error("排位赛荣誉等级:下一等级错误:nextLv:{0},id:{1}", ri.data.nextLv, ri.data.ID);
            if (ri.data.proLv != 0)
                if (ri.data.ID != ri.data.proLv - 1)
                    Log.Error("排位赛荣誉等级:上一等级错误:proLv:{0},id:{1}", ri.data.proLv, ri.data.ID);
        }

        // A row with neither a cost price nor cost items skips every check here, including the
        // lookup of a next step.
        foreach (table_宝可梦超进化加成 pc in TREvolveUpTbl.Values)
        {
            if (pc.costPrice != null || pc.costItems != null)
            {
                if (pc.costPrice != null)
                    if (InvalidItem(pc.costPrice.type))
                        Log.Error("宝可梦超进化加成表:未知的升下一级消耗货币:{0},id:{1}", pc.costPrice.type, pc.id);
                if (pc.costItems != null)
                {
                    for (i = 0; i < pc.costItems.Count; i++)
                        if (InvalidItem(pc.costItems[i].type))
                            Log.Error("宝可梦超进化加成表:未知的升下一级消耗道具:{0},id:{1}", pc.costItems[i].type, pc.id);
                }
                // The next step is looked up at id + 1. If it is in the same stage, its level must
                // be one higher, such as 4 then 5. If the stage changes, it must start again at
                // level 1, and the log then names the next row's id.
                table_宝可梦超进化加成 nextData = GetTREvoleUp(pc.id + 1);
                if (nextData == null)
                    Log.Error("宝可梦超进化加成表:没有下一级id:{0}", pc.id);
                else
                {
                    if (nextData.stage == pc.stage)
                    {
                        if (nextData.level != pc.level + 1)
                            Log.Error("宝可梦超进化加成表:下一级等级错误,id:{0}", pc.id);
                    }
                    else
                    {
                        if (nextData.level != 1)
                            Log.Error("宝可梦超进化加成表:开始等级错误,id:{0}", nextData.id);
                    }
                }
            }
        }

        // Each special dungeon needs monster data under its id and known reward items with a count
        // of at least 1. Its two collect-loot lists are checked like those of the floor table.
        foreach (table_特殊副本 td in TSpecialDungeonsTbl.Values)
        {
            if (InvalidDungeonsMonsters(td.id))
                Log.Error("特殊副本表:未知的副本ID:{0}", td.id);
            for (i = 0; i < td.rewards.Count; i++)
            {
                if (InvalidItem(td.rewards[i].type))
                    Log.Error("特殊副本表:未知的关卡可能掉落的道具:{0},id:{1}", td.rewards[i].type, td.id);
                if (td.rewards[i].count < 1)
                    Log.Error("特殊副本表:错误的关卡可能掉落的道具数量:{0},id:{1}", td.rewards[i].count, td.id);
            }

            for (i = 0; i < td.festivalCollectLoots.Count; i++)
            {
                if (InvalidNormalLoot(td.festivalCollectLoots[i].type, out m_NormalLootRows))
                    Log.Error("特殊副本表:未知的集字掉落:{0},id:{1}", td.festivalCollectLoots[i].type, td.id);
                else
                    for (var k = 0; k < m_NormalLootRows.Length; k++)
                    {
                        var n = m_NormalLootRows[k];
                        if (n.ItemID != 0)
                        {
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                            {
                                Log.Error("普通的掉落表 referred 特殊副本表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);
                            }
                            if (InvalidResource(n.ItemID))
                            {
                                Log.Error("普通的掉落表 referred 特殊副本表:未知的掉落ID:{0},ID:{1}"
                                    , n.ItemID, n.ID);
                            }
                        }
                    }
                if (td.festivalCollectLoots[i].count < 1)
                    Log.Error("特殊副本表:错误的集字掉落次数:{0},id:{1}", td.festivalCollectLoots[i].count, td.id);
            }

            for (i = 0; i < td.normalCollectLoots.Count; i++)
            {
                if (InvalidNormalLoot(td.normalCollectLoots[i].type, out m_NormalLootRows))
                    Log.Error("特殊副本表:未知的集字掉落:{0},id:{1}", td.normalCollectLoots[i].type, td.id);
                else
                    for (var k = 0; k < m_NormalLootRows.Length; k++)
                    {
                        var n = m_NormalLootRows[k];
                        if (n.ItemID != 0)
                        {
                            if (n.Weight <= 0 || n.ItemCount <= 0)
                            {
                                Log.Error("普通的掉落表 referred 特殊副本表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                    , n.ID, n.Weight, n.ItemID, n.ItemCount);
                            }
                            if (InvalidResource(n.ItemID))
                            {
                                Log.Error("普通的掉落表 referred 特殊副本表:未知的掉落ID:{0},ID:{1}"
                                    , n.ItemID, n.ID);
                            }
                        }
                    }
                if (td.normalCollectLoots[i].count < 1)
                    Log.Error("特殊副本表:错误的集字掉落次数:{0},id:{1}", td.normalCollectLoots[i].count, td.id);
            }
        }

        // Each title needs a known effectId.
        foreach (table_称号 tc in 称号)
        {
            if (InvalidEffect(tc.effectId))
                Log.Error("称号表:未知的效果id:{0},id:{1}", tc.effectId, tc.id);
        }

        // Each tower floor needs monster data for DungeonsID. loots may be null, and otherwise
        // follows the normal loot rules.
        foreach (table_塔信息 tt in TTowerTbl.Values)
        {
            if (InvalidDungeonsMonsters(tt.DungeonsID))
                Log.Error("塔信息表:未知的关卡id:{0},id:{1}", tt.DungeonsID, tt.id);
            if (tt.loots != null)
            {
                List<Int32> loots = tt.loots;
                for (i = 0; i < loots.Count; i++)
                {
                    if (InvalidNormalLoot(loots[i], out m_NormalLootRows))
                        Log.Error("塔信息表:未知的掉落loot:{0},id:{1}", loots[i], tt.id);
                    else
                        for (var k = 0; k < m_NormalLootRows.Length; k++)
                        {
                            var n = m_NormalLootRows[k];
                            if (n.ItemID != 0)
                            {
                                if (n.Weight <= 0 || n.ItemCount <= 0)
                                {
                                    Log.Error("普通的掉落表 referred 塔信息表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}"
                                        , n.ID, n.Weight, n.ItemID, n.ItemCount);
                                }
                                if (InvalidResource(n.ItemID))
                                {
                                    Log.Error("普通的掉落表 referred 塔信息表:未知的掉落ID:{0},ID:{1}"
                                        , n.ItemID, n.ID);
                                }
                            }
                        }
                }
            }
        }

        foreach (table_战斗地铁 tct in 战斗地铁)
        {
            // A row whose ID is 0 or below, or whose reward is null, empty or whitespace, is
            // logged and skipped. ToItemList therefore only parses text that is not blank.
            if (tct.ID <= 0 || string.IsNullOrEmpty(tct.Reward) || tct.Reward.Trim() == "")
            {
                Log.Error("战斗地铁表不符合要求的在的字段:{0}", tct.ID);
                continue;
            }
            List<Item> rewards = tct.Reward.ToItemList(itemSeparator1, itemSeparator2);
            foreach (Item r in rewards)
            {
                if (InvalidItem(r.type))
                {
                    Log.Error("战斗地铁表未知的奖励物品:{0} ID:{1}", r.type, tct.ID);
                }
            }
        }

        // Uses the same skip rule as the table above, then requires every parsed reward to be a
        // known item.
        foreach (table_精灵中心 jlzx in 精灵中心)
        {
            if (jlzx.ID <= 0 || string.IsNullOrEmpty(jlzx.reward) || jlzx.reward.Trim() == "")
            {
                Log.Error("精灵中心表:存在不符合要求的字段:{0}", jlzx.ID);
                continue;
            }
            List<Item> rewards = jlzx.reward.ToItemList(itemSeparator1, itemSeparator2);
            foreach (Item r in rewards)
            {
                if (InvalidItem(r.type))
                {
                    Log.Error("精灵中心表:存在不符合要求的字段:{0} ID:{1}", r.type, jlzx.ID);
                }
            }
        }

        // Idle catch weights may be 0 but not negative, unlike loot-table weights, which must be
        // positive.
        foreach (table_挂机抓宠 gjzc in 挂机抓宠)
        {
            if (InvalidPet(gjzc.PmID))
                Log.Error("挂机抓宠表:未知的宝可梦ID:{0}", gjzc.PmID);
            if (gjzc.ShowProb < 0)
                Log.Error("挂机抓宠表:非法的掉落权重:{0}  ID:{1}", gjzc.ShowProb, gjzc.PmID);
        }

        // Each idle item row needs a positive ID, a known item, and a MinCount and Prob that are
        // not negative.
        foreach (table_挂机道具 gjdj in 挂机道具)
        {
            if (gjdj.ID <= 0 || gjdj.ID.ToString() == null)
            {
                Log.Error("挂机道具表:存在不符合要求的字段:{0}", gjdj.ID);
            }
            if (InvalidItem(gjdj.ItemID))
            {
                Log.Error("挂机道具表:未知的道具ID:{0}", gjdj.ItemID);

            }
            if (gjdj.MinCount < 0)
            {
                Log.Error("挂机道具表:非法的道具数量:{0}", gjdj.MinCount);
            }
            if (gjdj.Prob < 0)
            {
                Log.Error("挂机道具表:非法的掉落权重:{0}", gjdj.Prob);
            }
        }

        // Idle event rows need a positive ID and a Prob that is not negative.
        foreach (table_挂机事件 gjsj in 挂机事件)
        {
            if (gjsj.ID <= 0 || gjsj.ID.ToString() == null)
            {
                Log.Error("挂机事件表:存在不符合要求的字段:{0}", gjsj.ID);
            }
            if (gjsj.Prob < 0)
            {
                Log.Error("挂机事件表:非法的掉落权重:{0}", gjsj.Prob);
            }
        }

        // Each highest-clear row needs a positive ID, Loots that are not blank, and a Gatelevel
        // that is not negative. The Loots string is then parsed and each item checked.
        foreach (table_最高通关等级 zgtg in 最高通关等级)
        {
            if (zgtg.ID <= 0 || zgtg.ID.ToString() == null || zgtg.Loots.Trim() == "" || zgtg.Gatelevel < 0)
            {
                Log.Error("最高通关等级表:存在不符合要求的字段:{0},level:{1}", zgtg.ID, zgtg.Gatelevel);
            }
            List<Item> rewards = zgtg.Loots.ToItemList(itemSeparator1, itemSeparator2);
            foreach (Item r in rewards)
            {
                if (InvalidItem(r.type))
                {
                    Log.Error("最高通关等级表:存在不符合要求的字段:{0} ID:{1}", r.type, zgtg.ID);
                }
            }
        }

        // quality and diamond must not be negative, so 0 is accepted for both.
        foreach (table_一键捕捉 yjbz in 一键捕捉)
        {
            if (yjbz.quality < 0 || yjbz.quality.ToString() == null || yjbz.diamond < 0)
            {
                Log.Error("一键捕捉表:存在不符合要求的字段 quality:{0},diamond{1}", yjbz.quality, yjbz.diamond);
            }
        }

        // ElfID and Times must not be negative.
        foreach (table_神兽捕获 shbh in 神兽捕获)
        {
            if (shbh.ElfID < 0 || shbh.ElfID.ToString() == null)
            {
                Log.Error("神兽捕获表:存在不符合要求的字段 ElfId:{0}", shbh.ElfID);
            }
            if (shbh.Times < 0)
            {
                Log.Error("神兽捕获表:不合法的时间常量 time:{0}", shbh.Times);
            }
        }

        // Each debris shop row needs a positive ID and a positive refresh time.
        foreach (table_碎片商店表 shbg in 碎片商店表)
        {
            if (shbg.ID <= 0)
            {
                Log.Error("碎片商店表存在不符合要求的字段:{0}", shbg.ID);
            }
            if (shbg.refreshTime <= 0)
            {
                Log.Error("碎片商店表:不合法的刷新时间 time:{0}", shbg.refreshTime);
            }
        }

        // Each refresh row holds a single item string, parsed with ToItem using only the first
        // separator, and a weight that is not negative.
        foreach (table_碎片商店刷新表 ghbg in 碎片商店刷新表)
        {
            if (ghbg.goods < 0 || ghbg.goods.ToString() == null)
            {
                Log.Error("碎片商店刷新表:存在不符合要求的字段 goods:{0}", ghbg.goods);
            }
            if (ghbg.good == null || ghbg.good.Trim() == "")
            {
                Log.Error("碎片商店刷新表:存在不符合要求的字段 good:{0}", JSON.Serialize(ghbg.good));
            }
            Item good = ghbg.good.ToItem(itemSeparator1);
            if (InvalidItem(good.type))
            {
                Log.Error("碎片商店刷新表:不存在的刷新道具：{0} ID:{1}", good.type, ghbg.ID);
            }
            if (ghbg.weight < 0)
            {
                Log.Error("碎片商店刷新表:存在不合法的权重 weight:{0}", ghbg.weight);
            }
        }

        // Exchange goods form a list. An entry is accepted if it resolves as an item or, failing
        // that, as a pet, and it is logged only when both lookups fail.
        foreach (table_神兽任务活动兑换商店 shrwgood in 神兽任务活动兑换商店)
        {
            if (shrwgood.id <= 0 || shrwgood.id.ToString() == null)
            {
                Log.Error("神兽任务活动兑换商店表:存在不符合要求的字段:{0}", shrwgood.id);
            }
            if (shrwgood.good == null || shrwgood.good.Trim() == "")
            {
                Log.Error("神兽任务活动兑换商店表:存在不合法的字段:{0}", shrwgood.id);
            }
            List<Item> goods = shrwgood.good.ToItemList(itemSeparator1, itemSeparator2);
            foreach (Item g in goods)
            {
                if (InvalidItem(g.type))
                {
                    if (InvalidPet(g.type))
                    {
                        Log.Error("神兽任务活动兑换商店未知的商品:{0} ID:{1}", g.type, shrwgood.id);
                    }
                }
            }
        }

        // Each task row needs a positive taskId and a reward that is not blank and holds one item.
        foreach (table_神兽任务活动任务 shrwtask in 神兽任务活动任务)
        {

            if (shrwtask.taskId <= 0 || shrwtask.taskId.ToString() == null)
            {
                Log.Error("神兽任务活动任务表:存在不符合要求的字段:{0}", shrwtask.taskId);
            }
            if (shrwtask.reward == null || shrwtask.reward.Trim() == "")
            {
                Log.Error("神兽任务活动任务表:存在不合法的奖励字段:{0}", shrwtask.taskId);
            }
            Item item = shrwtask.reward.ToItem(itemSeparator1);
            if (InvalidItem(item.type))
            {
                Log.Error("神兽任务活动任务表:不存在的奖励道具ID：{0}", item.type);
            }
        }

        // Each auto-stage row needs a positive id and a positive autoPower.
        foreach (table_关卡自动 gkzd in 关卡自动)
        {
            if (gkzd.id <= 0 || gkzd.id.ToString() == null)
            {
                Log.Error("关卡自动表:存在不符合要求的字段 {0}", gkzd.id);
            }
            if (gkzd.autoPower <= 0)
            {
                Log.Error("关卡自动表:存在不合法的战力需求 {0}", gkzd.id);
            }
        }

        // Each of the three choice strings must be non-blank and hold one known item. The three
        // are tested together, so one log lists all three types even when only one is unknown.
        foreach (table_精灵三选一 jlsxy in 精灵三选一)
        {
            if (jlsxy.id <= 0 || jlsxy.id.ToString() == null)
            {
                Log.Error("精灵三选一表:ID存在不符合要求的字段:{0}", jlsxy.id);
            }
            if (jlsxy.choice1 == null || jlsxy.choice1.Trim() == "")
            {
                Log.Error("精灵三选一表:存在不合法的字段:{0}", jlsxy.id);
            }
            if (jlsxy.choice2 == null || jlsxy.choice2.Trim() == "")
            {
                Log.Error("精灵三选一表:存在不合法的字段:{0}", jlsxy.id);
            }
            if (jlsxy.choice3 == null || jlsxy.choice3.Trim() == "")
            {
                Log.Error("精灵三选一表:存在不合法的字段:{0}", jlsxy.id);
            }
            Item c1 = jlsxy.choice1.ToItem(itemSeparator1);
            Item c2 = jlsxy.choice2.ToItem(itemSeparator1);
            Item c3 = jlsxy.choice3.ToItem(itemSeparator1);
            if (InvalidItem(c1.type) || InvalidItem(c2.type) || InvalidItem(c3.type))
            {
                Log.Error("精灵三选一表:不存在的奖励道具:{0},{1},{2}", c1.type, c2.type, c3.type);
            }

        }

        // taskDemand and reward must be neither null nor empty, limit must be positive, and reward
        // must hold a known item.
        foreach (table_精灵中心捕捉任务 jlzxtask in 精灵中心捕捉任务)
        {
            if (jlzxtask.taskId <= 0 || jlzxtask.taskDemand == null || jlzxtask.taskDemand == "" || jlzxtask.reward == null || jlzxtask.reward == "")
            {
                Log.Error("精灵中心捕捉任务表:存在不符合要求的字段:{0}", jlzxtask.taskId);
            }
            if (jlzxtask.limit <= 0)
            {
                Log.Error("精灵中心捕捉任务表:不符合要求的限制次ID:{0},limit:{1}", jlzxtask.taskId, jlzxtask.limit);
            }
            Item item = jlzxtask.reward.ToItem(itemSeparator1);
            if (InvalidItem(item.type))
            {
                Log.Error("精灵中心捕捉任务表:不存在的奖励道具:{0}", item.type);
            }

        }

        // Super gashapon rows are keyed by pet id. ID must be a known pet, Quality must be
        // positive, and Weight must not be negative.
        foreach (table_超级扭蛋 cjnd in 超级扭蛋)
        {
            if (InvalidPet(cjnd.ID))
            {
                Log.Error("超级扭蛋表:不存在的宝可梦ID:{0}", cjnd.ID);
            }
            if (cjnd.Quality <= 0)
            {
                Log.Error("超级扭蛋表:不合法的宝可梦品级:{0},ID:{1}", cjnd.Quality, cjnd.ID);
            }
            if (cjnd.Weight < 0)
            {
                Log.Error("超级扭蛋表:不合法的掉落权重:{0},ID:{1}", cjnd.Weight, cjnd.ID);
            }
        }

        // Each magic shop row needs a positive ID, an OpenLv that is not negative, a non-empty
        // item, and a positive price and limit. The item must also be a known item.
        foreach (table_神奇商店 shop in 神奇商店)
        {
            if (shop.ID <= 0 || shop.OpenLv < 0 || shop.item == null || shop.item == "")
            {
                Log.Error("神奇商店表:存在不符合要求的字段:{0}", shop.ID);
            }
            if (shop.price <= 0)
            {
                Log.Error("神奇商店表:不符合要求的价格:{0}", shop.price);
            }

            if (shop.limit <= 0)
            {
                Log.Error("神奇商店表:不符合要求的限购次数:{0}", shop.limit);
            }
            Item item = shop.item.ToItem(itemSeparator1);
            if (InvalidItem(item.type))
            {
                Log.Error("神奇商店表:不存在的道具ID:{0},ID:{1}", item.type, shop.ID);
            }
        }

        // Special shop rows also need a positive group, and their item field is parsed as a list.
        foreach (table_神兽特供商店 tgshop in 神兽特供商店)
        {
            if (tgshop.id <= 0 || tgshop.item == null || tgshop.item == "" || tgshop.group <= 0)
            {
                Log.Error("神兽特供商店表:存在不合法的字段:{0}", tgshop.id);
            }
            if (tgshop.price <= 0)
            {
                Log.Error("神兽特供商店表:不符合要求的价格:{0}", tgshop.price);
            }
            if (tgshop.limit <= 0)
            {
                Log.Error("神兽特供商店表:不符合要求的限购次数:{0}", tgshop.limit);
            }
            List<Item> item = tgshop.item.ToItemList(itemSeparator1, itemSeparator2);
            foreach (Item it in item)
            {
                if (InvalidItem(it.type))
                {
                    Log.Error("神兽特供商店表:不存在的道具ID:{0}", it.type);
                }
            }
        }

        // date must fall from 1 to 7, so 0 or 8 is logged. All four reward tiers must be
        // non-empty, and each is parsed as a list whose items must be known.
        foreach (table_七日竞赛 seven in 七日竞赛)
        {
            if (seven.date <= 0 || seven.date > 7)
            {
                Log.Error("七日竞赛表:不符合要求的天数:{0}", seven.date);
            }
            if (seven.reward1st == null || seven.reward1st == "" || seven.reward2nd == null || seven.reward2nd == "" || seven.reward3rd == null || seven.reward3rd == "" || seven.reward4to10 == null || seven.reward4to10 == "")
            {
                Log.Error("七日竞赛表:存在不合法的奖励 date:{0}", seven.date);
            }

            List<Item> item1st = seven.reward1st.ToItemList(itemSeparator1, itemSeparator2);
            List<Item> item2st = seven.reward2nd.ToItemList(itemSeparator1, itemSeparator2);
            List<Item> item3st = seven.reward3rd.ToItemList(itemSeparator1, itemSeparator2);
            List<Item> item4st = seven.reward4to10.ToItemList(itemSeparator1, itemSeparator2);

            foreach (Item it in item1st)
            {
                if (InvalidItem(it.type))
                {
                    Log.Error("七日竞赛表:reward1st中含有不存在的道具ID：{0},date:{1}", it.type, seven.date);
                }
            }
            foreach (Item it in item2st)
            {
                if (InvalidItem(it.type))
                {
                    Log.Error("七日竞赛表:reward2st中含有不存在的道具ID：{0},date:{1}", it.type, seven.date);
                }
            }
            foreach (Item it in item3st)
            {
                if (InvalidItem(it.type))
                {
                    Log.Error("七日竞赛表:reward3st中含有不存在的道具ID：{0},date:{1}", it.type, seven.date);
                }
            }
            foreach (Item it in item4st)
            {
                if (InvalidItem(it.type))
                {
                    Log.Error("七日竞赛表:reward4to10中含有不存在的道具ID：{0},date:{1}", it.type, seven.date);
                }
            }
        }

        // Each contest reward row needs a positive ID, and every preview item must be a known
        // item.
        foreach (table_精灵大赛奖励 jzdsjl in 精灵大赛奖励)
        {
            if (jzdsjl.ID <= 0)
            {
                Log.Error("精灵大赛奖励表:存在不合法的ID:{0}", jzdsjl.ID);
            }
            List<Item> items = jzdsjl.preview.ToItemList(itemSeparator1, itemSeparator2);
            foreach (Item it in items)
            {
                if (InvalidItem(it.type))
                {
                    Log.Error("精灵大赛奖励表:不存在的奖励道具ID:{0},索引ID:{1}", it.type, jzdsjl.ID);
                }
            }
        }



    }
}
}
