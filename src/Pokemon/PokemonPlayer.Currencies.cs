/*
 * Keeps a player's currencies, stock and pets: experience and levels, VIP experience, exploration
 * power, the experience pool, arena and pet-arena scores, friend points, guild contribution,
 * items, carried goods, gems, money and new pets. Most values follow the same three-step pattern:
 * an Add method raises the value, a Check method compares a requested amount with the balance, and
 * a Spend method lowers it. After each change the owning Update method runs with true, and an
 * OpLog entry records the reason and the new balance. Spends of money, gems, arena score and a few
 * item types also write a ConsumeLog row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;

namespace Pokemon{
    public partial class PokemonPlayer : Game.Player {

        /// <summary>
        /// Grants idle experience for the seconds since ext.lastExp, at the rate of the player's
        /// current dungeon. Nothing is granted until at least calcPlayerExpPer seconds have passed.
        /// The time is capped at Timelimit minutes, and any time beyond the cap is lost, because
        /// lastExp still moves to the given time.
        /// </summary>
        public void CalcPlayerExp(DateTime time, bool notify, float scale = 1) {
            var ext = Ext;
            var offline = (int)(time - ext.lastExp).TotalSeconds;
            if (offline >= GameTables.Constant.calcPlayerExpPer) {
                var lvd = GameTables.GetTDungeons (ext.levelId);
                if (lvd != null) {
                    if (offline >= GameTables.Constant.Timelimit * 60) {
                        offline = GameTables.Constant.Timelimit * 60;
                    }
                    // Multiplication comes before the integer division by 60. For example, playExp
                    // 120 and 90 seconds give 120*90/60 = 180, and a scale of 0.5 then gives 90.
                    var exp = lvd.playExp * offline / 60;
                    exp = (int)(exp * scale);
                    // lastExp moves only when some experience is granted. An interval too short to
                    // yield one point is kept and adds up with the next call.
                    if (exp > 0) {
                        ext.lastExp = time;
                        // A scale below 1 selects the first log reason string, and any other scale
                        // selects the second.
                        AddPlayerExp (exp, scale < 1 ? "离线经验" : "挂机经验", notify);
                        UpdateExts (true);
                    }
                }
            }
        }

        /// <summary>
        /// Adds experience and levels the player up while the total reaches each level's
        /// requirement. It then refreshes the magic shop bracket, saves, logs, notifies and updates
        /// the ranking. A missing player, or a level whose row is missing or has ex &lt;= 0, grants
        /// nothing.
        /// </summary>
        public void AddPlayerExp(int exp, string reason, bool notify) {
            var pi = Info;
            if (pi == null) {
                return;
            }
            var lv = GameTables.GetTPlayerLv (pi.level);
            if (lv == null || lv.ex <= 0) {
                return;
            }
            pi.exp += exp;
            var levelUpCount = 0;
            var subexp = 0;
            if (pi.exp < 0) {
                pi.level++;
                levelUpCount++;
                pi.exp = 0;
            }
            // Each pass spends one level's requirement. For example, level 3 (ex 100) with exp 50
            // plus 180 gives 230: the player becomes level 4 with 130 left and subexp 100, and if
            // level 4 needs 200 the loop stops there.
            while (lv != null && pi.exp >= lv.ex && lv.ex > 0) {
                //升级
                pi.level ++;
                levelUpCount++;
                pi.exp -= lv.ex;
                subexp += lv.ex;
                lv = GameTables.GetTPlayerLv (pi.level);
                // Running off the level table clamps the level to GetMaxLv and stops, so leftover
                // experience stays in pi.exp.
                if (lv == null || lv.ex <= 0) {
                    pi.level = Math.Min (pi.level, GameTables.GetMaxLv ());
                    break;
                }
            }

            // This block runs on every call, with or without a level-up. It picks the magic shop
            // table entry with the largest key strictly below the level. freshCount stores that
            // key, so the shop is rebuilt only when the player enters a new bracket. For example,
            // with keys 10 and 20, level 20 still maps to 10 and level 21 maps to 20.
            if (Game.VeldaTec._MagicShopState) {
                var sd = Ext.MagicShopData;
                var q = from e in GameTables.TMagicShop where (pi.level > e.Key) select e;
                if (q.Count () > 0) {
                    var fn = q.OrderByDescending (e => e.Key).ToList () [0];
                    // A player with no shop data gets one built and sent to the client. The else
                    // branch rebuilds the item list in place when the bracket key differs.
                    if (sd == null) {
                        sd = new MysteryShopInfo ();
                        sd.freshCount = fn.Key;
                        sd.last = DateTime.Now;
                        sd.items = new List<MysteryShopItem> ();
                        for (var i = 0; i < fn.Value.Count; i++) {
                            var it = fn.Value [i];
                            var nsi = new MysteryShopItem ();
                            nsi.index = it.ID;
                            nsi.item = new Item (){ type = it.limit,count = it.limit};
                            sd.items.Add (nsi);
                        }
                        Ext.MagicShopData = sd;
                        IGameNotifyProxy.OnMagicShopInfo (Connection, sd);
                    } else {
                        if (sd.freshCount != fn.Key) {
                            sd.freshCount = fn.Key;
                            sd.last = DateTime.Now;
                            sd.items = new List<MysteryShopItem> ();
                            for (var i = 0; i < fn.Value.Count; i++) {
                                var it = fn.Value [i];
                                var nsi = new MysteryShopItem ();
                                nsi.index = it.ID;
                                nsi.item = new Item (){ type = it.limit, count = it.limit};
                                sd.items.Add (nsi);
                            }
                            IGameNotifyProxy.OnMagicShopInfo (Connection, sd);
                        }
                    }
                }
            }

            // The player info is saved even when no level was gained. The level-up log is written
            // only when at least one level was gained.
            UpdatePlayerInfo (true);
            if (levelUpCount > 0) {
                OpLog ("玩家升级", JSON.Serialize (new { reason=reason,getExp=exp,level=pi.level }), JSON.Serialize (new { exp=pi.exp, subexp=subexp, levelUp=levelUpCount }));
            }
            // Client messages and level quest updates need both an online connection and notify.
            // Offline grants still change the stored level silently.
            if (Online && notify) {
                if (levelUpCount > 0) {
                    UpdateQuestProgress (QuestCategory.level, false, true);
                    UpdateQuestProgress (QuestCategory.weekAccumulative, false, true);
                }
                IGameNotifyProxy.OnPlayerLevel (Connection, pi.level, pi.exp);
            }
            if (HasActivity(Key.sid, ActivityType.RankingList)) {
                //玩家基础信息 【玩家2位等级】【玩家最大四位数经验】
                var nv = (int)pi.exp | (pi.level << 24);
                PRankServer.SetRankValue (pi, RankType.playerinfo, nv);
            }
        }
        /// <summary>
        /// Raises VIP experience with no lower or upper bound and no level logic. The client is
        /// told only when notify is true.
        /// </summary>
        public void AddVipExp(int count, string reason, bool notify = true) {
            var pi = Info;
            if (pi == null) {
                return;
            }
            pi.vipExp += count;
            UpdatePlayerInfo (true);
            OpLog ("获得VIP经验", JSON.Serialize (new { reason=reason,id=10,count=count }), JSON.Serialize (new { count=pi.vipExp }));
            if (notify)
                IGameNotifyProxy.OnVipExp (Connection, pi.vipExp);
        }
        /// <summary>
        /// The exploration power balance lives in _mining. The recovery requirement and the limit
        /// are passed in so the mining data can apply them while adding.
        /// </summary>
        public void AddTansuoli(int count, string reason) {
            _mining.AddTansuoli (count, TansuoliRecoverNeed, TansuoliLimit);
            UpdateMining (true);
            OpLog ("获得探索力", JSON.Serialize (new { reason=reason,count=count }), JSON.Serialize (new { count=_mining.data.tansuoli }));
        }

        /// <summary>
        /// A count of zero or less is logged and rejected. Otherwise the answer comes from _mining,
        /// using the same recovery requirement and limit as the add and spend paths.
        /// </summary>
        public bool CheckTansuoli(int count) {
            if (count <= 0) {
                Log.Error ("CheckTansuoli:sid:{0},pid:{1},count:{2}", Key.sid, Key.pid, count);
                return false;
            }
            return _mining.CheckTansuoli (count, TansuoliRecoverNeed, TansuoliLimit);
        }

        /// <summary>
        /// Only the sign is checked here before delegating to _mining. A count of zero or less is
        /// logged and ignored.
        /// </summary>
        void SpendTansuoli(int count, string reason) {
            if (count <= 0) {
                Log.Error ("SpendTansuoli:sid:{0},pid:{1},count:{2},reason:{3}", Key.sid, Key.pid, count, reason);
                return;
            }
            _mining.SpendTansuoli (count, TansuoliRecoverNeed, TansuoliLimit);
            UpdateMining (true);
            OpLog ("消耗探索力", JSON.Serialize (new { reason=reason,count=count }), JSON.Serialize (new { count=_mining.data.tansuoli }));
        }

        /// <summary>
        /// Math.Max keeps a negative count from lowering the pool, and the result is capped at
        /// MaxPoolExp. For example, a pool of 900 with a cap of 1000 becomes 1000 after adding 300,
        /// and stays 900 after adding -50.
        /// </summary>
        public void AddPoolExp(int count, string reason) {
            var d = Ext;
            d.expPool = Math.Max (d.expPool, d.expPool + count);
            d.expPool = Math.Min (d.expPool, GameTables.Constant.MaxPoolExp);
            UpdateExts (true);
            OpLog ("获得经验池经验", JSON.Serialize (new { reason=reason,count=count }), JSON.Serialize (new { count=d.expPool }));
        }

        /// <summary>
        /// A count of zero passes whenever the pool is zero or more. Only negative counts are
        /// rejected.
        /// </summary>
        public bool CheckPoolExp(int count) {
            if (count < 0) {
                Log.Error ("CheckPoolExp:count:{0} should be gt 0", count);
                return false;
            }
            return Ext.expPool >= count;
        }

        /// <summary>
        /// A negative count throws. The pool is lowered without being compared to the requested
        /// amount, so CheckPoolExp is the matching balance test.
        /// </summary>
        public void SpendPoolExp(int count, string reason) {
            if (count < 0) {
                Log.Error ("SpendPoolExp:{0}:count {1} should gt 0", reason, count);
                throw new InvalidOperationException ();
            }
            var d = Ext;
            d.expPool -= count;
            UpdateExts (true);
            OpLog ("消耗经验池经验", JSON.Serialize (new { reason=reason,count=count }), JSON.Serialize (new { count=d.expPool }));
        }
        /// <summary>
        /// Splits the count between the arena score and the pet arena score by integer halving, so
        /// an odd count loses one point. For example, 5 gives 2 to each. The pet arena record is
        /// also written into PRankServer._petPvpInfos under the player's key.
        /// </summary>
        public void AddPvPScore(int count, string reason) {
            var pvp = PvPInfo ();
            var pvshLt = PetPvPInfo ();
            if (pvp == null || pvshLt == null) {
                Log.Error ("AddPvPScore:no pvp or petPvp info,{0}", reason);
                return;
            }
            //加积分 竞技数值分成
            pvp.score += count / 2;
            pvshLt.score += count / 2;
            UpdatePvPInfo (true);
            UpdatePetPvpInfo (true);
            PRankServer._petPvpInfos [(long)Key] = pvshLt;
            OpLog ("获得竞技场积分", JSON.Serialize (new { reason=reason, count = count }), JSON.Serialize (new { count = pvp.score}));
        }
        /// <summary>
        /// The balance here is the sum of both arena scores. A count of zero or less is rejected.
        /// </summary>
        public bool CheckPvPScore(int count) {
            if (count <= 0) {
                Log.Error ("CheckPvPScore:invalid count:{0}", count);
                return false;
            }
            var pvp = PvPInfo ();
            var pvshLt = PetPvPInfo ();
            if (pvp == null) {
                Log.Error ("CheckPvPScore:no pvp info");
                return false;
            }
            return pvp.score + pvshLt.score >= count;
        }
        /// <summary>
        /// Takes points from the arena score first and any remainder from the pet arena score. Both
        /// scores are then floored at zero. A negative count or missing info is logged and ignored.
        /// </summary>
        public void SpendPvPScore(int count, string reason, OperationType operation, string @get) {
            if (count < 0) {
                Log.Error ("SpendPvPScore:invalid count:{0},{1}", count, reason);
                return;
            }
            var pvp = PvPInfo ();
            var pvshLt = PetPvPInfo ();
            if (pvp == null || pvshLt == null) {
                Log.Error ("SpendPvPScore:no pvp info:{0},{1}", count, reason);
                return;
            }
            if (pvp.score >= count)
                pvp.score = pvp.score - count;
            else {
                // For example, an arena score of 30 and a pet score of 50 with a spend of 45 leave
                // 0 and 35. Only this branch refreshes the ranking server's pet arena entry.
                var pet = count - pvp.score;
                pvp.score = 0;
                pvshLt.score = pvshLt.score - pet;
                PRankServer._petPvpInfos [(long)Key] = pvshLt;
            }
            pvp.score = Math.Max (0, pvp.score);
            pvshLt.score = Math.Max (0, pvshLt.score);
            UpdatePvPInfo (true);
            UpdatePetPvpInfo (true);
            OpLog ("消费竞技场积分", JSON.Serialize (new { reason=reason, count = count }), JSON.Serialize (new { count = pvp.score }));
            ConsumeLog ((int)operation, (int)DiamondStatistical.ArenaScore, count, @get);
        }
        /// <summary>
        /// Friend points sit in _activityInfo. The add path applies no bound.
        /// </summary>
        public void AddFriendPoint(int count, string reason) {
            _activityInfo.friendPoint += count;
            UpdateFriendPoint (true);
            OpLog ("获得友情点", JSON.Serialize (new { reason=reason, count = count }), JSON.Serialize (new { count = _activityInfo.friendPoint}));
        }
        /// <summary>
        /// A count of zero or less is rejected.
        /// </summary>
        public bool CheckFriendPoint(int count) {
            if (count <= 0) {
                Log.Error ("CheckFriendPoint:invalid count:{0}", count);
                return false;
            }
            return _activityInfo.friendPoint >= count;
        }
        /// <summary>
        /// A negative count is logged and ignored, and zero is allowed. The balance is lowered
        /// without being compared to the amount, so CheckFriendPoint is the matching test.
        /// </summary>
        void SpendFriendPoint(int count, string reason) {
            if (count < 0) {
                Log.Error ("SpendFriendPoint:invalid count:{0},{1}", count, reason);
                return;
            }
            _activityInfo.friendPoint -= count;
            UpdateFriendPoint (true);
            OpLog ("消费友情点", JSON.Serialize (new { reason=reason, count = count }), JSON.Serialize (new { count = _activityInfo.friendPoint}));
        }
        /// <summary>
        /// Sprite coins are stored as an ordinary item. AddItem is called with logging off so that
        /// only this method's own log entry is written.
        /// </summary>
        public void AddSpriteCoin(int count, string reason) {
            var item = AddItem ((int)ItemType.SpriteCoin, count, reason, false);
            OpLog ("获得精灵币", JSON.Serialize (new { reason=reason, id=item.type,count = count }), JSON.Serialize (new { count = item.count }));
        }
        /// <summary>
        /// A count of zero or less, or no coin entry, returns false.
        /// </summary>
        public bool CheckSpriteCoin(int count) {
            if (count <= 0) {
                return false;
            }
            var ret = CheckItem((int)ItemType.SpriteCoin);
            if (ret == null)
                return false;
            return ret.count >= count;
           
        }
        /// <summary>
        /// Returns the coin entry. If none exists, it creates one with a count of zero and adds it
        /// to _items without calling UpdateItems.
        /// </summary>
        public Item CheckSpriteCoin() {
            var ret = CheckItem ((int)ItemType.SpriteCoin);
            if (ret == null) {
                ret = new Item ((int)ItemType.SpriteCoin, 0);
                _items.Add (ret);
            }
            return ret;
        }
        /// <summary>
        /// Goes through SpendItem, which throws when the player holds no coin entry and writes the
        /// ConsumeLog row for this item type.
        /// </summary>
        public void SpendSpriteCoin(int count, string reason, OperationType operation, string @get) {
            var item = SpendItem ((int)ItemType.SpriteCoin, count, reason, operation, @get, false);
            OpLog ("消费精灵币", JSON.Serialize (new { reason=reason, id=item.type,count = count }), JSON.Serialize (new { count = item.count }));
        }

        /// <summary>
        /// Raises three guild member counters by the same amount. The total, daily and maximum
        /// contribution all grow. With save false the member is changed in memory only, and the
        /// caller must save it later.
        /// </summary>
        public void AddGuildContribution(int count, string reason, bool save = true) {
            if (Guild == null) {
                Log.Error ("AddGuildContribution:no guild,reason:{0}", reason);
                return;
            }
            var member = Guild.GetMember ((long)Key);
            if (member == null) {
                Log.Error ("AddGuildContribution:no member,reason:{0}", reason);
                return;
            }
            member.info.contributionValue += count;
            member.info.dailyContributionValue += count;
            member.info.maxContributionValue += count;
            if (save)
                member.Save ();
            OpLog ("获得公会贡献值", JSON.Serialize (new { reason=reason, count = count }), JSON.Serialize (new { count = member.info.contributionValue }));
        }
        /// <summary>
        /// Needs a count above zero, a guild and a member entry for this player. Only the total
        /// contribution is compared.
        /// </summary>
        public bool CheckGuildContribution(int count) {
            if (count <= 0) {
                Log.Error ("CheckGuildContribution:count:{0}", count);
                return false;
            }
            if (Guild == null) {
                Log.Error ("CheckGuildContribution:no guild");
                return false;
            }
            var member = Guild.GetMember ((long)Key);
            if (member == null) {
                Log.Error ("CheckGuildContribution:no member");
                return false;
            }
            return member.info.contributionValue >= count;
        }
        /// <summary>
        /// A negative count returns without a log entry. Only the total contribution drops; the
        /// daily and maximum counters keep their values.
        /// </summary>
        public void SpendGuildContribution(int count, string reason, bool save = true) {
            if (count < 0) {
                return;
            }
            if (Guild == null) {
                Log.Error ("SpendGuildContribution:no guild,reason:{0}", reason);
                return;
            }
            var member = Guild.GetMember ((long)Key);
            if (member == null) {
                Log.Error ("SpendGuildContribution:no member,reason:{0}", reason);
                return;
            }
            member.info.contributionValue -= count;
            if (save)
                member.Save ();
            OpLog ("消费公会贡献值", JSON.Serialize (new { reason=reason, count = count }), JSON.Serialize (new { count = member.info.contributionValue }));
        }

        /// <summary>
        /// Merges by type, so each type has at most one entry created here. The list is created on
        /// first use. The returned entry is the shared one, so its count is the new total rather
        /// than the added amount.
        /// </summary>
        public Item AddItem(int type, int count, string reason, bool log = true) {
            if (_items == null)
                _items = new List<Item> ();
            var item = _items.FirstOrDefault (e => e.type == type);
            if (item == null) {
                item = new Item { type = type };
                _items.Add (item);
            }
            item.count += count;
            UpdateItems (true);
            if (log)
                OpLog ("获得道具", JSON.Serialize (new { reason=reason, id=item.type,count = count }), JSON.Serialize (new { count = item.count }));
            return item;
        }

        /// <summary>
        /// Adds each entry with logging off, then writes a single log entry with the requested
        /// items and the resulting entries.
        /// </summary>
        public void AddItems(List<Item> items, string reason) {
            var num = items.Count;
            var rets = new List<Item> (num);
            for (var i = 0; i < num; i++) {
                var ret = AddItem (items [i].type, items [i].count, reason, false);
                rets.Add (ret);
            }
            OpLog ("获得道具", JSON.Serialize (new { reason=reason, items=items }), JSON.Serialize (new { items=rets }));
        }

        /// <summary>
        /// A count of zero or less is logged and rejected. A missing type returns false.
        /// </summary>
        public bool CheckItem(int type, int count) {
            if (count <= 0) {
                Log.Error ("CheckItem:{0};{1}", type, count);
                return false;
            }
            var item = _items.FirstOrDefault (e => e.type == type);
            if (item == null)
                return false;
            return item.count >= count;
        }
        /// <summary>
        /// Same test as the type-and-count overload, taking the item's type and count. A null item
        /// or a count of zero or less is rejected.
        /// </summary>
        public bool CheckItem(Item item) {
            if (item == null) {
                Log.Warning ("CheckItem:null item");
                return false;
            }
            if (item.count <= 0) {
                Log.Error ("CheckItem:{0};{1}", item.type, item.count);
                return false;
            }
            var it = _items.FirstOrDefault (e => e.type == item.type);
            if (it == null)
                return false;
            return it.count >= item.count;
        }

        /// <summary>
        /// Returns the entry for the type, or null when none is held.
        /// </summary>
        public Item CheckItem(int type) {
            return _items.FirstOrDefault (e => e.type == type);
        }

        /// <summary>
        /// A null list fails and an empty list passes. Otherwise every entry must pass CheckItem,
        /// and the check stops at the first failure.
        /// </summary>
        public bool CheckItems(List<Item> items) {
            if (items == null) {
                return false;
            }
            var num = items.Count;
            if (num == 0) {
                return true;
            }
            for (var i = 0; i < num; i++) {
                if (!CheckItem (items [i])) {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Throws on a negative count or when the type is not held. The count is subtracted from
        /// the stored entry, which is removed from the list only when it reaches exactly zero.
        /// </summary>
        public Item SpendItem(int type, int count, string reason, OperationType operation, string @get, bool log = true) {
            if (count < 0) {
                Log.Error ("SpendItem:{0}:{1};{2}", reason, type, count);
                throw new InvalidOperationException ();
            }
            var item = _items.FirstOrDefault (e => e.type == type);
            if (item == null) {
                Log.Error ("SpendItem:have none,{0}:{1};{2}", reason, type, count);
                throw new InvalidOperationException ();
            }
            item.count -= count;
            if (item.count == 0)
                _items.Remove (item);
            UpdateItems (true);
            // The returned entry keeps its remaining count even after removal, so the log and the
            // caller can read it.
            if (log) {
                OpLog ("消费道具", JSON.Serialize (new { reason=reason, id=item.type,count = count }), JSON.Serialize (new { count = item.count }));
            }
            // Only sprite coins and the two listed type ids also get a ConsumeLog row.
            switch (type) {
            case (int)ItemType.SpriteCoin:
            case 19001:
            case 19003:
                ConsumeLog ((int)operation, type, count, @get);
                break;
            }
            return item;
        }
        /// <summary>
        /// Uses the item's own count as the amount to spend.
        /// </summary>
        public Item SpendItem(Item item, string reason, OperationType operation, string @get, bool log = true) {
            return SpendItem (item.type, item.count, reason, operation, @get, log);
        }

        /// <summary>
        /// Spends each entry in order with logging off, then writes one summary log entry. A throw
        /// partway through leaves earlier entries already deducted and skips the summary.
        /// </summary>
        public void SpendItems(List<Item> items, string reason, OperationType operation, string @get) {
            var num = items.Count;
            var rets = new List<Item> (num);
            for (var i = 0; i < num; i++) {
                var ret = SpendItem (items [i].type, items [i].count, reason, operation, @get, false);
                rets.Add (ret);
            }
            OpLog ("消费道具", JSON.Serialize (new { reason=reason, items=items }), JSON.Serialize (new { items=rets }));
        }

        /// <summary>
        /// Works like AddItem but on the carried-goods list _equips, which is created on first use.
        /// The merge is by type.
        /// </summary>
        public void AddBring(int type, int count, string reason) {
            if (_equips == null) {
                _equips = new List<Item> ();
            }
            var item = _equips.FirstOrDefault (e => e.type == type);
            if (item == null) {
                item = new Item { type = type };
                _equips.Add (item);
            }
            item.count += count;
            UpdateEquips (true);
            OpLog ("获得携带品", JSON.Serialize (new { reason=reason,id=item.type,count=count }), JSON.Serialize (new { count=item.count }));
        }
        /// <summary>
        /// A count of zero or less is logged and rejected. A missing type returns false.
        /// </summary>
        public bool CheckBring(int type, int count) {
            if (count <= 0) {
                Log.Error ("CheckBring:{0};{1}", type, count);
                return false;
            }
            var item = _equips.FirstOrDefault (e => e.type == type);
            if (item == null)
                return false;
            return item.count >= count;
        }

        /// <summary>
        /// Returns the carried entry for the type, or null when none is held.
        /// </summary>
        public Item CheckBring(int type) {
            return _equips.FirstOrDefault (e => e.type == type);
        }

        /// <summary>
        /// Throws on a negative count or a missing type. The entry is removed when its count
        /// reaches exactly zero.
        /// </summary>
        public void SpendBring(int type, int count, string reason) {
            if (count < 0) {
                Log.Error ("SpendBring:{0}:{1};{2}", reason, type, count);
                throw new InvalidOperationException ();
            }
            var item = _equips.FirstOrDefault (e => e.type == type);
            if (item == null) {
                Log.Error ("SpendBring:have none,{0}:{1};{2}", reason, type, count);
                throw new InvalidOperationException ();
            }
            item.count -= count;
            if (item.count == 0)
                _equips.Remove (item);
            UpdateEquips (true);
            OpLog ("消耗携带品", JSON.Serialize (new { reason=reason,id=item.type,count=count }), JSON.Serialize (new { count=item.count }));
        }

        /// <summary>
        /// Gems are stored on the player info. The add path applies no bound.
        /// </summary>
        public void AddGem(int count, string reason) {
            Info.gem += count;
            UpdatePlayerInfo (true);
            OpLog ("获得钻石", JSON.Serialize (new { reason=reason,count=count }), JSON.Serialize (new { count=Info.gem }));
        }

        /// <summary>
        /// A count of zero or less is rejected.
        /// </summary>
        public bool CheckGem(int count) {
            if (count <= 0) {
                return false;
            }
            return Info.gem >= count;
        }

        /// <summary>
        /// A negative count throws ArgumentException, and zero is allowed. After the balance test
        /// the order is: save, update spend activities, OpLog, then ConsumeLog.
        /// </summary>
        public void SpendGem(int count, string reason, string itemId, int itemCount, OperationType operation, string @get) {
            if (count < 0) {
                Log.Error ("SpendGem:minus count:{0}", count);
                throw new ArgumentException ("minus count", "count");
            }
       
            // An overspend leaves the balance as it is and fails like a minus count.
            if (Info.gem < count) {
                Log.Warning ("消耗数量错误");
                throw new InvalidOperationException ("not enough gem");
            }
            Info.gem -= count;
            UpdatePlayerInfo (true);
            GemSpendActivity (count);
            OpLog ("消费钻石", JSON.Serialize (new { reason=reason, spend=count, id=itemId, count=itemCount }), JSON.Serialize (new { count = Info.gem }));
            ConsumeLog ((int)operation, (int)DiamondStatistical.Diamond, count, @get);
        }

        #region 钻石活动
        /// <summary>
        /// Gems the spend activity.
        /// 花钻活动
        /// </summary>
        /// <param name="count">Count.</param>
        void GemSpendActivity(int count) {
            // Each gem-spend activity that is running for this server adds the count to its own
            // counter. needUp makes one save and one client message cover all of them.
            var ai = _activityInfo.eventInfo;
            var needUp = false;
            if (HasActivity (Key.sid, ActivityType.ExpendDiamonds)) {
                ai.diamondSpend.spent += count;
                needUp = true;
            }
            if (HasActivity (Key.sid, ActivityType.DailyDiamondExpend)) {
                ai.dailyDiamondSpend.spend += count;
                needUp = true;
            }
            if (HasActivity (Key.sid, ActivityType.消费活动)) {
                ai.consumption.amount += count;
                needUp = true;
                PRankServer.SetRankValue (Info, RankType.activity_consume, ai.consumption.amount);
            }
            if (HasActivity (Key.sid, ActivityType.元旦元宵活动)) {
                UpdateYuandanRewardProgress (YuandanRewardQuestType.消费达人, count, false);
                needUp = true;
            }
            if (HasActivity(Key.sid,ActivityType.SevenDayCompetition)){
                // The seven-day competition counts gems only while its day field is 1, and then
                // pushes the total to the ranking.
                if (ai.sevendayCompetition.day == 1) {
                    ai.sevendayCompetition.gem += count;
                    needUp = true;
                    PRankServer.SetRankValue (Info, RankType.sevenday_consume, ai.sevendayCompetition.gem);
                }
            }
            if (needUp) {
                UpdateEventInfo (true);
                IGameNotifyProxy.OnActivityInfo (base.Connection, _activityInfo);
            }
        }
        #endregion

        /// <summary>
        /// Money is stored on the player info. The add path applies no bound.
        /// </summary>
        public void AddMoney(int count, string reason) {
            Info.money += count;
            UpdatePlayerInfo (true);
            OpLog ("获得金币", JSON.Serialize (new { reason=reason,count=count }), JSON.Serialize (new { count=Info.money }));
        }
        /// <summary>
        /// A count of zero or less is rejected.
        /// </summary>
        public bool CheckMoney(int count) {
            if (count <= 0) {
                return false;
            }
            return Info.money >= count;
        }

        /// <summary>
        /// Unlike SpendGem, a count of zero also throws. The balance is lowered without being
        /// compared to the count, so CheckMoney is the matching test.
        /// </summary>
        public void SpendMoney(int count, string reason, OperationType operation, string @get) {
            if (count <= 0) {
                Log.Error ("SpendGold:minus count:{0}", count);
                throw new ArgumentException ("minus count", "count");
            }
       
            Info.money -= count;
            UpdatePlayerInfo (true);
            MoneySpendActivity (count);
            OpLog ("消费金币", JSON.Serialize (new { reason=reason,count=count }), JSON.Serialize (new { count=Info.money }));
            ConsumeLog ((int)operation, (int)DiamondStatistical.Money, count, @get);
        }

        #region 金币消费活动
        /// <summary>
        /// Moneys the spend activity.
        /// 高手捕捉消钱
        /// </summary>
        /// <param name="count">Count.</param>
        void MoneySpendActivity(int count) {
        }
        #endregion

        /// <summary>
        /// Only money and gem prices are known here. Any other type is logged and reported as
        /// unaffordable.
        /// </summary>
        public bool CheckPrice(Item price) {
            if (price == null)
                return false;
            if (price.type == (int)ItemType.Money) {
                return CheckMoney (price.count);
            }else if (price.type == (int)ItemType.Gem) {
                return CheckGem (price.count);
            }else {
                Log.Error ("CheckPrice:未知price类型:{0};{1}", price.type, price.count);
                return false;
            }
        }
        /// <summary>
        /// Routes a price to SpendMoney or SpendGem. A null price or an unknown type throws, and so
        /// do the checks inside those methods.
        /// </summary>
        public void SpendPrice(Item price, string reason, string itemId, int itemCount, OperationType operation, string @get) {
            if (price == null) {
                Log.Error ("SpendPrice:{0}:null price", reason);
                throw new InvalidOperationException ();
            }
            if (price.type == (int)ItemType.Money) {
                SpendMoney (price.count, reason, operation, @get);
            }else if (price.type == (int)ItemType.Gem) {
                SpendGem (price.count, reason, itemId, itemCount, operation, @get);
            }else {
                Log.Error ("SpendPrice:{0}未知price,{1};{2}", reason, price.type, price.count);
                throw new InvalidOperationException ();
            }
        }


        /// <summary>
        /// Records a pet type in the permanent collection and in the daily and weekly collection
        /// sets. Each set is updated only on the first sighting of the type.
        /// </summary>
        public void GetNewPet(int type) {
            if (!_activityInfo.collections.Contains (type)) {
                //图鉴
                _activityInfo.collections.Add (type);
                UpdateCollections (true);
                UpdateQuestProgress (QuestCategory.pocketmonsterCount, false, true);
            }


            // thn makes one save of quest progress cover both the daily and weekly additions.
            var thn = false;
            var qp = _questProgress;
            if (!qp.dailyCollections.Contains (type)) {
                qp.dailyCollections.Add (type);
                thn = true;
                UpdateQuestProgress (QuestCategory.daily, false, true);
            }
            if (!qp.wCollections.Contains (type)) {
                qp.wCollections.Add (type);
                thn = true;
                UpdateQuestProgress (QuestCategory.weekly, false, true);
            }
            if (thn)
                UpdateQuestProgress (true);
        }

        /// <summary>
        /// Builds a new pet from its class data and returns null for an unknown type. With get
        /// false the pet is built but not stored, counted or logged.
        /// </summary>
        public PmInfo AddPet(int type, int seed = 0, string reason = "", bool createRole = false, bool get = true, int getWay = 0, PokemonStats iv = null, int gender = -1) {
            var tPet = GameTables.GetPmClassData (type);
            if (tPet == null) {
                return null;
            }
            // A seed of zero uses the shared random source. Any other seed gives a repeatable
            // Random, so the same seed yields the same IVs, nature and gender.
            var rd = seed == 0 ? rand : new Random (seed);
            var p = new PmInfo () { Data = new PetData (), Info = new PmInfoData () };
            p.Type = tPet;
            var d = p.Data;
            d.id = GetPetId ();
            d.slot = GetPetSlot ();
            d.type = type;
            d.lv = GameTables.Constant.initPokemonLevel;
            d.intimacyLv = 1;

            if (iv == null)
                GameTables.InitPmIv (ref d.iv, rd);
            else
                d.iv = iv;

            // Takes class skills with a nonzero type whose count does not exceed the starting
            // level, and copies them in order into the first slots of d.skills.
            var skills = tPet.parsedSkill.Where (e => (e.type != 0 && !(e.count > d.lv))).ToList ();
            for (int i = 0, j = skills.Count; i < j; i++)
                d.skills [i] = skills [i].type;
            d.nature = GameTables.GetRandomNature (rd);
            // Only 0 or 1 is taken as an explicit gender. Any other value, including the default
            // -1, gets an even random choice.
            if (gender >= 0 && gender < 2)
                d.gender = gender;
            else
                d.gender = ((rd.Next (100) < 50) ? (byte)Gender.male : (byte)Gender.female);
            p.Data.ballId = getWay;
            p.Update (null);
            if (_pms == null) {
                _pms = new List<PmInfo> ();
            }
            var pms = _pms;
            if (get) {
                pms.Add (p);
                // elfNums is indexed by quality minus one, so quality must start at 1.
                Ext.elfNums [tPet.quality - 1]++;

                GetHighQualityPet (SystemNoticeType.PetGet,  tPet.id, tPet, ((Game.PlayerBaseInfo)Info).name, tPet.name);

                // Regular pets update collections, titles, saved data and, during the team beast
                // week, the beast counters for the pet's quality. Pets from role creation skip all
                // of that.
                if (!createRole) {
                    GetNewPet (type);
                    CheckNewTitle (TitleType.Collections, true);
                    UpdateExts (true);
                    UpdatePms (true);
                    //更新精英赏金任务进度
                    BeastTaskInfo binfo = Game.BeastTask.GetBeastTaskInfo (Key.sid);
                    if (binfo.taskWeek == (byte)eTaskWeek.TEAM_BEAST_WEEK) {
                        switch (GameTables.GetPmClassData (p.Data.type).quality) {
                        case (int)eColor.BLUE:
                            _beastQuestProgress.bBlueCount++;
                            UpdateBeastProgress ((byte)QuestCategory.BeastActivityFix, (byte)TongyongShangjin.LANSESHOUHUO);
                            break;
                        case (int)eColor.PURPLE:
                            _beastQuestProgress.bPurpleCount++;
                            UpdateBeastProgress ((byte)QuestCategory.BeastActivityFix, (byte)TongyongShangjin.ZISESHOUHUO);
                            break;
                        case (int)eColor.ORANGE:
                            _beastQuestProgress.bOrangeCount++;
                            UpdateBeastProgress ((byte)QuestCategory.BeastActivityFix, (byte)TongyongShangjin.GUANGHUANGSHOUHUO);
                            break;
                        case (int)eColor.RED:
                            _beastQuestProgress.bRedCount += 1;
                            UpdateBeastProgress ((byte)QuestCategory.BeastActivityFix, (byte)TongyongShangjin.HONGMINGSHOUHUO);
                            break;
                        // The ROLE quality counts toward the same red counter and progress id as
                        // RED.
                        case (int)eColor.ROLE:
                            _beastQuestProgress.bRedCount += 1;
                            UpdateBeastProgress ((byte)QuestCategory.BeastActivityFix, (byte)TongyongShangjin.HONGMINGSHOUHUO);
                            break;
                        }
                        UpdateBeastQuestProgress (true);
                    }
                } else {
                    // Role creation with one of the three starter types records which starter was
                    // chosen and sets the starting map. Any other type leaves both unchanged.
                    if (type == 1001) {
                        Ext.firstPokemon = 1;
                        Ext.mapId = (int)SceneId.RookieMap;
                    }else if (type == 1004) {
                        Ext.firstPokemon = 2;
                        Ext.mapId = (int)SceneId.KrabbyMap;
                    }else if (type == 1007) {
                        Ext.firstPokemon = 3;
                        Ext.mapId = (int)SceneId.SandshrewMap;
                    }
                }
                // The logged index is the new list length, and the data comes from the pet just
                // appended.
                OpLog ("获得宝可梦", JSON.Serialize (new { reason=reason, id=type,count=1 }), JSON.Serialize (new { index=pms.Count,info=pms[pms.Count-1].Data }));
            }
            return p;
        }

        /// <summary>
        /// Ids are one more than the largest held id, starting at 1 for an empty list. An id below
        /// the maximum freed by a removed pet is not reused.
        /// </summary>
        public int GetPetId() {
            var pokemon = _pms;
            if (pokemon.Count == 0) {
                return 1;
            }
            var u = pokemon.Max (pet => pet.Data.id) + 1;
            return u;
        }
    }
}
