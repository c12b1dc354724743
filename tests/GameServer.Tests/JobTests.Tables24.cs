using System.Collections.Generic;
using System.Linq;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    /// <summary>Jobs that shipped table rows stopped (issue 24): VIP levels, share gift, furniture and honour tops, star costs.</summary>
    public partial class JobTests
    {
        const int BuyGrowthPlan = 124, GetShareGift = 203, RebornPokemons = 703;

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
                client.Call(GetShareGift, w => w.Write(0)).Read(out shared);
                Assert.NotNull(shared);
                client.Call(GetShareGift, w => w.Write(0)).Read(out again);
                Assert.Null(again);
                var item = Assert.Single(TakeMail(client).items);
                Assert.Equal(12001, item.type);
            }
        }

        [Fact]
        public void PlacedFurnitureAtItsTopLevelLeavesLoginAndHomeUpgradeWorking()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                MailTo(client, pid, "8;5000000&12001;5");
                UpMakeFurnitureRet made, top;
                client.Call(MakeFurniture, w => w.Write(40001)).Read(out made);
                client.Call(SavePlaced, w => w.Write(new List<FurnitureInfoData> { new FurnitureInfoData { id = made.furniture.id, posX = 2, posY = 3 } }));
                client.Call(UpgradeFurniture, w => w.Write(made.furniture.id)).Read(out top);
                Assert.Equal(2, top.furniture.level);
                client.Call(UpgradeFurniture, w => w.Write(made.furniture.id)).Read(out top);
                Assert.Null(top);
                Assert.Equal(2, Assert.Single(LoginOf(client).home.furnitures).level);
                UpgradeHomeRet home;
                client.Call(UpgradeHome).Read(out home);
                Assert.Equal(2, home.level);
            }
        }

        [Fact]
        public void GymWheelAnswersPastTheFirstHonourLevel()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // Item 11 is gym fame: 120, what two gym runs bring, passes honour level 1 (100).
                MailTo(client, pid, "11;120&10040;1000");
                List<TurntableItem> prizes;
                client.Call(GetGYMTurntableItems).Read(out prizes);
                DrawTurntableRet drawn;
                client.Call(DrawGYMTurntable).Read(out drawn);
                Assert.Contains(prizes, p => p.id == drawn.id);
            }
        }

        [Fact]
        public void RebornStarCreatureRefundsTheCrystalsAndGoldOfItsStar()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // Star 0 to 1 costs 10 friendship crystals (6), 100 gold (1) and another creature of its kind.
                int other = MailTo(client, pid, "1001;1&6;10").pokemons.Single().id;
                int starter = LoginOf(client).pmList.First(p => p.id != other).id;
                bool raised;
                client.Call(UpgradePmStar, w => { w.Write(starter); w.Write(new List<int> { other }); }).Read(out raised);
                Assert.True(raised);
                GetMailItemRet refund;
                client.Call(RebornPokemons, w => { w.Write(starter); w.Write(0); }).Read(out refund);
                Assert.Equal(new[] { "1;100", "6;10" }, refund.items.Select(i => i.type + ";" + i.count).OrderBy(s => s));
            }
        }
    }
}
