/*
 * Holds row classes with public fields only, some of which turn string columns into item or
 * integer lists through Parse, using the GameTables separators; the parsed fields stay null until
 * Parse runs. SensitiveWords loads a comma-separated word file into per-length lowercase sets,
 * then either masks listed words in a string or reports whether any appears, preferring the
 * longest match at each position. TalentParam is a small value holder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Pokemon
{
    public class table_道馆关卡信息
    {
        public int id;   //ID;
        public string rewardBoxPreview;   //掉落宝箱预览;
        public int bossBattleRound;   //Boss战回合数;
        public int GYMExp;   //基础的战斗结束奖励精灵经验;
        public int GYMGold;   //基础的战斗结束奖励训练家经验;
        public double exGYMExpcoefficient;   //难度等级超出要求时获得的额外经验系数;
        public int exLimitExp;   //超出后额外经验系数有上限;
        public double exGYMGoldcoefficient;   //难度等级超出要求时获得的额外金币系数;
        public int exLimitGold;   //超出后额外经验系数有上限;
        public int bossFormation;   //Boss阵型;
        public int bossID;   //Boss怪物;
        public int isBoss;   //是否出现;
        public int npcShow;   //NPC挑战人数;
        public int locationX;   //关卡位置X;
        public int locationY;   //关卡位置Y;
        public int Direction;   //地图上显示方向;
        public int maps;   //所属于的道馆;
        public int NextMission;   //下一关卡ID;
        public string collentLoot;   //收取其他玩家成功后的战利品;
        /// <summary>
        /// Filled only by Parse; null until it runs.
        /// </summary>
        public List<Item> parsedRewardBoxPreview;   //掉落宝箱预览
        public void Parse()
        {
            // Only this Parse checks for an empty string; when rewardBoxPreview is empty,
            // parsedRewardBoxPreview stays null.
            if (!string.IsNullOrEmpty(rewardBoxPreview)) parsedRewardBoxPreview = rewardBoxPreview.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);   //掉落宝箱预览
        }
    }

    public class table_道馆表
    {
        public int Id;   //ID;
        public string Name;   //名字;
        public double ExtExp;   //玩家经验系数;
        public double ExtCoin;   //金币系数;
        public int LevelLimit;   //等级限制;
        public string Include;   //包含关卡;
        public int AvatarLocationX;   //占领玩家地图显示位置X;
        public int AvatarLocationY;   //占领玩家地图显示位置Y;
        public int LocationX;   //道馆地图位置X;
        public int LocationY;   //道馆地图位置Y;
        /// <summary>
        /// Null until Parse runs.
        /// </summary>
        public List<int> parsedInclude;   //包含关卡
        public void Parse()
        {
            // Include is split by itemSeparator1 alone into integers, unlike the item columns,
            // which use two separators.
            parsedInclude = Include.ToIntList(GameTables.itemSeparator1);   //包含关卡
        }
    }

    public class table_万圣节
    {
        public int ID;   //ID;
        public string resource;   //资源;
    }

    public class table_狩猎区掉落
    {
        public int ID;   //ID;
        public int PokemonID;   //精灵ID;
        public int Quality;   //品质;
        public int RandomPool;   //随机池;
        public string name;   //名字;
        public int all;   //总数;
    }

    public class table_狩猎区
    {
        public int id;   //狩猎区ID;
        public string name;   //名字;
        public int limit;   //限定时间;
        public int costItemType;   //消耗物品类型;
        public int costItemCount;   //消耗物品数;
        public string replace;   //狩猎区替换;
        public string loot;   //战斗掉落;
        public int time;   //狩猎时间;
        public string probability;   //概率显示;
        public string showCount;   //显示个数;
        public string quiltyCount;   //个数;
        public int coefficient;   //倍率设定;
        public string HuntDescribe;   //地点信息;
        public string AvailableID;   //可出现精灵;
    }

    public class table_邀请
    {
        public int id;   //邀请码id;
        public string name;   //名字;
        public int count;   //邀请数量;
        public string rewardList;   //奖品;
    }

    public class table_首充礼包
    {
        public int ID;   //ID;
        public string Item;   //物品;
    }

    public class table_神兽任务描述
    {
        public int taskStyle;
        public string taskName;
        public string taskDetail;
    }

    public class table_月卡
    {
        public int id;   //ID;
        public string ZHUSHI;   //注释;
        public string itemDay;   //每日物品;
        public double exAddPer;   //经验加成;
        public double goldAddper;   //金币加成;
    }

    public class table_终生卡
    {
        public int id;   //id;
        public string ZHUSHI;   //注释;
        public string itemBuy;   //购买获得物品;
        public string itemDay;   //每日获得物品;
        public string itemAdd;   //永久增加每日获得物品;
        public double exAddPer;   //经验加成;
        public double goldAddper;   //金币加成;
        public int SecretPass;   //秘密口令;
    }

    public class table_ID分段表
    {
        public string Name;   //名字;
        public int StartID;   //起始ID;
        public int EndID;   //最大ID;
    }

    public class table_激活码奖励
    {
        public int id;   //激活码id;
        public string name;   //查询名;
        public string sec;   //激活码;
        public string content;   //奖品;
    }

    public class table_使用道具的掉落
    {
        public int ID;   //ID;
        public string ZhuShi;   //注释;
        public int Weight;   //权重;
        public int ItemID;   //物品;
        public int ItemCount;   //数量;
    }

    /// <summary>
    /// Same five columns as table_使用道具的掉落 and table_挖矿掉落.
    /// </summary>
    public class table_普通的掉落
    {
        public int ID;   //ID;
        public string ZhuShi;   //注释;
        public int Weight;   //权重;
        public int ItemID;   //物品;
        public int ItemCount;   //数量;
    }

    public class table_等级活动2
    {
        public int ID;   //ID;
        public int Lv;   //等级;
        public string Item;   //道具;
        public List<Item> parsedItem;   //道具
        public void Parse()
        {
            // this.Item names the string field, not the Item type used by parsedItem; there is no
            // empty check before parsing.
            parsedItem = this.Item.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);   //道具
        }
    }

    /// <summary>
    /// Same columns as table_等级活动2 but without a parsed item list.
    /// </summary>
    public class table_等级活动
    {
        public int ID;   //ID;
        public int Lv;   //等级;
        public string Item;   //道具;
    }

    public class table_邮件表
    {
        public int ID;   //ID;
        public string show;   //邮件里面显示的数据;
        public string title;   //标题;
        public string content;   //正文;
    }

    public class table_财神兔
    {
        public int ID;   //编号;
        public int Lv;   //等级;
        public int Price;   //单价;
        public int Item;   //物品;
    }

    public class table_挂机抓宠
    {
        public int PmID;   //精灵;
        public string Name;   //名字;
        public string attribute;   //属性;
        public int ID;   //编号;
        public int Time;   //时间;
        public int Rareness;   //权重;
        public int ShowProb;   //显示概率;
        public int quality;   //品质;
    }

    public class table_挂机事件
    {
        public int ID;   //ID;
        public int Prob;   //概率;
    }

    public class table_地图人物
    {
        public int id;   //id;
        public int person;   //人物;
        public int face;   //朝向;
        public int positionX;   //位置X;
        public int positionY;   //位置Y;
        public string DialogID;   //对话;
    }

    public class table_挖矿块生成
    {
        public int Level;   //等级;
        public int Weight;   //权重;
        public int CubeID;   //挖矿块ID;
    }

    public class table_挖矿块
    {
        public int id;   //ID;
        public string ZHUSHI;   //注释;
        public int cubeType;   //类型;
        public string cubeIcon;   //矿块图片;
        public string cubeLastIcon;   //最后一次矿块图片;
        public int costTime;   //消耗时间;
        public int getTime;   //得到时间;
        public int lootID;   //掉落;
        public int festivalLoot;   //节日掉落;
    }

    public class table_挖矿掉落
    {
        public int ID;   //ID;
        public string ZhuShi;   //注释;
        public int Weight;   //权重;
        public int ItemID;   //物品;
        public int ItemCount;   //数量;
    }

    public class table_资源战矿洞地图
    {
        public int ID;   //ID;
        public string Picture;   //图片资源;
        public int MiningCount;   //可挖数量;
    }

    public class table_矿洞规则
    {
        public int ID;   //ID;
        public string info;   //矿洞规则信息;
    }

    public class table_矿洞
    {
        public int Id;   //矿洞ID;
        public int Lv;   //矿洞等级;
        public int Type;   //矿洞类型;
        public int Reserves;   //产出数量;
        public int Time;   //产出间隔;
        public double Efficiency;   //产出效率;
        public double Proportion;   //竞争收入比例;
        public int ProtectionTime;   //保护时间;
        public int Weight1;   //矿洞节日1;
        public int Weight2;   //矿洞节日2;
        public int monster;   //监工精灵;
    }

    public class table_关卡奖励
    {
        public int id;   //ID;
        public int mission;   //关卡ID;
        public string rewawrd;   //物品;
        public string taskName;   //任务名称;
        public string taskDetail;   //任务详情;
    }

    public class table_魔亚礼包
    {
        public int ID;   //ID;
        public string Reward;   //Reward;
        public string MailHeadline;   //邮件标题;
        public string MailContent;   //邮件正文;
    }

    public class table_神秘商店
    {
        public int id;   //商品ID;
        public int countLimit;   //每日购买上限;
        public string goods;   //商品;
        public string price;   //货币价格;
        public int notify;   //公告ID;
    }

    public class table_资源战
    {
        public int ID;   //序号;
        public int Zone;   //大区;
        public int Picture;   //图片;
        public int Place;   //位置;
        public int Star;   //星级;
        public int Number;   //数量;
        public int Type;   //矿洞;
        public int Efficiency;   //产出效率;
        public int Time;   //产出时间;
        public string Monster;   //监工怪物;
        public string Position;   //监工位置;
    }

    public class table_主角饰品
    {
        public int id;
        public int type;
        public string limitLV;
        public int boolEquip;
        public int upItems;
        public int scoreItems;
        public int nextId;
        public string name;
        public int level;
        public int effectId;
        public int front;
    }

    public class table_面板
    {
        public int id;   //面板id;
        public string name;   //名字;
    }

    public class table_宠物繁殖表
    {
        public int id;   //Id;
        public int eggTime;   //蛋的孵化时间（秒）;
        public int loveAdd;   //爱度增加;
        public int openLevel;   //开放等级;
        public int changeLevel;   //训练家等级等于它的时候有变化;
        public int baseProbability;   //基础概率（区间数）;
        public int difProbability;   //概率变化（区间数）;
    }

    public class table_孵化格子
    {
        public int id;   //Id;
        public int lv;   //孵化格子;
        public int buy;   //砖石购买价格;
        public int vip;   //对应vip等级;
    }

    public class table_宠物孵化
    {
        public int id;   //Id;
        public string zhushi;   //注释;
        public int loot;   //掉率;
        public string res;   //孵化出来的资源;
        public int grade;   //品阶;
        public string detail;   //描述;
        public string name;   //名字或者编号;
    }

    public class table_宠物重生
    {
        public int id;   //Id;
        public double gold;   //金币;
        public double bluecrystal;   //蓝钻;
        public double experience;   //精灵经验;
        public double Intimacy;   //亲密度;
        public double debris;   //碎片;
        public double mega;   //大蘑菇;
        public double stone;   //矿石;
        public double low;   //小蘑菇;
        public double scalamedia;   //角质皮;
        public double strive;   //训练家经验;
    }

    public class table_碎片商店表
    {
        public int ID;   //ID;
        public int refreshID;   //刷新方式ID;
        public int countLimit;   //次数限制;
        public int refreshTime;   //刷新时间;
        public string money;   //物品价格;
    }

    public class table_角色徽章
    {
        public int id;   //ID;
        public string name;   //名字;
        public int type;   //类型;
        public int openLevel;   //开放等级;
        public int level;   //等级;
        public string upItems;   //升级消耗道具;
        public int upPrice;   //升级消耗价格;
        public int nextId;   //ID增量;
        public int effectId;   //特殊效果;
        public int elfLvMax;   //宠物的等级最大;
        public int frontBadge;
    }

    public class table_人物装备附魔
    {
        public int id;
        public int type;
        public int openLevel;
        public int level;
        public int upItems;
        public int nextId;
        public int effectId;
    }

    public class table_人物装备精炼
    {
        public int id;   //ID;
        public int type;   //类型;
        public int openLevel;   //开放等级;
        public int level;   //等级;
        public string upItems;   //升级消耗道具;
        public int nextId;   //ID增量;
        public int effectId;   //特殊效果;
    }

    public class table_人物装备强化
    {
        public int id;   //ID;
        public int type;   //类型;
        public int openLevel;   //开放等级;
        public int level;   //等级;
        public string upItems;   //升级消耗道具;
        public int nextId;   //ID增量;
        public int effectId;   //特殊效果;
    }

    public class table_人物道具回收经验
    {
        public int id;
        public string ZHUSHI;
        public int itemId;
        public int getItem;
    }

    public class table_等级奖励
    {
        public int level;
        public string items;
        public List<Item> parsedItems;
        public void Parse()
        {
            // No empty check, so the items string is passed to ToItemList as it is.
            parsedItems = items.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
        }
    }

    public class table_角色等级
    {
        public int level;
        public int ex;
    }

    public class table_人物角色
    {
        public int id;
        public string name;
        public string desc;
        public string roleIcon;
        public string roleResours;
        public string GetExplain;
        public int vip;
        public string upItems;
        public int effectId;
        public int wingY;
        public int decorationY;
    }

    public class table_精灵中心捕捉任务范围
    {
        public int pokemonId;   //ID;
        public string pokemonName;   //名字;
        public int rarity;   //权重;
    }

    public class table_超值优惠礼包
    {
        public int ID;   //ID;
        public int CostMoneyType;   //货币类型;
        public int Price;   //物品价格;
        public int CountLimit;   //购买限制;
        public string RewardList;   //物品列表;
    }

    public class table_普通竞技场购买价格
    {
        public int id;   //计数;
        public int count;   //购买次数;
        public int type;   //购买类型;
        public int rank;   //排名区间;
        public string reward;   //奖励;
    }

    public class table_普通竞技场匹配规则
    {
        public int id;   //等级区间;
        public double battleMin;   //战力下限;
        public double battleMax;   //战力上限;
    }

    public class table_普通竞技场排名奖励
    {
        public int id;   //等级区间;
        public string rank;   //排名;
        public string reward;   //奖励;
    }

    public class table_普通竞技场机器人
    {
        public int id;   //ID;
        public int battleMin;   //战力;
        public int Formation;   //阵容ID;
        public int ZHUSHI;   //注释;
    }

    public class table_竞技场精灵大师机器人
    {
        public int attribute;
        public int rank;
        public int PokemonID;
        public int HeroID;
        public string name;
        public string Loots;
        public string CombatNum;
    }

    public class table_竞技场单挑之神排名奖励
    {
        public int id;   //竞技场单挑之神排名奖励 表id、;
        public string rank;   //排名区间;
        public string reward;   //单挑之神奖励;
    }

    public class table_任务
    {
        public int id;   //ID;
        public int type;   //类型;
        public int number;   //数量;
        public string NextQuestID;   //根据类型决定指向的下一个任务id;
        public string QuestTitle;   //任务标题;
        public string QuestInformation;   //任务描述;
        public int LimitedType;   //等级由类型决定;
        public int LimitedNum;   //等于X时开启;
        public int active;   //活跃度;
        public int ReSet;   //刷新时间;
        public string Reward1;   //奖励1;
        public string Reward2;   //奖励2;
        public string Reward3;   //奖励3;
        public int GoToNumber;   //前往关键字;
        public int TeachStartId;   //玩家前往关卡id;
        public int visual;   //是否可视化;
    }

    /// <summary>
    /// Empty cells are allowed in any column; NickNameGenarator.Init skips them when building its
    /// lists.
    /// </summary>
    public class table_随机名新
    {
        public string FirstName;   //姓;
        public string Male;   //名（男性）（119个）;
        public string Female;   //名（女性）（118个）;
    }

    public class table_随机名
    {
        public string Male;
        public string Female;
    }

    public class table_排位赛定级赛
    {
        public int ID;   //ID;
        public int Division;   //定级赛场次;
        public int Victory;   //0负  1胜利;
        public int CorresLv;   //对应段位id;
        public int enemyId;   //对局对手机器人;
    }

    public class table_排位赛荣誉等级
    {
        public int ID;   //ID;
        public string dec;   //描述;
        public int name;   //荣誉等级前缀的ID;
        public string DayReward;   //签到奖励;
        public string WeekReward;   //周奖励;
        public int nextLv;   //下一个等级;
        public int proLv;   //上一个等级;
        public int needBattle;   //要求对战场次;
        public int needBattleWin;   //要求胜利场次;
        public int medal;   //需要的勋章数量;
    }

    public class table_排位赛报名奖励预览
    {
        public int ID;   //ID;
        public int name;   //报名区间显示名称;
        public string lvMix;   //玩家或对手等级下限;
        public string lvMax;   //玩家或对手等级上线;
    }

    public class table_充值49元
    {
        public int ID;   //ID;
        public int Price;   //价格;
        public string preview;   //预览;
        public string RewardList;
    }

    public class table_充值双倍
    {
        public int ID;   //序号;
        public string resource;   //资源;
    }

    public class table_IOS充值
    {
        public int ID;   //ID;
        public string Diamonds;   //钻石数量;
        public string Price;   //金额(分);
        public int AddVip;   //vip经验;
        public int MagicID;   //道具ID;
    }

    /// <summary>
    /// Same columns as table_IOS充值.
    /// </summary>
    public class table_充值
    {
        public int ID;   //ID;
        public string Diamonds;   //钻石数量;
        public string Price;   //金额(分);
        public int AddVip;   //vip经验;
        public int MagicID;   //道具ID;
    }

    public class table_推荐阵容
    {
        public int id;   //Id;
        public int type1;   //随机数;
        public int type2;   //类型;
        public int elfId;   //精灵编号;
    }

    public class table_神兽商店
    {
        public int id;   //id;
        public int goods;   //物品;
        public string price;   //物品冰晶价格;
    }

    public class table_神兽特供商店
    {
        public int id;   //id;
        public int group;   //可售物品组;
        public string item;   //物品;
        public int price;   //单价;
        public int limit;   //单个限买次数;
        public int rechargeId;   //兑换需要的充值ID;
        public string title;   //标题;
        public string desc;   //描述;
    }

    public class table_碎片商店刷新表
    {
        public int ID;   //ID;
        public int goods;   //物品组;
        public string good;   //道具ID列表;
        public int weight;   //权重;
    }

    public class table_风险评估
    {
        public int ID;   //倍数;
        public string Content;   //发送的内容;
    }

    public class table_七日竞赛
    {
        public int date;   //七日竞赛日期;
        public string competitionName;   //大标题名;
        public string competitionDetail;   //简介;
        public string reward1st;   //第一名代币奖励;
        public string reward2nd;   //第二名代币奖励;
        public string reward3rd;   //第三名代币奖励;
        public string reward4to10;   //第4到第10名代币奖励;
        public List<Item> parsedItems1;   //第一名代币奖励
        public List<Item> parsedItems2;   //第二名代币奖励
        public List<Item> parsedItems3;   //第三名代币奖励
        public List<Item> parsedItems4;   //第4到第10名代币奖励
        /// <summary>
        /// The four reward strings become four separate lists, each split with the same two
        /// separators.
        /// </summary>
        public void Parse()
        {
            parsedItems1 = reward1st.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);   //第一名代币奖励
            parsedItems2 = reward2nd.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);   //第二名代币奖励
            parsedItems3 = reward3rd.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);   //第三名代币奖励
            parsedItems4 = reward4to10.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);   //第4到第10名代币奖励
        }
    }

    public class table_商店类型
    {
        public int typeid;   //类型ID;
        public string name;   //名字;
        public int level;   //开放等级;
        public int recoveTime;   //刷新时间;
        public int MaxCount;   //物品数量上限;
        public string price;   //刷新消耗;
        public int recoverType;   //持续刷新;
        public int sort;   //排序;
        public string describe;   //商店描述;
    }

    public class table_公会个人科技
    {
        public int id;
        public int level;
        public int cost;
        public int AbilityDPS;
    }

    public class table_公会科技
    {
        public int id;
        public string zhushi;   //注释;
        public int level;   //等级;
        public double needgold;   //升级需要公会资金;
        public int effectId;   //作用效果;
    }

    public class table_攻略
    {
        public int ID;   //ID;
        public string Detail;   //详细描述;
    }

    public class table_变强
    {
        public int ID;   //系统的ID;
        public string System;   //系统;
        public string Describe;   //描述;
        public string level;   //开放等级;
        public string picture;   //资源名;
        public int jump;   //跳转;
    }

    public class table_碎片祈愿
    {
        public int id;
        public int pieceId;
        public int attribute;
        public int rarity;   //稀有度;
    }

    public class table_超级扭蛋
    {
        public int ID;   //ID;
        public int Group;   //Group;
        public string Name;   //扭蛋精灵名;
        public int Quality;   //星级;
        public int Weight;   //权重;
    }

    public class table_挂机提示
    {
        public int id;   //ID;
        public string text;   //文字;
    }

    public class table_新手引导
    {
        public int id;   //ID;
        public string TZHUSHI;   //段标题;
        public string ZHUSHI;   //主信息;
        public int nextId;   //触发下一个新手ID;
        public int cubeX;   //框框位置X;
        public int cubeY;   //框框位置Y;
        public int cubeWidth;   //框框宽度;
        public int fingerDir;   //小手方向;
        public int panel;   //位于的面板;
        public int check;   //检查条件;
        public int FromLeft;   //是否由左进入;
    }

    public class table_回馈
    {
        public int ID;   //ID;
        public string resource;   //资源;
    }

    public class table_走马灯小提示
    {
        public int id;   //提示ID;
        public string tips;   //提示文字;
        public string ZHUSHI;   //跳转;
        public int condition1;   //等级条件;
        public int condition2;   //关卡条件;
    }

    public class table_称号
    {
        public int id;
        public string name;
        public int title;   //称号;
        public string quality;
        public string des;
        public int effectId;
        //条件
        public int dungeons;
        public int comPvpRank;
        public int power;
        public int elfType;
        public int OelfNum;
        public int RelfNum;
        public int tower;
        public int vipLv;
        public int friends;
        public int meetBattle;
        public int rift;
        public int ranklv;
        public int mining;
        public int activity;
        public int recharge;
    }

    public class table_塔商城
    {
        public int id;   //ID;
        public string zhushi;   //兑换材料;
        public string goods;   //商品;
        public string price;   //兑换的价格;
    }

    public class table_地图移动时间
    {
        public int ID;   //ID;
        public string Name;   //出发地;
        public string Production;   //目的地;
        public int Destination;   //目的地的ID;
        public int TravelTime;   //路程时间;
    }

    public class table_新手强制引导
    {
        public int Progress;   //进度;
        public int ProgressId;   //进度编号;
        public string SceneName;   //场景名称;
        public int TimeLevel;   //时间等级;
        public int FunctionopenId;   //功能开启条件;
        public int Wave;   //波数;
        public string ZhushiType;   //注释类型;
        public string Zhushi;   //注释;
        public int BackGround1;   //背景图图片1;
        public int DownPicture;   //背景图片压暗;
        public string BackGround2;   //背景图图片2;
        public int LightPicture;   //背景图片加亮;
        public int ClickThis;   //点击限制点击指定;
        public int ClickAny;   //任意点击继续;
        public string Dialog;   //对话内容，对话5取消了;
        public int PictureBreak;   //板子打断;
        public int Save;   //存档;
        public int Nosave;   //不保存;
    }

    public class table_VIP等级奖励
    {
        public int id;   //ID;
        public int vipLevel;   //等级;
        public string rewardList;   //奖励;
    }

    public class table_玩吧充值
    {
        public int ID;   //ID;
        public string Diamonds;   //钻石数量;
        public string Price;   //金额(分);
        public int AddVip;   //vip经验;
    }

    public class table_玩吧礼包
    {
        public int ID;   //ID;
        public string ItemId;   //玩吧传递道具ID;
        public int type;   //类型;
        public string Reward;   //物品;
        public string MailHeadline;   //邮件标题;
        public string MailContent;   //邮件正文;
        public int limit;   //领取数量;
    }

    public class table_天气
    {
        public int Id;   //ID;
        public string name;   //名称;
        public string type;   //属性;
        public int effectWeather;   //额外伤害效果;
        public string resource;   //资源名;
    }

    /// <summary>
    /// Same column layout as table_主角饰品.
    /// </summary>
    public class table_主角翅膀
    {
        public int id;
        public int type;
        public string limitLV;
        public int boolEquip;
        public int upItems;
        public int scoreItems;
        public int nextId;
        public string name;
        public int level;
        public int effectId;
        public int front;
    }

    public class table_效果序号
    {
        public int id;   //ID;
        public string ZHUSHI;   //注释;
        public int target;   //作用的目标类型;
        public int timing;   //作用的效果类型;
        public int condition;   //作用的条件;
        public int buffRound;   //结算效果时间;
        public int roundEffect;   //每回合结算;
        public int afterEffect;   //结算后结算;
        public int typeid;   //作用类型的类型;
        public int sameEffect;   //作用相同效果ID作废;
        public int DeBuff;   //是否有减益;
        public string desc;   //描述;
        public int resBuff;   //可抵抗;
        public double atk;   //攻击;
        public double def;   //防御;
        public double atkSp;   //特攻;
        public double defSp;   //特防;
        public double spe;   //速度;
        public double hit;   //命中;
        public double evade;   //闪避;
        public double critChance;   //暴击率;
        public double critDamage;   //暴击伤害;
        public double damage;   //增伤;
        public double recoverAtk;   //回复物攻;
        public double recoverAtkSp;   //回复特攻;
        public double recoverHpMax;   //回复上限生命;
        public double recoverHpCur;   //回复当前生命;
        public double healsAtk;   //治疗物攻;
        public double healsAtkSp;   //治疗特攻;
        public double healsHpMax;   //治疗上限生命;
        public double healsHpCur;   //治疗当前生命;
        public double recoverDamage;   //伤害转为生命回复;
        public double skillRan;   //溅射伤害百分比;
        public double targetRan;   //限定目标数量;
        public double actNo;   //特定ID生效;
        public double clean;   //清楚状态;
        public double recoverSpower;   //技能威力回复;
        public double firePower;   //火系威力加成;
        public double waterPower;   //水系威力加成;
        public double grassPower;   //草系威力加成;
        public double elePower;   //电系威力加成;
        public double icePower;   //冰系威力加成;
        public double wrestlePower;   //格斗系威力加成;
        public double iceSkill;   //冰系技能增幅;
        public double ghostSkill;   //幽灵系技能增幅;
        public double generalSkill;   //一般系技能增幅;
        public double electricSkill;   //电系技能增幅;
        public double insectSkill;   //虫系技能增幅;
        public double flightSkill;   //飞行系技能增幅;
        public double groundSkill;   //地面系技能增幅;
        public double rockSkill;   //岩石系技能增幅;
        public double grappleSkill;   //格斗系技能增幅;
        public double superSkill;   //超能系技能增幅;
        public double steelSkill;   //钢系技能增幅;
        public double poisonSkill;   //毒系技能增幅;
        public double atkPower;   //物攻技能威力增幅;
        public double atkSpPower;   //特攻技能威力增幅;
    }

    /// <summary>
    /// Matches listed words at every position of a string by comparing lowercase windows against
    /// per-length sets.
    /// </summary>
    public class SensitiveWords
    {
        /// <summary>
        /// _filters[k] holds the lowercase words of length k+1; null until Init runs.
        /// </summary>
        private HashSet<string>[] _filters;
        /// <summary>
        /// The distinct words as read, in their original case.
        /// </summary>
        private string[] Words;
        /// <summary>
        /// 将str中的敏感词使用replace替换
        /// </summary>
        /// <param name="str"></param>
        /// <param name="replace"></param>
        /// <returns></returns>
        public string StringFilter(string str, char replace = '*')
        {
            // Before Init the text comes back unchanged.
            if (_filters == null) return str;
            var sb = new StringBuilder();
            for (var i = 0; i < str.Length; i++)  //遍历字符串
            {
                bool isReplace = false;
                // The longest length is tried first, so a longer listed word wins over a shorter
                // one starting at the same position.
                for (var wordIndex = _filters.Length - 1; wordIndex >= 0; wordIndex--)  //遍历筛选列表
                {
                    // Skips lengths that would run past the end: in a 5-character string at i=3,
                    // length 3 would need index 5 and is skipped.
                    if (str.Length < wordIndex + i + 1) continue;
                    // The window is lowercased to match the lowercase sets, which makes matching
                    // case-insensitive.
                    string word = str.Substring(i, wordIndex + 1).ToLower();
                    if (_filters[wordIndex].Contains(word))
                    {
                        // The whole match becomes replace characters and i jumps past it. With ab
                        // and abc listed, xabcd becomes x***d, since abc is tried first.
                        sb.Append(replace, wordIndex + 1);
                        i += wordIndex;
                        isReplace = true;
                        break;
                    }
                }
                // Characters not covered by any match are copied unchanged.
                if (!isReplace)
                    sb.Append(str[i]);
            }
            return sb.ToString();
        }

        public bool StringTest(string str)
        {
            // Before Init every string passes.
            if (_filters == null) return true;
            for (var i = 0; i < str.Length; i++)  //遍历字符串
            {
                for (var wordIndex = _filters.Length - 1; wordIndex >= 0; wordIndex--)  //遍历筛选列表
                {
                    if (str.Length < wordIndex + i + 1) continue;
                    string word = str.Substring(i, wordIndex + 1).ToLower();
                    // Stops at the first listed word found; true means none was found.
                    if (_filters[wordIndex].Contains(word))
                        return false;
                }
            }
            return true;
        }

        public void Init(string confPath,string fileName)
        {
            string path = string.Format("{0}/{1}", confPath, fileName);
            EasyGame.Log.Info("loading:{0}", path);
            // Each line may hold several words separated by commas; empty pieces are ignored and
            // duplicates collapse in the set.
            string[] words = File.ReadAllLines(path, Encoding.UTF8);
            var wordSet = new HashSet<string>();
            foreach (var word in words)
            {
                var ss = word.Split(',');
                foreach (var w in ss)
                {
                    if (w.Length > 0)
                        wordSet.Add(w);
                }
            }
            Words = wordSet.ToArray();
            // Max needs at least one word; an empty file makes it throw InvalidOperationException.
            var maxLen = wordSet.Max(s => s.Length);
            // One set per length from 1 to the longest word, so every scan position tries that
            // many window lengths.
            _filters = new HashSet<string>[maxLen];
            for (var i = 0; i < maxLen; i++)
                _filters[i] = new HashSet<string>();
            foreach (var w in wordSet)
                _filters[w.Length - 1].Add(w.ToLower());
            EasyGame.Log.Info("finish loading {0}",path);
        }
    }

    /// <summary>
    /// Holds a talent type with its skill and lv values; no logic.
    /// </summary>
    public class TalentParam
    {
        public TalentType type;
        public int skill;
        public int lv;   //talentlv
    }
}
