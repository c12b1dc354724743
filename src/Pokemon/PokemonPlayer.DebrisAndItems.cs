using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;
using Game;
using PokemonBackend;
using System.Threading.Tasks;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        /// <summary>
        /// Trades the row's fixed FDebris, plus a price, for the target debris at position index in
        /// parsedTDebris. Every rejection logs a warning and returns null before any state changes.
        /// </summary>
        public BuyShopItemRet SwapDebris(int id, int index)
        {
            var cVip = VipBenifit;
            var ext = Ext;
            // The daily count is capped by VIP level, e.g. DebrisSwap 3 with debrisSwap already 3
            // is rejected.
            if (ext.debrisSwap >= cVip.DebrisSwap)
            {
                Log.Warning("SwapDebris:sid:{0},pid:{1},daily swap count limit:{2}/{3}", Key.sid, Key.pid, ext.debrisSwap, cVip.DebrisSwap);
                return null;
            }

            var cDebrisSwap = GameTables.GetTDebrisSwap(id);
            if (cDebrisSwap == null)
            {
                Log.Warning("SwapDebris:sid:{0},pid:{1},invalid id:{2}", Key.sid, Key.pid, id);
                return null;
            }
            // index must address parsedTDebris, so with 4 entries only 0 to 3 pass.
            if (index < 0 || index >= cDebrisSwap.parsedTDebris.Count)
            {
                Log.Warning("SwapDebris:sid:{0},pid:{1},invalid index:{2},id:{3}", Key.sid, Key.pid, index, id);
                return null;
            }

            var ret = cDebrisSwap.parsedTDebris[index];
            if (!CheckAnything(cDebrisSwap.FDebris, cDebrisSwap.FDebrisCount))
            {
                Log.Warning("SwapDebris:sid:{0},pid:{1}, not enough debris:{2},{3}", Key.sid, Key.pid, cDebrisSwap.FDebris, cDebrisSwap.FDebrisCount);
                return null;
            }
            if (!CheckAnything(cDebrisSwap.parsedPrice.type, cDebrisSwap.parsedPrice.count))
            {
                Log.Warning("SwapDebris:sid:{0},pid:{1}, not enough price:{2},{3}", Key.sid, Key.pid, cDebrisSwap.parsedPrice.type, cDebrisSwap.parsedPrice.count);
                return null;
            }

            // The counter is bumped and saved before spending, because both holdings checks have
            // already passed.
            ext.debrisSwap++;
            UpdateExts(true);

            // MakeGet(ret) records what the spend bought in the spend log.
            SpendAnything(cDebrisSwap.FDebris, cDebrisSwap.FDebrisCount, "碎片互换", ret.type.ToString(), ret.count, OperationType.碎片互换, MakeGet(ret));
            SpendAnything(cDebrisSwap.parsedPrice.type, cDebrisSwap.parsedPrice.count, "碎片互换", ret.type.ToString(), ret.count, OperationType.碎片互换, MakeGet(ret));

            // costs lists the debris and the price in the same order they were spent.
            List<Item> costs = new List<Item>();
            costs.Add(new Item(cDebrisSwap.FDebris, cDebrisSwap.FDebrisCount));
            costs.Add(new Item(cDebrisSwap.parsedPrice.type, cDebrisSwap.parsedPrice.count));

            var gets = new GetMailItemRet();
            GetReward(ref gets, ret, "碎片互换");

            BuyShopItemRet buyItemRet = new BuyShopItemRet();
            buyItemRet.costs = costs;
            buyItemRet.gets = gets;
            return buyItemRet;        

        }

        /// <summary>
        /// Converts universal debris into the debris keyed by fDebris, with no daily limit. count
        /// scales both sides, e.g. parsedFDebrisCount.count 5, TDebrisCount 1 and count 3 spend 15
        /// and add 3.
        /// </summary>
        public BuyShopItemRet OmnipotentSwapDebris(int fDebris, int count = 1)
        {
            // A count of 0 or below is treated as one exchange.
            count = Math.Max(1, count);

            var cItem = GameTables.GetTOmnipotentDebris(fDebris);
            if (cItem == null) { return null; }
            var item1 = new Item(cItem.parsedFDebrisCount.type, cItem.parsedFDebrisCount.count * count);
            if (!CheckItem(item1.type, item1.count)) { return null; }
            var item2 = new Item(cItem.Fdebris, cItem.TDebrisCount * count);
            SpendItem(item1.type, item1.count, "万能碎片兑换", OperationType.万能碎片兑换, MakeGet(item2), true);
            AddItem(item2.type, item2.count, "万能碎片兑换", true);
            var r = new BuyShopItemRet();
            r.costs = new List<Item>();
            r.costs.Add(item1);
            r.gets = new GetMailItemRet();
            r.gets.items.Add(item2);
            return r;
        }

        public BuyShopItemRet SwapDebrisToPet(int pet)
        {
            // The id comparison below treats a returned elf whose id differs from pet as
            // nonexistent.
            var tPet = GameTables.GetTElf(pet, rand);

            //不存在的精灵
            if (tPet.id != pet) return null;
            //不可兑换的精灵
            if (tPet.parsedDebrisNeed == null) return null;

            var needItem1 = new Item(tPet.parsedDebrisNeed.type, tPet.parsedDebrisNeed.count);
            var costGold = tPet.CostMoney;
            // Gold appears in costs as item type 1, the same convention EndEngageWith uses for
            // plunder gold.
            var costItem1 = new Item(1, costGold);

            // Both gold and debris are checked before either is spent, so a shortfall leaves the
            // player's holdings untouched.
            if (!CheckMoney(costGold))
                return null;
            if (!CheckItem(needItem1.type, needItem1.count))
                return null;

            SpendMoney(costGold, "碎片兑换", OperationType.碎片兑换, MakeGet(pet, 1));
            SpendItem(needItem1.type, needItem1.count, "碎片兑换", OperationType.碎片兑换, MakeGet(pet, 1), true);
            var added = AddPet(pet, 0, "碎片兑换");
            BuyShopItemRet buyItemRet = new BuyShopItemRet();
            buyItemRet.costs = new List<Item>();
            buyItemRet.costs.Add(needItem1);
            buyItemRet.costs.Add(costItem1);
            buyItemRet.gets = new GetMailItemRet();
            buyItemRet.gets.pokemons.Add(added.Info);
            // The compose counter feeds the accumulation quest category first, and then the
            // general quest refresh runs.
            _questProgress.composeCount++;
            UpdateQuestProgress(QuestCategory.积累任务);
            UpdateQuestProgress();
            return buyItemRet;
        }
        /// <summary>
        /// Converts items into sweetItemId at each type's getItem rate. The whole request fails if
        /// any item is missing, unconfigured or has a non-positive total.
        /// </summary>
        public BuyShopItemRet RecoverPlayerItem(List<Item> items)
        {
            if (items == null || items.Count == 0) return null;
            // Entries of the same type are merged, e.g. [(5,2),(5,3),(7,1)] becomes [(5,5),(7,1)].
            items = items.GroupBy(e => e.type).Select(g => new Item(g.Key, g.Sum(e => e.count))).ToList();
            // The check runs on the merged sums, so (5,-1) with (5,3) becomes (5,2) and passes.
            if (items.Count(e => e.count <= 0) != 0) return null;

            Item ret = new Item(GameTables.Constant.sweetItemId, 0);// 回合获得甜甜恶魔手环
            for (int i = 0, iEnd = items.Count; i < iEnd; i++)
            {
                var item = items[i];
                // All items are checked in this loop before SpendItems runs, so a failure spends
                // nothing.
                if (!CheckItem(item.type, item.count)) return null;

                var cItem = GameTables.GetTPlayerItemReExp(item.type);
                if (cItem == null) return null;

                // e.g. 5 of a type with getItem 10 plus 1 of a type with getItem 20 gives 70.
                ret.count += item.count * cItem.getItem;
            }

            SpendItems(items, "道具回收经验", OperationType.道具回收经验, MakeGet(ret));

            var gets = new GetMailItemRet();
            GetReward(ref gets, ret, "道具回收经验");

            BuyShopItemRet buyItemRet = new BuyShopItemRet();
            buyItemRet.costs = items;
            buyItemRet.gets = gets;
            return buyItemRet;   
        }

        /// <summary>
        /// id names a row of the recover table, and typeLv.id stores the current row. Leveling
        /// walks the nextId chain. With useItem true the player pays sweet items; otherwise gems
        /// are paid under a daily limit.
        /// </summary>
        public UpgradePetTypeAttributeLvRet UpgradePetTypeAttributeLv(int id, bool useItem)
        {
            int exp = 0;
            Item costs = null;

            var cReItem = GameTables.GetTPlayerItemRecover(id);
            if (cReItem == null)
            {
                return null;
            } // 指定等级的类型属性进阶项不存在

            // nextId 0 marks the top row, where no further upgrade exists.
            if (cReItem.nextId == 0)
            {
                //已达到最高等级
                return null;
            }

            var st = _team;
            // Entries are matched by their current row id, so only an entry whose id equals the
            // passed id is found.
            var typeLv = st.petTypeAttributeLvs.FirstOrDefault(e => e.id == id);
            // A new entry is allowed only from a level-0 row. It is added before the payment
            // checks below, so a later null return leaves it in the in-memory list with exp 0.
            if (typeLv == null)
            {
                //没有消耗道具经验 并且强化属性不是从0开始
                if (cReItem.level != 0)
                {
                    return null;
                }

                typeLv = new PetTypeAttributeLv() { id = id, exp = 0 };
                st.petTypeAttributeLvs.Add(typeLv);
            }

            if (useItem)
            {
                var cUseItem = CheckItem(GameTables.Constant.sweetItemId);
                if (cUseItem == null || cUseItem.count < 1)
                {
                    return null;
                }

                // Exp gained equals the items spent, capped at the row's upItems, e.g. holding 30
                // with upItems 50 spends 30.
                exp = Math.Min(cUseItem.count, cReItem.upItems);
                costs = new Item(GameTables.Constant.sweetItemId, exp);
                if (!CheckItem(costs.type, costs.count)) return null;
            }
            else
            {
                var ext = Ext;
                if (ext.itemReCount >= GameTables.Constant.PlayItemRecoCount)
                {
                    return null;
                }

                
                exp = GameTables.Constant.PlayItemRecoCostExp;
                // Item type 2 is the gem currency that CheckGem validates.
                costs = new Item(2, GameTables.Constant.PlayItemRecoCost);
                if (!CheckGem(costs.count))
                {
                    return null;
                }

                // The daily gem counter is bumped and saved before the exp is applied.
                ext.itemReCount++;
                UpdateExts(true);
            }

            int addLv = 0;
            typeLv.exp += exp;
            // Worked example: upItems 50 and exp 40+30=70 leaves exp 20, moves id to nextId and
            // sets addLv 1. It repeats while the next row's upItems is at most 20.
            while (typeLv.exp > 0 && cReItem.upItems <= typeLv.exp)
            {
                typeLv.exp -= cReItem.upItems;
                typeLv.id = cReItem.nextId;
                addLv++;

                cReItem = GameTables.GetTPlayerItemRecover(cReItem.nextId);
                // The loop stops on a missing row, on the top row, or when nextId does not exceed
                // the current id, so the chain must strictly rise.
                if (cReItem == null || cReItem.nextId == 0 || cReItem.nextId <= typeLv.id)
                {
                    break;
                }
            }

            // Payment happens after leveling, and MakeGet logs the resulting row id.
            SpendAnything(costs.type, costs.count, "系属性升级", "系属性升级", 1, OperationType.系属性升级, MakeGet(typeLv.id, 1));

            UpdateTeam(true);

            var ret = new UpgradePetTypeAttributeLvRet();
            ret.costs = new List<Item>();
            ret.costs.Add(costs);
            ret.petTypeAttributeLv = typeLv;

            // Fight value is recomputed only when at least one level was gained.
            if (addLv != 0)
            {
                UpdateFightValue(true);
            }
            return ret;
        }

        /// <summary>
        /// Exchanges universal bells one-for-one into an EvolveStone item, plus a fee. The daily
        /// total is capped by VIP, e.g. universalBell 8, count 3 and Universal 10 are rejected.
        /// </summary>
        public BuyShopItemRet ChangeUniversalBell(int target, int count)
        {
            if (Enum.IsDefined(typeof(EvolveStone), target) == false)
            { return null; }
            var vipBenifit = VipBenifit;
            var ext = Ext;
            if (count < 1 ||
                ext.universalBell + count > vipBenifit.Universal)
            {
                return null;
            }

            // Universal1 is copied so that multiplying does not change the constant, e.g. count 20
            // with 3 bells costs 60. Exactly 10 bells use the Universal10 package price as is.
            var cost1 = new Item(GameTables.Constant.Universal1.type, GameTables.Constant.Universal1.count);
            if (count == 10)
            {
                cost1 = GameTables.Constant.Universal10;
            }
            else if (count != 1) { cost1.count *= count; }

            // This covers an unset Universal10 package.
            if (cost1 == null) return null;
            if (!CheckAnything(cost1.type, cost1.count)) return null;
            if (!CheckItem(GameTables.Constant.UniversalBellId, count)) return null;

            var getStr = MakeGet(target, count);
            SpendAnything(cost1.type, cost1.count, "万能铃铛兑换", GameTables.Constant.UniversalBellId.ToString(), count, OperationType.万能铃铛兑换, getStr);
            SpendItem(GameTables.Constant.UniversalBellId, count, "万能铃铛兑换", OperationType.万能铃铛兑换, getStr, true);
            AddItem(target, count, "万能铃铛兑换", true);
            ext.universalBell += count;
            UpdateExts(true);

            List<Item> costs = new List<Item>();
            costs.Add(cost1);
            costs.Add(new Item(GameTables.Constant.UniversalBellId, count));

            var buyItemRet = new BuyShopItemRet();
            buyItemRet.costs = costs;
            GetMailItemRet gets = new GetMailItemRet();
            gets.items.Add(new Item(target, count));
            buyItemRet.gets = gets;
            return buyItemRet;
        }

        #region 数据请求模块
        /// <summary>
        /// This is the JSON shape stored under the PLUNDER key of player data. attacked holds
        /// per-rival win counts, and enemy holds the attackers recorded against this player, capped
        /// by MeetPVPLootedCount.
        /// </summary>
        public class PlunderInfo
        {
            public List<Plunder> Records = new List<Plunder>();
            public List<Rival> Rivals = new List<Rival>();
            public List<AssistInfo> attacked = new List<AssistInfo>();
            public List<PlayerKey> enemy = new List<PlayerKey>();
        }

        public static List<Backend.MuteWordData> _muteWords = new List<Backend.MuteWordData>();
        /// <summary>
        /// The set also includes the full-width space.
        /// </summary>
        private static char[] _invalidChars = new char[] { ';', ',', '\r', '\n', '\t', '#', '\"', '\'', ' ', '　' };
        /// <summary>
        /// Returns false for null or empty. Otherwise it logs the first offending character and its
        /// position.
        /// </summary>
        public static bool HasInvalidChars(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            int i = name.IndexOfAny(_invalidChars);
            if (i >= 0)
            {
                Log.Info("'{0}'在{1}里有无效字符:'{2}'", name, i, name[i]);
                return true;
            }
            return false;
        }

        public static Dictionary<long, BanData> _playerBans = new Dictionary<long, BanData>();
        public static Dictionary<long, BanData> _playerMutes = new Dictionary<long, BanData>();
        #endregion

        /// <summary>
        /// One shared generator, seeded from the tick count, serves elf lookups and loot rolls.
        /// </summary>
        public static Random rand = new Random(Environment.TickCount);

        public static Dictionary<long, PokemonPlayer> _players = new Dictionary<long, PokemonPlayer>();

        public class AWYUserInfo
        {
            public string uid;
            public string nickname;
            public string headimgurl;
            public int sex;
            public long fuid;
            public int fsid;
            public int fpid;
        }

        public static List<Message> _cachedMessages = new List<Message>();

        private static Dictionary<int, List<Activity>> CurrentActivities = new Dictionary<int, List<Activity>>();

        public static List<SystemNotice> SystemNotices = new List<SystemNotice>();

        public async Task<BattleEndRet> EndEngageWith(bool win, Game.PlayerKey rival)
        {
            // The call returns null when PmsUnchecked rejects it.
            if (PmsUnchecked("EndEngageWith")) { return null; }
            var info = await PRankServer.GetPlayerInfo(rival);
            var data = await Game.VeldaTec.DataStorage.QueryPlayer(rival, PLUNDER);
            PlunderInfo dePlunder;
            if (data == null)
            {
                Log.Warning("没有查到掠夺玩家数据");
                return null;
            }
            // The rival's stored plunder record is parsed here and rewritten below when this
            // player is first added as an enemy.
            dePlunder = EasyGame.JSON.Parse<PlunderInfo>(data.extra[PLUNDER]);

            // A rival not held in memory must still have rank info with a level other than -1.
            if (!HasPlayer(rival))
            {
                if (info == null || info.level == -1)
                {
                    Log.Error("EndEngageWith:no player:{0},sid:{1},pid:{2}", rival, Key.sid, Key.pid);
                    return null;
                }
            }

            var plunder = _plunderInfo;
            // This player's per-rival record is matched by both sid and pid.
            var assist = plunder.attacked.FirstOrDefault(att => att.fkey.sid == rival.sid && att.fkey.pid == rival.pid);
            if (assist == null)
            {
                assist = new AssistInfo() { fkey = rival, assists = 0 };
                plunder.attacked.Add(assist);
            }
            if (dePlunder == null) dePlunder = new PlunderInfo();
            if (dePlunder.enemy == null) dePlunder.enemy = new List<PlayerKey>();
            // The rival's attacker list is capped, so a full list rejects the fight.
            if (dePlunder.enemy.Count >= GameTables.Constant.MeetPVPLootedCount)
            {
                Log.Warning("该玩家今日不能再被挑战");
                return null;
            }

            // The match is by pid only, and a pid of 0 is taken as no match. The rival's record is
            // written before this player's own limits are checked, so the rejections below still
            // leave the entry.
            var enemy = dePlunder.enemy.FirstOrDefault(e => e.pid == Key.pid);
            if (enemy.pid == 0)
            {

                var plunderenemy = new PlayerKey(){sid = Key.sid,pid = Key.pid };
                dePlunder.enemy.Add(plunderenemy);
                var up = new Dictionary<string, string>();
                up.Add(PLUNDER, EasyGame.JSON.Serialize(dePlunder));
                Game.VeldaTec.DataStorage.UpdatePlayerData((PlayerKey)rival, null, up);
            }
            var ext = Ext;
            // This caps how many wins this player may collect under the daily rob limit.
            if (ext.dEngagedCount >= GameTables.Constant.MeetPVPRobPerson)
            {
                Log.Debug("该玩家今日不能再掠夺他人");
                return null;
            }

            if (assist.assists >= GameTables.Constant.MeetPVPRobCount)
            {
                return null;
            }

            // Only wins count toward the per-rival cap checked above.
            if (win)
            {
                assist.assists++;
            }
            UpdatePlunder();

            var loots = GameTables.GetEngageLoots(rand);
            var ret = new BattleEndRet();
            var prog = _questProgress;
            // Fights against friends or against oneself pay no gold and add no quest counts.
            if (!_friends.Any(f => f.id == rival) && rival != Key)
            {
                var plunderCount = 0;
                double gold;
                if (win)
                {
                    double pLevel = info.level;
                    double mLevel = Info.level;
                    // With MeetPVPRobGold 100, rival level 30 and own level 20, the formula gives
                    // 100*(30+10/25*20)=3800, which is raised to the floor of 10000.
                    gold = Math.Max(10000, GameTables.Constant.MeetPVPRobGold * (pLevel + (pLevel - mLevel) / 25 * mLevel));
                    plunderCount = (int)gold;
                    //掠夺上限            
                    var rivalPlunder = plunder.Rivals.FirstOrDefault(p => p.Info.id == rival);
                    // The rob counter rises on every win, even when the per-rival AttackCount cap
                    // zeroes the gold.
                    ext.dEngagedCount++;
                    if (rivalPlunder != null && rivalPlunder.AttackCount >= GameTables.Constant.MeetPVPRobCount)
                    {
                        gold = plunderCount = 0;
                    }
                    else
                    {
                        AddMoney(plunderCount, "掠夺");
                        ret.items.Add(new Item(1, plunderCount));
                    }
                }
                else
                {
                    // On a loss gold becomes -1, but plunderCount stays 0 and is what gets
                    // reported.
                    gold = -1;
                }
                Game.VeldaTec.DataStorage.Plunder(Info.id, plunderCount, rival);
                prog.wEngage++;
                prog.dEngage++;
                prog.engage++;
                prog.eEngage++;
            }
            else
            {
                Log.Debug("好友不进行掠夺");
            }
            // Ext changes from above are saved before the loss path returns.
            UpdateExts();
            if (!win)
            {
                return ret;
            }

            UpdateQuestProgress(QuestCategory.指定队伍挑战推图, false);
            UpdateQuestProgress(QuestCategory.积累任务, false);
            UpdateQuestProgress();

            // Loot is rolled only on a win, after the quests have updated.
            if (loots == null || loots.Count == 0) { return ret; }
            var items = GameTables.GetLootItemsFromTLoot(loots, rand);
            if (items == null || items.Count == 0) { return ret; }

            GetReward(ref ret, items, "遭遇战");
            return ret;

        }

        #region 好友系列查询

        /// <summary>
        /// True when the notice's friend sid and pid are this player's.
        /// </summary>
        bool aie(PokemonBackend.FriendNoticeData n) { return n.fsid == Key.sid && n.fpid == Key.pid; }

        /// <summary>
        /// Pairs a player's info with its extra key-value map.
        /// </summary>
        private class UpdateCache
        {
            public Backend.PlayerInfoData info;
            public Dictionary<string, string> extra;
        }
        #endregion
    }
}
