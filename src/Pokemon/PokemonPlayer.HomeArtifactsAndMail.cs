/*
 * Handles a player's gym wheel draws and gym retry purchases, home levels, furniture and home
 * draws, artifacts, and system mail. Most actions first check their config rows and current state,
 * then check every cost with Check* before spending with Spend*, then change player data and save
 * it with an Update* call passing true. Where stats change, UpdateHomeAttribute and/or
 * UpdateFightValue run after the save. Failed checks return null or false before anything is
 * spent. Two lists act as caches: _gymTurntableItems is filled by GetGYMTurntableItems and read by
 * DrawGYMTurntable, and _mails is filled by GetMails and read by GetMailItem and GetMailItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pokemon
{
    public partial class PokemonPlayer : Game.Player
    {
        #region 道馆系统

        /// <summary>
        /// 获取道馆转盘奖池数据列表
        /// </summary>
        /// <returns></returns>
        public List<TurntableItem> GetGYMTurntableItems()
        {
            // The reward pool depends on the gym honor level, which selects a level row whose
            // wofType picks the wheel's reward set.
            PlayerGYMInfoData data = _battleProgress.gymInfo;
            table_道馆名望等级以及收益 tGYMLv = GameTables.GetTGYMLv(data.info.honorLevel);
            List<TurntableItem> list = GameTables.GetTGYMRewardsByType(tGYMLv.wofType);
            // The list is cached so the next draw uses the same pool the client was shown. Each
            // call replaces the cache.
            _gymTurntableItems = list;
            return list;
        }

        /// <summary>
        /// 道馆转盘抽奖
        /// </summary>
        /// <returns></returns>
        public DrawTurntableRet DrawGYMTurntable()
        {
            // The price comes from two constants: the gym coin item id and the cost per spin.
            Item priceItem = new Item(GameTables.Constant.GYMCoinId, GameTables.Constant.GYMWOFCost);
            //检查道馆币是否足够
            if (!CheckItem(priceItem))
                return null;
            // Uses the pool cached by the last GetGYMTurntableItems call. If none is cached, it
            // rebuilds the pool from the current honor level exactly as that method does.
            List<TurntableItem> list = _gymTurntableItems;
            if (list == null)
            {
                PlayerGYMInfoData data = _battleProgress.gymInfo;
                table_道馆名望等级以及收益 tGYMLv = GameTables.GetTGYMLv(data.info.honorLevel);
                list = GameTables.GetTGYMRewardsByType(tGYMLv.wofType);
            }
            // The wheel is rolled with the player's rand. A null result aborts before any coins
            // are spent.
            TurntableItem matchItem = GameTables.DrawTurntable(list, rand);
            if (matchItem == null)
            {
                return null;
            }
            // Coins are spent only after a successful draw. The spend log records the drawn item,
            // or MakeGet(0, 0) when the slot holds no item.
            SpendItem(priceItem, "道馆转盘", OperationType.道馆转盘,
                matchItem.item != null ? MakeGet(matchItem.item) : MakeGet(0, 0), true);

            // A slot with a null item still counts as a success: the coins are spent and gets
            // stays an empty reward set.
            GetMailItemRet rewards = new GetMailItemRet();
            if (matchItem.item != null)
            {
                GetReward(ref rewards, matchItem.item, "道馆转盘");
            }
            // ret.id is the drawn slot's id, so the client can show where the wheel stopped.
            DrawTurntableRet ret = new DrawTurntableRet();
            ret.id = matchItem.id;
            ret.costs = new List<Item>(1);
            ret.costs.Add(priceItem);
            ret.gets = rewards;
            return ret;
        }

        /// <summary>
        /// 购买道馆次数
        /// </summary>
        /// <returns></returns>
        public BuyGYMBattleRet BuyGYMBattle()
        {
            // With no price array configured, buying is not possible and the method returns null.
            if (GameTables.Constant.GYMResetCost == null)
                return null;
            int max = GameTables.Constant.GYMResetCost.Length;
            // The VIP row's GYMResetForPay caps how many purchases are allowed. It is compared
            // against data.info.buyCount just below.
            table_vip设置 tVip = VipBenifit;
            PlayerGYMInfoData data = _battleProgress.gymInfo;
            //检查次数是否足够
            if (data.info.buyCount >= tVip.GYMResetForPay)
                return null;
            // The price rises with each purchase and is clamped to the last entry. Example: with
            // GYMResetCost [10, 20, 50] and buyCount 4, the index is min(4, 2) = 2, so the price
            // is 50 gems. The VIP cap is still checked first.
            int index = Math.Min(data.info.buyCount, max - 1);
            int gemCost = GameTables.Constant.GYMResetCost[index];
            //检查宝石是否足够
            if (!CheckGem(gemCost))
                return null;
            // MakeGet receives buyCount before the increment below, so the log shows which
            // purchase this was.
            SpendGem(gemCost, "购买道馆重置次数", "购买道馆重置次数",
                1, OperationType.购买道馆重置次数, MakeGet(data.info.buyCount, 1));
            // Buying lowers resetCount by one and raises buyCount by one. buyCount also sets the
            // price of the next purchase.
            data.info.resetCount--;
            data.info.buyCount++;
            // Saves the changed gym info in the battle progress.
            UpdateBattleProgress(true);

            BuyGYMBattleRet ret = new BuyGYMBattleRet();
            ret.price = gemCost;
            // Returns the live info object, not a copy.
            ret.info = data.info;
            return ret;
        }

        #endregion

        #region 家园

        /// <summary>
        /// 获取个人家园信息
        /// </summary>
        /// <returns></returns>
        public MyHomeInfo GetMyHomeInfo()
        {
            // Returns _homeInfo itself, so any change a caller makes alters the player's live home
            // state.
            return _homeInfo;
        }        

        /// <summary>
        /// 升级家园
        /// </summary>
        /// <returns></returns>
        public UpgradeHomeRet UpgradeHome()
        {
            //检查等级是否达到开启家园等级
            if (Info.level < GameTables.Constant.FurnOpenLv)
                return null;

            MyHomeInfo home = _homeInfo;
            // The row for the current level holds UpItems, the gem price of reaching the next
            // level.
            table_家园扩建相关 curr = GameTables.GetTFHomeLandLv(home.level);
            //检查当前等级是否存在
            if (curr == null)
                return null;
            // If no row exists for the next level, the home is at its highest level and nothing is
            // spent.
            table_家园扩建相关 next = GameTables.GetTFHomeLandLv(home.level + 1);
            //检查下个等级是否存在
            if (next == null)
                return null;
            //检查升级消耗是否存在且大于0
            if (curr.UpItems <= 0)
                return null;
            //检查宝石是否足够
            if (!CheckGem(curr.UpItems))
                return null;
            //扣除升级消耗
            SpendGem(curr.UpItems, "升级家园", "升级家园", 1,
                OperationType.升级家园, MakeGet(curr.level + 1, 1));
            // The new level is taken from the table row's level plus one, not from home.level
            // directly.
            home.level = curr.level + 1;
            // Saves the home, then refreshes home attributes and then fight value for the new
            // level.
            UpdateHome(true);
            UpdateHomeAttribute();
            UpdateFightValue(true);
            UpgradeHomeRet ret = new UpgradeHomeRet();
            ret.level = home.level;
            ret.cost = new List<Item>();
            // Reports the gem spend as an Item of type 2. ResetArtifact uses the same type for its
            // non-item price.
            ret.cost.Add(new Item(2, curr.UpItems));
            return ret;
        }

        /// <summary>
        /// 制作家具
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public UpMakeFurnitureRet MakeFurniture(int id)
        {
            //检查等级是否达到开启家园等级
            if (Info.level < GameTables.Constant.FurnOpenLv)
                return null;

            // The recipe row and the furniture row are both looked up by the same id. Both must
            // exist.
            table_制作商城家具 tMake = GameTables.GetTFurnitureMake(id);
            if (tMake == null)
                return null;
            //检查制作的家具是否存在
            table_家具 tFurniture = GameTables.GetTFurniture(id);
            if (tFurniture == null)
                return null;
            //检查制作价格是否存在
            Item priceItem = tMake.parsedPrice;
            //检查制作消耗是否足够
            if (!CheckAnything(priceItem.type, priceItem.count))
                return null;
            //检查制作材料是否足够
            List<Item> items = tMake.makeItems;
            // Every material is checked before anything is spent, so any shortfall leaves
            // inventory untouched.
            for (int i = 0, imax = items.Count; i < imax; i++)
            {
                Item needItem = items[i];
                if (!CheckAnything(needItem.type, needItem.count))
                    return null;
            }
            // The furniture instance is generated with rand. A null result aborts before the price
            // and materials are spent.
            FurnitureInfoData info = GameTables.MakeFurniture(id, rand);
            if (info == null)
            {
                //制作失败
                return null;
            }
            //制作消耗制作价格
            SpendAnything(priceItem.type, priceItem.count, "制作家具", id.ToString(),
                1, OperationType.制作家具, MakeGet(info.type, 1));
            //消耗制作材料
            for (int i = 0, imax = items.Count; i < imax; i++)
            {
                // Each material is spent in its own call, and every call logs the crafted
                // furniture type.
                Item needItem = items[i];
                SpendAnything(needItem.type, needItem.count, "制作家具", id.ToString(),
                    1, OperationType.制作家具, MakeGet(info.type, 1));
            }
            // The new furniture is added only after all costs are paid.
            AddFurniture(info, "制作家具");
            UpMakeFurnitureRet ret = new UpMakeFurnitureRet();
            // The reported cost lists the price first, then the materials in recipe order.
            ret.cost = new List<Item>();
            ret.cost.Add(priceItem);
            ret.cost.AddRange(items);
            ret.furniture = info;
            return ret;
        }

        /// <summary>
        /// 升级家具
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public UpMakeFurnitureRet UpgradeFurniture(int id)
        {
            //检查等级是否达到开启家园等级
            if (Info.level < GameTables.Constant.FurnOpenLv)
                return null;

            //检查指定的家具是否存在
            FurnitureInfoData data = _homeInfo.furnitures.FirstOrDefault((f) => f.id == id);
            // Looks up the owned furniture by instance id, not by furniture type.
            if (data == null)
                return null;
            // The upgrade row is chosen by the furniture's current level alone, so every furniture
            // at the same level shares the same cost.
            table_家具升级相关 tLv = GameTables.GetTFurnitureLv(data.level);
            //检查升级等级是否存在
            if (tLv == null)
                return null;
            // A null cost list is refused, and nothing is checked or spent.
            List<Item> upItems = tLv.upItems;
            //检查升级材料以及升级价格是否存在
            if (upItems == null)
                return null;
            //检查升级消耗是否足够
            for (int i = 0, imax = upItems.Count; i < imax; i++)
            {
                Item priceItem = upItems[i];
                if (!CheckAnything(priceItem.type, priceItem.count))
                    return null;
            }
            //消耗升级消耗
            for (int i = 0, imax = upItems.Count; i < imax; i++)
            {
                Item priceItem = upItems[i];
                // Spending starts only after the check loop above passes for every entry. MakeGet
                // logs the level the furniture is about to reach.
                SpendAnything(priceItem.type, priceItem.count, "家具升级", "家具升级",
                    1, OperationType.家具升级, MakeGet(data.type, data.level + 1));
            }
            data.level = data.level + 1;
            UpdateHome(true);
            // Attributes and fight value are refreshed only when the upgraded furniture is placed.
            // SaveHome refreshes them whenever placements change.
            if (data.placed != 0)
            {
                UpdateHomeAttribute();
                UpdateFightValue(true);
            }
            UpMakeFurnitureRet ret = new UpMakeFurnitureRet();
            ret.cost = new List<Item>();
            ret.cost.AddRange(upItems);
            ret.furniture = data;
            return ret;
        }

        /// <summary>
        /// 回收家具
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public UpMakeFurnitureRet RecycleFurniture(int id)
        {
            MyHomeInfo home = _homeInfo;
            // FindIndex is used instead of a lookup because the index is needed later for
            // RemoveAt.
            int index = home.furnitures.FindIndex((f) => f.id == id);
            //家具不存在
            if (index < 0)
                return null;
            FurnitureInfoData data = home.furnitures[index];
            // Recycle returns depend on the specific furniture instance, such as its type and
            // level. The table helper may return null or an empty list.
            List<Item> items = GameTables.GetFurnitureRecycleItems(data);
            if (items != null && items.Count > 0)
            {
                // Items are added only when the list is non-empty. The furniture is removed either
                // way.
                AddItems(items, "家具回收");
            }
            home.furnitures.RemoveAt(index);
            UpdateHome(true);
            // Removing placed furniture changes the home's stats, so they are refreshed. Unplaced
            // furniture skips the refresh.
            if (data.placed != 0)
            {
                UpdateHomeAttribute();
                UpdateFightValue(true);
            }
            UpMakeFurnitureRet ret = new UpMakeFurnitureRet();
            // For recycling, ret.cost holds the items given back to the player, possibly null, not
            // a cost paid.
            ret.cost = items;
            ret.furniture = data;
            return ret;
        }

        /// <summary>
        /// 保存家园家具摆放
        /// </summary>
        /// <param name="placed"></param>
        /// <returns></returns>
        public bool SaveHome(List<FurnitureInfoData> placed)
        {
            // A null list is treated as an empty layout, which ends up clearing every placement.
            int placedCount = placed == null ? 0 : placed.Count;
            MyHomeInfo home = _homeInfo;
            // The current home level's row caps how many pieces can be placed at once, through
            // setMax.
            table_家园扩建相关 tLv = GameTables.GetTFHomeLandLv(home.level);
            //检查摆放数量是否超过上限
            if (placedCount > tLv.setMax)
                return false;
            // Duplicates are rejected by grouping on id. Example: ids [3, 3, 5] form 2 groups
            // against 3 entries, so the method returns false. Each id must also belong to owned
            // furniture. All checks run before any change, so a rejected layout leaves the old
            // placement intact.
            if (placedCount != 0)
            {
                //检查是否有重复的家具
                if (placed.GroupBy((f) => f.id).Count() != placed.Count)
                    return false;
                //检查摆放的家具是否存在
                for (int i = 0, imax = placed.Count; i < imax; i++)
                {
                    int placedId = placed[i].id;
                    FurnitureInfoData data = home.furnitures.FirstOrDefault((f) => f.id == placedId);
                    if (data == null)
                        return false;
                }
            }
            //清除原来的摆放
            for (int i = 0, imax = home.furnitures.Count; i < imax; i++)
            {
                // First marks every owned piece unplaced. Pieces missing from the new list
                // therefore end up unplaced.
                FurnitureInfoData data = home.furnitures[i];
                data.placed = 0;
            }
            if (placedCount != 0)
            {
                for (int i = 0, imax = placed.Count; i < imax; i++)
                {
                    FurnitureInfoData placedItem = placed[i];
                    // This lookup cannot return null, because the check loop above confirmed every
                    // id exists.
                    FurnitureInfoData data = home.furnitures.FirstOrDefault((f) => f.id == placedItem.id);
                    data.posX = placedItem.posX;
                    data.posY = placedItem.posY;
                    data.placed = 1;
                }
            }
            // Saves and refreshes stats on every successful save, even when the layout is
            // unchanged.
            UpdateHome(true);
            UpdateHomeAttribute();
            UpdateFightValue(true);
            return true;
        }

        /// <summary>
        /// 家园寻宝搜神
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public GashaponRet FGashapon(int id)
        {
            //检查等级是否达到开启家园等级
            if (Info.level < GameTables.Constant.FurnOpenLv)
                return null;

            // Uses local time, which is compared against info.time for the free cooldown and
            // stored there after a free draw.
            DateTime now = DateTime.Now;
            // Per-player state for this draw pool. It holds the last free time, free uses left and
            // the total draw count.
            GashaponInfo info = _homeInfo.fgashapon.FirstOrDefault((e) => e.id == id);
            if (info == null)
            {
                EasyGame.Log.Error("FGashapon:no info for id:{0}", id);
                return null;
            }
            table_家园寻宝搜神 tGashapon = GameTables.GetTFGashapon(id);
            if (tGashapon == null)
            {
                EasyGame.Log.Error("FGashapon:no data for id:{0}", id);
                return null;
            }
            //是否处于免费冷却中
            bool cooling = tGashapon.freeInterval > 0 && (now - info.time).TotalSeconds < tGashapon.freeInterval;
            bool free = false;
            if (!cooling)
            {
                // When reset is non-zero, a draw outside cooldown is free only while remainCount
                // is above zero, and it uses up one count. When reset is zero, it is free whenever
                // there is no cooldown and freeInterval is positive. With freeInterval 0 and reset
                // 0, every draw is paid.
                if (tGashapon.reset != 0)
                {
                    //使用免费次数
                    if (info.remainCount > 0)
                    {
                        info.remainCount--;
                        free = true;
                    }
                }
                else
                {
                    free = tGashapon.freeInterval > 0;
                }
            }
            // A null priceItem marks a free draw. That same null is returned to the client as
            // ret.price.
            Item priceItem = null;
            if (!free)
            {
                priceItem = new Item() { type = tGashapon.costItemType, count = tGashapon.costItemCount };
            }
            if (priceItem != null)
            {
                //检查消耗是否足够
                if (!CheckAnything(priceItem.type, priceItem.count))
                {
                    EasyGame.Log.Error("FGashapon:not enough price:{0};{1} for id:{2},remain:{3},time:{4}",
                        priceItem.type, priceItem.count, id, info.remainCount, info.time);
                    return null;
                }
            }
            else
            {
                // A free draw restarts the cooldown by stamping the current time. Paid draws leave
                // info.time unchanged.
                info.time = now;
            }
            // The drawn items are generated from the player's state, the table row and rand.
            List<Item> items = GameTables.FGashapon(info, tGashapon, rand);
            GashaponRet ret = new GashaponRet();
            // Rewards are granted before the price is spent. Affordability was already confirmed
            // above.
            GetReward(ref ret, items, "家园寻宝搜神");
            if (priceItem != null)
            {
                // The log quantity is tGashapon.count. The operation type is the pool id plus 110,
                // so id 3 logs as (OperationType)113.
                SpendAnything(priceItem.type, priceItem.count, "家园寻宝搜神", "500" + info.id,
                    tGashapon.count, (OperationType)(110 + id), MakeGet(items));
            }
            // The draw total grows by the table's count on every call, free or paid.
            info.count += tGashapon.count;
            UpdateHome(true);
            ret.price = priceItem;
            ret.gashaponInfo = info;
            return ret;
        }

        /// <summary>
        /// 家园搜索
        /// </summary>
        /// <returns></returns>
        public GetMailItemRet FSearch()
        {
            //检查等级是否达到开启家园等级
            if (Info.level < GameTables.Constant.FurnOpenLv)
                return null;

            // All home searches share the single config row at index 0.
            table_家园搜素 tSearch = GameTables.家园搜素[0];
            int maxCount = tSearch.count;
            MyHomeInfo home = _homeInfo;
            //检查搜索次数
            if (home.search >= maxCount)
                return null;
            List<Item> loots = tSearch.loots;
            // The loot table is rolled with rand, and the result is granted through GetReward.
            List<Item> items = GameTables.GetLootItemsFromTLoot(loots, rand);
            GetMailItemRet ret = new GetMailItemRet();
            GetReward(ref ret, items, "家园搜素");
            // The counter is increased only after the rewards have been granted.
            home.search++;
            UpdateHome(true);
            return ret;
        }

        #endregion

        #region 神器

        /// <summary>
        /// 制作神器
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public UpMakeArtifactRet MakeArtifact(int id)
        {
            //检查等级是否达到开启家园等级
            if (Info.level < GameTables.Constant.FurnOpenLv)
                return null;

            // Artifacts use the same recipe table as furniture, looked up by the artifact id.
            table_制作商城家具 tMake = GameTables.GetTFurnitureMake(id);
            if (tMake == null)
                return null;
            //检查制作的神器是否存在
            table_神器 tArtifact = GameTables.GetTEArtifact(id);
            if (tArtifact == null)
                return null;
            //检查制作价格是否存在
            Item priceItem = tMake.parsedPrice;
            //检查制作消耗是否足够
            if (!CheckAnything(priceItem.type, priceItem.count))
                return null;
            //检查制作材料是否足够
            List<Item> items = tMake.makeItems;
            // As with furniture, every material is checked before any spending begins.
            for (int i = 0, imax = items.Count; i < imax; i++)
            {
                Item needItem = items[i];
                if (!CheckAnything(needItem.type, needItem.count))
                    return null;
            }
            // The artifact instance is generated with rand. A null result aborts before the price
            // and materials are spent.
            ArtifactInfoData info = GameTables.MakeArtifact(id, rand);
            if (info == null)
            {
                //制作失败
                return null;
            }
            //制作消耗制作价格
            SpendAnything(priceItem.type, priceItem.count, "制作神器", id.ToString(),
                1, OperationType.制作神器, MakeGet(info.type, 1));
            //消耗制作材料
            for (int i = 0, imax = items.Count; i < imax; i++)
            {
                // Each material is spent separately and logged with the crafted artifact's type.
                Item needItem = items[i];
                SpendAnything(needItem.type, needItem.count, "制作神器", id.ToString(),
                    1, OperationType.制作神器, MakeGet(info.type, 1));
            }
            AddArtifact(info, "制作神器");

            //神兽远征增加数据
            switch (info.ability % 10)
            {
                case 1:
                    _beastQuestProgress.bArtifactScore += 1;
                    break;
                case 2:
                    _beastQuestProgress.bArtifactScore += 2;
                    break;
                case 3:
                    _beastQuestProgress.bArtifactScore += 3;
                    break;
                case 4:
                    _beastQuestProgress.bArtifactScore += 4;
                    break;
                case 5:
                    _beastQuestProgress.bArtifactScore += 5;
                    break;
                default:
                    EasyGame.Log.Warning("不存在的神器品阶");
                    break;
            }
            //当前任务计数
            var ArtifactTask = Game.BeastTask.GetBeastTaskInfo(Key.sid);
            if (ArtifactTask.taskWeek == (int)BeastType.制作神器)
            {
                UpdateBeastProgress((int)BeastType.制作神器, (int)BeastWorkAction.制作神器);
                UpdateBeastQuestProgress(true);
            }
            // During the first-week event, on the artifact-making competition day, the count is
            // increased and pushed to the ranking.
            if (HasActivity(Key.sid, ActivityType.七日直通车首周))
            {
                //更新活动信息
                if (_activityInfo.eventInfo.sevendayCompetition.day == (int)JJType.制作神器)
                {
                    _activityInfo.eventInfo.sevendayCompetition.artifactCount++;
                    PRankServer.SetRankValue(this.Info, RankType.制作神器, _activityInfo.eventInfo.sevendayCompetition.artifactCount);
                    UpdateEventInfo(true);
                }
            }
            // The reported cost lists the price first, then the materials.
            UpMakeArtifactRet ret = new UpMakeArtifactRet();
            ret.cost = new List<Item>();
            ret.cost.Add(priceItem);
            ret.cost.AddRange(items);
            ret.artifact = info;
            return ret;
        }

        /// <summary>
        /// 升级神器等级
        /// </summary>
        /// <param name="id"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        public UpMakeArtifactRet UpgradeArtifactLv(int id, List<Item> items)
        {
            // At least one material entry is required.
            if (items == null || items.Count == 0)
                return null;
            ArtifactInfoData data = _team.artifacts.FirstOrDefault((a) => a.id == id);
            if (data == null)
                return null;
            // For level rows, upItems is the experience needed to leave that level, not an item
            // list. A row with 0 or less is refused.
            table_神器强化相关 tLevel = GameTables.GetTEArtifactUpLvByLv(data.level);
            if (tLevel == null)
                return null;
            if (tLevel.upItems <= 0)
                return null;
            // The next row is found by tLevel.id + 1. If there is none, the artifact is at its
            // highest level and nothing is spent.
            table_神器强化相关 tNext = GameTables.GetTEArtifactUpLvByLv(tLevel.id + 1);
            if (tNext == null)  //注意：如果没有下个等级的表数据说明神器满级
                return null;
            //计算可消耗的经验
            int totalExp = 0;
            //合并道具，不然多次消耗会出错
            items = items.GroupBy((e) => e.type).Select((g) => new Item(g.Key, g.Sum((e) => e.count))).ToList();

            // The merged list sums counts per type. Example: [(a, 2), (a, 3)] becomes [(a, 5)], so
            // CheckItem tests the full 5 at once. Any entry that is non-positive, unaffordable,
            // unknown or not class type 13 rejects the whole request before anything is spent.
            for (int i = 0, imax = items.Count; i < imax; i++)
            {
                Item item = items[i];
                if (item.count <= 0)
                    return null;
                if (!CheckItem(item.type, item.count))
                    return null;
                table_道具 tClass = GameTables.GetItemClassData(item.type);
                if (tClass == null)
                    return null;
                //注意：如果道具类型不对会获取表错误
                if (tClass.type != 13)
                    return null;
                // Experience is number1 per unit times the count. Example: number1 50 and count 4
                // give 200.
                totalExp += tClass.number1 * item.count;
            }
            // Leftover experience from earlier upgrades is kept, so it adds to the new total.
            data.exp += totalExp;
            // Levels up as long as the experience covers the current threshold and a next row
            // exists. Example: thresholds of 100 at level 1 and 150 at level 2, and exp 30 + 250 =
            // 280, give 180 at level 2, then 30 at level 3. At the highest level, remaining
            // experience stays in data.exp.
            while (tLevel != null && tLevel.upItems > 0 && data.exp >= tLevel.upItems && tNext != null)
            {
                data.exp -= tLevel.upItems;
                data.level = tNext.id;
                tLevel = tNext;
                tNext = GameTables.GetTEArtifactUpLvByLv(tLevel.id + 1);
            }

            // The merged items are spent after leveling, and the log records the final level.
            SpendItems(items, "神器升级", OperationType.神器升级, MakeGet(data.type, data.level));
            UpdateTeam(true);
            UpMakeArtifactRet ret = new UpMakeArtifactRet();
            // Returns the merged list, so the client sees one entry per item type.
            ret.cost = items;
            ret.artifact = data;
            return ret;
        }

        /// <summary>
        /// 升级神器星级
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public UpMakeArtifactRet UpgradeArtifactStar(int id)
        {
            ArtifactInfoData data = _team.artifacts.FirstOrDefault((a) => a.id == id);
            if (data == null)
                return null;
            // The star row for the current star lists the materials needed to reach the next star.
            table_神器升星相关 tStar = GameTables.GetTEArtifactStarLvByStar(data.star);
            if (tStar == null)
                return null;
            if (tStar.parsedUpItems == null)
                return null;
            List<Item> upItems = tStar.parsedUpItems;
            //检查升级材料是否足够
            for (int i = 0, imax = upItems.Count; i < imax; i++)
            {
                // Materials are checked first. The next-star row is then required, so no upgrade
                // happens at the highest star.
                Item priceItem = upItems[i];
                if (!CheckAnything(priceItem.type, priceItem.count))
                    return null;
            }
            //检查升星
            table_神器升星相关 tNext = GameTables.GetTEArtifactStarLvByStar(tStar.starLv + 1);
            //达到最大星级
            if (tNext == null)
                return null;

            //消耗升级材料
            for (int i = 0, imax = upItems.Count; i < imax; i++)
            {
                // Spending begins only after both materials and the next star row are confirmed.
                // Each spend logs the target star.
                Item priceItem = upItems[i];
                SpendAnything(priceItem.type, priceItem.count, "神器升星", "神器升星",
                    1, OperationType.神器升星, MakeGet(data.type, tNext.starLv));
            }
            // The new star is taken from the next row's starLv.
            data.star = tNext.starLv;
            UpdateTeam(true);
            UpMakeArtifactRet ret = new UpMakeArtifactRet();
            ret.cost = new List<Item>();
            ret.cost.AddRange(upItems);
            ret.artifact = data;
            return ret;
        }

        /// <summary>
        /// 回收神器
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public UpMakeArtifactRet RecycleArtifact(int id)
        {
            List<ArtifactInfoData> artifacts = _team.artifacts;
            int index = artifacts.FindIndex((a) => a.id == id);
            //神器不存在
            if (index < 0)
                return null;
            ArtifactInfoData data = artifacts[index];
            // Recycle returns depend on the artifact instance. Items are added only when the list
            // is non-empty.
            List<Item> items = GameTables.GetArtifactRecycleItems(data);
            if (items != null && items.Count > 0)
            {
                AddItems(items, "神器回收");
            }
            // The artifact leaves the team list before its wearer is found, so the pet is found by
            // its artifact field, not through the artifact.
            artifacts.RemoveAt(index);
            UpdateTeam(true);
            // A non-zero equip means some pet wears the artifact. EquipArtifact stores the
            // wearer's pet id in equip.
            if (data.equip != 0)
            {
                //已经被装备
                PmInfo pmInfo = _pms.FirstOrDefault((p) => p.Data.artifact == id);
                if (pmInfo != null)
                {
                    //解除装备
                    pmInfo.Data.artifact = 0;
                    pmInfo.Update();
                    UpdatePms(true);
                    // Only a wearer with slot 0 triggers a fight-value refresh. EquipArtifact and
                    // ResetArtifact use the same condition.
                    if (pmInfo.Data.slot == 0)
                    {
                        UpdateFightValue(true);
                    }
                }
            }
            UpMakeArtifactRet ret = new UpMakeArtifactRet();
            ret.cost = items;
            ret.artifact = data;
            return ret;
        }


        /// <summary>
        /// 装备神器
        /// </summary>
        /// <param name="pmId"></param>
        /// <param name="artifactId"></param>
        /// <returns></returns>
        public bool EquipArtifact(int pmId, int artifactId)
        {
            PmInfo pmInfo = GetElfById(pmId);
            if (pmInfo == null)
            {
                EasyGame.Log.Warning("装备神器时不存在的宠物:{0} sid:{1} pid:{2}", pmId, Key.sid, Key.pid);
                return false;
            }

            // Equipping the artifact the pet already wears returns true without changes or saves.
            PetData petInfoData = pmInfo.Data;
            //已经装备了该神器
            if (petInfoData.artifact == artifactId)
                return true;

            // An artifactId of 0 means unequip the pet's current artifact.
            bool equip = artifactId != 0;
            List<ArtifactInfoData> artifacts = _team.artifacts;

            //请求卸下正在装备的神器
            if (!equip)
            {
                int equiptArtifactId = petInfoData.artifact;
                if (equiptArtifactId != 0)
                {
                    // The old artifact may no longer exist. The pet's link is cleared either way.
                    ArtifactInfoData oldEquipmentInfo = artifacts.FirstOrDefault((a) => a.id == equiptArtifactId);
                    if (oldEquipmentInfo != null)
                    {
                        oldEquipmentInfo.equip = 0;
                    }
                }
                petInfoData.artifact = 0;
                pmInfo.Update();
                UpdatePms(true);
                UpdateTeam(true);
                if (petInfoData.slot == 0)
                {
                    UpdateFightValue(true);
                }
                return true;
            }

            //检查是否已被其他精灵装备
            //已经装备
            PmInfo equipPet = _pms.FirstOrDefault((e) => e.Data.artifact == artifactId);
            // An artifact worn by another pet is refused, not moved. It has to be unequipped from
            // that pet first.
            if (equipPet != null)
            {
                EasyGame.Log.Warning("这个神器已经被另一只宠物装备:{0},sid:{1} pid:{2}", equipPet.Data.id, Key.sid, Key.pid);
                return false;
            }

            //检查神器是否存在
            ArtifactInfoData artifactInfo = artifacts.FirstOrDefault((a) => a.id == artifactId);
            if (artifactInfo == null)
            {
                EasyGame.Log.Warning("玩家身上还没有这个神器:{0},sid:{1} pid:{2}", artifactId, Key.sid, Key.pid);
                return false;
            }
            // Restrictions come from the artifact table row for the artifact's type.
            table_神器 tArtifact = GameTables.GetTEArtifact(artifactInfo.type);
            if (tArtifact == null)
            {
                EasyGame.Log.Warning("神器表不存在的神器:{0}", artifactInfo.type);
                return false;
            }

            // The pet's table row is loaded only when the artifact has a restriction. A set
            // attributeId is checked against the attributeIds list, and elfIds against the pet
            // row's id.
            if (tArtifact.attributeId != null || tArtifact.elfIds != null)
            {
                table_宝可梦 tPet = GameTables.GetTElf(petInfoData.type, rand);
                if (tPet == null)
                {
                    EasyGame.Log.Warning("神器装备，未知的宠物类型:type:{0}", petInfoData.type);
                    return false;
                }
                if (tArtifact.attributeId != null)
                {
                    if (!tArtifact.attributeIds.Contains(tPet.attribute))
                    {
                        EasyGame.Log.Warning("神器装备，宠物属性不符合要求:type:{0}", tPet.attribute);
                        return false;
                    }
                }
                if (tArtifact.elfIds != null)
                {
                    if (!tArtifact.elfIds.Contains(tPet.id))
                    {
                        EasyGame.Log.Warning("不可装备的宝可梦系列:{0}", tPet.id);
                        return false;
                    }
                }
            }
            //解除原来装备
            if (petInfoData.artifact != 0)
            {
                // Before the new link is made, the artifact this pet currently wears is marked
                // unworn.
                ArtifactInfoData oldPetEquipment = artifacts.FirstOrDefault((e) => e.id == petInfoData.artifact);
                if (oldPetEquipment != null)
                    oldPetEquipment.equip = 0;
            }
            // The link is stored on both sides: the pet holds the artifact id and the artifact
            // holds the pet id. Pets and team are saved separately, so both Update calls are
            // needed.
            petInfoData.artifact = artifactId;
            artifactInfo.equip = petInfoData.id;
            pmInfo.Update();
            UpdatePms(true);
            UpdateTeam(true);

            if (petInfoData.slot == 0)
            {
                UpdateFightValue(true);
            }
            return true;
        }

        /// <summary>
        /// 重置神器
        /// </summary>
        /// <param name="artifactId"></param>
        /// <param name="useItem"></param>
        /// <returns></returns>
        public ArtifactInfoData ResetArtifact(int artifactId, bool useItem)
        {
            ArtifactInfoData data = _team.artifacts.FirstOrDefault((a) => a.id == artifactId);
            if (data == null)
                return null;
            // useItem chooses between the configured reset item and a price of type 2 with
            // ArtifactEtrPrice.
            Item priceItem = GameTables.Constant.ArtifactEtrItem;
            if (!useItem)
            {
                priceItem = new Item(2, GameTables.Constant.ArtifactEtrPrice);
            }
            //检查重置消耗是否足够
            if (!CheckAnything(priceItem.type, priceItem.count))
                return null;
            // New extra effects are rolled first. A null result aborts before anything is spent.
            List<int> exts = GameTables.GenArtifactExtEffects(rand);
            if (exts == null)
                return null;
            // The whole effect list is replaced, not merged with the old one.
            data.exts = exts;
            SpendAnything(priceItem.type, priceItem.count, "神器重置", "神器重置",
                1, OperationType.神器重置, MakeGet(data.type, 1));
            UpdateTeam(true);
            // The wearer is found by its artifact field. Fight value is refreshed only when that
            // pet's slot is 0.
            PmInfo pmInfo = _pms.FirstOrDefault((e) => e.Data.artifact == artifactId);
            if (pmInfo != null && pmInfo.Data.slot == 0)
            {
                UpdateFightValue(true);
            }
            return data;
        }

        #endregion

        #region 邮件

        /// <summary>
        /// 发送系统邮件
        /// </summary>
        /// <param name="title"></param>
        /// <param name="detail"></param>
        /// <param name="items"></param>
        private void SendSystemMail(string title, string detail, string items,
            bool notify = true)
        {
            // Every system mail from this instance uses the fixed sender "[System]".
            string sender = "[System]";
            this.SendMail(sender, title, detail, items, notify);
        }

        private void SendMail(string sender, string title, string detail, string items,
            bool notify = true)
        {
            // Any exception from storage or notification is logged with the mail contents and
            // swallowed, so the caller gets no sign of failure.
            try
            {
                // Mail is stored under this player's key. The connection is notified only when
                // notify is true.
                Game.VeldaTec.DataStorage.SendMail((long)Key, sender, title, detail, items);
                if (notify)
                    IGameNotifyProxy.OnNewMail(Connection);
            }
            catch (Exception e)
            {
                EasyGame.Log.Error("{0}\nsid:{1},pid:{2},title:{3},detail:{4},items:{5}",
                    e.Message, Key.sid, Key.pid,
                    title, detail, items);
            }
        }

        /// <summary>
        /// 发送系统邮件
        /// </summary>
        /// <param name="receiver"></param>
        /// <param name="title"></param>
        /// <param name="detail"></param>
        /// <param name="items"></param>
        public static void SendSystemMail(long receiver, string title, string detail, string items)
        {
            // The static variant sends to any receiver id, whether or not that player is loaded.
            string sender = "[System]";
            SendMail(receiver, sender, title, detail, items);
        }

        private static void SendMail(long receiver, string sender, string title, string detail, string items)
        {
            try
            {
                Game.VeldaTec.DataStorage.SendMail(receiver, sender, title, detail, items);
                // Only players currently loaded get a live new-mail notification. The mail is
                // stored for offline receivers too.
                if (HasPlayer(receiver))
                {
                    PokemonPlayer player = GetPlayer(receiver);
                    IGameNotifyProxy.OnNewMail(player.Connection);
                }
            }
            catch (Exception e)
            {
                // Logs the message and stack trace, then swallows the exception.
                EasyGame.Log.Error("{0}\n{1}", e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// 发送系统邮件
        /// </summary>
        /// <param name="mailType"></param>
        /// <param name="items"></param>
        /// <param name="args"></param>
        private void SendSystemMail(MailType mailType, string items, params string[] args)
        {
            string sender = "[System]";
            this.SendMail(sender, mailType, items, args);
        }

        private void SendMail(string sender, MailType mailType, string items, params string[] args)
        {
            // These defaults are used when no template exists for mailType. Args are formatted
            // into the content only when a template is found and args are supplied.
            string title = "系统邮件";
            string detail = "请及时收取";
            TMail tMail = GameTables.GetTMail(mailType);
            if (tMail != null)
            {
                title = tMail.title;
                detail = tMail.content;
                // Example: with content "Rank {0}" and args ["3"], the detail becomes "Rank 3".
                if (args != null && args.Length > 0)
                    detail = string.Format(detail, args);
            }
            this.SendMail(sender, title, detail, items, true);
        }

        /// <summary>
        /// 发送系统邮件
        /// </summary>
        /// <param name="receiver"></param>
        /// <param name="mailType"></param>
        /// <param name="items"></param>
        /// <param name="args"></param>
        private static void SendSystemMail(long receiver, MailType mailType, string items, params string[] args)
        {
            string sender = "[System]";
            SendMail(receiver, sender, mailType, items, args);
        }

        private static void SendMail(long receiver, string sender, MailType mailType, string items, params string[] args)
        {
            // The same template fallback and formatting as the instance overload, sent through the
            // static path with its online check.
            string title = "系统邮件";
            string detail = "请及时收取";
            TMail tMail = GameTables.GetTMail(mailType);
            if (tMail != null)
            {
                title = tMail.title;
                detail = tMail.content;
                if (args != null && args.Length > 0)
                    detail = string.Format(detail, args);
            }
            SendMail(receiver, sender, title, detail, items);
        }
        #endregion

        #region 邮件领取

        /// <summary>
        /// 获取邮件列表
        /// </summary>
        /// <returns></returns>
        public async Task<List<MailItem>> GetMails(bool login = false)
        {
            // Calls outside login are skipped until MailUpdateInterval has passed since
            // _loginTime. Example: with an interval of 60 and a difference of 30, the method
            // returns null.
            if (!login)
            {
                long lastLoginTime = Util.GetUnixTime(_loginTime);
                long offLine = DateTime.UtcNow.ToUnixTimestamp() - lastLoginTime;
                if (offLine < GameTables.Constant.MailUpdateInterval)
                    return null;
            }

            List<MailCache> mails = await Game.VeldaTec.DataStorage.GetMails((long)Key);
            // An empty result returns null and leaves the previous _mails cache as it was.
            if (mails.Count == 0)
                return null;

            int count = mails.Count;
            List<MailItem> messages = new List<MailItem>(count);
            List<long> del = new List<long>(count);

            // Walks the stored list backwards, so messages ends up in reverse storage order.
            for (int i = count - 1; i >= 0; i--)
            {
                MailCache cache = mails[i];
                MailItem msg = MailItem.FromJson(cache.content);
                // Mails older than MailExpire days, counted from createAt, are excluded and
                // collected for deletion.
                if ((DateTime.UtcNow - msg.createAt).TotalDays > GameTables.Constant.MailExpire)
                {
                    //邮件超过过期时间
                    del.Add(msg.id);
                    continue;
                }

                //记录读取时间
                if (msg.readAt == DateTime.MinValue)
                {
                    // readAt is stamped on the loaded object. Nothing here writes it back to
                    // storage.
                    msg.readAt = DateTime.UtcNow;
                }
                messages.Add(msg);
            }
            // Replaces the cache that GetMailItem and GetMailItems read from.
            _mails = messages;
            if (del.Count != 0)
            {
                // Expired mails are deleted in one batch after the list has been built.
                await Game.VeldaTec.DataStorage.DeleteMails((long)this.Key, del);
            }
            return messages;
        }


        public GetMailItemRet GetMailItem(int id)
        {
            // Searches only the cached list from GetMails. Ids not in the cache return null.
            int index = _mails.FindIndex((e) => e.id == id);
            if (index == -1)
            {
                return null;
            }

            MailItem msg = _mails[index];
            // The mail is deleted from storage and removed from the cache before rewards are
            // granted, so the same cached mail cannot be claimed twice. The delete call's result
            // is not used.
            Game.VeldaTec.DataStorage.DeleteMail((long)this.Key, id, false);
            _mails.RemoveAt(index);
            GetMailItemRet ret = new GetMailItemRet();
            // A mail with no items is still removed, and an empty reward set is returned.
            if (msg.items == null || msg.items.Count == 0)
            {
                return ret;
            }
            List<Item> items = msg.items;
            // The reward reason includes the mail title for logging.
            GetReward(ref ret, items, "领取邮件" + msg.title);
            return ret;
        }

        public GetMailItemRet GetMailItems()
        {
            // Returns null when nothing is cached.
            int count = _mails.Count;
            if (count == 0)
                return null;
            //删除
            long sid = (long)Key;
            GetMailItemRet ret = new GetMailItemRet();
            // Walks backwards so each RemoveAt leaves the entries still to visit in place. Every
            // mail is removed, including those without items.
            for (int i = count - 1; i >= 0; i--)
            {
                MailItem msg = _mails[i];
                Game.VeldaTec.DataStorage.DeleteMail(sid, msg.id, false);
                _mails.RemoveAt(i);
                if (msg.items == null || msg.items.Count == 0)
                {
                    continue;
                }
                //处理
                List<Item> items = msg.items;
                // Rewards from all mails build up in the one ret passed by ref.
                GetReward(ref ret, items, "一键领取邮件" + msg.title);
            }
            return ret;
        }

        #endregion
    }
}
