using System.Collections.Generic;
using System.Linq;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    /// <summary>Friend recommendations and ignoring, plunder and the Recharge command.</summary>
    public partial class JobTests
    {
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
                a.Call(EndEngageWith, w => { w.Write(true); w.Write(new Game.PlayerKey(1, bob)); });
                LoginResult victim = null;
                for (int i = 0; i < 50 && (victim == null || victim.playerInfo.money == 1000); ++i, System.Threading.Thread.Sleep(100))
                    b.Call(Login).Read(out victim);
                Assert.Equal(0, victim.playerInfo.money);
            }
        }

        [Fact]
        public void RechargeCommandForAnOnlinePlayerCreditsTheRechargeRow()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                server.Command("Recharge 1 " + pid + " 600 60 1");
                LoginResult login;
                client.Call(Login).Read(out login);
                Assert.Equal(600, login.playerInfo.recharge);
            }
        }
    }
}
