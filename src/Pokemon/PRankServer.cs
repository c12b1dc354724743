/*
 * Keeps every server's leaderboards in memory, loaded from the t_player_rank, t_player_pvp and
 * t_player_petpvp tables and written back through DataStorage.UpdatePlayerRankValue, and builds
 * arena and map opponent lists, event resets and reward mails from them. Each player's PlayerRank
 * holds one PlayerRankData per rank type, and those same objects are the entries the per-server
 * boards in RankList list, so a value changed on a player's slot is seen on the board too. Value
 * boards are fed by SetRankValue and UpdateRankValue, while arena places move when a record is
 * created at the bottom, a robot is inserted or two places are swapped. LoadAllServerRankLists
 * must run before LoadPvPInfos and LoadPetPvPInfos, because the arena loaders take each place from
 * the loaded rank rows. Storage calls pass the rank type plus one.
 */
using EasyGame;
using Game;
using Pokemon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pokemon
{
    /// <summary>
    /// 玩家排行统计
    /// </summary>
    public static partial class PRankServer
    {
        /// <summary>
        /// Each player's record, keyed by the 64-bit player key (server id in the upper 32 bits,
        /// player id in the lower), holding the player's info and one slot per rank type; a slot
        /// stays null until the player has an entry of that type.
        /// </summary>
        static Dictionary<long, PlayerRank> _allServersPlayerRanks = new();//<playerkey, rankdata>
        /// <summary>
        /// One PRank per server id, created on demand by Alloc; id 0 is the combined board that
        /// consumption entries of every server also go on.
        /// </summary>
        public static Dictionary<int, PRank> RankList = new();//<serverid,playerrank>
        /// <summary>
        /// Career arena records keyed by player key; their rank field mirrors the player's place on
        /// the server's PVP board and is updated with it by SwapPvPRank.
        /// </summary>
        public static Dictionary<long, PvpInfo> _pvpInfos = new();//普通pvp
        /// <summary>
        /// Pet arena records, laid out like _pvpInfos but following the PetPVP board.
        /// </summary>
        public static Dictionary<long, PvpInfo> _petPvpInfos = new();  //精灵pvp
        //全服的宠物pvp战力排行
        public static Ranking<PokemonBackend.PetPvpInfoData> _PetPvpRanks = new Ranking<PokemonBackend.PetPvpInfoData>(1);

        /// <summary>
        /// Rebuilds the value boards of every server in serverIdList from the stored rank rows;
        /// each loaded row is marked with operationCode NOTE, and the arena boards are left to the
        /// arena loaders.
        /// </summary>
        public static async Task LoadAllServerRankLists()
        {
            //各个服自己的榜
            string sql = string.Format("select * from t_player_rank where sid in({0})", string.Join(",", Game.VeldaTec.serverIdList));
            var result = await DatabaseMysql.QueryObjectsAsync<PokemonBackend.PlayerRankData>(sql);

            foreach (var val in result)
            {
                // Rows stored without a key get it from server and player id, e.g. sid 3 and pid 5
                // give 3 << 32 | 5 = 12884901893; the uint cast keeps a negative pid from filling
                // the upper half with sign bits.
                if (val.playerkey == 0) val.playerkey = (long)val.sid << 32 | (uint)val.pid;
                // The first row seen for a player builds the PlayerRank and places its filled
                // slots on the boards; a later row of the same player only goes into its slot in
                // the else branch and is not added to any board here.
                if (!_allServersPlayerRanks.TryGetValue(val.playerkey, out PlayerRank pr))
                {
                    val.operationCode = MySqlOperationCode.NOTE;
                    pr = new PlayerRank(val);
                    _allServersPlayerRanks.Add(val.playerkey, pr);
                    // The stored values go back on their boards as SetRankValue put them there;
                    // the arena places go on theirs with their records (LoadPvPInfos).
                    for (int type = 0; type < (int)RankType.SevenRegister + 4; type++)
                    {
                        // Arena slots are skipped because their board order comes from the arena
                        // tables and is sorted in LoadPvPInfos and LoadPetPvPInfos. The loop bound
                        // is the same one AllocPlayerRank sizes the ranks array with.
                        if (pr.ranks[type] is null || type == (int)RankType.PVP || type == (int)RankType.PetPVP) continue;
                        Alloc(val.sid).Rankings[(RankType)type].RankList.Add(pr.ranks[type]);
                        // The same entry object goes on the server board and on the combined
                        // server 0 board, so one value change shows on both.
                        if (type == (int)RankType.CONSUMPTION)
                            Alloc(0).Rankings[RankType.CONSUMPTION].RankList.Add(pr.ranks[type]);
                    }
                }
                else
                {
                    // Replaces whatever this slot of the existing record held with the row just
                    // read.
                    pr.ranks[val.type] = val;
                    val.operationCode = MySqlOperationCode.NOTE;
                }
            }
        }
        /// <summary>
        /// Returns the server's PRank, creating it on first use with an empty Ranking for each of
        /// the 16 rank types added below; every later Rankings[rankType] lookup relies on that type
        /// having been added here. The new PRank stays in RankList, so even a plain read such as
        /// GetRankList leaves the server's boards behind.
        /// </summary>
        public static PRank Alloc(int sid)
        {
            if (!RankList.TryGetValue(sid, out PRank rankData))
            {
                rankData = new PRank();
                rankData.SID = sid;
                rankData.Rankings.Add(RankType.MAPMATCH, new Ranking<PlayerRankData>((int)RankType.MAPMATCH));
                rankData.Rankings.Add(RankType.LEVEL, new Ranking<PlayerRankData>((int)RankType.LEVEL));
                rankData.Rankings.Add(RankType.PVP, new Ranking<PlayerRankData>((int)RankType.PVP));
                rankData.Rankings.Add(RankType.GOLD, new Ranking<PlayerRankData>((int)RankType.GOLD));
                rankData.Rankings.Add(RankType.INT, new Ranking<PlayerRankData>((int)RankType.INT));
                rankData.Rankings.Add(RankType.BATTLE_POWER, new Ranking<PlayerRankData>((int)RankType.BATTLE_POWER));
                rankData.Rankings.Add(RankType.FOURTH_TEAM_POWER, new Ranking<PlayerRankData>((int)RankType.FOURTH_TEAM_POWER));
                rankData.Rankings.Add(RankType.LUCK_POWER, new Ranking<PlayerRankData>((int)RankType.LUCK_POWER));
                rankData.Rankings.Add(RankType.CONSUMPTION, new Ranking<PlayerRankData>((int)RankType.CONSUMPTION));
                rankData.Rankings.Add(RankType.PetINT, new Ranking<PlayerRankData>((int)RankType.PetINT));
                rankData.Rankings.Add(RankType.PetSpeed, new Ranking<PlayerRankData>((int)RankType.PetSpeed));
                rankData.Rankings.Add(RankType.PetPVP, new Ranking<PlayerRankData>((int)RankType.PetPVP));
                rankData.Rankings.Add(RankType.SevenRegister, new Ranking<PlayerRankData>((int)RankType.SevenRegister));
                rankData.Rankings.Add(RankType.green, new Ranking<PlayerRankData>((int)RankType.green));
                rankData.Rankings.Add(RankType.purple, new Ranking<PlayerRankData>((int)RankType.purple));
                rankData.Rankings.Add(RankType.orange, new Ranking<PlayerRankData>((int)RankType.orange));
                RankList.Add(sid, rankData);
            }
            return rankData;
        }

        /// <summary>
        /// Sets an entry that already exists on a value board; a player without an entry of that
        /// type, or with the same value, changes nothing and writes nothing, which is why
        /// SetRankValue creates the entry first. Arena boards are refused because their order is
        /// kept by swaps, not by values. The boards are only marked Dirty here, not re-sorted.
        /// </summary>
        public static void UpdateRankValue(long playerKey, RankType rankType, int value)
        {
            if (rankType == RankType.PVP)
            {
                EasyGame.Log.Warning("SetRankValue:pvp rank list");
                return;
            }
            if (rankType == RankType.PetPVP)
            {
                EasyGame.Log.Warning("SetRankValue:petPvp rank list");
                return;
            }
            int type = (int)rankType;
            // Same bound as the ranks array length, so the slot index used further down stays
            // inside the array.
            if (type < 0 || type >= (int)RankType.SevenRegister + 4)
            {
                EasyGame.Log.Error("SetRankValue:invalid rank type:{0}", rankType);
                return;
            }

            var playerKeys = new Game.PlayerKey(playerKey);
            // The server id comes from the upper half of the key; Alloc creates that server's
            // boards even if the player turns out to be unknown.
            var prank = Pokemon.PRankServer.Alloc(playerKeys.sid);
            var ranking = prank.Rankings[rankType];

            Ranking<PlayerRankData> rankMapmatch = null;
            // A consumption change must also mark the combined server 0 board Dirty, because it
            // holds the same entry object.
            if (rankType == RankType.CONSUMPTION)
            {
                var prank_mapmatch = PRankServer.Alloc(0);
                rankMapmatch = prank_mapmatch.Rankings[rankType];
            }

            if (_allServersPlayerRanks.TryGetValue(playerKey, out PlayerRank prankes))
            {
                // A player with no entry of this type is ignored, as is an unchanged value, so no
                // storage write happens in either case.
                if (prankes.ranks[type] is null) return;
                if(prankes.ranks[type].value == value) return;

                prankes.ranks[type].value = value;
                ranking.Dirty = true;
                if(rankMapmatch != null)
                {
                    rankMapmatch.Dirty = true;
                }
                Game.VeldaTec.DataStorage.UpdatePlayerRankValue(playerKey, (int)rankType + 1, value);//数据库必须要加1
            }
        }

        /// <summary>
        /// Like UpdateRankValue, but a player without an entry of a value board's type is first put
        /// on the board of its server (consumption also on the combined server 0 board).
        /// </summary>
        public static void SetRankValue(PlayerInfo info, RankType rankType, int value)
        {
            int type = (int)rankType;
            // Only value boards get a new entry; for PVP, PetPVP or a type outside the range the
            // call falls through to UpdateRankValue, which logs and returns.
            if (rankType != RankType.PVP && rankType != RankType.PetPVP && type >= 0 && type < (int)RankType.SevenRegister + 4)
            {
                var pr = AllocPlayerRank(info);
                if (pr.ranks[type] is null)
                {
                    // The entry starts at 0, so the UpdateRankValue call below sees a difference
                    // for any non-zero value and stores it; a value of 0 leaves the new entry in
                    // memory only.
                    pr.ranks[type] = new PlayerRankData(info, 0);
                    Alloc(info.sid).Rankings[rankType].RankList.Add(pr.ranks[type]);
                    if (rankType == RankType.CONSUMPTION)
                        Alloc(0).Rankings[rankType].RankList.Add(pr.ranks[type]);
                }
            }
            UpdateRankValue(info.id, rankType, value);
        }

        /// <summary>
        /// The player's rank entries, created empty on first use.
        /// </summary>
        static PlayerRank AllocPlayerRank(PlayerInfo info)
        {
            if (!_allServersPlayerRanks.TryGetValue(info.id, out PlayerRank pr))
            {
                // The array is sized by the same SevenRegister + 4 bound every range check in this
                // class uses; a new record keeps the info it was given.
                pr = new PlayerRank() { info = info, ranks = new PlayerRankData[(int)RankType.SevenRegister + 4] };
                _allServersPlayerRanks.Add(info.id, pr);
            }
            return pr;
        }

        /// <summary>
        /// RankList is read by indexer, so this throws KeyNotFoundException if Alloc never ran for
        /// sid.
        /// </summary>
        public static void Sort(int sid, RankType rankType)
        {
            PRank characterRank = RankList[sid];
            characterRank.Sort(rankType);
        }

        /// <summary>
        /// Returns the player's entry of one type, or null for a type outside the array, an unknown
        /// player, or a type the player has no entry of.
        /// </summary>
        public static PlayerRankData GetPlayerRankData(long playerKey, RankType rankType)
        {
            int type = (int)rankType;
            if (type < 0 || type >= (int)RankType.SevenRegister + 4)
            {
                EasyGame.Log.Error("GetPlayerRankData:1 invalid rank type:", rankType);
                return null;
            }
            if (!_allServersPlayerRanks.TryGetValue(playerKey, out PlayerRank pr)) return null;
            return pr.ranks[type];

        }
        /// <summary>
        /// 玩家信息变化，比如装备强化，阵法等变化
        /// </summary>
        /// <param name="info"></param>
        public static void UpdatePlayerInfo(PlayerInfo info)
        {
            // Only players already known are refreshed; every non-null slot gets the new info as
            // well, so all boards holding those entries show it. Unknown players are left out.
            long pid = (long)info.id;
            if (_allServersPlayerRanks.TryGetValue(pid, out PlayerRank pr))
            {
                pr.info = info;
                for (int i = 0, len = pr.ranks.Length; i < len; i++)
                {
                    var rank = pr.ranks[i];
                    if(rank is not null)
                        rank.info = info;
                }
            }
        }

        /// <summary>
        /// Delegates to the server's PRank.GetRankList, creating the server's boards first if
        /// needed.
        /// </summary>
        public static List<PlayerRankData> GetRankList(int sid, RankType rankType)
        {
            var rank = Pokemon.PRankServer.Alloc(sid);
            return rank.GetRankList(rankType);
        }

        /// <summary>
        /// Returns the top count entries and, when the player is below them, a short strip around
        /// the player. Example with count 30 and the player at index 49 of 100: begin = max(30, 50
        /// - 3) = 47 and the loop runs while i &lt; 52, adding indices 47 to 51, two above, the
        /// player and two below. At index 31 begin is 30, so the strip joins the top block without
        /// a gap or repeat.
        /// </summary>
        public static List<PlayerRankData> GetRankList(int sid, Game.PlayerKey key, RankType rankType, int count = 30)
        {
            long playerKey = key;

            List<PlayerRankData> rankList = GetRankList(sid, rankType);
            var ranks = rankList.Take(count).ToList();
            int index = ranks.FindIndex(r => (long)r.info.id == playerKey);
            // A player already in the top block needs no strip.
            if (index != -1) return ranks;

            //从全部listRank找
            index = rankList.FindIndex(r => (long)r.info.id == playerKey);
            // A player missing from the board gets the top block alone.
            if (index == -1) return ranks;

            int start = ranks.Count;
            int offset = index + 1;
            int begin = Math.Max(start, offset - 3);
            for (int i = begin; i < offset + 2; i++)
            {
                // ElementAtOrDefault returns null past the end, so a player near the bottom gets
                // fewer than two entries below.
                var data = rankList.ElementAtOrDefault(i);
                if (data == null)
                {
                    break;
                }

                ranks.Add(data);

            }
            return ranks;
        }

        /// <summary>
        /// 地图匹配列表
        /// </summary>
        /// <param name="playerKey"></param>
        /// <returns></returns>
        public static List<PlayerRankData> GetMapMatchList(long playerKey)
        {
            // Picks up to six random opponents from the map-match board of the player's server,
            // within ten places either side of the player's stored rank used as a list index; a
            // player without an entry uses the board length, so candidates come from the last ten.
            var count = 6;
            var playerKeys = new Game.PlayerKey(playerKey);
            List<PlayerRankData> matchList = new(count);
            List<PlayerRankData> rankList = GetRankList(playerKeys.sid, RankType.MAPMATCH);
            int maxRank = rankList.Count;
            var selfInfo = GetPlayerRankData(playerKey, RankType.MAPMATCH);
            int rank;
            if (selfInfo is null) rank = maxRank;
            else rank = selfInfo.rank;

            // Example: rank 25 on a 100-entry board gives indices 15 to 34; rank 95 gives 85 to 99
            // because end is capped by the board length.
            int start = Math.Max(0, rank - 10);
            int end = Math.Min(maxRank, rank + 10);
            for (int i = start; i < end; i++)
            {
                var data = rankList.ElementAtOrDefault(i);
                if (data == null)
                {
                    break;
                }

                // Skips any entry carrying the same stored rank as the player's.
                if (data.rank == rank) continue;

                matchList.Add(data);
            }

            //random
            matchList.Shuffle(PokemonPlayer.rand);

            // Shuffling before Take makes the six a random sample of the window rather than its
            // first six.
            return matchList.Take(count).ToList();
        }

        /// <summary>
        /// Swaps the player's arena place with match's. For the career arena the player must have a
        /// PlayerRank with a PVP entry, or the dictionary indexer throws. For the pet arena both
        /// players' pet records are converted to PvpInfoData and handed to SwapPetPvPRank; both
        /// records must exist.
        /// </summary>
        public static void SwapPvPRank(long playerKey, PlayerRankData match, PvpType pvpType)
        {
            if(pvpType == PvpType.PvPCareer)
            {
                var data = _allServersPlayerRanks[playerKey].ranks[(int)RankType.PVP];
                SwapPvPRank(data, match);
            }else if(pvpType == PvpType.PetPvp)
            {

                var pvpInfo = GetPokemonPetPvPInfo(playerKey);
                var r1PetPvpInfoData = pvpInfo.ToTPetPvPInfoData(playerKey);
                var r2PetPvpInfoData = GetPokemonPetPvPInfo(match.info.id).ToTPetPvPInfoData(match.info.id);
                SwapPetPvPRank(r1PetPvpInfoData, r2PetPvpInfoData);
            }
        }
        static void SwapPvPRank(PlayerRankData r1, PlayerRankData r2)
        {
            // Same swap as SwapPetPvPRank, on the career PvP board of r1's server.
            var lst = Pokemon.PRankServer.Alloc(r1.info.sid).Rankings[RankType.PVP].RankList;
            long key1 = r1.playerkey;
            long key2 = r2.playerkey;
            // Both players are looked up on the board by info.id; if either is missing an error is
            // logged and nothing is changed.
            var index = lst.FindIndex(e => e.info.id == key1);
            if (index == -1)
            {
                EasyGame.Log.Error("竞技场未发现排名1的玩家:sid:{0} pid:{1}", r1.info.sid, r1.info.pid);
                return;
            }
            var index1 = lst.FindIndex(e => e.info.id == key2);
            if (index1 == -1)
            {
                EasyGame.Log.Error("竞技场未发现的排名2玩家:sid:{0} pid:{1}", r2.info.sid, r2.info.pid);
                return;
            }

            // Rank fields and list positions are swapped together. Example: r1 ranked 8 at index 7
            // and r2 ranked 3 at index 2 end with r1 ranked 3 at index 2 and r2 ranked 8 at index
            // 7.
            int temp = r1.rank;
            r1.rank = r2.rank;
            r2.rank = temp;
            var e = lst[index];
            lst[index] = lst[index1];
            lst[index1] = e;
            // The arena records carry a copy of the place, so both players must be in _pvpInfos;
            // the indexer throws otherwise, after the board has already changed.
            _pvpInfos[key1].rank = r1.rank;
            _pvpInfos[key2].rank = r2.rank;

            Game.VeldaTec.DataStorage.UpdatePlayerRankValue(key1, (int)RankType.PVP + 1, r1.rank);//数据库必须要加1
            Game.VeldaTec.DataStorage.UpdatePlayerRankValue(key2, (int)RankType.PVP + 1, r2.rank);//数据库必须要加1
        }
        /// <summary>
        /// The pet arena swap works on the PvpInfoData built in SwapPvPRank; the players' keys are
        /// rebuilt from their sid and pid to match info.id on the board entries.
        /// </summary>
        static void SwapPetPvPRank(PokemonBackend.PvpInfoData r1, PokemonBackend.PvpInfoData r2)
        {
            var characterRank = Pokemon.PRankServer.Alloc(r1.sid).Rankings[RankType.PetPVP];

            var lst = characterRank.RankList;
            long key1 =(long) new Game.PlayerKey(r1.sid, r1.pid);
            long key2 = (long)new Game.PlayerKey(r2.sid, r2.pid);
            var index = lst.FindIndex(e => e.info.id == key1);
            if (index == -1)
            {
                EasyGame.Log.Error("精灵大师未发现排名1的玩家:sid:{0} pid:{1}", r1.sid, r1.pid);
                return;
            }
            var index1 = lst.FindIndex(e => e.info.id == key2);
            if (index1 == -1)
            {
                EasyGame.Log.Error("精灵大师未发现的排名2玩家:sid:{0} pid:{1}", r2.sid, r2.pid);
                return;
            }

            // The swapped ranks go into _petPvpInfos and storage while the two board entries
            // change places in the list.
            int temp = r1.rank;
            r1.rank = r2.rank;
            r2.rank = temp;
            var e = lst[index];
            lst[index] = lst[index1];
            lst[index1] = e;
            _petPvpInfos[key1].rank = r1.rank;
            _petPvpInfos[key2].rank = r2.rank;

            Game.VeldaTec.DataStorage.UpdatePlayerRankValue(key1, 12, r1.rank);//数据库必须要加1
            Game.VeldaTec.DataStorage.UpdatePlayerRankValue(key2, 12, r2.rank);//数据库必须要加1

        }
        /// <summary>
        /// Builds up to three arena opponents: one a short way above the player, one further above
        /// that moves higher with each win, and one just below. When a pick cannot be made it falls
        /// back to random entries below or to the entries just above. The player's real index stays
        /// in selfIndex while indexSelf may be moved to the edge of the robot zone.
        /// </summary>
        public static List<PlayerRankData> RefreshPvPMatchList(int sid, long playerKey, RankType rankType, int winCount, List<Item> ranges)
        {
            // Window sizes in places: 20 for the near picks, 40 for the fallback pool and for the
            // step of the far pick per win.
            var _specialMatchRange = 20;//机器人领先最近玩家位置
            var _commonRange = 40;//取多少玩家

            List<PlayerRankData> matchs = new();

            List<PlayerRankData> lst;
            if (rankType == RankType.PVP)
            {
                lst = Pokemon.PRankServer.Alloc(sid).Rankings[RankType.PVP].RankList;
            }
            else if (rankType == RankType.PetPVP)
            {
                lst = Pokemon.PRankServer.Alloc(sid).Rankings[RankType.PetPVP].RankList;
            }
            else
            {
                lst = Pokemon.PRankServer.Alloc(sid).Rankings[rankType].RankList;
            }

            var maxRank = lst.Count;
            // The list order stands for place order; a player not on the board gets an empty list.
            var indexSelf = lst.FindIndex(r => r.info.id == playerKey);
            if (indexSelf == -1)
            {
                EasyGame.Log.Error("RefreshPvPMatchList:no self");
                return matchs;
            }
            var selfIndex = indexSelf;

            //自己有排名机器人，机器人不能选
            if (indexSelf > GameTables.普通竞技场机器人.Count)
            {
                // A player placed below the robot table's size searches as if standing at that
                // size, or at the last index on a shorter board. Example: 100 robots and the
                // player at index 250 of 300 give indexSelf 100.
                indexSelf = Math.Min(GameTables.普通竞技场机器人.Count, maxRank - 1);
            }

            //先找机器人
            var indexrd = -1;
            PlayerRankData tplayer = null;
            // First pick: a random index from the 20 places above indexSelf, e.g. indexSelf 100
            // draws with rand.Next(80, 100).
            var start = Math.Max(0, indexSelf - _specialMatchRange);
            var end = indexSelf;
            if (start < end)
            {
                indexrd = PokemonPlayer.rand.Next(start, end);
                if (indexrd != selfIndex)
                {
                    tplayer = lst[indexrd];
                }
            }
            else
            {
                // start equals end only when indexSelf is 0; index 0 is then taken unless it is
                // the player's own place.
                if (start != selfIndex)
                {
                    indexrd = start;
                    tplayer = lst[start];
                }

            }

            // Without a first pick, three random entries from up to 40 places below indexSelf are
            // returned, e.g. indexSelf 0 on a 10-entry board draws from indices 1 to 9.
            if (tplayer is null)
            {
                start = Math.Min(indexSelf + 1, maxRank - 1);
                end = Math.Min(start + _commonRange, maxRank);
                for (int i = start; i < end; i++)
                {
                    matchs.Add(lst[i]);
                }
                matchs.Shuffle(PokemonPlayer.rand);
                return matchs.Take(3).ToList();
            }

            matchs.Add(tplayer);

            //机器人之后的一次
            var indexrd2 = -1;
            PlayerRankData tplayer2 = null;

            // The far pick's window ends 40 × (winCount + 1) places above indexSelf and spans the
            // 20 places before that. Example: indexSelf 100 and winCount 0 give end 60 and start
            // 40; winCount 1 gives end 20 and start 0. For indexSelf of 20 or less start and end
            // are both 0, so this pick is not made.
            end = Math.Max(0, indexSelf - _commonRange * (winCount + 1));
            if (end < start)
            {
                start = Math.Max(0, end - _specialMatchRange);
                if (start < end)
                {
                    indexrd2 = PokemonPlayer.rand.Next(start, end);
                    if (indexrd2 != selfIndex)
                    {
                        tplayer2 = lst[indexrd2];
                    }
                }
                else
                {
                    if (start != selfIndex)
                    {
                        indexrd2 = start;
                        tplayer2 = lst[start];
                    }


                }
            }

            // Without a far pick, the near pick is kept and two random entries from up to 40
            // places below are added.
            if (tplayer2 is null)
            {
                start = Math.Min(indexSelf + 1, maxRank - 1);
                end = Math.Min(start + _commonRange, maxRank);

                List<PlayerRankData> tmp = new();
                for (int i = start; i < end; i++)
                {
                    tmp.Add(lst[i]);
                }
                tmp.Shuffle(PokemonPlayer.rand);
                matchs.AddRange(tmp.Take(2));

                return matchs;
            }
            matchs.Add(tplayer2);

            //最高排名的机器人
            var indexrd5 = -1;
            PlayerRankData tplayer5 = null;
            // Third pick: a random index from the 20 places just below indexSelf.
            start = Math.Min(indexSelf + 1, maxRank - 1);
            end = Math.Min(start + _specialMatchRange, maxRank);
            if (start < end)
            {
                indexrd5 = PokemonPlayer.rand.Next(start, end);
                if (indexrd5 != selfIndex)
                {
                    tplayer5 = lst[indexrd5];
                }
            }
            else
            {
                if (start != selfIndex)
                {
                    indexrd5 = start;
                    tplayer5 = lst[start];
                }
            }

            if (tplayer5 is not null)
            {
                matchs.Add(tplayer5);
            }
            else
            {
                // When the pick below lands on the player's own index, as it can when the player
                // is last, the earlier picks are dropped and the up to three entries just above
                // are returned instead. Example: player last at index 49 of 50 gives start 49 and
                // end 50; drawing 49 returns indices 46, 47 and 48.
                var matchTeams = new List<PlayerRankData>();
                //自己上一名
                start = Math.Max(0, indexSelf - 3);
                end = indexSelf;
                for (int i = start; i < end; i++)
                {
                    matchTeams.Add(lst[i]);
                }

                return matchTeams;
            }

            return matchs;
        }

        /// <summary>
        /// Players inside the robot zone use RefreshPvPMatchList; the rest get MatchPlayer.Match
        /// and, when that returns nothing, RefreshPvPMatchList_2. A player missing from the board
        /// gets an empty list.
        /// </summary>
        public static List<PlayerRankData> RefreshPvPMatchList_1(int sid, long playerKey, RankType rankType, int winCount, List<Item> ranges)
        {
            var rankList = Pokemon.PRankServer.Alloc(sid).Rankings[rankType].RankList;
            var index = rankList.FindIndex(r => r.info.id == playerKey);
            if (index == -1) return new List<PlayerRankData>();

            if (index < GameTables.普通竞技场机器人.Count)
            {
                return RefreshPvPMatchList(sid, playerKey, rankType, winCount, ranges);
            }
            //新的匹配列表
            var matchList = MatchPlayer.Match(sid, playerKey, rankType);
            if (matchList.Count == 0) matchList = RefreshPvPMatchList_2(sid, playerKey, rankType, winCount, ranges);
            return matchList;
        }

        /// <summary>
        /// Same three-pick scheme as RefreshPvPMatchList with narrower windows and no shift to the
        /// robot zone, so indexSelf is the player's real index throughout.
        /// </summary>
        public static List<PlayerRankData> RefreshPvPMatchList_2(int sid, long playerKey, RankType rankType, int winCount, List<Item> ranges)
        {
            // 10 places for the near picks, 20 for the fallback pool and for the far pick's step
            // per win.
            var _specialMatchRange = 10;//机器人领先最近玩家位置
            var _commonRange = 20;//取多少玩家

            List<PlayerRankData> matchs = new();

            List<PlayerRankData> lst = null;
            if (rankType == RankType.PVP)
            {
                lst = Pokemon.PRankServer.Alloc(sid).Rankings[RankType.PVP].RankList;
            }
            else if (rankType == RankType.PetPVP)
            {
                lst = Pokemon.PRankServer.Alloc(sid).Rankings[RankType.PetPVP].RankList;
            }
            else
            {
                lst = Pokemon.PRankServer.Alloc(sid).Rankings[rankType].RankList;
            }

            var maxRank = lst.Count;
            var indexSelf = lst.FindIndex(r => r.info.id == playerKey);
            if (indexSelf == -1)
            {
                EasyGame.Log.Error("RefreshPvPMatchList_2:no self");
                return matchs;
            }

            //先找机器人
            var indexrd = -1;
            PlayerRankData tplayer = null;
            var start = Math.Max(0, indexSelf - _specialMatchRange);
            var end = indexSelf;
            if (start < end)
            {
                indexrd = PokemonPlayer.rand.Next(start, end);
                if (indexrd != indexSelf)
                {
                    tplayer = lst[indexrd];
                }
            }
            else
            {
                if (start != indexSelf)
                {
                    indexrd = start;
                    tplayer = lst[start];
                }

            }

            if (tplayer is null)
            {
                start = Math.Min(indexSelf + 1, maxRank - 1);
                end = Math.Min(start + _commonRange, maxRank);
                for (int i = start; i < end; i++)
                {
                    matchs.Add(lst[i]);
                }
                matchs.Shuffle(PokemonPlayer.rand);
                return matchs.Take(3).ToList();
            }

            matchs.Add(tplayer);

            //机器人之后的一次
            var indexrd2 = -1;
            PlayerRankData tplayer2 = null;

            // Example: indexSelf 200 and winCount 2 give a first window of 190 to 200, a far end
            // of 200 - 60 = 140 with start 130, and a pick below drawn from 201 up to 211. For
            // indexSelf of 10 or less no far pick is made.
            end = Math.Max(0, indexSelf - _commonRange * (winCount + 1));
            if (end < start)
            {
                start = Math.Max(0, end - _specialMatchRange);
                if (start < end)
                {
                    indexrd2 = PokemonPlayer.rand.Next(start, end);
                    if (indexrd2 != indexSelf)
                    {
                        tplayer2 = lst[indexrd2];
                    }
                }
                else
                {
                    if (start != indexSelf)
                    {
                        indexrd2 = start;
                        tplayer2 = lst[start];
                    }


                }
            }

            if (tplayer2 is null)
            {
                start = Math.Min(indexSelf + 1, maxRank - 1);
                end = Math.Min(start + _commonRange, maxRank);

                List<PlayerRankData> tmp = new();
                for (int i = start; i < end; i++)
                {
                    tmp.Add(lst[i]);
                }
                tmp.Shuffle(PokemonPlayer.rand);
                matchs.AddRange(tmp.Take(2));

                return matchs;
            }
            matchs.Add(tplayer2);

            //最高排名的机器人
            var indexrd5 = -1;
            PlayerRankData tplayer5 = null;
            start = Math.Min(indexSelf + 1, maxRank - 1);
            end = Math.Min(start + _specialMatchRange, maxRank);
            if (start < end)
            {
                indexrd5 = PokemonPlayer.rand.Next(start, end);
                if (indexrd5 != indexSelf)
                {
                    tplayer5 = lst[indexrd5];
                }
            }
            else
            {
                if (start != indexSelf)
                {
                    indexrd5 = start;
                    tplayer5 = lst[start];
                }
            }

            if (tplayer5 is not null)
            {
                matchs.Add(tplayer5);
            }
            else
            {
                // Same fallback to the entries just above when the pick below hits the player.
                var matchTeams = new List<PlayerRankData>();
                //自己上一名
                start = Math.Max(0, indexSelf - 3);
                end = indexSelf;
                for (int i = start; i < end; i++)
                {
                    matchTeams.Add(lst[i]);
                }

                return matchTeams;
            }
            return matchs;
        }
        /// <summary>
        /// 机器人交换名词
        /// </summary>
        /// <param name="info"></param>
        /// <param name="pvpInfo"></param>
        public static void UpdatePvPRobot(PlayerInfo info, PvpInfo pvpInfo)
        {
            // Registers a robot on both arenas of its server unless it is already there; this
            // method gives it no PlayerRank entry, so it is seen through the arena boards and
            // records.
            Game.PlayerKey playerKeys = info.id;
            var sid = playerKeys.sid;
            long playerKey = (long)playerKeys;

            if (!_pvpInfos.ContainsKey(playerKey))
            {
                Game.VeldaTec.DataStorage.CreatePokemonPvPInfo(pvpInfo.ToTPvPInfoData(playerKey));
                _pvpInfos.Add(playerKey, pvpInfo);
                Game.VeldaTec.DataStorage.UpdatePlayerRankValue(playerKey, (int)RankType.PVP + 1, pvpInfo.rank);//数据库必须要加1
                // The robot stands on the arena's board at its place.
                var board = Alloc(sid).Rankings[RankType.PVP].RankList;
                // Inserted at index rank - 1, capped at the board length: rank 5 on a 3-entry
                // board goes at index 3, the end. pvpInfo.rank must be at least 1, or Insert gets
                // a negative index and throws.
                board.Insert(Math.Min(pvpInfo.rank - 1, board.Count), new PlayerRankData(info, 0, pvpInfo.rank));
            }

            if (!_petPvpInfos.ContainsKey(playerKey))
            {
                var board = Alloc(sid).Rankings[RankType.PetPVP].RankList;
                // Placed on the pet board the same way, at its rank capped by the board length.
                board.Insert(Math.Min(pvpInfo.rank - 1, board.Count), new PlayerRankData(info, 0, pvpInfo.rank));
                // The pet arena keeps its own copy, so a swap there leaves the career rank alone.
                _petPvpInfos.Add(playerKey, JSON.Parse<PvpInfo>(JSON.Serialize(pvpInfo)));
                Game.VeldaTec.DataStorage.CreatePokemonPetPvPInfo(pvpInfo.ToTPetPvPInfoData(playerKey));
                Game.VeldaTec.DataStorage.UpdatePlayerRankValue(playerKey, (int)RankType.PetPVP + 1, pvpInfo.rank);
            }

        }

        /// <summary>
        /// Rank data must already be loaded, because each record takes its rank from
        /// GetPlayerRankData. Records without a PVP rank row are dropped, and a duplicate key makes
        /// Add throw. The kept ones stand on their server's arena board in place order.
        /// </summary>
        public static async Task LoadPvPInfos()
        {
            string sql = string.Format("select * from t_player_pvp where sid in({0});", string.Join(",", Game.VeldaTec.serverIdList));
            var pvpInfos = await DatabaseMysql.QueryObjectsAsync<PokemonBackend.PvpInfoData>(sql);
            for (int i = 0, len = pvpInfos.Count; i < len; i++)
            {
                var pvpInfoData = pvpInfos[i];
                // Key built with the same layout as in LoadAllServerRankLists.
                long playerKey = (long)pvpInfoData.sid << 32 | (uint)pvpInfoData.pid;
                PvpInfo pvpInfo = pvpInfoData.ToPvPInfo();
                var rank = Pokemon.PRankServer.GetPlayerRankData(playerKey, RankType.PVP);
                if (rank != null)
                {
                    pvpInfo.rank = rank.rank;
                    _pvpInfos.Add(playerKey, pvpInfo);
                    Alloc(pvpInfoData.sid).Rankings[RankType.PVP].RankList.Add(rank);
                }
            }
            // The boards are filled in query order, so each server's PVP board is sorted with
            // PRank.Comparer2 once all records are in.
            foreach (var sid in Game.VeldaTec.serverIdList)
                Alloc(sid).Rankings[RankType.PVP].Sort(PRank.Comparer2);
        }

        //获取玩家的pvp信息
        public static PvpInfo GetPokemonPvPInfo(long playerKey)
        {
            // Returns null when the player has no arena record, since TryGetValue leaves the out
            // value at its default.
            if (_pvpInfos.TryGetValue(playerKey, out PvpInfo pvpInfo)) return pvpInfo;

            return pvpInfo;
        }

        //新玩家的pvp信息
        public static PvpInfo CreatePvPInfo(PlayerInfo info)
        {
            return CreatePvPInfo(info, RankType.PVP, _pvpInfos);
        }

        //新玩家的精灵pvp信息
        public static PvpInfo CreatePetPvPInfo(PlayerInfo info)
        {
            return CreatePvPInfo(info, RankType.PetPVP, _petPvpInfos);
        }

        /// <summary>
        /// The player takes the last place of the arena's board on its server and starts with the
        /// day's attempts of its VIP tier. The place is stored; the record itself is stored by the
        /// caller.
        /// </summary>
        static PvpInfo CreatePvPInfo(PlayerInfo info, RankType rankType, Dictionary<long, PvpInfo> pvpInfos)
        {
            // Shared by CreatePvPInfo and CreatePetPvPInfo; rankType picks the board and pvpInfos
            // the record table.
            long playerKey = info.id;
            var ranking = Alloc(info.sid).Rankings[rankType];
            var pvpInfo = new PvpInfo();
            // The new place is one past the board's length: a board of 57 gives place 58, added at
            // the end.
            pvpInfo.rank = ranking.RankList.Count + 1;
            pvpInfo.remainCount = GameTables.GetVipBenifit(info.vipExp).pvpBuyCount;
            pvpInfo.lastChangeTime = DateTime.Now;

            var rankData = new PlayerRankData(info, 0, pvpInfo.rank);
            ranking.RankList.Add(rankData);
            // The entry also becomes the player's slot, so GetPlayerRankData finds it.
            AllocPlayerRank(info).ranks[(int)rankType] = rankData;
            // The indexer replaces an existing record instead of throwing, unlike the Add calls in
            // the loaders.
            pvpInfos[playerKey] = pvpInfo;
            Game.VeldaTec.DataStorage.UpdatePlayerRankValue(playerKey, (int)rankType + 1, pvpInfo.rank);//数据库必须要加1
            return pvpInfo;
        }

        /// <summary>
        /// Resolves the info from the in-memory rank record, then from the stored player via
        /// DataStorage.QueryPlayer, then falls back to a placeholder.
        /// </summary>
        public static async Task<PlayerInfo> GetPlayerInfo(long playerKey)
        {
            if (_allServersPlayerRanks.TryGetValue(playerKey, out PlayerRank pr))
            {
                return pr.info;
            }

            Backend.PlayerData data = await Game.VeldaTec.DataStorage.QueryPlayer(playerKey);
            if (data is not null)
            {
                var result = data.info.ToPayerInfo(playerKey);
                return result;
            }

            Game.PlayerKey playerKeys = new Game.PlayerKey(playerKey);
            EasyGame.Log.Error("GetPlayerInfo:not find player:sid:{0},pid:{1}", playerKeys.sid, playerKeys.pid);
            // The placeholder's level of -1 lets callers tell a missing player apart from a real
            // one.
            return new PlayerInfo()
            {
                id = playerKeys,
                level = -1,
            };
        }


        public static async Task LoadPetPvPInfos()
        {
            // Only rows with petId above 0 are loaded, so players without such a row stay off the
            // pet board.
            string sql = string.Format("select * from t_player_petpvp where petId > 0 and sid in({0});", string.Join(",", Game.VeldaTec.serverIdList));
            var pvpInfos = await DatabaseMysql.QueryObjectsAsync<PokemonBackend.PetPvpInfoData>(sql);
            for (int i = 0, len = pvpInfos.Count; i < len; i++)
            {
                var pvpInfoData = pvpInfos[i];
                long playerKey = (long)pvpInfoData.sid << 32 | (uint)pvpInfoData.pid;
                PvpInfo pvpInfo = pvpInfoData.ToPetPvpInfo();
                var rank = PRankServer.GetPlayerRankData(playerKey, RankType.PetPVP);
                // As for the career arena, records whose player has no PetPVP rank row are left
                // out, and a duplicate key makes Add throw.
                if (rank != null)
                {
                    pvpInfo.rank = rank.rank;
                    _petPvpInfos.Add(playerKey, pvpInfo);
                    Alloc(pvpInfoData.sid).Rankings[RankType.PetPVP].RankList.Add(rank);
                }
            }
            // Each server's pet board is sorted with PRank.Comparer2 once all records are in.
            foreach (var sid in Game.VeldaTec.serverIdList)
                Alloc(sid).Rankings[RankType.PetPVP].Sort(PRank.Comparer2);
        }
        public static PvpInfo GetPokemonPetPvPInfo(long playerKey)
        {
            // Returns null when the player has no pet arena record.
            if (_petPvpInfos.TryGetValue(playerKey, out PvpInfo pvpInfo)) return pvpInfo;

            return pvpInfo;
        }

        //活动结束清空  亲亲版
        public static async Task ClearYuanYuan(int sid)
        {
            // Runs only when key 1L << 32 | 1 (server id 1, player id 1 in the key layout) has a
            // rank record; that record's SevenRegister value sets the cut-off: 10 when at least
            // 200000, otherwise 20.
            if (!PRankServer._allServersPlayerRanks.TryGetValue(1L << 32 | 1, out PlayerRank item)) return;

            var maxRank = 20;
            if (item.ranks[(int)RankType.SevenRegister].value >= 200000) maxRank = 10;//亲亲版单独奖励数量

            //发奖励
            PokemonPlayer.SendRetRankReward(sid);

            string sqlString = "DELETE FROM t_huo_qinqin_join WHERE sid = '" + sid + "';";
            await DatabaseMysql.ExecuteAsync(sqlString);//delete表里数据
            //清空排行榜信息
            PlayerRankData tmpPlayerInfo = null;
            var prank = Pokemon.PRankServer.Alloc(sid);
            var raknking = prank.Rankings[RankType.SevenRegister];
            // A new empty board of the same type replaces the old one at the end, so only the
            // entries added in the loop remain on it.
            Ranking<PlayerRankData> ranking = new Ranking<PlayerRankData>(raknking.Type);

            foreach (var i in PokemonPlayer._players)
            {
                var playerKeys = new Game.PlayerKey(i.Key);
                if (sid != playerKeys.sid) continue;
                // Only players online on this server get a zeroed value.
                if (!PRankServer._allServersPlayerRanks.TryGetValue(i.Value.Info.id, out PlayerRank pr)) continue;

                tmpPlayerInfo = pr.ranks[(int)RankType.SevenRegister];

                if (tmpPlayerInfo is null) continue;
                var value = tmpPlayerInfo.value;
                // The value is zeroed before the checks, so entries left off the new board are
                // reset as well.
                tmpPlayerInfo.value = 0;

                if (value <= 0) continue;
                // Example with cut-off 20: a value of 250000 at rank 25 is zeroed and left off;
                // 5000 at rank 40 is zeroed and kept.
                if (value >= 200000 && tmpPlayerInfo.rank > maxRank) continue;  //大于20w充值，取前10名,

                ranking.RankList.Add(tmpPlayerInfo);

            }
            ranking.Dirty = true;
            // The rebuilt board replaces the old one and is sorted straight away.
            prank.Rankings[RankType.SevenRegister] = ranking;
            prank.Sort(RankType.SevenRegister);
        }

        /// <summary>
        /// With p0 0 every server's consumption board is cleared, only when called for the first
        /// server in serverIdList so it happens once, and server 0 then gets a fresh empty
        /// consumption board; any other p0 clears sid alone.
        /// </summary>
        public static async Task ClearConsumption(int sid, int p0)
        {
            //活动结束清空 
            if (p0 == 0)
            {
                if (sid != Game.VeldaTec.serverIdList[0]) return;
                for (int i = 0, length = Game.VeldaTec.serverIdList.Length; i < length; i++)
                {
                    await ClearConsumption(Game.VeldaTec.serverIdList[i]);
                }

                //修改第一服全局三大榜我的排名显示异常
                var prank = PRankServer.Alloc(0);
                // A new Ranking replaces the combined board, so entries from before the reset no
                // longer show on server 0.
                prank.Rankings[RankType.CONSUMPTION] = new Ranking<PlayerRankData>((int)RankType.CONSUMPTION);
            }
            else
            {
                await ClearConsumption(sid);
            }


        }


        /// <summary>
        /// Resets at most the top five consumption entries of sid. The record under key 1L &lt;&lt;
        /// 32 | 1 sets the cut-off: 5 when its consumption value is at least 1000000, otherwise 3;
        /// without that record nothing happens.
        /// </summary>
        public async static Task ClearConsumption(int sid)
        {
            //活动结束清空  
            if (!PRankServer._allServersPlayerRanks.TryGetValue(1L << 32 | 1, out PlayerRank item)) return;

            //大于100万充值，取前5名,小于100万充值,取前3名
            var maxRank = 0;
            if (item.ranks[(int)RankType.CONSUMPTION].value >= 1000000) maxRank = 5;
            else maxRank = 3;

            //发奖励
            List<PlayerRankData> rankList = GetRankList(sid, RankType.CONSUMPTION);
            var maxLen = Math.Min(rankList.Count, 5);
            for (int i = 0; i < maxLen; i++)
            {
                try
                {
                    PlayerRankData tmpPlayerInfo = rankList[i];
                    if (tmpPlayerInfo.value <= 0) continue;
                    // Example with cut-off 3: a top-five entry of 1200000 at rank 4 keeps its
                    // value, while 300000 at rank 4 is reset.
                    if (tmpPlayerInfo.value >= 1000000 && tmpPlayerInfo.rank > maxRank) continue;
                    tmpPlayerInfo.value = 0;

                    var prank = Pokemon.PRankServer.Alloc(sid);

                    var prankes = prank.Rankings[RankType.CONSUMPTION];
                    // The entry is also looked up on the server board by playerkey; only when
                    // found there is the board marked Dirty and the zero stored, otherwise the
                    // zero stays in memory.
                    var pdata = prankes.RankList.Find(r => r.playerkey == tmpPlayerInfo.playerkey);
                    if (pdata is not null)
                    {
                        pdata.value = 0;
                        prankes.Dirty = true;
                        Game.VeldaTec.DataStorage.UpdatePlayerRankValue(tmpPlayerInfo.playerkey, (int)RankType.CONSUMPTION + 1, 0);//数据库必须要加1
                    }
                }
                catch (Exception e)
                {
                    // A failure on one entry is logged and the loop goes on with the next.
                    EasyGame.Log.Error(e.Message);
                    EasyGame.Log.Error(e.StackTrace);
                }
            }

        }

        /// <summary>
        /// Clears four seven-day boards of sid in order, then gives server 0 new empty boards of
        /// those four types.
        /// </summary>
        public async static Task ClearSevenCompetition(int sid)
        {
            await ClearSevenCompetition(sid, RankType.SevenRegister);
            await ClearSevenCompetition(sid, RankType.orange);
            await ClearSevenCompetition(sid, RankType.purple);
            await ClearSevenCompetition(sid, RankType.green);
            //修改第一服全局三大榜我的排名显示异常
            var prank = PRankServer.Alloc(0);
            prank.Rankings[RankType.SevenRegister] = new Ranking<PlayerRankData>((int)RankType.SevenRegister);
            prank.Rankings[RankType.green] = new Ranking<PlayerRankData>((int)RankType.green);
            prank.Rankings[RankType.orange] = new Ranking<PlayerRankData>((int)RankType.orange);
            prank.Rankings[RankType.purple] = new Ranking<PlayerRankData>((int)RankType.purple);
        }

        /// <summary>
        /// Resets only the first entry of the board, since maxLen is at most 1; like
        /// ClearConsumption it does nothing without the record under key 1L &lt;&lt; 32 | 1.
        /// </summary>
        public async static Task ClearSevenCompetition(int sid, RankType type)
        {
            if (!PRankServer._allServersPlayerRanks.TryGetValue(1L << 32 | 1, out PlayerRank item)) return;
            //发奖励
            var prank = Pokemon.PRankServer.Alloc(sid);
            List<PlayerRankData> rankList = GetRankList(sid, type);
            var maxLen = Math.Min(rankList.Count, 1);
            for (int i = 0; i < maxLen; i++)
            {
                try
                {
                    PlayerRankData tmpPlayerInfo = rankList[i];
                    if (tmpPlayerInfo.value <= 0) continue;
                    tmpPlayerInfo.value = 0;

                    var prankes = Pokemon.PRankServer.Alloc(sid).Rankings[type];
                    var pdata = prankes.RankList.Find(r => r.playerkey == tmpPlayerInfo.playerkey);
                    if (pdata is not null)
                    {
                        pdata.value = 0;
                        prankes.Dirty = true;
                        Game.VeldaTec.DataStorage.UpdatePlayerRankValue(tmpPlayerInfo.playerkey, (int)type + 1, 0);//数据库必须要加1
                    }
                }
                catch (Exception e)
                {
                    EasyGame.Log.Error(e.Message);
                    EasyGame.Log.Error(e.StackTrace);
                }
            }

        }
        /// <summary>
        /// With p0 0 only the first server in serverIdList sends, rewarding the combined server 0
        /// board with sid's table; any other p0 rewards sid's own board.
        /// </summary>
        public static void SendConsumptionRankReward(int sid, int p0)
        {
            if (p0 == 0)
            {
                if (sid != Game.VeldaTec.serverIdList[0]) return;
                List<PlayerRankData> rankList = GetRankList(0, RankType.CONSUMPTION);
                List<table_消费大血拼> tHuoConsumptionTbl = GameTables.GetTHuoConsumptionTbl(sid);
                SendConsumptionRankReward(rankList, tHuoConsumptionTbl);
            }
            else
            {
                List<PlayerRankData> rankList = GetRankList(sid, RankType.CONSUMPTION);
                var tHuoConsumptionTbl = GameTables.GetTHuoConsumptionTbl(sid);
                SendConsumptionRankReward(rankList, tHuoConsumptionTbl);
            }
        }
        /// <summary>
        /// Mails the seven-day reward to the top ten of the board chosen by day (1 to 7), using the
        /// 七日竞赛 row whose date equals day; any other day or a missing row logs an error and sends
        /// nothing.
        /// </summary>
        public async static Task SendSevenCompetition(int sid, int day)
        {
            RankType type = default;
            if(day == 1)
                type = RankType.SevenRegister;
            else if(day == 2)
                type = RankType.PVP;
            else if(day == 3)
                type = RankType.green;
            else if(day == 4)
                type = RankType.LEVEL;
            else if(day == 5)
                type = RankType.purple;
            else if (day == 6)
                type = RankType.orange;
            else if(day == 7)
                type = RankType.MAPMATCH;
            else
            {
                EasyGame.Log.Error("错误的日期:{0}", day);
                return;
            }

            var tbInfo = GameTables.七日竞赛.FirstOrDefault(e => e.date == day);
            if(tbInfo == null)
            {
                EasyGame.Log.Error("没有第{0}天的表数据", day);
                return;
            }
            List<PlayerRankData> ranklist = GetRankList(sid, type);
            List<PlayerRankData> tops = ranklist.Take(10).ToList();
            var length = Math.Min(10, tops.Count);
           
            string title = "七日竞赛";
            string content = "七日竞赛{0}排行第{1}名奖励";

            for (var i = 0; i < length; i++)
            {
                try
                {
                    var top = tops[i];
                    // Arena entries are mailed even at value 0, since places there are not values;
                    // on other boards entries without a positive value are skipped.
                    if (top.value <= 0 && type != RankType.PVP)
                    {
                        continue;
                    }
                    string detail = string.Format(content, tbInfo.competitionName, top.rank);

                    // The reward tier follows the list position i, while the mail text shows the
                    // entry's stored rank.
                    if (i == 0)
                        PokemonPlayer.SendSystemMail(top.info.id, title, detail, tbInfo.reward1st);
                    else if (i == 1)
                        PokemonPlayer.SendSystemMail(top.info.id, title, detail, tbInfo.reward2nd);
                    else if (i == 2)
                        PokemonPlayer.SendSystemMail(top.info.id, title, detail, tbInfo.reward3rd);
                    else
                        PokemonPlayer.SendSystemMail(top.info.id, title, detail, tbInfo.reward4to10);
                }
                catch(Exception e)
                {
                    // A failure on one entry is logged and the next entry is still mailed.
                    EasyGame.Log.Error("{0}\n{1}", e.Message, e.StackTrace);
                }
               
            }
        }
        /// <summary>
        /// Row i of the table is the reward for list position i, so the table length sets how many
        /// places are paid; a null table sends nothing, and an entry without a positive value is
        /// skipped but still uses up its row.
        /// </summary>
        public static void SendConsumptionRankReward(List<PlayerRankData> rankList, List<table_消费大血拼> tHuoConsumptionTbl)
        {
            if (tHuoConsumptionTbl is null) return;
            int length = tHuoConsumptionTbl.Count;

            var tops = rankList.Take(length).ToList();
            var maxLen = Math.Min(length, tops.Count);
            for (int i = 0; i < maxLen; i++)
            {
                try
                {
                    var top = tops[i];
                    if (top.value <= 0) continue;
                    string title = "消费大血拼";
                    string detail = string.Format("消费大血拼排行{0}名奖励", top.rank);
                    // Each mail carries the Item of the table row at the same position as the
                    // entry.
                    PokemonPlayer.SendSystemMail(top.info.id, title, detail, tHuoConsumptionTbl[i].Item);
                }
                catch (Exception e)
                {
                    EasyGame.Log.Error("{0}\n{1}", e.Message, e.StackTrace);
                }
            }
        }
    }
}
