/*
 * Turns the raw row lists held by GameTables into the lookup tables used at runtime. Rows are
 * keyed into dictionaries by id, level or another field, grouped into lists or arrays under a
 * shared key, or first wrapped in runtime types. Many row types have Parse called on them, either
 * before they are keyed or on the dictionary values afterwards. ParseTable writes static fields of
 * this partial class and a few static counters on row types, so it has to run after the raw lists
 * are filled and before any lookup. ToDictionary throws on a duplicate key, so a repeated id in
 * any keyed source list stops the whole parse.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using EasyGame;

namespace Pokemon
{
    public static partial class GameTables
    {
        /// <summary>
        /// 解析配置表
        /// </summary>
        public static void ParseTable()
        {
            // Parse runs over the dictionary values, so each item id is parsed once; a duplicate
            // id throws here, before any parsing.
            TItemTbl = 道具.ToDictionary(e => e.id);
            foreach (var item in TItemTbl.Values)
                item.Parse();

            // The skill and carried-item tables are filled before the 宝可梦 rows are parsed, so both
            // already exist when that Parse runs.
            TElfSkillTbl = 宝可梦技能.ToDictionary(e => e.id);
            TElfBringTbl = 宝可梦携带品.ToDictionary(e => e.id);
            foreach (var item in 宝可梦)
                item.Parse();

            TElfTbl = 宝可梦.ToDictionary(e => e.id);
            TEffectTbl = 所有装备效果引用表.ToDictionary(e => e.id);
            TXiaoGuoTbl = 效果序号.ToDictionary(e => e.id);
            // Each row is wrapped in TPlayerRole, and the wrapper's id becomes the key.
            TPlayerRoleTbl = 人物角色.Select(e => new TPlayerRole(e)).ToDictionary(e => e.id);
            TWingTbl = 主角翅膀.Select(e => new TPlayerOrna(e)).ToDictionary(e => e.id);
            TOrnaTbl = 主角饰品.Select(e => new TPlayerOrna(e)).ToDictionary(e => e.id);
            TAbilityTbl = 宝可梦特性.ToDictionary(e => e.id);
            for (int i = 0, max = 挂机道具.Count; i < max; ++i)
            {
                table_挂机道具 item = 挂机道具[i];
                item.Parse();
                // The range check happens after Parse, on the parsed MinCount and MaxCount, and a
                // reversed pair is logged rather than rejected.
                if (item.MinCount > item.MaxCount)
                {
                    Log.Warning("onhook item,ID:{0},ItemID:{1},invalid min count:{2} or max count:{3}", item.ID, item.ItemID, item.MinCount, item.MaxCount);
                    // An XOR swap without a temporary. For Min 5 and Max 2, Min becomes 7, then
                    // Max becomes 7^2=5, then Min becomes 7^5=2.
                    item.MinCount = item.MinCount ^ item.MaxCount;
                    item.MaxCount = item.MinCount ^ item.MaxCount;
                    item.MinCount = item.MinCount ^ item.MaxCount;
                }
            }

            TGridTypeTbl = 阵容格子类型.Select(e => new TGridType(e)).ToDictionary(e => e.id);
            // Keyed by the wrapped row's data.ID, not by a field on the wrapper.
            TDungeonMapTbl = 副本地图.Select(e => new TDungeonMap(e)).ToDictionary(e => e.data.ID);
            for (int i = 0, max = 关卡信息.Count; i < max; ++i)
            {
                table_关卡信息 table = 关卡信息[i];
                table.Parse();
            }
            TDungeonsTbl = 关卡信息.ToDictionary(e => e.id);
            // The static maxCount takes the largest type value, and Max throws if 特殊副本类型相关 is
            // empty.
            table_特殊副本类型相关.maxCount = 特殊副本类型相关.Max(e => e.type);
            TSpecialDungeonsTbl = 特殊副本.ToDictionary(e => e.id);
            foreach (var item in TSpecialDungeonsTbl.Values)
                item.Parse();
            foreach (var item in 宝可梦星级加成)
                item.Parse();
            foreach (var item in 最高通关等级)
                item.Parse();
            foreach (var item in 机器人升级表)
                item.Parse();
            TElfStarUpTbl = 宝可梦星级加成.ToDictionary(e => e.level);
            TPVPComRewardTbl = new List<TPVPComReward>();
            for (int i = 0, max = 普通竞技场排名奖励.Count; i < max; i++)
            {
                var item = 普通竞技场排名奖励[i];
                // The rank text is parsed as an Item, and its type and count fields are reused as
                // the lower and upper rank bounds.
                Item range = item.rank.ToItem(';');
                int start = range.type;
                int end = range.count;
                TPVPComReward reward = new TPVPComReward();
                reward.minRank = start;
                reward.maxRank = end;
                // Each entry keeps both the parsed reward list and the raw reward string.
                reward.rewards = item.reward.ToItemList(itemSeparator1, itemSeparator2);
                reward.reward = item.reward;
                TPVPComRewardTbl.Add(reward);
            }
            TPlayerBadgeTbl = 角色徽章.Select(e => new TPlayerBadge(e)).ToDictionary(e => e.id);
            for (int i = 0, max = vip设置.Count; i < max; ++i)
                vip设置[i].Parse();
            TVipTbl = vip设置.ToDictionary(e => e.level);
            foreach (var item in 商店)
                item.Parse();
            // Every shop row is parsed, but rows with id 0 are left out of TShopTbl.
            TShopTbl = 商店.Where(e => e.id != 0).ToDictionary(e => e.id);
            TRedElfShopTbl = 神兽商店.Select(e => new TRedElfShop(e)).ToDictionary(e => e.id);
            for (int i = 0, max = 宝可梦品阶相关.Count; i < max; ++i)
                宝可梦品阶相关[i].price.ToItem(';');
            THuntTbl = 狩猎区.Select(e => new THunt(e)).ToList();
            TTowerTbl = 塔信息.ToDictionary(e => e.id);
            foreach (var item in TTowerTbl.Values)
                item.Parse();

            TengageTbl = 遭遇战.Select(e => new Tengage(e)).ToList();
            TRechargeTbl = 充值.Select(e => new TRecharge(e)).ToList();
            TRechargeIOSTbl = IOS充值.Select(e => new TRecharge(e)).ToList();
            TTowerShopTbl = 塔商城.Select(e => new TTowerShop(e)).ToDictionary(e => e.id);
            TQuestTbl = 任务.Select(e => new TQuest(e)).ToDictionary(e => e.id);
            TActiveRewardTbl = 任务活跃度奖励.Select(e => new TActiveReward(e)).ToDictionary(e => e.id);
            TGuildBossTbl = 公会boss.Select(e => new TGuildBoss(e)).ToDictionary(e => e.data.id);
            foreach (var item in 挂机神兽)
                item.Parse();
            TMapsLegendaryTbl = 挂机神兽.ToDictionary(e => e.id);
            foreach (var item in 签到)
                item.Parse();
            // A SortedDictionary keyed by open level, so iteration goes in ascending level order.
            TMagicShop = new SortedDictionary<int, List<table_神奇商店>>();
            foreach (var item in 神奇商店)
            {
                item.Parse();
                int openLv = item.OpenLv;
                // The list for a level is created the first time that level appears, and rows
                // sharing a level keep their source order.
                if (!TMagicShop.TryGetValue(openLv, out _)) TMagicShop[openLv] = new List<table_神奇商店>();
                TMagicShop[openLv].Add(item);
            }
            // Sign-in rows were parsed above and are grouped by month here; GroupBy keeps the
            // source order inside each month.
            THuoQianDaoTbl = 签到.GroupBy(e => e.month).ToDictionary(g => g.Key, g => g.ToList());
            TGashaponTbl = 扭蛋.Select(e => new TGashapon(e)).ToDictionary(e => e.id);
            // Several drop rows can share one ID, so each ID maps to an array of all its rows.
            TGashaponLootTbl = 扭蛋掉落.GroupBy(e => e.ID).ToDictionary(g => g.Key, g => g.ToArray());
            TLootTbl = 普通的掉落.GroupBy(e => e.ID).ToDictionary(g => g.Key, g => g.ToArray());
            TLootItemTbl = 使用道具的掉落.GroupBy(e => e.ID).ToDictionary(g => g.Key, g => g.ToArray());
            TFamLvTbl = 秘境层数.ToDictionary(e => e.id);
            foreach (var item in TFamLvTbl.Values)
                item.Parse();
            // maxLv equals the number of distinct layer ids, because the dictionary holds one row
            // per id.
            table_秘境层数.maxLv = TFamLvTbl.Values.Count;
            TPlayerEquipStrenTbl = 人物装备强化.Select(e => new TPlayerEquipStren(e)).ToDictionary(e => e.data.id);
            TPlayerEquipDevilTbl = 人物装备附魔.ToDictionary(e => e.id);
            TPlayerEquipRefineTbl = 人物装备精炼.Select(e => new TPlayerEquipRefine(e)).ToDictionary(e => e.data.id);

            TElfFollowGridTbl = 宝可梦跟随格子解锁.Select(e => new TElfFollowGrid(e)).ToList();
            // A static count copied from the list length, taken once the list is built.
            TElfFollowGrid.count = TElfFollowGridTbl.Count;
            TJihuomaTbl = 激活码奖励.Select(e => new TJihuoma(e)).ToDictionary(e => e.data.id);
            TTipsTbl = 走马灯小提示.ToDictionary(e => e.id);
            // The reward lists are assigned only when the constant text is non-empty; otherwise
            // the field keeps whatever value it already had.
            if (!string.IsNullOrEmpty(Constant.attentionReward))
                focusReward = Constant.attentionReward.ToItemList(itemSeparator1, itemSeparator2);
            if (!string.IsNullOrEmpty(Constant.inviteReward))
                shareReward = Constant.inviteReward.ToItemList(itemSeparator1, itemSeparator2);
            THuoInviteTbl = 邀请.Select(e => new THuoInvite(e)).ToDictionary(e => e.data.id);
            // Male names come first, and Union drops repeats, so a name that appears in both
            // columns or twice in one is listed once.
            Names = 随机名.Select(e => e.Male).Union(随机名.Select(e => e.Female)).ToList();
            TPlayerLvTbl = 角色等级.ToDictionary(e => e.level);
            TMiningCubeTbl = 挖矿块.ToDictionary(e => e.id);
            TMysteryShopTbl = 神秘商店.Select(e => new TMysteryShop(e)).ToDictionary(e => e.data.id);
            foreach (var item in 碎片互换)
                item.Parse();
            TDebrisSwapTbl = 碎片互换.ToDictionary(e => e.id);
            foreach (var item in 普通竞技场任务奖励)
                item.Parae();
            foreach (var item in 万能碎片兑换)
                item.Parse();
            foreach (var item in 神兽任务活动任务)
                item.Parse();
            foreach (var item in 精灵中心捕捉任务)
                item.Parse();
            // Keyed by Fdebris rather than id, after each row has been parsed.
            TOmnipotentDebrisTbl = 万能碎片兑换.ToDictionary(e => e.Fdebris);

            foreach (var item in 人物道具回收强化)
                item.Parse();
            TPlayerItemRecoverTbl = 人物道具回收强化.ToDictionary(e => e.id);
            TPlayerItemReExpTbl = 人物道具回收经验.ToDictionary(e => e.itemId);

            TGuildBuildingTbl = 公会建筑.Select(e => new TGuildBuilding(e)).ToList();
            TRankHonorLvTbl = 排位赛荣誉等级.Select(e => new TRankHonorLv(e)).ToDictionary(e => e.data.ID);
            foreach (var item in 排位赛赛区信息)
                item.Parse();
            foreach (var item in 宝可梦组合)
                item.Parse();
            foreach (var item in 在线领奖)
                item.Parse();
            foreach (var item in 宝可梦超进化加成)
                item.Parse();
            TREvolveUpTbl = 宝可梦超进化加成.ToDictionary(e => e.id);
            TRebornTb1 = 宠物重生.ToDictionary(e => e.id);
            TFurnitureTbl = 家具.ToDictionary(e => e.id);
            foreach (var item in 家具升级相关)
                item.Parse();
            foreach (var item in 神兽任务活动兑换商店)
                item.Parse();
            // Keyed by itemID first, then parsed through the dictionary values.
            TFurnitureMakeTbl = 制作商城家具.ToDictionary(e => e.itemID);
            foreach (var item in TFurnitureMakeTbl.Values)
                item.Parse();
            TFGashaponTbl = 家园寻宝搜神.ToDictionary(e => e.id);
            foreach (var item in TFGashaponTbl.Values)
                item.Parse();

            foreach (var item in 家园搜素)
                item.Parse();

            TEArtifactTbl = 神器.ToDictionary(e => e.id);
            foreach (var item in TEArtifactTbl.Values)
                item.Parse();
            // Artifact abilities are grouped into lists by type, so one type can hold many
            // entries.
            TEArtifactAbilityTbl = 神器特性.GroupBy(e => e.type).ToDictionary(e => e.Key, e => e.ToList());
            TEArtifactEtrAbilityTbl = 神器附加属性.GroupBy(e => e.type).ToDictionary(e => e.Key, e => e.ToList());
            foreach (var item in 神器升星相关)
                item.Parse();

            TPethatchTbl = 宠物孵化.ToDictionary(e => e.id);
            TPathatchGrid = 孵化格子.ToDictionary(e => e.id);
            foreach (var item in 宠物生蛋品质筛选)
                item.Parse();
            TbreedingQualityTbl = 宠物生蛋品质筛选.ToDictionary(e => e.id);
            TbreedingRandomTbl = 宠物随机蛋孵化.ToDictionary(e => e.id);
            TElfBanTbl = 宝可梦不可繁殖列表.ToDictionary(e => e.id);
            foreach (var item in 功能开放)
                item.Parse();

            foreach (var item in 战斗地铁随机事件)
                item.Parse();

            foreach (var item in 精灵中心)
                item.Parse();


            TBattleSubway = 战斗地铁.ToDictionary(e => e.ID);
            TPokemonCenter = 精灵中心.ToDictionary(e => e.ID);
            TMapsEvent = 挂机事件.ToDictionary(e => e.ID);
            // Built straight from the raw rows keyed by id, separately from TActiveRewardTbl,
            // which holds TActiveReward wrappers.
            TActiveReward = 任务活跃度奖励.ToDictionary(e => e.id);
            TFunctionopenTbl = 功能开放.ToDictionary(x => x.id);
            TFurnitureLv = 家具升级相关.ToDictionary(x => x.ID);
            // These helper parses run only after every table above has been assigned.
            ParseTGYMTbl();
            ParseTGYMStageInfoTbl();
            ParseGYMRewardTbl();
            ParseTPlayerLvRewardTbl();
            ParseTElfTalentTbl();
            ParseTElfTalentAbilityTbl();
            ParseTEquipTbl();
            ParseTEquipLvTbl();
            ParseTEquipExpTbl();
            ParseTEquipInitialTbl();
            ParseTEquipAttibuteTbl();
            ParseEventTable();

            // Each monster row is converted first and then grouped by DungeonsID, so a dungeon
            // maps to the list of all its monsters.
            TDungeonsMonstersTbl = 怪物能力.Select(e => ToTDungeonsMonsters(e)).GroupBy(e => e.DungeonsID).ToDictionary(g => g.Key, g => g.ToList());
            // Converts the stage rows already parsed above into a separate table from
            // TDungeonsTbl, also keyed by id.
            TDungeonTbl = 关卡信息.Select(e => ToTDungeon(e)).ToDictionary(e => e.id);
        }
    }
}
