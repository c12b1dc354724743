/*
 * Runs the per-tick upkeep of an online player (day/night notices, fragment shop refresh, mythical
 * and legendary on-hook timers, activity progress, experience, daily reset, ban notice) and
 * implements the resource mine ("treasure") feature. PlayerTreasureInfo loads the mine data into
 * _Treasure on first use and, on every call, re-links each team to the world's mine slots through
 * UpdatePlayerTreasure; several mine methods start from it. A mine fight takes two calls.
 * GetTreasureBattleStart validates both sides, starts the team cooldown and stores
 * treasureBattleStart. AttackTreasureEnd later reads that record to settle loot, reports and slot
 * ownership. Mine changes are saved through UpdateTreasure and pushed to clients through
 * IGameNotifyProxy and WordTreasure.SendTreasureNotify.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EasyGame;

using Game;
using Pokemon.Protocol;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        /// <summary>
        /// Periodic tick for one player. It does nothing until the player is created and online.
        /// Once any step inside the try throws, the remaining steps are skipped for that tick,
        /// since the catch only logs.
        /// </summary>
        public void OnUpdate()
        {
            try
            {
                if (!IsCreate())
                    return;
                if (Online == false)
                    return;

                // One local time value is used for every check below, so all steps in a tick agree
                // on the hour and on elapsed spans.
                DateTime now = DateTime.Now;

                int[] day = GameTables.Constant.Day;
                // The notify field remembers which side of the day window was last announced, so
                // OnDayOrNight is sent once per change rather than every tick. Both bounds are
                // exclusive: with day = {6, 18}, hours 7 to 17 count as day.
                if (now.Hour > day[0] && now.Hour < day[1])
                {
                    if (notify == false)
                    {
                        IGameNotifyProxy.OnDayOrNight(Connection, now);
                        notify = true;
                    }
                }
                else
                {
                    if (notify == true)
                    {
                        IGameNotifyProxy.OnDayOrNight(Connection, now);
                        notify = false;
                    }
                }
                // One-time setup per player instance. The configured refresh hours, separated by
                // '|' or ';', are parsed into parseTime. The per-slot refresh flags are replaced
                // by a fresh ten-slot array when absent or when they still have three slots.
                if (!shopInit)
                {
                    string[] nums = GameTables.Constant.RefreshShopTime.Split(new char[] { '|', ';' },
                        StringSplitOptions.RemoveEmptyEntries);
                    shopInfo = _activityInfo.fragShop;
                    if (Ext.isRefresh == null||Ext.isRefresh.Length==3)
                    {
                        Ext.isRefresh = new int[10];
                    }
                    for (int i = 0; i < nums.Length; i++)
                    {
                        parseTime.Add(int.Parse(nums[i]));
                    }
                    shopInit = true;
                }
                for (int i = 0; i < parseTime.Count; i++)
                {
                    // A slot can fire at minute 59 of any hour from the one before its configured
                    // hour on, while its flag is 0. For a refresh hour of 12 it fires at 11:59, or
                    // at 12:59 if that tick was missed. Index i of parseTime pairs with index i of
                    // Ext.isRefresh, which has ten slots.
                    if (now.Hour >= parseTime[i] - 1&&Ext.isRefresh[i]==0)
                    {
                        if(now.Minute>=59)
                        {
                            Ext.isRefresh[i] = 1;
                            // Items are cleared before RefreshFragmentShop refills shopInfo. The
                            // result is saved through both UpdateFragShop and UpdateExts, because
                            // the refresh flag lives in Ext.
                            shopInfo.items.Clear();
                            GameTables.RefreshFragmentShop(ref shopInfo, rand);
                            shopInfo.time = now;
                            UpdateFragShop();
                            UpdateExts();
                        }
                    }
                }
                for (int i = 0; i < Ext.mythicalAnimal.Count; i++)
                {
                    MythicalInfo info = Ext.mythicalAnimal[i];
                    var data = GameTables.GetMythicalAnimalByPmid(info.pmid);
                    // A mythical pet with isCatch 2 is dropped from the on-hook list once GetTimes
                    // seconds have passed since startCatchTime. Its isCatch is reset to 0 and the
                    // client gets the trimmed list.
                    if ((now - info.startCatchTime).TotalSeconds >= data.GetTimes && info.isCatch == 2)
                    {
                        var remove = Ext.onHookPms.FirstOrDefault(e => e.type == info.pmid);
                        Ext.onHookPms.Remove(remove);
                        info.isCatch = 0;
                        IGameNotifyProxy.OnRemoveMythicalPm(Connection, Ext.onHookPms);
                        UpdateExts();
                    }
                }

                if (Info.level >= GameTables.Constant.legendaryUnlockLevel)
                {
                    // A new legendary is rolled only after legendaryDelay minutes. If the roll
                    // returns null, legendaryTime stays unchanged, so the roll is retried on the
                    // next tick. The map number is taken from the roll's count field.
                    if ((now - Ext.legendaryTime).TotalMinutes >= GameTables.Constant.legendaryDelay)
                    {
                        var legendary = GameTables.GetOnhookLegendary(Ext.levelId, Ext.mapId, rand);
                        if (legendary != null)
                        {
                            Ext.legendaryId = legendary.type;
                            Ext.legendaryMap = legendary.count;
                            Ext.legendaryTime = now;
                            UpdateExts();
                            IGameNotifyProxy.OnLegendaryOnhook(Connection, Ext.legendaryId, Ext.legendaryMap, Ext.legendaryTime);
                        }
                    }
                }

                Activity yuandanVitality;
                if(HasActivity(Key.sid, ActivityType.元旦活力无限, out yuandanVitality))
                {
                    // Whole minutes elapsed since the last credit. The interval is p0 minutes, or
                    // five when p0 is 0. With p0 = 0 and 7 minutes elapsed, gap is 7, seven
                    // minutes of progress are credited and the timer restarts at now.
                    int gap = (int)((now - yuandanOnlinePreUpdate).TotalSeconds / 60);
                    if ((yuandanVitality.p0 == 0 && gap >= 5) || (yuandanVitality.p0 > 0 && gap >= yuandanVitality.p0))
                    {
                        UpdateYuandanRewardProgress(YuandanRewardQuestType.活力无限, gap, true);
                        yuandanOnlinePreUpdate = now;
                    }
                }

                #region CalcExp

                CalcPlayerExp(now, true);

                #endregion CalcExp

                #region Daily Reset

                DateTime lastReset = data.info.lastResetTime;
                // Today's reset moment is today's date plus DailyResetTime. A last reset earlier
                // than that runs NewDayReset and stores now as the new reset time. It also clears
                // and saves the guild member's daily data when Key is found in Guild.TotalMembers.
                DateTime todayReset = now.Date.Add(GameTables.Constant.DailyResetTime);
                if (lastReset < todayReset)
                {
                    NewDayReset();
                    data.info.lastResetTime = now;
                    UpdatePlayerInfo(true);
                    GuildMember member;
                    if (Guild.TotalMembers.TryGetValue(Key, out member))
                    {
                        member.ClearDataWhenNewDay();
                        member.Save();
                    }
                }

                #endregion Daily Reset

                // While a ban entry exists for this key, the ban reason and release time are sent
                // on every tick.
                if (_playerBans.ContainsKey(Key))
                {
                    BanData data = _playerBans[Key];
                    IGameNotifyProxy.OnPlayerBan(Connection, data.banReason, data.releaseTime);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged with the player's sid and pid and not rethrown, so one
                // failing tick does not stop later ticks.
                EasyGame.Log.Error("OnUpdate:sid:{0},pid:{1},message:{2}\n{3}", Key.sid, Key.pid, e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// Packs the player's saved parts into one ExtraPokemonSave, each part as its own JSON
        /// string.
        /// </summary>
        public ExtraPokemonSave GetRestoreExtra()
        {
            // The names are crossed as in the restore: petInfo is the arena record saved as pvpInfo.
            var petInfo = PvPInfo();
            var pvpInfo = PetPvPInfo();

            ExtraPokemonSave extras = new ExtraPokemonSave();
            extras.equips = JSON.Serialize(_equips);
            extras.ext = JSON.Serialize(Ext);
            extras.items = JSON.Serialize(_items);
            // Only each pet's Data is saved, not its computed Info.
            extras.units = JSON.Serialize(_pms.Select(e => e.Data).ToList());
            extras.team = JSON.Serialize(_team);
            extras.battleProgress = JSON.Serialize(_battleProgress);
            extras.home = JSON.Serialize(_homeInfo);
            extras.newEquips = JSON.Serialize(_newEquips);
            extras.throne = JSON.Serialize(_throneInfo);
            extras.pvpInfo = JSON.Serialize(petInfo);
            extras.petPvpInfo = JSON.Serialize(pvpInfo);
            return extras;
        }

        #region treasure

        /// <summary>
        /// Returns the player's mine data. On first use it is loaded from the stored extra, or
        /// created empty when nothing is stored. Every call then runs UpdatePlayerTreasure, so
        /// callers see current slot assignments.
        /// </summary>
        public TreasurePlayer PlayerTreasureInfo()
        {
            if (_Treasure == null)
                LoadPlayerTreasure();

            if (_Treasure == null)
                _Treasure = new TreasurePlayer();

            UpdatePlayerTreasure();

            return _Treasure;
        }

        public List<AllWorldTreasure> GetTreasureInfo()
        {
            // The player is added to OpenTreasurePlayers on every call, before the null check, so
            // it is registered even when the world has no mine list.
            WordTreasure.OpenTreasurePlayers.Add(this);
            List<AllWorldTreasure> treasures = new List<AllWorldTreasure>();


            List<table_资源战> tables = GameTables.资源战;

            // Mines are grouped by the Zone of their 资源战 table row into one AllWorldTreasure per
            // zone; three mines in zones 1, 1 and 2 give two entries. Null is returned when the
            // world for this sid has no list.
            var list = WordTreasure.AllTreasure(Key.sid);
            if (list == null)
                return null;

            foreach (var data in list)
            {
                var table = tables.FirstOrDefault(e => e.ID == data.tID);
                var info = treasures.FirstOrDefault(e => e.mapId == table.Zone);
                if (info == null)
                    treasures.Add(new AllWorldTreasure(table.Zone, data));
                else
                    info.treasures.Add(data);
            }
            return treasures;
        }

        /// <summary>
        /// Leaves _Treasure unchanged when the stored extra has no TREASURE entry;
        /// PlayerTreasureInfo then creates an empty one.
        /// </summary>
        public void LoadPlayerTreasure()
        {
            string json;
            if (data.extra.TryGetValue(TREASURE, out json))
                _Treasure = JSON.Parse<TreasurePlayer>(json);
        }

        /// <summary>
        /// Makes sure teams 1 to treasureTeamMax exist and rebuilds each team's treasureId from the
        /// world's mines. A team whose slot is gone ends up idle, with treasureId 0.
        /// </summary>
        public void UpdatePlayerTreasure()
        {
            int teamMax = GameTables.Constant.treasureTeamMax;

            string LockTeam = GameTables.Constant.treasureUnlockTeamSpend;

            // treasureUnlockTeamSpend holds one '&'-separated entry per team, indexed by teamId -
            // 1. An entry of "0" means the team starts unlocked; any other entry is its unlock
            // cost. At least treasureTeamMax entries are needed.
            string[] lockStr = LockTeam.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 1; i <= teamMax; i++)
            {
                string s = lockStr[i - 1];
                bool isUnlock = s == "0";
                ThresurePmsTeam team = _Treasure.team.FirstOrDefault(e => e.teamId == i);
                // A missing team is created with lastHarry 12 hours in the past, so the wait check
                // in GetTreasureBattleStart passes at once for any playerTreasureWait up to 12
                // hours. isUnlock is set only here, on creation.
                if (team == null)
                    _Treasure.team.Add(
                        new ThresurePmsTeam
                        {
                            teamId = i,
                            lastHarry = DateTime.Now.AddHours(-12),
                            pmsId = new List<int>(),
                            isUnlock = isUnlock
                        });
                else
                    team.treasureId = 0;
            }

            // Each world mine where this player holds a slot re-links the team named by that
            // slot's teamid.
            var treasures = WordTreasure.CheckTeam(Info.id);
            foreach (var treasure in treasures)
            {
                var playerData = treasure.treasureItems.FirstOrDefault(e => e != null && e.player != null && (long)e.player.id == (long)Key);
                if (playerData == null) continue;
                ThresurePmsTeam team = _Treasure.team.FirstOrDefault(e => e.teamId == playerData.teamid);

                team.treasureId = treasure.ID;
                // The local team list wins when it has pets and overwrites the slot's team. An
                // empty local list instead adopts the pet types recorded in the slot.
                if (team.pmsId.Count > 0)
                    playerData.team = GetPmsType(team.pmsId);
                else
                    team.pmsId = playerData.team.Select(e => e.type).ToList();

                // After CheckTeamPms, a team left with no pets marks its slot with args = 1. A
                // team that shrank has its slot team rebuilt from the remaining ids.
                team.pmsId = CheckTeamPms(ref team.pmsId);
                if (team.pmsId.Count == 0)
                {
                    playerData.args = 1;
                    continue;
                }
                if (team.pmsId.Count != playerData.team.Count)
                    playerData.team = GetPmsType(team.pmsId);
            }
        }

        /// <summary>
        /// Unlocks team teamId (1 to treasureTeamMax) by spending the cost in its
        /// treasureUnlockTeamSpend entry. An already unlocked team returns true without spending. A
        /// failed range check, team lookup or item check returns false.
        /// </summary>
        public bool UnLockTreasureTeam(int teamId)
        {
            var treasure = PlayerTreasureInfo();

            int teamMax = GameTables.Constant.treasureTeamMax;
            if (!CheckArgs("矿洞队伍解锁", teamId, 1, teamMax)) return false;

            var teamInfo = treasure.team.FirstOrDefault(e => e.teamId == teamId);
            if (teamInfo == null)
            {
                Log.Debug("不存在的队伍:{0}", teamId);
                return false;
            }
            if (teamInfo.isUnlock)
            {
                Log.Warning("这支队伍已经被解锁过了:{0}", teamId);
                return true;
            }

            string LockTeam = GameTables.Constant.treasureUnlockTeamSpend;

            string[] lockStr = LockTeam.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);

            // The entry for team 3 is lockStr[2]; it is parsed with the two item separators into
            // the list of items to spend.
            var cost = lockStr[teamId - 1].ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);

            if (!CheckAnythings(cost))
            {
                Log.Warning("资源站队伍解锁,道具不足!");
                return false;
            }
            SpendAnythings(cost, "资源站队伍解锁消耗", teamId.ToString(), 1,
                     OperationType.资源站队伍解锁消耗, MakeGet(teamId, 1));
            // The team is marked unlocked only after SpendAnythings, then saved by UpdateTreasure.
            teamInfo.isUnlock = true;

            UpdateTreasure();

            return true;
        }

        /// <summary>
        /// Edits team id. With off &lt; 0, pet on is toggled: taken out if already in this team,
        /// else added. With off &gt;= 0, on takes off's place. A pet may sit in only one team
        /// across all teams, and a team holds at most maxBattlePmCount pets.
        /// </summary>
        public bool SetTreasureTeam(int id, int on, int off)
        {
            int teamMax = GameTables.Constant.treasureTeamMax;
            var treasure = PlayerTreasureInfo();
            if (!CheckArgs("矿洞上阵队伍", id, 1, teamMax)) return false;

            var team = treasure.team.FirstOrDefault(e => e.teamId == id);
            if (team == null)
            {
                Log.Debug("不存在的队伍:{0}", id);
                return false;
            }

            // A pet id the player no longer owns is removed from the team, but the call still
            // returns false.
            var onPms = GetElfById(on);
            if (onPms == null)
            {
                Log.Debug("没有宝可梦:{0}", on);
                team.pmsId.Remove(on);
                return false;
            }
            if (off < 0)
            {
                if (team.pmsId.Contains(on))
                {
                    team.pmsId.Remove(on);
                    Log.Debug(string.Format("下阵宝可梦:{0}", on));
                    UpdateTreasure();
                    return true;
                }
                // The cap and the any-team check come after the toggle-off branch, so removing a
                // pet from a full team still works.
                if (team.pmsId.Count >= GameTables.Constant.maxBattlePmCount)
                {
                    Log.Debug("该队伍上阵数已经达到上限:{0}", team.pmsId.Count);
                    return false;
                }
                if (treasure.team.Any(e => e.pmsId.Contains(on)))
                {
                    Log.Debug("宠物已经上阵过了:{0}", on);
                    return false;
                }
                Log.Debug(string.Format("上阵宠物:{0}", on));
                team.pmsId.Add(on);
                UpdateTreasure();

                return true;
            }

            if (treasure.team.Any(e => e.pmsId.Contains(on)))
            {
                Log.Debug("宠物已经上阵过了:{0}", on);
                return false;
            }
            var offPms = GetElfById(off);
            if (offPms == null)
            {
                Log.Debug("没有宝可梦:{0}", off);
                team.pmsId.Remove(off);

                return false;
            }
            // Replacement keeps the position: team [5, 8, 9] with on 12 and off 8 becomes [5, 12,
            // 9]. An off that is not in the team leaves the team unchanged and returns false.
            int index = team.pmsId.IndexOf(off);
            if (index != -1)
            {
                team.pmsId.RemoveAt(index);
                team.pmsId.Insert(index, on);

                Log.Debug(string.Format("宝可梦替换成功! on:{0} off:{1}", on, off));
                UpdateTreasure();
                return true;
            }
            Log.Debug(string.Format("队伍中不存在的宝可梦无法完成替换{0}", off));


            return false;
        }

        /// <summary>
        /// Pays gems to end a team's cooldown early and returns the paid item. It returns null when
        /// the cooldown has already passed or gems are short.
        /// </summary>
        public Item ClearTreasureTime(int teamId)
        {
            var treasure = PlayerTreasureInfo();
            var team = treasure.team.FirstOrDefault(e => e.teamId == teamId);
            TimeSpan span = DateTime.Now - team.lastHarry;
            if (span.TotalSeconds >= GameTables.Constant.playerTreasureWait)
            {
                Log.Error("冷却时间已过");
                return null;
            }
            // The price rises per ten minutes of cooldown left, in integer arithmetic. With
            // playerTreasureWait 3600 and 25 minutes elapsed, (60 - 25) / 10 + 1 = 4, so four
            // times the configured TreasureClearConsume count is charged.
            int multiple = (GameTables.Constant.playerTreasureWait / 60 - (int)span.TotalMinutes) / 10 + 1;

            Item cost = GameTables.Constant.TreasureClearConsume.ToItem(GameTables.itemSeparator1);
            cost.count = cost.count * multiple;
            // Only the count is checked and spent as gems; the configured item type is used just
            // for the returned item.
            if (!CheckGem(cost.count))
                return null;
            SpendGem(cost.count, "资源战冷却时间清除", "2", 1, OperationType.资源站冷却时间清除消耗, MakeGet(teamId, 1));

            // Moving lastHarry back a full day makes the elapsed time exceed any wait of one day
            // or less, which ends the cooldown.
            team.lastHarry -= TimeSpan.FromDays(1);

            Item temp = new Item() { type = cost.type, count = cost.count };
            UpdateTreasure();

            return temp;
        }

        //获取当前的仇敌数据
        public List<AllWorldTreasure> GetTreasureRevenge(PlayerKey key)
        {
            return WordTreasure.FindPlayerTreasure(key);
        }

        /// <summary>
        /// First half of a mine fight. A player of 0 means taking a free slot; any other key means
        /// attacking that player's slot. Failures return a BattleStartRet with a negative status
        /// (-1 to -13), or null when the mine's table row is missing. Success returns status 1 or
        /// 2, starts the team cooldown and stores treasureBattleStart for AttackTreasureEnd.
        /// </summary>
        public async Task<BattleStartRet> GetTreasureBattleStart(int mineTeamid, int treasureId, PlayerKey player)
        {
            TreasurePlayer enemyTreasure = null;
            BattleStartRet ret = new BattleStartRet();
            var playerTreasure = PlayerTreasureInfo();

            var mineTeam = playerTreasure.team.FirstOrDefault(e => e.teamId == mineTeamid);
            // The attacking team must exist and have pets (-1), be past its cooldown (-2) and hold
            // no slot (-13). On the last two the client is resent the team state.
            if (mineTeam == null || mineTeam.pmsId.Count == 0)
            {
                Log.Warning(string.Format("当前矿洞玩家不存在的队伍id:{0}", mineTeamid));
                return new BattleStartRet() { status = -1 };
            }
            if ((DateTime.Now - mineTeam.lastHarry).TotalSeconds < GameTables.Constant.playerTreasureWait)
            {
                Log.Debug(string.Format("队伍{0}正在等待时间！", mineTeam.teamId));
                IGameNotifyProxy.OnTreasureTeamChange(Connection, mineTeam);
                return new BattleStartRet() { status = -2 };
            }
            if (mineTeam.treasureId != 0)
            {
                Log.Debug(string.Format("队伍{0}并非空闲！", mineTeam.teamId));
                IGameNotifyProxy.OnTreasureTeamChange(Connection, mineTeam);
                return new BattleStartRet() { status = -13 };
            }
            var mineBattle = GetPlayerDetail(this);
            // The own battle detail keeps only the team's pets that the player still owns; if none
            // are left the result is -3.
            mineBattle.battlePms.Clear();

            foreach (int d in mineTeam.pmsId)
            {
                PmInfo pm = GetElfById(d);
                if (pm != null)
                    mineBattle.battlePms.Add(pm.Info);
            }
            if (mineBattle.battlePms.Count <= 0) return new BattleStartRet() { status = -3 };

            ret.mine = mineBattle;

            Treasure treasure = WordTreasure.GetTreasure(Key.sid, treasureId);
            if (treasure == null)
            {
                Log.Debug(string.Format("当前世界不存在的矿洞：{0}", treasureId));
                return new BattleStartRet() { status = -4 };
            }
            table_资源战 table = GameTables.资源战.FirstOrDefault(e => e.ID == treasure.tID);
            if (table == null)
                return null;
            // Status is 2 when CheckPlunder returns true for this zone and player id, otherwise 1.
            // A free-slot attempt needs status 2 and a slot count below table.Number (-5 when
            // full). Status 1 with player 0 is refused (-6).
            if (WordTreasure.CheckPlunder(Key.sid, table.Zone, Info.id))
                ret.status = 2;
            else ret.status = 1;
            if (ret.status == 2 && treasure.treasureItems.Count >= table.Number && player == 0)
            {
                Log.Debug("这个矿场当前采集数已经到达上限：{0}", table.Number);
                return new BattleStartRet() { status = -5 };
            }
            if (player == 0 && ret.status == 1)
            {
                Log.Debug("这个矿洞没有玩家占领，不能掠夺!");
                return new BattleStartRet() { status = -6 };
            }
            if (player != 0)
            {
                // Against a player, that player must still hold a slot here (-7), must not be this
                // player (-12) and must not be protected (-8). Their detail (-9) and stored mine
                // data (-11) must also load.
                TreasureItemPlayer data = treasure.treasureItems.FirstOrDefault(e => e.player != null && (long)e.player.id == (long)player);
                if (data == null)
                {
                    Log.Debug(string.Format("矿坑已经不属于对方:{0}", player));
                    return new BattleStartRet() { status = -7 };
                }
                if ((long)player == (long)Key)
                {
                    Log.Debug("不能抢自己的矿坑!");
                    return new BattleStartRet() { status = -12 };
                }
                if (data.ProtectSeconds > 0)
                {
                    Log.Debug(string.Format("矿坑正在保护时间内：{0}", data.ProtectSeconds));
                    return new BattleStartRet() { status = -8 };
                }
                PlayerDetail theirBattle = await QueryPlayerDetail(player);
                if (theirBattle == null)
                {
                    Log.Warning(string.Format("不存在的玩家sid:{0} pid:{1}", player.sid, player.pid));
                    return new BattleStartRet() { status = -9 };
                }
                TreasurePlayer theirTeam = await GetTreasurePlayerDataByDB(player);
                if (theirTeam != null)
                {
                    ThresurePmsTeam team = theirTeam.team.FirstOrDefault(e => e.teamId == data.teamid);
                    // The defender's team is taken from their stored data by the slot's teamid.
                    // When it is missing or empty, the slot is marked args = 1 and -10 is
                    // returned.
                    if (team == null|| team.pmsId.Count==0)
                    {
                        Log.Warning(string.Format("当前玩家不存在的矿洞队伍id:{0}", data.teamid));
                        data.args = 1;
                        return new BattleStartRet() { status = -10 };
                    }
                    data.team.Clear();

                    // GetInfo drops pets the defender no longer has, trimming team.pmsId in place,
                    // and the slot's team list is refreshed from the result.
                    var pms = await GetInfo(player, team.pmsId);
                    data.team.AddRange(pms.Select(e => new Item(e.id, e.type)));
                    theirBattle.battlePms = pms;
                    // Setting ProtectSeconds here makes any other start against this slot return
                    // -8 while the value stays above zero.
                    data.ProtectSeconds = GameTables.Constant.playerTreasureWait;

                    enemyTreasure = theirTeam;
                    ret.their = theirBattle;
                }
                else
                    return new BattleStartRet() { status = -11 };
            }
            else
            {
                ret.their = null;
                // A free-slot attempt adds a placeholder slot keyed by args = sid + pid. It counts
                // against table.Number until AttackTreasureEnd removes it by the same value.
                treasure.treasureItems.Add(new TreasureItemPlayer() { args = Key.sid + Key.pid });
            }
            // The cooldown starts here, whatever the outcome of the fight.
            mineTeam.lastHarry = DateTime.Now;
            IGameNotifyProxy.OnTreasureTeamChange(Connection, mineTeam);
            WordTreasure.SendTreasureNotify(treasure);
            // The record holds everything AttackTreasureEnd needs, including the defender's mine
            // data for revenge entries.
            treasureBattleStart = new BattleStartReconrd
            {
                status = ret.status,
                mineTeamId = mineTeamid,
                player = player,
                treasure = treasure,
                treasurePlayer = enemyTreasure
            };

            return ret;
        }

        /// <summary>
        /// Second half of a mine fight. It returns null unless GetTreasureBattleStart stored a
        /// record, and also when the team or the defender's slot can no longer be found. Rewards go
        /// out as system mails and battle reports, and the mine is saved and broadcast.
        /// </summary>
        public TreasureEndRet AttackTreasureEnd(bool win, bool revenge)
        {
            Treasure treasure;
            DateTime now = DateTime.Now;
            if (treasureBattleStart == null) { Log.Error("非法调用!"); return null; }
            treasure = treasureBattleStart.treasure;
            table_资源战 table = GameTables.资源战.FirstOrDefault(e => e.ID == treasure.tID);

            // failGet is the defend reward shown in the defender's report when the attacker loses.
            Item failGet = GameTables.Constant.TreasureDefendSuccessReward.ToItem(GameTables.itemSeparator1);
            var mineTeam = _Treasure.team.FirstOrDefault(e => e.teamId == treasureBattleStart.mineTeamId);
            if (mineTeam == null)
            {
                Log.Warning("不存在的队伍id:{0}", treasureBattleStart.mineTeamId);
                return null;
            }
            bool change = false;
            if (treasureBattleStart.status == 1)
            {
                TreasureItemPlayer data =
                    treasure.treasureItems.FirstOrDefault(e => e.player != null && e.player.id == treasureBattleStart.player);
                if (data == null)
                {
                    Log.Debug("逻辑错误!");
                    return null;
                }
                // Plunder takes the Proportion share of the hours the slot has run. With 4 hours,
                // Proportion 0.5 and Efficiency 10, extime is 2 and exCount is 20, capped at Time
                // × Efficiency.
                double extime = (now - data.StartTime).TotalHours * GameTables.Constant.Proportion;
                int exCount = (int)Math.Ceiling(table.Efficiency * extime);
                Item thisGet = new Item(table.Type, Math.Min(exCount, table.Time * table.Efficiency));
                if (win)
                {
                    // On a win the slot's StartTime moves forward by the plundered hours, so later
                    // counts from StartTime leave those hours out. The slot also gets
                    // TreasureProtection seconds of protection.
                    data.StartTime = data.StartTime.AddHours(extime);
                    data.ProtectSeconds = GameTables.Constant.TreasureProtection;

                    SendSystemMail(Info.id, "矿洞", "您成功掠夺了矿洞，获得了这些战利品", string.Format("{0};{1}", thisGet.type, thisGet.count));

                    TreasureBattleReport report =
                        new TreasureBattleReport(RepotId(), Info, data.player, 6, thisGet, now);
                    TreasureBattleReport current =
                        new TreasureBattleReport(RepotId(), Info, data.player, 4, thisGet, now);
                    data.lostItem = thisGet.count;
                    change = true;

                    AddRepot(report);

                    Addrevenge(treasureBattleStart.treasurePlayer, new TreasureRevenge() { Rival = Info });
                    WordTreasure.SendTreasureNotify(treasure);

                    OnTreasureRepotNotify(data.player.id, treasureBattleStart.treasurePlayer, current);
                }
                else
                {
                    TreasureBattleReport report = new TreasureBattleReport(RepotId(), Info, data.player, 7, null, now);
                    TreasureBattleReport current = new TreasureBattleReport(RepotId(), data.player, Info, 3, failGet, now);
                    AddRepot(report);

                    OnTreasureRepotNotify(data.player.id, treasureBattleStart.treasurePlayer, current);
                }
            }
            else if (treasureBattleStart.status == 2)
            {
                if (treasureBattleStart.player != 0)
                {
                    TreasureItemPlayer data =
                        treasure.treasureItems.FirstOrDefault(e => e.player != null && e.player.id == treasureBattleStart.player);
                    if (data == null)
                    {
                        Log.Debug("逻辑错误!");
                        return null;
                    }
                    // Taking over a held slot splits its run time: the attacker gets the
                    // Proportion share and the owner the rest, each rounded up and capped at Time
                    // × Efficiency. With 3 hours, Efficiency 10 and Proportion 0.3, that is 9 and
                    // 21.
                    double time = (now - data.StartTime).TotalHours;
                    int victoryCount = (int)Math.Ceiling(table.Efficiency * time * GameTables.Constant.Proportion);
                    int failed = (int)Math.Ceiling(table.Efficiency * time * (1 - GameTables.Constant.Proportion));

                    Item thisGet = new Item(table.Type,
                        Math.Min(victoryCount, table.Time * table.Efficiency));
                    Item currentGet = new Item(table.Type,
                        Math.Min(failed, table.Time * table.Efficiency));
                    if (win)
                    {
                        SendSystemMail(Info.id, "矿洞", "您成功攻占了矿洞，获得了这些战利品", string.Format("{0};{1}", thisGet.type, thisGet.count));
                        SendSystemMail(data.player.id, "矿洞", "您的矿洞被人占领了，只剩下了这些!", string.Format("{0};{1}", currentGet.type, currentGet.count));

                        // The slot is handed over: its fight, start time, pet types and team id
                        // now describe the attacker's team, and args is cleared.
                        data.fight = CalcFight(mineTeam.pmsId);
                        data.StartTime = now;
                        data.team = GetPmsType(mineTeam.pmsId);
                        data.args = 0;
                        data.teamid = mineTeam.teamId;
                        change = true;

                        TreasureBattleReport report = new TreasureBattleReport(RepotId(), Info, data.player, 1, thisGet, now);
                        TreasureBattleReport current = new TreasureBattleReport(RepotId(), Info, data.player, 5, currentGet, now);
                        mineTeam.treasureId = treasure.ID;
                        IGameNotifyProxy.OnTreasureTeamChange(Connection, mineTeam);
                        AddRepot(report);

                        Addrevenge(treasureBattleStart.treasurePlayer, new TreasureRevenge() { Rival = Info });
                        // The report is sent to the old owner before data.player is replaced with
                        // Info; from then on the slot names the attacker.
                        OnTreasureRepotNotify(data.player.id, treasureBattleStart.treasurePlayer, current);
                        data.player = Info;
                        WordTreasure.SendTreasureNotify(treasure);
                    }
                    else
                    {
                        TreasureBattleReport report = new TreasureBattleReport(RepotId(), Info, data.player, 2, null, now);
                        TreasureBattleReport current = new TreasureBattleReport(RepotId(), data.player, Info, 3, failGet, now);
                        AddRepot(report);

                        OnTreasureRepotNotify(data.player.id, treasureBattleStart.treasurePlayer, current);
                    }
                }
                else
                {
                    if (win)
                    {
                        TreasureBattleReport report = new TreasureBattleReport(RepotId(), Info, null, 1, null, now);
                        // The placeholder added at battle start is removed by its args value in
                        // both outcomes. Only a win adds a real slot from BuildTreasureItem and
                        // links the team to this mine.
                        treasure.treasureItems.RemoveAll(e => e.args == Key.sid + Key.pid);
                        treasure.treasureItems.Add(BuildTreasureItem(mineTeam, table));
                        mineTeam.treasureId = treasure.ID;
                        AddRepot(report);
                        IGameNotifyProxy.OnTreasureTeamChange(Connection, mineTeam);
                        WordTreasure.SendTreasureNotify(treasure);
                    }
                    else
                    {
                        TreasureBattleReport report = new TreasureBattleReport(RepotId(), Info, null, 2, null, now);
                        treasure.treasureItems.RemoveAll(e => e.args == Key.sid + Key.pid);

                        AddRepot(report);
                        IGameNotifyProxy.OnTreasureTeamChange(Connection, mineTeam);
                        WordTreasure.SendTreasureNotify(treasure);
                    }
                }
            }
            // Revenge entries against the defender are cleared only when this was a revenge fight
            // and change is set, which happens only on a win against a player's slot.
            if (revenge & change)
            {
                long pid = treasureBattleStart.player;
                _Treasure.revenges.RemoveAll(e => e.Rival.id == pid);
            }
            UpdateTreasure();

            return new TreasureEndRet { data = treasure, get = null };
        }

        /// <summary>
        /// The next report id is one more than the highest stored id, or 1 when there are none; ids
        /// 1, 2 and 5 give 6.
        /// </summary>
        public int RepotId()
        {
            return _Treasure.reports.Count == 0 ? 1 : _Treasure.reports.Max(e => e.id) + 1;
        }

        #endregion treasure
    }
}
