/*
 * Drives features that span several jobs, and often several connected players, in the order the
 * server expects: a guild before its boss, a team set or checked before a battle end, materials
 * mailed before making furniture. Where the server acts on a timer, the tests wait for it. Mail is
 * read after sleeping past one second, and the treasure pit's protection is polled every two
 * seconds for up to 90 seconds. Replies are checked against worked figures, such as boss health
 * after each member's reported damage.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    /// <summary>Guild boss and science, home, gym wheel, world treasure, throne and elf tasks.</summary>
    public partial class JobTests
    {
        /// <summary>
        /// Job numbers for this part. The names must stay distinct from those declared in the other
        /// parts of the class.
        /// </summary>
        const int OpenGuildBoss = 147, EnterGuildBoss = 148, EndGuildBoss = 149, SendGuildBossReward = 152,
            DonateGuildScience = 157, GetMyHomeInfo = 500, UpgradeHome = 501, MakeFurniture = 502, UpgradeFurniture = 503,
            FSearch = 505, SavePlaced = 506, RecycleFurniture = 510, GetGYMTurntableItems = 610, DrawGYMTurntable = 611,
            GetTreasureInfo = 730, SetTreasureTeam = 732, AttackTreasureEnd = 735, EndThroneBattle = 742,
            SetThroneTeam = 744, GetTreasureBattleStart = 754, GetTreasurePlayerInfo = 755, GetThroneRank = 761, GetElfTask = 779, GetElfTaskReward = 780;

        [Fact]
        public void GuildBossIsFoughtByTwoMembersAndRewardedAndScienceDonated()
        {
            int a, b;
            using (var founder = NewPlayer(out a))
            using (var helper = NewPlayer(out b))
            {
                GuildBaseInfo guild;
                founder.Call(CreateGuild, w => { w.Write(1); w.Write(1); w.Write("g" + a); }).Read(out guild);
                // The helper applies and the founder approves it by key. After that, both players
                // belong to one guild for the boss fight.
                helper.Call(ApplyJoinGuild, w => w.Write(guild.id));
                bool approved;
                founder.Call(ApproveJoinGuild, w => { w.Write(new Game.PlayerKey(1, b)); w.Write(true); }).Read(out approved);
                Assert.True(approved);
                // The boss costs 10 contribution; one science donation costs 1000000 gold.
                MailTo(founder, a, "7;10&1;1000000");
                // The boss is identified by the player who opened it. Both members pass this key
                // when entering and when ending the fight.
                var opener = new Game.PlayerKey(1, a);
                GuildBossInfo boss;
                // Opening boss 1 is paid from the contribution mailed above.
                founder.Call(OpenGuildBoss, w => w.Write(1)).Read(out boss);
                Assert.NotNull(boss);
                helper.Call(EnterGuildBoss, w => { w.Write(opener); w.Write(1); });
                CheckTeam(helper);
                // The helper reports 60 and 30. Both values start from 100, leaving 100-60=40 and
                // 100-30=70.
                helper.Call(EndGuildBoss, w => { w.Write(opener); w.Write(1); w.Write(new List<double> { 60, 30 }); }).Read(out boss);
                Assert.Equal(new List<double> { 40, 70 }, boss.bossHpPercent);
                CheckTeam(founder);
                // The founder's 100 each would take the values to 40-100 and 70-100. Both stop at
                // 0 instead of going negative.
                founder.Call(EndGuildBoss, w => { w.Write(opener); w.Write(1); w.Write(new List<double> { 100, 100 }); }).Read(out boss);
                Assert.Equal(new List<double> { 0, 0 }, boss.bossHpPercent);
                // The founder dealt 200 in all against the helper's 90 and is listed first.
                Assert.Equal(new[] { a, b }, boss.attackRank.Select(r => r.info.pid));
                bool rewarded;
                founder.Call(SendGuildBossReward, w => w.Write(1)).Read(out rewarded);
                Assert.True(rewarded);
                // The sleep passes the mail fetch interval, so GetMails returns the reward mail
                // sent to the helper.
                Thread.Sleep(1100);
                List<MailItem> mails;
                helper.Call(GetMails).Read(out mails);
                // The helper has exactly one mail, and that mail holds exactly one item.
                Assert.Single(Assert.Single(mails).items);
                DonateScienceRet donated;
                // This spends the mailed million gold on science 1 and raises it to level 1.
                founder.Call(DonateGuildScience, w => { w.Write(1); w.Write(1); }).Read(out donated);
                Assert.Equal(1000000, donated.price.count);
                Assert.Equal(1, donated.science.lv);
            }
        }

        [Fact]
        public void FurnitureIsMadePlacedUpgradedAndRecycledAndTheHomeSearchedAndUpgraded()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // The home opens at level 40.
                MailTo(client, pid, "8;5000000&12001;5&12101;5");
                UpMakeFurnitureRet made, spare;
                // Two pieces of furniture 40001 are made: the first is placed and upgraded, and
                // the spare is recycled.
                client.Call(MakeFurniture, w => w.Write(40001)).Read(out made);
                client.Call(MakeFurniture, w => w.Write(40001)).Read(out spare);
                bool placed;
                // Only the first piece is placed, at (2,3). The upgrade reply then reports it as
                // placed = 1.
                client.Call(SavePlaced, w => w.Write(new List<FurnitureInfoData> { new FurnitureInfoData { id = made.furniture.id, posX = 2, posY = 3 } })).Read(out placed);
                Assert.True(placed);
                UpMakeFurnitureRet upgraded;
                client.Call(UpgradeFurniture, w => w.Write(made.furniture.id)).Read(out upgraded);
                Assert.Equal(2, upgraded.furniture.level);
                Assert.Equal(1, upgraded.furniture.placed);
                // Level 2 is the top: no further upgrade, and Login still reads the placed piece.
                client.Call(UpgradeFurniture, w => w.Write(made.furniture.id)).Read(out upgraded);
                Assert.Null(upgraded);
                Assert.Equal(2, LoginOf(client).home.furnitures.Single(f => f.id == made.furniture.id).level);
                GetMailItemRet found;
                // One search yields a single item and counts once, which is why info.search reads
                // 1 at the end.
                client.Call(FSearch).Read(out found);
                Assert.Single(found.items);
                UpgradeHomeRet home;
                client.Call(UpgradeHome).Read(out home);
                Assert.Equal(2, home.level);
                UpMakeFurnitureRet recycled;
                // Recycling the spare returns a single item of type 12001, one of the mailed
                // materials.
                client.Call(RecycleFurniture, w => w.Write(spare.furniture.id)).Read(out recycled);
                Assert.Equal(12001, Assert.Single(recycled.cost).type);
                MyHomeInfo info;
                // Once the spare is recycled, the placed piece is the only furniture left in the
                // home.
                client.Call(GetMyHomeInfo).Read(out info);
                Assert.Equal(made.furniture.id, Assert.Single(info.furnitures).id);
                Assert.Equal(1, info.search);
            }
        }

        [Fact]
        public void GymWheelPaysThePrizeItDrewForItsCoins()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // One spin costs 1000 gym coins (10040); fame (11) 120, what two gym runs bring,
                // passes honour level 1 (100).
                MailTo(client, pid, "11;120&10040;1000");
                List<TurntableItem> prizes;
                // The prize list is fetched before the spin so the drawn id can be matched to one
                // entry.
                client.Call(GetGYMTurntableItems).Read(out prizes);
                DrawTurntableRet drawn;
                client.Call(DrawGYMTurntable).Read(out drawn);
                // The predicate must match exactly one prize, and the single item paid must be of
                // that prize's type.
                var prize = Assert.Single(prizes, p => p.id == drawn.id);
                Assert.Equal(prize.item.type, Assert.Single(drawn.gets.items).type);
                Assert.Equal(1000, Assert.Single(drawn.costs).count);
                DrawTurntableRet again;
                // The first spin spent all 1000 coins, so a second spin gets null.
                client.Call(DrawGYMTurntable).Read(out again);
                Assert.Null(again);
            }
        }

        [Fact]
        public void TreasureMineIsTakenAndThenTakenOverByAnAttacker()
        {
            int a, b, c;
            using (var holder = NewPlayer(out a))
            using (var attacker = NewPlayer(out b))
            using (var pending = NewPlayer(out c))
            {
                foreach (var client in new[] { holder, attacker, pending })
                {
                    LoginResult login;
                    client.Call(Login).Read(out login);
                    // Each player puts its first creature on team 1. The holder and the attacker
                    // need a team to fight the pit with.
                    client.Call(SetTreasureTeam, w => { w.Write(1); w.Write(login.pmList[0].id); w.Write(-1); });
                }
                List<AllWorldTreasure> world;
                holder.Call(GetTreasureInfo).Read(out world);
                // This is the first pit listed across all zones. All three players aim at this one
                // pit.
                int mine = world.SelectMany(z => z.treasures).First().ID;
                BattleStartRet start;
                // A third player's attack on a free pit is still open: its pit holds no player yet.
                pending.Call(GetTreasureBattleStart, w => { w.Write(1); w.Write(mine); w.Write(new Game.PlayerKey(0, 0)); }).Read(out start);
                Assert.Equal(2, start.status);
                // The third player's unfinished start does not block the holder from starting on
                // the same pit.
                holder.Call(GetTreasureBattleStart, w => { w.Write(1); w.Write(mine); w.Write(new Game.PlayerKey(0, 0)); }).Read(out start);
                Assert.Equal(2, start.status);
                TreasureEndRet end;
                holder.Call(AttackTreasureEnd, w => { w.Write(true); w.Write(false); }).Read(out end);
                Assert.Contains(end.data.treasureItems, t => t.player != null && t.player.pid == a);
                TreasurePlayer held;
                holder.Call(GetTreasurePlayerInfo).Read(out held);
                // Team 1's record names the pit it now holds.
                Assert.Equal(mine, held.team.Single(t => t.teamId == 1).treasureId);
                // A taken pit is protected (-8) until the minute tick has counted its protection down.
                var waited = Stopwatch.StartNew();
                // The loop retries every 2 s while the reply is -8 and stops after 90 s. If
                // protection is still on at that point, the assertion of 2 fails instead of
                // waiting on.
                do
                {
                    Thread.Sleep(2000);
                    // The attacker names the holder by key (1, a) as the pit's current player.
                    attacker.Call(GetTreasureBattleStart, w => { w.Write(1); w.Write(mine); w.Write(new Game.PlayerKey(1, a)); }).Read(out start);
                } while (start.status == -8 && waited.Elapsed.TotalSeconds < 90);
                Assert.Equal(2, start.status);
                attacker.Call(AttackTreasureEnd, w => { w.Write(true); w.Write(false); }).Read(out end);
                Assert.Contains(end.data.treasureItems, t => t.player != null && t.player.pid == b);
                // The pit passes whole: b appears in the list and a appears nowhere in it.
                Assert.DoesNotContain(end.data.treasureItems, t => t.player != null && t.player.pid == a);
                // The holder's own record gets the report of the attack, naming the attacker.
                holder.Call(GetTreasurePlayerInfo).Read(out held);
                // Last() is taken as the newest report. Its player is the attacker and its rival
                // is the holder.
                var report = held.reports.Last();
                Assert.Equal(b, report.player.pid);
                Assert.Equal(a, report.rival.pid);
                Thread.Sleep(1100);
                List<MailItem> mails;
                attacker.Call(GetMails).Read(out mails);
                // After the mail interval, the attacker holds one mail with a single item of type
                // 1.
                Assert.Equal(1, Assert.Single(Assert.Single(mails).items).type);
            }
        }

        [Fact]
        public void ThroneSeatIsWonAndRanked()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                LoginResult login;
                client.Call(Login).Read(out login);
                int[] team;
                client.Call(SetThroneTeam, w => { w.Write(1); w.Write(login.pmList[0].id); w.Write(-1); }).Read(out team);
                // The reply echoes the team's creature ids, which here is only the first creature.
                Assert.Equal(new[] { login.pmList[0].id }, team);
                ThroneRet throne;
                client.Call(EndThroneBattle, w => { w.Write(true); w.Write(1); w.Write(2); }).Read(out throne);
                // After the won end, index 1 of PlayerData holds this player. The rank list then
                // has a single entry reading 2.
                Assert.Equal(pid, throne.PlayerData[1].playerInfo.pid);
                List<ThronePmsTeam> ranks;
                client.Call(GetThroneRank).Read(out ranks);
                Assert.Equal(2, Assert.Single(ranks).rank);
            }
        }

        [Fact]
        public void ElfTaskTakesACreatureAndPaysItsReward()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // A second creature: the first one follows and can't be given up.
                MailTo(client, pid, "1001;1");
                LoginResult login;
                client.Call(Login).Read(out login);
                // Single() picks the one creature missing from the follow list, which is the
                // mailed 1001, because the starter follows.
                int given = login.pmList.Single(p => !login.team.follows.Contains(p.id)).id;
                List<ElfTaskRet> tasks;
                client.Call(GetElfTask).Read(out tasks);
                Assert.Contains(tasks, t => t.taskId == 1);
                GetMailItemRet reward;
                // Task 1 is paid for with the listed creature ids and returns one item of type
                // 12001.
                client.Call(GetElfTaskReward, w => { w.Write(1); w.Write(new List<int> { given }); }).Read(out reward);
                var item = Assert.Single(reward.items);
                Assert.Equal(12001, item.type);
                Assert.Equal(1, item.count);
                // A fresh Login confirms that the given creature has left the player's list.
                client.Call(Login).Read(out login);
                Assert.DoesNotContain(login.pmList, p => p.id == given);
            }
        }
    }
}
