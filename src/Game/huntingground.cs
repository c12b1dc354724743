/*
 * Builds a fixed list of Pokémon for each hunting ground from the hunt table and its loot table.
 * LoadHunt clears the shared huntGrounds map and runs Init for every hunt row. Init shuffles the
 * ground's loot rows, then reads the pool types and counts for each difficulty level. Extract
 * appends the picked Pokémon, tagged with that level's index and weight. HuntData looks up a
 * ground by id, and AllData gathers every ground's list.
 */
using Pokemon;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Game
{
    public class HuntingGround
    {
        /// <summary>
        /// Maps a hunt id to its built ground. LoadHunt rebuilds it in full.
        /// </summary>
        public static Dictionary<int, HuntingGround> huntGrounds = new Dictionary<int, HuntingGround>();
        public static void LoadHunt()
        {
            huntGrounds.Clear();
            foreach (var t in GameTables.THuntTbl)
                Init(t);  
        }

        private static void Init(THunt t)
        {
            // Only the hunt row's first loot id is used. ShufflePro reorders tabs in place and
            // returns the same list, so Extract picks from the shuffled order.
            List<table_狩猎区掉落> tabs = GameTables.GetTHuntLoots(t.loot[0]);
            List<table_狩猎区掉落> shuffleTabs = ShufflePro(tabs);
            HuntingGround hunt = new HuntingGround();
            // Each index i is a difficulty level. A showType of "1&2" with showCount "4" takes 4
            // Pokémon from pools 1 and 2 combined. "1;2" with "3;2" takes 3 from pool 1 and 2 from
            // pool 2.
            for (int i = 0; i < t.showType.Length; i++)
            {
                if (t.showType[i].Contains("&"))
                {
                    int[] type = t.showType[i].Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Select(e => int.Parse(e)).ToArray();
                    int[] count = t.showCount[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(e => int.Parse(e)).ToArray();
                    Extract(true, tabs, type, count, t.weight, i, hunt);
                }
                else
                {
                    int[] type = t.showType[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(e => int.Parse(e)).ToArray();
                    int[] count = t.showCount[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(e => int.Parse(e)).ToArray();
                    Extract(false, tabs, type, count, t.weight, i, hunt);
                }
            }
            huntGrounds.Add(t.id, hunt);
        }

        /// <summary>
        /// arg selects combined-pool mode, which uses only count[0]. Otherwise type[j] pairs with
        /// count[j]. getDifficulty is the level index and also picks the weight.
        /// </summary>
        private static void Extract(bool arg, List<table_狩猎区掉落> tabs, int[] type, int[] count, double[] weight, int getDifficulty, HuntingGround hunt)
        {
            if (arg)
            {
                var pool = tabs.Where(e => type.Contains(e.RandomPool)).ToList();
                // Takes the first entries of the shuffled pool. The query is lazy, so the overlap
                // check and AddRange each evaluate it again.
                var extract = pool.Take(count[0])
                    .Select(e => new HuntData { pokemonId = e.PokemonID, getDifficulty = getDifficulty, weight = weight[getDifficulty] });
                var exist = hunt.datas.Where(e => extract.FirstOrDefault(f => f.pokemonId == e.pokemonId) != null).ToList();
                // If any picked Pokémon is already on the ground, the last count entries of the
                // pool are taken instead. These are added without a second overlap check.
                if (exist.Count > 0)
                    extract = pool.Skip(pool.Count - count[0])
                        .Take(count[0])
                        .Select(e => new HuntData { pokemonId = e.PokemonID, getDifficulty = getDifficulty, weight = weight[getDifficulty] }); ;
                hunt.datas.AddRange(extract);
            }
            else
            {
                for (int j = 0; j < type.Length; j++)
                {
                    var pool = tabs.Where(e => e.RandomPool == type[j]).ToList();
                    var extract = pool.Take(count[j])
                  .Select(e => new HuntData { pokemonId = e.PokemonID, getDifficulty = getDifficulty, weight = weight[getDifficulty] });
                    // The same overlap rule as the combined mode, applied to each pool type
                    // separately.
                    var exist = hunt.datas.Where(e => extract.FirstOrDefault(f => f.pokemonId == e.pokemonId) != null).ToList();
                    if (exist.Count > 0)
                        extract = pool.Skip(pool.Count - count[j])
                      .Take(count[j])
                      .Select(e => new HuntData { pokemonId = e.PokemonID, getDifficulty = getDifficulty, weight = weight[getDifficulty] });
                    hunt.datas.AddRange(extract);
                }
            }
        }

        static List<table_狩猎区掉落> ShufflePro(List<table_狩猎区掉落> tabs)
        {
            // Swaps each position with a random position anywhere in the list, using the shared
            // random source.
            for (int i = 0; i < tabs.Count; i++)
            {
                //找随机位置上的数
                int randomIndex = PokemonPlayer.rand.Next(0, tabs.Count);
                //交换两数
                var temp = tabs[i];
                tabs[i] = tabs[randomIndex];
                tabs[randomIndex] = temp;
            }
            return tabs;
        }

        /// <summary>
        /// Picked Pokémon of this ground across all levels, in the order they were added.
        /// </summary>
        List<HuntData> datas = new List<HuntData >();

        /// <summary>
        /// Throws ServiceException with code -3 for an unknown id.
        /// </summary>
        public static HuntingGround HuntData(int id)
        {
            HuntingGround hunt;
            huntGrounds.TryGetValue(id, out hunt);
            if (hunt == null)
                throw new EasyGame.ServiceException(-3,"不存在的狩猎场!");
            return hunt;
        }
        /// <summary>
        /// Returns the ground's own list rather than a copy, so changes made by callers affect the
        /// ground.
        /// </summary>
        public List<HuntData> MergeData()
        {
            return datas;
        }
        public static List<AllHuntData> AllData()
        {
            List<AllHuntData> allhunts = new List<AllHuntData>();
            foreach (var id in huntGrounds.Keys)
            {
                allhunts.Add(new AllHuntData() {id =id,hunts=HuntData(id).MergeData() });
            }
            return allhunts;
        }



    }
}
