/*
 * Each test signs in fresh players, makes purchases, draws, claims or donations, and compares the
 * replies against table values. AssertItems compares item lists as text, so both the order of the
 * items and their counts must match. The mining test waits on real time for a dig to finish. It
 * also credits a recharge by inserting an order row that the next Login picks up. Player state is
 * re-read through LoginOf after actions, to check balances and holdings.
 */
using System.Collections.Generic;
using System.Linq;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    /// <summary>Shops, gashapon and quests, mining, breeding and fragment donations.</summary>
    public partial class JobTests
    {
        /// <summary>
        /// Request ids written as the first int of each request frame.
        /// </summary>
        const int BuyVipItem = 35, Gashapon = 50, BuyItem = 86, GetQuestReward = 121,
            GetActiveReward = 122, GetSignReward = 123,
            GetMiningInfo = 250, DigMining = 252, PickMining = 253, PickAllMining = 254, StartAutoDig = 258,
            BuyMysteryShopItem = 271, Unlockgrid = 521, StartIncubation = 522, Getpm = 523, AddmatingPet = 546,
            GetPmMat = 547, GetRawEgg = 548, GetGashapon = 751, BuyPmFragment = 768, InitDonate = 795,
            DonateOther = 796;

        /// <summary>
        /// The check is order-sensitive: items (12001, 2) and (2001, 5) make "12001;2|2001;5".
        /// </summary>
        static void AssertItems(string expected, IEnumerable<Item> items)
        {
            Assert.Equal(expected, string.Join("|", items.Select(i => i.type + ";" + i.count)));
        }

        [Fact]
        public void ShopsSellAtTheirTablePrices()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // A snapshot taken before any purchase, for the balance checks at the end.
                var before = LoginOf(client).playerInfo;
                bool bought;
                client.Call(BuyItem, w => { w.Write(12001); w.Write(2); }).Read(out bought);
                Assert.True(bought);
                GetMailItemRet vip;
                client.Call(BuyVipItem, w => w.Write(0)).Read(out vip);
                AssertItems("12001;2", vip.items);
                BuyShopItemRet mystery;
                client.Call(BuyMysteryShopItem, w => w.Write(0)).Read(out mystery);
                AssertItems("1;150", mystery.costs);
                AssertItems("12001;2", mystery.gets.items);
                BuyShopItemRet fragment;
                client.Call(BuyPmFragment, w => { w.Write(1); w.Write(2001); }).Read(out fragment);
                AssertItems("2;20", fragment.costs);
                AssertItems("2001;5", fragment.gets.items);
                var after = LoginOf(client).playerInfo;
                // Gems drop by 2 × 20 for the two 12001 items, 20 for the VIP item and 20 for the
                // fragments, 80 in all. Money drops only by the mystery item's 150.
                Assert.Equal(before.gem - 2 * 20 - 20 - 20, after.gem);
                Assert.Equal(before.money - 150, after.money);
            }
        }

        [Fact]
        public void TenDrawCompletesTheDailyQuestAndSigningInPaysTheDay()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // The chest (10 active) stays shut until a daily quest worth 10 is done.
                GetMailItemRet early;
                // Active chest 1 returns null before any daily quest is done.
                client.Call(GetActiveReward, w => w.Write(1)).Read(out early);
                Assert.Null(early);
                GashaponRet ten;
                // Draw type 3 is the ten-draw: the items and creatures it yields must total 10.
                client.Call(Gashapon, w => w.Write(3)).Read(out ten);
                Assert.Equal(10, ten.items.Count + ten.pokemons.Count);
                GetMailItemRet tenReward;
                // Claims the ten-draw reward 1, which pays 12001;5.
                client.Call(GetGashapon, w => w.Write(1)).Read(out tenReward);
                AssertItems("12001;5", tenReward.items);
                GetMailItemRet quest, again, active, sign;
                client.Call(GetQuestReward, w => w.Write(101)).Read(out quest);
                AssertItems("12001;1", quest.items);
                // Claiming quest 101 a second time returns null.
                client.Call(GetQuestReward, w => w.Write(101)).Read(out again);
                Assert.Null(again);
                // With quest 101 done, active chest 1 now pays.
                client.Call(GetActiveReward, w => w.Write(1)).Read(out active);
                AssertItems("12001;1", active.items);
                // Every month's first sign-in pays 12001;1.
                client.Call(GetSignReward).Read(out sign);
                AssertItems("12001;1", sign.items);
                client.Call(GetSignReward).Read(out again);
                Assert.Null(again);
            }
        }

        [Fact]
        public void OreIsDugPickedAndAutoDugAfterARechargeRaisesTheVipLevel()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                MiningInfo mine;
                client.Call(GetMiningInfo).Read(out mine);
                // Cube positions are row * 10 + column; for example, index 23 is row 2, column 3,
                // as the calls below split it.
                int index = mine.cubes.FindIndex(c => c.id == 1 && c.state == MiningState.未挖掘);
                DigMiningRet dig;
                client.Call(DigMining, w => { w.Write(index / 10); w.Write(index % 10); w.Write(false); }).Read(out dig);
                Assert.True(dig.result);
                // TMiningCube costTime 5 s; the dig counts as done one second early.
                System.Threading.Thread.Sleep(4100);
                Item picked;
                client.Call(PickMining, w => { w.Write(index / 10); w.Write(index % 10); }).Read(out picked);
                Assert.Equal(mine.cubes[index].item.type, picked.type);
                Assert.Equal(mine.cubes[index].item.count, picked.count);
                // A bomb (13041) doesn't open the picked cube again.
                MailTo(client, pid, "13041;1");
                // The third argument true digs with the bomb. On the cube already picked, the
                // reply is null.
                client.Call(DigMining, w => { w.Write(index / 10); w.Write(index % 10); w.Write(true); }).Read(out dig);
                Assert.Null(dig);

                // A paid order (TRecharge 9: 300 gems, VIP exp 300) is credited at Login; VIP 1 may auto-dig.
                int gem = LoginOf(client).playerInfo.gem;
                // An order row with state 0 for this player, priced 3000, adding 300 gems. LoginOf
                // logs in again, which credits it.
                Game.DatabaseMysql.ExecuteSQLAsync("insert into t_player_recharge(sid,pid,orderid,goodsid,money,adddiamond,state,time) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,now());",
                    1, pid, "t" + pid, 9, 3000, 300, 0).Wait();
                Assert.Equal(gem + 300, LoginOf(client).playerInfo.gem);
                Pokemon.StartAutoDig auto;
                client.Call(StartAutoDig, w => w.Write(3)).Read(out auto);
                Assert.True(auto.result);
                // It digs the first three untouched cubes in row order (every cube here can be dug).
                var dug = Enumerable.Range(0, mine.cubes.Count).Where(i => i != index && mine.cubes[i].state == MiningState.未挖掘).Take(3).ToList();
                // Expected totals per item type, sorted so the order of the reply doesn't matter.
                // Cubes with no item are skipped.
                var expected = dug.Select(i => mine.cubes[i].item).Where(i => i != null).GroupBy(i => i.type)
                    .Select(g => g.Key + ";" + g.Sum(i => i.count)).OrderBy(s => s);
                List<Item> all;
                // Each cube position is sent as an Item holding (row, column).
                client.Call(PickAllMining, w => w.Write(dug.Select(i => new Item(i / 10, i % 10)).ToList())).Read(out all);
                Assert.Equal(expected, all.Select(i => i.type + ";" + i.count).OrderBy(s => s));
            }
        }

        [Fact]
        public void TwoCreaturesBreedAnEggThatStartsHatching()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // Friend points pay the pairing (50 each); sixteen creatures hold both genders; 400001 is a mailed egg.
                var got = MailTo(client, pid, "4;100&" + string.Concat(Enumerable.Repeat("1001;1&", 15)) + "400001;1");
                Assert.Equal(15, got.pokemons.Count);
                var login = LoginOf(client);
                // The mailed egg appears in incubations holding StarterCreature.
                var mailedEgg = Assert.Single(login.ext.incubations);
                Assert.Equal(400001, mailedEgg.type);
                Assert.Equal(StarterCreature, mailedEgg.pet);
                var male = login.pmList[0];
                // The female is the first creature whose gender differs from the first creature's.
                var female = login.pmList.First(p => p.gender != male.gender);
                PmMart mart;
                client.Call(AddmatingPet, w => w.Write(male.id)).Read(out mart);
                client.Call(AddmatingPet, w => w.Write(female.id)).Read(out mart);
                // Both pets are in the mating list, in the order they were added.
                Assert.Equal(new[] { male.id, female.id }, mart.matingPm);
                // TbreedingQuality 1 makes the roll certain for quality-1 parents.
                client.Call(GetRawEgg, w => { w.Write(male.id); w.Write(female.id); }).Read(out mart);
                Assert.Equal(1, mart.pick);
                Assert.Equal(StarterCreature, mart.id);
                Combine laid;
                client.Call(GetPmMat).Read(out laid);
                // The egg just laid is the last incubation.
                var egg = laid.incubation.Last();
                Assert.Equal(StarterCreature, egg.pet);
                bool unlocked, started;
                // Opens incubation grid 1, then starts hatching the laid egg in it.
                client.Call(Unlockgrid).Read(out unlocked);
                Assert.True(unlocked);
                client.Call(StartIncubation, w => { w.Write(1); w.Write(egg.id); }).Read(out started);
                Assert.True(started);
                // The egg hatches after the TElf hatch minutes (10 for 1001).
                PmInfoData hatched;
                // Collecting at once returns null, because the hatch time hasn't passed. Grid 0
                // still holds the egg.
                client.Call(Getpm, w => w.Write(1)).Read(out hatched);
                Assert.Null(hatched);
                Assert.Equal(egg.id, LoginOf(client).ext.incubationgrids[0].current.id);
            }
        }

        [Fact]
        public void AGuildMemberDonatesTheAskedFragment()
        {
            int asker, donor;
            using (var a = NewPlayer(out asker))
            using (var b = NewPlayer(out donor))
            {
                GuildBaseInfo guild;
                // Ann's guild name ends with her pid, so each run gets a distinct name.
                a.Call(CreateGuild, w => { w.Write(1); w.Write(1); w.Write("g" + asker); }).Read(out guild);
                bool ok;
                b.Call(ApplyJoinGuild, w => w.Write(guild.id)).Read(out ok);
                // The asker approves the donor's application, making the donor a member.
                a.Call(ApproveJoinGuild, w => { w.Write(new Game.PlayerKey(1, donor)); w.Write(true); }).Read(out ok);
                Assert.True(ok);
                // The asker asks the guild for one 2001.
                a.Call(InitDonate, w => w.Write(new Item(2001, 1))).Read(out ok);
                Assert.True(ok);
                // The donor gets three, so after donating one, two are left.
                MailTo(b, donor, "2001;3");
                GetMailItemRet reward;
                b.Call(DonateOther, w => { w.Write(new Game.PlayerKey(1, asker)); w.Write(new Item(2001, 1)); }).Read(out reward);
                // Rarity 1 pays the first DonateReward value in guild contribution (7).
                AssertItems("7;30", reward.items);
                AssertItems("2001;2", LoginOf(b).items.Where(i => i.type == 2001));
                // The asker receives the donated fragment by mail.
                AssertItems("2001;1", TakeMail(a).items);
            }
        }
    }
}
