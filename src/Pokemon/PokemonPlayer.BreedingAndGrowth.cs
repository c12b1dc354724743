/*
 * Manages a player's pet growth: unlocking incubation grids, placing eggs in them and hatching
 * them after a timed wait, pairing two pets in a breeding mart to roll for an egg, evolving and
 * super-evolving pets, and raising their level and intimacy. Most actions read and change the
 * shared Ext record (incubationgrids, incubations, mart, expPool) and then call UpdateExts(true).
 * Breeding takes two AddBreedPet calls to fill matingPm, then GetBreedEgg, repeated until
 * mart.pick becomes nonzero, then GetBreedResult, which resets the mart and passes a new
 * incubation to Addincubation. Eggs in ext.incubations are placed by StartIncubation and hatched
 * by Getpm. The growth methods check their costs before spending and then refresh quest counters
 * and fight value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pokemon
{
	// 宠物管理
	public partial class PokemonPlayer
	{
		/// <summary>
		/// Unlocks the next incubation grid. The grid id is one more than the current count, so
		/// with two grids the 孵化格子 row with id 3 is needed, and a missing row means no further grid
		/// exists. Player level is always checked, VIP level only when the row's vip is positive,
		/// and gems only when buy is positive; the empty grid is appended after gems are spent.
		/// </summary>
		public bool Unlockgrid()
        {
            List<PmIncubationgrid> list = Ext.incubationgrids;
            int curId = list.Count + 1;
            var next = GameTables.孵化格子.FirstOrDefault(e => e.id == curId);
            if (next == null)
                return false;
            if (Info.level < next.lv)
                return false;
            if (next.vip > 0)
            {
                if (VipBenifit.level < next.vip)
                    return false;
            }
            if (next.buy > 0)
            {
				// CheckGem guards SpendGem, so a failed check returns before anything is spent or
				// added.
				if (!CheckGem(next.buy))
                {
                    return false;
                }
                SpendGem(next.buy,"解锁孵化格子","解锁孵化格子", 1, OperationType.解锁孵化格子,MakeGet(curId, 1));
            }
            // A new grid starts empty; StartIncubation stamps start again when an egg is placed,
            // and Getpm only reads start while an egg is present.
            var pmIncubationgrid = new PmIncubationgrid { current = null, start = DateTime.Now };
            list.Add(pmIncubationgrid);
            UpdateExts(true);
            return true;
        }

        /// <summary>
        /// Moves the stored egg with the given id from ext.incubations into grid gridId, which is
        /// 1-based (gridId 1 is list index 0). It stamps the start time that Getpm measures
        /// hatching from. A bad grid number, an unknown egg id or an occupied grid returns false
        /// with nothing changed.
        /// </summary>
        public bool StartIncubation(int gridId, int id)
        {
            var ext = Ext;
            List<PmIncubationgrid> list = ext.incubationgrids;
            if (gridId < 1 || gridId > list.Count)
                return false;
            int incubationIndex = ext.incubations.FindIndex(e => e.id == id);
            if (incubationIndex < 0)
                return false;
            var pmIncubation = ext.incubations[incubationIndex];

            var pmIncubationgrid = ext.incubationgrids[gridId - 1];
            if (pmIncubationgrid.current != null)
                return false;
            pmIncubationgrid.current = pmIncubation;
            pmIncubationgrid.start = DateTime.Now;
            // The brood counter is raised before both quest updates, so world quests and the
            // general quest push both see the new count.
            _questProgress.broodCount++;
            // The egg is removed by index only after the grid holds it, so it ends up in exactly
            // one place.
            ext.incubations.RemoveAt(incubationIndex);
            UpdateQuestProgress(QuestCategory.世界, true, true);
            UpdateQuestProgress(true);

            UpdateExts(true);
            return true;
        }

        /// <summary>
        /// Hatches the egg in grid gridId once pmClassData.hatch minutes have passed since start.
        /// For example, an egg started at 10:00 with hatch 30 gives null until 10:30. It also
        /// returns null for a bad grid number, an empty grid or a species with no table row, and in
        /// those cases nothing changes.
        /// </summary>
        public PmInfoData Getpm(int gridId)
        {
            var now = DateTime.Now;
            var ext = Ext;
            var list = ext.incubationgrids;
            if (gridId < 1 || gridId > list.Count)
                return null;
            var pmIncubationgrid = list[gridId - 1];
            var pmIncubation = pmIncubationgrid.current;
            if (pmIncubation == null)
                return null;
            var pmClassData = GameTables.GetPmClassData(pmIncubation.pet);
            if (pmClassData == null)
                return null;
            var end = pmIncubationgrid.start.AddMinutes(pmClassData.hatch);
            if (end > now)
                return null;
            PmInfoData ret = null;

            // The grid is cleared even if AddPet returns null, so the egg is used up and the
            // caller gets null in that case.
            PmInfo pmInfo = AddPet(pmIncubation.pet, 0, "宠物孵化", false, true);
            if (pmInfo != null)
            {
                ret = pmInfo.Info;
            }
            pmIncubationgrid.current = null;
            UpdateExts(true);
            return ret;
        }

        /// <summary>
        /// Adds one pet to the breeding mart, which holds at most two pets. It requires the
        /// friend-point fee, no unclaimed egg, an owned pet whose type is not in TElfBanTbl, a
        /// level of at least openLevel from the first 宠物繁殖表 row, and quality 4 or lower. The fee is
        /// spent only after every check passes, so any rejection costs nothing.
        /// </summary>
        public PmMart AddBreedPet(int petId)
        {
            if (!CheckFriendPoint(GameTables.Constant.requrePoint))
            {
                return null;
            }
            var ext = Ext;
            int curCount = ext.mart.matingPm.Count;
            if (curCount >= 2)
            {
                EasyGame.Log.Debug("交配的宝可梦数目足够");
                return null;
			}
            if (ext.mart.pick != 0)//如果已产生蛋，需要先领取
            {
                EasyGame.Log.Debug("交配产生的蛋未领取");
                return null;
            }

            var pm = GetElfById(petId);
            if (pm == null)
            {
                return null;
            }
            PetData petData = pm.Data;
            if (GameTables.TElfBanTbl.ContainsKey(petData.type))
            {
                return null;
            }
            if (petData.lv < GameTables.宠物繁殖表[0].openLevel)
            {
                return null;
            }
            var petClassData = GameTables.GetPmClassData(petData.type);
            if (petClassData == null)
            {
                return null;
            }
            if (petClassData.quality > 4)
            {
                return null;
            }

            // When a partner already sits in the mart, the two levels may differ by at most
            // changeLevel either way and the genders must differ. With changeLevel 5, a partner at
            // level 20 accepts levels 15 through 25.
            if (curCount == 1)
            {
                var otherPm = GetElfById(ext.mart.matingPm[0]);
                if (otherPm != null)
                {
                    var changeLevel = GameTables.宠物繁殖表[0].changeLevel;
                    var deltaLevel = otherPm.Data.lv - petData.lv;
                    if (deltaLevel < -changeLevel || deltaLevel > changeLevel)//如果超过配置的变化范围
                    {
                        return null;
                    }
                    if (otherPm.Data.gender == petData.gender)
                    {
                        return null;
                    }
                }
                else//如果之前的交配的pm不存在，则清除
				{
                    // A partner that no longer exists is dropped, so the new pet takes slot 0
                    // instead of pairing with a missing pet.
                    ext.mart.matingPm.RemoveAt(0);
				}
            }
            ext.mart.matingPm.Add(petId);
            // Filling the second slot resets loves and starts the timer that GetBreedEgg and
            // GetBreedResult compare against eggTime.
            if (ext.mart.matingPm.Count == 2)
            {
                ext.mart.loves = 0;
                ext.mart.time = DateTime.Now;
            }
            SpendFriendPoint(GameTables.Constant.requrePoint, "添加交配宠物");
            UpdateExts(true);
            return ext.mart;
        }

        /// <summary>
        /// Removes a pet from the mart and clears the built-up loves. It returns null without
        /// saving when the pet was not in the mart. The friend-point fee paid in AddBreedPet is not
        /// returned, and mart.time is left unchanged.
        /// </summary>
        public PmMart OffBreedPet(int petId)
        {
            var ext = Ext;
            if (ext.mart.matingPm.Remove(petId))
            {
                ext.mart.loves = 0;
                UpdateExts(true);
                return ext.mart;
            }
            return null;
        }

        /// <summary>
        /// Rolls for an egg once eggTime minutes have passed since mart.time and both slots are
        /// filled. It returns the mart unchanged when an egg is already waiting, the timer has not
        /// run out or a slot is empty, and returns null when a pet or its table row is missing. A
        /// failed roll adds loveAdd to loves and restarts the timer, so each retry waits another
        /// eggTime. Once loves reaches fullBreedLoveValue, the roll always succeeds.
        /// </summary>
        public PmMart GetBreedEgg()
        {
            DateTime now = DateTime.Now;
            var ext = Ext;
            if (ext.mart.pick != 0)
            {
                return ext.mart;
            }
            if ((now - ext.mart.time).TotalMinutes < GameTables.宠物繁殖表[0].eggTime)
            {
                return ext.mart;
            }
            if (ext.mart.matingPm.Count < 2) 
            {
                return ext.mart;
            }
            var pmInfo1 = GetElfById(ext.mart.matingPm[0]);
            var pmInfo2 = GetElfById(ext.mart.matingPm[1]);
            if (pmInfo1 == null || pmInfo2 == null)
            {
                return null;
            }
            var pmClassData1 = GameTables.GetPmClassData(pmInfo1.Data.type);
            var pmClassData2 = GameTables.GetPmClassData(pmInfo2.Data.type);
            if (pmClassData1 == null || pmClassData2 == null)
            {
                return null;
            }
            var tmp = new List<Item>();
            // Each parent is weighted by the other parent's rarity. If parent 1 has rarity 1 and
            // parent 2 has rarity 3, parent 1 gets weight 3 and parent 2 gets weight 1, which
            // gives parent 1 a 75% chance.
            tmp.Add(new Item(pmClassData1.id, pmClassData2.rarity));//如果对方是稀有，则自己几率高
            tmp.Add(new Item(pmClassData2.id, pmClassData1.rarity));//如果对方是稀有，则自己几率高
			Item item = GetBreedingQualityRandom(tmp, rand);
            if (item == null)
            {
                return null;
            }
            table_宝可梦 pmClassData;
			// The weighted pick returns one of the two tmp items, so comparing its type with
			// parent 1's id decides whose row is used. When both parents share a species, parent
			// 1's row is always the one used.
			if (item.type == pmClassData1.id)
			{
                pmClassData = pmClassData1;
			}
			else
			{
				pmClassData = pmClassData2;
            }
			int pmId = pmClassData.id;
            int quality = pmClassData.quality;
            // The chosen parent's quality selects a row of outcome Items, where type is a quality
            // and count is its weight in the draw below.
            var tBreedingQuality = GetTBreedingQuality(quality);
            if (tBreedingQuality == null)
			{
                return null;
			}
            List<Item> probabilitys = tBreedingQuality.probabilitys;
            if (probabilitys == null)
            {
                return null;
            }
			int rate = 0;
			item = GetBreedingQualityRandom(probabilitys, rand);
            if (item == null)
            {
                return null;
            }
            // The success chance in percent is the drawn weight divided by its quality, using
            // integer division. Weight 60 at quality 3 gives 20, so a roll from 0 to 19 out of 0
            // to 99 succeeds.
            rate = item.count/item.type;
            int pick = rand.Next(0, 100);
            if (pick < rate || ext.mart.loves >= GameTables.Constant.fullBreedLoveValue)
			{
                // A success at the parent's own quality produces an egg of the parent's species,
                // marked with pick 1.
                if (item.type == quality)
                {
                    ext.mart.pick = 1;
                    ext.mart.id = pmId;
                }
                else//生蛋生成对应级别的pm时，以蛋族的概率出，去掉的概率给较高一级pm蛋的概率
				{
                    // Otherwise the downElf chain is followed step by step from the parent's
                    // species, and the first species whose quality equals the rolled one also
                    // becomes a pick-1 egg. A broken link logs an error and returns null with
                    // loves unchanged.
                    while (pmClassData.downElf != 0)//向下寻找蛋族
					{
                        int downElf = pmClassData.downElf;
                        int fromId = pmClassData.id;
                        pmClassData = GameTables.GetPmClassData(downElf);
                        if (pmClassData == null)
                        {
                            EasyGame.Log.Error("GetBreedEgg:unknown downElf:{0},id:{1}", downElf, fromId);
                            return null;
                        }
                        if (pmClassData.quality == item.type)
                        {
                            ext.mart.pick = 1;
                            ext.mart.id = pmClassData.id;
                            break;
                        }
                    }
                    // When the chain ends without reaching that quality, GetPmIncubation picks a
                    // random egg of the matching egg type to supply the species. Pick 3 then tells
                    // GetBreedResult to set the egg's type from the species' quality.
                    if (ext.mart.pick == 0)
                    {
                        int eggType = GetEggTypeByPetQuality(item.type);
                        PmIncubation pmIncubation = GameTables.GetPmIncubation(eggType, rand);
                        if (pmIncubation == null)
                        {
                            EasyGame.Log.Error("GetBreedEgg:none egg:sid:{0},pid:{1},eggType:{2}", Key.sid, Key.pid, eggType);
                            return null;
                        }
                        pmClassData = GameTables.GetPmClassData(pmIncubation.pet);
                        if (pmClassData == null)
						{
                            return null;
						}
                        ext.mart.pick = 3;
                        ext.mart.id = pmClassData.id;
                    }
				}
                
                // loves resets only on success, and the timer is not restarted here, so
                // GetBreedResult can pay out straight away.
                ext.mart.loves = 0;
            }
            else
            {
                ext.mart.loves += GameTables.宠物繁殖表[0].loveAdd;
                ext.mart.time = DateTime.Now;
            }
            UpdateExts(true);
            return ext.mart;
        }

		/// <summary>
		/// Looks up the breeding-quality row for a quality. When the key is absent, TryGetValue
		/// leaves value at its default, and GetBreedEgg checks the result against null.
		/// </summary>
		public static table_宠物生蛋品质筛选 GetTBreedingQuality(int quality)
		{
            table_宠物生蛋品质筛选 value;
            if (GameTables.TbreedingQualityTbl.TryGetValue(quality, out value)) return value;
            return value;
        }
        
        /// <summary>
        /// Picks one entry with a chance proportional to its count. A value in [0, sum) is drawn,
        /// and the first entry whose running total is greater than that value wins. With counts 3
        /// and 1, values 0 to 2 choose the first entry and 3 chooses the second, so an entry with
        /// count 0 is never chosen. If the list is empty or every count is 0, sum is 0 and Next
        /// returns 0. No running total is then greater than the value, so the error is logged and
        /// null is returned.
        /// </summary>
        public static Item GetBreedingQualityRandom(List<Item> probabilitys, System.Random r)
		{
            int sum = probabilitys.Sum(e => e.count);
            // 随机到某个弃宠
            int value = r.Next(0, sum);
            int valueSum = 0;
            for (int i = 0, iEnd = probabilitys.Count; i < iEnd; i++)
            {
                Item pair = probabilitys[i];
                valueSum += pair.count;
                if (value < valueSum)
				{
                    return pair;
                }
            }
            EasyGame.Log.Error("GetProbLootItem:none,loot:{0},sum:{1},num:{2},value:{3}",
                string.Join("|", probabilitys.Select(e => string.Format("{0};{1}", e.type, e.count))), sum, value, valueSum);
            return null;
        }

        /// <summary>
        /// Maps a pet quality to an egg type id through the 宠物孵化 row whose grade is quality minus
        /// one, so quality 3 looks for grade 2. When no row matches, an error is logged and the
        /// first row's id is used.
        /// </summary>
        public static int GetEggTypeByPetQuality(int quality)
		{
            int grade = quality - 1;
            table_宠物孵化 nextData = GameTables.宠物孵化.FirstOrDefault(e => e.grade == grade);
            if (nextData == null)
            {
                EasyGame.Log.Error("GetEggTypeByPetQuality:none data for pet quality:{0}", quality);
                nextData = GameTables.宠物孵化[0];
            }
            return nextData.id;
		}

        /// <summary>
        /// Collects the egg rolled by GetBreedEgg. It requires a nonzero pick and eggTime elapsed
        /// since mart.time, then builds an incubation for the stored species. It then empties the
        /// mart, restarts its timer and passes the incubation to Addincubation. Only pick 3 sets
        /// the incubation's type; pick 1 leaves it at its default. The returned Combine carries the
        /// incubation list and the reset mart.
        /// </summary>
        public Combine GetBreedResult()
        {
            var ret = new Combine();
            var ext = Ext;
            DateTime now = DateTime.Now;
            if (ext.mart.pick == 0)
            {
                EasyGame.Log.Error("GetBreedResult:pick:{0}", ext.mart.pick);
                return null;
            }
            if ((now - ext.mart.time).TotalMinutes < GameTables.宠物繁殖表[0].eggTime)
            {
                EasyGame.Log.Error("GetBreedResult:deltaTime:{0},eggTime:{1}", (now - ext.mart.time).TotalMinutes, GameTables.宠物繁殖表[0].eggTime);
                return null;
            }
            var petClassData = GameTables.GetPmClassData(ext.mart.id);
            if (petClassData == null)
			{
                return null;
			}
			int quality = petClassData.quality;
			var pmIncubation = new PmIncubation();
            pmIncubation.pet = petClassData.id;
			if (ext.mart.pick == 3)
			{
				pmIncubation.type = GetEggTypeByPetQuality(quality);
			}
            ext.mart.pick = 0;
            ext.mart.id = 0;
            ext.mart.time = now;
            // A fresh list removes both pets, so the next round of breeding needs two new
            // AddBreedPet calls and their fees.
            ext.mart.matingPm = new List<int>();
            Addincubation(pmIncubation, "收取生蛋");

            UpdateExts(true);
            ret.incubation = ext.incubations;
            ret.mart = ext.mart;
            return ret;
        }

        #region 精灵进化相关

        // 宠物进化
        public PmInfoData Evolve(int id)
        {
            // Evolves a pet into its upElf species. The pet's level must reach upLv and its
            // intimacy level must reach upLoveLv, and the pet must not be in the breeding mart.
            // The item and price costs come from the table and may be scaled by the 宝可梦进阶 row.
            // Each failed check logs a message and returns null before anything is spent.
            PmInfo pm = GetElfById(id);
            if (pm == null)
            {
                EasyGame.Log.Error("Evolve:has no pm,id:{0}", id);
                return null;
            }
            PetData data = pm.Data;
            table_宝可梦 pmData = GameTables.GetPmClassData(data.type);
            if (pmData == null)
            {
                EasyGame.Log.Error("Evolve:no data for type:{0} any more", data.type);
                return null;
            }
            // 是否能进化
            if (pmData.upElf == 0)
            {
                EasyGame.Log.Warning("Evolve:type:{0} can not evolve,upElf:{1}", pmData.id, pmData.upElf);
                return null;
            }
            // 进化条件
            if (data.lv < pmData.upLv)
            {
                EasyGame.Log.Warning("Evolve:level limit:{0}/{1}", data.lv, pmData.upLv);
                return null;
            }
            if (data.intimacyLv < pmData.upLoveLv)
            {
                EasyGame.Log.Warning("Evolve:love level limit:{0}/{1}", data.intimacyLv, pmData.upLoveLv);
                return null;
            }
            var evolvedPmData = GameTables.GetPmClassData(pmData.upElf);
            if (evolvedPmData == null)
            {
                EasyGame.Log.Error("Evolve:find no evolved pm data:{0} for type:{1}", pmData.upElf, data.type);
                return null;
            }
			// Pets listed in the mart are refused, so matingPm never points at a pet whose species
			// changed after the pairing checks in AddBreedPet.
			if (Ext.mart.matingPm.Contains(id))
			{
                EasyGame.Log.Debug("孵化场中的宝可梦不能进化！");
                return null;
            }
			if (pmData.parsedUpItem == null || pmData.parsedUpPrice == null)
			{
                EasyGame.Log.Debug("策划表未填");
                return null;
            }
            List<Item> items = null;
            Item price = pmData.parsedUpPrice;
			// The costs are copied into new Item objects, so the scaling below changes only these
			// copies and not the table's parsed lists.
			items = new List<Item>();
            for (int i = 0, iEnd = pmData.parsedUpItem.Count; i < iEnd; i++)
            {
                Item item = pmData.parsedUpItem[i];
                items.Add(new Item(item.type, item.count));
			}
            price = new Item(price.type, price.count);
            // The 宝可梦进阶 row for the evolved species' quality scales both costs by
            // AdvancedPricePer, truncating toward zero. A cost of 10 with factor 1.5 becomes 15,
            // and a cost of 7 becomes 10.
            var pmAdvanced = GameTables.宝可梦进阶.FirstOrDefault(e => e.quality == evolvedPmData.quality);
            if (pmAdvanced != null)
			{
                for (int i = 0, iEnd = items.Count; i < iEnd; i++)
                {
                    items[i].count = (int)(items[i].count * pmAdvanced.AdvancedPricePer);
                }
                price.count = (int)(price.count * pmAdvanced.AdvancedPricePer);
            }
			#region 消耗材料
			if (!CheckItems(items))
            {
                EasyGame.Log.Warning("Evolve:not enough up items:{0}", pmData.upItem);
                return null;
            }
            if (!CheckPrice(price))
            {
                EasyGame.Log.Warning("Evolve:not enough up price:{0}", pmData.upPrice);
                return null;
            }
            var progress = _questProgress;
            #endregion
            // With an advancement row, each call raises stage by one until stage reaches
            // QualityMax, and only the next call changes species and resets stage to 0. With
            // QualityMax 2, the third call evolves, and every call pays the costs. Without such a
            // row, the species changes at once.
            if (pmAdvanced == null || data.stage >= pmAdvanced.QualityMax)
            {
                data.type = pmData.upElf;
                data.stage = 0;
                GetNewPet(data.type);
                // elfNums is indexed by quality minus one, so a quality-3 species is counted in
                // slot 2.
                Ext.elfNums[evolvedPmData.quality - 1]++;
                UpdateExts(true);
                CheckNewTitle(TitleType.Collections);
                progress.dailyEvolveCount++;
                progress.evolveCount++;
                progress.wEvolveCount++;
                if (pmData.quality == 4 && HasActivity(Key.sid, ActivityType.Yuandan))
                    UpdateYuandanRewardProgress(YuandanRewardQuestType.橙宠大师, 1, true);
                //最新消息
                GetHighQualityPet(SystemNoticeType.猎取高品质神兽, evolvedPmData.id, evolvedPmData, new string [] { Info.name, pmData.name, evolvedPmData.name});
                //王者挑战
                switch (evolvedPmData.quality)
                {
                    case 3:
                        // Challenge points are added only when the quality actually rises and that
                        // colour's score is below 20. A single award can still pass 20; for
                        // example, an orange score of 18 plus 5 gives 23.
                        if (_beastQuestProgress.bEvoPurpleScore < 20 && evolvedPmData.quality != pmData.quality)
                        {
                            _beastQuestProgress.bEvoPurpleScore += 2;
                            _beastQuestProgress.bEvoSumScore += 2;
                        }
                        break;
                    case 4:
                        if (_beastQuestProgress.bEvoOrangeScore < 20 && evolvedPmData.quality != pmData.quality)
                        {
                            _beastQuestProgress.bEvoOrangeScore += 5;
                            _beastQuestProgress.bEvoSumScore += 5;
                        }
                        break;
                    case 5:
                        if (_beastQuestProgress.bEvoRedScore < 20 && evolvedPmData.quality != pmData.quality)
                        {
                            _beastQuestProgress.bEvoRedScore += 10;
                            _beastQuestProgress.bEvoSumScore += 10;
                        }
                        break;
                }
            }
			else
			{
                data.stage++;
                progress.dailyAdvancedCount++;
                progress.advancedCount++;
                progress.wAdvancedCount++;
			}
            // Costs are spent after the species or stage has changed, so MakeGet records the new
            // type and stage.
            SpendItems(items, "进化", OperationType.进化, MakeGet(data.type, data.stage));
            SpendPrice(price, "进化", "进化", 1, OperationType.进化, MakeGet(data.type, data.stage));
            pm.Update();
            UpdatePms(true);
            // Pets in the help list refresh help stats and fight value; other pets refresh fight
            // value only when their slot is 0.
            if (_team.helps.Contains(id))
            {
                UpdateHelpPokemonStats(true);
                UpdateFightValue(false);
            }
            else
            {
                if (data.slot == 0) UpdateFightValue(false);
            }
            // Evolutions count toward the beast task only in the task week numbered 2.
            var beastTaskInfo = Game.BeastTask.GetBeastTaskInfo(Key.sid);
            if (beastTaskInfo.taskWeek == 2)//进化世界任务
            {
                UpdateBeastProgress(2, 13);
                UpdateBeastQuestProgress(true);
            }
            UpdateQuestProgress(QuestCategory.每日, false, true);
            UpdateQuestProgress(QuestCategory.基础, false, true);
            UpdateQuestProgress(QuestCategory.世界, false, true);
            UpdateQuestProgress(true);
            return pm.Info;
        }

        /// <summary>
        /// Evolves a pet into the option at position index of parsedUpElfSp, charging that
        /// position's items and price when they are present. Unlike Evolve, it has no level,
        /// intimacy or stage requirement and no cost scaling, and data.stage is kept as it is.
        /// </summary>
        public PmInfoData SuperEvolve(int id, int index)
        {
            PmInfo pm = GetElfById(id);
            if (pm == null)
            {
                EasyGame.Log.Error("SuperEvolve:has no pm,id:{0}", id);
                return null;
            }
            PetData data = pm.Data;
            table_宝可梦 pmData = GameTables.GetPmClassData(data.type);
            if (pmData == null)
            {
                EasyGame.Log.Error("SuperEvolve:no data for type:{0} any more", data.type);
                return null;
            }
            if (pmData.parsedUpElfSp == null)
            {
                EasyGame.Log.Error("SuperEvolve:type:{0} can not super evolve", pmData.id);
                return null;
            }
            if (index < 0 || index >= pmData.parsedUpElfSp.Count)
            {
                EasyGame.Log.Error("SuperEvolve:invalid index:{0},[0, {1}]", index, pmData.parsedUpElfSp.Count - 1);
                return null;
            }
            int evolvedId = pmData.parsedUpElfSp[index];
            var evolvedPmData = GameTables.GetPmClassData(evolvedId);
            if (evolvedPmData == null)
            {
                EasyGame.Log.Error("SuperEvolve:no evolved data for type:{0} of {1}'s index:{2}", evolvedId, pmData.id, index);
                return null;
            }
            if (Ext.mart.matingPm.Contains(id))
            {
                EasyGame.Log.Debug("孵化场中的宝可梦不能超进化！");
                return null;
            }
            List<Item> items = pmData.parsedUpItemSp[index];
            if (items != null)
            {
                if (!CheckItems(items))
                {
                    EasyGame.Log.Warning("SuperEvolve:not enough items");
                    return null;
                }
            }
            Item price = pmData.parsedUpPriceSp[index];
            if (price != null)
            {
                if (!CheckPrice(price))
                {
                    EasyGame.Log.Warning("SuperEvolve:not enough price");
                    return null;
                }
            }
            // Spending happens only after both checks have passed, so a shortage leaves items and
            // currency untouched.
            if (items != null)
            {
                SpendItems(items, "超进化", OperationType.超进化, MakeGet(evolvedId, data.stage));
            }
            if (price != null)
            {
                SpendPrice(price, "超进化", "超进化", 1, OperationType.超进化, MakeGet(evolvedId, data.stage));
            }
            data.type = evolvedId;
            pm.Update();
            UpdatePms(true);
            GetNewPet(data.type);
            Ext.elfNums[evolvedPmData.quality - 1]++;
            UpdateExts(true);
            CheckNewTitle(TitleType.Collections);
            if (_team.helps.Contains(id))
            {
                UpdateHelpPokemonStats(true);
                UpdateFightValue(false);
            }
            else
            {
                if (data.slot == 0) UpdateFightValue(false);
            }
            //王者挑战
            switch (evolvedPmData.quality)
            {
                case 3:
                    if (_beastQuestProgress.bEvoPurpleScore < 20 && evolvedPmData.quality != pmData.quality)
                    {
                        _beastQuestProgress.bEvoPurpleScore += 2;
                        _beastQuestProgress.bEvoSumScore += 2;
                    }
                    break;
                case 4:
                    if (_beastQuestProgress.bEvoOrangeScore < 20 && evolvedPmData.quality != pmData.quality)
                    {
                        _beastQuestProgress.bEvoOrangeScore += 5;
                        _beastQuestProgress.bEvoSumScore += 5;
                    }
                    break;
                case 5:
                    if (_beastQuestProgress.bEvoRedScore < 20 && evolvedPmData.quality != pmData.quality)
                    {
                        _beastQuestProgress.bEvoRedScore += 10;
                        _beastQuestProgress.bEvoSumScore += 10;
                    }
                    break;
            }
            var beastTaskInfo = Game.BeastTask.GetBeastTaskInfo(Key.sid);
            if (beastTaskInfo.taskWeek == 2)//进化世界任务
            {
                UpdateBeastProgress(2, 13);
                UpdateBeastQuestProgress(true);
            }
            var progress = _questProgress;
            progress.dailyEvolveCount++;
            progress.evolveCount++;
            progress.wEvolveCount++;
            //任务推送
            UpdateQuestProgress(QuestCategory.每日, false, true);
            UpdateQuestProgress(QuestCategory.基础, false, true);
            UpdateQuestProgress(QuestCategory.世界, false, true);
            UpdateQuestProgress(true);
            if (pmData.quality == 4)
                UpdateYuandanRewardProgress(YuandanRewardQuestType.橙宠大师, 1, true);
            GetHighQualityPet(SystemNoticeType.猎取高品质神兽, evolvedPmData.id, evolvedPmData, new string[] { Info.name, pmData.name, evolvedPmData.name });
            return pm.Info;
        }


        #endregion 精灵进化相关

        // 宠物升级（增加经验）
        public UpgradePmRet UpgradePm(int id, int count)
        {
            // Levels a pet using experience from the shared expPool. The level is capped by the
            // player level plus ElfLVUp and by the star row's leverCap. A count of 1 performs at
            // most one level-up, and a count of 10 tries up to ten. Any other count only tops up
            // the pet's experience before the loop stops.
            var ret = new UpgradePmRet();
            if (count < 1)
            {
                EasyGame.Log.Error("UpgradePm:invalid count:{0}", count);
                return null;
            }
            PmInfo pm = GetElfById(id);
            if (pm == null)
            {
                EasyGame.Log.Error("UpgradePm:no pm id:{0}", id);
                return null;
            }
            PetData data = pm.Data;
            int maxLevel = Info.level + GameTables.Constant.ElfLVUp;
            if (data.lv >= maxLevel)
            {
                EasyGame.Log.Warning("UpgradePm:max level limit:{0}/{1}", data.lv, maxLevel);
                return null;
            }

            // The star row caps the level as well, and a pet already at leverCap is refused before
            // any pool experience is moved.
            var starLevel = GameTables.GetTElfStarUp(data.star);
            if (data.lv >= starLevel.leverCap)
			{
                EasyGame.Log.Error("UpgradePm:max star Limit lv:{0},limitLevel:{1}", data.lv, starLevel.leverCap);
                return null;
            }

            //存放实际增加的exp
            int t = 0;
            //存放户口的exp
            int t2 = 0;
            int lvUp = 0;
            var table = GameTables.GetPmLevelClassData(data.lv);
            int money = table.money;
            var ext = Ext;
            // Before the loop, the experience still missing for the current level is taken from
            // expPool, limited to what the pool holds. A pet that needs 100, has 40 and draws on a
            // pool of 30 gains 30 and empties the pool.
            t = Math.Max(0, table.exp - data.exp);//需要升级的数量
            t = Math.Min(t, ext.expPool);
            data.exp += t;
            ext.expPool -= t;

            int type = 0;

            int allCount = count;
            // Each pass needs count left, a level below the cap, a positive requirement in the
            // current row, enough experience and enough money for that row's cost.
            while (count > 0 && data.lv < maxLevel && table.exp > 0 && data.exp >= table.exp && Info.money >= money)
            {
                if (data.lv >= starLevel.leverCap)
				{
                    break;
                }
                if (allCount == 1)
                {
                    // For a count of 1, the level's experience is used up, the row's money is
                    // charged and the level rises once. Leftover experience stays on the pet, and
                    // count reaching 0 ends the loop.
                    data.exp -= table.exp;
                    t2 += table.exp;
                    SpendMoney(money, "宝可梦升级", OperationType.宝可梦升级, data.lv.ToString());
                    count--;
                    lvUp++;
                    data.lv++;

                }
                else if (allCount == 10)
                {
                    data.exp -= table.exp;
                    t2 += table.exp;
                    // For count 10, the table moves to the current level's row before the level
                    // increments, and the money charged is that row's.
                    table = GameTables.GetPmLevelClassData(data.lv);
                    money = table.money;

                    // In the count-10 branch, t is the row's experience minus the pet's remaining
                    // experience. If the pool holds less than that, data.exp is set to the pool
                    // amount, the pool is emptied and the loop stops. The pool is not charged on
                    // the first pass while count is still 10. After every level-up except the
                    // last, the row's experience is added back to data.exp so the loop condition
                    // can pass again.
                    t = Math.Max(0, table.exp - data.exp);
                    if (ext.expPool < t)
                    {
                        data.exp = ext.expPool;
                        ext.expPool = 0;
                        break;
                    }
                    if (count != 10)
                        ext.expPool -= t;
                    count--;
                    data.lv++;
                    lvUp++;
                    SpendMoney(money, "宝可梦升级", OperationType.宝可梦升级, data.lv.ToString());
                    if (count != 0)
                        data.exp += table.exp;

                }
                else
                    break;

            }
            pm.Update();
            UpdatePms(true);
            UpdateExts(true);
            UpdatePlayerInfo(true);
            ret.level = data.lv;
            ret.exp = data.exp;
            ret.poolExp = ext.expPool;
            if (lvUp != 0)
            {
                //任务推送
                var progress = _questProgress;
                progress.dailyElfUpgrade += lvUp;
                progress.elfUpgrade += lvUp;
                progress.wElfUpgrade += lvUp;

                if (_team.helps.Contains(id))
                {
                    UpdateHelpPokemonStats(true);
                    UpdateFightValue(false);
                }
                else
                {
                    if (data.slot == 0) UpdateFightValue(false);
                }
                UpdateQuestProgress(QuestCategory.每日, false, true);
                UpdateQuestProgress(QuestCategory.基础, false, true);
                UpdateQuestProgress(QuestCategory.世界, false, true);
                UpdateQuestProgress(true);
            }
            // t2 adds up the experience used by level-ups and is logged as exp, next to the final
            // pool.
            OpLog("宝可梦升级", EasyGame.JSON.Serialize(new { petid = id, lvUp, exp = t2, poolExp = ext.expPool }), EasyGame.JSON.Serialize(new { data }));
            return ret;
        }

        // 亲密度升级
        public UpgradePmLoveLvRet UpgradePmLoveLv(int id, List<Item> items)
        {
            // Raises intimacy by feeding love items, which are items whose class type is 4. Each
            // unit gives number1 intimacy and costs eachLoveNeedGold gold per intimacy point. The
            // intimacy level cannot go past the table maximum or the pet's own level.
            var ret = new UpgradePmLoveLvRet();
            if(items == null || items.Count == 0)
			{
                EasyGame.Log.Error("UpgradePmLoveLv:none items");
                return null;
            }
            if (items.Count(e => e.count <= 0) != 0)
			{
                EasyGame.Log.Error("UpgradePmLoveLv:invalid count");
                return null;
			}
            // Entries with the same item type are merged so that CheckItem sees the full quantity;
            // entries of 3 and 2 for one type become one entry of 5.
            items = items.GroupBy(e => e.type).Select(g => new Item(g.Key, g.Sum(e => e.count))).ToList();
            int itemCount = items.Count;
            PmInfo pm = GetElfById(id);
            if (pm == null)
            {
                EasyGame.Log.Error("UpgradePmLoveLv:no pm id:{0}", id);
                return null;
            }
            PetData data = pm.Data;
            int maxLoveLevel = GameTables.GetPmMaxLoveLevel();
            if (data.intimacyLv >= maxLoveLevel)
            {
                EasyGame.Log.Error("UpgradePmLoveLv:max level limit:{0}/{1}", data.intimacyLv, maxLoveLevel);
                return null;
            }

            if (data.intimacyLv >= data.lv)
			{
                EasyGame.Log.Error("UpgradePmLoveLv:pokemon level limit:{0}/{1}", data.intimacyLv, data.lv);
                return null;
            }

            var table = GameTables.GetPmLoveLevelClassData(data.intimacyLv);
            int addExp = 0;
            for (int i = 0, iEnd = itemCount; i < iEnd; i++)
			{
                var item = items[i];
                if (!CheckItem(item))
                {
                    return null;
                }
                var temp = GameTables.GetItemClassData(item.type);
                if (temp == null)
                {
                    EasyGame.Log.Error("UpgradePmLoveLv:no item data for id:{0}", item.type);
                    return null;
                }
                if (temp.type != 4)
                {
                    EasyGame.Log.Error("UpgradePmLoveLv:not love item:id:{0},type:{1}", item.type, temp.type);
                    return null;
                }
                addExp += temp.number1 * item.count;
            }
            // The gold for the whole amount is checked before anything changes; 12 intimacy at
            // eachLoveNeedGold 50 costs 600.
            int gold = addExp * GameTables.Constant.eachLoveNeedGold;
            if(!CheckMoney(gold))
			{
                EasyGame.Log.Warning("UpgradePmLoveLv:金币不足,{0}/{1}", gold, Info.money);
                return null;
            }
            int t = 0;
            data.intimacy += addExp;
            int lvUp = 0;
            // Intimacy carries over between levels. With 250 points and rows needing 100 and then
            // 200, one level is gained and 150 points remain.
            while (data.intimacyLv < maxLoveLevel && data.intimacyLv < data.lv && table.exp > 0 && data.intimacy >= table.exp)
            {
                data.intimacy -= table.exp;
                t += table.exp;
                data.intimacyLv++;
                lvUp++;
                table = GameTables.GetPmLoveLevelClassData(data.intimacyLv);
            }
            pm.Update();
            UpdatePms(true);
            // Items and gold are spent even when no level is gained, and the added intimacy stays
            // stored in data.intimacy.
            SpendItems(items, "亲密度升级", OperationType.亲密度升级, MakeGet(data.type, data.intimacyLv));
            SpendMoney(gold, "亲密度升级", OperationType.亲密度升级, MakeGet(data.type, data.intimacyLv));
            ret.level = data.intimacyLv;
            ret.love = data.intimacy;
            ret.gold = (int)Info.money;
            OpLog("亲密度升级", EasyGame.JSON.Serialize(new { petid = id, lvUp, exp = addExp, result = t }), EasyGame.JSON.Serialize(new { data }));
            if (lvUp != 0)
            {
                if (_team.helps.Contains(id))
                {
                    UpdateHelpPokemonStats(true);
                    UpdateFightValue(false);
                }
                else
                {
                    if (data.slot == 0) UpdateFightValue(false);
                }
                //任务推送
                var progress = _questProgress;
                progress.loveLv += lvUp;
                progress.dLoveLv += lvUp;
                progress.wLoveLv += lvUp;
                UpdateQuestProgress(QuestCategory.每日, false, true);
                UpdateQuestProgress(QuestCategory.基础, false, true);
                UpdateQuestProgress(QuestCategory.世界, false, true);
                UpdateQuestProgress(true);
            }
            return ret;
        }

        /// <summary>
        /// Gives intimacy to following pets for each whole ElfFollowGridUpTime interval since
        /// lastfollowTime. With an interval of 30 and 75 minutes elapsed, times is 2. Because
        /// lastfollowTime jumps to now, the 15 leftover minutes are not carried forward. Follow
        /// slot i uses the 宝可梦跟随格子解锁 row with id i+1, and slot entries of 0 are skipped.
        /// </summary>
        public List<UpdateFollowLoveRet> UpdateFollowLove()
        {
            DateTime now = DateTime.Now;
            List<UpdateFollowLoveRet> list = new List<UpdateFollowLoveRet>();
            Extension ext = Ext;
            double t = (now - ext.lastfollowTime).TotalMinutes;
            if (t < GameTables.Constant.ElfFollowGridUpTime)
                return list;
            int times = (int)t / GameTables.Constant.ElfFollowGridUpTime;
            ext.lastfollowTime = now;
            // The timestamp is saved before any pet is processed, so the elapsed time is used up
            // even when no follow slot holds a pet.
            UpdateExts(true);
            int loveExp = 0; 
            TeamConfig team = _team;
            for (int i = 0, iEnd = team.follows.Count; i < iEnd; i++)
            {
                int id = team.follows[i];
                if (id == 0)
                    continue;
                PmInfo pm = GetElfById(id);
                if (pm == null)
                    continue;
                var grid = GameTables.宝可梦跟随格子解锁.FirstOrDefault(e => e.id == (i + 1));
                if (grid == null)
				{
                    continue;
				}
                loveExp = times * grid.upLove;
                pm.AddLoveExp(loveExp);
                    
                pm.Update();
                var data2 = new UpdateFollowLoveRet(pm.Data.id, pm.Data.intimacy, pm.Data.intimacyLv);
                list.Add(data2);
            }
            UpdatePms(true);
            return list;
        }

        #region 初始种子
        /// <summary>
        /// 单人种子宠赋予
        /// </summary>
        /// <param name="type">宠物类型：新手种子宠2009，列表中种子宠2010</param>

        public void InitSpecialPet(int type)
        {
            // The new pet's id is written into save slot 0 of the team, replacing whatever id was
            // there.
            var petId = AddPet(type, 0, "原始种子宠", false, true).Data.id;
            var petIds = _team.saves;
            petIds[0] = petId;
            _team.saves = petIds;
            UpdateTeam(false);
        }
        #endregion
    }

}
