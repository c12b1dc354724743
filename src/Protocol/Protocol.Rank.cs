using System;
using System.Collections.Generic;

namespace Pokemon
{
    /// <summary>
    /// One entry of a ranking: the player, the ranked value and the place (1 = first). Gym rooms
    /// also keep the values a player carried from room to room in points.
    /// </summary>
    public class PlayerRankData
    {
        public PlayerInfo info;
        public int value;
        public int rank;
        public List<int> points = new List<int>();

        public PlayerRankData()
        {
        }

        public PlayerRankData(PlayerInfo info, int value)
        {
            this.info = info;
            this.value = value;
        }

        public PlayerRankData(PlayerInfo info, int value, int rank)
        {
            this.info = info;
            this.value = value;
            this.rank = rank;
        }

        public long playerkey { get { return info == null ? 0 : (long)info.id; } }

        /// <summary>
        /// A copy of points, so the caller can extend it without changing this entry.
        /// </summary>
        public List<int> GetPoints()
        {
            return points == null ? new List<int>() : new List<int>(points);
        }
    }

    /// <summary>
    /// All ranking entries of one player, indexed by rank kind.
    /// </summary>
    public class PlayerRank
    {
        public PlayerInfo info;
        public PlayerRankData[] ranks;

        public PlayerRank()
        {
        }

        /// <summary>
        /// From the player's stored t_player_rank row.
        /// </summary>
        public PlayerRank(PokemonBackend.PlayerRankData data)
        {
            var rank = data.ToPlayerRank();
            info = rank.info;
            ranks = rank.ranks;
        }
    }

    /// <summary>
    /// 竞技场记录 of a player (career or pet arena).
    /// </summary>
    public class PvpInfo
    {
        public int rank;
        public int score;
        public int win;
        public int consecutiveWin;
        public int remainCount;
        public int dailyBuyCount;
        public DateTime lastChangeTime;
        /// <summary>
        /// The creature a player fights with in the pet arena.
        /// </summary>
        public int petId;
    }

    /// <summary>
    /// Both arena records of a player and their summed score.
    /// </summary>
    public class PvpInfoDatas
    {
        public int scores;
        public PvpInfo pvpInfo;
        public PvpInfo petPvpInfo;
    }

    /// <summary>
    /// An arena opponent: its detail and its arena record.
    /// </summary>
    public class PvpCompetitorInfo
    {
        public PlayerDetail player;
        public PvpInfo pvpInfo;
    }

    /// <summary>
    /// 排位赛 season window and the player's own entry (null when not signed up).
    /// </summary>
    public class RankPvPInfo
    {
        public DateTime start;
        public DateTime end;
        public RankPvPMemberInfo myInfo;
    }

    /// <summary>
    /// A ranked PvP member as the client sees it (RankPvPMember.Info).
    /// </summary>
    public class RankPvPMemberInfo
    {
        public int sid;
        public int pid;
        public string name;
        public int area;
        public int dan;
        public int victory;
        public int victoryCount;
        public int battle;
        public int honor;
        public List<int> battles;
    }

    /// <summary>
    /// 仇敌: a player marked as enemy, how often it was plundered today, and its helpers.
    /// </summary>
    public class Rival
    {
        public PlayerInfo Info;
        public List<PmInfoData> HelpPms;
        public string Guild;
        public int AttackCount;
    }
}
