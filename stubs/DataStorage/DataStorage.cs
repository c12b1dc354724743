// Stands in for the game's data storage service (PokemonBackend.IPokemonDataStorageProxy): a
// plain stand-in that keeps players, mails, friends, records, guilds, ranks and the server-wide
// data in the tables of the MariaDB database the server uses (src/Data/schema.sql).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Backend;
using EasyGame;
using MySqlConnector;

namespace PokemonBackend
{
    public class IPokemonDataStorageProxy
    {
        public DatabaseInfo databaseInfo { get; private set; }
        IDataStorageNotify _handler;
        int _entityId;

        public IPokemonDataStorageProxy(ServiceProxy proxy)
        {
            databaseInfo = DatabaseInfo.Parse(Game.DatabaseMysql.ConnectionString);
            _handler = proxy.NotifyHandler as IDataStorageNotify;
        }

        Task<T> Run<T>(Func<MySqlConnection, Task<T>> work) { return Db.Run(databaseInfo, work); }
        Task Run(Func<MySqlConnection, Task> work) { return Db.Run(databaseInfo, work); }

        #region players
        public Task CreatePlayer(long key, PlayerInfoData info, Dictionary<string, string> extra)
        {
            return UpdatePlayerData(key, info, extra ?? new Dictionary<string, string>());
        }

        /// <summary>Writes info to t_player and the extra keys to the same-named t_player_storage columns; null parts stay.</summary>
        public Task UpdatePlayerData(long key, PlayerInfoData info, Dictionary<string, string> extra)
        {
            var k = new Game.PlayerKey(key);
            var id = new[] { new KeyValuePair<string, object>("sid", k.sid), new KeyValuePair<string, object>("pid", k.pid) };
            return Run(async c =>
            {
                if (info != null)
                    await c.Save("t_player", id.Concat(Db.Fields(info)));
                if (extra != null)
                    await c.Save("t_player_storage", id.Concat(extra.Select(e => new KeyValuePair<string, object>(e.Key, e.Value))));
            });
        }

        /// <summary>The player with every t_player_storage column in extra; null when there is none.</summary>
        public Task<PlayerData> LoadPlayer(long key)
        {
            return Run(c => Load(c, key, null));
        }

        /// <summary>The player with only the given t_player_storage columns in extra; null when there is none.</summary>
        public Task<PlayerData> QueryPlayer(long key, params string[] fields)
        {
            return Run(c => Load(c, key, fields ?? new string[0]));
        }

        static async Task<PlayerData> Load(MySqlConnection c, long key, string[] fields)
        {
            var k = new Game.PlayerKey(key);
            var info = await c.Rows<PlayerInfoData>("select * from t_player where sid=@p0 and pid=@p1;", k.sid, k.pid);
            if (info.Count == 0)
                return null;
            var data = new PlayerData { id = new Game.PlayerKey(key), info = info[0], extra = new Dictionary<string, string>() };
            if (fields != null && fields.Length == 0)
                return data;
            var row = (await c.Rows("select * from t_player_storage where sid=@p0 and pid=@p1;", k.sid, k.pid)).FirstOrDefault()
                ?? new Dictionary<string, object>();
            foreach (var f in fields ?? row.Keys.Where(f => f != "sid" && f != "pid").ToArray())
            {
                object v;
                row.TryGetValue(f, out v);
                data.extra[f] = v == null ? null : Convert.ToString(v);
            }
            return data;
        }

        /// <summary>Writes one rank value (type = column v1..v16) and the player's shown info to t_player_rank.</summary>
        public Task UpdatePlayerRankValue(long key, int type, int value)
        {
            var k = new Game.PlayerKey(key);
            return Run(c => c.Exec(string.Format(
                "insert into t_player_rank(sid,pid,playerkey,v{0}) values(@p0,@p1,@p2,@p3) on duplicate key update v{0}=@p3;" +
                "update t_player_rank r join t_player p on p.sid=r.sid and p.pid=r.pid set r.name=p.name,r.icon=p.icon,r.gender=p.gender," +
                "r.level=p.level,r.exp=p.exp,r.gem=p.gem,r.money=p.money,r.recharge=p.recharge,r.fight=p.fight,r.n0=p.n0,r.n1=p.n1,r.n2=p.n2 " +
                "where r.sid=@p0 and r.pid=@p1;", type), k.sid, k.pid, key, value));
        }

        /// <summary>Takes money, at most what the target has, from the target's stored gold and tells the game who plundered whom and how much was taken.</summary>
        public async Task Plunder(long player, int money, long target)
        {
            var t = new Game.PlayerKey(target);
            int taken = 0;
            var data = await Run(async c =>
            {
                var stored = await c.Rows<PlayerInfoData>("select * from t_player where sid=@p0 and pid=@p1;", t.sid, t.pid);
                taken = stored.Count == 0 ? 0 : Math.Min(money, Math.Max(stored[0].money, 0));
                await c.Exec("update t_player set money=greatest(money-@p2,0) where sid=@p0 and pid=@p1;", t.sid, t.pid, taken);
                return await Load(c, player, new string[0]);
            });
            if (data != null && _handler != null)
                _handler.OnPlunder(data, taken, target);
        }
        #endregion

        #region mails
        public Task SendMail(long receiver, string sender, string title, string detail, string items)
        {
            var k = new Game.PlayerKey(receiver);
            return Run(c => c.Exec("insert into t_mail(sid,pid,sender,title,detail,items,time) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6);",
                k.sid, k.pid, sender, title, detail, items, DateTime.UtcNow));
        }

        /// <summary>Stores a mail whose whole content (JSON) the sender made.</summary>
        public Task SendMailAsync(long receiver, string sender, string content, string items)
        {
            var k = new Game.PlayerKey(receiver);
            return Run(c => c.Exec("insert into t_mail(sid,pid,sender,items,content,time) values(@p0,@p1,@p2,@p3,@p4,@p5);",
                k.sid, k.pid, sender, items, content, DateTime.UtcNow));
        }

        public Task<List<MailData>> LoadPlayerMails(long key)
        {
            var k = new Game.PlayerKey(key);
            return Run(c => c.Rows<MailData>("select * from t_mail where sid=@p0 and pid=@p1 order by id;", k.sid, k.pid));
        }

        /// <summary>
        /// The player's mails as JSON with the mail id set: a sent content as it came, else a
        /// MailItem of the stored sender, title, detail and items.
        /// </summary>
        public async Task<List<Pokemon.MailCache>> GetMails(long key)
        {
            var k = new Game.PlayerKey(key);
            var rows = await Run(c => c.Rows("select * from t_mail where sid=@p0 and pid=@p1 order by id;", k.sid, k.pid));
            var mails = new List<Pokemon.MailCache>();
            foreach (var row in rows)
            {
                var m = Db.Map<MailData>(row);
                var content = row["content"] as string;
                if (content == null)
                {
                    var items = string.IsNullOrEmpty(m.items) ? null : Pokemon.ExtMethods.ToItemList(m.items, Pokemon.GameTables.itemSeparator1, Pokemon.GameTables.itemSeparator2);
                    content = JSON.Serialize(new Pokemon.MailItem(m.id, m.sender, m.title, m.detail, items, m.time));
                }
                else
                {
                    var json = JsonNode.Parse(content);
                    json["id"] = m.id;
                    content = json.ToJsonString();
                }
                mails.Add(new Pokemon.MailCache { id = m.id, content = content });
            }
            return mails;
        }

        public async Task DeleteMail(long key, long id, bool notify)
        {
            var k = new Game.PlayerKey(key);
            await Run(c => c.Exec("delete from t_mail where sid=@p0 and pid=@p1 and id=@p2;", k.sid, k.pid, id));
            if (notify && _handler != null)
                _handler.OnPlayerMail(key);
        }

        public Task DeleteMails(long key, List<long> ids)
        {
            var k = new Game.PlayerKey(key);
            var args = new object[] { k.sid, k.pid }.Concat(ids.Cast<object>()).ToArray();
            return Run(c => c.Exec("delete from t_mail where sid=@p0 and pid=@p1 and id in(" + Db.List(2, ids.Count) + ");", args));
        }
        #endregion

        #region friends
        public Task<List<FriendNoticeData>> LoadFriendNotices(long key)
        {
            var k = new Game.PlayerKey(key);
            return Run(c => c.Rows<FriendNoticeData>("select * from t_friend_notices where sid=@p0 and pid=@p1 order by time;", k.sid, k.pid));
        }

        public Task AddFriendNotice(FriendNoticeData notice)
        {
            return Run(c => c.Save("t_friend_notices", Db.Fields(notice)));
        }

        public Task DeleteFriendNotice(long key, long fkey)
        {
            var k = new Game.PlayerKey(key);
            var f = new Game.PlayerKey(fkey);
            return Run(c => c.Exec("delete from t_friend_notices where sid=@p0 and pid=@p1 and fsid=@p2 and fpid=@p3;", k.sid, k.pid, f.sid, f.pid));
        }

        public Task<List<FriendRelationData>> LoadFriendRelations(long key)
        {
            var k = new Game.PlayerKey(key);
            return Run(c => c.Rows<FriendRelationData>("select * from t_friend_relations where sid=@p0 and pid=@p1;", k.sid, k.pid));
        }

        public Task AddFriendRelation(FriendRelationData relation)
        {
            return Run(c => c.Save("t_friend_relations", Db.Fields(relation)));
        }

        public Task DeleteFriendRelation(long key, long fkey)
        {
            var k = new Game.PlayerKey(key);
            var f = new Game.PlayerKey(fkey);
            return Run(c => c.Exec("delete from t_friend_relations where sid=@p0 and pid=@p1 and fsid=@p2 and fpid=@p3;", k.sid, k.pid, f.sid, f.pid));
        }
        #endregion

        #region records
        public Task AddRecord(Record record)
        {
            return Run(c => c.Exec("insert into t_record(type,sid,pid,tsid,tpid,time,content) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6);",
                record.type, record.sid, record.pid, record.tsid, record.tpid, record.time, record.content));
        }

        /// <summary>The player's records of the type, oldest first.</summary>
        public Task<List<RecordData>> LoadRecords(long key, int type)
        {
            var k = new Game.PlayerKey(key);
            return Run(c => c.Rows<RecordData>("select * from t_record where sid=@p0 and pid=@p1 and type=@p2 order by id;", k.sid, k.pid, type));
        }

        public Task DeleteRecords(int[] ids)
        {
            return Run(c => c.Exec("delete from t_record where id in(" + Db.List(0, ids.Length) + ");", ids.Cast<object>().ToArray()));
        }
        #endregion

        #region guilds
        /// <summary>A new guild id, one above every stored one.</summary>
        public int NextEntityId()
        {
            lock (this)
            {
                if (_entityId == 0)
                    _entityId = Run(async c => Convert.ToInt32((await c.Rows("select ifnull(max(id),0) id from t_guild;"))[0]["id"])).Result;
                return ++_entityId;
            }
        }

        public Task CreatePokemonGuild(PokemonGuildData guild) { return UpdatePokemonGuild(guild); }

        public Task UpdatePokemonGuild(PokemonGuildData guild)
        {
            return Run(c => c.Save("t_guild", Db.Fields(guild)));
        }

        /// <summary>Deletes the guild; its members stay stored without a guild.</summary>
        public Task DissovePokemonGuild(int id)
        {
            return Run(c => c.Exec("delete from t_guild where id=@p0;update t_guild_member set guildId=0 where guildId=@p0;", id));
        }

        public Task CreatePolemonGuildMember(PokemonGuildMemberData member) { return UpdatePokemonGuildMember(member); }

        public Task UpdatePokemonGuildMember(PokemonGuildMemberData member)
        {
            return Run(c => c.Save("t_guild_member", Db.Fields(member)));
        }
        #endregion

        #region pvp, tasks and server-wide data
        public Task CreatePokemonPvPInfo(PvpInfoData data) { return Run(c => c.Save("t_player_pvp", Db.Fields(data))); }
        public Task UpdatePokemonPvPInfo(long key, PvpInfoData data) { return CreatePokemonPvPInfo(data); }
        public Task CreatePokemonPetPvPInfo(PetPvpInfoData data) { return Run(c => c.Save("t_player_petpvp", Db.Fields(data))); }
        public Task UpdatePokemonPetPvPInfo(long key, PetPvpInfoData data) { return CreatePokemonPetPvPInfo(data); }

        public Task CreatePokemonElfTask(int sid, int taskID, string pmids, DateTime lastTime)
        {
            return UpdatePokemonElfTask(sid, taskID, pmids, lastTime);
        }

        public Task UpdatePokemonElfTask(int sid, int taskID, string pmids, DateTime lastTime)
        {
            return Run(c => c.Exec("insert into t_elf_task(sid,taskID,pmids,lastTime) values(@p0,@p1,@p2,@p3) on duplicate key update pmids=@p2,lastTime=@p3;",
                sid, taskID, pmids, lastTime));
        }

        public Task CreatePokemonBeastData(int sid, int week, string item, DateTime lastTime, int taskWeek)
        {
            return UpdatePokemonBeastData(sid, week, item, lastTime, taskWeek);
        }

        public Task UpdatePokemonBeastData(int sid, int week, string item, DateTime lastTime, int taskWeek)
        {
            return Run(c => c.Exec("insert into t_beast_task(sid,week,item,lastTime,taskWeek) values(@p0,@p1,@p2,@p3,@p4) on duplicate key update week=@p1,item=@p2,lastTime=@p3,taskWeek=@p4;",
                sid, week, item, lastTime, taskWeek));
        }

        public Task CreatePokemonLevelData(int sid, int pid, int level, string pmids, int fightValue)
        {
            return UpdatePokemonLevelData(sid, pid, level, fightValue, pmids);
        }

        public Task UpdatePokemonLevelData(int sid, int pid, int level, int fightValue, string pmids)
        {
            return Run(c => c.Exec("insert into t_bestlevel(sid,pid,level,fightValue,pmids) values(@p0,@p1,@p2,@p3,@p4) on duplicate key update pid=@p1,level=@p2,fightValue=@p3,pmids=@p4;",
                sid, pid, level, fightValue, pmids));
        }

        public Task SaveWorldTreasure(WordTreasureDB data)
        {
            return Run(c => c.Save("t_treasure", Db.Fields(data)));
        }

        /// <summary>Sends the game the system notices of its servers, then stores the states it set.</summary>
        public async Task LoadSystemNoticesIn(int[] sids)
        {
            var notices = await Run(c => c.Rows<Pokemon.SystemNoticeData>("select * from t_system_notice where sid in(" + Db.List(0, sids.Length) + ");", sids.Cast<object>().ToArray()));
            if (_handler == null)
                return;
            var states = notices.ToDictionary(n => n, n => n.state);
            _handler.OnSystemNotices(notices);
            foreach (var n in notices.Where(n => n.state != states[n]))
                await Run(c => c.Exec("update t_system_notice set state=@p0 where id=@p1;", n.state, n.id));
        }
        #endregion
    }

    /// <summary>Reads what a fight against a player who is not online needs.</summary>
    public static class PRemoteQuery
    {
        public static async Task<PlayerBattleData> QueryPlayerBattleInfo(int sid, int pid)
        {
            var data = await Game.VeldaTec.DataStorage.QueryPlayer(new Game.PlayerKey(sid, pid), "team", "units", "newEquips", "battleProgress", "home");
            if (data == null)
                return null;
            return new PlayerBattleData
            {
                info = data.info,
                team = data.extra["team"],
                units = data.extra["units"],
                newEquips = data.extra["newEquips"],
                battleProgress = data.extra["battleProgress"],
                home = data.extra["home"],
            };
        }
    }
}
