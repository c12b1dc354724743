/*
 * Checks and looks up seven-day task reward rows grouped by sid, plus competition rows by date.
 * The check stops at the first row with invalid parsed rewards and logs its fields, while the
 * getters read from TSevendaysRewardTbls.
 */
using EasyGame;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Pokemon
{
    public static partial class GameTables
    {
        public static bool CheckTSevendaysRewardTbl(List<table_七日任务> tbl)
        {
            for (int i = 0, len = tbl.Count; i < len; ++i)
            {
                var resource = tbl[i].parsedReward;
                if (InvalidResources(resource))
                {
                    Log.Error("七日任务表:id:{0},type:{1},QuestTitle:{2},Reward:{3}", tbl[i].id, tbl[i].type, tbl[i].QuestTitle, tbl[i].Reward);
                    return false;
                }

                resource = tbl[i].parsedReward1;
                // The second reward is optional: a null parsedReward1 skips its check.
                if (resource == null) continue;
                if (InvalidResources(resource))
                {
                    Log.Error("七日任务表:id:{0},type:{1},QuestTitle:{2},Reward1:{3}", tbl[i].id, tbl[i].type, tbl[i].QuestTitle, tbl[i].Reward1);
                    return false;
                }
            }
            return true;
        }

        public static List<table_七日任务> GetTSevendaysRewardTbl(int sid)
        {
            return TSevendaysRewardTbls[sid];
        }

        public static table_七日任务 GetTSevendaysReward(int sid, int index)
        {
            // An index that is negative or at least Count returns null rather than throwing; for
            // example, index 3 on a 3-row list returns null.
            if (index < 0) return null;

            var tbl = GetTSevendaysRewardTbl(sid);
            if (index >= tbl.Count) return null;
            return tbl[index];
        }

        public static List<table_七日任务> GetTSevendaysRewardByDay(int sid, int day)
        {
            var tbl = GetTSevendaysRewardTbl(sid);
            // Matches id against day, so it returns every matching row, or an empty list.
            return (from e in tbl where e.id == day select e).ToList();
        }

        public static table_七日竞赛 GetTSevenCompetitionRewardByDay(int day)
        {
            // Returns the first row with that date, or null if none matches.
            return (from e in 七日竞赛 where e.date == day select e).FirstOrDefault();
        }
    }
}
