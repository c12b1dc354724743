/*
 * Serves operator commands, storage and cross-server notifications, and per-player game requests
 * for one game server. CreateRobots and UpdateRobots both walk the arena robot table in row order,
 * build a team and its pets from each row's monster list, and register the bot with the PvP
 * ranking. The first stores a new player; the second overwrites the team, units and fight columns
 * by SQL. Notification handlers mostly replace or merge static state held on PokemonPlayer, Throne
 * and BeastTask. The IGameServiceImpl members forward each request to the PokemonPlayer they are
 * given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using EasyGame;
using Backend;
using Pokemon;
using PokemonBackend;


namespace Game
{
    partial class VeldaTec : GameServiceBase, ICmdLine, IDataStorageNotify, IPokemonCrossServerNotify, IGameServiceImpl
    {
        #region ICmdLine members
        /// <summary>
        /// Builds one bot per row of the robot table. pid starts at 0 and is decremented before
        /// use, so row 0 gets pid -1, row 1 gets -2, and so on. UpdateRobots uses the same
        /// counting, so the same row always maps to the same negative pid for a given sid.
        /// </summary>
        void ICmdLine.CreateRobots(int sid)
        {
            Log.Info("create robots for server:{0}", sid);

            // Used as the exclusive upper bound of rand.Next, so a name index falls in 0 to
            // nameCount-1.
            int nameCount = GameTables.Names.Count;
            // One timestamp is taken for the whole batch, so lastActive, getTime and levelTime are
            // equal on every bot made by one call.
            var now = DateTime.Now;
            for (int index = 0, pid = 0, len = GameTables.普通竞技场机器人.Count; index < len; index++)
            {
                pid--;
                var data = GameTables.普通竞技场机器人[index];
                // The row id selects the monster list. Its order sets each pet's id and the pet
                // used for petId in the PvP entry.
                var pokemons = GameTables.GetLevelMonsters(data.id).ToArray();
                var robot = new PlayerData();
                // The negative pid keeps the bot's key apart from any key with a positive pid on
                // the same server.
                robot.id = new PlayerKey(sid, pid);
                robot.info = new PlayerInfoData()
                {
                    energy = 0,
                    exp = 0,
                    gem = GameTables.Constant.initDiamond,
                    gender = GameTables.Constant.initRole[0],
                    icon = GameTables.Constant.initRole[0].ToString(),
                    lastActive = now,
                    level = GameTables.Constant.initPlayerLv,
                    money = GameTables.Constant.initGold,
                    name = GameTables.Names[PokemonPlayer.rand.Next(0, nameCount)],
                };
                // Extension is filled here and only stored at the end, serialized into
                // extra["ext"].
                var ext = new Extension();
                ext.expPool = 0;
                ext.gashapon = GameTables.InitGashaponInfo();
                ext.getTime = now;
                ext.levelId = GameTables.Constant.initMission;
                ext.levelTime = now;
                ext.mapId = GameTables.Constant.initMap;
                // The dictionary must exist before the direct indexer write and the SetExtra calls
                // further down.
                robot.extra = new Dictionary<string, string>();
                var team = new TeamConfig();
                team.formation = data.Formation;
                // The formation chosen for the row is also recorded as the team's first entry in
                // levels.
                team.levels.Add(team.formation);
                var pmList = new List<PmInfo>();
                for (int i = 0, iLen = pokemons.Length; i < iLen; i++)
                {
                    var pokemon = pokemons[i];
                    // The template lookup receives the shared random source, so the same ElfID can
                    // resolve differently between calls.
                    var petData = GameTables.GetTElf(pokemon.ElfID, PokemonPlayer.rand);
                    var pet = new PmInfo()
                    {
                        Data = new PetData(),
                        Info = new PmInfoData(),
                    };
                    pet.Type = petData;
                    var pmInfoData = pet.Data;
                    pmInfoData.type = petData.id;
                    // Pet ids are 1-based by position: the third monster gets id 3. The same id is
                    // used in gridConfig and follows.
                    pmInfoData.id = i + 1;
                    pmInfoData.lv = pokemon.Level;

                    // Keeps skills with a nonzero type whose count does not exceed the pet level,
                    // so count acts as a level gate. At level 10, a skill with count 10 is kept
                    // and one with count 11 is dropped. The kept types fill skill slots from 0 in
                    // table order.
                    var skills = petData.parsedSkill.Where(e => e.type != 0 && !(e.count > pmInfoData.lv)).ToList();
                    for (int si = 0, skillLen = skills.Count; si < skillLen; si++)
                    {
                        pmInfoData.skills[si] = skills[si].type;
                    }
                    pmInfoData.intimacyLv = pokemon.LoveLevel;
                    pmInfoData.nature = GameTables.GetRandomNature(PokemonPlayer.rand);
                    // Next(100) yields 0 to 99. Values 0 to 49 give gender 0 and 50 to 99 give 1,
                    // an even split.
                    pmInfoData.gender = PokemonPlayer.rand.Next(100) < 50 ? 0 : 1;
                    // Base stats from the row go into effort, and the Indiv stats go into iv.
                    pmInfoData.effort.atk = pokemon.AtkBase;
                    pmInfoData.effort.def = pokemon.DefBase;
                    pmInfoData.effort.hp = pokemon.HpBase;
                    pmInfoData.effort.spAtk = pokemon.AtkSpBase;
                    pmInfoData.effort.spDef = pokemon.DefSpBase;
                    pmInfoData.effort.speed = pokemon.SpeBase;
                    pmInfoData.iv.atk = pokemon.AtkIndiv;
                    pmInfoData.iv.def = pokemon.DefIndiv;
                    pmInfoData.iv.hp = pokemon.HpIndiv;
                    pmInfoData.iv.spAtk = pokemon.AtkSpIndiv;
                    pmInfoData.iv.spDef = pokemon.DefSpIndiv;
                    pmInfoData.iv.speed = pokemon.SpeIndiv;
                    // Runs after every field of Data is set, so whatever it derives sees the final
                    // level, stats and skills.
                    pet.Update();
                    pmList.Add(pet);
                    var gridConfig = new GridConfig();
                    gridConfig.id = pmInfoData.id;
                    gridConfig.grid = pokemon.Grid;
                    team.gridConfig.Add(gridConfig);
                    team.follows.Add(pmInfoData.id);
                }
                // Gender was set from initRole[0], so the active role and the only role entry are
                // that same value.
                team.currentRole = robot.info.gender;
                team.roles.Add(robot.info.gender);
                team.equips = GameTables.InitPlayerEquip();
                team.wing = GameTables.InitPlayerWing();
                team.orna = GameTables.InitPlayerOrna();
                // The bot starts with empty item, equip and new-equip lists and a fresh battle
                // progress. These are serialized so each storage key exists with an empty value.
                var items = new List<Pokemon.Item>();
                var equips = new List<Pokemon.Item>();
                var newEquips = new List<NewEquipInfo>();
                var bp = new BattleProgress();
                robot.extra["ext"] = JSON.Serialize(ext);
                robot.SetExtra("equips", JSON.Serialize(equips));
                robot.SetExtra("newEquips", JSON.Serialize(newEquips));
                robot.SetExtra("items", JSON.Serialize(items));
                robot.SetExtra("team", JSON.Serialize(team));
                robot.SetExtra("units", JSON.Serialize(pmList.Select(e => e.Data).ToList()));
                robot.SetExtra("battleProgress", JSON.Serialize(bp));
                var home = new MyHomeInfo();
                home.level = 1;
                home.fgashapon = GameTables.InitFGashaponInfo();
                robot.SetExtra("home", JSON.Serialize(home));

                //计算机器人竞技值
                foreach (var pm in pmList) {
                    // Fight is the sum over all pets, computed with formation 0 and grid 0.
                    // UpdateRobots passes the real formation and grid, so the two methods can
                    // store different fight values for the same row.
                    robot.info.fight += pm.CalcuBattleCount(0, 0, team.roles, team.titles, team.badges, 0, team, null, null, team.artifacts, 1);
                }
                // Rank starts at the row's battleMin. pmList[0] requires the row to yield at least
                // one monster; with none, the indexer throws.
                var pvpInfo = new PvpInfo()
                {
                    consecutiveWin = 0,
                    dailyBuyCount = 0,
                    lastChangeTime = DateTime.Now,
                    petId = pmList[0].Info.id,
                    rank = data.battleMin,
                    remainCount = 0,
                    score = 0,
                    win = 0
                };
                // The bot is stored before it is registered with the ranking, so its rank row
                // takes its shown info as a player's does.
                DataStorage.CreatePlayer(robot.id, robot.info, robot.extra);
                PRankServer.UpdatePvPRobot(robot.info.ToPayerInfo(robot.id), pvpInfo);
            }
        }

        /// <summary>
        /// Rebuilds each bot's team and units and writes them, together with fight, over the stored
        /// rows. Name, level and the other info columns are not touched. Each bot's write is
        /// awaited before the next bot is built, so bots are updated one at a time in row order.
        /// </summary>
        async Task ICmdLine.UpdateRobots(int sid)
        {
            Log.Info("update robots for server:{0}", sid);
            var pid = 0;
            var fight = 0;
            // The @p0 to @p4 names line up, by position, with the five values passed to
            // ExecuteSQLAsync: sid, pid, fight, team JSON and units JSON. Both statements share
            // sid and pid.
            var sql = "update `t_player` set `fight`=@p2 where `sid`=@p0 and `pid`=@p1;\r\n"
             + "update `t_player_storage` set `team`=@p3,`units`=@p4 where `sid`=@p0 and `pid`=@p1;";
            for (int index = 0, length = GameTables.普通竞技场机器人.Count; index < length; index++)
            {
                pid--;
                // fight is declared outside the loop, so it must be reset for each bot or the sums
                // would carry over.
                fight = 0;
                var data = GameTables.普通竞技场机器人[index];
                var pokemons = GameTables.GetLevelMonsters(data.id).ToArray();
                var robot = new PlayerData();
                robot.id = new PlayerKey(sid, pid);
                robot.extra = new Dictionary<string, string>();
                var team = new TeamConfig();
                team.formation = data.Formation;
                team.levels.Add(team.formation);
                // Without PlayerInfo here, the role is taken straight from initRole[0], the same
                // value CreateRobots gets through gender.
                team.currentRole = GameTables.Constant.initRole[0];
                team.roles.Add(GameTables.Constant.initRole[0]);
                team.equips = GameTables.InitPlayerEquip();
                team.wing = GameTables.InitPlayerWing();
                team.orna = GameTables.InitPlayerOrna();
                var pmList = new List<PmInfo>();
                for (int i = 0, iLen = pokemons.Length; i < iLen; i++)
                {
                    var pokemon = pokemons[i];
                    var petData = GameTables.GetTElf(pokemon.ElfID, PokemonPlayer.rand);
                    var pet = new PmInfo()
                    {
                        Data = new PetData(),
                        Info = new PmInfoData(),
                    };
                    pet.Type = petData;
                    var pmInfoData = pet.Data;
                    pmInfoData.type = petData.id;
                    pmInfoData.id = i + 1;
                    pmInfoData.lv = pokemon.Level;

                    var skills = petData.parsedSkill.Where(e => e.type != 0 && !(e.count > pmInfoData.lv)).ToList();
                    for (int si = 0, skillLen = skills.Count; si < skillLen; si++)
                    {
                        pmInfoData.skills[si] = skills[si].type;
                    }
                    pmInfoData.intimacyLv = pokemon.LoveLevel;
                    // Nature and gender are rolled again, so rewritten units can differ from the
                    // stored ones in these fields even when the table is unchanged.
                    pmInfoData.nature = GameTables.GetRandomNature(PokemonPlayer.rand);
                    pmInfoData.gender = PokemonPlayer.rand.Next(100) < 50 ? 0 : 1;
                    pmInfoData.effort.atk = pokemon.AtkBase;
                    pmInfoData.effort.def = pokemon.DefBase;
                    pmInfoData.effort.hp = pokemon.HpBase;
                    pmInfoData.effort.spAtk = pokemon.AtkSpBase;
                    pmInfoData.effort.spDef = pokemon.DefSpBase;
                    pmInfoData.effort.speed = pokemon.SpeBase;
                    pmInfoData.iv.atk = pokemon.AtkIndiv;
                    pmInfoData.iv.def = pokemon.DefIndiv;
                    pmInfoData.iv.hp = pokemon.HpIndiv;
                    pmInfoData.iv.spAtk = pokemon.AtkSpIndiv;
                    pmInfoData.iv.spDef = pokemon.DefSpIndiv;
                    pmInfoData.iv.speed = pokemon.SpeIndiv;
                    pet.Update();
                    pmList.Add(pet);
                    var gridConfig = new GridConfig();
                    gridConfig.id = pmInfoData.id;
                    gridConfig.grid = pokemon.Grid;
                    team.gridConfig.Add(gridConfig);
                    team.follows.Add(pmInfoData.id);

                    //计算机器人竞技值
                    fight += pet.CalcuBattleCount(team.formation, pokemon.Grid, team.roles, team.titles, team.badges, 0, team, null, null, team.artifacts, 1);
                }
                // Built as in CreateRobots, so an update resets the bot's PvP counters and rank to
                // the row's battleMin.
                var pvpInfo = new PvpInfo()
                {
                    consecutiveWin = 0,
                    dailyBuyCount = 0,
                    lastChangeTime = DateTime.Now,
                    petId = pmList[0].Info.id,
                    rank = data.battleMin,
                    remainCount = 0,
                    score = 0,
                    win = 0
                };

                await DatabaseMysql.ExecuteSQLAsync(sql, sid, pid, fight, JSON.Serialize(team), JSON.Serialize(pmList.Select(e => e.Data).ToList()));
                // Only the key is given to the ranking here. No name, level or icon is sent along
                // with the refreshed PvP entry.
                PRankServer.UpdatePvPRobot(new Pokemon.PlayerInfo { id = robot.id }, pvpInfo);
            }
            Log.Info("finished update robots for server:{0}", sid);
        }

        /// <summary>
        /// Replaces the whole notice list with copies of the incoming data. Notices in state 0 or 1
        /// are then sent to players and set to state 2. Only the incoming SystemNoticeData objects
        /// are changed; the copies already in SystemNotices keep their old state.
        /// </summary>
        void IDataStorageNotify.OnSystemNotices(List<SystemNoticeData> notices)
        {
            PokemonPlayer.SystemNotices = notices.Select(n => new SystemNotice()
            {
                beginTime = n.beginTime,
                content = n.content,
                duration = n.duration,
                endTime = n.endTime,
                id = n.id,
                loop = n.loop,
                state = n.state,
                type = n.type,
            }).ToList();
            var news = notices.Where(s => s.state == 0 || s.state == 1).ToList();
            if (news.Count > 0)
            {
                PokemonPlayer.SendSystemNotice(news);
                foreach (var n in news)
                    n.state = 2;
            }
        }

        /// <summary>
        /// Deducts the plundered money and notifies the target only when that player is online
        /// here. For an offline target nothing is deducted by this method; the case is only logged.
        /// </summary>
        void IDataStorageNotify.OnPlunder(PlayerData player, int money, long target)
        {
            if (PokemonPlayer.HasPlayer(target))
            {
                var targetPlayer = PokemonPlayer.GetPlayer(target);
                var plunder = new Plunder();
                plunder.Enemy = player.info.ToPayerInfo(player.id);
                plunder.Money = money;
                targetPlayer.AddMoney(-money, "被掠夺");
                IGameNotifyProxy.OnPlunder(targetPlayer.Connection, plunder);
            }
            else
                Log.Debug("没有被掠夺的玩家[{0}]", target);
        }

        /// <summary>
        /// The flag is set before the loop, so code that checks _shutDown sees it while players are
        /// being kicked. Null slots in AllPlayers are skipped.
        /// </summary>
        void ICmdLine.ShutDown()
        {
            _shutDown = true;
            foreach (var player in PokemonPlayer.AllPlayers)
            {
                if (player != null)
                {
                    player.KickOut("shut down");
                }
            }
        }
        void ICmdLine.SetConnectionString(string connString)
        {
            DatabaseMysql.Initialize(connString);
        }
        /// <summary>
        /// The account string is replaced only when a test connection succeeds. On failure the
        /// previous value stays in use.
        /// </summary>
        void ICmdLine.SetAccountConnString(string accountConnString)
        {
            if (DatabaseMysql.TestConnection(accountConnString))
                AccountConnString = accountConnString;
        }
        /// <summary>
        /// The PlayerKey is converted to its long form for the online lookup. An online player only
        /// receives a kick notice on the connection here; no player object is removed by this
        /// method.
        /// </summary>
        void ICmdLine.KickOut(int sid, int pid, string reason)
        {
            Log.Info("ICmdLine.KickOut:sid:{0},pid:{1},reason:{2}", sid, pid, reason);
            var k = new PlayerKey(sid, pid);
            var key = (long)k;
            if (PokemonPlayer.HasPlayer(key))
            {
                var p = PokemonPlayer.GetPlayer(key);
                IGameNotifyProxy.OnKickout(p.Connection, reason);
            }
            else
            {
                Log.Warning("ICmdLine.KickOut:player:sid:{0},pid:{1} is off line", sid, pid);
            }
        }
        #endregion

        void ICmdLine.SetIOS(bool ios)
        {
            Log.Info("SetIOS:{0}", ios);
            _isIOS = ios;
        }

        /// <summary>
        /// Takes no action for rank item value notifications.
        /// </summary>
        void IDataStorageNotify.OnUpdatePlayerRankItemValue(int sid, int pid, int type, int value)
        {
        }

        /// <summary>
        /// A new empty dictionary is set before reloading, so entries removed from the source do
        /// not survive a refresh.
        /// </summary>
        void ICmdLine.FreshBeast()
        {
            BeastTask._beastInfo = new Dictionary<int, BeastTaskInfo>();
            BeastTask.LoadBeastTaskData();
        }

        /// <summary>
        /// The raw int is cast to ShopType. Values that match neither shop are logged and change no
        /// state.
        /// </summary>
        void ICmdLine.UpdateShopState(int type, bool state)
        {
            switch ((ShopType)type) {
                case ShopType.神奇商店:
                    _MagicShopState = state;
                    Log.Info("修改神奇商店状态完成,当前状态:{0}", state);
                    break;
                case ShopType.神兽商店:
                    _BeastShopState = state;
                    Log.Info("修改神兽商店状态完成,当前状态:{0}", state);
                    break;
                default:
                    Log.Info("未知的商店类型:{0}", type);
                    break;
            }
        }

        /// <summary>
        /// SetThroneCrosserver checks this field for null and returns early once it is cleared.
        /// </summary>
        void ICmdLine.StopCrossServer()
        {
            CrossServerDataStorage = null;
        }

        /// <summary>
        /// Messages for another cross-server id are dropped. Otherwise the message is converted,
        /// multicast to every player in _players, and added to the message cache, which is filled
        /// after the send.
        /// </summary>
        public void OnSeverChat(PokemonBackend.Message msg, int cid)
        {
            if (cid != Cid)
            {
                Log.Debug("收到不属于当前服务器的跨服消息:{0}", cid);
                return;
            }
            if (msg != null)
            {
                Pokemon.Message pMessage = new Pokemon.Message();
                pMessage.id = msg.id;
                pMessage.sender = PokemonPlayer.ToPokemonPlayerInfo(msg.sender);
                pMessage.content = msg.content;
                pMessage.time = msg.time;
                Pokemon.IGameNotifyProxy.OnMessage(User.Multicast(PokemonPlayer._players.Values.Select(p=>p.ID).ToList()), msg.id, pMessage);
                PokemonPlayer.AddCacheMessage(pMessage);
            }
        }

        /// <summary>
        /// Does nothing while cross-server storage is unset, for example after StopCrossServer.
        /// </summary>
        void ICmdLine.SetThroneCrosserver(bool type)
        {
            if (CrossServerDataStorage == null)
                return;

            Throne._isThroneCrossSever = type;
            Throne.LoadwangsData();
        }

        void ICmdLine.InitThroneCrosserver(int cid, bool init)
        {
            Throne.SetCrossServerThroneInitValue(cid, init);
        }

        /// <summary>
        /// A change whose guid equals Throne._requestguid is ignored. Each change is then merged by
        /// the pair tid and rank: a matching entry is updated in place, otherwise the change is
        /// appended.
        /// </summary>
        public void OnThroneChangeNotify(string guid, List<ThroneInfo> change, int cid)
        {
            if (guid.Equals(Throne._requestguid))
                return;
            if (cid != Cid)
            {
                Log.Debug("收到不属于当前服务器的跨服王座消息:{0}", cid);
                return;
            }
            foreach (var thronechange in change)
            {
                var wang = Throne._CrossServerWangs.FirstOrDefault(e => e.tid == thronechange.tid && e.rank == thronechange.rank);
                if (wang == null)
                    Throne._CrossServerWangs.Add(thronechange);
                else
                    Throne.UpdateThroneInfo(ref wang, thronechange);
            }
        }

        /// <summary>
        /// Only the All mail type is handled; any other type returns without work.
        /// </summary>
        public async void OnNewMail(CrossServerMailType type)
        {
            if (type == CrossServerMailType.All)
            {
                // The count is the number of online players, taken again for each mail. It is
                // decremented per delivery, and the player loop for that mail ends once that many
                // deliveries have been made.
                int count = PokemonPlayer._players.Count;
                var crossmailids = await CrossServerDataStorage.GetCrossServerMailList(Cid, LastCrossMailCut);
                 // LastCrossMailCut is passed to the query and then set to the ID of the last mail
                 // returned. An empty result leaves it unchanged.
                 if (crossmailids.Count != 0)
                       LastCrossMailCut = crossmailids.Last().ID;
                foreach (var dataMail in crossmailids)
                {
                    MailItem item = new MailItem();
                    item = PokemonPlayer.CrossServerMailItemToMailItem(dataMail);
                    // Mails that cannot be converted are skipped but still count toward the cut
                    // set above.
                    if (item == null)
                        continue;
                    count = PokemonPlayer._players.Count;
                    foreach (PokemonPlayer player in PokemonPlayer._players.Values)
                    {
                        //是否符合等级要求
                        if (item.minLevel > player.Info.level)
                            continue;
                        //是否在玩家邮箱里。
                        if (player._mails.Exists(e => e.id == dataMail.id))
                            continue;
                        // The same MailItem object is added to every player who qualifies. Players
                        // below minLevel, or who already hold a mail with that id, are skipped,
                        // and skipped players do not lower count.
                        player._mails.Add(item);

                        if (--count == 0)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Takes no action for elf contest change notifications.
        /// </summary>
        public void OnElfContestChangeNotify(int cid, CrossServerElfInfo change, string guid)
        {
        }

        #region IGameServiceImpl members
        /// <summary>
        /// Each member below passes its arguments to the same-named method on the given player and
        /// returns its result. Differences are noted where they occur.
        /// </summary>
        bool IGameServiceImpl.AddBattleTeam(PokemonPlayer pokemonPlayer, GridConfig config)
        {
            return pokemonPlayer.AddBattleTeam(config);
        }
        Task<LoginResult> IGameServiceImpl.CreateRole(PokemonPlayer pokemonPlayer, string name, int role, int pm)
        {
            return pokemonPlayer.CreateRole(name, role, pm);
        }

        PmInfoData IGameServiceImpl.Evolve(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.Evolve(id);
        }
        bool IGameServiceImpl.SuperEvolve(PokemonPlayer pokemonPlayer, int id,int index)
        {
            // The player method's result is reduced to whether it was non-null.
            return pokemonPlayer.SuperEvolve(id, index)!=null;
        }

        PokemonStats IGameServiceImpl.FreshIv(PokemonPlayer pokemonPlayer, int id, int type, List<int> locked)
        {
            return pokemonPlayer.FreshIv(id, type, locked);
        }

        GetMailItemRet IGameServiceImpl.GetMailItem(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetMailItem(id);
        }

        GetMailItemRet IGameServiceImpl.GetMailItems(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetMailItems();
        }

        Task<List<MailItem>> IGameServiceImpl.GetMails(PokemonPlayer pokemonPlayer)
        {
            // Always requests mails with the flag false.
            return pokemonPlayer.GetMails(false);
        }

        OnhookResult IGameServiceImpl.GetOnhook(PokemonPlayer pokemonPlayer, int item)
        {
            return pokemonPlayer.GetOnhook(item);
        }

        /// <summary>
        /// Logs the player's PID before handing off to the player's own login.
        /// </summary>
        Task<LoginResult> IGameServiceImpl.Login(PokemonPlayer pokemonPlayer)
        {
            Log.Debug("uid: {0}", pokemonPlayer.PID);
            return pokemonPlayer.Login();
        }

        GashaponRet IGameServiceImpl.Gashapon(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.Gashapon(id);
        }
        bool IGameServiceImpl.MasterSkill(PokemonPlayer pokemonPlayer, int pmID, int replacedSkillSlot, int skillID)
        {
            return pokemonPlayer.MasterSkill(pmID, replacedSkillSlot, skillID);
        }
        bool IGameServiceImpl.UseSkillBook(PokemonPlayer pokemonPlayer, int pmID, int replacedSkillSlot, int skillBookID)
        {
            return pokemonPlayer.UseSkillBook(pmID, replacedSkillSlot, skillBookID);
        }

        bool IGameServiceImpl.OffBattleTeam(PokemonPlayer pokemonPlayer, int id, int slot)
        {
            return pokemonPlayer.OffBattleTeam(id, slot);
        }

        OnHookPmStatus IGameServiceImpl.OnhookCatchPm(PokemonPlayer pokemonPlayer, int pmId)
        {
            return pokemonPlayer.OnhookCatchPm(pmId);
        }

        GetMailItemRet IGameServiceImpl.OnhookGetItem(PokemonPlayer pokemonPlayer, Item item)
        {
            return pokemonPlayer.OnhookGetItem(item);
        }

        PokemonStats IGameServiceImpl.PromoteEffort(PokemonPlayer pokemonPlayer, int id, int type, int count)
        {
            return pokemonPlayer.PromoteEffort(id, type, count);
        }

        bool IGameServiceImpl.ReplaceBattleTeam(PokemonPlayer pokemonPlayer, int target, int src)
        {
            return pokemonPlayer.ReplaceBattleTeam(target, src);
        }

        PokemonStats IGameServiceImpl.SaveFreshIv(PokemonPlayer pokemonPlayer)
        {
            // Always passes true to the player's save.
            return pokemonPlayer.SaveFreshIv(true);
        }

        Nature IGameServiceImpl.RefreshCharacter(PokemonPlayer pokemonPlayer, int id)
        {
            // The player method's result is cast to Nature, so no range check is made here.
            return (Nature)pokemonPlayer.RefreshCharacter(id);
        }

        void IGameServiceImpl.SendMessage(PokemonPlayer pokemonPlayer, int channel, string content)
        {
            // Chat is routed to the player's SendBibi with the same channel and content.
            pokemonPlayer.SendBibi(channel, content);
        }

        bool IGameServiceImpl.OpenFollowSlot(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.OpenFollowSlot();
        }

        bool IGameServiceImpl.SetFollow(PokemonPlayer pokemonPlayer, int slot, int id)
        {
            return pokemonPlayer.SetFollow(slot, id);
        }

        bool IGameServiceImpl.SetFormationConfig(PokemonPlayer pokemonPlayer, int formation, List<GridConfig> config)
        {
            return pokemonPlayer.SetFormationConfig(formation, config);
        }

        void IGameServiceImpl.SetIcon(PokemonPlayer pokemonPlayer, string icon)
        {
            pokemonPlayer.SetIcon(icon);
        }

        bool IGameServiceImpl.SetOnhookMap(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.SetOnhookMap(id);
        }

        bool IGameServiceImpl.SwapPmSlot(PokemonPlayer pokemonPlayer, int src, int target)
        {
            return pokemonPlayer.SwapPmSlot(src, target);
        }

        List<PmInfoData> IGameServiceImpl.SortPokemonsBy(PokemonPlayer pokemonPlayer, SortType sortType)
        {
            return pokemonPlayer.SortPokemonsBy(sortType);
        }

        UpgradePmRet IGameServiceImpl.UpgradePm(PokemonPlayer pokemonPlayer, int id, int count)
        {
            return pokemonPlayer.UpgradePm(id, count);
        }

        UpgradePmLoveLvRet IGameServiceImpl.UpgradePmLoveLv(PokemonPlayer pokemonPlayer, int id, List<Item> items)
        {
            return pokemonPlayer.UpgradePmLoveLv(id, items);
        }

        void IGameServiceImpl.UpdatePreBattle(PokemonPlayer pokemonPlayer)
        {
            pokemonPlayer.UpdatePreBattle();
        }

        BattleEndRet IGameServiceImpl.EndBattle(PokemonPlayer pokemonPlayer, int seed, int level, bool win, List<int> pokemons, List<BattleOperation> ops)
        {
            return pokemonPlayer.EndBattle(seed, level, win, pokemons, ops);
        }

        BattleEndRet IGameServiceImpl.EndQuickBattle(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.EndQuickBattle();
        }

        bool IGameServiceImpl.StartEngageWith(PokemonPlayer pokemonPlayer, PlayerKey rival)
        {
            return pokemonPlayer.StartEngageWith(rival);
        }

        Task<BattleEndRet> IGameServiceImpl.EndEngageWith(PokemonPlayer pokemonPlayer, bool win, PlayerKey rival)
        {
            return pokemonPlayer.EndEngageWith(win, rival);
        }

        bool IGameServiceImpl.UpgradeFormation(PokemonPlayer pokemonPlayer, int formation)
        {
            return pokemonPlayer.UpgradeFormation(formation);
        }

        SpecialBattleEndRet IGameServiceImpl.EndSpecialBattle(PokemonPlayer pokemonPlayer, int seed, int level, bool win, List<int> pokemons, List<BattleOperation> ops)
        {
            return pokemonPlayer.EndSpecialBattle(seed, level, win, pokemons, ops);
        }

        bool IGameServiceImpl.BuySpecialCopyCount(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.BuySpecialCopyCount();
        }

        GetMailItemRet IGameServiceImpl.UseItem(PokemonPlayer pokemonPlayer, int id, int count)
        {
            return pokemonPlayer.UseItem(id, count);
        }

        bool IGameServiceImpl.EquipBring(PokemonPlayer pokemonPlayer, int id, int slot, int equip)
        {
            return pokemonPlayer.EquipBring(id, slot, equip);
        }

        void IGameServiceImpl.UnequipBring(PokemonPlayer pokemonPlayer, int id, int slot)
        {
            pokemonPlayer.UnequipBring(id, slot);
        }

        UpgradeBringRet IGameServiceImpl.UpgradeBring(PokemonPlayer pokemonPlayer, int id, int type)
        {
            return pokemonPlayer.UpgradeBring(id, type);
        }
        #endregion
    }
}
