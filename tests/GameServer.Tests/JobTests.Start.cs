using Pokemon;
using Xunit;

namespace GameServer.Tests
{
    public partial class JobTests
    {
        const int SendMessage = 20;

        [Fact]
        public void StartEndsTheStartUpSequenceBeforeListeningAndConnectsCrossServerStorage()
        {
            // StartLog is what the start logged before it listened: SetServerImpl ends by the status.
            Assert.Contains("status Busy", server.StartLog);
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
                client.Call(SendMessage, w => { w.Write(1); w.Write("hi " + pid + " Fuck"); });
                LoginResult login;
                client.Call(Login).Read(out login);
                Assert.Contains(login.cachedMsgs, m => m.content == "hi " + pid + " ****");
            }
        }
    }
}
