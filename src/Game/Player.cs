namespace Game
{
    /// <summary>
    /// A signed-in player: the framework user of session id `id`, keyed by its PlayerKey.
    /// </summary>
    public class Player : Backend.User
    {
        public Player(int id, long pk)
            : base(id)
        {
            Key = new PlayerKey(pk);
        }

        public PlayerKey Key { get; protected set; }

        /// <summary>The player as stored: info and the extra blobs by key.</summary>
        public Backend.PlayerData data;

        public int SID { get { return Key.sid; } }

        public int PID { get { return Key.pid; } }

        public void ConsumeLog(int operation, int moneyType, int spent, string get)
        {
            VeldaTec.ConsumeLog(Key, operation, moneyType, spent, get);
        }
    }
}
