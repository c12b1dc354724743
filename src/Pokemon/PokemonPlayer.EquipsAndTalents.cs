/*
 * Equips, unequips and levels up a player's new-style held items, unlocks and learns Pokémon
 * talents, and builds the ranked PvP opponent list. Held items live in the _newEquips inventory.
 * An item on a Pokémon is tracked in three places: the item's pet field, the Pokémon's Data.bring
 * id array and its Info.newEquip object array, and every change here updates all three together.
 * After a change, the methods push it through the Update* calls, and they refresh fight value only
 * when the Pokémon is a helper or its Data.slot is 0. Talent progress is indexed by how many
 * entries isUnlock and gift already hold, so the next talent row is always the one after the last
 * one taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EasyGame;
using Game;

namespace Pokemon
{
	public partial class PokemonPlayer : Game.Player
	{
		/// <summary>
		/// Flips the lock flag on an inventory item and returns its new state. An unknown id also
		/// returns false, so false alone does not mean the item was found.
		/// </summary>
		public bool LockNewEquip(int id)
		{
			NewEquipInfo equip = _newEquips.FirstOrDefault(e=>e.id==id);
			if (equip == null)
				return false;
			equip.locked = !equip.locked;
			UpdateNewEquips(true);
			return equip.locked;
		}
		/// <summary>
		/// 装备新携带物
		/// </summary>
		/// <param name="pet">宝可梦Id</param>
		/// <param name="id">装备的Id</param>
		/// <returns>返还的装备Id</returns>
		public int EquipNewEquip(int pet, int id)
		{
			int slot;

			// Failures in this method log and return 0, and nothing has been changed at that
			// point.
			int invslot = _newEquips.FindIndex(e=>e.id==id);
			if (invslot < 0)
			{
				Log.Error("EquipNewEquip:sid:{0},pid:{1},invalid id:{2}", Key.sid, Key.pid, id);
				return 0;
			}
			NewEquipInfo equip0 = _newEquips[invslot];
			// An item already worn by some Pokémon must be unequipped first; it cannot move
			// directly between Pokémon.
			if (equip0.pet != 0)
			{
				Log.Error("EquipNewEquip:sid:{0},pid:{1},newEquip:{2} equip by pet:{3}", Key.sid, Key.pid, id, equip0.pet);
				return 0;
			}
			table_携带品总表 tquip = GameTables.GetTEquip(equip0.type);
			// The table position is 1-based, so position 1 maps to slot 0 of the bring and
			// newEquip arrays.
			slot = tquip.position - 1;

			PmInfo pm = GetElfById(pet);
			if (pm == null)
			{
				Log.Error("EquipNewEquip:sid:{0},pid:{1},no pokemon:{2}", Key.sid, Key.pid, pet);
				return 0;
			}
			int[] equips = pm.Data.bring;
			if (slot < 0 || slot >= equips.Length)
			{
				Log.Error("EquipNewEquip:sid:{0},pid:{1},invalid position:{2},type:{3}", Key.sid, Key.pid, slot, tquip.id);
				return 0;
			}
			NewEquipInfo equip = null;
			// If the slot is occupied, the old item is only detached by clearing its pet field. It
			// stays in _newEquips, so it returns to the inventory.
			if (equips[slot] != 0)
			{
				equip = _newEquips.FirstOrDefault(e=>e.id==equips[slot]);
				if (equip != null)
					equip.pet = 0;
			}
			// Id array and object array are written together so the same slot index means the same
			// item in both.
			equips[slot] = equip0.id;
			equip0.pet = pet;
			pm.Info.newEquip[slot] = equip0;

			OpLog("装备新携带品", EasyGame.JSON.Serialize(new { pet = pet, id = id }), EasyGame.JSON.Serialize(new { equip0 = equip0, equip = equip }));

			UpdatePms(true);
			UpdateNewEquips(true);
			if (_team.helps.Contains(pet))
			{
				UpdateHelpPokemonStats(true);
				UpdateFightValue(true);
			}
			else if(pm.Data.slot==0)
			{
				UpdateFightValue(true);
			}
			UpdateQuestProgress(QuestCategory.QC_PET, false, true);

			// Returns the displaced item's id, or the new item's own id when the slot was empty or
			// its old id was not found in the inventory.
			return equip == null ? equip0.id : equip.id;
		}
		/// <summary>
		/// 卸下新携带物
		/// </summary>
		public int UnequipNewEquip(int pet, int slot)
		{
			PmInfo pm = GetElfById(pet);
			if (pm == null)
			{
				Log.Error("UnequipNewEquip:sid:{0},pid:{1},no pokemon:{2}", Key.sid, Key.pid, pet);
				return 0;
			}
			NewEquipInfo[] equips = pm.Info.newEquip;
			if (slot < 0 || slot >= equips.Length)
			{
				Log.Error("UnequipNewEquip:sid:{0},pid:{1},invalid slot:{2}", Key.sid, Key.pid, slot);
				return 0;
			}
			if (equips[slot] == null)
			{
				Log.Error("UnequipNewEquip:sid:{0},pid:{1},unequiped,pet:{2},slot:{3}", Key.sid, Key.pid, pet, slot);
				return 0;
			}
			NewEquipInfo equip = equips[slot];
			// The item stays in _newEquips; clearing pet and both slot entries is what makes it
			// free again.
			equip.pet = 0;
			pm.Data.bring[slot] = 0;
			pm.Info.newEquip[slot] = null;

			UpdatePms(true);
			UpdateNewEquips(true);
			if (_team.helps.Contains(pet))
			{
				UpdateHelpPokemonStats(true);
				UpdateFightValue(true);
			}
			else if(pm.Data.slot==0)
			{
				UpdateFightValue(true);
			}
			return equip.id;
		}

		/// <summary>
		/// 升级新携带物
		/// </summary>
		public UpgradeNewEquipRet UpgradeNewEquip(int pet, int id, List<int> use)
		{
			if (use == null || use.Count == 0)
			{
				Log.Warning ("升级携带品,缺少参数!sid: {0} pid:{1}", Key.sid, Key.pid);
				return null;
			}
			// Sorts the caller's list in place so that any duplicate ids end up next to each
			// other. Example: [7,3,7] becomes [3,7,7] and is rejected.
			use.Sort();
			for (int i = 0, C = use.Count - 1; i < C; i++)
			{
				if (use[i] == use[i + 1])
				{
					Log.Error("UpgradeNewEquip:dumplicate");
					return null;
				}
			}
			NewEquipInfo equip = null;
			if (pet == 0)
			{
				if (use.Contains(id))
				{
					Log.Error("UpgradeNewEquip:sid:{0},pid:{1},consume self:{2}", Key.sid, Key.pid,id);
					return null;
				}
				equip = _newEquips.FirstOrDefault(e=>e.id==id);
				if (equip == null)
				{
					Log.Error("UpgradeNewEquip:sid:{0},pid:{1},no equip:{2}", Key.sid, Key.pid,id);
					return null;
				}
			}
			else
			{
				PmInfo pm = GetElfById(pet);
				if (pm == null)
				{
					Log.Error("UpgradeNewEquip:sid:{0},pid:{1},no pet:{2}", Key.sid, Key.pid,pet);
					return null;
				}
				NewEquipInfo[] equips = pm.Info.newEquip;
				if (id < 0 || id >= equips.Length)
				{
					Log.Error("UpgradeNewEquip:sid:{0},pid:{1},invalid slot:{2} on pet:{3}", Key.sid, Key.pid, id, pet);
					return null;
				}
				equip = equips[id];
				if (equip == null)
				{
					Log.Error("UpgradeNewEquip:sid:{0},pid:{1},slot:{2} on pet:{3} has none equip", Key.sid, Key.pid, id, pet);
					return null;
				}
				// Compares by item id because id here is a slot index, not an item id.
				if (use.Contains(equip.id))
				{
					Log.Error("UpgradeNewEquip:sid:{0},pid:{1},consume self:{2},pet:{3}", Key.sid, Key.pid,id,pet);
					return null;
				}
			}
			table_携带品总表 tequip = GameTables.GetTEquip(equip.type);
			// The row for the current level and rarity gives the experience needed for the next
			// level; a non-positive value stops the upgrade before any cost.
			GameTables.EquipLvItem data = GameTables.GetTEquipLv(equip.level, tequip.rare);
			if (data.exp <= 0)
			{
				Log.Warning ("升级携带品,exp:{2} sid: {0} pid:{1}", Key.sid, Key.pid, data.exp);
				return null;
			}
			int totalExp = 0;
			List<int> ids = new List<int>(use.Count);
			List<NewEquipInfo> updates = new List<NewEquipInfo>(use.Count);
			for (int i = 0, C = use.Count; i < C; i++)
			{
				// Each fodder item must be in the inventory, unworn and unlocked. The indices are
				// kept for the removal at the end, and any failure returns before anything
				// changes.
				int index = _newEquips.FindIndex(e=>e.id==use[i]);
				if (index < 0)
				{
					Log.Error("UpgradeNewEquip:no equip,id:{0},sid:{1},pid:{2}", use[i], Key.sid, Key.pid);
					return null;
				}
				NewEquipInfo use_item = _newEquips[index];
				if (use_item.pet != 0 || use_item.locked)
				{
					Log.Error("UpgradeNewEquip:equip in use or locked,id:{0},sid:{1},pid:{2}", use[i], Key.sid, Key.pid);
					return null;
				}
				table_携带品总表 tuse_item = GameTables.GetTEquip(use_item.type);
				GameTables.EquipExpItem tuse_item_exp = GameTables.GetTEquipExp(use_item.level, tuse_item.rare);
				totalExp += tuse_item_exp.exp;
				updates.Add(use_item);
				ids.Add(index);
			}
			// Dry run on copies to find the final level, so the gold cost can be checked before
			// the item is touched.
			int originlv = equip.level;
			int newlv = equip.level;
			var newexp = equip.exp + totalExp;
			GameTables.EquipLvItem next = data;
			// Example: if the level-2 row has lv 2 and needs 100 exp, and the item has 30 exp plus
			// 180 from fodder, then 210 ≥ 100 gives level 3 with 110 left. If the level-3 row
			// needs 150, the loop stops there.
			while (next.exp > 0 && newexp >= next.exp)
			{
				newlv = next.data.lv + 1;
				newexp -= next.exp;
				next = GameTables.GetTEquipLv(newlv, tequip.rare);
			}
			int money = 0;
			// 对比升级前一级
			for (int i = newlv; i > originlv; i--)
			{
				table_携带品升级 item = GameTables.GetTEquipLv1(i);
				if (item == null)
				{
					Log.Error("携带品升级表不存在的等级:{0}", i);
					return null;
				}
				money += item.money;
			}
			if (money != 0 && !CheckMoney(money))
			{
				Log.Warning ("升级携带品金币不足:{0}", money);
				return null;
			}
			equip.exp += totalExp;

			// The real level-up pass repeats the dry run on the item itself, and adds per-level
			// side effects for each level gained.
			while (data.exp > 0 && equip.exp >= data.exp)
			{
				equip.level = data.data.lv + 1;
				equip.exp -= data.exp;
				data = GameTables.GetTEquipLv(equip.level, tequip.rare);
				// Rows flagged with newAttribute give the item one random extra attribute for that
				// level.
				if (data.data.newAttribute != 0)
				{
					equip.levelEffect.Add(GameTables.GenNewEquipLevelUpgradeAttribute(equip, rand));
				}
                // Each level reached adds beast-quest points by level bracket: 1 for levels 1–3, 2
                // for 4–6, 3 for 7–9, 4 for 10–12 and 5 for 13–15. A bracket stops earning once
                // its score reaches its cap test.
                if (equip.level > 0 && equip.level <=3 && _beastQuestProgress.bEquip1Score < 10)
				{
                    _beastQuestProgress.bEquip1Score += 1;
                    _beastQuestProgress.bEquipSumScore += 1;
				}
                else if (equip.level > 3 && equip.level <=6 && _beastQuestProgress.bEquip2Score < 20)
				{
					_beastQuestProgress.bEquip2Score += 2;
					_beastQuestProgress.bEquipSumScore += 2;
				}
                else if (equip.level > 6 && equip.level <=9 && _beastQuestProgress.bEquip3Score < 15)
				{
					_beastQuestProgress.bEquip3Score += 3;
					_beastQuestProgress.bEquipSumScore += 3;
				}
                else if (equip.level > 9 && equip.level <=12 && _beastQuestProgress.bEquip4Score < 20)
				{
					_beastQuestProgress.bEquip4Score += 4;
					_beastQuestProgress.bEquipSumScore += 4;
				}
                else if (equip.level > 12 && equip.level <= 15 && _beastQuestProgress.bEquip5Score < 15)
				{
					_beastQuestProgress.bEquip5Score += 5;
					_beastQuestProgress.bEquipSumScore += 5;
				}
			}

			// Gold is spent only now, after the level has been applied, and the operation log
			// records the item type and the new level.
			if (money != 0)
			{
				if (!CheckMoney(money))
				{
					Log.Warning ("升级携带品金币不足:{0}", money);
					return null;
				}

				SpendMoney(money, "新携带品升级", OperationType.新携带品升级, MakeGet(equip.type, equip.level));
			}
            OpLog("新携带品升级", EasyGame.JSON.Serialize(new { pet = pet, id = id, use = use }), EasyGame.JSON.Serialize(new { origin = equip, updates_td = updates }));
			// Removes fodder from the highest index down so earlier removals do not shift later
			// indices. Example: indices [5,2] become [2,5], and 5 is removed before 2.
			ids.Sort();
			for (int i = ids.Count - 1; i >= 0; i--)
			{
				_newEquips.RemoveAt(ids[i]);
			}
			UpdateNewEquips(true);

            BeastTaskInfo info = BeastTask.GetBeastTaskInfo(Key.sid);
            if ( info.taskWeek == 1)
            {
                UpdateBeastProgress(1, 5);
                UpdateBeastQuestProgress(true);
            }

            QuestProgress q = _questProgress;
			// The quest counters rise by one per successful call, however many levels were gained.
			q.dailyBringLv++;
			q.bringLv++;
			q.wBringLv++;
			UpdateQuestProgress(QuestCategory.QC_DAILY, false, true);
			UpdateQuestProgress(QuestCategory.QC_WEEKLY, false, true);
			UpdateQuestProgress(QuestCategory.QC_PET, false, true);
			UpdateQuestProgress(true);

			// Pokémon stats are refreshed whenever the item is worn, whether or not the Pokémon is
			// a helper.
			if (pet != 0)
			{
				UpdateHelpPokemonStats(true);
				UpdateFightValue(true);
			}

			// The returned data is the live inventory object, not a copy.
			return new UpgradeNewEquipRet(){ costGold = money, data = equip};
		}
		/// <summary>
		/// 解锁天赋
		/// </summary>
		public LearnTalentRet UnlockTalent(int id)
		{
			PmInfo pm = GetElfById(id);
			if (pm == null)
				return null;
			PetData petinfo = pm.Data;
			table_宝可梦 pmData = GameTables.GetPmClassData(petinfo.type);
			if(null == pmData)
			{
				return null;
			}
			int talentGroupId = pmData.talentGroupId;
			if (talentGroupId == 0)
			{
				return null;
			}
			int unlockIndex = -1;
			table_精灵天赋 talent = GameTables.GetTElfTalent(talentGroupId, petinfo.isUnlock.Count, ref unlockIndex);
			if (talent == null)
				return null;
			if(petinfo.lv<talent.askLv)
				return  null;

			// Cost is checked and spent only when the row can be upgraded. Otherwise the call
			// returns the current talent state without unlocking anything.
			if (talent.CanUpgrade)
			{
				if (!CheckAnythings(talent.parsedCostItem))
				{
					Log.Warning ("UpgradeElfTalent:not enough cost item");
					return null;
				}

				for (int i = 0, C = talent.parsedCostItem.Count; i < C; i++)
				{
					Item costitem = talent.parsedCostItem[i];
					this.SpendAnything(costitem.type, costitem.count, "宝可梦天赋", "宝可梦天赋", 1, OperationType.宝可梦天赋解锁消耗);
				}

				petinfo.isUnlock.Add(true);
				pm.Update();
				UpdatePms(true);
			}
				
			// The returned lists are the Pokémon's own list instances, so later changes to the
			// Pokémon show through them.
			LearnTalentRet ret =  new LearnTalentRet{id = petinfo.id, isUnlock= petinfo.isUnlock, gift=petinfo.gift,
				giftAbility=petinfo.giftAbility,giftEquip=petinfo.giftEquip,giftSkill=petinfo.giftSkill};
			pm.Update();
			return ret;
		}
        /// <summary>
        /// 解锁宝可梦天赋 必须有固定材料
        /// </summary>
        /// <param name="id">被解锁的天赋</param>
        /// <param name="pmids">用来解锁的宝可梦</param>
        public LearnTalentRet UnlockLastTalent(int id, List<int> pmids)
        {
            PmInfo pm = GetElfById(id);
            if (pm == null)
            {
                EasyGame.Log.Error("宝可梦不存在:{0}", id);
                return null;
            }
            PetData petinfo = pm.Data;
            table_宝可梦 pmData = GameTables.GetPmClassData(petinfo.type);
            if (null == pmData)
            {
                EasyGame.Log.Error("获取宝可梦资源失败:{0}", id);
                return null;
            }
            int talentGroupId = pmData.talentGroupId;
            if (talentGroupId == 0)
            {
                EasyGame.Log.Error("宝可梦天赋树不存在 id:{0},groupid:{1}", id, talentGroupId);
                return null;
            }
            int unlockIndex = -1;
            table_精灵天赋 talent = GameTables.GetTElfTalent(talentGroupId,  petinfo.isUnlock.Count, ref unlockIndex);
            if (talent == null)
            {
                EasyGame.Log.Error("宝可梦天赋不存在:id:{0}", id);
                return null;
            }
            if (petinfo.lv < talent.askLv)
            {
                return null;
            }

            if (talent.CanUpgrade)
            {
                if (!CheckAnythings(talent.parsedCostItem))
                {
                    Log.Warning("没有足够的道具");
                    return null;
                }
            }

            // ownpms refers to _pms itself, so removals below take the consumed Pokémon out of the
            // player's roster.
            List<PmInfo> ownpms = _pms;
            //验证不可解锁情况
            //1 因解锁会消耗的宝可梦数量不足
            //2 消耗宝可梦数量可以等于指定列表中的数量 否则有问题
            if (pmids.Count == talent.count)
            {
                //可以用来解锁的宝可梦 并且不是要解锁的宝可梦 并且没有携带物
                List<PmInfo> pms = _pms.Where(x => x.Data.id != id && x.Data.equip.All(l=>l==0)).ToList();
                for (var i = 0; i < pmids.Count; i++)
                {
                    // Each matched candidate is removed from the working list, so a repeated id in
                    // pmids fails its second lookup.
                    int predicate = pms.FindIndex(x => x.Data.id == pmids[i]);
                    if (predicate == -1)
                    {
                        EasyGame.Log.Warning("没有这个宝可梦id:{0}", pmids[i]);
                        return null;
                    }
                    PmInfo removepm = pms[predicate];
                    //要消耗的宝可梦不能被消耗则退出
                    if (!CanConsumePet(removepm.Data.id))
                    {
                        EasyGame.Log.Warning("最少有一只上阵的宝可梦");
                        return null;
                    }
                    pms.RemoveAt(predicate);
                }
            }
            else
            {
                EasyGame.Log.Error("错误的宝可梦消耗数量");
                return null;
            }
           
            // Items are spent only after every consumed Pokémon has passed validation.
            for (int i = 0, C = talent.parsedCostItem.Count; i < C; i++)
            {
                Item costitem = talent.parsedCostItem[i];
                this.SpendAnything(costitem.type, costitem.count, "宝可梦天赋", "宝可梦天赋", 1, OperationType.宝可梦天赋解锁消耗);
            }
            bool teamChg = false,newEquipHasData = false;
            TeamConfig team = _team;
            //移除宝可梦消耗宝可梦上阵顺序改变
            for (var i = 0; i < pmids.Count; i++)
            {
                //可用的宝可梦
                int pid = ownpms.FindIndex(x => x.Data.id == pmids[i]);
                // Every id was validated above, so this lookup finds an index.
                PetData removePmData = ownpms[pid].Data;
                //去除宝可梦携带物
                int[] equips = removePmData.equip;
                for (int j = 0, C = equips.Length; j < C; j++)
                {
                    if (equips[j] == 0)
                    {
                        continue;
                    }
                    else
                        AddBring(equips[j], 1, "宝可梦天赋解锁卸下携带品");

                }
                //去除宝可梦新携带物
                NewEquipInfo[] newEquips = ownpms[pid].Info.newEquip;
                for (int j = 0, C = newEquips.Length; j < C; j++)
                {
                    if (newEquips[j] == null)
                    {
                        continue;
                    }
                    else
                    {
                        newEquips[j].pet = 0;
                        newEquipHasData = true;
                    }
                }

                //清理上阵宝可梦

                if (removePmData.slot == 0)
                {
                    teamChg = true;
                    team.gridConfig.RemoveAll(x => x.id == removePmData.id);
                }
                //去除宝可梦神器
                if (removePmData.artifact != 0)
                {
                    // Any artifact it wore is marked unequipped in the team's artifact list.
                    ArtifactInfoData artifactInfo = team.artifacts.FirstOrDefault(x => x.type == removePmData.artifact);
                    if (artifactInfo != null)
                    {
                        artifactInfo.equip = 0;
                        teamChg = true;
                    }
                }
                OpLog("消耗宝可梦", EasyGame.JSON.Serialize(new { type = "宝可梦天赋解锁", id = removePmData.type, count = 1 }), EasyGame.JSON.Serialize(new { updates = removePmData }));
                ownpms.RemoveAt(pid);
            }
            petinfo.isUnlock.Add(true);
            pm.Update();
            UpdatePms(true);
            // Team and new-item updates are sent only when the loop actually changed them.
            if (teamChg)
                UpdateTeam(true);
            if (newEquipHasData)
                UpdateNewEquips(true);
            LearnTalentRet ret = new LearnTalentRet
            {
                id = petinfo.id,
                isUnlock = petinfo.isUnlock,
                gift = petinfo.gift,
                giftAbility = petinfo.giftAbility,
                giftEquip = petinfo.giftEquip,
                giftSkill = petinfo.giftSkill
            };
            
            return ret;
        }
		/// <summary>
		/// 学习天赋
		/// </summary>
		/// <param name="id">宝可梦id</param>
		/// <param name="index">天赋id</param>
		public LearnTalentRet LearnTalent(int id, int index)
		{
			// Negative indices are rejected here, and indices past the option list are rejected
			// below.
			if (index < 0)
				return null;
			PmInfo pm = GetElfById(id);
			if (pm == null)
				return null;
			PetData petinfo = pm.Data;
			table_宝可梦 pmData = GameTables.GetPmClassData(petinfo.type);
			if(null == pmData)
			{
				return null;
			}
			int talentGroupId = pmData.talentGroupId;
			if (talentGroupId == 0)
			{
				return null;
			}
			int unlockIndex = -1;
			table_精灵天赋 talent = GameTables.GetTElfTalent(talentGroupId, petinfo.gift.Count, ref unlockIndex);
			if (talent == null)
				return null;
			if(index>=talent.parsedTalentIdArray.Count)
				return null;
			TalentParam param = talent.parsedTalentIdArray[index];
			// Each option type goes into its own list; an unknown type returns before gift is
			// changed.
			switch (param.type)
			{
			case TalentType.Skill:
				petinfo.giftSkill.Add(param.skill);
				break;
			case TalentType.Ability:
				petinfo.giftAbility.Add(new Item(param.skill, param.lv));
				break;
			case TalentType.Effect:
				petinfo.giftEquip.Add(param.skill);
				break;
			default:
				return null;
			}
			// gift stores the index of the option chosen at each step, and its length is the
			// lookup key for the next step.
			petinfo.gift.Add(index);

			if (_team.helps.Contains(id))
			{
				UpdateHelpPokemonStats(true);
				UpdateFightValue(false);
			}
			else if(petinfo.slot==0)
			{
				UpdateFightValue(false);
			}
			LearnTalentRet ret =  new LearnTalentRet{id = petinfo.id, isUnlock= petinfo.isUnlock, gift=petinfo.gift,
				giftAbility=petinfo.giftAbility,giftEquip=petinfo.giftEquip,giftSkill=petinfo.giftSkill};
			
			_questProgress.talentCount++;
			UpdateQuestProgress(QuestCategory.QC_PET, true, true);
			UpdateQuestProgress(true);
			pm.Update();

			UpdatePms(true);
			return ret;
		}

		/// <summary>
		/// 重置天赋
		/// </summary>
		public BuyShopItemRet ResetTalent(int id, bool spend = true)
		{
			Item r = null;
			if (GameTables.Constant.resetTalentCost != null)
			{
				r = GameTables.Constant.resetTalentCost;
				if (!CheckAnything( r.type, r.count) && spend)
					return null;
			}
			PmInfo pm = GetElfById(id);
			if (pm == null)
				return null;
			PetData petinfo = pm.Data;
			table_宝可梦 pmData = GameTables.GetPmClassData(petinfo.type);
			if(null == pmData)
			{
				return null;
			}
			int talentGroupId = pmData.talentGroupId;
			if (talentGroupId == 0)
			{
				return null;
			}
			List<table_精灵天赋> talents = GameTables.GetTElfTalentGroup(talentGroupId);

			// Logged before the reset, so the log holds the old talent state.
			OpLog("重置天赋", EasyGame.JSON.Serialize(new { id = id, type = petinfo.type, gift = petinfo.gift.Count }), EasyGame.JSON.Serialize(new { updates = petinfo }));

			if (r != null && spend)
				SpendAnything(r.type, r.count, "重置天赋", petinfo.type + "", 1, OperationType.重置天赋, MakeGet(petinfo.type, 1));

			// Collects every skill any talent in the group can grant, across all rows and options.
			List<TalentParam> skills = talents.SelectMany(e=>e.parsedTalentIdArray.Where(p=>p.type==TalentType.Skill)).ToList();
			List<Item> skillsall = pmData.parsedSkill;
			int[] ss = petinfo.skills;
			for (int i = 0, C = ss.Length; i < C; i++)
			{
				if (ss[i] == 0)
					continue;
				// A skill that talents can grant is cleared only if it is not also in the species'
				// own skill list, because base skills stay usable.
				if (skills.FindIndex(e=>e.skill==ss[i]) != -1)
				{
					if (skillsall.FindIndex(e=>e.type==ss[i]) == -1)
					{
						// 天赋解锁技能
						ss[i] = 0; // 重置
					}
				}
			}
			// If clearing left every skill slot empty, the first species skill is put in slot 0 so
			// the Pokémon keeps at least one skill.
			if (ss.All(e => e == 0))
			{
				ss[0] = skillsall[0].type;
			}
			petinfo.gift = new List<int>();
			petinfo.giftAbility = new List<Item>();
			petinfo.giftEquip = new List<int>();
			petinfo.giftSkill = new List<int>();
			pm.Update();
			UpdatePms(true);

			if (_team.helps.Contains(id))
			{
				UpdateHelpPokemonStats(true);
				UpdateFightValue(false);
			}
			else if(petinfo.slot==0)
			{
				UpdateFightValue(false);
			}
			BuyShopItemRet ret = new BuyShopItemRet();

			// costs lists the configured cost whenever one exists, even when spend was false.
			if (r != null)
			{
				List<Item> cs = new List<Item>{r};
				ret.costs = cs;
			}

			GetMailItemRet gc = new GetMailItemRet();
			gc.pokemons.Add(pm.Info);
			ret.gets = gc;

			return ret;
		}
		/// <summary>
		/// Loads the player's PvP record on first use; if the server has none, it creates one and
		/// stores it through DataStorage.
		/// </summary>
		private PvpInfo PvPInfo()
		{
			if (_pvpInfo == null)
				_pvpInfo = PRankServer.GetPokemonPvPInfo (Key);
			if (_pvpInfo == null)
			{
				_pvpInfo = PRankServer.CreatePvPInfo(Info);
				Game.VeldaTec.DataStorage.CreatePokemonPvPInfo(_pvpInfo.ToTPvPInfoData(Key));
			}
			return _pvpInfo;
		}

		/// <summary>
		/// Same lazy load for the pet PvP record, creating one from the player info if none exists.
		/// </summary>
		private PvpInfo PetPvPInfo()
		{
			if (_petPvpInfo == null)
				_petPvpInfo = PRankServer.GetPokemonPetPvPInfo (Key);
			if (_petPvpInfo == null)
				_petPvpInfo = PRankServer.CreatePetPvPInfo (Info);
			return _petPvpInfo;
		}
        /// <summary>
        /// 天梯刷新成功
        /// </summary>
        /// <param name="rank"></param>
        public async Task<List<PvpCompetitorInfo>> RefreshPvPMatchList(RankType rank)
        {
            int count = 3;
            PvpInfo pvpInfo = PvPInfo();
            List<PlayerRankData> pvpMatchList = _pvpMatchList;
            pvpMatchList.Clear();
            // The search ranges depend on the player's rank and win streak.
            List<Item> ranges = GameTables.GetPvPRefreshRanges(pvpInfo.rank, pvpInfo.consecutiveWin);
            List<PlayerRankData> matchs = PRankServer.RefreshPvPMatchList_1(Key.sid, Key, rank, pvpInfo.consecutiveWin, ranges);

            // Shuffling means the three opponents taken are a random pick from the server's
            // candidates.
            matchs.Shuffle(PokemonPlayer.rand);

            List<PvpCompetitorInfo> ret = new List<PvpCompetitorInfo>(count);
            for (int i = 0, C = matchs.Count; i < C; i ++)
            {
                PlayerRankData match = matchs[i];
                long pk = match.info.id;
                // Skips the player's own entry.
                if (pk == Key)
                    continue;

                PvpCompetitorInfo item = new PvpCompetitorInfo();
                item.player = await QueryPlayerDetail(match.info.id);
                
                // Candidates whose details cannot be loaded are skipped and do not use up one of
                // the three places.
                if (item.player == null)
                    continue;
                item.pvpInfo = PRankServer._pvpInfos[pk];
                pvpMatchList.Add(match);
                ret.Add(item);
                // Stops after the third opponent is accepted; _pvpMatchList and the returned list
                // stay in the same order.
                if (--count == 0)
                    break;
            }
            return ret;
        }
   
	}
}
