/*
 * Runs a weekly ranked PvP season entirely in static state. Members are keyed by player, and the
 * areas are RankPvP instances that each list their own members; one area is the king area, whose
 * best players split into kings and masters. Load rebuilds this state from the database and
 * computes the sign-up window. A caller ticks Update periodically, and it detects closing-time and
 * daily-reset crossings by comparing against the previous tick. Players sign up into an area
 * chosen by level, play placement battles until given an honor, then move a victory counter up and
 * down, with a promotion series once it is full. Battle results are saved per member after each
 * change.
 */
using Game;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pokemon
{
    /// <summary>
    /// Each instance is one area and holds only that area's member list. All registries, season
    /// times and rule constants are static and shared.
    /// </summary>
    [CsBean]
    public class RankPvP
    {
        /// <summary>
        /// Swaps in fresh player info only for players already registered; others are ignored.
        /// </summary>
        public static void UpdatePlayerInfo(PlayerInfo info)
        {
            var member = GetRankPvPMember(info.id);
            if (member != null) member.pInfo = info;
        }
        /// <summary>
        /// Season window, both initialized to process start until InitTime runs. SingUp accepts
        /// players only inside it.
        /// </summary>
        static DateTime _startTime = DateTime.Now;
        static DateTime _endTime = DateTime.Now;
        /// <summary>
        /// Every known participant keyed by player key, including players whose area was reset to
        /// 0.
        /// </summary>
        public static Dictionary<long, RankPvPMember> _rankPvPMembers = new Dictionary<long, RankPvPMember>();
        /// <summary>
        /// Areas by id. It is filled lazily by Alloc and replaced by an empty dictionary at the
        /// weekly reset.
        /// </summary>
        public static Dictionary<int, RankPvP> _rankPvPAreas = new Dictionary<int, RankPvP>();
        /// <summary>
        /// Ranked snapshots of the king area. They are rebuilt at each UpdateKingAreaRanks and
        /// cleared at the weekly reset.
        /// </summary>
        public static List<PlayerRankData> _kings = new List<PlayerRankData>();
        public static List<PlayerRankData> _masters = new List<PlayerRankData>();
        /// <summary>
        /// Honor 1 is king and 2 is master. Up to 10 kings are taken, and up to 10 masters are
        /// listed in _masters.
        /// </summary>
        public static int KingAreaId = 1;
        public static int KingHonor = 1;
        public static int MasterHonor = 2;
        public static int KingAreaKingCount = 10;
        public static int KingAreaMasterCount = 10;
        public List<RankPvPMember> _members = new List<RankPvPMember>();
        /// <summary>
        /// Reads every row for this host's server ids and fetches each player's info one at a time.
        /// It parses the stored battle list and files the member under its area when that is
        /// nonzero. Dictionary.Add throws if two rows share a sid and pid. Afterwards it ranks the
        /// king area, if that area was loaded, and sets the season window.
        /// </summary>
        public static async Task Load()
        {
            var sids = string.Join(",", VeldaTec.serverIdList);
            var sql = string.Format("select * from `t_player_rankpvp` where `sid` in({0});", sids);
            var memberDatas = await DatabaseMysql.QueryObjectsAsync<RankPvPData>(sql);
            foreach (var memberData in memberDatas)
            {
                var playerKey = new Game.PlayerKey(memberData.sid, memberData.pid);
                var member = new RankPvPMember()
                {
                    data = memberData,
                    pInfo = await PRankServer.GetPlayerInfo(playerKey)
                };
                member.battles = EasyGame.JSON.Parse<List<int>>(memberData.battles);
                _rankPvPMembers.Add(playerKey, member);
                if (memberData.area != 0)
                {
                    var area = Alloc(memberData.area);
                    area._members.Add(member);
                }
            }
            RankPvP kingArea;
            if (_rankPvPAreas.TryGetValue(KingAreaId, out kingArea))
            {
                await kingArea.UpdateKingAreaRanks();
            }
            InitTime();
        }

        /// <summary>
        /// Sets the window from Monday at opening hours to Sunday at closing hours. For example, on
        /// a Wednesday (value 3), the start is today minus 2 days and the end is today plus 4 days.
        /// </summary>
        static void InitTime()
        {
            var now = DateTime.Now;
            var dayOfWeek = now.DayOfWeek;
            int i;
            // Sunday has value 0, so the general formula would point at the next Monday; Sunday
            // needs its own cases.
            if (dayOfWeek == DayOfWeek.Sunday)
            {
                var ts = now.TimeOfDay;
                if (ts > GameTables.Constant.RankClosingHours)
                {
                    // Sunday after closing means the next season: the start is tomorrow (Monday),
                    // and the end is seven days on (the next Sunday).
                    i = 1 - (int)DayOfWeek.Sunday;
                    _startTime = now.Date.AddDays(i).AddHours(GameTables.Constant.RankOpeningHours.Hours).AddMinutes(GameTables.Constant.RankOpeningHours.Minutes).AddSeconds(GameTables.Constant.RankOpeningHours.Seconds);
                    i = 7;
                    _endTime = now.Date.AddDays(i).AddHours(GameTables.Constant.RankClosingHours.Hours).AddMinutes(GameTables.Constant.RankClosingHours.Minutes).AddSeconds(GameTables.Constant.RankClosingHours.Seconds);
                }
                else
                {
                    // Sunday before closing is still the current season: the start is six days
                    // back (Monday), and the end is today.
                    i = -6;
                    _startTime = now.Date.AddDays(i).AddHours(GameTables.Constant.RankOpeningHours.Hours).AddMinutes(GameTables.Constant.RankOpeningHours.Minutes).AddSeconds(GameTables.Constant.RankOpeningHours.Seconds);
                    _endTime = now.Date.AddHours(GameTables.Constant.RankClosingHours.Hours).AddMinutes(GameTables.Constant.RankClosingHours.Minutes).AddSeconds(GameTables.Constant.RankClosingHours.Seconds);
                }
            }
            else
            {
                i = 1 - (int)dayOfWeek;
                _startTime = now.Date.AddDays(i).AddHours(GameTables.Constant.RankOpeningHours.Hours).AddMinutes(GameTables.Constant.RankOpeningHours.Minutes).AddSeconds(GameTables.Constant.RankOpeningHours.Seconds);
                i = 7 - (int)dayOfWeek;
                _endTime = now.Date.AddDays(i).AddHours(GameTables.Constant.RankClosingHours.Hours).AddMinutes(GameTables.Constant.RankClosingHours.Minutes).AddSeconds(GameTables.Constant.RankClosingHours.Seconds);
            }
            EasyGame.Log.Info("RankPvP::InitTime:start:{0},end:{1}", _startTime, _endTime);
        }
        /// <summary>
        /// Re-splits the king area by victory counter. Among honor 1 and 2 members, the top
        /// KingAreaKingCount become kings and all others become masters. Only members whose honor
        /// changes have their battle list cleared and are saved. OrderByDescending is stable, so
        /// ties keep the order of _members.
        /// </summary>
        async Task UpdateKingAreaRanks()
        {
            //荣誉段位为1的，都为选手或王者。按照排位赛胜利场次依然赋予其王者称号，并且领取赛季奖励。
            var ranks = _members.Where(m => m.data.honor == KingHonor || m.data.honor == MasterHonor).OrderByDescending(m => m.data.victoryCount).ToList();
            // For example, with 13 eligible members, the first 10 become kings and the remaining 3
            // are checked for demotion below.
            var kings = ranks.Take(KingAreaKingCount).ToList();
            var len = kings.Count;
            for (int i = 0; i < len; i++)
            {
                var _member = kings[i];
                if (_member.data.honor == MasterHonor)
                {
                    _member.data.honor = KingHonor;
                    _member.battles = new List<int>();
                    await _member.Save();
                }
            }
            int rank = 1;
            // rank is captured by the lambda and incremented as ToList enumerates, so the kings
            // get ranks 1, 2, 3… in sorted order.
            _kings = kings.Select(e => new PlayerRankData(e.pInfo, e.data.victoryCount, rank++)).ToList();
            //剩下的按照排位赛胜利场次排名依次赋予其选手称号，选手称号没有额外的奖励。
            var masters = ranks.Skip(KingAreaKingCount).ToList();
            // Every remaining member who holds king honor is demoted, even if not listed in
            // _masters.
            len = masters.Count;
            for (int i = 0; i < len; i++)
            {
                var _member = masters[i];
                if (_member.data.honor == KingHonor)
                {
                    _member.data.honor = MasterHonor;
                    _member.battles = new List<int>();
                    await _member.Save();
                }
            }
            rank = 1;
            // Only the first KingAreaMasterCount masters are published, ranked again from 1.
            _masters = masters.Take(KingAreaMasterCount).Select(e => new PlayerRankData(e.pInfo, e.data.victoryCount, rank++)).ToList();
        }
        /// <summary>
        /// Time of the previous Update tick. Crossings are detected against it, so the first tick
        /// compares with process start.
        /// </summary>
        static DateTime pre = DateTime.Now;
        /// <summary>
        /// Must be called repeatedly. Each boundary fires once, on the first tick after it is
        /// passed.
        /// </summary>
        public static async Task Update()
        {
            var now = DateTime.Now;
            try
            {
                var dayOfWeek = now.DayOfWeek;
                var preTimeOfDay = pre.TimeOfDay;
                var nowTimeOfDay = now.TimeOfDay;
                // Compares time of day only, so it fires on the daily crossing of the real closing
                // time. It reranks the king area every day and finishes the season only on Sunday.
                if (preTimeOfDay < GameTables.Constant.RankClosingHoursReal && nowTimeOfDay >= GameTables.Constant.RankClosingHoursReal)
                {
                    RankPvP kingArea;
                    if (_rankPvPAreas.TryGetValue(KingAreaId, out kingArea))
                    {
                        await kingArea.UpdateKingAreaRanks();
                    }
                    //周赛结束时
                    if (dayOfWeek == DayOfWeek.Sunday)
                    {
                        // The rewards go out after the king area is reranked and before the reset
                        // below. The reset sets area and honor to 0, and the reward senders skip
                        // those values.
                        SendWeekReward();
                        var members = _rankPvPMembers.Values.ToArray();
                        for (int i = 0, len = members.Length; i < len; i++)
                        {
                            var member = members[i];
                            // Records each member's final victory counter in the global rank
                            // before zeroing it.
                            PRankServer.SetRankValue(member.pInfo, RankType.RankPvPRank, member.data.victoryCount);
                            member.battles = new List<int>();
                            member.data.area = 0;
                            member.data.battle = 0;
                            member.data.battles = EasyGame.JSON.Serialize(member.battles);
                            member.data.dan = 0;
                            member.data.honor = 0;
                            member.data.victory = 0;
                            member.data.victoryCount = 0;
                        }
                        // Areas are discarded because every member's area is now 0, and players
                        // must sign up again.
                        _rankPvPAreas = new Dictionary<int, RankPvP>();
                        _kings = new List<PlayerRankData>();
                        _masters = new List<PlayerRankData>();
                        InitTime();
                        // The statement has no WHERE clause, so it resets every row of the table,
                        // including rows from server ids this host did not load.
                        await DatabaseMysql.ExecuteSQLAsync("update `t_player_rankpvp` set `area`=@p0,`dan`=@p1,`victory`=@p2,`victoryCount`=@p3,`battle`=@p4,`honor`=@p5,`battles`=@p6;",
                            0, 0, 0, 0, 0, 0, EasyGame.JSON.Serialize(new List<int>()));
                    }
                }
                //每日奖励馈赠
                var dailyResetTime = now.Date + GameTables.Constant.DailyResetTime;
                // Unlike the closing check, this one compares full date-times against today's
                // reset moment.
                if (pre < dailyResetTime && now >= dailyResetTime)
                {
                    SendDailyReward();
                    EasyGame.Log.Debug("今日精灵大赛奖励已经发放!");
                }
            }
            catch (Exception ex)
            {
                EasyGame.Log.Error("{0}\n{1}", ex.Message, ex.StackTrace);
            }
            // pre advances even when the work above threw. An event that failed part-way is
            // therefore not retried on the next tick.
            pre = now;
        }

        /// <summary>
        /// Mails the daily reward of each placed member's honor. Members with no area or honor 0,
        /// and honors whose table row or DayReward is missing or empty, are skipped.
        /// </summary>
        public static void SendDailyReward()
        {
            string title = "每日奖励";
            string content = "荣誉段位：{0}每日奖励";
            var members = _rankPvPMembers.Values.Where(m => m.data.area != 0).ToArray();
            for (int i = 0, len = members.Length; i < len; i++)
            {
                var member = members[i];
                if (member.data.honor == 0) continue;
                var tHonorLv = GameTables.GetTRankHonorLvByHonor(member.data.honor);
                if (tHonorLv == null || string.IsNullOrEmpty(tHonorLv.data.DayReward)) continue;
                Game.PlayerKey playerKey = new Game.PlayerKey(member.data.sid, member.data.pid);
                var mailContent = string.Format(content, tHonorLv.data.dec);
                PokemonPlayer.SendSystemMail(playerKey, title, mailContent, tHonorLv.data.DayReward);
            }
        }
        /// <summary>
        /// The same rules as SendDailyReward, but with the season reward column, WeekReward.
        /// </summary>
        public static void SendWeekReward()
        {
            string title = "赛季奖励";
            string content = "荣誉段位：{0}赛季奖励";
            var members = _rankPvPMembers.Values.Where(m => m.data.area != 0).ToArray();
            for (int i = 0, len = members.Length; i < len; i++)
            {
                var member = members[i];
                if (member.data.honor == 0) continue;
                var tHonorLv = GameTables.GetTRankHonorLvByHonor(member.data.honor);
                if (tHonorLv == null || string.IsNullOrEmpty(tHonorLv.data.WeekReward)) continue;
                Game.PlayerKey playerKey = new Game.PlayerKey(member.data.sid, member.data.pid);
                var mailContent = string.Format(content, tHonorLv.data.dec);
                PokemonPlayer.SendSystemMail(playerKey, title, mailContent, tHonorLv.data.WeekReward);
            }
        }
        /// <summary>
        /// Returns the existing area, or creates one only if the sign-up table configures that area
        /// id. Otherwise it returns null and registers nothing.
        /// </summary>
        public static RankPvP Alloc(int area)
        {
            RankPvP rankPvP;
            if (_rankPvPAreas.TryGetValue(area, out rankPvP)) return rankPvP;
            //查看配置表,看该赛区是否配了,如果没有配直接返回null
            var tRankPvP = GameTables.GetTRankSignUpByArea(area);
            if (tRankPvP == null) return null;
            rankPvP = new RankPvP();
            _rankPvPAreas.Add(area, rankPvP);
            return rankPvP;
        }
        /// <summary>
        /// Returns null for unknown players.
        /// </summary>
        public static RankPvPMember GetRankPvPMember(long playerKey)
        {
            RankPvPMember member;
            _rankPvPMembers.TryGetValue(playerKey, out member);
            return member;
        }
        /// <summary>
        /// Always carries the season window; myInfo is set only for registered players.
        /// </summary>
        public static RankPvPInfo GetRankPvPMemberInfo(long playerKey)
        {
            RankPvPInfo info = new RankPvPInfo();
            info.start = _startTime;
            info.end = _endTime;
            RankPvPMember member;
            if (_rankPvPMembers.TryGetValue(playerKey, out member))
                info.myInfo = member.Info;
            return info;
        }
        /// <summary>
        /// Signs a player up for the current season and returns their info. It returns null outside
        /// the window, when no sign-up row matches the player's level, or when that row's area is
        /// unconfigured.
        /// </summary>
        public static async Task<RankPvPMemberInfo> SingUp(PokemonPlayer player)
        {
            var playerKey = player.Key;
            RankPvPMember member;
            if (_rankPvPMembers.TryGetValue(playerKey, out member))
            {
                // An existing member with a nonzero area is already signed up. They get their
                // current info back even outside the window.
                if (member.data.area != 0)
                {
                    //已报名过
                    return member.Info;
                }
            }
            var now = DateTime.Now;
            if (now < _startTime || now > _endTime) return null;
            var tRankSignUp = GameTables.GetTRankSignUpByPlayerLevel(player.Info.level);
            if (tRankSignUp == null) return null;
            var area = Alloc(tRankSignUp.ID);
            if (area == null) return null;
            // New players get a database row through Create; members reset by the weekly rollover
            // (area 0) are re-initialized and saved.
            if (member == null)
            {
                member = new RankPvPMember();
                member.Init(tRankSignUp.initialDan, tRankSignUp.ID, player.Info);
                _rankPvPMembers.Add(playerKey, member);
                await member.Create();
            }
            else
            {
                member.Init(tRankSignUp.initialDan, tRankSignUp.ID, player.Info);
                await member.Save();
            }
            // The member is appended to the area list without a duplicate check. The area != 0
            // check above is what keeps repeat sign-ups out.
            area._members.Add(member);
            return member.Info;
        }
        /// <summary>
        /// Records one placement battle. It is accepted only during daily opening hours (time of
        /// day, not the weekly window), for a signed-up member whose honor is still 0. Otherwise it
        /// logs a warning and returns null.
        /// </summary>
        public static async Task<RankPvPMemberInfo> Classification(Game.PlayerKey Key, bool win)
        {
            var ts = DateTime.Now.TimeOfDay;
            if (ts < GameTables.Constant.RankOpeningHours || ts > GameTables.Constant.RankClosingHoursReal)
            {
                EasyGame.Log.Warning("Classification:time out:sid:{0},pid:{1},now:{2}", Key.sid, Key.pid, ts);
                return null;
            }
            RankPvPMember member;
            if (!_rankPvPMembers.TryGetValue(Key, out member))
            {
                EasyGame.Log.Warning("Classification:should sign up:sid:{0},pid:{1}", Key.sid, Key.pid);
                return null;
            }
            if (member.data.area == 0)
            {
                EasyGame.Log.Warning("Classification:should sign up:sid:{0},pid:{1},area:{2}", Key.sid, Key.pid, member.data.area);
                return null;
            }
            // A nonzero honor means placement is finished, so later results go through the other
            // end-of-battle methods.
            if (member.data.honor != 0)
            {
                EasyGame.Log.Warning("Classification:has finished classification:sid:{0},pid:{1},area:{2},honor:{3}", Key.sid, Key.pid, member.data.area, member.data.honor);
                return null;
            }
            member.data.battle++;
            if (win)
            {
                member.data.victory++;
                var lastTRankGradCompetitionInArea = GameTables.GetLastTRankGradCompetitionInArea(member.data.area);
                // Reaching the wins required by the area's last grading row ends placement at that
                // row's honor. For example, if that row needs 3 wins, the third straight win
                // assigns its honor.
                if (member.data.victory >= lastTRankGradCompetitionInArea.Victory)
                {
                    member.data.honor = lastTRankGradCompetitionInArea.CorresLv;
                    member.data.victoryCount = GameTables.Constant.RankVictoryCount;
                }
            }
            else
            {
                // Any loss ends placement: honor comes from the grading row for the current win
                // count. For example, a loss after 1 win uses the row for victory 1.
                var tRankGradCompetition = GameTables.GetTRankGradCompetition(member.data.area, member.data.victory);
                if (tRankGradCompetition != null)
                {
                    member.data.honor = tRankGradCompetition.CorresLv;
                    member.data.victoryCount = GameTables.Constant.RankVictoryCount;
                }
                else
                {
                    // Falls back to the area's last grading row when no row matches the win count.
                    var lastTRankGradCompetitionInArea = GameTables.GetLastTRankGradCompetitionInArea(member.data.area);
                    member.data.honor = lastTRankGradCompetitionInArea.CorresLv;
                    member.data.victoryCount = GameTables.Constant.RankVictoryCount;
                }
            }
            await member.Save();
            return member.Info;
        }
        /// <summary>
        /// Handles a battle for a member whose counter is full, in a promotion series. Each result
        /// is appended to battles as 1 or 0, and the series is decided by counting them against
        /// needBattleWin and needBattle from the honor table. The list is serialized into data
        /// before saving, so the stored record matches it.
        /// </summary>
        public async Task<RankPvPMemberInfo> EndTheSecondQualifyingRound(bool win, RankPvPMember member)
        {
            member.data.battle++;
            var tHonorLv = GameTables.GetTRankHonorLvByHonor(member.data.honor);
            var tArea = GameTables.GetTRankSignUpByArea(member.data.area);
            if (win)
            {
                member.data.victory++;
                if (member.data.victoryCount == GameTables.Constant.RankVictoryCountMax)
                {
                    // The series applies only while honor is greater than the area's honorMax. At
                    // or below it, a win just clears the list and keeps the counter at its
                    // maximum.
                    if (member.data.honor > tArea.honorMax)
                    {
                        //最高段位不再增加连胜次数
                        member.battles.Add(1);
                        var winCount = member.battles.Count(e => e == 1);
                        // For example, with needBattleWin 3, the third recorded win moves honor to
                        // nextLv, restarts the counter at the base value and stamps the time.
                        // Nothing happens when nextLv is 0.
                        if (winCount >= tHonorLv.data.needBattleWin && tHonorLv.data.nextLv > 0)
                        {
                            member.data.honor = tHonorLv.data.nextLv;
                            member.data.victoryCount = GameTables.Constant.RankVictoryCount;
                            member.data.time = DateTime.Now;
                            member.battles = new List<int>();
                            if (PokemonPlayer.HasPlayer(member.pInfo.id))
                            {
                                var player = PokemonPlayer.GetPlayer(member.pInfo.id);
                                player.CheckNewTitle(TitleType.PvPRank, true);
                            }
                        }
                    }
                    else
                    {
                        // Math.Min keeps the counter at its maximum, since it was already there.
                        member.battles = new List<int>();
                        member.data.victoryCount = Math.Min(member.data.victoryCount + GameTables.Constant.RankCountAdd, GameTables.Constant.RankVictoryCountMax);
                    }
                }
                else
                {
                    // The member is not yet in a series, so the win just adds RankCountAdd.
                    member.battles = new List<int>();
                    member.data.victoryCount += GameTables.Constant.RankCountAdd;
                }
            }
            else
            {
                if (member.data.victoryCount == GameTables.Constant.RankVictoryCountMax)
                {
                    if (member.data.honor > tArea.honorMax)
                    {
                        member.battles.Add(0);
                        var failCount = member.battles.Count(e => e == 0);
                        // The series fails once losses exceed the number that can still allow
                        // enough wins. For example, with needBattle 5 and needBattleWin 3, the
                        // third loss (3 > 2) resets the counter to its base and clears the list.
                        if (failCount > tHonorLv.data.needBattle - tHonorLv.data.needBattleWin)
                        {
                            member.data.victoryCount = GameTables.Constant.RankVictoryCount;
                            member.battles = new List<int>();
                        }
                    }
                    else
                    {
                        // Outside a series, a loss lowers the counter by RankCountAdd, floored at
                        // 0.
                        member.battles = new List<int>();
                        member.data.victoryCount = Math.Max(0, member.data.victoryCount - GameTables.Constant.RankCountAdd);
                    }
                }
                else
                {
                    member.battles = new List<int>();
                    member.data.victoryCount = Math.Max(0, member.data.victoryCount - GameTables.Constant.RankCountAdd);
                }
            }
            // Keeps the stored JSON in step with the in-memory list before saving.
            member.data.battles = EasyGame.JSON.Serialize(member.battles);
            await member.Save();
            return member.Info;
        }
        /// <summary>
        /// Handles a regular ranked battle. A win adds RankCountAdd up to the maximum. A loss at
        /// counter 0 drops honor to the table's proLv (if positive) and restarts the counter at the
        /// base value. The stored battle list is not changed here.
        /// </summary>
        public static async Task<RankPvPMemberInfo> EndRankPvP(bool win, RankPvPMember member)
        {
            member.data.battle++;
            if (win)
            {
                member.data.victory++;
                member.data.victoryCount = Math.Min(member.data.victoryCount + GameTables.Constant.RankCountAdd, GameTables.Constant.RankVictoryCountMax);
            }
            else
            {
                if (member.data.victoryCount == 0)
                {
                    //降级
                    var tHonorLv = GameTables.GetTRankHonorLvByHonor(member.data.honor);
                    if (tHonorLv.data.proLv > 0)
                    {
                        member.data.honor = tHonorLv.data.proLv;
                        member.data.victoryCount = GameTables.Constant.RankVictoryCount;
                    }
                }
                else
                {
                    member.data.victoryCount = Math.Max(member.data.victoryCount - GameTables.Constant.RankCountAdd, 0);
                    // Demotion on reaching 0 also requires member.Degrade() to return true. A loss
                    // that finds the counter already at 0 demotes without that check.
                    if (member.data.victoryCount == 0)
                    {
                        if (member.Degrade())
                        {
                            var tHonorLv = GameTables.GetTRankHonorLvByHonor(member.data.honor);
                            if (tHonorLv.data.proLv > 0)
                            {
                                member.data.honor = tHonorLv.data.proLv;
                                member.data.victoryCount = GameTables.Constant.RankVictoryCount;
                            }
                        }
                    }
                }
            }
            await member.Save();
            return member.Info;
        }
        /// <summary>
        /// Lists this area's members at the given honor whose counter is full, ordered by data.time
        /// ascending.
        /// </summary>
        public List<RankPvPMemberInfo> GetTheSecondQualifyingRoundMembers(int honor)
        {
            var retList = _members.Where(m => m.data.honor == honor && m.data.victoryCount == GameTables.Constant.RankVictoryCountMax).OrderBy(m => m.data.time).Select(m => m.Info).ToList();
            return retList;
        }
        public List<RankPvPMemberInfo> GetSignUpMembers(int honor)
        {
            // Lists members at this honor who are still climbing, meaning their counter is below
            // the maximum.
            var members = _members.Where(m => m.data.honor == honor && m.data.victoryCount < GameTables.Constant.RankVictoryCountMax).ToList();
            members.Sort(Comparer);
            return members.Select(m => m.Info).ToList();
        }
        /// <summary>
        /// Arguments are compared in reverse, giving descending order: most victories first, then
        /// the higher counter.
        /// </summary>
        public static int Comparer(RankPvPMember o1, RankPvPMember o2)
        {
            var rank = o2.data.victory.CompareTo(o1.data.victory);
            if (rank == 0)
                rank = o2.data.victoryCount.CompareTo(o1.data.victoryCount);
            return rank;
        }

        /// <summary>
        /// Honor ascends, so honor 1 comes before 2. Within an honor, the higher counter comes
        /// first.
        /// </summary>
        public static int OpenCompetitionComparer(RankPvPMember o1, RankPvPMember o2)
        {
            var rank = o1.data.honor.CompareTo(o2.data.honor);
            if (rank == 0)
                rank = o2.data.victoryCount.CompareTo(o1.data.victoryCount);
            return rank;
        }

        public static List<RankPvPMemberInfo> GetOpenCompetitionRankPvPRankList(int sid)
        {
            // Lists placed members (honor > 0) of one server across all areas.
            var members = _rankPvPMembers.Values.ToList().Where(m => m.data.sid == sid && m.data.honor > 0).ToList();
            members.Sort(OpenCompetitionComparer);
            return members.Select(m => m.Info).ToList();
        }
    }
}
