/*
 * Pushes one player onto the mining and assist rank boards and checks that the other board types
 * still answer. Player b gets enough experience to enter the boards, digs one unmined cube, and
 * becomes a's friend. Player a then names b as assist friend and assists, so b should score
 * exactly 1 on both boards. The remaining board types are only read, and the test relies on Call
 * throwing on an error reply.
 */
using System.Linq;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    /// <summary>The rank boards GetRankList reads.</summary>
    public partial class JobTests
    {
        const int SetAssistFriend = 107, FriendAssist = 109;

        [Fact]
        public void ADiggerAFriendAssistsStandsOnTheDigAndAssistBoardsAndTheOtherBoardsAnswer()
        {
            int ann, bea;
            using (var a = NewPlayer(out ann))
            using (var b = NewPlayer(out bea))
            {
                // The boards take players from level Rankinglist (21): item 8 is player experience.
                server.Command("DataSync 1 " + bea + " 1 add&8;10000000");
                MiningInfo mine;
                b.Call(GetMiningInfo).Read(out mine);
                int index = mine.cubes.FindIndex(c => c.id == 1 && c.state == MiningState.未挖掘);
                // The cube's list index is sent as index / 10 then index % 10, so index 23 is sent
                // as 2 and 3.
                b.Call(DigMining, w => { w.Write(index / 10); w.Write(index % 10); w.Write(false); });
                a.Call(ApplyAddFriend, w => w.Write(new Game.PlayerKey(1, bea)));
                b.Call(ApointAddFriend, w => w.Write(new Game.PlayerKey(1, ann)));
                a.Call(SetAssistFriend, w => w.Write(new Game.PlayerKey(1, bea)));
                a.Call(FriendAssist);
                GetRankListRet board;
                foreach (var type in new[] { RankType.mine, RankType.assists })
                {
                    b.Call(GetRankList, w => w.Write((int)type)).Read(out board);
                    // The entry's id is compared with the PlayerKey packed into a long, and Single
                    // also requires that b appears on the board exactly once.
                    Assert.Equal(1, board.ranks.Single(r => (long)r.info.id == new Game.PlayerKey(1, bea)).value);
                }
                // Call throws on an error reply.
                foreach (var type in new[] { RankType.worldBoss, RankType.levelFight, RankType.sevendayIv, RankType.sevendayArtifact, RankType.pet })
                    b.Call(GetRankList, w => w.Write((int)type)).Read(out board);
            }
        }
    }
}
