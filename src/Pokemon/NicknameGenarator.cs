/*
 * Builds random display names from three word lists that Init fills from table_随机名新 rows. Init has
 * to run first, since Next uses those lists and the Random it creates. Surnames are dealt in
 * shuffled order without repeats until the list runs out, then reshuffled; given names are picked
 * at random and may repeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pokemon
{
    public static class NickNameGenarator
    {
        private static Random rand;
        private static int firstNameIndex;
        private static int maleIndex;
        private static int famaleIndex;
        public static List<string> FirstName;
        public static List<string> Male;
        public static List<string> Famale;
        /// <summary>
        /// 随机名称
        /// </summary>
        /// <param name="male">true为男性名,false为女性名</param>
        /// <returns></returns>
        public static string Next(bool male)
        {
            // Reshuffles once every surname has been used: with 3 surnames, calls use indexes 0, 1
            // and 2, and the fourth call reshuffles and starts again at 0.
            if (firstNameIndex >= FirstName.Count)
            {
                FirstName.Shuffle(rand);
                firstNameIndex = 0;
            }
            if (male == true)
            {
                if (FirstName.Count == 0)
                    return Famale[rand.Next(0, Famale.Count)];
                else
                    return FirstName[firstNameIndex++] + Male[rand.Next(0, Male.Count)];
            }
            else
            {
                if (FirstName.Count == 0)
                    return Famale[rand.Next(0, Famale.Count)];
                else
                    return FirstName[firstNameIndex++] + Famale[rand.Next(0, Famale.Count)];
            }
        }

        public static void Init()
        {
            // Blank cells are skipped, so each list holds only non-empty values.
            FirstName = GameTables.随机名新.Where(e => !string.IsNullOrEmpty(e.FirstName)).Select(e => e.FirstName).ToList();
            Male = GameTables.随机名新.Where(e => !string.IsNullOrEmpty(e.Male)).Select(e => e.Male).ToList();
            Famale = GameTables.随机名新.Where(e => !string.IsNullOrEmpty(e.Female)).Select(e => e.Female).ToList();
            // Seeded from the tick count, so names differ between runs.
            rand = new Random(Environment.TickCount);
            FirstName.Shuffle(rand);
            Male.Shuffle(rand);
            Famale.Shuffle(rand);
        }
    }
}
