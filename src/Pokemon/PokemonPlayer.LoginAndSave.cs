/*
 * Handles player login setup and persistence. LoginInit runs only for a player who has already
 * been created. It rebuilds any missing or short parts of the saved state and brings table-driven
 * data up to date. It then joins the player's guild, loads friends, runs the daily reset when due,
 * applies pending recharge orders from MySQL and writes log rows. The Update* methods each
 * serialize one in-memory structure into data.extra or data.info under its own key. With update
 * true they also push that key through Update. With update false they only stage the value, so
 * Save can collect all staged values and write them in one call to the data storage. Off calls
 * OnFinishOff, which saves the player and drops them from the online table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EasyGame;
using Game;
using Pokemon;
using Pokemon.Protocol;

namespace Pokemon
{
    public partial class PokemonPlayer : Game.Player
    {
        /// <summary>
        /// Order matters in this method: the null checks on Ext, _team and _pms come first because
        /// later steps dereference them without checking. Changes to Ext are gathered in updateExt
        /// and written once near the end. Other sections are persisted through their own Update*
        /// calls as they are repaired.
        /// </summary>
        private async System.Threading.Tasks.Task LoginInit()
        {
            // Captured once, so the month-card check, mythical catch timers, daily-reset boundary
            // and retention date all compare against the same instant.
            DateTime now = DateTime.Now;
            // A player who has not been created yet only gets the first-login op log, and none of
            // the repair or load steps below run.
            if (!IsCreate())
            {
                OpLog("玩家首次登陆", "", "");
                return;
            }
            bool updateExt = false;
            if (Ext == null) {
                Log.Error("由于登陆玩家的ext为null，已经初始化该玩家!");
                // Rebuilds the whole player from the stored name and gender when the extension
                // blob is missing.
                InitPlayer(Info.name, Info.gender, 1002);
            }
            // Builds a default team around one newly added pet. That pet becomes the only follower
            // in grid 1 and slot 0, formation 1 is recorded as the first level, and the current
            // role is the player's gender. Equipment, wing and ornament come from their table
            // defaults.
            if (_team == null)
            {
                Log.Error("由于玩家的_team为null，已经初始化team");
                PmInfo pet = AddPet(1002, 0, "创建角色");
                _team = new TeamConfig();
                _team.follows.Add(pet.ID);
                _team.formation = 1;
                _team.levels.Add(_team.formation);
                GridConfig g = new GridConfig();
                g.id = pet.ID;
                pet.Data.slot = 0;
                pet.Update();
                g.grid = 1;
                _team.gridConfig.Add(g);
                _team.currentRole = Info.gender;
                _team.roles.Add(Info.gender);
                _team.equips = GameTables.InitPlayerEquip();
                _team.wing = GameTables.InitPlayerWing();
                _team.orna = GameTables.InitPlayerOrna();
            }
            if (_pms == null)
            {
                Log.Error ("由于玩家的_pms为null，已经初始化_pms");
                // Replaces a missing pet list with an empty one before adding a pet through
                // AddPet.
                _pms = new List<PmInfo> ();
                PmInfo pet = AddPet (1002, 0, "创建角色");
            }
            if (_equips == null)
            {
                _equips = new List<Item>();
            }

            Extension ext = Ext;
            // Grows elfNums to PokemonQuality entries and keeps the existing counts at their
            // indexes. For example, a length of 4 with a quality of 6 gives a new array of 6 where
            // indexes 0–3 are copied and 4–5 start at zero. The array is never shrunk.
            if (ext.elfNums.Length < GameTables.Constant.PokemonQuality)
            {
                int[] old = ext.elfNums;
                ext.elfNums = new int[GameTables.Constant.PokemonQuality];
                for (int i = 0, length = old.Length; i < length; i++)
                {
                    ext.elfNums[i] = old[i];
                }
                updateExt = true;
            }
            // Numbered timing checkpoints, 2 through 7, mark the stages of this login for
            // debugging.
            LogDebugTime(2,"Login");
            // Beast task info is per server (Key.sid). The player's quests are rebuilt and their
            // progress reset when the first quest's start differs from the server's task week, or
            // when the player has no quests.
            BeastTaskInfo info = BeastTask.GetBeastTaskInfo(Key.sid);
            if (info != null)
            {
                if (_beastQuest != null)
                {
                    if (_beastQuest[0].start != info.taskWeek)
                    {
                        BeastQuestInit(info.taskWeek);
                        ReastBeastProgress();
                    }
                }
                else
                {
                    BeastQuestInit(info.taskWeek);
                    ReastBeastProgress();
                }
                // Server-level task items are generated for info.week on first use and written
                // back under the server id, so later logins on that server find them already set.
                if (info.items == null)
                {
                    info.items = BeastTask.RefreshBeastTask(info.week);
                    BeastTask.UpdateBeastTaskData(info, Key.sid);
                }
            }

            int gashaponLen = ext.gashapon.Count;
            if (gashaponLen == 0) {
                ext.gashapon = GameTables.InitGashaponInfo();
                updateExt = true;
            }
            LogDebugTime(3, "Login");
            // Builds one purchase limit per exchange-shop table row, in table order, starting from
            // that row's countLimit.
            if (ext.beastCountLimit == null)
            {
                ext.beastCountLimit = new List<int>();
                for (int i = 0; i < GameTables.神兽任务活动兑换商店.Count; i++)
                {
                    table_神兽任务活动兑换商店 tbInfo = GameTables.神兽任务活动兑换商店[i];
                    ext.beastCountLimit.Add(tbInfo.countLimit);
                }
            }
            // While the month card has not expired and its count is still 0, the count becomes 1
            // and is persisted under its own key.
            if(_activityInfo.monthEnd >= now && _activityInfo.monthCount == 0){
                _activityInfo.monthCount = 1;
                UpdateMonthCardCount();
            }
            GameTables.CheckNewGashapon(ext.gashapon);
            if (gashaponLen != ext.gashapon.Count) updateExt = true;
            // RemoveAll returns the number removed, so any incubation with pet 0 or any null
            // on-hook entry that gets dropped marks Ext as changed.
            if (ext.incubations.RemoveAll(e => e.pet == 0) != 0) updateExt = true;
            if (ext.onHookPms.RemoveAll(e => e == null) != 0) updateExt = true;
            List<PmIncubationgrid> incubationgrids = ext.incubationgrids;
            // A grid whose current incubation has pet 0 is emptied rather than removed, so the
            // grid list keeps its length.
            for (int i = 0, length = incubationgrids.Count; i < length; i++)
            {
                if(incubationgrids[i].current != null && incubationgrids[i].current.pet == 0)
                {
                    incubationgrids[i].current = null;
                    updateExt = true;
                }
            }
            // _items is given a list before the chip and mythical-animal conversion steps run.
            if (_items == null) _items = new List<Item>();
            ConverChip ();
            LogDebugTime(4,"Login");
            ConverMythicalAnimal();
            // An animal still in the Show state whose catch time has elapsed is switched to Catch.
            // Its on-hook entry (the first with type equal to its pmid) is removed, the client
            // gets the remaining on-hook list, and Ext is saved at once. For example, a
            // startCatchTime of 10:00 and GetTimes of 3600 qualifies at exactly 11:00:00, because
            // 3600 >= 3600.
            if (ext.mythicalAnimal != null)
            {
                for (int i = 0; i < ext.mythicalAnimal.Count; i++)
                {
                    MythicalInfo pmInfo = ext.mythicalAnimal[i];
                    table_神兽捕获 tInfo = GameTables.GetMythicalAnimalByPmid(pmInfo.pmid);
                    if ((now - pmInfo.startCatchTime).TotalSeconds >= tInfo.GetTimes && pmInfo.isCatch == (int)EnumMythical.Show)
                    {
                        OnHookPmStatus delPm = ext.onHookPms.FirstOrDefault(e => e.type == pmInfo.pmid);
                        ext.onHookPms.Remove(delPm);
                        pmInfo.isCatch = (int)EnumMythical.Catch;
                        IGameNotifyProxy.OnRemoveMythicalPm(Connection, ext.onHookPms);
                        UpdateExts();
                    }
                }
             }
            if (ext.beastCountLimit == null)
            {
                updateExt = true;
                ext.beastCountLimit = new List<int>();
            }
            // The isInitPmStar flag gates InitPmStar, so it runs only while the flag is false.
            if (!ext.isInitPmStar)
            {
                InitPmStar();
            }
            //如果还没有所有类型的真爱礼包则刷新
            if (ext.ALLGiftBag == null)
            {

                updateExt = true;
                ext.ALLGiftBag = new List<PlayerGiftBag>();
            }
            // Re-runs mining setup from the stored level and states so the runtime mining object
            // matches its saved data.
            _mining.InitMining(_mining.data.lv, _mining.data.states);
            MysteryShopData mysteryShop = _mysteryShop;
            // An empty mystery shop is refilled from the shared rand and persisted; a shop that
            // already has items keeps them.
            if (mysteryShop.items.Count == 0)
            {
                mysteryShop.items = GameTables.RefreshMysteryShop(rand);
                UpdateMysteryShop();
            }
            // A missing home, or one with level 0, is set to level 1 with a fresh home gashapon.
            // UpdateHome then persists the home section on every login.
            if (_homeInfo == null) //初始化家园
            {
                _homeInfo = new MyHomeInfo();
                _homeInfo.fgashapon = GameTables.InitFGashaponInfo();
                _homeInfo.level = 1;
            }
            MyHomeInfo homeInfo = _homeInfo;
            if (homeInfo.level == 0)
            {
                homeInfo.level = 1;
                homeInfo.fgashapon = GameTables.InitFGashaponInfo();
            }
            UpdateHome();
            // A new activity record starts with the one-yuan diamond amount, the boss count,
            // seven-login spend of 1, freshly rolled shops, and a reference to the current
            // _famInfo.
            if (_activityInfo == null)   //初始化活动
            {
                _activityInfo = new ActivityInfo();
                _activityInfo.ext.OneYuanDiamond = GameTables.Constant.OneRewardBeginning;
                _activityInfo.eventInfo.sevenLg.spend = 1;
                _activityInfo.eventInfo.acBattle.aBUC = GameTables.Constant.HuoBOSSCount;
                _activityInfo.shops = GameTables.InitShopInfo(rand);
                _activityInfo.ext.famInfo = _famInfo;
            }

            // The gashapon entry with id 6 must hold exactly 10 pmids. Any other count clears the
            // list and refills it with ten zeros, dropping what was there: 7 entries become 10
            // zeros, and 12 entries also become 10 zeros.
            GashaponInfo gashaponInfo = Ext.gashapon.FirstOrDefault(e => e.id == 6);
            if (gashaponInfo != null) {
                if (gashaponInfo.pmids == null) gashaponInfo.pmids = new List<int>();
                if (gashaponInfo.pmids.Count != 10) {
                    updateExt = true;
                    gashaponInfo.pmids.Clear(); for (int i = 0; i < 10; i++) gashaponInfo.pmids.Add(0);
                }
            }

            // Battle progress and each of its sub-sections (subway, gym, special) are initialized
            // separately, so a record missing only one part keeps the others.
            if (_battleProgress == null) //初始化战斗进度
            {
                _battleProgress = new BattleProgress();
            }
            if (_battleProgress.BattleSubway == null || _battleProgress.BattleSubway.Count == 0) InitBattleSubwayFirst();
            if (_battleProgress.gymInfo == null) InitGYM();

            if (_battleProgress.special == null) InitSpecialBattle();
            // Pads the special-dungeon counters with new CountItem entries up to maxCount. For
            // example, 3 entries with a maxCount of 5 gains two. A list that is already long
            // enough is left as is.
            List<CountItem> spCounts = _battleProgress.special.counts;
            if(spCounts.Count < table_特殊副本类型相关.maxCount){
                for (int i = spCounts.Count, length = table_特殊副本类型相关.maxCount; i < length; i++ )
                {
                    CountItem count = new CountItem();
                    spCounts.Add(count);
                }
            }

            // PvP records are loaded by player id from the rank server each login, not from
            // data.extra, and they are written back only through UpdatePvPInfo and
            // UpdatePetPvpInfo.
            long pk = data.id;
            _pvpInfo = PRankServer.GetPokemonPvPInfo(pk);       //获取竞技信息
            _petPvpInfo = PRankServer.GetPokemonPetPvPInfo(pk);
            TeamConfig team = _team;
            // Fills the helper slots with 0 placeholders until the list holds six entries.
            while (team.helps.Count != 6) //补齐助战pet
            {
                team.helps.Add(0);
            }
            // An empty equipment list is rebuilt from the table. Otherwise, refine ids are filled
            // in only when at least one piece has refineId 0.
            if (team.equips == null || team.equips.Count == 0)
                team.equips = GameTables.InitPlayerEquip();
            else if (team.equips.Count(e => e.refineId == 0) != 0)    //补齐强化装备
                GameTables.InitPlayerEquipRefineId(ref team.equips);
            // Wing and ornament are rebuilt when missing or when they own nothing, then checked
            // for entries added to the tables since the last login.
            if (team.wing == null || team.wing.owns.Count == 0) team.wing = GameTables.InitPlayerWing();
            GameTables.CheckNewPlayerWing(team.wing);
            if (team.orna == null || team.orna.owns.Count == 0) team.orna = GameTables.InitPlayerOrna();
            GameTables.CheckNewPlayerOrna(team.orna);
            // With no follower, the first pet in slot 0 becomes one. If no pet is in slot 0, the
            // team stays without a follower and an error is logged with sid and pid.
            if (team.follows.Count == 0)//检查首发
            {
                PmInfo pm = _pms.FirstOrDefault(p => p.Data.slot == 0);
                if (pm != null) team.follows.Add(pm.Data.id);
                else Log.Error("LoginInit:none battle pokemon,sid:{0},pid:{1}", Key.sid, Key.pid);
            }
            // Always persists the team, so every team repair above reaches storage in this one
            // write.
            UpdateTeam();
            if (GameTables.CheckNewShop(_activityInfo.shops, rand)) UpdateShops();         //检查商店信息
            // Missing or empty quest lists are rebuilt per category. Each CheckNewQuest call
            // returns true when it changed the list, and only then is that list persisted.
            if (_dailyQuests == null || _dailyQuests.Count == 0) _dailyQuests = GameTables.InitQuest(QuestCategory.Daily); //每日任务
            if (_wizardQuests == null || _wizardQuests.Count == 0) _wizardQuests = GameTables.InitQuest(QuestCategory.Newbie); //新手任务
            if (_achieveQuests == null || _achieveQuests.Count == 0) _achieveQuests = GameTables.InitQuest(QuestCategory.Achievement);//成就任务
            if (_missionQuest == null || _missionQuest.Count == 0) _missionQuest = GameTables.InitMissionQuest(QuestCategory.Chapter);
            if (GameTables.CheckNewQuest(QuestCategory.Daily, ref _dailyQuests)) UpdateDailyQuests();
            if (GameTables.CheckNewQuest(QuestCategory.Newbie, ref _wizardQuests)) UpdateWizardQuests();
            if (GameTables.CheckNewQuest(QuestCategory.Achievement, ref _achieveQuests)) UpdateAchieveQuests();
            if (_missionQuest != null) GameTables.CheckNewMissionQuest(ref _missionQuest);
            if (_missionQuest != null) GameTables.CheckNewQuest(QuestCategory.Chapter, ref _missionQuest);
            // Mission quests are checked against the player's current levelId and always persisted
            // when present.
            if (_missionQuest != null) { GameTables.CheckMissionState(ref _missionQuest, ext.levelId); UpdateMissionQuest(); }
            // The single write that covers every Ext repair flagged through updateExt.
            if (updateExt) UpdateExts();
            LogDebugTime(5, "Login");
            GuildMember member;
            if (Guild.TotalMembers.TryGetValue(pk, out member))
            {
                member.info.time = DateTime.Now;
                Guild = Guild.GetGuild(member.info.guildId);
                if (Guild != null)
                {
                    Guild.PlayerLogin(this);
                }
            }

            LoadFriendNotices(); //加载好友请求
            LoadFriends();
            LoadIAssist();

            //登陆的时候检查是否要重置
            DateTime pre = data.info.lastResetTime;
            // Finds the most recent daily reset boundary. With DailyResetTime at 05:00, a login at
            // 03:00 on day D gives D−1 05:00, and a login at 06:00 gives D 05:00. A last reset
            // earlier than that boundary means a reset is due.
            DateTime last = ((now.TimeOfDay >= GameTables.Constant.DailyResetTime) ? now.Date + GameTables.Constant.DailyResetTime : now.Date.AddDays(-1) + GameTables.Constant.DailyResetTime);
            if (pre < last)
            {
                // The guild member's daily data is cleared and saved along with the player's, and
                // lastResetTime is set to the login time so a second login the same day skips this
                // branch.
                NewDayReset(false);
                if (member != null) 
                {
                    member.playerInfo = Info;
                    member.ClearDataWhenNewDay();
                    member.Save();
                }
                data.info.lastResetTime = now; 
            }
            CalcPlayerExp(now, false, GameTables.Constant.PlayerDownExpPre);
            // A positive return from CheckNewBadge means badges were added, so the team is
            // persisted again.
            if (CheckNewBadge() > 0) UpdateTeam();
            CheckNewTitle(TitleType.Friends, false);
            CheckTeamConfig ();
            UpdateHomeAttribute();
            UpdateHelpPokemonStats(false);
            UpdateFightValue(false);
            UpdatePlayerInfo(true);
            LogDebugTime(6, "Login");

            ClearEventInfo(false);
            // Loads this player's recharge rows with state 0. Each row not already in orders is
            // applied through Recharge, and only then is it marked state 1. If Recharge throws,
            // the update is skipped and the row is still pending at the next login.
            var torders = await DatabaseMysql.QueryObjectsAsync<Backend.OrderItem>("select * from t_player_recharge where sid=@p0 and pid=@p1 and state=@p2;", SID, PID, 0);
            if (torders.Count != 0)
            {
                for (int i = 0, length = torders.Count; i < length; i++)
                {
                    Backend.OrderItem order = torders[i];
                    if (orders.Contains(order.id)) continue;
                    await Recharge(order);
                    await DatabaseMysql.ExecuteSQLAsync("update t_player_recharge set state=@p0 where id=@p1;", 1, order.id);
                }
            }

            ThroneData();
            CheckCollections();
            CheckFirstPokemon();
            // data.info.level takes the clamped value only the next time UpdatePlayerInfo runs, as
            // it does in Save.
            Info.level = Math.Min(Info.level, GameTables.GetMaxLv()); //玩家等级大于最大等级会导致客户端无法登陆
            VeldaTec.CreatePlayerPoint(this);
            SendSdkReward();
            MakeReport_WB(this, 3);
            GetMails(true);
            LogDebugTime(7, "Login");

            if (pre.Date != now.Date)  //本日首次登录
            {
                Log.Debug("玩家{0}:{1}本日首次登录，记录留存登录日志", SID,PID);
                await DatabaseMysql.ExecuteSQLAsync("insert t_remain(sid, pid, time) values(@p0, @p1, @p2);", SID, PID, now);
            }
            OpLog("玩家登陆", "", "");
        }
        /// <summary>
        /// Info holds the live player fields that UpdatePlayerInfo copies into data.info, and Ext
        /// is the extension blob serialized under EXT.
        /// </summary>
        public PlayerInfo Info { get; private set; }
        public Extension Ext { get; private set; }
        public table_vip设置 VipBenifit
        {
            get
            {
                // Looked up from the current vipExp on every read, so a gain in VIP experience
                // takes effect immediately.
                return GameTables.GetVipBenifit(Info.vipExp);
            }
        }
        /// <summary>
        /// Set during LoginInit from guild membership; OnFinishOff uses it to tell the guild the
        /// player has left.
        /// </summary>
        public Guild Guild { get; set; }

        //以下部分直接更新缓存中的data
        private void UpdatePms(bool update = true){
            // Every Update* method below does nothing when data is null and shares one pattern:
            // serialize into data.extra, then call Update for that single key only when update is
            // true.
            if (data == null) return;
            // Only each pet's Data is serialized, not the PmInfo wrapper around it.
            string pm = EasyGame.JSON.Serialize(_pms.Select(e => e.Data).ToList());
            data.extra[UNITS] = pm;
            if(update) Update(extra:new string[] { UNITS });
        }
        private void UpdateTeam(bool update = true)
        {
            if (data == null) return;
            // Save passes false so the team JSON is only staged and goes out with the combined
            // UpdatePlayerData call.
            string tstr = EasyGame.JSON.Serialize(_team);
            data.extra[TEAM] = tstr;
            if (update) Update(extra: new string[] { TEAM });
        }
        private void UpdateItems(bool update = true)
        {
            if (data == null) return;
            string itstr = EasyGame.JSON.Serialize(_items);
            data.extra[ITEMS] = itstr;
            if (update) Update(extra: new string[] { ITEMS });
        }
        private void UpdateEquips(bool update = true)
        {
            if (data == null) return;
            string eqstr = EasyGame.JSON.Serialize(_equips);
            data.extra[EQUIPS] = eqstr;
            if (update) Update(extra: new string[] { EQUIPS });
        }
        private void UpdateNewEquips(bool update = true)
        {
            if (data == null) return;
            data.extra[NEWEQUIPS] = EasyGame.JSON.Serialize(_newEquips);
            if (update) Update(extra: new string[] { NEWEQUIPS });
        }
        private void UpdateDailyQuests(bool update = true)
        {
            if (data == null) return;
            string qstr = EasyGame.JSON.Serialize(_dailyQuests);
            data.extra[DAILYQUESTS] = qstr;
            if (update) Update(extra: new string[] { DAILYQUESTS });
        }
        private void UpdateWizardQuests(bool update = true)
        {
            if (data == null) return;
            string wstr = EasyGame.JSON.Serialize(_wizardQuests);
            data.extra[WIZARDQUESTS] = wstr;
            if (update) Update(extra: new string[] { WIZARDQUESTS });
        }
        private void UpdateBeastQuest(bool update = true)
        {
            if (data == null) return;
            string wstr = EasyGame.JSON.Serialize(_beastQuest);
            data.extra[BEASTQUEST] = wstr;
            if (update) Update(extra: new string[] { BEASTQUEST });
        }
        private void UpdateAchieveQuests(bool update = true)
        {
            if (data == null) return;
            string astr = EasyGame.JSON.Serialize(_achieveQuests);
            data.extra[ACHIEVEQUESTS] = astr;
            if (update) Update(extra: new string[] { ACHIEVEQUESTS });
        }
        private void UpdateExts(bool update = true)
        {
            if (data == null) return;
            // Writes only when the serialized Ext differs from the cached string. When the key is
            // absent it is stored first, so the comparison that follows is equal and no Update is
            // sent; the value then reaches storage only through a later full save.
            string es = EasyGame.JSON.Serialize(Ext);
            if (!data.extra.ContainsKey(EXT))
            {
                data.extra[EXT] = es;
            }
            if (data.extra[EXT] != es)
            {
                data.extra[EXT] = es;
                if (update) Update(extra: new string[] { EXT });
            }
        }
        /// <summary>
        /// Copies Info and Ext.levelId into data.info. Energy is always reset to 0, lastActive is
        /// stamped with the current time, and the generic slots n0–n4 carry title, wing, ornament,
        /// levelId and newGuidNumber.
        /// </summary>
        public void UpdatePlayerInfo(bool update = true)
        {//此方法中的属性与PlayerData相同，可以只修改PlayerData的，这里只是为了方便，实际上不用频繁更新
            if (data == null) return;
            data.info.energy = 0;
            data.info.exp = Info.exp;
            data.info.gem = Info.gem;
            data.info.gender = Info.gender;
            data.info.icon = Info.icon;
            data.info.lastActive = DateTime.Now;
            data.info.level = Info.level;
            data.info.money = Info.money;
            data.info.name = Info.name;
            data.info.recharge = Info.recharge;
            data.info.fight = Info.fight;
            data.info.n0 = Info.title;
            data.info.n1 = Info.wing;
            data.info.n2 = Info.orna;
            data.info.n3 = Ext.levelId;
            data.info.n4 = Info.newGuidNumber;
            data.info.vipExp = Info.vipExp;
            if (update) Update(true);
        }
        /// <summary>
        /// PvP data goes straight to the data storage instead of data.extra. With update false this
        /// method does nothing, and with no storage connected it only logs an error.
        /// </summary>
        private void UpdatePvPInfo(bool update = true)
        {
            if (update)
            {
                if (VeldaTec.DataStorage != null)
                    VeldaTec.DataStorage.UpdatePokemonPvPInfo(Key, _pvpInfo.ToTPvPInfoData(Key));
                else
                    Log.Error("UpdatePvPInfo:data storage not connected");
            }
        }
        private void UpdatePetPvpInfo(bool update = true)
        {
            if (update)
            {
                if (VeldaTec.DataStorage != null)
                    VeldaTec.DataStorage.UpdatePokemonPetPvPInfo(Key, _petPvpInfo.ToTPetPvPInfoData(Key));
                else
                    Log.Error("UpdatePetPvPInfo:data storage not connected");
            }
        }
        private void UpdateVipItems(bool update = true)
        {
            if (data == null) return;
            // SetExtra-based sections from here on store collections as JSON and scalar counters
            // with ToString().
            data.SetExtra(VIPITEMS, EasyGame.JSON.Serialize(_activityInfo.vipItems));
            if (update) Update(extra: new string[] { VIPITEMS });
        }
        private void UpdateDailyRecharge(bool update = true)
        {
            if (data == null) return;
            // Stored as its ToString() text, so whatever reads this key back must parse that form.
            data.SetExtra(DAILYRECHARGE, _activityInfo.dailyRecharge.ToString());
            if (update) Update(extra: new string[] { DAILYRECHARGE });
        }
        private void UpdateMonthCardCount(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(MONTHCARDCOUNT, _activityInfo.monthCount.ToString());
            if (update) Update(extra: new string[] { MONTHCARDCOUNT });
        }
        private void UpdateCollections(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(COLLECTIONS, EasyGame.JSON.Serialize(_activityInfo.collections));
            if (update) Update(extra: new string[] { COLLECTIONS });
        }
        private void UpdateShops(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(SHOPS, EasyGame.JSON.Serialize(_activityInfo.shops));
            if (update) Update(extra: new string[] { SHOPS });
        }
        private void UpdateFragShop(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(FRAGSHOP, EasyGame.JSON.Serialize(_activityInfo.fragShop));
            if (update) Update(extra: new string[] { FRAGSHOP });
        }
        private void UpdateAssists(bool update = true)//助力人数
        {
            if (data == null) return;
            data.SetExtra(ASSISTS, _activityInfo.assists.ToString());
            if (update) Update(extra: new string[] { ASSISTS });
        }
        private void UpdateFriendPoint(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(FRIENDPOINT, _activityInfo.friendPoint.ToString());
            if (update) Update(extra: new string[] { FRIENDPOINT });
        }
        private void UpdateAssisted(bool update = true)//助力情况
        {
            if (data == null) return;
            data.SetExtra(ASSISTED, EasyGame.JSON.Serialize(_activityInfo.assisted));
            if (update) Update(extra: new string[] { ASSISTED });
        }
        private void UpdateRecharged(bool update = true)//充值积分
        {
            if (data == null) return;
            data.SetExtra(RECHARGED, _activityInfo.recharged.ToString());
            if (update) Update(extra: new string[] { RECHARGED });
        }
        private void UpdateOneYuanRecharge(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(ONEYUANRECHARGE, _activityInfo.oneYuanRecharge.ToString());
            if (update) Update(extra: new string[] { ONEYUANRECHARGE });
        }
        private void UpdateRecharges(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(RECHARGES, EasyGame.JSON.Serialize(_activityInfo.recharges));
            if (update) Update(extra: new string[] { RECHARGES });
        }
        private void UpdateMonthEnd(bool update = true)
        {
            if (data == null) return;
            // Stored as local time with second precision and no time zone, so any fraction of a
            // second is dropped.
            data.SetExtra(MONTHEND, _activityInfo.monthEnd.ToString("yyyy-MM-dd HH:mm:ss"));
            if (update) Update(extra: new string[] { MONTHEND });
        }
        private void UpdateSuperCard(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(SUPERCARD, _activityInfo.superCard.ToString());
            if (update) Update(extra: new string[] { SUPERCARD });
        }
        private void UpdateDailyActive(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(DAILYACTIVE, EasyGame.JSON.Serialize(_activityInfo.dailyActive));
            if (update) Update(extra: new string[] { DAILYACTIVE });
        }
        private void UpdateMissionQuest(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(MISSIONQUEST, EasyGame.JSON.Serialize(_missionQuest));
            if (update) Update(extra: new string[] { MISSIONQUEST });
        }
        private void UpdateGuildBossBuyCount(bool update = true)
        {
            if (data == null) return;
            // The guild-boss, focus, share and one-yuan fields below live in _activityInfo.ext but
            // each is saved under its own key.
            data.SetExtra(GUILDBOSSBUYCOUNT, _activityInfo.ext.guildBossBuyCount.ToString());
            if (update) Update(extra: new string[] { GUILDBOSSBUYCOUNT });
        }
        private void UpdateFocus(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(FOCUS, _activityInfo.ext.focus.ToString());
            if (update) Update(extra: new string[] { FOCUS });
        }
        private void UpdateDShare(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(DSHARE, _activityInfo.ext.dShare.ToString());
            if (update) Update(extra: new string[] { DSHARE });
        }
        private void UpdateShare(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(SHARE, _activityInfo.ext.share.ToString());
            if (update) Update(extra: new string[] { SHARE });
        }
        private void UpdateShares(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(SHARES, EasyGame.JSON.Serialize(_activityInfo.ext.shares));
            if (update) Update(extra: new string[] { SHARES });
        }
        private void UpdateCdKeyGift(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(CDKEYGIFT, EasyGame.JSON.Serialize(_activityInfo.ext.cdKeyGift));
            if (update) Update(extra: new string[] { CDKEYGIFT });
        }
        private void UpdateOnYuanDimaond(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(ONEYUANDIMAOND, _activityInfo.ext.OneYuanDiamond.ToString());
            if (update) Update(extra: new string[] { ONEYUANDIMAOND });
        }

        private void UpdateQuestProgress(bool update = true)
        {
            if (data == null) return;
            // Quest progress and beast quest progress are saved as separate keys from the quest
            // lists themselves.
            data.SetExtra(QUESTPROGRESS, EasyGame.JSON.Serialize(_questProgress));
            if (update) Update(extra: new string[] { QUESTPROGRESS });
        }
        private void UpdateBeastQuestProgress(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(BEASTQUESTPROGRESS, EasyGame.JSON.Serialize(_beastQuestProgress));
            if (update) Update(extra: new string[] { BEASTQUESTPROGRESS });
        }

        private void UpdateFamInfo(bool update=true)
        {
            if (data == null) return;
            data.SetExtra(FAMINFO, EasyGame.JSON.Serialize(_famInfo));
            if (update) Update(extra: new string[] { FAMINFO });
        }
        //掠夺卡组
        private void UpdatePlunder(bool update = true)
        {
            if (data == null) return;
            data.SetExtra(PLUNDER, EasyGame.JSON.Serialize(_plunderInfo));
            if (update) Update(extra: new string[] { PLUNDER });
        }
        private void UpdateMining(bool update = true)
        {
            if (data == null) return;
            // Only the mining data object is serialized, not the runtime mining wrapper, which
            // LoginInit rebuilds from it.
            data.SetExtra(MININGDATA, EasyGame.JSON.Serialize(_mining.data));
            if (update) Update(extra: new string[] { MININGDATA });
        }
        //神秘商店
        private void UpdateMysteryShop(bool update = true)
        {
            if (data == null) return;
            // Also called from LoginInit after a refill, so a refreshed shop is persisted before
            // the player acts on it.
            data.SetExtra(MYSTERYSHOP, EasyGame.JSON.Serialize(_mysteryShop));
            if (update) Update(extra: new string[] { MYSTERYSHOP });
        }
        //家园
        private void UpdateHome(bool update = true)
        {
            if (data == null) return;
            // LoginInit calls this on every login, after any home initialization.
            data.SetExtra(HOME, EasyGame.JSON.Serialize(_homeInfo));
            if (update) Update(extra: new string[] { HOME });
        }
        private void UpdateBattleProgress(bool update = true)
        {
            if (data == null) return;
            // The battle progress objects created in LoginInit are saved only through this method,
            // because Save does not stage this key.
            data.SetExtra(BATTLEPROGRESS, EasyGame.JSON.Serialize(_battleProgress));
            if (update) Update(extra: new string[] { BATTLEPROGRESS });
        }
        public void UpdateEventInfo(bool update = true)
        {
            if (data == null) return;
            // Public so callers outside this class can persist event progress on their own.
            data.SetExtra(EVENTINFO, EasyGame.JSON.Serialize(_activityInfo.eventInfo));
            if (update) Update(extra: new string[] { EVENTINFO });
        }

        public void UpdateTreasure(bool update = true)
        {
            if (data == null) return;
            // Staged with update false by Save, then included in its combined write.
            data.SetExtra(TREASURE, EasyGame.JSON.Serialize(_Treasure));
            if (update) Update(extra: new string[] { TREASURE });
        }
        public void UpdateThrone(bool update = true)
        {
            if (data == null) return;
            // Staged by Save like the treasure and elf-center sections.
            data.SetExtra(THRONE, EasyGame.JSON.Serialize(_throneInfo));
            if (update) Update(extra: new string[] { THRONE });
        }
        public void UpdateElfCenter(bool update = true)
        {
            if (data == null) return;
            // Staged by Save like the throne and treasure sections.
            data.SetExtra(ELFCENTER, EasyGame.JSON.Serialize(_elfCenter));
            if (update) Update(extra: new string[] { ELFCENTER });
        }
        public void Save(Action OnFinish = null)        //保存所有信息
        {
            // Fight value is recalculated and copied into Info.fight before UpdatePlayerInfo
            // copies Info into data.info, so the saved fight is current. Sections not staged here,
            // such as items, shops and home, go into the final write only in the form their own
            // Update calls last left in data.extra.
            if (Info != null)
            {
                UpdateFightValue(true);
                Info.fight = FightValue;
                UpdatePms(false);
                UpdateTeam(false);
                UpdateEquips(false);
                UpdateNewEquips(false);
                UpdateDailyQuests(false);
                UpdateWizardQuests(false);
                UpdateAchieveQuests(false);
                UpdatePlunder(false);
                UpdatePlayerInfo(false);
                UpdateThrone(false);
                UpdateElfCenter(false);
                UpdateTreasure(false);
                // Called with its default of true, so a changed Ext may also send its own Update
                // before the combined write.
                UpdateExts();
                if (_pvpInfo != null) UpdatePvPInfo();
                if (_petPvpInfo != null) UpdatePetPvpInfo();
                // A timer id of -1 means no cache timer is running; otherwise the timer is
                // cancelled before the final write.
                if (_updateCacheTimerId != -1){
                    EasyGame.ServiceContext.Current.KillTimer(_updateCacheTimerId);
                }
                // One storage call carries the whole info record and every extra key staged above.
                VeldaTec.DataStorage.UpdatePlayerData(Key, data.info, data.extra);
            }
            // OnFinish runs even when Info is null and nothing was saved.
            if (OnFinish != null) OnFinish();
        }
        public void Off()
        {
            Log.Info("玩家logout sid:{0} pid:{1}", Key.sid, Key.pid);
            MakeReport_WB(this, 4);
            // Online must be false before OnFinishOff, whose first line returns early while the
            // player is still online.
            Online = false;
            OnFinishOff();
            WordTreasure.OpenTreasurePlayers.Remove(this);
        }
        private void OnFinishOff()
        {
            // The Online guard stops this from running for a player who is still online.
            if (Online) return;
            if (Guild != null) Guild.PlayerLogoff(this);
            Save();

            long v = Key;
            // Removal and the online-count decrement happen only while the key is still present,
            // so calling this twice decrements totalOnline once.
            if (_players.ContainsKey(v))
            {
                PokemonBackend.IPokemonCrossServerDataStorageProxy proxy = VeldaTec.CrossServerDataStorage;
                _players.Remove(v);
                VeldaTec.totalOnline--;
            }
            Log.Info("玩家:{0}[sid:{1},pid:{2}]离线", Info == null ? string.Format("#{0}", v) : Info.name, Key.sid, Key.pid);
            // Session length is logged in whole minutes since _loginTime, truncated; for example,
            // 95.7 minutes is logged as "95".
            OpLog("玩家登出", ((int)((DateTime.Now - _loginTime).TotalMinutes)).ToString(), "");
        }
    }
}
