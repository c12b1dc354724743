using System;

namespace Game
{
    /// <summary>
    /// A player's server id and player id. As a long, sid is in the high 32 bits and pid in the
    /// low 32 bits; 0 means no player.
    /// </summary>
    public struct PlayerKey : IEquatable<PlayerKey>
    {
        public int sid;
        public int pid;

        public PlayerKey(int sid, int pid)
        {
            this.sid = sid;
            this.pid = pid;
        }

        public PlayerKey(long key)
        {
            sid = (int)(key >> 32);
            pid = (int)key;
        }

        public static implicit operator long(PlayerKey key)
        {
            return ((long)key.sid << 32) | (uint)key.pid;
        }

        public bool Equals(PlayerKey other)
        {
            return sid == other.sid && pid == other.pid;
        }

        public override bool Equals(object obj)
        {
            return obj is PlayerKey && Equals((PlayerKey)obj);
        }

        public override int GetHashCode()
        {
            return ((long)this).GetHashCode();
        }

        public override string ToString()
        {
            return sid + ":" + pid;
        }
    }
}
