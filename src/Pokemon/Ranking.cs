/*
 * Keeps sorted rank lists per rank type, along with the comparison functions used to order them.
 * Ranking<T> pairs a list with a Dirty flag that starts true and is cleared by Sort. PRank.Sort
 * reorders a ranking only while it is dirty, then writes each entry's rank. GetRankList sorts on
 * demand and returns the live list.
 */
using System;
using System.Collections.Generic;
using PokemonBackend;

namespace Pokemon
{
    public class Ranking<T>
    {
        public List<T> RankList;
        public int Type;
        public bool Dirty = true;
        public Ranking(int type)
        {
            Type = type;
            RankList = new List<T>();
        }

        public Ranking()
        {
            RankList = new List<T>();
        }

        public Ranking(int type, IEnumerable<T> rankList)
        {
            Type = type;
            RankList = new List<T>(rankList);
        }

        public void Sort(Comparison<T> sortMethod)
        {
            RankList.Sort(sortMethod);
            Dirty = false;
        }
    }
    public partial class PRank
    {
        public int SID;

        public Dictionary<RankType, Ranking<PlayerRankData>> Rankings = new Dictionary<RankType, Ranking<PlayerRankData>>();

        public void Sort(RankType type)
        {
            Ranking<PlayerRankData> ranking;
            if (Rankings.TryGetValue(type, out ranking))
            {
                if (ranking.Dirty)
                {
                    // Tower and SuperHead use their stored ranks as the order and only push
                    // duplicates down: ranks 1, 3, 3, 3 become 1, 3, 4, 5, and gaps are kept.
                    if (type == RankType.RT_TOWER || type == RankType.RT_SuperHead)
                    {
                        ranking.Sort(Comparer2);
                        for (int i = 0, cur = i + 1, limit = ranking.RankList.Count - 1; i < limit; ++i, ++cur)
                        {
                            if (ranking.RankList[cur].rank <= ranking.RankList[i].rank)
                                ranking.RankList[cur].rank = ranking.RankList[i].rank + 1;
                        }
                    }
                    else if (type == RankType.RT_GROUPPVP)
                    {
                        // Group PVP sorts by value and breaks ties by the previous rank, then
                        // renumbers the entries 1..n.
                        ranking.Sort(Comparer3);
                        for (int i = 0, limit = ranking.RankList.Count; i < limit; ++i)
                        {
                            ranking.RankList[i].rank = i + 1;
                        }
                    }
                    else
                    {
                        // Other types sort by value, highest first. List.Sort is not stable, so
                        // entries with equal values can change places between sorts before being
                        // renumbered 1..n.
                        ranking.Sort(Comparer);
                        for (int i = 0, limit = ranking.RankList.Count; i < limit; ++i)
                        {
                            ranking.RankList[i].rank = i + 1;
                        }
                    }
                }
            }
        }

        public List<PlayerRankData> GetRankList(RankType rankType)
        {
            Sort(rankType);
            // The indexer throws KeyNotFoundException when no ranking exists for the type, because
            // Sort skips missing types silently.
            return Rankings[rankType].RankList;
        }

        /// <summary>
        /// Descending by value.
        /// </summary>
        public static int Comparer(PlayerRankData o1, PlayerRankData o2)
        {
            return o2.value.CompareTo(o1.value);
        }

        /// <summary>
        /// Ascending by stored rank.
        /// </summary>
        public static int Comparer2(PlayerRankData o1, PlayerRankData o2)
        {
            return o1.rank.CompareTo(o2.rank);
        }

        public static int Comparer3(PlayerRankData o1, PlayerRankData o2)
        {
            // Higher value ranks first; equal values keep their previous rank order.
            int v = o2.value.CompareTo(o1.value);
            return v != 0 ? v : o1.rank.CompareTo(o2.rank);
        }

        /// <summary>
        /// Descending by assist count.
        /// </summary>
        public static int Comparer4(AssistInfo o1, AssistInfo o2)
        {
            int v = o2.assists.CompareTo(o1.assists);
            return v;
        }

        /// <summary>
        /// Ascending by rank.
        /// </summary>
        public static int Comparer5(PvpInfoData o1, PvpInfoData o2)
        {
            int v = o1.rank.CompareTo(o2.rank);
            return v;
        }
    }
}
