/*
 * Checks two VIP and daily perks: a player mailed VIP experience and gems buys the growth plan and
 * is left with no gems, and the share gift returns a reward mail the first time and null the
 * second time, with one item of type 12001 in the mail.
 */
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    /// <summary>VIP levels and the daily share gift.</summary>
    public partial class JobTests
    {
        const int BuyGrowthPlan = 124, GetShareGift = 203;

        [Fact]
        public void VipFivePlayerBuysTheGrowthPlan()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // Item 10 is VIP experience: 3000 reaches VIP 5; the plan costs 1000 gems.
                MailTo(client, pid, "10;3000&2;700");
                bool bought;
                client.Call(BuyGrowthPlan).Read(out bought);
                Assert.True(bought);
                Assert.Equal(0, LoginOf(client).playerInfo.gem);
            }
        }

        [Fact]
        public void DailyShareGiftIsMailedOnceADay()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                GetMailItemRet shared, again;
                // Both calls send the same argument, so the second one differs only by coming on
                // the same day.
                client.Call(GetShareGift, w => w.Write(0)).Read(out shared);
                Assert.NotNull(shared);
                client.Call(GetShareGift, w => w.Write(0)).Read(out again);
                Assert.Null(again);
                var item = Assert.Single(TakeMail(client).items);
                Assert.Equal(12001, item.type);
            }
        }
    }
}
