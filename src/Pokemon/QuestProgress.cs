/*
 * QuestProgress is a plain container of int counters and two int lists, with no behaviour of its
 * own. FreshIvData keeps a reference to a PmInfo. Each time a non-null one is assigned, it copies
 * the six iv values from that PmInfo's Data into the Ivs array, so Ivs is a snapshot taken at
 * assignment time.
 */
using System.Collections.Generic;
using Game;
using EasyGame;

namespace Pokemon
{
    /// <summary>
    /// 任务进度
    /// </summary>
    public class QuestProgress
    {
        public int dailyElfUpgrade;
        public int elfUpgrade;
        public int wElfUpgrade;
        public int dailyChallengeBoss;
        public int challengeBoss;
        public int wChallengeBoss;
        public int dailyGashapon;
        public int wGashapon;
        /// <summary>
        /// Both lists start empty rather than null, so entries can be added without a null check.
        /// </summary>
        public List<int> dailyCollections = new List<int>();
        public List<int> wCollections = new List<int>();
        public int dailySpBattle;
        public int spBattle;
        public int wSpBattle;
        public int dailyPvPWin;
        public int wPvPWin;
        public int maxFight;
        public int dailyStartFight;
        public int wFight;
        public int dailyEnterHunt;
        public int enterHunt;
        public int wEnterHunt;
        public int dailyTowerLv;
        public int dailyPmStar;
        public int pmStar;
        public int wPmStar;
        public int dailyBringLv;
        public int bringLv;
        public int wBringLv;
        public int dailyBadgeLv;
        public int dailyDonateCount;
        public int donateCount;
        public int wDonateCount;
        public int dailyIvFreshCount;
        public int ivFreshCount;
        public int wIvFreshCount;
        public int towerWinCount;
        public int wTowerWinCount;
        public int dailyEvolveCount;
        public int evolveCount;
        public int wEvolveCount;
        public int dailyAdvancedCount;
        public int advancedCount;
        public int wAdvancedCount;
        public int dailyNatureFreshCount;
        public int natureFreshCount;
        public int wNatureFreshCount;
        public int dailyQuickBattleCount;
        public int quickBattleCount;
        public int wQuickBattleCount;
        public int dailyShopFreshCount;
        public int shopFreshCount;
        public int wShopFreshCount;
        public int dailyCallbackCount;
        public int callbackCount;
        public int wCallbackCount;
        public int signState;
        public int signCount;
        public int wSignCount;
        public int dLoveLv;
        public int loveLv;
        public int wLoveLv;
        public int dBaseValue;
        public int baseValue;
        public int wBaseValue;
        public int dLearnSkill;
        public int learnSkill;
        public int wLearnSkill;
        public int dEngage;
        public int engage;
        public int wEngage;
        public int eEngage;
        public int wApplyFriend;                
        public int dSubwayCount;
        public int wSubwayCount;
        public int dSubwayLv;
        public int wSubwayLv;
        public int catchPetCount;
        public int broodCount;
        public int titleCount;
        public int talentCount;
        public int followCount;
        public int composeCount;
    }

    public class FreshIvData
    {
       private PmInfo pm;
       public PmInfo Pokemon
        {
            get { return pm; }
            // The copy happens only here, so later changes to pm.Data.iv do not reach Ivs until
            // Pokemon is assigned again. Assigning null clears the reference but keeps the old Ivs
            // values.
            set
            {
                pm = value;
                if (pm != null)
                {
                    // Slot order is fixed here: 0 atk, 1 def, 2 hp, 3 spAtk, 4 spDef, 5 speed. Any
                    // code reading Ivs must use the same mapping.
                    PokemonStats s = pm.Data.iv;
                    Ivs[0] = s.atk;
                    Ivs[1] = s.def;
                    Ivs[2] = s.hp;
                    Ivs[3] = s.spAtk;
                    Ivs[4] = s.spDef;
                    Ivs[5] = s.speed;
                }
            }
        }
        
        /// <summary>
        /// Field initializers run at construction, before any property setter, so this array
        /// already exists when Pokemon is first assigned even though it is declared after the
        /// property.
        /// </summary>
        public int[] Ivs = new int[6];
    }
}
