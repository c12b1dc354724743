/*
 * Hooks two catches of the same creature, then collects all pending catches in one call and checks
 * that each returned creature keeps the hp and attack IVs it was hooked with, in hooking order.
 */
using System.Linq;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    public partial class JobTests
    {
        const int GetAllCatchPm = 762;

        [Fact]
        public void OneKeyCatchKeepsEachPendingCreaturesOwnIv()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                OnHookPmStatus first, second;
                client.Call(OnhookCatchPm, w => w.Write(StarterCreature)).Read(out first);
                client.Call(OnhookCatchPm, w => w.Write(StarterCreature)).Read(out second);
                PmRefreshRet caught;
                client.Call(GetAllCatchPm).Read(out caught);
                // Both hooks use the same creature, so only the state kept for each catch can tell
                // the two results apart.
                Assert.Equal(new[] { first.iv.hp, second.iv.hp }, caught.getPm.Select(p => p.iv.hp));
                Assert.Equal(new[] { first.iv.atk, second.iv.atk }, caught.getPm.Select(p => p.iv.atk));
            }
        }
    }
}
