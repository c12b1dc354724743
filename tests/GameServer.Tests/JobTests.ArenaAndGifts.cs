/*
 * Tests the arena and level rank lists, reloading stored ranks, the gem-spending activity's tier
 * reward and the package gift, each through a freshly signed-in client. OnServer lets a test
 * change server state, such as tables, activity lists and rank caches, on the service context. It
 * blocks the test thread until that work has finished and rethrows any failure. The gem-spending
 * test adds an activity to server 1 and removes it again in a finally block, so later tests see
 * the server's own activity list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    public partial class JobTests
    {
        /// <summary>
        /// Request ids that GameClient.Call writes as the first int of each request frame.
        /// </summary>
        const int GetPvPInfo = 72, BuyPvPBattleCount = 73, GetRankList = 111, GetDiamondSpendGif = 205, GetCreateShortcut = 757, GetMosdkGift = 769;

        /// <summary>Runs work on the server's service context, as an administrator command runs.</summary>
        void OnServer(Func<Task> work)
        {
            // The completion source carries the posted work's outcome back to the test thread,
            // which waits on its task below.
            var done = new TaskCompletionSource<bool>();
            server.Server.Context.Post(async _ =>
            {
                // SetResult runs only after the awaited work has finished, so the wait also covers
                // its async continuations. An exception faults the task instead, so Wait rethrows
                // it wrapped in an AggregateException.
                try { await work(); done.SetResult(true); }
                catch (Exception e) { done.SetException(e); }
            }, null);
            done.Task.Wait();
        }

        [Fact]
        public void RankListOfTheArenaAndOfTheLevelIsTheBoard()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                GetPvPInfoRet pvp;
                // The arena info is read first, and its rank is the value the board entry must
                // match.
                client.Call(GetPvPInfo).Read(out pvp);
                GetRankListRet arena;
                client.Call(GetRankList, w => w.Write((int)RankType.PvP)).Read(out arena);
                // The player's own entry is found by the key for server 1 and pid. Assert.Single
                // fails if the player is missing from the PvP board or listed twice.
                var self = Assert.Single(arena.ranks, r => (long)r.info.id == new Game.PlayerKey(1, pid));
                Assert.Equal(pvp.pvpInfos.pvpInfo.rank, self.rank);
                GetRankListRet level;
                client.Call(GetRankList, w => w.Write((int)RankType.levelid)).Read(out level);
                // The level board is only checked to come back non-null.
                Assert.NotNull(level.ranks);
            }
        }

        [Fact]
        public void ArenaPlacesAndRobotsStandOnTheBoardAgainAfterTheStoredRanksAreLoaded()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                GetPvPInfoRet pvp;
                client.Call(GetPvPInfo).Read(out pvp);
                // The robot this command creates is looked up below under key (1, -1).
                server.Command("CreateRobots 1");
                long key = new Game.PlayerKey(1, pid), robot = new Game.PlayerKey(1, -1);
                // What a restart does: the ranks and arena records are loaded again from storage.
                OnServer(async () =>
                {
                    // The player record is queried through DataStorage before the rank caches are
                    // emptied.
                    await Game.VeldaTec.DataStorage.QueryPlayer(key);
                    PRankServer.RankList.Clear();
                    PRankServer._pvpInfos.Clear();
                    PRankServer._petPvpInfos.Clear();
                    ((IDictionary)typeof(PRankServer).GetField("_allServersPlayerRanks", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
                    // Reloads in this order: all servers' rank lists, then the PvP infos, then the
                    // pet PvP infos.
                    await PRankServer.LoadAllServerRankLists();
                    await PRankServer.LoadPvPInfos();
                    await PRankServer.LoadPetPvPInfos();
                });
                // Server 1's PVP board after the reload. Both the arena info and the board entry
                // must show the rank read before the reload.
                var board = PRankServer.Alloc(1).Rankings[RankType.PVP].RankList;
                Assert.Equal(pvp.pvpInfos.pvpInfo.rank, PRankServer.GetPokemonPvPInfo(key).rank);
                Assert.Equal(pvp.pvpInfos.pvpInfo.rank, board.Single(r => (long)r.info.id == key).rank);
                // A robot's entry shows its name and level as a player's does.
                var shown = board.Single(r => (long)r.info.id == robot).info;
                Assert.NotNull(shown.name);
                Assert.True(shown.level > 0);
            }
        }

        [Fact]
        public void GemsSpentWhileTheGemSpendingActivityIsOpenPayItsTier()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // Using pid as the version keeps each run's activity distinct. The window opened a
                // minute ago and closes in five, so the activity is open during the test.
                var activity = new Activity { type = (int)ActivityType.钻石消费, version = pid, start = DateTime.Now.AddMinutes(-1), end = DateTime.Now.AddMinutes(5) };
                // What opening a t_activities row of the type does for server 1.
                OnServer(() =>
                {
                    // Server 1's gem-spending table gets a single tier: ID 1, price 25, reward
                    // 12001;1.
                    GameTables.SetTDiamondConTbl(1, new Dictionary<int, THuoReach> { { 1, new THuoReach(new table_钻石消费 { ID = 1, Price = 25, RewardList = "12001;1" }) } });
                    PokemonPlayer.SetServerActivities(1, PokemonPlayer.GetServerAcitives(1).Concat(new[] { activity }).ToList());
                    return Task.CompletedTask;
                });
                try
                {
                    // 10 and then 20 gems.
                    client.Call(BuyPvPBattleCount, w => w.Write(0));
                    // The two purchases spend 10 and then 20 gems, 30 in all, which reaches tier
                    // 1's price of 25.
                    client.Call(BuyPvPBattleCount, w => w.Write(0));
                    GetMailItemRet reward;
                    // Claims tier 1. The reward must be exactly one item, of type 12001.
                    client.Call(GetDiamondSpendGif, w => w.Write(1)).Read(out reward);
                    Assert.Equal(12001, Assert.Single(reward.items).type);
                }
                finally
                {
                    OnServer(() =>
                    {
                        // The activity is removed by reference, so other activities of server 1
                        // are left in place.
                        PokemonPlayer.SetServerActivities(1, PokemonPlayer.GetServerAcitives(1).Where(a => a != activity).ToList());
                        return Task.CompletedTask;
                    });
                }
            }
        }

        [Fact]
        public void MoYaGiftPaysOnceForAPackage()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                bool first, again, daily;
                // The first claim for the package is paid (true). The identical second claim below
                // must be refused (false).
                client.Call(GetMosdkGift, w => { w.Write("package"); w.Write((int)MoYaGiftBag.魔亚礼包); }).Read(out first);
                client.Call(GetMosdkGift, w => { w.Write("package"); w.Write((int)MoYaGiftBag.魔亚礼包); }).Read(out again);
                // The 玩吧 daily gift 1 is kept in the same list by type and is still paid that day.
                client.Call(GetCreateShortcut, w => w.Write(1)).Read(out daily);
                Assert.True(first);
                Assert.False(again);
                Assert.True(daily);
            }
        }
    }
}
