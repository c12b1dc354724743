/*
 * Extends the player class with helpers over its owned pets (`_pms`) and team configuration
 * (`_team`). They find pets and free slots, decide whether a pet may be spent, and build
 * `PmInfoData` lists for the battle, help, assist and follow positions. They also recompute the
 * fight value, help-slot bonus stats and home furniture attributes, and unlock titles and badges.
 * Instance methods read and mutate the player's shared state and persist it through `UpdateTeam`,
 * `UpdateExts` or `UpdatePlayerInfo`. The static overloads build the same data from lists passed
 * in, without touching a player. `UpdateFightValue` and `CheckNewTitle` call each other, and the
 * cycle stops once a check adds no new title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EasyGame;
using Pokemon;
using Game;
using System.Threading.Tasks;

namespace Pokemon
{
	public partial class PokemonPlayer : Player
	{
        /// <summary>
        /// Returns the lowest free slot number starting from 1, or one past the highest used slot
        /// when there are no gaps. Slot 0 is never returned. For example, slots {1,2,4} give max 4;
        /// the loop checks 1..3, finds 3 missing and returns 3. Slots {1,2,3} return 4. If the
        /// player owns only a slot-0 pet, max is 0, the loop is skipped and 1 is returned.
        /// </summary>
        public int GetPetSlot()
        {
            var pms_ = _pms;
            // Guarded because `Max` on an empty sequence throws.
            if (pms_.Count == 0) return 1;

            var maxSlot = pms_.Max(pet => pet.Data.slot);
            for (int i = 1; i < maxSlot; ++i)
                if (pms_.FirstOrDefault(p => p.Data.slot == i) == null) return i;
            return maxSlot + 1;
        }

        public PmInfo GetElfById(int id)
        {
            return _pms.FirstOrDefault(e => e.ID == id);
        }

        public PmInfo GetElfBySlot(int slot)
        {
            return _pms.FirstOrDefault(e => { return e.Data.slot == slot; });
        }

        /// <summary>
        /// Yields the owned pets placed in the battle grid, in grid order. Empty grid cells and ids
        /// the player no longer owns are skipped. The query is lazy, so it reflects `_team` and
        /// `_pms` at enumeration time.
        /// </summary>
        public IEnumerable<PmInfo> GetBattlePms()
        {
            return _team.gridConfig.Where(e => e != null)
                .Select(e => GetElfById(e.id))
                .Where(e => e != null);
        }

        /// <summary>
        /// Resolves the given ids to owned pets and drops unknown ids. Order and duplicates of the
        /// input are kept.
        /// </summary>
        public IEnumerable<PmInfo> GetBattlePms(IEnumerable<int> pmIds)
        {
            return pmIds
                .Select(e => GetElfById(e))
                .Where(e => e != null);
        }

        //检查宝可梦是否可以当作资源消耗掉
        public bool CanConsumePet(int id)
        {
            PmInfo pm = GetElfById(id);
            if (pm == null) return false;
            return CanConsumePet(pm);
        }

        //检查宝可梦是否可以当作资源消耗掉
        public bool CanConsumePet(PmInfo pm)
        {
            return CanConsumePet(pm.Info);
        }
        //检查宝可梦是否可以当作资源消耗掉
        public bool CanConsumePet(PmInfoData pmInfo)
        {
            // The slot-0 pet is refused before any other lookup.
            if (pmInfo.slot == 0)//这个提到最前面
                return false;

            int petId = pmInfo.id;
            TeamConfig team = _team;
            if (team.follows.Contains(petId))//跟随中
                return false;
            if (team.helps.Contains(petId))//支援中
                return false;
            // The assist pet is refused whether or not its lock switch is set.
            if (team.assist == petId)//精灵助战 (锁开关不再判断)
                return false;

            if (Guild != null)
            {
                // A pet left with the player's guild member record cannot be spent.
                GuildMember member2 = Guild.GetMember(Key);
                if (member2 != null)
                {
                    if (member2.info.leavePokemon.FirstOrDefault(p => p.pokemonId == petId) != null)
                        return false;
                }
            }

            // The pet used for pet PvP and any pet placed in any throne team are also refused;
            // only a pet that passes every check returns true.
            PvpInfo pvpInfo = PetPvPInfo();
            if (pvpInfo.petId == pmInfo.id) return false;
            List<ThronePmsTeam> thtmPms = ThroneData().pms;
            bool isEnableThronePms = true;
            foreach (ThronePmsTeam x in thtmPms)
                if (x.pmsId.Contains(pmInfo.id)) isEnableThronePms = false;
            if (!isEnableThronePms) return false;
            return true;
        }

        /// <summary>
        /// Builds battle stats for the grid pets from raw pet data, without a player instance. Each
        /// pet gets a fresh `PmInfo` whose `Info` is filled by `Update` with the given equipment,
        /// and the result follows grid order. A null grid is logged and gives an empty list.
        /// </summary>
        public static List<PmInfoData> GetBattlePms(List<PetData> pms, TeamConfig team, List<NewEquipInfo> newEquip)
        {
            List<PmInfoData> pmlist = new List<PmInfoData>();//空值不影响这个逻辑
            if (team.gridConfig == null)
            {
                Log.Error("出战宝可梦为空");
                return pmlist;
            }
            List<PetData> pets = team.gridConfig
                .Where(gc => gc != null)
                .Select(gc => pms.FirstOrDefault(p => p.id == gc.id))
                .Where(p => p != null).ToList();

            foreach (var p in pets)
            {
                var pm = new PmInfo { Data = p, Info = new PmInfoData() };
                pm.Update(newEquip);
                pmlist.Add(pm.Info);
            }

            return pmlist;
        }

        /// <summary>
        /// Same per-pet build as the grid version but over every pet passed in, in list order, with
        /// no team filtering.
        /// </summary>
        public static List<PmInfoData> GetBattlePmsInfo(List<PetData> pms, List<NewEquipInfo> newEquip)
        {
            List<PmInfoData> pmlist = new List<PmInfoData>();//空值不影响这个逻辑

            foreach (var p in pms)
            {
                var pm = new PmInfo { Data = p, Info = new PmInfoData() };
                pm.Update(newEquip);
                pmlist.Add(pm.Info);
            }

            return pmlist;
        }

        /// <summary>
        /// Produces one entry per `team.helps` entry, so list positions line up with help
        /// positions. An id the player does not own becomes an empty `PetData` placeholder. A null
        /// `helps` gives an empty list.
        /// </summary>
        public static List<PmInfoData> GetHelpPms(List<PetData> pms, TeamConfig team)
        {
            List<PmInfoData> pmlist = new List<PmInfoData>();//空值不影响这个逻辑
            List<PetData> pets = new List<PetData>();
            if (team.helps != null)
            {
                foreach (var pm in team.helps)
                {
                    if (pms.FirstOrDefault(e => e.id == pm) != null)
                        pets.Add(pms.FirstOrDefault(e => e.id == pm));
                    else
                        pets.Add(new PetData());
                }
            }

            foreach (var p in pets)
            {
                var pm = new PmInfo { Data = p, Info = new PmInfoData() };
                if (pm.ID != 0) //id==0表示援助栏不在开启范围，就别去修改属性了
                    pm.Update();
                pmlist.Add(pm.Info);
            }

            return pmlist;
        }

        /// <summary>
        /// An assist id of 0 means no assist pet is set, so null is returned without a search.
        /// </summary>
        public PmInfo GetAssistPm()
        {
            var id = _team.assist;
            if (id == 0) return null;
            return _pms.FirstOrDefault(e => e.ID == id);
        }

        public PmInfoData GetAssistPmData()
        {
            var pm = GetAssistPm();
            if (pm == null) return null;
            return pm.Info;
        }

        /// <summary>
        /// Writes a trace line with the caller-supplied method name and position, only while the
        /// login-log flag is on.
        /// </summary>
        public void LogDebugTime(int location, string methods)
        {
            if (!VeldaTec._LoginLog) return;
            var time = DateTime.Now;
            Log.Info("方法{0}执行到:{1} 玩家pid:{2} 时间:{3}", methods, location, this.Key.pid, time);
        }

        /// <summary>
        /// Static assist builder. It returns null when `assist` is 0 or the id is not among `pms`;
        /// otherwise it builds one pet's stats with the given equipment.
        /// </summary>
        public static PmInfoData GetAssistPmData(int assist, List<PetData> pms, List<NewEquipInfo> newEquip)
        {
            if (assist == 0) return null;
            var pet = pms.FirstOrDefault(e => e.id == assist);
            if (pet == null) return null;
            var pm = new PmInfo { Data = pet, Info = new PmInfoData() };
            pm.Update(newEquip);
            return pm.Info;
        }

        /// <summary>
        /// Keeps `_pms` order, not the order of `follows`.
        /// </summary>
        public List<PmInfo> GetFollowPm()
        {
            return _pms.Where(e => _team.follows.Contains(e.ID)).ToList();
        }

        public List<PmInfoData> GetFollowPmData()
        {
            var pm = GetFollowPm();
            return pm.Select(e => e.Info).ToList();
        }

        /// <summary>
        /// Builds follow-pet stats from raw data in `pms` order. With no follows it falls back to
        /// the slot-0 pet as the single entry. It returns null rather than an empty list when that
        /// pet is also absent.
        /// </summary>
        public static List<PmInfoData> GetFollowPmData(List<int> follows, List<PetData> pms, List<NewEquipInfo> newEquips)
        {
            var pmlist = new List<PmInfoData>();
            if (follows == null || follows.Count == 0)
            {
                var npc = pms.FirstOrDefault(p => p.slot == 0);//专门处理0号位精灵
                if (npc != null)
                {
                    var pm = new PmInfo { Data = npc, Info = new PmInfoData() };
                    pm.Update(newEquips);
                    pmlist.Add(pm.Info);
                    return pmlist;
                }
                Log.Error("GetFollowPmData:none battle pokemon");
                return null;
            }
            var pets = pms.Where(e => follows.Contains(e.id));

            foreach (var p in pets)
            {
                var pm = new PmInfo { Data = p, Info = new PmInfoData() };
                pm.Update(newEquips);
                pmlist.Add(pm.Info);
            }
            return pmlist;
        }

        // 更新战力并通知客户端
        public void UpdateFightValue(bool updateQuest = true)
        {
            // Local aliases of shared player state; writes through them change the player
            // directly.
            PlayerInfo baseInfo = Info;
            var quest = _questProgress;
            var ext = Ext;

            baseInfo.fight = FightValue;
            // `maxFight` only ever grows, and `wFight` accumulates each rise. For example,
            // maxFight 1000 and a new fight of 1200 add 200 to `wFight` and set maxFight to 1200.
            // A drop in fight value changes neither.
            if (baseInfo.fight > quest.maxFight)
            {
                quest.wFight += baseInfo.fight - quest.maxFight;
                quest.maxFight = baseInfo.fight;

                // Only a new peak can unlock a fight-value title, so titles are rechecked here and
                // not on every call.
                CheckNewTitle(TitleType.FightValue, updateQuest);
            }

            PlayerRankData rankData = PRankServer.GetPlayerRankData(Key, RankType.Fight);
            // Rank and quest updates run only when the stored rank value differs from the current
            // fight, which avoids rewriting an unchanged value.
            if (rankData == null || rankData.value != baseInfo.fight)
            {
                // The fight ranking is written only once the player's level reaches the configured
                // ranking-list level.
                if (!(baseInfo.level < GameTables.Constant.Rankinglist)) PRankServer.SetRankValue(baseInfo, RankType.Fight, baseInfo.fight);
                if (HasActivity(Key.sid, ActivityType.OpenCompetition))
                    PRankServer.SetRankValue(baseInfo, RankType.OpenCompetition, baseInfo.fight);
                if (updateQuest)
                {
                    UpdateQuestProgress(QuestCategory.FightWin, false, true);
                    UpdateQuestProgress(QuestCategory.FightChar, false, true);
                    UpdateQuestProgress(QuestCategory.FightElf, false, true);
                }
            }
            // The ext copy mirrors the quest peak and is saved on every call, even when nothing
            // changed.
            ext.maxFightValue = quest.maxFight;
            UpdateExts(true);
            UpdatePlayerOpenCompetionPrgress(OpenCompetitionType.FightValue, baseInfo.fight);
        }

        /// <summary>
        /// Recomputes the bonus stats granted by the six help slots and stores them in
        /// `team.helpAttribute`, replacing the previous total. Each slot feeds exactly one stat:
        /// index 0 attack, 1 defense, 2 hp, 3 special attack, 4 special defense, 5 speed.
        /// </summary>
        public void UpdateHelpPokemonStats(bool notify = true)
        {
			PokemonStats stats = new PokemonStats();

			GuildScience science = null;
			int helpDeltaLevel = 0;

			TeamConfig team = _team;
			for (int i = 0, num4 = 6; i < num4; i++)
			{
				if (team.helps[i] != 0)
				{
					PmInfo pm = GetElfById(team.helps[i]);
					if (pm != null)
					{
						// Battle data is taken with no guild science and zero help level delta, so
						// the bonus comes from the pet's own values.
						PmData pmData = pm.BattlePmData(0, 0, null, null, null, 0, null, null, science, null, helpDeltaLevel);
						table_宝可梦 type = pm.Type;
						table_宝可梦品阶相关 elfQualityClassData = GameTables.GetElfQualityClassData( type.quality);
						// The share of the stat that transfers depends on the pet's quality class.
						// For example, attack 500 with `helpElfPre` 0.2 adds 100, with the
						// fraction truncated by the int cast.
						double helpElfPre = elfQualityClassData.helpElfPre;
						if (i == 0)
						{
							stats.atk += (int)((double)pmData.atk * helpElfPre);
						}
						if (i == 1)
						{
							stats.def += (int)((double)pmData.def * helpElfPre);
						}
						if (i == 2)
						{
							stats.hp += (int)((double)pmData.hp * helpElfPre);
						}
						if (i == 3)
						{
							stats.spAtk += (int)((double)pmData.spAtk * helpElfPre);
						}
						if (i == 4)
						{
							stats.spDef += (int)((double)pmData.spDef * helpElfPre);
						}
						if (i == 5)
						{
							stats.speed += (int)((double)pmData.speed * helpElfPre);
						}
					}
					else
					{
						// A help id whose pet is no longer owned is cleared, and the cleared team
						// is saved by `UpdateTeam` below.
						team.helps[i] = 0;
					}
				}
			}
			team.helpAttribute = stats;
			UpdateTeam(true);
			if (notify)
			{
                IGameNotifyProxy.OnHelpPokemonStats(Connection, team.helpAttribute);
			}
        }

        /// <summary>
        /// Builds a new list of furniture with `placed` above 0 on each access.
        /// </summary>
        public List<FurnitureInfoData> PlacedFurnitures
        {
            get { return _homeInfo.furnitures.Where(f => f.placed > 0).ToList(); }
        }

        /// <summary>
        /// Rebuilds `homeAttribute` from scratch, so removed or unplaced furniture stops counting.
        /// Each placed piece contributes its effect attributes plus a base attribute scaled by its
        /// quality against the table's maximum quality, its level and the home level. A piece with
        /// a nonzero `extId` adds an extra attribute scaled by `extNum`.
        /// </summary>
        public void UpdateHomeAttribute()
        {
            double maxQualityPercent = GameTables.GetMaxFurnitureQuality();
            table_家园扩建相关 homelevel = GameTables.GetTFHomeLandLv(_homeInfo.level);
            homeAttribute = new EquipAttributeAdd();
            var furnitures = PlacedFurnitures;
            for (int i = 0; i < furnitures.Count; ++i)
            {
                var f = furnitures[i];
                var q = GameTables.GetTFurnitureQuality(f.quality);
                var t = GameTables.GetTFurniture(f.type);
                var l = GameTables.GetTFurnitureLv(f.level);
                var effect = GameTables.GetTEffect(t.effectId);
                var currentAttri = new EquipAttributeAdd();
                // Pieces whose type has no effect row still get the base attribute below.
                if (effect != null)
                    PmInfo.ParseEquipAttribute(currentAttri, effect);
                GameTables.parseFurnitureBaseAttribute(currentAttri, maxQualityPercent, q.quality, l.basicUp,homelevel.basicAbility);
                GameTables.addAttribute(homeAttribute, currentAttri);

                if (f.extId != 0)
                {
                    var extType = GameTables.GetTFurnitureExtraType(f.extId);
                    var extTypeEffect = GameTables.GetTEffect(extType.effectId);
                    var extCurrentAttri = new EquipAttributeAdd();
                    GameTables.parseEquipAttribute( extCurrentAttri, extTypeEffect);
                    GameTables.parseFurnitureExtAttribute( extCurrentAttri, f.extNum, l.basicUp, homelevel.basicAbility);
                    GameTables.addAttribute(homeAttribute, extCurrentAttri);
                }
            }

        }

        // Auxiliary Game functionality

        // 检测是否满足开启称号的条件
        public void CheckNewTitle(TitleType titleType, bool updateQuest = true)
        {
            // Snapshot of every progress value that title thresholds compare against. Missing PvP
            // info, rank entry or friend list count as 0.
            bool notify = false;

            int dungeonLv = Ext.levelId;
            int honor = _pvpInfo == null ? 0 : _pvpInfo.rank;
            int fightValue = Info.fight;
            int poseCount = _activityInfo.collections.Count;
            int towerLv = _battleProgress.towerLv;
            int vipLv = VipBenifit.level;
            int charge = Info.recharge;
            int oElfNum = Ext.elfNums[3];
            int rElfNum = Ext.elfNums[4];
            int friends = (_friends == null ? 0 : _friends.Count);
            int meetNum = _questProgress.engage;
            int maxFam = _famInfo.maxLv;
            var rank = RankPvP.GetRankPvPMember(Key);
            int honorPoint = rank == null ? 0 : rank.data.honor;
            int minedNum = _mining.data.digCount;

            TeamConfig team = _team;
            List<table_称号> titles = GameTables.称号;
            for (int i = 0, length = titles.Count; i < length; i++)
            {
                table_称号 t = titles[i];
                bool condition = false;
                // Only non-activity titles can be unlocked here. Activity-1 titles are skipped,
                // and any other activity value leaves `condition` false.
                if (t.activity == 0) //非活动称号
                {
                    int z = team.titles.IndexOf(t.id);
                    if (z != -1) continue; //已达成
                    // A rank requirement of 0 means none. Otherwise the player needs a positive
                    // rank at or above the required place. For example, comPvpRank 100 accepts
                    // rank 50 but rejects 0, which means unranked, and rejects 150.
                    bool pvpCondition = ((t.comPvpRank == 0) || ((honor > 0) && (honor <= t.comPvpRank)));
                    bool rankCondition = ((t.ranklv == 0) || ((honorPoint > 0) && (honorPoint <= t.ranklv)));
                    // Every threshold must be met at once; one failing field blocks the title.
                    condition = (dungeonLv >= t.dungeons)
                        && (pvpCondition)
                        && (fightValue >= t.power)
                        && (poseCount >= t.elfType)
                        && (towerLv >= t.tower)
                        && (vipLv >= t.vipLv)
                        && (oElfNum >= t.OelfNum)
                        && (rElfNum >= t.RelfNum)
                        && (friends >= t.friends)
                        && (meetNum >= t.meetBattle)
                        && (maxFam >= t.rift)
                        && (minedNum >= t.mining)
                        && (charge >= t.recharge)
                        && (rankCondition);
                }
                else if (t.activity == 1)
                {
                    // 不做任何操作
                    continue;
                }
                if (condition)
                {
                    notify = true;
                    team.titles.Add(t.id);

                    // 获得称号任务
                    UpdateQuestProgress(true);

                    // The team is saved after each title added, while the client is notified once
                    // after the loop.
                    UpdateTeam(true);
                }
            }

            // 通知玩家获得称号
            if (notify)
            {
                IGameNotifyProxy.OnTitles(Connection, team.titles);
                // New titles may raise the fight value, so it is recomputed. That call can
                // re-enter `CheckNewTitle` only on a new fight peak, and titles already held are
                // skipped.
                UpdateFightValue(updateQuest);
            }
        }

        //专门给GM命令加称号的，一定要注意这个方法不单独校验，要注意标题是否可以增加
        public void AddTitle(int title)
        {
            // Matches the table's `title` field, but stores the row's `id` in the team list, as
            // automatic unlocks do.
            table_称号 t = GameTables.称号.FirstOrDefault(e => e.title == title);
            if (t == null) return;
            TeamConfig team = _team;
            int z = team.titles.IndexOf(t.id);
            if (z != -1) return; //已达成
            team.titles.Add(t.id);
            UpdateTeam(true);
            IGameNotifyProxy.OnTitles(Connection, team.titles);
            UpdateFightValue();
        }

        /// <summary>
        /// Grants every badge tied to the player's current level whose type the team does not yet
        /// own. It returns how many were added. Each added id goes into `team.badges` before the
        /// next badge is checked, so later entries are tested against it too. The team is not saved
        /// here.
        /// </summary>
        public int CheckNewBadge()
        {
            int num = 0;
            TeamConfig team = _team;
            List<TPlayerBadge> levelPassBadges = GameTables.GetLevelPassBadges(Info.level);
            int Count = levelPassBadges.Count;
            if (Count != 0)
            {
                if (Count == 1)
                {
                    TPlayerBadge badge = levelPassBadges[0];
                    if (!badge.IsOwnThisType(team.badges))
                    {
                        team.badges.Add(badge.id);
                        num++;
                    }
                }
                else
                {
                    for (int i = 0; i < Count; i++)
                    {
                        TPlayerBadge pass = levelPassBadges[i];
                        if (!pass.IsOwnThisType(team.badges))
                        {
                            team.badges.Add(pass.id);
                            num++;
                        }
                    }
                }
            }
            return num;
        }

        //记录当选玩家新手引导进行的位置
        public void SetNewGuideNumber(int num)
        {
            Info.newGuidNumber = num;
            UpdatePlayerInfo();
        }

        /// <summary>
        /// Inclusive range check: with min 1 and max 5, args 5 passes and 6 fails. An inverted
        /// range with min above max always fails and is logged.
        /// </summary>
        public static bool CheckArgs(String location, int args, int min, int max)
        {
            if (args < min || args > max || min > max)
            {
                Log.Error($"{location} 参数验证不通过 max:{max} min:{min} args:{args}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports a role event for the player to the external data-report endpoint. Type 1 is role
        /// creation, 3 login and 4 logout; other types send nothing. Offline players are skipped.
        /// </summary>
        public static async Task MakeReport_WB(PokemonPlayer player, int type)
        {
            //进入游戏
            if (!player.Online) return;
            List<string> parameters = new List<string>();
            AppSetting setting = Configuration<AppSetting>.AppSettings;
            string con;
            // Uses the account database connection string when one is configured, else the default
            // database.
            con = string.IsNullOrEmpty(VeldaTec.AccountConnString) ? DatabaseMysql.ConnectionString : VeldaTec.AccountConnString;
            // Sessions are sorted newest first, so index 0 below is the latest login. A failure in
            // this query is not caught here and reaches the caller.
            List<LoginSession> loginSessions = await DatabaseMysql.QueryObjectsUseConnAsync<LoginSession>(con, "SELECT * FROM t_login_session where sid=@p0 and pid=@p1 order by lastLogin desc;", player.Key.sid, player.Key.pid);

            if (loginSessions.Count > 0)
            {
                LoginSession session = loginSessions[0];
                if (session != null && session.openid != null && session.openid.Contains("wb"))
                {
                    // The id is reduced to the part before its last underscore after the prefix is
                    // removed. For example, "wb:abc_123" becomes "abc".
                    string openid = session.openid.Replace("wb:", "");
                    openid = openid.Substring(0, openid.LastIndexOf("_"));

                    if (type == 1) // 创建角色
                    {
                        parameters.AddRange(new List<string>
                        {
                            "regchar",
                            setting.wb_app_id,
                            "wanba_ts",
                            openid
                        });
                    }
                    else if (type == 3) // 进入游戏
                    {
                        parameters.AddRange(new List<string>
                        {
                            "login",
                            setting.wb_app_id,
                            "wanba_ts",
                            openid
                        });
                    }
                    else if (type == 4) // 离开游戏
                    {
                        parameters.AddRange(new List<string>
                        {
                            "logout",
                            setting.wb_app_id,
                            "wanba_ts",
                            openid,
                            (DateTime.Now - session.lastLogin).TotalSeconds.ToString()
                        });
                    }
                    else
                        return;

                    // The parameters are appended to the base report address as slash-separated
                    // path segments.
                    string url = setting.wb_data_report + String.Join("/", parameters);
                    try
                    {
                        String json = WebHelper.Get(url);
                        if (json == null)
                        {
                            // A missing response is turned into an exception so the catch below
                            // logs it like any other request failure.
                            throw new ServiceException(96, "no ret data");
                        }

                        var msgRet = JSON.Parse<MessageRet>(json);
                        // A nonzero `ret` is logged as a warning with the full request and ends
                        // the report.
                        if (msgRet.ret != "0")
                        {
                            Log.Warning("error wb report:{0}；请求参数:{1}", msgRet.msg, url);
                            return;
                        }
                        Log.Debug("wb report:{0}；请求参数:{1}", msgRet.msg, url);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("{0},url:{1}", ex.Message, url);
                    }
                }
            }
        }

        #region 活动一些功能代码
        #region 玩吧礼包
        /// <summary>
        /// Daily gift claim with a streak, tracked by one record per gift type in `Ext.ALLGiftBag`.
        /// The first claim sends the mail row for this type. Later claims compare calendar dates,
        /// not elapsed hours. Returns true only when a reward was sent, and saves ext in that case.
        /// </summary>
        public bool GetCreateShortcut(int type)
        {
            if (!Enum.IsDefined(typeof(WbGiftBag), type))
            {
                Log.Error("not found wbgift: {0}", type);
                return false;
            }
            DateTime now = DateTime.Now;
            var gift = Ext.ALLGiftBag.FirstOrDefault(e => e.type == type);

            if (gift == null)
            {
                Ext.ALLGiftBag.Add(new PlayerGiftBag
                {
                    type=type,
                    SumCount = 1,
                    lastGetTime = now,
                });
                var tGift = GameTables.玩吧礼包.FirstOrDefault(e => e.ID == type);
                SendSystemMail(Info.id, tGift.MailHeadline, tGift.MailContent, tGift.Reward);
            }
            else //领过这类礼包
            {
                // The test gift can be claimed only once.
                if (type == (int)WbGiftBag.TestGiftBag) return false;
                // For example, a claim at 23:59 and the next at 00:01 differ by one day, because
                // only the `Date` parts are compared.
                int dayDif = (now.Date - gift.lastGetTime.Date).Days;

                if (dayDif == 0)//当天已领取过
                {
                    return false;
                }
                else if (dayDif == 1)//应该连续领取
                {
                    gift.lastGetTime = now; //连续的话就更新最后领取日期吧
                    gift.SumCount++;
                    // Example streak: SumCount 6 yesterday becomes 7 today, which sends the large
                    // reward and resets the count to 0; the next day's claim counts 1 again.
                    if (gift.SumCount >= 7)//连续7天了，领取大礼包
                    {
                        gift.SumCount = 0; //只要有大礼包就清理计数吧，要将计数用来做补偿机制，如果时间达到一定超时，计数可以清除
                        var tGift = GameTables.玩吧礼包.FirstOrDefault(e => e.ID == (int)WbGiftBag.HugeFreeRewardDay);
                        SendSystemMail(Info.id, tGift.MailHeadline, tGift.MailContent, tGift.Reward);
                    }
                    else
                    {
                        var tGift = GameTables.玩吧礼包.FirstOrDefault(e => e.ID == (int)WbGiftBag.FreeRewardDay);
                        SendSystemMail(Info.id, tGift.MailHeadline, tGift.MailContent, tGift.Reward);
                    }
                }
                else //断连续天，送小锦囊
                {
                    // A gap of two or more days, or a negative gap, restarts the streak at 1 and
                    // still sends the daily reward.
                    gift.lastGetTime = now;
                    gift.SumCount = 1;
                    var tGift = GameTables.玩吧礼包.FirstOrDefault(e => e.ID == (int)WbGiftBag.FreeRewardDay);
                    SendSystemMail(Info.id, tGift.MailHeadline, tGift.MailContent, tGift.Reward);
                }
            }
            UpdateExts(true);
            return true;
        }
        #endregion
        #region 魔亚礼包
        /// <summary>
        /// One-time gift per pair of type and package name. A repeat claim for the same pair
        /// returns false and sends nothing. The new record is added to ext, but this method does
        /// not call `UpdateExts`.
        /// </summary>
        public bool GetMosdkGift(string packageNmae, int type)
        {
            if (!Enum.IsDefined(typeof(MoYaGiftBag), type))
            {
                Log.Warning("not found moyagiftbag {0}!", type);
                return false;
            }
            DateTime now = DateTime.Now;
            var gift = Ext.ALLGiftBag.FirstOrDefault(e => e.type == type && e.arg1.Equals(packageNmae));

            if (gift == null)
            {
                Ext.ALLGiftBag.Add(new PlayerGiftBag
                {
                    arg1=packageNmae,
                    type= type,
                    SumCount = 1,
                    lastGetTime = now,
                });
                var tGift = GameTables.魔亚礼包.FirstOrDefault(e => e.ID == type);
                SendSystemMail(Info.id, tGift.MailHeadline, tGift.MailContent, tGift.Reward);
                return true;
            }
            return false;
        }
        #endregion

        //根据邮件奖励类型获取邮件表记录
        public table_邮件表 GetMailExtra(MailKeyword type)
        {
            // The enum's integer value is the mail table row id; an id not in the table is logged
            // and null is returned.
            var tmrd = GameTables.邮件表.FirstOrDefault(e => e.ID == (int)type);
            if (tmrd == null)
            {
                Log.Error("邮件表改动，不存在的邮件key:{0}", type);
                return null;
            }
            return tmrd;
        }
        #endregion
    }
}
