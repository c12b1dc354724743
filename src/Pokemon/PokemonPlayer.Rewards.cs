/*
 * Grants rewards to a player, consumes pets and resources, and records what changed.
 * GetElfTaskReward and GetElfCenterReward check table rows and saved progress, change the player's
 * state, then hand the rewards to the GetReward overloads or AddAnything. Each GetReward overload
 * sends pokemon, carried equipment and eggs to their own adders and fills the result object passed
 * by ref; every other category goes to AddAnything, which dispatches on GameTables.GetItemType.
 * CheckAnything and CheckAnythings only test amounts, while SpendAnything and SpendAnythings only
 * deduct, so checking is a separate, earlier call. The shared state is _pms, _team, _homeInfo, Ext
 * and _elfCenter, and each change is pushed out through an Update* call with true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game;
using EasyGame;
using System.Collections;

namespace Pokemon
{
    public partial class PokemonPlayer
    {
        /// <summary>
        /// 领取精灵捕捉任务奖励
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="pmids"></param>
        /// <returns></returns>
        public GetMailItemRet GetElfTaskReward(int taskId, List<int> pmids)
        {
            // The config row is found by taskId. A missing row is logged and null is returned
            // before any state changes.
            table_精灵中心捕捉任务 elfTask = GameTables.精灵中心捕捉任务.FirstOrDefault(e => e.taskId == taskId);
            if (elfTask == null)
            {
                Log.Error("精灵中心捕捉任务无该任务信息:{0}", taskId);
                return null;
            }
            // The task must also appear in the server-wide task list for this player's sid, not
            // only in the table.
            var tasks = Game.ElfCenterTask.GetElfTaskInfo(Key.sid);
            if (tasks == null)
            {
                Log.Error("服务器：{0}无精灵捕捉任务信息", Key.sid);
                return null;
            }
            var taskInfo = tasks.FirstOrDefault(e => e.id == taskId);
            if (taskInfo == null)
            {
                Log.Error("精灵捕捉任务信息中无该任务id:{0}", taskId);
                return null;
            }
            var ext = Ext;
            // The required pet count is the sum of the first three demand entries, so parsedDemand
            // must have at least three. For example, counts 2, 1 and 0 mean pmids must hold
            // exactly 3 distinct ids.
            int neednum = elfTask.parsedDemand[0].count + elfTask.parsedDemand[1].count + elfTask.parsedDemand[2].count;
            var _pms = this._pms;
            int pmNum = (this.GetBattlePms()).ToList().Count;
            // ElfTaskState holds the remaining claims per task, indexed from zero, so taskId 1
            // reads index 0. A value of zero or less rejects the claim.
            if (ext.ElfTaskState[taskId-1]<=0)
            {
                Log.Warning("领取次数已不足");
                return null;
            }
            // Duplicates are found by comparing the distinct count with the raw count. For [5, 5,
            // 7], 2 is not 3, so the request is rejected.
            if (pmids.Distinct().Count() != pmids.Count)
            {
                Log.Warning("消耗的宝可梦重复");
                return null;
            }
            // Every id is checked before anything is changed, so any rejection here leaves pets,
            // team and task state untouched.
            if (neednum == pmids.Count)
            {

                for (int i = 0, max = pmids.Count; i < max; i++)
                {
                    // Pets are matched by their instance ID, but CanConsumePet is asked about
                    // Data.id.
                    var pid = _pms.FindIndex(e => e.ID == pmids[i]);
                    if (pid == -1)
                    {
                        Log.Warning("没有这个宝可梦");
                        return null;
                    }
                    var pm = _pms[pid];
                    if (!this.CanConsumePet(pm.Data.id))
                    {
                        Log.Warning("背包没有这个宝可梦");
                        return null;
                    }
                }
            }
            else
            {
                Log.Error("消耗的宝可梦数量错误");
                return null;
            }
            // f marks a team change and ef marks a new-equipment change, so only the collections
            // that changed are pushed at the end.
            bool f = false;
            bool ef = false;
            var team = _team;
            for (int i = 0, max = pmids.Count; i < max; i++)
            {
                // The index is looked up again on each pass because RemoveAt at the end of the
                // loop shifts the positions of later pets.
                int idx = _pms.FindIndex(e => e.ID == pmids[i]);
                var pmInfoData = _pms[idx].Data;
                // Each non-zero equip slot is returned to the player with AddBring, one at a time.
                for (int j = 0, max1 = pmInfoData.equip.Length; j < max1; j++)
                {
                    var temp = pmInfoData.equip[j];
                    if (temp == 0) continue;
                    this.AddBring(temp, 1, "宝可梦天赋解锁卸下携带品");
                }
                // Each attached new-style equipment entry is detached by setting its pet to 0. The
                // equipment entries stay where they are.
                var bbb = _pms[idx].Info.newEquip;
                for (int j = 0, k = bbb.Length; j < k; j++)
                {
                    if (bbb[j] == null) continue;
                    bbb[j].pet = 0;
                    ef = true;
                }

                // A pet with slot 0 is cleared from the team grid by its id.
                if (pmInfoData.slot == 0)
                {
                    team.gridConfig.RemoveAll(e => e.id == pmInfoData.id);
                    f = true;
                }
                // The artifact is found by matching its pets list against the pet's type
                // (species), not its instance id. Only the first match has its equip cleared.
                if (pmInfoData.artifact != 0)
                {
                    var artifactInfoData = team.artifacts.FirstOrDefault(e => e.pets.FirstOrDefault(p => p.id == pmInfoData.type) != null);
                    if (artifactInfoData != null)
                    {
                        artifactInfoData.equip = 0;
                        f = true;
                    }
                }
                // The log is written before RemoveAt, so the serialized record is the full pet as
                // it was consumed.
                OpLog("消耗宝可梦", JSON.Serialize(new
                {
                    name = "精灵捕捉任务",
                    from = pmInfoData.type,
                    count = 1
                }), JSON.Serialize(new
                {
                    pm = pmInfoData
                }));
                _pms.RemoveAt(idx);
            }
            var ret = new GetMailItemRet();
            // Rewards are granted only after all consumed pets are removed, so a pokemon reward
            // sees the freed bag space in the ElfBagMaxCount test.
            GetReward(ref ret, elfTask.parsedReward, "精灵捕捉任务完成奖励");
            // share refers to the same collection as ext.ElfTaskState, so the decrement is stored
            // in Ext and saved by UpdateExts.
            var share = ext.ElfTaskState;
            share[taskId - 1]--;
            // Pets are always pushed, team and new equipment only when flagged, and Ext last after
            // the claim count is reduced.
            UpdatePms(true);
            if (f) UpdateTeam(true);
            if (ef) UpdateNewEquips(true);
            UpdateExts(true);
            return ret;
        }
        /// <summary>
        /// 精灵中心转换成ELFBagRet
        /// </summary>
        /// <returns></returns>
        public List<ELFBagRet> ConvertELFRet()
        {

            List<ELFBagRet> retdata = new List<ELFBagRet>();
            // The output order is built in groups. First come progress -1 or above 0, sorted by
            // id; then -3 and 0; then -4; then -2, each of the last three in _elfCenter order.
            // Entries with any other progress, such as -5, are left out.
            List<ELFBagDB> tempdata = _elfCenter.Where(e => e.progress == -1 || e.progress > 0).OrderBy(e => e.id).ToList();
            IEnumerable<ELFBagDB> data1 = _elfCenter.Where(e => e.progress == -3 || e.progress == 0);//以登录时间开始第次第天礼包
            IEnumerable<ELFBagDB> data2 = _elfCenter.Where(e => e.progress == -4);//刷新类型每天刷新礼包
            IEnumerable<ELFBagDB> data3 = _elfCenter.Where(e => e.progress == -2);//一次性礼包
            if (data1.Count() > 0) tempdata.AddRange(data1);
            if (data2.Count() > 0) tempdata.AddRange(data2);
            if (data3.Count() > 0) tempdata.AddRange(data3);
            foreach (ELFBagDB data in tempdata)
            {
                // An entry whose id is no longer in the table is logged and skipped, so the result
                // can be shorter than tempdata.
                var tbag = GameTables.精灵中心.FirstOrDefault(e => e.ID == data.id);
                if (tbag == null)
                {
                    Log.Error(string.Format("精灵中心表有改动,不存在的id: {0}", data.id));
                    continue;
                }
                // The listing carries no reward items. Those are filled only by
                // GetElfCenterReward.
                var d = new ELFBagRet
                              {
                                  id = data.id,
                                  limit = tbag.limit,
                                  progress = data.progress,
                                  restoreTime = data.restoreTime,
                                  reward = null
                              };
                // If TryParse fails, the field is left as DateTime.MinValue instead of throwing.
                DateTime.TryParse(tbag.startTime, out d.startTime);
                d.type = tbag.type;
                DateTime.TryParse(tbag.endTime, out d.endTime);
                retdata.Add(d);
            }
            return retdata;
        }
        /// <summary>
        /// 通过精灵中心的id获取奖励
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ELFBagRet GetElfCenterReward(int id)
        {
            // Local server time is used for both the window test and the restoreTime stamp.
            var time = DateTime.Now;
            var tbag = GameTables.精灵中心.FirstOrDefault(e => e.ID == id);

            if (tbag == null)
            {
                Log.Error(string.Format("精灵中心表,不存在的id: {0}", id));
                return null;
            }
            var bag = this._elfCenter.FirstOrDefault(e => e.id == tbag.ID);
            if (bag == null)
            {
                Log.Warning(string.Format("当前数据中不存在的id：{0}", id));
                return null;
            }
            // This stays -1 for type 0 bags, so their rewards are granted once at table counts.
            // Type 1 sets it to the accumulated count.
            int everyDayTime = -1;
            // A type 0 bag can be claimed only strictly between startTime and endTime. Here
            // DateTime.Parse throws on an unparsable string, unlike the TryParse calls in the
            // listing. Setting progress to -2 marks the bag as claimed.
            if (tbag.type == 0)
            {
                if (time > DateTime.Parse(tbag.startTime) && time < DateTime.Parse(tbag.endTime))
                {
                    if (bag.progress != -2)
                        bag.progress = -2; //进度为-2
                    else
                    {
                        Log.Warning(string.Format("你已经领取过{0}---{1}时间段奖励!", tbag.startTime, tbag.endTime));
                        return null;
                    }
                }
                else
                {
                    Log.Warning(string.Format("当前时间还没到,请在{0}---{1}时间段领取!", tbag.startTime, tbag.endTime));
                    return null;
                }
            }
            else if (tbag.type == 1)
            {
                // For type 1, progress is the number of accumulated claims. Zero or less means
                // nothing has built up yet.
                if (bag.progress <= 0)
                {
                    Log.Warning(string.Format("当前礼包累计还没到: {0}", bag.progress));
                    return null;
                }
                // The accumulated count becomes the reward multiplier. Progress is reset to 0 and
                // restoreTime is set to now, so accumulation starts again from this claim.
                everyDayTime = bag.progress;
                bag.progress = 0;
                bag.restoreTime = time;
            }
            else return null;

            List<Item> tags = new List<Item>();
            // The saved bag state is pushed after progress is changed and before any reward is
            // added. A table type other than 0 or 1 has already returned null with no change.
            UpdateELFBag();
            foreach (var item in tbag.rewardParse)
            {
                // For example, progress 3 and a reward entry of count 10 grant and report 30.
                if (everyDayTime > 0)
                {
                    tags.Add(new Item(item.type, item.count * everyDayTime));
                    AddAnything(item.type, item.count * everyDayTime, "获得精灵中心计时累次礼包!");
                }
                else
                {
                    tags.Add(new Item(item.type, item.count));
                    AddAnything(item.type, item.count, "获得精灵中心定时礼包!");
                }
            }

            // The returned progress is the value after the claim: -2 for type 0 and 0 for type 1.
            var d = new ELFBagRet
                          {
                              id = bag.id,
                              limit = tbag.limit,
                              progress = bag.progress,
                              restoreTime = bag.restoreTime,
                              reward = tags
                          };
            DateTime.TryParse(tbag.startTime, out d.startTime);
            d.type = tbag.type;
            DateTime.TryParse(tbag.endTime, out d.endTime);
            return d;
        }
        /// <summary>
        /// 简便接口
        /// </summary>
        /// <param name="num1"></param>
        /// <param name="num2"></param>
        /// <returns></returns>
        public static string MakeGet(int num1, int num2)
        {
            // The string is "num1;num2", for example 1001 and 5 give "1001;5".
            return num1 + ";" + num2;
        }
        /// <summary>
        /// 简便接口
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string MakeGet(Item item)
        {
            // The string is "type;count", the same format the bag-full mails use for attachments.
            return item.type + ";" + item.count;
        }
        /// <summary>
        /// 简便接口
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static string MakeGet(List<Item> items)
        {
            // Entries are joined with "|", so [(1001,2),(1002,5)] gives "1001;2|1002;5". An empty
            // list gives an empty string.
            return string.Join("|", items.Select(e => MakeGet(e)));
        }
        /// <summary>
        /// This static form takes the player key explicitly and stamps the entry with local time.
        /// </summary>
        public static void OpLog(long playerKey, string operation, string arg1, string arg2)
        {
            VeldaTec.OperationLog(playerKey, operation, arg1, arg2, DateTime.Now);
        }
        public static void ConsumeLog(long playerKey, int operation, int moneyType, int spent, string get)
        {
            VeldaTec.ConsumeLog(playerKey, operation, moneyType, spent, get);
        }
        /// <summary>
        /// This instance form logs under this player's Key.
        /// </summary>
        public void OpLog(string operation, string arg1, string arg2)
        {
            VeldaTec.OperationLog(Key, operation, arg1, arg2, DateTime.Now);
        }
        public void ConsumeLog(int operation, int moneyType, int spent, string get)
        {
            VeldaTec.ConsumeLog(Key, operation, moneyType, spent, get);
        }
        /// <summary>
        /// 领取任意类型
        /// </summary>
        /// <param name="type"></param>
        /// <param name="count"></param>
        public void AddAnything(int type, int count, string reason)
        {
            // A count of zero or less is logged and ignored, so nothing is granted.
            if (count <= 0)
            {
                Log.Error("AddAnything:count:{0} should be gt 0 reason:{1}", count, reason);
                return;
            }
            // The category comes from the type id through GameTables.GetItemType, and each
            // category goes to its own adder.
            var t = GameTables.GetItemType(type);
            switch (t)
            {
                case TID_ID分段表.金币:
                    AddMoney(count, reason);
                    break;
                case TID_ID分段表.钻石:
                    AddGem(count, reason);
                    break;
                case TID_ID分段表.经验池经验:
                    AddPoolExp(count, reason);
                    break;
                case TID_ID分段表.友情点数:
                    AddFriendPoint(count, reason);
                    break;
                case TID_ID分段表.对战积分:
                    AddPvPScore(count, reason);
                    break;
                case TID_ID分段表.精灵币:
                    AddSpriteCoin(count, reason);
                    break;
                case TID_ID分段表.公会成员贡献:
                    AddGuildContribution(count, reason, true);
                    break;
                case TID_ID分段表.人物经验:
                    AddPlayerExp(count, reason, true);
                    break;
                case TID_ID分段表.探索力:
                    AddTansuoli(count, reason);
                    break;
                case TID_ID分段表.VIP经验:
                    AddVipExp(count, reason, true);
                    break;
                case TID_ID分段表.道馆经验:
                    AddGYMExp(count, reason);
                    break;
                case TID_ID分段表.宝可梦:
                case TID_ID分段表.闪光宝可梦:
                case TID_ID分段表.超进化宝可梦:
                    // The pokemon categories ignore count: one pet is added, or, when the bag is
                    // at ElfBagMaxCount, a system mail with a "type;count" attachment is sent.
                    if (_pms.Count >= GameTables.Constant.ElfBagMaxCount)
                    {
                        this.SendMail("[System]", reason, "背包已满，请及时清理您的背包", type + ";" + count, true);
                    }
                    else
                        AddPet(type, 0, reason, false, true, 0, null);
                    break;
                case TID_ID分段表.宝可梦碎片:
                    AddItem(type, count, reason, true);
                    break;
                // Skills have no adder here. They are only logged.
                case TID_ID分段表.宝可梦技能:
                    Log.Error("AddAnything:未确定背包的物品类型:{0}", t);
                    break;
                case TID_ID分段表.携带品:
                    // Carried equipment, outfits, titles, furniture, artifacts and eggs are added
                    // once each, and count is not used.
                    AddNewEquip(type, reason);
                    break;
                case TID_ID分段表.时装:
                    AddRole(type, reason);
                    break;
                case TID_ID分段表.称号:
                    AddTitle(type);
                    break;
                case TID_ID分段表.道具:
                    AddItem(type, count, reason, true);
                    break;
                case TID_ID分段表.家具建筑:
                    AddFurniture(type, reason);
                    break;
                case TID_ID分段表.神器:
                    AddArtifact(type, reason);
                    break;
                case TID_ID分段表.精灵蛋:
                    Addincubation(type, reason);
                    break;
                default:
                    Log.Error("AddAnything:没被处理的物品类型:{0}", t);
                    break;
            }
        }
        /// <summary>
        /// 领取单个道具
        /// </summary>
        /// <param name="item"></param>
        public void GetReward(ref GetMailItemRet ret, Item item, string reason)
        {
            // Only the plain pokemon category gets its own branch. Shiny and mega-evolved pokemon
            // fall to default and go through AddAnything.
            var t = GameTables.GetItemType(item.type);
            switch (t)
            {
                case TID_ID分段表.宝可梦:
                    // Only one pet is added whatever item.count is. When the bag is full, the
                    // reward is mailed and nothing is put in ret.pokemons.
                    if (_pms.Count >= GameTables.Constant.ElfBagMaxCount)
                    {
                        this.SendMail("[System]", reason, "背包已满，请及时清理您的背包", item.type + ";" + item.count, true);
                    }
                    else
                    {
                        var pminfo = AddPet(item.type, 0, reason, false, true, 0, null);
                        if (pminfo != null)
                        {
                            ret.pokemons.Add(pminfo.Info);
                        }
                        else
                        {
                            Log.Error("GetReward1:item,invalid pokemon:{0},reason:{1}", item.type, reason);
                        }
                    }

                    break;
                case TID_ID分段表.携带品:
                    // One piece of equipment is generated with rand and added for each unit of
                    // count. A count of zero or less adds none.
                    for (int i = item.count; i > 0; i--)
                    {
                        var equip = GameTables.GenNewEquip(item.type, rand);
                        equip = AddNewEquip(equip, reason);
                        ret.newEquips.Add(equip);
                    }
                    break;
                case TID_ID分段表.精灵蛋:
                    // One egg is added for each unit of count. A null from Addincubation is logged
                    // and that unit is skipped.
                    for (int k = item.count; k > 0; k--)
                    {
                        var pety = Addincubation(item.type, reason);
                        if (pety != null)
                        {
                            ret.newEgg.Add(pety);
                        }
                        else
                        {
                            Log.Error("GetReward1:item,invalid pokemon:{0},reason:{1}", item.type, reason);
                        }
                    }
                    break;
                default:
                    // Currencies, items and other categories are granted through AddAnything, and
                    // the item is recorded in ret.items as given.
                    AddAnything(item.type, item.count, reason);
                    ret.items.Add(item);
                    break;
            }
        }
        /// <summary>
        /// 领取多个道具
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="items"></param>
        public void GetReward(ref GetMailItemRet ret, List<Item> items, string reason)
        {
            // Items are granted in list order, all into the same ret.
            for (int i = 0, max = items.Count; i < max; i++)
            {
                Item item = items[i];
                GetReward(ref ret, item, reason);
            }
        }
        /// <summary>
        /// 领取单个道具
        /// </summary>
        /// <param name="item"></param>
        public void GetReward(ref BattleEndRet ret, Item item, string reason)
        {
            // This mirrors the mail overload, but equipment and eggs are added once each, whatever
            // item.count is.
            var t = GameTables.GetItemType(item.type);
            switch (t)
            {
                case TID_ID分段表.宝可梦:
                    if (_pms.Count >= GameTables.Constant.ElfBagMaxCount)
                    {
                        this.SendMail("[System]", reason, "背包已满，请及时清理您的背包", item.type + ";" + item.count, true);
                    }
                    else
                    {
                        var pminfo = AddPet(item.type, 0, reason, false, true, 0, null);
                        if (pminfo != null)
                        {
                            ret.pokemons.Add(pminfo.Info);
                        }
                        else
                        {
                            Log.Error("GetReward2:item,invalid pokemon:{0},reason:{1}", item.type, reason);
                        }
                    }
                    break;
                case TID_ID分段表.携带品:
                    // A single equipment piece is generated with rand, and the result of
                    // AddNewEquip is what gets reported.
                    var e = GameTables.GenNewEquip(item.type, rand);
                    e = AddNewEquip(e, reason);
                    ret.newEquips.Add(e);
                    break;
                case TID_ID分段表.精灵蛋:
                    // Exactly one egg is added for this item.
                    var k = Addincubation(item.type, reason);
                    if (k != null)
                    {
                        ret.newEgg.Add(k);
                    }
                    else
                    {
                        Log.Error("GetReward2:item,invalid pokemon:{0},reason:{1}", item.type, reason);
                    }
                    break;
                default:
                    AddAnything(item.type, item.count, reason);
                    ret.items.Add(item);
                    break;
            }
        }
        /// <summary>
        /// 领取多个道具
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="items"></param>
        public void GetReward(ref BattleEndRet ret, List<Item> items, string reason)
        {
            for (int i = 0, max = items.Count; i < max; i++)
            {
                Item item = items[i];
                GetReward(ref ret, item, reason);
            }
        }
        /// <summary>
        /// 领取单个道具
        /// </summary>
        /// <param name="item"></param>
        public void GetReward(ref GashaponRet ret, Item item, string reason)
        {
            // This mirrors the battle overload, except for the pet branch and the warning logged
            // for eggs.
            var t = GameTables.GetItemType(item.type);
            switch (t)
            {
                case TID_ID分段表.宝可梦:
                    if (_pms.Count >= GameTables.Constant.ElfBagMaxCount)
                    {
                        this.SendMail("[System]", reason, "背包已满，请及时清理您的背包", item.type + ";" + item.count, true);
                    }
                    else
                    {
                        PmInfo pminfo = new PmInfo();
                        // Only the reason string "高级十抽" passes 13003 as AddPet's sixth argument.
                        // Every other reason passes 0.
                        if (reason == "高级十抽")
                        {
                            pminfo = AddPet(item.type, 0, reason, false, true, 13003, null);//增加是新的
                        }
                        else
                        {
                            pminfo = AddPet(item.type, 0, reason, false, true, 0, null);//增加是新的
                        }
                        if (pminfo != null)
                        {
                            ret.pokemons.Add(pminfo.Info);
                        }
                        else
                        {
                            Log.Error("GetReward3:item,invalid pokemon:{0},reason:{1}", item.type, reason);
                        }
                    }
                    break;
                case TID_ID分段表.携带品:
                    var e = GameTables.GenNewEquip(item.type, rand);
                    e = AddNewEquip(e, reason);
                    ret.newEquips.Add(e);
                    break;
                case TID_ID分段表.精灵蛋:
                    var o = Addincubation(item.type, reason);
                    // The warning is logged for every egg reward, but the egg is still added and
                    // reported.
                    Log.Warning("GetReward3:should not be type:{0}", item.type);
                    if (o != null)
                    {
                        ret.newEgg.Add(o);
                    }
                    else
                    {
                        Log.Error("GetReward3:item,invalid pokemon:{0},reason:{1}", item.type, reason);
                    }
                    break;
                default:
                    AddAnything(item.type, item.count, reason);
                    ret.items.Add(item);
                    break;
            }
        }
        /// <summary>
        /// 领取多个道具
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="items"></param>
        public void GetReward(ref GashaponRet ret, List<Item> items, string reason)
        {
            for (int i = 0, max = items.Count; i < max; i++)
            {
                Item item = items[i];
                GetReward(ref ret, item, reason);
            }
        }
        /// <summary>
        /// 检查道具是否足够
        /// </summary>
        /// <param name="type"></param>
        /// <param name="count"></param>
        public bool CheckAnything(int type, int count)
        {
            // A count of zero or less fails the check before any lookup.
            if (count <= 0)
            {
                Log.Error("CheckAnything:count:{0} should gt 0", count);
                return false;
            }
            // Only currencies, fragments and items are really checked. Pets, skills, equipment,
            // outfits, furniture, artifacts and any category without a case, such as player
            // experience, are logged and give false.
            var t = GameTables.GetItemType(type);
            switch (t)
            {
                case TID_ID分段表.金币:
                    return CheckMoney(count);
                case TID_ID分段表.钻石:
                    return CheckGem(count);
                case TID_ID分段表.经验池经验:
                    return CheckPoolExp(count);
                case TID_ID分段表.友情点数:
                    return CheckFriendPoint(count);
                case TID_ID分段表.对战积分:
                    return CheckPvPScore(count);
                case TID_ID分段表.精灵币:
                    return CheckSpriteCoin(count);
                case TID_ID分段表.公会成员贡献:
                    return CheckGuildContribution(count);
                case TID_ID分段表.探索力:
                    return CheckTansuoli(count);
                case TID_ID分段表.宝可梦:
                case TID_ID分段表.闪光宝可梦:
                case TID_ID分段表.超进化宝可梦:
                    Log.Error("CheckAnything:不可在此检测的类型:{0}", t);
                    break;
                case TID_ID分段表.宝可梦碎片:
                    return CheckItem(type, count);
                case TID_ID分段表.宝可梦技能:
                    Log.Error("CheckAnything:不可在此检测的类型:{0}", t);
                    break;
                case TID_ID分段表.携带品:
                    Log.Error("CheckAnything:不可在此检测的类型:{0}", t);
                    break;
                case TID_ID分段表.时装:
                    Log.Error("CheckAnything:未处理的物品类型:{0}", t);
                    break;
                case TID_ID分段表.道具:
                    return CheckItem(type, count);
                case TID_ID分段表.家具建筑:
                    Log.Error("CheckAnything:不可在此检测的类型:{0}", t);
                    break;
                case TID_ID分段表.神器:
                    Log.Error("CheckAnything:不可在此检测的类型:{0}", t);
                    break;
                default:
                    Log.Error("CheckAnything:未处理的物品类型:{0}", t);
                    break;
            }

            return false;
        }
        /// <summary>
        /// The check stops at the first item that fails. An empty sequence gives true.
        /// </summary>
        public bool CheckAnythings(IEnumerable<Item> items)
        {
            foreach (var i in items)
            {
                var type = i.type;
                var count = i.count;
                if (count <= 0)
                {
                    Log.Error("CheckAnythings:count:{0} should be gt 0", count);
                    return false;
                }
                if (!CheckAnything(type, count)) return false;
            }
            return true;
        }
        /// <summary>
        /// Each item is spent in order with the same reason, operation and get text. No sufficiency
        /// check is made here.
        /// </summary>
        public void SpendAnythings(IEnumerable<Item> items, string reason, string itemId, int itemCount, OperationType operation, string get = "")
        {
            foreach (var item in items)
                SpendAnything(item.type, item.count, reason, itemId, itemCount, operation, get);
        }
        /// <summary>
        /// 花费道具
        /// </summary>
        /// <param name="type"></param>
        /// <param name="count"></param>
        /// <param name="operation"></param>
        /// <param name="get"></param>
        public void SpendAnything(int type, int count, string reason, string itemId, int itemCount, OperationType operation, string get = "")
        {
            // Only a negative count throws, so a count of 0 is passed on to the spend method.
            if (count < 0)
            {
                Log.Error("SpendAnything:{0} {1},{2} count should gt 0", reason, type, count);
                throw new Exception("invalid count");
            }
            var t = GameTables.GetItemType(type);
            switch (t)
            {
                // Only the money branch passes operation and get, and only the gem branch also
                // passes itemId and itemCount.
                case TID_ID分段表.金币:
                    SpendMoney(count, reason, operation, get);
                    break;
                case TID_ID分段表.钻石:
                    SpendGem(count, reason, itemId, itemCount, operation, get);
                    break;
                case TID_ID分段表.经验池经验:
                    SpendPoolExp(count, reason);
                    break;
                case TID_ID分段表.友情点数:
                    SpendFriendPoint(count, reason);
                    break;
                case TID_ID分段表.对战积分:
                    SpendPvPScore(count, reason, operation, get);
                    break;
                case TID_ID分段表.精灵币:
                    SpendSpriteCoin(count, reason, operation, get);
                    break;
                case TID_ID分段表.公会成员贡献:
                    SpendGuildContribution(count, reason, true);
                    break;
                case TID_ID分段表.探索力:
                    SpendTansuoli(count, reason);
                    break;
                // Pets, skills, equipment, outfits, furniture and artifacts cannot be spent here.
                // They are logged and nothing is deducted.
                case TID_ID分段表.宝可梦:
                case TID_ID分段表.闪光宝可梦:
                case TID_ID分段表.超进化宝可梦:
                    Log.Error("SpendAnything:未处理的物品类型:{0}", t);
                    break;
                case TID_ID分段表.宝可梦碎片:
                    SpendItem(type, count, reason, operation, get, true);
                    break;
                case TID_ID分段表.宝可梦技能:
                    Log.Error("SpendAnything:未处理的物品类型:{0}", t);
                    break;
                case TID_ID分段表.携带品:
                    Log.Error("SpendAnything:未处理的物品类型:{0}", t);
                    break;
                case TID_ID分段表.时装:
                    Log.Error("SpendAnything:未处理的物品类型:{0}", t);
                    break;
                case TID_ID分段表.道具:
                    SpendItem(type, count, reason, operation, get, true);
                    break;
                case TID_ID分段表.家具建筑:
                    Log.Error("SpendAnything:未处理的物品类型:{0}", t);
                    break;
                case TID_ID分段表.神器:
                    Log.Error("SpendAnything:未处理的物品类型:{0}", t);
                    break;
                default:
                    Log.Error("SpendAnything:未处理的物品类型:{0}", t);
                    break;
            }
        }
        public void AddRole(int role, string reason)
        {
            var roles = _team.roles;
            // An outfit the player already owns is not added again. The grant is logged with state
            // 0.
            var idx = roles.IndexOf(role);
            if (idx != -1)
            {
                Log.Warning("AddRole:has owned role:{0},reason:{1},sid:{2},pid:{3}", role, reason, Key.sid, Key.pid);
                OpLog("获得时装", JSON.Serialize(new
                {
                    source = reason,
                    type = role,
                    state = 0
                }), JSON.Serialize(new
                {
                    total = 1
                }));
            }
            else
            {
                // An outfit id with no table entry is also logged with state 0 and not added.
                var roleInfo = GameTables.GetTPlayerRole(role);
                if (roleInfo == null)
                {
                    OpLog("获得时装", JSON.Serialize(new
                    {
                        source = reason,
                        type = role,
                        state = 0
                    }), JSON.Serialize(new
                    {
                        total = 1
                    }));
                }
                else
                {
                    // A new outfit is added, the team is pushed, the grant is logged with state 1,
                    // and then the fight value is refreshed.
                    roles.Add(role);
                    UpdateTeam(true);
                    OpLog("获得时装", JSON.Serialize(new
                    {
                        source = reason,
                        type = role,
                        state = 1
                    }), JSON.Serialize(new
                    {
                        total = 1
                    }));
                    UpdateFightValue(true);
                }
            }
        }
        public FurnitureInfoData AddFurniture(int type, string reason)
        {
            // The furniture is generated from the type with the shared rand. If generation fails,
            // the error is logged and null is returned, so nothing is stored.
            var furniture = GameTables.MakeFurniture(type, rand);
            if (furniture != null)
            {
                AddFurniture(furniture, reason);
            }
            else
            {
                Log.Error("AddFurniture:failed,sid:{0},pid:{1}", Key.sid, Key.pid);
            }
            return furniture;
        }
        public void AddFurniture(FurnitureInfoData furniture, string reason)
        {
            // The furniture's id is overwritten with the next free id before it is stored and
            // logged.
            int id = GetFurnitureId();
            furniture.id = id;
            _homeInfo.furnitures.Add(furniture);
            OpLog("获得家具",
                  JSON.Serialize(new
                  {
                      source = reason,
                      type = furniture.type,
                      state = 1
                  }),
                  JSON.Serialize(new
                  {
                      total = _homeInfo.furnitures.Count,
                      past = furniture
                  }));
            UpdateHome(true);
        }
        public int GetFurnitureId()
        {
            // The next id is one above the current maximum, so ids {1, 2, 5} give 6. Gaps are not
            // reused, and an empty list starts at 1.
            if (_homeInfo.furnitures.Count == 0) return 1;
            return _homeInfo.furnitures.Max(f => f.id) + 1;
        }
        public ArtifactInfoData AddArtifact(int type, string reason)
        {
            // If generation fails, null is returned and nothing is stored or pushed.
            var artifact = GameTables.MakeArtifact(type, rand);
            if (artifact == null)
            {
                Log.Error("AddArtifact:failed,sid:{0},pid:{1}", Key.sid, Key.pid);
                return null;
            }
            AddArtifact(artifact, reason);
            return artifact;
        }
        public void AddArtifact(ArtifactInfoData artifact, string reason)
        {
            var artifacts = _team.artifacts;
            // The artifact's id is set from the highest existing artifact id before it joins the
            // team list.
            artifact.id = GetArtifactId();
            artifacts.Add(artifact);
            OpLog("获得神器",
                  JSON.Serialize(new
                  {
                      source = reason,
                      type = artifact.type,
                      state = 1
                  }),
                  JSON.Serialize(new
                  {
                      total = artifacts.Count,
                      past = artifact
                  }));
            UpdateTeam(true);
        }
        private int GetArtifactId()
        {
            // This follows the same rule as furniture ids: one above the maximum, or 1 when the
            // list is empty.
            if (_team.artifacts.Count == 0) return 1;
            var id = _team.artifacts.Max(e => e.id);
            return id + 1;
        }

        public PmIncubation Addincubation(int type, string reason)
        {
            // The egg is generated from the type with rand. If that fails, null is returned, which
            // the GetReward overloads log as an invalid pokemon.
            var inBa = GameTables.GetPmIncubation(type, rand);
            if (inBa == null)
            {
                Log.Error("incubation:failed,sid:{0},pid:{1}", Key.sid, Key.pid);
                return null;
            }
            Addincubation(inBa, reason);
            return inBa;
        }
        public void Addincubation(PmIncubation incuba, string reason)
        {
            // Eggs are stored in Ext, not in the team, so UpdateExts is what saves them.
            incuba.id = GetIncubationId();
            var ext = Ext;
            ext.incubations.Add(incuba);
            OpLog("获得孵化的蛋",
                  JSON.Serialize(new
                  {
                      source = reason,
                      type = incuba.type,
                      state = 1
                  }),
                  JSON.Serialize(new
                  {
                      total = ext.incubations.Count,
                      past = incuba
                  }));
            UpdateExts(true);
        }
        public int GetIncubationId()
        {
            var ext = Ext;
            // This uses the same rule as the other ids: one above the highest egg id, or 1 when
            // there are no eggs.
            if (ext.incubations.Count == 0)
            {
                return 1;
            }
            var id = ext.incubations.Max(e => e.id);
            return id + 1;
        }
    }
}
