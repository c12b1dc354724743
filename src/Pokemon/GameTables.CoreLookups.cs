/*
 * Reads the static game tables of this partial class. Most lookups go through dictionaries keyed
 * by id; the rest scan lists linearly. It also validates idle-map, idle-item, idle-catch and
 * formation-grid requests, and makes weighted random draws for gashapon pools, shop stock and the
 * fragment shop. Callers pass in the Random, so every draw comes from their generator.
 * InitGashaponInfo and CheckNewGashapon build the per-player GashaponInfo records that the draw
 * methods read, and SuperGashapon updates the record it is given. InitShopInfo and CheckNewShop
 * create ShopInfo entries, which NewDayResetShopInfo and RefreshShop later prune or restock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;
using Pokemon;

namespace Pokemon
{
	public static partial class GameTables
	{
		#region 精灵

		/// <summary>
		/// An id of -1 returns a uniformly random row from the whole table, copied to an array on
		/// each call, so rand must be supplied then. Any other missing id logs an error and returns
		/// the default value.
		/// </summary>
		public static table_宝可梦 GetTElf(int id, Random rand = null)
		{
			table_宝可梦 classData;
			if (id == -1)
			{
				var arr = TElfTbl.Values.ToArray();
				var count = arr.Length;
				return arr[rand.Next(count)];
			}
			if (!TElfTbl.TryGetValue(id, out classData))
			{
				Log.Error("GetPmClassData:no data for id:{0}", id);
				return classData;
			}
			return classData;
		}

		/// <summary>
		/// Looks up the star-upgrade row for a star level; a missing level logs an error and
		/// returns the default value.
		/// </summary>
		public static table_宝可梦星级加成 GetTElfStarUp(int star)
		{
			table_宝可梦星级加成 classData;
			if (!TElfStarUpTbl.TryGetValue(star, out classData))
			{
				Log.Error("GetTElfStarUp:no data for star:{0}", star);
				return classData;
			}
			return classData;
		}

		#endregion

		#region 宝可梦性格
		/// <summary>
		/// Scans the nature list for the row whose id equals the enum's integer value, giving null
		/// when no row matches.
		/// </summary>
		public static table_宝可梦性格 GetPmNatureAdd(Nature nature)
		{
			return 宝可梦性格.FirstOrDefault(e => e.id == (int)nature);
		}
		#endregion

		#region 宝可梦技能

		/// <summary>
		/// Unlike the other dictionary lookups, a missing skill id is not logged here; it silently
		/// returns the default value.
		/// </summary>
		public static table_宝可梦技能 GetSkillClassData(int id)
		{
			table_宝可梦技能 classData;
			TElfSkillTbl.TryGetValue(id, out classData);
			return classData;
		}

		#endregion

		#region 宝可梦携带品

		public static table_宝可梦携带品 GetBringClassData(int id)
		{
			table_宝可梦携带品 classData;
			if (!TElfBringTbl.TryGetValue(id, out classData))
			{
				Log.Error("GetBringClassData:no data for id:{0}", id);
				return classData;
			}
			return classData;
		}

		/// <summary>
		/// Indexes the slot list by position, so slot is a zero-based list index rather than a row
		/// id.
		/// </summary>
		public static table_宝可梦携带品格子 GetBringSlotClassData(int slot)
		{
			return 宝可梦携带品格子[slot];
		}

		#endregion

		#region 称号

		/// <summary>
		/// Linear search over the title list; a missing id is logged and null is returned to the
		/// caller.
		/// </summary>
		public static table_称号 GetTTitle(int id)
		{
			var title = 称号.FirstOrDefault(t => t.id == id);
			if (title == null)
			{
				Log.Error("GetTTitle:no data for id:{0}", id);
			}
			return title;
		}

		#endregion

		#region Effect
		public static table_所有装备效果引用表 GetTEffect(int id)
		{
			table_所有装备效果引用表 data;
			if (!TEffectTbl.TryGetValue(id, out data))
			{
				Log.Error("GetTEffect:no data for id:{0}", id);
				return data;
			}
			return data;
		}

		#endregion

		#region 效果序号
		/// <summary>
		/// Looks up an effect-sequence row by id; a missing id is logged and the default value is
		/// returned.
		/// </summary>
		public static table_效果序号 GetXiaoGuo(int id)
		{
			table_效果序号 data;
			if (!TXiaoGuoTbl.TryGetValue(id, out data))
			{
				Log.Error("GetTEffect:no data for id:{0}", id);
				return data;
			}
			return data;
		}
		#endregion

		#region 道具

		public static table_道具 GetItemClassData(int id)
		{
			table_道具 classData;
			if (!TItemTbl.TryGetValue(id, out classData))
			{
				Log.Error("GetItemClassData:find no item:{0}", id);
				return classData;
			}
			return classData;
		}

		#endregion

		#region 关卡

		/// <summary>
		/// Enumerable.Max throws InvalidOperationException if the level list is empty.
		/// </summary>
		public static int GetMaxLevel()
		{
			return 关卡信息.Max(e => e.id);
		}

		public static table_关卡信息 GetTDungeons(int id)
		{
			table_关卡信息 data;
			if (!TDungeonsTbl.TryGetValue(id, out data))
			{
				Log.Error("GetTDungeons:find no level:{0}", id);
				return data;
			}
			return data;
		}

		public static table_关卡自动 GetTDungeonsAuto(int level)
		{
			return 关卡自动.FirstOrDefault(e => e.id == level);
		}

		/// <summary>
		/// Returns the first row in list order whose id exceeds the given one; this is the next
		/// level only when the list is stored in ascending id order.
		/// </summary>
		public static table_关卡信息 GetTDungeonsAfter(int id)
		{
			return 关卡信息.FirstOrDefault(e => e.id > id);
		}

		/// <summary>
		/// Returns the supplied ret unchanged; id and rand are not read.
		/// </summary>
		public static BattleEndRet GetBattleEndRet(int id, Random rand, BattleEndRet ret)
		{
			return ret;
		}
		#endregion

		#region 怪物能力

		/// <summary>
		/// The Where query is deferred, so the monster list is filtered again each time the result
		/// is enumerated.
		/// </summary>
		public static IEnumerable<table_怪物能力> GetLevelMonsters(int level)
		{
			return 怪物能力.Where(e => e.DungeonsID == level);
		}
		#endregion

		#region 特殊副本
        //根据特殊副本类型ID获取特殊副本类型表中的数据
		public static table_特殊副本类型相关 GetTSpecialDungeonsType(int type)
		{
		    var data = 特殊副本类型相关.FirstOrDefault(e => e.type == type);
		    return data;
		}

        //特殊副本ID
		public static table_特殊副本 GetSpecialLevelClassData(int id)
		{
			table_特殊副本 data;
			if (!TSpecialDungeonsTbl.TryGetValue(id, out data))
			{
				Log.Error("GetSpecialLevelClassData:no data for id:{0}", id);
				return data;
			}
			return data;
		}

		#endregion

		#region 精灵技能

		/// <summary>
		/// Hands the skill string to ToItemList with ';' and '|' as its two separator sets and an
		/// empty string as the last argument.
		/// </summary>
		public static List<Item> ParsePmClassDataSkill(table_宝可梦 pmClassData)
		{
			return pmClassData.skill.ToItemList(new[] { ';' }, new[] { '|' }, "");
		}

		#endregion

		#region 挂机相关
		/// <summary>
		/// A map is allowed only if it exists among maps whose DungeonId is at or below the
		/// player's level; e.g. level 5 accepts a map with DungeonId 5 but not one with 6.
		/// </summary>
		public static bool CheckOnhookMapId(int level, int map)
		{
			var idList = 副本地图.Where(e => e.DungeonId <= level);
			return idList.FirstOrDefault(e => e.ID == map) != null;
		}

		/// <summary>
		/// Returns the matching idle-item row only when the item is present, is configured for this
		/// map, and its count lies inside the inclusive range; e.g. with MinCount 1 and MaxCount
		/// 10, counts 1 and 10 pass but 11 fails. Every rejection logs and returns null.
		/// </summary>
		public static table_挂机道具 CheckOnhookItem(int map, Item item)
		{
			if (item == null || item.count <= 0)
			{
				Log.Error("CheckOnhookItem:none onhook item");
				return null;
			}
			var type = item.type;
			var count = item.count;
			var onhookItem = 挂机道具.FirstOrDefault(e => e.ID == map && e.ItemID == type);
			if (onhookItem == null)
			{
				Log.Error("CheckOnhookItem:none onhook item:{0} for map:{1}", type, map);
				return null;
			}
			if (count < onhookItem.MinCount || count > onhookItem.MaxCount)
			{
				Log.Error("CheckOnhookItem:invalid count:{0},[{1},{2}]", count, onhookItem.MinCount, onhookItem.MaxCount);
				return null;
			}
			return onhookItem;
		}

		/// <summary>
		/// Hours 6 through 17 of local time count as period 1 and all other hours as period 2; e.g.
		/// 18:30 is period 2. A catch row matches if its Time equals the current period or is 12,
		/// so rows with 12 pass in either period.
		/// </summary>
		public static bool CheckOnhookPm(int map, int pm)
		{
			var nowHour = DateTime.Now.Hour;
			var dayNight = nowHour >= 6 && nowHour < 18 ? 1 : 2;
			if (!挂机抓宠.Any(
				e => e.ID == map && e.PmID == pm && (e.Time == dayNight || e.Time == 12)))
			{
				Log.Warning($"地图{map} 不存在的挂机宠物id: {pm},或者不符合当前时间段的产出: {dayNight}！");
				return false;
			}
			return true;
		}

		/// <summary>
		/// The returned Item carries a random legendary id in type and a map id in count. The map
		/// is drawn from unlocked maps other than the current one. If no such map exists, it
		/// returns null after the legendary draw has already consumed a random number.
		/// </summary>
		public static Item GetOnhookLegendary(int level, int map, Random rand)
		{
			var ret = new Item();
			
			ret.type = 挂机神兽[rand.Next(0, 挂机神兽.Count)].id;
			var maps = 副本地图.Where(e => e.DungeonId <= level && e.ID != map).ToArray();
			if (maps.Length == 0) return null;
			ret.count = maps[rand.Next(0, maps.Length)].ID;
			return ret;
		}

		public static table_挂机神兽 GetTMapsLegendary(int id)
		{
			table_挂机神兽 classData;
			if (!TMapsLegendaryTbl.TryGetValue(id, out classData))
			{
				Log.Error("GetTMapsLegendary:no data for:{0}", id);
				return classData;
			}
			return classData;
		}

		#endregion

		#region 格子
		/// <summary>
		/// Looks up grid-type data by id; a missing id logs an error and returns the default value.
		/// </summary>
		public static TGridType GetFormationUpgradeData(int id)
		{
			TGridType classData;
			if (TGridTypeTbl.TryGetValue(id, out classData))
			{
				return classData;
			}
			else
			{
				Log.Error("GetFormationUpgradeData:no data for id:{0}", id);
				return classData;
			}
		}
		#endregion

		#region 上阵
		/// <summary>
		/// A formation is valid when at least one grid-bonus row uses its id.
		/// </summary>
		public static bool CheckBattleFormation(int formation)
		{
			return 阵容格子加成.FirstOrDefault(e => e.id == formation) != null;
		}

		/// <summary>
		/// Grid positions are limited to 1 through 9, so a null config or a grid of 0 or 10 fails.
		/// </summary>
		public static bool CheckGridConfig(GridConfig config)
		{
			if (config == null)
			{
				return false;
			}
			if (config.grid < 1 || config.grid > 9)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Every entry must be non-null with a grid in 1 to 9, and grids and ids must each be
		/// unique; the grouping counts catch duplicates, e.g. two entries on grid 3 give 1 group
		/// against a count of 2. An empty list passes.
		/// </summary>
		public static bool CheckGridConfig(List<GridConfig> config)
		{
			if (config == null)
			{
				return false;
			}
			var count = config.Count;
			for (var i = 0; i < count; i++)
			{
				if (config[i] == null)
				{
					return false;
				}
				if (config[i].grid < 1 || config[i].grid > 9)
				{
					return false;
				}
			}
			if (config.GroupBy(e => e.grid).Count() != count)
			{
				return false;
			}
			if (config.GroupBy(e => e.id).Count() != count)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks whether one config can join an existing formation: its grid must be in range, and
		/// its id and grid must not already appear in configs. The entries of configs are
		/// dereferenced, so they must be non-null.
		/// </summary>
		public static bool CheckGridConfig(List<GridConfig> configs, GridConfig config)
		{
			if (config == null)
			{
				return false;
			}
			if (config.grid < 1 || config.grid > 9)
			{
				return false;
			}
			if (configs.FirstOrDefault(e => e.id == config.id) != null)
			{
				Log.Error("该宝可梦已经上阵:{0}", config.id);
				return false;
			}
			if (configs.FirstOrDefault(e => e.grid == config.grid) != null)
			{
                Log.Warning("该格子已被其他宝可梦占领");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Accepts a rearrangement. The new list must have the old count, every new id must already
		/// be in the old list, and grids and ids must be unique. With unique old ids, this makes
		/// the new list a repositioning of the same members.
		/// </summary>
		public static bool CheckGridConfig(List<GridConfig> oldConfigs, List<GridConfig> newConfigs)
		{
			if (oldConfigs == null || newConfigs == null)
			{
				return false;
			}
			var count = oldConfigs.Count;
			if (newConfigs.Count != count)
			{
				return false;
			}
			for (var i = 0; i < count; i++)
			{
				if (newConfigs[i] == null)
				{
					return false;
				}
				var id = newConfigs[i].id;
				if (oldConfigs.FirstOrDefault(e => e.id == id) == null)
				{
					return false;
				}
				if (newConfigs[i].grid < 1 || newConfigs[i].grid > 9)
				{
					return false;
				}
			}
			if (newConfigs.GroupBy(e => e.grid).Count() != count)
			{
				return false;
			}
			if (newConfigs.GroupBy(e => e.id).Count() != count)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the bonus row for one grid of one formation, or null when that pair has no row.
		/// </summary>
		public static table_阵容格子加成 GetGridUpClassData(int formation, int grid)
		{
			return 阵容格子加成.FirstOrDefault(e => e.id == formation && e.grid == grid);
		}
		#endregion

		#region Legacy Buff

		public static List<Buff> LoadOtherBuff(ActiveSkill skill, Random random)
		{
			Log.Error("not implement");
			return new List<Buff>();
		}
		#endregion

		#region 商店

		/// <summary>
		/// Picks a uniformly random nature row and casts its id to the Nature enum, so the table
		/// ids must be valid enum values.
		/// </summary>
		public static Nature GetRandomNature(Random rand)
		{
			return (Nature)宝可梦性格[rand.Next(0, 宝可梦性格.Count)].id;
		}

		#endregion

		#region 扭蛋
		/// <summary>
		/// Builds one record per gashapon definition. Each record's time is set back by
		/// freeInterval seconds, so a full interval has already elapsed when it is created.
		/// remainCount is set only when freeCount is positive; otherwise it keeps its default.
		/// </summary>
		public static List<GashaponInfo> InitGashaponInfo()
		{
			var now = DateTime.Now;
			var gashapons = TGashaponTbl.Values.ToArray();
			var count = gashapons.Length;
			var ret = new List<GashaponInfo>(count);
			for (int i = 0; i < count; i++)
			{
				var tgashapon = gashapons[i];
				var info = new GashaponInfo();
				info.id = tgashapon.id;
				if (tgashapon.freeCount > 0)
				{
					info.remainCount = tgashapon.freeCount;
				}
				info.time = now;
				if (tgashapon.freeInterval > 0)
				{
					info.time = info.time.AddSeconds(-tgashapon.freeInterval);
				}
				ret.Add(info);
			}
			return ret;
		}

		/// <summary>
		/// Adds records only for definitions the player does not yet have and leaves existing
		/// records untouched. Unlike InitGashaponInfo, it copies freeCount into remainCount even
		/// when it is zero or negative.
		/// </summary>
		public static void CheckNewGashapon(List<GashaponInfo> gashapons)
		{
			var now = DateTime.Now;
			var tgashapons = TGashaponTbl.Values.ToArray();
			for (int i = 0, count = tgashapons.Length; i < count; ++i)
			{
				var tgashapon = tgashapons[i];
				var gashapon = gashapons.FirstOrDefault(g => g.id == tgashapon.id);
				if (gashapon != null)
				{
					continue;
				}
				gashapon = new GashaponInfo();
				gashapon.id = tgashapon.id;
				gashapon.remainCount = tgashapon.freeCount;
				gashapon.time = now;
				if (tgashapon.freeInterval > 0)
				{
					gashapon.time = gashapon.time.AddSeconds(-tgashapon.freeInterval);
				}
				gashapons.Add(gashapon);
			}
		}

		/// <summary>
		/// A missing id returns the default value without logging.
		/// </summary>
		public static TGashapon GetGashaponClassData(int id)
		{
			TGashapon classData;
			if (TGashaponTbl.TryGetValue(id, out classData))
			{
				return classData;
			}
			return classData;
		}

		/// <summary>
		/// Weighted pick: num is uniform in [0, sum) and the first entry whose running weight total
		/// exceeds num wins. E.g. weights 3, 5, 2 give sum 10; num 4 skips the first entry (total
		/// 3) and takes the second (total 8). A missing or empty pool returns an empty Item rather
		/// than null.
		/// </summary>
		public static Item Gashapon(int loot, Random rand)
		{
			table_扭蛋掉落[] infos;
			TGashaponLootTbl.TryGetValue(loot, out infos);
			if (infos == null || infos.Length == 0)
			{
				Log.Error("Gashapon:none item for loot:{0}", loot);
				return new Item();
			}
			// If every weight is zero, sum is 0 and rand.Next(0, 0) returns 0, so no entry is
			// chosen and the fallback below runs.
			var sum = infos.Sum(e => e.Weight);
			var num = rand.Next(0, sum);
			var value = 0;
			for (int i = 0, count = infos.Length; i < count; i++)
			{
				var info = infos[i];
				value += info.Weight;
				if (num < value)
				{
					return new Item { type = info.ItemID, count = info.ItemCount };
				}
			}
			Log.Error("Gashapon:none,loot:{0},sum:{1},num:{2},value:{3}", loot, sum, num, value);
			return new Item();
		}

		/// <summary>
		/// Same weighted pick as the single-item overload, repeated count times over one
		/// precomputed sum; a draw that matches nothing adds no item, so the list can be shorter
		/// than count.
		/// </summary>
		public static List<Item> Gashapon(int loot, int count, Random rand)
		{
			var ret = new List<Item>();
			table_扭蛋掉落[] infos;
			TGashaponLootTbl.TryGetValue(loot, out infos);
			if (infos == null || infos.Length == 0)
			{
				Log.Error("Gashapon:none item for loot:{0}", loot);
				return ret;
			}
			var sum = infos.Sum(e => e.Weight);
			for (int j = 0; j < count; j++)
			{
				var num = rand.Next(0, sum);
				var value = 0;
				for (int i = 0, n = infos.Length; i < n; i++)
				{
					var info = infos[i];
					value += info.Weight;
					if (num < value)
					{
						ret.Add(new Item { type = info.ItemID, count = info.ItemCount });
						break;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Makes gashaponData.count draws. The running count starts from the player's stored count
		/// and rises by one per draw. This method does not write back to gashaponInfo.
		/// </summary>
		public static List<Item> Gashapon(GashaponInfo gashaponInfo, TGashapon gashaponData, Random rand)
		{
			var ret = new List<Item>();
			var jumpCnt = gashaponData.count;
			var remainCnt = gashaponInfo.count;
			var loot = gashaponData.loot;
			var num = 0;

			var spLoot = gashaponData.spLoot;

			var has = spLoot != null && spLoot.Count > 0 ? true : false;
			for (var j = 0; j < jumpCnt; ++j)
			{
				remainCnt += 1;
				num++;
				loot = gashaponData.loot;

				// remainCnt is 1 only on the first draw when the stored count was 0. That draw
				// uses firstLoot when one is configured.
				if (remainCnt == 1)
				{
					if (gashaponData.firstLoot != 0)
						loot = gashaponData.firstLoot;
				}
				else if (has)
				{
					// spLoot is indexed by draw position j unless it holds a single entry, so a
					// longer spLoot must hold at least gashaponData.count entries, or this throws.
					var sp = spLoot.Count == 1 ? spLoot[0] : spLoot[j];
					if (spLoot.Count == 1)
					{
						// With a single spLoot entry, this compares the stored count (not the
						// running remainCnt) modulo 10 with sp.type minus 1. Every draw in the
						// batch therefore gets the same outcome; e.g. stored count 12 and sp.type
						// 3 switch the whole batch to sp.count.
						if (gashaponInfo.count % 10 != (sp.type - 1))
							loot = gashaponData.loot;
						else
							loot = sp.count;
					}
					else
						loot = sp.count;
				}

				var tmp = Gashapon(loot, rand);
				// Empty results from the single draw, whose type is not positive, are left out, so
				// the list can hold fewer than count items.
				if (tmp != null && tmp.type > 0)
				{
					ret.Add(tmp);	
				}
			}
			return ret;
		}

		/// <summary>
		/// Draws from the special pool spLoot[0].count once nine or more pmids slots are filled,
		/// and from the normal loot pool otherwise. The chosen item is recorded at pmids[index], so
		/// index must be within the list.
		/// </summary>
		public static Item SuperGashapon(ref GashaponInfo gashaponInfo, TGashapon gashaponData, int index, Random rand)
		{
			List<table_超级扭蛋> infos;
			if (gashaponInfo.pmids.Count(e => e != 0) >= 9)
			{
				infos = 超级扭蛋.Where(e => e.Group == gashaponData.spLoot[0].count).ToList();
			}
			else
			{ 
				infos = 超级扭蛋.Where(e => e.Group == gashaponData.loot).ToList();
			}

			if (infos == null)
			{
				Log.Error("无该扭蛋池数据");
				return null;
			}
			var sum = infos.Sum(e => e.Weight);
			var num = rand.Next(0, sum);
			var value = 0;
			for (int i = 0, count = infos.Count; i < count; i++)
			{
				var info = infos[i];
				value += info.Weight;
				if (num < value)
				{
					var item = new Item { type = info.ID, count = 1 };
					// A quality-6 result resets the record: pmids is rebuilt as ten zeros holding
					// only the new id at index, and count goes back to 0. Any other result just
					// fills the slot and increments count.
					if (info.Quality == 6)
					{
						gashaponInfo.pmids.Clear();
						for (int k = 0; k < 10; k++) gashaponInfo.pmids.Add(0);
						gashaponInfo.pmids[index] = item.type;
						gashaponInfo.count = 0;
					}
					else
					{
						gashaponInfo.pmids[index] = item.type;
						gashaponInfo.count++;
					}
					return item;
				}
			}
			Log.Error("该扭蛋池无道具:{0}", gashaponData.loot);
			return null;
		}
		#endregion


		#region 商店
		/// <summary>
		/// Matches on typeid rather than a row id; a missing type is logged and null is returned.
		/// </summary>
		public static table_商店类型 GetShopTypeClassData(int type)
		{
			var data = 商店类型.FirstOrDefault(e => e.typeid == type);
			if (data == null)
				Log.Error("GetShopTypeClassData:no data for:{0}", type);
			return data;
		}

		/// <summary>
		/// Matches the rack by its ID and returns null without logging when none exists.
		/// </summary>
		public static table_碎片商店表 GetShopRackClassData(int type)
		{
			var data = 碎片商店表.FirstOrDefault(e => e.ID == type);
			return data;
		}

		public static table_商店 GetTShop(int id)
		{
			table_商店 data;
			if (!TShopTbl.TryGetValue(id, out data))
			{
				Log.Error("GetTShop:no data for:{0}", id);
				return data;
			}
			return data;
		}

		public static TRedElfShop GetTRedElfShop(int id)
		{
			TRedElfShop data;
			if (!TRedElfShopTbl.TryGetValue(id, out data))
			{
				Log.Error("GetTRedElfShop:no data for:{0}", id);
				return data;
			}
			return data;
		}

		/// <summary>
		/// Creates one ShopInfo per shop type with a full purchase count. Only types with a
		/// positive recoveTime receive stock: up to 8 random rows of that type, each carrying its
		/// countLimit.
		/// </summary>
		public static List<ShopInfo> InitShopInfo(Random rand)
		{
			var ret = new List<ShopInfo>();
			for (int k = 0, cnt = 商店类型.Count; k < cnt; k++)
			{
				var tshopType = 商店类型[k];
				var shopInfo = new ShopInfo();
				shopInfo.type = tshopType.typeid;
				shopInfo.count = tshopType.MaxCount;
				shopInfo.time = DateTime.Now;
				if (tshopType.recoveTime > 0)
				{
					var shopItems = 商店.Where(e => e.type == shopInfo.type).ToList();
					shopItems.Shuffle(rand);
					shopInfo.items = shopItems.Take(8).Select(e => new Item(e.id, e.countLimit)).ToList();
				}
				ret.Add(shopInfo);
			}

			return ret;
		}

		/// <summary>
		/// Adds entries only for shop types the player lacks, stocked the same way as InitShopInfo,
		/// and returns true if at least one entry was added.
		/// </summary>
		public static bool CheckNewShop(List<ShopInfo> shops, Random rand)
		{
			var ret = false;
			for (var i = 0; i < 商店类型.Count; ++i)
			{
				var shopType = 商店类型[i];
				var shopInfo = shops.FirstOrDefault(e => e.type == shopType.typeid);
				if (shopInfo != null)
				{
					continue;
				}
				ret = true;
				shopInfo = new ShopInfo();
				shopInfo.type = shopType.typeid;
				shopInfo.count = shopType.MaxCount;
				shopInfo.time = DateTime.Now;
				if (shopType.recoveTime > 0)
				{
					var shopItems = 商店.Where(e => e.type == shopInfo.type).ToList();
					shopItems.Shuffle(rand);
					shopInfo.items = shopItems.Take(8).Select(e => new Item(e.id, e.countLimit)).ToList();
				}
				shops.Add(shopInfo);
			}
			return ret;
		}

		/// <summary>
		/// For types 5 and 7, it first drops entries whose row no longer exists. It then drops each
		/// row's entries on days when the whole days since parsedStartTime divide by refreshCycle,
		/// and every day when refreshCycle is 0. E.g. cycle 3 removes on day 9 but keeps on day 7.
		/// Other types without recoveTime get an empty list.
		/// </summary>
		public static void NewDayResetShopInfo(List<ShopInfo> shops)
		{
			var now = DateTime.Now;
			for (var i = 0; i < 商店类型.Count; ++i)
			{
				var shopType = 商店类型[i];
				var shopInfo = shops.FirstOrDefault(e => e.type == shopType.typeid);
				if (shopInfo == null)
				{
					continue;
				}
				List<table_商店> shopItems = null;
				switch (shopType.typeid)
				{
					case 5:
					case 7:
						shopItems = 商店.Where(e => e.type == shopType.typeid).ToList();
						break;
					default:
						if (shopType.recoveTime <= 0)
						{
							shopInfo.items = new List<Item>();
						}
						break;
				}
				if (shopItems != null)
				{
					var items = shopInfo.items;
					items.RemoveAll(e => shopItems.FirstOrDefault(si => si.id == e.type) == null);
					for (int j = 0, count = shopItems.Count; j < count; j++)
					{
						var shopItem = shopItems[j];
						if (shopItem.refreshCycle != 0)
						{
							var today = (int) (now - shopItem.parsedStartTime).TotalDays;
							if (today % shopItem.refreshCycle == 0)
							{
								items.RemoveAll(e => e.type == shopItem.id);	
							}
						}
						else
						{
							items.RemoveAll(e => e.type == shopItem.id);
						}
					}
				}
			}
		}

		/// <summary>
		/// Replaces the stock with a fresh shuffle of the rows for the shop's type. Type 4 is
		/// balanced by price type, and every other type simply takes the first 8 rows.
		/// </summary>
		public static void RefreshShop(ref ShopInfo shopInfo, Random rand)
		{
			var type = shopInfo.type;
			var shopItems = 商店.Where(e => e.type == type).ToList();
			shopItems.Shuffle(rand);
			if (type == 4)
			{
				var priceTypes = shopItems.Select(e => e.parsedPrice.type).Distinct().ToArray();
				// Each price type gets 8 divided by the number of types, at least 1. E.g. 3 price
				// types give 2 slots each, and a type with only 1 row adds 1 to remainCount.
				var all = 8 / priceTypes.Length;
				all = Math.Max(1, all);
				var remainCount = 0;
				var items = new List<Item>();
				foreach (var priceType in priceTypes)
				{
					var priceShopItems = shopItems.Where(e => e.parsedPrice.type == priceType).ToList();
					if (priceShopItems.Count < all)
					{
						remainCount += all - priceShopItems.Count;
					}
					items.AddRange(priceShopItems.Take(all).Select(e => new Item(e.id, e.countLimit)).ToList());
				}
				// Slots unfilled by short price types are filled from the tail of the shuffled
				// list.
				items.AddRange(shopItems.Skip(shopItems.Count - remainCount).Take(remainCount)
					.Select(e => new Item(e.id, e.countLimit)).ToList());
				shopInfo.items = items;
			}
			else
			{
				shopInfo.items = shopItems.Take(8).Select(e => new Item(e.id, e.countLimit)).ToList();
			}
		}

		/// <summary>
		/// Visits racks by ID from 1 up to the rack count, so rack IDs are looked up as consecutive
		/// numbers. For each rack it appends one weighted pick from that rack's refresh group,
		/// keeping the parsed item type but using the rack's countLimit. It appends to the existing
		/// list without clearing it.
		/// </summary>
		public static void RefreshFragmentShop(ref FragmentsShopInfo shopInfo, Random rand)
		{
			for (int i = 1; i <= 碎片商店表.Count; i++)
			{
				var spInfo = GetShopRackClassData(i);
				var goodsList = 碎片商店刷新表.Where(e => e.goods == spInfo.refreshID).ToList();
				var sum = goodsList.Sum(e => e.weight);
				var num = rand.Next(0, sum);
				var value = 0;
				for (int index = 0, count = goodsList.Count; index < count; ++index)
				{
					var goods = goodsList[index];
					value += goods.weight;
					if (num < value)
					{
						var tempItem = goods.good.ToItem(';');
						var item = new Item() {type = tempItem.type, count = spInfo.countLimit};
						shopInfo.items.Add(item);
						break;
					}
				}
			}
		}

		#endregion
	}
}
