/*
 * Handles a player's broadcast notices, one-time account rewards, map travel, idle catching, and
 * the center bag and task lists. The broadcast helpers fill a tips-table template, wrap it in a
 * GM-named Message, cache it, send it to loaded players' chat and show it to every known user as a
 * notice. Map travel state lives in Ext.MapInfoData: ConvertMapRecord creates it when needed,
 * settles trips whose time is up and computes the remaining seconds, and RecordMapData and
 * MapSpeed call it around their own changes. Catching works on the Ext.onHookPms list, which
 * entries leave on discard, zero life or capture, and a matching mythicalAnimal entry with isCatch
 * 2 moves to 3 on discard or to 1 on capture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Backend;
using EasyGame;
using Game;

namespace Pokemon
{
    public partial class PokemonPlayer
    {
        #region SystemNotice
        /// <summary>
        /// Looks up the tips row for noticeType and fills its template with string.Format, so
        /// parameters must cover every placeholder in t.tips. A missing row returns silently. Any
        /// exception, such as a format mismatch, is logged and swallowed, so callers never see a
        /// failure. The caller chooses loop and duration here, unlike the overload below.
        /// </summary>
        public static void SendSystemNotice(SystemNoticeType noticeType, int loop, int duration, params string[] parameters)
        {
            try
            {
                table_走马灯小提示 t = GameTables.GetTTips(noticeType);
                if (t == null) return;
                string content = string.Format(t.tips, parameters);
                PlayerInfo sender = new PlayerInfo
                {
                    id = new PlayerKey { sid = 0, pid = 0 },
                    name = "GM",
                    vip = 17,
                    vipExp = 99999999,
                    recharge = 99999999,
                };
                Message m = new Message { id = 0, sender = sender, content = content, time = DateTime.Now };
                AddCacheMessage(m);
                // Chat goes only to players loaded in _players, while the system notice on the
                // next line goes to every id in User.AllUserIds.
                IGameNotifyProxy.OnMessage(User.Multicast(_players.Values.Select(p => p.ID).ToList()), 0, m);
                IGameNotifyProxy.OnSystemNotice(User.Multicast(User.AllUserIds.ToList()), noticeType, content, duration, loop, DateTime.Now);
            }
            catch (Exception ex)
            {
                Log.Error("{0}\n{1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Works the same as the overload above, but always passes 10 as duration and 3 as loop to
        /// OnSystemNotice. The sender also leaves vipExp unset.
        /// </summary>
        public static void SendSystemNotice(SystemNoticeType noticeType, params string[] parameters)
        {
            try
            {
                table_走马灯小提示 t = GameTables.GetTTips(noticeType);
                if (t == null) return;
                string content = string.Format(t.tips, parameters);
                PlayerInfo sender = new PlayerInfo
                {
                    id = new PlayerKey { sid = 0, pid = 0 },
                    name = "GM",
                    vip = 17,
                    recharge = 99999999,
                };
                Message m = new Message { id = 0, sender = sender, content = content, time = DateTime.Now };
                AddCacheMessage(m);
                IGameNotifyProxy.OnMessage(User.Multicast(_players.Values.Select(p => p.ID).ToList()), 0, m);
                IGameNotifyProxy.OnSystemNotice(User.Multicast(User.AllUserIds.ToList()), noticeType, content, 10, 3, DateTime.Now);
            }
            catch (Exception ex)
            {
                Log.Error("{0}\n{1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Replays stored notices to all users as DefaultSystemNotice, using each entry's own
        /// duration, loop and endTime. Unlike the other overloads it does not cache a chat message
        /// and has no try/catch.
        /// </summary>
        public static void SendSystemNotice(List<SystemNoticeData> notices)
        {
            for (int i = 0, n = notices.Count; i < n; i++)
            {
                SystemNoticeData notice = notices[i];
                IGameNotifyProxy.OnSystemNotice(User.Multicast(User.AllUserIds.ToList()), SystemNoticeType.DefaultSystemNotice, notice.content, notice.duration, notice.loop, notice.endTime);
            }
        }

        /// <summary>
        /// Announces only pets that pass the row's thresholds: quality above condition1, or equal
        /// to it with rarityStar at least condition2. With condition1 4 and condition2 3, quality 5
        /// passes, quality 4 with 2 stars stops, and quality 4 with 3 stars passes. The
        /// announcement carries the pet id, a duration of 10, a loop of 3 and an end time 30
        /// seconds from now.
        /// </summary>
        public static void GetHighQualityPet(SystemNoticeType noticeType, int pet, table_宝可梦 tElf, params string[] parameters)
        {
            try
            {
                table_走马灯小提示 t = GameTables.GetTTips(noticeType);
                if (t == null) return;
                if (tElf.quality < t.condition1) return;
                if (tElf.quality == t.condition1 && tElf.rarityStar < t.condition2) return;

                string content = string.Format(t.tips, parameters);
                PlayerInfo sender = new PlayerInfo
                {
                    id = new PlayerKey { sid = 0, pid = 0 },
                    name = "GM",
                    vip = 17,
                    recharge = 99999999,
                };
                Message m = new Message { id = 0, sender = sender, content = content, time = DateTime.Now };
                AddCacheMessage(m);
                IGameNotifyProxy.OnMessage(User.Multicast(_players.Values.Select(p => p.ID).ToList()), 0, m);
                IGameNotifyProxy.OnGetHighQualityPet(User.Multicast(User.AllUserIds.ToList()), noticeType, content, 10, 3, pet, DateTime.Now.AddSeconds(30));
            }
            catch (Exception ex)
            {
                Log.Error("{0}\n{1}", ex.Message, ex.StackTrace);
            }
        }
        /// <summary>
        /// Puts the old and new totals into bands: under 900 is DefaultSystemNotice, 900–1199 is
        /// Type1015, 1200–1499 is Type1016, 1500–1799 is Type1017, and 1800 or more is Type1018. A
        /// notice goes out only when the new band is higher. For example, old 1150 and total 1250
        /// go from Type1015 to Type1016 and announce Type1016, while old 1250 and total 1400 both
        /// fall in Type1016 and announce nothing.
        /// </summary>
        public static void IVRefresh(int old, int total, params string[] parameters)
        {
            if (!(old < total)) return;
            SystemNoticeType oldVal;
            if (old < 900)
            {
                oldVal = SystemNoticeType.DefaultSystemNotice;
            }
            else if (old >= 900 && old < 1200)
            {
                oldVal = SystemNoticeType.Type1015;
            }
            else if (old >= 1200 && old < 1500)
            {
                oldVal = SystemNoticeType.Type1016;
            }
            else if (old >= 1500 && old < 1800)
            {
                oldVal = SystemNoticeType.Type1017;
            }
            else
            {
                oldVal = SystemNoticeType.Type1018;
            }
            // A total under 900 never announces, even if it is higher than old.
            if (total < 900)
            {

                return;
            }

            SystemNoticeType totalType;
            if (total >= 900 && total < 1200)
            {
                totalType = SystemNoticeType.Type1015;
            }
            else if (total >= 1200 && total < 1500)
            {
                totalType = SystemNoticeType.Type1016;
            }
            else if (total >= 1500 && total < 1800)
            {
                totalType = SystemNoticeType.Type1017;
            }
            else
            {
                totalType = SystemNoticeType.Type1018;
            }

            // Compares the two enum values by their underlying numbers, so the band order depends
            // on how SystemNoticeType declares them.
            if (!(totalType > oldVal)) return;
            SendSystemNotice(totalType, parameters);
        }
        #endregion
        /// <summary>
        /// Finds the account for Key.pid, loads its reward rows with state 0, marks them as state 1
        /// under this sid and pid, then mails each one. It uses the default connection when
        /// VeldaTec.AccountConnString is empty and that connection string otherwise. A database
        /// exception is logged and nothing is mailed.
        /// </summary>
        private async Task SendCreateRewards()
        {
            List<CreateReward> createRewards;

            try
            {
                if (string.IsNullOrEmpty(VeldaTec.AccountConnString))
                {
                    List<AccountData> accountDatas = await DatabaseMysql.QueryObjectsAsync<AccountData>("select * from `t_account` where `pid`=@p0;", Key.pid);
                    if (accountDatas.Count == 0) return;
                    // Only the first matching account row is used.
                    string account = accountDatas[0].account;
                    createRewards = await DatabaseMysql.QueryObjectsAsync<CreateReward>("select * from `t_create_rewards` where `account`=@p0 and `state`=@p1;", account, 0);
                    if (createRewards.Count == 0) return;
                    // The rows are marked claimed before any mail is sent, and rows whose reward
                    // string is empty stay marked even though the loop skips them.
                    await DatabaseMysql.ExecuteSQLAsync("update `t_create_rewards` set `sid`=@p2, `pid`=@p3, `state`=@p4 where `account`=@p0 and `state`=@p1;", account, 0, Key.sid, Key.pid, 1);
                }
                else
                {
                    List<AccountData> accountDatas = await DatabaseMysql.QueryObjectsUseConnAsync<AccountData>(VeldaTec.AccountConnString, "select * from `t_account` where `pid`=@p0;", Key.pid);
                    if (accountDatas.Count == 0) return;
                    string account = accountDatas[0].account;
                    createRewards = await DatabaseMysql.QueryObjectsUseConnAsync<CreateReward>(VeldaTec.AccountConnString, "select * from `t_create_rewards` where `account`=@p0 and `state`=@p1;", account, 0);
                    if (createRewards.Count == 0) return;
                    await DatabaseMysql.ExecuteSQLUseConnAsync(VeldaTec.AccountConnString, "update `t_create_rewards` set `sid`=@p2, `pid`=@p3, `state`=@p4 where `account`=@p0 and `state`=@p1;", account, 0, Key.sid, Key.pid, 1);
                }
            }
            catch (Exception ex)
            {
                Log.Error("{0}\n{1}", ex.Message, ex.StackTrace);
                return;
            }

            for (int i = 0, n = createRewards.Count; i < n; i++)
            {
                CreateReward reward = createRewards[i];
                if (string.IsNullOrEmpty(reward.reward)) { continue; }
                string title, detail;
                // The three rank types share one title and text. Recharge and Recharge28 have
                // their own, and any other type gets the default text.
                switch (reward.rewardType)
                {
                    case CreateRewardType.FeedRank:
                        title = "内测活动奖励";
                        detail = "杰出的训练师！您在我们内测的活动中的表现非常出彩哦！特此按照约定，我们将给您以下奖励！祝愿您在正式公测中同样卓越不凡！";
                        break;
                    case CreateRewardType.OpenCompetitionRank:
                        title = "内测活动奖励";
                        detail = "杰出的训练师！您在我们内测的活动中的表现非常出彩哦！特此按照约定，我们将给您以下奖励！祝愿您在正式公测中同样卓越不凡！";
                        break;
                    case CreateRewardType.ConsumeRank:
                        title = "内测活动奖励";
                        detail = "杰出的训练师！您在我们内测的活动中的表现非常出彩哦！特此按照约定，我们将给您以下奖励！祝愿您在正式公测中同样卓越不凡！";
                        break;
                    case CreateRewardType.Recharge:
                        title = "内测充值钻石返利";
                        detail = "亲爱的训练师！我们按照约定，在本次公测中发放您在内测中充值的返利，额度是您内测充值额度的20倍的钻石哦！感谢您支持我们的游戏！祝愿您游戏愉快！";
                        break;
                    case CreateRewardType.Recharge28:
                        title = "预约礼包";
                        detail = "亲爱的训练师！我们按照约定，在本次公测中发放您在内测中充值获得的预约礼包！感谢您支持我们的游戏！祝愿您游戏愉快！";
                        break;
                    default:
                        title = "内侧创角奖励";
                        detail = "亲爱的训练师！感谢您支持我们的游戏！祝愿您游戏愉快！";
                        break;
                }

                // The row's reward string is passed through unchanged as the mail's content.
                SendSystemMail(title, detail, reward.reward);
            }

        }
        #region 地图
        /// <summary>
        /// Returns the same result as ConvertMapRecord, so even a read may finish a trip and
        /// persist the record.
        /// </summary>
        public MapRecordRet GetMapInfo()
        {
            return ConvertMapRecord();
        }
        /// <summary>
        /// When now is before _activityInfo.monthEnd (the month-card case), travel is instant: the
        /// location becomes deviousId without checking nowId or the route table. Otherwise the
        /// client's nowId must match the stored location, no trip may be running, and the route
        /// must exist in the travel table, and only then does a timed trip start. Every path
        /// returns the state as ConvertMapRecord reports it.
        /// </summary>
        public MapRecordRet RecordMapData(int nowId, int deviousId)
        {
            if (nowId == deviousId)
            {
                Log.Debug("当前的id不能与目的地的相同!");
                return ConvertMapRecord();
            }

            // Runs first so that a missing record gets created and a finished trip gets settled
            // before the checks below read Ext.MapInfoData.
            ConvertMapRecord();
            DateTime now = DateTime.Now;
            MapRecord recordInfo = Ext.MapInfoData;
            if (now < _activityInfo.monthEnd)//月卡
            {
                recordInfo.startTime = now;
                recordInfo.location = deviousId;
                recordInfo.devious = -1;
            }
            else
            {
                // A devious above 0 means a trip is in progress, and -1 means the player is at
                // rest.
                if (recordInfo.location != nowId || recordInfo.devious > 0)
                {
                    Log.Debug(string.Format("当前位置不符或正在移动中 A:{0} B:{1}", nowId, deviousId));
                    return ConvertMapRecord();
                }
                table_地图移动时间 mapCon = GameTables.地图移动时间.FirstOrDefault(e => e.ID == nowId && e.Destination == deviousId);
                if (mapCon == null)
                {
                    Log.Error(string.Format("地图移动时间表不存在的走法 A:{0} B:{1}", nowId, deviousId));
                    return ConvertMapRecord();
                }
                recordInfo.location = nowId;
                recordInfo.devious = deviousId;
                recordInfo.startTime = now;
            }
            UpdateExts();
            return ConvertMapRecord();
        }
        /// <summary>
        /// remainTime and totalTime are in seconds, with TravelTime in minutes multiplied by 60.
        /// Both are -1 when the player is not travelling. For a 5-minute route started 120 s ago,
        /// remainTime is 180 and totalTime is 300. After 301 s the trip completes: location becomes
        /// the destination, remainTime becomes -1, and totalTime still reports 300. At exactly 300
        /// s, remainTime is 0.
        /// </summary>
        public MapRecordRet ConvertMapRecord()
        {
            MapRecord data = Ext.MapInfoData;
            DateTime now = DateTime.Now;
            bool isChange = false;
            // A missing record, or one with a location of 0 or less, is rebuilt. firstPokemon 1, 2
            // and 3 map to locations 2, 4 and 3, and any other value picks 1, 2 or 3 at random
            // because the upper bound of Next is exclusive.
            if (data == null || data.location <= 0)
            {
                data = new MapRecord();
                if (Ext.firstPokemon == 1)
                {
                    data.location = 2;
                }
                else if (Ext.firstPokemon == 2)
                {
                    data.location = 4;
                }
                else if (Ext.firstPokemon == 3)
                {
                    data.location = 3;
                }
                else
                {
                    data.location = rand.Next(1, 4);
                }

                data.devious = -1;
                data.startTime = now;
                Ext.MapInfoData = data;
                isChange = true;
            }
            int useTime = (int)(now - data.startTime).TotalSeconds;
            int totalTime = -1;
            if (data.devious > 0)
            {
                // If the route has left the table, the trip is cancelled and the player stays at
                // the origin.
                table_地图移动时间 mapCon = GameTables.地图移动时间.FirstOrDefault(e => e.ID == data.location && e.Destination == data.devious);
                if (mapCon == null)
                {
                    Log.Error(string.Format("地图移动时间表不存在的走法 A:{0} B:{1}", data.location, data.devious));
                    data.devious = -1;
                    useTime = -1;
                    isChange = true;
                }
                else
                {
                    if (useTime > mapCon.TravelTime * 60)
                    {
                        data.location = data.devious;
                        data.devious = -1;
                        data.startTime = now;
                        useTime = -1;
                        isChange = true;
                    }
                    else
                        useTime = mapCon.TravelTime * 60 - useTime;
                    totalTime = mapCon.TravelTime * 60;
                }
            }
            else
                useTime = -1;
            MapRecordRet mapReturn = new MapRecordRet
            {
                location = data.location,
                devious = data.devious,
                remainTime = useTime,
                totalTime = totalTime
            };
            // The record is saved only when it was created, or a trip was finished or cancelled,
            // in this call.
            if (isChange) UpdateExts();
            return mapReturn;
        }

        /// <summary>
        /// Finishes the current trip at once in exchange for gems. The cost is ceil(remaining
        /// seconds / 30) × MapSpeedCost, so 95 s left at a cost of 2 gives ceil(3.17) = 4, which is
        /// 8 gems. It returns null when no trip is running, the route is missing or gems are short.
        /// It reads Ext.MapInfoData directly, so it expects ConvertMapRecord to have created the
        /// record already.
        /// </summary>
        public MapRecordRet MapSpeed()
        {
            MapRecord data = Ext.MapInfoData;
            DateTime now = DateTime.Now;
            if (!(data.devious > 0))
            {
                Log.Error("已经到达目的地无需加速!");
                return null;
            }
            int speedCost = GameTables.Constant.MapSpeedCost;
            table_地图移动时间 mapCon = GameTables.地图移动时间.FirstOrDefault(e => e.ID == data.location && e.Destination == data.devious);
            if (mapCon == null)
            {
                Log.Error(string.Format("地图移动时间表不存在的走法 A:{0} B:{1}", data.location, data.devious));
                return null;
            }
            int remainTime = (int)(mapCon.TravelTime * 60 - (now - data.startTime).TotalSeconds);
            // A trip whose time has already run out is settled for free.
            if (remainTime <= 0) return ConvertMapRecord();
            speedCost = (int)(Math.Ceiling(remainTime / 30f) * speedCost);
            if (!CheckGem(speedCost))
            {
                Log.Debug("钻石不足!");
                return null;
            }
            data.startTime = now;
            data.location = data.devious;
            data.devious = -1;
            UpdateExts();
            SpendGem(speedCost, "地图加速使用钻石", "0", 1, OperationType.地图移动加速, "0;1");
            return ConvertMapRecord();
        }
        #endregion

        #region 挂机抓宠
        /// <summary>
        /// Removes the first hook entry whose type equals id and moves a waiting mythical entry
        /// (isCatch 2) for that pet to 3. It returns the same list object and does not call
        /// UpdateExts itself.
        /// </summary>
        public List<OnHookPmStatus> OnCatchDiscardPm(int id)
        {

            List<OnHookPmStatus> pms = Ext.onHookPms;
            Extension e = Ext;
            OnHookPmStatus p = pms.FirstOrDefault(m => m.type == id);
            if (p != null)
            {
                Log.Debug(string.Format("放弃捕获宝可梦id{0}", p));

                //神兽重刷机制
                if (e.mythicalAnimal != null)
                {
                    MythicalInfo mythicalinfo = e.mythicalAnimal.FirstOrDefault(m => m.pmid == id && m.isCatch == 2);
                    if (mythicalinfo != null)
                    {
                        mythicalinfo.isCatch = 3;
                    }
                }
                pms.Remove(p);
            }
            else Log.Warning(string.Format("挂机包中已经不存在宝可梦type:{0}", id));
            return pms;
        }

        /// <summary>
        /// Adds up a per-pet gem cost from the one-click table row matching each pet's quality,
        /// charges the total once, then adds every listed pet with its stored iv and gender.
        /// Waiting mythical entries move to isCatch 1, and the list is then cleared. festival holds
        /// that same, now empty, list instance.
        /// </summary>
        public PmRefreshRet GetAllCatchPm()
        {
            List<OnHookPmStatus> pms = Ext.onHookPms;
            Extension e = Ext;
            int gem = 0;
            for (int i = 0; i < pms.Count; i++)
            {
                table_宝可梦 pm = GameTables.GetPmClassData(pms[i].type);
                table_一键捕捉 one = GameTables.一键捕捉.FirstOrDefault(m => m.quality == pm.quality);
                gem += one.diamond;
            }
            if (!CheckGem(gem))
            {
                Log.Warning("钻石不足一键捕捉消耗");
                return null;
            }
            SpendGem(gem, "一键捕捉", "一键捕捉", 1, OperationType.一键捕捉消耗, pms.ToString());
            PmRefreshRet number = new PmRefreshRet();
            for (int i = 0; i < pms.Count; i++)
            {
                OnHookPmStatus p = pms[i];
                number.getPm.Add(AddPet(p.type, 0, "一键捕捉",false,true,0,p.iv, p.gender).Info);
                if (e.mythicalAnimal != null)
                {
                    MythicalInfo mythicalinfo = e.mythicalAnimal.FirstOrDefault(m => m.pmid == pms[i].type && m.isCatch == 2);
                    if (mythicalinfo != null)
                    {
                        //已经抓到的进入下一次捕获
                        mythicalinfo.isCatch = 1;
                    }
                }
            }
            pms.Clear();
            number.festival = pms;
            Log.Debug("一键抓捕宝可梦");
            return number;
        }
        /// <summary>
        /// Checks run in this order: the pet is in the catch table, it is in the hook list, life is
        /// above 0 (otherwise the pet is removed and null is returned), the ball id is in
        /// AvailableID, and the player owns a ball. One ball is then spent before the roll, so a
        /// failed catch still costs it.
        /// </summary>
        public PmRefreshRet OnCatchSuccess(int pmId, float life, int itemId)
        {
            table_挂机抓宠 on = GameTables.挂机抓宠.FirstOrDefault(e => e.PmID == pmId);
            if (on == null)
            {
                Log.Error(string.Format("挂机抓宠表不存在的id:{0}", pmId));
                return null;
            }
            List<OnHookPmStatus> pms = Ext.onHookPms;
            Extension e2 = Ext;
            OnHookPmStatus pm = pms.FirstOrDefault(e => e.type == pmId);
            if (pm == null)
            {
                Log.Warning(string.Format("当前包中不存在的宝可梦{0}", pmId));
                return null;
            }
            //血量问题
            if (life <= 0f)
            {
                Log.Debug(string.Format("血量不足，直接销毁宝可梦{0}", pmId));
                pms.Remove(pm);
                return null;
            }
            int[] ids = GameTables.Constant.AvailableID.ToArray();
            if (Array.IndexOf(ids, itemId) == -1)
            {
                Log.Warning(string.Format("使用了错误的精灵球{0}", itemId));
                return null;
            }
            if (!CheckItem(itemId, 1))
            {
                Log.Warning(string.Format("精灵球{0}不足!", itemId));
                return null;
            }
            table_宝可梦 tpm = GameTables.GetPmClassData(pm.type);
            table_宝可梦品阶相关 cqpm = GameTables.GetElfQualityClassData(tpm.quality);
            //消耗精灵球
            SpendItem(itemId, 1, "挂机抓宠消耗精灵球", OperationType.挂机抓宠消耗精灵球, string.Format("{0};{1}", itemId, 1),true);

            table_道具 item = GameTables.GetItemClassData(itemId);

            if (item == null)
            {
                return null;
            }

            List<PmInfo> ps = _pms;

            // p is any pet of the same type the player already owns.
            PmInfo p = ps.FirstOrDefault(m => m.Data.type == pmId);

            // sj is 1 from 06:00 to 17:59 server local time and 2 otherwise.
            int hour = DateTime.Now.Hour;
            int sj;

            if (hour >= 6 && hour<18 )
                sj = 1;
            else
                sj = 2;

            int probability;

            // Because && binds tighter than ||, this reads as (already owns this species and item
            // 13005) or (sj is 2 and item 13006). Either case adds the ball's number2 on top of
            // number1.
            if (p != null && itemId == 13005 || (sj == 2 && itemId == 13006))//（如果顾客点击的精灵球为高级球）并且（宝可梦中包含 该宝可梦）
            {
                // The life term is (1 - life/100) × lifeOdd1 / lifeOdd2, cut down to one decimal,
                // plus 1. That is multiplied by catchProb/100, the ball bonus/100 is added, and
                // the sum is scaled to parts per 10000. For example, life 50 with both odds 1
                // gives a term of 1.5; with catchProb 40 that is 0.6, and number1 10 adds 0.1, so
                // the chance is 7000.
                probability = (int)((((int)((1 - life / 100f) * GameTables.Constant.lifeOdd1 / GameTables.Constant.lifeOdd2 * 10f) / 10f + 1) * (cqpm.catchProb / 100d) + (item.number1 + item.number2) / 100f) * 10000d);
            }//捕获率公式 =《(捉宠良心max(剩余血量*捕获系数1/捕获系数2，1)*宝可梦品阶系数)+精灵球捕获系数1+精灵球捕获系数2
            else
            {
                probability = (int)((((int)((1 - life / 100f) * GameTables.Constant.lifeOdd1 / GameTables.Constant.lifeOdd2 * 10f) / 10f + 1) * (cqpm.catchProb / 100d) + item.number1 / 100f) * 10000d);
            }
            PmRefreshRet number = new PmRefreshRet();
            // rd ranges from 0 to 9999 and success needs rd <= probability, so a probability of 0
            // still succeeds when rd is 0, and 9999 or more always succeeds.
            int rd = rand.Next(0, 10000);
            bool success = rd <= probability;
            if (success)
            { 
                #region 神州捕获标记
                if (e2.mythicalAnimal != null)
                {
                    MythicalInfo mythicalinfo = e2.mythicalAnimal.FirstOrDefault(m => m.pmid == pm.type && m.isCatch == 2);
                    if (mythicalinfo != null)
                    {
                        //已经抓到的进入下一次捕获
                        mythicalinfo.isCatch = 1;
                    }
                }
                #endregion
                pms.Remove(pm);
                number.getPm.Add(AddPet(pm.type, 0, "挂机抓宠",false,true,itemId, pm.iv, pm.gender).Info);
                // A capture increases the quest catch count before quest progress is updated.
                _questProgress.catchPetCount++;
                UpdateQuestProgress(QuestCategory.精灵收集, true);
                Log.Debug("抓到宝可梦");
            }
            else
            {
                Log.Debug(string.Format("捕获失败宝可梦{0}", pmId));
                return null;
            }
            number.festival = pms;
            return number;
        }

        /// <summary>
        /// Returns null for any id.
        /// </summary>
        public static PmInfoData GetCatchPoKemon(int PmId)
        {
            return null;
        }
        #endregion

        #region 精灵中心
        /// <summary>
        /// Refreshes the bag state first so the converted result reflects the current time.
        /// </summary>
        public List<ELFBagRet> OpenElfCenter()
        {
            UpdateELFBag();
            return ConvertELFRet();
        }

        /// <summary>
        /// For each table row, type 0 rows take their state from a time window: -1 inside it, -4
        /// after the end, and -3 before the start. A stored -2 is kept until a later calendar day
        /// than restoreTime, then reset to the window state. Type 1 rows regain one point per
        /// tbag.time minutes up to limit. An unknown type logs and returns before UpdateElfCenter
        /// runs, so changes from earlier rows are not saved.
        /// </summary>
        public void UpdateELFBag()
        {
            bool isChange = false;
            List<table_精灵中心> tbags = GameTables.精灵中心;
            DateTime now = DateTime.Now;
            for (int i = 0; i < tbags.Count; i++)
            {
                table_精灵中心 tbag = tbags[i];
                ELFBagDB dbbag = _elfCenter.FirstOrDefault(e => e.id == tbag.ID);
                // bag holds the freshly computed state. For stored type 0 rows only its progress
                // is copied onto dbbag.
                ELFBagDB bag = new ELFBagDB { id = tbag.ID };
                if (tbag.type == 0)
                {
                    if (now > DateTime.Parse(tbag.startTime) && now < DateTime.Parse(tbag.endTime))
                        bag.progress = -1;
                    else if (now > DateTime.Parse(tbag.endTime))
                        bag.progress = -4;
                    else
                        bag.progress = -3;
                    if (dbbag != null)
                    {
                        dbbag.id = bag.id;
                        if (dbbag.progress != -2)
                        {
                            dbbag.progress = bag.progress;
                            isChange = true;
                        }
                        else if (now.Date > dbbag.restoreTime.Date)
                        {
                            dbbag.progress = bag.progress;
                            dbbag.restoreTime = now;
                            isChange = true;
                        }
                    }
                    else
                    {
                        _elfCenter.Add(bag);
                        isChange = true;
                    }
                }
                else if (tbag.type == 1)
                {
                    if (dbbag != null)
                    {
                        int totalIncreaste = (int)(now - dbbag.restoreTime).TotalMinutes;
                        int oldProgress = dbbag.progress;
                        // With time 30, progress 1, limit 5 and restoreTime 70 minutes ago, 70/30
                        // adds 2 for a progress of 3. restoreTime then moves to 10 minutes ago, so
                        // the leftover minutes still count toward the next point.
                        dbbag.progress = Math.Min((totalIncreaste / tbag.time) + dbbag.progress, tbag.limit);
                        if (oldProgress != dbbag.progress)
                        {
                            dbbag.restoreTime = now.AddMinutes(-(totalIncreaste % tbag.time));
                            isChange = true;
                        }
                    }
                    else
                    {
                        bag.progress = 0;
                        bag.restoreTime = now;
                        _elfCenter.Add(bag);
                        isChange = true;
                    }
                }
                else
                {
                    Log.Error(string.Format("精灵中心错误的type:{0}", tbag.type));
                    return;
                }
            }
            if (isChange) UpdateElfCenter();
        }
        #endregion

        #region 精灵中心
        /// <summary>
        /// Task lists are per server, loaded by Key.sid, while Ext.ElfTaskState holds this player's
        /// remaining count per task. Those counts are filled from the task table's limit values by
        /// index, so the table needs at least as many rows as there are tasks. The client gets
        /// OnElfTaskInfo whenever the counts are reset.
        /// </summary>
        public List<ElfTaskRet> GetELfTask()
        {
            DateTime _time = DateTime.Now;
            List<ElfTaskInfo> eltasks = ElfCenterTask.GetElfTaskInfo(Key.sid);
            if (eltasks == null)
            {
                Log.Error("服务器：{0}无精灵捕捉任务信息", Key.sid);
                return null;
            }

            List<ElfTaskRet> retssss = new List<ElfTaskRet>();

            Extension e = Ext;
            if (e.ElfTaskState == null)
            {
                e.ElfTaskState = new List<int>();
                for (int i = 0; i < eltasks.Count; i++)
                {
                    e.ElfTaskState.Add(GameTables.精灵中心捕捉任务[i].limit);
                }
                IGameNotifyProxy.OnElfTaskInfo(Connection, e.ElfTaskState);
            }

            // Resets the counts once the refresh hour is reached and the flag is still false. This
            // method sets the flag to true and never clears it.
            if (_time.Hour >= GameTables.Constant.PmCenterTaskRefresh && e.ElfTaskRefreshState == false)
            {
                e.ElfTaskRefreshState = true;
                e.ElfTaskState.Clear();
                for (int i = 0; i < eltasks.Count; i++)
                {
                    e.ElfTaskState.Add(GameTables.精灵中心捕捉任务[i].limit);
                }
                IGameNotifyProxy.OnElfTaskInfo(Connection, e.ElfTaskState);
            }

            // Regenerates the server's task pet lists once per calendar day after the refresh
            // hour, judged only by the first task's lastTime, so the list must not be empty. Each
            // task is renumbered i + 1, gets new pmids, and is saved by id.
            if (_time.Hour >= GameTables.Constant.PmCenterTaskRefresh && ((_time.Date - eltasks[0].lastTime.Date).TotalDays >= 1))
            {
                for (int i = 0; i < eltasks.Count; i++)
                {
                    ElfTaskInfo tasks = new ElfTaskInfo();
                    eltasks[i].sid = Key.sid;
                    eltasks[i].id = i + 1;
                    eltasks[i].pmids = ElfCenterTask.RefreshELfTask(eltasks[i].id);
                    eltasks[i].lastTime = _time;
                    tasks.sid = eltasks[i].sid;
                    tasks.id = eltasks[i].id;
                    tasks.pmids = eltasks[i].pmids;
                    tasks.lastTime = eltasks[i].lastTime;

                    ElfCenterTask.UpdateElfTaskData(tasks, Key.sid, eltasks[i].id);
                }
            }

            // Builds the result from eltasks, so it includes any lists regenerated just above.
            foreach (var i in eltasks)
            {
                ElfTaskRet rets = new ElfTaskRet();
                rets.taskId = i.id;
                rets.pmids = i.pmids;
                rets.lastTime = i.lastTime;

                retssss.Add(rets);
            }
            // Ext is saved on every call, whether or not the counts changed.
            UpdateExts();

            return retssss;
        }
        #endregion
    }
}
