/*
 * PokemonPlayer members that convert players and cross-server mail between the backend and local
 * forms, mail the daily arena rewards, apply a friend's assist, add carried items, and run the
 * creature training actions. Most training actions follow one order: look up the creature, check
 * every requirement and cost, spend, change its PetData, call pm.Update and UpdatePms(true),
 * refresh fight value, log, then bump the quest counters. Failures log and return null, 0 or
 * false; apart from the IV reroll's cost, nothing is spent on a path that fails. FreshIv and
 * SaveFreshIv share _freshIv: a roll must exist before SaveFreshIv can keep or drop it, and it can
 * be used only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;

namespace Pokemon
{
    /// <summary>
    /// PokemonPlayer members that VeldaTec's requests, the cross-server and the friend code call.
    /// </summary>
    public partial class PokemonPlayer : Game.Player
    {
        #region 玩家信息转换
        /// <summary>
        /// A player as another server sent it, in the form this server shows; null stays null.
        /// </summary>
        public static PlayerInfo ToPokemonPlayerInfo(PokemonBackend.PlayerInfo info)
        {
            if (info == null) return null;
            // The key packs sid into the high 32 bits and pid into the low 32 bits. For example,
            // sid 3 and pid 7 give 3 × 2^32 + 7 = 12884901895, which ToPayerInfo receives as the
            // player's id.
            return info.ToPayerInfo((long)new Game.PlayerKey(info.sid, info.pid));
        }

        /// <summary>
        /// The reverse of ToPokemonPlayerInfo: the columns ToPayerInfo reads, with the same n0, n1,
        /// n2 and n4 mapping as ToTPlayerInfoData.
        /// </summary>
        public static PokemonBackend.PlayerInfo ToPokemonBackendPlayerInfo(PlayerInfo info)
        {
            if (info == null) return null;
            // Only the fields listed are set; any other field of the new backend object keeps its
            // default value.
            return new PokemonBackend.PlayerInfo
            {
                sid = info.sid,
                pid = info.pid,
                name = info.name,
                icon = info.icon,
                gender = info.gender,
                level = info.level,
                exp = info.exp,
                gem = info.gem,
                money = info.money,
                recharge = info.recharge,
                fight = info.fight,
                vipExp = info.vipExp,
                n0 = info.title,
                n1 = info.wing,
                n2 = info.orna,
                n4 = info.newGuidNumber
            };
        }
        #endregion

        #region 跨服邮件
        /// <summary>
        /// A cross-server mail as a mail of this server: sent by the system, its items parsed like
        /// stored mail, and its level limit kept.
        /// </summary>
        public static MailItem CrossServerMailItemToMailItem(PokemonBackend.CrossServerMail mail)
        {
            if (mail == null) return null;
            List<Item> items = null;
            // An empty or null item string leaves items null, and MailItem gets no attachment
            // list.
            if (!String.IsNullOrEmpty(mail.items))
            {
                items = mail.items.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
            }
            // The sender is always "[System]", whoever sent the mail on the other server.
            var item = new MailItem(mail.id, "[System]", mail.title, mail.detail, items, mail.time);
            item.minLevel = mail.minLevel;
            return item;
        }
        #endregion

        #region 竞技场每日奖励
        /// <summary>
        /// Mails every player of the normal arena the reward of the rank range holding that
        /// player's rank. Robots (pid below 1) and ranks outside every range get nothing.
        /// </summary>
        public static void SendPvPDailyReward()
        {
            // The loop walks an array taken once here, so ranks that change while mails go out do
            // not affect the walk.
            var infos = PRankServer._pvpInfos.ToArray();
            for (int i = 0; i < infos.Length; i++)
            {
                var key = new Game.PlayerKey(infos[i].Key);
                // The long key is split back into sid and pid. A pid of zero or below marks a
                // robot, which gets no reward.
                if (key.pid <= 0) continue;
                int rank = infos[i].Value.rank;
                // The first row whose range holds the rank wins. With rows 1–3 and 4–10, rank 5
                // takes the second row; if two ranges overlapped, table order would decide.
                var reward = GameTables.TPVPComRewardTbl.FirstOrDefault(e => rank >= e.minRank && rank <= e.maxRank);
                if (reward == null || String.IsNullOrEmpty(reward.reward)) continue;
                // The rank goes along as text, so the mail can show it.
                SendSystemMail(key, MailType.竞技场每日排名, reward.reward, rank.ToString());
            }
        }
        #endregion

        #region 友情助战
        /// <summary>
        /// The online side of FriendAssist: this player, helped by helper, gets what the offline
        /// branch stores (help count, friend points, friend rank, help notice).
        /// </summary>
        public void AssistFriend(PlayerInfo helper)
        {
            // helper must not be null, because its sid and pid are read when the record is built.
            _activityInfo.assists++;
            UpdateAssists(true);
            AddFriendPoint(GameTables.Constant.eachFriendPoint, "友情助战");
            // The friend rank is set to the new total assist count, not raised by one.
            PRankServer.UpdateRankValue((long)Key, RankType.FriendRank, _activityInfo.assists);
            // Record kind 1 stores this player as the first key and the helper as the second,
            // stamped with the local time.
            var record = new PokemonBackend.Record(1, Key.sid, Key.pid, helper.sid, helper.pid, DateTime.Now, "");
            Game.VeldaTec.DataStorage.AddRecord(record);
        }
        #endregion

        #region 新携带品
        /// <summary>
        /// Rolls a new carried item of the given type and puts it in the bag.
        /// </summary>
        public NewEquipInfo AddNewEquip(int type, string reason)
        {
            var equip = GameTables.GenNewEquip(type, rand);
            return AddNewEquip(equip, reason);
        }

        /// <summary>
        /// Puts a carried item in the bag under the next free id (highest id plus one).
        /// </summary>
        public NewEquipInfo AddNewEquip(NewEquipInfo equip, string reason)
        {
            // The new id is one above the highest current id. With ids 1, 2 and 5 the next is 6;
            // an empty bag starts at 1. Gaps are never filled, but an id freed at the top can be
            // handed out again.
            equip.id = _newEquips.Count == 0 ? 1 : _newEquips.Max(e => e.id) + 1;
            // pet 0 means no creature carries the item; ConsumePet uses the same value to release
            // items.
            equip.pet = 0;
            _newEquips.Add(equip);
            OpLog("获得新携带品",
                  JSON.Serialize(new
                  {
                      source = reason,
                      type = equip.type,
                      state = 1
                  }),
                  JSON.Serialize(new
                  {
                      total = _newEquips.Count,
                      past = equip
                  }));
            UpdateNewEquips(true);
            return equip;
        }
        #endregion

        #region 宝可梦培养
        /// <summary>
        /// Rerolls the IVs of creature id not in locked (0-5: atk, def, hp, spAtk, spDef, speed),
        /// for IVCostItem (type 0) or IVCostDiamond; the roll waits in _freshIv for SaveFreshIv.
        /// </summary>
        public PokemonStats FreshIv(int id, int type, List<int> locked)
        {
            PmInfo pm = GetElfById(id);
            if (pm == null)
            {
                Log.Error("FreshIv:no pm id:{0}", id);
                return null;
            }
            // Any type other than 0 takes the diamond cost.
            Item cost = type == 0 ? GameTables.Constant.IVCostItem : GameTables.Constant.IVCostDiamond;
            if (!CheckAnything(cost.type, cost.count))
            {
                Log.Warning("FreshIv:not enough:{0};{1}", cost.type, cost.count);
                return null;
            }
            // The cost is paid before the roll, so it is not refunded if SaveFreshIv later drops
            // the roll.
            SpendAnything(cost.type, cost.count, "个体值培养", "个体值培养", 1, OperationType.个体值培养, MakeGet(id, 1));

            FreshIvData fresh = _freshIv;
            fresh.Pokemon = pm;
            // The roll depends on how many times this creature has been rerolled and skips the
            // locked indices. Each result is then cut to maxIV; if maxIV were 31, a rolled 35
            // would become 31.
            GameTables.FreshIv(ref fresh.Ivs, pm.Data.ivFreshCount, locked, rand);
            for (int i = 0; i < fresh.Ivs.Length; i++)
                fresh.Ivs[i] = Math.Min(fresh.Ivs[i], GameTables.Constant.maxIV);
            // This counts paid rolls, so it rises even when the roll is later dropped.
            pm.Data.ivFreshCount++;
            pm.Update();
            UpdatePms(true);

            var progress = _questProgress;
            // The same action feeds three counters (daily, achievement and wizard), and each
            // category is refreshed before the final save.
            progress.dailyIvFreshCount++;
            progress.ivFreshCount++;
            progress.wIvFreshCount++;
            UpdateQuestProgress(QuestCategory.Daily, false, true);
            UpdateQuestProgress(QuestCategory.Achieve, false, true);
            UpdateQuestProgress(QuestCategory.Wizard, false, true);
            UpdateQuestProgress(true);

            // These are the rolled values only. The creature's stored IVs stay unchanged until
            // SaveFreshIv.
            return new PokemonStats
            {
                atk = fresh.Ivs[0],
                def = fresh.Ivs[1],
                hp = fresh.Ivs[2],
                spAtk = fresh.Ivs[3],
                spDef = fresh.Ivs[4],
                speed = fresh.Ivs[5]
            };
        }

        /// <summary>
        /// Ends the pending IV roll of FreshIv: save true writes it to the creature, false drops it.
        /// Returns the creature's IVs, or null when no roll is pending.
        /// </summary>
        public PokemonStats SaveFreshIv(bool save)
        {
            FreshIvData fresh = _freshIv;
            PmInfo pm = fresh.Pokemon;
            if (pm == null)
            {
                Log.Warning("SaveFreshIv:nothing to save");
                return null;
            }
            // The pending creature is cleared before any other check, so a roll can be kept or
            // dropped only once, even when the steps below return early.
            fresh.Pokemon = null;
            // The creature may have been given up since the roll.
            if (GetElfById(pm.ID) != pm) return null;
            PokemonStats iv = pm.Data.iv;
            // When the roll is dropped, nothing is saved or logged, and the current IVs are
            // returned.
            if (!save) return iv;

            // The IV sums before and after go to IVRefresh with the player and species names. For
            // example, old 90 and total 120 report a rise of 30.
            int old = iv.atk + iv.def + iv.hp + iv.spAtk + iv.spDef + iv.speed;
            iv.atk = fresh.Ivs[0];
            iv.def = fresh.Ivs[1];
            iv.hp = fresh.Ivs[2];
            iv.spAtk = fresh.Ivs[3];
            iv.spDef = fresh.Ivs[4];
            iv.speed = fresh.Ivs[5];
            int total = iv.atk + iv.def + iv.hp + iv.spAtk + iv.spDef + iv.speed;
            pm.Update();
            UpdatePms(true);
            // A helper creature needs its help stats rebuilt as well as the fight value. Otherwise
            // only a creature in slot 0 changes the fight value, and any other creature leaves it
            // alone.
            if (_team.helps.Contains(pm.ID))
            {
                UpdateHelpPokemonStats(true);
                UpdateFightValue(false);
            }
            else if (pm.Data.slot == 0) UpdateFightValue(false);
            OpLog("个体值培养", JSON.Serialize(new { id = pm.ID, old = old }), JSON.Serialize(new { iv = iv }));
            IVRefresh(old, total, Info.name, pm.Type.name);
            return iv;
        }

        /// <summary>
        /// Feeds count items of item type to creature id: each adds the item's atk, def, hp,
        /// atkSp, defSp and spe to the creature's efforts, capped by its effort tier.
        /// </summary>
        public PokemonStats PromoteEffort(int id, int type, int count)
        {
            // Counts below 1 are rejected before the gains are multiplied, so a negative count
            // cannot turn gains into losses.
            if (count < 1)
            {
                Log.Error("PromoteEffort:invalid count:{0}", count);
                return null;
            }
            PmInfo pm = GetElfById(id);
            if (pm == null)
            {
                Log.Error("PromoteEffort:no pm id:{0}", id);
                return null;
            }
            table_道具 tItem = GameTables.GetItemClassData(type);
            if (tItem == null)
            {
                Log.Error("PromoteEffort:no item:{0}", type);
                return null;
            }
            // Each gain is the item's per-unit stat times count; an item with atk 5 fed 3 times
            // gives 15 atk.
            int atk = tItem.atk * count;
            int def = tItem.def * count;
            int hp = tItem.hp * count;
            int spAtk = tItem.atkSp * count;
            int spDef = tItem.defSp * count;
            int speed = tItem.spe * count;
            // An item that adds no effort is rejected before anything is spent.
            if (atk + def + hp + spAtk + spDef + speed <= 0)
            {
                Log.Error("PromoteEffort:item:{0} adds no effort", type);
                return null;
            }
            // The tier limit is checked before spending, so a creature already at its cap does not
            // use up items.
            if (!pm.CanPromoteEffort())
            {
                Log.Warning("PromoteEffort:effort limit,id:{0},effortLv:{1}", id, pm.Data.effortLv);
                return null;
            }
            if (!CheckItem(type, count))
            {
                Log.Warning("PromoteEffort:not enough item:{0};{1}", type, count);
                return null;
            }
            SpendItem(type, count, "努力值培养", OperationType.努力值培养, MakeGet(id, count));
            pm.AddEffort(atk, def, hp, spAtk, spDef, speed, "努力值培养");
            pm.Update();
            UpdatePms(true);
            if (_team.helps.Contains(id))
            {
                UpdateHelpPokemonStats(true);
                UpdateFightValue(false);
            }
            else if (pm.Data.slot == 0) UpdateFightValue(false);
            // This returns the creature's effort after AddEffort has applied its cap, not the
            // requested gains.
            return pm.Data.effort;
        }

        /// <summary>
        /// Rerolls the nature of creature id for Constant.charaItem. Returns the new nature, 0 on
        /// failure.
        /// </summary>
        public int RefreshCharacter(int id)
        {
            PmInfo pm = GetElfById(id);
            if (pm == null)
            {
                Log.Error("RefreshCharacter:no pm id:{0}", id);
                return 0;
            }
            // The cost is one fixed item from the constants, whatever the creature.
            Item cost = GameTables.Constant.charaItem;
            if (!CheckItem(cost))
            {
                Log.Warning("RefreshCharacter:not enough:{0};{1}", cost.type, cost.count);
                return 0;
            }
            SpendItem(cost, "性格培养", OperationType.性格培养, MakeGet(id, 1));
            var old = pm.Data.nature;
            // The nature is drawn fresh from the player's random source; the old value is kept
            // only for the log.
            pm.Data.nature = GameTables.GetRandomNature(rand);
            pm.Update();
            UpdatePms(true);
            if (_team.helps.Contains(id))
            {
                UpdateHelpPokemonStats(true);
                UpdateFightValue(false);
            }
            else if (pm.Data.slot == 0) UpdateFightValue(false);
            OpLog("性格培养", JSON.Serialize(new { id = id, old = old }), JSON.Serialize(new { nature = pm.Data.nature }));

            var progress = _questProgress;
            progress.dailyNatureFreshCount++;
            progress.natureFreshCount++;
            progress.wNatureFreshCount++;
            UpdateQuestProgress(QuestCategory.Daily, false, true);
            UpdateQuestProgress(QuestCategory.Achieve, false, true);
            UpdateQuestProgress(QuestCategory.Wizard, false, true);
            UpdateQuestProgress(true);
            return (int)pm.Data.nature;
        }

        /// <summary>
        /// Raises the effort tier of creature id to the tier row's nextLv, for the row's nextcost
        /// ("itemid*number" entries joined by '|'); the creature needs the row's LimitStar.
        /// </summary>
        public bool UpgradeEffortLv(int id)
        {
            PmInfo pm = GetElfById(id);
            if (pm == null)
            {
                Log.Error("UpgradeEffortLv:no pm id:{0}", id);
                return false;
            }
            PetData data = pm.Data;
            // The row is looked up by the current tier. A missing row, or a nextLv that is not
            // above the current tier, means the top tier has been reached; for example, tier 2
            // with nextLv 3 rises to 3.
            table_努力值升阶 tier = GameTables.GetTElfSeerValue(data.effortLv);
            if (tier == null || tier.nextLv <= data.effortLv)
            {
                Log.Warning("UpgradeEffortLv:max effortLv:{0},id:{1}", data.effortLv, id);
                return false;
            }
            if (data.star < tier.LimitStar)
            {
                Log.Warning("UpgradeEffortLv:star limit:{0}/{1}", data.star, tier.LimitStar);
                return false;
            }
            // Each cost entry is split on '*' into an item id and a number, and entries are split
            // on itemSeparator2; for example, "1001*5" means 5 of item 1001. An empty nextcost
            // makes the upgrade free.
            List<Item> costs = String.IsNullOrEmpty(tier.nextcost) ? new List<Item>()
                : tier.nextcost.ToItemList(new[] { '*' }, GameTables.itemSeparator2, "努力值升阶");
            if (!CheckAnythings(costs))
            {
                Log.Warning("UpgradeEffortLv:not enough:{0}", tier.nextcost);
                return false;
            }
            // The log detail records the creature and the tier it is raised to.
            SpendAnythings(costs, "努力值升阶", "努力值升阶", 1, OperationType.努力值升阶, MakeGet(id, tier.nextLv));
            int old = data.effortLv;
            data.effortLv = tier.nextLv;
            pm.Update();
            UpdatePms(true);
            if (_team.helps.Contains(id))
            {
                UpdateHelpPokemonStats(true);
                UpdateFightValue(false);
            }
            else if (data.slot == 0) UpdateFightValue(false);
            OpLog("努力值升阶", JSON.Serialize(new { id = id, old = old }), JSON.Serialize(new { effortLv = data.effortLv }));
            return true;
        }

        /// <summary>
        /// Raises the star of creature id by one: the current star's row gives the costs, the level
        /// needed and how many creatures (pmIds, of a starPokemon type) are used up; from star 1
        /// on, the species' starUpCost of that star is paid too.
        /// </summary>
        public bool UpgradePmStar(int id, List<int> pmIds)
        {
            PmInfo pm = GetElfById(id);
            if (pm == null)
            {
                Log.Error("UpgradePmStar:no pm id:{0}", id);
                return false;
            }
            PetData data = pm.Data;
            table_宝可梦 tElf = GameTables.GetPmClassData(data.type);
            if (tElf == null) return false;
            var tStar = GameTables.GetTElfStarUp(data.star);
            // Raising the star needs a row for the current star that allows upgrading, and a row
            // for the next star.
            if (tStar == null || !tStar.CanUpgrade || GameTables.GetTElfStarUp(data.star + 1) == null)
            {
                Log.Warning("UpgradePmStar:max star:{0},id:{1}", data.star, id);
                return false;
            }
            if (data.lv < tStar.levelLimit)
            {
                Log.Warning("UpgradePmStar:level limit:{0}/{1}", data.lv, tStar.levelLimit);
                return false;
            }
            // Creatures listed in Ext.mart.matingPm can neither be raised nor used as material.
            if (Ext.mart.matingPm.Contains(id))
            {
                Log.Debug("孵化场中的宝可梦不能升星！");
                return false;
            }
            if (pmIds == null) pmIds = new List<int>();
            // A null list counts as empty. The list must hold exactly costElf ids, with no repeats
            // and without the target itself; with costElf 2, [4, 4] is rejected.
            if (pmIds.Count != tStar.costElf || pmIds.Distinct().Count() != pmIds.Count || pmIds.Contains(id))
            {
                Log.Warning("UpgradePmStar:need {0} other pets,got:{1}", tStar.costElf, pmIds.Count);
                return false;
            }
            var materials = new List<PmInfo>(pmIds.Count);
            // Every material is checked before anything is consumed, so one bad id leaves all the
            // creatures untouched.
            for (int i = 0; i < pmIds.Count; i++)
            {
                PmInfo m = GetElfById(pmIds[i]);
                if (m == null || !CanConsumePet(m) || Ext.mart.matingPm.Contains(m.ID))
                {
                    Log.Warning("UpgradePmStar:pet can not be used:{0}", pmIds[i]);
                    return false;
                }
                // When the species lists parsedStarPokemon, a material must be one of those types;
                // otherwise it must be the same type as the target.
                bool fit = tElf.parsedStarPokemon != null ? tElf.parsedStarPokemon.Contains(m.Data.type) : m.Data.type == data.type;
                if (!fit)
                {
                    Log.Warning("UpgradePmStar:pet type:{0} not for star of:{1}", m.Data.type, data.type);
                    return false;
                }
                materials.Add(m);
            }
            var costs = new List<Item>();
            if (tStar.parsedCostItem != null) costs.AddRange(tStar.parsedCostItem);
            if (tStar.parsedPrice != null) costs.AddRange(tStar.parsedPrice);
            // The species' own cost is read at index star − 1: star 2 uses parseStarUpCost[1], and
            // star 0 adds nothing. A star beyond the list also adds nothing.
            if (data.star >= 1 && tElf.parseStarUpCost != null && data.star - 1 < tElf.parseStarUpCost.Count)
                costs.Add(tElf.parseStarUpCost[data.star - 1]);
            if (!CheckAnythings(costs))
            {
                Log.Warning("UpgradePmStar:not enough items,star:{0}", data.star);
                return false;
            }
            // Items are spent before the materials are removed, and the log detail names the star
            // being reached.
            SpendAnythings(costs, "宝可梦升星", "宝可梦升星", 1, OperationType.宝可梦升星, MakeGet(id, data.star + 1));
            for (int i = 0; i < materials.Count; i++)
                ConsumePet(materials[i], "宝可梦升星");
            data.star++;
            pm.Update();
            UpdatePms(true);
            if (_team.helps.Contains(id))
            {
                UpdateHelpPokemonStats(true);
                UpdateFightValue(false);
            }
            else if (data.slot == 0) UpdateFightValue(false);
            OpLog("宝可梦升星", JSON.Serialize(new { id = id, use = pmIds }), JSON.Serialize(new { star = data.star }));

            var progress = _questProgress;
            progress.dailyPmStar++;
            progress.pmStar++;
            progress.wPmStar++;
            UpdateQuestProgress(QuestCategory.Daily, false, true);
            UpdateQuestProgress(QuestCategory.Achieve, false, true);
            UpdateQuestProgress(QuestCategory.Wizard, false, true);
            UpdateQuestProgress(true);
            return true;
        }

        /// <summary>
        /// Raises the super-evolution advance of creature id by one. The row of the current
        /// advance holds what the next one costs; a row without costs is the top.
        /// </summary>
        public BuyShopItemRet REvolve(int id)
        {
            PmInfo pm = GetElfById(id);
            if (pm == null)
            {
                Log.Error("REvolve:no pm id:{0}", id);
                return null;
            }
            PetData data = pm.Data;
            var tUp = GameTables.GetTREvoleUp(data.advance);
            // A row with neither price nor items, or no row for the next advance, marks the top.
            if (tUp == null || (tUp.costPrice == null && tUp.costItems == null) || GameTables.GetTREvoleUp(data.advance + 1) == null)
            {
                Log.Warning("REvolve:max advance:{0},id:{1}", data.advance, id);
                return null;
            }
            // Items and price are checked separately, and both checks must pass before either is
            // spent.
            if (tUp.costItems != null && !CheckItems(tUp.costItems))
            {
                Log.Warning("REvolve:not enough items,advance:{0}", data.advance);
                return null;
            }
            if (tUp.costPrice != null && !CheckPrice(tUp.costPrice))
            {
                Log.Warning("REvolve:not enough price,advance:{0}", data.advance);
                return null;
            }
            // costs lists exactly what was paid, so the client can show it.
            var ret = new BuyShopItemRet();
            ret.costs = new List<Item>();
            if (tUp.costItems != null)
            {
                SpendItems(tUp.costItems, "超进化进阶", OperationType.超进化进阶, MakeGet(id, data.advance + 1));
                ret.costs.AddRange(tUp.costItems);
            }
            if (tUp.costPrice != null)
            {
                SpendPrice(tUp.costPrice, "超进化进阶", "超进化进阶", 1, OperationType.超进化进阶, MakeGet(id, data.advance + 1));
                ret.costs.Add(tUp.costPrice);
            }
            data.advance++;
            pm.Update();
            UpdatePms(true);
            if (_team.helps.Contains(id))
            {
                UpdateHelpPokemonStats(true);
                UpdateFightValue(false);
            }
            else if (data.slot == 0) UpdateFightValue(false);
            OpLog("超进化进阶", JSON.Serialize(new { id = id }), JSON.Serialize(new { advance = data.advance }));
            ret.gets = new GetMailItemRet();
            // The reply carries the creature's info as it is after the advance.
            ret.gets.pokemons.Add(pm.Info);
            return ret;
        }

        /// <summary>
        /// Returns creature pmID to its starting state and gives back what went into it
        /// (GameTables.RebornPokemon); type 0 costs diamonds, type 1 gold, per star.
        /// </summary>
        public BuyShopItemRet RebornPokemon(int pmID, int type)
        {
            if (type != 0 && type != 1)
            {
                Log.Error("RebornPokemon:invalid type:{0}", type);
                return null;
            }
            PmInfo pm = GetElfById(pmID);
            if (pm == null)
            {
                Log.Error("RebornPokemon:no pm id:{0}", pmID);
                return null;
            }
            PetData data = pm.Data;
            table_宝可梦 tElf = GameTables.GetPmClassData(data.type);
            if (tElf == null) return null;
            table_宠物重生 tReborn = GameTables.GetPmReborn(tElf.quality);
            if (tReborn == null) return null;
            if (Ext.mart.matingPm.Contains(pmID))
            {
                Log.Debug("孵化场中的宝可梦不能重生！");
                return null;
            }
            // The cost grows with the star: with 50 per star, star 3 costs 150. At star 0 the cost
            // is 0, so both the check and the spend are skipped.
            Item cost = type == 0
                ? new Item((int)ItemType.Gem, GameTables.Constant.RebirthDiamondPerStar * data.star)
                : new Item((int)ItemType.Money, GameTables.Constant.RebirthGoldPerStar * data.star);
            if (cost.count > 0 && !CheckAnything(cost.type, cost.count))
            {
                Log.Warning("RebornPokemon:not enough:{0};{1}", cost.type, cost.count);
                return null;
            }
            int original;
            // The refund is worked out from the data before it is reset. original comes back from
            // GameTables and is used as the item in the spend log.
            List<Item> gets = GameTables.RebornPokemon(data, tElf, tReborn, out original, type);
            var ret = new BuyShopItemRet();
            ret.costs = new List<Item>();
            if (cost.count > 0)
            {
                SpendAnything(cost.type, cost.count, "宠物重生", "宠物重生", 1, OperationType.宠物重生, MakeGet(original, 1));
                ret.costs.Add(cost);
            }
            // The full record is saved as text before the reset, for the log.
            var old = JSON.Serialize(data);
            // Only these fields go back to their start; nature, IVs, type, slot and equipment keep
            // their values, and rebornCount records the rebirth.
            data.lv = GameTables.Constant.initPokemonLevel;
            data.exp = 0;
            data.star = 0;
            data.intimacy = 0;
            data.intimacyLv = 1;
            data.stage = 0;
            data.advance = 0;
            data.effort = new PokemonStats();
            data.rebornCount++;
            pm.Update();
            UpdatePms(true);
            ret.gets = new GetMailItemRet();
            GetReward(ref ret.gets, gets, "宠物重生");
            if (_team.helps.Contains(pmID))
            {
                UpdateHelpPokemonStats(true);
                UpdateFightValue(false);
            }
            else if (data.slot == 0) UpdateFightValue(false);
            OpLog("宠物重生", old, JSON.Serialize(new { type = type, pm = data }));
            return ret;
        }

        /// <summary>
        /// Gives up the creatures ids for ElfRecycleScale of what went into them (experience pool,
        /// gold, sprite coins, love items); null, and nothing done, when one can't be given up.
        /// </summary>
        public List<Item> CallbackPokemons(List<int> ids)
        {
            // Null, empty and duplicate ids are rejected before any creature is looked up.
            if (ids == null || ids.Count == 0 || ids.Distinct().Count() != ids.Count)
            {
                Log.Error("CallbackPokemons:invalid ids");
                return null;
            }
            var pms = new List<PmInfo>(ids.Count);
            // All creatures are checked first, so either every creature is given up or none is.
            for (int i = 0; i < ids.Count; i++)
            {
                PmInfo pm = GetElfById(ids[i]);
                if (pm == null || !CanConsumePet(pm) || Ext.mart.matingPm.Contains(pm.ID))
                {
                    Log.Warning("CallbackPokemons:pet can not be given up:{0}", ids[i]);
                    return null;
                }
                pms.Add(pm);
            }
            double scale = GameTables.Constant.ElfRecycleScale;
            table_道具 loveItem = GameTables.GetItemClassData(GameTables.Constant.ElfRecycleScaleLoveItem);
            var gets = new Dictionary<int, int>();
            // Counts below 1 are dropped, and entries of the same type are added together across
            // creatures.
            Action<int, int> add = (type, count) =>
            {
                if (count < 1) return;
                if (gets.ContainsKey(type)) gets[type] += count;
                else gets.Add(type, count);
            };
            for (int i = 0; i < pms.Count; i++)
            {
                PetData data = pms[i].Data;
                // Each share is scaled and then truncated; a value of 1000 at scale 0.5 gives 500.
                add((int)TID_ID分段表.经验池经验, (int)(GameTables.GetPmCallback(data, false) * scale));
                add((int)TID_ID分段表.金币, (int)(GameTables.GetPmCallback(data, true) * scale));
                add((int)TID_ID分段表.精灵币, (int)(GameTables.GetPmCallbackSpriteCoin(data.star) * scale));
                if (loveItem != null && loveItem.number1 > 0)
                    add(loveItem.id, (int)(GameTables.GetPmCallbackLoveExp(data) * scale) / loveItem.number1);
                // Each creature is removed only after its share has been read from its data.
                ConsumePet(pms[i], "召回");
            }
            var ret = gets.Select(e => new Item(e.Key, e.Value)).ToList();
            for (int i = 0; i < ret.Count; i++)
                AddAnything(ret[i].type, ret[i].count, "召回");
            // ConsumePet does not save the creature list, so it is saved here, once.
            UpdatePms(true);

            var progress = _questProgress;
            // The quest counters rise by the number of creatures given up, not by one.
            progress.dailyCallbackCount += pms.Count;
            progress.callbackCount += pms.Count;
            progress.wCallbackCount += pms.Count;
            UpdateQuestProgress(QuestCategory.Daily, false, true);
            UpdateQuestProgress(QuestCategory.Achieve, false, true);
            UpdateQuestProgress(QuestCategory.Wizard, false, true);
            UpdateQuestProgress(true);
            return ret;
        }

        /// <summary>
        /// Removes a creature that is given up, as the elf-center task does: its old carried items
        /// go back to the bag, its new carried items and its artifact lose their owner.
        /// </summary>
        private void ConsumePet(PmInfo pm, string reason)
        {
            PetData data = pm.Data;
            for (int j = 0; j < data.equip.Length; j++)
            {
                // Each non-empty old equipment slot returns one item to the bag.
                if (data.equip[j] != 0) AddBring(data.equip[j], 1, reason);
            }
            bool equipChanged = false;
            // Every new carried item held by this creature is released, and the list is saved only
            // when at least one changed.
            foreach (var e in _newEquips.Where(e => e.pet == data.id))
            {
                e.pet = 0;
                equipChanged = true;
            }
            if (data.artifact != 0)
            {
                // The team is saved only when the creature's artifact is actually found.
                var artifact = _team.artifacts.FirstOrDefault(a => a.id == data.artifact);
                if (artifact != null)
                {
                    artifact.equip = 0;
                    UpdateTeam(true);
                }
            }
            OpLog("消耗宝可梦", JSON.Serialize(new { name = reason, from = data.type, count = 1 }), JSON.Serialize(new { pm = data }));
            // The creature leaves _pms here, but the caller must call UpdatePms to save the
            // change.
            _pms.Remove(pm);
            if (equipChanged) UpdateNewEquips(true);
        }
        #endregion
    }
}
