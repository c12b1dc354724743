using System;
using System.Collections.Generic;
using EasyGame;

namespace Pokemon
{
    /// <summary>
    /// 邮件. Stored mail reaches the server as the JSON text of a MailItem (MailCache.content).
    /// </summary>
    public class MailItem
    {
        public long id;
        public string sender;
        public string title;
        public string detail;
        public List<Item> items;
        public DateTime createAt;
        /// <summary>
        /// When the player first fetched it; DateTime.MinValue while unread.
        /// </summary>
        public DateTime readAt;
        /// <summary>
        /// Lowest player level that receives a cross-server mail.
        /// </summary>
        public int minLevel;

        public MailItem()
        {
        }

        public MailItem(long id, string sender, string title, string detail, List<Item> items, DateTime createAt)
        {
            this.id = id;
            this.sender = sender;
            this.title = title;
            this.detail = detail;
            this.items = items;
            this.createAt = createAt;
        }

        public static MailItem FromJson(string json)
        {
            return JSON.Parse<MailItem>(json);
        }
    }

    /// <summary>
    /// 聊天消息: channel or guild id, sender, text and time; type 1 marks a guild donation.
    /// </summary>
    public class Message
    {
        public int id;
        public PlayerInfo sender;
        public string content;
        public DateTime time;
        public int type;
    }

    /// <summary>
    /// 系统公告 as the data storage delivers it (t_system_notice); state 0 and 1 are not yet sent,
    /// 2 is sent.
    /// </summary>
    public class SystemNoticeData
    {
        public int id;
        public int type;
        public string content;
        public DateTime beginTime;
        public DateTime endTime;
        public int duration;
        public int loop;
        public int state;
    }

    /// <summary>
    /// 全服首冲团购: recharge count of the server and the pids that recharged today.
    /// </summary>
    public class SFirstGroupon
    {
        public int recharge;
        public List<int> pids = new List<int>();
    }

    /// <summary>
    /// Server-wide activity state sent with the login reply.
    /// </summary>
    public class SystemEventData
    {
        public SFirstGroupon firstGroupon;
    }

    /// <summary>
    /// 地图上的其他玩家.
    /// </summary>
    public class MapPlayer
    {
        public PlayerInfo info;
        public List<PmInfoData> follow;
    }

    /// <summary>
    /// Where the player is on the world map and where it is moving to (devious -1 = staying).
    /// </summary>
    public class MapRecord
    {
        public int location;
        public int devious;
        public DateTime startTime;
    }

    /// <summary>
    /// Map position sent to the client: remainTime and totalTime are seconds, -1 while staying.
    /// </summary>
    public class MapRecordRet
    {
        public int location;
        public int devious;
        public int remainTime;
        public int totalTime;
    }

    /// <summary>
    /// One cube of the mining board: its table id, its state and the item it holds.
    /// </summary>
    public class MiningCube
    {
        public int id;
        public MiningState state;
        public Item item;
    }

    /// <summary>
    /// A timed dig in progress at (hang, lie), started at time.
    /// </summary>
    public class MiningDig
    {
        public int hang;
        public int lie;
        public DateTime time;
    }

    /// <summary>
    /// An occupied cube whose item can be collected later (PickOccupyMining by id).
    /// </summary>
    public class MiningOccupy
    {
        public int id;
        public int cubeId;
        public int hang;
        public int lie;
        public int lv;
        public Item item;
        public DateTime time;
    }

    /// <summary>
    /// 挖矿: the board and the player's mining state.
    /// </summary>
    public class MiningInfo
    {
        public int lv;
        public int maxLv;
        public int tansuoli;
        public DateTime last;
        public List<MiningCube> cubes;
        public List<MiningDig> dig;
        public List<MiningOccupy> occupy;
    }

    public class StartAutoDig
    {
        public bool result;
        public int count;
        public DateTime startTime;
    }

    /// <summary>
    /// 家园: level, furniture owned (placed != 0 when set in the home), search count and the
    /// home gashapon.
    /// </summary>
    public class MyHomeInfo
    {
        public int level;
        public int search;
        public List<FurnitureInfoData> furnitures = new List<FurnitureInfoData>();
        public List<GashaponInfo> fgashapon;

        /// <summary>
        /// The home as a player detail shows it.
        /// </summary>
        public MyHomeInfo HomeInfo
        {
            get { return this; }
        }
    }

    public class UpgradeHomeRet
    {
        public int level;
        public List<Item> cost;
    }

    public class UpMakeFurnitureRet
    {
        public List<Item> cost;
        public FurnitureInfoData furniture;
    }

    public class UpMakeArtifactRet
    {
        public List<Item> cost;
        public ArtifactInfoData artifact;
    }

    /// <summary>
    /// A member's guild state sent to the client.
    /// </summary>
    public class MyGuildInfo
    {
        public int guildId;
        public GuildPositionType position;
        public int contributionValue;
        public int maxContributionValue;
        public int dailyContributionValue;
        public int shopBuyCount;
        public int bossCount;
        public int isRefreshDonate;
        public List<Item> bootyBuilding;
        public List<Item> goldBuilding;
        public List<Item> gemBuilding;
        public List<LeavePokemonInfo> leavePokemon;
        public GuildScience scienceInfo = new GuildScience();
    }

    /// <summary>
    /// 公会科技: level and donated experience of one science.
    /// </summary>
    public class ScienceInfo
    {
        public int id;
        public int lv;
        public double exp;
    }

    /// <summary>
    /// 商店: stock of one shop type and its free refreshes left (count, recovered since time).
    /// </summary>
    public class ShopInfo
    {
        public int type;
        public int count;
        public DateTime time;
        public List<Item> items;
    }

    /// <summary>
    /// 神秘商店 as the client sees it: each good with its slot index.
    /// </summary>
    public class MysteryShopInfo
    {
        public int freshCount;
        public DateTime last;
        public List<MysteryShopItem> items;
    }

    public class MysteryShopItem
    {
        public int index;
        public Item item;
    }

    public class MysteryShopRefreshRet
    {
        public Item price;
        public MysteryShopInfo info;
    }

    /// <summary>
    /// 道馆转盘 prize: id, draw weight and the item won.
    /// </summary>
    public class TurntableItem
    {
        public int id;
        public int weight;
        public Item item;
    }

    /// <summary>
    /// A quest in a player's list: id, the chain's first id (start), progress and state (see
    /// QuestStatus; a chain quest holds its own id once its reward is taken).
    /// </summary>
    public class Quest
    {
        public int id;
        public int start;
        public int progress;
        public int state;
    }

    /// <summary>
    /// 七日任务 of one day.
    /// </summary>
    public class SevendaysItem
    {
        public int day;
        public List<SevendaysTypeItem> tasks = new List<SevendaysTypeItem>();
    }

    /// <summary>
    /// Progress of one seven-day task type; state 1 once its reward is taken.
    /// </summary>
    public class SevendaysTypeItem
    {
        public int type;
        public int count;
        public int state;

        public SevendaysTypeItem()
        {
        }

        public SevendaysTypeItem(int type, int count)
        {
            this.type = type;
            this.count = count;
        }
    }

    /// <summary>
    /// 元旦任务: the activity version, each task's progress, the points earned and the point
    /// rewards taken (bit per index).
    /// </summary>
    public class YuandanReward
    {
        public int version;
        public List<GoldenEggsItem> states = new List<GoldenEggsItem>();
        public int integral;
        public int state;
    }

    /// <summary>
    /// Special dungeon result: the battle result plus the special dungeon progress.
    /// </summary>
    public class SpecialBattleEndRet
    {
        public SpecialBattleData data;
        public bool win;
        public int exp;
        public int gold;
        public int levelId;
        public DateTime levelTime;
        public List<Item> items;
        public List<PmInfoData> pokemons;
        public List<NewEquipInfo> newEquips;
        public List<PmIncubation> newEgg;
    }
}

namespace Pokemon
{
    /// <summary>
    /// 特殊副本 progress: the daily counters of each dungeon type (index = type - 1) and the
    /// levels passed.
    /// </summary>
    public class SpecialBattleData
    {
        public List<CountItem> counts = new List<CountItem>();
        public List<int> pass = new List<int>();
    }

    /// <summary>
    /// A player's gym state: teams, fame and counters (info) and the progress per gym.
    /// </summary>
    public class PlayerGYMInfoData
    {
        public PlayerGYMInfo info = new PlayerGYMInfo();
        public PlayerGYMProgress progress = new PlayerGYMProgress();
    }

    /// <summary>
    /// Gym teams and the selected one, gym fame (honorLevel, honorExp), and today's resets and
    /// bought resets.
    /// </summary>
    public class PlayerGYMInfo
    {
        public List<GymTeamInfo> teamList = new List<GymTeamInfo>();
        public int selectTeam;
        public int honorLevel = 1;
        public int honorExp;
        public int resetCount;
        public int buyCount;
    }

    /// <summary>
    /// Mission reached in each gym, and the gym being fought (current, 0 = none).
    /// </summary>
    public class PlayerGYMProgress
    {
        public int current;
        public List<GYMProgress> progress = new List<GYMProgress>();
    }

    /// <summary>
    /// An activity whose rewards are taken one by one: the ids taken (定时领奖, 成长计划,
    /// 等级达成).
    /// </summary>
    public class Timing
    {
        public int version;
        public List<int> list = new List<int>();
    }

    /// <summary>
    /// 转盘活动: free spins used today.
    /// </summary>
    public class MammonRabbit
    {
        public int version;
        public int mammonRabbit;
    }

    /// <summary>
    /// 神兽/超级精灵 recharge activity: state is set once its reward was sent.
    /// </summary>
    public class ShenShou
    {
        public int version;
        public bool state;
    }

    /// <summary>
    /// Recharge summed during an activity and the reward tiers taken (bit per tier).
    /// </summary>
    public class SumRecharge
    {
        public int version;
        public int Recharge;
        public int State;
    }

    /// <summary>
    /// 月饼: money recharged during the activity and the reward indexes taken.
    /// </summary>
    public class MoonCake
    {
        public int version;
        public int money;
        public List<int> pickUp = new List<int>();
    }

    /// <summary>
    /// 膜拜充值: the first recharge of the run, the recharge summed, and the tiers taken.
    /// </summary>
    public class PrimeCharge
    {
        public int recharged;
        public int sumRecharge;
        public List<int> states = new List<int>();
    }

    /// <summary>
    /// 七天狂野: the day of the run and the values of the day boards.
    /// </summary>
    public class SevenDayCompetition
    {
        public int version;
        public int day;
        public int gem;
        public int recharge;
        public int ivCount;
        public int artifactCount;
    }

    /// <summary>
    /// 开服竞赛 progress of one competition type; state 1 once its reward is taken.
    /// </summary>
    public class OpenCompetitionItem
    {
        public int id;
        public int progress;
        public int state;
    }

    /// <summary>
    /// Answer of the platform's data report URL; ret "0" means accepted.
    /// </summary>
    public class MessageRet
    {
        public string ret;
        public string msg;
    }
}

namespace Game
{
    /// <summary>
    /// A mail written by the GM command SendMail. It is stored as JSON and read back as the
    /// MailItem it extends, so from, message and createTime are that mail's sender, detail and
    /// createAt.
    /// </summary>
    public class PlayerMailInfo : Pokemon.MailItem
    {
        public string from { get { return sender; } set { sender = value; } }
        public string message { get { return detail; } set { detail = value; } }
        public DateTime createTime { get { return createAt; } set { createAt = value; } }
        public DateTime expiredTime;
    }
}
