// Stands in for the game's data storage service (its client library, namespace PokemonBackend):
// the records that the game writes to and reads from the storage.
using System;
using System.Collections.Generic;

namespace PokemonBackend
{
    /// <summary>
    /// A friend request to player (sid, pid) from player (fsid, fpid); t_friend_notices.
    /// </summary>
    public class FriendNoticeData
    {
        public int sid;
        public int pid;
        public int fsid;
        public int fpid;
        public DateTime time;

        public FriendNoticeData() { }
        public FriendNoticeData(int sid, int pid, int fsid, int fpid, DateTime time)
        {
            this.sid = sid; this.pid = pid; this.fsid = fsid; this.fpid = fpid; this.time = time;
        }
    }

    /// <summary>Player (fsid, fpid) is a friend of player (sid, pid); t_friend_relations.</summary>
    public class FriendRelationData
    {
        public int sid;
        public int pid;
        public int fsid;
        public int fpid;

        public FriendRelationData() { }
        public FriendRelationData(int sid, int pid, int fsid, int fpid)
        {
            this.sid = sid; this.pid = pid; this.fsid = fsid; this.fpid = fpid;
        }
    }

    /// <summary>A record of type for player (sid, pid) about player (tsid, tpid), e.g. 1 = assisted.</summary>
    public class Record
    {
        public int type;
        public int sid;
        public int pid;
        public int tsid;
        public int tpid;
        public DateTime time;
        public string content;

        public Record() { }
        public Record(int type, int sid, int pid, int tsid, int tpid, DateTime time, string content)
        {
            this.type = type; this.sid = sid; this.pid = pid; this.tsid = tsid; this.tpid = tpid; this.time = time; this.content = content;
        }
    }

    /// <summary>A stored record (t_record) with the id the storage gave it.</summary>
    public class RecordData : Record
    {
        public int id;
    }

    /// <summary>A row of t_player_pvp.</summary>
    public class PvpInfoData
    {
        public int sid;
        public int pid;
        public int rank;
        public int score;
        public int win;
        public int consecutiveWin;
        public int remainCount;
        public int dailyBuyCount;
        public DateTime lastChangeTime;
    }

    /// <summary>A row of t_player_petpvp.</summary>
    public class PetPvpInfoData : PvpInfoData
    {
        public int petId;
    }

    /// <summary>
    /// A row of t_player_rank: the player's shown info and the rank values v1..v16. It is a
    /// ranking entry too, so a loaded row can stand in a PlayerRank's ranks.
    /// </summary>
    public class PlayerRankData : Pokemon.PlayerRankData
    {
        public Pokemon.MySqlOperationCode operationCode;
        public int sid;
        public int pid;
        public long playerkey;
        public int type;
        public string name;
        public string icon;
        public int gender;
        public int level;
        public int exp;
        public int gem;
        public int money;
        public int recharge;
        public int fight;
        public int n0;
        public int n1;
        public int n2;
        public int v1, v2, v3, v4, v5, v6, v7, v8, v9, v10, v11, v12, v13, v14, v15, v16;
    }

    /// <summary>A row of t_guild; the lists are JSON text.</summary>
    public class PokemonGuildData
    {
        public int id;
        public int sid;
        public string name;
        public int icon;
        public string notice;
        public string declaration;
        public int ownItemCount;
        public string applicationList;
        public string boss;
        public string buildingList;
        public string journalList;
        public string messageList;
        public string gScience;
        public string donate;
    }

    /// <summary>A row of t_guild_member; the lists are JSON text. guildId 0 = in no guild.</summary>
    public class PokemonGuildMemberData
    {
        public int sid;
        public int pid;
        public int guildId;
        public int position;
        public int contributionValue;
        public int maxContributionValue;
        public int dailyContributionValue;
        public int shopBuyCount;
        public int bossCount;
        public string bootyBuilding;
        public string goldBuilding;
        public string gemBuilding;
        public string leavePokemon;
        public string mScience;
        public DateTime time;
        public int isRefreshDonate;
    }

    /// <summary>A mine of the world treasure, a row of t_treasure.</summary>
    public class WordTreasureDB
    {
        public int id;
        public int sid;
        public int tid;
        public string treasureitems;
    }

    /// <summary>A player as other servers see it.</summary>
    public class PlayerInfo : Backend.PlayerInfoData
    {
        public int sid;
        public int pid;
    }

    /// <summary>A cross-server chat message.</summary>
    public class Message
    {
        public int id;
        public PlayerInfo sender;
        public string content;
        public DateTime time;
    }

    /// <summary>A fight of the cross-server elf contest.</summary>
    public class BattleReport
    {
        public int id;
        public PlayerInfo attack;
        public PlayerInfo defend;
        public int repotType;
        public int change;

        public BattleReport() { }
        public BattleReport(int id, PlayerInfo attack, PlayerInfo defend, int repotType, int change)
        {
            this.id = id; this.attack = attack; this.defend = defend; this.repotType = repotType; this.change = change;
        }
    }

    public class CrossServerElfExtra
    {
        public int count;
        public int BuyCount;
        public List<BattleReport> report;
        public DateTime time;
    }

    /// <summary>A player's entry in the cross-server elf contest, with what a fight against it needs.</summary>
    public class CrossServerElfInfo : PlayerBattleData
    {
        public int sid;
        public int pid;
        public int integral;
        public int winCount;
        public CrossServerElfExtra ElfExtra;
    }

    /// <summary>What a fight against an offline player needs; the strings are JSON text.</summary>
    public class PlayerBattleData
    {
        public Backend.PlayerInfoData info;
        public string team;
        public string units;
        public string newEquips;
        public string battleProgress;
        public string home;
    }

    /// <summary>
    /// A cross-server mail (t_cross_mail) to player (sid, pid), or with pid 0 to every player of
    /// group cid from level minLevel; ID and id are both its row id.
    /// </summary>
    public class CrossServerMail
    {
        public int ID;
        public int id;
        public int sid;
        public int pid;
        public string title;
        public string detail;
        public string items;
        public int minLevel;
        public DateTime time;
    }
}

namespace Pokemon
{
    /// <summary>A stored mail as GetMails returns it: content is the mail as JSON.</summary>
    public class MailCache
    {
        public long id;
        public string content;
    }
}
