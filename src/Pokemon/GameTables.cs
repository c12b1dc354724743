/*
 * Holds the game's configuration tables as static fields, both as plain row lists and as lookups
 * keyed by an integer, together with a few helpers that read them. GetItemType scans the ID分段表
 * list and GetTreasureID filters the 资源战 list, so those lists must be assigned before either
 * helper runs. The three random helpers, GetProbReward, GetGodmultiple and GetProbLootItem, read
 * only their arguments and the Random passed in, so callers control seeding and can replay a draw.
 * Nothing in the file assigns any field; each field stays null until it is set.
 */
#region U3D_AUTO_GENERATE
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;
//========================================static for game tables=============================================
#endregion

namespace Pokemon
{
    public static partial class GameTables
    {
		#region MutilConfig

		/// <summary>
		/// These four fields each hold a single object or a flat list, not a keyed table; every
		/// other field in the MutilConfig region maps an int key to rows.
		/// </summary>
		public static TConstants TConstants;
		public static Constant Constant;
		public static List<Item> focusReward;
		public static List<Item> shareReward;

		/// <summary>
		/// The keyed tables below give lookups by an int key. Where the value type matches a list
		/// in the SingleConfig region, such as table_宝可梦 in both TElfTbl and 宝可梦, the key and the
		/// list hold the same kind of row.
		/// </summary>
		public static Dictionary<int, table_宝可梦特性> TAbilityTbl;	//TAbility
		public static Dictionary<int, TGridType> TGridTypeTbl;	//TGridType
		public static Dictionary<int, TDungeonMap> TDungeonMapTbl;	//TDungeonMap
		public static Dictionary<int, table_关卡信息> TDungeonsTbl;	//TDungeons
        public static Dictionary<int, table_特殊副本> TSpecialDungeonsTbl;
		public static Dictionary<int, table_宝可梦> TElfTbl;	//TElf
		public static Dictionary<int, table_所有装备效果引用表> TEffectTbl;	//TEffect
		public static Dictionary<int, table_效果序号> TXiaoGuoTbl;	//TXiaoGuo
		public static Dictionary<int, table_宝可梦技能> TElfSkillTbl;	//TElfSkill
		public static Dictionary<int, table_宝可梦携带品> TElfBringTbl;	//TElfBring
		public static Dictionary<int, table_宝可梦星级加成> TElfStarUpTbl;	//TElfStarUp
		public static List<TPVPComReward> TPVPComRewardTbl;	//TPVPComReward
		public static Dictionary<int, table_道具> TItemTbl;	//TItem
		public static Dictionary<int, TPlayerBadge> TPlayerBadgeTbl;	//TPlayerBadge
		public static Dictionary<int, TPlayerRole> TPlayerRoleTbl;	//TPlayerRole
		public static Dictionary<int, table_vip设置> TVipTbl;	//TVip
		public static Dictionary<int, table_商店> TShopTbl;	//TShop
		/// <summary>
		/// Because this is a SortedDictionary, enumerating it yields the keys in ascending order.
		/// Each key maps to a list, so several 神奇商店 rows can share one key.
		/// </summary>
		public static SortedDictionary<int, List<table_神奇商店>> TMagicShop;	//TMagicShop
		public static Dictionary<int, TRedElfShop> TRedElfShopTbl;	//TRedElfShop
		public static List<THunt> THuntTbl;	//THunt
		public static Dictionary<int, table_塔信息> TTowerTbl;	//TTower
		public static List<Tengage> TengageTbl;	//Tengage
		public static List<TRecharge> TRechargeTbl;
        /// <summary>
        /// Holds the same TRecharge element type as TRechargeTbl but is a separate list, so code
        /// that reads one list does not see entries in the other.
        /// </summary>
        public static List<TRecharge> TRechargeIOSTbl;
		public static Dictionary<int, TTowerShop> TTowerShopTbl;	//TTowerShop
		public static Dictionary<int, TMysteryShop> TMysteryShopTbl;	//TMysteryShop
		public static Dictionary<int, TQuest> TQuestTbl;	//TQuest
		public static Dictionary<int, TActiveReward> TActiveRewardTbl;	//TActiveReward    任务活跃度的奖励
		public static Dictionary<int, TGuildBoss> TGuildBossTbl;	//TGuildBoss
		public static Dictionary<int, table_挂机神兽> TMapsLegendaryTbl;	//TMapsLegendary
		public static Dictionary<int, TMail> TMailTbl;	//TMail
		/// <summary>
		/// Each key maps to a list of 签到 rows rather than to one row, so a lookup must handle a
		/// list of any length.
		/// </summary>
		public static Dictionary<int, List<table_签到>> THuoQianDaoTbl;	//活动登录礼
		public static Dictionary<int, TGashapon> TGashaponTbl;
		public static Dictionary<int, table_秘境层数> TFamLvTbl;
		public static Dictionary<int, TPlayerEquipStren> TPlayerEquipStrenTbl;	//TPlayerEquipStren
		public static Dictionary<int, TPlayerEquipRefine> TPlayerEquipRefineTbl;	//TPlayerEquipRefine
		public static Dictionary<int, table_人物装备附魔> TPlayerEquipDevilTbl;	//TPlayerEquipDevil
		public static Dictionary<int, TPlayerOrna> TWingTbl;	//TWing
		public static Dictionary<int, TPlayerOrna> TOrnaTbl;	//TOrna
		public static List<TElfFollowGrid> TElfFollowGridTbl;	//TElfFollowGrid
		public static Dictionary<int, TJihuoma> TJihuomaTbl;	//TJihuoma
		public static Dictionary<int, THuoInvite> THuoInviteTbl;	//THuoInvite
        public static Dictionary<int, table_走马灯小提示> TTipsTbl;
		public static List<string> Names;	//Names
		public static Dictionary<int, table_角色等级> TPlayerLvTbl;	//TPlayerLv
		public static Dictionary<int, table_挖矿块> TMiningCubeTbl;	//TMiningCube
		public static Dictionary<int, table_碎片互换> TDebrisSwapTbl;	//TDebrisSwap
		public static Dictionary<int, table_万能碎片兑换> TOmnipotentDebrisTbl;	//TOmnipotentDebris
		public static Dictionary<int, table_人物道具回收强化> TPlayerItemRecoverTbl;	//TPlayerItemRecover
		public static Dictionary<int, table_人物道具回收经验> TPlayerItemReExpTbl;	//TPlayerItemReExp
		public static List<TGuildBuilding> TGuildBuildingTbl;	//TGuildBuilding
		public static Dictionary<int, TRankHonorLv> TRankHonorLvTbl;	//TRankHonorLv
		public static Dictionary<int, table_宝可梦超进化加成> TREvolveUpTbl;	//TREvolveUp
		public static Dictionary<int, table_宝可梦进阶> TRPmEvolveUpTbl;	//TRPmEvolveUp
		public static Dictionary<int, table_宠物重生> TRebornTb1;	//TRebornTb1
		public static Dictionary<int, table_家具> TFurnitureTbl;	//TFurniture
		public static Dictionary<int, table_制作商城家具> TFurnitureMakeTbl;	//TFurnitureMake
		public static Dictionary<int, table_家园寻宝搜神> TFGashaponTbl;	//TFGashapon
		public static Dictionary<int, table_神器> TEArtifactTbl;	//TEArtifact
		public static Dictionary<int, List<table_神器特性>> TEArtifactAbilityTbl;	//TEArtifactAbility
		public static Dictionary<int, List<table_神器附加属性>> TEArtifactEtrAbilityTbl;	//TEArtifactEtrAbility
		public static Dictionary<int, table_宠物孵化> TPethatchTbl;
		public static Dictionary<int, table_孵化格子> TPathatchGrid;
		public static Dictionary<int, table_功能开放> TFunctionopenTbl;	//TFunctionopen
		public static Dictionary<int, table_宠物生蛋品质筛选> TbreedingQualityTbl;	//TbreedingQuality
		public static Dictionary<int, table_宠物随机蛋孵化> TbreedingRandomTbl;
		public static Dictionary<int, table_宝可梦不可繁殖列表> TElfBanTbl;	//TElfBan
		/// <summary>
		/// These three loot tables map a key to an array of drop rows, so one key yields every drop
		/// row grouped under it.
		/// </summary>
		public static Dictionary<int, table_扭蛋掉落[]> TGashaponLootTbl;	//TGashaponLoot
		public static Dictionary<int, table_普通的掉落[]> TLootTbl;	//TLoot
		public static Dictionary<int, table_使用道具的掉落[]> TLootItemTbl;	//LootItem
		public static Dictionary<int, table_战斗地铁> TBattleSubway;
		public static Dictionary<int, table_精灵中心> TPokemonCenter;
		public static Dictionary<int, table_挂机抓宠> TMapsCatch;
		public static Dictionary<int, table_挂机道具> TMapsCatchItem;
		public static Dictionary<int, table_挂机事件> TMapsEvent;
		public static Dictionary<int, table_任务活跃度奖励> TActiveReward;
		public static Dictionary<int, table_家具升级相关> TFurnitureLv;
		/// <summary>
		/// Each key holds a list of monster entries, so a lookup returns all entries stored under
		/// that key, not just one.
		/// </summary>
		public static Dictionary<int, List<TDungeonsMonsters>> TDungeonsMonstersTbl;	//TDungeons
		public static Dictionary<int, TDungeon> TDungeonTbl;
		public static List<int> ZhongShengPets;	//中圣可分解宠物

        

       private static string confPath;

        /// <summary>
        /// A two-level string map: the outer key picks an inner dictionary, and the inner key picks
        /// the final string.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> _langs;

		#endregion

		#region SingleConfig

		/// <summary>
		/// Raw row lists, one per table, whose rows are kept in the order they were stored. The
		/// keyed tables in the region above use several of the same row types.
		/// </summary>
		public static List<table_精灵中心> 精灵中心;
		public static List<table_宝可梦特性> 宝可梦特性;
		public static List<table_活动配置> 活动配置;
		public static List<table_任务活跃度奖励> 任务活跃度奖励;
		public static List<table_宝可梦进阶> 宝可梦进阶;
		public static List<table_一键捕捉> 一键捕捉;
		public static List<table_公告> 公告;
		public static List<table_预约礼包> 预约礼包;
		public static List<table_克制属性> 克制属性;
		public static List<table_战斗地铁> 战斗地铁;
		public static List<table_战斗地铁随机事件> 战斗地铁随机事件;
		public static List<table_战斗地铁设置> 战斗地铁设置;
		public static List<table_开服大比拼> 开服大比拼;
		public static List<table_生蛋孵化> 生蛋孵化;
		public static List<table_宠物生蛋品质筛选> 宠物生蛋品质筛选;
		public static List<table_宠物随机蛋孵化> 宠物随机蛋孵化;
        public static List<table_元旦精灵> 元旦精灵;
		public static List<table_精灵大赛奖励> 精灵大赛奖励;
		public static List<table_最高通关等级> 最高通关等级;
		public static List<table_每日消费> 每日消费;
		public static List<table_每日送礼> 每日送礼;
		public static List<table_每日充值> 每日充值;
		public static List<table_钻石点金> 钻石点金;
		public static List<table_天降钻石> 天降钻石;
		public static List<table_碎片互换> 碎片互换;
        public static List<table_十连福利> 十连福利;
        public static List<table_钻石消费> 钻石消费;
		public static List<table_关卡自动> 关卡自动;
		public static List<table_副本地图> 副本地图;
		public static List<table_怪物能力> 怪物能力;
		public static List<table_关卡信息> 关卡信息;
		public static List<table_神器特性> 神器特性;
		public static List<table_神器附加属性> 神器附加属性;
		public static List<table_神器附加类型> 神器附加类型;
		public static List<table_神器升星相关> 神器升星相关;
		public static List<table_神器强化相关> 神器强化相关;
		public static List<table_神器> 神器;
		public static List<table_所有装备效果引用表> 所有装备效果引用表;
		public static List<table_宝可梦不可繁殖列表> 宝可梦不可繁殖列表;
		public static List<table_宝可梦携带品格子> 宝可梦携带品格子;
		public static List<table_宝可梦携带品> 宝可梦携带品;
		public static List<table_宝可梦组合> 宝可梦组合;
		public static List<table_宝可梦跟随格子解锁> 宝可梦跟随格子解锁;
		public static List<table_宝可梦助阵格子> 宝可梦助阵格子;
        public static List<table_宝可梦个体值> 宝可梦个体值;
		public static List<table_宝可梦等级> 宝可梦等级;
		public static List<table_宝可梦亲密度> 宝可梦亲密度;
		public static List<table_精灵三选一> 精灵三选一;
		public static List<table_宝可梦品阶相关> 宝可梦品阶相关;
		public static List<table_努力值升阶> 努力值升阶;
		public static List<table_宝可梦技能> 宝可梦技能;
		public static List<table_宝可梦星级改变> 宝可梦星级改变;
		public static List<table_宝可梦星级加成> 宝可梦星级加成;
		public static List<table_精灵特性类天赋> 精灵特性类天赋;
		public static List<table_精灵天赋> 精灵天赋;
		public static List<table_宝可梦性格> 宝可梦性格;
		public static List<table_宝可梦> 宝可梦;
		public static List<table_遭遇战> 遭遇战;
        public static List<table_元旦入口> 元旦入口;
		public static List<table_携带品成长属性> 携带品成长属性;
		public static List<table_携带品吞噬提供的经验值> 携带品吞噬提供的经验值;
		public static List<table_携带品初始属性> 携带品初始属性;
		public static List<table_携带品升级> 携带品升级;
		public static List<table_携带品总表> 携带品总表;
		public static List<table_天天充值> 天天充值;
		public static List<table_秘境层数> 秘境层数;
		public static List<table_秘境事件> 秘境事件;
		public static List<table_家园寻宝搜神> 家园寻宝搜神;
		public static List<table_家园扩建相关> 家园扩建相关;
		public static List<table_首充团购> 首充团购;
		public static List<table_闪光精灵> 闪光精灵;
		public static List<table_家园搜素> 家园搜素;
		public static List<table_功能开放> 功能开放;
		public static List<table_家具附加属性品质随机> 家具附加属性品质随机;
		public static List<table_家具附加属性类型随机> 家具附加属性类型随机;
		public static List<table_家具升级相关> 家具升级相关;
		public static List<table_制作商城家具> 制作商城家具;
		public static List<table_家具品相相关> 家具品相相关;
		public static List<table_家具> 家具;
		public static List<table_扭蛋掉落> 扭蛋掉落;
		public static List<table_扭蛋十连抽奖励> 扭蛋十连抽奖励;
		public static List<table_扭蛋> 扭蛋;
		public static List<table_GM好友帮助> GM好友帮助;
		public static List<table_神兽捕获> 神兽捕获;
		public static List<table_金蛋送礼> 金蛋送礼;
		public static List<table_阵容格子类型> 阵容格子类型;
		public static List<table_阵容格子加成> 阵容格子加成;
		public static List<table_公会boss> 公会boss;
		public static List<table_公会建筑> 公会建筑;
		public static List<table_公会日志> 公会日志;
		public static List<table_道馆名望等级以及收益> 道馆名望等级以及收益;
		public static List<table_道馆转盘奖励> 道馆转盘奖励;
		public static List<table_道馆规则> 道馆规则;
		public static List<table_道馆关卡信息> 道馆关卡信息;
		public static List<table_道馆表> 道馆表;
		public static List<table_万圣节> 万圣节;
		public static List<table_中秋集字> 中秋集字;
		public static List<table_狩猎区掉落> 狩猎区掉落;
		public static List<table_狩猎区> 狩猎区;
		public static List<table_成长计划> 成长计划;
		public static List<table_集字活动> 集字活动;
		public static List<table_消费大血拼> 消费大血拼;
		public static List<table_邀请> 邀请;
		public static List<table_一元礼包> 一元礼包;
		public static List<table_登录有礼> 登录有礼;
		public static List<table_签到> 签到;//新的活动表把这张表分为双倍活动，精灵聚宝，每日任务钥匙，成就钥匙，新活动钥匙, 4个钥匙的兑换由表（家具创建，确认死不改）
		public static List<table_首充礼包> 首充礼包;
		public static List<table_累计充值活动> 累计充值活动;
		public static List<table_神兽任务描述> 神兽任务描述;
		public static List<table_神兽任务活动兑换商店> 神兽任务活动兑换商店;
        public static List<table_神兽任务活动任务> 神兽任务活动任务;
        public static List<table_神兽降临> 神兽降临;
        public static List<table_七日登陆> 七日登陆;
        public static List<table_超级精灵> 超级精灵;
        public static List<table_VIP每日礼包> VIP每日礼包;
        public static List<table_月卡> 月卡;
        public static List<table_活动战斗> 活动战斗;
        public static List<table_终生卡> 终生卡;
        public static List<table_转盘活动> 转盘活动;
		/// <summary>
		/// GetItemType walks this list from the first row to the last and stops at the first range
		/// that contains the id. Row order therefore decides the result when ranges overlap.
		/// </summary>
		public static List<table_ID分段表> ID分段表;
		public static List<table_道具> 道具;
		public static List<table_激活码奖励> 激活码奖励;
		public static List<table_使用道具的掉落> 使用道具的掉落;
		public static List<table_普通的掉落> 普通的掉落;

		public static List<table_幸运转盘> 幸运转盘;
		public static List<table_等级活动2> 等级活动2;
		public static List<table_等级活动> 等级活动;
		public static List<table_神奇商店> 神奇商店;
		public static List<table_邮件表> 邮件表;
		public static List<table_财神兔> 财神兔;
		public static List<table_挂机道具> 挂机道具;
		public static List<table_挂机抓宠> 挂机抓宠;
		public static List<table_挂机事件> 挂机事件;
		public static List<table_挂机神兽> 挂机神兽;
        public static List<table_地图人物> 地图人物;
        #region 资源战&挖矿
        public static List<table_挖矿块生成> 挖矿块生成;
        public static List<table_挖矿块> 挖矿块;
        public static List<table_挖矿掉落> 挖矿掉落;
        public static List<table_资源战矿洞地图> 资源战矿洞地图;
        public static List<table_矿洞规则> 矿洞规则;
        public static List<table_矿洞> 矿洞;
        #endregion
		public static List<table_关卡奖励> 关卡奖励;
		public static List<table_月饼活动> 月饼活动;
		public static List<table_魔亚礼包> 魔亚礼包;
		public static List<table_神秘商店> 神秘商店;
		/// <summary>
		/// GetTreasureID filters this list by its Zone field and keeps the rows in list order.
		/// </summary>
		public static List<table_资源战> 资源战;
		public static List<table_万能碎片兑换> 万能碎片兑换;
		public static List<table_在线领奖> 在线领奖;
		public static List<table_开服竞赛> 开服竞赛;
		public static List<table_主角饰品> 主角饰品;
		public static List<table_面板> 面板;
		public static List<table_宠物繁殖表> 宠物繁殖表;
        public static List<table_孵化格子> 孵化格子;
        public static List<table_宠物孵化> 宠物孵化;
        public static List<table_宠物重生> 宠物重生;
		public static List<table_碎片商店表> 碎片商店表;
		public static List<table_角色徽章> 角色徽章;
		public static List<table_人物装备附魔> 人物装备附魔;
		public static List<table_人物装备精炼> 人物装备精炼;
		public static List<table_人物装备强化> 人物装备强化;
		public static List<table_人物道具回收强化> 人物道具回收强化;
		public static List<table_人物道具回收经验> 人物道具回收经验;
		public static List<table_等级奖励> 等级奖励;
		public static List<table_角色等级> 角色等级;
		public static List<table_人物角色> 人物角色;
		public static List<table_精灵中心捕捉任务范围> 精灵中心捕捉任务范围;
		public static List<table_精灵中心捕捉任务> 精灵中心捕捉任务;
		public static List<table_超值优惠礼包> 超值优惠礼包;
		public static List<table_至尊首充> 至尊首充;
		public static List<table_普通竞技场购买价格> 普通竞技场购买价格;
		public static List<table_普通竞技场匹配规则> 普通竞技场匹配规则;
		public static List<table_普通竞技场排名奖励> 普通竞技场排名奖励;
		public static List<table_普通竞技场机器人> 普通竞技场机器人;
		public static List<table_普通竞技场任务奖励> 普通竞技场任务奖励;
		public static List<table_竞技场精灵大师机器人> 竞技场精灵大师机器人;
		public static List<table_竞技场单挑之神排名奖励> 竞技场单挑之神排名奖励;
		public static List<table_任务> 任务;
		public static List<table_随机名新> 随机名新;
		public static List<table_随机名> 随机名;
		public static List<table_排位赛定级赛> 排位赛定级赛;
		public static List<table_排位赛荣誉等级> 排位赛荣誉等级;
		public static List<table_排位赛报名奖励预览> 排位赛报名奖励预览;
		public static List<table_排位赛赛区信息> 排位赛赛区信息;
		public static List<table_充值49元> 充值49元;
		public static List<table_充值双倍> 充值双倍;
		public static List<table_累冲精灵> 累冲精灵;
		public static List<table_IOS充值> IOS充值;
		public static List<table_充值> 充值;
		public static List<table_推荐阵容> 推荐阵容;
		public static List<table_神兽商店> 神兽商店;
		public static List<table_神兽特供商店> 神兽特供商店;
		public static List<table_碎片商店刷新表> 碎片商店刷新表;
		public static List<table_宝可梦超进化加成> 宝可梦超进化加成;
		public static List<table_风险评估> 风险评估;
		public static List<table_机器人升级表> 机器人升级表;
		public static List<table_七日竞赛> 七日竞赛;
		public static List<table_七日任务> 七日任务;
		public static List<table_商店类型> 商店类型;
		public static List<table_商店> 商店;
		public static List<table_公会个人科技> 公会个人科技;
		public static List<table_公会科技> 公会科技;
		public static List<table_特殊副本类型相关> 特殊副本类型相关;
		public static List<table_特殊副本> 特殊副本;  
		public static List<table_攻略> 攻略;
		public static List<table_变强> 变强;  
		public static List<table_碎片祈愿> 碎片祈愿;
		public static List<table_超级扭蛋> 超级扭蛋;
		public static List<table_挂机提示> 挂机提示;
        public static List<table_新手引导> 新手引导;
        public static List<table_回馈> 回馈;
        public static List<table_走马灯小提示> 走马灯小提示;
		public static List<table_称号> 称号;
		public static List<table_塔商城> 塔商城;
		public static List<table_塔信息> 塔信息;
		public static List<table_地图移动时间> 地图移动时间;
		public static List<table_新手强制引导> 新手强制引导;
		public static List<table_VIP等级奖励> VIP等级奖励;
		public static List<table_vip设置> vip设置;
		public static List<table_玩吧充值> 玩吧充值;
		public static List<table_玩吧礼包> 玩吧礼包;
		public static List<table_天气> 天气;
		public static List<table_主角翅膀> 主角翅膀;
		public static List<table_效果序号> 效果序号;
		public static List<table_元旦任务> 元旦任务;
		public static List<table_圆圆月饼> 圆圆月饼;
		
		#endregion

		#region 道馆


		//注意table_道馆表.ID也对应data中的ID
		public static Dictionary<int, table_道馆表> TGYMTbl;	//TGYM


		//注意table_道馆关卡信息.groupid也对应data中的ID
		public static Dictionary<int, table_道馆关卡信息> TGYMStageInfoTbl;	//TGYMStageInfo


        //table_道馆转盘奖励,每个组奖励数量不同,groupid,种类随机,概率随机
		public static Dictionary<int, List<TurntableItem>> TGYMRewardTbl;	//TGYMReward
		
		#endregion
        #region 携带品相关 equipTable
       
		private static Dictionary<int, table_携带品总表> TEquipTbl;	//根据携带品等级索引
		private static Dictionary<int, List<table_携带品初始属性>> TEquipInitialTbl;	//根据携带品等级索引
		/// <summary>
		/// The inner lists are indexed by position, so the order in which entries were added
		/// defines what each index means.
		/// </summary>
		private static Dictionary<int, List<List<EquipAttibuteGroupItem>>> TEquipAttributeByTypeTbl;	//根据属性种类索引，二维数组，第一维度是种类，第二维度是属性值，取组后可以用店的类型随机几条属性值出来
		private static Dictionary<int, table_携带品成长属性> TEquipAttributeByAttributeIdTbl;	//根据属性的ID索引，取出单个属性值的表格
		private static Dictionary<int, List<EquipLvItem>> TEquipLvTbl;	//根据艺高等级索引
		private static Dictionary<int, List<EquipExpItem>> TEquipExpTbl;	//根据携带品类型索引

		//角色也搞
		private static Dictionary<int, table_等级奖励> TPlayerLvRewardTbl;	
		

		#endregion
		#region 天赋
		public static Dictionary<int, List<table_精灵天赋>> TElfTalentTbl;
		public static Dictionary<int, table_精灵特性类天赋> TElfTalentAbilityTbl;
		#endregion
		/// <summary>
		/// Maps an item id to its category by finding the ID分段表 row whose range holds it. Several
		/// variant categories are folded into a broader one, so callers get a small set of values.
		/// An id that matches no row returns -1 cast to the enum rather than throwing.
		/// </summary>
		public static TID_ID分段表 GetItemType(int id)
		{
			// The count is read once before the loop, so the list must not change size while the
			// scan runs.
			var count = GameTables.ID分段表.Count;
			for (var index = 0; index < count; index++)
			{
				var tid = ID分段表[index];
				// Both bounds are inclusive, so an id equal to StartID or EndID matches that row.
				if (id >= tid.StartID && id <= tid.EndID)
				{
					// The category comes from the row's EndID, not from a separate column. A
					// range's end id must therefore equal its enum value. For example, a row
					// spanning 500..技能书 classifies id 500 as 技能书, which the switch then reports as
					// 道具.
					var id段 = (TID_ID分段表)tid.EndID;
					switch (id段)
					{
						case TID_ID分段表.闪光宝可梦:
						case TID_ID分段表.超进化宝可梦:
						case TID_ID分段表.第二次超进化宝可梦:
							return TID_ID分段表.宝可梦;
						case TID_ID分段表.新宝可梦碎片:
							return TID_ID分段表.宝可梦碎片;
						case TID_ID分段表.技能书:
							return TID_ID分段表.道具;
						default:
							return id段;
					}
				}
			}
			//容错返回错误值
			Log.Error("GetItemType:unkown type,id:{0}", id);
			// The caller gets -1 as the enum value and no exception. Code that switches on the
			// result must treat this value as not found.
			return (TID_ID分段表)(-1);
		}

		/// <summary>
		/// Rolls every entry on its own, so any number of entries can pay out at once, including
		/// none or all of them. prob acts as a percent. Next(0, 100) returns 0..99, so prob 30 wins
		/// on 30 of the 100 values, prob 100 or more always wins, and prob 0 or below never wins.
		/// </summary>
		public static List<Item> GetProbReward(List<ProbReward> items, Random rand)
		{
			// A new list is built on every call. An empty input, or a run where no roll wins,
			// returns an empty list, never null.
			var result = new List<Item>();
			for (int index = 0, count = items.Count; index < count; index++)
			{
				var item = items[index];
				var value = rand.Next(0, 100);
				if (value < item.prob)
				{
					// Each winning entry adds its own Item, so two entries with the same type
					// produce two separate Items that are not merged.
					var prize = new Item(item.type, item.count);
					result.Add(prize);
				}
			}
			return result;
		}

		//获取指定区域指定数量的资源地图
		public static List<int> GetTreasureID(int zone)
		{
            // Returns the ID of every 资源战 row whose Zone equals the argument, with no cap on how
            // many. A zone with no rows gives an empty list.
            return 资源战.Where(e => e.Zone == zone).Select(e => e.ID).ToList();
		}

		/// <summary>
		/// Picks one entry by weighted chance and returns its count. Here the type field holds the
		/// weight, not an item type. Only the chosen entry's count is returned.
		/// </summary>
		public static int GetGodmultiple(List<Item> items, Random random)
		{
			// LINQ's integer Sum uses checked arithmetic, so weights whose total exceeds
			// int.MaxValue throw an OverflowException before any draw happens.
			var sum = items.Sum(e => e.type);
			// The draw is 0..sum-1, because the upper bound of Next is exclusive and the lower
			// bound here is 0. With weights {2, 3} the sum is 5 and the draw is 0..4. Draws 0..1
			// pick the first entry and draws 2..4 pick the second.
			var value = random.Next(0, sum);
			// v is the running total of weights. An entry wins when the draw first falls below the
			// total that includes that entry.
			var v = 0;
			for (int index = 0, count = items.Count; index < count; index++)
			{
				var item = items[index];
				v += item.type;
				// Because the test is strict, an entry with weight 0 leaves v unchanged and can
				// never be the first to pass it. Zero-weight entries are therefore never picked.
				if (value < v)
				{
					return item.count;
				}
			}
			// With a sum of 0, including an empty list, Next(0, 0) returns 0 and no entry satisfies
			// 0 < 0, so this path returns 0. A sum below 0 makes Random.Next throw,
			// because maxValue is smaller than minValue. Zero is not a multiple any entry can
			// produce, so callers should check for it.
			Log.Debug("GetGodmultiple error");
			return 0;
		}

		/// <summary>
		/// Chooses exactly one entry by weighted chance, using prob as the weight, and returns a
		/// new Item holding that entry's type and count. GetProbReward instead treats each prob as
		/// its own percent roll.
		/// </summary>
		public static Item GetProbLootItem(List<ProbReward> items, System.Random rand)
		{
			int sum = items.Sum(e=>e.prob);
			// With weights {1, 4}, sum is 5 and val is 0..4. A val of 0 returns the first entry
			// and 1..4 return the second. An empty list gives a sum of 0, Next(0, 0) returns 0,
			// and the loop finds no winner. A negative sum makes Next throw.
			int val = rand.Next(0, sum);
			int v = 0;
			for (int index = 0, count = items.Count; index < count; index++)
			{
				var item = items[index];
				v += item.prob;
				if (val < v)
				{
					// A fresh Item is built, so changing the result does not affect the ProbReward
					// rows in the list.
					return new Item
					{
						type = item.type,
						count = item.count,
					};
				}
			}
			// The log line lists each entry as prob;type;count joined by |, then the total, the
			// draw and the final running total. This makes a failed draw traceable from the log
			// alone.
			Log.Error("GetProbLootItem:none,loot:{0},sum:{1},num:{2},value:{3}",
				string.Join("|", items.Select(e => string.Format("{0};{1};{2}", e.prob, e.type, e.count))), sum, val, v);
			// Callers receive null when no entry is chosen, for example from an empty list or
			// all-zero weights, and must check for it before use.
			return null;
		}
	}

}
