/*
 * Handles a player's wing and ornament tier upgrades, role purchase and selection, titles, throne
 * team and rank battles, tower climbing and sweeping, and a legendary hand-off, plus static
 * registries of players, cached messages and server activities. Instance methods change in-memory
 * state such as _team, Info, _throneInfo, _battleProgress and _questProgress, then call the
 * matching Update method with true. Throne state is loaded lazily through ThroneData, and each
 * call reconciles the player's throne teams against the robot table rows. Tower wins advance one
 * floor at a time, while a sweep collects every floor from the current one up to the best one
 * reached in a single pass.
 */
using Backend;
using EasyGame;
using Game;
using Pokemon;
using PokemonBackend;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        #region 资源
        #region 翅膀
        /// <summary>
        /// Moves an owned wing along the chain of table rows linked by nextId, taking at most count
        /// steps. It stops at the first step that fails a level or VIP gate, reaches the end of the
        /// chain, changes type, or lacks upgrade items. It returns null when count is below 1 or
        /// the wing is not owned, and returns the entry unchanged when its table row is missing.
        /// Example: count 3 with items for only two steps moves own.id two links and exits with i =
        /// 2.
        /// </summary>
        public PlayerOrna UpgradeWing(int id, int count)
        {
            if (count < 1) return null;
            // The lookup uses the current tier id, because own.id is overwritten with each later
            // tier.
            var own = _team.wing.owns.FirstOrDefault(e => e.id == id);
            if (own == null) return null;
            var baseConf = GameTables.GetTWing(id);
            if (baseConf == null) return own;
            var vip = VipBenifit;
            var info = Info;
            // The equipped id is captured before the loop, because the loop may rewrite info.wing.
            // It decides afterwards whether player info must be pushed.
            var oldId = info.wing;
            int i;
            for (i = 0; i < count; i++)
            {
                // The gate is read from the row of the current tier before each step. Type 1
                // compares player level, type 2 compares VIP level, and any other type logs an
                // error and ends the upgrade.
                if (baseConf.limitLV != null)
                {
                    if (baseConf.limitLV.type == 1)
                    {
                        if (info.level < baseConf.limitLV.count)
                        {
                            break;
                        }
                    }
                    else if (baseConf.limitLV.type == 2)
                    {
                        if (vip.level < baseConf.limitLV.count)
                        {
                            break;
                        }
                    }
                    else
                    {
                        Log.Error("UpgradeWing:unhanled limit:{0}", baseConf.limitLV.type);
                        break;
                    }
                }
                // A nextId that is not greater than the current id marks the end of the chain, so
                // a last row pointing back to itself or lower cannot loop.
                if (baseConf.nextId <= own.id)
                {
                    break;
                }
                var nextConf = GameTables.GetTWing(baseConf.nextId);
                if (nextConf == null)
                {
                    break;
                }
                // The chain is only followed while the next row keeps the same type.
                if (nextConf.type != baseConf.type)
                {
                    break;
                }
                // An upItems of zero makes the step free. Otherwise CheckItem runs before
                // SpendItem, so a shortfall ends the loop before anything is spent.
                if (baseConf.upItems != 0)
                {
                    if (!CheckItem(baseConf.upItems, baseConf.scoreItems))
                    {
                        break;
                    }
                    SpendItem(baseConf.upItems, baseConf.scoreItems, "翅膀升级", OperationType.翅膀升级, MakeGet(baseConf.nextId, 1), true);
                }
                // If this wing is the one being worn, the equipped id follows the upgrade, so the
                // player keeps wearing an id that is still owned.
                own.id = baseConf.nextId;
                if (info.wing == baseConf.id)
                {
                    info.wing = own.id;
                }
                // The next iteration reads its gate and cost from the tier just reached.
                baseConf = nextConf;
            }
            // i counts completed steps. When no step succeeded, nothing is pushed.
            if (i != 0)
            {
                UpdateTeam(true);
                UpdateFightValue(true);
                // Player info is only refreshed when the upgraded wing was the equipped one at the
                // start.
                if (id == oldId)  UpdatePlayerInfo(true);
            }
            return own;
        }
        #endregion
        #region 饰品
        /// <summary>
        /// Toggles the equipped ornament. Passing the currently equipped id unequips it by setting
        /// 0, without any checks. Any other id must be owned, have a table row, and have boolEquip
        /// set.
        /// </summary>
        public bool EquipOrna(int id)
        {
            var info = Info;
            if (info.orna == id)
            {
                info.orna = 0;
            }
            else
            {
                var own = _team.orna.owns.FirstOrDefault(e => e.id == id);
                if (own == null) return false;
                var conf = GameTables.GetTOrna(id);
                if (conf == null) return false;
                if (!conf.boolEquip) return false;
                info.orna = id;
            }
            UpdatePlayerInfo(true);
            return true;
        }
        /// <summary>
        /// Same step-by-step chain walk as UpgradeWing, using ornament tables and info.orna. The
        /// same gates, end-of-chain rule, same-type rule and check-before-spend order apply to each
        /// step.
        /// </summary>
        public PlayerOrna UpgradeOrna(int id, int count)
        {
            if (count < 1) return null;
            var own = _team.orna.owns.FirstOrDefault(e => e.id == id);
            if (own == null) return null;
            var baseConf = GameTables.GetTOrna(id);
            if (baseConf == null) return own;
            var vip = VipBenifit;
            var info = Info;
            // Captured before the loop, because info.orna may be advanced inside it.
            var oldId = info.orna;
            int i;
            for (i = 0; i < count; i++)
            {
                if (baseConf.limitLV != null)
                {
                    if (baseConf.limitLV.type == 1)
                    {
                        if (info.level < baseConf.limitLV.count)
                        {
                            break;
                        }
                    }
                    else if (baseConf.limitLV.type == 2)
                    {
                        if (vip.level < baseConf.limitLV.count)
                        {
                            break;
                        }
                    }
                    else
                    {
                        Log.Error("UpgradeOrna:unhanled limit:{0}", baseConf.limitLV.type);
                        break;
                    }
                }
                // A nextId that is not greater than the current id ends the chain.
                if (baseConf.nextId <= own.id)
                {
                    break;
                }
                var nextConf = GameTables.GetTOrna(baseConf.nextId);
                if (nextConf == null)
                {
                    break;
                }
                if (nextConf.type != baseConf.type)
                {
                    break;
                }
                if (baseConf.upItems != 0)
                {
                    if (!CheckItem(baseConf.upItems, baseConf.scoreItems))
                    {
                        break;
                    }
                    SpendItem(baseConf.upItems, baseConf.scoreItems, "饰品升级", OperationType.饰品升级, MakeGet(baseConf.nextId, 1), true);
                }
                own.id = baseConf.nextId;
                // Keeps the equipped ornament id in step with the upgraded entry.
                if (info.orna == baseConf.id)
                {
                    info.orna = own.id;
                }
                baseConf = nextConf;
            }
            if (i != 0)
            {
                UpdateTeam(true);
                UpdateFightValue(true);
                // Only pushes player info when the ornament was equipped when the call began.
                if (id == oldId) UpdatePlayerInfo(true);
            }
            return own;
        }
        #endregion
        #region 角色
        /// <summary>
        /// Adds a role after a series of rejections: already owned, no table row, a negative vip
        /// value (marks the role as not purchasable), VIP level below the requirement, or no cost
        /// defined. Each rejection returns false before anything is spent.
        /// </summary>
        public bool BuyRole(int role)
        {
            var team = _team;
            var index = team.roles.IndexOf(role);
            if (index != -1)
            {
                Log.Warning("BuyRole:has owned role:{0}", role);
                return false;
            }
            var info = GameTables.GetTPlayerRole(role);
            if (info == null)
            {
                return false;
            }
            if (info.data.vip < 0)
            {
                Log.Warning("BuyRole:can not buy,vip:{0},id:{1}", info.data.vip, info.id);
                return false;
            }
            var vip = VipBenifit;
            if (info.data.vip > vip.level)
            {
                Log.Warning("BuyRole:vip level:{0},need:{1}", vip.level, info.data.vip);
                return false;
            }
            if (info.upItems == null)
            {
                Log.Error("BuyRole:can not buy role:{0},sid:{1},pid:{2}", role, Key.sid, Key.pid);
                return false;
            }

            if (info.upItems != null)
            {
                // The cost is checked before it is spent, so a shortfall returns false with
                // nothing taken and no role added.
                if (!CheckAnything(info.upItems.type, info.upItems.count))
                {
                    return false;
                }
                SpendAnything(info.upItems.type, info.upItems.count, "购买角色", role.ToString(), 1, OperationType.购买角色, MakeGet(role, 1));
            }

            team.roles.Add(role);
            UpdateFightValue(true);
            UpdateTeam(true);
            return true;
        }
        /// <summary>
        /// Switches the active role. The role id is also written into Info.gender, so both team and
        /// player info are pushed.
        /// </summary>
        public bool SetRole(int role)
        {
            var team = _team;
            var index = team.roles.IndexOf(role);
            if (index == -1)
            {
                Log.Warning("SetRole:has not owned role:{0}", role);
                return false;
            }
            team.currentRole = role;
            Info.gender = role;
            UpdatePlayerInfo(true);
            UpdateTeam(true);
            return true;
        }
        #endregion
        #region 称谓
        /// <summary>
        /// Toggles the displayed title. Choosing the current title clears it to 0. Choosing an
        /// owned title sets it and adds one to titleCount, so re-equipping after clearing counts
        /// again.
        /// </summary>
        public bool SetTitle(int title)
        {
            var info = Info;
            if (info.title == title)
            {
                info.title = 0;
            }
            else
            {
                if (!_team.titles.Contains(title))
                {
                    return false;
                }
                info.title = title;
                // Only the equip branch feeds quest progress. Clearing a title leaves titleCount
                // unchanged.
                _questProgress.titleCount += 1;
                UpdateQuestProgress(QuestCategory.open, true, true);
                UpdateQuestProgress(true);
                
            }
            UpdatePlayerInfo(true);
            UpdateTeam(true);
            return true;
        }
        #endregion
        #endregion
        #region 王座
        /// <summary>
        /// Returns the cached throne state, loading it from data.extra the first time. When nothing
        /// is stored, it starts a fresh record with the daily PvP count and no purchases. Every
        /// call runs CheckThroneInit, so callers always get teams that match the current table.
        /// </summary>
        private ThroneDB ThroneData()
        {
            if (_throneInfo == null) _throneInfo = LoadThroneDB();
            if (_throneInfo == null)
            {
                _throneInfo = new ThroneDB
                {
                    buyThroneCount = 0,
                    throneCount = GameTables.Constant.dailyPvPCount,
                    pms = new List<ThronePmsTeam>(),
                };
            }
            CheckThroneInit();
            return _throneInfo;
        }
        /// <summary>
        /// Makes sure there is one team entry for each throne attribute in the robot table. It also
        /// drops Pokémon ids from existing teams that are no longer in _pms. It only persists
        /// through UpdateThrone when something changed.
        /// </summary>
        public void CheckThroneInit()
        {
            var IsDirt = false;
            var tArgs = GameTables.竞技场精灵大师机器人;
            for (int i = 0; i < tArgs.Count; i++)
            {
                if (_throneInfo.pms == null)
                    _throneInfo.pms = new List<ThronePmsTeam>();
                // The table can hold several rows with the same attribute. A team added for the
                // first such row is found on later rows, so no duplicate team is created.
                var old = _throneInfo.pms.FirstOrDefault(e => e.throneId == tArgs[i].attribute);
                if (old == null)
                {
                    var pms = new ThronePmsTeam
                    {
                        throneId = tArgs[i].attribute
                    };
                    _throneInfo.pms.Add(pms);
                    IsDirt = true;
                }
                else
                {
                    // After RemoveAt, j is decremented so the element that moved into slot j is
                    // still checked. Example: with ids [4, 9, 7] and 9 missing, 7 moves to index 1
                    // and is examined next.
                    for (int j = 0; j < old.pmsId.Count; j++)
                    {
                        var on = _pms.FirstOrDefault(e => e.ID == old.pmsId[j]);
                        if (on == null)
                        {
                            IsDirt = true;
                            old.pmsId.RemoveAt(j);
                            j--;
                        }
                    }
                }
            }
            if (IsDirt)
                UpdateThrone(true);
        }
        /// <summary>
        /// Returns null when there is no saved data or no THRONE entry, so ThroneData falls back to
        /// a fresh record.
        /// </summary>
        public ThroneDB LoadThroneDB()
        {
            if (data != null && data.extra != null && data.extra.ContainsKey(THRONE))
                return JSON.Parse<ThroneDB>(data.extra[THRONE]);
            return null;
        }
        /// <summary>
        /// Groups this server's throne rows by tid and builds one ThroneRet per throne. The
        /// player's own throne record is added alongside.
        /// </summary>
        public ThroneDataRet GetThroneInfo()
        {
            var ret = new ThroneDataRet();
            var group = Throne.GetThronesInfo(Key.sid);
            foreach (var item in group.GroupBy(e=>e.tid))
            {
                var info = ConvertRet(item);
                ret.throneInfo.Add(info);
            }

            ret.player = ThroneData();
            return ret;
        }
        /// <summary>
        /// Resolves one throne challenge. It validates id against 1 to 18 through CheckArgs,
        /// requires at least ThroneLimitPms Pokémon on that throne's team, and requires a remaining
        /// daily attempt. The attempt is consumed before the outcome is applied.
        /// </summary>
        public ThroneRet EndThroneBattle(bool win,  int id, int rank)
        {
            if (!CheckArgs("王座排名", id, 1, 18)) return null;
            var throne = ThroneData();
            var group = Throne.GetThroneInfo(Key.sid, id);

               var old = throne.pms.FirstOrDefault(e => e.throneId == id);
            if (group == null) { Log.Error("不存在的王座id:" + id);return null; }

            if (old.pmsId.Count < GameTables.Constant.ThroneLimitPms)
            {
                Log.Error("当前上阵的宝可梦数量不足!");
                return null;
            }

            if (!(throne.throneCount > 0))
            {

                Log.Error("王座当日已经没有挑战次数了");
                return null;
            }
            _throneInfo.throneCount--;
            if (win)
            {
                var oldRankInfo = group.FirstOrDefault(e => e != null && e.rank == rank);
                if (oldRankInfo == null)
                {
                    // An unknown target rank gives the consumed attempt back before returning
                    // null.
                    _throneInfo.throneCount++;
                    Log.Error("不存在的王座排名:" + rank);
                    return null;
                }
                // Finds the player's own row on this throne by comparing keys as long values.
                var nowInfo = group.FirstOrDefault(e => e != null && (long)e.id == (long)Key);
                var ls = new List<ThroneInfo>();
                if (nowInfo != null)
                {
                    // A lower rank number is better. If the player already holds a better rank
                    // than the one beaten, nothing is swapped and an empty result is returned, but
                    // the attempt stays consumed.
                    if (nowInfo.rank < rank)
                    {
                        return new ThroneRet();
                    }
                    // Swap: the defeated slot takes the player's old rank and an empty key (0,0),
                    // and the player takes the beaten rank. Example: a player at rank 5 who beats
                    // rank 2 moves to 2, and the other row becomes rank 5 with no owner.
                    oldRankInfo.rank = nowInfo.rank;
                    oldRankInfo.id = new Game.PlayerKey(0,0);
                    nowInfo.rank = rank;

                    ls.Add(nowInfo);
                    ls.Add(oldRankInfo);
                }
                else
                {
                    // A player without a row on this throne simply takes over the beaten slot,
                    // filled with a snapshot of the player's current data.
                    oldRankInfo.id = Key;
                    GetPlayerThroneInfo(ref oldRankInfo);
                    ls.Add(oldRankInfo);
                }
                Throne.UpateThroneData(ls, Key.sid);

                // The group holds rows for a single throne id, so the first grouping is the
                // refreshed throne.
                return ConvertRet(group.GroupBy(e => e.tid).First());
            }
            else
            {
                // A loss only persists the decremented attempt count.
                UpdateThrone(true);
                return new ThroneRet();
            }
        }
        /// <summary>
        /// Saves first so that data.extra holds current serialized state. It then copies the
        /// player's key, info and serialized sections into the throne row, which is what other
        /// players see for this slot.
        /// </summary>
        public void GetPlayerThroneInfo(ref ThroneInfo info)
        {
            Save();

            info.id = Key;

            info.battleProgress = data.extra[BATTLEPROGRESS];
            info.home = data.extra[HOME];
            info.info = data.info;
            info.newEquips = data.extra[NEWEQUIPS];
            info.team = data.extra[TEAM];
            info.throne = data.extra[THRONE];
            info.units = data.extra[UNITS];
        }
        /// <summary>
        /// Lists the player's rank on each distinct throne attribute in the robot table. It skips
        /// thrones without server data (logging a warning) and thrones where Info.id does not
        /// appear.
        /// </summary>
        public List<ThronePmsTeam> GetThroneRank()
        {
            var ret = new List<ThronePmsTeam>();
            var types = GameTables.竞技场精灵大师机器人.GroupBy(e => e.attribute).ToList();
            foreach (var item in types)
            {
                var now = Throne.GetThroneInfo(Key.sid, item.Key);
                if (now == null)
                {
                    Log.Warning("不存在的王座数据:{0}", item.Key);
                    continue;
                }
                var old = now.FirstOrDefault(e => (long)e.id == (long)Info.id);
                if (old != null)
                    ret.Add(new ThronePmsTeam
                    {
                        rank = old.rank,
                        throneId = item.Key,
                    });
            }
            return ret;
        }
        /// <summary>
        /// Orders a throne's rows by rank and adds one PlayerData entry per row, so list positions
        /// match rank order. Rows with an empty key, no detail, or no battle Pokémon become null
        /// entries rather than being skipped.
        /// </summary>
        public ThroneRet ConvertRet(IGrouping<int, ThroneInfo> data)
        {
            var ret = new ThroneRet { id = data.Key };
            var ls = data.OrderBy(e => e.rank).ToList();
            for (int i = 0; i < ls.Count; i++)
            {
                var item = ls[i];
                var old = item.id;
                PlayerDetail player = null;
                if ((long)old != 0)
                    player = QueryPlayerThroneDetail(new Game.PlayerKey(old.sid, old.pid), item);

                if (player == null || player.battlePms.Count == 0)
                    ret.PlayerData.Add(null);
                else
                    ret.PlayerData.Add(player);

            }
            return ret;
        }
        /// <summary>
        /// The gem price grows linearly with purchases already made: pvpCountBasePrice +
        /// pvpCountAddPrice × buyThroneCount. For example, a base of 50 and a step of 10 after two
        /// purchases costs 70. The purchase count is passed to MakeGet before it is incremented.
        /// </summary>
        public bool BuyThroneCount()
        {
            ThroneDB throne = ThroneData();
            int gem = GameTables.Constant.pvpCountBasePrice + GameTables.Constant.pvpCountAddPrice * throne.buyThroneCount;
            if (!CheckGem(gem))
                return false;
            SpendGem(gem, "购买王座挑战次数", "2", 1, OperationType.购买王座每日挑战次数, MakeGet(throne.buyThroneCount, 1));
            _throneInfo.throneCount++;
            _throneInfo.buyThroneCount++;
            UpdateThrone(true);
            return true;
        }
        /// <summary>
        /// Replaces missing team lists with empty ones and removes ids for which GetElfById returns
        /// null. It returns true, after persisting, only when at least one id was removed.
        /// </summary>
        public bool CheckThronePms()
        {
            var isDirt = false;
            ThroneDB throneData = ThroneData();
            foreach (var item in throneData.pms)
            {
                if (item.pmsId == null)
                {
                    item.pmsId = new List<int>();
                    continue;
                }
                // Decrementing i after RemoveAt keeps the element that shifted into slot i from
                // being skipped.
                for (int i = 0; i < item.pmsId.Count; i++)
                {
                    var pmId = item.pmsId[i];
                    var pmInfo = GetElfById(pmId);
                    if (pmInfo == null)
                    {
                        item.pmsId.RemoveAt(i);
                        i--;
                        isDirt = true;
                        Log.Warning("由于宝可梦数据异常已经下阵:{0}", pmId);
                    }
                }
            }
            if (isDirt)
            {
                UpdateThrone(true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Edits the team for throne id. With args equal to -1, pmId is toggled: removed if
        /// present, otherwise added when the team is below ThroneMaxTeamCount. Any other args names
        /// a member to replace: if it is found, pmId takes its slot with no cap check because the
        /// size does not change; if not, pmId is appended subject to the cap. Returns the resulting
        /// ids, or null when the throne is gone or the team is full.
        /// </summary>
        public int[] SetThroneTeam(int id, int pmId, int args)
        {
            var teams = ThroneData().pms;
            var curTeams = teams.FirstOrDefault(e => e.throneId == id);
            var conf = GameTables.竞技场精灵大师机器人.FirstOrDefault(e => e.attribute == id);
            if (conf == null)
            {
                Log.Error("当前已经不存在该王座!");
                return null;
            }
            // Invalid ids are removed before editing, so they do not count against the cap.
            CheckThronePms();
            if (args == -1)
            {
                var index = curTeams.pmsId.IndexOf(pmId);
                if (index != -1)
                    curTeams.pmsId.RemoveAt(index);
                else
                {
                    if (curTeams.pmsId.Count >= GameTables.Constant.ThroneMaxTeamCount)
                    {
                        Log.Error("当前上阵的宝可梦已经到达了上限");
                        return null;
                    }
                    curTeams.pmsId.Add(pmId);
                }
            }
            else
            {
                var index = curTeams.pmsId.IndexOf(args);
                if (index == -1)
                {
                    if (curTeams.pmsId.Count >= GameTables.Constant.ThroneMaxTeamCount)
                    {
                        Log.Error("当前上阵的宝可梦已经到达了上限");
                        return null;
                    }
                    curTeams.pmsId.Add(pmId);
                }
                else
                    curTeams.pmsId[index] = pmId;
            }
            UpdateThrone(true);
            // If the player holds a slot on this throne, that row is re-uploaded so the public
            // team reflects the edit.
            var self = Throne.GetThronePlayer(Key.sid, id, Key.pid);
            if (self != null)
                Throne.UpateThroneData(new List<ThroneInfo> { self }, Key.sid);
            return curTeams.pmsId.ToArray();
        }
        #endregion
        #region 塔
        /// <summary>
        /// Tower attempt price is towerCountBasePrice plus towerCountAddPrice for each attempt
        /// already bought today.
        /// </summary>
        public bool BuyTowerBattleCount()
        {
            var gems = GameTables.Constant.towerCountBasePrice;
            gems += GameTables.Constant.towerCountAddPrice * _battleProgress.dailyTowerBuyCount;
            if (!CheckGem(gems))
            {
                Log.Warning("BuyTowerBattleCount:not enough gem:{0}", gems);
                return false;
            }
            SpendGem(gems, "购买塔挑战次数", "塔挑战次数", 1, OperationType.None, MakeGet(_battleProgress.dailyTowerBuyCount, 1));
            _battleProgress.dailyTowerBuyCount++;
            UpdateBattleProgress(true);
            return true;
        }
        /// <summary>
        /// Resets the climb to floor 1. This is allowed only while towerBackCount is below the VIP
        /// spChangeAgainCount, and each reset uses one.
        /// </summary>
        public bool BackTower()
        {
            var info = VipBenifit;
            if (_battleProgress.towerBackCount >= info.spChangeAgainCount) return false;
            _battleProgress.towerBackCount++;
            _battleProgress.towerLv = 1;
            UpdateBattleProgress(true);
            return true;
        }
        /// <summary>
        /// Remaining attempts are the VIP spChangeBuyCount plus attempts bought today, minus
        /// attempts used. Example: 3 + 1 − 2 leaves 2. A win does not use an attempt; a loss uses
        /// one only when towerLv is above 0.
        /// </summary>
        public BattleEndRet EndTowerBattle(bool win)
        {
            if (PmsUnchecked("EndTowerBattle")) return null;
            var vip = VipBenifit;
            var maxCount = vip.spChangeBuyCount + _battleProgress.dailyTowerBuyCount - _battleProgress.towerCount;
            if (maxCount <= 0)
            {
                return null;
            }
            if (win)
            {
                var ret = new BattleEndRet();
                // Rewards cover the floor just cleared: that floor's fixed Pokémon reward, its
                // random loot, and collection drops while the matching activity runs.
                if (_battleProgress.towerLv > 0)
                {
                    var conf = GameTables.GetTower(_battleProgress.towerLv);
                    var items = new List<Item>();
                    items.Add(new Item(conf.perID, conf.expElf)); // 增加每一层的精灵赠送

                    if (conf.loots != null)  //增加随机奖励
                    {
                        var lists = GameTables.GetLootItemsFromTLoot(conf.loots, rand);
                        if (lists.Count != 0) items.AddRange(lists);
                    }
                    GetReward(ref ret, items, "挑战模式");

                    if(HasActivity(Key.sid, ActivityType.集字) && conf.normalCollectLoots != null)
                    {
                        var colList = GameTables.GetLootItemsFromTLoot(conf .normalCollectLoots, rand);
                        if(colList.Count != 0)
                            GetReward(ref ret, colList, "挑战模式集字");
                    }

                    if (HasActivity(Key.sid, ActivityType.集字2) && conf .festivalCollectLoots != null)
                    {
                        var colList = GameTables.GetLootItemsFromTLoot(conf.festivalCollectLoots, rand);
                        if (colList.Count != 0)
                            GetReward(ref ret, colList, "中秋活动集字(挑战模式)");
                    }

                    #region 七日活动
                    if (HasActivity(Key.sid, ActivityType.七日兑换))
                        UpdateSevendaysRewardProgress(SevendaysType.Dungon, 1);
                    #endregion
                }
                var progress = _questProgress;
                // Quest counters rise on every win, including when no floor reward was given.
                progress.dailyTowerLv++;
                progress.wTowerWinCount++;
                progress.towerWinCount++;

                if (_battleProgress.towerLv > _battleProgress.maxTowerLv)
                {
                    _battleProgress.maxTowerLv = _battleProgress.towerLv;
                    UpdatePlayerOpenCompetionPrgress(OpenCompetitionType.TowerLv, _battleProgress.maxTowerLv);
                    UpdatePlayerOpenCompetionPrgress(OpenCompetitionType.TowerLv2, _battleProgress.maxTowerLv);
                    var broadCast = GameTables.GetTTips(SystemNoticeType.闯关);
                    // A system notice is sent only for a new best floor that is a multiple of 10
                    // and at least condition1. Example: reaching floor 30 for the first time
                    // qualifies if condition1 is 30 or less.
                    if (_battleProgress.towerLv != 0 && _battleProgress.towerLv % 10 == 0 && _battleProgress.towerLv >= broadCast.condition1)
                        SendSystemNotice(SystemNoticeType.闯关, Info.name, _battleProgress.maxTowerLv.ToString());
                }

                // Moves to the next floor only if it exists. On the last floor towerLv stays put,
                // so later wins replay the top floor.
                var nextConf = GameTables.GetTower(_battleProgress.towerLv + 1);
                if (nextConf != null)
                {
                    _battleProgress.towerLv = nextConf.id;
                    CheckNewTitle(TitleType.Floor);
                }
                UpdateBattleProgress(true);
                ret.levelId = _battleProgress.towerLv;
                UpdateQuestProgress(QuestCategory.daily, false, true);
                UpdateQuestProgress(QuestCategory.week, false, true);
                UpdateQuestProgress(QuestCategory.open, false, true);
                UpdateQuestProgress(true);
                return ret;
            }
            else
            {
                if (_battleProgress.towerLv > 0)
                {
                    _battleProgress.towerCount++;
                    UpdateBattleProgress(true);
                }
                return null;
            }
        }
        /// <summary>
        /// Clears every floor from towerLv up to maxTowerLv in one go for a single attempt. It
        /// requires an attempt left, and either a positive VIP autoChangeTime or player level 60 or
        /// more.
        /// </summary>
        public BattleEndRet SweepTower()
        {
            var vip = VipBenifit;
            var maxCount = vip.spChangeBuyCount + _battleProgress.dailyTowerBuyCount - _battleProgress.towerCount;
            
            if (maxCount <= 0)
            {
                Log.Error("SweepTower:sid:{0},pid:{1},0 tower count",
                    Key.sid, Key.pid);
                return null;
            }
            if (vip.autoChangeTime<=0 && Info.level < 60)
            {
                Log.Error("SweepTower:sid:{0},pid:{1},vip limit:{2}",
                    Key.sid, Key.pid,vip.level);
                return null;
            }
            var total = 0;
            var items = new Dictionary<int, int>();

            var mayColl = HasActivity(Key.sid, ActivityType.集字);
            var mayColl2 = HasActivity(Key.sid, ActivityType.集字2);
            // The range includes both ends. Example: towerLv 5 and maxTowerLv 8 sweep floors 5 to
            // 8, so total is 4. If towerLv is above maxTowerLv, the loop does not run and total
            // stays 0.
            for (int i = _battleProgress.towerLv, imax = _battleProgress.maxTowerLv; i <= imax; i++)
            {
                total++;
                var conf = GameTables.GetTower(i);
                // Rewards are merged by item type across floors, so each item appears once with
                // its summed count.
                if (items.ContainsKey(conf.perID))
                    items[conf.perID] += conf.expElf;//每一层的精灵
                else
                    items.Add(conf.perID, conf.expElf);

                if (conf.loots != null)   //增加随机可能掉落
                {
                    var lists = GameTables.GetLootItemsFromTLoot(conf.loots, rand);
                    if (lists.Count != 0)
                    {
                        for (int j = 0, jmax = lists.Count; j < jmax; j++)
                        {
                            var item = lists[j];
                            if (items.ContainsKey(item.type))
                                items[item.type] += item.count;
                            else
                                items.Add(item.type, item.count);
                        }
                    }
                }

                if(mayColl && conf.normalCollectLoots != null)
                {
                    var lists = GameTables.GetLootItemsFromTLoot(conf.normalCollectLoots, rand);
                    if (lists.Count != 0)
                    {
                        for (int j = 0, jmax = lists.Count; j < jmax; j++)
                        {
                            var item = lists[j];
                            if (items.ContainsKey(item.type))
                                items[item.type] += item.count;
                            else
                                items.Add(item.type, item.count);
                        }
                    }
                }

                if(mayColl2 && conf.festivalCollectLoots != null)
                {
                    var lists = GameTables.GetLootItemsFromTLoot(conf.festivalCollectLoots, rand);
                    if (lists.Count != 0)
                    {
                        for (int j = 0, jmax = lists.Count; j < jmax; j++)
                        {
                            var item = lists[j];
                            if (items.ContainsKey(item.type))
                                items[item.type] += item.count;
                            else
                                items.Add(item.type, item.count);
                        }
                    }
                }
            }

            #region 七日活动
            if (HasActivity(Key.sid, ActivityType.七日兑换))
                UpdateSevendaysRewardProgress(SevendaysType.Dungon, total);
            #endregion

            var tConf = GameTables.GetTower(_battleProgress.maxTowerLv + 1);
            _battleProgress.towerCount++;
            // After the sweep, the climb resumes one floor past the best one if that floor exists,
            // otherwise at the best floor. Example: max 8 with a floor 9 table row gives towerLv
            // 9.
            _battleProgress.towerLv = tConf != null ? _battleProgress.maxTowerLv + 1 : _battleProgress.maxTowerLv;
            UpdateBattleProgress(true);

            var progress = _questProgress;
            // Quest counters advance by the number of floors swept, matching the per-win
            // increments of EndTowerBattle.
            progress.dailyTowerLv += total;
            progress.wTowerWinCount += total;
            progress.towerWinCount += total;
            UpdateQuestProgress(QuestCategory.daily, false, true);
            UpdateQuestProgress(QuestCategory.week, false, true);
            UpdateQuestProgress(QuestCategory.open, false, true);
            UpdateQuestProgress(true);
            // The merged totals are granted in one GetReward call.
            var ls = items.Select(e => new Item(e.Key, e.Value)).ToList();
            var ret = new BattleEndRet();
            GetReward(ref ret, ls, "挑战模式扫荡");
            ret.levelId = _battleProgress.towerLv;
            return ret;
        }
        #endregion
        #region 转蛋
        /// <summary>
        /// Hands out the pending legendary as an Item built from legendaryId and legendaryMap. The
        /// id moves into currentLegendaryId and the pending fields are cleared, so a second call
        /// returns the cleared values.
        /// </summary>
        public Item StartOnhookLegendary()
        {
            var ext = Ext;
            var item = new Item(ext.legendaryId, ext.legendaryMap);
            ext.currentLegendaryId = ext.legendaryId;
            ext.legendaryId = 0;
            ext.legendaryMap = 0;
            UpdateExts(true);
            return item;
        }
        #endregion
        #region 静态数据
        /// <summary>
        /// ToArray returns a copy, so callers can iterate it while players are added or removed.
        /// </summary>
        public static PokemonPlayer[] AllPlayers { get { return _players.Values.ToArray(); } }

        public static PokemonPlayer GetPlayer(long pk)
        {
            // Reads _players through its indexer directly. Use GetPlayerOrEmpty when the key may
            // be absent.
            return _players[pk];
        }
        public static PokemonPlayer GetPlayerOrEmpty(long pk)
        {
            // TryGetValue leaves player at its default, null, when the key is not registered.
            PokemonPlayer player;
            _players.TryGetValue(pk, out player);
            return player;
        }

        public static bool HasPlayer(long pk)
        {
            return _players.ContainsKey(pk);
        }

        /// <summary>
        /// The count is taken before adding, so trimming only starts once more than 100 messages
        /// were already held. Example: 101 held, add one to make 102, remove one from the front,
        /// leaving 101. The oldest messages are dropped first.
        /// </summary>
        public static void AddCacheMessage(Message msg)
        {
            const int maxCount = 100;
            var length = _cachedMessages.Count;
            _cachedMessages.Add(msg);
            if (length > maxCount)
            {
                _cachedMessages.RemoveRange(0, length - maxCount);
            }
        }
        public static List<Activity> GetServerAcitives(int sid)
        {
            List<Activity> ls;
            // On first access for a server id, an empty list is created and registered, so callers
            // always get a list and later additions to it stay visible.
            if (!CurrentActivities.TryGetValue(sid,out ls))
            {
                ls = new List<Activity>();
                CurrentActivities.Add(sid, ls);
            }
            return ls;
        }
        public static void SetServerActivities(int sid, List<Activity> activities)
        {
            // A null list is ignored with a warning, keeping whatever list the server already had.
            if (activities == null)
            {
                Log.Warning("SetServerActivities:null activity list");
            }
            else
                CurrentActivities[sid] = activities;
        }
        /// <summary>
        /// Returns the first activity of the type without checking its end time.
        /// </summary>
        static Activity GetActivity(int sid, ActivityType type)
        {
            var ls = GetServerAcitives(sid);
            var activity = ls.FirstOrDefault(a => a.type == (int)type);
            return activity;
        }
        public static bool HasActivity(int sid, ActivityType type)
        {
            Activity activity;
            return HasActivity(sid, type, out activity);
        }
        /// <summary>
        /// Looks only at the first activity of the given type. It reports true only when that
        /// activity's end is at or after the current local time; the start time is not checked.
        /// </summary>
        public static bool HasActivity(int sid, ActivityType type, out Activity activity)
        {
            var ls = GetServerAcitives(sid);
            var now = DateTime.Now;
            activity = ls.FirstOrDefault(a=>a.type == (int)type);
            if (activity == null) return false;
            return activity.end >= now;
        }
        #endregion
    }
}
