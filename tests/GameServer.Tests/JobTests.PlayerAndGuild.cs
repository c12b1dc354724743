/*
 * Runs player jobs against the live server: each test makes fresh players through NewPlayer, tops
 * them up with MailTo where a cost must be paid, then calls numbered jobs through GameClient.Call
 * and reads typed replies back. Costs are checked by reading Login before and after a job and
 * subtracting a constant from GameTables. Refused calls are placed so that a single charge proves
 * they took nothing. The restore test drives the PlayersRestore command through server.Command and
 * compares what Login shows against an earlier snapshot.
 */
using System;
using System.Linq;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    /// <summary>Renaming, tower attempts, plunder at the cap, the elf contest sign-up, a guild founder and the restore command.</summary>
    public partial class JobTests
    {
        /// <summary>
        /// Job numbers written by Call. All parts of the partial class share one set of constant
        /// names, so a new name here must not repeat one declared in the other parts.
        /// </summary>
        const int SignEnemy = 210, Plunder = 212, BuyTowerBattleCount = 68, GetGuildBaseInfo = 135, SetNotice = 142,
            Rename = 702, ApplyCrossServerElfContest = 790, StartCrossServerElfContestBattle = 791;

        [Fact]
        public void RenameTakesAValidNameForGemsAndRefusesAnEmojiName()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // Gems are read only after this mail arrives, so the mailed amount does not enter
                // the expected difference below.
                MailTo(client, pid, "2;1000");
                int gem = LoginOf(client).playerInfo.gem;
                bool renamed;
                // The emoji name is refused without a charge. The final assertion allows for
                // exactly one PlayerNameChangeDia, which also covers the other refusal.
                client.Call(Rename, w => w.Write("e\U0001F600" + pid)).Read(out renamed);
                Assert.False(renamed);
                int other;
                // The second player is made and disposed of at once. NewPlayer gave it the name
                // "p"+other, so the rename to that taken name must fail.
                using (NewPlayer(out other)) { }
                client.Call(Rename, w => w.Write("p" + other)).Read(out renamed);
                Assert.False(renamed);
                // Putting the pid into the name keeps it unique among all the tests sharing one
                // server.
                client.Call(Rename, w => w.Write("r" + pid)).Read(out renamed);
                Assert.True(renamed);
                var login = LoginOf(client);
                Assert.Equal("r" + pid, login.playerInfo.name);
                Assert.Equal(gem - GameTables.Constant.PlayerNameChangeDia, login.playerInfo.gem);
            }
        }

        [Fact]
        public void TowerAttemptIsBoughtWithGems()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                int gem = LoginOf(client).playerInfo.gem;
                bool bought;
                // The reply is read from the first purchase only, so the expected cost is the base
                // price towerCountBasePrice.
                client.Call(BuyTowerBattleCount).Read(out bought);
                Assert.True(bought);
                Assert.Equal(gem - GameTables.Constant.towerCountBasePrice, LoginOf(client).playerInfo.gem);
            }
        }

        [Fact]
        public void PlunderAtTheCapTakesNoGoldFromTheVictim()
        {
            int victimPid, pid;
            int money;
            // The victim logs in once to record its gold and then disconnects, so the plunders
            // below run against an offline player.
            using (var victim = NewPlayer(out victimPid))
                money = LoginOf(victim).playerInfo.money;
            // Server 1 is the same sid that NewPlayer signs players in with.
            var rival = new Game.PlayerKey(1, victimPid);
            using (var client = NewPlayer(out pid))
            {
                client.Call(SignEnemy, w => w.Write(rival));
                // The replies are not read. The loop only brings the plunder count up to
                // MeetPVPRobCount before the battle ends.
                for (int i = 0; i < GameTables.Constant.MeetPVPRobCount; i++)
                    client.Call(Plunder, w => w.Write(rival));
                // EndEngageWith checks the team, so CheckTeam must run immediately before it.
                CheckTeam(client);
                BattleEndRet end;
                client.Call(EndEngageWith, w => { w.Write(true); w.Write(rival); }).Read(out end);
                Assert.NotNull(end);
            }
            // The test reconnects with the victim's own pid and key to read its gold afterwards.
            // It must equal the amount read before the plunders.
            using (var victim = new GameClient(server.Port, victimPid, rival))
                Assert.Equal(money, LoginOf(victim).playerInfo.money);
        }

        [Fact]
        public void FirstContestSignUpReturnsItsCountAndScoreAndTheEntrantsCanBeMatched()
        {
            int first, second;
            using (var a = NewPlayer(out first))
            using (var b = NewPlayer(out second))
            {
                CrossServerElfContestRet signUp;
                a.Call(ApplyCrossServerElfContest).Read(out signUp);
                // The first entrant's reply carries the configured count and score from
                // GameTables.
                Assert.Equal(GameTables.Constant.CrossServerElfContestCount, signUp.count);
                Assert.Equal(GameTables.Constant.CrossServerElfContestSocre, signUp.integral);
                // The first sign-up's match list is the one a battle is started from.
                b.Call(ApplyCrossServerElfContest).Read(out signUp);
                // First() throws on an empty match list, which would fail the test. The player
                // info is cast to PlayerBaseInfo to reach its id.
                var rival = (Game.PlayerBaseInfo)signUp.matchPlayer.First().playerInfo;
                BattleStartRet start;
                b.Call(StartCrossServerElfContestBattle, w => w.Write(rival.id)).Read(out start);
                Assert.Equal(0, start.status);
            }
        }

        [Fact]
        public void GuildFounderActsOnTheGuildAtOnceAndCannotFoundASecond()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                int gem = LoginOf(client).playerInfo.gem;
                GuildBaseInfo guild, mine, second;
                // The name ends in the pid, which keeps each founded guild distinct on the shared
                // server.
                client.Call(CreateGuild, w => { w.Write(1); w.Write(1); w.Write("f" + pid); }).Read(out guild);
                // The reply is not read. GetGuildBaseInfo below shows whether the founder's notice
                // took effect.
                client.Call(SetNotice, w => w.Write("n" + pid));
                client.Call(GetGuildBaseInfo).Read(out mine);
                Assert.Equal(guild.id, mine.id);
                Assert.Equal("n" + pid, mine.notice);
                // A player who already heads a guild gets null from a second CreateGuild.
                client.Call(CreateGuild, w => { w.Write(1); w.Write(1); w.Write("s" + pid); }).Read(out second);
                Assert.Null(second);
                // Only one guildCreatePrice is taken, so the refused second founding cost nothing.
                Assert.Equal(gem - GameTables.Constant.guildCreatePrice, LoginOf(client).playerInfo.gem);
            }
        }

        [Fact]
        public void RestoreOfItemsOnlyLeavesInfoAndArenaRank()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // This snapshot is taken before any change. The item restore must bring item
                // 12001's count and the arena rank back to it.
                var before = LoginOf(client);
                MailTo(client, pid, "12001;2");
                client.Call(BuyTowerBattleCount);
                // Gems are read after the tower purchase has spent some. Equal gems afterwards
                // therefore show that the item restore left gems alone.
                int gem = LoginOf(client).playerInfo.gem;
                // The & joins date and time, so neither timestamp contains a space. The command
                // line is split on spaces.
                const string format = "yyyy-MM-dd&HH:mm:ss";
                // Player 0 has no restore point: the next one is still restored.
                server.Command(string.Format("PlayersRestore 1;0|1;{0} 1 {1}|{2} JobTests", pid,
                    DateTime.Now.AddDays(1).ToString(format), DateTime.Now.AddDays(-1).ToString(format)));
                // A fresh Login on the still-connected client reads the state after the command.
                var after = LoginOf(client);
                Assert.Equal(before.items.Single(i => i.type == 12001).count, after.items.Single(i => i.type == 12001).count);
                Assert.Equal(gem, after.playerInfo.gem);
                Assert.Equal(before.pvpData.pvpInfo.rank, after.pvpData.pvpInfo.rank);
                // Restoring the creatures brings back the arena record, for the online player too.
                client.Call(BuyPvPBattleCount, w => w.Write(0));
                server.Command(string.Format("PlayersRestore 1;{0} 2 {1}|{2} JobTestsPms", pid,
                    DateTime.Now.AddDays(1).ToString(format), DateTime.Now.AddDays(-1).ToString(format)));
                GetPvPInfoRet pvp;
                client.Call(GetPvPInfo).Read(out pvp);
                Assert.Equal(before.pvpData.pvpInfo.remainCount, pvp.pvpInfos.pvpInfo.remainCount);
            }
        }
    }
}
