// Stands in for the game's cross-server data storage service
// (PokemonBackend.IPokemonCrossServerDataStorageProxy): a plain stand-in that keeps the elf
// contest, the throne seats and the chat messages in memory for the life of the process, and
// reads the cross-server mails (t_cross_mail) and the players from the same MariaDB database as
// the data storage.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Backend;
using EasyGame;

namespace PokemonBackend
{
    /// <summary>What the cross-server storage tells the game server.</summary>
    public interface IPokemonCrossServerNotify
    {
        void OnSeverChat(Message msg, int cid);
        void OnElfContestChangeNotify(int cid, CrossServerElfInfo change, string guid);
        void OnThroneChangeNotify(string guid, List<Pokemon.ThroneInfo> change, int cid);
    }

    public class IPokemonCrossServerDataStorageProxy
    {
        public DatabaseInfo databaseInfo { get; private set; }
        IPokemonCrossServerNotify _handler;
        // The service outlives a connect: what it stores is kept for the life of the process.
        static readonly Dictionary<int, List<Pokemon.ThroneInfo>> _thrones = new Dictionary<int, List<Pokemon.ThroneInfo>>();
        static readonly Dictionary<int, List<CrossServerElfInfo>> _elfContests = new Dictionary<int, List<CrossServerElfInfo>>();
        static readonly Dictionary<int, List<Message>> _messages = new Dictionary<int, List<Message>>();

        public IPokemonCrossServerDataStorageProxy(ServiceProxy proxy)
        {
            databaseInfo = DatabaseInfo.Parse(Game.DatabaseMysql.ConnectionString);
            _handler = proxy.NotifyHandler as IPokemonCrossServerNotify;
        }

        /// <summary>Keeps a chat message of group cid and sends it to the game servers.</summary>
        public void AddCacheMessage(Message msg, int cid)
        {
            List<Message> list;
            if (!_messages.TryGetValue(cid, out list))
                _messages[cid] = list = new List<Message>();
            list.Add(msg);
            if (_handler != null)
                _handler.OnSeverChat(msg, cid);
        }

        /// <summary>The chat messages of the cross-server group cid.</summary>
        public Task<List<Message>> GetAllMessage(int cid)
        {
            List<Message> list;
            _messages.TryGetValue(cid, out list);
            return Task.FromResult(list == null ? new List<Message>() : list.ToList());
        }

        /// <summary>The contest entries of group cid; null when the contest has none yet.</summary>
        public Task<List<CrossServerElfInfo>> GetCrossServerElfContest(int cid)
        {
            List<CrossServerElfInfo> list;
            _elfContests.TryGetValue(cid, out list);
            return Task.FromResult(list == null ? null : list.ToList());
        }

        /// <summary>Stores the player's contest entry and, when notify, tells the game servers.</summary>
        public Task UpdateElfContest(int cid, CrossServerElfInfo info, string guid, bool notify)
        {
            List<CrossServerElfInfo> list;
            if (!_elfContests.TryGetValue(cid, out list))
                _elfContests[cid] = list = new List<CrossServerElfInfo>();
            list.RemoveAll(e => e.sid == info.sid && e.pid == info.pid);
            list.Add(info);
            if (notify && _handler != null)
                _handler.OnElfContestChangeNotify(cid, info, guid);
            return Task.CompletedTask;
        }

        /// <summary>The throne seats of group cid; null when none is stored yet.</summary>
        public Task<List<Pokemon.ThroneInfo>> GetCrossServerThrone(int cid)
        {
            List<Pokemon.ThroneInfo> list;
            _thrones.TryGetValue(cid, out list);
            return Task.FromResult(list == null ? null : list.ToList());
        }

        /// <summary>Stores the changed seats (by tid and rank) and tells the game servers.</summary>
        public Task UpdateThrone(int cid, List<Pokemon.ThroneInfo> change, string guid)
        {
            List<Pokemon.ThroneInfo> list;
            if (!_thrones.TryGetValue(cid, out list))
                _thrones[cid] = list = new List<Pokemon.ThroneInfo>();
            foreach (var seat in change)
            {
                list.RemoveAll(e => e.tid == seat.tid && e.rank == seat.rank);
                list.Add(seat);
            }
            if (_handler != null)
                _handler.OnThroneChangeNotify(guid, change, cid);
            return Task.CompletedTask;
        }

        /// <summary>The mails to every player of group cid with an ID above cut, oldest first.</summary>
        public Task<List<CrossServerMail>> GetCrossServerMailList(int cid, long cut)
        {
            return Db.Run(databaseInfo, c => c.Rows<CrossServerMail>("select * from t_cross_mail where cid=@p0 and pid=0 and ID>@p1 order by ID;", cid, cut));
        }

        /// <summary>The mails waiting for single players of server sid.</summary>
        public Task<List<CrossServerMail>> GetMails(int sid)
        {
            return Db.Run(databaseInfo, c => c.Rows<CrossServerMail>("select * from t_cross_mail where sid=@p0 and pid<>0 order by ID;", sid));
        }

        public Task RemoveMails(int sid)
        {
            return Db.Run(databaseInfo, c => c.Exec("delete from t_cross_mail where sid=@p0 and pid<>0;", sid));
        }

        /// <summary>A player of any server, read from the shared database.</summary>
        public Task<PlayerData> QueryCrossServerPlayerData(long key)
        {
            return Game.VeldaTec.DataStorage.LoadPlayer(key);
        }
    }
}
