/*
 * Gives every JobTests part one started server, shared through the ServerFixture of the "server"
 * collection, along with the helpers those parts rely on. Players are made fresh per test, with a
 * new pid from the fixture and a role on server 1. Items reach them through the SendMail command
 * followed by a timed mail fetch, and the team is checked just before a battle end. Tests in this
 * part cover start-up, chat masking, roles and sign-in, bans, mail, the shop and guild leadership.
 * Background writes, such as ban rows, are polled until they show or five seconds pass.
 */
using System.Collections.Generic;
using System.Linq;
using EasyGame;
using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    /// <summary>The jobs a client and an administrator run against the started server.</summary>
    [Collection("server")]
    public partial class JobTests
    {
        /// <summary>
        /// Job numbers used by every part of the class.
        /// </summary>
        const int Login = 1, CreateRole = 2, GetMails = 17, GetMailItems = 19, SendMessage = 20, EndEngageWith = 59,
            RefreshShop = 80, BuyShopItem = 81, StartHunt = 84, CreateGuild = 130, ApplyJoinGuild = 132,
            ApproveJoinGuild = 133, QuitGuild = 134, GetGuildList = 144, CheckBattlePms = 300;
        /// <summary>
        /// The creature type each new role starts with. CreateRole takes it as its last argument.
        /// </summary>
        const int StarterCreature = 1001;

        /// <summary>
        /// xUnit injects this fixture for the "server" collection. Its port, pid source, logs and
        /// command line are shared by all the tests.
        /// </summary>
        readonly ServerFixture server;

        public JobTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Signs in with a fresh pid on server 1 and creates a role named "p"+pid with the starter
        /// creature. SignIn must be 0, or the test fails here. The open client is returned, and the
        /// caller disposes of it.
        /// </summary>
        GameClient NewPlayer(out int pid)
        {
            // The pid serves both as the client's account id and as the player half of the key.
            int id = pid = server.NewPid();
            var client = new GameClient(server.Port, id, new Game.PlayerKey(1, id));
            Assert.Equal(0, client.SignIn);
            client.Call(CreateRole, w => { w.Write("p" + id); w.Write(1); w.Write(StarterCreature); });
            return client;
        }

        LoginResult LoginOf(GameClient client)
        {
            LoginResult login;
            // Login is sent again on every call, so callers see the server's state at that moment.
            client.Call(Login).Read(out login);
            return login;
        }

        /// <summary>Sends items by the SendMail command and takes them out of the mail.</summary>
        GetMailItemRet MailTo(GameClient client, int pid, string items)
        {
            // Items are type;count pairs joined by &, and sid 1 matches NewPlayer. For example,
            // "12001;2" gives two of item 12001.
            server.Command("SendMail 1 " + pid + " " + items);
            return TakeMail(client);
        }

        /// <summary>Takes the items of the player's mails (fetched at most once a MailUpdateInterval, 1 s in the shipped constants).</summary>
        GetMailItemRet TakeMail(GameClient client)
        {
            // Sleeping 1.1 s puts GetMails past one fetch interval so it loads the new mail.
            // GetMailItems then takes what was loaded.
            System.Threading.Thread.Sleep(1100);
            client.Call(GetMails);
            GetMailItemRet got;
            client.Call(GetMailItems).Read(out got);
            return got;
        }

        /// <summary>The battle results that check the team take it as checked right before.</summary>
        void CheckTeam(GameClient client)
        {
            bool passed;
            // Sends the creature list from a fresh Login with empty stats and requires the check
            // to pass.
            client.Call(CheckBattlePms, w => { w.Write(LoginOf(client).pmList); w.Write(new PokemonStats()); }).Read(out passed);
            Assert.True(passed);
        }

        /// <summary>The player's t_player_ban rows, once there are count of them: the commands write them in the background.</summary>
        static List<int> StoredBanTypes(int pid, int count)
        {
            // Polls every 100 ms until count rows appear or five seconds pass, then returns the
            // last read. A count that never arrives fails the caller's comparison instead of
            // hanging the test.
            var waited = System.Diagnostics.Stopwatch.StartNew();
            while (true)
            {
                // Rows are sorted by banType so callers can compare them with an ordered array
                // such as {1, 2}.
                var types = Game.DatabaseMysql.QueryValuesAsync<int>("select banType from t_player_ban where sid=1 and pid=@p0 order by banType;", pid).Result;
                if (types.Count == count || waited.Elapsed.TotalSeconds > 5) return types;
                System.Threading.Thread.Sleep(100);
            }
        }

        [Fact]
        public void StartUpEndsBeforeListeningAndConnectsBothStoragesWithoutError()
        {
            // Logged() is the log so far. "Listening" shows that start-up completed.
            Assert.Contains("Listening", server.Logged());
            Assert.DoesNotContain("[Error]", server.StartLog);
            // StartLog is what the start logged before it listened: SetServerImpl ends by the status.
            Assert.Contains("status Busy", server.StartLog);
            Assert.NotNull(Game.VeldaTec.DataStorage);
            Assert.NotNull(Game.VeldaTec.CrossServerDataStorage);
        }

        [Fact]
        public void ChatWithAListedWordArrivesMasked()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // Chat opens at level Chatbox (21): item 8 is player experience.
                server.Command("DataSync 1 " + pid + " 1 add&8;10000000");
                // Having the pid in the text keeps this message apart from cached messages left by
                // other tests.
                client.Call(SendMessage, w => { w.Write(1); w.Write("hi " + pid + " Fuck"); });
                // The listed four-letter word comes back as four asterisks, one per letter.
                Assert.Contains(LoginOf(client).cachedMsgs, m => m.content == "hi " + pid + " ****");
            }
        }

        [Fact]
        public void CreateRoleThenLoginReturnsThePlayerWithItsCreatureAndTeam()
        {
            int pid = server.NewPid();
            // The client is built by hand instead of through NewPlayer, so the CreateRole reply
            // can be read and compared.
            using (var client = new GameClient(server.Port, pid, new Game.PlayerKey(1, pid)))
            {
                LoginResult created;
                client.Call(CreateRole, w => { w.Write("p" + pid); w.Write(1); w.Write(StarterCreature); }).Read(out created);
                LoginResult login;
                client.Call(Login).Read(out login);
                Assert.Equal("p" + pid, login.playerInfo.name);
                var creature = Assert.Single(login.pmList);
                Assert.Equal(StarterCreature, creature.type);
                // The starter creature is on the follow list right after creation.
                Assert.Contains(creature.id, login.team.follows);
                Assert.Equal(created.playerInfo.id, login.playerInfo.id);
            }
        }

        [Fact]
        public void SignInOnAServerThisServiceDoesNotHostIsRefused()
        {
            // Server 99 is not hosted here, so SignIn is -1.
            using (var client = new GameClient(server.Port, 7, new Game.PlayerKey(99, 7)))
                Assert.Equal(-1, client.SignIn);
        }

        [Fact]
        public void CreateRoleOnARoleThatExistsKeepsTheFirstOne()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                LoginResult again;
                // A second CreateRole under a new name returns the existing role, with the same
                // name and one creature.
                client.Call(CreateRole, w => { w.Write("other" + pid); w.Write(1); w.Write(StarterCreature); }).Read(out again);
                Assert.Equal("p" + pid, again.playerInfo.name);
                Assert.Single(again.pmList);
            }
        }

        [Fact]
        public void BanCommandShowsOnLoginUntilReleased()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // Login reports the ban as banType 2 with the reason given to the command.
                server.Command("Ban 1 " + pid + " cheating");
                LoginResult banned;
                client.Call(Login).Read(out banned);
                Assert.Equal(2, banned.banType);
                Assert.Equal("cheating", banned.banReason);
                // Lifting a mute keeps the ban's stored row, from which the ban list is reloaded.
                server.Command("Mute 1 " + pid + " 1 spam");
                // The mute adds a row of type 1 beside the ban's row of type 2. The rows are
                // written in the background, so the check waits for both.
                Assert.Equal(new[] { 1, 2 }, StoredBanTypes(pid, 2));
                server.Command("ReleaseMute 1 " + pid);
                Assert.Equal(new[] { 2 }, StoredBanTypes(pid, 1));
                server.Command("ReleaseBan 1 " + pid);
                LoginResult released;
                client.Call(Login).Read(out released);
                // After ReleaseBan, Login reports banType 0.
                Assert.Equal(0, released.banType);
            }
        }

        [Fact]
        public void MailSentByTheSendMailCommandReachesGetMails()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                // Plain SendMail is used instead of MailTo, so the mail is read here without being
                // taken.
                server.Command("SendMail 1 " + pid + " 12001;2");
                // GetMails fetches at most once a MailUpdateInterval (1 s in the shipped constants).
                System.Threading.Thread.Sleep(1100);
                List<MailItem> mails;
                client.Call(GetMails).Read(out mails);
                var item = Assert.Single(Assert.Single(mails).items);
                Assert.Equal(12001, item.type);
                Assert.Equal(2, item.count);
            }
        }

        [Fact]
        public void ShopIsRefreshedAndItsGoodBought()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                ShopInfo shop;
                client.Call(RefreshShop, w => w.Write(1)).Read(out shop);
                Assert.NotEmpty(shop.items);
                BuyShopItemResult bought;
                // The third value written is the count. The call below sends 0 in that place.
                client.Call(BuyShopItem, w => { w.Write(1); w.Write(1); w.Write(1); }).Read(out bought);
                Assert.NotEmpty(bought.costs);
                // A count outside 1..5000 buys nothing.
                BuyShopItemResult refused;
                client.Call(BuyShopItem, w => { w.Write(1); w.Write(1); w.Write(0); }).Read(out refused);
                // A count of 0 is below 1, so the reply is null.
                Assert.Null(refused);
            }
        }

        [Fact]
        public void GuildIsCreatedListedAndQuit()
        {
            int pid;
            using (var client = NewPlayer(out pid))
            {
                GuildBaseInfo guild;
                client.Call(CreateGuild, w => { w.Write(1); w.Write(1); w.Write("g" + pid); }).Read(out guild);
                List<GuildBaseInfo> guilds;
                client.Call(GetGuildList).Read(out guilds);
                Assert.Contains(guilds, g => g.id == guild.id);
                // The leader leaves a member behind, who leads on under their own name.
                int member;
                using (var other = NewPlayer(out member))
                {
                    // The member is applied and approved before the leader quits, so the guild
                    // still has someone left to lead it.
                    other.Call(ApplyJoinGuild, w => w.Write(guild.id));
                    client.Call(ApproveJoinGuild, w => { w.Write(new Game.PlayerKey(1, member)); w.Write(true); });
                    client.Call(QuitGuild);
                    GuildBaseInfo led;
                    other.Call(GetGuildBaseInfo).Read(out led);
                    // The new chairman name is the member's role name, "p"+member, as NewPlayer
                    // set it.
                    Assert.Equal("p" + member, led.chairmanName);
                }
            }
        }
    }
}
