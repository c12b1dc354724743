/*
 * Handles three player features: collecting a pokemon left at a guild building, donating to
 * personal and guild science, and running gym rooms. Collecting turns the whole hours since the
 * pokemon was left into effort and affection, using the rates of the guild's building for the
 * pokemon's attribute. Each donation adds exp to a science entry, and a loop consumes per-level
 * table costs to raise its level, with a per-type counter limiting donations. Gym state lives in
 * _battleProgress.gymInfo and is persisted through UpdateBattleProgress; room ids are 1-based
 * indices into the list from Pokemon_GYM.AllocRooms. The expected order is to build teams, select
 * one, enter a room, start a battle and end it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using EasyGame;
using ServerPlayerId = Game.PlayerKey;
using ServerPetId = System.String;
using DropItem = System.Collections.Generic.KeyValuePair<Pokemon.Item, int>;
using Pokemon;
using TimerId = System.Int32;

namespace Pokemon
{
    public partial class PokemonPlayer : Game.Player
	{
		/// <summary>
		/// Returns null at the first missing piece (guild, leave record, pokemon, table rows,
		/// building); otherwise applies effort and affection for the time away and returns the
		/// refreshed pokemon info.
		/// </summary>
		public PmInfoData TakeBackPokemon(int id)
        {
            Guild guild = this.Guild;
            if (guild == null)
            {
                Log.Error("TakeBackPokemon:no guild");
                return null;
            }

            // The guild returns the record holding leaveTime; a null record ends the call before
            // the pokemon is touched.
            LeavePokemonInfo leavePokemonInfo = guild.TakeBackPokemon((long)(ServerPlayerId)this.Key, id);
            if (leavePokemonInfo == null)
                return null;
            PmInfo pm = this.GetElfById(id);
            if (pm == null)
                return null;

            table_宝可梦 tElf = GameTables.GetTElf(pm.Data.type, null);
            if (tElf == null)
                return null;

            // The first lookup only maps the pokemon's attribute to a building type. The row is
            // then read again for the guild's own building, so effortAdd, loveAdd and maxTime come
            // from that second row.
            table_公会建筑 buildingTbl = GameTables.GetTGuildBuildingByAttibute(tElf.attribute);
            if (buildingTbl == null)
                return null;

            GuildBuildingType buildingType = (GuildBuildingType)buildingTbl.id;
            GuildBuildingInfo building = guild.GetGuildBuilding(buildingType);
            if (building == null)
                return null;

            buildingTbl = GameTables.GetTGuildBuilding(building);
            if (buildingTbl == null)
                return null;

            DateTime now = DateTime.Now;
            // Hours are truncated and then capped at maxTime. For example, 10.7 hours with maxTime
            // 8, effortAdd 2 and loveAdd 3 gives hour 8, effort 16 and love 24. A leaveTime later
            // than now gives negative totals, so both branches below are skipped.
            int hour = (int)(now - leavePokemonInfo.leaveTime).TotalHours;
            hour = Math.Min(hour, buildingTbl.maxTime);

            int effort = buildingTbl.effortAdd * hour;
            int love = buildingTbl.loveAdd * hour;

            if (effort > 0)
            {
                // Splits effort among three of the six stat slots picked at random: shuffle
                // indices 0..5 with rand and keep the first three. The other three slots stay 0.
                int[] values = new int[6];
                List<int> indices = new List<int>();
                int j;
                for (j = 0; j < values.Length; j++)
                    indices.Add(j);
                indices.Shuffle(rand);
                indices = indices.Take(3).ToList();

                for (j = 0; j < indices.Count; j++)
                {
                    int index = indices[j];
                    // The last chosen slot takes whatever remains, so the three parts always add
                    // up to the original effort.
                    if (j == indices.Count - 1)
                    {
                        values[index] = effort;
                        break;
                    }

                    // rand.Next(0, effort) is below effort, so at least 1 is left for the next
                    // slot. For effort 16, draws of 5 and then 7 leave 4 for the third slot.
                    int value = rand.Next(0, effort);
                    effort -= value;
                    values[index] = value;
                }

                pm.AddEffort(values[0], values[1], values[2], values[3], values[4], values[5], "宝可梦训练");
            }

            if (love > 0)
            {
                pm.AddLoveExp(love);
            }

            // Saves the pokemon and refreshes the player's pokemon list before returning the
            // updated info.
            pm.Update();
            this.UpdatePms();
            return pm.Info;
        }

       
        /// <summary>
        /// 捐赠个人科技
        /// </summary>
        public DonateScienceRet DonatePersonalScience(int type, int count)
        {
            // Only 1 or 10 donations at once; count multiplies both the contribution cost and the
            // exp gained.
            if (count != 1 && count != 10)
            {
                Log.Error("DonatePersonalScience:invalid count:{0}", count);
                return null;
            }

            GuildMember member = Guild.FindMember((long)(ServerPlayerId)this.Key);//找到成员
            if (member == null || member.info.guildId == 0)
            {
                Log.Error("DonatePersonalScience:member error");
                return null;
            }

            // The cost is an Item of type 7 whose count is the guild constant times count. A
            // constant of zero or less rejects every donation.
            Item contribution = new Item(7, GameTables.Constant.guildSciencecontribution * count);
            if (contribution.count <= 0)
            {
                Log.Error("DonatePersonalScience:none contribution cost:{0}", contribution.count);
                return null;
            }

            if (member.info.contributionValue < contribution.count)
            {
                Log.Error("DonatePersonalScience:not enough contribution:{0}", contribution.count);
                return null;
            }

            // 当前科技自学表
            MemberScienceInfo memberScience = member.info.mScience;

            table_公会个人科技 tbl;
            // An existing entry uses the table row for its current level. A type not seen before
            // starts at level 0 and is appended to the member's list.
            ScienceInfo science = memberScience.mSciences.FirstOrDefault(s => s.id == type);
            if (science != null)
            {
                tbl = GameTables.GetTSocietyPersonalScience(science.id, science.lv);
                if (tbl == null)
                {
                    Log.Error("DonatePersonalScience:no data for id:{0},lv:{1}", science.id, science.lv);
                    return null;
                }
            }
            else // 第一次捐赠新科技
            {
                tbl = GameTables.GetTSocietyPersonalScience(type, 0);
                if (tbl == null)
                {
                    Log.Error("DonatePersonalScience:no data for id:{0},lv:{1}", type, 0);
                    return null;
                }
                science = new ScienceInfo { id = type };
                memberScience.mSciences.Add(science);
            }

            // A row with no positive cost cannot be levelled from, so the donation is refused
            // before anything is spent.
            if (tbl.cost <= 0)
            {
                Log.Error("DonatePersonalScience:none cost:{0}", tbl.cost);
                return null;
            }

            // The per-type counter in mCount is checked against guildScienceCount. A 10-count
            // donation takes one slot, the same as a single one.
            Item itemCount = memberScience.mCount.FirstOrDefault(e => e.type == type);
            if (itemCount != null)
            {
                if (itemCount.count >= GameTables.Constant.guildScienceCount)
                {
                    Log.Error("DonatePersonalScience:count limit:{0}/{1}", itemCount.count, GameTables.Constant.guildScienceCount);
                    return null;
                }
            }
            else // 今天第一次捐赠，加入记录
            {
                itemCount = new Item(type, 0);
                memberScience.mCount.Add(itemCount);
            }
            // Exp comes from its own constant times count and does not depend on the contribution
            // paid.
            int exp = GameTables.Constant.guildExperienceCount * count;

            // Contribution is spent first; the counter and exp are changed only after all the
            // checks above have passed.
            SpendGuildContribution(contribution.count, "个人科技", false);
            itemCount.count++;
            science.exp += exp;
            int levelup = 0;
            // Levels up as long as the current row's cost is covered, carrying over leftover exp.
            // For example, with cost 100 and exp 90 + 30 = 120, the entry goes to the next level
            // with exp 20. If the next row costs 150, or is missing, the loop stops.
            while (tbl != null && tbl.cost > 0 && science.exp >= tbl.cost)
            {
                science.exp -= tbl.cost;
                science.lv++;
                levelup++;
                tbl = GameTables.GetTSocietyPersonalScience(science.id, science.lv);
            }

            // Only the member record is saved here; the science data sits inside it.
            member.Save();

            // Fight value is recalculated only when at least one level was gained.
            if (levelup != 0)
            {
                UpdateFightValue();
            }

            DonateScienceRet ret = new DonateScienceRet();
            ret.price = contribution;
            ret.science = science;

            return ret;
        }

        /// <summary>
        /// 捐赠公会科技
        /// </summary>
        public DonateScienceRet DonateGuildScience(int type, int count)
        {
            if (count != 1 && count != 10)
            {
                Log.Error("DonateGuildScience:invalid count:{0}", count);
                return null;
            }

            // Requires membership in a guild before the guild object itself is checked.
            GuildMember member = Guild.FindMember((long)(ServerPlayerId)this.Key);//找到成员
            if (member == null || member.info.guildId == 0)
            {
                Log.Error("DonateGuildScience:member error");
                return null;
            }

            Guild guild = Guild;
            if (guild == null)
            {
                Log.Error("DonateGuildScience:guild error");
                return null;
            }

            // The price is an Item of type 1 sized by guildSciencegold times count, and CheckMoney
            // must cover it before any state changes.
            Item gold = new Item(1, GameTables.Constant.guildSciencegold * count);
            if (!CheckMoney(gold.count))
            {
                Log.Error("DonateGuildScience:not enough gold:{0}/{1}", gold.count, Info.money);
                return null;
            }

            // 科技表
            GuildScienceInfo guildScience = Guild.info.gScience;

            table_公会科技 tbl;
            // The levels live in the guild-wide gScience list, shared by all members. The donation
            // counter below stays per member in gCount.
            ScienceInfo science = guildScience.gSciences.FirstOrDefault(s => s.id == type);
            if (science != null)
            {
                tbl = GameTables.GetTSocietyScience(science.id, science.lv);
                if (tbl == null)
                {
                    Log.Error("DonateGuildScience:no data for id:{0},lv:{1}", science.id, science.lv);
                    return null;
                }
            }
            else // 第一次捐赠新科技
            {
                tbl = GameTables.GetTSocietyScience(type, 0);
                if (tbl == null)
                {
                    Log.Error("DonateGuildScience:no data for id:{0},lv:{1}", type, 0);
                    return null;
                }
                science = new ScienceInfo { id = type };
                guildScience.gSciences.Add(science);
            }

            // A row whose needgold is below 1 cannot take donations.
            if (tbl.needgold < 1)
            {
                Log.Error("DonateGuildScience:none need gold:{0}/{1}", tbl.needgold);
                return null;
            }

            // 当前科技自学表
            MemberScienceInfo memberScience = member.info.mScience;

            Item itemCount = memberScience.gCount.FirstOrDefault(e => e.type == type);
            if (itemCount != null)
            {
                // The per-member counter limit for guild science is guildSciencegoldCoun, separate
                // from the personal-science limit.
                if (itemCount.count >= GameTables.Constant.guildSciencegoldCoun)
                {
                    Log.Error("DonateGuildScience:count limit:{0}/{1}", itemCount.count, GameTables.Constant.guildSciencegoldCoun);
                    return null;
                }
            }
            else // 今天第一次捐赠，加入记录
            {
                itemCount = new Item(type, 0);
                memberScience.gCount.Add(itemCount);
            }
            // Each unit of money spent becomes one point of science exp.
            int exp = gold.count;

            itemCount.count++;
            science.exp += exp;

            int levelup = 0;
            // Same carry-over levelling as personal science, using needgold as the threshold for
            // each level.
            while (tbl != null && tbl.needgold >= 1 && science.exp >= tbl.needgold)
            {
                science.exp -= tbl.needgold;
                science.lv++;
                levelup++;
                tbl = GameTables.GetTSocietyScience(science.id, science.lv);
            }

            // Money is charged after levelling, so the record passed to MakeGet carries the new id
            // and level.
            SpendMoney(gold.count, "公会科技", OperationType.公会科技,
                     MakeGet(science.id, science.lv));
            guild.GuildLogger(LogType.科技建设,Info.name, gold.count.ToString());
            member.Save();
            // Both the member's counter and the guild's science are saved. Other members get the
            // updated entry by broadcast; the caller gets it in the returned value.
            guild.SaveGuildData();
            guild.BroadcastGuildScienceExcept(science, (long)(ServerPlayerId)Key);

            if (levelup != 0)
            {
                UpdateFightValue();
            }

            DonateScienceRet ret = new DonateScienceRet();
            ret.price = gold;
            ret.science = science;

            return ret;
        }

        /// <summary>
        /// Builds one GymInfo per allocated room, with the player's mission for that room and the
        /// holder's details when the room has one.
        /// </summary>
        public async Task<List<GymInfo>> GetGymInfos()
        {
            PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;
            List<GYMProgress> progresses = gymInfo.progress.progress;

            List<GYMRoom> rooms = await Pokemon_GYM.AllocRooms(Key.sid);

            List<GymInfo> ret = new List<GymInfo>();
            bool modified = false;

            for (int i = 0, length = rooms.Count; i < length; i++)
            {
                GYMRoom room = rooms[i];

                GymInfo gym = new GymInfo();
                gym.id = room.data.id;
                // Progress is matched on the room's data id. A missing entry is created with its
                // default mission, and the data is persisted only if at least one entry was added.
                GYMProgress progress = progresses.FirstOrDefault(p => p.id == gym.id);
                if (progress == null)
                {
                    progress = new GYMProgress { id = gym.id };
                    progresses.Add(progress);
                    modified = true;
                }
                gym.mission = progress.mission;
                // A key that converts to zero counts as an empty room, and no boss details are
                // queried for it.
                var pk = new ServerPlayerId(room.data.psid, room.data.ppid);
                if ((long)pk != 0)
                    gym.bossInfo = await QueryPlayerDetail(pk);
                ret.Add(gym);
            }

            if (modified)
                UpdateBattleProgress();

            return ret;
        }

        /// <summary>
        /// Returns null when outside the gym hours, when no team is full, when the id is out of
        /// range, or when the player holds the room.
        /// </summary>
        public async Task<GymInfo> EnterGYMRoom(int id)
        {
            TimeSpan now = DateTime.Now.TimeOfDay;
            // The window is inclusive at both ends: exactly at GYMOpenTime or GYMClosingHours
            // still passes.
            if (now < GameTables.Constant.GYMOpenTime || now > GameTables.Constant.GYMClosingHours)
                return null;

            PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;
            // A room already marked as current is only logged; entry goes ahead and current is
            // overwritten below.
            if (gymInfo.progress.current != 0)
            {
                Log.Error("EnterGYMRoom:current:{0}", gymInfo.progress.current);
            }

            List<GymTeamInfo> teamList = gymInfo.info.teamList;
            // At least one team must have GYMTeamMemberCount or more pokemon; which team fights is
            // settled later by selectTeam.
            if (teamList.Count(t => t.pokemonList.Count >= GameTables.Constant.GYMTeamMemberCount) == 0)
                return null;

            List<GYMProgress> progresses = gymInfo.progress.progress;

            List<GYMRoom> rooms = await Pokemon_GYM.AllocRooms(Key.sid);
            if (id < 1 || id > rooms.Count)
                return null;

            GYMRoom room = rooms[id - 1];
            // A player cannot enter a room whose holder key matches their own server and player
            // ids.
            if (room.data.psid == Key.sid && room.data.ppid == Key.pid)
                return null;

            GymInfo ret = new GymInfo { id = id };

            GYMProgress progress = progresses.FirstOrDefault(p => p.id == id);
            if (progress == null)
            {
                progress = new GYMProgress { id = id };
                progresses.Add(progress);
            }
            // Mission 0 means not started or reset, so the first mission from the gym's table row
            // is used. A -1 left by LeaveGYMRoom is kept, and StartGYMBattle then refuses to fight
            // until ResetGYM sets it back to 0.
            if (progress.mission == 0)
            {
                table_道馆表 tGYM = GameTables.GetTGYM(id);
                if (tGYM == null)
                {
                    Log.Error("EnterGYMRoom:find no data for id:{0}", id);
                    return null;
                }

                progress.mission = tGYM.parsedInclude[ 0 ];
            }
            ret.mission = progress.mission;

            var pk = new ServerPlayerId(room.data.psid, room.data.ppid);
            if ((long)pk != 0)
                ret.bossInfo = await QueryPlayerDetail(pk);

            // Entering marks the room as current and restores every team's hp before the state is
            // persisted.
            gymInfo.progress.current = id;
            this.RecoverGYMTeamMemberHp();

            UpdateBattleProgress();
            return ret;
        }

        /// <summary>
        /// 恢复道馆中的队伍成员
        /// </summary>
        private void RecoverGYMTeamMemberHp()
        {
            // Sets every hp entry in every team to GYMTeamMemberInitHP, not only the selected
            // team. List lengths stay the same, so they remain aligned with pokemonList.
            PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;

            List<GymTeamInfo> teamList = gymInfo.info.teamList;
            for (int i = 0, length = teamList.Count; i < length; i++)
            {
                GymTeamInfo team = teamList[i];
                List<int> hps = team.hpState;
                for (int j = 0, len = hps.Count; j < len; j++)
                {
                    hps[j] = GameTables.Constant.GYMTeamMemberInitHP;
                }
            }
        }

        /// <summary>
        /// 离开道馆房间
        /// </summary>
        public bool LeaveGYMRoom(bool update = true)
        {
            // Returns true without changes when no room is current. Otherwise it marks the current
            // room's mission as -1 and clears current. EndGYMBattle passes update false because it
            // persists once at its own end.
            PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;
            PlayerGYMProgress progresses = gymInfo.progress;
            if (progresses.current == 0)
                return true;

            GYMProgress progress = progresses.progress.FirstOrDefault(p => p.id == progresses.current);
            progress.mission = -1;

            gymInfo.progress.current = 0;

            if (update)
                UpdateBattleProgress();
            return true;
        }

        public async Task<GymInfo> ResetGYM(int id)
        {
            PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;

            table_vip设置 vip = VipBenifit;
            // Remaining resets equal the VIP allowance minus resets used. With an allowance of 3
            // and 2 used, remainCount is 1: one more reset is allowed, and the log records 0
            // remaining.
            int remainCount = vip.GYMResetCount - gymInfo.info.resetCount;//把vip里的减提升
            if (remainCount <= 0)
            {
                Log.Warning("ResetGYM:remain count limit:{0}", remainCount);
                return null;
            }

            PlayerGYMProgress progresses = gymInfo.progress;
            // A progress entry must already exist for the id, created by GetGymInfos or
            // EnterGYMRoom, before a reset is allowed.
            GYMProgress progress = progresses.progress.FirstOrDefault(p => p.id == id);
            if (progress == null)
            {
                Log.Error("ResetGYM:no progress for id:{0}", id);
                return null;
            }

            List<GYMRoom> rooms = await Pokemon_GYM.AllocRooms(Key.sid);
            if (id < 1 || id > rooms.Count)
            {
                Log.Error("ResetGYM:invalid id:{0}", id);
                return null;
            }

            GYMRoom room = rooms[id - 1];

            // Setting mission to 0 makes the next EnterGYMRoom start again from the gym's first
            // mission. This also clears the -1 that leaving leaves behind.
            progress.mission = 0;
            gymInfo.info.resetCount++;
            UpdateBattleProgress();

            this.OpLog("道馆重置", JSON.Serialize(new { id }),
                JSON.Serialize(new { mission = progress.mission, resetCount = gymInfo.info.resetCount, remainCount = remainCount - 1 }));

            GymInfo ret = new GymInfo { id = id };
            ret.mission = progress.mission;

            var pk = new ServerPlayerId(room.data.psid, room.data.ppid);
            if ((long)pk != 0)
                ret.bossInfo = await QueryPlayerDetail(pk);

            return ret;
        }

        /// <summary>
        /// Needs the time window, a current room, a selected team with a living member, an active
        /// mission (not 0 or -1) and its stage row. Only then does it create the BattleGYM that
        /// EndGYMBattle requires.
        /// </summary>
        public async Task<GymInfo> StartGYMBattle()
        {
            TimeSpan now = DateTime.Now.TimeOfDay;
            if (now < GameTables.Constant.GYMOpenTime || now > GameTables.Constant.GYMClosingHours)
                return null;

            PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;

            if (gymInfo.progress.current == 0)
                return null;

            List<GYMRoom> rooms = await Pokemon_GYM.AllocRooms(Key.sid);

            // current holds the 1-based room id, so the room is read at index current - 1.
            int roomIndex = gymInfo.progress.current - 1;
            GYMRoom room = rooms[roomIndex];

            GymTeamInfo team = gymInfo.info.teamList.FirstOrDefault(t => t.id == gymInfo.info.selectTeam);
            if (team == null)
                return null;

            if (team.hpState.Count(p => p > 0) == 0)
                return null;

            GYMProgress progress = gymInfo.progress.progress.FirstOrDefault(p => p.id == gymInfo.progress.current);
            if (progress == null)
            {
                return null;
            }

            if (progress.mission == 0 || progress.mission == -1)
            {
                return null;
            }

            table_道馆关卡信息 tGYMStageInfo = GameTables.GetTGYMStageInfo(progress.mission);
            if (tGYMStageInfo == null)
            {
                return null;
            }

            GymInfo ret = new GymInfo();
            ret.id = progress.id;
            ret.mission = progress.mission;

            var pk = new ServerPlayerId(room.data.psid, room.data.ppid);
            if ((long)pk != 0)
                ret.bossInfo = await QueryPlayerDetail(pk);

            _battle = new BattleGYM(this);
            return ret;
        }

        /// <summary>
        /// A server-side end just discards the battle with no rewards. A client end must match an
        /// active gym battle and pass the PmsUnchecked guard.
        /// </summary>
        public async Task<BattleEndRet> EndGYMBattle(bool win, int attack, List<int> hps, bool fromServer = false)
        {
            if (fromServer)
            {
                _battle = null;
                return null;
            }

            if (_battle == null)
                return null;

            if (_battle._battleType != BattleType.gym)
                return null;

            if (PmsUnchecked("EndGYMBattle"))
            {
                return null;
            }

            PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;

            GymTeamInfo team = gymInfo.info.teamList.FirstOrDefault(t => t.id == gymInfo.info.selectTeam);
            List<int> hpState = team.hpState;
            // The reported hp list must have exactly one value per slot of the selected team; the
            // values are copied slot by slot.
            if (hps == null || hps.Count != hpState.Count)
                return null;
            for (int i = 0, length = hps.Count; i < length; i++)
            {
                hpState[i] = hps[i];
            }

            PlayerGYMProgress progresses = gymInfo.progress;

            GYMProgress progress = progresses.progress.FirstOrDefault(p => p.id == progresses.current);

            table_道馆关卡信息 tGYMStageInfo = GameTables.GetTGYMStageInfo(progress.mission);

            // A stage with NextMission 0 is the last one in the room, and only there is the attack
            // value sent to the room ranking.
            if (tGYMStageInfo.NextMission == 0)
            {
                await Pokemon_GYM.UpdateRankValue(Key.sid, Info, progresses.current, attack);
            }

            BattleEndRet ret = new BattleEndRet();
            // Bonus exp and coin are attack times the stage coefficients, truncated, and capped
            // only when the limit is non-zero. For example, attack 1000 with coefficient 0.05
            // gives 50, and a limit of 30 cuts it to 30. A loss still pays these bonuses.
            int expAdd = (int)(attack * tGYMStageInfo.exGYMExpcoefficient);//额外经验
            if (tGYMStageInfo.exLimitExp != 0)
                expAdd = Math.Min(expAdd, tGYMStageInfo.exLimitExp);
            int coinAdd = (int)(attack * tGYMStageInfo.exGYMGoldcoefficient);//额外金币
            if (tGYMStageInfo.exLimitGold != 0)
                coinAdd = Math.Min(coinAdd, tGYMStageInfo.exLimitGold);

            // A win adds the box reward and base exp and gold, then either advances to the next
            // mission or leaves the room after the final one.
            if (win) // 胜利
            {
                ret.win = true;

                if (tGYMStageInfo.parsedRewardBoxPreview != null)
                {
                    GetReward(ref ret, tGYMStageInfo.parsedRewardBoxPreview, "道馆战");
                }

                expAdd += tGYMStageInfo.GYMExp;
                coinAdd += tGYMStageInfo.GYMGold;

                if (tGYMStageInfo.NextMission != 0)
                    progress.mission = tGYMStageInfo.NextMission;
                else
                    this.LeaveGYMRoom(false);
            }

            // If no team anywhere has a living member, the player is taken out of the room, win or
            // lose.
            if (!this.HasGYMBattleMember())
                this.LeaveGYMRoom(false);
            

            // 道馆经验
            if (expAdd > 0)
                AddGYMExp(expAdd, "道馆战");

            // 道馆金币
            if (coinAdd > 0)
                GetReward(ref ret, new Item(GameTables.Constant.GYMCoinId, coinAdd), "道馆战");

            // The returned exp and gold fields carry honor exp and honor level. levelId is -1 when
            // the room was left, because LeaveGYMRoom changes this same progress entry.
            ret.exp = gymInfo.info.honorExp;
            ret.gold = gymInfo.info.honorLevel;
            ret.levelTime = DateTime.Now;
            ret.levelId = progress.mission;

            UpdateBattleProgress();

            // During the anniversary activity, every ended battle adds one step to the gym fame
            // progress, whether it was won or lost.
            if (HasActivity(Key.sid, ActivityType.二十周年活动道馆名望))
                UpdateSevendaysRewardProgress(SevendaysType.道馆名望, 1);

            _battle = null;
            return ret;
        }

        /// <summary>
        /// Checks all teams, not only the selected one, for any slot with hp above zero.
        /// </summary>
        public bool HasGYMBattleMember()
        {
            PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;

            List<GymTeamInfo> teamList = gymInfo.info.teamList;
            for (int i = 0, length = teamList.Count; i < length; i++)
            {
                GymTeamInfo team = teamList[i];
                if (team.hpState.Count(p => p > 0) > 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Toggles a pet in team id: an absent pet is added at full hp if checks pass, and a
        /// present pet is removed. The team is created on demand, and only an id at or above
        /// GYMTeamCount is rejected.
        /// </summary>
        public bool SetGymTeam(int id, int pet)
        {
            if (id >= GameTables.Constant.GYMTeamCount)
            {
                Log.Warning("SetGymTeam:invalid id:{0}", id);
                return false;
            }

            PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;
            if (gymInfo.progress.current != 0)
            {
                // A current room is only logged; the change still goes ahead.
                Log.Warning("SetGymTeam:should leave gym:{0}", gymInfo.progress.current);
            }

            GymTeamInfo team = gymInfo.info.teamList.FirstOrDefault(t => t.id == id);
            if (team == null)
            {
                team = new GymTeamInfo { id = id };
                gymInfo.info.teamList.Add(team);
            }

            List<int> pokemonList = team.pokemonList;
            List<int> hpState = team.hpState;

            int index = pokemonList.FindIndex(p => p == pet);
            if (index < 0)
            {
                // Refuses pets already placed in any team; this team was already ruled out by the
                // index lookup.
                if (!CanSetGymTeam(pet))
                {
                    Log.Warning("SetGymTeam:on:{0}", pet);
                    return false;
                }

                if (pokemonList.Count >= GameTables.Constant.GYMTeamMemberCount)
                {
                    Log.Warning("SetGymTeam:team member count limit");
                    return false;
                }

                PmInfo pm = GetElfById(pet);
                if (pm == null)
                {
                    Log.Warning("SetGymTeam:no pet:{0}", pet);
                    return false;
                }

                pokemonList.Add(pet);
                hpState.Add(GameTables.Constant.GYMTeamMemberInitHP);
            }
            else
            {
                // Removing at the same index from both lists keeps pokemonList and hpState aligned
                // slot by slot.
                pokemonList.RemoveAt(index);
                hpState.RemoveAt(index);
            }

            UpdateBattleProgress();
            return true;
        }

        

        /// <summary>
        /// Puts pet on into the slot held by pet off in team id. The new slot starts at full hp,
        /// and the other slots keep their hp.
        /// </summary>
        public bool SwapGYMTeamMember(int id, int on, int off)
        {
            if (id >= GameTables.Constant.GYMTeamCount)
            {
                Log.Warning("SwapGYMTeamMember:invalid id:{0}", id);
                return false;
            }

            PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;
            if (gymInfo.progress.current != 0)
            {
                Log.Warning("SwapGYMTeamMember:should leave gym:{0}", gymInfo.progress.current);
            }

            GymTeamInfo team = gymInfo.info.teamList.FirstOrDefault(t => t.id == id);
            if (team == null)
            {
                team = new GymTeamInfo { id = id };
                gymInfo.info.teamList.Add(team);
            }

            List<int> pokemonList = team.pokemonList;
            List<int> hpState = team.hpState;

            PmInfo pm = GetElfById(on);
            if (pm == null)
            {
                Log.Warning("SwapGYMTeamMember:no on pet:{0}", on);
                return false;
            }

            // On must not already be in any team, including this one, so swapping two members of
            // the same team is refused.
            if (!CanSetGymTeam(on))
            {
                Log.Warning("SwapGYMTeamMember:on:{0}", on);
                return false;
            }

            int index = pokemonList.FindIndex(p => p == off);
            if (index < 0)
            {
                Log.Warning("SwapGYMTeamMember:find no off pet:{0} in team:{1}", off, id);
                return false;
            }

            pokemonList[index] = on;
            hpState[index] = GameTables.Constant.GYMTeamMemberInitHP;

            UpdateBattleProgress();
            return true;
        }

        /// <summary>
        /// Enforces that a pet belongs to at most one team across all of the player's gym teams.
        /// </summary>
        bool CanSetGymTeam(int pet)
        {
            PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;
            List<GymTeamInfo> teamList = gymInfo.info.teamList;
            for (int i = 0, length = teamList.Count; i < length; i++)
            {
                GymTeamInfo team = teamList[i];
                int index = team.pokemonList.FindIndex(p => p == pet);
                if (index >= 0)
                    return false;
            }
            return true;
        }

        public bool SelectGYMTeam(int id)
        {
            PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;

            GymTeamInfo team = gymInfo.info.teamList.FirstOrDefault(t => t.id == id);
            if (team == null)
            {
                Log.Warning("SelectGYMTeam:no team:{0}", id);
                return false;
            }

            // A team whose hp values are all zero or below cannot be selected, because
            // StartGYMBattle would refuse it.
            if (team.hpState.Count(p => p > 0) == 0)
            {
                Log.Warning("SelectGYMTeam:no battle memeber in team:{0}", id);
                return false;
            }

            gymInfo.info.selectTeam = id;
            UpdateBattleProgress();
            return true;
        }

        /// <summary>
        /// Adds honor exp and raises honor level while the row for the current level is covered,
        /// carrying over the rest. For example, at a level needing 100, 40 + 150 gives 190, which
        /// reaches the next level with 90 left. If that level needs 200, the loop stops.
        /// </summary>
        public void AddGYMExp(int exp, string reason)
        {
            PlayerGYMInfoData gymInfo = _battleProgress.gymInfo;
            gymInfo.info.honorExp += exp;

            int i = 0;
            int clms = 0;
            table_道馆名望等级以及收益 tbl = GameTables.GetTGYMLv(gymInfo.info.honorLevel);
            while (tbl != null && tbl.ex > 0 && gymInfo.info.honorExp >= tbl.ex)
            {
                gymInfo.info.honorExp -= tbl.ex;
                gymInfo.info.honorLevel++;
                i++;
                // clms totals the exp thresholds consumed by the level-ups, for the log only.
                clms += tbl.ex;
                tbl = GameTables.GetTGYMLv(gymInfo.info.honorLevel);
            }

            // The state is always persisted; the log entry is written only when at least one level
            // was gained.
            this.UpdateBattleProgress();
            if (i != 0)
            {
                this.OpLog("道馆名望升级", JSON.Serialize(new { reason, exp, lv = gymInfo.info.honorLevel }),
                    JSON.Serialize(new { add = gymInfo.info.honorExp, clms, levelup = i }));
            }
        }

        public async Task<GetRankListRet> GetGYMRankList(int id)
        {
            List<GYMRoom> rooms = await Pokemon_GYM.AllocRooms(Key.sid);
            if (id < 1 || id > rooms.Count)
                return null;

            GYMRoom room = rooms[id - 1];
            List<PlayerRankData> ranks = room.GetRankList();
            GetRankListRet ret = new GetRankListRet();
            ret.ranks = ranks;
            // With an empty ranking, the player's own details fill the first slot; otherwise the
            // top entry's player is queried.
            if (ranks.Count == 0)
            {
                ret.first = await QueryPlayerDetail(Info.id);
            }
            else
            {
                ret.first = await QueryPlayerDetail(ranks[0].info.id);
            }
            return ret;
        }
    }
}
