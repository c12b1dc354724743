/*
 * Holds the game's tunable settings as public fields and builds an instance from a JSON, XML or
 * CSV file. The CSV and XML loaders start from a freshly constructed instance, so any field the
 * file does not set keeps its initializer value, or null or 0 if it has no initializer. The CSV
 * loader walks the public fields by reflection, finds a row whose name equals the field's name,
 * and converts the text according to the field's type. Each field is converted on its own, so a
 * bad value is logged and skipped and does not stop the load.
 */
namespace Pokemon
{
    using EasyGame;
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// Field names double as the keys LoadCSV matches against ConstName, so renaming a field breaks
    /// the link to its CSV row.
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// Fields from here to resetTalentCost have no initializers, so they stay null or 0 unless
        /// the loaded file sets them.
        /// </summary>
        public int2 test; // 测试两维数组, 只用作sample, 不实际使用
        public PMType pmType; // 测枚举, 只用作sample, 不实际使用
        public string str0; // 测字符串, 只用作sample, 不实际使用
        /// <summary>
        /// In LoadCSV a string[] is split on separator1 ('|' by default), not on separator0 as
        /// numeric arrays are.
        /// </summary>
        public string[] strs0; // 字符串数组测试
        /// <summary>
        /// From CSV an Item[] is split on separator1 and each piece is handed to Item's
        /// Parse(string); if Item has no public Parse(string), the error is logged and the field
        /// stays null.
        /// </summary>
        public Item[] initItems; // 初始物品
        public string rechargeFrist; // 首充
        /// <summary>
        /// Split on separator0 in LoadCSV, with each piece going through Convert.ChangeType, so one
        /// non-numeric entry fails the whole array and leaves the field null.
        /// </summary>
        public int[] quickBattleLoot; // 物品掠夺概率
        public string HuoRedElfItems; // 血红气体
        public string HuoSuperElf;  //超级烈火成长物品组
        public string inviteReward; // 邀请码被邀请奖励
        public int inviteCountDay; // 每天可邀请次数
        public int inviteTime; // 最多可邀请次数
        public string attentionReward; // 微信关注奖励
        public int MeetPVPRobGold; // 偶遇pvp奖励
        public int MeetPVPRobCount; // 偶遇pvp可被掠夺
        public int MeetPVPRobPerson; // 偶遇pvp可掠夺上限
        public int MeetPVPLootedCount; // 偶遇pvp可被掠夺次数
        public int Recharge49; // 周卡礼包
        public Item[] FurnitureRecoverItems; // 家具回收
        public Item[] ArtifactRecoverItems; // 神器回收
        public int[] battleSubawayPrice; // 英雄磨练战斗领奖价格
        public Item[] sympathyGiftItemID; // 助战精灵给予物品的接口
        public int vipexperience;
        public int dIVDiamondRefreshCount;
        /// <summary>
        /// A single Item takes LoadCSV's non-array path: the whole cell is passed to Item's
        /// Parse(string) unsplit.
        /// </summary>
        public Item Universal1; // 万能结晶(小)
        public Item Universal10; // 万能结晶(大)
        public int OpenPit;
        public int ClosePit;
        public int PitRefresh; // 大坑刷新
        public int PitRefreshPrice; // 大坑刷新价格
        public int[] GYMResetCost; // 道馆重置消耗
        public int talentAskLevel;
        public Item resetTalentCost;  // 天赋重置消耗

        /// <summary>
        /// Reads the whole file into one string and lets EasyGame.JSON.Parse build the instance; a
        /// missing file makes File.ReadAllText throw to the caller, unlike LoadCSV's per-field
        /// catch.
        /// </summary>
        public static Constant LoadJSON(string fn)
        {
            return EasyGame.JSON.Parse<Constant>(File.ReadAllText(fn));
        }

        /// <summary>
        /// Parses the file into an XmlDocument, then has Util.LoadObjectFromXML fill a
        /// default-constructed Constant from the root element; a missing file or malformed XML
        /// throws from XmlDocument.Load and is not caught here.
        /// </summary>
        public static Constant LoadXML(string fn)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fn);

            Constant ret = new Constant();
            Util.LoadObjectFromXML(ret, doc.DocumentElement);

            return ret;
        }

        /// <summary>
        /// separator0 splits arrays of primitives and enums, separator1 splits arrays of strings
        /// and of types read through Parse(string); scalar fields are never split. For example,
        /// with separator0 = {';'}, a row named Day with value "6;18" becomes the int[] {6, 18}.
        /// </summary>
        public static Constant LoadCSV(string fn, char[] separator0, char separator1 = '|')
        {
            // Rows arrive as ConstantValue objects with the file decoded as GBK. The list is
            // searched once per field, and when two rows share a ConstName the first one wins
            // because of FirstOrDefault.
            var list = CSVReader.LoadAsObjects<ConstantValue>(fn, encoding: "GBK");
            Constant ret = new Constant();

            // 利用反射对数据进行赋值
            System.Reflection.FieldInfo[] fields = typeof(Constant).GetFields();
            // GetFields() with no binding flags returns only public fields, so a private field
            // would never be filled from the CSV.
            foreach (var field in fields)
            {
                // The try covers one field at a time: any exception from conversion or Parse is
                // logged with the field name, and the loop moves on with that field left at its
                // initializer value.
                try
                {
                    string fieldName = field.Name;
                    // The match is an exact, case-sensitive string comparison, so the CSV name
                    // must be spelled exactly as the field, Chinese identifiers included.
                    ConstantValue val = list.FirstOrDefault((c) => c.ConstName == fieldName);

                    // A missing row is not an error; the field silently keeps its default.
                    if (val == null)
                        continue;

                    string strVal = val.ConstValue;
                    // An empty cell logs a warning and keeps the default instead of clearing the
                    // field, so a CSV cannot set a string field to empty.
                    if (string.IsNullOrEmpty(strVal))
                    {
                        Log.Warning("{0}:null or empty value", fieldName);
                        continue;
                    }

                    Type fieldType = field.FieldType;

                    // Strings are stored as they are, so delimited values in string fields stay
                    // unsplit text.
                    if (fieldType == typeof(string))
                    {
                        field.SetValue(ret, strVal);
                    }
                    else if (fieldType.IsPrimitive)
                    {
                        // Covers int, double, float, bool and the other primitive types.
                        // Convert.ChangeType throws on a bad format or on overflow; for example,
                        // "3000000000" overflows an int field and its default stays.
                        var v = Convert.ChangeType(strVal, field.FieldType);
                        field.SetValue(ret, v);
                    }
                    else if (fieldType.IsEnum)
                    {
                        // Enum.Parse accepts a member name or a numeric string and matches names
                        // case-sensitively here; an unknown name throws and is logged.
                        field.SetValue(ret, Enum.Parse(fieldType, strVal));
                    }
                    else if (fieldType.IsArray)
                    {
                        // The element type decides both the separator and the converter for every
                        // piece.
                        Type elemType = fieldType.GetElementType();
                        object[] vals;

                        if (elemType == typeof(string))
                        {
                            // With the default separator1, "a|b" gives a two-element array, and an
                            // empty cell never reaches this point.
                            vals = strVal.Split(separator1);
                        }
                        else if (elemType.IsPrimitive)
                        {
                            // With separator0 = {';'}, "1001;1004;1007" for initPokemon becomes
                            // 1001, 1004, 1007. An empty piece, such as one left by a trailing
                            // separator, fails conversion and the whole field is skipped.
                            vals = strVal.Split(separator0).Select((p) => Convert.ChangeType(p, elemType)).ToArray();
                        }
                        else if (elemType.IsEnum)
                        {
                            // Enum arrays use the same separator as primitive arrays, and each
                            // piece is parsed by name or number.
                            vals = strVal.Split(separator0).Select((p) => Enum.Parse(elemType, p)).ToArray();
                        }
                        else
                        {
                            // frame type
                            var parser = elemType.GetMethod("Parse", new Type[] { typeof(string) });

                            // GetMethod looks only for a public Parse that takes exactly one
                            // string; it is later invoked with a null target, so it has to be
                            // static.
                            if (parser == null)
                                throw new Exception(string.Format("can't parse {0} field in {1}.", fieldType.Name, fieldName));

                            // Each piece is parsed on its own, so one unparseable piece discards
                            // the whole array.
                            vals = strVal.Split(separator1).Select((p) => parser.Invoke(null, new object[] { p })).ToArray();
                        }

                        // vals is an object[], which cannot be assigned to a typed field such as
                        // int[] or Item[]; copying into an array created with the element type
                        // gives the field its exact runtime type.
                        Array arr = Array.CreateInstance(elemType, vals.Length);
                        
                        // 保存值
                        for (int i = 0; i < vals.Length; i++)
                            arr.SetValue(vals[i], i);

                        field.SetValue(ret, arr);
                    }
                    else
                    {
                        // Composite non-array types such as TimeSpan or Item are parsed whole by
                        // their public Parse(string); for a TimeSpan field, a cell of "06:00:00"
                        // gives six hours.
                        var parser = fieldType.GetMethod("Parse", new Type[] { typeof(string) });

                        if (parser == null)
                            throw new Exception(string.Format("can't parse {0} field of {1}.", fieldName, fieldType.Name));

                        field.SetValue(ret, parser.Invoke(null, new object[] { strVal }));
                    }
                }
                catch (Exception e)
                {
                    // Only the exception message is logged, not the stack; the returned object
                    // still holds every field that converted successfully.
                    Log.Error("Read field '{0}' failed. error message:{1}", field.Name, e.Message);
                }
            }

            // Never null: at worst every field keeps what the constructor gave it.
            return ret;
        }

        /// <summary>
        /// Fields from here on carry initializers that act as defaults; they remain whenever the
        /// CSV has no row for the name or leaves its value empty.
        /// </summary>
        public int checkTable = 1;
        public int numStatsHpAll = 24;
        public int numStatsHpCluAdd = 150;
        public int numStatsHpInitAdd = 15;
        public int numStatsOtherAll = 24;
        public int numStatsOtherCluAdd = 0;
        public int numStatsOtherInitAdd = 5;
        public int numStatsRace = 2;
        public int numStatsiv = 1;
        public double numStatseffort = 0.5;
        public int numStatsLV = 100;
        public int numDamageAll = 40;
        public double numDamageAtkLV = 0.4;
        public int numDamageAtkAdd = 2;
        public int numDamageAtkDef = 50;
        public int numDamageAtkDefAdd = 2;
        public int maxBattlePmCount = 6;
        /// <summary>
        /// Because these identifiers are Chinese, their CSV rows must carry the same Chinese names
        /// to be matched.
        /// </summary>
        public int 技能能量槽上限 = 100;
        public int 初始能量槽值 = 30;
        public int spRoundRecover = 25; // 每回合回能量
        public int maxEffort = 510; // 最大努力
        public int eachEffort = 255; // 每项最大努力
        public double baseHit = 1.0;
        public double baseEvade = 0.05; // 默认回避率
        public double baseCri = 0.05; // 默认暴击率
        public double baseCriDamage = 1.5; // 暴击造成几倍伤害
        public int counterDamageAdd = 50; // 反击增加的基础伤害
        public int eachLoveNeedGold = 10; // 每点双合需要的金币
        public int initMission = 1; // 初始任务模式
        public int initMap = 1; // 初始地图
        /// <summary>
        /// A CSV row replaces this whole array rather than merging with the three defaults.
        /// </summary>
        public int[] initPokemon = { 1001, 1004, 1007 };
        public int initPokemonIV = 20;
        public Nature initPokemonNature = Nature.勤奋;
        public int[] initRole = { 1, 2 };
        public int initPlayerLv = 1;
        public int initExpPool = 0;
        public int initRecharge = 30;
        public int initPokemonLevel = 1;
        public int initGold = 1000;
        public int initDiamond = 0;
        /// <summary>
        /// The initializer runs on every construction, so each loaded Constant gets Item values
        /// built fresh for it.
        /// </summary>
        public Item IVCostItem = new Item() { type = 12201, count = 1 };
        public Item IVCostDiamond = new Item() { type = 2, count = 50 };
        public int maxIV = 100;
        public int IVAgainAddWeight = 10;
        public int dailySpCopyCount = 5;
        public int dailySpCopyPrice = 10;
        public int dailySpCopyAddPrice = 10;
        public float winAdd = 0.04f;
        public int bringUp = 3;
        public int pvpRefreshTime = 600;
        public int pvpRefreshPrice = 5;
        public int pvpWinScore = 50;
        public int dailyPvPCount = 10;
        public int pvpCountBasePrice = 10;
        public int pvpCountAddPrice = 10;
        public int chatInterval = 10;
        public Item charaItem = new Item(12211, 1);
        public int maxFriend = 30;
        public int maxFriendHelp = 3;
        public int eachFriendPoint = 10;
        public int dailyTowerCount = 10;
        public int dailyTowerBackCount = 2;
        public int towerCountBasePrice = 10;
        public int towerCountAddPrice = 5;
        public int guildApplicationMaxCount = 100;
        public int guildCreatePrice = 500;
        public int guildOriginalLevel = 1; // 公会初始等级
        public int guildGoldCount = 3;
        public int guildGoldCost = 10000;
        public int guildGoldDegree = 5;
        public int guildGoldReward = 5;
        public int guildItemCount = 3;
        public int guildItemCost = 1;
        public int guildItemDegree = 5;
        public int guildItemReward = 5;
        public int guildDiamondCost = 10;
        public int guildDiamondDegree = 5;
        public int guildDiamondReward = 5;
        public int guilddiamondMax = 5;
        public int guildAddDegree = 5;
        public int guildSciencegold = 1000000;
        public int guildSciencecontribution = 100;
        public int guildSciencegoldCoun = 1;
        public int guildScienceCount = 1;
        public int guildExperienceCount = 100;
        public int guildBossCount = 5;
        public int guildBossPrice = 20;
        public int guildBossAddPrice = 20;
        public int guildBossTopsCount = 3;
        public int guildApplyCount = 1;
        public int guildSendCount = 5;
        public int guildMember = 20;
        public int guildItemId = 19002;
        public int legendaryDelay = 60;
        public int quickBattleTimes = 60;
        public int quickBattleLead = 150;
        public int quickBattlePrice = 20;
        public int quickBattleAddPrice = 20;
        public Item HuoZhuanPanPrice = new Item(2, 99);
        public int dailyZhuanPanFreeCount = 1;
        public int HuoChengZhangVip = 5;
        public Item HuoChengZhangPrice = new Item(2, 1000);
        public int HuoBOSSCount = 3;
        public Item HuoBOSSPrice = new Item(2, 20);
        public Item HuoBOSSAddPrice = new Item(2, 20);
        public int Famtruns = 20;
        public int FamDemtruns = 20;
        public int MiningCostTotleMax = 200;
        public int MiningBombTotleMax = 99;
        public Item FamAdvtrunsPrice = new Item(2, 20);
        public int FamHpRecovery = 20;
        public int FamHpReduce = 20;
        public int WeatherRef = 5;
        public int mailCDKeyGift = 0;
        public int MailExpire = 30; // 邮件过期天数
        public int MailUpdateInterval = 60; // 邮件刷新间隔(秒)
        public string GMMailTitle = "{value}"; // GM邮件标题, {value}为物品串
        public string GMMailMessage = "{value}"; // GM邮件内容, {value}为物品串
        public float PlayerDownExpPre = 0.25f;
        public int PlayItemRecoCost = 600;
        public int PlayItemRecoCostExp = 300;
        public int PlayItemRecoCount = 3;
        public int ElfLVUp = 5;
        public int WaitElfCount = 50;
        public int WaitItemsCount = 100;
        public double ElfRecycleScale = 0.6;
        public int ElfRecycleScaleLoveItem = 12006;
        public int MiningCostMax = 40;
        public int MiningCostReTime = 6;
        public int MiningCostPrice = 2;
        public int MiningCostBuyMax = 2;
        public int MiningBombBuyMax = 2;
        public int MiningCostBuyCount = 15;
        public int MiningBombPrice = 1;
        public int MiningBombCount = 10;
        public int bombId = 13041;
        public int miningBOSS = 10001;
        public int miningOccupiedCountLimit = 100;
        public int MysteryShopRef = 5;
        public Item MysteryShopPrice = new Item(2, 100);
        public Item MysteryShopPriceAdd = new Item(2, 200);
        public int MysteryShopItemCount = 6;
        public int MysteryShopRefreshCD = 24;
        public int sweetItemId = 12601;
        public int ElfBagMaxCount = 365;
        public int ElfBagMaxPage = 6;
        public double ElfHelpChangePer = 0.05;
        public int MeetPVPNumbe = 2000;
        public int RankVictoryCount = 50;
        public int RankVictoryCountMax = 100;
        public int RankCountAdd = 16;
        /// <summary>
        /// TimeSpan is not primitive, so LoadCSV fills these through TimeSpan.Parse; 23:50 would be
        /// written in the CSV as "23:50:00".
        /// </summary>
        public TimeSpan RankOpeningHours = new TimeSpan(6, 0, 0);
        public TimeSpan RankClosingHours = new TimeSpan(23, 50, 0);
        public TimeSpan RankClosingHoursReal = new TimeSpan(23, 59, 0);
        public int SweepAward10 = 10;
        /// <summary>
        /// 2,000,000,000 is just below int.MaxValue (2,147,483,647); a CSV value above that
        /// overflows in Convert.ChangeType, and this default is kept.
        /// </summary>
        public int MaxPoolExp = 2000000000;
        public double MaxFurnitureQuality = 1.63;
        public int ArtifactEtrPrice = 50;
        public Item ArtifactEtrItem = new Item(12201, 1);
        public double FurnitureRecoverPer = 0.7;
        public string ArtifactUpItem = "13061;13062";
        public string ArtifactStarItem = "13066";
        public double ArtifactRecoverPer = 0.8;
        public int ArtifactItemId = 13061;
        public int ElfFollowGridUpTime = 1;
        public int DDialogPassTime = 5;
        public int RoundDamageUpPre = 2;
        public int DamageUpRound = 20;
        public int battleSpeed2OpenLv = 12;
        public int dailyQuestOpenLc = 6;
        public int shopOpenLv = 8;
        public int pvpOpenLV = 14;
        public int Rankinglist = 21;
        public int Chatbox = 21;
        public int friendOpenLv = 30;
        public int autoBattle = 45;
        public int autoAtk = 5;
        public int figureLV = 45;
        public int fastBattleOpenLv = 22;
        public int fastBattleNumber = 5;
        public int towerOpenLv = 30;
        public int spDungeonOpenLv = 26;
        public int FamLvLimit = 36;
        public int mysteryShopOpenLv = 41;
        public int playerRoleOpenLv = 25;
        public int MiningOpenLV = 43;
        public int FurnOpenLv = 40;
        public int artifactMakeOpenLv = 55;
        public int PlayItemRecoOpen = 60;
        public int legendaryUnlockLevel = 61;
        public int elfEffortOpenLv = 4;
        public int elfIvOpenLv = 40;
        public int elfLoveOpenLv = 26;
        public int elfEvolveOpenLv = 10;
        public int ArtifactOpenLv = 55;
        public int ArtifactLookOpenLv = 55;
        public int elfStarOpenLv = 21;
        public int elfBringOpenLv = 16;
        public int[] teamUnlockMission = { 0, 0, 0, 12, 24, 37 };
        public int elfGridOpenLv = 30;
        public int elfXingGeOpenLv = 34;
        public int elfRecoverOpenLv = 11;
        public int Ornaments = 39;
        public int Equipment = 24;
        public int equipRefineOpenLv = 43;
        public int equipDevilOpenLv = 46;
        public int badgeOpenLv = 32;
        public int battleSubawayTimes = 40;
        public int battleSubawayRecoverTime = 3;
        public int battleSubawayBuyEnergy = 10;
        public int stageToGrowUpPlan = 40;
        public int arenaWinCountToPay = 3;
        public TimeSpan DailyResetTime = new TimeSpan(0, 0, 0);
        public int[] Day = new int[] { 6, 18 };
        public int maxMating = 2;
        public int requrePoint = 50;
        public int fullBreedLoveValue = 100;
        public int buyGodNumber = 60;
        public int baseGod = 30000;
        /// <summary>
        /// float is primitive, so these go through Convert.ChangeType; "0.67" becomes 0.67f under a
        /// culture that uses '.' as the decimal mark.
        /// </summary>
        public float pvpRankFrom1 = 0.67f;
        public float pvpRankTo1 = 0.85f;
        public float pvpRankFrom2 = 0.95f;
        public float pvpRankTo2 = 1.0f;
        public float pvpFightFrom1 = 0.67f;
        public float pvpFightTo1 = 1.0f;
        public float pvpFightFrom2 = 1.0f;
        public float pvpFightTo2 = 1.5f;
        public int calcPlayerExpPer = 180;
        public int diceNameCount = 10;
        public int PlayerNameChangeDia = 500;
        public int SpiritRebirth = 50;
        public int RebirthLv = 40;
        public int RebirthDiamondPerStar = 100;
        public int RebirthGoldPerStar = 1000000;
        public int Rebirthtime = 1;
        public double RebirthGoldPercent = 0.7;
        public int UniversalBellId = 10089;
        public int GoldForPerEquipExp = 1;
        public int SpDunRecoverTime = 120;
        public int SpDunRecoTimeEnd = 1;
        public int ThroneLimitPms = 1;
        public int TreasureRefreshCount = 10;
        public int ThroneMaxTeamCount = 6;
        public int MapSpeedCost = 1;
        public int lifeOdd1 = 3;
        public int lifeOdd2 = 10;
        public int playerTreasureWait = 30;
        public int TreasureProtection = 30;
        /// <summary>
        /// Delimited text like this is held in a plain string field, so LoadCSV copies it verbatim;
        /// only array-typed fields are split.
        /// </summary>
        public string WbCreateGiftBag = "1;20000|12151;10|13001;10";
        public string WbShareTheRewards = "2;10|1;10000|6;10";
        public double Proportion = 0.3;
        public string TreasureDefendSuccessReward = "1;20000";
        public int treasureTeamMax = 3;
        public string treasureUnlockTeamSpend = "0&2;300&2;500";
        public int OneRewardBeginning = 100;
        public int OneRewardSpace = 50;
        public int OneRewardEnding = 500;
        public int[] AvailableID = new int[] { 13001, 13002, 13003, 13004, 13005, 13006 };
        public string RefreshShopTime = "0;6;8;10;12;14;16;18;20;22";
        public string TreasureClearConsume = "2;5";
        public int Awaitspirit = 7;
        public int AwaitItme = 7;
        public int Timelimit = 1440;
        public int ThroneLimit = 7;
        public int PmCenterTaskRefresh = 12;
        /// <summary>
        /// Although the value contains '|', this is a string field, so separator1 is never applied
        /// to it.
        /// </summary>
        public string CrossServerElfContestRobots = "-224|-233|-242";
        public int CrossServerElfContestSocre = 1000;
        public double CrossServerElfContestMtach = 0.1;
        public int CrossServerElfContestMaxMtachCount = 3;
        public int CrossServerElfContestCount = 10;
        public int CrossServerElfContestMaxBuyCount = 10;
        public int CrossServerElfContestLowIntergal = 910;
        public int CrossServerElfContestRefreshSpend = 20;
        public int CrossServerElfContestBuyChallengeCountSpend = 20;
        public string RefreshShopCost = "0;20|20;30|50;50";
        public string DonateLimit = "4;2;1";
        public string DonateReward = "30;60;150";
        public int ReplenishSignCost = 100;
        public int ReplenishSignLimit = 5;
        public string MonthlyCardReward = "2;15000";
        public string LifeTimeCardReward = "2;50000";
        public int friendReduceLv = 10;
        public int friendAddLv = 20;
        public int friendActive = 3;
        public int friendCommendCD = 12;
        public int friendCommendCount = 10;
        public int GYMExpTotal = 10000;
        public int GYMGoldTotal = 20000;
        public TimeSpan GYMOpenTime = new TimeSpan(10, 0, 0);
        public TimeSpan GYMClosingHours = new TimeSpan(22, 50, 0);
        public TimeSpan GYMClosingHoursReal = new TimeSpan(22, 59, 0);
        public double GYMcureReduce = 0.1;
        public int GYMCoinId = 10040;
        public int GYMWOFCost = 1000;
        public int GYMTeamCount = 3;
        public int GYMTeamMemberCount = 6;
        public int GYMTeamMemberInitHP = 100;
        public int debrisStarLimit = 6;
        public int debrisQualityLimit = 3;
        public int purpleDebrisId = 10086;
        public int orangeDebrisId = 10087;
        public int redDebrisId = 10088;
        public int rebornAtkStone = 12221;
        public int rebornDefStone = 12231;
        public int rebornHpStone = 12246;
        public int rebornSpAtkStone = 12226;
        public int rebornSpDefStone = 12236;
        public int rebornSpeedStone = 12241;
        public int lowEvolveCardId = 12151;
        public int medEvolveCardId = 12152;
        public int higEvolveCardId = 12153;
        public int stone1 = 12101;
        public int stone2 = 12102;
        public int stone3 = 12103;
        public int stone4 = 12104;
        public int stone5 = 12105;
        public int stone6 = 12106;
        public int stone7 = 12107;
        public int stone8 = 12108;
        public int stone9 = 12109;
        public int megaStoneId = 12111;
        public int stone10 = 12121;
        public int stone11 = 12122;
        public int stone12 = 12123;
        public int stone13 = 12124;
        public int stone14 = 12125;
        public int stone15 = 12126;
        public int stone16 = 12127;
        public int stone17 = 12128;
        public int stone18 = 12129;
        public int PokemonQuality = 10;
        public int checkEquipPlayerLv = 0;
        /// <summary>
        /// isMobile and isIOS are ints, not bools, so their CSV cells must hold numbers; "true"
        /// would fail Convert.ChangeType and be logged.
        /// </summary>
        public int isMobile = 0;
        public int isIOS = 0;
    }
}
