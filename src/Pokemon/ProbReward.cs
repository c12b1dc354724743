/*
 * Builds a reward from a comma-separated prob, type and count string.
 */
namespace Pokemon
{
    using EasyGame;

    public class ProbReward
    {
        public int count;
        public int prob;
        public int type;

        public static ProbReward Parse(string str)
        {
            ProbReward reward = new ProbReward();
            // Null or empty input is only logged, so the caller gets a reward with all three
            // fields zero.
            if (string.IsNullOrEmpty(str))
            {
                Log.Error("ProbReward::Parse:null or empty str");
            }
            else
            {
                char[] separator = new char[] { ',' };
                // "30,1001,5" gives prob 30, type 1001, count 5; extra parts are ignored, fewer
                // than three throw IndexOutOfRangeException and non-numbers throw FormatException.
                string[] strArray = str.Split(separator);
                reward.prob = int.Parse(strArray[0]);
                reward.type = int.Parse(strArray[1]);
                reward.count = int.Parse(strArray[2]);
            }
            return reward;
        }
    }
}
