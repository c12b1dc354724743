/*
 * Extends the player with hunting-ground catches, shop purchases, viewing another player's
 * profile, rank lists, rival bookkeeping, and claiming one-off or threshold rewards. Most claim
 * methods follow the same order: check the per-player record of what was already claimed, check a
 * table row and the player's level or rank, add the id to the record, persist with the matching
 * Update call, then grant items through GetReward. Profile lookups use the in-memory player when
 * HasPlayer finds one, and otherwise rebuild a PlayerDetail from JSON strings in stored battle
 * data. Failed checks mostly return null, 0, -1 or false rather than throwing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using EasyGame;
using Game;
using Pokemon.Protocol;
using PokemonBackend;

namespace Pokemon
{
    public partial class PokemonPlayer : Game.Player
    {
        #region   狩猎区抓怪

        /// <summary>
        /// Attempts to catch pmId with catch item itemId during the hunt stored in huntId and
        /// huntStartTime. Returns null on any failed check, an empty PmInfoData on a miss, and the
        /// new creature's info on a catch.
        /// </summary>
        public PmInfoData Hunt(int pmId, int itemId)
        {
            var now = DateTime.Now;
            // A huntId of 0 means no hunt is under way.
            if (huntId == 0)
            {
                Log.Error("Hunt:sid:{0},pid:{1} 0 hunt id", Key.sid, Key.pid);
                return null;
            }
            var hunt = GameTables.GetTHunt(huntId);
            var target = huntStartTime.AddSeconds(hunt.data.time);
            // Only lateness is checked: a call is accepted up to 30 seconds after the hunt's
            // configured duration has run out, and calls before the end always pass.
            if ((now - target).TotalSeconds > 30)
            {
                Log.Error("Hunt:sid:{0},pid:{1},time out:now:{2},target:{3}", Key.sid, Key.pid, now, target);
                return null;
            }
            var wildPms = HuntingGround.HuntData(huntId).MergeData();
            // The target must be one of the creatures merged from this hunt's ground data; unlike
            // the other checks this throws rather than returning null.
            if (wildPms.FirstOrDefault(e => e.pokemonId == pmId) == null)
                throw new ServiceException(-3, "狩猎场不存在宝可梦!");

            // The hunt's allowUse list limits which items may be thrown here.
            if (Array.IndexOf(hunt.allowUse, itemId) == -1)
                return null;

            var pmData = GameTables.GetPmClassData(pmId);
            if (pmData == null)
            {
                return null;
            }
            var qualityData = GameTables.GetElfQualityClassData(pmData.quality);
            if (qualityData == null)
            {
                return null;
            }
            var itemData = GameTables.GetItemClassData(itemId);
            if (itemData == null)
            {
                return null;
            }
            if (itemData.type != (int) PropType.捕捉道具) return null;
            // The player needs at least one of the item; nothing has been spent by this point.
            if (!CheckItem(itemId, 1))
            {
                return null;
            }
            // num is uniform over 0..99, so catchProb works as a percentage. Example: base
            // catchProb 30 plus item number1 of 15 gives 45, so num 0..44 catches (45%) and 45..99
            // misses; a total of 100 or more always catches.
            var num = rand.Next(0, 100);
            var proAdd = itemData.number1;
            var catchProb = qualityData.catchProb + (double) proAdd;
            // The item is spent on hit and miss alike, before the outcome branches. The value
            // passed to MakeGet is 1 for a catch and 0 for a miss, so the spend record carries the
            // outcome.
            SpendItem(itemId, 1, "狩猎区抓怪消耗", OperationType.狩猎区抓怪消耗, MakeGet(pmId, num >= catchProb ? 0 : 1), true);
            if (num >= catchProb)
            {
                Log.Debug("Hunt:miss,num:{0},proAdd:{1},baseCatchProb:{2},catchProb:{3}", num, proAdd, qualityData.catchProb,
                    catchProb);
                return new PmInfoData();
            }
            Log.Debug("Hunt:catch,num:{0},proAdd:{1},baseCatchProb:{2},catchProb:{3}", num, proAdd, qualityData.catchProb,
                catchProb);

            // The ball that caught the creature is kept as its ballId; Update refreshes it after
            // the high-quality notice has been sent.
            var pmInfo = AddPet(pmId, 0, "狩猎区抓怪", false, true, itemId);
            var value = pmData;
            // Passes the table data for the caught creature and the player's name to the
            // high-quality check, which handles the capture notice.
            GetHighQualityPet(SystemNoticeType.系统通知_捕获宝可梦, value.id, value, Info.name, value.name);
            pmInfo.Update();

            return pmInfo.Info;
        }
        #endregion

        #region   购买道具

        /// <summary>
        /// Buys itemCount of itemId with the currency named by the item's buyItemType. Returns
        /// false without spending when the count is below 1, the item has no buy currency, the
        /// total would overflow, or the player cannot afford it.
        /// </summary>
        public bool BuyItem(int itemId, int itemCount)
        {
            if (itemCount < 1)
            {
                return false;
            }
            var itemData = GameTables.GetItemClassData(itemId);
            if (itemData == null)
            {
                return false;
            }
            if (itemData.buyItemType == 0)
            {
                return false;
            }
            var itemType = itemData.buyItemType;
            // Overflow guard for price times count. Example: buyPrice 100 gives a limit of
            // 2147483647 / 100 = 21474836, so a count of 21474837 is rejected. A price of 0 or
            // less skips the guard.
            if (itemData.buyPrice > 0 && itemCount > int.MaxValue / itemData.buyPrice)
            {
                return false;
            }
            var cost = itemData.buyPrice*itemCount;
            if (!CheckAnything(itemType, cost))
            {
                return false;
            }
            // The spend is made before the items are added. The spend log gets the item id as text
            // and the count, and MakeGet records what was bought.
            SpendAnything(itemType, cost, "购买道具消耗", itemId.ToString(), itemCount, OperationType.直接购买道具, MakeGet(itemId, itemCount));
            AddAnything(itemId, itemCount, "购买道具获得");
            return true;
        }
        #endregion

        #region      ================ 查询玩家详细 ================

        /// <summary>
        /// Builds a profile from an in-memory player: its info, team, battle creatures, home, guild
        /// science and gym honor level.
        /// </summary>
        public static PlayerDetail GetPlayerDetail(PokemonPlayer player)
        {
            PlayerDetail detail = new PlayerDetail();
            detail.playerInfo = player.Info;
            detail.team = player._team;
            detail.battlePms = player.GetBattlePms().Select(p => p.Info).ToList();
            detail.home = player._homeInfo.HomeInfo;
            var pm = new List<PmInfoData>();
            var pms = new List<PmInfoData>();
            foreach (var p in player._pms) pms.Add(p.Info);
            // helpPms follows team.helps position by position. An id the player no longer owns
            // gets an empty PmInfoData placeholder, so indices stay aligned with team.helps.
            if (detail.team.helps != null)
                foreach (int pm1 in detail.team.helps)
                {
                    if (pms.FirstOrDefault(e => e.id == pm1) != null)
                        pm.Add(pms.FirstOrDefault(e => e.id == pm1));
                    else pm.Add(new PmInfoData());
                }
            detail.helpPms = pm;
            if (player.Guild!=null)
            {
                // The guild member is looked up by player id through the static Guild lookup,
                // while the science comes from player.Guild. Science is filled only for a member
                // with a non-zero guild id.
                var member = Guild.FindMember(player.Info.id);
                if (member != null && member.info.guildId != 0)
                {
                    detail.science = player.Guild.GetMemberGuildScience(member);
                }
            }
            // honorLv stays at its default when the player has no gym info.
            if (player._battleProgress.gymInfo != null) detail.honorLv = (int)player._battleProgress.gymInfo.info.honorLevel;
            return detail;
        }
        /// <summary>
        /// Merges a stack into the player's items by type. If a stack of that type already exists,
        /// its count rises by exactly one whatever item.count holds; otherwise the given Item
        /// object itself is added. Items are saved afterwards in either case.
        /// </summary>
        public static void SetPlayerItem(PokemonPlayer player, Item item)
        {
            var it = player._items.FirstOrDefault(e => e.type == item.type);
            if (it != null)
            {
                it.count += 1;
            }
            else
            {
                player._items.Add(item);
            }
            player.UpdateItems(true);
        }
        /// <summary>
        /// Returns the profile of any player. Players loaded on this server are read live; others
        /// are loaded remotely through PRemoteQuery. Returns null for a zero key, a missing record,
        /// or a stored level of 0 or below.
        /// </summary>
        public async Task<PlayerDetail> QueryPlayerDetail(PlayerKey key)
        {
            var response = new PlayerDetail();
            long pid = (long)key;
            if (pid == 0) return null;

            if (HasPlayer(pid))
            {
                var battlePlayer = GetPlayer(pid);
                response = GetPlayerDetail(battlePlayer);
            }
            else
            {
                var battleInfo = await PRemoteQuery.QueryPlayerBattleInfo(key.sid,key.pid);
                if (battleInfo == null || battleInfo.info.level <= 0)
                    return null;

                // The team, unit, equipment and progress fields are JSON strings. Help and battle
                // lists come from GetHelpPms and GetBattlePms, which take the parsed team config.
                var playerinfo = battleInfo.info.ToPayerInfo(pid);
                var teamCfg = EasyGame.JSON.Parse<TeamConfig>(battleInfo.team);
                var battlepms = EasyGame.JSON.Parse<List<PetData>>(battleInfo.units);
                var equips = EasyGame.JSON.Parse<List<NewEquipInfo>>(battleInfo.newEquips);
                var battleProgress=EasyGame.JSON.Parse<BattleProgress>(battleInfo.battleProgress);

                response.playerInfo = playerinfo;
                response.team = teamCfg;
                response.helpPms = GetHelpPms(battlepms, teamCfg);
                response.battlePms = GetBattlePms(battlepms, teamCfg, equips);

                string value = battleInfo.home;
                // Home is optional: an empty string leaves response.home unset.
                if (!string.IsNullOrEmpty(value))
                {
                    var home = EasyGame.JSON.Parse<MyHomeInfo>(value);
                    response.home = home.HomeInfo;
                }
                var member = Guild.FindMember(pid);
                if (member != null && member.info.guildId != 0)
                {
                    // For players who are not loaded, the guild object is fetched by id; a missing
                    // guild leaves science unset.
                    var guild = Guild.GetGuild(member.info.guildId);
                    if (guild != null)
                    {
                        response.science = guild.GetMemberGuildScience(member);
                    }
                }
                if (battleProgress != null && battleProgress.gymInfo != null) response.honorLv = (int)battleProgress.gymInfo.info.honorLevel;
            }
            return response;
        }
        /// <summary>
        /// Like QueryPlayerDetail, but battlePms holds only the creatures of the throne team whose
        /// throneId equals data.tid. For a player who is not loaded, every field comes from data
        /// rather than from a remote query.
        /// </summary>
        public PlayerDetail QueryPlayerThroneDetail(PlayerKey key,ThroneInfo data)
        {
            long pid = (long)key;
            if (pid == 0) return null;

            if (HasPlayer(pid))
            {
                var battlePlayer = GetPlayer(pid);
                var resp=GetPlayerDetail(battlePlayer);
                // The throne team is read from the list returned by ThroneData(), and battlePms is
                // rebuilt from it in team order.
                var throne = battlePlayer.ThroneData();
                resp.battlePms=new List<PmInfoData>();


                var team = throne.pms.FirstOrDefault(e => e.throneId == data.tid);
                // Ids that no longer resolve to a creature are removed from pmsId in place, and i
                // is stepped back so the next id is not skipped. Example: [5,7,9] with 7 missing:
                // at i=1 the 7 is removed, giving [5,9], then i returns to 1 and reads 9.
                for (int i=0;i<team.pmsId.Count;i++)
                {
                    var id = team.pmsId[i];
                    var pm = battlePlayer.GetElfById(id);
                    if (pm==null)
                    {
                        // Placeholders 0 to 3 describe the queried player and the bad id;
                        // placeholder 4 is the pid of the player making the query.
                        Log.Warning("当前玩家pid:{4} 问题玩家：sid:{0} pid:{1} tid:{2} 不存在的宝可梦id：{3}",key.sid,key.pid,data.tid,id,Key.pid);
                        team.pmsId.RemoveAt(i);
                        i--;
                        continue;
                    }
                    resp.battlePms.Add(pm.Info);
                }
                return resp;
            }
            else
            {
                var resp=new PlayerDetail();
                var playerinfo = data.info.ToPayerInfo(pid);
                var teamCfg = EasyGame.JSON.Parse<TeamConfig>(data.team);

                // all holds every stored unit; helpPms uses all of them, while battlePms uses only
                // the throne team selected below.
                var all = EasyGame.JSON.Parse<List<PetData>>(data.units);
                var equips = EasyGame.JSON.Parse<List<NewEquipInfo>>(data.newEquips);
                var battleProgress=EasyGame.JSON.Parse<BattleProgress>(data.battleProgress);
                var throne=EasyGame.JSON.Parse<ThroneDB>(data.throne);

                resp.playerInfo = playerinfo;
                resp.team = teamCfg;
                resp.battlePms = new List<PmInfoData>();
                resp.helpPms = GetHelpPms(all, teamCfg);
                
                string value = data.home;
                if (!string.IsNullOrEmpty(value))
                {
                    var home = EasyGame.JSON.Parse<MyHomeInfo>(value);
                    resp.home = home.HomeInfo;
                }
                var member = Guild.FindMember(pid);
                if (member != null && member.info.guildId != 0)
                {
                    var guild = Guild.GetGuild(member.info.guildId);
                    if (guild != null)
                    {
                        resp.science = guild.GetMemberGuildScience(member);
                    }
                }
                if (battleProgress != null && battleProgress.gymInfo != null) resp.honorLv = (int)battleProgress.gymInfo.info.honorLevel;

                var team= throne.pms.FirstOrDefault(e => e.throneId == data.tid);
                var tc = new List<PetData>();
                // Same in-place pruning as the loaded-player branch, but applied to the throne
                // data just parsed from data.throne.
                for (int i=0;i<team.pmsId.Count;i++)
                {
                    var pmId = team.pmsId[i];
                    var pm = all.FirstOrDefault(e => e.id == pmId);
                    if (pm == null)
                    {
                        Log.Warning("当前玩家pid:{4} 问题玩家：sid:{0} pid:{1} tid:{2} 不存在的宝可梦id：{3}",key.sid,key.pid,data.tid,pmId,Key.pid);
                        team.pmsId.RemoveAt(i);
                        i--;
                        continue;
                    }
                    tc.Add(pm);
                }

                // Equipment is attached by GetBattlePmsInfo to the filtered team list tc, not to
                // the full unit list.
                resp.battlePms = GetBattlePmsInfo(tc, equips);
                return resp;
            }
        }
        /// <summary>
        /// Static version of the profile build for cross-server callers. A loaded player is still
        /// read live; otherwise the supplied battleInfo is used directly. This path has no level
        /// check, unlike QueryPlayerDetail.
        /// </summary>
        public static PlayerDetail GetCrossServerPlayerDetail(int sid,int pid,PokemonBackend.PlayerBattleData battleInfo)
        {
            var pk = new PlayerKey(sid,pid);
            long playerId = (long) pk;
            if (playerId == 0) return null;

            if (HasPlayer(playerId))
            {
                var battlePlayer = GetPlayer(playerId);
                var detail = GetPlayerDetail(battlePlayer);
                return detail;
            }

            var response = new PlayerDetail();
            var playerinfo = battleInfo.info.ToPayerInfo(playerId);
            var teamCfg = EasyGame.JSON.Parse<TeamConfig>(battleInfo.team);
            var battlepms = EasyGame.JSON.Parse<List<PetData>>(battleInfo.units);
            var equips = EasyGame.JSON.Parse<List<NewEquipInfo>>(battleInfo.newEquips);
            var battleProgress=EasyGame.JSON.Parse<BattleProgress>(battleInfo.battleProgress);

            response.playerInfo = playerinfo;
            response.team = teamCfg;
            response.helpPms = GetHelpPms(battlepms, teamCfg);
            response.battlePms = GetBattlePms(battlepms, teamCfg, equips);

            string home = battleInfo.home;
            if (!string.IsNullOrEmpty(home))
            {
                var myhome = EasyGame.JSON.Parse<MyHomeInfo>(home);
                response.home = myhome.HomeInfo;
            }
            var member = Guild.FindMember(playerId);
            if (member != null&&member.info.guildId!=0)
            {
                var guild = Guild.GetGuild(member.info.guildId);
                if (guild != null)
                {
                    response.science = guild.GetMemberGuildScience(member);
                }
            }
            if (battleProgress!=null&&battleProgress.gymInfo!=null) response.honorLv = (int)battleProgress.gymInfo.info.honorLevel;
            return response;
        }
        #endregion
        /// <summary>
        /// Returns up to takeCount entries for rankType plus the full profile of the first entry.
        /// Before reading, it pushes the caller's own current value to PRankServer when that value
        /// is positive and the player's level reaches Constant.Rankinglist.
        /// </summary>
        public async Task<GetRankListRet> GetRankList(RankType rankType)
        {
            int sid = Key.sid;
            var info = this.Info;
            long playerKey = info.id;
            // -1 means "nothing to submit"; the cases that do not assign value (worldBoss,
            // levelFight, PvP, tower, pet, guild) only read the list.
            var value = -1;
            int takeCount = 30;

            switch (rankType)
            {
                case RankType.pilevel:
                    {
                        // Fight power is recomputed first so the submitted value is current.
                        this.UpdateFightValue(true);
                        value = info.fight;
                        break;
                    }
                case RankType.levelid:
                    {
                        value = Ext.levelId;
                        break;
                    }
                case RankType.mine:
                    {
                        value = this._mining.data.digCount;
                        break;
                    }
                case RankType.assists:
                    {
                        value = this._activityInfo.assists;
                        break;
                    }
                case RankType.worldBoss:
                    {
                        // World boss lists are shorter: 10 entries instead of 30.
                        takeCount = 10;
                        break;
                    }
                case RankType.levelFight:
                    {
                        Activity zhanLiActivity = GetActivity(sid, ActivityType.等级战力);
                        if (zhanLiActivity == null || zhanLiActivity.p0 == 0)
                        {
                            // Without a running level-fight activity that has a non-zero p0, the
                            // list is requested with sid 0 instead of this server's id.
                            sid = 0;
                        }
                        break;
                    }
                case RankType.crossServer:
                    return null;
                // PvP king and mastery lists come from their own builders and skip the
                // submit-and-read steps below.
                case RankType.PvPKing:
                    {
                        var resp =await GetRankPvPKingRanks();
                        return resp;
                    }
                case RankType.PvPMastery:
                    {
                        var resp =await GetRankPvPMasterRanks();
                        return resp;
                    }
                case RankType.sevendayGem:
                    {
                        value = _activityInfo.eventInfo.sevendayCompetition.gem;
                        break;
                    }
                case RankType.sevendayRecharge:
                    {
                        value = _activityInfo.eventInfo.sevendayCompetition.recharge;
                        break;
                    }
                case RankType.sevendayIv:
                    {
                        value = _activityInfo.eventInfo.sevendayCompetition.ivCount;
                        break;
                    }
                case RankType.sevendayArtifact:
                    {
                        value = _activityInfo.eventInfo.sevendayCompetition.artifactCount;
                        break;
                    }
                case RankType.PvP:
                case RankType.tower:
                case RankType.pet:
                case RankType.guild:
                    break;
                default:
                    return null;
            }
            // Values of 0 are not submitted, so a player with no progress is never added to the
            // list by this call.
            if (value > 0)
            {
                if (info.level >= GameTables.Constant.Rankinglist)
                    PRankServer.SetRankValue(info, rankType, value);
            }
            var rankList = PRankServer.GetRankList(sid, info.id, rankType, takeCount);
            var ret = new GetRankListRet();
            // With an empty list, the caller's own profile is shown as first.
            if (rankList.Count == 0)
            {
                ret.first = await QueryPlayerDetail(info.id);
            }
            else
            {
                ret.first = await QueryPlayerDetail(rankList[0].info.id);
            }
            ret.ranks = rankList;
            return ret;
        }
        /// <summary>
        /// Grants function-open rewards one row at a time. Ext.fOpenId holds the last claimed row,
        /// and the next row is claimed only when it exists and its lv is at most the player's
        /// level. Example: fOpenId 3 checks row 4; with lv 25 and a player at level 20 it returns
        /// null and fOpenId stays 3.
        /// </summary>
        public GetMailItemRet GetFunctionOpenReward()
        {
            var fOpenId = Ext.fOpenId;
            fOpenId++;
            var tableData = GameTables.GetTFunctionOpen(fOpenId);
            if (tableData == null) return null;
            if (tableData.lv > Info.level) return null;
            var ret = new GetMailItemRet();
            if (tableData.parsedGetItems != null) GetReward(ref ret, tableData.parsedGetItems,"功能开放");
            // The pointer advances even when the row has no parsed items, so an empty row is
            // skipped rather than blocking later ones.
            Ext.fOpenId = fOpenId;
            UpdateExts(true);
            return ret;
        }
        /// <summary>
        /// Adds pk to the rival list, or refreshes the entry if it is already there, so repeated
        /// calls never create duplicates. The snapshot of info, help creatures and guild name comes
        /// from QueryPlayerDetail, and null is returned if that finds no such player.
        /// </summary>
        public async Task<Rival> SignEnemy(PlayerKey pk)
        {
            var td = await QueryPlayerDetail(pk);
            if (td == null) return null;

            var id = (long)pk;
            Rival rival = _plunderInfo.Rivals.FirstOrDefault(p => p.Info.id == id);
            if (rival == null)
            {
                rival = new Rival();
                _plunderInfo.Rivals.Add(rival);
            }
            rival.Info = td.playerInfo;
            rival.HelpPms = td.helpPms;
            rival.Guild = td.playerInfo.gname;
            UpdatePlunder(true);
            this.OpLog("添加指定仇人", id.ToString(), null);
            return rival;
        }
        /// <summary>
        /// Removes pk from the rival list and saves; returns false when pk is not a rival.
        /// </summary>
        public bool DeleteEnemy(PlayerKey pk)
        {
            var id = (long)pk;
            PlunderInfo plunder = _plunderInfo;
            Rival rival = plunder.Rivals.FirstOrDefault(p => p.Info.id == id);
            if (rival == null)
            {
                Log.Debug("没有指定的仇敌");
                return false;
            }
            plunder.Rivals.Remove(rival);
            UpdatePlunder(true);
            this.OpLog("删除指定仇敌", id.ToString(), null);
            return true;

        }
        /// <summary>
        /// Counts a plunder against a rival and returns the new count, or -1 when pk is not a
        /// rival. The count stops rising at Constant.MeetPVPRobCount; at the cap the current count
        /// is returned unchanged, and plunder data is saved in both cases.
        /// </summary>
        public int Plunder(PlayerKey pk)
        {
            var pid = (long)pk;
            var plunder = _plunderInfo;
            var rival = plunder.Rivals.FirstOrDefault(p => p.Info.id == pid);
            if (rival == null)
            {
                Log.Debug("没有指定的仇敌");
                return -1;
            }
            if (rival.AttackCount >= GameTables.Constant.MeetPVPRobCount)
            {
                Log.Debug("掠夺次数已达上限，不会掠夺金币");
            }
            else
            {
                rival.AttackCount++;
            }
            UpdatePlunder(true);
            return rival.AttackCount;
        }






        /// <summary>
        /// Claims the arena rank reward at position index in the table list. ext.pvpReward holds
        /// claimed indices, so each index pays at most once.
        /// </summary>
        public GetMailItemRet GetRankGrow(int index)
        {
            if (index < 0 || index >= GameTables.普通竞技场任务奖励.Count)
            {
                Log.Debug("索引未知");
                return null;
            }
            var ext = Ext;
            if (ext.pvpReward.Contains(index))
            {
                Log.Debug("已领取过当前的奖励");
                return null;
            }
            var tableData = GameTables.普通竞技场任务奖励[index];
            if (tableData == null)
            {
                Log.Debug("未得到策划表");
                return null;
            }
            var info = this.Info;
            var pid = info.id;
            var rankData = PRankServer.GetPlayerRankData(pid, RankType.PvP);
            if (rankData == null)
            {
                Log.Debug("玩家的信息不存在");
                return null;
            }
            Log.Debug("" + rankData.rank);
            // Lower rank numbers are better: with a row's ranks of 100, rank 57 qualifies and rank
            // 150 does not.
            if (rankData.rank > tableData.ranks)
            {
                Log.Debug("竞技场名次不匹配");
                return null;
            }
            // The index is recorded and saved before the items are granted.
            ext.pvpReward.Add(index);
            UpdateExts(true);
            var ret = new GetMailItemRet();
            GetReward(ref ret, tableData.items,"竞技场名次奖励");
            return ret;
        }



        /// <summary>
        ///     钻石点金
        /// </summary>
        /// <param name="id">点金信息的id</param>
        /// <returns></returns>
        public int Conversions(int id)
        {
            // Buys gold with gems. The returned multiplier doubles as the result, and 0 means the
            // purchase failed. ext.buyGodCount counts purchases against Constant.buyGodNumber.
            var ext = Ext;
            if (ext.buyGodCount >= GameTables.Constant.buyGodNumber)
            {
                Log.Debug("购买次数达到最大值");
                return 0;
            }
            if (id <= 0)
            {
                Log.Debug("id{0}无效", id);
                return 0;
            }
            var tableData = GameTables.钻石点金.FirstOrDefault(e => e.typeid == id);
            if (tableData == null)
            {
                Log.Debug("策划表没有该信息");
                return 0;
            }
            var item = new Item(tableData.costDam, tableData.getGold);
            // A row with costDam 0 costs nothing, so both the gem check and the later spend are
            // skipped for it.
            if (tableData.costDam != 0)
            {
                if (!CheckGem(tableData.costDam))
                {
                    Log.Debug("玩家的钻石不足");
                    return 0;
                }
            }
            var itemList = (tableData.towCril).ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2, "");
            // The multiplier is drawn by GetGodmultiple from the row's towCril list, using the
            // player's rand.
            var multiple = GameTables.GetGodmultiple(itemList, rand);
            Log.Debug("倍数:{0}", multiple);
            var number = multiple*item.count;
            // Gold scales with level. Example: multiplier 2, item.count 100, level 30 and baseGod
            // 500 give 2*100*30+500 = 6500.
            var gold = number*Info.level + GameTables.Constant.baseGod;
            if (tableData.costDam != 0)
            {
                SpendGem(tableData.costDam, "钻石购买金币", "钻石购买金币", 1, OperationType.购买金币, MakeGet(1, gold));
            }
            ext.buyGodCount++;
            AddMoney(gold, "钻石购买金币");
            UpdateExts(true);
            return multiple;
        }


        /// <summary>
        ///     领取vip等级奖励
        /// </summary>
        /// <param name="id">领取ID</param>
        /// <returns></returns>
        public GetMailItemRet GetVipGift(int id)
        {
            // Claims the VIP gift with this table id. Ext.vipGift lists claimed ids, and
            // VipBenifit.level must reach the row's vipLevel. Rewards are granted first; the id is
            // then recorded and saved.
            if (id <= 0)
            {
                Log.Debug("The index is invalid");
                return null;
            }
            var data = Ext.vipGift;
            if (data.Contains(id))
            {
                Log.Debug("Received award");
                return null;
            }
            var tableData = GameTables.VIP等级奖励.FirstOrDefault(e => e.id == id);
            if (tableData == null)
            {
                Log.Debug("There was no information on the plan");
                return null;
            }
            int viplevel = VipBenifit.level;
            if (viplevel < tableData.vipLevel)
            {
                Log.Debug("Player Viplevel is not enough");
                return null;
            }
            var ret = new GetMailItemRet();

            GetReward(ref ret, tableData.rewardList.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2,"")
                , "VIP感恩");
            data.Add(id);
            UpdateExts(true);
            return ret;
        }

        /// <summary>
        ///     领取扭蛋累计奖励
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public GetMailItemRet GetGashapon(int id)
        {
            // Ext.GashaponBag lists claimed ten-draw milestone ids. The draw record with id 3 must
            // have a count of at least the row's count. Example: a row count of 5 needs
            // gashapon.count of 5 or more.
            var GashaponBag = Ext.GashaponBag;
            var data = GameTables.扭蛋十连抽奖励.FirstOrDefault(e => e.ID == id);
            if (data == null)
            {
                Log.Error(string.Format("扭蛋十连抽奖励表不存在奖励{0}",id));
                return null;
            }
            if (GashaponBag.Contains(id))
            {
                Log.Warning(string.Format("你已经领取过了这个10连礼包：{0}", id));
                return null;
            }
            GashaponInfo gashapon= Ext.gashapon.FirstOrDefault(e => e.id == 3);
            if (gashapon == null || gashapon.count < data.count)
            {
                Log.Warning(string.Format("你还没有进行过10连抽,或者次数不足:{0}", id));
                return null;
            }
            var ret = new GetMailItemRet();
            // The id is added to the bag before the reward is granted; this method makes no Update
            // call of its own.
            GashaponBag.Add(id);
            GetReward(ref ret, data.reward.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2, ""), "领取累计十连奖励");
            return ret;
        }
        /// <summary>
        ///  等级活动
        /// </summary>
        /// <returns></returns>
        public GetSumRechargeRet GetPlayerLvReward()
        {
            // Pays every level reward between the last paid level (eventInfo.lvReward) and the
            // current level in one call. Example: stored 10 at level 15 pays the table's items for
            // that span and stores 15.
            var _RL = new GetSumRechargeRet();

            var state = _activityInfo.eventInfo.lvReward;
            var recharge = Info.level;
            var data = new SumRecharge { Recharge = recharge, State = state };
            _RL.data = data;
            // Nothing is owed when the stored level has caught up; the response still carries both
            // levels, with get unset.
            if (data.State >= data.Recharge)
            {
                return _RL;
            }
            List<Item> tableData = GameTables.GetPlayerLvReward(data.State, data.Recharge);
            if (tableData.Count != 0)
            {
                var mailItem = new GetMailItemRet();
                GetReward(ref mailItem, tableData, "领取等级奖励");
                _RL.get = mailItem;
            }
            // The stored level advances even when the table yields no items for the span, so that
            // span is never checked again.
            _activityInfo.eventInfo.lvReward = data.Recharge;
            data.State = data.Recharge;
            UpdateEventInfo(true);
            return _RL;
        }

        /// <summary>
        /// Claims row id of the second level activity while that activity runs on this server.
        /// eventInfo.lvAc2.list holds claimed ids, and the player's level must reach the row's Lv;
        /// the id is saved before the reward is granted.
        /// </summary>
        public GetMailItemRet GetLvAc2(int id)
        {
            if (!HasActivity(Key.sid, ActivityType.升级活动2))
            {
                Log.Error("GetLvAc2:has no activity:{0}", ActivityType.升级活动2);
                return null;
            }
            var timing = _activityInfo.eventInfo.lvAc2;
            if (timing.list.Contains(id)) return null;
            var tableData = GameTables.GetTLvActivity2Tbl(Key.sid, id);
            if (tableData == null) return null;
            if (Info.level <tableData.Lv) return null;
            timing.list.Add(id);
            UpdateEventInfo(true);
            var mailItem = new GetMailItemRet();
            GetReward(ref mailItem, tableData.parsedItem, "等级活动2");
            return mailItem;
        }
        /// <summary>
        /// Public entry for redeeming a gift code; all work is in GetCDKeyGift.
        /// </summary>
        public async Task<GetMailItemRet> GetCDKey(string code)
        {
            var mailItem = await GetCDKeyGift(code);
            return mailItem;
        }
        /// <summary>
        /// Redeems a gift code stored in MySQL. Codes outside 5 to 32 characters are rejected
        /// before any query. Each player can redeem a given serial once, so two codes sharing a
        /// serial cannot both pay out for the same player.
        /// </summary>
        async Task<GetMailItemRet> GetCDKeyGift(string code)
        {
            if (string.IsNullOrEmpty(code)) return null;
            if (code.Length < 5 || code.Length > 32) return null;
            // The account connection string is used when set; otherwise the default database
            // connection is used.
            string connectionStr = string.IsNullOrEmpty(VeldaTec.AccountConnString) ? DatabaseMysql.ConnectionString :VeldaTec.AccountConnString;
            // The code is passed as parameter @p0 rather than placed in the SQL text.
            var codes = await DatabaseMysql.QueryObjectsUseConnAsync<CDKey>(connectionStr, "select * from t_cd_key where `code`=@p0;", code);
            if (codes == null||codes.Count==0) return null;
            var cdKey=codes[0];
            if (_activityInfo.ext.cdKeyGift.Contains(cdKey.serial)) return null;

            // The reward row is matched by the code's serial, not by the code itself; only the
            // first row found is used.
            var tDatas=await DatabaseMysql.QueryObjectsUseConnAsync<CDKeyGiftData>(connectionStr, "select * from t_cdkey_reward where `serial`=@p0;", cdKey.serial);
            if (tDatas==null||tDatas.Count==0) return null;
            var tData=tDatas[0];
            var items = tData.content.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2, "");



            var  mailItem=new GetMailItemRet();

            // With Constant.mailCDKeyGift at 0 the items are granted directly. Otherwise the raw
            // content string is sent as a system mail, and the returned mailItem stays empty.
            if (GameTables.Constant.mailCDKeyGift == 0) 
                GetReward(ref mailItem, items,"激活码礼包:"+tData.name);
            else this.SendSystemMail(tData.name, tData.desc, tData.content, true);

            // The serial is recorded and saved whichever delivery path was taken.
            _activityInfo.ext.cdKeyGift.Add(cdKey.serial);
            UpdateCdKeyGift(true);

            // Codes of type 1 are deleted after use, so they can be redeemed once overall; other
            // codes stay in the table for further players.
            if (cdKey.type == 1)
                await DatabaseMysql.ExecuteSQLUseConnAsync(connectionStr, "delete from t_cd_key where code=@p0;", code);
            return mailItem;
        }

        /// <summary>
        /// Grants the follow reward once; focus value 2 marks it as claimed. With mail set, the
        /// configured reward string is mailed and an empty result is returned; otherwise the parsed
        /// focusReward list is granted directly. Nothing is paid while attentionReward is empty.
        /// </summary>
        public GetMailItemRet GetFocusGift(bool mail)
        {
            if (_activityInfo.ext.focus == 2) return null;
            if (string.IsNullOrEmpty(GameTables.Constant.attentionReward))return null;

            var mailItem = new GetMailItemRet();
            if (mail) this.SendSystemMail("游戏关注", "关注奖励", GameTables.Constant.attentionReward, true);
            else GetReward(ref mailItem, GameTables.focusReward,"关注奖励");
            _activityInfo.ext.focus = 2;
            UpdateFocus(true);
            return mailItem;
        }
        /// <summary>
        /// Counts a share and saves the counter. There is no limit or check, so this always returns
        /// true.
        /// </summary>
        public bool Share()
        {
            this._activityInfo.ext.share++;
            this.UpdateShare(true);
            return true;
        } 

    }
}
