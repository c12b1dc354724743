/*
 * Handles a player's paid recharges, renaming and idle (onhook) rewards. Recharge records the
 * order id, adds gems and looks up the TRecharge row. It then runs RechargeActivity, which adds
 * the money to each open activity's counters and calls SpecialRecharge for per-product handling,
 * before updating the player's totals and notifying the client. The onhook methods keep pending
 * pokemon, items and the idle clock in the Extension object from Ext, bounded by a constant plus a
 * VIP allowance, and GetOnhook pays them out. Most state changes are followed by an Update... call
 * with true to persist the changed section.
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
    public partial class PokemonPlayer : global::Game.Player
    {
        /// <summary>
        /// Returns true when any other player already has this name. A failed query also returns
        /// true, so Rename refuses the name whenever the database can't be read.
        /// </summary>
        private async Task<bool> CheckSameName(string nickName)
        {
            // A row is excluded only when both sid and pid match this player, so the player's own
            // row never counts as a clash and renaming to the current name passes this check.
            string sql = "select name from t_player where name=@p0 and (sid<>@p1 or pid<>@p2);";
            List<string> players;
            try
            {
                players = await DatabaseMysql.QueryValuesAsync<string>(sql, nickName, Key.sid, Key.pid);
            }
            catch (Exception ex)
            {
                Log.Error("{0}\n{1}\nnickName:{2}", ex.Message, ex.StackTrace, nickName);
                return true;
            }

            if (players.Count == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Runs the checks that need no I/O first, then the database and gem checks; gems are spent
        /// only after every check passes. Returns false on any rejection, and true after the new
        /// name is saved and passed to the rank, guild and PvP rank services.
        /// </summary>
        public async Task<bool> Rename(string nickName)
        {
            // A configured cost below 1 disables renaming entirely, whatever name is given.
            if (GameTables.Constant.PlayerNameChangeDia < 1)
                return false;

            if (string.IsNullOrEmpty(nickName))
                return false;

            if (NameLimit(nickName))
                return false;

            if (await CheckSameName(nickName))
                return false;

            if (!GameTables.WordFilter.StringTest(nickName))
                return false;

            if (!CheckGem(GameTables.Constant.PlayerNameChangeDia))
                return false;

            // The op-log detail is MakeGet(0, 0) followed by '|' and the new name.
            SpendGem(GameTables.Constant.PlayerNameChangeDia, "改名", "改名", 1, OperationType.改名, MakeGet(0, 0) + "|" + nickName);

            // The name is written onto the object returned by Info. That same object is persisted
            // and then handed to each of the three services, so they all receive the new name.
            var oldInfo = Info;

            oldInfo.name = nickName;

            UpdatePlayerInfo(true);

            PRankServer.UpdatePlayerInfo(oldInfo);
            Guild.UpdatePlayerInfo(oldInfo);
            RankPvP.UpdatePlayerInfo(oldInfo);
            return true;
        }

        /// <summary>
        /// Applies one paid order. An order id already in orders is logged and ignored, so the same
        /// id arriving again grants nothing. The steps run in this order: gems, activity counters,
        /// magic shop delivery, lifetime recharge and VIP exp, the op log, beast shop delivery,
        /// then client notifications.
        /// </summary>
        public async Task Recharge(Backend.OrderItem order)
        {
            if (orders.Contains(order.id))
            {
                Log.Error("Recharge:已处理的订单:id:{0},order id:{1}", order.id, order.orderid);
                return;
            }
            // The id is recorded before the first await, so the guard already holds while
            // RechargeActivity is running.
            orders.Add(order.id);
            int oldVipLv = VipBenifit.level;
            // adddiamond is granted unchanged. The money-based counters use the TRecharge price
            // instead of this gem count.
            int gem = order.adddiamond;
            var playerInfo = Info;
            int newVipLv = VipBenifit.level;
            AddGem(gem, "充值");
            TRecharge tRecharge = null;
            // phoneType 0 or 1 looks the goods id up with GetTRechargeById; any other value uses
            // the iOS table.
            if (order.phoneType == 1 || order.phoneType == 0)
                tRecharge = GameTables.GetTRechargeById(order.goodsid);
            else
                tRecharge = GameTables.GetTRechargeIOSById(order.goodsid);

            Log.Debug("Recharge:sid:{0},pid:{1},money:{2},gem:{3}", Key.sid, Key.pid, tRecharge.price, gem);
            // The price is cast to int for the activity counters, dropping any fractional part.
            await RechargeActivity((int)tRecharge.price, tRecharge);
            if (oldVipLv != newVipLv)
            {
                // 神奇宝贝世界的玩家[玩家名]已经达到VIP10啦！~世界上只有少数人能够达到VIP10哦，真是太有实力啦！~大家快去膜拜一下吧~
                SendSystemNotice(SystemNoticeType.VIP升级, playerInfo.name, oldVipLv.ToString(), newVipLv.ToString());
            }
            // A non-zero MagicID marks the product as a magic shop purchase, which BuyMagicalShop
            // delivers.
            if (tRecharge.MagicID != 0)
            {
                BuyMagicalShop(tRecharge.MagicID);
            }
            // Lifetime recharge and VIP exp are added only after the activities have run. The Vip
            // title check then sees the new exp before the save.
            playerInfo.recharge += (int)tRecharge.price;
            playerInfo.vipExp += tRecharge.vipAdd;
            CheckNewTitle(TitleType.Vip, true);
            UpdatePlayerInfo(true);

            // The op log is written only for orders with a non-zero platform and a non-empty order
            // id.
            if (order.platform != 0)
            {
                if (!string.IsNullOrEmpty(order.orderid))
                {
                    int rechargeId = tRecharge != null ? tRecharge.id : 0;
                    this.OpLog("充值", JSON.Serialize(new
                    {
                        price = (int)tRecharge.price,
                        gem = gem,
                        rechargeId = rechargeId
                    }), JSON.Serialize(new
                    {
                        recharge = playerInfo.recharge,
                        gem = playerInfo.gem,
                        orderId = order.orderid,
                        vip = newVipLv
                    }));
                }
            }
            // Recharge ids of 56 and above are treated as beast shop products and go to
            // BuyRedElfTimeLimitShop.
            if (tRecharge.id >= 56)
            {
                BuyRedElfTimeLimitShop(tRecharge);
            }

            // The client gets the recharge id, price, new VIP exp and gem total, then the whole
            // activity info, which RechargeActivity and SpecialRecharge have just changed.
            IGameNotifyProxy.OnRecharge(Connection, tRecharge != null ? tRecharge.id : 0, (int)tRecharge.price, playerInfo.vipExp, playerInfo.gem);
            IGameNotifyProxy.OnActivityInfo(Connection, _activityInfo);
        }

        /// <summary>
        /// Adds this payment to the counter of every open activity. The branches are independent,
        /// so one recharge can advance several activities at once. Id 13 is kept out of most of
        /// them, and SpecialRecharge gives it its own gem grant. The daily total, 七天狂野 and 预约礼包
        /// branches don't exclude id 13. The only await is the shared SystemActivity save.
        /// </summary>
        async Task RechargeActivity(int money, TRecharge tRecharge)
        {
            EventInfo eventInfo = _activityInfo.eventInfo;
            //1.每日充值
            _activityInfo.dailyRecharge += money;
            UpdateDailyRecharge(true);

            if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.每日礼包))
            {
                eventInfo.dailyRecharged.spend += money;
                UpdateEventInfo(true);
            }

            if (tRecharge == null)
            {
                Log.Error("RechargeActivity:no recharge item for price:{0}", money);
                return;
            }
            //2.特殊充值,数量只能为1
            SpecialRecharge(money, tRecharge);
            if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.限购光明之翼))
            {
                DiamondSpend flashElf = eventInfo.flashElf;
                flashElf.spent += money;
                UpdateEventInfo(true);
            }
            if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.天降钻石))
            {
                table_天降钻石 item = GameTables.GetTDaysDiamond(Key.sid, 0);
                if (item != null)
                {
                    DrawDiamond drawDiamond = eventInfo.drawDiamond;
                    // Each single payment is compared to the threshold on its own. With a
                    // threshold of 30, a payment of 6 adds nothing, while a payment of 30 adds 30
                    // and one to chargeCount.
                    if (money >= item.recharge)
                    {
                        drawDiamond.charge += money;
                        drawDiamond.chargeCount++;
                        UpdateEventInfo(true);
                    }
                }
            }

            if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.连续充值))
            {
                FirstGroupon firstGroupon = eventInfo.firstGroupon;
                firstGroupon.recharge += money;
                UpdateEventInfo(true);

                // This is server-wide state. Each pid is counted once in the shared firstGroupon
                // tally, which is saved and broadcast only when this player is new to the list.
                SystemActivity sysActivity = SystemActivity.Alloc(Key.sid);
                if (!sysActivity._firstGroupon.pids.Contains(Key.pid))
                {
                    sysActivity._firstGroupon.pids.Add(Key.pid);
                    sysActivity._firstGroupon.recharge++;
                    await SystemActivity.Save(Key.sid, "firstGroupon");
                    sysActivity.BroadcastSFirstGroupon(Key.sid);
                }
            }

            //2017.9.12 中秋活动
            if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.中秋活动))
            {
                MoonCake midCakemoon = eventInfo.tmoonCake;
                midCakemoon.money += money;
                UpdateEventInfo(true);
            }
            //2017.10.1 国庆
            if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.国庆活动) && tRecharge.id <= 8)
            {
                // Only recharge ids up to 8 count here. GuoQingrecharge keeps one Item per
                // recharge id, whose type is the id and whose count is the number of purchases.
                GuoQing ret = eventInfo.guoqing;
                if (ret.GuoQingrecharge == null)
                    ret.GuoQingrecharge = new List<Item>();
                Item termRecharges = ret.GuoQingrecharge.FirstOrDefault(e => e.type == tRecharge.id);
                bool isFirst = false;
                if (termRecharges == null)
                {
                    termRecharges = new Item(tRecharge.id, 0);
                    ret.GuoQingrecharge.Add(termRecharges);
                    isFirst = true;
                }
                termRecharges.count++;
                UpdateEventInfo(true);
                termRecharges = ret.GuoQingrecharge[0];
                if (termRecharges.count < 2)
                {
                    if(isFirst)
                    {
                        termRecharges.count++;
                        UpdateEventInfo(true);
                    }
                    if (!string.IsNullOrEmpty(tRecharge.rewards))
                    {
                        string tile = "活动充值三倍";
                        string detail = string.Format("{0}元活动充值三倍", tRecharge.price);

                        Item reward = tRecharge.rewards.ToItem(GameTables.itemSeparator1);
                        // The mailed reward is the product's rewards item with its count doubled,
                        // sent as "type;count"; a parsed count of 100 mails 200.
                        reward.count *= 2;
                        string lastReward = reward.type + ";" + reward.count;

                        this.SendSystemMail(tile, detail, lastReward, true);
                    }
                }
            }


            //30天每日充值档次			
            if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.天天充值))
             {
                // Both running totals grow on every payment. While record is 0, reaching the first
                // tier's doses, or having no tier row at all, bumps number once and stores the
                // total in record. That blocks further bumps while record stays non-zero. For
                // example, with doses 60, a payment of 30 does nothing, and a second payment of 30
                // reaches 60, adds one to number and sets record to 60.
                Everyday everyday = eventInfo.everyday;
                everyday.everyRecharge += money;
                everyday.sumRecharge += money;
                if (everyday.record == 0)
                {
                    table_天天充值 item = GameTables.GetTEverydayRecharge(Key.sid, 1);
                    if (item == null || everyday.everyRecharge >= item.doses)
                    {
                        //可以领取
                        everyday.number++;
                        everyday.record = everyday.everyRecharge;
                    }
                }
                
                UpdateEventInfo(true);
            }

            //七天竞赛增加累计充值接口活动
            if (HasActivity(Key.sid, ActivityType.七天狂野)) //七天狂野
            {
                SevenDayCompetition sumRecharge = eventInfo.sevendayCompetition;
                // Payments count only while day is 3. The running total is pushed to the 钻石消费 rank
                // each time.
                if ((sumRecharge.day == 3))
                {
                    sumRecharge.recharge += money;
                    PRankServer.SetRankValue(Info, RankType.钻石消费, sumRecharge.recharge);
                    UpdateEventInfo(true);
                }
            }

            //累积充值		
            if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.累积充值))
            {
                SumRecharge sumRecharge = eventInfo.sumRecharge;
                sumRecharge.Recharge += (int)tRecharge.price;
                UpdateEventInfo(true);
            }

            //膜拜充值		
            if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.膜拜充值))
            {
                PrimeCharge primeCharge = eventInfo.primeCharge;
                primeCharge.sumRecharge += money;
                UpdateEventInfo(true);
            }

            //累冲精灵		
            if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.累冲精灵))
            {
                SumRecharge sumRecharge = eventInfo.rechargeElf;
                sumRecharge.Recharge += money;
                UpdateEventInfo(true);
            }

            //预约礼包		
            if (HasActivity(Key.sid, ActivityType.预约礼包))
            {
                table_预约礼包 item = GameTables.GetTAppointment(Key.sid);
                if (item != null)
                {
                    // Only the product whose id equals the table's itemCost adds to the
                    // appointment total.
                    if(tRecharge.id == item.itemCost)
                    {
                        SumRecharge appointment = eventInfo.appointment;
                        appointment.Recharge += money;
                        UpdateEventInfo(true);
                    }
                }
            }

            //双蛋活动
            if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.双蛋活动))
            {
                SumRecharge sumRecharge = eventInfo.christmasEve;
                sumRecharge.Recharge += money;
                UpdateEventInfo(true);
            }

            //元旦活动
            if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.元旦活动))
            {
                UpdateYuandanRewardProgress(YuandanRewardQuestType.花点小钱, money, true);
            }

            //七日活动任务
            if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.七日活动))
            {
                UpdateSevendaysRewardProgress(SevendaysType.买钻够狂, money, true);
            }
        }

        /// <summary>
        /// First bumps this product's purchase count in _activityInfo.recharges, creating a zero
        /// entry for a new id. It then branches on the product id: 9 calls BuyMonthCard, 10 calls
        /// BuySuperCard, 11 sets a one-time flag, 12 and 14 mail one-time gifts guarded by a state
        /// flag, and 13 adds extra gems. Any other id gets the first-recharge and first-purchase
        /// mails.
        /// </summary>
        void SpecialRecharge(int money, TRecharge tRecharge)
        {
            Item _recharges = _activityInfo.recharges.FirstOrDefault(e => e.type == tRecharge.id);
            if (_recharges == null)
            {
                _recharges = new Item(tRecharge.id, 0);
                _activityInfo.recharges.Add(_recharges);
            }
            // After the first purchase of an id the count is 1. The reward mail at the end of this
            // method relies on that value.
            _recharges.count++;
            UpdateRecharges(true);

            EventInfo eventInfo = _activityInfo.eventInfo;
            //充值30元得到钻石
            if (tRecharge.id == 9)
            {
                BuyMonthCard();
            }
            // 购买精灵大乐透(不需要加钻石)
            else if (tRecharge.id == 10)
            {
                BuySuperCard();
                // Storing a non-zero money here also makes recharged non-zero, so the 首充礼包 block
                // further down, which needs recharged == 0, won't run on later payments.
                _activityInfo.recharged = money;
            }
            // 一元抢红包
            else if (tRecharge.id == 11)
            {
                // The flag is set only once and only while the activity is open. A repeat
                // purchase, or one made outside the activity, is only logged.
                if (HasActivity(Key.sid, ActivityType.一门冲水)
                    && _activityInfo.oneYuanRecharge == 0)
                {
                    _activityInfo.oneYuanRecharge = 1;
                    UpdateOneYuanRecharge(true);
                }
                else
                    Log.Error("one yuan recharge:sid:{0},pid:{1},oneYuanRecharge:{2}", Key.sid, Key.pid, _activityInfo.oneYuanRecharge);
            }
            // 神兽降临
            else if (tRecharge.id == 12)
            {
                // Both early returns come after the purchase count above has already been bumped
                // and saved.
                if (!HasActivity(Key.sid, ActivityType.神兽降临))
                {
                    Log.Error("神兽降临活动未开启:sid:{0},pid:{1}", Key.sid, Key.pid);
                    return;
                }
                ShenShou shenShou = eventInfo.shenShou;
                if (shenShou.state)
                {
                    Log.Error("已经购买过神兽降临礼包:sid:{0},pid:{1}", Key.sid, Key.pid);
                    return;
                }
                table_神兽降临 tRedElf = GameTables.GetTHuoRedElf(Key.sid);
                if (tRedElf != null)
                {
                    // state is set in the same step as the mail, so the gift goes out at most
                    // once. A missing table row leaves state false.
                    shenShou.state = true;
                    UpdateEventInfo(true);
                    this.SendSystemMail("神兽降临", "神兽降临活动礼包", tRedElf.Item, true);
                }
                else
                    Log.Error("ShenShouJiangLin:find no reward:sid:{0},pid:{1}", Key.sid, Key.pid);
                // 每日充值49元礼包
            }
            else if (tRecharge.id == 13)
            {
                // Id 13 adds Recharge49 gems on top of the order's adddiamond and feeds only the
                // dailyRechargeGift counter. RechargeActivity keeps it out of most of its other
                // counters.
                AddGem(GameTables.Constant.Recharge49, "充值49");
                if (HasActivity(Key.sid, ActivityType.每日礼包))
                {
                    eventInfo.dailyRechargeGift.spend += money;
                    UpdateEventInfo(true);
                }
            }
            //超级精灵礼包
            else if (tRecharge.id == 14)
            {
                if (HasActivity(Key.sid, ActivityType.超级精灵全球送))
                {
                    ShenShou superElf = eventInfo.superElf;
                    if (!superElf.state)
                    {
                        // Unlike id 12, state is set before the table lookup, so a missing reward
                        // row still marks the gift as taken.
                        superElf.state = true;
                        UpdateEventInfo(true);
                        table_超级精灵 item = GameTables.GetTHuoSuperElf(Key.sid);
                        if (item != null)
                        {
                            this.SendSystemMail("超级精灵", "超级精灵活动精灵", item.Item, true);
                        }
                        else
                            Log.Error("SuperElf:find no reward:sid:{0},pid:{1}", Key.sid, Key.pid);
                    }
                    else
                        Log.Error("has recharged super elf:sid:{0},pid:{1}", Key.sid, Key.pid);
                }
                else
                    Log.Error("no super elf ac:sid:{0},pid:{1}", Key.sid, Key.pid);
            }
            else
            {
                {
                    // 首冲
                    if (tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.首充礼包) && _activityInfo.recharged == 0)
                    {
                        // This block runs only while recharged is 0. It then stores this payment's
                        // money there, so a later payment skips the block as long as that money
                        // was non-zero. The server-wide notice fires in the same step.
                        table_首充礼包 r = GameTables.GetTHuoRechargeFirst(Key.sid);
                        if (r != null)
                        {
                            table_邮件表 mail = GetMailExtra(MailKeyword.首冲);
                            this.SendSystemMail(mail.title, mail.content, r.Item, true);
                        }
                        // 记录是否首冲
                        _activityInfo.recharged = money;
                        UpdateRecharged(true);
                        // 全服播放
                        SendSystemNotice(SystemNoticeType.玩家首次充值, Info.name);
                    }

                    if(tRecharge.id != 13 && HasActivity(Key.sid, ActivityType.膜拜充值))
                    {
                        PrimeCharge primeCharge = eventInfo.primeCharge;
                        if (primeCharge.recharged == 0)
                        {
                            primeCharge.recharged = money;
                            UpdateEventInfo(true);
                        }
                    }
                    //活动充值三倍
                    if (_recharges.count < 2)
                    {
                        // Only the first purchase of each product id, when the count has just
                        // become 1, mails the product's rewards. The mail text is formatted with
                        // the price.
                        if (!string.IsNullOrEmpty(tRecharge.rewards))
                        {
                            table_邮件表 mail = GetMailExtra(MailKeyword.双倍充值);
                            string title = mail.title;
                            string content = string.Format(mail.content, tRecharge.price);
                            this.SendSystemMail(title, content, tRecharge.rewards, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delivers a magic shop product. It finds the entry whose index equals macId in
        /// Ext.MagicShopData, changes it, then mails the item from the 神奇商店 row with that ID. Each
        /// failed lookup logs and returns without sending mail.
        /// </summary>
        void BuyMagicalShop(int macId)
        {
            var magicData = Ext.MagicShopData;
            if (magicData == null)
            {
                Log.Error("ext为null,玩家：sid:{0} pid:{1} 购买神奇商店:{2} 未发货！", Key.sid, Key.pid, macId);
                return;
            }
            var item = magicData.items.FirstOrDefault(e => e.index == macId);
            if (item == null)
            {
                Log.Error("充值失败,不属于该等级的产出:{0} sid:{1} pid:{2}", macId, Key.sid, Key.pid);
                return;
            }
            item.item.type--;
            table_神奇商店 tShop = GameTables.神奇商店.FirstOrDefault(e => e.ID == macId);
            if (tShop == null)
            {
                Log.Error("玩家：sid:{0} pid:{1} 购买神奇商店:{2} 未发货！", Key.sid, Key.pid, macId);
                return;
            }
            SendSystemMail(tShop.title, tShop.desc, tShop.item, true);
            UpdateExts(true);
        }

        /// <summary>
        /// Finds the 神兽特供商店 row by the current beast task week and the recharge id, then finds the
        /// player's beast shop entry whose index is that row's id. The entry's count is lowered
        /// before the row's item is mailed.
        /// </summary>
        void BuyRedElfTimeLimitShop(TRecharge recharge)
        {
            //1.购买神兽特供商店的免费道具
            BeastTaskInfo beastTask = Game.BeastTask.GetBeastTaskInfo(Key.sid);
            int week = beastTask.taskWeek;
            table_神兽特供商店 tShop = GameTables.神兽特供商店.FirstOrDefault(e => e.group == week && e.rechargeId == recharge.id);
            if (tShop == null)
            {
                Log.Error("玩家:sid:{0} pid:{1} 购买神兽特供商店商品失败 id:{2} week:{3} 策划表中未找到对应的id!", Key.sid, Key.pid, recharge.id, week);
                return;
            }

            MysteryShopInfo magicData = Ext.BeastShopData;
            if (magicData == null)
            {
                Log.Error("玩家:sid:{0} pid:{1} 购买神兽特供商店商品失败 id:{2} week:{3} 当前的这个商店还未进行开放!", Key.sid, Key.pid, recharge.id, week);
                return;
            }
            var item = magicData.items.FirstOrDefault(e => e.index == tShop.id);
            if (item == null)
            {
                Log.Error("玩家:sid:{0} pid:{1} 购买神兽特供商店商品失败 id:{2} week:{3} 当前玩家购买的道具不存在于玩家身上! tableid:{4}", Key.sid, Key.pid, recharge.id, week, tShop.id);
                return;
            }
            item.item.count--;
            // The clamp keeps a count that is already 0 from going negative, and the mail is still
            // sent.
            item.item.count = Math.Max(0, item.item.count);
            SendSystemMail(tShop.title, tShop.desc, tShop.item, true);
            UpdateExts(true);
        }

        /// <summary>
        /// If the end date has passed, the card restarts: monthCount becomes 1, the end moves to
        /// days from now, and the first-tier gift is mailed. If the card is still active, the end
        /// is extended from its current date, so 10 days left plus a 30-day purchase leaves 40.
        /// monthCount rises by one per renewal until it equals the number of 月卡 rows, then stays
        /// there. The diamond mail and the notice go out on every purchase.
        /// </summary>
        void BuyMonthCard(int days = 30)
        {
            DateTime now = DateTime.Now;
            if (_activityInfo.monthEnd < now)
            {
                // 第一次购买或到期再次购买，重新计算月卡领取序号
                _activityInfo.monthCount = 1;
                _activityInfo.monthEnd = now.AddDays(days);
                // 发送月卡礼包
                SendMonthCardReward();
            }
            else
            {
                // 月卡未到期，续购则延长领取时间，增加领取序号
                if (_activityInfo.monthCount < GameTables.月卡.Count)
                {
                    // 后续购买，没有礼包，则延长月卡时间
                    _activityInfo.monthCount++;
                    _activityInfo.monthEnd = _activityInfo.monthEnd.AddDays(days);
                }
                else
                {
                    // 到期购买，不增加领取序号且无礼包，延长月卡时间
                    _activityInfo.monthEnd = _activityInfo.monthEnd.AddDays(days);
                }
            }

            // 购买大月卡赠送钻石
            string title = "月卡";
            string content = "购买月卡赠送的钻石";
            this.SendSystemMail(title, content, GameTables.Constant.MonthlyCardReward, true);

            // Both fields are persisted, since either branch may have changed both.
            UpdateMonthEnd(true);
            UpdateMonthCardCount(true);

            SendSystemNotice(SystemNoticeType.购买月卡, Info.name);
        }

        /// <summary>
        /// Takes the recharge row for id 9 and, if it has rewards, sends the 月卡 row's itemDay that
        /// matches monthCount (1 to 6); any other count keeps the row's own rewards. The only shown
        /// caller sets monthCount to 1 just before calling, so the first 月卡 row is used.
        /// </summary>
        void SendMonthCardReward()
        {
            TRecharge t;
            // The table is chosen by VeldaTec._isIOS, not by the order's phoneType as in Recharge.
            if (!VeldaTec._isIOS)
                t = GameTables.GetTRechargeById(9); //充值ID即实际支付金额
            else
                t = GameTables.GetTRechargeIOSById(9);
            if (t == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(t.rewards))
            {
                return;
            }
            table_邮件表 mail = GetMailExtra(MailKeyword.月卡);
            if (_activityInfo.monthCount == 1)
                t.rewards = GameTables.月卡[0].itemDay;
            if (_activityInfo.monthCount == 2)
                t.rewards = GameTables.月卡[1].itemDay;
            if (_activityInfo.monthCount == 3)
                t.rewards = GameTables.月卡[2].itemDay;
            if (_activityInfo.monthCount == 4)
                t.rewards = GameTables.月卡[3].itemDay;
            if (_activityInfo.monthCount == 5)
                t.rewards = GameTables.月卡[4].itemDay;
            if (_activityInfo.monthCount == 6)
                t.rewards = GameTables.月卡[5].itemDay;
            string title = mail.title;
            string content = mail.content;
            this.SendSystemMail(title, content, t.rewards, true);
        }

        /// <summary>
        /// Sets superCard, which GetOnhook reads for its bonus, mails LifeTimeCardReward, announces
        /// the purchase, then mails the rewards of recharge row 10. A second purchase repeats every
        /// mail.
        /// </summary>
        void BuySuperCard()
        {
            _activityInfo.superCard = 1;
            string title = "终身卡";
            string content = "购买终身卡赠送的钻石";
            this.SendSystemMail(title, content, GameTables.Constant.LifeTimeCardReward, true);

            UpdateSuperCard(true);
            SendSystemNotice(SystemNoticeType.购买终身卡, Info.name);
            SendSuperCardReward();
        }

        void SendSuperCardReward()
        {
            TRecharge t;
            if (!VeldaTec._isIOS)
                t = GameTables.GetTRechargeById(10); //充值ID即实际支付金额
            else
                t = GameTables.GetTRechargeIOSById(10);
            if (t == null)
            {
                // 找不到记录，出错
                return;
            }
            if (string.IsNullOrEmpty(t.rewards))
            {
                return;
            }
            table_邮件表 mail = GetMailExtra(MailKeyword.终身卡);
            string title = mail.title;
            string content = mail.content;
            this.SendSystemMail(title, content, t.rewards, true);
        }

        /// <summary>
        /// 领取累冲精灵
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public GetSumRechargeRet GetRechargeElfin(int index)
        {
            // Claims one reward tier, at most once. State is a bitmask in which bit index marks a
            // claimed tier; State 5 (bits 0 and 2) means tiers 0 and 2 are taken. Returns null
            // when the activity is closed or the tier has no row. Returns ret without get when the
            // tier is already claimed or the recharge is below doses.
            if (!HasActivity(Key.sid, ActivityType.累冲精灵))
            {
                Log.Warning("累冲精灵活动未开启");
                return null;
            }

            SumRecharge data = _activityInfo.eventInfo.rechargeElf;
            GetSumRechargeRet ret = new GetSumRechargeRet();
            ret.data = data;
            if ((data.State & (1 << index)) != 0)
            {
                Log.Warning("第{0}档的累冲精灵礼包已领取", index);
                return ret;
            }

            table_累冲精灵 item = GameTables.GetTRechargeElfin(Key.sid, index);
            if (item == null)
            {
                Log.Error("find no recharge elfin data for sid:{0},index:{1}", Key.sid, index);
                return null;
            }

            if (data.Recharge < item.doses)
            {
                Log.Warning("充值额度不足 r:{0} need:{1}", item.doses, data.Recharge);
                return ret;
            }

            List<Item> items = item.parsedItem;
            GetMailItemRet get = new GetMailItemRet();
            ret.get = get;
            GetReward(ref get, items, "累冲精灵活动");
            GetReward(ref get, item.parsedPreview, "累冲精灵活动");
            // The bit is set only after both reward lists have been granted.
            data.State |= (1 << index);
            UpdateEventInfo(true);

            this.OpLog("领取累冲精灵奖励", index.ToString(), null);
            return ret;
        }

        /// <summary>
        /// item chooses what to collect. 0 pays gold and exp for the minutes since ext.getTime,
        /// except on map 19. 1 returns the pending pokemon list without removing anything from it.
        /// 2 grants every pending item and clears the list. Any other value only saves.
        /// </summary>
        public OnhookResult GetOnhook(int item)
        {
            OnhookResult r = new OnhookResult();
            Extension ext = Ext;
            if (item == 0 && ext.mapId != 19)
            {
                //领取经验和金币
                var now = DateTime.Now;
                var dt = now - ext.getTime;
                double minutes = dt.TotalMinutes;

                table_关卡信息 gameLv = GameTables.GetTDungeons(ext.levelId);

                double expMutil = 1;
                double goldMutil = 1;

                // Each active card adds its configured rate to the base multiplier of 1.
                if (_activityInfo.monthEnd >= now)
                {
                    expMutil += GameTables.onhookMothCardExpAddPer;
                    goldMutil += GameTables.onhookMothCardGoldAddPer;
                }

                if (_activityInfo.superCard != 0)
                {
                    expMutil += GameTables.onhookMothCardGoldAddPer;
                    goldMutil += GameTables.onhookSuperCardGoldAddPer;
                }

               // For example, Gold 10 per minute over 90 minutes with a multiplier of 1.2 gives
               // 1080, which is then capped at MaxGold; the int cast truncates.
               int gold = (int)(gameLv.Gold * minutes * goldMutil);
               int exp =  (int)(gameLv.Exp * minutes * expMutil);

                if (gold > gameLv.MaxGold)
                    gold = gameLv.MaxGold;
                if (exp > gameLv.MaxExp)
                    exp = gameLv.MaxExp;

                r.gold = gold;
                r.exp = exp;

                AddMoney(r.gold, "挂机金币");
                // getTime is reset only in this branch, so time keeps building until the next
                // claim, and anything above the cap is lost.
                ext.getTime = now;

                AddPoolExp(r.exp, "挂机经验池经验");
            }
            else if (item == 1)
            {
                //领取精灵
                r.pms = ext.onHookPms;
            }
            else if (item == 2)
            {
                //领取道具
                if (ext.items.Count != 0)
                {
                    for (int i = 0, max = ext.items.Count; i < max; i++)
                    {
                        var it = ext.items[i];
                        AddAnything(it.type, it.count, "挂机道具");
                        r.items.Add(it);
                    }
                    // The list is cleared after the loop, so every pending item is granted once
                    // and also returned in r.items.
                    ext.items.Clear();
                }
            }

            UpdateExts(true);
            return r;
        }

        /// <summary>
        /// 待领精灵数量达到上限以后则自动删除最早的一个spirit
        /// </summary>
        /// <param name="pmType"></param>
        /// <returns></returns>
        public OnHookPmStatus OnhookCatchMythicalPm(int pmType)
        {
            // Unlike OnhookCatchPm, this never refuses. A full list drops its oldest entry at
            // index 0, and neither the daily count nor the map is checked.
            var v = VipBenifit;
            int max = GameTables.Constant.Awaitspirit + v.Awaitspirit;
            Extension ext = Ext;
            if (ext.onHookPms.Count >= max)
            {
                ext.onHookPms.RemoveAt(0);
            }
            OnHookPmStatus p = new OnHookPmStatus();
            p.type = pmType;
            GameTables.InitPmIv(ref p.iv, rand);
            // rand.Next(100) yields 0 to 99, so 0 to 49 give gender 0 and 50 to 99 give 1.
            p.gender = rand.Next(100) < 50 ? 0 : 1;
            ext.onHookPms.Add(p);
            UpdateExts(true);
            return p;
        }

        /// <summary>
        /// Returns null at the pending cap (constant plus VIP Awaitspirit), when dpms has reached
        /// the VIP WaitElfCount, or when the type can't be caught on the current map. A success
        /// adds one to dpms.
        /// </summary>
        public OnHookPmStatus OnhookCatchPm(int pmType)
        {
            var v = VipBenifit;
            int max = GameTables.Constant.Awaitspirit + v.Awaitspirit;
            Extension ext = Ext;
            if (ext.onHookPms.Count >= max)
            {
                Log.Warning("OnhookCatchPm:count limit:{0}", ext.onHookPms.Count);
                return null;
            }
            int dmax = v.WaitElfCount;
            if (ext.dpms >= dmax)
            {
                Log.Warning("OnhookCatchPm:daily count limit:{0}/{1}", ext.onHookPms, GameTables.Constant.WaitElfCount);
                return null;
            }
            if (!GameTables.CheckOnhookPm(ext.mapId, pmType))
                return null;
            OnHookPmStatus p = new OnHookPmStatus();
            p.type = pmType;
            GameTables.InitPmIv(ref p.iv, rand);
            p.gender = rand.Next(100) < 50 ? 0 : 1;
            ext.onHookPms.Add(p);
            ext.dpms++;
            UpdateExts(true);
            return p;
        }

        /// <summary>
        /// 道具 挂机中获取
        /// 日子道具限制
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public GetMailItemRet OnhookGetItem(Item item)
        {
            // Stores one dropped item in the pending list after checking the pending cap (constant
            // plus VIP AwaitItme), the daily cap on ditems, a positive count, the map's drop table
            // and the item table. Any failed check returns null.
            int mu = GameTables.Constant.AwaitItme + VipBenifit.AwaitItme;
            Extension ext = Ext;
            if (ext.items.Count >= mu)
            {
                Log.Warning("OnhookGetItem:count limit:{0}", ext.items.Count);
                return null;
            }

            if (ext.ditems >= GameTables.Constant.WaitItemsCount)
            {
                Log.Warning("OnhookGetItem:daily count limit:{0}/{1}", ext.ditems, GameTables.Constant.WaitItemsCount);
                return null;
            }

            if (item == null || item.count <= 0)
            {
                Log.Warning("OnhookGetItem:null or minus count");
                return null;
            }
            table_挂机道具 tItem = GameTables.CheckOnhookItem(ext.mapId, item);
            if (tItem == null)
            {
                Log.Error("OnhookGetItem:faild to CheckOnhookItem");
                return null;
            }

            //检查数据合法性
            table_道具 itemClass = GameTables.GetItemClassData(item.type);
            if (itemClass == null)
            {
                Log.Error("CheckOnhookItem:no such item:{0}", item.type);
                return null;
            }

            ext.items.Add(item);
            ext.ditems++;
            UpdateExts(true);


            // When 普通集字挂机掉宝 or 中秋活动 is open and the drop row has a loot list, extra loot is rolled
            // and granted at once into ret. An empty ret means the item was stored with no bonus
            // loot.
            GetMailItemRet ret = new GetMailItemRet();

            //集字
            if (HasActivity(Key.sid, ActivityType.普通集字挂机掉宝) && tItem.normalCollectLoots != null)
            {
                List<Item> motLoot = GameTables.GetLootItemsFromTLoot(tItem.normalCollectLoots, rand);
                if (motLoot.Count != 0)
                    GetReward(ref ret, motLoot, "挂机道具集字");
            }
            //中秋活动处的节日配置读取掉落
            if (HasActivity(Key.sid, ActivityType.中秋活动) && tItem.festivalCollectLoots != null)
            {
                List<Item> oLoot = GameTables.GetLootItemsFromTLoot(tItem.festivalCollectLoots, rand);
                if (oLoot.Count != 0)
                    GetReward(ref ret, oLoot, "中秋活动集字(挂机掉落)");
            }

            return ret;
        }


        /// <summary>
        /// 领取在线奖励
        /// </summary>
        /// <returns></returns>
        public BattleEndRet GetOnlineReward()
        {
            var now = DateTime.Now;
            Extension ext = Ext;
            // getOnline is the next step id, and that step's waitTime in minutes must pass after
            // lastGetOnline. A claim at 10:00 with waitTime 15 makes the next claim possible from
            // 10:15. A step with no row returns null.
            table_在线领奖 tLv = GameTables.GetTOnline(ext.getOnline);
            if (tLv == null)
                return null;
            DateTime end = ext.lastGetOnline.AddMinutes(tLv.waitTime);
            if (end > now)
            {
                Log.Warning("GetOnlineReward:time limit:{0},id:{1},sid:{2},pid:{3}", end, ext.getOnline, Key.sid, Key.pid);
                return null;
            }

            BattleEndRet r = new BattleEndRet();
            GetReward(ref r, tLv.reward, "领取在线奖励");

            // The step advances and the wait restarts from this claim.
            ext.getOnline++;
            ext.lastGetOnline = now;

            // levelId and levelTime are reused to carry the next step id and the claim time back
            // in the result.
            r.levelId = ext.getOnline;
            r.levelTime = ext.lastGetOnline;
            UpdateExts(true);
            return r;
        }

        public bool SetOnhookMap(int id)
        {
            Extension ext = Ext;
            if (!GameTables.CheckOnhookMapId(ext.levelId, id))
                return false;

            // Leaving map 19 restarts getTime, so time spent on map 19, where GetOnhook pays no
            // gold or exp, is never paid later.
            if (ext.mapId == 19 && id != 19)
                ext.getTime = DateTime.Now;

            ext.mapId = id;

            UpdateExts(true);
            return true;
        }

        /// <summary>
        /// Slots start at 1. The same slot returns true with no change, and an empty source returns
        /// false. An empty target just moves the source there; otherwise the two pokemon swap slots
        /// and both are updated.
        /// </summary>
        public bool SwapPmSlot(int src, int target)
        {
            if (src < 1 || target < 1)
            {
                Log.Warning("SwapPmSlot:slot[{0},{1}] should gt 0", src, target);
                return false;
            }
            if (src == target)
            {
                Log.Warning("相同槽位交换");
                return true;
            }

            PmInfo srcPm = GetElfBySlot(src);
            if (srcPm == null)
            {
                Log.Warning("SwapPmSlot:空槽位交换");
                return false;
            }

            PmInfo targetPm = GetElfBySlot(target);
            if (targetPm == null)
            {
                srcPm.Data.slot = target;
            }
            else
            {
                srcPm.Data.slot = target;
                targetPm.Data.slot = src;
                targetPm.Update();
            }
            srcPm.Update();
            UpdatePms(true);
            return true;
        }
    }
}
