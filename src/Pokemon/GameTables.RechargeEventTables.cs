/*
 * Holds the load-time setup and runtime lookup for the limited-time event tables, plus the
 * month-card and lifetime-card settings. Most event types follow the same pattern: Parse turns the
 * raw rows into a list, a dictionary keyed by id, or a single first row. Check confirms that every
 * referenced resource, pet, loot or formation id exists. Set stores the parsed result in a static
 * dictionary keyed by sid, and Get looks it up by sid and then by id or index. Most Check methods
 * log an error and return false at the first bad entry, and they read fields that are filled
 * before they run.
 */
using System.Collections.Generic;
using System.Linq;

namespace Pokemon
{
	public static partial class GameTables
	{
		#region [限时活动] - 活动战斗

		/// <summary>
		/// Each row is parsed in place before it is keyed by id. ToDictionary throws
		/// ArgumentException on a repeated id, so a duplicate aborts loading instead of silently
		/// overwriting a row. An empty list yields an empty dictionary.
		/// </summary>
		public static Dictionary<int, table_活动战斗> ParseTHuoZhandouTbl (List<table_活动战斗> tbl)
		{
			foreach (table_活动战斗 t in tbl) {
				t.Parse ();
			}
			var d = tbl.ToDictionary (e => e.id);
			return d;
		}

		/// <summary>
		/// Checks run in a fixed order for each row: monster id, shown pet, loot preview, boss
		/// loot, formation. The first failure ends the whole check, so later rows and later checks
		/// are not reported. Nothing here calls Parse, so parsedLootPreview and parsedLoot must
		/// already be populated.
		/// </summary>
		public static bool CheckTHuoZhandouTbl (List<table_活动战斗> tbl)
		{
			foreach (table_活动战斗 t in tbl) {
				// The row's own id is the value looked up as the monster ability id, which is why
				// the message prints it twice.
				if (InvalidDungeonsMonsters (t.id)) {
					EasyGame.Log.Error ("活动战斗表:未知的怪物能力ID:{0},id:{1}", t.id, t.id);
					return false;
				}

				if (InvalidPet (t.elfShow)) {
					EasyGame.Log.Error ("活动战斗表:未知的展示宝可梦:{0},id:{1}", t.elfShow, t.id);
					return false;
				}

				// Each preview entry is itself passed to InvalidResource as the resource id.
				for (int i = 0, j = t.parsedLootPreview.Count; i < j; i++) {
					if (InvalidResource (t.parsedLootPreview [i])) {
						EasyGame.Log.Error ("活动战斗表:未知的掉落预览:{0},id:{1}", t.parsedLootPreview [i], t.id);
						return false;
					}
				}

				var loots = t.parsedLoot;
				for (int i = 0, j = loots.Count; i < j; i++) {
					table_普通的掉落 [] l;
					// InvalidNormalLoot returns the referenced loot rows through l, and each of
					// those rows is then validated in turn.
					if (InvalidNormalLoot (loots [i], out l)) {
						EasyGame.Log.Error ("活动战斗表:未知的BOSS掉落:{0},id:{1}", loots [i], t.id);
						return false;
					}
					for (int ii = 0, jj = l.Length; ii < jj; ii++) {
						var item = l [ii];
						// Rows with ItemID 0 are skipped entirely, whatever their Weight or
						// ItemCount. Any other row needs Weight > 0, ItemCount > 0 and a known
						// resource; for example, Weight 10 with ItemCount 0 fails.
						if (item.ItemID != 0) {
							if (item.Weight <= 0 || item.ItemCount <= 0) {
								EasyGame.Log.Error ("普通的掉落表 referred 活动战斗表:ID:{0},Weight:{1},ItemID:{2},ItemCount:{3}", item.ID, item.Weight, item.ItemID, item.ItemCount);
								return false;
							}
							if (InvalidResource (item.ItemID)) {
								EasyGame.Log.Error ("普通的掉落表 referred 活动战斗表:未知的掉落ID:{0},ID:{1}", item.ItemID, item.ID);
								return false;
							}
						}
					}
				}
				// Formation is checked only after all loot passes, so a row that is bad in both
				// ways reports only the loot error.
				if (InvalidGridType (t.formation)) {
					EasyGame.Log.Error ("活动战斗表:未知的阵型:{0},id:{1}", t.formation, t.id);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Two-level lookup: sid selects the table and id selects the row. A missing sid logs and
		/// returns null. A missing id logs and returns t, which TryGetValue has left as null.
		/// </summary>
		public static table_活动战斗 GetTHuoZhandou (int sid, int id)
		{
			Dictionary<int, table_活动战斗> tbl;
			if (!THuoZhandouTbls.TryGetValue (sid, out tbl)) {
				EasyGame.Log.Error ("find no THuoZhandouTbl for sid:{0}", sid);
				return null;
			}
			table_活动战斗 t;
			if (tbl.TryGetValue (id, out t))
				return t;
			EasyGame.Log.Error ("GetTHuoZhandou:no data for id:{0}", id);
			return t;
		}

		#endregion

		#region [限时活动] - 累计充值活动

		/// <summary>
		/// Indexer assignment replaces any table already stored for the same sid.
		/// </summary>
		public static void SetTHuoRechargeSumTbl (int sid, List<table_累计充值活动> tbl)
		{
			THuoRechargeSumTbls [sid] = tbl;
		}

		/// <summary>
		/// Rows are parsed in place and the same list is returned, so row order is kept;
		/// GetTHuoRechargeSum relies on that order because it looks rows up by position.
		/// </summary>
		public static List<table_累计充值活动> ParseTHuoRechargeSumTbl (List<table_累计充值活动> tbl)
		{
			foreach (table_累计充值活动 t in tbl) {
				t.Parse ();
			}
			return tbl;
		}

		/// <summary>
		/// Only the type of each parsed reward is validated; amounts are not checked.
		/// </summary>
		public static bool CheckTHuoRechargeSumTbl (List<table_累计充值活动> tbl)
		{
			foreach (table_累计充值活动 t in tbl) {
				var r = t.parsedReward;
				for (int i = 0, j = r.Count; i < j; i++) {
					if (InvalidResource (r [i].type)) {
						EasyGame.Log.Error ("累计充值活动表:未知的奖励:{0},id:{1}", r [i].type, t.id);
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// index is a position in the stored list, valid in [0, Count). With 5 rows, index 4
		/// returns the last row and index 5 logs and returns null.
		/// </summary>
		public static table_累计充值活动 GetTHuoRechargeSum (int sid, int index)
		{
			List<table_累计充值活动> tbl;
			if (!THuoRechargeSumTbls.TryGetValue (sid, out tbl)) {
				EasyGame.Log.Error ("find no THuoRechargeSumTbl for sid:{0}", sid);
				return null;
			}
			if (index < 0 || index >= tbl.Count) {
				EasyGame.Log.Error ("GetTHuoRechargeSum:index:{0} out of range[{1},{2})", index, 0, tbl.Count);
				return null;
			}
			return tbl [index];
		}

		#endregion

		#region [限时活动] - 钻石消费

		public static void SetTDiamondConTbl (int sid, Dictionary<int, THuoReach> tbl)
		{
			TDiamondConTbls [sid] = tbl;
		}

		/// <summary>
		/// Each row is wrapped in a THuoReach and keyed by its id; a duplicate id throws during
		/// ToDictionary.
		/// </summary>
		public static Dictionary<int, THuoReach> ParseTDiamondConTbl (List<table_钻石消费> tbl)
		{
			var d = tbl.Select (e => new THuoReach (e)).ToDictionary (e => e.id);
			return d;
		}

		/// <summary>
		/// Runs on the dictionary produced by ParseTDiamondConTbl, checking only reward types.
		/// </summary>
		public static bool CheckTDiamondConTbl (Dictionary<int, THuoReach> tbl)
		{
			foreach (THuoReach t in tbl.Values) {
				var r = t.reward;
				for (int i = 0, j = r.Count; i < j; i++) {
					if (InvalidResource (r [i].type)) {
						EasyGame.Log.Error ("钻石消费表:未知的奖励:{0},id:{1}", r [i].type, t.id);
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Same sid-then-id lookup as GetTHuoZhandou; a missing id logs and returns null.
		/// </summary>
		public static THuoReach GetTDiamondCon (int sid, int id)
		{
			Dictionary<int, THuoReach> tbl;
			if (!TDiamondConTbls.TryGetValue (sid, out tbl)) {
				EasyGame.Log.Error ("find no TDiamondConTbl for sid:{0}", sid);
				return null;
			}
			THuoReach t;
			if (tbl.TryGetValue (id, out t))
				return t;
			EasyGame.Log.Error ("GetTDiamondCon:no data for id:{0}", id);
			return t;
		}

		#endregion

		#region [限时活动] - 闪光精灵

		public static void SetTFlashElfTbl (int sid, Dictionary<int, THuoReach> tbl)
		{
			TFlashElfTbls [sid] = tbl;
		}

		/// <summary>
		/// Builds the same THuoReach wrapper used for diamond consumption, so both tables share the
		/// reward checking and lookup shape.
		/// </summary>
		public static Dictionary<int, THuoReach> ParseTFlashElfTbl (List<table_闪光精灵> tbl)
		{
			var d = tbl.Select (e => new THuoReach (e)).ToDictionary (e => e.id);
			return d;
		}

		/// <summary>
		/// Validates each reward type and stops at the first unknown one.
		/// </summary>
		public static bool CheckTFlashElfTbl (Dictionary<int, THuoReach> tbl)
		{
			foreach (THuoReach t in tbl.Values) {
				for (int i = 0, j = t.reward.Count; i < j; i++) {
					if (InvalidResource (t.reward [i].type)) {
						EasyGame.Log.Error ("闪光精灵表:未知奖励类型:{0},id:{1}", t.reward [i].type, t.id);
						return false;
					}
				}
			}
			return true;
		}

		public static THuoReach GetTFlashElf (int sid, int id)
		{
			Dictionary<int, THuoReach> tbl;
			if (!TFlashElfTbls.TryGetValue (sid, out tbl)) {
				EasyGame.Log.Error ("find no TFlashElfTbl for sid:{0}", sid);
				return null;
			}
			THuoReach t;
			if (tbl.TryGetValue (id, out t)) return t;
			EasyGame.Log.Error ("GetTFlashElf:no data for id:{0}", id);
			return t;
		}

		#endregion

		#region [限时活动] - 超值优惠礼包

		public static void SetTPreminumPacksTbl (int sid, Dictionary<int, THuoPacks> tbl)
		{
			TPremiumPacksTbls [sid] = tbl;
		}

		/// <summary>
		/// Each row becomes a THuoPacks keyed by id; a duplicate id throws.
		/// </summary>
		public static Dictionary<int, THuoPacks> ParseTPremiumPacksTbl (List<table_超值优惠礼包> tbl)
		{
			var d = tbl.Select (e => new THuoPacks (e)).ToDictionary (e => e.id);
			return d;
		}

		/// <summary>
		/// The currency used to pay is checked before the rewards, so an unknown money type is
		/// reported even when the rewards are also bad.
		/// </summary>
		public static bool CheckTPremiumPacksTbl (Dictionary<int, THuoPacks> tbl)
		{
			foreach (THuoPacks t in tbl.Values) {
				if (InvalidResource (t.moneyType)) {
					EasyGame.Log.Error ("超值优惠礼包表:未知的消耗货币类型:{0},id:{1}", t.moneyType, t.id);
					return false;
				}
				var r = t.reward;
				for (int i = 0, j = r.Count; i < j; i++) {
					if (InvalidResource (r [i].type)) {
						EasyGame.Log.Error ("超值优惠礼包表:未知的奖励:{0},id:{1}", r [i].type, t.id);
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Reads TPremiumPacksTbls, the same dictionary SetTPreminumPacksTbl writes.
		/// </summary>
		public static THuoPacks GetTPremiumPacks (int sid, int id)
		{
			Dictionary<int, THuoPacks> tbl;
			if (!TPremiumPacksTbls.TryGetValue (sid, out tbl)) {
				EasyGame.Log.Error ("find no TPreminumPacksTbl for sid:{0}", sid);
				return null;
			}
			THuoPacks t;
			if (tbl.TryGetValue (id, out t))
				return t;
			EasyGame.Log.Error ("GetTPremiumPacks:no data for id:{0}", id);
			return t;
		}

		#endregion

		#region [限时活动] - 超级精灵

		public static void SetTHuoSuperElfTbl (int sid, table_超级精灵 tbl)
		{
			THuoSuperElfTbls [sid] = tbl;
		}

		/// <summary>
		/// Only the first row is parsed and used, and any further rows are ignored. An empty list
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public static table_超级精灵 ParseTHuoSuperElfTbl (List<table_超级精灵> tbl)
		{
			tbl [0].Parse ();
			return tbl [0];
		}

		/// <summary>
		/// Takes the single parsed row and checks the type of each item in parsedItem.
		/// </summary>
		public static bool CheckTHuoSuperElfTbl (table_超级精灵 tbl)
		{
			var r = tbl.parsedItem;
			for (int i = 0, j = r.Count; i < j; i++) {
				if (InvalidResource (r [i].type)) {
					EasyGame.Log.Error ("超级精灵表:未知奖励道具:{0}", r [i].type);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Holds a single row per sid rather than a keyed table; a missing sid logs and returns
		/// null.
		/// </summary>
		public static table_超级精灵 GetTHuoSuperElf (int sid)
		{
			table_超级精灵 tbl;
			if (!THuoSuperElfTbls.TryGetValue (sid, out tbl)) {
				EasyGame.Log.Error ("find no THupSuperElfTbl for sid:{0}", sid);
				return null;
			}
			return tbl;
		}

		#endregion

		#region [限时活动] - 累冲精灵

		public static void SetTRechargeElfinTbl (int sid, List<table_累冲精灵> tbl)
		{
			TRechargeElfinTbls [sid] = tbl;
		}

		/// <summary>
		/// Parses the rows in place and keeps their order, because GetTRechargeElfin indexes by
		/// position.
		/// </summary>
		public static List<table_累冲精灵> ParseTRechargeElfinTbl (List<table_累冲精灵> tbl)
		{
			foreach (table_累冲精灵 t in tbl)
				t.Parse ();
			return tbl;
		}

		public static bool CheckTRechargeElfinTbl (List<table_累冲精灵> tbl)
		{
			foreach (table_累冲精灵 t in tbl) {
				var r = t.parsedItem;
				for (int i = 0, j = r.Count; i < j; i++) {
					if (InvalidResource (r [i].type)) {
						EasyGame.Log.Error ("累冲精灵表:未知的奖励道具:{0},id:{1}", r [i].type, t.ID);
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// A missing sid returns null through the TryGetValue out value, and unlike most getters
		/// here it logs nothing.
		/// </summary>
		public static List<table_累冲精灵> GetTRechargeElfinTbl (int sid)
		{
			List<table_累冲精灵> tbl;
			if (!TRechargeElfinTbls.TryGetValue (sid, out tbl)) {
				return tbl;
			}
			return tbl;
		}

		/// <summary>
		/// Returns null silently both for an unknown sid and for an index outside [0, Count).
		/// </summary>
		public static table_累冲精灵 GetTRechargeElfin (int sid, int index)
		{
			var tbl = GetTRechargeElfinTbl (sid);
			if (tbl == null)
				return null;
			if (index < 0 || index >= tbl.Count)
				return null;
			return tbl [index];
		}

		#endregion

		#region [限时活动] - 一元礼包

		public static void SetTHuoOneRMBTbl (int sid, table_一元礼包 tbl)
		{
			THuoOneRMBTbls [sid] = tbl;
		}

		/// <summary>
		/// Uses only the first row; an empty list throws.
		/// </summary>
		public static table_一元礼包 ParseTHuoOneRMBTbl (List<table_一元礼包> tbl)
		{
			tbl [0].Parse ();
			return tbl [0];
		}

		/// <summary>
		/// The try block turns any exception, such as a null table or a null parsedItem, into a
		/// logged message with stack trace and a false result. Without it, loading would not get
		/// the false result.
		/// </summary>
		public static bool CheckTHuoOneRMBTbl (table_一元礼包 tbl)
		{
			try {
				var r = tbl.parsedItem;
				for (int i = 0, j = r.Count; i < j; i++) {
					if (InvalidResource (r [i].type)) {
						EasyGame.Log.Error ("一元礼包表:未知的购买获得道具:{0}", r [i].type);
						return false;
					}
				}
			} catch (System.Exception ex) {
				EasyGame.Log.Error ("1元礼包:\n{0}\n{1}", ex.Message, ex.StackTrace);
				return false;
			}
			return true;
		}

		/// <summary>
		/// A missing sid returns null without logging.
		/// </summary>
		public static table_一元礼包 GetTHuoOneRMB (int sid)
		{
			table_一元礼包 tbl;
			if (THuoOneRMBTbls.TryGetValue (sid, out tbl))
				return tbl;
			return null;
		}

		#endregion

		#region [限时活动] - 首充礼包

		public static void SetTHuoRechargeFirstTbl (int sid, table_首充礼包 tbl)
		{
			THuoRechargeFirstTbls [sid] = tbl;
		}

		public static table_首充礼包 ParseTHuoRechargeFirstTbl (List<table_首充礼包> tbl)
		{
			tbl [0].Item.ToItemList (itemSeparator1, itemSeparator2, "");
			return tbl [0];
		}

		/// <summary>
		/// The item list is rebuilt from the raw Item string on every call rather than read from a
		/// parsed field. The try block catches any exception thrown while splitting that string.
		/// </summary>
		public static bool CheckTHuoRechargeFirstTbl (table_首充礼包 tbl)
		{
			try {
				var r = tbl.Item.ToItemList (itemSeparator1, itemSeparator2, "");
				for (int i = 0, j = r.Count; i < j; i++) {
					if (InvalidResource (r [i].type)) {
						EasyGame.Log.Error ("首充礼包表:未知的奖励道具:{0}", r [i].type);
						return false;
					}
				}
			} catch (System.Exception ex) {
				EasyGame.Log.Error ("首充礼包表:\n{0}\n{1}", ex.Message, ex.StackTrace);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The TryGetValue result is ignored because a failed lookup leaves tbl null, which is what
		/// is returned.
		/// </summary>
		public static table_首充礼包 GetTHuoRechargeFirst (int sid)
		{
			table_首充礼包 tbl;
			THuoRechargeFirstTbls.TryGetValue (sid, out tbl);
			return tbl;
		}

		#endregion

		#region [月卡]

		/// <summary>
		/// Overwrites the recharge entry with id 9 on both the normal and the iOS side using the
		/// first 月卡 row. It then copies the experience and gold bonus percentages into the onhook
		/// month-card fields. Both parsedRewards lists are built from the same itemDay string. Any
		/// exception, for example an empty 月卡 list, is logged and returns false.
		/// </summary>
		public static bool ParseTHuoYueTbl ()
		{
			try {
				var tRecharge = GetTRechargeById (9);
				tRecharge.rewards = 月卡 [0].itemDay;
				tRecharge.parsedRewards = 月卡 [0].itemDay.ToItemList (itemSeparator1, itemSeparator2, "");
				var tRechargeIOS = GetTRechargeIOSById (9);
				tRechargeIOS.rewards = 月卡 [0].itemDay;
				tRechargeIOS.parsedRewards = tRecharge.rewards.ToItemList (itemSeparator1, itemSeparator2, "");
				onhookMothCardExpAddPer = 月卡 [0].exAddPer;
				onhookMothCardGoldAddPer = 月卡 [0].goldAddper;
			} catch (System.Exception ex) {
				EasyGame.Log.Error ("月卡:\n{0}\n{1}", ex.Message, ex.StackTrace);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads the parsedRewards that ParseTHuoYueTbl assigned, so it must run after that method.
		/// The normal entry is checked before the iOS entry, and any exception is logged and turned
		/// into false.
		/// </summary>
		public static bool CheckTHuoYueTbl ()
		{
			try {
				var tRecharge = GetTRechargeById (9);
				var r = tRecharge.parsedRewards;
				for (int i = 0, j = r.Count; i < j; i++) {
					if (InvalidResource (r [i].type)) {
						EasyGame.Log.Error ("月卡表:未知的每日获得道具:{0}", r [i].type);
						return false;
					}
				}
				var tRechargeIOS = GetTRechargeIOSById (9);
				r = tRechargeIOS.parsedRewards;
				for (int i = 0, j = r.Count; i < j; i++) {
					if (InvalidResource (r [i].type)) {
						EasyGame.Log.Error ("月卡表:未知的每日获得道具:{0}", r [i].type);
						return false;
					}
				}
			} catch (System.Exception ex) {
				EasyGame.Log.Error ("月卡:\n{0}\n{1}", ex.Message, ex.StackTrace);
				return false;
			}
			return true;
		}

		#endregion

		#region [终身卡]

		/// <summary>
		/// Works like the month card but for recharge id 10, and also stores itemAdd as rewardsAdd
		/// on both entries. The selectable pets are read from itemBuy with ';' as the separator
		/// into ZhongShengPets. The bonus percentages go to the onhook super-card fields.
		/// </summary>
		public static bool ParseTHuoZhongShengTbl ()
		{
			try {
				var tRecharge = GetTRechargeById (10);
				tRecharge.rewards = 终生卡 [0].itemDay;
				tRecharge.rewardsAdd = 终生卡 [0].itemAdd;
				tRecharge.parsedRewards = 终生卡 [0].itemDay.ToItemList (itemSeparator1, itemSeparator2, "");

				var tRechargeIOS = GetTRechargeIOSById (10);
				tRechargeIOS.rewards = 终生卡 [0].itemDay;
				tRechargeIOS.rewardsAdd = 终生卡 [0].itemAdd;
				tRechargeIOS.parsedRewards = tRecharge.rewards.ToItemList (itemSeparator1, itemSeparator2, "");

				ZhongShengPets = 终生卡 [0].itemBuy.ToIntList (';');
				onhookSuperCardExpAddPer = 终生卡 [0].exAddPer;
				onhookSuperCardGoldAddPer = 终生卡 [0].goldAddper;
			} catch (System.Exception ex) {
				EasyGame.Log.Error ("终生卡:\n{0}\n{1}", ex.Message, ex.StackTrace);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Validation order is: the selectable pets, then the normal daily and extra items, then
		/// the iOS daily and extra items. It depends on ZhongShengPets and parsedRewards set by
		/// ParseTHuoZhongShengTbl.
		/// </summary>
		public static bool CheckTHuoZhongShengTbl ()
		{
			try {
				for (int i = 0, j = ZhongShengPets.Count; i < j; i++) {
					if (InvalidPet (ZhongShengPets [i])) {
						EasyGame.Log.Error ("终生卡表:未知的可选神兽:{0}", ZhongShengPets [i]);
						return false;
					}
				}
				var tRecharge = GetTRechargeById (10);
				var r = tRecharge.parsedRewards;
				for (int i = 0, j = r.Count; i < j; i++) {
					if (InvalidResource (r [i].type)) {
						EasyGame.Log.Error ("终生卡表:未知的每日获得道具:{0}", r [i].type);
						return false;
					}
				}
				// rewardsAdd is optional; a null or empty string means no extra items and skips
				// the check. Otherwise it is split on demand because no parsed copy is stored.
				if (!string.IsNullOrEmpty (tRecharge.rewardsAdd)) {
					var add = tRecharge.rewardsAdd.ToItemList (itemSeparator1, itemSeparator2, "");
					for (int i = 0, j = add.Count; i < j; i++) {
						if (InvalidResource (add [i].type)) {
							EasyGame.Log.Error ("终生卡表:未知的额外获得道具:{0}", add [i].type);
							return false;
						}
					}
				}
				var tRechargeIOS = GetTRechargeIOSById (10);
				r = tRechargeIOS.parsedRewards;
				for (int i = 0, j = r.Count; i < j; i++) {
					if (InvalidResource (r [i].type)) {
						EasyGame.Log.Error ("终生卡表:未知的每日获得道具:{0}", r [i].type);
						return false;
					}
				}
				if (!string.IsNullOrEmpty (tRechargeIOS.rewardsAdd)) {
					var add = tRechargeIOS.rewardsAdd.ToItemList (itemSeparator1, itemSeparator2, "");
					for (int i = 0, j = add.Count; i < j; i++) {
						if (InvalidResource (add [i].type)) {
							EasyGame.Log.Error ("终生卡表:未知的额外获得道具:{0}", add [i].type);
							return false;
						}
					}
				}
			} catch (System.Exception ex) {
				EasyGame.Log.Error ("终生卡:\n{0}\n{1}", ex.Message, ex.StackTrace);
				return false;
			}
			return true;
		}

		#endregion

		/// <summary>
		/// Linear search over all VIP daily bag rows; returns null when no row has the id.
		/// </summary>
		public static table_VIP每日礼包 GetVipDailyBag (int id)
		{
			return VIP每日礼包.FirstOrDefault (e => e.id == id);
		}

		#region [限时活动] - VIP成长计划

		public static void SetTHuoChengZhangTbl (int sid, Dictionary<int, table_成长计划> tbl)
		{
			THuoChengZhangTbls [sid] = tbl;
		}

		/// <summary>
		/// Rows are parsed in place and then keyed by id; a duplicate id throws.
		/// </summary>
		public static Dictionary<int, table_成长计划> ParseTHuoChengZhangTbl (List<table_成长计划> tbl)
		{
			foreach (table_成长计划 t in tbl) {
				t.Parse ();
			}
			var d = tbl.ToDictionary (e => e.id);
			return d;
		}

		/// <summary>
		/// Each row carries a single reward item, so only that one type is checked.
		/// </summary>
		public static bool CheckTHuoChengZhangTbl (List<table_成长计划> tbl)
		{
			foreach (table_成长计划 t in tbl) {
				if (InvalidResource (t.item.type)) {
					EasyGame.Log.Error ("成长计划表:未知的奖励:{0},id:{1}", t.item.type, t.id);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A missing sid returns null without logging, while a missing id logs.
		/// </summary>
		public static table_成长计划 GetTHuoChengZhang (int sid, int id)
		{
			Dictionary<int, table_成长计划> tbl;
			if (!THuoChengZhangTbls.TryGetValue (sid, out tbl)) {
				return null;
			}
			table_成长计划 t;
			if (tbl.TryGetValue (id, out t))
				return t;
			EasyGame.Log.Error ("GetTHuoChengZhang:no data for id:{0}", id);
			return t;
		}

		#endregion

		#region [限时活动] - 神兽降临

		public static void SetTHuoRedElfTbl (int sid, table_神兽降临 tbl)
		{
			THuoRedElfTbls [sid] = tbl;
		}

		/// <summary>
		/// Uses only the first row; an empty list throws.
		/// </summary>
		public static table_神兽降临 ParseTHuoRedElfTbl (List<table_神兽降临> tbl)
		{
			tbl [0].Parse ();
			return tbl [0];
		}

		/// <summary>
		/// Checks each item type in the single row's parsedItem.
		/// </summary>
		public static bool CheckTHuoRedElfTbl (table_神兽降临 tbl)
		{
			var r = tbl.parsedItem;
			for (int i = 0, j = r.Count; i < j; i++) {
				if (InvalidResource (r [i].type)) {
					EasyGame.Log.Error ("神兽降临表:未知的奖励道具:{0}", r [i].type);
					return false;
				}
			}
			return true;
		}

		public static table_神兽降临 GetTHuoRedElf (int sid)
		{
			table_神兽降临 tbl;
			if (!THuoRedElfTbls.TryGetValue (sid, out tbl))
				return null;
			return tbl;
		}

		#endregion

		#region [限时活动] - 每日消费

		public static void SetTDailyConTbl (int sid, Dictionary<int, table_每日消费> tbl)
		{
			TDailyConTbls [sid] = tbl;
		}

		/// <summary>
		/// Keyed by the upper-case ID field, unlike most tables here that use id.
		/// </summary>
		public static Dictionary<int, table_每日消费> ParseTDailyConTbl (List<table_每日消费> tbl)
		{
			foreach (table_每日消费 t in tbl) {
				t.Parse ();
			}
			var d = tbl.ToDictionary (e => e.ID);
			return d;
		}

		/// <summary>
		/// Takes the raw list rather than the dictionary and reads parsedRewardList, which Check
		/// does not fill itself.
		/// </summary>
		public static bool CheckTDailyConTbl (List<table_每日消费> tbl)
		{
			foreach (table_每日消费 t in tbl) {
				for (int i = 0, j = t.parsedRewardList.Count; i < j; i++) {
					if (InvalidResource (t.parsedRewardList [i].type)) {
						EasyGame.Log.Error ("每日消费表:未知的奖励物品:{0},id:{1}", t.parsedRewardList [i].type, t.ID);
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// A missing sid returns null silently; a missing id logs and returns null.
		/// </summary>
		public static table_每日消费 GetTDailyCon (int sid, int id)
		{
			Dictionary<int, table_每日消费> tbl;
			if (!TDailyConTbls.TryGetValue (sid, out tbl))
				return null;
			table_每日消费 t;
			if (tbl.TryGetValue (id, out t))
				return t;
			EasyGame.Log.Error ("GetTdailyCon:no data for id:{0}", id);
			return t;
		}

		#endregion

		#region [限时活动] - 每日充值

		public static void SetTDailyRechargeTbl (int sid, Dictionary<int, table_每日充值> tbl)
		{
			TDailyRechargeTbls [sid] = tbl;
		}

		/// <summary>
		/// Rows are parsed in place, then keyed by ID; a duplicate ID throws.
		/// </summary>
		public static Dictionary<int, table_每日充值> ParseTDailyRechargeTbl (List<table_每日充值> tbl)
		{
			foreach (table_每日充值 t in tbl) {
				t.Parse ();
			}
			var d = tbl.ToDictionary (e => e.ID);
			return d;
		}

		/// <summary>
		/// Stops at the first unknown reward type.
		/// </summary>
		public static bool CheckTDailyRechargeTbl (List<table_每日充值> tbl)
		{
			foreach (table_每日充值 t in tbl) {
				for (int i = 0, j = t.parsedRewardList.Count; i < j; i++) {
					if (InvalidResource (t.parsedRewardList [i].type)) {
						EasyGame.Log.Error ("每日充值表:未知的奖励物品:{0},id:{1}", t.parsedRewardList [i].type, t.ID);
						return false;
					}
				}
			}
			return true;
		}

		public static table_每日充值 GetTDailyRecharge (int sid, int id)
		{
			Dictionary<int, table_每日充值> tbl;
			if (!TDailyRechargeTbls.TryGetValue (sid, out tbl))
				return null;
			table_每日充值 t;
			if (tbl.TryGetValue (id, out t))
				return t;
			EasyGame.Log.Error ("GetTDailyRecharge:no data for id:{0}", id);
			return t;
		}


		#endregion

		#region [限时活动] - 等级活动

		public static void SetTLvActivityTbl (int sid, Dictionary<int, THuoReach> tbl)
		{
			TLvActivityTbls [sid] = tbl;
		}

		/// <summary>
		/// Each row becomes a THuoReach keyed by id, the same wrapper used by the other reach-type
		/// activities.
		/// </summary>
		public static Dictionary<int, THuoReach> ParseTLvActivityTbl (List<table_等级活动> tbl)
		{
			var d = tbl.Select (e => new THuoReach (e)).ToDictionary (e => e.id);
			return d;
		}

		public static bool CheckTLvActivityTbl (Dictionary<int, THuoReach> tbl)
		{
			foreach (THuoReach t in tbl.Values) {
				foreach (Item item in t.reward) {
					if (InvalidResource (item.type))
						EasyGame.Log.Error ("未知的等级活动奖励物品类型:{0},id:{1}", item.type, t.id);
				}
			}
			return true;
		}


		public static THuoReach GetTLvActivity (int sid, int id)
		{
			Dictionary<int, THuoReach> tbl;
			if (!TLvActivityTbls.TryGetValue (sid, out tbl)) {
				return null;
			}
			THuoReach t;
			if (tbl.TryGetValue (id, out t))
				return t;
			EasyGame.Log.Error ("GetTLvActivity:find no data for id:{0}", id);
			return t;
		}

		#endregion

		#region [限时活动] - 充值49元礼包

		public static void SetTRecharge49Tbl (int sid, Dictionary<int, THuoReach> tbl)
		{
			TRecharge49Tbls [sid] = tbl;
		}

		/// <summary>
		/// Same THuoReach wrapping and id keying as the level activity.
		/// </summary>
		public static Dictionary<int, THuoReach> ParseTRecharge49Tbl (List<table_充值49元> tbl)
		{
			var d = tbl.Select (e => new THuoReach (e)).ToDictionary (e => e.id);
			return d;
		}

		/// <summary>
		/// Returns false at the first unknown reward type.
		/// </summary>
		public static bool CheckTRecharge49Tbl (Dictionary<int, THuoReach> tbl)
		{
			foreach (THuoReach t in tbl.Values) {
				foreach (Item item in t.reward) {
					if (InvalidResource (item.type)) {
						EasyGame.Log.Error ("未知的充值49元礼包奖励物品类型:{0},id:{1}", item.type, t.id);
						return false;
					}
				}
			}
			return true;
		}


		/// <summary>
		/// A missing sid returns null without logging; a missing id logs.
		/// </summary>
		public static THuoReach GetTRecharge49 (int sid, int id)
		{
			Dictionary<int, THuoReach> tbl;
			if (!TRecharge49Tbls.TryGetValue (sid, out tbl)) {
				return null;
			}
			THuoReach t;
			if (tbl.TryGetValue (id, out t))
				return t;
			EasyGame.Log.Error ("GetTRecharge49:find no data for id:{0}", id);
			return t;
		}

		#endregion

		#region [限时活动] - 财神兔

		public static void SetTMammonRabbitTbl (int sid, Dictionary<int, table_财神兔> tbl)
		{
			TMammonRabbitTbls [sid] = tbl;
		}

		/// <summary>
		/// Rows are keyed by ID with no Parse step; a duplicate ID throws.
		/// </summary>
		public static Dictionary<int, table_财神兔> ParseTMammonRabbitTbl (List<table_财神兔> tbl)
		{
			return tbl.ToDictionary (e => e.ID);
		}

		public static bool CheckTMammonRabbitTbl ()
		{
			return true;
		}

		/// <summary>
		/// A missing sid returns null silently; a missing id logs and returns null.
		/// </summary>
		public static table_财神兔 GetTMammonRabbit (int sid, int id)
		{
			Dictionary<int, table_财神兔> tbl;
			if (!TMammonRabbitTbls.TryGetValue (sid, out tbl)) {
				return null;
			}
			table_财神兔 t;
			if (tbl.TryGetValue (id, out t))
				return t;
			EasyGame.Log.Error ("GetTMammonTabbit:find no data for id:{0}", id);
			return t;
		}

		#endregion

		#region [限时活动] - 集字活动

		public static void SetTHuoCollentTbl (int sid, List<table_集字活动> tbl)
		{
			THuoCollentTbls [sid] = tbl;
		}

		/// <summary>
		/// Parses each row in place and returns the same list, keeping the original row order.
		/// </summary>
		public static List<table_集字活动> ParseTHuoCollentTbl (List<table_集字活动> tbl)
		{
			foreach (var t in tbl)
				t.Parse ();
			return tbl;
		}

		#endregion
	}
}
