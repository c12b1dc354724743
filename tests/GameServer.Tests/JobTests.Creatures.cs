/*
 * Tests of idle catching, formation, creature levelling, intimacy, skills, stars and equipment,
 * each run by a fresh player. Every test opens a client with NewPlayer, often mails items or
 * creatures with MailTo, then sends requests through client.Call and reads the typed reply. The
 * shorter Call overload throws when the reply's error code is not zero, so a rejected request
 * fails the test before any assertion. Mail strings list type;count pairs joined by &, the same
 * form that the refund check renders items in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    /// <summary>Idle catching, formation, creature growth and equipment, as a new player runs them.</summary>
    public partial class JobTests
    {
        /// <summary>
        /// Request ids; Call writes each one as the first int of the request frame, ahead of the
        /// arguments.
        /// </summary>
        const int OnhookCatchPm = 3, UpgradeFormation = 9, MasterSkill = 11, UpgradePm = 21, UpgradePmLoveLv = 22, UseSkillBook = 12,
            UpgradePmStar = 38, EquipNewEquip = 721, OnCatchSuccess = 750, RebornPokemons = 703;

        [Fact]
        public void CreatureMetOnHookIsCaughtWithABall()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // One 13004 ball, which the catch request below names as the ball it uses.
                MailTo(client, pid, "13004;1");
                OnHookPmStatus pending;
                // The reply is the pending creature that the idle encounter produced for the
                // starter's kind.
                client.Call(OnhookCatchPm, w => w.Write(StarterCreature)).Read(out pending);
                Assert.Equal(StarterCreature, pending.type);
                // The master ball's number1 (100) alone makes the catch rate 100%.
                PmRefreshRet caught;
                client.Call(OnCatchSuccess, w => { w.Write(StarterCreature); w.Write(1f); w.Write(13004); }).Read(out caught);
                // Exactly one creature is added, carrying the ball it was caught with; the
                // festival list stays empty.
                var pm = Assert.Single(caught.getPm);
                Assert.Equal(StarterCreature, pm.type);
                Assert.Equal(13004, pm.ballId);
                Assert.Empty(caught.festival);
            }
        }

        [Fact]
        public void FormationIsUpgradedToItsNextLevel()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                bool upgraded;
                // The argument 1 names the formation being upgraded. The new level is checked
                // through a fresh Login, not through the reply.
                client.Call(UpgradeFormation, w => w.Write(1)).Read(out upgraded);
                Assert.True(upgraded);
                LoginResult login;
                client.Call(Login).Read(out login);
                Assert.Equal(2, login.team.formation);
                Assert.Equal(new List<int> { 2 }, login.team.levels);
            }
        }

        [Fact]
        public void CreatureLevelsUpOnlyForACountOfOneOrTen()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                int starter = LoginOf(client).pmList[0].id;
                UpgradePmRet other, one;
                // Count 2 is neither 1 nor 10, so the level stays put. The count 1 call that
                // follows raises it by one, which is why other.level equals one.level minus 1.
                client.Call(UpgradePm, w => { w.Write(starter); w.Write(2); }).Read(out other);
                client.Call(UpgradePm, w => { w.Write(starter); w.Write(1); }).Read(out one);
                Assert.Equal(one.level - 1, other.level);
                // Ten at once charge each level its own row's gold: 10 and 20 from level 1 to 3.
                int mailed = Assert.Single(MailTo(client, pid, "1001;1").pokemons).id;
                // Gold is read after the mail arrives, so only the cost of the ten-level call is
                // measured.
                int money = LoginOf(client).playerInfo.money;
                UpgradePmRet ten;
                client.Call(UpgradePm, w => { w.Write(mailed); w.Write(10); }).Read(out ten);
                Assert.Equal(3, ten.level);
                Assert.Equal(money - 30, LoginOf(client).playerInfo.money);
            }
        }

        [Fact]
        public void SkillIsMasteredAtItsIntimacyLevelWhichTheCreatureLevelCaps()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // 1001 masters 3002 at intimacy level 3; a candy (12006) gives 10, levels 1 and 2 need 100 and 200.
                MailTo(client, pid, "12006;40&1;5000");
                int starter = LoginOf(client).pmList[0].id;
                UpgradePmRet up;
                client.Call(UpgradePm, w => { w.Write(starter); w.Write(1); }).Read(out up);
                UpgradePmLoveLvRet love;
                // 30 candies give 300 points, and the reply reports intimacy level 2. That is one
                // short of the level 3 that 3002 needs, so the first MasterSkill is refused.
                client.Call(UpgradePmLoveLv, w => { w.Write(starter); w.Write(new List<Item> { new Item(12006, 30) }); }).Read(out love);
                Assert.Equal(2, love.level);
                bool mastered;
                client.Call(MasterSkill, w => { w.Write(starter); w.Write(1); w.Write(3002); }).Read(out mastered);
                Assert.False(mastered);
                client.Call(UpgradePm, w => { w.Write(starter); w.Write(1); }).Read(out up);
                // After one more creature level, the last 10 candies add 100 points and reach
                // level 3, and the same MasterSkill call now succeeds.
                client.Call(UpgradePmLoveLv, w => { w.Write(starter); w.Write(new List<Item> { new Item(12006, 10) }); }).Read(out love);
                Assert.Equal(3, love.level);
                client.Call(MasterSkill, w => { w.Write(starter); w.Write(1); w.Write(3002); }).Read(out mastered);
                Assert.True(mastered);
            }
        }

        [Fact]
        public void SkillBookTeachesItsSkillOnlyToACreatureThatCanLearnIt()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // Book 800001 teaches 3002, which the starter 1001 learns; for a while its row lists 3001 alone.
                MailTo(client, pid, "800001;1");
                int starter = LoginOf(client).pmList[0].id;
                var row = GameTables.GetPmClassData(StarterCreature);
                var learnable = row.parsedLearnSkill;
                bool learned;
                // The row comes from the shared GameTables, and the test changes it through
                // OnServer. The finally block restores the original list even when the assertion
                // fails, so other tests and the second call see the real row.
                OnServer(() => { row.parsedLearnSkill = new List<int> { 3001 }; return Task.CompletedTask; });
                try
                {
                    client.Call(UseSkillBook, w => { w.Write(starter); w.Write(1); w.Write(800001); }).Read(out learned);
                    Assert.False(learned);
                }
                finally
                {
                    OnServer(() => { row.parsedLearnSkill = learnable; return Task.CompletedTask; });
                }
                // With 3002 back in the learnable list, the same book is accepted.
                client.Call(UseSkillBook, w => { w.Write(starter); w.Write(1); w.Write(800001); }).Read(out learned);
                Assert.True(learned);
            }
        }

        [Fact]
        public void CreatureStarIsRaisedByUsingUpAnotherOfItsKind()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // This mail brings a second 1001 creature and 10 of item 6. The new creature's id
                // is taken from the mail result, and the starter is the other creature in the
                // login list.
                int other = Assert.Single(MailTo(client, pid, "1001;1&6;10").pokemons).id;
                LoginResult before;
                client.Call(Login).Read(out before);
                int starter = before.pmList.First(p => p.id != other).id;
                bool raised;
                client.Call(UpgradePmStar, w => { w.Write(starter); w.Write(new List<int> { other }); }).Read(out raised);
                Assert.True(raised);
                LoginResult after;
                client.Call(Login).Read(out after);
                // The consumed creature is gone, leaving the starter alone at star 1.
                Assert.Equal(1, Assert.Single(after.pmList).star);
                // Reborn, it refunds the star's cost: 10 friendship crystals (6) and 100 gold (1).
                GetMailItemRet refund;
                client.Call(RebornPokemons, w => { w.Write(starter); w.Write(0); }).Read(out refund);
                // Refund items are compared as sorted type;count strings, so their order in the
                // reply does not matter.
                Assert.Equal(new[] { "1;100", "6;10" }, refund.items.Select(i => i.type + ";" + i.count).OrderBy(s => s));
            }
        }

        [Fact]
        public void MailedCarriedItemIsEquippedOnACreature()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                var equip = Assert.Single(MailTo(client, pid, "700001;1").newEquips);
                LoginResult login;
                client.Call(Login).Read(out login);
                int starter = login.pmList[0].id;
                int returned;
                // The reply echoes the equipped item's id.
                client.Call(EquipNewEquip, w => { w.Write(starter); w.Write(equip.id); }).Read(out returned);
                Assert.Equal(equip.id, returned);
                client.Call(Login).Read(out login);
                // Login lists only the carried items in the bag; an equipped one comes with its creature.
                Assert.DoesNotContain(login.newEquips, e => e.id == equip.id);
                var carried = login.pmList[0].newEquip[0];
                Assert.Equal(equip.id, carried.id);
                Assert.Equal(starter, carried.pet);
            }
        }
    }
}
