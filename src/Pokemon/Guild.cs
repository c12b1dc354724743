/*
 * Keeps every guild and every known guild membership in two static in-memory maps, loads them from
 * MySQL at startup, and writes changes back through the shared data storage after most operations.
 * Load must run first: it fills Guilds with each guild and its member list, and TotalMembers with
 * every member row, including players with guildId 0 who have no guild. Static helpers create,
 * find and dissolve guilds and register members; instance methods cover joining, leaving,
 * appointments, notices, the event log and guild bosses. A member object is shared by TotalMembers
 * and its guild's _members list, so a change made through either is seen by both. Online players
 * are linked to their member through Player and to their guild through player.Guild, and these
 * links are cleared on removal or dissolution.
 */
using EasyGame;
using Game;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PokemonBackend;

namespace Pokemon
{
    /// <summary>
    /// 公会
    /// </summary>
    public class Guild
    {
        /// <summary>
        /// 公会列表(gid,guild)
        /// </summary>
        public static Dictionary<int, Guild> Guilds = new Dictionary<int, Guild>();

        /// <summary>
        /// 所有成员列表(playerid,member)
        /// </summary>
        public static Dictionary<long, GuildMember> TotalMembers = new Dictionary<long, GuildMember>();

        /// <summary>
        /// 公会基础数据
        /// </summary>
        public GuildInfo info;

        /// <summary>
        /// 成员列表
        /// </summary>
        private List<GuildMember> _members;

        /// <summary>
        /// 公会会长
        /// </summary>
        public string chairmanName;

        /// <summary>
        /// 检查公会名字合法性
        /// </summary>
        /// <param name="nickName"></param>
        /// <param name="player"></param>
        /// <returns></returns>
        public static string CheckName(string nickName, PokemonPlayer player)
        {
            //昵称长度超出上限，包含屏蔽字都视为异常
            if (string.IsNullOrEmpty(nickName) || PokemonPlayer.NameLimit(nickName) || !GameTables.WordFilter.StringTest(nickName))
            {
                // A null or empty name, a name for which NameLimit returns true, or one in which
                // StringTest finds a listed word is replaced by the player's own name.
                nickName = player.Info.name;
            }

            //同名工会后面加数字
            var li = Guilds.Values.Where(g => g.info.name == nickName).ToList();
            // The suffix is the count of guilds already holding that exact name: with two guilds
            // named A, the new name becomes A2. Only exact matches count, and the suffixed name is
            // not checked again.
            if (li.Count == 0)
            {
                return nickName;
            }

            return nickName + li.Count;
        }

        /// <summary>
        /// 加载公会、加载公会成员
        /// </summary>
        /// <returns></returns>
        public static async Task Load()
        {
            #region 公会
            // The server ids are joined into the IN list, so ids 1 and 2 give sid in(1,2); only
            // guilds of the servers in serverIdList are loaded.
            var sidString = String.Join(",", VeldaTec.serverIdList);
            string sql = string.Format("select * from t_guild where sid in({0});", sidString);

            var guilds = await DatabaseMysql.QueryObjectsAsync<PokemonGuildData>(sql);
            foreach (var dbguild in guilds)
            {
                // A guild id already in Guilds is skipped with a warning, so the first loaded row
                // wins.
                if (Guild.Guilds.ContainsKey(dbguild.id))
                {
                    Log.Warning("{0}:contains guild:id:{1}", $"{nameof(Guild)}::{nameof(Load)}", dbguild.id);
                    continue;
                }
                Guild guild = dbguild.ToGuild();
                // _members has to exist before members are added and before GetMember or
                // PlayerLogin run on this guild.
                guild._members = new List<GuildMember>();
                //加载会员
                var list = await DatabaseMysql.QueryObjectsAsync<PokemonGuildMemberData>
                                    ("select * from t_guild_member where guildId=@p0;", guild.info.id);
                foreach (var s in list)
                {
                    // TotalMembers is keyed by long and PlayerKey converts to it implicitly; a
                    // player found in a second guild is logged as an error and kept only in the
                    // first guild loaded.
                    PlayerKey pk = new PlayerKey(s.sid, s.pid);
                    if (Guild.TotalMembers.ContainsKey(pk))
                    {
                        Log.Error("{0}:contains member:sid:{1},pid:{2}", $"{nameof(Guild)}::{nameof(Load)}", pk.sid, pk.pid);
                        continue;
                    }
                    var m = s.ToGuildMember();
                    // Each member's display info is awaited from the rank server one at a time, so
                    // load time grows with the member count.
                    m.playerInfo = await PRankServer.GetPlayerInfo(pk);
                    Guild.TotalMembers.Add(pk, m);
                    guild._members.Add(m);
                }

                //检查并添加会长
                var leader = guild._members.FirstOrDefault(m => m.info.position == GuildPositionType.Leader);
                if (leader != null)
                {
                    guild.chairmanName = leader.playerInfo.name;
                }
                else
                {
                    Log.Error("{0}:Guild[sid:{1},id:{2}] missing chairman", $"{nameof(Guild)}::{nameof(Load)}", dbguild.sid, dbguild.id);
                }

                //过滤玩家攻击排行榜中不存在的玩家信息，保证玩家排名始终在前面
                foreach (var boss in guild.info.boss)
                {
                    // Boss ranking entries whose player id matches no loaded member are dropped,
                    // so rankings only list current members.
                    boss.attackRank = boss.attackRank.Where(r => guild._members.FirstOrDefault(m => (long)m.playerInfo.id == (long)r.info.id) != null).ToList();
                }

                // The guild is registered only after its member list and boss rankings are
                // complete.
                Guild.Guilds.Add(dbguild.id, guild);
            }
            #endregion

            #region 没有工会的玩家
            // Guildless rows are read after all guilds, so a player already claimed by a guild
            // keeps that entry and the guildId 0 row is skipped as a duplicate.
            sql = string.Format("select * from t_guild_member where guildId=0 and sid in({0});", sidString);
            var members = await DatabaseMysql.QueryObjectsAsync<PokemonGuildMemberData>(sql);
            foreach (var s in members)
            {
                var pk = new PlayerKey(s.sid, s.pid);
                if (Guild.TotalMembers.ContainsKey(pk))
                {
                    Log.Error("{0}:contains member:sid:{1},pid:{2}", $"{nameof(Guild)}::{nameof(Load)}", pk.sid, pk.pid);
                    continue;
                }
                var m = s.ToGuildMember();
                m.playerInfo = await PRankServer.GetPlayerInfo(pk);
                // Guildless members live only in TotalMembers; no guild list holds them until
                // AddMember sets a guildId.
                Guild.TotalMembers.Add(pk, m);
            }
            #endregion

        }

        /// <summary>
        /// 保存所有公会
        /// </summary>
        public static void Save()
        {
            // cnt counts guilds whose SaveGuild returned, cnt2 those that threw. SaveGuild catches
            // guild-row errors itself, so only exceptions from member saves reach this catch.
            var cnt = 0;
            var cnt2 = 0;
            foreach (var g in Guilds.Values)
            {
                try
                {
                    g.SaveGuild();
                    ++cnt;
                }
                catch (Exception ex)
                {
                    ++cnt2;
                    Log.Error("{0}\n{1}", ex.Message, ex.StackTrace);
                }
            }
            Log.Info("save guild finished,succeed:{0},failed:{1}", cnt, cnt2);

        }

        /// <summary>
        /// 根据公会id获取
        /// </summary>
        public static Guild GetGuild(int guildId)
        {
            // Id 0 marks a member with no guild, so it returns null without a lookup.
            if (guildId == 0)
            {
                return null;
            }
            Guild guild;
            // TryGetValue leaves guild null when the id is unknown.
            Guilds.TryGetValue(guildId, out guild);
            return guild;
        }

        /// <summary>
        /// 添加公会成员
        /// </summary>
        /// <param name="playerInfo"></param>
        /// <param name="guildId"></param>
        /// <param name="position"></param>
        public static bool AddMember(PlayerInfo playerInfo, int guildId, GuildPositionType position)
        {
            // This overload only changes memory and reports whether a new record was made; writing
            // to storage is left to the caller.
            long playerKey = playerInfo.id;
            GuildMember member;
            // A known player, such as one who left a guild and kept a guildId 0 record, is reused:
            // guild, info and position are overwritten, and false lets the instance overload
            // update the stored row instead of creating one.
            if (TotalMembers.TryGetValue(playerKey, out member))
            {
                member.info.guildId = guildId;
                member.playerInfo = playerInfo;
                member.info.position = position;
                return false;
            }

            // A new member starts with empty per-building item lists, an empty parked-pokemon list
            // and the daily boss allowance from guildBossCount.
            member = new GuildMember();
            member.info = new MemberInfo();
            member.info.bootyBuilding = new List<Item>();
            member.info.bossCount = GameTables.Constant.guildBossCount;
            member.info.goldBuilding = new List<Item>();
            member.info.gemBuilding = new List<Item>();
            member.info.guildId = guildId;
            member.playerInfo = playerInfo;
            member.info.leavePokemon = new List<LeavePokemonInfo>();
            member.info.position = position;

            // The same object is then added to a guild's _members by the callers, so both
            // collections share it.
            TotalMembers[playerKey] = member;

            return true;
        }

        /// <summary>
        /// 【公会每日任务】
        /// </summary>
        public static void ClearMemberDailyContribution()
        {
            // Works on a snapshot array of all members, guildless ones included, and resets only
            // the daily contribution value.
            var members = TotalMembers.Values.ToArray();
            for (int i = 0, imax = members.Length; i < imax; i++)
            {
                members[i].info.dailyContributionValue = 0;
            }
        }

        /// <summary>
        /// 创建公会
        /// </summary>
        public static async Task<Guild> CreateGuild(PokemonPlayer player, int icon, GuildBuildingType buildingType, string name)
        {
            var playerInfo = player.Info;
            Guild guild = new Guild();
            guild.info = new GuildInfo();
            guild.info.id = Game.VeldaTec.DataStorage.NextEntityId();
            // The cast narrows the player's pid to int for the guild record.
            guild.info.pid = (int)player.Key.pid;
            guild.info.sid = player.Key.sid;
            guild.info.level = GameTables.Constant.guildOriginalLevel;
            // The starting buildings depend on the building type the creator picked.
            guild.info.buildingList = GameTables.InitGuildBuilding(buildingType);
            guild.info.gScience = new GuildScienceInfo();
            guild.info.gScience.gSciences = new List<ScienceInfo>();
            guild.info.icon = icon;
            guild.info.applicationList = new List<PlayerInfo>();
            guild.info.notice = "";
            guild.info.name = name;
            guild.info.messageList = new List<Message>();
            guild.info.boss = new List<GuildBossInfo>();
            guild.info.journalList = new List<GuildJournal>();

            //创建
            if (AddMember(playerInfo, guild.info.id, GuildPositionType.Leader))
            {
                guild.chairmanName = playerInfo.name;
            }
            guild.info.createTime = DateTime.Now;

            //更新数据库
            PokemonGuildData dbguild = guild.ToTGuildData();
            Game.VeldaTec.DataStorage.CreatePokemonGuild(dbguild);
            // TotalMembers holds the record AddMember just made or reused, and it is written with
            // the create call in both cases.
            PokemonGuildMemberData dbmember = TotalMembers[playerInfo.id].ToTGuildMember();
            Game.VeldaTec.DataStorage.CreatePolemonGuildMember(dbmember);

            Guilds.Add(guild.info.id, guild);
            // _members is created before PlayerLogin, which looks the creator up in it and would
            // log an error and return early otherwise.
            guild._members = new List<GuildMember>();
            guild._members.Add(TotalMembers[playerInfo.id]);
            guild.PlayerLogin(player);

            player.OpLog("创建公会", EasyGame.JSON.Serialize(new { guildName = guild.info.name }), "");

            return guild;
        }

        /// <summary>
        /// 解散公会
        /// </summary>
        /// <param name="guild"></param>
        public static void DissoveGuild(Guild guild)
        {
            // Every member is set to guildId 0 and stays in TotalMembers as a guildless record;
            // members linked on this server are unlinked and pushed the Default position.
            foreach (var m in guild._members)
            {
                m.info.guildId = 0;
                var player = m.Player;
                if (player != null)
                {
                    m.Player = null;
                    player.Guild = null;
                    player.Connection.OnPositionChange(GuildPositionType.Default);
                }
            }
            // Removal from Guilds follows the member loop, and the storage call receives only the
            // guild id.
            Guilds.Remove(guild.info.id);
            Game.VeldaTec.DataStorage.DissovePokemonGuild(guild.info.id);
        }

        /// <summary>
        /// 公会成员
        /// </summary>
        public List<PlayerKey> MemberList
        {
            get
            {
                // Builds a fresh list of the members' PlayerKey ids on each read.
                return _members.Select(m => m.playerInfo.id).ToList();
            }
        }

        /// <summary>
        /// 总公会建筑度
        /// </summary>
        public int TotalBuildingDegree
        {
            get
            {
                int sum = 0;
                // Sums degree over every building; an empty building list gives 0.
                sum = info.buildingList.Sum(b => b.degree);
                return sum;
            }
        }

        /// <summary>
        /// 添加公会成员
        /// </summary>
        /// <param name="playerInfo"></param>
        /// <param name="title"></param>
        public bool AddMember(PlayerInfo playerInfo, GuildPositionType title)
        {
            long playerKey = playerInfo.id;
            // A new record is created in storage; otherwise the reused record is reset below and
            // updated. In both cases the member joins _members only if not already there.
            if (AddMember(playerInfo, this.info.id, title))
            {
                if (_members.FirstOrDefault(m => m.playerInfo.id == playerKey) == null)
                {
                    _members.Add(TotalMembers[playerKey]);
                }
                var member = TotalMembers[playerKey].ToTGuildMember();
                Game.VeldaTec.DataStorage.CreatePolemonGuildMember(member);
                return true;
            }

            var guildmember = TotalMembers[playerKey];
            // A returning player starts with zero maxContributionValue, the value QuitGuild ranks
            // successors by.
            guildmember.info.maxContributionValue = 0;
            if (_members.FirstOrDefault(m => m.playerInfo.id == playerKey) == null)
            {
                _members.Add(TotalMembers[playerKey]);
            }
            guildmember.Save();
            return false;
        }

        /// <summary>
        /// 移除公会成员
        /// 如果被踢出、退出
        /// </summary>
        /// <param name="playerKey"></param>
        public GuildMember RemoveMember(long playerKey)
        {
            // RemoveAll reports how many entries matched; 0 means the player is not in this guild
            // and nothing else is touched.
            var ret = _members.RemoveAll(m => m.playerInfo.id == playerKey);
            if (ret == 0)
            {
                return null;
            }
            // The record stays in TotalMembers with guildId 0, so a later AddMember reuses it.
            GuildMember member = TotalMembers[playerKey];

            member.info.guildId = 0;
            var player = member.Player;
            if (player != null)
            {
                member.Player = null;
                player.Guild = null;
                player.Connection.OnPositionChange(GuildPositionType.Default);
            }

            var dbmember = member.ToTGuildMember();
            // The stored row is updated rather than deleted and now carries guildId 0, which Load
            // reads back as a guildless player.
            Game.VeldaTec.DataStorage.UpdatePokemonGuildMember(dbmember);
            return member;
        }

        public static GuildMember FindMember(long playerKey)
        {
            GuildMember m;
            // Null for players never registered; guildless players are found, with guildId 0.
            TotalMembers.TryGetValue(playerKey, out m);
            return m;
        }
        /// <summary>
        /// 更新playerinfo
        /// </summary>
        /// <param name="info"></param>
        public static void UpdatePlayerInfo(PlayerInfo info)
        {
            var m = Guild.FindMember(info.id);
            if (m != null)
            {
                // The cached info is replaced whatever guild the member is in, including none.
                m.playerInfo = info;
                //会长的playerinfo如果改变了 要修改chairmanName
                if (m.info.position == GuildPositionType.Leader)
                {
                    // GetGuild returns null for guildId 0, so a Leader record left behind by
                    // dissolution changes nothing here.
                    var g = Guild.GetGuild(m.info.guildId);
                    if (g != null)
                    {
                        g.chairmanName = info.name;
                    }
                }

            }

        }
        /// <summary>
        /// 公会成员
        /// </summary>
        public List<GuildMember> Members
        {
            // Returns the live list, not a copy, so changes made through it affect the guild.
            get { return _members; }
        }

        public GuildMember GetMember(long playerKey)
        {
            // Linear search of _members by player id; null when the player is not in this guild.
            var member = _members.FirstOrDefault(m => m.playerInfo.id == playerKey);
            return member;
        }

        /// <summary>
        /// 获取公会建筑
        /// </summary>
        public GuildBuildingInfo GetGuildBuilding(GuildBuildingType buildingType)
        {
            // The first building of the requested type, or null when the guild has none.
            var building = info.buildingList.FirstOrDefault(b => b.type == buildingType);
            return building;
        }

        /// <summary>
        /// 成员人数
        /// </summary>
        public int MemberCount
        {
            get { return _members.Count; }
        }

        /// <summary>
        /// 获取玩家科技信息
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        public GuildScience GetMemberGuildScience(GuildMember member)
        {
            GuildScience guildScience = new GuildScience();
            // The guild's science list is assigned by reference, so changes through the returned
            // object reach the guild's own data.
            guildScience.gSciences = info.gScience.gSciences;
            guildScience.mSciences = member.info.mScience.mSciences;
            return guildScience;
        }

        /// <summary>
        /// 人数上限
        /// </summary>
        public bool IsOverMemberCountLimit
        {
            get
            {
                //人员上限
                int limit = GameTables.GetGuildMemberLimit(info.buildingList);
                // Uses >=, so a guild exactly at its limit already counts as full: with a limit of
                // 30 and 30 members, approvals fail.
                return MemberCount >= limit;
            }
        }


        /// <summary>
        /// 玩家登录
        /// </summary>
        /// <param name="player"></param>
        public void PlayerLogin(PokemonPlayer player)
        {
            var playerInfo = player.Info;

            // Creation and approval add the member to _members before calling this, so a miss
            // means the player is not in this guild.
            var member = GetMember(playerInfo.id);

            //创建的玩家不是公会成员
            if (member == null)
            {
                Log.Error("未知错误: {0}", $"{nameof(Guild)}.{nameof(PlayerLogin)}");
                return;
            }

            // Links both ways: player.Guild points here and member.Player points back, which the
            // notice, science and competition pushes rely on.
            player.Guild = this;
            member.info.time = DateTime.Now;
            member.playerInfo = playerInfo;
            member.Player = player;
            // The login time and fresh player info are saved right away.
            member.Save();
            // Building degree progress is pushed only while the player's server has that
            // competition open at this moment.
            if (PokemonPlayer.HasOpenCompetition(player.Key.sid, OpenCompetitionType.BuildingDegree, DateTime.Now))
                player.UpdatePlayerOpenCompetionPrgress(OpenCompetitionType.BuildingDegree, TotalBuildingDegree);
        }

        /// <summary>
        /// 玩家登出
        /// </summary>
        /// <param name="player"></param>
        public void PlayerLogoff(PokemonPlayer player)
        {
            // player.Key converts to the long id GetMember expects.
            var member = GetMember(player.Key);
            if (member == null)
            {
                Log.Error("未知错误: {0}", $"{nameof(Guild)}.{nameof(PlayerLogoff)}");
                return;
            }
            // Only the member's Player link is cleared; player.Guild is not touched here.
            member.Player = null;
        }

        /// <summary>
        /// 保存公会数据
        /// </summary>
        public void SaveGuildData()
        {
            try
            {
                // Writes only the guild row and logs any exception with server and guild ids
                // instead of throwing, so callers carry on after a failed save.
                var dbguild = this.ToTGuildData();
                Game.VeldaTec.DataStorage.UpdatePokemonGuild(dbguild);
            }
            catch (Exception ex)
            {
                Log.Error("{0}\n{1}\nsid:{2},gid:{3}", ex.Message, ex.StackTrace, info.sid, info.id);
            }
        }

        /// <summary>
        /// 保存公会数据
        /// </summary>
        public void SaveGuild()
        {
            try
            {
                var dbguild = this.ToTGuildData();
                Game.VeldaTec.DataStorage.UpdatePokemonGuild(dbguild);
            }
            catch (Exception ex)
            {
                Log.Error("{0}\n{1}\nsid:{2},gid:{3}", ex.Message, ex.StackTrace, info.sid, info.id);
            }

            // Members are saved after the guild row, each with its own update; an exception here
            // is not caught inside this method.
            foreach (var member in _members)
            {
                member.Save();
            }
        }

        /// <summary>
        /// 公会日志
        /// </summary>
        /// <param name="type"></param>
        /// <param name="param"></param>
        public void GuildLogger(LogType type, params string[] param)
        {
            try
            {
                var now = DateTime.Now;
                //删除上周日志
                info.journalList.RemoveAll(j => (now - j.time).TotalDays > 7);
                // Newest entries go to the front, so trimming from index 50 removes the oldest.
                info.journalList.Insert(0, new GuildJournal
                {
                    type = (int)type,
                    time = now,
                    pas = param,
                });
                int journalCount = info.journalList.Count;
                // Caps the log at 50 entries: with 53 entries, RemoveRange(50, 3) drops the three
                // oldest.
                if (journalCount > 50)
                {
                    int delta = journalCount - 50;
                    info.journalList.RemoveRange(50, delta);
                }
            }
            catch (Exception ex)
            {
                Log.Error("{0}\n{1}", ex.Message, ex.StackTrace);
            }
        }

#region 操作
        /// <summary>
        /// 申请入会
        /// </summary>
        /// <param name="playerInfo"></param>
        public bool ApplyJoinGuild(PlayerInfo playerInfo)
        {
            long playerKey = playerInfo.id;
            // A second application from the same player is ignored; the method returns true
            // whether or not an entry was added.
            PlayerInfo item = info.applicationList.FirstOrDefault(a => a.id == playerKey);
            //未申请过才添加
            if (item == null)
            {
                info.applicationList.Add(playerInfo);
                int size = info.applicationList.Count;
                // Over the cap the oldest entries at the front are dropped: with a cap of 20 and
                // 21 entries, RemoveRange(0, 1) removes the first application.
                if (info.applicationList.Count > GameTables.Constant.guildApplicationMaxCount)
                {
                    //删除最早的申请
                    info.applicationList.RemoveRange(0, size - GameTables.Constant.guildApplicationMaxCount);
                }
                SaveGuildData();
            }
            return true;
        }

        /// <summary>
        /// 审批入会
        /// </summary>
        /// <param name="key"></param>
        /// <param name="approve"></param>
        /// <param name="approver"></param>
        public async Task<bool> ApproveJoinGuild(PlayerKey key, bool approve, long approver)
        {
            long playerKey = key;
            // The application must still be pending; this index is used for every later removal.
            int index = info.applicationList.FindIndex(r => r.id == playerKey);
            if (index == -1)
            {
                Log.Warning("没有该入会申请:{0}", playerKey);
                return false;
            }

            // A rejection only removes the application and reports success.
            if (!approve)
            {
                info.applicationList.RemoveAt(index);
                SaveGuildData();
                return true;
            }

            // A full guild keeps the application pending and returns false.
            if (IsOverMemberCountLimit)
            {
                //(*@「公会人数已达上限，审批失败」|玩家提示*)
                return false;
            }

            GuildMember member;
            if (TotalMembers.TryGetValue(playerKey, out member))
            {
                // A player already in any guild has the application withdrawn.
                if (member.info.guildId != 0)
                {
                    //已有公会
                    info.applicationList.RemoveAt(index);
                    SaveGuildData();
                    //@「玩家已加入其它公会」|玩家提示
                    return false;
                }
            }

            // Fresh player info is fetched for the member record; if none comes back the
            // application is discarded.
            var playerInfo = await PRankServer.GetPlayerInfo(playerKey);
            if (playerInfo == null)
            {
                info.applicationList.RemoveAt(index);
                SaveGuildData();
                return false;
            }

            // The result is ignored: new and reused records are both added to this guild's list by
            // this call.
            AddMember(playerInfo, GuildPositionType.Members);
            //更新入会玩家信息

            if (PokemonPlayer.HasPlayer(playerKey))
            {
                // Only a player loaded on this server is linked, given quest progress and sent the
                // guild's base info.
                var player = PokemonPlayer.GetPlayer(playerKey);
                this.PlayerLogin(player);
                player.UpdateQuestProgress(QuestCategory.Guild_namount, false, true);
                player.Connection.OnApproveJoinGuild(this.ToGuildBaseInfo());
            }

            // The log entry and the removal of the application both follow the join, and one
            // SaveGuildData writes them.
            GuildLogger(LogType.OnJoinGuild, playerInfo.name);
            info.applicationList.RemoveAt(index);
            SaveGuildData();

            //临时日志
            PokemonPlayer.OpLog(playerKey, "加入公会", EasyGame.JSON.Serialize(new { type = "批准" }), EasyGame.JSON.Serialize(new { guildId = info.id, approver }));
            return true;
        }

        /// <summary>
        /// 退公会
        /// </summary>
        /// <param name="playerKey"></param>
        public void QuitGuild(long playerKey)
        {
            // A player not in this guild is ignored without any log.
            var member = GetMember(playerKey);
            if (member == null)
            {
                return;
            }

            LogType logtype = LogType.OnQuitGuild;
            List<string> logParams = new List<string>();
            logParams.Add(member.playerInfo.name);

            // A leaving leader hands over first: the first Assist found wins, otherwise the other
            // member with the highest maxContributionValue. With no Assist and others at 120 and
            // 80, the one at 120 takes the lead.
            if (member.info.position == GuildPositionType.Leader)
            {
                logtype = LogType.OnDissoveGuild;
                //根据贡献指定下一任公会会长
                var assist = _members.FirstOrDefault(m => m.info.position == GuildPositionType.Assist);
                if (assist == null)
                {
                    // The leaver is excluded here; members with equal values keep list order,
                    // since OrderByDescending is stable.
                    assist = _members.Where(m => m.playerInfo.id != playerKey).OrderByDescending(m => m.info.maxContributionValue).FirstOrDefault();
                }

                //还是没有 公会解散
                if (assist == null)
                {
                    // No one else is left, so the guild is dissolved and the leaver is neither
                    // removed separately nor logged.
                    DissoveGuild(this);
                    return;
                }

                // The successor is promoted, cached as chairman and saved before the old leader is
                // removed.
                assist.info.position = GuildPositionType.Leader;
                chairmanName = assist.playerInfo.name;

                logParams.Add(assist.playerInfo.name);

                assist.Save();

                //助理在线 通知下助理职位变化
                long targetId = assist.playerInfo.id;
                // Only a successor online on this server gets the position push.
                if (PokemonPlayer.HasPlayer(targetId))
                {
                    var targetPlayer = PokemonPlayer.GetPlayer(targetId);
                    targetPlayer.Connection.OnPositionChange(assist.info.position);
                }
            }

            // RemoveMember resets the leaver's guildId, unlinks the player and updates the stored
            // row.
            RemoveMember(playerKey);

            // For a leaving leader the entry carries two names, the leaver and then the successor.
            GuildLogger(logtype, logParams.ToArray());
            SaveGuildData();
            return;
        }

        /// <summary>
        /// 任命职位
        /// </summary>
        /// <param name="playerKey"></param>
        /// <param name="targetKey"></param>
        /// <param name="position"></param>
        public bool Apoint(long playerKey, long targetKey, GuildPositionType position)
        {
            var member = GetMember(playerKey);
            if (member == null)
            {
                return false;
            }

            // Only a Leader or an Assist may appoint; Assists are limited further below.
            if (member.info.position != GuildPositionType.Leader && member.info.position != GuildPositionType.Assist)
            {
                return false;
            }

            var target = GetMember(targetKey);
            if (target == null)
            {
                return false;
            }

            if (member.info.position == GuildPositionType.Assist)
            {
                // An Assist may act only on plain members and may only set Members or Default.
                if (target.info.position == GuildPositionType.Leader || target.info.position == GuildPositionType.Assist)
                {
                    //助理不能修改会长、助理职位
                    return false;
                }

                if (position == GuildPositionType.Leader || position == GuildPositionType.Assist)
                {
                    //助理不能任命会长、助理
                    return false;
                }
            }

            // Default means expulsion: the member is removed first, and the target object is still
            // read afterwards for the log entry naming target and actor.
            if (position == GuildPositionType.Default)
            {
                //开除
                KickOut(targetKey);
                GuildLogger(LogType.OnKickOut, target.playerInfo.name, member.playerInfo.name);
            }
            else if (position == GuildPositionType.Members)
            {
                //解任
                GuildLogger(LogType.OnDischarge, target.playerInfo.name, member.playerInfo.name);
                // Demotion to plain member; the target is saved directly.
                target.info.position = position;
                target.Save();
            }
            else if (position == GuildPositionType.Leader)
            {
                //移交
                member.info.position = GuildPositionType.Members;
                // Only a Leader gets here, since Assists were refused for Leader above; the actor
                // drops to Members, the target becomes Leader and chairmanName follows.
                target.info.position = GuildPositionType.Leader;
                chairmanName = target.playerInfo.name;
                GuildLogger(LogType.OnTransfer, member.playerInfo.name, target.playerInfo.name);
                member.Save();
                target.Save();
                var player = member.Player;
                // The new leader receives no position push here and sees the change through normal
                // data sync. The old leader is told only while attached on this server.
                if (player != null)
                    player.Connection.OnPositionChange(member.info.position);
            }
            else if (position == GuildPositionType.Assist)
            {
                //任命
                target.info.position = position;
                // The log names the target first, then the appointer.
                GuildLogger(LogType.OnAppointment, target.playerInfo.name, member.playerInfo.name);
                target.Save();
            }
            else
            {
                // Any other position value is refused without saving.
                return false;
            }

            // One guild save writes the log entry and any chairman change.
            SaveGuildData();
            return true;
        }

        /// <summary>
        /// 踢出
        /// </summary>
        /// <param name="playerKey"></param>
        public void KickOut(long playerKey)
        {
            // Kicking is plain removal; the caller writes the log entry.
            RemoveMember(playerKey);
        }

        /// <summary>
        /// 留言
        /// </summary>
        /// <param name="playerInfo"></param>
        /// <param name="content"></param>
        public void LeaveMessage(PlayerInfo playerInfo, string content)
        {
            // Newest message goes first.
            info.messageList.Insert(0, new Message
            {
                content = content,
                sender = playerInfo,
                time = DateTime.Now,
            });

            int listmax = 60;
            int listcnt = info.messageList.Count;
            // Keeps the newest 60: with 62 messages RemoveRange(60, 2) drops the two oldest, and
            // at exactly 60 nothing is removed.
            if (listcnt >= listmax)
            {
                int delta = listcnt - listmax;
                info.messageList.RemoveRange(listmax, delta);
            }
            SaveGuildData();
        }

        /// <summary>
        /// 设置公告
        /// </summary>
        /// <param name="notice">公告内容</param>
        public void SetNotice(string notice)
        {
            //相同公告不作修改
            if (notice == info.notice)
            {
                // An unchanged notice is neither pushed nor saved.
                return;
            }

            info.notice = notice;

            //广播给所有成员
            //member的player可能在其它server，无法通知，notice更新调login通知
            foreach (var m in Members)
            {
                if (m.Player != null)
                {
                    m.Player.Connection.OnSetNotice(notice);
                }
            }

            SaveGuildData();
        }

        /// <summary>
        /// 设置宣言
        /// </summary>
        /// <param name="dec">宣言</param>
        public void SetDeclaration(string dec)
        {
            //相同宣言不作修改
            if (dec == info.declaration)
            {
                // Same rule as SetNotice: identical text causes no push and no save.
                return;
            }

            info.declaration = dec;


            //广播给所有成员
            //member的player可能在其它server，无法通知，declaration更新调login通知
            foreach (var m in Members)
            {
                if (m.Player != null)
                {
                    m.Player.Connection.OnSetDeclaration(dec);
                }
            }

            SaveGuildData();
        }

        /// <summary>
        /// 设置公会图标
        /// </summary>
        public void SetIcon(int icon)
        {
            // An unchanged icon skips the save; no member push is made for icon changes.
            if(info.icon == icon)
                return;
                
            info.icon = icon;
            SaveGuildData();
        }

        /// <summary>
        /// 广播工会科技信息
        /// </summary>
        /// <param name="science"></param>
        /// <param name="playerKey"></param>
        public void BroadcastGuildScienceExcept(ScienceInfo science, long playerKey)
        {
            // A snapshot array, so the loop is unaffected if _members changes during the pushes.
            var members = _members.ToArray();
            for (int i = 0, imax = members.Length; i < imax; i++)
            {
                GuildMember m = members[i];
                // The player who caused the change is skipped.
                if (m.playerInfo.id == playerKey)
                {
                    continue;
                }

                var player = m.Player;
                // Needs both a linked player and Online, while notice and declaration pushes check
                // only the link.
                if (player != null && player.Online)
                {
                    player.Connection.OnGuildScience(science);
                }
            }
        }

        /// <summary>
        /// 【冲榜活动】【公会建筑度】
        /// </summary>
        public void UpdateOpenCompetionBuildingDegree()
        {
            // The total is computed once and the same value is pushed to every linked member.
            var sum = TotalBuildingDegree;
            var members = Members.ToArray();
            for (int i = 0, imax = members.Length; i < imax; i++)
            {
                var m = members[i];

                if (m.Player != null)
                    m.Player.UpdatePlayerOpenCompetionPrgress(OpenCompetitionType.BuildingDegree, sum);
            }

        }

        //boss

        /// <summary>
        /// 获取公会boss
        /// </summary>
        /// <param name="playerKey"></param>
        /// <param name="bossId"></param>
        /// <returns></returns>
        public GuildBossInfo GetBossInfo(long playerKey, int bossId)
        {
            // A boss is identified by its opener and bossId together, so the same bossId can be
            // open once per opener.
            var boss = info.boss.FirstOrDefault(b => b.playerInfo.id == playerKey && b.bossId == bossId);
            if (boss != null)
            {
                List<PlayerRankData> rank = boss.attackRank;
                // Every lookup re-sorts the ranking in place, highest value first, and rewrites
                // ranks 1..n: values 30 and 50 become 50 with rank 1 and 30 with rank 2. Anyone
                // holding the list sees the new order.
                rank.Sort((l, r) => r.value.CompareTo(l.value));
                int rankMax = rank.Count;
                for (int r = 0; r < rankMax; r++)
                {
                    rank[r].rank = r + 1;
                }
            }
            return boss;
        }

        /// <summary>
        /// 开启公会boss
        /// </summary>
        /// <param name="player"></param>
        /// <param name="id"></param>
        /// <param name="playerInfo"></param>
        /// <returns></returns>
        public GuildBossInfo OpenGuildBoss(PokemonPlayer player, int id, PlayerInfo playerInfo)
        {
            long playerKey = playerInfo.id;
            var member = GetMember(playerKey);
            //创建者不再是公会成员
            if (member == null)
            {
                return null;
            }

            //公会贡献值大于开启所需贡献值
            var t = GameTables.GetTGuildBoss(id);
            // A boss id missing from the config table ends the request.
            if (t == null)
            {
                return null;
            }
            // The opener's own contribution must cover the cost.
            if (member.info.contributionValue < t.data.cost)
            {
                return null;
            }

            //对应建筑等级大于所需等级
            var building = GetGuildBuilding((GuildBuildingType)t.data.buildType);
            if (building == null)
            {
                return null;
            }

            // The guild's building of the configured type must be at or above the configured
            // level.
            var level = GameTables.GetGuildBuildingLv(building);
            if (level < t.data.buildLevel)
            {
                return null;
            }

            //有这boss
            var boss = GetBossInfo(playerInfo.id, id);
            // An opener can have only one boss with a given id open at a time.
            if (boss != null)
            {
                return null;
            }

            //扣贡献值
            player.SpendGuildContribution(t.data.cost, "开启公会BOSS", false);

            // The opener becomes the first ranking entry, with value 0 and rank 1.
            PlayerRankData data = new PlayerRankData(playerInfo, 0, 1);

            boss = new GuildBossInfo();
            boss.bossId = id;
            boss.playerInfo = playerInfo;
            // bossHpPercent starts empty; EndGuildBoss adds a part at 100 the first time a fight
            // reaches it.
            boss.bossHpPercent = new List<double>();
            boss.attackRank = new List<PlayerRankData>();
            boss.attackRank.Add(data);

            info.boss.Add(boss);

            // The member row and then the guild row are saved once the boss is added.
            member.Save();
            SaveGuildData();

            return boss;
        }
        /// <summary>
        /// 进入公会boss
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pk"></param>
        /// <param name="playerInfo"></param>
        /// <returns></returns>
        public GuildBossInfo EnterGuildBoss(int id, PlayerKey pk, PlayerInfo playerInfo)
        {
            long playerKey = playerInfo.id;
            var member = GetMember(playerKey);
            //成员不存在
            if (member == null)
            {
                return null;
            }

            //次数不足
            if (member.info.bossCount <= 0)
            {
                return null;
            }
            //boss不存在
            var boss = GetBossInfo(pk, id);
            if (boss == null)
            {
                return null;
            }

            //更新攻击排行榜
            List<PlayerRankData> rank = boss.attackRank;
            // A first-time attacker is appended with value 0 and rank Count+1 and the guild is
            // saved; a returning attacker reuses the existing entry.
            var data = rank.FirstOrDefault(r => r.info.id == playerKey);
            if (data == null)
            {
                data = new PlayerRankData(playerInfo, 0, rank.Count + 1);
                rank.Add(data);
                SaveGuildData();
            }

            //扣除免费次数
            member.info.bossCount--;
            member.Save();

            //返回
            return boss;
        }

        /// <summary>
        /// 结束公会boss
        /// attack holds the share of each boss part's HP (100 = all of it) the fight took, at most
        /// what is left. A part starts at 100 when a fight first reaches it. The attacker's value
        /// in the attack ranking grows by the damage.
        /// </summary>
        /// <param name="playerKey"></param>
        /// <param name="pk">boss开启者</param>
        /// <param name="id"></param>
        /// <param name="attack"></param>
        /// <returns></returns>
        public GuildBossInfo EndGuildBoss(long playerKey, PlayerKey pk, int id, List<double> attack)
        {
            var member = GetMember(playerKey);
            if (member == null)
            {
                return null;
            }

            var boss = GetBossInfo(pk, id);
            if (boss == null)
            {
                return null;
            }

            //进入时已加入攻击排行榜
            var data = boss.attackRank.FirstOrDefault(r => r.info.id == playerKey);
            // A member who never entered this boss cannot report damage.
            if (data == null)
            {
                return null;
            }

            double damage = 0;
            for (int i = 0, imax = attack.Count; i < imax; i++)
            {
                // Parts are created in order as the attack list reaches them. With hp [40] and
                // attack [60, 30], part 0 takes min(60, 40) = 40 and drops to 0, part 1 is added
                // at 100 and takes 30 down to 70, so damage is 70.
                if (i == boss.bossHpPercent.Count)
                {
                    boss.bossHpPercent.Add(100);
                }
                // Damage to a part is capped at what remains, so overkill adds nothing.
                double hit = Math.Min(attack[i], boss.bossHpPercent[i]);
                boss.bossHpPercent[i] -= hit;
                damage += hit;
            }
            // The sum is truncated, not rounded: 12.7 adds 12.
            data.value += (int)damage;

            SaveGuildData();
            // Looked up again so the returned ranking is re-sorted with the new value.
            return GetBossInfo(pk, id);
        }

        /// <summary>
        /// 获取公会boss攻击排行
        /// </summary>
        /// <param name="playerKey"></param>
        /// <param name="creator"></param>
        /// <param name="bossId"></param>
        /// <returns></returns>
        public List<PlayerRankData> GetGuildBossRank(long playerKey, long creator, int bossId)
        {
            //排行不是公开信息
            var member = GetMember(playerKey);
            if (member == null)
            {
                return null;
            }

            GuildBossInfo boss = GetBossInfo(creator, bossId);
            if (boss == null)
            {
                return null;
            }

            // Returns the live ranking list, just sorted by GetBossInfo above.
            return boss.attackRank;
        }

        /// <summary>
        /// 获取公会boss信息
        /// </summary>
        /// <returns></returns>
        public List<GuildBossInfo> GetGuildBossList()
        {
            // The live list of all open bosses, not a copy.
            return info.boss;
        }

        /// <summary>
        /// 血量为0后 系统发奖
        /// </summary>
        /// <param name="creator"></param>
        /// <param name="bossId"></param>
        /// <returns></returns>
        public bool SendGuildBossReward(long creator, int bossId)
        {
            GuildBossInfo boss = GetBossInfo(creator, bossId);
            if (boss == null)
            {
                return false;
            }

            // Any part with HP above 0 means the boss is still alive, and nothing is sent.
            for (int i = 0, imax = boss.bossHpPercent.Count; i < imax; i++)
            {
                if (boss.bossHpPercent[i] > 0)
                {
                    return false;
                }
            }
            string mailContent = "公会BOSS";
            string tile = "开启者奖励";

            var t = GameTables.GetTGuildBoss(bossId);
            if (t == null)
            {
                return false;
            }

            List<Item> lootItems = GameTables.GetLootItemsFromTLoot(t.openLoot, PokemonPlayer.rand);

            // Items become type;count pairs joined by |, so items (1,5) and (2,3) give 1;5|2;3.
            var attachment = string.Join("|", lootItems.Select(e => string.Format("{0};{1}", e.type, e.count)));
            PokemonPlayer.SendSystemMail(creator, mailContent, tile, attachment);

            tile = "助攻者奖励";
            // Helpers are the top entries in ranking order without the opener, up to
            // guildBossTopsCount, and each gets its own loot roll.
            var tops = boss.attackRank.Where(r => r.info.id != creator).Take(GameTables.Constant.guildBossTopsCount).ToList();
            for (int i = 0, imax = tops.Count; i < imax; i++)
            {
                var top = tops[i];
                lootItems = GameTables.GetLootItemsFromTLoot(t.helpLoot, PokemonPlayer.rand);
                attachment = string.Join("|", lootItems.Select(e => string.Format("{0};{1}", e.type, e.count)));
                long pid = top.info.id;
                PokemonPlayer.SendSystemMail(pid, mailContent, tile, attachment);
            }

            // The boss is removed only after all mails are sent, then the guild is saved.
            info.boss.Remove(boss);

            SaveGuildData();
            return true;
        }

        /// <summary>
        /// 留守宝可梦
        /// </summary>
        /// <param name="player"></param>
        /// <param name="playerKey"></param>
        /// <param name="attribute"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public LeavePokemonInfo LeavePokemon(PokemonPlayer player, long playerKey, int attribute, int id)
        {
            var member = GetMember(playerKey);
            if (member == null)
            {
                return null;
            }

            //已经留守了
            var daldedor = member.info.leavePokemon.FirstOrDefault(p => p.pokemonId == id);
            if (daldedor != null)
            {
                // A pokemon already parked is returned as is, with no cost charged.
                return daldedor;
            }

            // The attribute selects a building type through the config table.
            var buildingInfo = GameTables.GetTGuildBuildingByAttibute(attribute);
            if (buildingInfo == null)
            {
                return null;
            }

            //检查是否有对应建筑
            var buildingType = (GuildBuildingType)buildingInfo.id;
            var building = GetGuildBuilding(buildingType);
            if (building == null)
            {
                return null;
            }
            // The config row for the guild's actual building supplies the cost; a cost of 0 is
            // refused.
            buildingInfo = GameTables.GetTGuildBuilding(building);
            if (buildingInfo.cost == 0)
            {
                return null;
            }


            //贡献值是否足够
            if (member.info.contributionValue < buildingInfo.cost)
            {
                return null;
            }

            //扣贡献值
            player.SpendGuildContribution(buildingInfo.cost, "公会寄放宝可梦", false);

            // The contribution is spent before the entry is added and the member saved.
            daldedor = new LeavePokemonInfo();
            daldedor.pokemonId = id;
            daldedor.leaveTime = DateTime.Now;
            member.info.leavePokemon.Add(daldedor);
            member.Save();
            return daldedor;
        }

        /// <summary>
        /// 收回宝可梦
        /// </summary>
        /// <param name="playerKey"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public LeavePokemonInfo TakeBackPokemon(long playerKey, int id)
        {
            var member = GetMember(playerKey);
            if (member == null)
            {
                return null;
            }

            // Only the first entry with that pokemon id is removed; null when none is parked.
            int index = member.info.leavePokemon.FindIndex(p => p.pokemonId == id);
            if (index == -1)
            {
                return null;
            }
            var daldedor = member.info.leavePokemon[index];

            member.info.leavePokemon.RemoveAt(index);
            member.Save();
            return daldedor;
        }

#endregion

    }
}
