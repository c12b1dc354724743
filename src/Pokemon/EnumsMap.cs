namespace Pokemon
{
    #region EnumTyoe

    /// <summary>
    /// 道具状态
    /// </summary>
    public enum ItemState
    {
        /// <summary>
        /// No value is given, so the members count up from zero: New is 0 and Expired is 3.
        /// Reordering them changes every stored number.
        /// </summary>
        New,
        Modify,
        Valid,
        Expired
    }

    /// <summary>
    /// 邮件类型
    /// </summary> 
    public enum MailType
    {
        /// <summary>
        /// Numbering starts at 1, so a default MailType of 0 matches no named mail.
        /// </summary>
        一元礼包 = 1,
        首充礼包=2,
        首充双倍=3,
        月卡每日礼包 = 4,
        终生卡每日礼包 = 5,
        竞技场每日排名 = 6,
        
    }
    /// <summary>
    /// 对象种类
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// 钱
        /// </summary>
        Money = 1,
        /// <summary>
        /// 钻石
        /// </summary>
        Gem = 2,
        /// <summary>
        /// 经验池经验
        /// </summary>
		PoolExp = 3,
        /// <summary>
        /// 友情
        /// </summary>
        Friendship = 4,
        /// <summary>
        /// pvp积分
        /// </summary>
        PvPScore = 5,
        /// <summary>
        /// 妖精芯片币
        /// </summary>
        SpriteCoin = 6,
        /// <summary>
        /// 五位数id是Pcm
        /// </summary>
        Pms = 1000,
        /// <summary>
        /// 六位数id是PmChip
        /// </summary>
        PmChips = 2000,
        /// <summary>
        /// 八位
        /// </summary>
        PmBring=4000,
        /// <summary>
        /// 七位数id是Item
        /// </summary>
        Items = 10000,

        /// <summary>
        /// The two coin codes 19001 and 19003 lie above the Items base of 10000. Any range test
        /// that treats every value from 10000 upward as an item also catches them.
        /// </summary>
        TowerCoin = 19001,

        /// <summary>
        /// 公会币
        /// </summary>
        RankPvPCoin=19003,
    }
    #endregion
    
    /// <summary>
    /// 开放
    /// </summary>
    public enum OpenCompetitionType
    {
        /// <summary>
        /// 通关[X][XX]活动剧情
        /// </summary>
        NormalMissionLv = 1,
        /// <summary>
        /// 宝多拉之塔第[X]层
        /// </summary>
        TowerLv = 2,

        /// <summary>
        /// Conditions 4 and 5 repeat the kinds at 1 and 2 with their own codes, so each must be
        /// handled by its own value.
        /// </summary>
        BuildingDegree = 3,

        NormalMissionLv2 = 4,

        TowerLv2 = 5,

        FightValue = 6
    }

    /// <summary>
    /// 操作类型
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// Zero is the only value here without a billable action, so default(OperationType) reads
        /// as None.
        /// </summary>
        None = 0,

        进化 = 1,

        超进化 = 2,

        宝可梦升星 = 3,

        超进化进阶 = 4,

        徽章升级 = 5,

        购买成长计划 = 6,

        个体值培养 = 7,

        购买vip礼包 = 8,

        财神兔兔 = 9,

        创建公会 = 10,

        钻石捐献建筑 = 11,

        购买公会BOSS挑战 = 12,

        解锁孵化格子 = 13,

        解锁跟随格子 = 14,

        阵容升级 = 15,

        /// <summary>
        /// This shares the value 15 with 阵容升级, so the two names compare equal and a cast from 15 or
        /// a ToString call cannot tell them apart. Values above each Start marker (15, 25, 45, 70,
        /// 80, 110) form a block, so inserting members between markers must keep values inside
        /// their block.
        /// </summary>
        开扭蛋协议 = 15,

        普通抽取 = 16,

        高级单抽 = 17,

        高级十抽 = 18,

        友情抽取 = 20,

        携带品十抽 = 21,

        /// <summary>
        /// Shop refreshes sit at 26 to 32 and purchases at 46 to 52. The same shop keeps the same
        /// offset from each marker: 刷新学习机商店 is 25+1 and 购买学习机商店 is 45+1.
        /// </summary>
        RefreshShopStart = 25,

        刷新学习机商店 = 26,

        刷新公会商店 = 27,

        刷新竞技商店 = 28,

        刷新宠物商店 = 29,

        刷新特惠商店 = 30,

        刷新大赛商店 = 31 ,

        刷新道馆商店 = 32,

        /// <summary>
        /// Purchase codes follow the refresh codes 20 higher. 刷新道馆商店 = 32 pairs with 购买道馆商店 = 52.
        /// </summary>
        BuyShopItemStart = 45,

        购买学习机商店 = 46,

        购买公会商店 = 47,

        购买竞技商店 = 48,

        购买宠物商店 = 49,

        购买特惠商店 = 50,

        购买大赛商店 = 51,

        购买道馆商店 = 52,

        购买地底商店 = 66,

        玩家装备精炼 = 67,

        购买角色 = 68,

        /// <summary>
        /// The hunt zones are 71 to 73, one above this marker per zone tier.
        /// </summary>
        进入狩猎场 = 70,

        进入初级狩猎区 = 71,

        进入中级狩猎区 = 72,

        进入高级狩猎区 = 73,

        直接购买道具 = 76,

        转盘活动 = 77,

        /// <summary>
        /// Packs 1 to 5 map to 81 to 85, so pack n is this marker plus n.
        /// </summary>
        PremiumPacksStart = 80,

        超值优惠礼包1 = 81,

        超值优惠礼包2 = 82,

        超值优惠礼包3 = 83,

        超值优惠礼包4 = 84,

        超值优惠礼包5 = 85,

        天降钻石 = 90,

        普通竞技场刷新 = 91,

        购买普通竞技场次数 = 92,

        购买快速战斗 = 93,

        定点骰子 = 94,

        购买活动副本 = 95,

        购买战斗地铁 = 96,

        购买道馆重置次数 = 97,

        升级家园 = 98,

        制作家具 = 99,

        家具升级 = 100,

        制作神器 = 101,

        神器升星 = 102,

        /// <summary>
        /// Entries numbered from this marker leave the gap 113 to 120. 家园寻宝搜神11 is 110+11, so each
        /// suffix is its offset from the marker.
        /// </summary>
        FGashaponStart = 110,

        家园寻宝搜神1 = 111,

        家园寻宝搜神2 = 112,

        /// <summary>
        /// The suffix matches the offset from FGashaponStart: 11 gives 121 and 12 gives 122.
        /// </summary>
        家园寻宝搜神11 = 121,

        家园寻宝搜神12 = 122,

        神器重置 = 130,

        购买探索力 = 131,

        购买炸弹 = 132,

        系属性升级 = 133,

        刷新神秘商店 = 134,

        购买神秘商店物品 = 135,

        碎片互换 = 136,

        战斗地铁升级 = 137,

        公会科技 = 138,

        亲密度升级 = 139,

        金币捐献建筑 = 140,

        金蛋送礼 = 141,

        圆圆月饼喂养 = 142,

        炸弹挖矿 = 143,

        学习技能 = 144,

        努力值培养 = 145,

        使用道具 = 146,

        玩家装备强化 = 147,

        翅膀升级 = 148,

        饰品升级 = 149,

        狩猎区抓怪消耗 = 150,

        集字活动消耗 = 151,

        道具捐献建筑 = 152,

        万能碎片兑换 = 153,

        碎片兑换 = 154,

        道具回收经验 = 155,

        中秋集字活动 = 156,

        神器升级 = 157,

        性格培养 = 158,

        神兽商店兑换消耗 = 159,

        玩家装备附魔 = 160,

        道馆转盘 = 161,

        购买金币 = 162,

        改名 = 163,

        领取元旦精灵 = 164,

        宠物重生 = 165,

        幸运转盘 = 166,

        升级幸运转盘 = 167,

        购买幸运转盘 = 168,

        重置天赋 = 169,

        万能铃铛兑换 = 170,

        新携带品升级 = 171,

        宠物竞技场刷新 = 172,

        购买王座每日挑战次数 = 173,

        地图移动加速 = 174,

        挂机抓宠消耗精灵球 = 175,

        宝可梦天赋解锁消耗 = 176,

        资源站队伍解锁消耗 = 177,

        一键捕捉消耗 = 178,

        刷新碎片商店 = 179,

        购买宠物碎片 = 180,

        资源站冷却时间清除消耗 = 181,

        神兽任务兑换商店 = 182,

        超级扭蛋 = 183,

        努力值升阶 = 184,

        宝可梦升级 = 185,

        跨服精灵大赛刷新消耗 = 186,

        跨服精灵大赛购买次数消耗 = 187,

        公会碎片祈愿 = 188,

        补签 = 189,

        神兽商店兑换获得 = 190
    }

    /// <summary>
    /// 属性
    /// </summary>
    public enum PMType
    {
        /// <summary>
        /// The elemental types run 1 to 18. Values 50 and 60 lie outside that run, so a loop over 1
        /// to 18 skips them.
        /// </summary>
        一般 = 1,

        火 = 2,

        水 = 3,

        草 = 4,

        电 = 5,

        冰 = 6,

        格斗 = 7,

        毒 = 8,

        地面 = 9,

        飞行 = 10,

        超能 = 11,

        虫 = 12,

        岩石 = 13,

        幽灵 = 14,

        龙 = 15,

        钢 = 16,

        恶 = 17,

        妖精 = 18,

        /// <summary>
        /// This and 特殊 stand apart from the elemental run with their own high codes.
        /// </summary>
        普通 = 50,

        特殊 = 60
    }

    /// <summary>
    /// Several names share one value. RechargeMonth and Recharge9 are both 9, and 10 to 15 each
    /// have a numbered name and a descriptive name. Enum.ToString on such a value may return either
    /// name, so compare by value, not by name text.
    /// </summary>
    public enum Recharges
    {
        /// <summary>
        /// Values 16 to 19 and 44 to 55 have no member. Casting one of those numbers still gives a
        /// Recharges value, so check it with Enum.IsDefined where input comes from outside.
        /// </summary>
        Recharge1 = 1,
        Recharge2 = 2,
        Recharge3 = 3,
        Recharge4 = 4,
        Recharge5 = 5,
        Recharge6 = 6,
        Recharge7 = 7,
        Recharge8 = 8,
        Recharge9 = 9,
        /// <summary>
        /// This alias has the same value as Recharge9, so a switch cannot list both as separate
        /// cases.
        /// </summary>
        RechargeMonth = 9,
        Recharge10 = 10,
        RechargeSuper = 10,
        Recharge11 = 11,
        RechargeOneYuan = 11,

        Recharge12 = 12,
        RechargeRedElf = 12,

        Recharge13 = 13,
        RechargeDaily49 = 13,

        Recharge14 = 14,
        RechargeSuperElf = 14,

        Recharge15 = 15,
        RechargeAppointment = 15,

        /// <summary>
        /// The numbering jumps from 15 to 20 here.
        /// </summary>
        Recharge20 = 20,
        Recharge21 = 21,
        Recharge22 = 22,
        Recharge23 = 23,
        Recharge24 = 24,
        Recharge25 = 25,
        Recharge26 = 26,
        Recharge27 = 28,
        Recharge29 = 29,
        Recharge30 = 30,
        Recharge31 = 31,
        Recharge32 = 32,
        Recharge33 = 33,
        Recharge34 = 34,
        Recharge35 = 35,
        Recharge36 = 36,
        Recharge37 = 37,
        Recharge38 = 38,
        Recharge39 = 39,
        Recharge40 = 40,
        Recharge41 = 41,
        Recharge42 = 42,
        Recharge43 = 43,
        /// <summary>
        /// The numbering jumps from 43 to 56 here.
        /// </summary>
        Recharge56 = 56,
        Recharge57 = 57,
        Recharge58 = 58,
        Recharge59 = 59,
        Recharge60 = 60,
        Recharge61 = 61,
    }

    /// <summary>
    /// 记录类型
    /// </summary>
    public enum RecordType
    {
        /// <summary>
        /// 助战
        /// </summary>
        Assist = 1
    }

    /// <summary>
    /// 技能种类
    /// </summary>
    public enum SkillType
    {
        /// <summary>
        /// 物理攻击
        /// </summary>
        物理 = 0,

        /// <summary>
        /// 特殊攻击
        /// </summary>
        特殊 = 1,

        /// <summary>
        /// 变化攻击
        /// </summary>
        BF = 2,
    }

    /// <summary>
    /// 表示表格种类
    /// </summary>
    public enum TID_ID分段表
    {
        #region Region Tables

        /// <summary>
        /// 金币表
        /// </summary>
        金币 = 1,

        /// <summary>
        /// 钻石表
        /// </summary>
        钻石 = 2,

        /// <summary>
        /// 经验池经验表
        /// </summary>
		经验池经验 = 3,

        /// <summary>
        /// 友情点数表
        /// </summary>
        友情点数 = 4,

        /// <summary>
        /// 对战积分
        /// </summary>
        对战积分 = 5,

        /// <summary>
        /// 精灵币
        /// </summary>
        精灵币 = 6,

        /// <summary>
        /// 公会成员贡献
        /// </summary>
        公会成员贡献 = 7,

        /// <summary>
        /// 人物经验
        /// </summary>
        人物经验 = 8,

        /// <summary>
        /// 探索力
        /// </summary>
        探索力 = 9,

        /// <summary>
        /// VIP经验表
        /// </summary>
        VIP经验 = 10,

        /// <summary>
        /// 道馆经验
        /// </summary>
        道馆经验 = 11,

        /// <summary>
        /// 主角天赋点
        /// </summary>
        主角天赋点 = 12,

        /// <summary>
        /// 宝可梦表
        /// </summary>
        宝可梦 = 1999,

        /// <summary>
        /// 宝可梦碎片
        /// </summary>
        宝可梦碎片 = 2999,

        /// <summary>
        /// 宝可梦技能
        /// </summary>
        宝可梦技能 = 3999,

        /// <summary>
        /// 时装
        /// </summary>
        时装 = 5999,

        /// <summary>
        /// 称号
        /// </summary>
        称号 = 6999,

        /// <summary>
        /// 道具
        /// </summary>
        道具 = 29999,

        /// <summary>
        /// 翅膀
        /// </summary>
        翅膀 = 39999,

        /// <summary>
        /// 家具建筑
        /// </summary>
        家具建筑 = 40999,

        /// <summary>
        /// 神器
        /// </summary>
        神器 = 49999,

        /// <summary>
        /// 闪光宝可梦
        /// </summary>
        闪光宝可梦 = 299999,

        /// <summary>
        /// 超进化宝可梦
        /// </summary>
        超进化宝可梦 = 399999,

        /// <summary>
        /// 精灵蛋
        /// </summary>
        精灵蛋 = 499999,

        /// <summary>
        /// 第二次超进化宝可梦
        /// </summary>
        第二次超进化宝可梦 = 599999,

        /// <summary>
        /// 新宝可梦碎片
        /// </summary>
        新宝可梦碎片 = 699999,

        /// <summary>
        /// 携带品
        /// </summary>
        携带品 = 799999,

        /// <summary>
        /// 技能书
        /// </summary>
        技能书 = 900000
        #endregion
    }

    /// <summary>
    /// 赋予中野宝可梦的天赋类型
    /// </summary>
    public enum TalentType
    {
        /// <summary>
        /// 技能类
        /// </summary>
        Skill = 1,

        /// <summary>
        /// 种族属性类
        /// </summary>
        Ability = 2,

        /// <summary>
        /// 影响战斗类
        /// </summary>
        Effect = 3,
    }

    /// <summary>
    /// 目标
    /// </summary>
    public enum TargetType
    {
        /// <summary>
        /// 对方单体
        /// </summary>
        对方单体 = 1,

        /// <summary>
        /// 对方群体
        /// </summary>
        对方群体 = 2,

        /// <summary>
        /// 我方单体
        /// </summary>
        我方单体 = 3,

        /// <summary>
        /// 我方群体
        /// </summary>
        我方群体 = 4,

        /// <summary>
        /// 自身
        /// </summary>
        自身 = 5
    }

    /// <summary>
    /// 称号
    /// </summary>
    public enum TitleType
    {
        /// <summary>
        /// 等级
        /// </summary>
        BattleLevel = 1,
        /// <summary>
        /// 排名
        /// </summary>
        PvPRank,
        /// <summary>
        /// 战力
        /// </summary>
        FightValue,
        /// <summary>
        /// 收集宝可梦
        /// </summary>
        Collections,
        /// <summary>
        /// 层数
        /// </summary>
        Floor,
        /// <summary>
        /// vip等级
        /// </summary>
        Vip,
        /// <summary>
        /// 高级精灵
        /// </summary>
        OElfNum,
        /// <summary>
        /// 稀有精灵
        /// </summary>
        RElfNum,
        /// <summary>
        /// 好友
        /// </summary>
        Friends,
        /// <summary>
        /// 战斗登记
        /// </summary>
        MeetBattle,
        /// <summary>
        /// 地下王国
        /// </summary>
        Rift,
        /// <summary>
        /// 圣兽战排名
        /// </summary>
        RankLv,
        /// <summary>
        /// 挖矿
        /// </summary>
        Mining,
    }
 
}
