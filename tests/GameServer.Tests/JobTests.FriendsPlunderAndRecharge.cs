/*
 * Tests friend recommendations, an ignored friend application, plunder and the Recharge command,
 * each with freshly signed-in players. The plunder test polls the victim's Login until the
 * victim's money changes or 50 tries pass. The recharge test sends two commands and checks that
 * their sums reach the player's recharge, VIP exp and gems.
 */
using System.Collections.Generic;
using System.Linq;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    /// <summary>Friend recommendations and ignoring, plunder and the Recharge command.</summary>
    public partial class JobTests
    {
        /// <summary>
        /// Request ids written as the first int of each request frame.
        /// </summary>
        const int GetCommendFriends = 98, ApplyAddFriend = 101, IgnoreFriendNotice = 102, ApointAddFriend = 103;

        [Fact]
        public void FriendsAreRecommendedAndAnIgnoredApplicationCannotBeAccepted()
        {
            int ann, cid;
            using (var a = NewPlayer(out ann))
            using (var c = NewPlayer(out cid))
            {
                List<PlayerInfo> commends;
                a.Call(GetCommendFriends).Read(out commends);
                Assert.NotEmpty(commends);
                a.Call(ApplyAddFriend, w => w.Write(new Game.PlayerKey(1, cid)));
                // The second player ignores Ann's notice before trying to accept her. Accepting
                // then returns null.
                c.Call(IgnoreFriendNotice, w => w.Write(new Game.PlayerKey(1, ann)));
                FriendInfo friend;
                c.Call(ApointAddFriend, w => w.Write(new Game.PlayerKey(1, ann))).Read(out friend);
                Assert.Null(friend);
            }
        }

        [Fact]
        public void PlunderTakesAtMostWhatTheVictimHas()
        {
            int ann, bob;
            using (var a = NewPlayer(out ann))
            using (var b = NewPlayer(out bob))
            {
                CheckTeam(a);
                // Ann ends an engagement against Bob with a win, which plunders him.
                a.Call(EndEngageWith, w => { w.Write(true); w.Write(new Game.PlayerKey(1, bob)); });
                LoginResult victim = null;
                // Polls Bob's Login every 100 ms, up to 50 times, until his money is no longer the
                // 1000 it is compared against.
                for (int i = 0; i < 50 && (victim == null || victim.playerInfo.money == 1000); ++i, System.Threading.Thread.Sleep(100))
                    b.Call(Login).Read(out victim);
                // Bob's money ends at 0 rather than going negative.
                Assert.Equal(0, victim.playerInfo.money);
            }
        }

        [Fact]
        public void RechargeCommandForAnOnlinePlayerCreditsTheRechargeRow()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                int gem = LoginOf(client).playerInfo.gem;
                // The orders' goods is TRecharge 9, whose price is the money; order ids are no goods.
                server.Command("Recharge 1 " + pid + " 3000 300 9001");
                server.Command("Recharge 1 " + pid + " 3000 300 9002");
                var login = LoginOf(client);
                // The two recharges add up: 6000 recharge, 600 VIP exp and 600 more gems.
                Assert.Equal(6000, login.playerInfo.recharge);
                Assert.Equal(600, login.playerInfo.vipExp);
                Assert.Equal(gem + 600, login.playerInfo.gem);
            }
        }
    }
}
