/*
 * Each test signs in a fresh player and calls CheckTeam before every battle it ends. The replies
 * are checked against the game tables for tower floors, ranked sign-up and grading, hunting and
 * subway stations. The ranked test changes GameTables.Constant for the whole process before it
 * connects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    /// <summary>Tower, ranked PvP, hunting and battle subway, run as a client against the started server.</summary>
    public partial class JobTests
    {
        /// <summary>
        /// Request ids written as the first int of each request frame.
        /// </summary>
        const int EndTowerBattle = 52, Hunt = 85, SignUpRankPvP = 402,
            Classification = 403, StartRankPvP = 404, EndRankPvPWith = 405, EndBattleSubway = 527, OpenHunt = 738;

        [Fact]
        public void TowerFloorWonGivesItsGiftAndLeadsToTheNextFloor()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // A new player stands before floor 1: the first win enters it, the second wins it.
                BattleEndRet won = null;
                // The loop runs twice, and won keeps only the reply of the second win, the one
                // that clears floor 1.
                for (int i = 0; i < 2; i++)
                {
                    CheckTeam(client);
                    client.Call(EndTowerBattle, w => w.Write(true)).Read(out won);
                }
                // Floor 1's gift is item perID with count expElf. A levelId of 2 means the player
                // now stands before floor 2.
                var floor = GameTables.GetTower(1);
                var gift = Assert.Single(won.items);
                Assert.Equal(floor.perID, gift.type);
                Assert.Equal(floor.expElf, gift.count);
                Assert.Equal(2, won.levelId);
            }
        }

        [Fact]
        public void RankedPvPSignUpPlacementAndAWonBattleCount()
        {
            // The season runs Monday RankOpeningHours to Sunday RankClosingHours; open it all week
            // in this process so the test passes at any time.
            GameTables.Constant.RankOpeningHours = TimeSpan.Zero;
            GameTables.Constant.RankClosingHours = GameTables.Constant.RankClosingHoursReal = TimeSpan.FromDays(1);
            // InitTime is private and static, so it is invoked by reflection to recompute the
            // season from the hours just set.
            typeof(RankPvP).GetMethod("InitTime", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            int pid;
            using (var client = NewPlayer(out pid))
            {
                RankPvPMemberInfo member;
                client.Call(SignUpRankPvP).Read(out member);
                // A new sign-up starts at the initialDan of the sign-up table row for the member's
                // area.
                Assert.Equal(GameTables.GetTRankSignUpByArea(member.area).initialDan, member.dan);
                CheckTeam(client);
                // Passing false reports the placement battle as lost.
                client.Call(Classification, w => w.Write(false)).Read(out member);
                // A placement lost with no win places by the grade of 0 wins.
                Assert.Equal(GameTables.GetTRankGradCompetition(member.area, 0).CorresLv, member.honor);
                // After placement the member has RankVictoryCount as victoryCount.
                Assert.Equal(GameTables.Constant.RankVictoryCount, member.victoryCount);
                PlayerDetail rival;
                client.Call(StartRankPvP).Read(out rival);
                Assert.NotNull(rival);
                CheckTeam(client);
                // Ends the battle against the offered rival with a win. victory becomes 1 and
                // victoryCount grows by RankCountAdd.
                client.Call(EndRankPvPWith, w => { w.Write(rival.playerInfo.id); w.Write(true); }).Read(out member);
                Assert.Equal(1, member.victory);
                Assert.Equal(GameTables.Constant.RankVictoryCount + GameTables.Constant.RankCountAdd, member.victoryCount);
            }
        }

        [Fact]
        public void HuntWithAMasterBallCatchesTheWildCreature()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // The ball is mailed first, so the Hunt call below has one to throw.
                MailTo(client, pid, "13004;1");
                List<AllHuntData> grounds;
                client.Call(OpenHunt).Read(out grounds);
                // The creature of the first hunt on ground 1 is the one the Hunt call targets.
                int wild = grounds.Single(g => g.id == 1).hunts[0].pokemonId;
                bool entered;
                // Enters hunting ground 1; the reply must be true.
                client.Call(StartHunt, w => { w.Write(1); w.Write(false); }).Read(out entered);
                Assert.True(entered);
                // The master ball adds 100 to the catch rate: it always catches.
                PmInfoData caught;
                client.Call(Hunt, w => { w.Write(wild); w.Write(13004); }).Read(out caught);
                Assert.Equal(wild, caught.type);
                Assert.Equal(13004, caught.ballId);
            }
        }

        [Fact]
        public void SubwayStationEndedGivesItsRewardAndOpensTheNext()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                BattleSubwayRet ended;
                // A station can't be skipped.
                client.Call(EndBattleSubway, w => w.Write(1002)).Read(out ended);
                Assert.Null(ended);
                client.Call(EndBattleSubway, w => w.Write(1001)).Read(out ended);
                // The expected reward is parsed from station 1001's Reward string with
                // itemSeparator1.
                var reward = GameTables.战斗地铁.Single(s => s.ID == 1001).Reward.ToItem(GameTables.itemSeparator1);
                var got = Assert.Single(ended.gets.items);
                Assert.Equal(reward.type, got.type);
                Assert.Equal(reward.count, got.count);
                // The reply's info holds just the next station, 1002.
                Assert.Equal(1002, Assert.Single(ended.info).id);
            }
        }
    }
}
