/*
 * Wraps rows of the game's data tables in typed objects, turning delimited string columns into
 * Item, ProbReward and int lists through extension methods and the separators held by GameTables.
 * Two patterns appear: T-prefixed wrappers parse a table_ row in their constructor and often keep
 * the row in data, while table_ classes hold raw columns as public fields and fill their parsed
 * fields only when Parse is called, so those fields are null until then. Many parsers skip empty
 * columns and leave the parsed field null; TDungeonMap also logs a warning, and two Parse methods
 * catch parse errors and return false. table_秘境层数 builds a fixed, ordered list of FamEvent
 * objects, and FamEvent.LeafSelect makes a weighted random choice among three weights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;

namespace Pokemon
{
	/// <summary>
	/// Parses a 副本地图 row once, at construction. Each list stays null when its column is empty, and
	/// a warning naming the row ID is logged instead of an exception.
	/// </summary>
	public class TDungeonMap
	{
		public List<int> DayElfShow;
		public List<int> NightElfShow;
		public List<int> ItemsShow;
		public table_副本地图 data;
		public TDungeonMap(table_副本地图 data)
		{
			if(!string.IsNullOrEmpty(data.DayElfShow))
				DayElfShow = data.DayElfShow.ToIntList(GameTables.itemSeparator2);
			else
				Log.Warning(string.Format("副本地图表DayElfShow存在空白字段未填字段,ID为:{0}", data.ID));
			// ItemsShow collects both the day and the night item columns: the day list is parsed
			// first and the night list is merged into it afterwards.
			if(!string.IsNullOrEmpty(data.DayItemsShow))
				ItemsShow = data.DayItemsShow.ToIntList(GameTables.itemSeparator2);
			else
				Log.Warning(string.Format("副本地图表ItemsShow存在空白字段未填字段,ID为:{0}", data.ID));
			if(!string.IsNullOrEmpty(data.NightItemsShow))
			{
				List<int> nightItems = data.NightItemsShow.ToIntList(GameTables.itemSeparator2);
				// If the day column was empty, ItemsShow is still null here, so the night list
				// becomes ItemsShow itself; otherwise it is appended. For example, day 1,2 and
				// night 3 give 1,2,3.
				if(ItemsShow == null)
					ItemsShow = nightItems;
				else
					ItemsShow.AddRange(nightItems);
			}
			else
				Log.Warning(string.Format("副本地图表ItemsShow存在空白字段未填字段,ID为:{0}", data.ID));
			if(!string.IsNullOrEmpty(data.NightElfShow))
				NightElfShow = data.NightElfShow.ToIntList(GameTables.itemSeparator2);
			else
				Log.Warning(string.Format("副本地图表NightElfShow存在空白字段未填字段,ID为:{0}", data.ID));
			// The raw row is kept so that its other columns stay reachable through data.
			this.data = data;
		}
	}
	public class table_七日登陆
	{
		public List<Item> parsedGetItem;
		public int id;
		public string ZHUSHI;
		public string getItem;
		/// <summary>
		/// Returns false instead of throwing when getItem cannot be parsed, after logging the
		/// message and stack trace. Because the assignment never completes on failure,
		/// parsedGetItem keeps its previous value, which is null on a first call.
		/// </summary>
		public bool Parse()
		{
			try{
				parsedGetItem = getItem.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			}
			catch(Exception e)
			{
				Log.Error("{0}\n{1}" , e.Message, e.StackTrace);
				return false;
			}
			
			return true;
		}
	}
	public class table_签到
	{
		public Item item;
		public int month;
		public int day;
		public string ZHUSHI;
		public string getItem;
		/// <summary>
		/// No exception is caught here, so a parse error from ToItem reaches the caller, and item
		/// is null until this runs.
		/// </summary>
		public void Parse()
		{
			item = getItem.ToItem(GameTables.itemSeparator1);
		}
	}
	
	#region 关卡表，按照关卡id进行存储
	public class table_关卡信息
	{		
		public List<ProbReward> reward;
		public int id;
		public string name;
		public int bg;
		public int fights;
		public int goldGet;
		public int expElf;
		public int expLead;
		public string Reward;
		public int Gold;
		public int Exp;
		public int playExp;
		public int MaxGold;
		public int MaxExp;
		public int Formation;
		public int boss;
		public int autoPower;
		/// <summary>
		/// A null or empty Reward returns early and leaves reward null, so code reading reward must
		/// allow for null.
		/// </summary>
		public void Parse()
		{
			if(string.IsNullOrEmpty(Reward))
			{
				return;
			}
			
			// Each entry becomes a ProbReward, parsed with both GameTables separators.
			reward = Reward.ToProbRewardList(GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
	}
	#endregion
	
	#region 祈愿转盘
	public class table_转盘活动
	{
		public Item parsedItems;
		public int id;
		public int weight;
		public string items;
		/// <summary>
		/// Returns true even when items is empty, in which case parsedItems stays null. Only a
		/// parse exception gives false, and it is logged first.
		/// </summary>
		public bool Parse()
		{
			try
			{
				if(!string.IsNullOrEmpty(items))
					parsedItems = items.ToItem(GameTables.itemSeparator1);
			}
			catch(Exception e)
			{
				Log.Error("{0}\n{1}" , e.Message, e.StackTrace);
				return false;
			}
			
			return true;
		}
	}
	#endregion

	
	#region 塔

	/// <summary>
	/// 塔层数信息
	/// </summary>
	public class table_塔信息
	{
		public List<int> loots;
		public List<Item> festivalCollectLoots;
		public List<Item> normalCollectLoots;
		public int id;
		public int gradeCombat;
		public int perID;
		public int expElf;
		public string lootPreview;
		public string loot;
		public int cost;
		public int formation;
		public int DungeonsID;
		public string NormalCollectLoot;
		public string FestivalCollectLoot;
		public void Parse()
		{
			// loot is split on a literal ';' rather than on a GameTables separator. Each column
			// left empty keeps its list null.
			if(!string.IsNullOrEmpty(loot))
				loots = loot.ToIntList(';');
			if (!string.IsNullOrEmpty (FestivalCollectLoot))
				festivalCollectLoots = FestivalCollectLoot.ToItemList (GameTables.itemSeparator1, GameTables.itemSeparator2);
			if (!string.IsNullOrEmpty (NormalCollectLoot))
				normalCollectLoots = NormalCollectLoot.ToItemList (GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
	}
	
	#endregion
	
	#region 遭遇战表
	/// <summary>
	/// 遭遇战
	/// </summary>
	public class Tengage
	{
		/// <summary>
		/// 权重
		/// </summary>
		public int weight;
		public List<int> loots;
		
		/// <summary>
		/// 小怪表的所有数据
		/// </summary>
		/// <param name="data">
		/// A <see cref="table_遭遇战"/>
		/// </param>
		public Tengage(table_遭遇战 data)
		{
			// The Prob column becomes weight, and the loots list comes from lootId split with
			// itemSeparator1.
			weight = data.Prob;
			loots = ExtMethods.ToIntList(data.lootId, GameTables.itemSeparator1);
		}
	}
	#endregion
	
	#region 充值

	public class TRecharge
	{
		public int id;
		public int diamonds;
		public double price;
		public string rewards;
		public List<Item> parsedRewards;
		public string rewardsAdd;
		public int vipAdd;
		public int MagicID;

		/// <summary>
		/// Diamonds and Price arrive as strings and go through int.Parse and double.Parse. These
		/// throw on empty or malformed text, and they read numbers in the current culture.
		/// </summary>
		public TRecharge(table_充值 data)
		{
			id = data.ID;
			vipAdd = data.AddVip;
			diamonds = int.Parse(data.Diamonds);
			price = double.Parse(data.Price);
			// rewards is built only when diamonds is positive. It pairs the numeric
			// ItemType.Diamonds code with the count, so 60 diamonds gives the type code, ';' and
			// 60, which is then parsed into parsedRewards. With 0 diamonds, both rewards and
			// parsedRewards stay null.
			if(diamonds > 0)
			{
				rewards = string.Format("{0};{1}", (int)ItemType.Diamonds, diamonds);
			}
			if(!string.IsNullOrEmpty(rewards))
				parsedRewards = rewards.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			MagicID = data.MagicID;
		}
		
		/// <summary>
		/// Builds the same fields from a table_IOS充值 row. MagicID is not copied here, so it keeps
		/// its default of 0.
		/// </summary>
		public TRecharge(table_IOS充值 data)
		{
			id = data.ID;
			vipAdd = data.AddVip;
			diamonds = int.Parse(data.Diamonds);
			price = double.Parse(data.Price);
			if(diamonds > 0)
			{
				rewards = string.Format("{0};{1}", (int)ItemType.Diamonds, diamonds);
			}
			if(!string.IsNullOrEmpty(rewards))
				parsedRewards = rewards.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
	}
	#endregion
	
	public class TTowerShop {
		public int id;
		public Item goods;
		public Item price;
		
		/// <summary>
		/// goods and price are each a single Item parsed with itemSeparator1.
		/// </summary>
		public TTowerShop(table_塔商城 data)
		{
			id = data.id;
			goods = data.goods.ToItem(GameTables.itemSeparator1);
			price = data.price.ToItem(GameTables.itemSeparator1);
		}
		
	}
	
	public class TMysteryShop
	{	
		public Item goods;
		public Item price;
		public table_神秘商店 data;
		
		public TMysteryShop(table_神秘商店 data)
		{
			goods = data.goods.ToItem(GameTables.itemSeparator1);
			price = data.price.ToItem(GameTables.itemSeparator1);
			this.data = data;
		}
	}
	#region 神奇商店
	public class table_神奇商店
	{
		public List<Item> itemParse;
		public int ID;
		public int OpenLv;
		public string item;
		public int price;
		public int limit;
		public string title;
		public string desc;
		public int recharge;
		/// <summary>
		/// itemParse stays null until Parse runs.
		/// </summary>
		public void Parse()
		{
			itemParse = item.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
	}
	#endregion
	
	public class THuoZhuanPan
	{
		public int id;
		public int weight;
		public Item parsedItems;
		/// <summary>
		/// Produces the same single Item that table_转盘活动.Parse produces from that row, but at
		/// construction and without catching parse errors. An empty items column leaves parsedItems
		/// null.
		/// </summary>
		public THuoZhuanPan(table_转盘活动 data)
		{
			id = data.id;
			weight = data.weight;
			if(!string.IsNullOrEmpty(data.items))
				parsedItems = ExtMethods.ToItem(data.items, GameTables.itemSeparator1);
		}
	}
	
	public class TQuest
	{
		public int id;
		public int category;
		public List<int> nexts;
		public QuestType type;
		public int limite;
		public int active;
		public string reward;
		public List<Item> parsedReward;
		public int reset;
		
		public TQuest(table_任务 data)
		{
			
			// category takes the row's type column, while type is LimitedType cast to QuestType.
			// nexts stays null when NextQuestID is empty and is otherwise split on ';'.
			this.id = data.id;
			this.category = data.type;
			if (!string.IsNullOrEmpty (data.NextQuestID)) {
				nexts = ExtMethods.ToIntList (data.NextQuestID, ';');
			}
			this.type = (QuestType)data.LimitedType;
			this.limite = data.LimitedNum;
			this.active = data.active;
			// Up to three reward columns are joined with '|' into one string before a single
			// ToItemList call, so Reward1 a with Reward2 b gives a|b. Because C# string
			// concatenation treats null as empty, a null Reward1 with a set Reward2 yields a
			// string that starts with '|'.
			this.reward = data.Reward1;
			if (!string.IsNullOrEmpty (data.Reward2))
				this.reward += "|" + data.Reward2;
			if (!string.IsNullOrEmpty (data.Reward3))
				this.reward += "|" + data.Reward3;
			this.parsedReward = reward.ToItemList (GameTables.itemSeparator1, GameTables.itemSeparator2);
			this.reset = data.ReSet;
		}
	}
	public class TActiveReward
	{
		public int id;
		public int active;
		public string reward;
		public List<Item> parsedReward;
		
		/// <summary>
		/// Uses the same '|' joining as TQuest but over four reward columns. reward keeps the
		/// joined text and parsedReward holds its parsed items.
		/// </summary>
		public TActiveReward(table_任务活跃度奖励 data)
		{
			this.id = data.id;
			this.active = data.active;
			this.reward = data.Reward1;
			if(!string.IsNullOrEmpty(data.Reward2))
				reward += "|" + data.Reward2;
			if(!string.IsNullOrEmpty(data.Reward3))
				reward += "|" + data.Reward3;
			if(!string.IsNullOrEmpty(data.Reward4))
				reward += "|" + data.Reward4;
			this.parsedReward = reward.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
		
	}
	//邮件
	public class TMail{
		public int id;
		public string title;
		public string content;
	}
	
	/// <summary>
	/// 扭蛋
	/// </summary>
	public class TGashapon
	{
		public int id;
		
		/// <summary>
		/// 抽几次
		/// </summary>
		public int count;
		
		/// <summary>
		/// 用来扭扭蛋的（道具）
		/// </summary>
		public int costItemType;

		/// <summary>
		/// 道具的数量
		/// </summary>
		public int costItemCount;

		/// <summary>
		/// 免费次数
		/// </summary>
		public int freeCount;
		
		/// <summary>
		/// 免费时间 s
		/// </summary>
		public int freeInterval;
		public int reset;
		public int loot;

		/// <summary>
		/// 首次掉落
		/// </summary>
		public int firstLoot;
		public Item substitute;
		
		/// <summary>
		/// 特殊掉落
		/// </summary>
		public List<Item> spLoot;
		
		/// <summary>
		/// 大奖
		/// </summary>
		public List<Item> gaGift;
		public table_扭蛋 data;
		/// <summary>
		/// Copies the 扭蛋 row's scalar columns and keeps the row in data. firstLoot comes from the
		/// Fristloot column. spLoot, gaGift and substitute are parsed only when their columns are
		/// non-empty and otherwise stay null.
		/// </summary>
		public TGashapon(table_扭蛋 data)
		{
			this.data = data;
			this.id = data.id;
			this.count = data.count;
			this.costItemType = data.costItemType;
			this.costItemCount = data.costItemCount;
			this.freeCount = data.freeCount;
			this.freeInterval = data.freeInterval;
			this.reset = data.reset;
			this.loot = data.loot;
			this.firstLoot = data.Fristloot;

			if (!string.IsNullOrEmpty(data.SpLoot))
				spLoot = data.SpLoot.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			if (!string.IsNullOrEmpty(data.GaGift))
				gaGift = data.GaGift.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			if(!string.IsNullOrEmpty(data.substitute))
				substitute = data.substitute.ToItem(GameTables.itemSeparator1);
		}
	}
	
	public class TJihuoma
	{
		public List<Item> items;
		public table_激活码奖励 data;
		public TJihuoma(table_激活码奖励 data)
		{
			// The content column becomes the item list, and the row is kept in data.
			items = data.content.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			this.data = data;
		}
	}
	
	public class THuoInvite
	{
		public List<Item> reward;
		public table_邀请 data;
		public THuoInvite(table_邀请 data)
		{
			reward = data.rewardList.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			this.data = data;
		}
	}
	
	public class TGuildBoss
	{
		public List<int> openLoot;
		public List<int> helpLoot;
		public table_公会boss data;
		public TGuildBoss(table_公会boss data)
		{
			// openLoot and helpLoot are int lists split from their columns with itemSeparator1.
			openLoot = data.openLoot.ToIntList(GameTables.itemSeparator1);
			helpLoot = data.helpLoot.ToIntList(GameTables.itemSeparator1);
			this.data = data;
		}
	}

	#region 家园秘境
	/// 家园秘境
	/// <summary>
	/// 家园秘境事件
	/// </summary>
	public class FamEvent
	{
		/// <summary>
		/// These are the only two flags that table_秘境层数.Parse sets to mark an event kind. Other
		/// kinds are told apart only by which fields are set and by their position in the events
		/// list.
		/// </summary>
		public bool unkown;
		public bool npc;
		public List<Item> loots;
		#region 打地鼠
		/// <summary>
		/// table_秘境层数.Parse sets moleCount and moleGold only on the fourth event it builds.
		/// </summary>
		public List<int> moleCount;
		public int moleGold;
		#endregion
		#region 治疗
		public int hpRecover;
		#endregion

		#region 体力减败
		public int hpReduce;
		
		#endregion
		
		#region 臭鼬
		/// <summary>
		/// table_秘境层数.Parse adds Weight1, Weight2 and Weight3 in that order, so the index
		/// LeafSelect returns points into that order.
		/// </summary>
		public List<int> weights;
		public int leafEffort;
		public int leafLove;
		public int leafExp;
		

		/// <summary>
		/// Makes a weighted random pick: it draws num in [0, sum) and returns the first index whose
		/// running total exceeds num. With weights 2, 3, 5 the sum is 10; a draw of 4 passes 2,
		/// then 4 &lt; 5 returns 1, so each index wins with probability weight/sum. Null weights
		/// are logged and return -1.
		/// </summary>
		public int LeafSelect(System.Random rand)
		{
			if(weights == null)
			{
				Log.Error("LeafSelect:null weights");
				return -1;
			}
			int sum = weights.Sum();
			// When every weight is 0, sum is 0 and Next(0, 0) returns 0. No running total then
			// exceeds 0, so the loop falls through to the -1 error. A negative sum makes Next
			// throw ArgumentOutOfRangeException.
			int num = rand.Next(0, sum);
			int cuml = 0;

			for(int i = 0, l = weights.Count; i < l; i++)
			{
				cuml += weights[i];
				// Because the comparison is a strict <, an entry with weight 0 can never be
				// chosen, since it adds nothing to cuml.
				if(num < cuml)
					return i;
			}
			Log.Error("LeafSelect:no match:sum:{0},num:{1},value:{2}", sum, num, cuml);
			return -1;
		}	
		
		#endregion
	}

	/// <summary>
	/// 家园秘境层数
	/// </summary>
	public class table_秘境层数
	{
		public static int maxLv;
		public List<FamEvent> events;
		public List<Item> sweepReward;
		public List<Item> festivalCollectLootAll;
		public List<Item> festivalCollectLoots;
		public List<Item> normalCollectLootAll;
		public List<Item> normalCollectLoots;
		public int id;
		public string name;
		public string lootPreview;
		public int Events;
		public string loot;
		public int bossFormation;
		public int bossID;
		public string EventLoot1;
		public string EventLoot2;
		public string EventLoot3;
		public string EventLoot4;
		public string talk4;
		public string MoleCount;
		public int MoleGold;
		public int LeafEffort;
		public int Weight1;
		public int LeafLove;
		public int Weight2;
		public int LeafExp;
		public int Weight3;
		public string EventLoot8;
		public int npcFormation;
		public int npcID;
		public string npcPrice;
		public string EventLoot9;
		public int bossShow;
		public int npcShow;
		public int maps;
		public string SweepAward;
		public string NormalCollectLootAll;
		public string FestivalCollectLootAll;
		public string NormalCollectLoot;
		public string FestivalCollectLoot;
		/// <summary>
		/// Builds ten FamEvent objects in a fixed order, then the sweep and collect reward lists.
		/// Most event kinds carry no type field, so the list index identifies them: 0 to 3 take
		/// EventLoot1 to EventLoot4, with 3 also carrying the mole data; 4 and 5 hold the hp
		/// recovery and reduction; 6 holds the leaf weights; 7 is the npc event; 8 is the unkown
		/// event; and 9 uses the loot column. Reordering these blocks changes what each index
		/// means.
		/// </summary>
		public void Parse()
		{
			events = new List<FamEvent>();
			FamEvent tfam;
			tfam = new FamEvent();
			tfam.loots = EventLoot1.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			events.Add(tfam);
			tfam = new FamEvent();
			tfam.loots = EventLoot2.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			events.Add(tfam);
			tfam = new FamEvent();
			tfam.loots = EventLoot3.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			events.Add(tfam);
			tfam = new FamEvent();
			tfam.loots = EventLoot4.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			tfam.moleCount = MoleCount.ToIntList(GameTables.itemSeparator1);
			tfam.moleGold = MoleGold;
			events.Add(tfam);
			tfam = new FamEvent();
			// Recovery and reduction are read from GameTables.Constant rather than from this row,
			// so each row parsed gets the current constant values.
			tfam.hpRecover = GameTables.Constant.FamHpRecovery;
			events.Add(tfam);
			tfam = new FamEvent();
			tfam.hpReduce = GameTables.Constant.FamHpReduce;
			events.Add(tfam);
			tfam = new FamEvent();
			tfam.weights = new List<int>(3);
			tfam.weights.Add(Weight1);
			tfam.weights.Add(Weight2);
			tfam.weights.Add(Weight3);
			tfam.leafEffort = LeafEffort;
			tfam.leafLove = LeafLove;
			tfam.leafExp = LeafExp;
			events.Add(tfam);
			tfam = new FamEvent();
			tfam.npc = true;
			tfam.loots = EventLoot8.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			events.Add(tfam);
			tfam = new FamEvent();
			// EventLoot9 is checked for empty. When it is empty, loots stays null, but the event
			// is still added with unkown set.
			if(!string.IsNullOrEmpty(EventLoot9))
				tfam.loots = EventLoot9.ToItemList( GameTables.itemSeparator1, GameTables.itemSeparator2);
			tfam.unkown = true;
			events.Add(tfam);
			tfam = new FamEvent();
			tfam.loots = loot.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			events.Add(tfam);
			
			this.sweepReward = SweepAward.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			this.festivalCollectLootAll = this.FestivalCollectLootAll.ToItemList (GameTables.itemSeparator1, GameTables.itemSeparator2);
			this.festivalCollectLoots = this.FestivalCollectLoot.ToItemList (GameTables.itemSeparator1, GameTables.itemSeparator2);
			this.normalCollectLootAll = this.NormalCollectLootAll.ToItemList (GameTables.itemSeparator1, GameTables.itemSeparator2);
			this.normalCollectLoots = this.NormalCollectLoot.ToItemList (GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
	}
	#endregion
	
	#region 人物装备强化
	public class TPlayerEquipStren
	{
		public Item upItem;
		public table_人物装备强化 data;
		public TPlayerEquipStren(table_人物装备强化 data)
		{
			// upItem stays null when upItems is empty, and the row is kept in data.
			this.data = data;
			if(!string.IsNullOrEmpty(data.upItems))
				this.upItem = data.upItems.ToItem(GameTables.itemSeparator1);
		}
	}
	#endregion
	#region 人物精炼强化
	public class TPlayerEquipRefine
	{
		public Item upItem;
		public table_人物装备精炼 data;
		public TPlayerEquipRefine(table_人物装备精炼 data)
		{
			// Follows the same pattern as TPlayerEquipStren, for the 人物装备精炼 table.
			this.data = data;
			if(!string.IsNullOrEmpty(data.upItems))
				this.upItem = data.upItems.ToItem(GameTables.itemSeparator1);
		}
	}
	#endregion
	
	#region 主角饰品
	public class TPlayerOrna
	{
		public int id;
		public int type;
		public Item limitLV;
		public bool boolEquip;
		public int upItems;
		public int scoreItems;
		public int nextId;
		public int level;
		public int effectId;
		/// <summary>
		/// Both constructors copy the same fields into one shape, one from the 主角翅膀 table and one
		/// from the 主角饰品 table. boolEquip is true for any value of 1 or more, so 2 gives true while
		/// 0 or a negative value gives false. limitLV stays null when its column is empty.
		/// </summary>
		public TPlayerOrna(table_主角翅膀 data)
		{
			id = data.id;
			type=data.type;
			if(!string.IsNullOrEmpty(data.limitLV))
				limitLV=data.limitLV.ToItem(GameTables.itemSeparator1);
			boolEquip=data.boolEquip >= 1;
			upItems=data.upItems;
			scoreItems=data.scoreItems;
			nextId=data.nextId;
			level=data.level;
			effectId=data.effectId;
		}
		public TPlayerOrna(table_主角饰品 data)
		{
			id=data.id;
			type=data.type;
			if(!string.IsNullOrEmpty(data.limitLV))
				limitLV=data.limitLV.ToItem(GameTables.itemSeparator1);
			boolEquip=data.boolEquip >= 1;;
			upItems=data.upItems;
			scoreItems=data.scoreItems;
			nextId=data.nextId;
			level=data.level;
			effectId=data.effectId;
		}
	}
	#endregion
	#region 宝可梦跟随格子
	public class TElfFollowGrid
	{
		public static int count;
		public int id;
		public Item open;
		
		public TElfFollowGrid(table_宝可梦跟随格子解锁 data)
		{
			id = data.id;
			
			// open is the single Item parsed from the open column, or null when that column is
			// empty.
			if(!string.IsNullOrEmpty(data.open))
				open = data.open.ToItem(GameTables.itemSeparator1);
		}
	}
	#region 碎片换物品
	public class table_碎片互换
	{
		public List<Item> parsedTDebris;
		public Item parsedPrice;
		public int id;
		public int FDebris;
		public int FDebrisCount;
		public string TDebris;
		public string Inco;
		public string price;
		public void Parse()
		{
			// parsedTDebris and parsedPrice are null until Parse is called.
			parsedTDebris = TDebris.ToItemList (GameTables.itemSeparator1, GameTables.itemSeparator2);
			parsedPrice = price.ToItem (GameTables.itemSeparator1);
		}
	}
	#endregion

	#region 万能碎片兑换
	public class table_万能碎片兑换
	{
		public Item parsedFDebrisCount;
		public int Fdebris;
		public string FDebrisCount;
		public int TDebrisCount;
		public string Inco;
		public void Parse()
		{
			// The FDebrisCount string column is parsed into an Item, while TDebrisCount stays a
			// plain int.
			parsedFDebrisCount = FDebrisCount.ToItem (GameTables.itemSeparator1);

		}
	}
	#endregion
	#region 神兽任务活动任务
	public class table_神兽任务活动任务
	{
		public Item parsedBeastReward;
		public int taskId;
		public int taskStyle;
		public int taskGroup;
		public string taskDetail;
		public int taskRequire;
		public string reward;
		public void Parse()
		{
			// parsedBeastReward is a single Item and stays null until Parse runs.
			parsedBeastReward = reward.ToItem(GameTables.itemSeparator1);
		}
	}
	#endregion
	#region 精灵中心捕捉任务
	public class table_精灵中心捕捉任务
	{
		public List<Item> parsedDemand;
		public Item parsedReward;
		public int taskId;
		public string taskDemand;
		public int limit;
		public string reward;
		public void Parse()
		{
			// taskDemand is parsed as a list of items, while reward is parsed as a single Item.
			parsedDemand = taskDemand.ToItemList (GameTables.itemSeparator1, GameTables.itemSeparator2);
			parsedReward = reward.ToItem (GameTables.itemSeparator1);
		}
	}
	#endregion
	#endregion

	#region 公会建筑表
	public class TGuildBuilding
	{
		public List<int> contains;
		public table_公会建筑 data;
		public TGuildBuilding(table_公会建筑 data)
		{
			this.data = data;
			// contains is the int list from ContainAttribute, split with itemSeparator1.
			contains = data.ContainAttribute.ToIntList(GameTables.itemSeparator1);
		}
	}
	#endregion
	
	#region 排位赛荣誉等级表
	public class TRankHonorLv
	{
		public List<Item> dayReward;
		public List<Item> weekReward;
		public table_排位赛荣誉等级 data;
		public TRankHonorLv(table_排位赛荣誉等级 data)
		{
			// Both the day and the week reward columns are parsed at construction.
			dayReward = data.DayReward.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			weekReward = data.WeekReward.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
			this.data = data;
		}
	}
	#endregion
	#region 宠物生蛋品质筛选
	public class table_宠物生蛋品质筛选
	{
		public List<Item> probabilitys;
		public int id;
		public string des;
		public string probability;
		public void Parse()
		{
			// The probability column is parsed with the same two separators used for item lists,
			// giving a list of Item.
			probabilitys = probability.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
	}
	#endregion
	#region 有关排位赛赛区信息的表
	public class table_排位赛赛区信息
	{
		public Item robotRange;
		public int ID;
		public string name;
		public int lvMix;
		public int lvMax;
		public int honorMax;
		public int initialDan;
		public int MaxDan;
		public string Robot;
		public void Parse()
		{
			// Robot is parsed into a single Item, which is stored as robotRange.
			robotRange = Robot.ToItem(GameTables.itemSeparator1);
		}
	}
	#endregion
	#region 宝可梦组合表
	public class table_宝可梦组合
	{
		public List<int> elfs;
		public int id;
		public int sort;
		public string elfId;
		public string comboName;
		public int effectId;
		public void Parse()
		{
			// elfs is the list of ids split from elfId with itemSeparator1.
			elfs = elfId.ToIntList(GameTables.itemSeparator1);
		}
	}
	#endregion
	#region 有关在线领奖的表
	public class table_在线领奖
	{
		public Item reward;
		public int ID;
		public int waitTime;
		public string RewardList;
		public void Parse()
		{
			// RewardList is parsed into a single Item, not a list.
			reward = RewardList.ToItem(GameTables.itemSeparator1);
		}
	}
	#endregion
	#region 所有和普通竞技场有关的任务奖励表
	public class table_普通竞技场任务奖励
	{
		public int ranks;
		public List<Item> items;
		public int id;
		public string rank;
		public string reward;
		/// <summary>
		/// Parae fills ranks from the rank string through ExtMethods.ToInt and fills items from
		/// reward. Both keep their default values until it is called.
		/// </summary>
		public void Parae()
		{
			ranks = ExtMethods.ToInt (rank);
			items = ExtMethods.ToItemList (reward,GameTables.itemSeparator1,GameTables.itemSeparator2);
		}
	}
	#endregion
	#region 宝可梦超进化加成
	public class table_宝可梦超进化加成
	{
		public List<Item> costItems;
		public Item costPrice;
		public int id;
		public int level;
		public int stage;
		public double abliUp;
		public string costItem;
		public string price;
		public void Parse()
		{
			// price and costItem are each parsed only when non-empty, leaving costPrice or
			// costItems null otherwise.
			if (!string.IsNullOrEmpty (price)) {
				costPrice = ExtMethods.ToItem (price, GameTables.itemSeparator1);
			}
			if (!string.IsNullOrEmpty (costItem)) {
				costItems = ExtMethods.ToItemList (costItem, GameTables.itemSeparator1, GameTables.itemSeparator2);
			}
		}
	}
	#endregion
	#region 家具升级相关
	public class table_家具升级相关
	{
		public List<Item> upItems;
		public int ID;
		public double basicUp;
		public double extraUp;
		public string upItem;
		public void Parse()
		{
			// upItems stays null when upItem is empty.
			if (!string.IsNullOrEmpty (upItem))
				upItems = ExtMethods.ToItemList (upItem, GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
	}
	#endregion
	#region 神兽任务活动兑换商店
	public class table_神兽任务活动兑换商店
	{
		public List<Item> parseItem;
		public Item price;
		public int id;
		public string good;
		public int countLimit;
		public string money;
		public int refreshStyle;
		public void Parse()
		{
			// good and money are each parsed only when non-empty, leaving parseItem or price null
			// otherwise.
			if (!string.IsNullOrEmpty (good))
				parseItem = ExtMethods.ToItemList (good, GameTables.itemSeparator1, GameTables.itemSeparator2);
			if (!string.IsNullOrEmpty (money))
				price = ExtMethods.ToItem (money, GameTables.itemSeparator1);
		}
	}
	#endregion
	#region 制作商城家具
	public class table_制作商城家具
	{
		public List<Item> makeItems;
		public Item parsedPrice;
		public int itemID;
		public string ZHUSHI;
		public int type1;
		public int type2;
		public int sort;
		public string makeItem;
		public string price;
		public void Parse()
		{
			// makeItems and parsedPrice are null until Parse runs.
			makeItems = makeItem.ToItemList (GameTables.itemSeparator1, GameTables.itemSeparator2);
			parsedPrice = price.ToItem (GameTables.itemSeparator1);
		}
	}
	#endregion
	#region 家园寻宝搜神
	public class table_家园寻宝搜神
	{
		public List<Item> SpLoots;
		public int id;
		public int type;
		public int count;
		public int costItemType;
		public int costItemCount;
		public int freeCount;
		public int freeInterval;
		public int reset;
		public int loot;
		public string SpLoot;
		public int Fristloot;
		public void Parse()
		{
			// SpLoots stays null when SpLoot is empty.
			if (!string.IsNullOrEmpty (SpLoot)) 
				SpLoots = ExtMethods.ToItemList (SpLoot, GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
	}
	#endregion
	#region 家园搜素
	public class table_家园搜素
	{
		public List<Item> loots;
		public int id;
		public string itemShow;
		public int count;
		public string lootId;
		public void Parse()
		{
			// loots is null until Parse runs.
			loots = ExtMethods.ToItemList (lootId, GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
	}
	#endregion
	#region 神器表
	public class table_神器
	{
		public List<int> attributeIds;
		public List<int> elfIds;
		public int id;
		public string ZHUSHI;
		public string itemName;
		public string text;
		public int sort;
		public int icon;
		public string attributeId;
		public string elfId;
		public int abilityType;
		public int starOpen;
		public void Parse()
		{
			// attributeIds and elfIds are each split with itemSeparator1 and stay null when their
			// column is empty.
			if (!string.IsNullOrEmpty (attributeId))
				attributeIds = ExtMethods.ToIntList (attributeId, GameTables.itemSeparator1);
			if (!string.IsNullOrEmpty (elfId))
				elfIds = ExtMethods.ToIntList (elfId, GameTables.itemSeparator1);
		}
	}
	#endregion
	#region 神器升星相关
	public class table_神器升星相关
	{
		public List<Item> parsedUpItems;
		public int starLv;
		public string upItems;
		public int effectId;
		public string textE;
		public int etrEffect;
		public void Parse()
		{
			// parsedUpItems stays null when upItems is empty.
			if (!string.IsNullOrEmpty (upItems))
				parsedUpItems = ExtMethods.ToItemList (upItems, GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
	}
	#endregion
	#region 人物道具回收强化
	public class table_人物道具回收强化
	{
		public List<int> parsedAttribute;
		public int id;
		public int type;
		public int openLevel;
		public int level;
		public int upItems;
		public int nextId;
		public int effectId;
		public string attribute;
		public void Parse()
		{
			// parsedAttribute is the int list from attribute, split with itemSeparator1.
			parsedAttribute = ExtMethods.ToIntList(attribute, GameTables.itemSeparator1);
		}
	}
	#endregion

	#region 战斗地铁随机事件
	public class table_战斗地铁随机事件
	{
		public List<Item> parsedItems;
		public int id;
		public string clipTalk;
		public int wight;
		public string items;
		public void Parse()
		{
			// parsedItems stays null when items is empty.
			if (!string.IsNullOrEmpty (items))
				parsedItems = ExtMethods.ToItemList (items, GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
	}
	#endregion
	#region 精灵中心
	public class table_精灵中心
	{
		public List<Item> rewardParse;
		public string startTime;
		public string endTime;
		public int ID;
		public int type;
		public string condition;
		public int time;
		public int limit;
		public string reward;
		/// <summary>
		/// Parses reward when it is present. For type 0 only, condition must hold at least two
		/// date-time texts separated by itemSeparator1; the first becomes startTime and the second
		/// endTime, each cut by ToShortTimeString to the time of day in the current culture's short
		/// format. Fewer than two entries throws IndexOutOfRangeException, and DateTime.Parse
		/// throws on unreadable text. For any other type, startTime and endTime stay null.
		/// </summary>
		public void Parse()
		{
			if (!string.IsNullOrEmpty (reward))
				rewardParse = ExtMethods.ToItemList (reward, GameTables.itemSeparator1, GameTables.itemSeparator2);
			if (type == 0 && !string.IsNullOrEmpty (condition)) {
				string [] conditionParse = condition.Split (GameTables.itemSeparator1, StringSplitOptions.RemoveEmptyEntries);
				startTime = DateTime.Parse(conditionParse [0]).ToShortTimeString();
				endTime = DateTime.Parse(conditionParse [1]).ToShortTimeString();
			}
		}
	}
	#endregion
	
	#region tips
	//tip静态数据类型缓存
	public class PmClassData
	{
	}

	public class PmNature
	{
	}

	public class PmItemClassData
	{
		
	}

	public class SkillClassData
	{
	}

	public class BuffClassData
	{
	}
	#endregion
	
	#region 活动返回数据
	#region 钻石消费
	/// <summary>
	/// One shape serves several threshold-reward tables. Each constructor maps its own table's
	/// column to target: Price for 钻石消费 and 充值49元, Money for 闪光精灵, Lv for 等级活动 and draws for 十连福利.
	/// It then parses that table's reward column into reward.
	/// </summary>
	public class THuoReach
	{
		public int id;
		public int target;
		public List<Item> reward;
		public THuoReach(table_钻石消费 data)
		{
			this.id = data.ID;
			target = data.Price;
			reward = data.RewardList.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
		public THuoReach(table_闪光精灵 data)
		{
			this.id = data.ID;
			target = data.Money;
			reward = data.RewardList.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
		public THuoReach(table_等级活动 data)
		{
			this.id = data.ID;
			target = data.Lv;
			reward = data.Item.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
		public THuoReach(table_充值49元 data)
		{
			this.id = data.ID;
			target = data.Price;
			reward = data.RewardList.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
		public THuoReach(table_十连福利 data)
		{
			this.id = data.id;
			target = data.draws;
			reward = data.award.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
	}
	#endregion
	
	#region 超值优惠礼包
	public class THuoPacks
	{
		public int id;
		public int moneyType;
		public int price;
		public int count;
		public List<Item> reward;
		public string rewardList;
		/// <summary>
		/// Keeps both the raw RewardList string and its parsed form. The other fields are copied
		/// from renamed columns, for example CountLimit becomes count and CostMoneyType becomes
		/// moneyType.
		/// </summary>
		public THuoPacks(table_超值优惠礼包 data)
		{
			this.id = data.ID;
			this.moneyType = data.CostMoneyType;
			this.price = data.Price;
			this.count = data.CountLimit;
			rewardList = data.RewardList;
			reward = data.RewardList.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
		}
		
	}
	#endregion
	#endregion
}
