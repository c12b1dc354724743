/*
 * Runs a player's two arenas: the Ptcg1v1 arena and the pet arena used by every other PvpType.
 * Rivals are picked or reloaded into the per-player caches _pvpMatchList and _petPvpMatchList.
 * Battle results are then recorded against those caches, and gems are charged for refreshes and
 * extra battles. Pet arena state is also copied into the server-wide PRankServer._petPvpInfos,
 * which rebuilds the shared pet ranking. GetPvPInfo fills an empty cache on first use.
 * EndPvPBattle only accepts a rival present in the current cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Pokemon.Protocol;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        /// <summary>
        /// Rebuilds the shared pet ranking, collects a candidate pool around this player's rank,
        /// shuffles it and returns up to num rivals that have loadable details and a loadable arena
        /// pet.
        /// </summary>
        public async Task<List<PvpCompetitorInfo>> RefreshPetPvPMatchList()
        {
            // num caps the rivals returned; off is only used as the divisor in the pool-size check
            // below.
            var num = 3;
            var off = 100;
            var pvpinfo = PetPvPInfo();
            // The whole shared RankList is replaced from the _petPvpInfos dictionary on every
            // call, turning each long key back into sid and pid through PlayerKey.
            PRankServer._PetPvpRanks.RankList = PRankServer._petPvpInfos.Select(e =>
            {
                var pk = new Game.PlayerKey(e.Key);
                var item = new PokemonBackend.PetPvpInfoData();
                item.sid = pk.sid;
                item.pid = pk.pid;
                item.consecutiveWin = e.Value.consecutiveWin;
                item.dailyBuyCount = e.Value.dailyBuyCount;
                item.lastChangeTime = e.Value.lastChangeTime;
                item.petId = e.Value.petId;
                item.rank = e.Value.rank;
                item.remainCount = e.Value.remainCount;
                item.score = e.Value.score;
                item.win = e.Value.win;
                return item;
            }).ToList();
            // Sorting must come before the filters below, because Take and Reverse keep entries by
            // their position in this list.
            PRankServer._PetPvpRanks.Sort(PRank.Comparer5);


            // The cache is emptied and then refilled only with rivals actually returned, so
            // EndPvPBattle can match only those.
            _petPvpMatchList.Clear();
            var pvpMatchList = _petPvpMatchList;
            // Entries without a pet (petId 0 or less) are never candidates; this side keeps the
            // first 10 entries whose rank is at least this player's rank.
            var later = PRankServer._PetPvpRanks.RankList.Where(e => e.rank >= pvpinfo.rank && e.petId > 0).Take(10);
            // The entries at or below this player's rank are reversed, so the Take below keeps
            // what were the last of them in the sorted list.
            var font = PRankServer._PetPvpRanks.RankList.Where(e => e.rank <= pvpinfo.rank && e.petId > 0).Reverse();
            var c = font.Count();
            // Integer division: 299 entries give 2, so 50 are kept; 300 entries give 3, so 100 are
            // kept.
            if (c / off > 2)
                font = font.Take(100);
            else
                font = font.Take(50);

            var data = later.Concat(font).ToList();
            // Both filters include rank equality, so this player's own entry can be in the pool
            // and is removed by sid and pid.
            data.RemoveAll(e => e.pid == Key.pid && e.sid == Key.sid);

            // Shuffling makes the loop pick a random few from the pool instead of the closest
            // ranks.
            data.Shuffle(rand);


            var ret = new List<PvpCompetitorInfo>(num);
            // Candidates whose details or pet fail to load are skipped without counting, so fewer
            // than num rivals come back if the pool runs out.
            for (int i = 0, length = data.Count; i < length; i++)
            {
                var match = data[i];
                var pk = new PlayerKey(match.sid, match.pid);
                if (pk == this.Key)
                    continue;
                var item = new PvpCompetitorInfo();
                item.player = await this.QueryPlayerDetail(pk);
                if (item.player == null)
                    continue;
                item.pvpInfo = match.ToPetPvpInfo();
                // The rival's battle line-up is replaced with a list holding only its arena pet.
                item.player.battlePms = new List<PmInfoData>();
                var pm = await GetPvpPmRival(pk, match.petId);
                if (pm == null)
                    continue;
                item.player.battlePms.Add(pm);
                // The cache keeps the rank and score seen now; EndPvPBattle later compares against
                // this stored rank.
                pvpMatchList.Add(new PlayerRankData
                {
                    info = item.player.playerInfo,
                    rank = match.rank,
                    value = match.score,
                });
                ret.Add(item);
                if (ret.Count >= num)
                    break;
            }
            return ret;
        }


        public async Task<PmInfoData> GetPvpPmRival(long key, int id)
        {
            // Thin pass-through to GetPmInfoData for the given player key and pet id.
            return await GetPmInfoData(key, id);
        }

        /// <summary>
        /// Reloads rival details for the players already cached, without choosing new rivals; the
        /// result keeps the cache's order.
        /// </summary>
        public async Task<List<PvpCompetitorInfo>> GetPvPCompetitor(PvpType type)
        {
            List<PvpCompetitorInfo> ret = new List<PvpCompetitorInfo>(_pvpMatchList.Count);
            if (type == PvpType.Ptcg1v1)
            {
                for (int i = 0, length = _pvpMatchList.Count; i < length; i++)
                {
                    var match = _pvpMatchList[i];
                    var pk = match.info.id;
                    var item = new PvpCompetitorInfo();
                    item.player = await this.QueryPlayerDetail(match.info.id);
                    // The indexer is used here, so a cached rival missing from _pvpInfos throws
                    // instead of being skipped.
                    item.pvpInfo = PRankServer._pvpInfos[(long)pk];
                    ret.Add(item);
                }
            }
            else
            {
                for (int i = 0, length = _petPvpMatchList.Count; i < length; i++)
                {
                    var match = _petPvpMatchList[i];
                    var pk = match.info.id;
                    var item = new PvpCompetitorInfo();
                    item.player = await this.QueryPlayerDetail(pk);
                    if (item.player == null)
                        continue;
                    // When the rival has no pet arena entry, pvpInfo stays null, so pm stays null
                    // and the fallback below applies.
                    PRankServer._petPvpInfos.TryGetValue(pk, out item.pvpInfo);
                    PmInfoData pm = null;
                    if (item.pvpInfo != null)
                        pm = await GetPvpPmRival(pk, item.pvpInfo.petId);
                    if (pm == null)
                    {
                        // A rival with neither an arena pet nor any battle pet is dropped from the
                        // result.
                        if (item.player.battlePms == null || item.player.battlePms.Count == 0)
                            continue;
                        pm = item.player.battlePms[0];
                    }

                    // pm is held in a local before Clear, so the fallback battlePms[0] survives
                    // and becomes the only entry.
                    item.player.battlePms.Clear();
                    item.player.battlePms.Add(pm);
                    ret.Add(item);
                    pm = null;
                }

            }
            return ret;
        }



        public async Task<List<PvpCompetitorInfo>> RefreshPvPMatchList(bool force, PvpType type)
        {
            if (!force)
            {
                // Without force the refresh costs pvpRefreshPrice gems and returns null when the
                // player cannot pay; the charge happens before rivals are picked.
                if (!CheckGem(GameTables.Constant.pvpRefreshPrice)) return null;
                SpendGem(GameTables.Constant.pvpRefreshPrice, string.Format("普通{0}刷新", type), string.Format("普通{0}刷新", type), 1, OperationType.普通竞技场刷新, MakeGet(0, 1));
            }

            RankType rank;
            PvpInfo pvpInfo;
            bool save;
            List<PvpCompetitorInfo> ret;
            if (type == PvpType.Ptcg1v1)
            {
                rank = RankType.PvPRank;
                pvpInfo = PvPInfo();
                ret = await RefreshPvPMatchList(rank);
                save = true;
            }
            else
            {
                rank = RankType.PetPvPRank;
                pvpInfo = PetPvPInfo();
                ret = await RefreshPetPvPMatchList();
                save = false;
            }
            // Both modes stamp the refresh time; only the pet info is also written back to the
            // shared dictionary.
            pvpInfo.lastChangeTime = DateTime.Now;
            if (save)
                UpdatePvPInfo(true);
            else
            {
                UpdatePetPvpInfo(true);
                PRankServer._petPvpInfos[(long)Key] = pvpInfo;
            }
            return ret;
        }


        /// <summary>
        /// Builds each arena's rival list on first call, when its cache is null, otherwise reloads
        /// the cached rivals, and reports both infos with their combined score.
        /// </summary>
        public async Task<GetPvPInfoRet> GetPvPInfo()
        {
            // The numbered LogDebugTime calls mark the steps so their timing can be compared in
            // the debug log.
            LogDebugTime(1, "pvp");
            var pvpInfo = PvPInfo();
            var petPvpInfo = PetPvPInfo();
            var ret = new GetPvPInfoRet();
            var rivals = new List<PvpCompetitorInfo>();
            var petRivals = new List<PvpCompetitorInfo>();
            LogDebugTime(2, "pvp");
            if (_pvpMatchList == null)
            {
                rivals = await RefreshPvPMatchList(RankType.PvPRank);
                pvpInfo.lastChangeTime = DateTime.Now;
                UpdatePvPInfo(true);
            }
            else
                rivals = await GetPvPCompetitor(PvpType.Ptcg1v1);
            LogDebugTime(3, "pvp");
            if (_petPvpMatchList == null)
            {
                petRivals = await RefreshPetPvPMatchList();
                petPvpInfo.lastChangeTime = DateTime.Now;
                UpdatePetPvpInfo(true);
            }
            else
                petRivals = await GetPvPCompetitor(PvpType.Pokemon2000);
            LogDebugTime(4, "pvp");
            ret.pvpInfos = new PvpInfoDatas()
            {
                petPvpInfo = petPvpInfo,
                pvpInfo = pvpInfo,
                scores = petPvpInfo.score + pvpInfo.score
            };
            ret.rivals = rivals;
            ret.petRivals = petRivals;
            return ret;
        }

        public PvpInfo EndPvPBattle(bool win, PlayerKey rivalKey, PvpType pvpType)
        {
            // Returns null when PmsUnchecked reports true; the error paths below return the info
            // unchanged, without using a battle.
            if (PmsUnchecked("EndPvPBattle"))
                return null;
            PvpInfo pvpInfo;
            List<PlayerRankData> matchList;
            bool isPVP;
            if (pvpType == PvpType.Ptcg1v1)
            {
                pvpInfo = PvPInfo();
                matchList = _pvpMatchList;
                isPVP = true;
            }
            else
            {
                pvpInfo = PetPvPInfo();
                matchList = _petPvpMatchList;
                isPVP = false;
            }
            if (pvpInfo.remainCount <= 0)
            {
                EasyGame.Log.Error("EndPvPBattle:battle count used out");
                return pvpInfo;
            }
            if (matchList == null)
            {
                EasyGame.Log.Error("EndPvPBattle:empty pvp match list");
                return pvpInfo;
            }
            var playerKey = (long)rivalKey;
            // Rivals are matched by comparing keys as long values; -1 means the rival is not in
            // the current cache.
            var matchIndex = matchList.FindIndex(m => (long)m.info.id == playerKey);
            if (matchIndex == -1)
            {
                EasyGame.Log.Error("EndPvPBattle:none pvp match item");
                return pvpInfo;
            }
            var rival = matchList[matchIndex];
            // A battle is used whether it is won or lost.
            pvpInfo.remainCount--;
            if (win)
            {
                _questProgress.wPvPWin++;
                _questProgress.dailyPvPWin++;
                pvpInfo.win++;
                pvpInfo.consecutiveWin++;
                pvpInfo.score += GameTables.Constant.pvpWinScore;
                // The ranks are swapped only when this player's rank number is greater than the
                // stored rank of the rival.
                if (pvpInfo.rank > rival.rank)
                {
                    PRankServer.SwapPvPRank((long)this.Key, rival, pvpType);
                    CheckNewTitle(TitleType.PvPRank, true);
                }
                // A beaten rival leaves the cache, so it cannot be claimed again; after a loss it
                // stays.
                matchList.RemoveAt(matchIndex);
                UpdateQuestProgress(QuestCategory.Daily, false, true);
                UpdateQuestProgress(QuestCategory.Weekly, false, true);
                UpdateQuestProgress(QuestCategory.Weekend, false, true);
                UpdateQuestProgress(true);
                if (HasActivity(Key.sid, ActivityType.七日活动))
                    UpdateSevendaysRewardProgress(SevendaysType.竞技场胜利, 1, true);
            }
            else
            {
                pvpInfo.consecutiveWin = 0;
            }
            if (isPVP)
                UpdatePvPInfo(true);
            else
                UpdatePetPvpInfo(true);
            // The caller gets a copy from ScoreSum, not the stored info.
            return ScoreSum(pvpInfo);
        }

        /// <summary>
        /// Copies every field of data except score, which is the sum of both arenas; for example
        /// PvP 120 and pet 80 give 200, whichever info is passed in.
        /// </summary>
        public PvpInfo ScoreSum(PvpInfo data)
        {
            var pvp = PvPInfo();
            var p2000 = PetPvPInfo();
            var ret = new PvpInfo
            {
                win = data.win,
                lastChangeTime = data.lastChangeTime,
                petId = data.petId,
                rank = data.rank,
                remainCount = data.remainCount,
                score = pvp.score + p2000.score,
                consecutiveWin = data.consecutiveWin,
                dailyBuyCount = data.dailyBuyCount,
            };
            return ret;
        }

        public bool BuyPvPBattleCount(PvpType type)
        {
            var pvpinfo = PvPInfo();
            var petpvpinfo = PetPvPInfo();
            // Each purchase today raises the price: with base 10, step 5 and 2 buys already made,
            // the price is 10 + 5 * 2 = 20.
            var price = GameTables.Constant.pvpCountBasePrice;
            if (type == PvpType.Ptcg1v1)
                price += GameTables.Constant.pvpCountAddPrice * pvpinfo.dailyBuyCount;
            else
                price += GameTables.Constant.pvpCountAddPrice * petpvpinfo.dailyBuyCount;
            if (!CheckGem(price)) //没有足够的砖石
                return false;
            SpendGem(price, string.Format("购买{0}次数", type), string.Format("{0}次数", type), 1, OperationType.购买普通竞技场次数, MakeGet(pvpinfo.dailyBuyCount, 1));
            // The counters are raised only after the gems are spent, so the next call already sees
            // the higher price.
            if (type == PvpType.Ptcg1v1)
            {
                pvpinfo.dailyBuyCount++;
                pvpinfo.remainCount++;
                UpdatePvPInfo(true);
            }
            else if (type == PvpType.Pokemon2000)
            {
                petpvpinfo.dailyBuyCount++;
                petpvpinfo.remainCount++;
                UpdatePetPvpInfo(true);
                PRankServer._petPvpInfos[(long)Key] = petpvpinfo;
            }
            return true;
        }

        public PvpInfo SetPetPvpPm(int id)
        {
            // The pet must belong to the player and differ from the current arena pet; otherwise
            // null is returned and nothing changes.
            PmInfo _pm = GetElfById(id);
            if (_pm == null)
            {
                EasyGame.Log.Warning($"PetPVP 不存在的宝可梦id:{id}");
                return null;
            }
            if (_petPvpInfo == null)
            {
                EasyGame.Log.Error("_petPvpInfo is null");
                return null;
            }
            if (_petPvpInfo.petId == id)
            {
                EasyGame.Log.Warning("当前的宝可梦已经上阵了!");
                return null;
            }
            var oldPetId = _petPvpInfo.petId;
            _petPvpInfo.petId = id;
            // A petId of 0 or less means the arena record was never stored, so it is created;
            // otherwise the stored record is updated.
            if (oldPetId <= 0)
                Game.VeldaTec.DataStorage.CreatePokemonPetPvPInfo(_petPvpInfo.ToTPetPvPInfoData(Key));
            else
                UpdatePetPvpInfo(true);
            // Publishing the entry lets the next RefreshPetPvPMatchList offer this player as a
            // rival now that it has a pet.
            PRankServer._petPvpInfos[(long)Key] = _petPvpInfo;
            return _petPvpInfo;
        }
    }
}
