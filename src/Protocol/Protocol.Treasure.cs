using System;
using System.Collections.Generic;

namespace Pokemon
{
    /// <summary>
    /// 矿洞 (资源战): one mine of a server, ID unique per server, tID the 资源战 row, and the
    /// players collecting in it.
    /// </summary>
    public class Treasure
    {
        public int ID;
        public int tID;
        public List<TreasureItemPlayer> treasureItems = new List<TreasureItemPlayer>();
    }

    /// <summary>
    /// A player's team collecting in a mine. args 1 ends the collection on the next update; a
    /// placeholder entry of a player still fighting for a free pit holds sid + pid in args.
    /// </summary>
    public class TreasureItemPlayer
    {
        public PlayerInfo player;
        public int teamid;
        /// <summary>
        /// The team's creatures: id in type, species in count.
        /// </summary>
        public List<Item> team = new List<Item>();
        public int fight;
        public int args;
        public DateTime StartTime;
        public int RemainSeconds;
        public int ProtectSeconds;
        /// <summary>
        /// Count taken from this pit by the last plunder.
        /// </summary>
        public int lostItem;
    }

    /// <summary>
    /// A player's mine teams, battle reports and revenge list (t_player_storage.treasure).
    /// </summary>
    public class TreasurePlayer
    {
        public List<ThresurePmsTeam> team = new List<ThresurePmsTeam>();
        public List<TreasureBattleReport> reports = new List<TreasureBattleReport>();
        public List<TreasureRevenge> revenges = new List<TreasureRevenge>();
    }

    /// <summary>
    /// One mine team: its creatures, the mine it holds (treasureId, 0 = idle) and its last
    /// attack time.
    /// </summary>
    public class ThresurePmsTeam
    {
        public int teamId;
        public bool isUnlock;
        public List<int> pmsId = new List<int>();
        public int treasureId;
        public DateTime lastHarry;
    }

    /// <summary>
    /// 战报: the two sides, what happened (repotType; 3 = defence won) and the reward still to
    /// collect.
    /// </summary>
    public class TreasureBattleReport
    {
        public int id;
        public PlayerInfo player;
        public PlayerInfo rival;
        public int repotType;
        public Item reward;
        public DateTime time;

        public TreasureBattleReport()
        {
        }

        public TreasureBattleReport(int id, PlayerInfo player, PlayerInfo rival, int repotType, Item reward, DateTime time)
        {
            this.id = id;
            this.player = player;
            this.rival = rival;
            this.repotType = repotType;
            this.reward = reward;
            this.time = time;
        }
    }

    /// <summary>
    /// 复仇: a player who took one of this player's mines.
    /// </summary>
    public class TreasureRevenge
    {
        public PlayerInfo Rival;
    }

    public class TreasureEndRet
    {
        public Treasure data;
        public Item get;
    }

    /// <summary>
    /// A player's throne data: challenges left today, challenges bought, and a team per throne.
    /// </summary>
    public class ThroneDB
    {
        public int throneCount;
        public int buyThroneCount;
        public List<ThronePmsTeam> pms = new List<ThronePmsTeam>();
    }

    /// <summary>
    /// The team a player set for one throne; in GetThroneRank, the player's place on it.
    /// </summary>
    public class ThronePmsTeam
    {
        public int throneId;
        public List<int> pmsId = new List<int>();
        public int rank;
    }

    /// <summary>
    /// One throne seat (tid, rank) and the player holding it (id 0 = the table's robot), with the
    /// stored data needed to show and fight that player on any server.
    /// </summary>
    public class ThroneInfo
    {
        public int tid;
        public int rank;
        public Game.PlayerKey id;
        public Backend.PlayerInfoData info;
        public string team;
        public string units;
        public string newEquips;
        public string battleProgress;
        public string home;
        public string throne;
    }

    /// <summary>
    /// One throne's seats in rank order, null where a robot sits.
    /// </summary>
    public class ThroneRet
    {
        public int id;
        public List<PlayerDetail> PlayerData = new List<PlayerDetail>();
    }

    public class ThroneDataRet
    {
        public List<ThroneRet> throneInfo = new List<ThroneRet>();
        public ThroneDB player;
    }
}
