/*
 * Creates new player characters and logs players in, and both paths return a LoginResult snapshot
 * of the player's state. CreateRole runs InitPlayer to build the starting state in memory, then
 * CreatePlayer to save it as one backend record of serialized strings under the key constants
 * below, and only then grants rewards and runs the shared LoginInit. Login assumes Info is already
 * loaded and performs one-time conversions and scheduled refreshes (pet star ids, fragment shop,
 * mythical-animal challenge flags, mute and ban expiry) before filling the same snapshot. Most
 * helpers change Ext or another collection and then call an Update method with true to persist it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EasyGame;
using Game;
using PokemonBackend;

namespace Pokemon
{
    public partial class PokemonPlayer : Game.Player
    {
        private DateTime? _lastRestorePointTime;

        /// <summary>
        /// Works for both new and existing roles. InitPlayer, CreatePlayer, SendCreateRewards and
        /// MakeReport_WB run only when IsCreate reports no role. LoginInit and the snapshot then
        /// run either way, so a repeated create request returns a normal login result instead of
        /// failing.
        /// </summary>
        public async Task<LoginResult> CreateRole(string name, int role, int pm)
        {
            // Checked before any state is built or stored, so no partial role is saved while the
            // server is shutting down.
            if (VeldaTec._shutDown)
                throw new Exception("the server is shutdown");

            if (IsCreate() == false)
            {
                // InitPlayer must come first because CreatePlayer serializes the fields it fills.
                // CreatePlayer must come before SendCreateRewards, so the backend record exists
                // when rewards are added.
                InitPlayer(name, role, pm);
                CreatePlayer();
                await SendCreateRewards();
                MakeReport_WB(this, 1);
            }
            else
                Log.Warning("CreateRole:has created");
            await LoginInit();

            var vip = VipBenifit;
            var pvpInfo = PvPInfo();
            var petPvpInfo = PetPvPInfo();
            // The default reports only the table's guild boss count. It is replaced only when the
            // player belongs to a guild that still lists them as a member.
            var myGuildInfo = new MyGuildInfo()
            {
                bossCount = GameTables.Constant.guildBossCount
            };

            var guild = Guild;
            if (guild != null)
            {
                var member = guild.GetMember(Info.id);
                if (member != null)
                    myGuildInfo = member.info.ToMyGuildInfo(guild.info.gScience);
            }

            // Unlike Login, this snapshot neither refreshes each pet before reading its Info nor
            // checks mutes or bans, and it fetches mail through GetMails instead of returning an
            // empty list.
            var r = new LoginResult
            {
                now = DateTime.Now,
                playerInfo = Info,
                pmList = _pms.Select(p => p.Info).ToList(),
                team = _team,
                items = _items,
                equips = _equips,
                newEquips = _newEquips.Where(e => e.pet == 0).ToList(),
                ext = Ext,
                activityInfo = _activityInfo,
                pvpData = new PvpInfoDatas() { scores = pvpInfo.score + petPvpInfo.score, petPvpInfo = petPvpInfo, pvpInfo = pvpInfo },
                cachedMsgs = _cachedMessages,
                friends = _friends,
                friendNotices = _friendNotices,
                iAssist = _iAssist,
                dailyQuests = _dailyQuests,
                wizardQuests = _wizardQuests,
                achieveQuests = _achieveQuests,
                missionQuests = _missionQuest,
                myGuildInfo = myGuildInfo,
                systemNotices = SystemNotices,
                autoDigCount = _mining.data.autoCount,
                autoDigStart = _mining.data.autoStart
            };
            // The dungeon and its monsters are looked up from the static tables by the player's
            // current levelId in Ext.
            r.dungeon = GameTables.GetTDungeon(r.ext.levelId);
            r.monsters = GameTables.GetTDungeonsMonsters(r.ext.levelId);

            r.home = _homeInfo;
            r.battleProgress = _battleProgress;
            r.sEventData = SystemActivity.GetSystemEventData(Key.sid);
            r.mails = await GetMails(false);
            return r;
        }

        private void CreatePlayer()
        {
            // The backend record has a summary info part plus an extra dictionary. Every other
            // piece of state goes into extra as a string under one of the key constants.
            data = new Backend.PlayerData()
            {
                id = Key,
                info = Info.ToTPlayerInfoData(DateTime.Now),
                extra = new Dictionary<string, string>()
            };
            data.info.vipExpired = DateTime.Now;
            data.info.lastResetTime = DateTime.Now;
            // The current level id is also copied into the numeric info field n3, outside the
            // serialized Ext.
            data.info.n3 = Ext.levelId;

            data.SetExtra(EXT, JSON.Serialize(Ext));
            data.SetExtra(UNITS, JSON.Serialize(_pms.Select(p => p.Data).ToList()));
            data.SetExtra(ITEMS, JSON.Serialize(_items));
            data.SetExtra(TEAM, JSON.Serialize(_team));
            data.SetExtra(EQUIPS, JSON.Serialize(_equips));
            data.SetExtra(NEWEQUIPS, JSON.Serialize(_newEquips));
            data.SetExtra(DAILYQUESTS, JSON.Serialize(_dailyQuests));
            data.SetExtra(WIZARDQUESTS, JSON.Serialize(_wizardQuests));
            data.SetExtra(ACHIEVEQUESTS, JSON.Serialize(_achieveQuests));
            data.SetExtra(VIPITEMS, JSON.Serialize(_activityInfo.vipItems));
            // Scalar counters are saved with ToString, while lists and objects are
            // JSON-serialized. Code that reads them back must parse each key with the matching
            // format.
            data.SetExtra(DAILYRECHARGE, _activityInfo.dailyRecharge.ToString());
            data.SetExtra(COLLECTIONS, JSON.Serialize(_activityInfo.collections));
            data.SetExtra(SHOPS, JSON.Serialize(_activityInfo.shops));
            data.SetExtra(ASSISTS, _activityInfo.assists.ToString());
            data.SetExtra(FRIENDPOINT, _activityInfo.friendPoint.ToString());
            data.SetExtra(ASSISTED, JSON.Serialize(_activityInfo.assisted));
            data.SetExtra(RECHARGED, _activityInfo.recharged.ToString());
            data.SetExtra(ONEYUANRECHARGE, _activityInfo.oneYuanRecharge.ToString());
            data.SetExtra(RECHARGES, JSON.Serialize(_activityInfo.recharges));
            // monthEnd is stored in a fixed 24-hour text form such as 2000-01-31 23:59:59, with no
            // time zone.
            data.SetExtra(MONTHEND, _activityInfo.monthEnd.ToString("yyyy-MM-dd HH:mm:ss"));
            data.SetExtra(SUPERCARD, _activityInfo.superCard.ToString());
            data.SetExtra(DAILYACTIVE, JSON.Serialize(_activityInfo.dailyActive));
            data.SetExtra(GUILDBOSSBUYCOUNT, _activityInfo.ext.guildBossBuyCount.ToString());
            data.SetExtra(FOCUS, _activityInfo.ext.focus.ToString());
            data.SetExtra(DSHARE, _activityInfo.ext.dShare.ToString());
            data.SetExtra(SHARE, _activityInfo.ext.share.ToString());
            data.SetExtra(ONEYUANDIMAOND, _activityInfo.ext.OneYuanDiamond.ToString());
            data.SetExtra(SHARES, JSON.Serialize(_activityInfo.ext.shares));
            data.SetExtra(CDKEYGIFT, JSON.Serialize(_activityInfo.ext.cdKeyGift));
            data.SetExtra(QUESTPROGRESS, JSON.Serialize(_questProgress));
            data.SetExtra(FAMINFO, JSON.Serialize(_famInfo));
            data.SetExtra(PLUNDER, JSON.Serialize(_plunderInfo));
            // The mining data is initialized from its own current level and states before it is
            // serialized, so the stored copy is the initialized one.
            _mining.InitMining(_mining.data.lv, _mining.data.states);
            data.SetExtra(MININGDATA, JSON.Serialize(_mining.data));
            data.SetExtra(MYSTERYSHOP, JSON.Serialize(_mysteryShop));
            data.SetExtra(HOME, JSON.Serialize(_homeInfo));
            data.SetExtra(EVENTINFO, JSON.Serialize(_activityInfo.eventInfo));
            data.SetExtra(BATTLEPROGRESS, JSON.Serialize(_battleProgress));
            // A null treasure is stored as an empty TreasurePlayer, so the treasure key always
            // holds an object.
            data.SetExtra(TREASURE, JSON.Serialize(_Treasure == null ? new TreasurePlayer() : _Treasure));
            data.SetExtra(ELFCENTER, JSON.Serialize(_elfCenter));
            data.SetExtra(FRAGSHOP, JSON.Serialize(_activityInfo.fragShop));
            data.SetExtra(BEASTQUESTPROGRESS, JSON.Serialize(_beastQuestProgress));
            data.SetExtra(BEASTQUEST, JSON.Serialize(_beastQuest));
            data.SetExtra(MISSIONQUEST, JSON.Serialize(_missionQuest));
            data.SetExtra(THRONE, JSON.Serialize(_throneInfo));
            // Key is cast to long to serve as the storage id. The info and extra built above are
            // sent together in one create call.
            VeldaTec.DataStorage.CreatePlayer((long)Key, data.info, data.extra);
            this.OpLog("创建角色", "", "");
        }

        /// <summary>
        /// Refills the per-item exchange limits of the beast-quest shop from the table's countLimit
        /// values. Both branches end with a fresh list holding one entry per table row, in table
        /// order.
        /// </summary>
        public void InitBeastCount()
        {
            var now = DateTime.Now;
            // Compares calendar dates, not elapsed time. With a last refresh on the 10th, a call
            // on the 11th gives 1 and returns early, while a call on the 12th gives 2 and
            // refreshes.
            if ((now.Date - Ext.beastRefreshTime.Date).Days <= 1) return;
            var ex = Ext;
            if (ex.beastCountLimit == null)
            {
                ex.beastCountLimit = new List<int>();
                for (var i = 0; i < GameTables.神兽任务活动兑换商店.Count; i++)
                {
                    var item = GameTables.神兽任务活动兑换商店[i];
                    ex.beastCountLimit.Add(item.countLimit);
                }
            }
            else
            {
                ex.beastCountLimit=new List<int>();
                ex.beastCountLimit.Clear();
                for (var i = 0; i < GameTables.神兽任务活动兑换商店.Count; i++)
                {
                    var item = GameTables.神兽任务活动兑换商店[i];
                    ex.beastCountLimit.Add(item.countLimit);
                }
            }
            // The refresh time and the rebuilt limits are saved together through UpdateExts.
            ex.beastRefreshTime=now;
            UpdateExts(true);
        }

        /// <summary>
        /// Advances the server-wide beast task. The shop week cycles 1, 2, 3, 4, 1 and the task
        /// week cycles 1, 2, 3, 1, while any other stored value is left unchanged. The player's
        /// beast quests are then rebuilt for the new task week.
        /// </summary>
        public void InitBeast()
        {
            var ex = Ext;
            var now = DateTime.Now;
            var beastTaskInfo = BeastTask.GetBeastTaskInfo(Key.sid);
            // TimeSpan.Days counts whole elapsed days, so 47 hours since freshTime gives 1 and
            // returns. A refresh needs at least 48 hours.
            if ((now - beastTaskInfo.freshTime).Days < 2) return;
            
            if (beastTaskInfo.week ==1)
            {
                beastTaskInfo.week = 2;
            }
            else if (beastTaskInfo.week == 2)
            {
                beastTaskInfo.week = 3;
            }
            else if (beastTaskInfo.week == 3)
            {
                beastTaskInfo.week = 4;
            }
            else if (beastTaskInfo.week == 4)
            {
                beastTaskInfo.week = 1;
            }
            // The task items are regenerated for the week value set just above, so this must
            // follow the week step.
            beastTaskInfo.items = BeastTask.RefreshBeastTask(beastTaskInfo.week);
            if (beastTaskInfo.taskWeek == 1)
            {
                beastTaskInfo.taskWeek = 2;
            }
            else if (beastTaskInfo.taskWeek == 2)
            {
                beastTaskInfo.taskWeek = 3;
            }
            else if (beastTaskInfo.taskWeek == 3)
            {
                beastTaskInfo.taskWeek = 1;
            }
            // Quests are rebuilt for the new task week before progress is reset. The shared task
            // data is written per server (Key.sid) after freshTime is stamped, and the player's
            // quests are saved last.
            BeastQuestInit(beastTaskInfo.taskWeek);
            //重置任务进度
            ReastBeastProgress();
            beastTaskInfo.freshTime = now;
            UpdateExts(true);
            BeastTask.UpdateBeastTaskData(beastTaskInfo, Key.sid);
            UpdateBeastQuest(true);
        }

        /// <summary>
        /// Builds a new player's in-memory state from GameTables.Constant start values: currency,
        /// level, mission, map, gashapon, shops, quests, one starting pet, team, items, home and
        /// battle progress. Nothing is persisted here except through the Update calls made by the
        /// helpers.
        /// </summary>
        private void InitPlayer(string name, int role, int pm)
        {
            Info = new PlayerInfo();
            Info.id = new PlayerKey() { sid = Key.sid, pid = Key.pid };
            Info.gem = GameTables.Constant.initDiamond;
            // The chosen role number serves as both the icon string and the gender value.
            Info.icon = role.ToString();
            Info.name = name;
            Info.gender = role;
            Info.level = GameTables.Constant.initPlayerLv;
            Info.money = GameTables.Constant.initGold;
            Info.vipExp = GameTables.Constant.initRecharge;

            Ext = new Extension
            {
                expPool = GameTables.Constant.initExpPool,
                elfNums = new int[GameTables.Constant.PokemonQuality]
            };
            Ext.levelId = GameTables.Constant.initMission;
            Ext.levelTime = DateTime.Now;
            Ext.lastfollowTime = DateTime.Now;
            Ext.mapId = GameTables.Constant.initMap;
            Ext.gashapon = GameTables.InitGashaponInfo();

            var vip = GameTables.GetVipBenifit(Info.vipExp);
            InitSpecialBattle();
            // 621355968000000000 is the .NET tick count at the Unix epoch, and there are
            // 10,000,000 ticks per second. The result is the creation time in whole Unix seconds,
            // UTC.
            Ext.roleCTime = (int)((DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000000);
            _activityInfo = new ActivityInfo();
            //初始化1分钱钻石活动
            _activityInfo.ext.OneYuanDiamond = GameTables.Constant.OneRewardBeginning;
            _activityInfo.eventInfo.sevenLg.spend = 1;//默认开启
            _activityInfo.eventInfo.acBattle.aBUC = GameTables.Constant.HuoBOSSCount;
            _activityInfo.shops = GameTables.InitShopInfo(rand);
            _activityInfo.ext.famInfo = _famInfo;
            InitFragShop();
            // The quest lists exist before the starting pet, whose species refreshes them.
            _dailyQuests = GameTables.InitQuest(QuestCategory.Daily);
            _wizardQuests = GameTables.InitQuest(QuestCategory.Wizard);
            _achieveQuests = GameTables.InitQuest(QuestCategory.Achievement);
            // AddPet receives pm as the species. Its nature and all six IVs are then overwritten
            // with the table's fixed start values, so every new player's first pet has the same
            // stats.
            var p = AddPet(pm, 0, "创建角色");
            p.Data.nature = GameTables.Constant.initPokemonNature;
            var iv = p.Data.iv;
            iv.atk = GameTables.Constant.initPokemonIV;
            iv.def = GameTables.Constant.initPokemonIV;
            iv.hp = GameTables.Constant.initPokemonIV;
            iv.speed = GameTables.Constant.initPokemonIV;
            iv.spAtk = GameTables.Constant.initPokemonIV;
            iv.spDef = GameTables.Constant.initPokemonIV;

            // The starting pet is the only follower, placed in grid 1 of formation 1 with slot 0.
            // p.Update runs after the slot is set, so the pet reflects it.
            _team = new TeamConfig();
            _team.follows.Add(p.ID);
            _team.formation = 1;
            _team.levels.Add(_team.formation);
            var gridConfig = new GridConfig();
            gridConfig.id = p.ID;
			p.Data.slot = 0;
			p.Update();
            gridConfig.grid = 1;
            _team.gridConfig.Add(gridConfig);
            _team.currentRole = role;
            _team.roles.Add(role);
            _team.equips = GameTables.InitPlayerEquip();
            _team.wing = GameTables.InitPlayerWing();
            _team.orna = GameTables.InitPlayerOrna();
			// _items is filled with initItems only when it was null; the loop further down adds
			// initItems only when this branch did not, so the starting items are granted once.
			var initItemsGranted = false;
			if (_items == null)
			{
				_items = new List<Item>();
				initItemsGranted = true;
				var initItems = GameTables.Constant.initItems;
				if (initItems != null)
				{
					for (int i = 0, j = initItems.Length; i < j; ++i)
					{
						AddAnything(initItems[i].type, initItems[i].count, "创建角色");
					}
				}
			}
            _mysteryShop.items = GameTables.RefreshMysteryShop(rand);

            _homeInfo = new MyHomeInfo();
            _homeInfo.level = 1;
            _homeInfo.fgashapon = GameTables.InitFGashaponInfo();

            InitBattleProgress();
            // GetNewPet and the collection-title check run after the pet has been added and the
            // team built.
            GetNewPet(pm);
            CheckNewTitle(TitleType.Collections);
            var initItemss = GameTables.Constant.initItems;
            if (initItemss != null && !initItemsGranted)
            {
                for (int i = 0, j = initItemss.Length; i < j; ++i)
                {
                    AddAnything(initItemss[i].type, initItemss[i].count, "创建角色");
                }
            }
        }

        /// <summary>
        /// Returns null when Info has not been loaded, meaning no role exists, so callers must
        /// handle a null result. Otherwise it runs LoginInit and assembles the full snapshot,
        /// applying one-time and scheduled updates along the way.
        /// </summary>
        public async Task<LoginResult> Login()
        {
            LogDebugTime(1, "Login");
            if (VeldaTec._shutDown)
                throw new Exception("the server is shutdown");

            if (Info == null) 
                return null;

            await LoginInit();

            var vip = VipBenifit;
            var pvpInfo = PvPInfo();
            var petPvpInfo = PetPvPInfo();

            var r = new LoginResult();
            r.now = DateTime.Now;
            r.playerInfo = Info;

            var ext = Ext;
            // The star-id conversion runs once per player. InitPmStar sets isInitPmStar and saves
            // it, so later logins skip it.
            if (ext.isInitPmStar == false)
            {
                InitPmStar();
            }
            // Each pet is refreshed with Update before its Info is read, so the sent Info matches
            // the current Data.
            r.pmList = _pms.Select(p => {
                p.Update();
                return p.Info;
            }).ToList();
           
            r.team = _team;
            r.items = _items;
            r.equips = _equips;
            r.newEquips = _newEquips.Where(e => e.pet == 0).ToList();
            r.ext = Ext;
            r.activityInfo = _activityInfo;
            r.pvpData = new PvpInfoDatas() { scores = pvpInfo.score + petPvpInfo.score, petPvpInfo = petPvpInfo, pvpInfo = pvpInfo };
            // Mail is not loaded during login; the list is always empty here.
            r.mails = new List<MailItem>();

            LogDebugTime(8, "Login");
            r.cachedMsgs = _cachedMessages;
            r.friendNotices = _friendNotices;
            r.friends = _friends;
            r.iAssist = _iAssist;
            r.dailyQuests = _dailyQuests;
            r.wizardQuests = _wizardQuests;
            r.achieveQuests = _achieveQuests;
            // The magic shop data is attached only while the server-wide flag is on. Otherwise the
            // field keeps its default.
            if(VeldaTec._MagicShopState)
                r.MagicShopDataRet = Ext.MagicShopData;
            r.BeastShopData = RefreshBeastShopData();
            r.missionQuests = _missionQuest;
            var guild = Guild;
            var n = DateTime.Now;
            // Called on every login so the fragment shop is refreshed once the current hour passes
            // a configured refresh hour.
            InitFragShop();
            if (guild != null)
            {
                var member = guild.GetMember(Info.id);
                if (member != null)
                    r.myGuildInfo = member.info.ToMyGuildInfo(guild.info.gScience);
            }
            // Covers both the no-guild case and a guild that no longer lists the player.
            if (r.myGuildInfo == null)
                r.myGuildInfo = new MyGuildInfo() { bossCount = GameTables.Constant.guildBossCount };

            r.systemNotices = SystemNotices;

            r.autoDigCount = _mining.data.autoCount;
            r.autoDigStart = _mining.data.autoStart;
            r.dungeon = GameTables.GetTDungeon(r.ext.levelId);
            r.monsters = GameTables.GetTDungeonsMonsters(r.ext.levelId);

            r.home = _homeInfo;
            r.battleProgress = _battleProgress;
            r.sEventData = SystemActivity.GetSystemEventData(Key.sid);

            // Cross-server contest data is attached only when the contest has a record for this
            // server and player. Each stored report is turned into a BattleReport with converted
            // attacker and defender info.
            var csElfInfo = CSElfContest.GetPlayerElfInfo(Key.sid, Key.pid);
            if (csElfInfo != null)
            {
                var csElf = new CrossServerElfContestRet();
                csElf.count = csElfInfo.ElfExtra.count;
                csElf.integral = csElfInfo.integral;
                csElf.matchPlayer = ElfContestMatchPlayer;
                csElf.report = csElfInfo.ElfExtra.report.Select(e => new BattleReport(e.id, ToPokemonPlayerInfo(e.attack),
                    ToPokemonPlayerInfo(e.defend), e.repotType, e.change)).ToList();
                csElf.winCount = csElfInfo.winCount;
                r.CrossServerElfContest = csElf;
            }


            var shopInfo = _activityInfo.fragShop;
            // A fragment shop that is still empty after InitFragShop is filled now and saved.
            if (shopInfo.items.Count == 0)
            {
                GameTables.RefreshFragmentShop(ref shopInfo, rand);
                UpdateFragShop(true);
            }
            LogDebugTime(9, "Login");

            // Mythical-animal challenge flags whose time window has passed are cleared on each
            // login.
            InitmythicalAnimal();
            // A mute that has not yet expired is reported through the ban fields. An expired one
            // is lifted with ReleaseMute instead of being reported.
            if (_playerMutes.ContainsKey(Key))
            {
                var data = _playerMutes[Key];
                if (data.releaseTime > r.now)
                {
                    r.banType = data.banType;
                    r.banReason = data.banReason;
                    r.releaseTime = data.releaseTime;
                }
                else
                {
                    ReleaseMute(Key.sid, Key.pid);
                }
            }
            // The ban is checked after the mute, so when both are active the ban's type, reason
            // and release time overwrite the mute's in the result.
            if (_playerBans.ContainsKey(Key))
            {
                var data = _playerBans[Key];
                if (data.releaseTime > r.now)
                {
                    r.banType = data.banType;
                    r.banReason = data.banReason;
                    r.releaseTime = data.releaseTime;
                }
                else
                {
                    ReleaseBan(Key.sid, Key.pid);
                }
            }

            LogDebugTime(10, "Login");

            return r;
        }

        //更改符文ID对应的芯片为新芯片  符文芯片龙神变更
        private void ConverChip()
        {
            //老芯片ID
            var oldChip = new int[] { 2150, 2250, 2243, 2244, 2245, 2384, 2487, 2145, 2146, 2385, 2144 };
            //新芯片ID
            var newChip = new int[] { 601150, 601250, 601243, 601244, 601245, 601384, 601487, 601145, 601146, 601385, 601144 };
            // Maps each old id to the new id at the same index in the parallel arrays.
            // FirstOrDefault changes only the first matching item per old id, and the whole list
            // is saved once afterwards.
            for (int i = 0; i < oldChip.Length; i++)
            {
                var searchChip = _items.FirstOrDefault(e => e.type == oldChip[i]);
                if (searchChip != null)
                {
                    searchChip.type = newChip[i];
                }
            }
            UpdateItems(true);
        }
        //初始化宠物加星ID
        private void InitPmStar()
        {
            // Both the stored Data and the client-facing Info of each pet have their star value
            // mapped through the same table lookup.
            var ext = Ext;
            foreach (var pmData in _pms)
            {
                var pmId = GameTables.GetPmStarChange(pmData.Data.star);
                pmData.Data.star = pmId;
                var pmInfoId = GameTables.GetPmStarChange(pmData.Info.star);
                pmData.Info.star = pmInfoId;
            }
            // Setting the flag and saving both pets and Ext stops Login from converting stars a
            // second time.
            ext.isInitPmStar = true;
            UpdatePms(true);
            UpdateExts(true);
        }
        private void InitSubwayQuest()
        {
            // Drops achievement quests whose start value is 13001, then saves the list.
            for (int i = 0; i < _achieveQuests.Count; i++)
            {
                if (_achieveQuests[i].start == 13001) _achieveQuests.RemoveAt(i);
            }
            UpdateAchieveQuests(true);
        }
        //初始化商店的刷新
        private void InitFragShop()
        {
            // The configured refresh hours are separated by '|', ';' or the full-width '；', and
            // empty entries are dropped. Each entry must parse as an int or Int32.Parse throws.
            var refreshTime = GameTables.Constant.RefreshShopTime.Split(new char[] { '|', ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
            var now = DateTime.Now;
            shopInfo = _activityInfo.fragShop;
            var extension = Ext;
            // A missing flag array, or one of length 3, is replaced by ten zeros. There is one
            // flag per configured hour, so at most ten refresh hours fit.
            if (extension.isRefresh == null || extension.isRefresh.Length == 3)
            {
                extension.isRefresh = new int[10];
            }
            // A flag goes to 1 the first time the current hour reaches its configured hour. For
            // hours 12 and 20, a login at 13:00 refreshes once for 12 and not for 20. This method
            // only sets flags, never clears them.
            for (int i = 0; i < refreshTime.Length; i++)
            {
                if (now.Hour >= Int32.Parse(refreshTime[i]) && extension.isRefresh[i] == 0)
                {
                    extension.isRefresh[i] = 1;
                    // The shop is cleared before regeneration and stamped with the current time.
                    // The shop and Ext flags are saved right away for each refresh.
                    shopInfo.items.Clear();
                    GameTables.RefreshFragmentShop(ref shopInfo, rand);
                    shopInfo.time = now;
                    UpdateFragShop(true);
                    UpdateExts(true);
                }
            }
        }
        //转换神兽ID
        private void ConverMythicalAnimal()
        {
            var extension = Ext;
            var changeId = new int[] { 1645, 1146, 1245, 1377 };
            var end = new int[] { 301330, 1321, 1146, 1245 };
            var deleteId = new int[] { 1243, 1641, 1144, 1378, 1244, 1145, 1379, 1642 };
            // Renaming runs only once, guarded by isChangeBeast. The deletions below run on every
            // call.
            if (extension.mythicalAnimal != null)
            {
                if (extension.isChangeBeast == false)
                {
                    // Pairs are applied once each in array order, so the rule for a later pair
                    // cannot undo an earlier one. For example, 1146 becomes 1321 before 1245
                    // becomes 1146, so the renamed entry keeps 1146.
                    for (int i = 0; i < changeId.Length; i++)
                    {
                        var id = extension.mythicalAnimal.FirstOrDefault(e => e.pmid == changeId[i]);
                        if (id != null)
                        {
                            id.pmid = end[i];
                        }
                    }
                    extension.isChangeBeast = true;
                }
                for (int i = 0; i < deleteId.Length; i++)
                {
                    // At most one entry per listed id is removed on each call.
                    extension.mythicalAnimal.Remove(extension.mythicalAnimal.FirstOrDefault(e => e.pmid == deleteId[i]));
                }
                UpdateExts(true);
            }
        }
        /// <summary>
        /// Puts the battle subway, gym and special battle progress into their starting state.
        /// </summary>
        private void InitBattleProgress()
        {
            InitBattleSubway();
            InitGYM();
            InitSpecialBattle();
        }
        //初始化神兽刷新时间
        private void InitmythicalAnimal()
        {
            var now = DateTime.Now;
            var extension = Ext;
            var mythicalInfos = extension.mythicalAnimal;
            // When Ext has no list, a local empty list is used, so no entry matches and nothing in
            // Ext changes.
            if (mythicalInfos == null) mythicalInfos = new List<MythicalInfo>();
            foreach (var info in GameTables.神兽捕获)
            {
                var mythical = mythicalInfos.FirstOrDefault(e => e.pmid == info.ElfID);
                if (mythical != null)
                {
                    // A challenged animal reopens once more than the table's Times seconds have
                    // passed since it appeared. With Times 3600, an animal that appeared two hours
                    // ago gives 7200 - 3600 > 0, so isChallenge is cleared.
                    if ((now - mythical.appearTime).TotalSeconds - info.Times > 0 && mythical.isChallenge)
                    {
                        mythical.isChallenge = false;
                    }
                }
            }
            UpdateExts(true);

        }
        private void InitBattleSubway()
        {
            // Subway table ids are grouped by thousands, so ids 3001 to 3999 form group 3.
            var bss = from x in GameTables.战斗地铁 select (x.ID / 1000);
            var battleSubs = bss.Distinct();
            foreach (var i in battleSubs)
            {
                // Every group's progress is reset to its first stage, id group * 1000 + 1, with
                // type 0. Groups missing from the progress are added.
                int id = i * 1000 + 1;
                var prog = _battleProgress.BattleSubway.FirstOrDefault(e => e.id / 1000 == i);
                if (prog == null) _battleProgress.BattleSubway.Add(new PmIncubation() { id = id });
                else
                {
                    prog.id = id;
                    prog.type = 0;
                }
            }
            UpdateBattleProgress(true);
        }

        /// <summary>
        /// Adds progress only for subway groups that have none and leaves existing entries
        /// untouched. When the stored list has more entries than the table has groups, it is
        /// cleared first and every group is rebuilt.
        /// </summary>
        private void InitBattleSubwayFirst()
        {
            var bss = from x in GameTables.战斗地铁 select (x.ID / 1000);
            var battleSubs = bss.Distinct();
            bool isBattleProgress = false;
            if (_battleProgress.BattleSubway.Count > battleSubs.Count())
            {
                _battleProgress.BattleSubway.Clear();
            }
            foreach (var i in battleSubs)
            {
                int id = i * 1000 + 1;
                var prog = _battleProgress.BattleSubway.FirstOrDefault(e => e.id / 1000 == i);
                if (prog == null)
                {
                    _battleProgress.BattleSubway.Add(new PmIncubation() { id = id });
                    isBattleProgress = true;
                }
            }
            // Saves only when at least one group was added, which also covers the
            // clear-and-rebuild case whenever the table has any groups.
            if (isBattleProgress) UpdateBattleProgress(true);
        }


        #region FIELD
        /// <summary>
        /// The extra keys under which CreatePlayer stores each piece of state. Changing a string
        /// stops stored records written under the old key from being found.
        /// </summary>
        public const string ITEMS = "items";//道具
        public const string UNITS = "units";
        public const string TEAM = "team";
        public const string EQUIPS = "equips";//装备
        public const string DAILYQUESTS = "dailyQuests";
        public const string WIZARDQUESTS = "wizardQuests";
        public const string ACHIEVEQUESTS = "achieveQuests";
        public const string VIPITEMS = "vipitems";
        public const string DAILYRECHARGE = "dailyRecharge";
        public const string COLLECTIONS = "collections";
        public const string SHOPS = "shops";
        public const string ASSISTS = "assists";
        public const string FRIENDPOINT = "friendPoint";
        public const string ASSISTED = "assisted";
        public const string RECHARGED = "recharged";
        public const string ONEYUANRECHARGE = "oneYuanRecharge";
        public const string RECHARGES = "recharges";
        public const string MONTHEND = "monthEnd";
        public const string SUPERCARD = "superCard";
        public const string DAILYACTIVE = "dailyActive";
        public const string GUILDBOSSBUYCOUNT = "guildBossBuyCount";
        public const string FOCUS = "focus";//关注豪礼
        public const string DSHARE = "dShare";//每日分享
        public const string SHARE = "share";//分享领钻石
        public const string SHARES = "shares";
        public const string CDKEYGIFT = "cdKeyGift";
        public const string QUESTPROGRESS = "questProgress";
        public const string FAMINFO = "famInfo";
        public const string EXT = "ext";
        public const string PLUNDER = "plunder";
        public const string MININGDATA = "miningdata";
        public const string MYSTERYSHOP = "mysteryShop";
        public const string HOME = "home";
        public const string BATTLEPROGRESS = "battleProgress";
        public const string EVENTINFO = "eventInfo";
        public const string NEWEQUIPS = "newEquips";
        public const string TREASURE = "treasure";
        public const string THRONE = "throne";
        public const string ELFCENTER = "elfCenter";
        public const string ONEYUANDIMAOND = "OneYuanDimaond";
        public const string BESTLEVEL = "bestlevel";
        public const string FRAGSHOP = "fragshop";

        public const string BEASTQUESTPROGRESS = "beastQuestProgress";
        public const string BEASTQUEST = "beastQuest";
        public const string MISSIONQUEST = "missionQuest";

        public const string MONTHCARDCOUNT = "monthCardCount";
        #endregion


        #region PROPERTY
        public PvpInfo _pvpInfo;
        public PvpInfo _petPvpInfo = null;
        public ActivityInfo _activityInfo;
        List<Quest> _achieveQuests;
        List<Quest> _dailyQuests;
        List<Quest> _wizardQuests;

        public ThroneDB _throneInfo;
        public TreasurePlayer _Treasure;

        List<Quest> _beastQuest;
        List<Quest> _missionQuest;

        public LevelInfo _bestInfo = null;

        public bool Online = false;
        /// <summary>
        /// Set by InitFragShop to the player's fragment shop before it is regenerated.
        /// </summary>
        FragmentsShopInfo shopInfo;
        #endregion
        public Battle _battle;
        Game.PlayerKey engageWith;
        private bool _pmsChecked = false;
        private bool _pmsCheckedPass = false;
        Game.PlayerKey ElfContestBattleRecode;
        #region 推荐好友
        List<PlayerInfo> _commendFriends;
        #endregion
        #region 转盘
        List<TurntableItem> _gymTurntableItems;
        #endregion
        private int huntId;
        private DateTime huntStartTime;

        PokemonPlayer.UpdateCache _updateCache;
    }
}
