using System;
using System.Collections.Generic;
using Game;

namespace Pokemon
{
    /// <summary>
    /// A reward, cost or counter entry: an item type and a count. Table cells "type;count" parse
    /// into it (ExtMethods.ToItem).
    /// </summary>
    public class Item
    {
        public int type;
        public int count;

        public Item()
        {
        }

        public Item(int type, int count)
        {
            this.type = type;
            this.count = count;
        }

        /// <summary>
        /// Rows such as 机器人升级表.pmStarUp hold "level;star" pairs, so there the first value is
        /// read as a level. Not settable, so it is not serialized.
        /// </summary>
        public int level
        {
            get { return type; }
        }

        /// <summary>
        /// An item as the constants table writes it, "type;count" (Constant.LoadCSV calls this).
        /// </summary>
        public static Item Parse(string str)
        {
            return ExtMethods.ToItem(str, GameTables.itemSeparator1);
        }
    }

    #region 活动
    /// <summary>
    /// A running activity of a server, built from a t_activities row (ExtMethods.ToActivity).
    /// version is the row id, so player data stamped with it belongs to this run.
    /// </summary>
    public class Activity
    {
        public int type;
        public int version;
        public string name;
        public int sort;
        public int p0;
        public DateTime start;
        public DateTime end;
        public string content;
    }

    /// <summary>
    /// Activity types: the number in t_activities.type. Several names of the code stand for the
    /// same activity and share its number.
    /// </summary>
    public enum ActivityType
    {
        七日登陆 = 1,
        转盘活动 = 2,
        活动战斗 = 3,
        活动副本 = 活动战斗,
        PVE = 活动战斗,
        累计充值活动 = 4,
        累计充值 = 累计充值活动,
        累积充值 = 累计充值活动,
        钻石消费 = 5,
        闪光精灵 = 6,
        限购光明之翼 = 闪光精灵,
        超值优惠礼包 = 7,
        超值优惠 = 超值优惠礼包,
        超级精灵 = 8,
        超级精灵全球送 = 超级精灵,
        累冲精灵 = 9,
        预约礼包 = 10,
        Activity_Appointment = 预约礼包,
        每日送礼 = 11,
        Activity_TimingGift = 每日送礼,
        TIMING = 每日送礼,
        元旦精灵 = 12,
        双蛋活动 = 元旦精灵,

        一元礼包 = 100,
        一门冲水 = 一元礼包,
        Activity_Onereward = 一元礼包,
        首充礼包 = 101,
        超值月卡 = 102,
        终生卡 = 103,
        终身卡 = 终生卡,
        成长计划 = 105,
        神兽降临 = 106,
        单日钻石消费 = 107,
        DIAMOND = 单日钻石消费,
        单日充值 = 108,
        每日礼包 = 单日充值,
        ONEDAYRECHARGE = 单日充值,
        等级活动 = 109,
        开服冲冲冲 = 等级活动,
        专属49元豪礼 = 110,
        ONERECHARGE = 专属49元豪礼,
        Activity_MammonagainstRabbit = 111,
        集字活动 = 112,
        Activity_CollectWords = 集字活动,
        SUMMER = 集字活动,
        Activity_TenFiveHundredWelfare = 113,
        Activity_CaptureLogin = 114,
        FESLOGIN = Activity_CaptureLogin,
        金蛋送礼 = 115,
        Activity_GoldenEgg = 金蛋送礼,
        天降钻石 = 116,
        Activity_DayDownDiamond = 天降钻石,
        首充团购 = 117,
        Activity_FirstGroupon = 首充团购,
        firstGroupon = 首充团购,
        连续充值 = 首充团购,
        开服竞赛 = 118,
        OpenCompetition = 开服竞赛,
        中秋集字 = 119,
        Activity_ActivityMidfestival = 中秋集字,
        月饼活动 = 120,
        Activity_EatMoonCake = 月饼活动,
        中秋活动 = 月饼活动,
        圆圆月饼 = 121,
        Activity_YuanYuanMoonCake = 圆圆月饼,
        国庆活动 = 122,
        消费大拼 = 123,
        PokemonTreasure = 消费大拼,
        至尊首充 = 124,
        膜拜充值 = 至尊首充,
        Activity_NewSumRecharge = 至尊首充,
        天天充值 = 127,
        Activity_EveryDayHuoRecharge = 天天充值,
        WEEKEND = 天天充值,
        Actovoty_LuckyWheel = 131,
        元旦任务 = 132,
        YuandanReward = 元旦任务,
        YUANDAN_REWARD = 元旦任务,
        七日任务 = 133,
        Sevendays = 七日任务,
        sevendays = 七日任务,
        七日活动 = 七日任务,
        升级活动2 = 137,
        七日竞赛 = 138,
        SevenCompetition = 七日竞赛,
        SevenDayCompetition = 七日竞赛,
        SEVENDAY_COMPETITION = 七日竞赛,
        七天狂野 = 七日竞赛,
        // The gem-spending counters of GemSpendActivity, under the activity whose data
        // ClearEventInfo resets: diamondSpend (5), dailyDiamondSpend (107), consumption (123).
        ExpendDiamonds = 钻石消费,
        DailyDiamondExpend = 单日钻石消费,
        消费活动 = 消费大拼,
        // Each guards only UpdateYuandanRewardProgress, which acts only while 元旦任务 is open;
        // ClearEventInfo marks 132 as 元旦活动.
        Yuandan = 元旦任务,
        元旦活动 = 元旦任务,
        元旦元宵活动 = 元旦任务,
        元旦扭蛋 = 元旦任务,
        元旦活力无限 = 元旦任务,

        // Activities that keep no player state of their own.
        开服大比拼 = 201,
        BigCompete = 开服大比拼,
        RetRank = 202,
        Rank = 203,
        RankingList = 204,
        kpd = 213,
        CollectCardsOfNormalWeekend = 214,
        CollectCardsOfFestival = 215,
        _140730_追梦飞天之兔子报恩 = 216,
        七日兑换 = 217,
        七日直通车首周 = 218,
        二十周年活动道馆名望 = 219,
        列车预热 = 220,
        普通关卡集字 = 221,
        普通集字挂机掉宝 = 222,
        集字 = 223,
        集字2 = 224,
        等级战力 = 225,
    }

    /// <summary>
    /// The activity part of a player: counters kept by the player record (extra keys) and the
    /// per-activity state in eventInfo. A new ActivityInfo is the state of a player who has not
    /// taken part in anything yet.
    /// </summary>
    public class ActivityInfo
    {
        public List<AssistInfo> assisted = new List<AssistInfo>();
        public int assists;
        public List<int> collections = new List<int>();
        public List<int> dailyActive = new List<int>();
        public int dailyRecharge;
        public int friendPoint;
        public int monthCount;
        public DateTime monthEnd;
        public int oneYuanRecharge;
        public int recharged;
        public int superCard;
        public List<Item> recharges = new List<Item>();
        public List<int> vipItems = new List<int>();
        public List<ShopInfo> shops = new List<ShopInfo>();
        public FragmentsShopInfo fragShop = new FragmentsShopInfo();
        public ActivityExt ext = new ActivityExt();
        public EventInfo eventInfo = new EventInfo();
    }

    /// <summary>
    /// ActivityInfo.ext: the smaller daily counters of a player's activities.
    /// </summary>
    public class ActivityExt
    {
        public int guildBossBuyCount;
        public int focus;
        public int dShare;
        public int share;
        public int OneYuanDiamond;
        public List<int> shares = new List<int>();
        public List<int> cdKeyGift = new List<int>();
        public int signCount;
        public int signState;
        public DateTime shareCD;
        public FamInfo famInfo;
    }

    /// <summary>
    /// Per-activity player state; each part carries the version (activity id) it belongs to, and
    /// ClearEventInfo replaces a part when a new run of its activity starts.
    /// </summary>
    public class EventInfo
    {
        public ActivityBattle acBattle = new ActivityBattle();
        public SumRecharge sumRecharge = new SumRecharge();
        public DiamondSpend diamondSpend = new DiamondSpend();
        public DiamondSpend flashElf = new DiamondSpend();
        public DiamondSpend premiumPacks = new DiamondSpend();
        public ShenShou superElf = new ShenShou();
        public SumRecharge rechargeElf = new SumRecharge();
        public SumRecharge appointment = new SumRecharge();
        public Timing timing = new Timing();
        public SumRecharge christmasEve = new SumRecharge();
        public DailyDiamondSpend sevenLg = new DailyDiamondSpend();
        public MammonRabbit zp = new MammonRabbit();
        public Timing growthPlan = new Timing();
        public ShenShou shenShou = new ShenShou();
        public DailyDiamondSpend dailyDiamondSpend = new DailyDiamondSpend();
        public DailyDiamondSpend dailyRecharged = new DailyDiamondSpend();
        public Timing playerLvReach = new Timing();
        public DailyDiamondSpend dailyRechargeGift = new DailyDiamondSpend();
        public MammonRabbit mammonRabbit = new MammonRabbit();
        public HuoMidfestival collent = new HuoMidfestival();
        public Decennium tdecennium = new Decennium();
        public FesLogin fesLogin = new FesLogin();
        public GoldenEggs goldenEggs = new GoldenEggs();
        public DrawDiamond drawDiamond = new DrawDiamond();
        public FirstGroupon firstGroupon = new FirstGroupon();
        public OpenCompetitionInfo openCompetition = new OpenCompetitionInfo();
        public HuoMidfestival thuoMidfestival = new HuoMidfestival();
        public MoonCake tmoonCake = new MoonCake();
        public Yuanyuan tyuanyuan = new Yuanyuan();
        public GuoQing guoqing = new GuoQing();
        public Consumption consumption = new Consumption();
        public PrimeCharge primeCharge = new PrimeCharge();
        public Everyday everyday = new Everyday();
        public LuckZhuanPan luckZhuanPan = new LuckZhuanPan();
        public YuandanReward yuandanReward = new YuandanReward();
        public Sevendays sevendays = new Sevendays();
        public Timing lvAc2 = new Timing();
        public int lvReward;
        public SevenDayCompetition sevendayCompetition = new SevenDayCompetition();
    }

    /// <summary>
    /// 活动战斗: aBBC the boss fights bought today, aBUC the boss fights left.
    /// </summary>
    public class ActivityBattle
    {
        public int version;
        public int aBBC;
        public int aBUC;
    }

    /// <summary>
    /// An amount counted during a run, and the reward ids taken.
    /// </summary>
    public class DailyDiamondSpend
    {
        public int version;
        public int spend;
        public List<int> states = new List<int>();
    }

    /// <summary>
    /// An amount counted during a run, and the rewards taken (type = reward id, count = target).
    /// </summary>
    public class DiamondSpend
    {
        public int version;
        public int spent;
        public List<Item> states = new List<Item>();
    }

    /// <summary>
    /// 天降钻石: the qualifying recharges and the draws made.
    /// </summary>
    public class DrawDiamond
    {
        public int version;
        public int charge;
        public int chargeCount;
        public int drew;
    }

    /// <summary>
    /// 天天充值: the recharge of the run and of the day, the day's qualifying amount (record), the
    /// days that qualified (number) and the rewards taken.
    /// </summary>
    public class Everyday
    {
        public int version;
        public int sumRecharge;
        public int everyRecharge;
        public int record;
        public int number;
        public List<int> receive = new List<int>();
    }

    /// <summary>
    /// 登录有礼: the login days counted and the days whose reward is taken.
    /// </summary>
    public class FesLogin
    {
        public int version;
        public int days;
        public List<int> states = new List<int>();
    }

    public class FirstGroupon
    {
        public int version;
        public int recharge;
        public List<int> states = new List<int>();
    }

    public class GoldenEggs
    {
        public int version;
        public List<GoldenEggsItem> items = new List<GoldenEggsItem>();
    }

    /// <summary>
    /// One golden egg (or one 元旦任务 reward state): state 0 closed, 1 opened with item not taken,
    /// 2 taken.
    /// </summary>
    public class GoldenEggsItem
    {
        public int state;
        public Item item;
    }

    public class GuoQing
    {
        public int version;
        public List<Item> GuoQingrecharge = new List<Item>();
    }

    /// <summary>
    /// 集字 / 中秋集字: the words collected so far.
    /// </summary>
    public class HuoMidfestival
    {
        public int version;
        public List<Item> collents = new List<Item>();
    }

    /// <summary>
    /// 十连福利: the ten-draws counted and the tiers already taken.
    /// </summary>
    public class Decennium
    {
        public int version;
        public int number;
        public List<int> states = new List<int>();
    }

    public class OpenCompetitionInfo
    {
        public int version;
        public List<OpenCompetitionItem> items = new List<OpenCompetitionItem>();
    }

    /// <summary>
    /// 消费大拼: the amount spent during the run.
    /// </summary>
    public class Consumption
    {
        public int version;
        public int amount;
    }

    /// <summary>
    /// 幸运转盘: wheel level and experience, the score to spend in its store, and the store
    /// purchases (type = goods index, count = bought).
    /// </summary>
    public class LuckZhuanPan
    {
        public int version;
        public int lv;
        public int exp;
        public int score;
        public List<Item> states = new List<Item>();
    }
    #endregion

    #region 战斗
    /// <summary>
    /// One client-side battle action sent with EndBattle; the server keeps no part of it.
    /// </summary>
    public class BattleOperation
    {
    }

    public class BattleStartParam
    {
    }

    public class BattleEndRet
    {
        public bool win;
        public int exp;
        public int gold;
        public int levelId;
        public DateTime levelTime;
        public List<Item> items = new List<Item>();
        public List<PmInfoData> pokemons = new List<PmInfoData>();
        public List<NewEquipInfo> newEquips = new List<NewEquipInfo>();
        public List<PmIncubation> newEgg = new List<PmIncubation>();
    }

    /// <summary>
    /// The battle progress of a player: tower, gym, special dungeons and battle subway (one
    /// entry per line, id = line * 1000 + stage).
    /// </summary>
    public class BattleProgress
    {
        public int towerLv;
        public int maxTowerLv;
        public int towerCount;
        public int towerBackCount;
        public int dailyTowerBuyCount;
        public int gmHelped;
        public PlayerGYMInfoData gymInfo;
        public SpecialBattleData special;
        public List<PmIncubation> BattleSubway = new List<PmIncubation>();
    }

    public class BattleStartRet
    {
        public int status;
        public PlayerDetail mine;
        public PlayerDetail their;
    }

    /// <summary>
    /// What a started mine battle needs when it ends (the typo in the name is the callers').
    /// </summary>
    public class BattleStartReconrd
    {
        public int status;
        public int mineTeamId;
        public PlayerKey player;
        public Treasure treasure;
        public TreasurePlayer treasurePlayer;
    }

    public class BattleSubwayRet
    {
        public GetMailItemRet gets;
        public List<PmIncubation> info;
    }

    public class BuyBattleSubwayRet
    {
    }

    public class EndBattleSubwayRet
    {
    }

    public class LevelInfo
    {
        public PlayerKey key;
        public int bestLevel;
        public int fightValue;
        public List<PmInfoData> pms;
    }

    public class LevelDataRet
    {
        public int level;
        public int fightValue;
        public PlayerDetail player;
    }

    public class GymInfo
    {
        public int id;
        public int mission;
        public PlayerDetail bossInfo;
    }

    public class GYMProgress
    {
        public int id;
        public int mission;
    }

    public class GymTeamInfo
    {
        public int id;
        public List<int> pokemonList = new List<int>();
        public List<int> hpState = new List<int>();
    }

    public class BuyGYMBattleRet
    {
        public int price;
        public PlayerGYMInfo info;
    }

    /// <summary>
    /// The daily count of one special-dungeon type: fights used, bought, and recovered over time
    /// (reusable of them still to use; time is when recovery last counted).
    /// </summary>
    public class CountItem
    {
        public int used;
        public int bought;
        public int recovered;
        public int reusable;
        public DateTime time;
    }

    /// <summary>
    /// A cross-server contest report: who attacked whom, the outcome and the score change.
    /// </summary>
    public class BattleReport
    {
        public int id;
        public PlayerInfo attack;
        public PlayerInfo defend;
        public int repotType;
        public int change;

        public BattleReport()
        {
        }

        public BattleReport(int id, PlayerInfo attack, PlayerInfo defend, int repotType, int change)
        {
            this.id = id;
            this.attack = attack;
            this.defend = defend;
            this.repotType = repotType;
            this.change = change;
        }
    }

    /// <summary>
    /// Pushed to a contest player whose score another player's fight changed.
    /// </summary>
    public class CrossServerElfContestNotify
    {
        public int integral;
        public BattleReport report;
    }
    #endregion

    #region 奖励与商店
    public class GetMailItemRet
    {
        public List<Item> items = new List<Item>();
        public List<PmInfoData> pokemons = new List<PmInfoData>();
        public List<NewEquipInfo> newEquips = new List<NewEquipInfo>();
        public List<PmIncubation> newEgg = new List<PmIncubation>();
    }

    public class BuyShopItemRet
    {
        public List<Item> costs;
        public GetMailItemRet gets;
    }

    public class BuyShopItemResult
    {
        public List<Item> costs;
        public GetMailItemRet gets;
        public List<ShopInfo> data;
    }

    public class DrawTurntableRet
    {
        public int id;
        public List<Item> costs;
        public GetMailItemRet gets;
    }

    public class LuckZhuanPanRet
    {
        public int id;
        public List<Item> costs;
        public GetMailItemRet gets;
        public LuckZhuanPan data;
    }

    public class GashaponInfo
    {
        public int id;
        public int count;
        public int remainCount;
        public DateTime time;
        public List<int> pmids = new List<int>();
    }

    public class GashaponRet
    {
        public Item price;
        public GashaponInfo gashaponInfo;
        public List<Item> items = new List<Item>();
        public List<PmInfoData> pokemons = new List<PmInfoData>();
        public List<NewEquipInfo> newEquips = new List<NewEquipInfo>();
        public List<PmIncubation> newEgg = new List<PmIncubation>();
        public Decennium tenGetGift;
    }

    public class FragmentsShopInfo
    {
        public int count;
        public DateTime time;
        public List<Item> items = new List<Item>();
    }

    public class GetSumRechargeRet
    {
        public SumRecharge data;
        public GetMailItemRet get;
    }

    public class GetSevendaysRewardRet
    {
        public Sevendays data;
        public GetMailItemRet get;
    }

    public class GetYuandanRewardRet
    {
        public YuandanReward data;
        public GetMailItemRet get;
    }

    public class DigMiningRet
    {
        public bool result;
        public List<Item> items;
    }
    #endregion

    #region 精灵、装备、家园
    /// <summary>
    /// Attribute bonuses of equipment, furniture, artifacts and the like; the *Per fields are
    /// fractions (0.1 = +10%), the others flat values.
    /// </summary>
    public class EquipAttributeAdd
    {
        public double hp;
        public double hpPer;
        public double atk;
        public double atkPer;
        public double def;
        public double defPer;
        public double atkSp;
        public double atkSpPer;
        public double defSp;
        public double defSpPer;
        public double spe;
        public double spePer;
        public double hit;
        public double evade;
        public double critChance;
        public double critDamage;
        public double damageUpPer;
        public double damageDownPer;
        public double generalSkill;
        public double fireSkill;
        public double waterSkill;
        public double grassSkill;
        public double electricSkill;
        public double iceSkill;
        public double grappleSkill;
        public double poisonSkill;
        public double groundSkill;
        public double flightSkill;
        public double superSkill;
        public double insectSkill;
        public double rockSkill;
        public double ghostSkill;
        public double dragonSkill;
        public double evilSkill;
        public double steelSkill;
        public double demonSkill;

        /// <summary>
        /// Adds these bonuses into total.
        /// </summary>
        public void Add(ref EquipAttributeAdd total)
        {
            GameTables.addAttribute(total, this);
        }

        public EquipAttributeAdd Clone()
        {
            return (EquipAttributeAdd)MemberwiseClone();
        }
    }

    public class ArtifactInfoData
    {
        public int id;
        public int type;
        public int seed;
        public int level;
        public int star;
        public int exp;
        public int ability;
        public List<int> exts;
        /// <summary>
        /// Id of the pet that carries it, 0 for none.
        /// </summary>
        public int equip;
        public List<PmInfoData> pets = new List<PmInfoData>();
    }

    public class FurnitureInfoData
    {
        public int id;
        public int type;
        public int seed;
        public int level;
        public int quality;
        public int extId;
        public int extNum;
        public int placed;
        public int posX;
        public int posY;
    }

    /// <summary>
    /// Where a team pet stands: pet id, its grid (1-9), its slot index and its pet type.
    /// </summary>
    public class GridConfig
    {
        public int id;
        public int grid;
        public int index;
        public int pet;
    }

    public class LearnTalentRet
    {
        public int id;
        public List<bool> isUnlock;
        public List<int> gift;
        public List<int> giftSkill;
        public List<Item> giftAbility;
        public List<int> giftEquip;
    }

    /// <summary>
    /// A player's 精灵中心 gift: progress -2 taken (one-time), -1/-3/-4 waiting states, above 0
    /// the accumulated claims of a timed gift; restoreTime is when accumulation restarted.
    /// </summary>
    public class ELFBagDB
    {
        public int id;
        public int progress;
        public DateTime restoreTime;
    }

    public class ELFBagRet
    {
        public int id;
        public int type;
        public int limit;
        public int progress;
        public DateTime restoreTime;
        public DateTime startTime;
        public DateTime endTime;
        public List<Item> reward;
    }

    /// <summary>
    /// A server's 精灵中心 capture task: the pets it asks for and when they were drawn.
    /// </summary>
    public class ElfTaskInfo
    {
        public int sid;
        public int id;
        public List<int> pmids;
        public DateTime lastTime;
    }

    public class ElfTaskRet
    {
        public int taskId;
        public List<int> pmids;
        public DateTime lastTime;
    }

    /// <summary>
    /// A pet of a hunting ground, its difficulty row and that row's weight.
    /// </summary>
    public class HuntData
    {
        public int pokemonId;
        public int getDifficulty;
        public double weight;
    }

    public class AllHuntData
    {
        public int id;
        public List<HuntData> hunts;
    }

    public class AllWorldTreasure
    {
        public int mapId;
        public List<Treasure> treasures = new List<Treasure>();

        public AllWorldTreasure()
        {
        }

        public AllWorldTreasure(int mapId, Treasure treasure)
        {
            this.mapId = mapId;
            treasures.Add(treasure);
        }
    }

    public class FamInfo
    {
        public int lv;
        public int maxLv;
        public int count;
        public int buyCount;
        public List<FamLvInfo> levels = new List<FamLvInfo>();
    }

    /// <summary>
    /// The current 秘境 floor: its event track, the position on it and the hp left.
    /// </summary>
    public class FamLvInfo
    {
        public int lv;
        public List<int> events;
        public int index;
        public int hp;
    }

    public class BeastQuestProgress
    {
        public int bGashaponCount;
        public int bEquip1Score;
        public int bEquip2Score;
        public int bEquip3Score;
        public int bEquip4Score;
        public int bEquip5Score;
        public int bEquipSumScore;
        public int bBlueCount;
        public int bPurpleCount;
        public int bOrangeCount;
        public int bRedCount;
        public int bEvoPurpleScore;
        public int bEvoOrangeScore;
        public int bEvoRedScore;
        public int bEvoSumScore;
        public int bIvFreshCount;
        public int bArtifactScore;
    }

    /// <summary>
    /// A server's 神兽 exchange shop (week of the shop, items) and task week.
    /// </summary>
    public class BeastTaskInfo
    {
        public int sid;
        public int week;
        public int taskWeek;
        public DateTime freshTime;
        public List<Item> items;
    }

    public class BeastTaskRet
    {
        public int week;
        public int taskWeek;
        public DateTime time;
        public List<Item> items;
        public List<Quest> quest;
    }

    public class CrossServerElfContestRet
    {
        public int count;
        public int integral;
        public int winCount;
        public List<PlayerDetail> matchPlayer;
        public List<BattleReport> report;
    }

    /// <summary>
    /// Cross-server mail groups (IPokemonCrossServerNotify.OnNewMail).
    /// </summary>
    public enum CrossServerMailType
    {
        All = 0,
        ARENA = 1,
    }
    #endregion

    #region 好友
    public class AssistInfo
    {
        public PlayerKey fkey;
        public int assists;
    }

    /// <summary>
    /// A friend: the friend's player info and the pet lent for assists.
    /// </summary>
    public class FriendInfo : PlayerInfo
    {
        public PmInfoData assist;

        public FriendInfo()
        {
        }

        public FriendInfo(PlayerInfo info, PmInfoData assist)
        {
            foreach (var field in typeof(PlayerInfo).GetFields())
                field.SetValue(this, field.GetValue(info));
            this.assist = assist;
        }
    }

    public class FriendCommentRet
    {
        public List<PlayerInfo> commends;
        public DateTime lastCommend;
    }
    #endregion

    #region 排行与竞技
    public class GetRankListRet
    {
        public List<PlayerRankData> ranks;
        public PlayerDetail first;
    }

    public class GetPvPInfoRet
    {
        public PvpInfoDatas pvpInfos;
        public List<PvpCompetitorInfo> rivals;
        public List<PvpCompetitorInfo> petRivals;
    }
    #endregion

    #region 公会
    public enum GuildBuildingType
    {
    }

    public enum GuildPositionType
    {
        Default = 0,
        Leader = 1,
        Assist = 2,
        Members = 3,
        Master = Leader,
        Vice = Assist,
    }

    public enum DonateType
    {
        道具 = 1,
        金币 = 2,
        钻石 = 3,
    }

    public class GuildBaseInfo
    {
        public int id;
        public string name;
        public int icon;
        public string notice;
        public string declaration;
        public string chairmanName;
        public List<PlayerKey> memberList;
        public List<GuildBuildingInfo> buildingList;
        public List<GuildDonate> donate;
    }

    public class GuildMemberInfo
    {
        public PlayerInfo playerInfo;
        public GuildPositionType position;
        public int contributionValue;
        public int dailyContributionValue;
        public DateTime time;
    }

    public class GuildBuildingInfo
    {
        public GuildBuildingType type;
        public int degree;
    }

    public class GuildBossInfo
    {
        public int bossId;
        public PlayerInfo playerInfo;
        public List<double> bossHpPercent;
        public List<PlayerRankData> attackRank;
    }

    /// <summary>
    /// A member's donation request: what is asked, how many are still wanted, and who gave.
    /// </summary>
    public class GuildDonate
    {
        public PlayerKey player;
        public Item demandItem;
        public int quantity;
        public DateTime startTime;
        public List<PlayerKey> donatePlayer;
    }

    public class GuildJournal
    {
        public int type;
        public DateTime time;
        public string[] pas;
    }

    /// <summary>
    /// Guild and member sciences with the member's donation counts (type = science, count = uses).
    /// </summary>
    public class GuildScience
    {
        public List<ScienceInfo> gSciences;
        public List<ScienceInfo> mSciences;
        public List<Item> gCount;
        public List<Item> mCount;
    }

    public class DonateScienceRet
    {
        public Item price;
        public ScienceInfo science;
    }

    public class LeavePokemonInfo
    {
        public int pokemonId;
        public DateTime leaveTime;
    }
    #endregion

    #region 登录
    public class LoginResult
    {
        public DateTime now;
        public PlayerInfo playerInfo;
        public List<PmInfoData> pmList;
        public TeamConfig team;
        public List<Item> items;
        public List<Item> equips;
        public List<NewEquipInfo> newEquips;
        public Extension ext;
        public ActivityInfo activityInfo;
        public PvpInfoDatas pvpData;
        public List<MailItem> mails;
        public List<Message> cachedMsgs;
        public List<FriendInfo> friends;
        public List<PlayerInfo> friendNotices;
        public List<PlayerInfo> iAssist;
        public List<Quest> dailyQuests;
        public List<Quest> wizardQuests;
        public List<Quest> achieveQuests;
        public List<Quest> missionQuests;
        public MysteryShopInfo MagicShopDataRet;
        public MysteryShopInfo BeastShopData;
        public MyGuildInfo myGuildInfo;
        public List<SystemNotice> systemNotices;
        public int autoDigCount;
        public DateTime autoDigStart;
        public TDungeon dungeon;
        public List<TDungeonsMonsters> monsters;
        public MyHomeInfo home;
        public BattleProgress battleProgress;
        public SystemEventData sEventData;
        public CrossServerElfContestRet CrossServerElfContest;
        public int banType;
        public string banReason;
        public DateTime releaseTime;
    }

    /// <summary>
    /// The player's extension record (extra key "ext"): map and dungeon progress, daily counters
    /// (reset each day), hatching, on-hook state, shops and gift bags.
    /// </summary>
    public class Extension
    {
        public int levelId;
        public DateTime levelTime;
        public int mapId;
        public int fights;
        public int expPool;
        public DateTime lastExp;
        public DateTime getTime;
        public int roleCTime;
        public int firstPokemon;
        public int fOpenId;
        public int maxFightValue;
        public int jjc3;
        public int gotFailed;
        public bool isInitPmStar;
        public bool isChangeBeast;
        public int[] elfNums;
        public int[] isRefresh;
        public int[] ChallengeRewardCount;
        public List<GashaponInfo> gashapon = new List<GashaponInfo>();
        public List<int> GashaponBag = new List<int>();
        public List<PmIncubation> incubations = new List<PmIncubation>();
        public List<PmIncubationgrid> incubationgrids = new List<PmIncubationgrid>();
        public PmMart mart = new PmMart();
        public DateTime lastfollowTime;
        public List<OnHookPmStatus> onHookPms = new List<OnHookPmStatus>();
        public List<Item> items = new List<Item>();
        public List<MythicalInfo> mythicalAnimal = new List<MythicalInfo>();
        public int legendaryId;
        public int legendaryMap;
        public DateTime legendaryTime;
        public int currentLegendaryId;
        public MapRecord MapInfoData;
        public SignData sign = new SignData();
        public List<int> vipGift = new List<int>();
        public List<int> dVipGift = new List<int>();
        public List<int> pvpReward = new List<int>();
        public List<PlayerGiftBag> ALLGiftBag = new List<PlayerGiftBag>();
        public MysteryShopInfo MagicShopData;
        public MysteryShopInfo BeastShopData;
        public List<int> beastCountLimit;
        public DateTime beastRefreshTime;
        public List<int> ElfTaskState;
        public bool ElfTaskRefreshState;
        public DateTime lastCommend;
        public int getOnline;
        public DateTime lastGetOnline;
        // Daily counters.
        public int quickBattleCount;
        public int quickBattleBuyCount;
        public int debrisSwap;
        public int itemReCount;
        public int dpms;
        public int ditems;
        public int dEngagedCount;
        public int dIVCount;
        public int buyBombCount;
        public int buyTansuoliCount;
        public int buyGodCount;
        public int universalBell;
    }

    /// <summary>
    /// 签到: the month of the record, the days signed in it, and the make-up signs bought today.
    /// </summary>
    public class SignData
    {
        public int month;
        public int day;
        public int limitCount;
    }
    #endregion

    #region 游戏枚举
    /// <summary>
    /// Ids of the currencies and some item kinds (item type of a reward).
    /// </summary>
    public enum ItemType
    {
        Money = 1,
        Gem = 2,
        Diamonds = Gem,
        SpriteCoin = 6,
        /// <summary>
        /// 道具表 type values: skill books and items that open into their getItems/loots.
        /// </summary>
        TrainerBooks = 3,
        ManDatory = 5,
    }

    /// <summary>
    /// moneyType of t_consume_log, the currency ids of ItemType.
    /// </summary>
    public enum DiamondStatistical
    {
        Money = 1,
        Diamond = 2,
        ArenaScore = 5,
    }

    /// <summary>
    /// Pet quality (宝可梦 table quality, 1-based).
    /// </summary>
    public enum eColor
    {
        BLUE = 2,
        PURPLE = 3,
        ORANGE = 4,
        RED = 5,
        ROLE = 6,
    }

    /// <summary>
    /// 神兽任务 weeks (BeastTaskInfo.taskWeek): 1 gashapon and equipment, 2 catching and
    /// evolving pets, 3 IV refresh and artifacts.
    /// </summary>
    public enum eTaskWeek
    {
        TEAM_BEAST_WEEK = 2,
    }

    public enum BeastType
    {
        制作神器 = 3,
    }

    /// <summary>
    /// 神兽任务 quest ids that an action advances.
    /// </summary>
    public enum BeastWorkAction
    {
        制作神器 = 21,
    }

    /// <summary>
    /// MythicalInfo.isCatch: 1 caught (the next one may appear), 2 shown on the map.
    /// </summary>
    public enum EnumMythical
    {
        Catch = 1,
        Show = 2,
    }

    /// <summary>
    /// A creature's gender, 0 or 1: a caught or robot creature draws one of the two and AddPet
    /// takes only 0..1. Which of the two is male no line shows.
    /// </summary>
    public enum Gender
    {
        male = 0,
        female = 1,
    }

    /// <summary>
    /// 制作商城家具 type1: what a workbench row makes.
    /// </summary>
    public enum E制作台类型
    {
        家具 = 1,
        神器 = 2,
    }

    /// <summary>
    /// 扭蛋 ids: the super gashapon keeps ten picked pets (GashaponInfo.pmids).
    /// </summary>
    public enum EGashaponType
    {
        超级扭蛋 = 6,
    }

    /// <summary>
    /// Effect kinds of table effect columns (神器特性 xiaoGuoType1).
    /// </summary>
    public enum EItemEffectType
    {
        神器特性 = 1,
    }

    /// <summary>
    /// The day of the seven-day competition (SevenDayCompetition.day) that ranks each task: day 1
    /// gem spending, day 3 recharge, and so on.
    /// </summary>
    public enum JJType
    {
        制作神器 = 7,
    }

    public enum Camp
    {
    }
    #endregion

    /// <summary>
    /// A t_cd_key row: one activation code of a serial batch; type 1 codes are used up once.
    /// </summary>
    public class CDKey
    {
        public int serial;
        public int type;
    }

    /// <summary>
    /// A t_login_session row of the account database.
    /// </summary>
    public class LoginSession
    {
        public string openid;
        public DateTime lastLogin;
    }

    /// <summary>
    /// Marks a class as a data bean of the client protocol (MysteryShopData, RankPvP records).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CsBeanAttribute : Attribute
    {
    }
}

namespace Pokemon.Protocol
{
    // Replies that PokemonPlayer.ActivityRewards.cs names as Pokemon.Protocol.X.

    public class GetFirstGrouponRet
    {
        public GetMailItemRet reward;
        public SFirstGroupon sFirstGroupon;
    }

    public class GetGoldenEggsRet
    {
        public GetMailItemRet reward;
        public GoldenEggs goldenEggs;
    }

    public class GetMoonCakeRet
    {
        public GetMailItemRet ret;
        public MoonCake moonCake;
    }

    public class GetTDecenniumGiftRet
    {
        public GetMailItemRet reward;
        public Decennium tenGetGift;
    }
}
