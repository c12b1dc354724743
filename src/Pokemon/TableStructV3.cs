/*
 * Declares configuration-row classes for game tables, plus the shared separator arrays used to
 * turn their raw string columns into int lists, Item values, Item lists or ProbReward lists. Each
 * row class keeps the raw columns, and its parsed fields are filled either by a Parse method or by
 * a wrapper constructor that takes the raw row. Parsed fields stay null or default until that step
 * runs, so callers must run it before reading them. The GameTables partial class adds private
 * int-keyed lookup dictionaries, onhook bonus rates, one shared word filter and small helper
 * classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Pokemon
{
    public static partial class GameTables
    {
        /// <summary>
        /// First separator array passed to most ExtMethods parsing calls in this file. It is a
        /// public, mutable static array, so changing its contents changes how every table that uses
        /// it is parsed.
        /// </summary>
        public static System.Char[] itemSeparator1 = new[]{';', ','};
        /// <summary>
        /// Second separator array, passed alongside itemSeparator1 to the item-list and prob-reward
        /// parsing calls.
        /// </summary>
        public static System.Char[] itemSeparator2 = new[]{'|'};
        /// <summary>
        /// Two-level lookup shape shared by many tables below: an outer int key selects an inner
        /// dictionary, and an inner int key selects one row. Because these fields are private, only
        /// code inside GameTables can fill or read them.
        /// </summary>
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_七日登陆>> THuoSevenLgTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_七日登陆>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_等级活动2>> TLvActivity2Tbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_等级活动2>>();
        /// <summary>
        /// List-valued variant: each outer int key maps to a list of rows, kept in the order they
        /// were added rather than keyed by id.
        /// </summary>
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_转盘活动>> THuoZhuanPanTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_转盘活动>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_七日竞赛>> tSevenDayCompetitionTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_七日竞赛>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_活动战斗>> THuoZhandouTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_活动战斗>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_累计充值活动>> THuoRechargeSumTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_累计充值活动>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, THuoReach>> TDiamondConTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, THuoReach>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, THuoReach>> TFlashElfTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, THuoReach>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, THuoPacks>> TPremiumPacksTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, THuoPacks>>();
        /// <summary>
        /// Single-level variant: each int key maps directly to one row, so a duplicate key cannot
        /// hold two rows.
        /// </summary>
        private static System.Collections.Generic.Dictionary<int, table_超级精灵> THuoSuperElfTbls = new System.Collections.Generic.Dictionary<int, table_超级精灵>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_累冲精灵>> TRechargeElfinTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_累冲精灵>>();
        private static System.Collections.Generic.Dictionary<int, table_一元礼包> THuoOneRMBTbls = new System.Collections.Generic.Dictionary<int, table_一元礼包>();
        private static System.Collections.Generic.Dictionary<int, table_首充礼包> THuoRechargeFirstTbls = new System.Collections.Generic.Dictionary<int, table_首充礼包>();
        /// <summary>
        /// Onhook bonus rates stored as doubles, 0.1 and 0.2 here. They are public and not
        /// readonly, so any code can overwrite them at run time.
        /// </summary>
        public static double onhookMothCardExpAddPer = 0.1;
        public static double onhookMothCardGoldAddPer = 0.1;
        public static double onhookSuperCardExpAddPer = 0.2;
        public static double onhookSuperCardGoldAddPer = 0.2;
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_成长计划>> THuoChengZhangTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_成长计划>>();
        private static System.Collections.Generic.Dictionary<int, table_神兽降临> THuoRedElfTbls = new System.Collections.Generic.Dictionary<int, table_神兽降临>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_每日消费>> TDailyConTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_每日消费>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_每日充值>> TDailyRechargeTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_每日充值>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, THuoReach>> TLvActivityTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, THuoReach>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, THuoReach>> TRecharge49Tbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, THuoReach>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_财神兔>> TMammonRabbitTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_财神兔>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_集字活动>> THuoCollentTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_集字活动>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, THuoReach>> TDecenniumTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, THuoReach>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_登录有礼>> THuoPolitTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_登录有礼>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_金蛋送礼>> TGoldenEggsTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_金蛋送礼>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_天降钻石>> TDaysDiamondTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_天降钻石>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_首充团购>> TFirstGrouponTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_首充团购>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_开服竞赛>> TOpenCompetitionTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_开服竞赛>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_中秋集字>> THappyMidAutumnTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_中秋集字>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_月饼活动>> TMoonCakeTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_月饼活动>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_圆圆月饼>> TYuanyuanTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_圆圆月饼>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_消费大血拼>> THuoConsumptionTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_消费大血拼>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_至尊首充>> TPrimeRechargeTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_至尊首充>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_天天充值>> TEverydayRechargeTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_天天充值>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_每日送礼>> TDailyGiftsTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, table_每日送礼>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_开服大比拼>> TBigCompeteTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_开服大比拼>>();
        private static System.Collections.Generic.Dictionary<int, table_元旦精灵> TChristmasEveTbls = new System.Collections.Generic.Dictionary<int, table_元旦精灵>();
        private static System.Collections.Generic.Dictionary<int, table_预约礼包> TAppointmentGiftTbls = new System.Collections.Generic.Dictionary<int, table_预约礼包>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_幸运转盘>> TLuckZhuanPanTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_幸运转盘>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_元旦任务>> TYuandanRewardTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_元旦任务>>();
        private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_七日任务>> TSevendaysRewardTbls = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<table_七日任务>>();
        /// <summary>
        /// One SensitiveWords instance is created when GameTables is initialized and shared by
        /// every caller through this public static field.
        /// </summary>
        public static SensitiveWords WordFilter = new SensitiveWords();

        /// <summary>
        /// Pairs one row with an int weight. With no access modifier the nested class is private,
        /// so only code inside GameTables can use it.
        /// </summary>
        class EquipAttibuteGroupItem
        {
            public table_携带品成长属性 data;
            public int weight;
        }
        /// <summary>
        /// Public pairing of a row with an int exp value, kept as two public fields with no
        /// validation.
        /// </summary>
        public class EquipLvItem { public table_携带品升级 data; public int exp; }
        /// <summary>
        /// Same shape as EquipLvItem, but wrapping a different row type.
        /// </summary>
        public class EquipExpItem { public table_携带品吞噬提供的经验值 data; public int exp; }
    }

    /// <summary>
    /// The row has raw columns star0 through star20, but only star0 through star10 get parsed int
    /// lists. The star11 to star20 columns stay as raw strings.
    /// </summary>
    public class table_宝可梦特性
    {
        public List<int> parsedStar0;
        public List<int> parsedStar1;
        public List<int> parsedStar2;
        public List<int> parsedStar3;
        public List<int> parsedStar4;
        public List<int> parsedStar5;
        public List<int> parsedStar6;
        public List<int> parsedStar7;
        public List<int> parsedStar8;
        public List<int> parsedStar9;
        public List<int> parsedStar10;
        public int id;
        public string name;
        public string desc;
        public string star0;
        public string star1;
        public string star2;
        public string star3;
        public string star4;
        public string star5;
        public string star6;
        public string star7;
        public string star8;
        public string star9;
        public string star10;
        public string star11;
        public string star12;
        public string star13;
        public string star14;
        public string star15;
        public string star16;
        public string star17;
        public string star18;
        public string star19;
        public string star20;
        public int showBg;
        public int isInt;
        /// <summary>
        /// Each of the eleven conversions uses itemSeparator1 and runs with no empty check, unlike
        /// the other Parse methods here. The helper therefore receives whatever string the column
        /// holds, including null or empty.
        /// </summary>
        public void Parse()
        {
            parsedStar0 = ExtMethods.ToIntList(star0, GameTables.itemSeparator1);
            parsedStar1 = ExtMethods.ToIntList(star1, GameTables.itemSeparator1);
            parsedStar2 = ExtMethods.ToIntList(star2, GameTables.itemSeparator1);
            parsedStar3 = ExtMethods.ToIntList(star3, GameTables.itemSeparator1);
            parsedStar4 = ExtMethods.ToIntList(star4, GameTables.itemSeparator1);
            parsedStar5 = ExtMethods.ToIntList(star5, GameTables.itemSeparator1);
            parsedStar6 = ExtMethods.ToIntList(star6, GameTables.itemSeparator1);
            parsedStar7 = ExtMethods.ToIntList(star7, GameTables.itemSeparator1);
            parsedStar8 = ExtMethods.ToIntList(star8, GameTables.itemSeparator1);
            parsedStar9 = ExtMethods.ToIntList(star9, GameTables.itemSeparator1);
            parsedStar10 = ExtMethods.ToIntList(star10, GameTables.itemSeparator1);
        }
    }

    /// <summary>
    /// Parse leaves parsedCostItem and parsedPrice null for empty columns, and CanUpgrade relies on
    /// that null to mean no cost of that kind.
    /// </summary>
    public class table_宝可梦星级加成
    {
        public List<Item> parsedCostItem;
        public List<Item> parsedPrice;
        public int level;
        public string costItem;
        public int costElf;
        public string price;
        public int levelLimit;
        public double counterDamageAddStar;
        public int leverCap;
        /// <summary>
        /// Each list is built only when its column has text. An empty or null column leaves the
        /// field null, not an empty list, and the null checks in CanUpgrade depend on exactly this.
        /// </summary>
        public void Parse()
        {
            if (!string.IsNullOrEmpty(costItem))
                parsedCostItem = ExtMethods.ToItemList(costItem, GameTables.itemSeparator1, GameTables.itemSeparator2);
            if (!string.IsNullOrEmpty(price))
                parsedPrice = ExtMethods.ToItemList(price, GameTables.itemSeparator1, GameTables.itemSeparator2);
        }

        /// <summary>
        /// True if any cost is defined. For example, with costItem and price empty and costElf 0
        /// the result is false, and with costElf 2 it is true. If read before Parse, both lists are
        /// null and only costElf decides the result.
        /// </summary>
        public bool CanUpgrade
        {
            get { return ((this.parsedCostItem != null || this.costElf != 0) || (this.parsedPrice != null)); }
        }
    }

    /// <summary>
    /// Wraps a raw grid-type row. items stays null when the row's itmes column is empty.
    /// </summary>
    public class TGridType
    {
        public int id;
        public List<Item> items;
        public table_阵容格子类型 data;
        /// <summary>
        /// Uses literal ';' and '|' arrays rather than the shared GameTables separators. Edits to
        /// itemSeparator1 do not affect this row, and ',' is not passed here as a separator.
        /// </summary>
        public TGridType(table_阵容格子类型 data)
        {
            this.id = data.id;
            if (!string.IsNullOrEmpty(data.itmes))
            {
                this.items = ExtMethods.ToItemList(data.itmes, new[] { ';' }, new[] { '|' });
            }
            this.data = data;
        }

    }

    /// <summary>
    /// Row with two optional loot columns. Each parsed list stays null when its raw column is
    /// empty.
    /// </summary>
    public class table_挂机道具
    {
        public List<Item> festivalCollectLoots;
        public List<Item> normalCollectLoots;
        public int ID;
        public int ItemID;
        public int MinCount;
        public int MaxCount;
        public int Prob;
        public string NormalCollectLoot;
        public string FestivalCollectLoot;
        public int Time;
        /// <summary>
        /// The two loot columns are parsed independently with the shared separators, so either one,
        /// both or neither may end up null.
        /// </summary>
        public void Parse()
        {
            if (!string.IsNullOrEmpty(FestivalCollectLoot))
                festivalCollectLoots = ExtMethods.ToItemList(FestivalCollectLoot, GameTables.itemSeparator1, GameTables.itemSeparator2);
            if (!string.IsNullOrEmpty(NormalCollectLoot))
                normalCollectLoots = ExtMethods.ToItemList(NormalCollectLoot, GameTables.itemSeparator1, GameTables.itemSeparator2);
        }
    }

    public class table_特殊副本类型相关
    {
        /// <summary>
        /// Static, so one value is shared by all instances of this row type rather than stored per
        /// row.
        /// </summary>
        public static int maxCount;
        public int type;
        public string name;
        public int openLv;
        public string openWeek;
        public int countBegin;
    }

    /// <summary>
    /// Holds a probabilistic reward list plus two collect-loot lists. Each stays null when its raw
    /// column is empty.
    /// </summary>
    public class table_特殊副本
    {
        public List<ProbReward> rewards;
        public List<Item> festivalCollectLoots;
        public List<Item> normalCollectLoots;
        public int id;
        public int type;
        public int bg;
        public string name;
        public int limitLevel;
        public string Reward;
        public int Formation;
        public string Preview;
        public string NormalCollectLoot;
        public string FestivalCollectLoot;
        /// <summary>
        /// Reward goes through the prob-reward parser while the two loot columns go through the
        /// item-list parser. All three calls use the same pair of shared separators.
        /// </summary>
        public void Parse()
        {
            if (!string.IsNullOrEmpty(Reward))
            {
                this.rewards = ExtMethods.ToProbRewardList(Reward, GameTables.itemSeparator1, GameTables.itemSeparator2);
            }
            if (!string.IsNullOrEmpty(FestivalCollectLoot))
                festivalCollectLoots = ExtMethods.ToItemList(FestivalCollectLoot, GameTables.itemSeparator1, GameTables.itemSeparator2);
            if (!string.IsNullOrEmpty(NormalCollectLoot))
                normalCollectLoots = ExtMethods.ToItemList(NormalCollectLoot, GameTables.itemSeparator1, GameTables.itemSeparator2);
        }
    }

    /// <summary>
    /// This class has no parsing method of its own, so nothing in it derives rewards from the
    /// reward string.
    /// </summary>
    public class TPVPComReward
    {
        public int minRank, maxRank;
        public string reward;
        public List<Item> rewards;
    }

    /// <summary>
    /// Item row whose getItem and loot columns are turned into Item lists by Parse. All the other
    /// columns are used as loaded.
    /// </summary>
    public class table_道具
    {
        public List<Item> getItems;
        public List<Item> loots;
        public int id;
        public string name;
        public string desc;
        public int limit;
        public int quality;
        public int sort;
        public int type;
        public int used;
        public int location;
        public string comeFrom;
        public string loot;
        public string getItem;
        public int number1;
        public int number2;
        public int buyItemType;
        public int buyPrice;
        public int atk;
        public int atkSp;
        public int def;
        public int defSp;
        public int spe;
        public int hp;
        /// <summary>
        /// Each list is built only when its column has text, so getItems or loots may be null after
        /// Parse.
        /// </summary>
        public void Parse()
        {
            if (!string.IsNullOrEmpty(getItem))
            {
                this.getItems = ExtMethods.ToItemList(getItem, GameTables.itemSeparator1, GameTables.itemSeparator2);
            }
            if (!string.IsNullOrEmpty(loot))
            {
                this.loots = ExtMethods.ToItemList(loot, GameTables.itemSeparator1, GameTables.itemSeparator2);
            }
        }
    }

    /// <summary>
    /// The only Parse here that reports success. It returns false instead of throwing when the loot
    /// text cannot be converted.
    /// </summary>
    public class table_最高通关等级
    {
        public List<Item> parsedItem;
        public int ID;
        public int Gatelevel;
        public string XY;
        public int Player;
        public int HeroID;
        public string Name;
        public int VIPlevel;
        public int Gatenumber;
        public string CombatNum;
        public string Squad;
        public int ChallengeID;
        public string Loots;
        /// <summary>
        /// Loots is passed with no empty check. Any exception is logged with its message and stack
        /// trace, and the method returns false. Because the assignment is skipped on failure,
        /// parsedItem keeps its previous value, which is null on a first call.
        /// </summary>
        public bool Parse()
        {
            try
            {
                this.parsedItem = ExtMethods.ToItemList(this.Loots, GameTables.itemSeparator1, GameTables.itemSeparator2);
            }
            catch (Exception e)
            {
                EasyGame.Log.Error("{0}\n{1}", e.Message, e.StackTrace);
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Wraps a badge row with its parsed upgrade cost: an optional single price item and an
    /// optional item list.
    /// </summary>
    public class TPlayerBadge
    {

        public int id;
        public Item upPrice = null;
        public List<Item> upItems = null;
        public table_角色徽章 data;

        /// <summary>
        /// upItems is built only from non-empty text, using literal ';' and '|'. upPrice is created
        /// only when the raw price is above zero, so 0 or a negative value leaves it null.
        /// </summary>
        public TPlayerBadge(table_角色徽章 data)
        {
            this.id = data.id;
            if (!string.IsNullOrEmpty(data.upItems))
                this.upItems = ExtMethods.ToItemList(data.upItems, new[] { ';' }, new[] { '|' });
            if (data.upPrice > 0)
            {
                this.upPrice = new Item(1, data.upPrice);
            }
            this.data = data;
        }
        /// <summary>
        /// 判断传入的徽章组合中是否包含与自己同类的徽章
        /// </summary>
        public bool IsOwnThisType(List<int> badge)
        {
            // A null or empty list means no badge of this type is owned.
            if (badge == null || badge.Count == 0) return false;

            var count = badge.Count;
            for (int i = 0; i < count; i++)
            {
                // Each id in the list is looked up in GameTables.TPlayerBadgeTbl, and the method
                // returns on the first badge whose type matches this badge's type.
                if (GameTables.TPlayerBadgeTbl[badge[i]].data.type == this.data.type)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Integer division groups ids in blocks of 50. Ids 0 to 49 give 1, 50 to 99 give 2, and
        /// 120 gives 120/50=2, plus 1, which is 3. C# truncates toward zero, so -1 also gives 1.
        /// </summary>
        public static int GetType(int id)
        {
            return (id/50)+1;
        }
    }

    /// <summary>
    /// 人物角色
    /// </summary>
    public class TPlayerRole
    {
        public int id;
        public Item upItems = null;
        public table_人物角色 data;
        /// <summary>
        /// upItems is parsed as a single Item using only ';' as separator, and it stays null when
        /// the raw text is empty.
        /// </summary>
        public TPlayerRole(table_人物角色 data)
        {
            this.id = data.id;
            if (!string.IsNullOrEmpty(data.upItems))
                this.upItems = ExtMethods.ToItem(data.upItems, new[] { ';' });
            this.data = data;
        }
    }

    /// <summary>
    /// Feature-unlock row whose getItems text becomes an Item list only when it is non-empty.
    /// </summary>
    public class table_功能开放
    {
        public List<Item> parsedGetItems;
        public int id;
        public string zhushi;
        public int lv;
        public int picture;
        public int panel;
        public string getItems;
        public string text;
        /// <summary>
        /// Leaves parsedGetItems null for an empty column, so readers must check for null rather
        /// than for an empty list.
        /// </summary>
        public void Parse()
        {
            if (!string.IsNullOrEmpty(getItems)) parsedGetItems = ExtMethods.ToItemList(getItems, GameTables.itemSeparator1, GameTables.itemSeparator2);
        }
    }

    /// <summary>
    /// VIP-level row. Only Vipitems and giveItme are parsed; every other column is used as loaded.
    /// </summary>
    public class table_vip设置
    {
        public List<Item> parsedVipItems;
        public List<Item> parsedGiveItem;
        public int level;
        public int threshold;
        public string Vipitems;
        public int price;
        public string giveItme;
        public int quickBattle;
        public int quickBattleBuy;
        public int pvpBuyCount;
        public int spDunBuyCount;
        public int spChangeBuyCount;
        public int spChangeAgainCount;
        public int autoChangeTime;
        public int spDunPass;
        public int autoMiningTime;
        public int MiningCostUp;
        public double abilityAdd;
        public double Discount;
        public int DebrisSwap;
        public int WaitElfCount;
        public int Awaitspirit;
        public int AwaitItme;
        public int Diamondtime;
        public int bsChangeAgainCount;
        public int bsAutoBattle;
        public int GYMResetCount;
        public int GYMResetForPay;
        public int AddIVTimes;
        public int Universal;
        public int spDunRecover;
        public int TreasureUnlock;
        public int Carry;
        public int CarryRecover;
        /// <summary>
        /// Both item lists are parsed independently and stay null when their raw text is empty.
        /// </summary>
        public void Parse()
        {
            if (!string.IsNullOrEmpty(Vipitems)) parsedVipItems = ExtMethods.ToItemList(Vipitems, GameTables.itemSeparator1, GameTables.itemSeparator2);
            if (!string.IsNullOrEmpty(giveItme)) parsedGiveItem = ExtMethods.ToItemList(giveItme, GameTables.itemSeparator1, GameTables.itemSeparator2);
        }
    }

    /// <summary>
    /// Holds per-hour level-up values as a flat int array and star-up items sorted by type.
    /// </summary>
    public class table_机器人升级表
    {
        public int[] upLvRand;
        public List<Item> pmStarUp;
        public int id;
        public string lvUpPerHour;
        public int lvLimit;
        public string starUp;
        /// <summary>
        /// lvUpPerHour is split on both ';' and '|' and empty pieces are dropped, so "1|3;2|5"
        /// becomes [1,3,2,5] with no pairing kept. A non-integer piece makes int.Parse throw.
        /// OrderBy is a stable sort, so items with equal type keep their parsed order.
        /// </summary>
        public void Parse()
        {
            upLvRand = lvUpPerHour.Split(new[] { ';', '|' }, StringSplitOptions.RemoveEmptyEntries).Select(e => int.Parse(e)).ToArray();
            pmStarUp = ExtMethods.ToItemList(starUp, GameTables.itemSeparator1, GameTables.itemSeparator2, "机器人升级表").OrderBy(e => e.type).ToList();
        }
    }

    /// <summary>
    /// Shop row with a single goods Item, a single price Item and an optional start and end time.
    /// </summary>
    public class table_商店
    {
        public Item parsedGoods;
        public Item parsedPrice;
        public DateTime parsedStartTime;
        public DateTime parsedDedTime;
        public int id;
        public int type;
        public int countLimit;
        public int buyLimitType;
        public int buyLimitNumber;
        public int refreshCycle;
        public string startTime;
        public string dedTime;
        public string goods;
        public string price;
        public int notify;
        public int cycleNotify;
        public int display;
        /// <summary>
        /// goods and price are parsed with no empty check. DateTime.Parse follows the current
        /// culture and throws on unreadable text. An empty time column leaves its parsed field at
        /// default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public void Parse()
        {
            parsedGoods = ExtMethods.ToItem(goods, GameTables.itemSeparator1);
            parsedPrice = ExtMethods.ToItem(price, GameTables.itemSeparator1);
            if (!string.IsNullOrEmpty(startTime)) parsedStartTime = DateTime.Parse(startTime);
            if (!string.IsNullOrEmpty(dedTime)) parsedDedTime = DateTime.Parse(dedTime);
        }

    }

    /// <summary>
    /// Keeps goods as the raw int from the row and parses only price, as a single Item using
    /// itemSeparator1.
    /// </summary>
    public class TRedElfShop
    {
        public int id;
        public int goods;
        public Item price;
        public TRedElfShop(table_神兽商店 data)
        {
            this.id = data.id;
            this.goods = data.goods;
            this.price = ExtMethods.ToItem(data.price, GameTables.itemSeparator1);
        }
    }

    /// <summary>
    /// Holds the hunt-zone row plus arrays derived from its '|'-separated columns. Nothing checks
    /// that these arrays have matching lengths.
    /// </summary>
    public class THunt
    {
        public int id;
        public List<int> loot;
        public table_狩猎区 data;
        public double[] weight;
        public string[] showType;
        public string[] showCount;
        public int[] allowUse;
        public int coefficient;
        /// <summary>
        /// loot is split on ';' only. The other columns are split on '|' with empty pieces dropped,
        /// so "10|20|70" gives weight [10,20,70]. showType is filled from data.showCount and
        /// showCount from data.quiltyCount. double.Parse and int.Parse follow the usual culture
        /// rules and throw on bad text.
        /// </summary>
        public THunt(table_狩猎区 data)
        {
            this.id = data.id;
            this.loot = ExtMethods.ToIntList(data.loot, new[] { ';' });
            this.data = data;
            weight = data.probability.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(e => double.Parse(e)).ToArray();
            showType = data.showCount.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            showCount = data.quiltyCount.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            allowUse = data.AvailableID.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(e => int.Parse(e)).ToArray();
            coefficient = data.coefficient;
        }
    }

    /// <summary>
    /// Row whose loot text becomes an int list through Parse.
    /// </summary>
    public class table_挂机神兽
    {
        public List<int> parsedLoot;
        public int id;
        public int goods;
        public int missionId;
        public string loot;
        public int formation;
        /// <summary>
        /// loot is converted with itemSeparator1 and no empty check, so the helper receives the raw
        /// column as it is, even when it is empty.
        /// </summary>
        public void Parse()
        {
            parsedLoot = ExtMethods.ToIntList(loot, GameTables.itemSeparator1);
        }
    }
}
