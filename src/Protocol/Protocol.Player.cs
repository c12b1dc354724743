using System;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// What every player record shows of a player: its key and name.
    /// </summary>
    public class PlayerBaseInfo
    {
        public PlayerKey id;
        public string name;
    }
}

namespace Pokemon
{
    /// <summary>
    /// 玩家信息. The player-info columns of t_player map onto it (ToPayerInfo /
    /// ToTPlayerInfoData); the rest is filled in while the player plays.
    /// </summary>
    public class PlayerInfo : Game.PlayerBaseInfo
    {
        public int level;
        public int exp;
        public int gem;
        public int money;
        public int recharge;
        public int vipExp;
        public int vip;
        public int fight;
        public int gender;
        public string icon;
        /// <summary>
        /// Equipped title, wing and ornament ids (0 = none).
        /// </summary>
        public int title;
        public int wing;
        public int orna;
        public int newGuidNumber;
        public Camp camp;
        /// <summary>
        /// Name of the player's guild.
        /// </summary>
        public string gname;
        public int rank;
        public int taskLevel;

        public int sid { get { return id.sid; } }

        public int pid { get { return id.pid; } }

        public Game.PlayerKey key { get { return id; } }
    }

    /// <summary>
    /// 玩家详细: what another player sees of a player.
    /// </summary>
    public class PlayerDetail
    {
        public PlayerInfo playerInfo;
        public TeamConfig team;
        public List<PmInfoData> battlePms;
        public List<PmInfoData> helpPms;
        public MyHomeInfo home;
        public GuildScience science;
        public int honorLv;
    }

    /// <summary>
    /// 阵容: formation, battle grids, followers, helpers and the player's own equipment.
    /// </summary>
    public class TeamConfig
    {
        public int formation;
        /// <summary>
        /// Formations the player has opened; a formation's level is kept in its last two digits.
        /// </summary>
        public List<int> levels = new List<int>();
        public List<GridConfig> gridConfig = new List<GridConfig>();
        public List<int> pms = new List<int>();
        public List<int> follows = new List<int>();
        public List<int> helps = new List<int>();
        public List<int> saves = new List<int>();
        public int currentRole;
        public List<int> roles = new List<int>();
        public List<int> titles = new List<int>();
        public List<int> badges = new List<int>();
        public List<PlayerEquip> equips = new List<PlayerEquip>();
        public PlayerOrnaInfo wing = new PlayerOrnaInfo();
        public PlayerOrnaInfo orna = new PlayerOrnaInfo();
        public List<ArtifactInfoData> artifacts = new List<ArtifactInfoData>();
        public List<PetTypeAttributeLv> petTypeAttributeLvs = new List<PetTypeAttributeLv>();
        /// <summary>
        /// Stats the helper creatures add to the battle team.
        /// </summary>
        public PokemonStats helpAttribute;
        /// <summary>
        /// The player's creature lent to the assist friend, and that friend.
        /// </summary>
        public int assist;
        public Game.PlayerKey assistFriend;
    }

    /// <summary>
    /// 人物装备: one of the player's own equipment slots, by strengthen, enchant and refine id.
    /// </summary>
    public class PlayerEquip
    {
        public int equipId;
        public int enchantingId;
        public int enchantingProgress;
        public int refineId;
    }

    /// <summary>
    /// 翅膀/饰品: the wings or ornaments a player owns, each by its current level id.
    /// </summary>
    public class PlayerOrnaInfo
    {
        public List<PlayerOrna> owns = new List<PlayerOrna>();
    }

    public class PlayerOrna
    {
        public int id;
    }

    /// <summary>
    /// 系属性等级: level id and experience of one type attribute.
    /// </summary>
    public class PetTypeAttributeLv
    {
        public int id;
        public int exp;
    }

    /// <summary>
    /// Six creature stats (individual values, effort, helper bonus).
    /// </summary>
    public class PokemonStats
    {
        public int hp;
        public int speed;
        public int atk;
        public int spAtk;
        public int def;
        public int spDef;
    }

    /// <summary>
    /// 宠物信息 as the client sees it: the PetData fields plus the carried new equipment.
    /// </summary>
    public class PmInfoData
    {
        public int slot;
        public int id;
        public int type;
        public int lv;
        public int rebornCount;
        public int exp;
        public int intimacy;
        public int intimacyLv;
        public Nature nature;
        public int effortLv;
        public int gender;
        public int star;
        public int ivFreshCount;
        public int stage;
        public int advance;
        public int artifact;
        public int ballId;
        public PokemonStats iv;
        public PokemonStats effort;
        public int[] equip;
        public int[] skills;
        public List<SkillSetting> skillSettings;
        public List<int> gift;
        public List<int> giftSkill;
        public List<Item> giftAbility;
        public List<int> giftEquip;
        public List<bool> isUnlock;
        /// <summary>
        /// The new equipment in each carry slot (PetData.bring), null where the slot is empty.
        /// </summary>
        public NewEquipInfo[] newEquip = new NewEquipInfo[4];
    }

    /// <summary>
    /// A creature's battle values (PmInfo.BattlePmData).
    /// </summary>
    public class PmData
    {
        public int id;
        public int type;
        public int lv;
        public int star;
        public int stage;
        public int formation;
        public int grid;
        public int ability;
        public int type2;
        public double hp;
        public double atk;
        public double def;
        public double spAtk;
        public double spDef;
        public double speed;
        public int sp;
        public double counter;
        public double cri;
        public double hit;
        public double evade;
        public double criDam;
        public double antiCriDam;
        /// <summary>
        /// Battle number and side of a monster in a server-side battle, and its skill ids.
        /// </summary>
        public int num;
        public int team;
        public List<int> skill;
        /// <summary>
        /// Tally of every equipment effect the creature received.
        /// </summary>
        public EquipAttributeAdd equip = new EquipAttributeAdd();
        public ArtifactInfoData superEquipInfo;
    }

    /// <summary>
    /// 技能设置: the order (sort) of the skill in one skill slot.
    /// </summary>
    public class SkillSetting
    {
        public int slot;
        public int sort;

        public SkillSetting()
        {
        }

        public SkillSetting(int slot, int sort)
        {
            this.slot = slot;
            this.sort = sort;
        }
    }

    /// <summary>
    /// 新携带品: a carried equipment piece with its rolled and level-up attribute ids.
    /// </summary>
    public class NewEquipInfo
    {
        public int id;
        public int type;
        public int level;
        public int exp;
        /// <summary>
        /// Creature id that carries it, 0 when in the bag.
        /// </summary>
        public int pet;
        public bool locked;
        public List<int> extEffect = new List<int>();
        public List<int> levelEffect = new List<int>();
    }

    /// <summary>
    /// A creature waiting in the on-hook catch bag.
    /// </summary>
    public class OnHookPmStatus
    {
        public int type;
        public PokemonStats iv = new PokemonStats();
        public int gender;
    }

    /// <summary>
    /// 挂机收益: gold and experience, the caught creatures, or the items, by what was claimed.
    /// </summary>
    public class OnhookResult
    {
        public int gold;
        public int exp;
        public List<OnHookPmStatus> pms;
        public List<Item> items = new List<Item>();
    }

    /// <summary>
    /// Result of catching from the on-hook bag: the creatures gained and the bag left.
    /// </summary>
    public class PmRefreshRet
    {
        public List<PmInfoData> getPm = new List<PmInfoData>();
        public List<OnHookPmStatus> festival;
    }

    /// <summary>
    /// An egg: the creature it hatches (pet) and its egg type.
    /// </summary>
    public class PmIncubation
    {
        public int id;
        public int pet;
        public int type;
    }

    /// <summary>
    /// 孵化格子: the egg being hatched and when it was put in.
    /// </summary>
    public class PmIncubationgrid
    {
        public PmIncubation current;
        public DateTime start;
    }

    /// <summary>
    /// 繁殖: the mating pair, the love gathered, and the egg found (pick != 0, creature id).
    /// </summary>
    public class PmMart
    {
        public List<int> matingPm = new List<int>();
        public int loves;
        public DateTime time;
        public int pick;
        public int id;
    }

    public class UpgradePmRet
    {
        public int level;
        public int exp;
        public int poolExp;
    }

    public class UpgradePmLoveLvRet
    {
        public int level;
        public int love;
        public int gold;
    }

    /// <summary>
    /// A follower's affection after a follow-love update.
    /// </summary>
    public class UpdateFollowLoveRet
    {
        public int id;
        public int intimacy;
        public int intimacyLv;

        public UpdateFollowLoveRet()
        {
        }

        public UpdateFollowLoveRet(int id, int intimacy, int intimacyLv)
        {
            this.id = id;
            this.intimacy = intimacy;
            this.intimacyLv = intimacyLv;
        }
    }

    /// <summary>
    /// Carry item upgrade: what is left of the source item and the target item now held.
    /// </summary>
    public class UpgradeBringRet
    {
        public Item source;
        public Item target;
    }

    public class UpgradeNewEquipRet
    {
        public int costGold;
        public NewEquipInfo data;
    }

    public class UpgradePetTypeAttributeLvRet
    {
        public List<Item> costs;
        public PetTypeAttributeLv petTypeAttributeLv;
    }

    /// <summary>
    /// 神兽: a legendary creature met on hook, its challenge and catch state.
    /// </summary>
    public class MythicalInfo
    {
        public int pmid;
        public int isCatch;
        public bool isChallenge;
        public DateTime appearTime;
        public DateTime startCatchTime;
    }

    /// <summary>
    /// 玩吧/魔亚礼包: claims of one gift type, with the claim streak.
    /// </summary>
    public class PlayerGiftBag
    {
        public int type;
        public int SumCount;
        public DateTime lastGetTime;
        public string arg1;
        public int arg3;
    }
}
