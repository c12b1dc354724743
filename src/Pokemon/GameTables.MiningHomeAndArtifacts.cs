/*
 * Static helpers over loaded game tables that roll random content (mining cubes, mystery shop
 * stock, artifacts, furniture, gashapon loot, hatch results) and look up rows for ranked play,
 * homes and upgrades. Most rolls use one weighted pattern: sum the row weights, draw a number in
 * [0, sum) and walk the running total until the draw falls below it. MakeFurniture and
 * MakeArtifact take a seed from the caller's Random and roll all attributes from a new Random
 * built on that stored seed. The recycle methods add up upgrade costs below the current level per
 * item type, scale them by a constant ratio, add flat refund items and drop non-positive counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;

namespace Pokemon
{
	public static partial class GameTables
	{
		/// <summary>
		/// Returns count cubes for player level lv, picking each cube row by weight from one level
		/// tier of the mining table and attaching a loot item when the cube's row has a loot id.
		/// </summary>
		public static List<MiningCube> BuildMiningCubes(int lv, int count, System.Random rand)
		{
			var cubes = new List<MiningCube>();
			// Takes the Level of the last row, in table order, whose Level is at most lv, then
			// keeps only rows with exactly that Level. Example: with row levels 1, 1, 5, 5, 10 and
			// lv 7, the tier is 5.
			var level = 挖矿块生成.LastOrDefault(l => l.Level <= lv).Level;
			var list = (from l in 挖矿块生成
					   where l.Level == level
					   select l).ToArray();
			// With no rows, count placeholder cubes of id 1 are still returned, so callers always
			// get count entries.
			if (list.Length == 0)
			{
				Log.Error("BuildMiningCubes:no mining cube loot for lv:{0}", lv);
				for (int i = 0; i < count; ++i)
				{
					var mc = new MiningCube()
					{
						id = 1,
						state = MiningState.Breakable,
					};
					cubes.Add(mc);
				}
			}
			else
			{
				int listCount = list.Length;
				int sum = (from l in list
						   select l.Weight).Sum();
				int num;
				int pro;
				for (int i = 0; i < count; ++i)
				{
					// Weighted roll. Example: weights 3, 5, 2 give sum 10; a draw of 6 fails at
					// running total 3 and stops at 8, so the second row wins.
					num = rand.Next(0, sum);
					pro = 0;
					for (int j = 0; j < listCount; ++j)
					{
						pro += list[j].Weight;
						if (num < pro)
						{
							var mc = new MiningCube()
							{ id = list[j].CubeID, };
							var lootTid = GetTMingCube(mc.id);
							// A loot id of 0 leaves the cube without an item.
							if (lootTid.lootID != 0)
							{
								mc.item = GetLootItemFromTMiningLoot(lootTid.lootID, rand);
							}
							cubes.Add(mc);
							break;
						}
					}
				}
			}

			return cubes;
		}

		/// <summary>
		/// Fills MysteryShopItemCount slots by uniform picks from all shop rows, with replacement,
		/// so the same id can appear more than once; each item has count 0.
		/// </summary>
		public static List<Item> RefreshMysteryShop(System.Random r)
		{
			int size = Constant.MysteryShopItemCount;
			var list = new List<Item>(size);
			var array = TMysteryShopTbl.Values.ToArray();
			int arrLen = array.Length;
			for (int i = 0; i < size; ++i)
			{
				var tstore = array[r.Next(0, arrLen)];
				list.Add(new Item(tstore.data.id, 0));
			}
			return list;
		}

		public static TMysteryShop GetTMysteryShop(int id)
		{
			TMysteryShop ret;
			// On a miss, TryGetValue leaves ret at its default, which is returned after logging;
			// the other dictionary getters here follow the same rule.
			if (TMysteryShopTbl.TryGetValue(id, out ret)) return ret;
			else
			{
				Log.Error("GetTMysteryShop:find no data for id:{0}", id);
				return ret;
			}
		}

		public static Pokemon.table_碎片互换 GetTDebrisSwap(int id)
		{
			Pokemon.table_碎片互换 ret;
			if (TDebrisSwapTbl.TryGetValue(id, out ret)) return ret;
			else
			{
				Log.Error("GetTDebrisSwap:find no data for id:{0}", id);
				return ret;
			}
		}

		public static Pokemon.table_万能碎片兑换 GetTOmnipotentDebris(int fDebris)
		{
			Pokemon.table_万能碎片兑换 ret;
			// Unlike the other getters, a miss returns the default without logging.
			if (TOmnipotentDebrisTbl.TryGetValue(fDebris, out ret)) return ret;
			else return ret;
		}

		public static Pokemon.table_人物道具回收强化 GetTPlayerItemRecover(int id)
		{
			Pokemon.table_人物道具回收强化 ret;
			if (TPlayerItemRecoverTbl.TryGetValue(id, out ret)) return ret;
			else
			{
				Log.Error("GetTPlayerItemRecover:find no data for id:{0}", id);
				return ret;
			}
		}

		public static Pokemon.table_人物道具回收经验 GetTPlayerItemReExp(int id)
		{
			Pokemon.table_人物道具回收经验 ret;
			if (TPlayerItemReExpTbl.TryGetValue(id, out ret)) return ret;
			else
			{
				Log.Error("GetTPlayerItemReExp:find no data for id:{0}", id);
				return ret;
			}
		}

		public static Pokemon.table_排位赛赛区信息 GetTRankSignUpByArea(int area)
		{
			var ret = 排位赛赛区信息.FirstOrDefault(a => a.ID == area);
			return ret;
		}

		public static Pokemon.table_排位赛赛区信息 GetTRankSignUpByPlayerLevel(int level)
		{
			// Returns the first row in table order whose lvMix is at most level, so the table
			// order decides which area is chosen; null when none qualifies.
			for (int i = 0, len = 排位赛赛区信息.Count; i < len; ++i)
			{
				var data = 排位赛赛区信息[i];
				if (level >= data.lvMix) return data;
			}
			return null;
		}

		public static Pokemon.table_排位赛定级赛 GetTRankGradCompetition(int area, int victory)
		{
			var ret = 排位赛定级赛.FirstOrDefault(e => e.Division == area && e.Victory == victory);
			return ret;
		}

		public static Pokemon.table_排位赛定级赛 GetLastTRankGradCompetitionInArea(int area)
		{
			// Returns the last row in table order whose Division equals area.
			var arr = (from a in 排位赛定级赛
					   where a.Division == area
					   select a).ToArray();
			return arr[arr.Length - 1];
		}

		public static Pokemon.table_携带品升级 GetTEquipLv1(int lv)
		{
			Pokemon.table_携带品升级 ret = 携带品升级.FirstOrDefault(e => e.lv == lv);
			return ret;
		}

		public static TRankHonorLv GetTRankHonorLvByHonor(int rankHonor)
		{
			TRankHonorLv ret;
			if (TRankHonorLvTbl.TryGetValue(rankHonor, out ret)) return ret;
			else
			{
				Log.Error("GetTRankHonorLvByHonor:find no data for rank honor:{0}", rankHonor);
				return ret;
			}
		}
		
		public static EquipAttributeAdd GetElfComboAdd(List<int> battlePmTypes, List<int> helpPmTypes)
		{
			// Union merges both lists and drops duplicate types before the combo check.
			var list = battlePmTypes.Union(helpPmTypes).ToList();
			return GetElfComboAdd(list);
		}

		/// <summary>
		/// Adds the effect of every combo row whose required types are all present into one
		/// EquipAttributeAdd; combos whose effect row is missing add nothing.
		/// </summary>
		public static EquipAttributeAdd GetElfComboAdd(List<int> pmTypes)
		{
			EquipAttributeAdd attr = new EquipAttributeAdd();

			int listCount = 宝可梦组合.Count;
			for (int i = 0; i < listCount; ++i)
			{
				var need = 宝可梦组合[i].elfs;
				// A combo counts only when every type it needs is among pmTypes; extra types do no
				// harm.
				if (need.Except(pmTypes).Any()) continue;
				var effTid = GetTEffect(宝可梦组合[i].effectId);
				if (effTid == null) continue;
				PmInfo.ParseEquipAttribute(attr, effTid);
			}
			return attr;
		}

		public static Pokemon.table_在线领奖 GetTOnline(int id)
		{
			// id is a zero-based index into the table list; out-of-range ids log and return null.
			if (id < 0 || id >= 在线领奖.Count)
			{
				Log.Error("GetTOnline:invalid id:{0},count:{1}", id, 在线领奖.Count);
				return null;
			}
			else return 在线领奖[id];
		}

		public static Pokemon.table_普通竞技场任务奖励 GetTPvpMission(int index)
		{
			// Same zero-based bounds rule as GetTOnline, but without logging.
			if (index < 0 || index >= 普通竞技场任务奖励.Count)
			{
				return null;
			}
			else return 普通竞技场任务奖励[index];
		}
		
		public static Pokemon.table_宝可梦超进化加成 GetTREvoleUp(int id)
		{
			Pokemon.table_宝可梦超进化加成 ret;
			if (TREvolveUpTbl.TryGetValue(id, out ret)) return ret;
			else
			{
				Log.Error("GetTREvoleUp:find no data for id:{0}", id);
				return ret;
			}
		}

		public static Pokemon.table_宠物重生 GetPmReborn(int quility)
		{
			Pokemon.table_宠物重生 ret;
			if (TRebornTb1.TryGetValue(quility, out ret)) return ret;
			else
			{
				Log.Error("GetTREvoleUp:find no data for id:{0}", quility);
				return ret;
			}
		}

		public static Pokemon.table_家园扩建相关 GetTFHomeLandLv(int level)
		{
			// level is one-based: level 1 maps to the first row.
			if (level < 1 || level > 家园扩建相关.Count) return null;
			else return 家园扩建相关[level - 1];
		}
		
		public static Pokemon.table_家具 GetTFurniture(int id)
		{
			Pokemon.table_家具 ret;
			if (TFurnitureTbl.TryGetValue(id, out ret)) return ret;
			else
			{
				Log.Error("GetTFurniture:find no data for id:{0}", id);
				return ret;
			}
		}

		public static Pokemon.table_家具品相相关 GetTFurnitureQuality(int quality)
		{
			int listCount = 家具品相相关.Count;
			// quality is clamped to the table: below 1 gives the first row, above the count gives
			// the last. Example: with 5 rows, quality 9 returns index 4.
			if (quality < 1) return 家具品相相关[0];
			else if (quality > listCount) return 家具品相相关[listCount - 1];
			else return 家具品相相关[quality - 1];
		}

		public static Pokemon.table_家具附加属性类型随机 GetTFurnitureExtraType(int id)
		{
			int listCount = 家具附加属性类型随机.Count;
			// Same clamping as GetTFurnitureQuality, applied to the extra-type rows.
			if (id < 1) return 家具附加属性类型随机[0];
			else if (id > listCount) return 家具附加属性类型随机[listCount - 1];
			else return 家具附加属性类型随机[id - 1];
		}

		public static FurnitureInfoData MakeFurniture(int id, System.Random rand)
		{
			var tfunc = GetTFurniture(id);
			if (tfunc == null) return null;
			
			// The seed lies in [1, 65534], since the upper bound of Next is exclusive; it is
			// stored on the record.
			int seed = rand.Next(1, UInt16.MaxValue);
			FurnitureInfoData fd = new FurnitureInfoData();
			fd.seed = seed;
			fd.type = id;
			fd.level = 1;
			fd.posX = 0;
			fd.posY = 0;
			fd.placed = 0;

			// Quality, extra id and extra number are drawn in this order from the seeded Random;
			// the same seed gives the same three values only while this order and these draws stay
			// unchanged.
			System.Random rd = new System.Random(seed);
			fd.quality = GetFurnitureQuality(rd);
			fd.extId = GetFurnitureExtId(rd);
			fd.extNum = GetFurnitureExtNum(rd);
			return fd;
		}

		public static Pokemon.table_神器 GetTEArtifact(int id)
		{
			Pokemon.table_神器 ret;
			if (TEArtifactTbl.TryGetValue(id, out ret)) return ret;
			else
			{
				Log.Error("GetTEArtifact:find no data for id:{0}", id);
				return ret;
			}
		}

		/// <summary>
		/// Builds a new artifact at level, star and exp 0; returns null when the table row, the
		/// ability roll or the extra-effect rolls fail.
		/// </summary>
		public static ArtifactInfoData MakeArtifact(int id, System.Random rand)
		{
			var tfunc = GetTEArtifact(id);
			if (tfunc == null) return null;

			int seed = rand.Next(1, UInt16.MaxValue);
			ArtifactInfoData fd = new ArtifactInfoData();
			fd.seed = seed;
			fd.type = id;
			fd.level = 0;
			fd.star = 0;
			fd.exp = 0;
			
			System.Random rd = new System.Random(seed);
			// The ability is drawn before the extra effects from the same seeded Random, so their
			// order fixes what a stored seed produces.
			fd.ability = GenArtifactAbility(tfunc.abilityType, rd);
			if (fd.ability < 0) return null;
			fd.exts = GenArtifactExtEffects(rd);
			if (fd.exts == null) return null;
			return fd;
		}

		/// <summary>
		/// Weighted pick among the ability rows grouped under abilityType; -1 when the group is
		/// missing or empty, or when no row is hit.
		/// </summary>
		public static int GenArtifactAbility(int abilityType, System.Random rand)
		{
			List<Pokemon.table_神器特性> list;
			TEArtifactAbilityTbl.TryGetValue(abilityType, out list);
			if (list == null || list.Count == 0)
			{
				Log.Error("GenArtifactAbility:none item");
				return -1;
			}
			else
			{
				int sum = list.Sum(e => e.pro);
				int num = rand.Next(0, sum);
				int pro = 0;
				for (int i = 0, len = list.Count; i < len; ++i)
				{
					pro += list[i].pro;
					if (num < pro)
					{
						return list[i].id;
					}
				}
				Log.Error("GenArtifactAbility:none,sum:{0},num:{1},value:{2}", sum, num, pro);
				return -1;
			}
		}

		public static int GenArtifactExtEffectType(System.Random rand)
		{
			// Weighted pick of an extra-effect type over the whole type table; -1 if no row is
			// hit.
			int sum = 神器附加类型.Sum(e => e.pro);
			int num = rand.Next(0, sum);
			int pro = 0;
			for (int i = 0, len = 神器附加类型.Count; i < len; ++i)
			{
				pro += 神器附加类型[i].pro;
				if (num < pro) return 神器附加类型[i].id;
			}
			Log.Error("GenArtifactExtEffectType:none,sum:{0},num:{1},value:{2}", sum, num, pro);
			return -1;
		}

		/// <summary>
		/// Makes two rolls; a roll of 0 is skipped, so the list holds zero to two effect ids, and
		/// any -1 makes the whole result null.
		/// </summary>
		public static List<int> GenArtifactExtEffects(System.Random rand)
		{
			const int count = 2;
			List<int> list = new List<int>();
			for (int i = 0; i < count; ++i)
			{
				int eff = GenArtifactExtEffect(rand);
				if (eff < 0) return null;
				else if (eff > 0) list.Add(eff);
			}
			return list;
		}

		/// <summary>
		/// Two-stage roll: first a type by weight, then an effect id by weight among that type's
		/// rows, each stage drawing from the same Random.
		/// </summary>
		public static int GenArtifactExtEffect(System.Random rand)
		{
			int type = GenArtifactExtEffectType(rand);
			if (type < 0) return -1;
			List<Pokemon.table_神器附加属性> list;
			TEArtifactEtrAbilityTbl.TryGetValue(type, out list);
			if (list == null || list.Count == 0)
			{
				Log.Error("GenArtifactExtEffect:none item");
				return -1;
			}
			else
			{
				int sum = list.Sum(e => e.pro);
				int num = rand.Next(0, sum);
				int pro = 0;
				for (int i = 0, len = list.Count; i < len; ++i)
				{
					pro += list[i].pro;
					if (num < pro)
					{
						return list[i].effectId;
					}
				}
				Log.Error("GenArtifactExtEffect:none,sum:{0},num:{1},value:{2}", sum, num, pro);
				return -1;
			}
		}

		public static Pokemon.table_神器强化相关 GetTEArtifactUpLvByLv(int level)
		{
			// level is a zero-based index; out-of-range values return null.
			if (level < 0 || level >= 神器强化相关.Count) return null;
			else return 神器强化相关[level];
		}

		public static Pokemon.table_神器升星相关 GetTEArtifactStarLvByStar(int star)
		{
			// star is a zero-based index; out-of-range values return null.
			if (star < 0 || star >= 神器升星相关.Count) return null;
			else return 神器升星相关[star];
		}

		public static Pokemon.table_制作商城家具 GetTFurnitureMake(int id)
		{
			Pokemon.table_制作商城家具 ret;
			if (TFurnitureMakeTbl.TryGetValue(id, out ret)) return ret;
			else
			{
				Log.Error("GetTFurnitureMake:find no data for id:{0}", id);
				return ret;
			}
		}

		public static Pokemon.table_家具升级相关 GetTFurnitureLv(int lv)
		{
			// lv is one-based: lv 1 maps to the first row.
			if (lv < 1 || lv > 家具升级相关.Count) return null;
			else return 家具升级相关[lv - 1];
		}

		/// <summary>
		/// Refund for recycling furniture: at level 1 or below only the flat refund items, copied
		/// into a new list; above that, the scaled upgrade costs plus the flat items.
		/// </summary>
		public static List<Item> GetFurnitureRecycleItems(FurnitureInfoData furniture)
		{
			int level = furniture.level;
			if (level <= 1) return Constant.FurnitureRecoverItems.ToList();

			Dictionary<int, int> dict = new Dictionary<int, int>();
			// Rows with ID below the current level are the upgrades already paid for. Example:
			// level 3 takes rows 1 and 2; if they cost 10 and 20 of one type and
			// FurnitureRecoverPer were 0.5, the refund is (int)(30 * 0.5) = 15 before flat items
			// are added.
			var arr = (from e in 家具升级相关
					   where e.ID < level
					   select e).ToArray();
			int arrCount = arr.Length;
			for (int i = 0; i < arrCount; ++i)
			{
				var items = arr[i].upItems;
				if (items == null) continue;
				for (int j = 0, c = items.Count; j < c; ++j)
				{
					var item = items[j];
					if (dict.ContainsKey(item.type)) dict[item.type] += item.count;
					else dict.Add(item.type, item.count);
				}
			}
			var keys = dict.Keys.ToArray();
			for (int i = 0, c = keys.Length; i < c; ++i)
			{
				var type = keys[i];
				// Scaling happens once per type, after summing, and the cast truncates toward
				// zero.
				dict[type] = (int)(dict[type] * Constant.FurnitureRecoverPer);
			}
			if (Constant.FurnitureRecoverItems != null)
			{
				for (int i = 0, len = Constant.FurnitureRecoverItems.Length; i < len; ++i)
				{
					var item = Constant.FurnitureRecoverItems[i];
					if (dict.ContainsKey(item.type)) dict[item.type] += item.count;
					else dict.Add(item.type, item.count);
				}
			}

			// Types whose count ended at zero or below are left out.
			var list = dict.Where(e => e.Value > 0).Select(e => new Item(e.Key, e.Value)).ToList();
			return list;
		}

		/// <summary>
		/// Merges the level refund with, for artifacts of star 1 or higher, the star refund,
		/// summing counts per item type.
		/// </summary>
		public static List<Item> GetArtifactRecycleItems(ArtifactInfoData artifact)
		{
			Dictionary<int, int> dict = new Dictionary<int, int>();
			var items = GetArtifactRecycleUpLvItem(artifact);
			if (items != null && items.Count != 0)
			{
				for (int i = 0, len = items.Count; i < len; ++i)
				{
					var item = items[i];
					if (dict.ContainsKey(item.type)) dict[item.type] += item.count;
					else dict.Add(item.type, item.count);
				}
			}
			// At star 0 there are no star costs to refund, so only the level refund is returned.
			if (artifact.star < 1)
			{
				return dict.Where(e => e.Value > 0).Select(e => new Item(e.Key, e.Value)).ToList();
			}
			items = GetArtifactRecycleStarItem(artifact);
			if (items != null && items.Count != 0)
			{
				for (int i = 0, len = items.Count; i < len; ++i)
				{
					var item = items[i];
					if (dict.ContainsKey(item.type)) dict[item.type] += item.count;
					else dict.Add(item.type, item.count);
				}
			}
			var list = dict.Where(e => e.Value > 0).Select(e => new Item(e.Key, e.Value)).ToList();
			return list;
		}

		/// <summary>
		/// Flat refund items plus one item of ArtifactItemId whose count comes from banked exp and
		/// the upItems sums of rows below the current level, scaled by ArtifactRecoverPer and
		/// divided by the item's number1.
		/// </summary>
		static List<Item> GetArtifactRecycleUpLvItem(ArtifactInfoData artifact)
		{
			List<Item> list = new List<Item>();
			if (Constant.ArtifactRecoverItems != null) list.AddRange(Constant.ArtifactRecoverItems);
			
			int exp = artifact.exp;
			Item item = new Item(Constant.ArtifactItemId, 0);
			if (artifact.level > 0)
			{
				exp += 神器强化相关.Where(e => e.id < artifact.level).Sum(e => e.upItems);
			}

			// Example: exp 50 plus rows summing 150 with a ratio of 0.8 gives 160; with number1 40
			// that is 4 items, as integer division drops any remainder.
			exp = (int)(exp * Constant.ArtifactRecoverPer);
			var itd = GetItemClassData(item.type);
			// Without class data or a positive number1 the count stays 0 and no item is added.
			if (itd != null && itd.number1 > 0)
			{
				item.count = exp / itd.number1;
			}
			if (item.count > 0)
			{
				int index = list.FindIndex(e => e.type == item.type);
				if (index < 0)
				{
					list.Add(item);
				}
				else
				{
					// This merges with a flat recovery item of the same type into a new element,
					// so the Constant array's item keeps its count.
					list[index] = new Item(item.type, list[index].count + item.count);
				}
			}
			return list;
		}

		/// <summary>
		/// Star refund: costs of every star row below the current star, summed per type, scaled by
		/// ArtifactRecoverPer and truncated.
		/// </summary>
		static List<Item> GetArtifactRecycleStarItem(ArtifactInfoData artifact)
		{
			Dictionary<int, int> dict = new Dictionary<int, int>();
			var arr = (from e in 神器升星相关
					   where e.starLv < artifact.star
					   select e).ToList();
			int arrCount = arr.Count;
			for (int i = 0; i < arrCount; ++i)
			{
				var items = arr[i].parsedUpItems;
				if (items == null) continue;
				for (int j = 0, c = items.Count; j < c; ++j)
				{
					var item = items[j];
					if (dict.ContainsKey(item.type)) dict[item.type] += item.count;
					else dict.Add(item.type, item.count);
				}
			}
			var keys = dict.Keys.ToArray();
			for (int i = 0, c = keys.Length; i < c; ++i)
			{
				var type = keys[i];
				dict[type] = (int)(dict[type] * Constant.ArtifactRecoverPer);
			}

			var list = dict.Where(e => e.Value > 0).Select(e => new Item(e.Key, e.Value)).ToList();
			return list;
		}

		/// <summary>
		/// Creates one record per gashapon table row with its free count, and sets time
		/// freeInterval seconds in the past, so at creation the elapsed time already equals the
		/// interval.
		/// </summary>
		public static List<GashaponInfo> InitFGashaponInfo()
		{
			var now = DateTime.Now;
			var array = TFGashaponTbl.Values.ToArray();
			int arrayCount = array.Length;
			var list = new List<GashaponInfo>(arrayCount);
			for (int i = 0; i < arrayCount; ++i)
			{
				var data = array[i];
				var gashapon = new GashaponInfo();
				gashapon.id = data.id;
				gashapon.remainCount = data.freeCount;
				gashapon.time = now;
				if (data.freeInterval > 0)
				{
					gashapon.time = gashapon.time.AddSeconds(-data.freeInterval);
				}
				list.Add(gashapon);
			}
			return list;
		}

		/// <summary>
		/// Adds a record, set up the same way as InitFGashaponInfo, only for table ids absent from
		/// the given list; existing records are left untouched and the list is changed in place.
		/// </summary>
		public static void CheckNewFGashapon(List<GashaponInfo> gashapons)
		{
			var now = DateTime.Now;
			var array = TFGashaponTbl.Values.ToArray();
			for (int i = 0, arrayCount = array.Length; i < arrayCount; ++i)
			{
				var data = array[i];
				var gashapon = gashapons.FirstOrDefault(g => g.id == data.id);
				if (gashapon != null)
				{
					continue;
				}
				gashapon = new GashaponInfo();
				gashapon.id = data.id;
				gashapon.remainCount = data.freeCount;
				gashapon.time = now;
				if (data.freeInterval > 0)
				{
					gashapon.time = gashapon.time.AddSeconds(-data.freeInterval);
				}
				gashapons.Add(gashapon);
			}
		}

		public static Pokemon.table_家园寻宝搜神 GetTFGashapon(int id)
		{
			Pokemon.table_家园寻宝搜神 ret;
			if (TFGashaponTbl.TryGetValue(id, out ret)) return ret;
			else
			{
				Log.Error("GetTFGashapon:none for id:{0}", id);
				return ret;
			}
		}

		/// <summary>
		/// Makes gashaponData.count draws and returns the items hit; the running count starts from
		/// gashaponInfo.count but is kept locally, so gashaponInfo is not changed here.
		/// </summary>
		public static List<Item> FGashapon(GashaponInfo gashaponInfo, Pokemon.table_家园寻宝搜神 gashaponData, System.Random rand)
		{
			List<Item> items = new List<Item>();
			int count = gashaponData.count;
			int gasCount = gashaponInfo.count;
			int loot = gashaponData.loot;
			List<Item> sploot = null;
			if (gashaponData.SpLoots != null)
			{
				sploot = gashaponData.SpLoots;
			}
			bool isSpLoot = sploot != null && sploot.Count != 0;
			for (int i = 0; i < count; ++i)
			{
				gasCount += 1;
				loot = gashaponData.loot;
				// The very first draw uses Fristloot when it is nonzero, and it never checks the
				// special loots.
				if (gasCount == 1)
				{
					if (gashaponData.Fristloot != 0) loot = gashaponData.Fristloot;
				}
				else if (isSpLoot)
				{
					// Each special loot holds an interval in type and a loot id in count; when the
					// running count is a multiple of the interval, that loot replaces the default.
					// When several match, the later entry wins. Example: entries (10, A) and (50,
					// B) both match at 50, and B is used.
					for (int j = 0, c = sploot.Count; j < c; ++j)
					{
						Item lot = sploot[j];
						if (lot.type <= 0) continue;
						
						if (gasCount % lot.type == 0)
						{
							loot = lot.count;
						}
					}
				}
				var item = Gashapon(loot, rand);
				// Null results or results with type 0 or below are skipped, so the list can be
				// shorter than count.
				if (item != null && item.type > 0)
				{
					items.Add(item);
				}
			}
			return items;
		}
		
		#region Furniture
		/// <summary>
		/// Weighted pick by prob over the quality rows, returning the row id; 1 when the table is
		/// empty or no row is hit.
		/// </summary>
		public static int GetFurnitureQuality(System.Random rand)
		{
			var list = 家具品相相关.ToArray();
			if (list == null || list.Length == 0)
			{
				Log.Error("GetFurnitureQuality:none item");
				return 1;
			}
			else
			{
				int sum = list.Sum(e => e.prob);
				int num = rand.Next(0, sum);
				int pro = 0;
				for (int i = 0, len = list.Length; i < len; ++i)
				{
					pro += list[i].prob;
					if (num < pro)
					{
						return list[i].id;
					}
				}
				Log.Error("GetFurnitureQuality:none,sum:{0},num:{1},value:{2}", sum, num, pro);
				return 1;
			}
		}

		/// <summary>
		/// Weighted pick by pro over the extra-type rows; 1 on an empty table or no hit.
		/// </summary>
		public static int GetFurnitureExtId(System.Random rand)
		{
			var list = 家具附加属性类型随机.ToArray();
			if (list == null || list.Length == 0)
			{
				Log.Error("GetFurnitureExtId:none item");
				return 1;
			}
			else
			{
				int sum = list.Sum(e => e.pro);
				int num = rand.Next(0, sum);
				int pro = 0;
				for (int i = 0, len = list.Length; i < len; ++i)
				{
					pro += list[i].pro;
					if (num < pro)
					{
						return list[i].id;
					}
				}
				Log.Error("GetFurnitureExtId:none,sum:{0},num:{1},value:{2}", sum, num, pro);
				return 1;
			}
		}

		/// <summary>
		/// Picks a row by weight, then a value uniform in [count1, count2]; the +1 is needed
		/// because Next excludes its upper bound. Example: count1 5 and count2 10 give 5 to 10. 100
		/// is the fallback.
		/// </summary>
		public static int GetFurnitureExtNum(System.Random rand)
		{
			var list = 家具附加属性品质随机.ToArray();
			if (list == null || list.Length == 0)
			{
				Log.Error("GetFurnitureExtNum:none item");
				return 100;
			}
			else
			{
				int sum = list.Sum(e => e.pro);
				int num = rand.Next(0, sum);
				int pro = 0;
				for (int i = 0, len = list.Length; i < len; ++i)
				{
					pro += list[i].pro;
					if (num < pro)
					{
						// A successful pick consumes two values from rand: one for the row and one
						// for the number.
						return rand.Next(list[i].count1, list[i].count2 + 1);
					}
				}
				Log.Error("GetFurnitureExtNum:none,sum:{0},num:{1},value:{2}", sum, num, pro);
				return 100;
			}
		}

		public static double GetMaxFurnitureQuality()
		{
			return Constant.MaxFurnitureQuality;
		}
		#endregion

		#region Pokemon
		public static table_宠物孵化 GetTPethatch(int id)
		{
			table_宠物孵化 ret;
			if (TPethatchTbl.TryGetValue(id, out ret)) return ret;
			else
			{
				Log.Error("GetTPethatch:none for id:{0}", id);
				return ret;
			}
		}

		/// <summary>
		/// Returns null when the hatch row is missing or the pet roll yields 0.
		/// </summary>
		public static PmIncubation GetPmIncubation(int id, System.Random rand)
		{
			var td = GetTPethatch(id);
			if (td == null) return null;
			int pmid = GetPmHatchPetId(td.loot, rand);
			if (pmid == 0) return null;
			PmIncubation incu = new PmIncubation() { pet = pmid, type = id };
			return incu;
		}
		
		public static table_宠物随机蛋孵化 GetTbreedingRandom(int id)
		{
			table_宠物随机蛋孵化 ret;
			if (TbreedingRandomTbl.TryGetValue(id, out ret))
			{
				return ret;
			}
			else
			{
				Log.Error("GetTbreedingRandom:none for id:{0}", id);
				return ret;
			}
		}

		/// <summary>
		/// Returns 0 when the random-egg row is missing or the pet roll yields 0.
		/// </summary>
		public static int GetPmId(int id, System.Random rand)
		{
			var td = GetTbreedingRandom(id);
			if (td == null) return 0;
			int pmid = GetPmHatchPetId(td.loot, rand);
			if (pmid == 0) return 0;
			return pmid;
		}
		#endregion

		public static Pokemon.table_最高通关等级 GetLevelInfoByLevel(int level)
		{
			// Returns the first row in table order whose Gatelevel is above level; null when level
			// is at or above every row.
			for (int i = 0; i < 最高通关等级.Count; i++)
			{
				if (level < 最高通关等级[i].Gatelevel)
				{
					return 最高通关等级[i];
				}
			}
			return null;
		}

		public static int GetLevelLimit()
		{
			// Returns the Gatelevel of the first row whose Player is 0.
			return 最高通关等级.FirstOrDefault(e => e.Player == 0).Gatelevel;
		}
	}
}
