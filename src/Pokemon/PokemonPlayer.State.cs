/*
 * Holds the per-player state of PokemonPlayer, loads it from a backend PlayerData record, and runs
 * the daily reset over it. The constructor stores the record and calls LoadData. LoadData parses
 * the JSON strings in data.extra, keyed by class constants, into the fields declared here and into
 * _activityInfo. NewDayReset later changes those same fields section by section, calls each
 * subsystem's Update method with true, and, when notify is set, pushes activity, daily quest and
 * subway info to the connection. IsFirstLogin uses _lastRestorePointTime to tell whether a new
 * calendar day has started, and InitGYM builds fresh gym team data from the battle pms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Game;
using EasyGame;
using Backend;
namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        #region protected

        /// <summary>
        /// Replaces _battleProgress.gymInfo with a new PlayerGYMInfoData, so any earlier gym data
        /// is dropped. It then adds one team built from GetBattlePms(). Each battle pm adds its
        /// Data.id to pokemonList and the constant GYMTeamMemberInitHP to hpState at the same
        /// index, so the two lists stay parallel. For example, three battle pms give three ids and
        /// three copies of the starting HP.
        /// </summary>
        void InitGYM()
        {
            _battleProgress.gymInfo = new PlayerGYMInfoData();

            // Copied to an array so the count and the indexing below work on one fixed snapshot of
            // the battle pms.
            PmInfo[] pms = GetBattlePms().ToArray();
            int count = pms.Length;

            List<int> listTp = new List<int>(count);
            List<int> listbl = new List<int>(count);

            for (int i = 0; i < count; i++)
            {
                listTp.Add(pms[i].Data.id);
                listbl.Add(GameTables.Constant.GYMTeamMemberInitHP);
            }

            GymTeamInfo gymTeamLi = new GymTeamInfo();
            gymTeamLi.pokemonList = listTp;
            gymTeamLi.hpState = listbl;

            // The team goes into the teamList of the gym info created at the top of this method.
            _battleProgress.gymInfo.info.teamList.Add(gymTeamLi); 
        }

        /// <summary>
        /// Clears or tops up the daily counters of every subsystem. After each section changes its
        /// fields, it calls that subsystem's Update method with true. notify is passed to AddVipExp
        /// and UpdateYuandanRewardProgress and also decides the client push at the end. now is
        /// taken once, so every day-of-week and elapsed-time check below uses the same instant.
        /// </summary>
        public void NewDayReset(bool notify = false)
        {
            // Sections that change _activityInfo.eventInfo set this flag, so UpdateEventInfo runs
            // once near the end instead of once per section. The seven-day competition section is
            // the exception and calls UpdateEventInfo itself.
            bool updateEventInfo = false;
            DateTime now = DateTime.Now;

            // The daily VIP experience is granted only when the configured amount is positive.
            if (GameTables.Constant.vipexperience > 0)
            {
                AddVipExp(GameTables.Constant.vipexperience, "玩家登录", notify);
            }

            Extension ext = Ext;
            #region 抽奖

            // Only entries that have a table row with reset equal to 1 are refilled. Max tops free
            // draws up to the table's freeCount but never lowers a larger balance. With freeCount
            // 3, a remainCount of 1 becomes 3 and a remainCount of 5 stays 5. Entries with no
            // table row are skipped unchanged.
            foreach (GashaponInfo gashaInfo in ext.gashapon)
            {
                TGashapon gashaponInfo = GameTables.GetGashaponClassData(gashaInfo.id);
                if (gashaponInfo == null)
                {
                    continue;
                }

                if (gashaponInfo.reset == 1)
                {
                    gashaInfo.remainCount = Math.Max(gashaInfo.remainCount, gashaponInfo.freeCount);
                }
            }

            // The shop list is reset through the tables first, then pushed with UpdateShops.
            GameTables.NewDayResetShopInfo(_activityInfo.shops);
            UpdateShops(true);

            #endregion
            // The VIP benefit row is read once here and reused by the special battle clear and by
            // both PvP top-ups further down.
            table_vip设置 vipBienfit = VipBenifit;
            SpecialBattleNewDayClear(vipBienfit, now.DayOfWeek);

            #region 神兽邮票
            // The whole beast section runs only when GetBeastTaskInfo returns task info for this
            // server id. A missing beastCountLimit is first initialised from the task week. On
            // Monday the beast data and counts are reinitialised. The counts are also
            // reinitialised when the stored refresh day-of-year is earlier than the task's
            // freshTime day-of-year, for example 40 against 42, so on a Monday InitBeastCount can
            // run twice.
            BeastTaskInfo beastInfo = Game.BeastTask.GetBeastTaskInfo(Key.sid);
            if (beastInfo != null)
            {
                if (ext.beastCountLimit == null)
                {
                    BeastQuestInit(beastInfo.taskWeek);
                }

                if (now.DayOfWeek == DayOfWeek.Monday)
                {
                    InitBeast();
                    InitBeastCount();
                }

                if (ext.beastRefreshTime.DayOfYear < beastInfo.freshTime.DayOfYear)
                {
                    InitBeastCount();
                }
            }
            #endregion

            #region _extra
            // These fields are zeroed on the Extension. isRefresh gets a fresh ten-element array
            // of zeros. lastGetOnline is set to now, so online time for getOnline is counted again
            // from the reset.
            ext.quickBattleBuyCount = 0;
            ext.quickBattleCount = 0;
            ext.debrisSwap = 0;
            ext.itemReCount = 0;
            ext.isRefresh = new int[10];
            ext.dpms = 0;
            ext.ditems = 0;
            ext.ElfTaskRefreshState = false;
            ext.dEngagedCount = 0;
            ext.getOnline = 0;
            ext.lastGetOnline = now;

            // Gift bags whose 玩吧礼包 table entry has type 4 are dropped at each reset. i is stepped
            // back after RemoveAt so that the element shifted into slot i is still checked. Bags
            // with no matching table entry are kept.
            for (int i = 0; i < ext.ALLGiftBag.Count; i++)
            {
                PlayerGiftBag gift = ext.ALLGiftBag[i];

                table_玩吧礼包 WBgift = GameTables.玩吧礼包.FirstOrDefault(e => e.ID == gift.type);
                if (WBgift != null && WBgift.type == 4)
                {
                    ext.ALLGiftBag.RemoveAt(i);
                    i--;
                }
            }

            ext.dIVCount = 0;
            ext.buyBombCount = 0;
            ext.buyTansuoliCount = 0;
            ext.buyGodCount = 0;
            ext.universalBell = 0;

            Ext.dVipGift.Clear();

            #region 炸弹小精灵地铁

            // Reinitialises the subway data in _battleProgress.BattleSubway, which the final
            // notify block sends to the client.
            InitBattleSubway();
            #endregion

            #endregion
            #region 复仇
            {
                // Revenge data starts the day with empty attacked and enemy lists and with every
                // rival's AttackCount at zero. The result is pushed with UpdatePlunder.
                PlunderInfo pInfo = _plunderInfo;
                pInfo.attacked = new List<AssistInfo>();
                pInfo.enemy = new List<Game.PlayerKey>();
                for (int i = 0, count = pInfo.Rivals.Count; i < count; i++)
                {
                    pInfo.Rivals[i].AttackCount = 0;
                }
                UpdatePlunder(true);
            }
            #endregion

            #region 联赛PvP
            // Skipped when league PvP data is not loaded. The daily buy counter is zeroed, and
            // remaining attempts are topped up to the VIP row's pvpBuyCount while a higher balance
            // is kept. For example, with 5 in the row, 2 becomes 5 and 7 stays 7.
            if (_pvpInfo != null)
            {
                _pvpInfo.dailyBuyCount = 0;
                _pvpInfo.remainCount = Math.Max(_pvpInfo.remainCount, vipBienfit.pvpBuyCount);
                UpdatePvPInfo(true);
            }
            #endregion

            #region 精灵赛
            // Works the same way as the league section and uses the same VIP pvpBuyCount field for
            // the pet contest.
            if (_petPvpInfo != null)
            {
                _petPvpInfo.dailyBuyCount = 0;
                _petPvpInfo.remainCount = Math.Max(_petPvpInfo.remainCount, vipBienfit.pvpBuyCount);
                UpdatePetPvpInfo(true);
            }
            #endregion

            #region 任务
            // The daily quest list is replaced wholesale by freshly generated quests, so progress
            // on yesterday's quests is discarded.
            _dailyQuests = GameTables.InitQuest(QuestCategory.DAILY);
            UpdateDailyQuests(true);
            #endregion
            #region 充值相关重置
            _activityInfo.dailyRecharge = 0;
            UpdateDailyRecharge(true);
            #endregion

            #region 助战帮助
            _activityInfo.assisted = new List<AssistInfo>();
            UpdateAssisted(true);
            #endregion

            #region 月卡
            // The month card reward is sent while monthEnd is not before now, and the day monthEnd
            // equals now still counts.
            if (_activityInfo.monthEnd >= now)
            {
                SendMonthCardReward();
            }
            #endregion
            #region 至尊卡
            if (_activityInfo.superCard != 0)
            {
                SendSuperCardReward();
            }
            #endregion
            #region 活跃度
            // The activity counters are zeroed, with one difference: dailyStartFight is set to the
            // current maxFight. That makes the player's present value the day's baseline instead
            // of zero.
            QuestProgress _qp = _questProgress;
            _qp.dailyElfUpgrade = 0;
            _qp.dailyChallengeBoss = 0;
            _qp.dailyGashapon = 0;
            _qp.dailySpBattle = 0;
            _qp.dailyPvPWin = 0;
            _qp.dailyStartFight = _qp.maxFight;
            _qp.dailyCollections = new List<int>();
            _qp.dailyEnterHunt = 0;
            _qp.dailyTowerLv = 0;
            _qp.dailyPmStar = 0;
            _qp.dailyBringLv = 0;
            _qp.dailyBadgeLv = 0;
            _qp.dailyDonateCount = 0;
            _qp.dailyIvFreshCount = 0;
            _qp.dailyEvolveCount = 0;
            _qp.dailyAdvancedCount = 0;
            _qp.dailyNatureFreshCount = 0;
            _qp.dailyQuickBattleCount = 0;
            _qp.dailyShopFreshCount = 0;
            _qp.dailyCallbackCount = 0;
            _qp.dLoveLv = 0;
            _qp.dBaseValue = 0;
            _qp.dLearnSkill = 0;
            _qp.dEngage = 0;
            _qp.dSubwayCount = 0;
            _qp.dSubwayLv = 0;

            _activityInfo.dailyActive = new List<int>();
            UpdateDailyActive(true);
            #endregion

            #region 签到Ext
            // The sign state is cleared on the quest progress and copied into
            // _activityInfo.ext.signState. LoadData copies the same value the same way, so both
            // places stay equal.
            _qp.signState = 0;
            _activityInfo.ext.signState = _qp.signState;
            UpdateQuestProgress(true);
            #endregion

            #region 碎片商店
            _activityInfo.fragShop.count = 0; UpdateFragShop(true);
            #endregion
            #region 七天乐
            // This counter goes up on every reset with no activity check. Because of that,
            // updateEventInfo is always true from here on, and event info is always saved at the
            // end.
            _activityInfo.eventInfo.sevenLg.spend++;
            updateEventInfo = true;
            #endregion
            #region 活动副本
            ActivityBattle acBattle;
            // This runs only while a PVE activity is open for the server. The daily battle counter
            // is zeroed, and aBUC is topped up to HuoBOSSCount, keeping any higher value.
            if (HasActivity(Key.sid, ActivityType.PVE))
            {
                acBattle = _activityInfo.eventInfo.acBattle;
                acBattle.aBBC = 0;
                acBattle.aBUC = Math.Max(acBattle.aBUC, GameTables.Constant.HuoBOSSCount);
                updateEventInfo = true;
            }
            #endregion
            #region 每日捐赠
            RefreshDonateLimit();
            #endregion
            #region 军团BOSS
            _activityInfo.ext.guildBossBuyCount = 0;
            UpdateGuildBossBuyCount(true);
            #endregion
            #region 招财兔
            // There is no separate update here. The change is saved by the final UpdateEventInfo,
            // which always runs because the seven-day step set the flag.
            _activityInfo.eventInfo.zp.mammonRabbit = 0;
            #endregion
            #region 每日分享
            _activityInfo.ext.dShare = 0;
            // dShare is zeroed, and all zero entries are removed from shares. Both are then
            // pushed.
            _activityInfo.ext.shares = _activityInfo.ext.shares.Where(e => e != 0).ToList();
            UpdateDShare(true);
            UpdateShares(true);
            #endregion
            #region 积分兑换
            Activity rewardActivity;
            // rewardActivity is reused as the out variable by each activity check below. For each
            // open activity, the daily record is replaced by a new one stamped with that
            // activity's version.
            if (HasActivity(Key.sid, ActivityType.DIAMOND, out rewardActivity))
            {
                _activityInfo.eventInfo.dailyDiamondSpend = new DailyDiamondSpend();
                _activityInfo.eventInfo.dailyDiamondSpend.version = rewardActivity.version;
                updateEventInfo = true;
            }
            #endregion
            #region 充值榜
            if (HasActivity(Key.sid, ActivityType.ONEDAYRECHARGE, out rewardActivity))
            {
                _activityInfo.eventInfo.dailyRecharged = new DailyDiamondSpend();
                _activityInfo.eventInfo.dailyRecharged.version = rewardActivity.version;
                updateEventInfo = true;
            }
            #endregion
            #region 单笔充值
            if (HasActivity(Key.sid, ActivityType.ONERECHARGE, out rewardActivity))
            {
                _activityInfo.eventInfo.dailyRechargeGift = new DailyDiamondSpend();
                _activityInfo.eventInfo.dailyRechargeGift.version = rewardActivity.version;
                updateEventInfo = true;
            }
            #endregion
            #region 夏日购物节
            if (HasActivity(Key.sid, ActivityType.SUMMER, out rewardActivity))
            {
                // The summer collection list is cleared only when the activity's p0 is non-zero.
                if (rewardActivity.p0 != 0)
                {
                    _activityInfo.eventInfo.collent.collents = new List<Item>();
                    updateEventInfo = true;
                }
            }
            #endregion
            #region 节日登陆
            if (HasActivity(Key.sid, ActivityType.FESLOGIN))
            {
                _activityInfo.eventInfo.fesLogin.days++;
                updateEventInfo = true;
            }
            #endregion
            #region 定时活动
            if (HasActivity(Key.sid, ActivityType.TIMING, out rewardActivity))
            {
                _activityInfo.eventInfo.timing = new Timing();
                _activityInfo.eventInfo.timing.version = rewardActivity.version;
                updateEventInfo = true;
            }
            #endregion

            #region 周末充值
            // While the weekend activity is open, the daily recharge amount and record are zeroed,
            // and entry 1 is removed from receive.
            if (HasActivity(Key.sid, ActivityType.WEEKEND))
            {
                _activityInfo.eventInfo.everyday.everyRecharge = 0;
                _activityInfo.eventInfo.everyday.record = 0;
                _activityInfo.eventInfo.everyday.receive.Remove(1);

                updateEventInfo = true;
            }
            #endregion

            #region 元旦
            // The yuandan daily data is reset first. Then the 坚持不懈 quest advances by one for the
            // new login day.
            if (HasActivity(Key.sid, ActivityType.YUANDAN_REWARD))
            {
                NewDayResetYuandanReward();
                UpdateYuandanRewardProgress(YuandanRewardQuestType.坚持不懈, 1, notify);

                updateEventInfo = true;
            }
            #endregion

            #region 七日比拼
            // The day number is set only after at least 18 hours have passed since the activity
            // start. Day 1 lasts until (24 − start hour) + 24 hours. After that, the day is the
            // ceiling of elapsed days. With a 20:00 start, the limit is 28 hours: 20 hours gives
            // day 1, and 30 hours gives ceiling(1.25) = 2. With a 00:00 start, the limit is 48
            // hours, and 50 hours gives day 3.
            if (HasActivity(Key.sid, ActivityType.SEVENDAY_COMPETITION, out rewardActivity))
            {
                if ((now - rewardActivity.start).TotalHours >= 18)
                {
                    SevenDayCompetition sevendayCompetition = _activityInfo.eventInfo.sevendayCompetition;
                    int day = 1;
                    if ((now - rewardActivity.start).TotalHours >= (18))
                    {
                        if ((now - rewardActivity.start).TotalHours < ((24 - rewardActivity.start.Hour) + 24))
                            day = 1;
                        else
                            day = (int)Math.Ceiling((now - rewardActivity.start).TotalDays);
                    }
                    sevendayCompetition.day = day;
                    UpdateEventInfo(true);
                }
            }
            #endregion

            #region 神秘商店
            // Mystery shop refreshes used today go back to zero.
            _mysteryShop.freshCount = 0;
            UpdateMysteryShop(true);
            #endregion

            #region 巅峰王座
            // The throne purchase counter is zeroed, and throneCount is topped up to
            // dailyPvPCount, keeping any higher value. The legend count and buy count are also
            // zeroed. Both changes are then pushed.
            ThroneDB throneInfo = ThroneData();
            throneInfo.buyThroneCount = 0;
            throneInfo.throneCount = Math.Max(GameTables.Constant.dailyPvPCount, throneInfo.throneCount);
            _famInfo.count = 0;
            _famInfo.buyCount = 0;
            UpdateFamInfo(true);
            UpdateThrone(true);
            #endregion

            #region 家园

            // The home search counter is zeroed. Home treasure gashapon entries are refilled with
            // the same rule as the main gashapon above: only rows with reset 1, topped up to
            // freeCount without lowering a larger balance.
            _homeInfo.search = 0;

            foreach (GashaponInfo famInfo in _homeInfo.fgashapon)
            {
                table_家园寻宝搜神 homeInfo = GameTables.GetTFGashapon(famInfo.id);
                if (homeInfo == null)
                {
                    continue;
                }

                if (homeInfo.reset == 1)
                {
                    famInfo.remainCount = Math.Max(famInfo.remainCount, homeInfo.freeCount);
                }
            }

            UpdateHome(true);
            #endregion
            // Tower and helper counters live in _battleProgress and are saved together with the
            // gym changes below by one UpdateBattleProgress call.
            _battleProgress.towerCount = 0;
            _battleProgress.towerBackCount = 0;
            _battleProgress.dailyTowerBuyCount = 0;
            _battleProgress.gmHelped = 0;

            // resetCount is cleared only when it is positive, so a zero or negative value is left
            // as it is. buyCount is always zeroed.
            PlayerGYMInfoData playerGYMInfoData = _battleProgress.gymInfo;
            if (playerGYMInfoData.info.resetCount > 0)
                playerGYMInfoData.info.resetCount = 0;
            playerGYMInfoData.info.buyCount = 0;

            UpdateBattleProgress(true);

            // This runs after every change to the Extension above, so one UpdateExts call saves
            // all of them.
            UpdateExts(true);
            if (updateEventInfo)
                UpdateEventInfo(true);

            Log.Debug("玩家:{0}[{1}]每日重置", Info.name, (long)Key);
            // The log entry records data.info.lastResetTime, which this method reads but does not
            // change.
            OpLog("每日重置", "", JSON.Serialize(new { lastResetTime = data.info.lastResetTime }));

            // When notify is false, nothing is sent here. Only activity info, the daily quest list
            // and subway info are pushed. The other sections rely on their own Update methods.
            if (notify)
            {
                IGameNotifyProxy.OnActivityInfo(Connection, _activityInfo);
                IGameNotifyProxy.OnQuest(Connection, QuestCategory.DAILY, _dailyQuests);
                IGameNotifyProxy.OnSubwayInfo(Connection,_battleProgress.BattleSubway);

            }
        }


        #endregion
        HashSet<String> _updateList = new HashSet<String>();



        #region public properties

        /// <summary>
        /// 玩家宝可梦
        /// </summary>
        public List<PmInfo> _pms { get; private set; } = new List<PmInfo>();
        //宝可梦阵型配置
        TeamConfig _team = new TeamConfig();
        /// <summary>
        /// 玩家道具
        /// </summary>
        List<Item> _items = new List<Item>();

        /// <summary>
        /// 玩家装备列表
        /// </summary>
        List<Item> _equips = new List<Item>();

        /// <summary>
        /// LoadData passes this list to each PmInfo.Update, so the pm stats depend on it being
        /// filled first.
        /// </summary>
        List<NewEquipInfo> _newEquips = new List<NewEquipInfo>();

        /// <summary>
        /// 复仇数据
        /// </summary>
        public PlunderInfo _plunderInfo = new PlunderInfo();

        /// <summary>
        /// 活跃度及每日任务
        /// </summary>
        public QuestProgress _questProgress = new QuestProgress();

        /// <summary>
        /// 传奇
        /// </summary>
        public FamInfo _famInfo = new FamInfo();
        /// <summary>
        /// 家园
        /// </summary>
        public MyHomeInfo _homeInfo = new MyHomeInfo();
        /// <summary>
        /// 战斗进度相关
        /// </summary>
        public BattleProgress _battleProgress = new BattleProgress();
        List<PlayerInfo> _friendNotices = new List<PlayerInfo>();
        List<FriendInfo> _friends = new List<FriendInfo>();
        List<PlayerInfo> _iAssist = new List<PlayerInfo>();
        /// <summary>
        /// 小精灵道场
        /// </summary>
        public List<ELFBagDB> _elfCenter = new List<ELFBagDB>();
        /// <summary>
        /// 神兽任务类
        /// </summary>
        public BeastQuestProgress _beastQuestProgress = new BeastQuestProgress();


        /// <summary>
        /// 登陆时间
        /// </summary>
        public DateTime _loginTime = DateTime.Now;

        #endregion

        bool notify = false;
        bool shopInit = false;

        List<int> parseTime = new List<int>();

        #region Treasure
        BattleStartReconrd treasureBattleStart = null;
        #endregion

        #region 元旦
        /// <summary>
        /// Starts at the time the player object is created.
        /// </summary>
        DateTime yuandanOnlinePreUpdate = DateTime.Now;
        #endregion

        #region 全民选美

        List<PlayerDetail> ElfContestMatchPlayer = new List<PlayerDetail>();

        #endregion

        #region constructor

        /// <summary>
        /// 邮件
        /// </summary>
        public List<MailItem> _mails = new List<MailItem>();

        EquipAttributeAdd homeAttribute = new EquipAttributeAdd();
        Mining _mining = new Mining();
        /// <summary>
        /// 刷新个体值数据
        /// </summary>
        FreshIvData _freshIv = new FreshIvData();
        /// <summary>
        /// 联赛PVP宝可梦
        /// </summary>
        List<PlayerRankData> _pvpMatchList = new List<PlayerRankData>(3);
        /// <summary>
        /// 精灵赛宝可梦
        /// </summary>
        List<PlayerRankData> _petPvpMatchList = new List<PlayerRankData>(3);
        /// <summary>
        /// 本次匹配对手排名
        /// </summary>
        public HashSet<int> orders = new HashSet<int>();

        int _updateCacheTimerId = -1;
        /// <summary>
        /// LoadData replaces this default when a non-empty MYSTERYSHOP entry is stored.
        /// </summary>
        MysteryShopData _mysteryShop = new MysteryShopData();
        /// <summary>
        /// Key and data are set before LoadData runs, because LoadData reads this.data and logs
        /// using Key. The disconnect handler is attached only after loading.
        /// </summary>
        public PokemonPlayer(int id, long pk, Backend.PlayerData data)
            : base(id, pk)
        {
            Key = new Game.PlayerKey(pk);
            this.data = data;
            LoadData();

            OnDisconnect += Off;
        }


        /// <summary>
        /// Does nothing when data is null, so the field initialisers stay in place. The EXT and
        /// TEAM entries are checked with ContainsKey and logged when absent, and the fields keep
        /// their previous values. Every other key is read straight through the indexer. An empty
        /// string skips parsing, so that field keeps its default.
        /// </summary>
        public void LoadData()
        {
            if (data != null)
            {
                Info = data.info.ToPayerInfo(data.id);
                if (data.extra.ContainsKey(EXT))
                    Ext = JSON.Parse<Extension>(data.extra[EXT]);
                else
                    Log.Error("玩家:sid:{0} pid:{1} ext数据不存在！", Key.sid, Key.pid);
                if (data.extra.ContainsKey(TEAM))
                    _team = JSON.Parse<TeamConfig>(data.extra[TEAM]);
                else
                    Log.Error("玩家:sid:{0} pid:{1} _team数据不存在！", Key.sid, Key.pid);
                // Unlike most entries, ITEMS and EQUIPS are parsed without an empty-string check.
                _items = JSON.Parse<List<Item>>(data.extra[ITEMS]);
                _equips = JSON.Parse<List<Item>>(data.extra[EQUIPS]);
                if (!string.IsNullOrEmpty(data.extra[NEWEQUIPS]))
                    _newEquips = JSON.Parse<List<NewEquipInfo>>(data.extra[NEWEQUIPS]);
                // NEWEQUIPS is parsed before the pms are built, because each PmInfo.Update reads
                // _newEquips. The pm list is rebuilt from scratch on every load.
                _pms = new List<PmInfo>();
                if (!string.IsNullOrEmpty(data.extra[UNITS]))
                {
                    List<PetData> pms = JSON.Parse<List<PetData>>(data.extra[UNITS]);
                    foreach (PetData pm in pms)
                    {
                        PmInfo pmInfo = new PmInfo()
                        {
                            Data = pm,
                            Info = new PmInfoData(),
                        };
                        pmInfo.Update(_newEquips);//这步很重要，影响出战火伴默认宝可梦的属性
                        _pms.Add(pmInfo);

                        // Per-pm logging and the raw UNITS dump happen only when
                        // VeldaTec._LoginLog is on.
                        if (VeldaTec._LoginLog)
                            EasyGame.Log.Info("玩家的pid:{0} 玩家宝可梦id：{1} 玩家的宝可梦type:{2}",
                                    Key.pid,
                                    pmInfo.Data.id,
                                    pmInfo.Data.type); 
                    }
                    if (VeldaTec._LoginLog)
                        EasyGame.Log.Info(data.extra[UNITS]);
                }
                if (!string.IsNullOrEmpty(data.extra[DAILYQUESTS]))
                    _dailyQuests = JSON.Parse<List<Quest>>(data.extra[DAILYQUESTS]);
                if (!string.IsNullOrEmpty(data.extra[WIZARDQUESTS]))
                    _wizardQuests = JSON.Parse<List<Quest>>(data.extra[WIZARDQUESTS]);
                if (!string.IsNullOrEmpty(data.extra[ACHIEVEQUESTS]))
                    _achieveQuests = JSON.Parse<List<Quest>>(data.extra[ACHIEVEQUESTS]);


                // A new ActivityInfo is created on every load. Any entry that is absent or empty
                // leaves the default of this fresh object rather than an earlier value.
                _activityInfo = new ActivityInfo();
                string jsonTemp = data.extra[ASSISTED];
                // _activityInfo._assisted
                if (!string.IsNullOrEmpty(jsonTemp))
                    _activityInfo.assisted = JSON.Parse<List<AssistInfo>>(jsonTemp);
                // _activityInfo._assists
                jsonTemp = data.extra[ASSISTS];
                // Numeric entries use int.Parse, so non-numeric stored text makes the load fail
                // with an exception.
                if (!string.IsNullOrEmpty(jsonTemp))
                    _activityInfo.assists = int.Parse(jsonTemp);
                // _activityInfo._collections
                jsonTemp = data.extra[COLLECTIONS];
                if (!string.IsNullOrEmpty(jsonTemp))
                    _activityInfo.collections = JSON.Parse<List<int>>(jsonTemp);
                // _activityInfo._dailyActive 
                jsonTemp = data.extra[DAILYACTIVE];
                if (!string.IsNullOrEmpty(jsonTemp))
                    _activityInfo.dailyActive = JSON.Parse<List<int>>(jsonTemp);
                // _activityInfo._dailyRecharge
                jsonTemp = data.extra[DAILYRECHARGE];
                if (!string.IsNullOrEmpty(jsonTemp))
                    _activityInfo.dailyRecharge = int.Parse(jsonTemp);
                // _activityInfo._friendPoint
                jsonTemp = data.extra[FRIENDPOINT];
                if (!string.IsNullOrEmpty(jsonTemp))
                    _activityInfo.friendPoint = int.Parse(jsonTemp);
                // _activityInfo._monthEnd
                jsonTemp = data.extra[MONTHEND];
                // The month card end is parsed with DateTime.Parse under the process's current
                // culture.
                if (!string.IsNullOrEmpty(jsonTemp))
                    _activityInfo.monthEnd = DateTime.Parse(jsonTemp);
                // _activityInfo._oneYuanRecharge
                jsonTemp = data.extra[ONEYUANRECHARGE];
                if (!string.IsNullOrEmpty(jsonTemp))
                    _activityInfo.oneYuanRecharge = int.Parse(jsonTemp);
                // _activityInfo._recharged
                jsonTemp = data.extra[RECHARGED];
                if (!string.IsNullOrEmpty(jsonTemp))
                    _activityInfo.recharged = int.Parse(jsonTemp);
                // _activityInfo._shops
                jsonTemp = data.extra[SHOPS];
                if (!string.IsNullOrEmpty(jsonTemp))
                    _activityInfo.shops = JSON.Parse<List<ShopInfo>>(jsonTemp);
                // _activityInfo._recharges
                jsonTemp = data.extra[RECHARGES];
                if (!string.IsNullOrEmpty(jsonTemp))
                    _activityInfo.recharges = JSON.Parse<List<Item>>(jsonTemp);
                // _activityInfo._superCard
                jsonTemp = data.extra[SUPERCARD];
                if (!string.IsNullOrEmpty(jsonTemp))
                    _activityInfo.superCard = int.Parse(jsonTemp);
                // _activityInfo.recharges
                jsonTemp = data.extra[RECHARGES];
                if (!string.IsNullOrEmpty(jsonTemp))
                    _activityInfo.recharges = JSON.Parse<List<Item>>(jsonTemp);
                // MONTHCARDCOUNT is read only when the key exists.
                if (data.extra.ContainsKey(MONTHCARDCOUNT))
                {
                    jsonTemp = data.extra[MONTHCARDCOUNT];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _activityInfo.monthCount = int.Parse(jsonTemp);
                }
                if (data.extra.ContainsKey(RECHARGES))
                {
                    jsonTemp = data.extra[RECHARGES];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _activityInfo.recharges = JSON.Parse<List<Item>>(jsonTemp);
                }
                // All entries inside this block are loaded only when VIPITEMS is present, up to
                // and including the sign and OneYuanDiamond handling. These include quest
                // progress, legend, plunder, mining, mystery shop, home, battle progress, event
                // info, elf center, treasure, beast, mission and throne data. Without VIPITEMS,
                // those fields keep their initial values.
                if (data.extra.ContainsKey(VIPITEMS))
                {
                    jsonTemp = data.extra[VIPITEMS];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _activityInfo.vipItems = JSON.Parse<List<int>>(jsonTemp);
                    // _activityInfo.vipItems
                    jsonTemp = data.extra[VIPITEMS];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _activityInfo.vipItems = JSON.Parse<List<int>>(jsonTemp);
                    // _activityInfo._guildBossBuyCount
                    jsonTemp = data.extra[GUILDBOSSBUYCOUNT];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _activityInfo.ext.guildBossBuyCount = int.Parse(jsonTemp);
                    // _activityInfo._focus
                    jsonTemp = data.extra[FOCUS];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _activityInfo.ext.focus = int.Parse(jsonTemp);
                    // _activityInfo._dShare
                    jsonTemp = data.extra[DSHARE];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _activityInfo.ext.dShare = int.Parse(jsonTemp);
                    //_activityInfo._share
                    jsonTemp = data.extra[SHARE];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _activityInfo.ext.share = int.Parse(jsonTemp);
                    //OneYuanDiamond
                    jsonTemp = data.extra[ONEYUANDIMAOND];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _activityInfo.ext.OneYuanDiamond = int.Parse(jsonTemp);
                    //_shares
                    jsonTemp = data.extra[SHARES];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _activityInfo.ext.shares = JSON.Parse<List<int>>(jsonTemp);
                    jsonTemp = data.extra[FRAGSHOP];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _activityInfo.fragShop = JSON.Parse<FragmentsShopInfo>(jsonTemp);
                    // _activityInfo._cdKey
                    jsonTemp = data.extra[CDKEYGIFT];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _activityInfo.ext.cdKeyGift = JSON.Parse<List<int>>(jsonTemp);

                    // _questProgress
                    jsonTemp = data.extra[QUESTPROGRESS];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _questProgress = JSON.Parse<QuestProgress>(jsonTemp);
                    // _famInfo
                    jsonTemp = data.extra[FAMINFO];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _famInfo = JSON.Parse<FamInfo>(jsonTemp);
                    // _plunderInfo
                    jsonTemp = data.extra[PLUNDER];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _plunderInfo = JSON.Parse<PlunderInfo>(jsonTemp);
                    // _mining 
                    jsonTemp = data.extra[MININGDATA];
                    // Only the data member of the existing Mining object is replaced.
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _mining.data = JSON.Parse<MiningInfoData>(jsonTemp);
                    // mystery
                    jsonTemp = data.extra[MYSTERYSHOP];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _mysteryShop = JSON.Parse<MysteryShopData>(jsonTemp);
                    // _homeInfo
                    jsonTemp = data.extra[HOME];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _homeInfo = JSON.Parse<MyHomeInfo>(jsonTemp);
                    // _battleProgress
                    jsonTemp = data.extra[BATTLEPROGRESS];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _battleProgress = JSON.Parse<BattleProgress>(jsonTemp);
                    //_eventInfo
                    jsonTemp = data.extra[EVENTINFO];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _activityInfo.eventInfo = JSON.Parse<EventInfo>(jsonTemp);
                    //_elfCenter
                    jsonTemp = data.extra[ELFCENTER];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _elfCenter = JSON.Parse<List<ELFBagDB>>(jsonTemp);
                    // _Treasure
                    jsonTemp = data.extra[TREASURE];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _Treasure = JSON.Parse<TreasurePlayer>(jsonTemp);
                    //神兽任务进度相关
                    jsonTemp = data.extra[BEASTQUESTPROGRESS];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _beastQuestProgress = JSON.Parse<BeastQuestProgress>(jsonTemp);

                    //神兽任务
                    jsonTemp = data.extra[BEASTQUEST];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _beastQuest = JSON.Parse<List<Quest>>(jsonTemp);
                    // 每周训练师任务
                    jsonTemp = data.extra[MISSIONQUEST];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _missionQuest = JSON.Parse<List<Quest>>(jsonTemp);
                    // 巅峰王座数据
                    jsonTemp = data.extra[THRONE];
                    if (!string.IsNullOrEmpty(jsonTemp))
                        _throneInfo = JSON.Parse<ThroneDB>(jsonTemp);

                    // The sign count, sign state and legend info are copied into _activityInfo.ext
                    // only after _questProgress and _famInfo have been parsed.
                    _activityInfo.ext.signCount = _questProgress.signCount;
                    _activityInfo.ext.signState = _questProgress.signState;
                    _activityInfo.ext.famInfo = _famInfo;

                    // OneYuanDiamond is raised to at least OneRewardBeginning. For example, a
                    // stored 0 with a constant of 100 becomes 100, and 150 stays 150.
                    if (_activityInfo.ext.OneYuanDiamond < GameTables.Constant.OneRewardBeginning)
                    {
                        _activityInfo.ext.OneYuanDiamond = GameTables.Constant.OneRewardBeginning;
                    }
                }

            }
        }

        /// <summary>
        /// Returns true once Info is set, which LoadData does whenever data is not null.
        /// </summary>
        bool IsCreate()
        {
            return Info != null;
        }

        /// <summary>
        /// 用来处理特殊情况，比如第二天登录
        /// </summary>
        /// <returns></returns>
        public bool IsFirstLogin()
        {
            // Only calendar dates are compared, not elapsed time. The first call with no recorded
            // point returns true. Later calls on the same date return false, and any later date
            // returns true. Each true result moves _lastRestorePointTime to now, so only the first
            // call on a new date returns true. For example, a last point at 23:59 and a call at
            // 00:01 the next day gives Days = 1 and returns true.
            DateTime now = DateTime.Now;
            if (!_lastRestorePointTime.HasValue)
            {
                Log.Debug("玩家当日首次登陆创建存档!");

                _lastRestorePointTime = now;
                return true;
            }
            else if ((now.Date - _lastRestorePointTime.Value.Date).Days >= 1)
            {
                Log.Debug("玩家当日首次登陆创建存档!");
                _lastRestorePointTime = now;
                return true;
            }
            else return false;
        }
        #endregion
    }

}
