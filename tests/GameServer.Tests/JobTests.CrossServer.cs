/*
 * Tests that a cross-server group's elf contest standings and chat come back each time the group
 * is connected, and that they stay out of another group. ConnectCrossServer switches groups with
 * two server commands and then polls until CSElfContest._CrossServerElfContest refers to a
 * different object. Polling runs up to 50 times at 100 ms, about 5 s; if the contest never
 * changes, the loop just ends without failing. The test reconnects group 1 in its finally block,
 * so later tests run against it.
 */
using System;
using System.Linq;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    public partial class JobTests
    {
        /// <summary>
        /// Request id for ending a contest battle; the name is used as it stands.
        /// </summary>
        const int EndBttleElfContest = 793;

        /// <summary>Connects to cross-server group cid and waits until its contest is loaded (it loads after the command).</summary>
        void ConnectCrossServer(int cid)
        {
            // Reference comparison: the loop below waits for a new contest object, not for changed
            // contents.
            var before = Game.CSElfContest._CrossServerElfContest;
            server.Command("StopCrossServer");
            server.Command("SetCrossServer CrossServerDataStorage " + cid);
            for (int i = 0; i < 50 && Game.CSElfContest._CrossServerElfContest == before; i++)
                System.Threading.Thread.Sleep(100);
        }

        [Fact]
        public void ElfContestAndChatOfAGroupComeBackAtEachConnect()
        {
            // A group with no contest yet: the robots that TConstants names are seeded into it.
            int group = server.NewPid(), bobPid, annPid;
            server.Command("CreateRobots 1");
            ConnectCrossServer(group);
            try
            {
                using (var bob = NewPlayer(out bobPid))
                using (var ann = NewPlayer(out annPid))
                {
                    bob.Call(ApplyCrossServerElfContest);
                    CrossServerElfContestRet signUp;
                    ann.Call(ApplyCrossServerElfContest).Read(out signUp);
                    var offered = signUp.matchPlayer.Select(p => ((Game.PlayerBaseInfo)p.playerInfo).id).ToList();
                    // Ann's sign-up offers both the robot created above, key (1, -1), and Bob, who
                    // signed up first.
                    Assert.Contains(new Game.PlayerKey(1, -1), offered);
                    Assert.Contains(new Game.PlayerKey(1, bobPid), offered);
                    BattleStartRet start;
                    ann.Call(StartCrossServerElfContestBattle, w => w.Write(new Game.PlayerKey(1, bobPid))).Read(out start);
                    Assert.Equal(0, start.status);
                    // Ann reports the battle against Bob as won.
                    ann.Call(EndBttleElfContest, w => w.Write(true));
                    server.Command("DataSync 1 " + annPid + " 1 add&8;10000000");
                    // The message text carries the group id, so the checks below can tell it apart
                    // from other tests' chat.
                    ann.Call(SendMessage, w => { w.Write(1); w.Write("in group " + group); });

                    ConnectCrossServer(group);
                    ann.Call(ApplyCrossServerElfContest).Read(out signUp);
                    // After reconnecting the same group, Ann's integral is 1020 and her one win is
                    // still counted.
                    Assert.Equal(1020, signUp.integral);
                    Assert.Equal(1, signUp.winCount);
                    ConnectCrossServer(group + 1);
                    // In group + 1, Ann's cached messages lack the message sent in the first
                    // group.
                    Assert.DoesNotContain(LoginOf(ann).cachedMsgs, m => m.content == "in group " + group);
                    ConnectCrossServer(group);
                    // Back in the first group, the message is cached again.
                    Assert.Contains(LoginOf(ann).cachedMsgs, m => m.content == "in group " + group);
                }
            }
            finally
            {
                ConnectCrossServer(1);
            }
        }
    }
}
