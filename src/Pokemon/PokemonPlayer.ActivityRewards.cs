/*
 * Claim, purchase and draw handlers for the player's time-limited activities, daily sign-in and a
 * few one-off gifts. Most handlers check with HasActivity that the activity is open on this
 * server, fetch the server's table row through GameTables, and validate saved progress kept in
 * _activityInfo.eventInfo (sign-in uses Ext and _questProgress). When every check passes, a
 * handler marks the claim, persists with UpdateEventInfo or UpdateExts, charges with the Spend
 * helpers and grants items through GetReward into the returned object. Any failed check returns
 * null before any state is changed.
 */
using EasyGame;
using Game;
using Pokemon.Protocol;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pokemon
{
    public partial class PokemonPlayer
    {
        /// <summary>
        /// 1元礼包
        /// </summary>
        /// <param name="type">0为领取状态改变 1为1元宝石增加</param>
        public GetMailItemRet GetOneYuanRecharge(int type = 0)
        {
            // Both branches need the one-yuan activity to be open on this server.
            if (!HasActivity(Key.sid, ActivityType.Activity_Onereward))
            {
                Log.Warning("GetOneYuanRecharge:none activity,sid:{0},pid:{1}", Key.sid, Key.pid);
                return null;
            }
            var info = _activityInfo.ext;
            // Type 1 raises the gem amount that the gift will pay. Other types try to claim the
            // gift, which needs oneYuanRecharge to be 1 and moves it to 2.
            if (type == 1) // 1元宝石增加
            {
                var OneRewardBeginning = GameTables.Constant.OneRewardBeginning;
                // A value below the starting amount jumps to start plus one step, and otherwise
                // grows by one step. The result is capped at the ending constant. With beginning
                // 10, space 5 and ending 30, successive calls give 15, 20, 25, 30, 30.
                if (info.OneYuanDiamond < OneRewardBeginning)
                    info.OneYuanDiamond = OneRewardBeginning + GameTables.Constant.OneRewardSpace;
                else
                    info.OneYuanDiamond += GameTables.Constant.OneRewardSpace;
                info.OneYuanDiamond = Math.Min(info.OneYuanDiamond, GameTables.Constant.OneRewardEnding);
                UpdateOnYuanDimaond(true);
            }
            else if(_activityInfo.oneYuanRecharge == 1)// 领取
            {
                var data = GameTables.GetTHuoOneRMB(Key.sid);
                if (data == null)
                {
                    Log.Error("GetOneYuanRecharge:none reward data,sid:{0},pid:{1}", Key.sid, Key.pid);
                    return null;
                }
                // The claim flag is set to 2 and saved before the rewards are granted, so this
                // branch cannot grant the gift a second time.
                _activityInfo.oneYuanRecharge = 2;
                UpdateOneYuanRecharge(true);
                var ret = new GetMailItemRet();
                var items = data.parsedItem;
                for (int i = 0; i < items.Count; i++)
                {
                    // Rows of item type 2, the type this file also passes to CheckGem and
                    // SpendGem, pay the gem amount built up through type 1 calls instead of the
                    // table's count.
                    if (items[i].type == 2)
                    {
                        items[i].count = _activityInfo.ext.OneYuanDiamond; // 领取时宝石数量
                    }
                }
                GetReward(ref ret, items, "1元礼包");
                return ret;
            }
            // Also reached when type is not 1 and the gift is not in its claimable state 1.
            return null;
        }
        /// <summary>
        /// 财神兔
        /// </summary>
        /// <param name="id"></param>
        public BuyShopItemRet GetMammonRabbitGift(int id)
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_MammonagainstRabbit))
            {
                Log.Warning("GetMammonRabbitGift:no activity:{0}", ActivityType.Activity_MammonagainstRabbit);
                return null;
            }
            var mammon = _activityInfo.eventInfo.mammonRabbit;
            // The saved value is the ID of the last tier bought. The client must send that value,
            // and the next tier row is looked up as id + 1, so tiers are bought strictly in order.
            if (id != mammon.mammonRabbit)
            {
                Log.Warning("GetMammonRabbitGift:should get id:{0}", mammon.mammonRabbit);
                return null;
            }
            var data = GameTables.GetTMammonRabbit(Key.sid, id + 1);
            if (data == null)
                return null;
            var vip = VipBenifit;
            // The player's VIP level must reach the tier's Lv.
            if (vip.level < data.Lv)
            {
                Log.Warning("GetMammonRabbitGift:vip limit:{0}/{1}", vip.level, data.Lv);
                return null;
            }
            Item costItem = new Item(2, data.Price);
            // Gems are checked here, before any state changes, so a player who cannot pay changes
            // nothing.
            if (!CheckGem(costItem.count))
                return null;
            // The tier is advanced and saved before the price is spent and data.Item gems are
            // added.
            mammon.mammonRabbit = data.ID;
            UpdateEventInfo(true);
            // The spend is logged with a reference string made by joining 800 and the id as text,
            // so id 3 gives "8003".
            SpendGem(costItem.count, "财神兔兔", 800 + "" + id, 1, OperationType.财神兔兔, MakeGet(id, 1));

            Item getItem = new Item(2, data.Item);
            AddGem(getItem.count, "财神兔兔");

            var costs = new List<Item>();
            costs.Add(costItem);
            var gets = new GetMailItemRet();
            gets.items.Add(getItem);

            var ret = new BuyShopItemRet();
            ret.costs = costs;
            ret.gets = gets;
            return ret;
        }
        /// <summary>
        /// 集字活动
        /// </summary>
        /// <returns></returns>
        public BuyShopItemRet GetCollentReward(int id)
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_CollectWords))
                return null;
            var data = GameTables.GetTHuoCollent(Key.sid, id);
            if (data == null)
                return null;
            // collents stores one Item per word id, with type set to the id and count set to how
            // many times it has been exchanged. A missing record is created with count 0.
            var collent = _activityInfo.eventInfo.collent;
            if (collent.collents == null)
                collent.collents = new List<Item>();
            var record = collent.collents.FirstOrDefault(i => i.type == id);
            if (record == null)
            {
                record = new Item(id, 0);
                collent.collents.Add(record);
            }
            // Exchanges stop once the count reaches the row's countLimit. With a limit of 3,
            // counts 0, 1 and 2 pass.
            if (!(record.count < data.countLimit))
                return null;
            var costItems = data.costItems;
            var reward = data.reward;
            // Every cost item is checked before any is spent, so a shortage in one item leaves the
            // others untouched.
            foreach (Item item in costItems)
            {
                if (!CheckItem(item.type, item.count))
                    return null;
            }
            // The counter is raised and saved before spending and granting.
            record.count++;
            UpdateEventInfo(true);
            SpendItems(costItems, "集字活动消耗", OperationType.集字活动消耗, MakeGet(reward));
            var get = new GetMailItemRet();
            var ret = new BuyShopItemRet();
            GetReward(ref get, reward, "集字活动获得");
            ret.gets = get;
            ret.costs = new List<Item>(costItems);
            return ret;
        }

        /// <summary>
        /// 领取十连福利
        /// </summary>
        /// <returns></returns>
        public Pokemon.Protocol.GetTDecenniumGiftRet GetTDecenniumGift(int id)
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_TenFiveHundredWelfare))
            {
                Log.Warning("GetTDecenniumGift:no activity:{0}", ActivityType.Activity_TenFiveHundredWelfare);
                return null;
            }
            var tdec = _activityInfo.eventInfo.tdecennium;
            // states lists the gift ids already claimed, so each id pays once.
            if (tdec.states.Contains(id))
            {
                Log.Warning("GetTDecenniumGift:has got id:{0}", id);
                return null;
            }
            var data = GameTables.GetTDecennium(Key.sid, id);
            if (data == null)
                return null;
            // The progress counter number must reach the gift's target.
            if (tdec.number < data.target)
            {
                Log.Warning("GetTDecenniumGift:level limit:{0}/{1}", tdec.number, data.target);
                return null;
            }
            // The updated tdecennium state goes back to the client next to the reward.
            tdec.states.Add(id);
            UpdateEventInfo(true);
            var ret = new GetTDecenniumGiftRet();
            var items = new GetMailItemRet();
            GetReward(ref items, data.reward, "十连福利");
            ret.reward = items;
            ret.tenGetGift = tdec;
            return ret;
        }

        /// <summary>
        /// 领取七天累登录礼包
        /// </summary>
        /// <returns></returns>
        public GetMailItemRet GetFesLoginReward(int days)
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_CaptureLogin))
                return null;
            var fes = _activityInfo.eventInfo.fesLogin;
            // states holds the day numbers already claimed. A claim for a given day needs the
            // accumulated login count fes.days to be at least that day.
            if (fes.states.Contains(days))
                return null;
            var data = GameTables.GetTHuoPolit(Key.sid, days);
            if (data == null)
                return null;
            if (fes.days < days)
                return null;
            fes.states.Add(days);
            UpdateEventInfo(true);
            var ret = new GetMailItemRet();
            GetReward(ref ret, data.parsedGetItem, "登录有礼");
            return ret;
        }
        /// <summary>
        /// 点击金蛋
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Item HitGoldenEggs(int index)
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_GoldenEgg))
                return null;
            // eggs.items holds one entry per egg. state 0 means unopened, 1 means opened but not
            // collected (GetGoldenEggs moves it on) and 2 means collected.
            var eggs = _activityInfo.eventInfo.goldenEggs;

            int loopCount;
            // Returns the row for this egg index and sets loopCount to the number of eggs on the
            // board.
            var data = GameTables.GetTGoldenEggs(Key.sid, index, out loopCount);

            if (data == null)
                return null;

            // The cost is only checked here. It is spent after the prize is drawn and saved.
            if(!CheckItem(data.costItemType, data.costItemCount))
                return null;

            int itemCount = eggs.items.Count;
            // The saved list is padded with fresh unopened eggs up to loopCount, so a new or
            // shorter board can be indexed.
            if (itemCount < loopCount)
            {
                for (int i = itemCount; i < loopCount; i++)
                {
                    eggs.items.Add(new GoldenEggsItem());
                }
            }

            var item = eggs.items[index];
            // An egg can be hit only once.
            if (item.state != 0)
                return null;

            // The prize is drawn from the row's loot with the player's random source and kept on
            // the egg until GetGoldenEggs collects it.
            var get = GameTables.Gashapon(data.loot, rand);
            item.state = 1;
            item.item = get;

            UpdateEventInfo(true);
            SpendItem(data.costItemType, data.costItemCount, "金蛋送礼", OperationType.金蛋送礼, MakeGet(get), true);
            return get;
        }
        /// <summary>
        /// 再次点击金蛋领取物品
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Pokemon.Protocol.GetGoldenEggsRet GetGoldenEggs(int index)
        {
            // There is no activity check here. The reset further down runs only while the golden
            // egg activity is still open.
            var eggs = _activityInfo.eventInfo.goldenEggs;
            int count = eggs.items.Count;
            if (index < 0 || index >= count)
                return null;
            var item = eggs.items[index];
            // Only an egg that was opened by HitGoldenEggs and not yet collected can be collected.
            if (item.state != 1)
                return null;
            item.state = 2;
            var ret = new GetGoldenEggsRet();
            var reward = new GetMailItemRet();
            // A prize with no item, or with type 0, moves the egg to state 2 without granting
            // anything.
            if (item.item != null && item.item.type != 0)
            {
                GetReward(ref reward, item.item, "金蛋送礼");
            }
            bool allGet = true;
            // The board counts as finished only when no egg is unopened and no opened egg still
            // holds a prize of type above 0.
            for (int i = 0; i < count; i++)
            {
                item = eggs.items[i];
                if (item.state == 0)
                {
                    allGet = false;
                    break;
                }
                else if (item.state == 1 && item.item.type > 0)
                {
                    allGet = false;
                    break;
                }
            }
            if (allGet && HasActivity(Key.sid, ActivityType.Activity_GoldenEgg))
            {
                int c;
                // Only the count output matters here. Row 0's lookup gives the board size for the
                // fresh list of unopened eggs.
                GameTables.GetTGoldenEggs(Key.sid, 0, out c);
                eggs.items = new List<GoldenEggsItem>(c);
                for (int i = 0; i < c; i++)
                {
                    eggs.items.Add(new GoldenEggsItem());
                }
            }
            ret.reward = reward;
            ret.goldenEggs = eggs;
            UpdateEventInfo(true);
            return ret;
        }

        /// <summary>
        /// 天降钻石出现一个钻石
        /// </summary>
        /// <returns></returns>
        public Item DrawDiamond()
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_DayDownDiamond))
                return null;
            var drawDiamond = _activityInfo.eventInfo.drawDiamond;
            var drew = drawDiamond.drew;
            // chargeCount limits the number of draws. drew counts the draws made so far and also
            // picks the table row for the next draw.
            if (drawDiamond.chargeCount <= drew)
                return null;
            var data = GameTables.GetTDaysDiamond(Key.sid, drew);
            if (data == null)
                return null;
            if (!CheckGem(data.Price))
                return null;
            // Random.Next excludes its upper bound, so the +1 makes acquiremax reachable. With
            // acquiresmall 10 and acquiremax 20, any value from 10 to 20 can come out.
            int count = rand.Next(data.acquiresmall, data.acquiremax+1);
            // The won gems are added before the price is spent, and the draw counter is advanced
            // between those two steps.
            AddGem(count, "天降钻石");
            drawDiamond.drew++;
            SpendGem(data.Price, "天降钻石", 2+"", count, OperationType.天降钻石, MakeGet(2, count));
            // The returned Item carries the price in its type field and the gems won in its count.
            var ret = new Item(data.Price, count);
            UpdateEventInfo(true);
            return ret;
        }

        /// <summary>
        /// 首充团购领取
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Pokemon.Protocol.GetFirstGrouponRet GetFirstGroupon(int index)
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_FirstGroupon))
                return null;
            int maxPopulation;
            // maxPopulation is returned by the lookup but not read here.
            var data = GameTables.GetTFirstGroupon(Key.sid, index, out maxPopulation);
            var fgroupon = _activityInfo.eventInfo.firstGroupon;
            // The index must lie within the saved state list. data is used without a null
            // check, so the table is assumed to have a row for every index in that list.
            if (index < 0 || index >= fgroupon.states.Count)
                return null;
            // Each entry in states is 0 while that tier is unclaimed and 1 after.
            if (fgroupon.states[index] != 0)
                return null;
            // Two thresholds must both be met: the player's own recharge must reach doses, and the
            // server-wide group-buy total from SystemActivity must reach population.
            if (fgroupon.recharge < data.doses)
                return null;
            var server = Game.SystemActivity.Alloc(Key.sid);
            if (server._firstGroupon.recharge < data.population)
                return null;
            var reward = new GetMailItemRet();
            GetReward(ref reward, data.parsedItem, "首充团购");
            // The reward is granted before the tier is marked and saved.
            fgroupon.states[index] = 1;
            UpdateEventInfo(true);
            var ret = new GetFirstGrouponRet();
            ret.reward = reward;
            // The server-wide group-buy state is returned so the client can show the shared total.
            ret.sFirstGroupon = server._firstGroupon;
            return ret;
        }

        /// <summary>
        /// 获得签到信息
        /// </summary>
        /// <returns></returns>
        public Pokemon.Protocol.SignInfo GetSignInfo()
        {
            var now = DateTime.Now;
            var signData = Ext.sign;
            var nowMonth = now.Month;
            // Only the month number is compared. When it differs, the day counter restarts at 0
            // for the new month and the change is saved.
            if (signData.month != nowMonth)
            {
                signData.month = nowMonth;
                signData.day = 0;
                UpdateExts(true);
            }
            var signInfo = new SignInfo();
            signInfo.signData = signData;
            signInfo.rewards = GameTables.GetSignRewards(signData.month);
            // signed comes from quest progress, where GetSignReward sets signState to 1.
            signInfo.signed = _questProgress.signState;
            return signInfo;
        }
        /// <summary>
        /// 获取每日签到奖励
        /// </summary>
        /// <returns></returns>
        public GetMailItemRet GetSignReward()
        {
            // A nonzero signState means the player has already signed, so this call is rejected.
            if (_questProgress.signState != 0)
            {
                Log.Error("GetSignReward:signed");
                return null;
            }
            var now = DateTime.Now;
            var nowMonth = now.Month;
            var signData = Ext.sign;
            if (nowMonth != signData.month)
            {
                // Called for its side effect of resetting Ext.sign to the current month and day 0.
                GetSignInfo();
            }
            // The reward row is keyed by month and by the number of days already signed, so the
            // first sign of a month reads row day 0.
            var data = GameTables.GetTHuoQianDao(nowMonth, signData.day);
            if (data == null)
                return null;
            signData.day++;
            var ret = new GetMailItemRet();
            int vip = GameTables.GetVipLevel(Info.vipExp);
            Item item = new Item(data.item.type, data.item.count);
            // Players at VIP level 17 or higher get double the table count. A copy of the item is
            // doubled, so the table's row is left unchanged.
            if (!(vip < 17))
                item.count *= 2;
            GetReward(ref ret, item, "签到");
            UpdateExts(true);
            //签到任务相关
            var que = _questProgress;
            // Sets the sign-in quest state and counters, and copies them into _activityInfo.ext so
            // the activity data matches the quest progress.
            que.signState = 1;
            que.signCount++;
            que.wSignCount++;
            _activityInfo.ext.signState = que.signState;
            _activityInfo.ext.signCount = que.signCount;
            // The week, month and task quest categories are refreshed one by one before the final
            // overall progress update.
            UpdateQuestProgress(Pokemon.Protocol.QuestCategory.Quest_Week, false, true);
            UpdateQuestProgress(Pokemon.Protocol.QuestCategory.Quest_Month, false, true);
            UpdateQuestProgress(Pokemon.Protocol.QuestCategory.Quest_Task, false, true);
            UpdateQuestProgress(true);
            return ret;
        }

        /// <summary>
        /// 补签
        /// </summary>
        /// <returns></returns>
        public GetMailItemRet ReplenishSign()
        {
            var signData = Ext.sign;
            var now = DateTime.Now;
            var nowMonth = now.Month;
            // GetSignInfo does not clear limitCount, so the make-up count is reset here when the
            // month changes.
            if (nowMonth != signData.month)
            {
                signData.limitCount = 0;
                GetSignInfo();
            }
            // Make-up signs per month are capped by ReplenishSignLimit.
            if (signData.limitCount >= GameTables.Constant.ReplenishSignLimit)
            {
                Log.Warning("补签次数已经到上限");
                return null;
            }
            var data = GameTables.GetTHuoQianDao(nowMonth, signData.day);
            if (data == null)
                return null;
            // The price rises with each make-up sign. If ReplenishSignCost were 20, the first
            // three would cost 20, 40 and 60.
            int cost = GameTables.Constant.ReplenishSignCost * (signData.limitCount + 1);
            if (!CheckGem(cost))
            {
                Log.Warning("钻石数量不足,无法补签");
                return null;
            }
            // Gems are spent before the day and make-up counters advance.
            SpendGem(cost, "补签", "钻石", cost, OperationType.补签, MakeGet(data.item));

            signData.day++;
            signData.limitCount++;

            var ret = new GetMailItemRet();
            int vip = GameTables.GetVipLevel(Info.vipExp);
            Item item = new Item(data.item.type, data.item.count);
            // Uses the same VIP 17 doubling rule as the normal daily sign.
            if (!(vip < 17))
                item.count *= 2;
            GetReward(ref ret, item, "补签");
            UpdateExts(true);
            //签到任务相关
            var que = _questProgress;
            // Unlike a normal sign, a make-up sign leaves signState alone, so the player can still
            // take today's regular sign.
            que.signCount++;
            que.wSignCount++;
            _activityInfo.ext.signCount = que.signCount;
            UpdateQuestProgress(Pokemon.Protocol.QuestCategory.Quest_Week, false, true);
            UpdateQuestProgress(Pokemon.Protocol.QuestCategory.Quest_Month, false, true);
            UpdateQuestProgress(Pokemon.Protocol.QuestCategory.Quest_Task, false, true);
            UpdateQuestProgress(true);
            return ret;
        }

        /// <summary>
        /// 设置竞技场第3次免费，刷新用
        /// </summary>
        public void SetJJC3()
        {
            // jjc3 is set to the arenaWinCountToPay constant and saved.
            Ext.jjc3 = GameTables.Constant.arenaWinCountToPay;
            UpdateExts(true);
        }
        /// <summary>
        /// 获取挑战英雄失败礼包
        /// </summary>
        /// <returns></returns>
        public GetMailItemRet GetFirstFailedReward()
        {
            var ext = Ext;
            // gotFailed is a one-time flag. Once it is nonzero, this gift always returns null.
            if (ext.gotFailed != 0)
                return null;
            var ret = new GetMailItemRet();
            // A null reward list still sets the flag, so the gift is used up with nothing granted.
            if (GameTables.Constant.sympathyGiftItemID != null)
            {
                GetReward(ref ret, GameTables.Constant.sympathyGiftItemID.ToList(), "首次失败礼包");
            }
            ext.gotFailed = 1;
            UpdateExts(true);
            return ret;
        }

        /// <summary>
        /// 中秋集字活动
        /// </summary>
        /// <returns></returns>
        public BuyShopItemRet GetCollentMidReward(int id)
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_ActivityMidfestival))
            {
                Log.Debug("活动没有开启");
                return null;
            }
            var data = GameTables.GetTHappyMidAutumn(Key.sid, id);
            if (data == null)
            {
                Log.Debug("没有信息");
                return null;
            }
            var midfestival = _activityInfo.eventInfo.thuoMidfestival;
            var collents = midfestival.collents;
            if(collents == null)
            {
                collents = new List<Item>();
                midfestival.collents = collents;
            }
            // Per-id exchange records work the same way as in GetCollentReward, as an Item with
            // type set to the id and count set to exchanges done.
            var record = collents.FirstOrDefault(e => e.type == id);
            if (record == null)
            {
                record = new Item(id, 0);
                collents.Add(record);
            }

            // Exchanges stop once the record's count reaches countLimit.
            if (!(record.count < data.countLimit))
            {
                Log.Debug("数量不足");
                return null;
            }
            var costItems = data.costItems;
            var reward = data.reward;
            // All cost items are checked before any is spent.
            foreach (Item item in costItems)
            {
                if (!CheckItem(item.type, item.count))
                {
                    Log.Debug("道具不足");
                    return null;
                }

            }
            // Here items are spent and rewards granted before the exchange counter is raised and
            // saved.
            SpendItems(costItems, "中秋集字活动", OperationType.中秋集字活动, MakeGet(reward));
            var get = new GetMailItemRet();
            GetReward(ref get, reward, "中秋集字活动");
            var ret = new BuyShopItemRet();
            ret.gets = get;
            ret.costs = new List<Item>(costItems);
            record.count++;
            UpdateEventInfo(true);

            return ret;

        }

        /// <summary>
        /// 吃月饼领宝石
        /// </summary>
        /// <returns></returns>
        public Pokemon.Protocol.GetMoonCakeRet GetCakeReward(int index)
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_EatMoonCake))
            {
                Log.Debug("活动未开启");
                return null;
            }
            var moonCake = _activityInfo.eventInfo.tmoonCake;
            // pickUp lists the tiers already claimed.
            if (moonCake.pickUp.Contains(index))
            {
                Log.Debug("已领取奖励");
                return null;
            }
            // index is 1-based, so the row looked up is index - 1.
            var data = GameTables.GetTMooncake(Key.sid, index - 1);
            if(data == null)
            {
                Log.Debug("策划表没有信息");
                return null;
            }
            // The moonCake.money total recorded for the player must reach the tier's money.
            if(data.money > moonCake.money)
            {
                Log.Debug("充值的钱不够");
                return null;
            }
            moonCake.pickUp.Add(index);

            UpdateEventInfo(true);

            var ret = new GetMailItemRet();
            GetReward(ref ret, data.parsedItem, "吃月饼活动");
            var tle = new GetMoonCakeRet();

            tle.moonCake = moonCake;
            tle.ret = ret;

            return tle;
        }

        /// <summary>
        /// 获得喂养月饼排行榜
        /// </summary>
        /// <returns></returns>
        public async Task<GetRankListRet> GetRetRankList(RankType rankType)
        {
            // The rankType passed in is overwritten, so this method only ever reads the moon-cake
            // feeding ranking.
            rankType = RankType.RANK_YUANYUAN;
            var info = Info;
            int value = -1;
            value = _activityInfo.eventInfo.tyuanyuan.Feedexp;
            // A positive feeding total is pushed to the rank server first, so the list below
            // includes the player's latest score.
            if (value > 0)
            {
                PRankServer.SetRankValue(info, rankType, value);
            }

            // Fetches up to 30 ranking entries for this server.
            var list = PRankServer.GetRankList(Key.sid, info.id, rankType, 30);
            var ret = new GetRankListRet();
            // The featured first entry is the top-ranked player. When the list is empty, the
            // caller's own details are shown instead.
            if (list.Count == 0)
            {
                ret.first = await QueryPlayerDetail(info.id);
            }
            else
            {
                ret.first = await QueryPlayerDetail(list[0].info.id);
            }
            ret.ranks = list;
            return ret;
        }

        /// <summary>
        /// 喂养
        /// </summary>
        /// <returns></returns>
        public Pokemon.Yuanyuan FeetPmYuan(Item item)
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_YuanYuanMoonCake))
            {
                return null;
            }
            var yuanyuan = _activityInfo.eventInfo.tyuanyuan;
            // The feeding row is chosen by the current feeding total, and it sets which item is
            // accepted and how much each unit adds.
            var data = GameTables.GetTYuanyuan(Key.sid, yuanyuan.Feedexp);
            if (data == null)
            {
                Log.Debug("策划表没有信息");
                return null;
            }
            if (item.type != data.itemId)
            {
                Log.Debug("物品类型不匹配");
                return null;
            }
            if (item.count <= 0)
            {
                Log.Debug("物品{0}数量无效", item.type);
                return null;
            }
            // Rejects any amount that would push Feedexp past int.MaxValue. With Feedexp
            // 2,147,483,000, a feed of 10 and a count of 100, the gain of 1000 is more than the
            // 647 left, so the call is refused.
            if ((long)data.feed * item.count > (long)int.MaxValue - yuanyuan.Feedexp)
            {
                Log.Debug("物品{0}数量无效", item.type);
                return null;
            }
            // The count was checked above to be positive and the product to fit in an int, so the
            // multiplications below stay in range.
            if (!CheckItem(item.type, item.count))
            {
                Log.Debug("物品{0}数量不足", item.type);
                return null;
            }
            SpendItem(item.type, item.count, "圆圆月饼喂养", OperationType.圆圆月饼喂养, MakeGet(0, data.feed * item.count), true);
            yuanyuan.Feedexp += data.feed * item.count;
            // The new total is pushed to the ranking at once, as well as when the list is read in
            // GetRetRankList.
            PRankServer.SetRankValue(Info, RankType.RANK_YUANYUAN, yuanyuan.Feedexp);
            UpdateEventInfo(true);

            return yuanyuan;
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <returns></returns>
        public GetMailItemRet GetTYuanReward(int index)
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_YuanYuanMoonCake))
            {
                return null;
            }
            var yuanyuan = _activityInfo.eventInfo.tyuanyuan;
            // PickUp lists the tier indices already claimed.
            if (yuanyuan.PickUp.Contains(index))
            {
                Log.Debug("已领取奖励");
                return null;
            }
            var data = GameTables.GetTYuanyuans(Key.sid, index);
            if (data == null)
            {
                Log.Debug("策划表信息不存在");
                return null;
            }
            var number = yuanyuan.Feedexp;
            // The feeding total must reach the tier's overeat threshold.
            if (number < data.overeat)
            {
                Log.Debug("经验不足");
                return null;
            }
            var ret = new GetMailItemRet();
            GetReward(ref ret, data.parsedAward, "圆圆月饼");
            // The reward is granted before the tier is recorded and saved.
            yuanyuan.PickUp.Add(index);

            UpdateEventInfo(true);
            return ret;
        }

        /// <summary>
        /// 领取至尊首充
        /// </summary>
        /// <returns></returns>
        public GetMailItemRet GetNewSumRecharge(int index)
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_NewSumRecharge))
            {
                return null;
            }
            var primeCharge = _activityInfo.eventInfo.primeCharge;
            // states lists the tier indices already claimed.
            if (primeCharge.states.Contains(index))
            {
                Log.Debug("玩家已经领取该奖励");
                return null;
            }
            var data = GameTables.GetTPrimeRecharge(Key.sid, index);
            if (data == null)
                return null;
            // Index 0 is the first-recharge tier and needs only a recharge flag. Other tiers need
            // the total recharged to reach doses. A tier with no table row is rejected.
            if(index == 0)
            {
                if (primeCharge.recharged == 0)
                    return null;
            }
            else
            {
                if (primeCharge.sumRecharge < data.doses)
                {
                    Log.Debug("充值额度不足 r:{0} need:{1}", data.doses, primeCharge.sumRecharge);
                    return null;
                }
            }                      

            var ret = new GetMailItemRet();
            // The reward is stored as a string and parsed into items with the two table
            // separators.
            var itemLst = data.Item.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
            GetReward(ref ret, itemLst, "累计充值获得");
            // The tier is recorded only after the reward is granted.
            primeCharge.states.Add(index);
            UpdateEventInfo(true);
            return ret;
        }
        
        /// <summary>
        /// 领取每天充值
        /// </summary>
        /// <returns></returns>
        public GetMailItemRet GetEveryDayRecharge(int id)
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_EveryDayHuoRecharge))
            {
                return null;
            }
            var eventy = _activityInfo.eventInfo.everyday;

            var data = GameTables.GetTEverydayRecharge(Key.sid, id);
            if (data == null)
            {
                return null;
            }
           
            // receive lists the tier ids already claimed.
            if(eventy.receive.Contains(id))
            {
                Log.Debug("已领取该档位的奖励");
                return null;
            }

            // A tier with time 0 is gated by amount: record must be above 1 and everyRecharge must
            // reach doses. Other tiers need number to reach the tier's time.
            if (data.time == 0)
            {
                if((eventy.record <= 1) || (eventy.everyRecharge < data.doses))
                {
                    return null;
                }
            }
            else
            {
                if (eventy.number < data.time)
                {
                    return null;
                }
            }
            var ret = new GetMailItemRet();
            GetReward(ref ret, data.parsedItem, "天天充值");
            eventy.receive.Add(id);

            UpdateEventInfo(true);
            return ret;
        }


        /// <summary>
        /// 充值预约活动领奖
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public GetSumRechargeRet GetAppointmentGift(int index)
        {
            // Only two gifts exist: index 0 is the free gift and index 1 is the paid gift.
            if (index < 0 || index > 1)
                return null;
            if (!HasActivity(Key.sid, ActivityType.Activity_Appointment))
                return null;
            var data = GameTables.GetTAppointment(Key.sid);
            if (data == null)
                return null;
            var appointment = _activityInfo.eventInfo.appointment;
            var ret = new GetSumRechargeRet();
            ret.data = appointment;
            // State is a bit mask with bit 0 for the free gift and bit 1 for the paid gift. A gift
            // that is already claimed returns the current data with no get instead of null.
            if ((appointment.State & (1 << index)) != 0)
            {
                return ret;
            }
            Item item;
            if (index == 0)
            {
                item = data.parsedItemForFree;
            }
            else if (index == 1)
            {
                // The paid gift needs a nonzero Recharge. Without one, the current data is
                // returned unchanged.
                if(appointment.Recharge == 0)
                {
                    return ret;
                }
                item = data.parsedItemForPay;
            }
            else
            {
                return null;
            }
            var items = new GetMailItemRet();
            GetReward(ref items, item, "充值预约活动");
            // Setting the bit records the claim. With State 1, meaning the free gift is taken,
            // claiming index 1 makes it 3.
            appointment.State |= (1 << index);
            UpdateEventInfo(true);
            ret.get = items;
            return ret;
        }


        /// <summary>
        /// 每日定时领奖
        /// </summary>
        /// <returns></returns>
        public GetMailItemRet GetTimingGift(int id)
        {
            if (!HasActivity(Key.sid, ActivityType.Activity_TimingGift))
            {
                return null;
            }
            var timing = _activityInfo.eventInfo.timing;
            if (timing.list.Contains(id))
            {
                Log.Debug("玩家已领取");
                return null;
            }
            var data = GameTables.GetTDailyGifts(Key.sid, id);
            if (data == null)
            {
                return null;
            }
            // Uses the server's local time of day. The claim is allowed only from parsedTime
            // through parsedEndTime, both ends included.
            var nowt = System.DateTime.Now.TimeOfDay;
            if(nowt < data.parsedTime || nowt > data.parsedEndTime)
            {
                Log.Debug("时间不满足");
                return null;
            }
            var items = new GetMailItemRet();
            var itemList = data.parsedRewardList;
            GetReward(ref items, itemList, "定时领奖");
            // Each gift id can be claimed once, since timing.list records the claimed ids.
            timing.list.Add(id);
            UpdateEventInfo(true);
            return items;
        }

        /// <summary>
        /// 转幸运转盘
        /// </summary>
        /// <returns></returns>
        public LuckZhuanPanRet DrawLuckZhuanPan()
        {
            if (!HasActivity(Key.sid, ActivityType.Actovoty_LuckyWheel))
                return null;

            var l = GameTables.GetTLuckZhuanPanTbl(Key.sid);
            if (l == null || l.Count == 0)
                return null;
            var luckZhuanPan = _activityInfo.eventInfo.luckZhuanPan;
            // The wheel level lv is 0-based, and table row id lv + 1 gives the price for spinning
            // at the current level.
            var cData = l.FirstOrDefault(e => e.id == luckZhuanPan.lv + 1);
            if (cData == null)
                return null;
            var cPrice = cData.parsedPrice;
            if (cPrice == null)
                return null;
            // Affordability is checked against the current level's price before the draw.
            if (!CheckAnything(cPrice.type, cPrice.count))
                return null;
            int id;
            // The drawn row replaces cData. id reports which row came up, and that row supplies
            // the prize, experience and score.
            cData = GameTables.DrawLuckZhuanPan(Key.sid, luckZhuanPan.lv + 1, rand, out id);
            var cItem = cData.parsedItems;
            if (cItem == null)
                return null;
            // Each spin adds the drawn row's experience, which UpgradeLuckZhuanPan spends, and its
            // integral to score, which BuyLuckZhuanPan spends.
            luckZhuanPan.exp += cData.experience;
            luckZhuanPan.score += cData.integral;
            // The price checked above is spent here, with the prize logged from the drawn row.
            SpendAnything(cPrice.type, cPrice.count, "幸运转盘", cItem.type+"", cItem.count, OperationType.幸运转盘, cData.items);
            var prices = new List<Item>(1);
            prices.Add(cPrice);
            var ret = new LuckZhuanPanRet();
            ret.costs = prices;
            ret.id = id;
            var items = new GetMailItemRet();
            ret.gets = items;
            GetReward(ref items, cItem, "幸运转盘");
            ret.data = luckZhuanPan;

            UpdateEventInfo(true);
            // A nonzero zoumadeng1 on the drawn row sends a server notice with the player's name
            // and the item name, or an empty name if the item has no class data.
            if (cData.zoumadeng1 != 0)
            {
                var dI = GameTables.GetItemClassData(cItem.type);
                SendSystemNotice(SystemNoticeType.Lucky_Turntable1, Info.name, dI == null ? "" : dI.name);
            }
            return ret;
        }

        /// <summary>
        /// 提高幸运转盘
        /// </summary>
        /// <returns></returns>
        public LuckZhuanPanRet UpgradeLuckZhuanPan()
        {
            if (!HasActivity(Key.sid, ActivityType.Actovoty_LuckyWheel))
                return null;

            var l = GameTables.GetTLuckZhuanPanTbl(Key.sid);
            if (l == null || l.Count == 0)
                return null;
            var luckZhuanPan = _activityInfo.eventInfo.luckZhuanPan;
            // An upgrade needs a row for level lv + 2 to exist, so the highest level in the table
            // cannot be upgraded.
            int t = luckZhuanPan.lv + 2;
            var cData = l.FirstOrDefault(e => e.id == t);
            if (cData == null)
                return null;
            t = luckZhuanPan.lv + 1;
            // The cost and award come from the current level's row, lv + 1. A row with no positive
            // upgrade cost or no parsed award blocks upgrading.
            cData = l.FirstOrDefault(e => e.id == luckZhuanPan.lv + 1);
            if (cData == null)
                return null;
            if (cData.upgrade <= 0 || cData.parsedAward == null)
                return null;
            if (luckZhuanPan.exp < cData.upgrade)
                return null;
            // Experience is spent and the level rises by one. At lv 0 with an upgrade cost of 100
            // and exp 150, the wheel ends at lv 1 with exp 50.
            luckZhuanPan.exp -= cData.upgrade;
            luckZhuanPan.lv = t;

            UpdateEventInfo(true);
            (this as Player).ConsumeLog(167, 0, cData.upgrade, cData.award);

            var ret = new LuckZhuanPanRet();
            var items = new GetMailItemRet();
            ret.gets = items;
            GetReward(ref items, cData.parsedAward, "升级幸运转盘");
            ret.data = luckZhuanPan;
            return ret;
        }

        /// <summary>
        /// 购买幸运转盘
        /// </summary>
        /// <returns></returns>
        public LuckZhuanPanRet BuyLuckZhuanPan(int index)
        {
            if (!HasActivity(Key.sid, ActivityType.Actovoty_LuckyWheel))
                return null;

            var l = GameTables.GetTLuckZhuanPanTbl(Key.sid);
            if (l == null || l.Count == 0)
                return null;
            // index is a position in the table list, not a row id, so it is checked against the
            // list's length.
            if (index < 0 || index >= l.Count)
                return null;

            var cData = l[index];
            // A row with no positive StorePrice or no parsed commodity is not for sale.
            if (cData.StorePrice <= 0 || cData.parsedCommodity == null)
                return null;
            var luckZhuanPan = _activityInfo.eventInfo.luckZhuanPan;
            if (luckZhuanPan.score < cData.StorePrice)
                return null;
            // states holds one Item per store index, with type set to the index and count set to
            // purchases made. A missing record is created with count 0.
            var ss = luckZhuanPan.states.FirstOrDefault(e => e.type == index);
            if (ss == null)
            {
                ss = new Item(index, 0);
                luckZhuanPan.states.Add(ss);
            }
            // time caps purchases of this entry, and a time of 0 means no cap.
            if(cData.time != 0)
            {
                if (ss.count >= cData.time)
                    return null;
            }
            // Score is deducted and the purchase counted before the commodity is granted.
            luckZhuanPan.score -= cData.StorePrice;

            ss.count++;

            UpdateEventInfo(true);

            (this as Player).ConsumeLog(168, 0, cData.StorePrice, cData.commodity);

            var ret = new LuckZhuanPanRet();
            ret.data = luckZhuanPan;
            var items = new GetMailItemRet();
            ret.gets = items;
            GetReward(ref items, cData.parsedCommodity, "购买幸运转盘");
            // A nonzero zoumadeng2 sends a server notice naming the player and the bought item.
            if (cData.zoumadeng2 != 0)
            {
                var dI = GameTables.GetItemClassData(cData.parsedCommodity.type);
                SendSystemNotice(SystemNoticeType.Lucky_Turntable2, Info.name, dI == null ? "" : dI.name);
            }
            return ret;
        }
    }
}
