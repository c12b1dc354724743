/*
 * Holds one row class per configuration table, each with public fields for that row's values;
 * disabling warning 1591 silences the compiler's missing-XML-comment warnings for these public
 * members until the restore at the end. Many rows add a Parse method that turns delimited text
 * fields into ready-made values through ExtMethods.ToItemList, ToItem, ToIntList and ToInt, using
 * GameTables.itemSeparator1 and itemSeparator2, with TimeSpan.Parse and string.Split in a few
 * tables. Parse writes the parsed* or list fields, so it has to run after the raw fields are
 * filled and before anything reads those results. Error handling differs per table: some wrap the
 * work in try/catch, log the message and stack trace through EasyGame.Log.Error and return false,
 * while others let exceptions reach the caller, and a few are void and report nothing.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;

namespace Pokemon
{
/**** 活动战斗 ****/
public class table_活动战斗
{
    /// <summary>
    /// Filled by Parse from lootPreview through ExtMethods.ToIntList and itemSeparator1; it carries
    /// no counts, unlike parsedLoot.
    /// </summary>
    public List<int> parsedLootPreview;
    /// <summary>
    /// Expanded loot: every parsed item's type appears as many times as its count, so a type with
    /// count 3 takes three slots in this list.
    /// </summary>
    public List<int> parsedLoot;
    public int id; // 编号
    public int elfShow; // 预览精灵
    public string lootPreview; // 战斗预览奖励
    public string loot; // 可能掉落
    public int formation; // 宠物出战阵容

    /// <summary>
    /// Returns false after logging if any step throws, and true only when every step finishes.
    /// </summary>
    public bool Parse() 
    {
        try 
        {
            parsedLootPreview = ExtMethods.ToIntList(lootPreview, GameTables.itemSeparator1);
            // The local parsedloot differs from the field parsedLoot only in letter case; the
            // local holds the Item list and the field receives the expanded type ids.
            var parsedloot = ExtMethods.ToItemList(loot, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
            // A fresh list on every call means that running Parse twice replaces the expansion
            // instead of appending a second copy.
            parsedLoot = new List<int>();
            foreach (var item in parsedloot)
            {
                // Example: items (type 5, count 3) and (type 7, count 1) give [5, 5, 5, 7]; a
                // count of zero or below adds nothing for that item.
                for (var i = 0; i < item.count; i++)
                {
                    parsedLoot.Add(item.type);
                }
            }
        }
        catch (Exception e)
        {
            EasyGame.Log.Error("{0}\n{1}", e.Message, e.StackTrace);
            // Assignments made before the throw are kept: if loot fails, parsedLootPreview already
            // holds the new list while parsedLoot keeps its previous value.
            return false;
        }
        return true;
    }
}

/**** 累计充值活动 ****/
public class table_累计充值活动
{
    public List<Item> parsedReward;
    public int id; // 编号
    public int price; // 累计充值
    public string reward; // 领取奖励

    /// <summary>
    /// Any exception from ToItemList is logged and reported as false; parsedReward then keeps
    /// whatever it held before.
    /// </summary>
    public bool Parse() 
    {
        try 
        {
            parsedReward = ExtMethods.ToItemList(reward, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        }
        catch (Exception e)
        {
            EasyGame.Log.Error("{0}\n{1}", e.Message, e.StackTrace);
            return false;
        }
        return true;
    }
}

/**** 超级精灵表 ****/
public class table_超级精灵 
{
    public List<Item> parsedItem; 
    public int ID; // 编号
    /// <summary>
    /// This string field has the same name as the Item type, which is why Parse reads it as
    /// this.Item.
    /// </summary>
    public string Item; // 每日礼包

    public bool Parse() 
    {
        try 
        {
            // this.Item refers to the string field above, not the Item type.
            parsedItem = ExtMethods.ToItemList(this.Item, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        }
        catch (Exception e)
        {
            // The table name is put in front of the message so the log shows which table's row
            // failed.
            EasyGame.Log.Error("超级精灵表:\n{0}\n{1}", e.Message, e.StackTrace);
            return false;
        }
        return true;
    }
}

/**** 累冲精灵表 ****/
public class table_累冲精灵 
{
    public Item parsedPreview;
    public List<Item> parsedItem; 
    public int ID; // 编号
    public int doses; // 累计比例
    public string preview; // 预览
    public string Item; // 奖励

    public bool Parse() 
    {
        try 
        {
            // preview is a single item, read with ToItem and only itemSeparator1, while the reward
            // list below needs both separators.
            parsedPreview = ExtMethods.ToItem(preview, GameTables.itemSeparator1);
            // If preview throws, this line does not run and parsedItem keeps its previous value.
            parsedItem = ExtMethods.ToItemList(this.Item, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        }
        catch (Exception e)
        {
            EasyGame.Log.Error("累冲精灵表:\n{0}\n{1}", e.Message, e.StackTrace);
            return false;
        }
        return true;
    }
}

/**** 预约礼包 ****/
public class table_预约礼包 
{
    public Item parsedItemForFree;
    public Item parsedItemForPay;
    public int ID; // 编号
    public string itemForFree; // 预约奖励
    public string itemForPay; // 正式奖励
    public int itemCost; // 预约消费

    /// <summary>
    /// There is no try/catch here: a parse failure reaches the caller as an exception, and true is
    /// returned only after both items are read.
    /// </summary>
    public bool Parse() 
    {
        parsedItemForFree = ExtMethods.ToItem(itemForFree, GameTables.itemSeparator1);
        parsedItemForPay = ExtMethods.ToItem(itemForPay, GameTables.itemSeparator1);
        return true;
    }
}

/**** 元旦精灵 ****/
public class table_元旦精灵 
{
    public List<int> parsedItemBuy; 
    public int id; // id
    public int money; // 钻石
    public string itemBuy; // 可领精灵
    public int picture; // 预览

    public bool Parse() 
    {
        // Parsed as plain ints with itemSeparator1 only, so no per-entry counts are kept.
        parsedItemBuy = ExtMethods.ToIntList(itemBuy, GameTables.itemSeparator1);
        return true;
    }
}
/**** 一元礼包 ****/
public class table_一元礼包 
{
    public List<Item> parsedItem; 
    public int id; // 编号
    public string ZHUSHI; // 注释
    public string itemDay; // 每日礼包

    public bool Parse() 
    {
        // Unlike the try/catch tables, an exception here goes straight to the caller.
        parsedItem = ExtMethods.ToItemList(itemDay, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        return true;
    }
}

/**** VIP每日礼包 ****/
public class table_VIP每日礼包 
{
    public List<Item> parsedRewardList; 
    public int id; // 编号
    public int vipLevel; // vip等级要求
    public string rewardList; // 奖励物品
    public string ZHUSHI; // 备注

    /// <summary>
    /// Logs and returns false on failure, with no table name in the message.
    /// </summary>
    public bool Parse() 
    {
        try 
        {
            parsedRewardList = ExtMethods.ToItemList(rewardList, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        }
        catch (Exception e)
        {
            EasyGame.Log.Error("{0}\n{1}", e.Message, e.StackTrace);
            return false;
        }
        return true;
    }
}

/**** 成长计划表 ****/
public class table_成长计划 
{
    public Item item; 
    public int id; // 编号
    public int level; // 需要等级
    public string rewardList; // 奖励

    public bool Parse() 
    {
        try 
        {
            // The reward is a single Item read with ToItem and stored in the field named item.
            item = ExtMethods.ToItem(rewardList, GameTables.itemSeparator1);
        }
        catch (Exception e)
        {
            EasyGame.Log.Error("成长计划表:\n{0}\n{1}", e.Message, e.StackTrace);
            return false;
        }
        return true;
    }
}

/**** 神兽降临表 ****/
public class table_神兽降临 
{
    public List<Item> parsedItem; 
    public int ID; // 编号
    public string Item; // 奖励
    
    public bool Parse() 
    {
        try 
        {
            parsedItem = ExtMethods.ToItemList(this.Item, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        }
        catch (Exception e)
        {
            EasyGame.Log.Error("神兽降临表:\n{0}\n{1}", e.Message, e.StackTrace);
            return false;
        }
        return true;
    }
}

/**** 每日消费表 ****/
public class table_每日消费 
{
    public List<Item> parsedRewardList;
    public int ID; // 编号
    public int CostMoneyType; //消费类型
    public int Price; // 消费量
    public string RewardList; // 奖励物品

    public bool Parse() 
    {
        // There is no error handling; a bad RewardList throws out of Parse.
        parsedRewardList = ExtMethods.ToItemList(RewardList, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        return true;
    }
}

/**** 每日充值表 ****/
public class table_每日充值 
{
    public List<Item> parsedRewardList; 
    public int ID; // 编号
    public int Price; // 消费量
    public string RewardList; // 奖励物品

    public bool Parse() 
    {
        parsedRewardList = ExtMethods.ToItemList(RewardList, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        return true;
    }
}
/**** 登录有礼 ****/
public class table_登录有礼 
{
    public List<Item> parsedGetItem; 
    public int id; // 编号
    public string ZHUSHI; // 注释
    public string getItem; // 领取物品

    public bool Parse() 
    {
        parsedGetItem = ExtMethods.ToItemList(getItem, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        return true;
    }
}

/**** 首充团购 ****/
public class table_首充团购 
{
    public List<Item> parsedItem; 
    public int ID; // 编号
    public int doses; // 充值额度
    public int population; // 团购人数
    public string Item; // 团购物品

    public bool Parse() 
    {
        parsedItem = ExtMethods.ToItemList(this.Item, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        return true;
    }
}

/**** 开服竞赛 ****/
public class table_开服竞赛 
{
    /// <summary>
    /// Parse fills this list from the contest field, not from a field of its own.
    /// </summary>
    public List<Item> reward; // 奖励
    public int id; // 编号
    public string contest; // 竞赛
    public int rewards; // 奖励人数
    public int title; // 每个排名的称号
    public int condition; // 开启条件
    public int duration;
    public string introduce;
    public string top;
    public bool Parse() 
    {
        // Only contest is parsed; introduce and top stay as raw text.
        reward = ExtMethods.ToItemList(contest, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        return true;
    }
}

/**** 集字活动表 ****/
public class table_集字活动 
{
    public List<Item> costItems;
    public List<Item> reward; // 兑换物品
    public int id; // id
    public int sort; // 道具类型
    public string price;
    public int countLimit; // 兑换次数限制
    public string goods; // 兑换物品

    /// <summary>
    /// Void, so failures can only surface as exceptions; table_中秋集字 below does the same work but
    /// returns true.
    /// </summary>
    public void Parse() 
    {
        reward = ExtMethods.ToItemList(goods, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        // costItems is parsed after reward, so if goods throws, costItems is not touched.
        costItems = ExtMethods.ToItemList(price, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
    }
}

/**** 中秋集字表 ****/
public class table_中秋集字 
{
    public List<Item> costItems;
    public List<Item> reward; // 兑换物品
    public int id; // id
    public int sort; // 道具类型
    public string price;
    public int countLimit; // 兑换次数限制
    public string goods; // 兑换物品

    /// <summary>
    /// Same parsing as table_集字活动 with a bool result, but with no try/catch it returns true or
    /// throws and never returns false.
    /// </summary>
    public bool Parse() 
    {
        reward = ExtMethods.ToItemList(goods, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        costItems = ExtMethods.ToItemList(price, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        return true;
    }
}

/**** 开服大比拼表 ****/
public class table_开服大比拼 
{
    public Item parsedRank;
    public List<Item> parsedLv;
    public List<Item> parsedGenius;
    public List<Item> parsedFighting;
    public int id; // id
    public string rank; // 排行奖励
    public string lv; // 练度奖励
    public string genius; // 宠物天赋奖励
    public string fighting; // 宠物战斗力奖励

    public bool Parse() 
    {
        // rank is a single item, while lv, genius and fighting are each item lists; if any one of
        // them throws, none of the later ones is parsed.
        parsedRank = ExtMethods.ToItem(rank, GameTables.itemSeparator1);
        parsedLv = ExtMethods.ToItemList(lv, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        parsedGenius = ExtMethods.ToItemList(genius, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        parsedFighting = ExtMethods.ToItemList(fighting, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        return true;
    }
}

/**** 月饼活动表 ****/
public class table_月饼活动 
{
    public List<Item> parsedItem; 
    public int id; // 编号
    public int money; // 充值额度
    public string Item; // 月饼PVE物品

    public bool Parse() 
    {
        parsedItem = ExtMethods.ToItemList(this.Item, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        return true;
    }
}

/**** 圆圆月饼 ****/
public class table_圆圆月饼 
{
    /// <summary>
    /// Set by Parse from the Item string through ExtMethods.ToInt.
    /// </summary>
    public int itemId;
    public List<Item> parsedAward;
    /// <summary>
    /// rankReward[i] is the item list parsed from rankMailReward[i], so both lists share indexes.
    /// </summary>
    public List<List<Item>> rankReward;
    /// <summary>
    /// Raw ':'-separated pieces of top, kept alongside their parsed form.
    /// </summary>
    public string[] rankMailReward;
    public int id; // ID
    public string picture; // 形象ID
    public int overeat; // 撑饱上限次数
    public string Item; // 物品ID
    public int big; // 圆圆月饼大小
    public int feed; // 喂食完成百分比
    public string award; // 奖品
    public string top; // 排行奖励

    public bool Parse() 
    {
        itemId = ExtMethods.ToInt(Item);
        parsedAward = ExtMethods.ToItemList(award, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        // top "A:B:C" yields three pieces and a top without ':' yields one; a null top throws
        // NullReferenceException, which this method does not catch.
        rankMailReward = top.Split(':');
        var length = rankMailReward.Length;
        // The capacity equals the piece count, so the Add calls below never need to grow the list.
        rankReward = new List<List<Item>>(length);
        for (var i = 0; i < length; i++)
        {
            var temp = rankMailReward[i];
            // The colon split happens first, so a colon can never reach ToItemList inside a piece.
            var itemList = ExtMethods.ToItemList(temp, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
            rankReward.Add(itemList);
        }
        return true;
    }
}

/**** 消费大血拼 ****/
public class table_消费大血拼 
{
    public List<Item> parsedItem; 
    public int ID; // 编号
    public string Item; // 消费限定

    public bool Parse() 
    {
        parsedItem = ExtMethods.ToItemList(this.Item, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        return true;    
    }
}

/**** 至尊首充表 ****/
public class table_至尊首充 
{
    public List<Item> parsedItem; 
    public int ID; // 编号
    public int doses; // 充值比例（人民币）
    public string preview; // 预览
    public string Item; // 奖励物品

    public bool Parse() 
    {
        parsedItem = ExtMethods.ToItemList(this.Item, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        return true;    
    }
}

/**** 天天充值表 ****/
public class table_天天充值 
{
    public List<Item> parsedItem; 
    public int id; // 编号
    public int time; // 充值时间
    public int doses; // 充值比例（人民币）
    public string Item; // 奖励物品

    public bool Parse() 
    {
        try 
        {
            parsedItem = ExtMethods.ToItemList(this.Item, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        }
        catch (Exception e)
        {
            EasyGame.Log.Error("{0}\n{1}", e.Message, e.StackTrace);
            return false;
        }
        return true;
    }
}

/**** 每日送礼表 ****/
public class table_每日送礼 
{
    /// <summary>
    /// Set by Parse through TimeSpan.Parse, with the same format rules as parsedEndTime below.
    /// </summary>
    public TimeSpan parsedTime; 
    public TimeSpan parsedEndTime; 
    public List<Item> parsedRewardList;
    public int ID; // 编号
    public string time; // 领取时间段
    public string endtime; // 领取结束时间段
    public string RewardList; // 奖励物品

    public bool Parse() 
    {
        try 
        {
            // TimeSpan.Parse reads "12:30" as 12 hours 30 minutes but a bare "8" as 8 days;
            // malformed text throws FormatException, which the catch turns into false.
            parsedTime = TimeSpan.Parse(time);
            // If endtime is bad, parsedTime is already overwritten while parsedEndTime and
            // parsedRewardList keep their old values.
            parsedEndTime = TimeSpan.Parse(endtime);
            parsedRewardList = ExtMethods.ToItemList(RewardList, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        }
        catch (Exception e)
        {
            EasyGame.Log.Error("{0}\n{1}", e.Message, e.StackTrace);
            return false;
        }
        return true;
    }
}

/**** 幸运轮盘 ****/
public class table_幸运转盘 
{
    public Item parsedItems;
    public Item parsedPrice;
    public List<Item> parsedAward;
    public Item parsedCommodity;
    public int id; // 随机ID
    public int weight; // 随机权重
    public string items; // 物品
    public string price; // 价格
    public int experience; // 经验值
    public int integral; // 积分
    public int upgrade; // 升级值
    public string award; // 连续10次抽奖奖励
    public int time; // 时间
    public string commodity; // 商品单价
    public int StorePrice; // 商店刷新
    public int zoumadeng1; // 走马灯1
    public int zoumadeng2; // 走马灯2

    /// <summary>
    /// items is parsed on every call, but price, award and commodity are parsed only when they are
    /// non-empty.
    /// </summary>
    public bool Parse() 
    {
        // There is no emptiness check here, so whatever items holds goes straight to ToItem.
        parsedItems = ExtMethods.ToItem(items, GameTables.itemSeparator1);
        // When price is null or empty, parsedPrice is left as it was, which is the default value
        // on a new row; the award and commodity checks below work the same way.
        if (!string.IsNullOrEmpty(price))
            parsedPrice = ExtMethods.ToItem(price, GameTables.itemSeparator1);
        if (!string.IsNullOrEmpty(award))
            parsedAward = ExtMethods.ToItemList(award, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        if (!string.IsNullOrEmpty(commodity))
            parsedCommodity = ExtMethods.ToItem(commodity, GameTables.itemSeparator1);
        return true;
    }
}

/**** 元旦任务 ****/
public class table_元旦任务 
{
    public List<Item> parsedRewards1; 
    public int id; // ID
    public string QuestTitle; // 任务标题
    public string QuestInformation; // 任务信息
    public int LimitedNum; // 限制次数
    public string unit; // 单位
    public int Acquisitionactive; // 每次任务活跃值
    public int totaldegree; // 总进度
    public int Unreset; // 达标时间段是否可重置
    public int skip; // 跳转到
    public int integral; // 限制积分
    public string Reward1; // 活跃奖励

    public bool Parse() 
    {
        // An empty Reward1 leaves parsedRewards1 unset rather than calling ToItemList on it.
        if (!string.IsNullOrEmpty(Reward1))
            parsedRewards1 = ExtMethods.ToItemList(Reward1, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        return true;
    }
}

/**** 七日任务 ****/
public class table_七日任务
{
    public List<Item> parsedReward;
    public List<Item> parsedReward1; 
    public int id; // 编号
    public int type; // 任务类型
    public string QuestTitle; // 任务标题
    public string QuestInformation; // 任务信息
    public int LimitedNum; // 阶段目标次数
    public string unit;  // 单位
    public int GoToNumber; // 跳转UI
    public string Reward; // 活跃度奖励
    public int integral; // 进度满足前置任务才显示
    public string Reward1; // 个人进度奖励

    public bool Parse() 
    {
        // Reward is parsed unconditionally, so an unusable value throws out of Parse.
        parsedReward = ExtMethods.ToItemList(Reward, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        // Reward1 is parsed only when integral is non-zero; with integral 0, parsedReward1 stays
        // at its default whatever Reward1 contains.
        if (integral != 0)
            parsedReward1 = ExtMethods.ToItemList(Reward1, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
        return true;
    }
}

/**** 活动配置 ****/
public class table_活动配置 
{
    /// <summary>
    /// This table has no Parse, so all values are used as loaded.
    /// </summary>
    public int level; // 解锁等级
    public int newactivity;
    public int activity; // 活跃度类型
    public int timelimit; // 持续时间
    public int hilarity; // 欢乐值
}

/**** 任务活跃度奖励 ****/
public class table_任务活跃度奖励
{
    public int id; // id
    public int active; // 活跃度
    /// <summary>
    /// Reward1 to Reward4 stay as raw strings because this class has no Parse; whoever reads them
    /// has to split them.
    /// </summary>
    public string Reward1; // 基础奖励
    public string Reward2; // 欢乐值每n震荡
    public string Reward3; // 欢乐值每n瞪眼
    public string Reward4; // 欢乐值每n哭泣
}

/**** 宝可梦升阶 ****/
public class table_宝可梦进阶 {
    public int quality;
    public int QualityMax;
    /// <summary>
    /// The two percentage-style columns are doubles, while the level additions below are ints.
    /// </summary>
    public double AdvancedPricePer;
    public double AdvPropertiesPer;
    public int PkmLoveLvAdd;
    public int PkmLvAdd;
}

/**** 一键捕捉 ****/
public class table_一键捕捉 
{
    public int quality; // 天赋难度
    public int diamond; // 消耗钻石
}

/**** 游戏公告 ****/
public class table_公告 
{
    public int ID; // 编号
    public string Detail; // 描述
    /// <summary>
    /// Time is stored as text and, unlike the times in table_每日送礼, no Parse converts it.
    /// </summary>
    public string Time; // 停服时间
    public int Type; // 类型
}

/**** 克制属性 ****/
public class table_克制属性 
{
    public int Id; // 编号
    public string Name; // 名称
    public string Kezhi; // 克制属性
    public int bg; // 底纹
}
/**** 战斗地铁 ****/
public class table_战斗地铁
{
    public int ID; // 站编号
    public int Type; // 类型
    public string Name; // 站名字
    /// <summary>
    /// CombatPower is a string, not a number, so readers must convert it themselves.
    /// </summary>
    public string CombatPower; // 战力
    public int LeadLevel; //领队等级
    public int LevelMonster; //关卡等级
    public string Reward; //奖励
}

/**** 战斗地铁设置 ****/
public class table_战斗地铁设置
{
    public int id; //序号
    public int nextLv; //下一等级关卡
    public int lvUpItem; //升级消耗
    public int lvUpUse; //升级选择几次才算成功一次
    /// <summary>
    /// discount is the only fractional column in this table.
    /// </summary>
    public double discount; //赢的折扣
    public int perExp; //每关经验
    public int randClip; //经验随机值
}


/**** 生蛋孵化 ****/
public class table_生蛋孵化 
{
    public int id; // 编号
    public int grade; // 稀有度
    /// <summary>
    /// name holds text, while grade holds the numeric value.
    /// </summary>
    public string name; // 稀有度
}

/**** 生蛋孵化 ****/
public class table_宠物随机蛋孵化 
{
    public int id; // ID
    public string zhushi; // 注释
    public int loot; // 掉落
    public string res; // 素材
    public int grade; // 宠物品质
    public string detail; // 描述
    public string name; // 名称
}

/**** 常量表 ****/
public class table_常量 
{
    public string ConstName; // 常量名称
    /// <summary>
    /// ConstValue is kept as a string for every constant, so each reader converts it to the type it
    /// needs.
    /// </summary>
    public string ConstValue; // 常量值
    public string Inco; // 备注
    public string Chinese; // 中文名称
}

/**** 精灵大赛奖励表 ****/
public class table_精灵大赛奖励 
{
    public int ID; // 编号,对应divide字段
    public string name; // 大区名称
    public string preview; // 预览
}

/**** 钻石点金 ****/
public class table_钻石点金 
{
    public int typeid; // ID
    public int costDam; // 消耗（钻石）
    public int getGold; // 点出金币
    public string towCril;
}

/**** 天降钻石 ****/
public class table_天降钻石 
{
    public int ID; // 编号
    public int recharge; // 累计充值比例（人民币）
    public int doses; // 充值比例（人民币）
    public int Price; // 参考额度（人民币）
    public int acquiresmall; // 领取最小钻石数量
    public int acquiremax; // 领取最大钻石数量
}

/**** 十连福利 ****/
public class table_十连福利 
{
    public int id;
    public int draws; // 扭蛋次数限制
    public string award; // 随机宠物给予额度
}

/**** 钻石消费表 ****/
public class table_钻石消费 
{
    public int ID; // 消费ID
    public int CostMoneyType; // 消费类型
    public int Price; // 消费量
    public string RewardList; // 奖励物品
}

/**** 关卡自动 ****/
public class table_关卡自动
{
    public int id;//副本id
    public int autoPower;//一键战力
}


/**** 副本数据表 ****/
public class table_副本地图
{
    public int ID;
    public string Name;
    public string Production;
    public string Descripition;
    public string Map;
    public int DungeonId;
    public string DayElfShow;
    public string NightElfShow;
    public string DayItemsShow;
    public string NightItemsShow;
    public int Swim; // 可否游泳
    public string EffectName; // 副本特效名称
}

/**** 怪物能力 ****/
public class table_怪物能力
{
    public int DungeonsID;
    public string ZHUSHIID;
    public int ElfID;
    public int Level;
    public int Grid; // 阵容格子
    public string Skill;
    /// <summary>
    /// bossScale is the only floating-point column among the stats.
    /// </summary>
    public float bossScale;
    public int HPFixation;
    public int HpIndiv;
    public int AtkIndiv;
    public int DefIndiv;
    public int AtkSpIndiv;
    public int DefSpIndiv;
    public int SpeIndiv;
    public int HpBase;
    public int AtkBase;
    public int DefBase;
    public int AtkSpBase;
    public int DefSpBase;
    public int SpeBase;
    public int LoveLevel;
    public int star;
    public int Buff1;
    public int Buff1Parm;
    public int Buff2;
    public int Buff2Parm;
    public int AddHpBase;
    public int AddAtkBase;
    public int AddDefBase;
    public int AddAtkSpBase;
    public int AddDefSpBase;
    public int AddSpeBase;
    public int LoveExp;
}

/**** 神器特性表 ****/
public class table_神器特性 
{
    public int id; // 编号
    public int type;// 类型
    public string textE; // 名称
    public string ZHUSHI; // 描述
    public string anum1; // 调试用数值
    public int openCondition; // 激活条件后
    public int openCondition2; // 激活条件后
    public int openNumber2; // 激活条件2次数
    public int xiaoGuotarget; // 作用目标
    public double xiaoGuopro; // 效果属性
    public int xiaoGuoType1; // 第一条件-天赋密钥类型
    public double xiaoGuoNum1; // 第二条件-数值
    public int xiaoGuoType2; // 第二值-天赋密钥类型
    public double xiaoGuoNum2; // 第二值-数值
    public int pro; // 概率
    public int color;// 颜色
}

/**** 神器附加属性表 ****/
public class table_神器附加属性
{
    public int type; // 神器特性类型
    public int effectId; // 神器属性
    public int pro; // 概率
}

/**** 神器附加类型表 ****/
public class table_神器附加类型 
{
    public int id; // 编号
    public string textE; // 数据表
    public int pro; // 出现概率
    public string attribute; // 属性效果
}

/**** 神器强化相关表 ****/
public class table_神器强化相关
{
   
    public int id; // 品质数据ID
    public int upItems; // 提供强化经验值
    public int effectId; // 属性效果
}

/**** 所有装备效果引用表 ****/
public class table_所有装备效果引用表 
{
    public int id; // id
    public string zhushi; // 注释
    public double fireSkill; // 增加火系技能伤害
    public double waterSkill; // 增加水系技能伤害
    public double grassSkill; // 增加草系技能伤害
    public double demonSkill; // 增加恶魔系技能伤害
    public double evilSkill; // 增加恶系技能伤害
    public double dragonSkill; // 增加龙系技能伤害
    public double iceSkill; // 增加冰系技能伤害
    public double ghostSkill; // 增加幽灵系技能伤害
    public double generalSkill; // 增加一般系技能伤害
    public double electricSkill; // 增加电系技能伤害
    public double insectSkill; // 增加虫系技能伤害
    public double flightSkill; // 增加飞行系技能伤害
    public double groundSkill; // 增加地面系技能伤害
    public double rockSkill; // 增加岩系技能伤害
    public double grappleSkill; // 增加格斗系技能伤害
    public double superSkill; // 增加超能系技能伤害
    public double steelSkill; // 增加钢系技能伤害
    public double poisonSkill; // 增加毒系技能伤害
    public double critDamage; // 增加爆击伤害
    public double critChance; // 增加爆击率
    public double hit; // 增加命中率
    public double evade; // 增加闪避率
    public double damageUpPer; // 增加技能系统伤害
    public double damageDownPer; // 减少技能系统伤害
    public double hpPer; // 加血百分比
    public double atkPer; // 攻击百分比
    public double atkSpPer; // 特殊攻击百分比
    public double defPer; // 防御百分比
    public double defSpPer; // 特殊防御百分比
    public double spePer; // 速度百分比
    public int hp; // 加血值
    public int atk; // 攻击值
    public int atkSp; // 特殊攻击值
    public int def; // 防御值
    public int defSp; // 特殊防御值
    public int spe; // 速度值
}

/**** 宝可梦不可繁殖列表 ****/
public class table_宝可梦不可繁殖列表 
{
    public int id; // 编号
    public string name; // 名字
    public string dcr; // 名字
}

/**** 宝可梦携带品格子 ****/
public class table_宝可梦携带品格子 
{
    public int id;
    public int unlockElfLevel; // 开启等级
    public int bringType; // 携带品类型
}

/**** 宝可梦携带品 ****/
public class table_宝可梦携带品 
{
    public int id; // 编号
    public string resours; // 图标
    public string name; // 名称
    public string desc; // 描述
    public int quality; // 品阶类型
    public int type; // 类型
    public int level; // 阶级
    public int upItems;
    public int effectId; // 效果
    public string attribute; // 开启属性1
}

/**** 宝可梦跟随格子解锁 ****/
public class table_宝可梦跟随格子解锁 
{
    public int id; // 编号
    public string open; // 其他解锁方式
    public int upLove; // 亲密度直接解锁
}

/**** 宝可梦助阵格子 ****/
public class table_宝可梦助阵格子 
{
    public int id; // 编号
    public int unlockLevel; // 解锁等级
}

/**** 宝可梦个体值 ****/
public class table_宝可梦个体值 
{
    public int ID; // 编号
    public int Weight; // 个体等级
    public int valueMIX; // 个体值下限
    public int valueMAX; // 个体值上限
}

/**** 宝可梦等级 ****/
public class table_宝可梦等级 
{
    public int level; // 等级
    public int exp; // 经验值
    public int money; // 品阶升级消耗品
}

/**** 宝可梦亲密度 ****/
public class table_宝可梦亲密度 
{
    public int level; // 亲密等级
    public int exp; // 亲密度
    public float hit; // 增加命中
    public float evade; // 增加闪避
    public float critChance; // 爆击率增加
}

/**** 精灵三选一 ****/
public class table_精灵三选一 
{
    public int id;
    public int duration; // 持续时间
    public string choice1; //0哪几项不受影响，有哪几种基础属性
    public string choice2; //1哪几项不受影响，有哪几种基础属性
    public string choice3; //2哪几项不受影响，有哪几种基础属性
}

/**** 宝可梦品阶相关 ****/
public class table_宝可梦品阶相关 
{
    public int level; // 宠物品阶
    /// <summary>
    /// price stays as raw text; this class has no Parse to turn it into items.
    /// </summary>
    public string price; // 品阶升级消耗
    public double catchProb; // 捕获概率
    public int lvDeviation; // 随机等级偏差
    public double helpElfPre; // 助战精灵名额
    public double abilityUp; // 能力提升
}


/**** 努力值升阶 仅提升星级和上限****/
public class table_努力值升阶
{
    public int level;//宠物星级
    public int everyValueLimit;//个体值上限  努力值
    public int ttSeerValue;//天赋推荐个体值
    public int LimitStar; //天赋推荐宠物星级
    public int nextLv;//升星后等级
    public string nextcost;//升星消耗材料道具  //itemid*number
    public int elfCost;//平级材料 使用宠物id
}

/**** 宝可梦技能 ****/
public class table_宝可梦技能 
{
    public int id; // 编号
    public string Icon;
    public string name;
    public string zhishi1;
    public string zhishi2;
    public int DamageType; // 伤害公式ID
    public int skillType; // 技能种类
    public int damage; // 技能基准威力
    public double hit; // 技能基准命中/基准成功率
    public int ex; // 技能效果ID
    public int attribute; // 克制条件ID
    public string desc;
    public string zhushi3; // 效果参数备注
    public string effect; // 效果参数
    public int target; // 目标类型ID
    public int resGather; //世界地点
    public int resFire; // 战斗地点
    public int resFly; // 飞行舞台
    public int resBoom; // 爆裂地点
    public int shakeBg; // 震动背景等级
    public string voice; // 技能道具-音效
    public int blackBg; // 技能的黑色背景
    public int showBg; // 显示火焰背景
    public int frequencyLimit; // 技能生效回合
    public int preview; // 技能预览
}


/**** 宝可梦星级改变 ****/
public class table_宝可梦星级改变 
{
    public int oldLever; // 转化前等级
    public int newLever; // 转化后等级
}

/**** 精灵特性类天赋 ****/
public class table_精灵特性类天赋 
{
    public int id; // ID
    public string name; // 特性名称
    public string desc; // 描述
    public string icon;// 图标
    /// <summary>
    /// star0 to star4 are raw strings and nothing in this class parses them.
    /// </summary>
    public string star0; // 天赋1
    public string star1; // 天赋2
    public string star2; // 天赋3
    public string star3; // 天赋4
    public string star4; // 天赋5
}

/**** 精灵天赋 ****/
public class table_精灵天赋 
{
    public int talentGroupId; // id
    public int askLv; // askLv
    /// <summary>
    /// Raw form read by Parse: entries are split by itemSeparator2, and each entry's parts by
    /// itemSeparator1 as type, skill and an optional level.
    /// </summary>
    public string talentIdArray; // talentId
    public string costItem; // 消耗物品
    public double counterDamageAddStar; // 额外增加暴击伤害
    public int alladd;
    public int count;
    /// <summary>
    /// Holds one TalentParam per entry of talentIdArray, in the same order as the text.
    /// </summary>
    public List<TalentParam> parsedTalentIdArray;
    /// <summary>
    /// Stays null when costItem is null, empty or whitespace, and CanUpgrade relies on that.
    /// </summary>
    public List<Item> parsedCostItem;

    /// <summary>
    /// Has no try/catch and no result, so any malformed entry throws out to the caller, and the
    /// entries already added stay in parsedTalentIdArray.
    /// </summary>
    public void Parse() 
    {
        // A null talentIdArray throws NullReferenceException here; an empty one gives a single
        // empty entry, whose int.Parse below throws FormatException.
        var values = talentIdArray.Split(GameTables.itemSeparator2);
        var length = values.Length;
        // The capacity is the entry count, and the list is rebuilt from scratch on each call.
        parsedTalentIdArray = new List<TalentParam>(length);
        for (var i = 0; i < length; i++) 
        {
            var param = new TalentParam();
            var temp = values[i].Split(GameTables.itemSeparator1);
            // Casting an int to an enum does not check that the value is defined, so any integer
            // is accepted as a type.
            param.type = (TalentType)int.Parse(temp[0]);
            // An entry needs at least two parts, otherwise indexing temp[1] throws
            // IndexOutOfRangeException.
            param.skill = int.Parse(temp[1]);
            // The third part is read only for Ability entries: an Ability entry with parts (type,
            // 12, 5) gets skill 12 and lv 5, an Ability entry with two parts keeps lv at its
            // default, and the third part of any other type is ignored.
            if (param.type == TalentType.Ability && temp.Length > 2)
                param.lv = int.Parse(temp[2]);
            parsedTalentIdArray.Add(param);
        }
        // Together the two checks match string.IsNullOrWhiteSpace, so a whitespace-only costItem
        // is skipped and parsedCostItem keeps its previous value, which is null on a new row.
        if (!string.IsNullOrEmpty(costItem) && costItem.Trim() != "")
            parsedCostItem = ExtMethods.ToItemList(costItem, GameTables.itemSeparator1, GameTables.itemSeparator2, "");
    }
    /// <summary>
    /// True only after Parse has run on a costItem with non-whitespace text; before Parse, or for a
    /// blank costItem on a new row, it is false.
    /// </summary>
    public bool CanUpgrade { get { return parsedCostItem != null; } }
}

/**** 宝可梦性格 ****/
public class table_宝可梦性格 
{
    public int id; // 性格ID
    public string icon;
    public string name; // 性格名称
    public double atk; // 攻击
    public double atkSp; // 特殊攻击
    public double def; // 防御
    public double defSp; // 特殊防御
    public double spe; // 速度
}

/**** 遭遇战 ****/
public class table_遭遇战 
{
    public int ID; // 编号
    /// <summary>
    /// Prob is stored as an int, so its resolution is one unit of that scale.
    /// </summary>
    public int Prob; // 战斗机率，万分比
    public string lootId; // 战斗掉落
}

/**** 元旦入口 ****/
public class table_元旦入口 
{
    public int type; // 类型
    public string resource; // 素材
}

/**** 携带品成长属性表 ****/
public class table_携带品成长属性 
{
    public int id; // 携带品类型
    public string notes; // 注释
    public int type; // 成长属性类型
    public int attributeId; // 成长属性ID
    public int rare1; // 碎片品质1
    public int rare2; // 碎片品质2
    public int rare3; // 碎片品质3
    public int rare4;
    public int rare5; // 碎片品质5
    public int rare6;
}

/**** 携带品吞噬提供的经验值表 ****/
public class table_携带品吞噬提供的经验值 
{
    public int lv; // 阶级
    public int rare1; // 碎片品质1
    public int rare2; // 碎片品质2
    public int rare3; // 碎片品质3
    public int rare4; // 碎片品质4
    public int rare5; // 碎片品质5
    public int rare6; // 碎片品质6
}

/**** 携带品初始属性表 ****/
public class table_携带品初始属性 
{
    public int id; // 携带品id
    public int rare; // 品质
    public int number; // 初始属性
    public int weight; // 成长权重
}

/**** 携带品升级表 ****/
public class table_携带品升级 
{
    public int lv; // 阶级
    public int rare1; // 碎片品质1
    public int rare2; // 碎片品质2
    public int rare3; // 碎片品质3
    public int rare4; // 碎片品质4
    public int rare5; // 碎片品质5
    public int rare6; // 碎片品质6
    public int newAttribute; // 碎片
    public int money; // 携带品升级消耗品
}

/**** 携带品总表 ****/
public class table_携带品总表 
{
    public int id; // id
    public string icon; // 图标
    public int type; // 携带品类型
    public string name; // 名字
    public string jieshao; // 携带品描述
    public string EffectDescribe; // 效果描述
    public int rare; // 携带品品质
    public int position; // 携带品位置
    public int Suiteffect; // 套装效果
    public int weight; // 成长权重
    public int basicAttributes; // 携带品基础属性
    public int lv1; // 本转1级需要物品
    public int lv2; // 本转2级需要物品
    public int lv3; // 本转3级需要物品
    public int lv4; // 本转4级需要物品
    public int lv5; // 本转5级需要物品
    public int lv6; // 本转6级需要物品
    public int lv7; // 本转7级需要物品
    public int lv8; // 本转8级需要物品
    public int lv9; // 本转9级需要物品
    public int lv10; // 本转10级需要物品
    public int lv11; // 本转11级需要物品
    public int lv12; // 本转12级需要物品
    public int lv13; // 本转13级需要物品
    public int lv14; // 本转14级需要物品
    public int lv15; // 本转15级需要物品
    /// <summary>
    /// Starts empty: 16 is only the initial capacity, while lv1 to lv15 give fifteen level fields,
    /// and nothing in this class fills the list.
    /// </summary>
    public System.Collections.Generic.List<int> parsedLvs = new System.Collections.Generic.List<int>(16);
}

/**** 秘境事件 ****/
public class table_秘境事件 
{
    public int id; // 事件类型
    public int Weight; // 权重
}

/**** 家园扩建相关表 ****/
public class table_家园扩建相关 
{
    public int level; // 等级
    public int setMax; // 家园组件位置总数
    public double basicAbility; // 家园基础能力
    public double extraAbility; // 额外家园赠能力
    public int UpItems; // 升级
}
/**** 闪光精灵 ****/
public class table_闪光精灵 
{
    public int ID; // 编号
    public int Money; // 消费
    public string RewardList; // 领取奖励
}

/**** 家具附加属性品质随机 ****/
public class table_家具附加属性品质随机 
{
    public int id;
    public int count1; // 初始属性
    public int count2; // 总属性数量
    public int pro;// 概率
}

/**** 家具附加属性类型随机 ****/
public class table_家具附加属性类型随机 
{
    public int id;
    public int effectId; // 家具随机产生的属性类型
    public int pro; // 概率
}

/**** 家具品相相关表 ****/
public class table_家具品相相关 
{
    public int id; // 光泽度ID
    public int color; // 光泽度
    public double quality; // 品质效果
    public int prob;
}

/**** 小屋家园 ****/
public class table_家具 
{
    public int id; // 家具ID
    public string itemName; // 家具名称
    public string text; // 使用说明
    public int type; // 家具种类
    public int sort; // 排序
    public int place; // 家具使用地
    public int icon; // 图标
    public string size; // 实际尺寸
    public string position; // 放置坐标
    public int effectId; // 效果参数ID
}

/**** 扭蛋掉落 ****/
public class table_扭蛋掉落 
{
    public int ID; // 编号
    public int Weight; // 权重
    public int ItemID; // 物品编号
    public int ItemCount; // 物品数量
    public string ZHUSHI; // 代码备注
}

/**** 扭蛋 ****/
public class table_扭蛋十连抽奖励 
{
    public int ID; // 编号
    public int count; // 抽奖次数
    public string reward; // 抽奖奖励
}

/**** 扭蛋 ****/
public class table_扭蛋 
{
    public int id; // ID
    public int count;
    public string name; // 名称
    public string info; // 主题
    public string showImage; // 预览像图片
    public string showBone; // 预览像骨骼动画
    public int costItemType; // 消耗类型
    public int costItemCount; // 消耗数量
    public int freeCount; // 免费次数
    public int freeInterval; // 免费时间
    public int reset; // 扭动重置
    public int loot; // 抽蛋掉落
    /// <summary>
    /// SpLoot is text, while loot and Fristloot are plain ints.
    /// </summary>
    public string SpLoot; // 特殊掉落
    public int Fristloot;
    public string GaGift; // 额外奖品
    public string substitute; // 替代品
}

/**** GM好友帮助 ****/
public class table_GM好友帮助 
{
    public int ID;
    public int elfID;
    public int count;
    public int askLV;
    public int HPFixation;
    public int HpIndiv;
    public int AtkIndiv;
    public int DefIndiv;
    public int AtkSpIndiv;
    public int DefSpIndiv;
    public int SpeIndiv;
    public int HpBase;
    public int AtkBase;
    public int DefBase;
    public int AtkSpBase;
    public int DefSpBase;
    public int SpeBase;
    public int LoveLevel;
    public int star;
}

/**** 神兽捕获 ****/
public class table_神兽捕获 
{
    public int ID; // 编号
    public int Unlock; // 开放关卡
    public int Limit; // 上限关卡
    public int Area; // 出现区域
    public string XY; // 出现区域
    public int ElfID; // 精灵ID
    public int DungeonsID; // 副本ID
    public int Times; // 总限制
    public int GetTimes; // 单次获取数量
}
/**** 金蛋送礼 ****/
public class table_金蛋送礼 
{
    public int id; // 编号
    public string Preview; // 预览
    public int costItemType; // 砸蛋道具ID
    public int costItemCount; // 砸蛋道具数量
    public int loot; // 掉落表
}

/**** 阵容格子类型表 ****/
public class table_阵容格子类型 
{
    public int id; // id
    public int typeid; // 类型
    public int level; // 等级
    public string name; // 名称
    /// <summary>
    /// itmes stays as raw text and nothing in this class parses it.
    /// </summary>
    public string itmes; // 开启条件
    public int nextId;
}

/**** 阵容格子加成表 ****/
public class table_阵容格子加成 
{
    public int id; // id
    public int grid; // 格子
    public double hp; // 生活
    public double atk; // 攻击
    public double atkSp; // 特殊攻击
    public double def; // 防御
    public double defSp; // 特殊防御
    public double spe; // 速度
}

/**** 公会boss ****/
public class table_公会boss 
{
    public int id; // 公会boss
    public int buildType; // 名望等级
    public int buildLevel; // 公会等级
    public int cost; // 道具等级加成
    /// <summary>
    /// The loot strings here and their preview counterparts stay unparsed because this class has no
    /// Parse.
    /// </summary>
    public string openLoot; // 开启奖励
    public string openLootLook; // 开启奖励预览
    public string helpLoot; // 助战奖励
    public string helpLootLook; // 助战奖励预览
    public int showPokemon; // 人物外观
    public int level; // 等级
    public int missionId;
    public int formation;
}

/**** 公会建筑表 ****/
public class table_公会建筑 
{
    public int id; // 编号
    public int level; // 建筑等级
    public int degree; // 攻击等级
    public int addMemberCount; // 增加成员
    public int pokemonCount; // 宠物数量
    public int cost; // 升级消耗
    public int effortAdd; // 宠物努力值增加
    public int loveAdd; // 亲密度加成
    public int maxTime; // 实时任务上限
    /// <summary>
    /// ContainAttribute is kept as text and is not split here.
    /// </summary>
    public string ContainAttribute; // 属性类型
}

/**** 公会日志 ****/
public class table_公会日志 
{
    public int ID; // ID
    public string content; // 日志内容
}

/**** 道馆名望等级以及收益 ****/
public class table_道馆名望等级以及收益 
{
    public int level; // 名望等级
    public int ex; // 所需经验
    public int effectID; // 获得仓库栏位增加量
    public int wofType; // 生成聊天记录类型
}

/**** 道馆转盘奖励 ****/
public class table_道馆转盘奖励 
{
    public int id; //ID
    public int type; // 权重组
    public int weight; // 权重
    public string items; // 奖励
    /// <summary>
    /// Filled by Parse from items through ToItem and itemSeparator1.
    /// </summary>
    public Item parsedItems;

    /// <summary>
    /// Void with no try/catch, so a bad items string throws out to the caller.
    /// </summary>
    public void Parse() 
    {
        parsedItems = ExtMethods.ToItem(items, GameTables.itemSeparator1);
    }

    /// <summary>
    /// Reads parsedItems, so Parse has to run first; before that the item passed on is the field's
    /// default value.
    /// </summary>
    public TurntableItem ToTurntableItem() 
    {
        // Each call builds a new TurntableItem from this row's id, weight and parsed item.
        var result = new TurntableItem();
        result.id = this.id;
        result.weight = this.weight;
        result.item = parsedItems;
        return result;
    }
}

/**** 道馆规则 ****/
public class table_道馆规则 
{
    public int ID; // 编号
    public string info; // 信息
}
}

#pragma warning restore 1591
