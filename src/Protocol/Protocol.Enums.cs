namespace Pokemon
{
    /// <summary>
    /// State of one mining cube, kept in three bits per column of MiningInfoData.states, so every
    /// value stays below 8. A fresh board reads 0 (not dug). A timed dig goes 挖矿中 then, once its
    /// cost time has passed, 挖完未领取 (MS_Discover); claiming or occupying ends it.
    /// </summary>
    public enum MiningState
    {
        未挖掘 = 0,
        Breakable = 未挖掘,
        挖矿中 = 1,
        挖完未领取 = 2,
        MS_Discover = 挖完未领取,
        已领取 = 3,
        已占领 = 4,
    }

    /// <summary>
    /// Player arena kinds as the client sends them. The career arena and the pet arena are named
    /// twice, the pair of names stands for one arena.
    /// </summary>
    public enum PvpType
    {
        Ptcg1v1 = 0,
        PvPCareer = Ptcg1v1,
        Pokemon2000 = 1,
        PetPvp = Pokemon2000,
    }

    /// <summary>
    /// Ranking kinds. The first sixteen are the per-server boards PRankServer.Alloc registers; a
    /// player's PlayerRank.ranks is indexed by these values, so they run from 0 to
    /// SevenRegister + 3. The seven-day boards follow SevenRegister. The names the game writes or
    /// reads a board under share its value (the block at the end). The names in the second list
    /// have no board, and PRankServer rejects them as board indexes: FightPerHero,
    /// OpenCompetition, RankPvPRank, playerinfo, tower, guild and the RT_ names. crossServer,
    /// PvPKing and PvPMastery are answered without a board.
    /// </summary>
    public enum RankType
    {
        MAPMATCH = 0,
        LEVEL,
        PVP,
        GOLD,
        INT,
        BATTLE_POWER,
        FOURTH_TEAM_POWER,
        LUCK_POWER,
        CONSUMPTION,
        PetINT,
        PetSpeed,
        PetPVP,
        SevenRegister,
        green,
        purple,
        orange,

        crossServer,
        PvPKing,
        PvPMastery,
        tower,
        guild,
        RT_TOWER,
        RT_SuperHead,
        RT_GROUPPVP,
        FightPerHero,
        OpenCompetition,
        RankPvPRank,
        playerinfo,
        // Other names of the boards above.
        // The arena: GetRankGrow reads the arena place under PvP.
        PvP = PVP,
        PvPRank = PVP,
        PetPvPRank = PetPVP,
        // The fight board is the map-match list: of the two copies of GetMapPlayers one reads
        // pilevel, the other (after UpdateFightValue) the MAPMATCH list; pilevel and Fight write
        // info.fight. Power is the fight list of 开服大比拼.
        pilevel = MAPMATCH,
        Fight = MAPMATCH,
        Power = MAPMATCH,
        // The level board: Level and levelid both write Ext.levelId; Level is LEVEL by name.
        Level = LEVEL,
        levelid = LEVEL,
        Lv = LEVEL,
        // The consumption activity's board that ClearConsumption and its reward read.
        activity_consume = CONSUMPTION,
        // The moon-cake board that ClearYuanYuan rewards and clears, and SendRetRankReward reads.
        RANK_YUANYUAN = SevenRegister,
        retRank = SevenRegister,
        // Seven-day competition: day 1 counts the gems spent (SevenRegister), day 3 the recharge
        // (green), as SendSevenCompetition reads them.
        sevendayGem = SevenRegister,
        sevenday_consume = SevenRegister,
        sevendayRecharge = green,
        钻石消费 = green,
        // GetRankList's boards in Alloc's order: the dig count (mining writes it as 挖矿排名), the
        // assists count (a friend assist writes it as FriendRank), the world boss, the level fight.
        mine = GOLD,
        挖矿排名 = GOLD,
        assists = INT,
        FriendRank = INT,
        worldBoss = BATTLE_POWER,
        levelFight = FOURTH_TEAM_POWER,
        // Seven-day competition days 5 and 6: the iv count and the artifact count (制作神器).
        sevendayIv = purple,
        sevendayArtifact = orange,
        制作神器 = orange,
        // The pet arena board, read beside PvP.
        pet = PetPVP,
    }

    /// <summary>
    /// Slots of a player's all-kinds rank row: t_player_rank vN goes to slot N - 1, the RankType
    /// board stored as N (AGuild is PVP, DGuild PetPVP).
    /// </summary>
    public enum RankKindType
    {
        ACompositive = 0,
        ABestPokemon,
        AGuild,
        BCompositive,
        BBestPokemon,
        BGuild,
        CCompositive,
        CBestPokemon,
        CGuild,
        DCompositive,
        DBestPokemon,
        DGuild,
        Rider,
        Tower,
        Billionaire,
        LevelMax,
    }

    /// <summary>
    /// Sort orders of the creature list (SortPokemonsBy).
    /// </summary>
    public enum SortType
    {
        Lv = 0,
        BattlePower,
        Idx,
        Quality,
    }

    /// <summary>
    /// Quality grade of a creature, the 宝可梦进阶 quality column.
    /// </summary>
    public enum PokemonQuality
    {
    }

    /// <summary>
    /// Ids of the 走马灯小提示 (marquee tip) rows: GetTTips looks a notice up by its value. The
    /// IV notices are ordered, a higher grade is a larger value.
    /// </summary>
    public enum SystemNoticeType
    {
        DefaultSystemNotice = 1000,
        闯关 = 1001,
        猎取高品质神兽 = 1002,
        购买终身卡 = 1003,
        购买月卡 = 1004,
        系统通知_捕获宝可梦 = 1005,
        玩家首次充值 = 1006,
        othpm = 1007,
        ospm = 1008,
        mysteryShop = 1009,
        VIP升级 = 1010,
        PetGet = 1011,
        PVPshop = 1012,
        Lucky_Turntable1 = 1013,
        Lucky_Turntable2 = 1014,
        Type1015 = 1015,
        Type1016 = 1016,
        Type1017 = 1017,
        Type1018 = 1018,
    }

    /// <summary>
    /// Kind of a quest condition: the 任务 table's LimitedType column.
    /// </summary>
    public enum QuestType
    {
        Upgrade = 1,
        ChallengeBoss,
        Gashapon,
        SpBattle,
        PvPWin,
        WarPower,
        Collection,
        EnterHunt,
        CatchPetCount,
        TowerLevel,
        NormalLevel,
        IncubatorEggPhase,
        EquipmentLevel,
        PlayerBadge,
        ChargeCount,
        IVFresh,
        Frier,
        TowerWinCount,
        LineUp,
        Evolve,
        Advanced,
        Effort,
        InTimacy,
        UnlockSkill,
        Character,
        ChaosNum,
        EquipLv,
        Fatigue,
        OneKeyBattle,
        OpenXinYueStore,
        KillCount,
        LoginCount,
        GuildNumber,
        DistributionReward,
        IncreaseValues,
        CarryEquipment,
        SpellCasting,
        SetEngage,
        AddFriends,
        PlayerLevel,
        Gym,
        Subway,
        SubwayCount,
        BroodCount,
        TitleCount,
        TalentCount,
        FollowCount,
        ComposeCount,
    }

    /// <summary>
    /// Quest.state of a chain quest: UnDown until its level opens it, Open, Done once its reward
    /// is taken (a mission quest stores 1 when taken).
    /// </summary>
    public enum QuestStatus
    {
        UnDown = 0,
        Done = 1,
        Open = 2,
    }

    /// <summary>
    /// Keys of the 邮件表 rows (mail title and text) used by recharge mails.
    /// </summary>
    public enum MailKeyword
    {
        首冲 = 1,
        双倍充值 = 2,
        月卡 = 3,
        终身卡 = 4,
    }
}

namespace Pokemon
{
    /// <summary>
    /// Ids of the 玩吧礼包 rows the shortcut gift claims: a claimed type must be one of these.
    /// </summary>
    public enum WbGiftBag
    {
        FreeRewardDay = 1,
        HugeFreeRewardDay = 2,
        TestGiftBag = 3,
    }

    /// <summary>
    /// Ids of the 魔亚礼包 rows that can be claimed (TMoYaReward's ID column): claims are kept in
    /// Ext.ALLGiftBag by type beside the 玩吧 gifts, so no 玩吧礼包 ID is used.
    /// </summary>
    public enum MoYaGiftBag
    {
        魔亚礼包 = 5,
    }

    /// <summary>
    /// Ids of the team-week (week 2) bounty quests that count caught creatures by colour.
    /// </summary>
    public enum TongyongShangjin
    {
        LANSESHOUHUO = 9,
        ZISESHOUHUO = 10,
        GUANGHUANGSHOUHUO = 11,
        HONGMINGSHOUHUO = 12,
    }
}

namespace Pokemon.Protocol
{
    /// <summary>
    /// Quest category: the 任务 table's type column. A player keeps the Daily, Achieve, Wizard and
    /// Mission lists; names that stand for one of these lists share its value. BeastActivityFix is
    /// the team week (2) of the bounty quests.
    /// GetNewPet refreshes pocketmonsterCount after the collections (read for Achieve), daily after
    /// dailyCollections (Daily) and weekly after wCollections (Wizard); the week names go with
    /// weekly. Callers that raise a daily, a plain and a w counter refresh Daily and two more
    /// names: the partner of a week name is Achieve (open: tower; Main and main: special battle,
    /// badge, shop; OnceStart: quick battle; Weekend: arena; QC_PET: carried items), and promoter,
    /// main's partner in the shop refresh, is Wizard. Which of a pair is which no line shows; both
    /// lists refresh either way. No line shows the lists of Quest_Month, Quest_Task, 基础, 世界,
    /// level, weekAccumulative, Record and the Fight and Guild names.
    /// </summary>
    public enum QuestCategory
    {
        Daily = 1,
        DAILY = Daily,
        QC_DAILY = Daily,
        每日 = Daily,
        daily = Daily,
        Achieve = 2,
        Achievement = Achieve,
        pocketmonsterCount = Achieve,
        open = Achieve,
        Main = Achieve,
        main = Main,
        OnceStart = Achieve,
        Weekend = Achieve,
        QC_PET = Achieve,
        Wizard = 3,
        Newbie = Wizard,
        weekly = Wizard,
        Weekly = Wizard,
        week = Weekly,
        Week = Weekly,
        QC_WEEKLY = Weekly,
        周常 = Weekly,
        Quest_Week = Weekly,
        promoter = Wizard,
        Mission = 4,
        Chapter = Mission,
        BeastActivityFix = 2,
        Quest_Month = 8,
        Quest_Task = 9,
        Record = 13,
        level = 14,
        weekAccumulative = 15,
        Guild_namount = 18,
        FightWin = 19,
        FightElf = 20,
        FightChar = 21,
        世界 = 22,
        基础 = 23,
        历史 = 24,
        未领取 = 25,
        超级挑战 = 26,
        调查奇怪的扭蛋机 = 27,
        积累任务 = 28,
        精灵收集 = 29,
        指定队伍挑战推图 = 30,
    }

    /// <summary>
    /// Creature nature: the 宝可梦性格 table id. 0 means none.
    /// </summary>
    public enum Nature
    {
        勤奋 = 1,
    }
}

namespace Pokemon
{
    /// <summary>
    /// Starting maps of the three starter creatures (the map ids ConvertMapRecord starts them on).
    /// </summary>
    public enum SceneId
    {
        RookieMap = 2,
        SandshrewMap = 3,
        KrabbyMap = 4,
    }

    /// <summary>
    /// Item kinds: the 道具 table's type column.
    /// </summary>
    public enum PropType
    {
        捕捉道具 = 13,
    }

    /// <summary>
    /// Pending database write of a loaded row; NOTE = stored, nothing to write.
    /// </summary>
    public enum MySqlOperationCode
    {
        NOTE = 0,
    }
}
