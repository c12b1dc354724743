/*
 * Adds player operations for claiming gift bags recorded in the login session table, a type-4 VIP
 * gift, cross-server message caching, a weekly beast shop, repairs of collections, team and start
 * position, and a mining grid game. Mining methods share _mining, where cubes sit at index hang *
 * 10 + lie. A cube starts as MiningState.未挖掘; a timed dig sets 挖矿中, while bombs and auto dig set
 * 挖完未领取 directly; picking sets 已领取 and occupying sets 已占领. Most mining actions call
 * _mining.DisposeMiningDig() before checking cube state, and each successful change ends with
 * UpdateMining(true) or UpdateExts(true) so that it is saved.
 */
using EasyGame;
using Game;
using Pokemon;
using PokemonBackend;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        /// <summary>
        /// Reads today's unprocessed gift bag ids for this pid and applies each one's claim rule by
        /// its table type. Every processed row gets "|" appended, so the query, which skips values
        /// containing "|", never returns it again. Each row is marked even when the claim is
        /// refused, so a refused bag is not retried. The client gets only the message for the last
        /// bag handled.
        /// </summary>
        public async Task SendSdkReward()
        {
            var now = DateTime.Now;
            // The account connection string is used when set; otherwise the general MySQL
            // connection string is used. The same string serves the update statements below.
            var giftBags = Game.VeldaTec.AccountConnString;
            if(string.IsNullOrEmpty(giftBags))
            {
                giftBags = DatabaseMysql.ConnectionString;
            }
            // DateTime.Parse with a time only gives that time on today's date, so the query covers
            // today's logins from midnight to 23:59.
            var bagsStr = await DatabaseMysql.QueryValuesUseConnAsync<string>(giftBags, "SELECT giftBag FROM t_login_session where pid=@p0 and lastLogin>@p1 and lastLogin<@p2 and giftBag is not null and giftBag!='null' and giftBag not like'%|%';", Key.pid,DateTime.Parse("00:00:00"),DateTime.Parse("23:59:00"));
            if(bagsStr == null || bagsStr.Count == 0)
                return;
            // Creates the list on first use, so the Add calls below always have a target.
            if (Ext.ALLGiftBag == null)
                Ext.ALLGiftBag = new List<PlayerGiftBag>();
            var extBags = Ext.ALLGiftBag;
            string retstr = null;
            foreach (var bagData in bagsStr)
            {
                if (string.IsNullOrEmpty(bagData) || bagData.Equals("null"))
                {
                    continue;
                }
                // Looks up the table row whose ItemId equals the stored string; unknown ids are
                // logged and skipped, and their rows stay unmarked.
                var tgift = GameTables.玩吧礼包.FirstOrDefault(e => !string.IsNullOrEmpty(e.ItemId) && e.ItemId.Equals(bagData));
                if(tgift == null)
                {
                    Log.Error("未知的礼包id：{0} player：sid:{1} pid:{2}", bagData, Key.sid,Key.pid);
                    continue;
                }
                // Finds any earlier claim record of this table id; null means it was never
                // claimed.
                var bag = extBags.FirstOrDefault(e=>e.type==tgift.ID);
                // Used only when bag is null; an existing record only has lastGetTime refreshed.
                var data = new PlayerGiftBag
                {
                    type = tgift.ID,
                    lastGetTime = now,
                    SumCount = 1,
                };
                bool save = false;
                switch (tgift.type)
                {
                    // Type 1 can be claimed once ever; a second claim is refused.
                    case 1:
                        {
                            if (bag == null)
                            {
                                extBags.Add(data);
                                save = true;
                            }
                            else
                                Log.Warning("已经领取过玩吧礼包:{0}", tgift.MailHeadline);
                        }
                        break;
                    case 2:
                        {
                            // Type 2 is weekly: limit is matched against DayOfWeek (Sunday 0 to
                            // Saturday 6). A limit of 0 is replaced by today's value, so any day
                            // matches. For example, limit 3 allows claims only on Wednesdays.
                            int week = tgift.limit;
                            if(week == 0)
                                week = (int)now.DayOfWeek;
                            if (bag == null)
                            {
                                if ((int)now.DayOfWeek == week)
                                {
                                    extBags.Add(data);
                                    save = true;
                                }
                                else Log.Warning("领取玩吧周循环礼包失败:{0}", tgift.MailHeadline);
                            }
                            else
                            {
                                // Refreshing an existing claim also needs the last claim to be on
                                // an earlier calendar date, so one claim is allowed per matching
                                // day.
                                if (bag.lastGetTime.Date < now.Date && (int)now.DayOfWeek == week)
                                {
                                    bag.lastGetTime = now;
                                    save = true;
                                }
                                else Log.Warning("领取玩吧周循环礼包失败:{0},今天已经领取过了!", tgift.MailHeadline);
                            }
                        }
                        break;
                    case 3:
                        {
                            if (bag == null)
                            {
                                extBags.Add(data);
                                save = true;
                            }
                            else
                            {
                                // Type 3 needs more than 365 days since the last claim. For
                                // example, a claim 365.5 days ago passes, and one 300 days ago is
                                // refused.
                                if((now - bag.lastGetTime).TotalDays > 365)
                                {
                                    bag.lastGetTime = now;
                                    save = true;
                                }
                                else Log.Warning("已经领取过的节日礼包,上次领取时间:{0}", bag.lastGetTime);
                            }
                        }
                        break;
                    case 5:
                        {
                            if (bag == null)
                            {
                                extBags.Add(data);
                                save = true;
                            }
                            else
                            {
                                // Types 5 and 6 compare calendar dates and ignore time of day. For
                                // example, a claim at 23:50 yesterday and one at 00:10 today give
                                // day = 1, so the claim is allowed.
                                var day = (now.Date - bag.lastGetTime.Date).Days;
                                if (day > 0)
                                {
                                    bag.lastGetTime = now;
                                    save = true;
                                }
                                else Log.Error("已经领取过平台vip这个礼包了: pid:{0} sid:{1} id:{2}", Key.pid, Key.sid, bag.type);
                            }
                        }
                        break;
                    case 6:
                        {
                            if (bag == null)
                            {
                                extBags.Add(data);
                                save = true;
                            }
                            else
                            {
                                var day = (now.Date - bag.lastGetTime.Date).Days;
                                if (day > 0)
                                {
                                    bag.lastGetTime = now;
                                    save = true;
                                }
                                else Log.Error("玩家当日已经兑换过积分礼包了: pid:{0} sid:{1} id:{2}", Key.pid, Key.sid, bag.type);
                            }
                        }
                        break;
                    default:
                        {
                            Log.Warning("不存在的礼包类型:{0}", tgift.type);
                        }
                        break;
                }
                if (save)
                {
                    // The giftBag=@p2 condition updates only the row that still holds the unmarked
                    // id. The reward is then mailed, and retstr records the success text.
                    await DatabaseMysql.ExecuteSQLUseConnAsync(giftBags, "update t_login_session set giftBag=@p0 where pid=@p1 and giftBag=@p2;",
                        bagData + "|", Key.pid, bagData);
                    SendSystemMail(Key, tgift.MailHeadline, tgift.MailContent, tgift.Reward);
                    retstr = string.Format("亲爱的训练师，恭喜你获得{0}，礼包已经发送至邮件，请查收!", tgift.MailHeadline);
                }
                else
                {
                    // The row is marked just as on success, so the refused bag is consumed; retstr
                    // records the failure text instead.
                    await DatabaseMysql.ExecuteSQLUseConnAsync(giftBags, "update t_login_session set giftBag=@p0 where pid=@p1 and giftBag=@p2;",
                        bagData + "|", Key.pid, bagData);
                    retstr = string.Format("亲爱的训练师，礼包领取失败，你当日已经领取过{0}这个礼包了!", tgift.MailHeadline);
                }
            }
            // retstr is set whenever at least one bag reached the switch, so Ext is saved whenever
            // any bag was handled, not only when a claim succeeded.
            if (!string.IsNullOrEmpty(retstr))
            {
                UpdateExts(true);
            }
            // Called even when retstr is null, which happens when no id matched the table.
            IGameNotifyProxy.OnShowSdkString(this.Connection, retstr);
        }

        /// <summary>
        /// Grants a type-4 table gift at most once per calendar day. It returns the player's full
        /// gift list after mailing the reward. It returns null for an unknown id, a wrong type or a
        /// claim made earlier today.
        /// </summary>
        public List<PlayerGiftBag> GetWbVipItem(int id)
        {
            if (Ext.ALLGiftBag == null)
                Ext.ALLGiftBag = new List<PlayerGiftBag>();
            var extBags = Ext.ALLGiftBag;
            var now = DateTime.Now;
            var tgift = GameTables.玩吧礼包.FirstOrDefault(e => e.ID == id);
            if (tgift == null)
            {
                Log.Error("未知的礼包id：{0} player：sid:{1} pid:{2}", id, Key.sid, Key.pid);
                return null;
            }
            if(tgift.type!=4)
            {
                Log.Error("vip礼包类型错误!：{0}",id);
                return null;
            }
            // The record is matched by table ID, the same key SendSdkReward uses for its records.
            var bag = extBags.FirstOrDefault(e => e.type == tgift.ID);
            var save = false;
            if(bag!=null)
            {
                // Compares dates only, so a claim made at any time yesterday allows a new claim
                // today.
                if ((now.Date - bag.lastGetTime.Date).Days > 0)
                {
                    bag.lastGetTime = now;
                    save = true;
                }
                // arg3 is set to 4 even when no new claim is made, but Ext is saved only inside
                // the save branch.
                bag.arg3 = 4;
            }
            else
            {
                extBags.Add(new PlayerGiftBag 
                { 
                    type = id, 
                    SumCount = 1, 
                    lastGetTime = now,
                    arg3 = 4,
                });
                save = true;
            }
            // Mail, save and the returned list happen together. A refused claim returns null
            // without saving.
            if (save)
            {
                 SendSystemMail(Key, tgift.MailHeadline, tgift.MailContent, tgift.Reward);
                 Log.Debug("发放奖励成功!");
                 UpdateExts(true);
                 return extBags;
            }
            return null;
        }

        /// <summary>
        /// Converts the message to the backend format and caches it in the cross-server storage
        /// under VeldaTec.Cid. It does nothing when that storage is not configured.
        /// </summary>
        public void AddCacheMessageCrossServer(Message msg)
        {

            var crossStorage = VeldaTec.CrossServerDataStorage;
            if (crossStorage == null)
                return;
            crossStorage.AddCacheMessage(ToMessageSave(msg), VeldaTec.Cid);
        }

        /// <summary>
        /// Copies content, id and time as they are. The sender is converted through
        /// ToPokemonBackendPlayerInfo.
        /// </summary>
        public PokemonBackend.Message ToMessageSave(Message msg)
        {
            return new PokemonBackend.Message
            {
                content = msg.content,
                id = msg.id,
                sender = ToPokemonBackendPlayerInfo(msg.sender),
                time = msg.time,
            };
        }

        /// <summary>
        /// Returns the weekly special shop, rebuilt from the table rows whose group matches the
        /// current beast task week when that week changes. It returns null when the shop is
        /// switched off, the task info is missing, or the table has no rows for that week.
        /// </summary>
        public MysteryShopInfo RefreshBeastShopData()
        {
            // A global switch; while it is off, callers get null and the stored shop is neither
            // read nor changed.
            if(!VeldaTec._BeastShopState)
                return null;
            var beastdata = BeastTask.GetBeastTaskInfo(Key.sid);
            if(beastdata == null)
            {
                Log.Error("未找到神兽任务信息:sid:{0} pid:{1}", Key.sid, Key.pid);
                return null;
            }
            //刷新出需要刷新的数据
            var week = beastdata.taskWeek;
            // A deferred LINQ query, so Count() and the foreach each filter the table again.
            var tables = GameTables.神兽特供商店.Where(e=>e.group == week);
            if(tables.Count() == 0)
            {
                Log.Error("玩家:sid:{0} pid:{1} 刷新神兽特供商店商品失败 week:{2} 策划表中未找到对应的id!", Key.sid, Key.pid,week);
                return null;
            }
            var shop = Ext.BeastShopData;
            // freshCount stores the week the shop was built for, so a change of week forces a
            // rebuild. The shop is also rebuilt when it holds fewer items than the table rows.
            if (shop == null || shop.freshCount != week || shop.items.Count < tables.Count()) 
            {
                // Each row becomes one item. Both index and item type are the row id, and the item
                // count is the row's limit, e.g. a row with id 101 and limit 3 gives an item of
                // type 101 and count 3.
                shop = new MysteryShopInfo();
                shop.freshCount = week;
                shop.last = DateTime.Now;
                shop.items = new List<MysteryShopItem>();
                foreach (var p in tables)
                {
                    var item = new MysteryShopItem();
                    item.index = p.id;
                    item.item = new Item { type = p.id, count = p.limit };
                    shop.items.Add(item);
                }
                // The rebuilt shop replaces the stored one and is saved. Earlier per-item state is
                // discarded.
                Ext.BeastShopData = shop;
                UpdateExts(true);
            }
            return shop;
        }

        /// <summary>
        /// Adds the types of all owned Pokémon that are missing from the collection list, then
        /// removes duplicates and saves. For example, owning types [5, 5] with an empty collection
        /// gives left = [5, 5], and Distinct reduces the list to [5].
        /// </summary>
        public void CheckCollections()
        {
            var changed = false;
            // Changed in place through AddRange, then replaced with the distinct copy.
            var collections = _activityInfo.collections;
            var all = _pms.Select(e => e.Data.type).ToList();
            var left = all.Where(e => !collections.Contains(e)).ToList();
            if (left.Count > 0)
            {
                Log.Warning(string.Format("图鉴功能新增同步{0}个!", left.Count));
                collections.AddRange(left);
                changed = true;
            }
            if (changed)
            {
                _activityInfo.collections = collections.Distinct().ToList();

                Log.Warning("玩家:sid:{0} pid:{1} 由于意外的bug，使用了补丁方法 CheckCollections()，此bug发生在图鉴不同步情况下！", Key.sid, Key.pid);
                UpdateCollections(true);
            }
        }

        /// <summary>
        /// Removes team grid entries whose id no longer matches an owned Pokémon, then saves the
        /// team once if anything was removed.
        /// </summary>
        public void CheckTeamConfig()
        {
            var changed = false;
            for (int i = 0; i < _team.gridConfig.Count; i++)
            {
                var pm = _pms.FirstOrDefault(e => e.ID == _team.gridConfig[i].id);
                if (pm == null)
                {
                    Log.Warning("玩家:sid:{0} pid:{1} 由于意外的bug，使用了补丁方法 CheckTeamConfig()，此bug发生在上阵不同步情况下！", Key.sid, Key.pid);
                    _team.gridConfig.RemoveAt(i);
                    // Stepping back after RemoveAt makes the next pass check the entry that moved
                    // into slot i; without it, one entry would be skipped after each removal.
                    i--;
                    changed = true;
                }
            }
            if (changed)
            {
                UpdateTeam(true);
            }
        }

        /// <summary>
        /// Fills in a missing first Pokémon choice and a missing start location, saving Ext only if
        /// either changed.
        /// </summary>
        public void CheckFirstPokemon()
        {
            var change = false;
            if(Ext.firstPokemon == 0)
            {
                // Random.Next has an exclusive upper bound, so this picks 1 or 2.
                Ext.firstPokemon = rand.Next(1,3);
                change = true;
            }
            if (Ext.MapInfoData == null || Ext.MapInfoData.location == 0)
            {
                var pos = new MapRecord();
                // Choices 1, 2 and 3 map to locations 2, 4 and 3. Any other stored value gets a
                // random location from 1 to 3.
                if (Ext.firstPokemon == 1)
                    pos.location = 2;
                else if (Ext.firstPokemon == 2)
                    pos.location = 4;
                else if (Ext.firstPokemon == 3)
                    pos.location = 3;
                else
                    pos.location = rand.Next(1, 4);
                // A missing MapInfoData or location 0 both count as having no position yet.
                pos.devious = -1;
                pos.startTime = DateTime.Now;
                Ext.MapInfoData = pos;
                change = true;
            }
            if(change)
                UpdateExts(true);
        }

        /// <summary>
        /// The recovery interval passed to every tansuoli recover, check, spend and add call: the
        /// table constant times 60, so 5 gives 300.
        /// </summary>
        private int TansuoliRecoverNeed
        {
            get
            {
                return GameTables.Constant.MiningCostReTime * 60;
            }
        }

        /// <summary>
        /// The recovery cap: the table maximum plus the VIP bonus, e.g. 30 + 10 = 40. It is
        /// recomputed on each read, so a VIP change takes effect at once.
        /// </summary>
        private int TansuoliLimit
        {
            get
            {
                var vip = VipBenifit;
                return GameTables.Constant.MiningCostMax + vip.MiningCostUp;
            }
        }

        /// <summary>
        /// Returns the mining state after tansuoli recovery and dig processing, and clears
        /// autoCount. It returns null while an auto dig is running, so the auto dig state is left
        /// as it is.
        /// </summary>
        public MiningInfo GetMiningInfo()
        {
            var vip = VipBenifit;
            if (_mining.IsAutoMining(vip))
            {
                Log.Warning("GetMiningInfo:sid:{0},pid:{1} auto mining", Key.sid, Key.pid);
                return null;
            }
            // Recovery runs before Info is read, so the returned tansuoli includes time passed
            // since the last action.
            _mining.RecoverTansuoli(TansuoliRecoverNeed, TansuoliLimit);
            _mining.DisposeMiningDig();
            _mining.data.autoCount = 0;
            UpdateMining(true);
            return _mining.Info;
        }

        /// <summary>
        /// Rebuilds the grid for a floor, clamped to 0 through maxLv, or to maxLv + 1 when the
        /// current floor's boss cube is 已领取. For example, with maxLv 4, a request for 7 becomes 4.
        /// A request for 5 stays 5 only after KillMiningBoss succeeded; otherwise it becomes 4.
        /// </summary>
        public MiningInfo ChangeMiningFloor(int level)
        {
            var vip = VipBenifit;
            if (_mining.IsAutoMining(vip))
            {
                Log.Warning("ChangeMiningFloor:sid:{0},pid:{1} auto mining", Key.sid, Key.pid);
                return null;
            }
            // Cleared before validation, so even a clamped request ends any recorded auto dig
            // count.
            _mining.data.autoCount = 0;
            var target = level;
            if (target < 0)
            {
                Log.Warning("ChangeMiningFloor:targetLv:{0},lv:{1},val:{2}", target, _mining.data.lv, level);
                target = 0;
            }
            else if (target > _mining.data.maxLv + 1)
            {
                Log.Warning("ChangeMiningFloor:targetLv:{0},maxLv:{1},val:{2}", target, _mining.data.maxLv, level);
                target = _mining.data.maxLv;
            }
            if (target == _mining.data.maxLv + 1)
            {
                // The boss is looked up on the current grid, which is the floor the player is
                // leaving.
                var boss = _mining.cubes.FirstOrDefault(e => e.id == GameTables.Constant.miningBOSS);
                if (boss != null)
                {
                    if (boss.state != MiningState.已领取)
                    {
                        Log.Warning("ChangeMiningFloor:sid:{0},pid:{1} 试图直接进入下一层,targetLv:{2}, maxLv:{3}, cube state:{4}",
                            Key.sid, Key.pid, target, _mining.data.maxLv, boss.state);
                        target = _mining.data.maxLv;
                    }
                }
                else
                {
                    Log.Warning("ChangeMiningFloor:sid:{0},pid:{1} 当前层:{2}没有boss", Key.sid, Key.pid, _mining.data.lv);
                    target = _mining.data.maxLv;
                }
            }
            // Initialises the target floor first; tansuoli is recovered afterwards and the result
            // is saved together.
            _mining.InitMining(target, null);
            _mining.RecoverTansuoli(TansuoliRecoverNeed, TansuoliLimit);
            UpdateMining(true);
            return _mining.Info;
        }

        /// <summary>
        /// Digs cube (hang, lie) on a grid addressed as hang * 10 + lie. A normal dig costs 1
        /// tansuoli, allows only one dig in progress at a time, and starts a timed dig. A bomb
        /// finishes the cube at once, unless it was already claimed or occupied.
        /// </summary>
        public DigMiningRet DigMining(int hang, int lie, bool useItem)
        {
            // Must run before indexing: for example, hang 3 and lie 7 give index 37, and invalid
            // values would index outside the cube list.
            if (!_mining.CheckHangLie(hang, lie))
            {
                Log.Error("DigMining:invalid hang:{0} or lie:{1}", hang, lie);
                return null;
            }
            _mining.DisposeMiningDig();
            var index = hang * 10 + lie;
            List<Item> retItems;
            DigMiningRet ret;
            if (!useItem)
            {
                var now = DateTime.Now;
                // Only one timed dig may be pending. A finished one is expected to be cleared by
                // the DisposeMiningDig call above before this check.
                if (_mining.data.dig.Count != 0)
                {
                    Log.Warning("DigMining:dig count:{0}", _mining.data.dig.Count);
                    return null;
                }
                var cube = _mining.cubes[index];
                if (cube.state != MiningState.未挖掘)
                {
                    Log.Warning("DigMining:not can dig state,state:{0}", _mining.cubes[index].state);
                    return null;
                }
                var tcube = GameTables.GetTMingCube(cube.id);
                if (tcube == null)
                {
                    Log.Error("DigMining:no cube for sid:{0},pid:{1},cube id:{2}", Key.sid, Key.pid, cube.id);
                    return null;
                }
                // Cubes whose table costTime is 0 cannot be dug by hand and are opened only with a
                // bomb.
                if (tcube.costTime == 0)
                {
                    Log.Warning("DigMining:should use bomb:sid:{0},pid:{1},cube id:{2},cost time:{3}", Key.sid, Key.pid, cube.id, tcube.costTime);
                    return null;
                }
                if (!_mining.CheckTansuoli(1, TansuoliRecoverNeed, TansuoliLimit))
                {
                    Log.Warning("DigMining:not enough tansuoli:{0}", _mining.data.tansuoli);
                    return null;
                }
                // One tansuoli is spent only after every check has passed, so a refused dig costs
                // nothing.
                _mining.SpendTansuoli(1, TansuoliRecoverNeed, TansuoliLimit);
                _mining.SetState(hang, lie, MiningState.挖矿中);
                _mining.data.digCount++;
                _mining.data.dig.Add(new MiningDig { hang = hang, lie = lie, time = now });
                // The dig ranking is sent the running total digCount, not this single dig.
                PRankServer.UpdateRankValue(Key, RankType.挖矿排名, _mining.data.digCount);
            }
            else
            {
                var cube = _mining.cubes[index];
                // A bomb also works on cubes that are being dug or are bomb-only. Only 已领取 and 已占领
                // cubes are refused.
                if (cube.state == MiningState.已领取 || cube.state == MiningState.已占领)
                {
                    Log.Warning("DigMining:not can bomb state,state:{0}", cube.state);
                    return null;
                }
                if (!CheckItem(GameTables.Constant.bombId, 1))
                {
                    Log.Warning("DigMining:not enough bomb");
                    return null;
                }
                SpendItem(GameTables.Constant.bombId, 1, "炸弹挖矿", OperationType.炸弹挖矿, MakeGet(0, 0), true);
                // A bomb skips the timer and leaves the cube ready to pick.
                _mining.SetState(hang, lie, MiningState.挖完未领取);
                _mining.DisposeMiningDig();
            }
            // The returned item list is always empty; rewards are taken later with PickMining,
            // PickAllMining or OccupyMining.
            retItems = new List<Item>();
            ret = new DigMiningRet();
            ret.result = true;
            ret.items = retItems;
            UpdateMining(true);
            return ret;
        }

        /// <summary>
        /// Grants the item of one finished cube and marks it 已领取, so it cannot be picked or
        /// occupied again. It returns the granted item, or null if the cube is not finished or
        /// holds no item.
        /// </summary>
        public Item PickMining(int hang, int lie)
        {
            if (!_mining.CheckHangLie(hang, lie))
            {
                Log.Error("PickMining:invalid hang:{0} or lie:{1}", hang, lie);
                return null;
            }
            _mining.DisposeMiningDig();
            var index = hang * 10 + lie;
            var cube = _mining.cubes[index];
            if (cube.state != MiningState.挖完未领取)
            {
                Log.Warning("PickMining:should finish dig,state:{0}", cube.state);
                return null;
            }
            if (cube.item == null)
            {
                Log.Warning("PickMining:can not pick empty cube:{0}", cube.id);
                return null;
            }
            AddAnything(cube.item.type, cube.item.count, "收取挖矿");
            _mining.SetState(hang, lie, MiningState.已领取);
            UpdateMining(true);
            return cube.item;
        }



        /// <summary>
        /// Each entry in digs carries a cube position, with type as hang and count as lie. Entries
        /// that are invalid, unfinished or empty are skipped, so the rest are still picked.
        /// </summary>
        public List<Item> PickAllMining(List<Item> digs)
        {
            if (digs == null || digs.Count == 0)
            {
                Log.Warning("PickAllMining:none digs");
                return null;
            }
            _mining.DisposeMiningDig();
            var cubes = _mining.cubes;
            var dict = new Dictionary<int, int>();
            for (int i = digs.Count - 1; i >= 0; i--)
            {
                var cd = digs[i];
                if (!_mining.CheckHangLie(cd.type, cd.count))
                {
                    Log.Error("PickAllMining:sid:{0},pid:{1},invalid hang:{2},lie:{3}", Key.sid, Key.pid, cd.type, cd.count);
                    continue;
                }
                var cube = cubes[cd.type * 10 + cd.count];
                if (cube.state != MiningState.挖完未领取)
                {
                    Log.Warning("PickAllMining:can not pick,state:{0}", cube.state);
                    continue;
                }
                if (cube.item == null)
                {
                    Log.Warning("PickAllMining:can not pick empty cube:{0}", cube.id);
                    continue;
                }
                var item = cube.item;
                if (item.type <= 0 || item.count <= 0)
                {
                    Log.Warning("PickAllMining:invalid item:{0},{1} for cube:{2}", item.type, item.count, cube.id);
                    continue;
                }
                // Totals counts per item type, so two cubes each giving type 10 × 3 produce one
                // Item(10, 6).
                if (dict.ContainsKey(item.type))
                {
                    dict[item.type] += item.count;
                }
                else
                {
                    dict.Add(item.type, item.count);
                }
                // Marking the cube here means the same position listed twice is picked only once;
                // the second entry fails the state check.
                _mining.SetState(cd.type, cd.count, MiningState.已领取);
            }
            // retItems has exactly one entry per dictionary key, so dict.Count bounds the loop. If
            // every entry was skipped, the result is an empty list, not null.
            var retItems = dict.Select(e => new Item(e.Key, e.Value)).ToList();
            for (int i = 0, iend = dict.Count; i < iend; i++)
            {
                AddAnything(retItems[i].type, retItems[i].count, "一键收取挖矿");
            }
            UpdateMining(true);
            return retItems;
        }

        /// <summary>
        /// Turns a finished cube with a valid item into an occupation record instead of picking it.
        /// The cube becomes 已占领 and can no longer be picked.
        /// </summary>
        public MiningOccupy OccupyMining(int hang, int lie)
        {
            if (!_mining.CheckHangLie(hang, lie))
            {
                Log.Error("OccupyMining:invalid hang:{0} or lie:{1}", hang, lie);
                return null;
            }
            _mining.DisposeMiningDig();
            var index = hang * 10 + lie;
            var cube = _mining.cubes[index];
            if (cube.state != MiningState.挖完未领取)
            {
                Log.Warning("OccupyMining:can not occupy,state:{0}", cube.state);
                return null;
            }
            if (cube.item == null)
            {
                Log.Warning("OccupyMining:can not occupy empty cube:{0}", cube.id);
                return null;
            }
            if (cube.item.type <= 0 || cube.item.count <= 0)
            {
                Log.Error("OccupyMining:invalid cube item,cube{0}", cube.id);
                return null;
            }
            // The state is set before BuildMiningOccupy, but the save happens only when an
            // occupation was built.
            _mining.SetState(hang, lie, MiningState.已占领);
            var o = _mining.BuildMiningOccupy(cube, hang, lie, DateTime.Now);
            if (o != null) UpdateMining(true);
            return o;
        }

        /// <summary>
        /// Takes an occupation by its id, removes the record and grants its item. A stored record
        /// with an empty or invalid item is kept as it is.
        /// </summary>
        public Item PickOccupyMining(int id)
        {
            var findIdx = _mining.data.occupy.FindIndex(o => o.id == id);
            if (findIdx == -1)
            {
                Log.Error("PickOccupyMining:no such occupy:{0}", id);
                return null;
            }
            var occupy = _mining.data.occupy[findIdx];
            var item = occupy.item;
            if (item == null)
            {
                Log.Error("PickOccupyMining:empty item,occupy:{0},cube:{1}", id, occupy.cubeId);
                return null;
            }
            if (item.type <= 0 || item.count <= 0)
            {
                Log.Error("PickOccupyMining:invalid item,occupy:{0},cube:{1}", id, occupy.cubeId);
                return null;
            }
            // The record is removed before the item is granted, and both are saved together by
            // UpdateMining.
            _mining.data.occupy.RemoveAt(findIdx);
            AddAnything(item.type, item.count, "收取挖矿占领");
            UpdateMining(true);
            return item;
        }

        /// <summary>
        /// Spends count tansuoli up front, then marks up to count diggable cubes as finished at
        /// once. It stores how many were marked and the start time, which IsAutoMining can use with
        /// the VIP auto mining time.
        /// </summary>
        public StartAutoDig StartAutoDig(int count)
        {
            var ret = new StartAutoDig { result = false };
            if (count < 1)
            {
                Log.Warning("StartAutoDig:count lt 1,count:{0}", count);
                return ret;
            }
            var vip = VipBenifit;
            if (vip.autoMiningTime <= 0)
            {
                Log.Warning("StartAutoDig:can not auto dig,vip:{0},auto:{1}", vip.level, vip.autoMiningTime);
                return ret;
            }
            if (_mining.IsAutoMining(vip))
            {
                Log.Warning("StartAutoDig:sid:{0},pid:{1} auto mining", Key.sid, Key.pid);
                return ret;
            }
            if (!_mining.CheckTansuoli(count, TansuoliRecoverNeed, TansuoliLimit))
            {
                Log.Warning("StartAutoDig:not enough tansuoli:{0}", count);
                return ret;
            }
            _mining.SpendTansuoli(count, TansuoliRecoverNeed, TansuoliLimit);
            int index;
            var digCount = 0;
            var cubes = _mining.cubes;
            // Scans the 12 × 10 grid (indices 0 to 119) row by row. It skips cubes that are
            // already dug, that have no table entry, or that are bomb-only.
            for (int hang = 0, hangEnd = 12; hang < hangEnd; hang++)
            {
                for (int lie = 0, lieEnd = 10; lie < lieEnd; lie++)
                {
                    index = hang * 10 + lie;
                    var cube = cubes[index];
                    if(cube.state == MiningState.未挖掘)
                    {
                        var tcube = GameTables.GetTMingCube(cube.id);
                        if (tcube == null)
                        {
                            continue;
                        }
                        if (tcube.costTime == 0)
                        {
                            continue;
                        }
                        _mining.SetState(hang, lie, MiningState.挖完未领取);
                        digCount++;
                    }
                    // The inner break ends the row, and the matching check after the row loop ends
                    // the whole scan.
                    if (digCount >= count)
                    {
                        break;
                    }
                }
                if (digCount >= count)
                {
                    break;
                }
            }
            // digCount can be lower than count when fewer cubes qualify. The tansuoli spent and
            // ret.count still use count.
            _mining.data.digCount += digCount;
            _mining.data.autoCount = digCount;
            // autoStart takes ret.startTime, set to the current time.
            ret.startTime = DateTime.Now;
            _mining.data.autoStart = ret.startTime;
            UpdateMining(true);
            PRankServer.UpdateRankValue(Key, RankType.挖矿排名, _mining.data.digCount);
            ret.result = true;
            ret.count = count;
            return ret;
        }

        /// <summary>
        /// Buys MiningCostBuyCount tansuoli for gems. It is refused when tansuoli is already at
        /// MiningCostTotleMax or the Ext purchase counter has reached MiningCostBuyMax.
        /// </summary>
        public bool BuyTansuoli()
        {
            if (_mining.data.tansuoli >= GameTables.Constant.MiningCostTotleMax)
            {
                Log.Debug("探索力达到最大值");
                return false;
            }
            if (Ext.buyTansuoliCount >= GameTables.Constant.MiningCostBuyMax)
            {
                Log.Debug("购买次数达到上限");
                return false;
            }
            // The gem price is the unit price times the bundle size, e.g. 20 × 5 = 100.
            var need = GameTables.Constant.MiningCostPrice * GameTables.Constant.MiningCostBuyCount;
            if (!CheckGem(need))
            {
                Log.Warning("BuyTansuoli:not enough diamond:{0}/{1}", need, Info.gem);
                return false;
            }
            SpendGem(need, "购买探索力", "9", GameTables.Constant.MiningCostBuyCount, OperationType.购买探索力, MakeGet(9, GameTables.Constant.MiningCostBuyCount));
            _mining.AddTansuoli(GameTables.Constant.MiningCostBuyCount, TansuoliRecoverNeed, TansuoliLimit);
            UpdateMining(true);
            this.OpLog("获得探索力", JSON.Serialize(new { reason = "购买探索力", count = GameTables.Constant.MiningCostBuyCount }), JSON.Serialize(new { 持有 = _mining.data.tansuoli }));
            // The counter increases only after a successful purchase and is saved with Ext.
            Ext.buyTansuoliCount++;
            UpdateExts(true);
            return true;
        }

        /// <summary>
        /// Buys a bundle of bombs for gems. It is refused when bombs held reach MiningBombTotleMax
        /// or purchases reach MiningBombBuyMax.
        /// </summary>
        public bool BuyBomb()
        {
            var bomb = _items.FirstOrDefault(e => e.type == GameTables.Constant.bombId);
            // Adds a zero-count bomb entry when none exists, so the count check has an item to
            // read. The entry stays even if the purchase is then refused.
            if (bomb == null)
            {
                bomb = new Item { type = GameTables.Constant.bombId };
                _items.Add(bomb);
            }
            if (bomb.count >= GameTables.Constant.MiningBombTotleMax)
            {
                Log.Debug("炸弹的数目达到最大值");
                return false;
            }
            var ext = Ext;
            if (ext.buyBombCount >= GameTables.Constant.MiningBombBuyMax)
            {
                Log.Debug("购买炸弹的次数达到最大值");
                return false;
            }
            // The gem price is the unit price times the bundle size, matching the count added by
            // AddItem below.
            var need = GameTables.Constant.MiningBombPrice * GameTables.Constant.MiningBombCount;
            if (!CheckGem(need))
            {
                Log.Warning("BuyBomb:not enough diamond:{0}/{1}", need, Info.gem);
                return false;
            }
            SpendGem(need, "购买炸弹", GameTables.Constant.bombId + "", GameTables.Constant.MiningBombCount, OperationType.购买炸弹, MakeGet(GameTables.Constant.bombId, GameTables.Constant.MiningBombCount));
            AddItem(GameTables.Constant.bombId, GameTables.Constant.MiningBombCount,"购买炸弹", true);
            ext.buyBombCount++;
            UpdateExts(true);
            return true;
        }

        /// <summary>
        /// Marks a finished boss cube as 已领取. ChangeMiningFloor needs this state before it allows
        /// entering maxLv + 1.
        /// </summary>
        public bool KillMiningBoss(int hang, int lie)
        {
            // The call is refused when PmsUnchecked returns true.
            if(PmsUnchecked("KillMiningBoss"))
                return false;
            _mining.DisposeMiningDig();
            if (!_mining.CheckHangLie(hang, lie))
            {
                Log.Error("KillMiningBoss:invalid hang:{0} or lie:{1}", hang, lie);
                return false;
            }
            var index = hang * 10 + lie;
            var cube = _mining.cubes[index];
            if (cube.state != MiningState.挖完未领取)
            {
                Log.Warning("KillMiningBoss:not finish,state:{0}", cube.state);
                return false;
            }
            // Only the cube whose id equals the table constant miningBOSS can be claimed here.
            // Other finished cubes go through the pick methods.
            if (cube.id != GameTables.Constant.miningBOSS)
            {
                Log.Warning("KillMiningBoss:not boss cube:{0}", cube.id);
                return false;
            }
            _mining.SetState(hang, lie, MiningState.已领取);
            UpdateMining(true);
            return true;
        }
    }
}
