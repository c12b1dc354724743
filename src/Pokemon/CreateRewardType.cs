/*
 * Reward kinds numbered from 1, so zero matches no member.
 */
namespace Pokemon
{
    public enum CreateRewardType
    {

        FeedRank = 1,
        OpenCompetitionRank = 2,
        ConsumeRank = 3,
        Recharge = 4,
        Recharge28 = 5,

    }
}
