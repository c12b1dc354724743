/*
 * Loads each server's event activity settings from CSV text into GameTables, keeps each activity
 * type's reward text per server, and writes back which activities were reloaded. LoadEventReward
 * walks the current activities: it reuses earlier loaded content for unchanged ones, and otherwise
 * turns the CSV into the matching typed table, validates it and stores it for the sid.
 * HandleRewardData strips the leading header lines, so both the stored reward and the activity
 * content hold only data rows. Ban and mute commands are logged and passed on to PokemonPlayer.
 * Init creates the flush context on its own thread, and CloseFlush relies on it. BeginFlush calls
 * Flush whenever at least 100 operation logs are pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Diagnostics;

using EasyGame;

using Backend;
using Pokemon;
using PokemonBackend;
using Game;

namespace Game
{
    internal partial class VeldaTec : GameServiceBase, ICmdLine, IDataStorageNotify, IPokemonCrossServerNotify, IGameServiceImpl
    {
		#region Event Activity 
		/// <summary>
		/// Loads reward settings for server sid. With first set, every activity is reparsed;
		/// otherwise only those with modify equal to 1, or those with no earlier copy, are
		/// reparsed. Each reparsed activity's content is replaced in place with its stripped reward
		/// text. One UPDATE then sets modify to 0 for those ids. If any parser throws, the method
		/// faults before that update, so no modify flag is cleared.
		/// </summary>
		private async Task LoadEventReward(int sid, List<ActivityData> allCurrentActivities, bool first = false)
		{
			Dictionary<int, string> serverEventReward;
			// Per-server map from activity type to reward text, created the first time a sid is
			// seen so the writes below always find it.
			if (!allServerEventReward.TryGetValue(sid, out serverEventReward))
			{
				serverEventReward = new Dictionary<int, string>();
				allServerEventReward.Add(sid, serverEventReward);
			}

			// anyParsed and ids record which activities are reparsed, so that a single UPDATE
			// covers all of them.
			var anyParsed = false;
			List<int> ids = new List<int>();
			// Activities loaded earlier for this server, matched to the current list by version
			// against id; their content is the reward text stored on the last load.
			var olds = PokemonPlayer.GetServerAcitives(sid);
			// Walks from last to first. When two activities share a type, the one at the lower
			// index is handled later and its reward wins in serverEventReward: for the same type
			// at indices 0 and 2, index 0's text is kept.
			for (var i = allCurrentActivities.Count - 1; i >= 0; i--)
			{
				var activity = allCurrentActivities[i];
				// On a non-first load, an unmodified activity takes its earlier content and skips
				// parsing, and serverEventReward keeps what it already held for that type. If no
				// earlier copy exists, the error is logged and control falls through to a full
				// parse, so the activity is still loaded.
				if (activity.modify != 1 && !first)
				{
					var old = olds.FirstOrDefault(o => o.version == activity.id);
					if (old != null)
					{
					    activity.content = old.content;
                        continue;
					}
					else
					{
                        Log.Error("can not find old:sid:{0},id:{1},modify:{2}", sid, activity.id, activity.modify);
                    }
				}

				anyParsed = true;
				ids.Add(activity.id);
				// Parsed once here and shared by the cases below; the content at this point still
				// has its header lines.
				var lines = CSVReader.ParseContent(activity.content);
                Log.Info("ActivityType.{0}", (ActivityType)activity.type);
				// Most cases follow one path: rows become typed objects, Parse builds the lookup
				// table, Check validates (some on the rows, some on the table), and Set stores the
				// table under sid. Set is reached only when Check returns normally.
				switch (activity.type)
				{
					#region type1~type10
					case (int)ActivityType.七日登陆:
						var tHuoSevenLg = CSVReader.LoadAsObjects<table_七日登陆>(lines);
						var tHuoSevenLgTbl = GameTables.ParseTHuoSevenLgTbl(tHuoSevenLg);
						GameTables.CheckTHuoSevenLgTbl(tHuoSevenLg);
						GameTables.SetTHuoSevenLgTbl(sid, tHuoSevenLgTbl);
						break;
					case (int)ActivityType.转盘活动:
						var tHuoZhuanPan = CSVReader.LoadAsObjects<table_转盘活动>(lines);
						var tHuoZhuanPanTbl = GameTables.ParseTHuoZhuanPanTbl(tHuoZhuanPan);
						GameTables.CheckTHuoZhuanPanTbl(tHuoZhuanPan);
						GameTables.SetThuoZhuanPanTbl(sid, tHuoZhuanPanTbl);
						break;
					case (int)ActivityType.活动战斗:
						var tHuoZhandou = CSVReader.LoadAsObjects<table_活动战斗>(lines);
						var tHuoZhandouTbl = GameTables.ParseTHuoZhandouTbl(tHuoZhandou);
						GameTables.CheckTHuoZhandouTbl(tHuoZhandou);
						GameTables.SetThuoZhandouTbl(sid, tHuoZhandouTbl);
						break;
					case (int)ActivityType.累计充值活动:
						var tHuoRechargeSum = CSVReader.LoadAsObjects<table_累计充值活动>(lines);
						var tHuoRechargeSumTbl = GameTables.ParseTHuoRechargeSumTbl(tHuoRechargeSum);
						GameTables.CheckTHuoRechargeSumTbl(tHuoRechargeSum);
						GameTables.SetTHuoRechargeSumTbl(sid, tHuoRechargeSumTbl);
						break;
					case (int)ActivityType.钻石消费:
						var tDiamondCon = CSVReader.LoadAsObjects<table_钻石消费>(lines);
						var tDiamondConTbl = GameTables.ParseTDiamondConTbl(tDiamondCon);
						GameTables.CheckTDiamondConTbl(tDiamondConTbl);
						GameTables.SetTDiamondConTbl(sid, tDiamondConTbl);
						break;
					case (int)ActivityType.闪光精灵:
						var tFlashElf = CSVReader.LoadAsObjects<table_闪光精灵>(lines);
						var tFlashElfTbl = GameTables.ParseTFlashElfTbl(tFlashElf);
						GameTables.CheckTFlashElfTbl(tFlashElfTbl);
						GameTables.SetTFlashElfTbl(sid, tFlashElfTbl);
						break;
					case (int)ActivityType.超值优惠礼包:
						var tPremiumPacks = CSVReader.LoadAsObjects<table_超值优惠礼包>(lines);
						var tPremiumPacksTbl = GameTables.ParseTPremiumPacksTbl(tPremiumPacks);
						GameTables.CheckTPremiumPacksTbl(tPremiumPacksTbl);
						GameTables.SetTPreminumPacksTbl(sid, tPremiumPacksTbl);
						break;
					case (int)ActivityType.超级精灵:
						var tHuoSuperElf = CSVReader.LoadAsObjects<table_超级精灵>(lines);
						var tHuoSuperElfTbl = GameTables.ParseTHuoSuperElfTbl(tHuoSuperElf);
						GameTables.CheckTHuoSuperElfTbl(tHuoSuperElfTbl);
						GameTables.SetTHuoSuperElfTbl(sid, tHuoSuperElfTbl);
						break;
					case (int)ActivityType.累冲精灵:
						var tRechargeElfin = CSVReader.LoadAsObjects<table_累冲精灵>(lines);
						var tRechargeElfinTbl = GameTables.ParseTRechargeElfinTbl(tRechargeElfin);
						GameTables.CheckTRechargeElfinTbl(tRechargeElfinTbl);
						GameTables.SetTRechargeElfinTbl(sid, tRechargeElfinTbl);
						break;
					case (int)ActivityType.预约礼包:
						var tAppointmentGif = CSVReader.LoadAsObjects<table_预约礼包>(lines);
						var tAppointmentGifTbl = GameTables.ParseTAppointmentGiftTbl(tAppointmentGif);
						GameTables.CheckTAppointmentGiftTbl(tAppointmentGifTbl);
						GameTables.SetTAppointmentGiftTbl(sid, tAppointmentGifTbl);
						break;
					case (int)ActivityType.每日送礼:
						var tDailyGifts = CSVReader.LoadAsObjects<table_每日送礼>(lines);
						var tDailyGiftsTbl = GameTables.ParseTDailyGiftsTbl(tDailyGifts);
						GameTables.CheckTDailyGiftsTbl(tDailyGifts);
						GameTables.SetTDailyGiftsTbl(sid, tDailyGiftsTbl);
						break;
					case (int)ActivityType.元旦精灵:
						var tChristmasEve = CSVReader.LoadAsObjects<table_元旦精灵>(lines);
						var tChristmasEveTbl = GameTables.ParseTChristmasEveTbl(tChristmasEve);
						GameTables.CheckTChristmasEveTbl(tChristmasEveTbl);
						GameTables.SetTChrismasEveTbl(sid, tChristmasEveTbl);
						break;
					#endregion

					#region type10X
					case 100:
						var tHuoOneRMB = CSVReader.LoadAsObjects<table_一元礼包>(lines);
						var tHuoOneRMBTbl = GameTables.ParseTHuoOneRMBTbl(tHuoOneRMB);
						GameTables.CheckTHuoOneRMBTbl(tHuoOneRMBTbl);
						GameTables.SetTHuoOneRMBTbl(sid, tHuoOneRMBTbl);
						break;
					case 101:
						var tHuoRechargeFirst = CSVReader.LoadAsObjects<table_首充礼包>(lines);
						var tHuoRechargeFirstTbl = GameTables.ParseTHuoRechargeFirstTbl(tHuoRechargeFirst);
						GameTables.CheckTHuoRechargeFirstTbl(tHuoRechargeFirstTbl);
						GameTables.SetTHuoRechargeFirstTbl(sid, tHuoRechargeFirstTbl);
						break;
					case (int)ActivityType.超值月卡:
						lines = CSVReader.ParseContent(activity.content);
						// Here the parsed lines are not passed on, and nothing is stored under sid
						// in this case.
						GameTables.ParseTHuoYueTbl();
						GameTables.CheckTHuoYueTbl();
						break;
					case (int)ActivityType.终生卡:
						lines = CSVReader.ParseContent(activity.content);
						// Rows go to a GameTables field that is not keyed by sid, and Parse and
						// Check take no arguments, unlike the per-server cases.
						GameTables.终生卡 = CSVReader.LoadAsObjects<table_终生卡>(lines);
						GameTables.ParseTHuoZhongShengTbl();
						GameTables.CheckTHuoZhongShengTbl();
						break;
					case 105:
						var tHuoChengZhang = CSVReader.LoadAsObjects<table_成长计划>(lines);
						var tHuoChengZhangTbl = GameTables.ParseTHuoChengZhangTbl(tHuoChengZhang);
						GameTables.CheckTHuoChengZhangTbl(tHuoChengZhang);
						GameTables.SetTHuoChengZhangTbl(sid, tHuoChengZhangTbl);
						break;
					case 106:
						var tHuoRedElf = CSVReader.LoadAsObjects<table_神兽降临>(lines);
						var tHuoRedElfTbl = GameTables.ParseTHuoRedElfTbl(tHuoRedElf);
						GameTables.CheckTHuoRedElfTbl(tHuoRedElfTbl);
						GameTables.SetTHuoRedElfTbl(sid, tHuoRedElfTbl);
						break;
					case 107:
						var tDailyCon = CSVReader.LoadAsObjects<table_每日消费>(lines);
						var tDailyConTbl = GameTables.ParseTDailyConTbl(tDailyCon);
						GameTables.CheckTDailyConTbl(tDailyCon);
						GameTables.SetTDailyConTbl(sid, tDailyConTbl);
						break;
					case 108:
						var tDailyRecharge = CSVReader.LoadAsObjects<table_每日充值>(lines);
						var tDailyRechargeTbl = GameTables.ParseTDailyRechargeTbl(tDailyRecharge);
						GameTables.CheckTDailyRechargeTbl(tDailyRecharge);
						GameTables.SetTDailyRechargeTbl(sid, tDailyRechargeTbl);
						break;
					case 109:
						var tLvActivity = CSVReader.LoadAsObjects<table_等级活动>(lines);
						var tLvActivityTbl = GameTables.ParseTLvActivityTbl(tLvActivity);
						GameTables.CheckTLvActivityTbl(tLvActivityTbl);
						GameTables.SetTLvActivityTbl(sid, tLvActivityTbl);
						break;
					case 110:
						var tRecharge49 = CSVReader.LoadAsObjects<table_充值49元>(lines);
						var tRecharge49Tbl = GameTables.ParseTRecharge49Tbl(tRecharge49);
						GameTables.CheckTRecharge49Tbl(tRecharge49Tbl);
						GameTables.SetTRecharge49Tbl(sid, tRecharge49Tbl);
						break;
					case 111:
						// This type has no Check step; the parsed table is stored as it is.
						var tMammonRabbit = CSVReader.LoadAsObjects<table_财神兔>(lines);
						var tMammonRabbitTbl = GameTables.ParseTMammonRabbitTbl(tMammonRabbit);
						GameTables.SetTMammonRabbitTbl(sid, tMammonRabbitTbl);
						break;
					case 112:
						var tHuoCollent = CSVReader.LoadAsObjects<table_集字活动>(lines);
						var tHuoCollentTbl = GameTables.ParseTHuoCollentTbl(tHuoCollent);
						GameTables.CheckTHuoCollentTbl(tHuoCollentTbl);
						GameTables.SetTHuoCollentTbl(sid, tHuoCollentTbl);
						break;
					case 113:
						var tDecennium = CSVReader.LoadAsObjects<table_十连福利>(lines);
						var tDecenniumTbl = GameTables.ParseTDecenniumTbl(tDecennium);
						GameTables.CheckTDecenniumTbl(tDecenniumTbl);
						GameTables.SetTDecenniumTbl(sid, tDecenniumTbl);
						break;
					case 114:
						var tHuoPolit = CSVReader.LoadAsObjects<table_登录有礼>(lines);
						var tHuoPolitTbl = GameTables.ParseTHuoPolitTbl(tHuoPolit);
						GameTables.CheckTHuoPolitTbl(tHuoPolitTbl);
						GameTables.SetTHuoPolitTbl(sid, tHuoPolitTbl);
						break;
					case (int)ActivityType.金蛋送礼:
						// Rows are stored directly, with no Parse or Check step.
						var tGoldedEggs = CSVReader.LoadAsObjects<table_金蛋送礼>(lines);
						GameTables.SetTGoldenEggsTbl(sid, tGoldedEggs);
						break;
					case (int)ActivityType.天降钻石:
						// Rows are stored directly, with no Parse or Check step.
						var tDaysDiamond = CSVReader.LoadAsObjects<table_天降钻石>(lines);
						GameTables.SetTDaysDiamondTbl(sid, tDaysDiamond);
						break;
					case (int)ActivityType.首充团购:
						var tFirstGroupon = CSVReader.LoadAsObjects<table_首充团购>(lines);
						var tFirstGrouponTbl = GameTables.ParseTFirstGrouponTbl(tFirstGroupon);
						GameTables.CheckTFirstGrouponTbl(tFirstGrouponTbl);
						GameTables.SetTFirstGrouponTbl(sid, tFirstGrouponTbl);
						break;
					case (int)ActivityType.开服竞赛:
						var tOpenCompetition = CSVReader.LoadAsObjects<table_开服竞赛>(lines);
						var tOpenCompetitionTbl = GameTables.ParseTOpenCompetitionTbl(tOpenCompetition);
						GameTables.CheckTOpenCompetitionTbl(tOpenCompetitionTbl);
						GameTables.SetTOpneCompetitionTbl(sid, tOpenCompetitionTbl);
						break;
					case (int)ActivityType.中秋集字:
						var tHappyMidAutumn = CSVReader.LoadAsObjects<table_中秋集字>(lines);
						var tHappyMidAutumnTbl = GameTables.ParseTHappyMidAutumnTbl(tHappyMidAutumn);
						GameTables.CheckTHappyMidAutumnTbl(tHappyMidAutumnTbl);
						GameTables.SetTHappyMidAutumnTbl(sid, tHappyMidAutumnTbl);
						break;
					case (int)ActivityType.月饼活动:
						var tMoonCake = CSVReader.LoadAsObjects<table_月饼活动>(lines);
						var tMoonCakeTbl = GameTables.ParseTMoonCakeTbl(tMoonCake);
						GameTables.CheckTMoonCakeTbl(tMoonCakeTbl);
						GameTables.SetTMoonCakeTbl(sid, tMoonCakeTbl);
						break;
					case (int)ActivityType.圆圆月饼:
						var tTYuanyuan = CSVReader.LoadAsObjects<table_圆圆月饼>(lines);
						var tTYuanyuanTbl = GameTables.ParseTYuanyuanTbl(tTYuanyuan);
						GameTables.CheckTYuanyuanTbl(tTYuanyuan);
						GameTables.SetTYuanyuanTbl(sid, tTYuanyuanTbl);
						break;
					case (int)ActivityType.消费大拼:
						var tHuoConsumption = CSVReader.LoadAsObjects<table_消费大血拼>(lines);
						var tHuoConsumptionTbl = GameTables.ParseTHuoConsumptionTbl(tHuoConsumption);
						GameTables.CheckTHuoConsumptionTbl(tHuoConsumptionTbl);
						GameTables.SetTHuoConsumptionTbl(sid, tHuoConsumptionTbl);
						break;
					case (int)ActivityType.至尊首充:
						var tPrimeRecharge = CSVReader.LoadAsObjects<table_至尊首充>(lines);
						var tPrimeRechargeTbl = GameTables.ParseTPrimeRechargeTbl(tPrimeRecharge);
						GameTables.CheckTPrimeRechargeTbl(tPrimeRechargeTbl);
						GameTables.SetTPrimeRechargeTbl(sid, tPrimeRechargeTbl);
						break;
					case (int)ActivityType.天天充值:
						var tEverydayRecharge = CSVReader.LoadAsObjects<table_天天充值>(lines);
						var tEverydayRechargeTbl = GameTables.ParseTEverydayRechargeTbl(tEverydayRecharge);
						GameTables.CheckTEverydayRechargeTbl(tEverydayRecharge);
						GameTables.SetTEverydayRechargeTbl(sid, tEverydayRechargeTbl);
						break;
					case (int)ActivityType.开服大比拼:
						var tBigCompete = CSVReader.LoadAsObjects<table_开服大比拼>(lines);
						var tBigCompeteTbl = GameTables.ParseTBigCompeteTbl(tBigCompete);
						GameTables.CheckTBigCompeteTbl(tBigCompeteTbl);
						GameTables.SetTBigCompeteTbl(sid, tBigCompeteTbl);
						break;
					case 131:
						var tLuckZhuanPan = CSVReader.LoadAsObjects<table_幸运转盘>(lines);
						var tLuckZhuanPanTbl = GameTables.ParseTLuckZhuanPanTbl(tLuckZhuanPan);
						GameTables.CheckTLuckZhuanPanTbl(tLuckZhuanPanTbl);
						GameTables.SetTLuckZhuanPanTbl(sid, tLuckZhuanPanTbl);
						break;
					case (int)ActivityType.元旦任务:
						var tYuandanReward = CSVReader.LoadAsObjects<table_元旦任务>(lines);
						var tYuandanRewardTbl = GameTables.ParseTYuandanRewardTbl(tYuandanReward);
						GameTables.CheckTYuandanRewardTbl(tYuandanRewardTbl);
						GameTables.SetTYuandanRewardTbl(sid, tYuandanRewardTbl);
						break;
					case (int)ActivityType.七日任务:
						var tSevendaysReward = CSVReader.LoadAsObjects<table_七日任务>(lines);
						var tSevendaysRewardTbl = GameTables.ParseTSevendaysRewardTbl(tSevendaysReward);
						GameTables.CheckTSevendaysRewardTbl(tSevendaysRewardTbl);
						GameTables.SetTSevendaysRewardTbl(sid, tSevendaysRewardTbl);
						break;
					case 137:
						var tLvActivity2Reward = CSVReader.LoadAsObjects<table_等级活动2>(lines);
						var tLvActivity2RewardTbl = GameTables.ParseTLvActivity2Tbl(tLvActivity2Reward);
						GameTables.CheckTLvActivity2Tbl(tLvActivity2Reward);
						GameTables.SetTLvActivity2Tbl(sid, tLvActivity2RewardTbl);
						break;
					case 138:
						var sevenDayCompetition = CSVReader.LoadAsObjects<table_七日竞赛>(lines);
						var tsevenDayCompetitionTbl = GameTables.ParseSevenDayCompetitionTbl(sevenDayCompetition);
						GameTables.CheckSevenDayCompetitionTbl(sevenDayCompetition);
						GameTables.SetSevenDayCompetitionTbl(sid, tsevenDayCompetitionTbl);
						break;
					#endregion
					#region notused
					// Type 130 loads no table, but like the other cases it still goes on to reward
					// extraction and the modify update.
					case 130:
						break;
					case 104:
					case 122:
					case 125:
					case 126:
					case 129:
					case 134:
					case 135:
					case 136:
					#endregion
					#region null
					
					// Types without a case of their own only log a warning. They are still
					// reward-extracted and marked below, so one unknown type does not stop the
					// load.
					default:
						Log.Warning("unhandled activity:{0}", activity.type);
						break;
					#endregion
				}

				// The reward text replaces the activity content, so a later non-first load reuses
				// the stripped text through olds rather than the raw CSV.
				var reward = HandleRewardData(activity.content);
				serverEventReward[activity.type] = reward;
				activity.content = reward;
				if (!first)
				{
				    // Keeps the cached copy in step with the new reward so the next unmodified
				    // load picks it up. This step is skipped on a first load.
				    var old = olds.FirstOrDefault(o=>o.version ==  activity.id);
                    if(old != null) old.content = reward;
                }
			}
			// Skips the update when nothing was reparsed, which also avoids an empty "in()" list.
			if (anyParsed)
			{
				// The int ids are joined by commas into the IN list, so [5,3] becomes "in(5,3)",
				// in reverse-walk order. sid and 0 follow the SQL as the values for @p0 and @p1.
				var sql = string.Format(
					"update t_activities set `modify`=@p1 where `sid`=@p0 and `id` in({0});",
					string.Join(",", ids));
				await DatabaseMysql.ExecuteSQLAsync(sql, sid, 0);
			}
		}

		/// <summary>
		/// Drops the first three non-empty CRLF lines and rejoins the rest with CRLF, ending in a
		/// newline. For example, "h1\r\nh2\r\nh3\r\n1,a\r\n2,b" becomes "1,a\r\n2,b\n". Blank lines
		/// are removed before counting, so they do not use up the skip. Content separated only by
		/// "\n" counts as one line and yields just "\n". Null content throws at Split.
		/// </summary>
		string HandleRewardData(string content)
		{
			var lines = content.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			var reward = string.Join("\r\n", lines.Skip(3));
			// Ensures a trailing newline, so an empty result becomes "\n".
			if (!reward.EndsWith("\n")) reward += "\n";
			return reward;
		}
		#endregion


		#region Impl for IcmdLine
		/// <summary>
		/// Command-line moderation: each method logs its arguments, then hands the same sid and pid
		/// to PokemonPlayer.
		/// </summary>
		void ICmdLine.Ban(int sid, int pid, string reason)
        {
            Log.Info("ICmdLine.Ban:sid:{0},pid:{1},reason:{2}", sid, pid, reason);
            PokemonPlayer.Ban(sid, pid, reason);
        }

        void ICmdLine.ReleaseBan(int sid, int pid)
        {
            Log.Info("ICmdLine.ReleaseBan:sid:{0},pid:{1}", sid, pid);
            PokemonPlayer.ReleaseBan(sid, pid);
        }

        void ICmdLine.Mute(int sid, int pid, int hours, string reason)
        {
            Log.Info("ICmdLine.Mute:sid:{0},pid:{1},reason:{2}", sid, pid, reason);
            // hours goes through unchanged to PokemonPlayer.Mute.
            PokemonPlayer.Mute(sid, pid, hours, reason);
        }

        void ICmdLine.ReleaseMute(int sid, int pid)
        {
            Log.Info("ICmdLine.ReleaseMute:sid:{0},pid:{1}", sid, pid);
            PokemonPlayer.ReleaseMute(sid, pid);
        }
        #endregion


        /// <summary>
        /// Starts a dedicated thread that creates and runs the flush context. _flushCtx is assigned
        /// on that thread, so it may still be unset when Init returns; CloseFlush dereferences it.
        /// </summary>
        private void Init()
        {
            var t = new Thread(() =>
                {
                    _flushCtx = new ServiceContext();
                    _flushCtx.Run();
                });
            t.Start();
        }
        /// <summary>
        /// Runs until TaskYield completes with true. Each pass flushes only when at least 100
        /// operation logs are queued: at 99 it waits, at 100 it flushes. Because it is async void,
        /// callers cannot await it and its exceptions do not reach them.
        /// </summary>
        private async void BeginFlush()
        {
            while (!await this.TaskYield())
            {
                if (operationLogs.Count < 100) continue;

                Flush();
            }
        }

        /// <summary>
        /// close the flushing task.
        /// </summary>
        public static void CloseFlush()
        {
            Log.Info("waiting operationLogs flush");
            // Flushes whatever remains on the calling thread first, whatever the count, since
            // BeginFlush can leave up to 99 entries behind.
            Flush();

            // An empty callback is handed to the flush context before Exit, so the context is
            // stopped only after this Send call returns.
            _flushCtx.Send(_ =>
                {
                    // wait for flush
                }, null);

            Log.Info("close the operationLogs");
            _flushCtx.Exit();
        }
    }
}
