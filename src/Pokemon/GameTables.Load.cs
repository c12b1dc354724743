/*
 * Reads the game's configuration tables from CSV files in one folder into static fields of
 * GameTables. Load first records the folder, then runs one braced block per table: it builds the
 * path from the folder and a fixed file name, writes a debug log line, and assigns the parsed
 * result to that table's field. The constants table goes through its own LoadCSV; every other
 * block calls CSVReader.LoadAsObjects with a row type and the encoding name "GBK". Blocks run in
 * the written order and none reads another table, so order only decides which fields are already
 * replaced if a load throws.
 */
using EasyGame;

namespace Pokemon
{
    public static partial class GameTables
    {
        /// <summary>
        /// Each call rereads every file under dataFolder. No field is cleared first, so a table
        /// keeps its old value until its own block runs. Nothing here locks, so a reader on another
        /// thread during Load can see some tables new and others still old; finish Load before
        /// reading tables that must agree with each other.
        /// </summary>
        public static void Load(string dataFolder)
        {
            // confPath is set before any file is opened, so it already names the new folder even
            // if the first load throws and every table still holds its earlier content.
            confPath = dataFolder;
            // 常量
            {
                // Each table sits in its own braced block so that the local filePath can be
                // declared again in the next one. With dataFolder "conf" this gives
                // "conf/TConstants_常量.csv"; a null dataFolder is formatted as an empty string,
                // giving "/TConstants_常量.csv", a path rooted at the file-system root.
                string filePath = string.Format("{0}/TConstants_常量.csv", dataFolder);
                // The log line is written before the read, so if the read throws, the last "Load"
                // entry in the debug log names the file that failed.
                Log.Debug("Load {0}", filePath);
                // Unlike every later block, this one goes through TConstants.LoadCSV and passes no
                // encoding argument, so this file's encoding is decided by that loader and not by
                // the "GBK" name passed elsewhere.
                TConstants = TConstants.LoadCSV(filePath);
            }

            // 精灵中心
            {
                // From here on each path has the form "{dataFolder}/<English part>_<Chinese
                // part>.csv". The Chinese part must match the file name on disk character for
                // character, or this table cannot be found.
                string filePath = string.Format("{0}/PokemonCenter_精灵中心.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // "GBK" names the encoding used to read this file and all the following ones. They
                // are therefore expected to be stored in GBK rather than UTF-8; a file stored
                // another way would have its Chinese text decoded wrongly.
                精灵中心 = CSVReader.LoadAsObjects<table_精灵中心>(filePath,"GBK");
            }

            // 宝可梦特性
            {
                // A dataFolder that ends in a slash, such as "conf/", yields
                // "conf//TAbility_宝可梦特性.csv", because the format string always adds its own "/"
                // after {0}.
                string filePath = string.Format("{0}/TAbility_宝可梦特性.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // The field is replaced by a new object. Code that copied the earlier reference
                // keeps reading the old rows, while code that reads GameTables.宝可梦特性 again sees
                // the new ones.
                宝可梦特性 = CSVReader.LoadAsObjects<table_宝可梦特性>(filePath,"GBK");
            }

            // 活动配置
            {
                string filePath = string.Format("{0}/TActiveConfiguration_活动配置.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // The field's declared type must accept what LoadAsObjects<table_活动配置> returns, or
                // this line does not compile; this keeps the row type and the target field tied
                // together.
                活动配置 = CSVReader.LoadAsObjects<table_活动配置>(filePath,"GBK");
            }

            // 任务活跃度奖励
            {
                // This literal is the only place in Load where the file name appears, so renaming
                // the CSV means editing this string to match.
                string filePath = string.Format("{0}/TActiveReward_任务活跃度奖励.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // If this read throws, the exception leaves Load at once. 常量 through 活动配置 already
                // hold new data, while this table and every one after it keep whatever they held
                // before.
                任务活跃度奖励 = CSVReader.LoadAsObjects<table_任务活跃度奖励>(filePath,"GBK");
            }

            // 宝可梦进阶
            {
                // The path is built only from dataFolder and a fixed name; no existence check is
                // made before the read, so a missing file shows up as whatever the reader does
                // with an absent path.
                string filePath = string.Format("{0}/TAdvanced_宝可梦进阶.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                宝可梦进阶 = CSVReader.LoadAsObjects<table_宝可梦进阶>(filePath,"GBK");
            }

            // 一键捕捉
            {
                string filePath = string.Format("{0}/TAkeyCapture_一键捕捉.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 一键捕捉, like every block here, reads only its own file, so moving a block within
                // Load changes only the log order and which tables are already updated when a
                // failure occurs.
                一键捕捉 = CSVReader.LoadAsObjects<table_一键捕捉>(filePath,"GBK");
            }

            // 公告
            {
                // With dataFolder "data", the log message reads "Load data/TAnnouncement_公告.csv",
                // the same string that is passed to the reader.
                string filePath = string.Format("{0}/TAnnouncement_公告.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                公告 = CSVReader.LoadAsObjects<table_公告>(filePath,"GBK");
            }

            // 预约礼包
            {
                string filePath = string.Format("{0}/TAppointmentGift_预约礼包.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // Running Load twice reads 预约礼包 twice from disk; nothing here caches the previous
                // result or compares it with the new one.
                预约礼包 = CSVReader.LoadAsObjects<table_预约礼包>(filePath,"GBK");
            }

            // 克制属性
            {
                string filePath = string.Format("{0}/TAttribute_克制属性.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 克制属性 is filled exactly like its neighbours. Adding a table means copying one
                // block and changing three things together: the file name, the row type argument,
                // and the target field.
                克制属性 = CSVReader.LoadAsObjects<table_克制属性>(filePath,"GBK");
            }

            // 战斗地铁
            {
                // TBattleMetro, TBattlesubwayRandClip and TBattlesubway are three separate files
                // feeding three fields. The last two share the "TBattlesubway" stem, so a block
                // copied between them must change both the file name and the type argument.
                string filePath = string.Format("{0}/TBattleMetro_战斗地铁.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                战斗地铁 = CSVReader.LoadAsObjects<table_战斗地铁>(filePath,"GBK");
            }

            // 战斗地铁随机事件
            {
                string filePath = string.Format("{0}/TBattlesubwayRandClip_战斗地铁随机事件.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // The field 战斗地铁随机事件 and the type table_战斗地铁随机事件 repeat the Chinese part of the
                // file name exactly; the same three-way match holds for every LoadAsObjects block
                // in Load.
                战斗地铁随机事件 = CSVReader.LoadAsObjects<table_战斗地铁随机事件>(filePath,"GBK");
            }

            // 战斗地铁设置
            {
                string filePath = string.Format("{0}/TBattlesubway_战斗地铁设置.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 战斗地铁设置 is read after 战斗地铁随机事件 even though its file name is shorter; no block
                // here reads another, so this order creates no dependency between them.
                战斗地铁设置 = CSVReader.LoadAsObjects<table_战斗地铁设置>(filePath,"GBK");
            }

            // 开服大比拼
            {
                // The prefix is written "Tbigcompete", with lower-case letters after the T. On a
                // case-sensitive file system the literal must match the casing of the file on disk
                // exactly.
                string filePath = string.Format("{0}/Tbigcompete_开服大比拼.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                开服大比拼 = CSVReader.LoadAsObjects<table_开服大比拼>(filePath,"GBK");
            }

            // 生蛋孵化
            {
                // The three breeding files keep the lower-case "breeding" after the T in their
                // literals; each resolves to its own file and fills its own table field.
                string filePath = string.Format("{0}/TbreedingHatch_生蛋孵化.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                生蛋孵化 = CSVReader.LoadAsObjects<table_生蛋孵化>(filePath,"GBK");
            }

            // 宠物生蛋品质筛选
            {
                string filePath = string.Format("{0}/TbreedingQuality_宠物生蛋品质筛选.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 宠物生蛋品质筛选 is assigned between 生蛋孵化 and 宠物随机蛋孵化; if this read throws, 生蛋孵化 already
                // holds new rows and 宠物随机蛋孵化 does not.
                宠物生蛋品质筛选 = CSVReader.LoadAsObjects<table_宠物生蛋品质筛选>(filePath,"GBK");
            }

            // 宠物随机蛋孵化
            {
                string filePath = string.Format("{0}/TbreedingRandom_宠物随机蛋孵化.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                宠物随机蛋孵化 = CSVReader.LoadAsObjects<table_宠物随机蛋孵化>(filePath,"GBK");
            }

            // 元旦精灵
            {
                // The English part of a file name here only has to match the disk; nothing in Load
                // checks it against the Chinese part or the field name.
                string filePath = string.Format("{0}/TChristmasEve_元旦精灵.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                元旦精灵 = CSVReader.LoadAsObjects<table_元旦精灵>(filePath,"GBK");
            }

            // 精灵大赛奖励
            {
                string filePath = string.Format("{0}/TContestAwards_精灵大赛奖励.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // A successful read returns before the next block starts, so by the time 最高通关等级 is
                // read, 精灵大赛奖励 already holds its new rows.
                精灵大赛奖励 = CSVReader.LoadAsObjects<table_精灵大赛奖励>(filePath,"GBK");
            }

            // 最高通关等级
            {
                // The format string uses the single placeholder {0}; dataFolder is inserted as is,
                // so a relative folder is resolved against the process's current directory when
                // the file is opened.
                string filePath = string.Format("{0}/TCustomsClearance_最高通关等级.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                最高通关等级 = CSVReader.LoadAsObjects<table_最高通关等级>(filePath,"GBK");
            }

            // 每日消费
            {
                // TDailyCon, TDailyGifts and TDailyRecharge share the "TDaily" stem and are read
                // one after another, each into a separate field.
                string filePath = string.Format("{0}/TDailyCon_每日消费.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                每日消费 = CSVReader.LoadAsObjects<table_每日消费>(filePath,"GBK");
            }

            // 每日送礼
            {
                string filePath = string.Format("{0}/TDailyGifts_每日送礼.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // Each LoadAsObjects call receives a new path string from string.Format; nothing
                // is passed from one block to the next except dataFolder.
                每日送礼 = CSVReader.LoadAsObjects<table_每日送礼>(filePath,"GBK");
            }

            // 每日充值
            {
                string filePath = string.Format("{0}/TDailyRecharge_每日充值.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                每日充值 = CSVReader.LoadAsObjects<table_每日充值>(filePath,"GBK");
            }

            // 钻石点金
            {
                // The literal is kept exactly as written; it must match the file on disk character
                // for character.
                string filePath = string.Format("{0}/TDaimChGold_钻石点金.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                钻石点金 = CSVReader.LoadAsObjects<table_钻石点金>(filePath,"GBK");
            }

            // 天降钻石
            {
                string filePath = string.Format("{0}/TDaysDiamond_天降钻石.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 天降钻石 is read with the same "GBK" name as every other CSVReader block; a table
                // whose file is stored in another encoding would need a different argument in this
                // one call.
                天降钻石 = CSVReader.LoadAsObjects<table_天降钻石>(filePath,"GBK");
            }

            // 碎片互换
            {
                // The file name contains both ASCII letters and Chinese characters; the path
                // string is a normal .NET string, so it carries them unchanged to the reader.
                string filePath = string.Format("{0}/TDebrisSwap_碎片互换.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                碎片互换 = CSVReader.LoadAsObjects<table_碎片互换>(filePath,"GBK");
            }

            // 十连福利
            {
                string filePath = string.Format("{0}/TDecennium_十连福利.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 十连福利 follows the same pattern: build the path, log it, assign the parsed table.
                十连福利 = CSVReader.LoadAsObjects<table_十连福利>(filePath,"GBK");
            }

            // 钻石消费
            {
                string filePath = string.Format("{0}/TDiamondCon_钻石消费.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // Once this assignment completes, 钻石消费 points at the newly parsed object; earlier
                // readers of the field are not notified.
                钻石消费 = CSVReader.LoadAsObjects<table_钻石消费>(filePath,"GBK");
            }

            // 关卡自动
            {
                // TDungeonAuto, TDungeonMaps, TDungeonsMonsters and TDungeons are four files whose
                // names differ by a suffix or an extra "s"; each block must keep its own exact
                // literal.
                string filePath = string.Format("{0}/TDungeonAuto_关卡自动.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                关卡自动 = CSVReader.LoadAsObjects<table_关卡自动>(filePath,"GBK");
            }

            // 副本地图
            {
                string filePath = string.Format("{0}/TDungeonMaps_副本地图.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 副本地图 is read before 关卡信息 in this sequence, but neither block refers to the
                // other's field, so reversing them would not change what each one contains.
                副本地图 = CSVReader.LoadAsObjects<table_副本地图>(filePath,"GBK");
            }

            // 怪物能力
            {
                string filePath = string.Format("{0}/TDungeonsMonsters_怪物能力.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // The "Dungeons" in TDungeonsMonsters has an "s" that TDungeonMaps lacks; both
                // spellings are literal parts of the file names.
                怪物能力 = CSVReader.LoadAsObjects<table_怪物能力>(filePath,"GBK");
            }

            // 关卡信息
            {
                string filePath = string.Format("{0}/TDungeons_关卡信息.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 关卡信息 comes from TDungeons_关卡信息.csv, whose English part is the shortest of the
                // four dungeon names.
                关卡信息 = CSVReader.LoadAsObjects<table_关卡信息>(filePath,"GBK");
            }

            // 神器特性
            {
                // The six TEArtifact files load in this order: ability, extra ability, extra type,
                // star level, upgrade level, then the main 神器 table. None reads another while
                // loading, so 神器 coming last carries no dependency.
                string filePath = string.Format("{0}/TEArtifactAbility_神器特性.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                神器特性 = CSVReader.LoadAsObjects<table_神器特性>(filePath,"GBK");
            }

            // 神器附加属性
            {
                string filePath = string.Format("{0}/TEArtifactEtrAbility_神器附加属性.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // A throw while reading this file leaves 神器特性 already replaced and 神器附加属性 with its
                // old value, because the assignment never completes.
                神器附加属性 = CSVReader.LoadAsObjects<table_神器附加属性>(filePath,"GBK");
            }

            // 神器附加类型
            {
                string filePath = string.Format("{0}/TEArtifactEtrType_神器附加类型.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // The generic argument table_神器附加类型 only fixes the element type of the result; the
                // file and field names around it must be changed in step with it.
                神器附加类型 = CSVReader.LoadAsObjects<table_神器附加类型>(filePath,"GBK");
            }

            // 神器升星相关
            {
                string filePath = string.Format("{0}/TEArtifactStarLv_神器升星相关.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 神器升星相关 is the fourth of the six artifact tables read in a row.
                神器升星相关 = CSVReader.LoadAsObjects<table_神器升星相关>(filePath,"GBK");
            }

            // 神器强化相关
            {
                string filePath = string.Format("{0}/TEArtifactUpLv_神器强化相关.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 神器强化相关 is the fifth artifact table; the main 神器 table follows immediately.
                神器强化相关 = CSVReader.LoadAsObjects<table_神器强化相关>(filePath,"GBK");
            }

            // 神器
            {
                string filePath = string.Format("{0}/TEArtifact_神器.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // The last of the artifact group; from here on, all six artifact fields hold data
                // from dataFolder.
                神器 = CSVReader.LoadAsObjects<table_神器>(filePath,"GBK");
            }

            // 所有装备效果引用表
            {
                string filePath = string.Format("{0}/TEffect_所有装备效果引用表.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 所有装备效果引用表 is filled by the same generic reader as its neighbours; its position
                // between the artifact and TElf groups has no effect on its content.
                所有装备效果引用表 = CSVReader.LoadAsObjects<table_所有装备效果引用表>(filePath,"GBK");
            }

            // 宝可梦不可繁殖列表
            {
                // The TElf group runs from here to TElf_宝可梦.csv. Each file name begins with "TElf"
                // and ends with the Chinese table name.
                string filePath = string.Format("{0}/TElfBan_宝可梦不可繁殖列表.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                宝可梦不可繁殖列表 = CSVReader.LoadAsObjects<table_宝可梦不可繁殖列表>(filePath,"GBK");
            }

            // 宝可梦携带品格子
            {
                string filePath = string.Format("{0}/TElfBringGrid_宝可梦携带品格子.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 宝可梦携带品格子 is read before 宝可梦携带品, but both are independent reads into separate
                // fields.
                宝可梦携带品格子 = CSVReader.LoadAsObjects<table_宝可梦携带品格子>(filePath,"GBK");
            }

            // 宝可梦携带品
            {
                string filePath = string.Format("{0}/TElfBring_宝可梦携带品.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // A failure on this file leaves 宝可梦携带品格子 new and 宝可梦携带品 old, so code using both
                // would see a mix until Load succeeds.
                宝可梦携带品 = CSVReader.LoadAsObjects<table_宝可梦携带品>(filePath,"GBK");
            }

            // 宝可梦组合
            {
                string filePath = string.Format("{0}/TElfCombo_宝可梦组合.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 宝可梦组合 is assigned from its own file only; no row check or cross-reference to 宝可梦
                // happens here.
                宝可梦组合 = CSVReader.LoadAsObjects<table_宝可梦组合>(filePath,"GBK");
            }

            // 宝可梦跟随格子解锁
            {
                string filePath = string.Format("{0}/TElfFollowGrid_宝可梦跟随格子解锁.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // TElfFollowGrid and TElfHelpGrid are separate files for two different grid
                // tables, read one after the other.
                宝可梦跟随格子解锁 = CSVReader.LoadAsObjects<table_宝可梦跟随格子解锁>(filePath,"GBK");
            }

            // 宝可梦助阵格子
            {
                string filePath = string.Format("{0}/TElfHelpGrid_宝可梦助阵格子.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                宝可梦助阵格子 = CSVReader.LoadAsObjects<table_宝可梦助阵格子>(filePath,"GBK");
            }

            // 宝可梦个体值
            {
                string filePath = string.Format("{0}/TElfIV_宝可梦个体值.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // With dataFolder "tables", this logs "Load tables/TElfIV_宝可梦个体值.csv" before the
                // read.
                宝可梦个体值 = CSVReader.LoadAsObjects<table_宝可梦个体值>(filePath,"GBK");
            }

            // 宝可梦等级
            {
                string filePath = string.Format("{0}/TElfLevel_宝可梦等级.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 宝可梦等级 is replaced as a whole; any rows in the previous object are dropped from
                // the field, not merged with the new ones.
                宝可梦等级 = CSVReader.LoadAsObjects<table_宝可梦等级>(filePath,"GBK");
            }

            // 宝可梦亲密度
            {
                string filePath = string.Format("{0}/TElfLove_宝可梦亲密度.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // The read for 宝可梦亲密度 starts only after 宝可梦等级 has been assigned, because the
                // blocks run one after another on the calling thread.
                宝可梦亲密度 = CSVReader.LoadAsObjects<table_宝可梦亲密度>(filePath,"GBK");
            }

            // 精灵三选一
            {
                string filePath = string.Format("{0}/TElfOneInThree_精灵三选一.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 精灵三选一 sits inside the TElf run because its file name starts with
                // "TElfOneInThree"; its field name uses 精灵 rather than 宝可梦, and both are kept
                // exactly as written.
                精灵三选一 = CSVReader.LoadAsObjects<table_精灵三选一>(filePath,"GBK");
            }

            // 宝可梦品阶相关
            {
                string filePath = string.Format("{0}/TElfQuality_宝可梦品阶相关.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // The file name and the table name must change together if this table is renamed;
                // nothing derives one from the other.
                宝可梦品阶相关 = CSVReader.LoadAsObjects<table_宝可梦品阶相关>(filePath,"GBK");
            }

            // 努力值升阶
            {
                string filePath = string.Format("{0}/TElfSeerValue_努力值升阶.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 努力值升阶 comes from a TElf-prefixed file whose English part is kept as written in
                // the literal.
                努力值升阶 = CSVReader.LoadAsObjects<table_努力值升阶>(filePath,"GBK");
            }

            // 宝可梦技能
            {
                string filePath = string.Format("{0}/TElfSkill_宝可梦技能.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 宝可梦技能 uses the same "GBK" read as the rest of the TElf group.
                宝可梦技能 = CSVReader.LoadAsObjects<table_宝可梦技能>(filePath,"GBK");
            }

            // 宝可梦星级改变
            {
                string filePath = string.Format("{0}/TElfStarChange_宝可梦星级改变.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // TElfStarChange and TElfStarUp are two separate files for two star-related
                // tables, read back to back.
                宝可梦星级改变 = CSVReader.LoadAsObjects<table_宝可梦星级改变>(filePath,"GBK");
            }

            // 宝可梦星级加成
            {
                string filePath = string.Format("{0}/TElfStarUp_宝可梦星级加成.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                宝可梦星级加成 = CSVReader.LoadAsObjects<table_宝可梦星级加成>(filePath,"GBK");
            }

            // 精灵特性类天赋
            {
                string filePath = string.Format("{0}/TElfTalentAbility_精灵特性类天赋.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // TElfTalentAbility is read before TElfTalent; the longer name comes first here,
                // and the order carries no dependency.
                精灵特性类天赋 = CSVReader.LoadAsObjects<table_精灵特性类天赋>(filePath,"GBK");
            }

            // 精灵天赋
            {
                string filePath = string.Format("{0}/TElfTalent_精灵天赋.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 精灵天赋 is filled from TElfTalent_精灵天赋.csv right after its companion table.
                精灵天赋 = CSVReader.LoadAsObjects<table_精灵天赋>(filePath,"GBK");
            }

            // 宝可梦性格
            {
                string filePath = string.Format("{0}/TElfXingGe_宝可梦性格.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // The English part "TElfXingGe" must match the file on disk, including the capital
                // G.
                宝可梦性格 = CSVReader.LoadAsObjects<table_宝可梦性格>(filePath,"GBK");
            }

            // 宝可梦
            {
                // TElf_宝可梦.csv is read after every other TElf file. As with the artifacts, no
                // block here uses 宝可梦, so this position does not affect what is read.
                string filePath = string.Format("{0}/TElf_宝可梦.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // After this assignment the whole TElf group, from 宝可梦不可繁殖列表 down to 宝可梦, holds
                // data from dataFolder.
                宝可梦 = CSVReader.LoadAsObjects<table_宝可梦>(filePath,"GBK");
            }

            // 遭遇战
            {
                string filePath = string.Format("{0}/TEngage_遭遇战.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 遭遇战 and 元旦入口 are single independent reads between the TElf and Tequip groups.
                遭遇战 = CSVReader.LoadAsObjects<table_遭遇战>(filePath,"GBK");
            }

            // 元旦入口
            {
                string filePath = string.Format("{0}/TEntryYuandan_元旦入口.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                元旦入口 = CSVReader.LoadAsObjects<table_元旦入口>(filePath,"GBK");
            }

            // 携带品成长属性
            {
                // The Tequip group keeps "equip" in lower case after the T in all five literals;
                // on a case-sensitive file system they must match that casing.
                string filePath = string.Format("{0}/TequipAttribute_携带品成长属性.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                携带品成长属性 = CSVReader.LoadAsObjects<table_携带品成长属性>(filePath,"GBK");
            }

            // 携带品吞噬提供的经验值
            {
                string filePath = string.Format("{0}/TequipExp_携带品吞噬提供的经验值.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 携带品吞噬提供的经验值 is the longest Chinese table name in the Tequip group; the field,
                // the row type and the file name all repeat it exactly.
                携带品吞噬提供的经验值 = CSVReader.LoadAsObjects<table_携带品吞噬提供的经验值>(filePath,"GBK");
            }

            // 携带品初始属性
            {
                string filePath = string.Format("{0}/TequipInitial_携带品初始属性.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                携带品初始属性 = CSVReader.LoadAsObjects<table_携带品初始属性>(filePath,"GBK");
            }

            // 携带品升级
            {
                string filePath = string.Format("{0}/TequipLv_携带品升级.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 携带品升级 is read just before 携带品总表, the last Tequip file.
                携带品升级 = CSVReader.LoadAsObjects<table_携带品升级>(filePath,"GBK");
            }

            // 携带品总表
            {
                // Tequip_携带品总表.csv is read after the four Tequip tables with longer names; none
                // depends on it during Load.
                string filePath = string.Format("{0}/Tequip_携带品总表.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                携带品总表 = CSVReader.LoadAsObjects<table_携带品总表>(filePath,"GBK");
            }

            // 天天充值
            {
                string filePath = string.Format("{0}/TEverydayRecharge_天天充值.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 天天充值 is one of several recharge-related tables in Load, each read from its own
                // file into its own field.
                天天充值 = CSVReader.LoadAsObjects<table_天天充值>(filePath,"GBK");
            }

            // 秘境层数
            {
                // TFamLv is read before TFam, so if TFam_秘境事件.csv fails, 秘境层数 is already new while
                // 秘境事件 is still old.
                string filePath = string.Format("{0}/TFamLv_秘境层数.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                秘境层数 = CSVReader.LoadAsObjects<table_秘境层数>(filePath,"GBK");
            }

            // 秘境事件
            {
                string filePath = string.Format("{0}/TFam_秘境事件.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                秘境事件 = CSVReader.LoadAsObjects<table_秘境事件>(filePath,"GBK");
            }

            // 家园寻宝搜神
            {
                string filePath = string.Format("{0}/TFGashapon_家园寻宝搜神.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 家园寻宝搜神 comes from a file whose name begins with "TFGashapon", which differs from
                // the later TGashapon files by the extra F.
                家园寻宝搜神 = CSVReader.LoadAsObjects<table_家园寻宝搜神>(filePath,"GBK");
            }

            // 家园扩建相关
            {
                string filePath = string.Format("{0}/TFHomeLandLv_家园扩建相关.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 家园扩建相关 is read between the TFGashapon and TFirstGroupon files.
                家园扩建相关 = CSVReader.LoadAsObjects<table_家园扩建相关>(filePath,"GBK");
            }

            // 首充团购
            {
                string filePath = string.Format("{0}/TFirstGroupon_首充团购.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                首充团购 = CSVReader.LoadAsObjects<table_首充团购>(filePath,"GBK");
            }

            // 闪光精灵
            {
                string filePath = string.Format("{0}/TFlashElf_闪光精灵.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 闪光精灵 is read with the same reader, encoding name and logging as its neighbours.
                闪光精灵 = CSVReader.LoadAsObjects<table_闪光精灵>(filePath,"GBK");
            }

            // 家园搜素
            {
                string filePath = string.Format("{0}/TFSearch_家园搜素.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // The Chinese part of this file name must match the disk character for character,
                // as written in the literal.
                家园搜素 = CSVReader.LoadAsObjects<table_家园搜素>(filePath,"GBK");
            }

            // 功能开放
            {
                string filePath = string.Format("{0}/TFunctionopen_功能开放.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 功能开放 is one read into one field; Load does nothing else with the rows it
                // returns.
                功能开放 = CSVReader.LoadAsObjects<table_功能开放>(filePath,"GBK");
            }

            // 家具附加属性品质随机
            {
                // Six TFurniture files follow, each into its own field; the main 家具 table comes
                // last of the group.
                string filePath = string.Format("{0}/TFurnitureExtraQual_家具附加属性品质随机.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                家具附加属性品质随机 = CSVReader.LoadAsObjects<table_家具附加属性品质随机>(filePath,"GBK");
            }

            // 家具附加属性类型随机
            {
                string filePath = string.Format("{0}/TFurnitureExtraType_家具附加属性类型随机.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                家具附加属性类型随机 = CSVReader.LoadAsObjects<table_家具附加属性类型随机>(filePath,"GBK");
            }

            // 家具升级相关
            {
                string filePath = string.Format("{0}/TFurnitureLv_家具升级相关.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 家具升级相关 sits between the two extra-attribute tables and 制作商城家具, with no reads
                // between them.
                家具升级相关 = CSVReader.LoadAsObjects<table_家具升级相关>(filePath,"GBK");
            }

            // 制作商城家具
            {
                string filePath = string.Format("{0}/TFurnitureMake_制作商城家具.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                制作商城家具 = CSVReader.LoadAsObjects<table_制作商城家具>(filePath,"GBK");
            }

            // 家具品相相关
            {
                string filePath = string.Format("{0}/TFurnitureQuality_家具品相相关.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 家具品相相关 is the fifth furniture table; if it throws, 家具 below is not read in this
                // call.
                家具品相相关 = CSVReader.LoadAsObjects<table_家具品相相关>(filePath,"GBK");
            }

            // 家具
            {
                string filePath = string.Format("{0}/TFurniture_家具.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 家具 closes the furniture group; all six furniture fields now come from
                // dataFolder.
                家具 = CSVReader.LoadAsObjects<table_家具>(filePath,"GBK");
            }

            // 扭蛋掉落
            {
                // TGashaponLoot and TGashaponReward are read before TGashapon; the three are
                // separate files and separate fields.
                string filePath = string.Format("{0}/TGashaponLoot_扭蛋掉落.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                扭蛋掉落 = CSVReader.LoadAsObjects<table_扭蛋掉落>(filePath,"GBK");
            }

            // 扭蛋十连抽奖励
            {
                string filePath = string.Format("{0}/TGashaponReward_扭蛋十连抽奖励.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                扭蛋十连抽奖励 = CSVReader.LoadAsObjects<table_扭蛋十连抽奖励>(filePath,"GBK");
            }

            // 扭蛋
            {
                string filePath = string.Format("{0}/TGashapon_扭蛋.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 扭蛋 is assigned last of the three TGashapon tables.
                扭蛋 = CSVReader.LoadAsObjects<table_扭蛋>(filePath,"GBK");
            }

            // GM好友帮助
            {
                string filePath = string.Format("{0}/TGMHelp_GM好友帮助.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // C# allows a mixed Latin and Chinese identifier, so GM好友帮助 and table_GM好友帮助 are
                // valid names; they repeat the Chinese text of the file name after "TGMHelp_".
                GM好友帮助 = CSVReader.LoadAsObjects<table_GM好友帮助>(filePath,"GBK");
            }

            // 神兽捕获
            {
                string filePath = string.Format("{0}/TGodbeast_神兽捕获.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 神兽捕获 is read from TGodbeast_神兽捕获.csv before 金蛋送礼.
                神兽捕获 = CSVReader.LoadAsObjects<table_神兽捕获>(filePath,"GBK");
            }

            // 金蛋送礼
            {
                string filePath = string.Format("{0}/TGoldenEggs_金蛋送礼.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                金蛋送礼 = CSVReader.LoadAsObjects<table_金蛋送礼>(filePath,"GBK");
            }

            // 阵容格子类型
            {
                string filePath = string.Format("{0}/TGridType_阵容格子类型.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // TGridType and TGridUp feed 阵容格子类型 and 阵容格子加成, two fields read one after the
                // other.
                阵容格子类型 = CSVReader.LoadAsObjects<table_阵容格子类型>(filePath,"GBK");
            }

            // 阵容格子加成
            {
                string filePath = string.Format("{0}/TGridUp_阵容格子加成.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                阵容格子加成 = CSVReader.LoadAsObjects<table_阵容格子加成>(filePath,"GBK");
            }

            // 公会boss
            {
                string filePath = string.Format("{0}/TGuildBoss_公会boss.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // The field name 公会boss mixes Chinese with lower-case Latin letters; the same
                // casing appears in the file name and the type name table_公会boss.
                公会boss = CSVReader.LoadAsObjects<table_公会boss>(filePath,"GBK");
            }

            // 公会建筑
            {
                string filePath = string.Format("{0}/TGuildBuilding_公会建筑.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                公会建筑 = CSVReader.LoadAsObjects<table_公会建筑>(filePath,"GBK");
            }

            // 公会日志
            {
                string filePath = string.Format("{0}/TGuildLog_公会日志.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 公会日志 is the third of three TGuild files read in a row.
                公会日志 = CSVReader.LoadAsObjects<table_公会日志>(filePath,"GBK");
            }

            // 道馆名望等级以及收益
            {
                // Five TGYM files follow, ending with TGYM_道馆表.csv; each fills its own field, and
                // none reads another.
                string filePath = string.Format("{0}/TGYMLv_道馆名望等级以及收益.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                道馆名望等级以及收益 = CSVReader.LoadAsObjects<table_道馆名望等级以及收益>(filePath,"GBK");
            }

            // 道馆转盘奖励
            {
                string filePath = string.Format("{0}/TGYMReward_道馆转盘奖励.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                道馆转盘奖励 = CSVReader.LoadAsObjects<table_道馆转盘奖励>(filePath,"GBK");
            }

            // 道馆规则
            {
                string filePath = string.Format("{0}/TGYMRule_道馆规则.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 道馆规则 is read between the turntable reward and stage info tables.
                道馆规则 = CSVReader.LoadAsObjects<table_道馆规则>(filePath,"GBK");
            }

            // 道馆关卡信息
            {
                string filePath = string.Format("{0}/TGYMStageInfo_道馆关卡信息.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                道馆关卡信息 = CSVReader.LoadAsObjects<table_道馆关卡信息>(filePath,"GBK");
            }

            // 道馆表
            {
                string filePath = string.Format("{0}/TGYM_道馆表.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 道馆表 closes the TGYM group; if any earlier TGYM read throws, it is not reached in
                // this call.
                道馆表 = CSVReader.LoadAsObjects<table_道馆表>(filePath,"GBK");
            }

            // 万圣节
            {
                string filePath = string.Format("{0}/THallowmas_万圣节.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                万圣节 = CSVReader.LoadAsObjects<table_万圣节>(filePath,"GBK");
            }

            // 中秋集字
            {
                string filePath = string.Format("{0}/THappyMidAutumn_中秋集字.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 中秋集字 is read from its own file right after 万圣节.
                中秋集字 = CSVReader.LoadAsObjects<table_中秋集字>(filePath,"GBK");
            }

            // 狩猎区掉落
            {
                // THuntLoot is read before THunt, so a failure on THunt_狩猎区.csv leaves 狩猎区掉落 new
                // and 狩猎区 old.
                string filePath = string.Format("{0}/THuntLoot_狩猎区掉落.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                狩猎区掉落 = CSVReader.LoadAsObjects<table_狩猎区掉落>(filePath,"GBK");
            }

            // 狩猎区
            {
                string filePath = string.Format("{0}/THunt_狩猎区.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                狩猎区 = CSVReader.LoadAsObjects<table_狩猎区>(filePath,"GBK");
            }

            // 成长计划
            {
                // A long run of THuo-prefixed files starts here and lasts until THuoZhuanPan; each
                // is an independent read into its own field.
                string filePath = string.Format("{0}/THuoChengZhang_成长计划.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                成长计划 = CSVReader.LoadAsObjects<table_成长计划>(filePath,"GBK");
            }

            // 集字活动
            {
                string filePath = string.Format("{0}/THuoCollent_集字活动.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                集字活动 = CSVReader.LoadAsObjects<table_集字活动>(filePath,"GBK");
            }

            // 消费大血拼
            {
                string filePath = string.Format("{0}/THuoConsumption_消费大血拼.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 消费大血拼 follows the same three steps as every THuo block: build the path, log it,
                // assign the parsed table.
                消费大血拼 = CSVReader.LoadAsObjects<table_消费大血拼>(filePath,"GBK");
            }

            // 邀请
            {
                string filePath = string.Format("{0}/THuoInvite_邀请.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                邀请 = CSVReader.LoadAsObjects<table_邀请>(filePath,"GBK");
            }

            // 一元礼包
            {
                string filePath = string.Format("{0}/THuoOneRMB_一元礼包.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 一元礼包 is filled from THuoOneRMB_一元礼包.csv; the literal is kept exactly as written.
                一元礼包 = CSVReader.LoadAsObjects<table_一元礼包>(filePath,"GBK");
            }

            // 登录有礼
            {
                string filePath = string.Format("{0}/THuoPolite_登录有礼.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                登录有礼 = CSVReader.LoadAsObjects<table_登录有礼>(filePath,"GBK");
            }

            // 签到
            {
                string filePath = string.Format("{0}/THuoQianDao_签到.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 签到 is read from THuoQianDao_签到.csv between 登录有礼 and 首充礼包.
                签到 = CSVReader.LoadAsObjects<table_签到>(filePath,"GBK");
            }

            // 首充礼包
            {
                string filePath = string.Format("{0}/THuoRechargeFrist_首充礼包.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                首充礼包 = CSVReader.LoadAsObjects<table_首充礼包>(filePath,"GBK");
            }

            // 累计充值活动
            {
                string filePath = string.Format("{0}/THuoRechargeSum_累计充值活动.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 累计充值活动 is one of several recharge-related tables in Load; each comes from a
                // different file.
                累计充值活动 = CSVReader.LoadAsObjects<table_累计充值活动>(filePath,"GBK");
            }

            // 神兽任务描述
            {
                // The four red-elf files load in this order: task detail, task shop, task, then
                // THuoRedElf_神兽降临.csv; no block here uses the others' fields.
                string filePath = string.Format("{0}/THuoRedElfTaskDetail_神兽任务描述.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                神兽任务描述 = CSVReader.LoadAsObjects<table_神兽任务描述>(filePath,"GBK");
            }

            // 神兽任务活动兑换商店
            {
                string filePath = string.Format("{0}/THuoRedElfTaskShop_神兽任务活动兑换商店.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                神兽任务活动兑换商店 = CSVReader.LoadAsObjects<table_神兽任务活动兑换商店>(filePath,"GBK");
            }

            // 神兽任务活动任务
            {
                string filePath = string.Format("{0}/THuoRedElfTask_神兽任务活动任务.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 神兽任务活动任务 is read just before the main 神兽降临 table.
                神兽任务活动任务 = CSVReader.LoadAsObjects<table_神兽任务活动任务>(filePath,"GBK");
            }

            // 神兽降临
            {
                string filePath = string.Format("{0}/THuoRedElf_神兽降临.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                神兽降临 = CSVReader.LoadAsObjects<table_神兽降临>(filePath,"GBK");
            }

            // 七日登陆
            {
                string filePath = string.Format("{0}/THuoSevenLg_七日登陆.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 七日登陆 is read with the same "GBK" encoding name as its neighbours.
                七日登陆 = CSVReader.LoadAsObjects<table_七日登陆>(filePath,"GBK");
            }

            // 超级精灵
            {
                string filePath = string.Format("{0}/THuoSuperElf_超级精灵.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                超级精灵 = CSVReader.LoadAsObjects<table_超级精灵>(filePath,"GBK");
            }

            // VIP每日礼包
            {
                string filePath = string.Format("{0}/THuoVipfuli_VIP每日礼包.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // VIP每日礼包 begins with Latin capitals; as with GM好友帮助, the field, the type and the
                // file name carry the same mixed text.
                VIP每日礼包 = CSVReader.LoadAsObjects<table_VIP每日礼包>(filePath,"GBK");
            }

            // 月卡
            {
                string filePath = string.Format("{0}/THuoYue_月卡.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                月卡 = CSVReader.LoadAsObjects<table_月卡>(filePath,"GBK");
            }

            // 活动战斗
            {
                string filePath = string.Format("{0}/THuoZhandou_活动战斗.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 活动战斗 is read between 月卡 and 终生卡, each from its own THuo file.
                活动战斗 = CSVReader.LoadAsObjects<table_活动战斗>(filePath,"GBK");
            }

            // 终生卡
            {
                string filePath = string.Format("{0}/THuoZhongSheng_终生卡.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                终生卡 = CSVReader.LoadAsObjects<table_终生卡>(filePath,"GBK");
            }

            // 转盘活动
            {
                string filePath = string.Format("{0}/THuoZhuanPan_转盘活动.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 转盘活动 ends the THuo run; the later TLuckZhuanPan file is a separate table.
                转盘活动 = CSVReader.LoadAsObjects<table_转盘活动>(filePath,"GBK");
            }

            // ID分段表
            {
                string filePath = string.Format("{0}/TID_ID分段表.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // ID分段表 starts with Latin letters, which keeps it a valid identifier; the file
                // name repeats "ID" in both its parts.
                ID分段表 = CSVReader.LoadAsObjects<table_ID分段表>(filePath,"GBK");
            }

            // 道具
            {
                string filePath = string.Format("{0}/TItem_道具.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 道具 replaces its previous object in one assignment; code that looks up items
                // after Load returns sees the new rows.
                道具 = CSVReader.LoadAsObjects<table_道具>(filePath,"GBK");
            }

            // 激活码奖励
            {
                string filePath = string.Format("{0}/TJihuoma_激活码奖励.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                激活码奖励 = CSVReader.LoadAsObjects<table_激活码奖励>(filePath,"GBK");
            }

            // 使用道具的掉落
            {
                string filePath = string.Format("{0}/TLootItem_使用道具的掉落.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // TLootItem is read before TLoot, so a failure on TLoot_普通的掉落.csv leaves 使用道具的掉落
                // new and 普通的掉落 old.
                使用道具的掉落 = CSVReader.LoadAsObjects<table_使用道具的掉落>(filePath,"GBK");
            }

            // 普通的掉落
            {
                string filePath = string.Format("{0}/TLoot_普通的掉落.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                普通的掉落 = CSVReader.LoadAsObjects<table_普通的掉落>(filePath,"GBK");
            }

            // 幸运转盘
            {
                string filePath = string.Format("{0}/TLuckZhuanPan_幸运转盘.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 幸运转盘 is a separate table from 转盘活动 above, read from a different file.
                幸运转盘 = CSVReader.LoadAsObjects<table_幸运转盘>(filePath,"GBK");
            }

            // 等级活动2
            {
                // The "2" comes before the underscore in the file name and also ends the field
                // name 等级活动2; the next block's path lacks it, and each goes to its own field.
                string filePath = string.Format("{0}/TLvaCtivity2_等级活动2.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                等级活动2 = CSVReader.LoadAsObjects<table_等级活动2>(filePath,"GBK");
            }

            // 等级活动
            {
                string filePath = string.Format("{0}/TLvaCtivity_等级活动.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 等级活动 is read right after 等级活动2; swapping their literals would put each file's
                // rows into the other table's field.
                等级活动 = CSVReader.LoadAsObjects<table_等级活动>(filePath,"GBK");
            }

            // 神奇商店
            {
                string filePath = string.Format("{0}/TMagicShop_神奇商店.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 神奇商店 and the later 神秘商店 are different fields read from different files.
                神奇商店 = CSVReader.LoadAsObjects<table_神奇商店>(filePath,"GBK");
            }

            // 邮件表
            {
                string filePath = string.Format("{0}/TMail_邮件表.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 邮件表 is assigned like every other table; Load applies no filtering to the rows.
                邮件表 = CSVReader.LoadAsObjects<table_邮件表>(filePath,"GBK");
            }

            // 财神兔
            {
                string filePath = string.Format("{0}/TMammonRabbit_财神兔.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                财神兔 = CSVReader.LoadAsObjects<table_财神兔>(filePath,"GBK");
            }

            // 挂机道具
            {
                string filePath = string.Format("{0}/TMapsCatchItem_挂机道具.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // Four TMaps files follow this one, running from item to role, each into its own
                // field.
                挂机道具 = CSVReader.LoadAsObjects<table_挂机道具>(filePath,"GBK");
            }

            // 挂机抓宠
            {
                string filePath = string.Format("{0}/TMapsCatch_挂机抓宠.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                挂机抓宠 = CSVReader.LoadAsObjects<table_挂机抓宠>(filePath,"GBK");
            }

            // 挂机事件
            {
                string filePath = string.Format("{0}/TMapsEvent_挂机事件.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 挂机事件 is read between 挂机抓宠 and 挂机神兽.
                挂机事件 = CSVReader.LoadAsObjects<table_挂机事件>(filePath,"GBK");
            }

            // 挂机神兽
            {
                string filePath = string.Format("{0}/TMapsLegendary_挂机神兽.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                挂机神兽 = CSVReader.LoadAsObjects<table_挂机神兽>(filePath,"GBK");
            }

            // 地图人物
            {
                string filePath = string.Format("{0}/TMapsRole_地图人物.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 地图人物 closes the TMaps group.
                地图人物 = CSVReader.LoadAsObjects<table_地图人物>(filePath,"GBK");
            }

            // 挖矿块生成
            {
                // Six TMining files follow, in this order: cube loot, cube, loot, map, rule, then
                // TMining itself; none reads another during Load.
                string filePath = string.Format("{0}/TMiningCubeLoot_挖矿块生成.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                挖矿块生成 = CSVReader.LoadAsObjects<table_挖矿块生成>(filePath,"GBK");
            }

            // 挖矿块
            {
                string filePath = string.Format("{0}/TMiningCube_挖矿块.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                挖矿块 = CSVReader.LoadAsObjects<table_挖矿块>(filePath,"GBK");
            }

            // 挖矿掉落
            {
                string filePath = string.Format("{0}/TMiningLoot_挖矿掉落.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 挖矿掉落 is the third TMining table; if it throws, 资源战矿洞地图, 矿洞规则 and 矿洞 keep their
                // old values.
                挖矿掉落 = CSVReader.LoadAsObjects<table_挖矿掉落>(filePath,"GBK");
            }

            // 资源战矿洞地图
            {
                string filePath = string.Format("{0}/TMiningMap_资源战矿洞地图.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                资源战矿洞地图 = CSVReader.LoadAsObjects<table_资源战矿洞地图>(filePath,"GBK");
            }

            // 矿洞规则
            {
                string filePath = string.Format("{0}/TMiningRule_矿洞规则.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 矿洞规则 is read right before the main 矿洞 table.
                矿洞规则 = CSVReader.LoadAsObjects<table_矿洞规则>(filePath,"GBK");
            }

            // 矿洞
            {
                string filePath = string.Format("{0}/TMining_矿洞.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 矿洞 ends the TMining group; the later TNewMining file feeds a different field,
                // 资源战.
                矿洞 = CSVReader.LoadAsObjects<table_矿洞>(filePath,"GBK");
            }

            // 关卡奖励
            {
                string filePath = string.Format("{0}/TMissionReward_关卡奖励.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 关卡奖励 comes from TMissionReward_关卡奖励.csv, separate from the dungeon tables above.
                关卡奖励 = CSVReader.LoadAsObjects<table_关卡奖励>(filePath,"GBK");
            }

            // 月饼活动
            {
                string filePath = string.Format("{0}/TMooncake_月饼活动.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 月饼活动 and the final 圆圆月饼 are separate files and separate fields.
                月饼活动 = CSVReader.LoadAsObjects<table_月饼活动>(filePath,"GBK");
            }

            // 魔亚礼包
            {
                string filePath = string.Format("{0}/TMoYaReward_魔亚礼包.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                魔亚礼包 = CSVReader.LoadAsObjects<table_魔亚礼包>(filePath,"GBK");
            }

            // 神秘商店
            {
                string filePath = string.Format("{0}/TMysteryShop_神秘商店.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 神秘商店 is read from TMysteryShop_神秘商店.csv.
                神秘商店 = CSVReader.LoadAsObjects<table_神秘商店>(filePath,"GBK");
            }

            // 资源战
            {
                string filePath = string.Format("{0}/TNewMining_资源战.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 资源战 comes from TNewMining, a file separate from the TMining group above.
                资源战 = CSVReader.LoadAsObjects<table_资源战>(filePath,"GBK");
            }

            // 万能碎片兑换
            {
                string filePath = string.Format("{0}/TOmnipotentDebris_万能碎片兑换.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 万能碎片兑换 is read from its own file, apart from 碎片互换 and the other fragment tables.
                万能碎片兑换 = CSVReader.LoadAsObjects<table_万能碎片兑换>(filePath,"GBK");
            }

            // 在线领奖
            {
                string filePath = string.Format("{0}/TOnline_在线领奖.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                在线领奖 = CSVReader.LoadAsObjects<table_在线领奖>(filePath,"GBK");
            }

            // 开服竞赛
            {
                string filePath = string.Format("{0}/TOpencompetition_开服竞赛.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 开服竞赛 and the earlier 开服大比拼 are different tables read from different files.
                开服竞赛 = CSVReader.LoadAsObjects<table_开服竞赛>(filePath,"GBK");
            }

            // 主角饰品
            {
                string filePath = string.Format("{0}/TOrna_主角饰品.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                主角饰品 = CSVReader.LoadAsObjects<table_主角饰品>(filePath,"GBK");
            }

            // 面板
            {
                string filePath = string.Format("{0}/TPanel_面板.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 面板 is replaced in one assignment like every other field.
                面板 = CSVReader.LoadAsObjects<table_面板>(filePath,"GBK");
            }

            // 宠物繁殖表
            {
                string filePath = string.Format("{0}/TPetBreeding_宠物繁殖表.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // TPetBreeding, TPethatchGrid, TPethatch and TPetRebirth follow one another;
                // "hatch" is lower case in two of those literals, and they must match the disk as
                // written.
                宠物繁殖表 = CSVReader.LoadAsObjects<table_宠物繁殖表>(filePath,"GBK");
            }

            // 孵化格子
            {
                string filePath = string.Format("{0}/TPethatchGrid_孵化格子.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // TPethatchGrid is read before TPethatch; each fills its own field.
                孵化格子 = CSVReader.LoadAsObjects<table_孵化格子>(filePath,"GBK");
            }

            // 宠物孵化
            {
                string filePath = string.Format("{0}/TPethatch_宠物孵化.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                宠物孵化 = CSVReader.LoadAsObjects<table_宠物孵化>(filePath,"GBK");
            }

            // 宠物重生
            {
                string filePath = string.Format("{0}/TPetRebirth_宠物重生.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 宠物重生 is the last of the pet tables read in a row.
                宠物重生 = CSVReader.LoadAsObjects<table_宠物重生>(filePath,"GBK");
            }

            // 碎片商店表
            {
                string filePath = string.Format("{0}/TPiecesShop_碎片商店表.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 碎片商店表 and the later 碎片商店刷新表 come from TPiecesShop and TRefresh respectively; the
                // two are unrelated here.
                碎片商店表 = CSVReader.LoadAsObjects<table_碎片商店表>(filePath,"GBK");
            }

            // 角色徽章
            {
                string filePath = string.Format("{0}/TPlayerBadge_角色徽章.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                角色徽章 = CSVReader.LoadAsObjects<table_角色徽章>(filePath,"GBK");
            }

            // 人物装备附魔
            {
                // Three TPlayerEquip files follow; their order carries no dependency.
                string filePath = string.Format("{0}/TPlayerEquipDevil_人物装备附魔.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                人物装备附魔 = CSVReader.LoadAsObjects<table_人物装备附魔>(filePath,"GBK");
            }

            // 人物装备精炼
            {
                string filePath = string.Format("{0}/TPlayerEquipRefine_人物装备精炼.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                人物装备精炼 = CSVReader.LoadAsObjects<table_人物装备精炼>(filePath,"GBK");
            }

            // 人物装备强化
            {
                string filePath = string.Format("{0}/TPlayerEquipStren_人物装备强化.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 人物装备强化 ends the TPlayerEquip group.
                人物装备强化 = CSVReader.LoadAsObjects<table_人物装备强化>(filePath,"GBK");
            }

            // 人物道具回收强化
            {
                string filePath = string.Format("{0}/TPlayerItemRecover_人物道具回收强化.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // TPlayerItemRecover and TPlayerItemReExp are two separate files, read back to
                // back.
                人物道具回收强化 = CSVReader.LoadAsObjects<table_人物道具回收强化>(filePath,"GBK");
            }

            // 人物道具回收经验
            {
                string filePath = string.Format("{0}/TPlayerItemReExp_人物道具回收经验.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                人物道具回收经验 = CSVReader.LoadAsObjects<table_人物道具回收经验>(filePath,"GBK");
            }

            // 等级奖励
            {
                // TPlayerLvReward is read before TPlayerLv, so a failure on TPlayerLv_角色等级.csv
                // leaves 等级奖励 new and 角色等级 old.
                string filePath = string.Format("{0}/TPlayerLvReward_等级奖励.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                等级奖励 = CSVReader.LoadAsObjects<table_等级奖励>(filePath,"GBK");
            }

            // 角色等级
            {
                string filePath = string.Format("{0}/TPlayerLv_角色等级.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                角色等级 = CSVReader.LoadAsObjects<table_角色等级>(filePath,"GBK");
            }

            // 人物角色
            {
                string filePath = string.Format("{0}/TPlayerRole_人物角色.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 人物角色 is read from TPlayerRole_人物角色.csv.
                人物角色 = CSVReader.LoadAsObjects<table_人物角色>(filePath,"GBK");
            }

            // 精灵中心捕捉任务范围
            {
                // TPmCenterTaskRange is read before TPmCenterTask; both are separate from the 精灵中心
                // table read at the start of Load.
                string filePath = string.Format("{0}/TPmCenterTaskRange_精灵中心捕捉任务范围.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                精灵中心捕捉任务范围 = CSVReader.LoadAsObjects<table_精灵中心捕捉任务范围>(filePath,"GBK");
            }

            // 精灵中心捕捉任务
            {
                string filePath = string.Format("{0}/TPmCenterTask_精灵中心捕捉任务.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                精灵中心捕捉任务 = CSVReader.LoadAsObjects<table_精灵中心捕捉任务>(filePath,"GBK");
            }

            // 超值优惠礼包
            {
                string filePath = string.Format("{0}/TPremiumPacks_超值优惠礼包.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 超值优惠礼包 and 至尊首充 are read one after the other.
                超值优惠礼包 = CSVReader.LoadAsObjects<table_超值优惠礼包>(filePath,"GBK");
            }

            // 至尊首充
            {
                string filePath = string.Format("{0}/TPrimeCharge_至尊首充.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                至尊首充 = CSVReader.LoadAsObjects<table_至尊首充>(filePath,"GBK");
            }

            // 普通竞技场购买价格
            {
                // Five TPVPCom and TPVPMission files follow, then two more TPVP files; each fills
                // its own field.
                string filePath = string.Format("{0}/TPVPComBuy_普通竞技场购买价格.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                普通竞技场购买价格 = CSVReader.LoadAsObjects<table_普通竞技场购买价格>(filePath,"GBK");
            }

            // 普通竞技场匹配规则
            {
                string filePath = string.Format("{0}/TPVPComMatch_普通竞技场匹配规则.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                普通竞技场匹配规则 = CSVReader.LoadAsObjects<table_普通竞技场匹配规则>(filePath,"GBK");
            }

            // 普通竞技场排名奖励
            {
                string filePath = string.Format("{0}/TPVPComReward_普通竞技场排名奖励.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                普通竞技场排名奖励 = CSVReader.LoadAsObjects<table_普通竞技场排名奖励>(filePath,"GBK");
            }

            // 普通竞技场机器人
            {
                string filePath = string.Format("{0}/TPVPComRuby_普通竞技场机器人.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 普通竞技场机器人 takes its rows from the file named in the literal, kept exactly as
                // written.
                普通竞技场机器人 = CSVReader.LoadAsObjects<table_普通竞技场机器人>(filePath,"GBK");
            }

            // 普通竞技场任务奖励
            {
                string filePath = string.Format("{0}/TPVPMissionReward_普通竞技场任务奖励.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                普通竞技场任务奖励 = CSVReader.LoadAsObjects<table_普通竞技场任务奖励>(filePath,"GBK");
            }

            // 竞技场精灵大师机器人
            {
                string filePath = string.Format("{0}/TPVPPokemonMaster_竞技场精灵大师机器人.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 竞技场精灵大师机器人 comes from TPVPPokemonMaster_竞技场精灵大师机器人.csv.
                竞技场精灵大师机器人 = CSVReader.LoadAsObjects<table_竞技场精灵大师机器人>(filePath,"GBK");
            }

            // 竞技场单挑之神排名奖励
            {
                string filePath = string.Format("{0}/TPVPSoloReward_竞技场单挑之神排名奖励.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 竞技场单挑之神排名奖励 ends the TPVP group.
                竞技场单挑之神排名奖励 = CSVReader.LoadAsObjects<table_竞技场单挑之神排名奖励>(filePath,"GBK");
            }

            // 任务
            {
                string filePath = string.Format("{0}/TQuest_任务.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 任务 is read as a single table from TQuest_任务.csv.
                任务 = CSVReader.LoadAsObjects<table_任务>(filePath,"GBK");
            }

            // 随机名新
            {
                // TRandomNameNew is read before TRandomName; the two literals differ only by "New"
                // and the Chinese "新", and each goes to its own field.
                string filePath = string.Format("{0}/TRandomNameNew_随机名新.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                随机名新 = CSVReader.LoadAsObjects<table_随机名新>(filePath,"GBK");
            }

            // 随机名
            {
                string filePath = string.Format("{0}/TRandomName_随机名.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 随机名 is read right after 随机名新; the file names differ only in those parts.
                随机名 = CSVReader.LoadAsObjects<table_随机名>(filePath,"GBK");
            }

            // 排位赛定级赛
            {
                string filePath = string.Format("{0}/TRankGradCompetition_排位赛定级赛.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // Four TRank files follow, each into its own field.
                排位赛定级赛 = CSVReader.LoadAsObjects<table_排位赛定级赛>(filePath,"GBK");
            }

            // 排位赛荣誉等级
            {
                string filePath = string.Format("{0}/TRankHonorLv_排位赛荣誉等级.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                排位赛荣誉等级 = CSVReader.LoadAsObjects<table_排位赛荣誉等级>(filePath,"GBK");
            }

            // 排位赛报名奖励预览
            {
                string filePath = string.Format("{0}/TRankSignReward_排位赛报名奖励预览.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                排位赛报名奖励预览 = CSVReader.LoadAsObjects<table_排位赛报名奖励预览>(filePath,"GBK");
            }

            // 排位赛赛区信息
            {
                string filePath = string.Format("{0}/TRankSignUp_排位赛赛区信息.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 排位赛赛区信息 closes the TRank group.
                排位赛赛区信息 = CSVReader.LoadAsObjects<table_排位赛赛区信息>(filePath,"GBK");
            }

            // 充值49元
            {
                // An identifier may contain digits after its first character, so 充值49元 is valid;
                // the file prefix TRecharge49 carries the same number.
                string filePath = string.Format("{0}/TRecharge49_充值49元.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                充值49元 = CSVReader.LoadAsObjects<table_充值49元>(filePath,"GBK");
            }

            // 充值双倍
            {
                string filePath = string.Format("{0}/TRechargeDouble_充值双倍.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                充值双倍 = CSVReader.LoadAsObjects<table_充值双倍>(filePath,"GBK");
            }

            // 累冲精灵
            {
                string filePath = string.Format("{0}/TRechargeElfin_累冲精灵.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 累冲精灵 is one of four TRecharge-prefixed files read before TRecharge_充值.csv.
                累冲精灵 = CSVReader.LoadAsObjects<table_累冲精灵>(filePath,"GBK");
            }

            // IOS充值
            {
                string filePath = string.Format("{0}/TRechargeIOS_IOS充值.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // IOS充值 begins with Latin capitals; the field, the type and the file name repeat
                // the same text.
                IOS充值 = CSVReader.LoadAsObjects<table_IOS充值>(filePath,"GBK");
            }

            // 充值
            {
                string filePath = string.Format("{0}/TRecharge_充值.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 充值 is read after the four longer TRecharge files; none of them reads it during
                // Load.
                充值 = CSVReader.LoadAsObjects<table_充值>(filePath,"GBK");
            }

            // 推荐阵容
            {
                string filePath = string.Format("{0}/TRecommend_推荐阵容.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 推荐阵容 is read from TRecommend_推荐阵容.csv.
                推荐阵容 = CSVReader.LoadAsObjects<table_推荐阵容>(filePath,"GBK");
            }

            // 神兽商店
            {
                string filePath = string.Format("{0}/TRedElfShop_神兽商店.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                神兽商店 = CSVReader.LoadAsObjects<table_神兽商店>(filePath,"GBK");
            }

            // 神兽特供商店
            {
                // TRedElfShop and TRedElfTimeLimitShop are separate files feeding 神兽商店 and 神兽特供商店.
                string filePath = string.Format("{0}/TRedElfTimeLimitShop_神兽特供商店.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                神兽特供商店 = CSVReader.LoadAsObjects<table_神兽特供商店>(filePath,"GBK");
            }

            // 碎片商店刷新表
            {
                string filePath = string.Format("{0}/TRefresh_碎片商店刷新表.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                碎片商店刷新表 = CSVReader.LoadAsObjects<table_碎片商店刷新表>(filePath,"GBK");
            }

            // 宝可梦超进化加成
            {
                string filePath = string.Format("{0}/TREvolveUp_宝可梦超进化加成.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // The English part "TREvolveUp" has a capital E after the R; the literal must
                // match the file's casing on a case-sensitive file system.
                宝可梦超进化加成 = CSVReader.LoadAsObjects<table_宝可梦超进化加成>(filePath,"GBK");
            }

            // 风险评估
            {
                string filePath = string.Format("{0}/TRisk_风险评估.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 风险评估 is read with the same reader and encoding name as every other CSVReader
                // block.
                风险评估 = CSVReader.LoadAsObjects<table_风险评估>(filePath,"GBK");
            }

            // 机器人升级表
            {
                // "Trobotup" is all lower case after the T; the literal must match the file on
                // disk exactly on a case-sensitive file system.
                string filePath = string.Format("{0}/Trobotup_机器人升级表.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                机器人升级表 = CSVReader.LoadAsObjects<table_机器人升级表>(filePath,"GBK");
            }

            // 七日竞赛
            {
                string filePath = string.Format("{0}/TSevenDaysCompetition_七日竞赛.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                七日竞赛 = CSVReader.LoadAsObjects<table_七日竞赛>(filePath,"GBK");
            }

            // 七日任务
            {
                string filePath = string.Format("{0}/TSevendaysReward_七日任务.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 七日任务 is read right after 七日竞赛; the two come from different files.
                七日任务 = CSVReader.LoadAsObjects<table_七日任务>(filePath,"GBK");
            }

            // 商店类型
            {
                string filePath = string.Format("{0}/TShopType_商店类型.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // TShopType is read before TShop, so a failure on TShop_商店.csv leaves 商店类型 new and
                // 商店 old.
                商店类型 = CSVReader.LoadAsObjects<table_商店类型>(filePath,"GBK");
            }

            // 商店
            {
                string filePath = string.Format("{0}/TShop_商店.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                商店 = CSVReader.LoadAsObjects<table_商店>(filePath,"GBK");
            }

            // 公会个人科技
            {
                string filePath = string.Format("{0}/TSocietypersonageScience_公会个人科技.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 公会个人科技 and 公会科技 are separate TSociety files, read back to back.
                公会个人科技 = CSVReader.LoadAsObjects<table_公会个人科技>(filePath,"GBK");
            }

            // 公会科技
            {
                string filePath = string.Format("{0}/TSocietyScience_公会科技.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                公会科技 = CSVReader.LoadAsObjects<table_公会科技>(filePath,"GBK");
            }

            // 特殊副本类型相关
            {
                // TSpecialDungeonsType is read before TSpecialDungeons; the order carries no
                // dependency.
                string filePath = string.Format("{0}/TSpecialDungeonsType_特殊副本类型相关.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                特殊副本类型相关 = CSVReader.LoadAsObjects<table_特殊副本类型相关>(filePath,"GBK");
            }

            // 特殊副本
            {
                string filePath = string.Format("{0}/TSpecialDungeons_特殊副本.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                特殊副本 = CSVReader.LoadAsObjects<table_特殊副本>(filePath,"GBK");
            }

            // 攻略
            {
                string filePath = string.Format("{0}/TStrategy_攻略.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 攻略 and 变强 are single independent reads.
                攻略 = CSVReader.LoadAsObjects<table_攻略>(filePath,"GBK");
            }

            // 变强
            {
                string filePath = string.Format("{0}/TStronger_变强.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                变强 = CSVReader.LoadAsObjects<table_变强>(filePath,"GBK");
            }

            // 碎片祈愿
            {
                string filePath = string.Format("{0}/TSuipianqiyuan_碎片祈愿.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 碎片祈愿 is filled from its own file; the English part is kept exactly as written.
                碎片祈愿 = CSVReader.LoadAsObjects<table_碎片祈愿>(filePath,"GBK");
            }

            // 超级扭蛋
            {
                string filePath = string.Format("{0}/TSuperGashapon_超级扭蛋.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 超级扭蛋 is separate from the 扭蛋 table loaded earlier.
                超级扭蛋 = CSVReader.LoadAsObjects<table_超级扭蛋>(filePath,"GBK");
            }

            // 挂机提示
            {
                string filePath = string.Format("{0}/TTalk_挂机提示.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 挂机提示 is read from TTalk_挂机提示.csv.
                挂机提示 = CSVReader.LoadAsObjects<table_挂机提示>(filePath,"GBK");
            }

            // 新手引导
            {
                // TTeach and the later TTutorial feed two separate guide tables, 新手引导 and 新手强制引导.
                string filePath = string.Format("{0}/TTeach_新手引导.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                新手引导 = CSVReader.LoadAsObjects<table_新手引导>(filePath,"GBK");
            }

            // 回馈
            {
                string filePath = string.Format("{0}/TTestFree_回馈.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                回馈 = CSVReader.LoadAsObjects<table_回馈>(filePath,"GBK");
            }

            // 走马灯小提示
            {
                string filePath = string.Format("{0}/TTips_走马灯小提示.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 走马灯小提示 is read between 回馈 and 称号.
                走马灯小提示 = CSVReader.LoadAsObjects<table_走马灯小提示>(filePath,"GBK");
            }

            // 称号
            {
                string filePath = string.Format("{0}/TTitle_称号.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                称号 = CSVReader.LoadAsObjects<table_称号>(filePath,"GBK");
            }

            // 塔商城
            {
                // TTowerShop is read before TTower; both fill their own fields.
                string filePath = string.Format("{0}/TTowerShop_塔商城.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                塔商城 = CSVReader.LoadAsObjects<table_塔商城>(filePath,"GBK");
            }

            // 塔信息
            {
                string filePath = string.Format("{0}/TTower_塔信息.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                塔信息 = CSVReader.LoadAsObjects<table_塔信息>(filePath,"GBK");
            }

            // 地图移动时间
            {
                string filePath = string.Format("{0}/TTravelTime_地图移动时间.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 地图移动时间 comes from TTravelTime_地图移动时间.csv.
                地图移动时间 = CSVReader.LoadAsObjects<table_地图移动时间>(filePath,"GBK");
            }

            // 新手强制引导
            {
                string filePath = string.Format("{0}/TTutorial_新手强制引导.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 新手强制引导 is read several blocks after 新手引导; neither uses the other here.
                新手强制引导 = CSVReader.LoadAsObjects<table_新手强制引导>(filePath,"GBK");
            }

            // VIP等级奖励
            {
                // TVipLvaward and TVip are separate files; the second feeds vip设置, whose Latin
                // letters are lower case in the field, the type and the file name.
                string filePath = string.Format("{0}/TVipLvaward_VIP等级奖励.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                VIP等级奖励 = CSVReader.LoadAsObjects<table_VIP等级奖励>(filePath,"GBK");
            }

            // vip设置
            {
                string filePath = string.Format("{0}/TVip_vip设置.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // vip设置 and the earlier VIP每日礼包 differ in case, so they are two distinct
                // identifiers in C#.
                vip设置 = CSVReader.LoadAsObjects<table_vip设置>(filePath,"GBK");
            }

            // 玩吧充值
            {
                string filePath = string.Format("{0}/TWanbaRecharge_玩吧充值.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 玩吧充值 and 玩吧礼包 come from TWanbaRecharge and TWanBaReward, whose English parts
                // differ in casing; each literal must match its own file.
                玩吧充值 = CSVReader.LoadAsObjects<table_玩吧充值>(filePath,"GBK");
            }

            // 玩吧礼包
            {
                string filePath = string.Format("{0}/TWanBaReward_玩吧礼包.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                玩吧礼包 = CSVReader.LoadAsObjects<table_玩吧礼包>(filePath,"GBK");
            }

            // 天气
            {
                string filePath = string.Format("{0}/TWeather_天气.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 天气 is read as one table from TWeather_天气.csv.
                天气 = CSVReader.LoadAsObjects<table_天气>(filePath,"GBK");
            }

            // 主角翅膀
            {
                string filePath = string.Format("{0}/TWing_主角翅膀.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 主角翅膀 and the earlier 主角饰品 are separate tables from separate files.
                主角翅膀 = CSVReader.LoadAsObjects<table_主角翅膀>(filePath,"GBK");
            }

            // 效果序号
            {
                string filePath = string.Format("{0}/TXiaoGuo_效果序号.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 效果序号 is separate from 所有装备效果引用表 read earlier.
                效果序号 = CSVReader.LoadAsObjects<table_效果序号>(filePath,"GBK");
            }

            // 元旦任务
            {
                string filePath = string.Format("{0}/TYuandanReward_元旦任务.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                // 元旦任务 joins 元旦精灵 and 元旦入口 as separate tables, each from its own file.
                元旦任务 = CSVReader.LoadAsObjects<table_元旦任务>(filePath,"GBK");
            }

            // 圆圆月饼
            {
                // This is the last read. When its assignment completes, every table field has been
                // replaced from dataFolder, and nothing after it inspects the loaded rows before
                // Load returns.
                string filePath = string.Format("{0}/TYuanyuan_圆圆月饼.csv", dataFolder);
                Log.Debug("Load {0}", filePath);
                圆圆月饼 = CSVReader.LoadAsObjects<table_圆圆月饼>(filePath,"GBK");
            }
        }
    }
}
