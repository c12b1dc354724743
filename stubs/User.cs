// Stand-in for the framework's user class Backend.User (the signed-in user of a client
// connection), which no registry serves. The game's Game.Player derives from it.
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;

namespace Backend
{
    public class User
    {
        // The users attached to a connection, by ID. Touched on the service context only.
        static readonly Dictionary<int, User> online = new Dictionary<int, User>();

        public User(int id)
        {
            ID = id;
            Connection = new Connection(new Connection[0]);
        }

        /// <summary>The user id (uid) of the session the user signed in on.</summary>
        public int ID { get; private set; }

        /// <summary>The user's client connection; a connection to no one while none is attached.</summary>
        public Connection Connection { get; private set; }

        /// <summary>Raised on the service context when the attached connection closes.</summary>
        public event Action OnDisconnect;

        public static int UserCount { get { return online.Count; } }

        public static IEnumerable<int> AllUserIds { get { return online.Keys; } }

        /// <summary>One connection that sends each frame to every online user of ids.</summary>
        public static Connection Multicast(List<int> ids)
        {
            return new Connection(ids.Where(online.ContainsKey).Select(id => online[id].Connection).ToList());
        }

        /// <summary>The user signs in again under session id uid.</summary>
        public void Reconnect(int uid)
        {
            User u;
            if (online.TryGetValue(ID, out u) && u == this) online.Remove(ID);
            ID = uid;
        }

        /// <summary>
        /// Saves what changed; the framework user keeps no data of its own, players override it.
        /// </summary>
        public virtual void Update(bool info = false, params string[] extra)
        {
        }

        /// <summary>Closes the user's connection.</summary>
        public void KickOut(string reason)
        {
            Log.Info("user {0} kicked out: {1}", ID, reason);
            Connection.Close();
        }

        /// <summary>The user's connection from now on; one the user had before is closed.</summary>
        internal void Attach(Connection connection)
        {
            if (Connection != connection) Connection.Close();
            Connection = connection;
            online[ID] = this;
        }

        internal void Detach(Connection connection)
        {
            if (Connection != connection) return;
            User u;
            if (online.TryGetValue(ID, out u) && u == this) online.Remove(ID);
            Connection = new Connection(new Connection[0]);
            if (OnDisconnect != null) OnDisconnect();
        }
    }
}
