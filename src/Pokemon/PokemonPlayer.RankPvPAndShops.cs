/*
 * Handles a player's ranked arena (PvP) flow, several shops and some server-wide batch jobs.
 * Update merges data-change requests into one pending cache that a one-minute timer writes to
 * storage in a single call. The arena runs in order: sign up, finish classification, StartRankPvP
 * picks an opponent and stores a BattleRankPvP in _battle, then EndRankPvPWith settles the result
 * and always clears _battle. Reload ends any open arena or gym battle as a server-side loss before
 * reconnecting. The shop methods share one pattern: validate, check the cost with CheckAnything,
 * change the shop counters, spend, grant goods with GetReward, and mark the shop data dirty.
 */
using EasyGame;
using Game;
using Pokemon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        /// <summary>
        /// 更新缓存信息,保存数据库
        /// </summary>
        /// <param name="info"></param>
        /// <param name="extra"></param>
        public override void Update(bool info = false, params string[] extra)
        {
            // The first call in a window creates the cache and starts a 60-second timer. Later
            // calls before it fires only add to the same cache, so many updates turn into one
            // storage write. The timer sets the id to -1 and the cache to null, so the next call
            // starts a new window.
            if (_updateCache == null)
            {
                _updateCache = new UpdateCache();
                _updateCacheTimerId = ServiceContext.Current.SetTimer(60 * 1000, () =>
                {
                    _updateCacheTimerId = -1;
                    // Storage may be unavailable when the timer fires. In that case the pending
                    // cache is kept, but no new timer is started until some path clears
                    // _updateCache.
                    if (_updateCache == null || VeldaTec.DataStorage == null) return;
                    VeldaTec.DataStorage.UpdatePlayerData(Key, _updateCache.info, _updateCache.extra);
                    _updateCache = null;
                }, 1);
            }
            // Only a reference to the current info is stored, not its value at this moment, so the
            // write uses whatever info holds when the timer fires.
            if (info) _updateCache.info = this.data.info;
            if (extra.Length > 0)
            {
                if (_updateCache.extra == null)
                    _updateCache.extra = new Dictionary<string, string>();
                // If a key is requested twice in one window, its stored value is replaced by the
                // player's current value, so the last value wins.
                foreach (var key in extra)
                {
                    if (_updateCache.extra.ContainsKey(key))
                    {
                        _updateCache.extra[key] = this.data.extra[key];
                    }
                    else
                        _updateCache.extra.Add(key, this.data.extra[key]);
                }
            }
        }

        /// <summary>
        /// 各种玩家数据的刷新处理
        /// </summary>
        public static void NewDay()            //每日数据刷新
        {
            SendPvPDailyReward();              //pvp日常物品发放
            Guild.ClearMemberDailyContribution();
        }

        /// <summary>
        /// Sends ranking mails for the rebate event on server sid. The reward table depends on the
        /// server, and the mail at list position i gets rankRewards[i].
        /// </summary>
        public static void SendRetRankReward(int sid)        //返利排名活动
        {
            var t = GameTables.GetTYuanyuans(sid, 1);     //不同的区对应不同的奖励
            if (t == null)
            {
                Log.Debug("没有匹配的信息");
                return;
            }
            var rankRewards = t.rankMailReward;
            var rankCount = rankRewards.Count();
            var rankList = PRankServer.GetRankList(sid, RankType.retRank);
            //对应奖励的玩家
            var players = rankList.Take(rankCount).ToList();
            // Only as many players as there are reward entries are mailed. For example, with 10
            // reward tiers and 7 ranked players, 7 mails go out, and tiers 8 to 10 stay unused.
            var rewardCount = Math.Min(rankCount, players.Count);

            var title = "圆圆月饼";

            var text = "饱食度排名：第{0}名奖励";

            for (var i = 0; i < rewardCount; i++)
            {
                // Each mail is sent inside its own try, so if one player's mail fails the error is
                // logged and the remaining players are still mailed.
                try
                {
                    var p = players[i];
                    // The mail text shows the player's stored rank, while the attachment is chosen
                    // by list position i.
                    var content = string.Format(text, p.rank);
                    SendSystemMail(p.info.id, title, content, rankRewards[i]);
                }
                catch (Exception e)
                {
                    Log.Error("{0}\n{1}", e.Message, e.StackTrace);
                }
            }
        }

        /// <summary>
        /// 玩家更新
        /// </summary>
        public static void PlayersUpdate()
        {
            // Skips empty slots in the player array, so a slot released during the loop is
            // tolerated.
            var players = AllPlayers;
            for (int i = 0, imax = players.Length; i < imax; i++)
            {
                var player = players[i];
                if (player == null) continue;
                player.OnUpdate();
            }
        }

        /// <summary>
        /// 强制保存玩家数据
        /// </summary>
        public static void SaveAllPlayers()
        {
            // Each player is saved separately. An exception only counts as a failure and is
            // logged, so one bad save does not stop the rest, and the totals are logged at the
            // end.
            int succeed = 0;
            int failed = 0;
            var players = AllPlayers;
            for (int i = 0, imax = players.Length; i < imax; i++)
            {
                var player = players[i];
                if (player == null) continue;
                try
                {
                    player.Save(null);
                    succeed++;
                }
                catch (Exception e)
                {
                    failed++;
                    Log.Error("{0}\n{1}", e.Message, e.StackTrace);
                }
            }
            Log.Info("succeed:{0},failed:{1}", succeed, failed);
            Log.Info("send data storage save command");
        }

        //重新登录
        public async Task Reload(int uid)
        {
            // An open battle is settled as a loss before reconnecting. This stops a reconnect from
            // leaving a stale _battle or an unsettled arena result.
            if (_battle != null)
            {
                Log.Info("reload while battling:sid:{0},pid:{1},name:{2},battle:{3}", Key.sid, Key.pid, Info != null ? Info.name : "#", _battle._battleType);
                switch (_battle._battleType)
                {
                    case BattleType.rankPvp:
                        // The server flag skips the permission check in EndRankPvPWith, so the
                        // settlement still happens for a client that is reconnecting.
                        await EndRankPvPWith(((BattleRankPvP)_battle)._rival, false, true);       //竞技场
                        break;
                    case BattleType.gym:
                        await EndGYMBattle(false, 0, null, true);    //GYM战斗
                        break;
                }
            }
            this.Reconnect(uid);
        }
        /// <summary>
        /// 竞技场
        /// </summary>
        /// <returns></returns>
        public RankPvPInfo GetRankPvPInfo()
        {
            return RankPvP.GetRankPvPMemberInfo(Key);
        }

        //报名
        public Task<RankPvPMemberInfo> SignUpRankPvP()
        {
            return RankPvP.SingUp(this);
        }
        //定级赛
        public async Task<RankPvPMemberInfo> Classification(bool win)
        {
            // Returns null without reaching the arena service when PmsUnchecked reports a problem.
            // Only a non-null result counts toward seven-day event progress.
            if (PmsUnchecked("Classification")) return null;
            var ret = await RankPvP.Classification(Key, win);
            if (ret != null && HasActivity(Key.sid, ActivityType.sevendays)) UpdateSevendaysRewardProgress(SevendaysType.rankPvP, 1, true);
            return ret;
        }

        //敌人信息
        public async Task<PlayerDetail> StartRankPvP()
        {
            // Starting is only allowed between RankOpeningHours and RankClosingHours, using local
            // server time of day.
            var now = DateTime.Now.TimeOfDay;
            if (now < GameTables.Constant.RankOpeningHours || now > GameTables.Constant.RankClosingHours)
            {
                Log.Warning("StartRankPvP:time out:sid:{0},pid:{1},now:{2}", Key.sid, Key.pid, now);
                return null;
            }
            RankPvPMember member;
            if (!RankPvP._rankPvPMembers.TryGetValue(Key, out member))
            {
                Log.Warning("StartRankPvP:should sign up:sid:{0},pid:{1}", Key.sid, Key.pid);
                return null;
            }
            // Area 0 means no arena area has been assigned yet, and honor 0 means classification
            // is not done. The player must have both before matching.
            if (member.data.area == 0)
            {
                Log.Warning("StartRankPvP:should sign up:sid:{0},pid:{1}", Key.sid, Key.pid);
                return null;
            }
            if (member.data.honor == 0)
            {
                Log.Warning("StartRankPvP:should finish classification:sid:{0},pid:{1}", Key.sid, Key.pid);
                return null;
            }

            var count = 0;
            var start = member.data.honor;
            var end = member.data.honor;
            var area = RankPvP.Alloc(member.data.area);
            // Candidates are members of the same area whose honor lies in [start, end], who are
            // not already in member.matched, and who are not the player.
            var members = area._members.Where(m => m.data.honor >= start && m.data.honor <= end && member.matched.FirstOrDefault(e => e.fkey.sid == m.data.sid && e.fkey.pid == m.data.pid) == null && !(m.data.sid == member.data.sid && m.data.pid == member.data.pid)).ToList();
            // Widens the honor window downward by one step at a time, at most five times, until
            // there are five candidates. With honor 8 the window is [8,8], then [7,8], up to
            // [3,8]. The lower bound never drops below 1, and opponents above the player's own
            // honor are never picked.
            while (members.Count < 5 && count < 5)
            {
                count++;
                start = Math.Max(1, member.data.honor - count);
                members = area._members.Where(m => m.data.honor >= start && m.data.honor <= end && member.matched.FirstOrDefault(e => e.fkey.sid == m.data.sid && e.fkey.pid == m.data.pid) == null && !(m.data.sid == member.data.sid && m.data.pid == member.data.pid)).ToList();
            }
            PlayerDetail ret;
            PlayerKey rival;
            // With no human candidate, a robot opponent is created. Its level is drawn from the
            // area's sign-up table, whose Robot field is parsed into a pair of bounds. The
            // player's own id is then recorded as the rival.
            if (members.Count == 0)
            {
                var tRankSignUp = GameTables.GetTRankSignUpByArea(member.data.area);
                if (tRankSignUp == null) return null;
                ret = new PlayerDetail();
                ret.playerInfo = new PlayerInfo();
                var item = tRankSignUp.Robot.ToItem(GameTables.itemSeparator1);
                ret.playerInfo.level = member.rand.Next(item.type, item.count);      //随即匹配
                rival = Info.id;
            }
            else
            {
                // Shuffles with the member's own random source and takes the first entry, so any
                // candidate in the final window can be picked.
                members.Shuffle(member.rand);
                ret = await QueryPlayerDetail(members[0].pInfo.id);
                rival = members[0].pInfo.id;
            }
            // A battle is only recorded when opponent details came back. Callers receive null when
            // no battle was opened.
            if (ret != null)
            {
                _battle = new BattleRankPvP(this, rival, 0);
            }
            return ret;
        }
        //结束战斗
        public async Task<RankPvPMemberInfo> EndRankPvPWith(PlayerKey rival, bool win, bool server = false)
        {
            // Without an open battle there is nothing to settle. The later early exits also clear
            // _battle, so a failed settlement never leaves the player stuck in a battle.
            if (_battle == null)
            {
                return null;
            }
            if (_battle._battleType != BattleType.rankPvp)
            {
                Log.Error("EndRankPvPWith:sid:{0},pid:{1},battleType:{2}", Key.sid, Key.pid, _battle._battleType);
                _battle = null;
                return null;
            }
            // Client calls must pass PmsUnchecked. Server calls from Reload skip this check.
            if (!server && PmsUnchecked("EndRankPvPWith"))
            {
                _battle = null;
                return null;
            }
            var now = DateTime.Now.TimeOfDay;
            // The end check uses RankClosingHoursReal, not the RankClosingHours used to start.
            // This lets a battle started near closing be settled under a separate limit.
            if (now < GameTables.Constant.RankOpeningHours || now > GameTables.Constant.RankClosingHoursReal)
            {
                Log.Warning("EndRankPvPWith:time out:sid:{0},pid:{1},now:{2}", Key.sid, Key.pid, now);
                _battle = null;
                return null;
            }
            RankPvPMember member;
            if (!RankPvP._rankPvPMembers.TryGetValue(Key, out member))
            {
                Log.Warning("EndRankPvPWith:should sign up:sid:{0},pid:{1}", Key.sid, Key.pid);
                _battle = null;
                return null;
            }
            if (member.data.area == 0)
            {
                Log.Warning("EndRankPvPWith:should sign up:sid:{0},pid:{1}", Key.sid, Key.pid);
                _battle = null;
                return null;
            }
            if (member.data.honor == 0)
            {
                Log.Warning("EndRankPvPWith:should finish classification:sid:{0},pid:{1}", Key.sid, Key.pid);
                _battle = null;
                return null;
            }
            RankPvPMemberInfo ret;
            // Once the win streak reaches RankVictoryCountMax, the result goes to the area's
            // second qualifying round. Otherwise the normal arena settlement runs.
            if (member.data.victoryCount >= GameTables.Constant.RankVictoryCountMax)    //连胜n次
            {
                var area = RankPvP.Alloc(member.data.area);
                if (area == null)
                {
                    _battle = null;
                    return null;
                }
                ret = await area.EndTheSecondQualifyingRound(win, member);
            }
            else
            {
                ret = await RankPvP.EndRankPvP(win, member);
            }
            // Clears the battle whatever the result, then counts a successful settlement toward
            // seven-day event progress.
            _battle = null;
            if (ret != null && HasActivity(Key.sid, ActivityType.sevendays)) UpdateSevendaysRewardProgress(SevendaysType.rankPvP, 1, true);
            return ret;
        }

        /// <summary>
        /// 连胜
        /// </summary>
        /// <returns></returns>
        public List<RankPvPMemberInfo> GetJinJiMembers()
        {
            // Returns an empty list instead of null when the player is not signed up or has no
            // area, so callers can always iterate the result.
            RankPvPMember member;
            if (!RankPvP._rankPvPMembers.TryGetValue(Key, out member))
            {
                Log.Warning("StartRankPvP:should sign up:sid:{0},pid:{1}", Key.sid, Key.pid);
                return new List<RankPvPMemberInfo>();
            }
            if (member.data.area == 0)
            {
                Log.Warning("StartRankPvP:should sign up:sid:{0},pid:{1}", Key.sid, Key.pid);
                return new List<RankPvPMemberInfo>();
            }
            var area = RankPvP.Alloc(member.data.area);
            // The area filters the streak-round members by the player's honor.
            var members = area.GetTheSecondQualifyingRoundMembers(member.data.honor);
            return members;
        }



        public List<RankPvPMemberInfo> GetSignUpMembers()
        {
            RankPvPMember member;
            if (!RankPvP._rankPvPMembers.TryGetValue(Key, out member))
            {
                Log.Warning("StartRankPvP:should sign up:sid:{0},pid:{1}", Key.sid, Key.pid);
                return new List<RankPvPMemberInfo>();
            }
            if (member.data.area == 0)
            {
                Log.Warning("StartRankPvP:should sign up:sid:{0},pid:{1}", Key.sid, Key.pid);
                return new List<RankPvPMemberInfo>();
            }
            var area = RankPvP.Alloc(member.data.area);
            return area.GetSignUpMembers(member.data.honor);
        }
        public async Task<GetRankListRet> GetRankPvPKingRanks()
        {
            var ret = new GetRankListRet();
            // Hands the shared _kings list to the caller directly. An empty list gives null rather
            // than a result without a first player.
            ret.ranks = RankPvP._kings;
            if (ret.ranks.Count > 0)
            {
                // Only the top entry is loaded with full player details.
                ret.first = await QueryPlayerDetail(ret.ranks[0].info.id);
            }
            else return null;
            return ret;
        }
        public async Task<GetRankListRet> GetRankPvPMasterRanks()
        {
            var ret = new GetRankListRet();
            // Works the same way as the king ranks, but uses the shared _masters list.
            ret.ranks = RankPvP._masters;
            if (ret.ranks.Count > 0)
            {
                ret.first = await QueryPlayerDetail(ret.ranks[0].info.id);
            }
            else return null;
            return ret;
        }
        #region 商城
        /// <summary>
        /// Rerolls the mystery shop. A paid refresh always rerolls, while a free call only rerolls
        /// once the cooldown has passed. Both return the current shop info.
        /// </summary>
        public MysteryShopRefreshRet RefreshMysteryShop(bool refresh)
        {
            var ret = new MysteryShopRefreshRet();
            var data = _mysteryShop;
            bool isRefresh = false;       //模式刷新
            if (refresh)
            {
                var price = new Item(GameTables.Constant.MysteryShopPrice.type, GameTables.Constant.MysteryShopPrice.count);
                // The price grows linearly with paid refreshes. With base 20, step 10 and two
                // earlier paid refreshes, the price is 20 + 10 × 2 = 40.
                price.count += GameTables.Constant.MysteryShopPriceAdd.count * data.freshCount;
                if (!CheckAnything(price.type, price.count))           //检查玩家消耗品是否足够消耗
                {
                    Log.Warning("RefreshMysteryShop:not enough item:{0},{1}", price.type, price.count);
                    return null;
                }
                ret.price = price;
                // The log entry records freshCount before it is increased, so the first paid
                // refresh is logged as 0.
                SpendAnything(price.type, price.count, "刷新神秘商店", "刷新神秘商店", 1, OperationType.刷新神秘商店, MakeGet(data.freshCount, 1));
                data.freshCount++;
                isRefresh = true;
            }
            else
            {
                // MysteryShopRefreshCD is used as hours. A free reroll happens when at least that
                // many hours have passed since data.last, which any reroll resets.
                var cd = GameTables.Constant.MysteryShopRefreshCD;
                var span = DateTime.Now - data.last;
                var timeout = span >= new TimeSpan(cd, 0, 0);
                if (timeout)
                {
                    isRefresh = true;
                }
            }
            if (isRefresh)
            {
                // Replaces every slot with new stock, which also resets the per-slot purchase
                // counts stored in goods.count.
                data.items = GameTables.RefreshMysteryShop(rand);
                data.last = DateTime.Now;
                UpdateMysteryShop(true);
            }
            ret.info = data.Info;
            return ret;
        }
        /// <summary>
        /// Buys one unit from mystery-shop slot index. goods.count is the number bought from that
        /// slot, checked against the table's countLimit when countLimit is positive.
        /// </summary>
        public BuyShopItemRet BuyMysteryShopItem(int index)
        {
            var item = _mysteryShop;
            if (index < 0 || index >= item.items.Count)
            {
                return null;
            }
            var goods = item.items[index];
            var tb = GameTables.GetTMysteryShop(goods.type);
            if (tb.data.countLimit > 0 && goods.count >= tb.data.countLimit)
            {
                return null;
            }
            var price = new Item(tb.price.type, tb.price.count);
            var benifit = this.VipBenifit;
            // The VIP discount is a fraction taken off the price, and the cast drops the
            // remainder. For example, a price of 99 with a 0.2 discount becomes (int)79.2 = 79.
            price.count = (int)(price.count * (1.0 - benifit.Discount));         //金币折扣

            if (!CheckAnything(price.type, price.count))         //检查消耗品是否足够
            {
                return null;
            }
            // The purchase count is raised and the shop marked dirty before the currency is spent,
            // all after the balance check has passed.
            goods.count++;
            UpdateMysteryShop(true);
            SpendAnything(price.type, price.count, "购买神秘商店物品", tb.goods.type + "", tb.goods.count, OperationType.购买神秘商店物品, MakeGet(tb.goods));
            var ret = new BuyShopItemRet();
            var rewards = new GetMailItemRet();
            GetReward(ref rewards, tb.goods, "购买神秘商店物品");
            // Table entries with a non-zero notify send a server-wide notice that names the player
            // and the item.
            if (tb.data.notify != 0)
            {
                SendSystemNotice(SystemNoticeType.mysteryShop, new[] { Info.name, GameTables.TItemTbl[tb.goods.type].name });
            }
            ret.costs = new List<Item>();
            ret.costs.Add(price);
            ret.gets = rewards;
            return ret;
        }


        //刷新商店
        public ShopInfo RefreshShop(int shop)      //商店种类
        {
            // Uses a shop refresh. Free refreshes build up over time up to MaxCount, and a refresh
            // is paid for only when none are left.
            var now = DateTime.Now;
            var data = _activityInfo.shops.FirstOrDefault(s => s.type == shop);
            if (data == null)
            {
                return null;
            }
            var shopType = GameTables.GetShopTypeClassData(shop);    //商店类型
            if (shopType == null)
            {
                return null;
            }
            var recoverTime = shopType.recoveTime;
            // Adds one free refresh per recoverTime seconds of elapsed time. With recoverTime 3600
            // and 7500 seconds elapsed: inc = 2 and remain = 300.
            var span = (int)(now - data.time).TotalSeconds;
            var inc = span / recoverTime;
            var remain = span % recoverTime;
            if (inc > 0)
            {
                // Below the cap, time is set back by remain so the 300 partial seconds still count
                // toward the next refresh. At the cap the timer restarts from now, and leftover
                // time is dropped.
                data.count = Math.Min(data.count + inc, shopType.MaxCount);     //刷新时间内次数
                if (data.count == shopType.MaxCount)
                    data.time = now;
                else
                    data.time = now.AddSeconds(-remain);
            }
            // A free refresh is used first. The table price is only checked and charged when the
            // count is zero.
            if (data.count > 0)
            {
                data.count--;
            }
            else
            {
                var price = shopType.price.ToItem(';');
                if (!CheckAnything(price.type, price.count))
                {
                    return null;
                }
                SpendAnything(price.type, price.count, "刷新商城物品消耗", "300" + shop, 1, (OperationType)25 + shop, MakeGet(shop, 1));
            }

            if (HasActivity(Key.sid, ActivityType.sevendays))
                UpdateSevendaysRewardProgress(SevendaysType.refreshShopCount, 1, true);
            // The shop is rerolled in place through the ref argument, after which the three
            // refresh counters are raised and the shop and quest data saved.
            GameTables.RefreshShop(ref data, rand);
            var qp = _questProgress;
            qp.dailyShopFreshCount++;
            qp.shopFreshCount++;
            qp.wShopFreshCount++;
            UpdateShops(true);
            UpdateQuestProgress(true);
            UpdateQuestProgress(QuestCategory.daily, false, true);
            UpdateQuestProgress(QuestCategory.main, false, true);
            UpdateQuestProgress(QuestCategory.promoter, false, true);
            return data;
        }

        /// <summary>
        ///碎片商店刷新
        /// </summary>
        /// <returns></returns>
        public FragmentsShopInfo RefreshFragmentsShop()
        {
            // The fragment shop refreshes for free once refreshTime seconds have passed since
            // data.time. An earlier refresh is paid for and adds to data.count.
            var data = _activityInfo.fragShop;
            var ext = Ext;
            if (data == null)
            {
                Log.Error("碎片商店信息为空");
                return null;
            }
            else
            {
                var shopType = GameTables.GetShopRackClassData(1);
                if (shopType == null)
                {
                    Log.Error("碎片商店表的信息为空");
                    return null;
                }
                var recoverTime = shopType.refreshTime;
                var now = DateTime.Now;
                var span = (now - data.time).TotalSeconds;
                if (span < recoverTime)
                {
                    var cost = GameTables.Constant.RefreshShopCost.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2, "");
                    var count = 20;     //默认20
                    // The cost list holds (threshold, price) pairs checked in list order, and the
                    // last pair whose threshold data.count has reached sets the price. With pairs
                    // (0,20) and (5,50) and count 6, the price is 50. If no pair matches, the
                    // default is 20.
                    foreach (var item in cost)
                    {
                        if (data.count >= item.type)        //次数超过了
                        {
                            count = item.count;
                        }
                    }
                    var price = new Item { type = 2, count = count };
                    if (!CheckAnything(price.type, price.count))
                    {
                        Log.Warning("道具数量不足");
                        return null;
                    }
                    // A paid refresh leaves data.time unchanged, so the free-refresh timer keeps
                    // running from the last free refresh.
                    SpendAnything(price.type, price.count, "刷新碎片商店消耗", price.ToString(), 1, OperationType.刷新碎片商店, null);
                    data.count++;
                }
                else                  //刷新时间 冷却时间
                {
                    data.time = now;
                }
                // The item list is cleared before the table fills it again, so no old stock stays.
                data.items.Clear();
                GameTables.RefreshFragmentShop(ref data, rand);
                UpdateFragShop(true);
                return data;
            }
        }

        /// <summary>
        /// 碎片商店
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BuyShopItemRet BuyPmFragment(int id, int itemId)
        {
            // The price comes from the rack table entry id, while the stock entry is looked up by
            // itemId in the player's fragment shop.
            var data = GameTables.GetShopRackClassData(id);
            if (data == null)
            {
                Log.Error("没有获得碎片商店表数据");
                return null;

            }
            var fragShop = _activityInfo.fragShop;
            var item = fragShop.items.FirstOrDefault(e => e.type == itemId);
            if (item == null)
            {
                Log.Error("没有该道具信息：{0}", itemId);
                return null;
            }
            // item.count holds the purchases left for this fragment and is decreased by one per
            // purchase.
            if (item.count <= 0)
            {
                Log.Warning("已没有购买次数");
                return null;
            }
            var cost = data.money.ToItem(';');
            if (!CheckAnything(cost.type, cost.count))
            {
                Log.Warning("玩家道具数量不足以购买");
                return null;
            }
            item.count--;
            SpendAnything(cost.type, cost.count, "购买宠物碎片消耗", null, 1, OperationType.购买宠物碎片, MakeGet(itemId, 1));
            var costs = new List<Item>() { cost };
            var ret = new BuyShopItemRet();
            ret.costs = costs;
            //获得奖励
            var rewards = new GetMailItemRet();
            // Each purchase gives a fixed bundle of five of the fragment item.
            var soap = new Item { type = itemId, count = 5 };
            GetReward(ref rewards, soap, "购买碎片商店获得");
            ret.gets = rewards;
            UpdateFragShop(true);
            return ret;
        }

        public FragmentsShopInfo GetFragmentsShopInfo()
        {
            var data = _activityInfo.fragShop;
            if (data == null)
            {
                Log.Error("没有获得碎片商店表数据");
                return null;
            }
            return data;
        }

        #endregion

        //购买商店商品
        public BuyShopItemResult BuyShopItem(int shop, int id, int count)
        {
            var now = DateTime.Now;
            // Checks run in order: quantity range, table entry, purchase gate, sale window,
            // per-purchase limit, balance. Nothing is changed until all of them pass.
            if (count < 1 || count > 5000)
            {
                Log.Error("BuyShopItem:sid:{0},pid:{1},invalid count:{2}", Key.sid, Key.pid, count);
                return null;
            }
            var tb = GameTables.GetTShop(id);
            if (tb == null)
            {
                Log.Warning("不存在的商店id" + id);
                return null;
            }

            switch (tb.buyLimitType)
            {
                // Gate type 1 requires the player's gym honor level to be at least buyLimitNumber.
                // Other gate types are not checked here.
                case 1:
                    if (_battleProgress.gymInfo.info.honorLevel < tb.buyLimitNumber)
                        return null;
                    break;
            }


            // The start and end times apply only when their strings are set, and are compared
            // using the parsed values.
            if (!string.IsNullOrEmpty(tb.startTime))
            {
                if (tb.parsedStartTime > now)
                {
                    Log.Error("BuyShopItem:sid:{0},pid:{1},refreshCycle:{2},startTime:{3}", Key.sid, Key.pid, tb.refreshCycle, tb.startTime);
                    return null;
                }
            }
            if (!string.IsNullOrEmpty(tb.dedTime))
            {
                if (now > tb.parsedDedTime)
                {
                    Log.Error("BuyShopItem:sid:{0},pid:{1},refreshCycle:{2},dedTime:{3}", Key.sid, Key.pid, tb.refreshCycle, tb.dedTime);
                    return null;
                }
            }
            if (tb.countLimit > 0 && tb.countLimit < count)
            {
                Log.Error("BuyShopItem:sid:{0},pid:{1},invalid count:{2}/{3}", Key.sid, Key.pid, tb.countLimit, count);
                return null;
            }
            // Price and goods are both multiplied by count. Buying 3 of an entry priced 50 that
            // gives 2 charges 150 and grants 6.
            var price = new Item(tb.parsedPrice.type, tb.parsedPrice.count * count);
            var goods = new Item(tb.parsedGoods.type, tb.parsedGoods.count * count);
            if (!CheckAnything(price.type, price.count))
            {
                Log.Warning(string.Format("道具数量不足id:{0} count:{1} sid:{2} pid:{3}", price.type, price.count, Key.sid, Key.pid));
                return null;
            }
            var shopType = GameTables.GetShopTypeClassData(tb.type);     //shopTypeTable
            if (shopType == null)
            {
                Log.Warning("BuyShopItem:unkown shop type:{0}", tb.type);
                return null;
            }
            var shopInfo = _activityInfo.shops.FirstOrDefault(e => e.type == tb.type);
            // If the player has no record for this shop type, CheckNewShop may add one. The lookup
            // then runs again, and a shop still missing is rejected.
            if (shopInfo == null && GameTables.CheckNewShop(_activityInfo.shops, rand))
                UpdateShops(true);
            shopInfo = _activityInfo.shops.FirstOrDefault(e => e.type == tb.type);
            if (shopInfo == null)
            {
                Log.Warning("BuyShopItem:no shop info:{0}", tb.type);
                return null;
            }
            // A refreshing shop (recoveTime > 0) stores remaining stock in items, which must
            // already list the product and is decreased. With countLimit 0 the product must still
            // be listed, but the stock is not changed.
            if (shopType.recoveTime > 0)
            {
                var remain = shopInfo.items.FirstOrDefault(e => e.type == id);
                if (remain == null)
                {
                    Log.Warning(string.Format("商店不存在的商品:{0} 商店:{1}", id, shopInfo.type));
                    return null;
                }
                if (tb.countLimit > 0)
                {
                    if (remain.count - count < 0)
                    {
                        Log.Error("BuyShopItem:sid:{0},pid:{1},remain count limit:{2}/{3}", Key.sid, Key.pid, remain.count, count);
                        return null;
                    }
                    remain.count -= count;
                }
                UpdateShops(true);      //更新商店信息
            }
            else
            {
                // A shop without refresh stores the total bought so far for each product, starting
                // from 0. With a limit of 10, 7 already bought and 4 requested, 11 > 10 is
                // rejected.
                if (shopInfo.items == null)
                    shopInfo.items = new List<Item>();
                if (tb.countLimit > 0)
                {
                    var item = shopInfo.items.FirstOrDefault(e => e.type == id);     //已经购买的次数
                    if (item == null)
                    {
                        item = new Item(id, 0);
                        shopInfo.items.Add(item);
                    }
                    if (item.count + count > tb.countLimit)     //次数的限制
                    {
                        Log.Error("BuyShopItem:sid:{0},pid:{1},count limit:{2}/{3}", Key.sid, Key.pid, tb.countLimit - item.count, count);
                        return null;
                    }
                    item.count += count;
                }
                UpdateShops(true);      //更新商店信息
            }
            var ret = new BuyShopItemResult();
            var costs = new List<Item>() { price };
            ret.costs = costs;
            // The log operation type and the notice are chosen by the shop argument, while the
            // stock rules use tb.type from the table.
            SpendAnything(price.type, price.count, "购买商店物品消耗", goods.type + "", goods.count, (OperationType)45 + shop, MakeGet(goods.type, goods.count));
            var rewards = new GetMailItemRet();
            ret.gets = rewards;
            GetReward(ref rewards, goods, "购买商店物品获得");
            // Only shop 1 sends the server-wide purchase notice, and only for entries with notify
            // set.
            if (shop == 1 && tb.notify != 0)
            {
                SendSystemNotice(SystemNoticeType.PVPshop, new[] { Info.name, GameTables.TItemTbl[goods.type].name });
            }
            // Returns all of the player's shop records so the client can redraw the stock counts.
            ret.data = _activityInfo.shops;
            return ret;
        }

        /// <summary>
        /// 塔商品
        /// </summary>
        /// <returns></returns>
        public BuyShopItemRet BuyTowerShopItem(int id, int count)
        {
            // Tower shop purchases allow 1 to 1000 units and have no stock or sale-window limits.
            // Only the balance is checked before spending and granting.
            if (count < 1 || count > 1000)
            {
                Log.Warning("BuyTowerShopItem:invalid count:{0}", count);
                return null;
            }
            var tb = GameTables.GetTTowerShop(id);
            if (tb == null) return null;
            var price = new Item(tb.price.type, tb.price.count * count);
            var goods = new Item(tb.goods.type, tb.goods.count * count);
            if (!CheckAnything(price.type, price.count)) return null;
            var ret = new BuyShopItemRet();
            var costs = new List<Item>() { price };
            ret.costs = costs;
            SpendAnything(price.type, price.count, "购买塔物品消耗", goods.type + "", goods.count, OperationType.购买地底商店, MakeGet(goods.type, goods.count));
            var rewards = new GetMailItemRet();
            ret.gets = rewards;
            GetReward(ref rewards, goods, "购买塔物品获得");
            return ret;
        }
    }
}
