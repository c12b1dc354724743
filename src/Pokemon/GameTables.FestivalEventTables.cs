/*
 * Each event kind keeps per-sid tables here through a shared pattern of Parse, Check, Set and Get
 * static methods. Parse methods call Parse() on each loaded row in place, and some also re-key the
 * rows into a dictionary by id. Check methods walk the parsed reward fields, log the first unknown
 * item, resource, title, pet or recharge entry they meet, and return false at once. Set methods
 * store the result in a dictionary keyed by sid, and Get methods read it back, returning null for
 * an unknown sid or an out-of-range id. DrawLuckZhuanPan also makes a weighted random pick among
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pokemon {
    public static partial class GameTables {
        //金字塔集字活动////////////////////////////////////////////////////////////////////
        public static bool CheckTHuoCollentTbl(List<table_集字活动> tbl) {
            foreach (var r in tbl) {
                for (int i = 0, l = r.costItems.Count; i < l; ++i) {
                    if (InvalidItem(r.costItems[i].type)) {
                        EasyGame.Log.Error("集字活动表:未知的兑换所需道具:{0},id:{1}", r.costItems[i].type, r.id);
                        return false;
                    }
                }
                for (int i = 0, l = r.reward.Count; i < l; ++i) {
                    if (InvalidResource(r.reward[i].type)) {
                        EasyGame.Log.Error("集字活动表:未知的奖励道具:{0},id:{1}", r.reward[i].type, r.id);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Row ids are treated as 1-based list positions: id 1 maps to tbl[0] and id 3 to tbl[2].
        /// Ids of 0 or below, ids past the end, and sids with no stored table all give null. No
        /// row's own id field is compared, so this only matches row ids when the list is stored in
        /// id order starting from 1.
        /// </summary>
        public static table_集字活动 GetTHuoCollent(int sid, int id) {
            List<table_集字活动> tbl;
            if (!THuoCollentTbls.TryGetValue(sid, out tbl))
                return null;

            var index = id - 1;
            if (index < 0 || index >= tbl.Count) {
                return null;
            }
            return tbl[index];
        }

        //十连福利////////////////////////////////////////////////////////////////////////////
        public static void SetTDecenniumTbl(int sid, Dictionary<int, THuoReach> tbl) {
            TDecenniumTbls[sid] = tbl;
        }
        public static Dictionary<int, THuoReach> ParseTDecenniumTbl(List<table_十连福利> tbl) {
            // Each row is wrapped in THuoReach and keyed by its id. ToDictionary throws
            // ArgumentException if two rows share an id, so duplicate ids fail at parse time
            // rather than at lookup.
            return tbl.Select(e => new THuoReach(e)).ToDictionary(e => e.id);
        }
        public static bool CheckTDecenniumTbl(Dictionary<int, THuoReach> tbl) {
            // Only the reward list of each THuoReach is checked, with every type going through
            // InvalidResource.
            foreach (var item in tbl.Values) {
                foreach (var reward in item.reward) {
                    if (InvalidResource(reward.type)) {
                        EasyGame.Log.Error("未知的十连福利礼包奖励物品类型:{0},id:{1}", reward.type, item.id);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// An unknown sid returns null without logging. A missing id inside a stored table is
        /// logged as an error and also yields null, because TryGetValue leaves data at its default
        /// when it fails.
        /// </summary>
        public static THuoReach GetTDecennium(int sid, int id) {
            Dictionary<int, THuoReach> tbl;
            if (!TDecenniumTbls.TryGetValue(sid, out tbl))
                return null;

            THuoReach data;
            if (tbl.TryGetValue(id, out data))
                return data;

            EasyGame.Log.Error("GetTDecennium:find no data for id:{0}", id);
            return data;
        }

        //登录有礼////////////////////////////////////////////////////////////////////////////
        public static void SetTHuoPolitTbl(int sid, List<table_登录有礼> tbl) {
            THuoPolitTbls[sid] = tbl;
        }
        /// <summary>
        /// Parse() is called on every row in place, and the same list instance is returned.
        /// CheckTHuoPolitTbl reads only parsedGetItem, so it expects rows that have gone through
        /// this method.
        /// </summary>
        public static List<table_登录有礼> ParseTHuoPolitTbl(List<table_登录有礼> tbl) {
            foreach (var item in tbl) {
                item.Parse();
            }
            return tbl;
        }
        public static bool CheckTHuoPolitTbl(List<table_登录有礼> tbl) {
            foreach (var item in tbl) {
                var rewardList = item.parsedGetItem;
                for (int i = 0, l = rewardList.Count; i < l; ++i) {
                    if (InvalidResource(rewardList[i].type)) {
                        EasyGame.Log.Error("登录有礼表:未知的送道具:{0},id:{1}", rewardList[i].type, item.id);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// days is compared against each row's id in a linear scan. The first row whose id equals
        /// days is returned, and no match gives null.
        /// </summary>
        public static table_登录有礼 GetTHuoPolit(int sid, int days) {
            List<table_登录有礼> tbl;
            if (!THuoPolitTbls.TryGetValue(sid, out tbl))
                return null;
            return tbl.FirstOrDefault(e => e.id == days);
        }

        //金蛋送礼////////////////////////////////////////////////////////////////////////////
        public static void SetTGoldenEggsTbl(int sid, List<table_金蛋送礼> tbl) {
            TGoldenEggsTbls[sid] = tbl;
        }
        /// <summary>
        /// Golden egg rows get no parse or check step: both methods return true without reading any
        /// table, and the rows are served as they were stored.
        /// </summary>
        public static bool ParseTGoldenEggsTbl() {
            return true;
        }
        public static bool CheckTGoldenEggsTbl() {
            return true;
        }
        /// <summary>
        /// maxCount reports the row count of the sid's table even when index is out of range, so a
        /// caller learns the size whatever index it passes. It stays 0 when the sid has no table.
        /// Example: with 5 rows, index 7 gives maxCount 5 and null, while index 2 gives maxCount 5
        /// and tbl[2].
        /// </summary>
        public static table_金蛋送礼 GetTGoldenEggs(int sid, int index, out int maxCount) {
            maxCount = 0;
            List<table_金蛋送礼> tbl;
            if (!TGoldenEggsTbls.TryGetValue(sid, out tbl))
                return null;

            maxCount = tbl.Count;

            if (index < 0 || index >= tbl.Count)
                return null;

            return tbl[index];
        }

        //天降钻石////////////////////////////////////////////////////////////////////////////
        public static void SetTDaysDiamondTbl(int sid, List<table_天降钻石> tbl) {
            TDaysDiamondTbls[sid] = tbl;
        }
        public static bool ParseTDaysDiamondTbl() {
            return true;
        }
        public static bool CheckTDaysDiamondTbl() {
            return true;
        }
        public static table_天降钻石 GetTDaysDiamond(int sid, int index) {
            // The index is zero-based. A negative index is rejected before the dictionary lookup,
            // and a missing sid or an index at or beyond Count also gives null.
            if (index < 0)
                return null;
            List<table_天降钻石> tbl;
            if (!TDaysDiamondTbls.TryGetValue(sid, out tbl))
                return null;
            if (index >= tbl.Count)
                return null;
            return tbl[index];
        }

        //首冲团购////////////////////////////////////////////////////////////////////////////
        public static void SetTFirstGrouponTbl(int sid, List<table_首充团购> tbl) {
            TFirstGrouponTbls[sid] = tbl;
        }
        public static List<table_首充团购> ParseTFirstGrouponTbl(List<table_首充团购> tbl) {
            foreach (var item in tbl) {
                item.Parse();
            }
            return tbl;
        }
        public static bool CheckTFirstGrouponTbl(List<table_首充团购> tbl) {
            foreach (var item in tbl) {
                var rewardList = item.parsedItem;
                for (int i = 0, l = rewardList.Count; i < l; ++i) {
                    if (InvalidResource(rewardList[i].type)) {
                        EasyGame.Log.Error("首充团购表:未知的道具:{0},id:{1}", rewardList[i].type, item.ID);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Unlike GetTGoldenEggs, a negative index returns before maxCount is filled, so maxCount
        /// is 0 for it even when the sid has rows. For a non-negative index past the end, maxCount
        /// is the row count and the result is null.
        /// </summary>
        public static table_首充团购 GetTFirstGroupon(int sid, int index, out int maxCount) {
            maxCount = 0;
            if (index < 0)
                return null;
            List<table_首充团购> tbl;
            if (!TFirstGrouponTbls.TryGetValue(sid, out tbl))
                return null;
            maxCount = tbl.Count;
            if (index >= tbl.Count)
                return null;
            return tbl[index];
        }

        //开服竞赛////////////////////////////////////////////////////////////////////////////
        public static void SetTOpneCompetitionTbl(int sid, List<table_开服竞赛> tbl) {
            TOpenCompetitionTbls[sid] = tbl;
        }
        public static List<table_开服竞赛> ParseTOpenCompetitionTbl(List<table_开服竞赛> tbl) {
            foreach (var item in tbl) {
                item.Parse();
            }
            return tbl;
        }
        /// <summary>
        /// Each row's reward list is checked first. The title part below runs only after the
        /// rewards pass.
        /// </summary>
        public static bool CheckTOpenCompetitionTbl(List<table_开服竞赛> tbl) {
            foreach (var item in tbl) {
                var rewardList = item.reward;
                for (int i = 0, l = rewardList.Count; i < l; ++i) {
                    if (InvalidResource(rewardList[i].type)) {
                        EasyGame.Log.Error("开服竞赛表:未知的奖励:{0},id:{1}", rewardList[i].type, item.id);
                        return false;
                    }
                }
                // A title of 0 skips this block. For a nonzero title that InvalidTitle flags, the
                // first 称号 entry with the same title must exist, and that entry's id must equal
                // the row's rewards value. Otherwise the mismatch is logged with the expected id
                // and the check fails.
                if (item.title != 0 && InvalidTitle(item.title)) {
                    var tbl_title = 称号.FirstOrDefault(t => t.title == item.title);
                    if (tbl_title == null) {
                        EasyGame.Log.Error("开服竞赛表:未知的称号id:{0},id:{1}", item.title, item.id);
                        return false;
                    }
                    if (tbl_title.id != item.rewards) {
                        EasyGame.Log.Error("开服竞赛表:称号不匹配:{0},should be:{1},id:{2}", item.rewards, tbl_title.id, item.id);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the stored list, or null when the sid has none, because TryGetValue sets tbl to
        /// null on failure. Both returns hand back the same variable.
        /// </summary>
        public static List<table_开服竞赛> GetTOpneCompetitionTbl(int sid) {
            List<table_开服竞赛> tbl;
            if (TOpenCompetitionTbls.TryGetValue(sid, out tbl))
                return tbl;
            return tbl;
        }
        /// <summary>
        /// Going through GetTOpneCompetitionTbl means an unknown sid gives null. Otherwise the
        /// first row whose id matches is returned, or null if none does.
        /// </summary>
        public static table_开服竞赛 GetTOpenCompetition(int sid, int id) {
            var tbl = GetTOpneCompetitionTbl(sid);
            if (tbl == null)
                return null;
            return tbl.FirstOrDefault(e => e.id == id);
        }

        //中秋集字活动/////////////////////////////////////////////////////////////////////////
        public static void SetTHappyMidAutumnTbl(int sid, List<table_中秋集字> tbl) {
            THappyMidAutumnTbls[sid] = tbl;
        }
        public static List<table_中秋集字> ParseTHappyMidAutumnTbl(List<table_中秋集字> tbl) {
            foreach (var res in tbl) {
                res.Parse();
            }
            return tbl;
        }
        /// <summary>
        /// Uses the same rules as CheckTHuoCollentTbl, InvalidItem for costItems and
        /// InvalidResource for reward. It also logs with the same message text, so a failure in
        /// this table reads in the log like one in table_集字活动.
        /// </summary>
        public static bool CheckTHappyMidAutumnTbl(List<table_中秋集字> tbl) {
            foreach (var r in tbl) {
                for (int i = 0, l = r.costItems.Count; i < l; ++i) {
                    if (InvalidItem(r.costItems[i].type)) {
                        EasyGame.Log.Error("集字活动表:未知的兑换所需道具:{0},id:{1}", r.costItems[i].type, r.id);
                        return false;
                    }
                }
                for (int i = 0, l = r.reward.Count; i < l; ++i) {
                    if (InvalidResource(r.reward[i].type)) {
                        EasyGame.Log.Error("集字活动表:未知的奖励道具:{0},id:{1}", r.reward[i].type, r.id);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Uses the same 1-based position lookup as GetTHuoCollent: id n returns tbl[n-1], and the
        /// row's own id field is not consulted.
        /// </summary>
        public static table_中秋集字 GetTHappyMidAutumn(int sid, int id) {
            List<table_中秋集字> tbl;
            if (!THappyMidAutumnTbls.TryGetValue(sid, out tbl))
                return null;

            var index = id - 1;
            if (index < 0 || index >= tbl.Count) {
                return null;
            }
            return tbl[index];
        }

        //月饼活动////////////////////////////////////////////////////////////////////////////
        public static void SetTMoonCakeTbl(int sid, List<table_月饼活动> tbl) {
            TMoonCakeTbls[sid] = tbl;
        }
        public static List<table_月饼活动> ParseTMoonCakeTbl(List<table_月饼活动> tbl) {
            foreach (var item in tbl) {
                item.Parse();
            }
            return tbl;
        }
        public static bool CheckTMoonCakeTbl(List<table_月饼活动> tbl) {
            foreach (var item in tbl) {
                var rewardList = item.parsedItem;
                for (int i = 0, l = rewardList.Count; i < l; ++i) {
                    if (InvalidResource(rewardList[i].type)) {
                        EasyGame.Log.Error("月饼活动表:未知的奖励:{0},id:{1}", rewardList[i].type, item.id);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Here id is used directly as a zero-based index, with no shift by one, so id 0 returns
        /// tbl[0]. Out-of-range values are logged with the valid range; for example, 4 rows gives
        /// "range[0, 3]". An unknown sid returns null silently.
        /// </summary>
        public static table_月饼活动 GetTMooncake(int sid, int id) {
            List<table_月饼活动> tbl;
            if (!TMoonCakeTbls.TryGetValue(sid, out tbl))
                return null;

            if (id < 0 || id >= tbl.Count) {
                EasyGame.Log.Error("GetTMooncake:invalid index:{0},range[0, {1}]", id, tbl.Count - 1);
                return null;
            }
            return tbl[id];
        }

        //圆圆月饼////////////////////////////////////////////////////////////////////////////
        public static void SetTYuanyuanTbl(int sid, Dictionary<int, table_圆圆月饼> tbl) {
            TYuanyuanTbls[sid] = tbl;
        }
        /// <summary>
        /// Each row is parsed, then the rows are keyed by id for GetTYuanyuan and GetTYuanyuans. A
        /// duplicate id makes ToDictionary throw.
        /// </summary>
        public static Dictionary<int, table_圆圆月饼> ParseTYuanyuanTbl(List<table_圆圆月饼> tbl) {
            foreach (var item in tbl) {
                item.Parse();
            }
            var dict = tbl.ToDictionary(e => e.id);
            return dict;
        }
        /// <summary>
        /// itemId and the rankReward groups are read only from tbl[0], so the list needs at least
        /// one row. Every row's parsedAward is checked afterwards.
        /// </summary>
        public static bool CheckTYuanyuanTbl(List<table_圆圆月饼> tbl) {
            if (InvalidResource(tbl[0].itemId)) {
                EasyGame.Log.Error("圆圆月饼表:未知的消耗道具:{0}", tbl[0].itemId);
                return false;
            }
            var rankRewardList = tbl[0].rankReward;
            // rankReward is a list of lists, and every entry of every inner list must pass
            // InvalidResource.
            for (int i = 0, l = rankRewardList.Count; i < l; ++i) {
                var rankReward = rankRewardList[i];
                for (int j = 0, jc = rankReward.Count; j < jc; ++j) {
                    if (InvalidResource(rankReward[j].type)) {
                        EasyGame.Log.Error("圆圆月饼表:未知的排行榜奖励:{0}", rankReward[j].type);
                        return false;
                    }
                }
            }
            for (int i = 0, l = tbl.Count; i < l; ++i) {
                // Rows whose award text is null or empty skip the check entirely, so their
                // parsedAward is not touched.
                if (!string.IsNullOrEmpty(tbl[i].award)) {
                    var awardList = tbl[i].parsedAward;
                    for (int j = 0, jc = awardList.Count; j < jc; ++j) {
                        if (InvalidResource(awardList[j].type)) {
                            EasyGame.Log.Error("圆圆月饼表:未知的奖励:{0},id:{1}", awardList[j].type, tbl[i].id);
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        public static Dictionary<int, table_圆圆月饼> GetTYuanyuanTbl(int sid) {
            Dictionary<int, table_圆圆月饼> tbl;
            if (TYuanyuanTbls.TryGetValue(sid, out tbl))
                return tbl;
            return tbl;
        }
        /// <summary>
        /// Picks a row by comparing feet with the overeat values of keys 1, 2 and 3, so the sid's
        /// dictionary must exist and hold all three keys. feet up to tbl[1].overeat gives key 1, up
        /// to tbl[2].overeat gives key 2, and anything larger gives key 3, including values beyond
        /// tbl[3].overeat. Example with overeat 10, 20, 30: feet 0 or 10 gives 1, 11 gives 2, 25 or
        /// 99 gives 3, and -1 gives null.
        /// </summary>
        public static table_圆圆月饼 GetTYuanyuan(int sid, int feet) {
            var tbl = GetTYuanyuanTbl(sid);
            if (feet < 0) {
                return null;
            }
            else if (feet <= tbl[1].overeat) {
                return tbl[1];
            }
            else if (feet > tbl[1].overeat && feet <= tbl[2].overeat) {
                return tbl[2];
            }
            else if ((feet > tbl[2].overeat && feet <= tbl[3].overeat) || feet > tbl[3].overeat) {
                return tbl[3];
            }
            return null;
        }
        /// <summary>
        /// Looks up a row by key, returning null first when the sid has no table. An unknown id is
        /// logged and also yields null.
        /// </summary>
        public static table_圆圆月饼 GetTYuanyuans(int sid, int id) {
            var tbl = GetTYuanyuanTbl(sid);
            if (tbl == null)
                return null;

            table_圆圆月饼 data;
            if (tbl.TryGetValue(id, out data)) {
                return data;
            }

            EasyGame.Log.Error("GetTYuanyuans:find no data for id:{0}", id);
            return data;
        }

        //消费大血拼//////////////////////////////////////////////////////////////////////////
        public static void SetTHuoConsumptionTbl(int sid, List<table_消费大血拼> tbl) {
            THuoConsumptionTbls[sid] = tbl;
        }
        public static List<table_消费大血拼> ParseTHuoConsumptionTbl(List<table_消费大血拼> tbl) {
            foreach (var item in tbl) {
                item.Parse();
            }
            return tbl;
        }
        public static bool CheckTHuoConsumptionTbl(List<table_消费大血拼> tbl) {
            foreach (var item in tbl) {
                // The row is identified by its ID field in the log message, not by id.
                for (int i = 0, l = item.parsedItem.Count; i < l; ++i) {
                    if (InvalidResource(item.parsedItem[i].type)) {
                        EasyGame.Log.Error("消费大血拼表:未知的奖励道具:{0},id:{1}", item.parsedItem[i].type, item.ID);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// An unknown sid yields null through the TryGetValue default.
        /// </summary>
        public static List<table_消费大血拼> GetTHuoConsumptionTbl(int sid) {
            List<table_消费大血拼> tbl;
            if (THuoConsumptionTbls.TryGetValue(sid, out tbl))
                return tbl;
            return tbl;
        }

        //至尊首充////////////////////////////////////////////////////////////////////////////
        public static void SetTPrimeRechargeTbl(int sid, List<table_至尊首充> tbl) {
            TPrimeRechargeTbls[sid] = tbl;
        }
        public static List<table_至尊首充> ParseTPrimeRechargeTbl(List<table_至尊首充> tbl) {
            for (int i=0,len=tbl.Count;i<len;i++) {
                tbl[i].Parse();
            }
            return tbl;
        }
        public static bool CheckTPrimeRechargeTbl(List<table_至尊首充> tbl) {
            for (int i = 0, l = tbl.Count; i < l; ++i) {
                var rewardList = tbl[i].parsedItem;
                for (int j = 0, jc = rewardList.Count; j < jc; ++j) {
                    if (InvalidResource(rewardList[j].type)) {
                        EasyGame.Log.Error("至尊首充表:未知的奖励道具:{0},id:{1}", rewardList[j].type, tbl[i].ID);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Zero-based index. A negative index, an unknown sid, or an index at or past Count each
        /// give null, with no logging.
        /// </summary>
        public static table_至尊首充 GetTPrimeRecharge(int sid, int index) {
            if (index < 0)
                return null;
            List<table_至尊首充> tbl;
            if (!TPrimeRechargeTbls.TryGetValue(sid, out tbl))
                return null;
            if (index >= tbl.Count)
                return null;
            return tbl[index];
        }

        //天天充值////////////////////////////////////////////////////////////////////////////
        public static void SetTEverydayRechargeTbl(int sid, Dictionary<int, table_天天充值> tbl) {
            TEverydayRechargeTbls[sid] = tbl;
        }
        /// <summary>
        /// Rows are keyed by id after parsing, so a duplicate id throws ArgumentException.
        /// </summary>
        public static Dictionary<int, table_天天充值> ParseTEverydayRechargeTbl(List<table_天天充值> tbl) {
            foreach (var item in tbl) {
                item.Parse();
            }
            var dict = tbl.ToDictionary(e => e.id);
            return dict;
        }
        public static bool CheckTEverydayRechargeTbl(List<table_天天充值> tbl) {
            foreach (var item in tbl) {
                for (int i = 0, l = item.parsedItem.Count; i < l; ++i) {
                    var f = item.parsedItem[i];

                    if (InvalidResource(f.type)) {
                        EasyGame.Log.Error("天天充值表:未知的道具:{0},id:{1}", f.type, item.id);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// A missing sid or id gives null without logging, unlike GetTDecennium.
        /// </summary>
        public static table_天天充值 GetTEverydayRecharge(int sid, int id) {
            Dictionary<int, table_天天充值> tbl;
            if (!TEverydayRechargeTbls.TryGetValue(sid, out tbl))
                return null;

            table_天天充值 data;
            if (tbl.TryGetValue(id, out data))
                return data;
            return data;
        }

        //每日送礼////////////////////////////////////////////////////////////////////////////
        public static void SetTDailyGiftsTbl(int sid, Dictionary<int, table_每日送礼> tbl) {
            TDailyGiftsTbls[sid] = tbl;
        }
        public static Dictionary<int, table_每日送礼> ParseTDailyGiftsTbl(List<table_每日送礼> tbl) {
            foreach (var item in tbl) {
                item.Parse();
            }
            // Rows here are keyed by ID rather than id, matching the field used in
            // CheckTDailyGiftsTbl's log.
            var dict = tbl.ToDictionary(e => e.ID);
            return dict;
        }
        public static bool CheckTDailyGiftsTbl(List<table_每日送礼> tbl) {
            foreach (var item in tbl) {
                for (int i = 0, l = item.parsedRewardList.Count; i < l; ++i) {
                    var r = item.parsedRewardList[i];

                    if (InvalidResource(r.type)) {
                        EasyGame.Log.Error("每日送礼表:未知的奖励:{0},id:{1}", r.type, item.ID);
                        return false;
                    }
                }
            }
            return true;
        }
        public static table_每日送礼 GetTDailyGifts(int sid, int id) {
            Dictionary<int, table_每日送礼> tbl;
            if (!TDailyGiftsTbls.TryGetValue(sid, out tbl))
                return null;

            table_每日送礼 data;
            if (tbl.TryGetValue(id, out data))
                return data;
            return data;
        }

        //开服大比拼////////////////////////////////////////////////////////////////////////////
        public static void SetTBigCompeteTbl(int sid, List<table_开服大比拼> tbl) {
            TBigCompeteTbls[sid] = tbl;
        }
        public static List<table_开服大比拼> ParseTBigCompeteTbl(List<table_开服大比拼> tbl) {
            foreach (var item in tbl) {
                item.Parse();
            }
            return tbl;
        }
        /// <summary>
        /// Three separate award lists per row are checked in order: parsedLv, parsedGenius and
        /// parsedFighting. awardList is reused for each, and each failure message names the list
        /// that failed.
        /// </summary>
        public static bool CheckTBigCompeteTbl(List<table_开服大比拼> tbl) {
            foreach (var item in tbl) {
                var awardList = item.parsedLv;
                for (int i = 0, l = awardList.Count; i < l; ++i) {
                    if (InvalidResource(awardList[i].type)) {
                        EasyGame.Log.Error("开服大比拼表:未知的等级比拼奖励:{0},id:{1}", awardList[i].type, item.id);
                        return false;
                    }
                }
                awardList = item.parsedGenius;
                for (int i = 0, l = awardList.Count; i < l; ++i) {
                    if (InvalidResource(awardList[i].type)) {
                        EasyGame.Log.Error("开服大比拼表:未知的精灵比拼奖励:{0},id:{1}", awardList[i].type, item.id);
                        return false;
                    }
                }
                awardList = item.parsedFighting;
                for (int i = 0, l = awardList.Count; i < l; ++i) {
                    if (InvalidResource(awardList[i].type)) {
                        EasyGame.Log.Error("开服大比拼表:未知的战力比拼奖励:{0},id:{1}", awardList[i].type, item.id);
                        return false;
                    }
                }
            }
            return true;
        }
        public static List<table_开服大比拼> GetTBigCompeteTbl(int sid) {
            List<table_开服大比拼> tbl;
            if (TBigCompeteTbls.TryGetValue(sid, out tbl))
                return tbl;
            return tbl;
        }

        //元旦精灵////////////////////////////////////////////////////////////////////////////
        public static void SetTChrismasEveTbl(int sid, table_元旦精灵 tbl) {
            TChristmasEveTbls[sid] = tbl;
        }
        /// <summary>
        /// Only the first row is parsed and returned, and any further rows are dropped. An empty
        /// list makes the indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public static table_元旦精灵 ParseTChristmasEveTbl(List<table_元旦精灵> tbl) {
            tbl[0].Parse();
            return tbl[0];
        }
        public static bool CheckTChristmasEveTbl(table_元旦精灵 tbl) {
            // Entries of parsedItemBuy are pet ids, checked with InvalidPet rather than as
            // resource types.
            var cpList = tbl.parsedItemBuy;
            for (int i=0,len=cpList.Count;i<len;i++) {
                if (InvalidPet(cpList[i])) {
                    EasyGame.Log.Error("元旦精灵表:未知的可选宝可梦:{0}", cpList[i]);
                    return false;
                }
            }
            return true;
        }
        public static table_元旦精灵 GetTChristmasEve(int sid) {
            table_元旦精灵 data;
            if (TChristmasEveTbls.TryGetValue(sid, out data))
                return data;
            return data;
        }

        //预约礼包////////////////////////////////////////////////////////////////////////////
        public static void SetTAppointmentGiftTbl(int sid, table_预约礼包 tbl) {
            TAppointmentGiftTbls[sid] = tbl;
        }
        /// <summary>
        /// Follows the same single-row pattern as ParseTChristmasEveTbl: only tbl[0] is parsed and
        /// kept.
        /// </summary>
        public static table_预约礼包 ParseTAppointmentGiftTbl(List<table_预约礼包> tbl) {
            tbl[0].Parse();
            return tbl[0];
        }
        public static bool CheckTAppointmentGiftTbl(table_预约礼包 tbl) {
            // Two single parsed entries, one free and one paid, are each checked with
            // InvalidResource.
            var r = tbl.parsedItemForFree;
            if (InvalidResource(r.type)) {
                EasyGame.Log.Error("预约礼包表:未知的免费礼包:{0}", r.type);
                return false;
            }
            r = tbl.parsedItemForPay;
            if (InvalidResource(r.type)) {
                EasyGame.Log.Error("预约礼包表:未知的付费礼包:{0}", r.type);
                return false;
            }

            TRecharge tr;
            // Which recharge list validates itemCost depends on Game.VeldaTec._isIOS. The same
            // table can pass on one platform and fail on the other if itemCost exists in only one
            // of the two recharge lists.
            if (!Game.VeldaTec._isIOS)
                tr = GetTRechargeById(tbl.itemCost);
            else
                tr = GetTRechargeIOSById(tbl.itemCost);

            if (tr == null) {
                EasyGame.Log.Error("预约礼包表:未知的充值档:{0}", tbl.itemCost);
                return false;
            }
            return true;
        }
        public static table_预约礼包 GetTAppointment(int sid) {
            table_预约礼包 data;
            if (TAppointmentGiftTbls.TryGetValue(sid, out data))
                return data;
            return data;
        }

        //幸运转盘////////////////////////////////////////////////////////////////////////////
        public static void SetTLuckZhuanPanTbl(int sid, List<table_幸运转盘> tbl) {
            TLuckZhuanPanTbls[sid] = tbl;
        }
        public static List<table_幸运转盘> ParseTLuckZhuanPanTbl(List<table_幸运转盘> tbl) {
            for (int i=0,len=tbl.Count;i<len;i++) {
                tbl[i].Parse();
            }
            return tbl;
        }
        public static bool CheckTLuckZhuanPanTbl(List<table_幸运转盘> tbl) {
            for (int i=0,len=tbl.Count;i<len;i++) {
                var r = tbl[i];
                // parsedItems is checked on every row without a null test, while parsedPrice,
                // parsedAward and parsedCommodity are optional and checked only when non-null.
                if (InvalidResource(r.parsedItems.type)) {
                    EasyGame.Log.Error("幸运转盘表:未知的送道具ID:{0},id:{1}", r.parsedItems.type, r.id);
                    return false;
                }
                if (r.parsedPrice != null && InvalidResource(r.parsedPrice.type)) {
                    EasyGame.Log.Error("幸运转盘表:未知的使用价格:{0},id:{1}", r.parsedPrice.type, r.id);
                    return false;
                }
                if (r.parsedAward != null) {
                    var aList = r.parsedAward;
                    for (int j = 0, jlen = aList.Count; j < jlen; ++j) {
                        if (InvalidResource(aList[j].type)) {
                            EasyGame.Log.Error("幸运转盘表:未知的奖励:{0},id:{1}", aList[j].type, r.id);
                            return false;
                        }
                    }
                }
                if (r.parsedCommodity != null) {
                    if (InvalidResource(r.parsedCommodity.type)) {
                        EasyGame.Log.Error("幸运转盘表:未知的商品:{0},id:{1}", r.parsedCommodity.type, r.id);
                        return false;
                    }
                }
            }
            return true;
        }
        public static List<table_幸运转盘> GetTLuckZhuanPanTbl(int sid) {
            List<table_幸运转盘> data;
            if (TLuckZhuanPanTbls.TryGetValue(sid, out data))
                return data;
            return data;
        }
        /// <summary>
        /// Makes a weighted random choice among the rows whose id equals lv. index is the position
        /// within that filtered set, not within the whole table, and it stays -1 whenever null is
        /// returned.
        /// </summary>
        public static table_幸运转盘 DrawLuckZhuanPan(int sid, int lv, Random rand, out int index) {
            index = -1;
            var tbl = GetTLuckZhuanPanTbl(sid);
            if (tbl == null)
                return null;

            var items = tbl.Where(e => e.id == lv).ToArray();
            if (items == null || items.Length == 0) {
                EasyGame.Log.Error("DrawLuckZhuanPan:none item for lv:{0},sid:{1}", lv, sid);
                return null;
            }

            // Example: weights 5, 3 and 2 sum to 10. rd 0–4 picks index 0, rd 5–7 picks index 1,
            // and rd 8–9 picks index 2. A row with weight 0 adds nothing to the running total and
            // can never be picked.
            int weight = items.Sum(e => e.weight);

            // rand.Next(0, weight) returns a value in [0, weight). If all weights are 0, it
            // returns 0, no running total exceeds it, and the loop ends at the logged failure
            // below.
            var rd = rand.Next(0, weight);
            int val = 0;
            for (int i =0,len=items.Length;i<len;i++) {
                var item = items[i];
                val += item.weight;
                // Returns the first row whose cumulative weight is strictly greater than rd, which
                // is what makes each row's chance proportional to its weight.
                if (rd < val) {
                    index = i;
                    return item;
                }
            }

            // The level, weight sum, drawn number and final running total are logged so a failed
            // draw can be traced.
            EasyGame.Log.Error("DrawLuckZhuanPan:none,lv:{0},sum:{1},num:{2},value:{3},sid:{4}", lv, weight, rd, val, sid);


            return null;
        }

        //元旦任务////////////////////////////////////////////////////////////////////////////
        public static void SetTYuandanRewardTbl(int sid, List<table_元旦任务> tbl) {
            TYuandanRewardTbls[sid] = tbl;
        }
        public static List<table_元旦任务> ParseTYuandanRewardTbl(List<table_元旦任务> tbl) {
            for (int i = 0, len = tbl.Count; i < len; i++) {
                tbl[i].Parse();
            }
            return tbl;
        }
        public static bool CheckTYuandanRewardTbl(List<table_元旦任务> tbl) {
            for (int i = 0, len = tbl.Count; i < len; i++) {
                var list = tbl[i].parsedRewards1;
                // parsedRewards1 may be null, and such rows are skipped rather than failing the
                // check.
                if (list != null) {
                    for (int j = 0, j1 = list.Count; j < j1; j++) {
                        var r = list[j];
                        if (InvalidResource(r.type)) {
                            EasyGame.Log.Error("元旦任务表:未知的奖励:{0},id:{1}", r.type, tbl[i].id);
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// An unknown sid yields null through the TryGetValue default.
        /// </summary>
        public static List<table_元旦任务> GetTYuandanRewardTbl(int sid) {
            List<table_元旦任务> data;
            if (TYuandanRewardTbls.TryGetValue(sid, out data))
                return data;
            return data;
        }

        //七日任务////////////////////////////////////////////////////////////////////////////
        public static void SetTSevendaysRewardTbl(int sid, List<table_七日任务> tbl) {
            TSevendaysRewardTbls[sid] = tbl;
        }
        /// <summary>
        /// Each row is parsed in place, and the same list instance is returned for
        /// SetTSevendaysRewardTbl to store.
        /// </summary>
        public static List<table_七日任务> ParseTSevendaysRewardTbl(List<table_七日任务> tbl) {
            for (int i=0,len=tbl.Count;i<len;i++) {
                tbl[i].Parse();
            }
            return tbl;
        }
    }
}
