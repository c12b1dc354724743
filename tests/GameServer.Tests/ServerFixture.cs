using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Game;
using Xunit;

namespace GameServer.Tests
{
    /// <summary>
    /// The server as the README starts it: VeldaTec, the start-up commands of src/Data/startup.txt
    /// run from src/, then listening for clients. MariaDB must run (.ci/db starts it).
    /// </summary>
    public sealed class ServerFixture
    {
        readonly StringBuilder log = new StringBuilder();

        internal VeldaTec Server { get; private set; }
        public int Port { get; private set; }
        /// <summary>What the server logged while it started.</summary>
        public string StartLog { get; private set; }

        public ServerFixture()
        {
            var dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "src", "Data", "startup.txt"))) dir = Path.GetDirectoryName(dir);
            Directory.SetCurrentDirectory(Path.Combine(dir, "src"));
            Console.SetOut(TextWriter.Synchronized(new LogWriter(log)));
            Server = new VeldaTec();
            foreach (var line in File.ReadLines("Data/startup.txt"))
                Program.Run(Server, line);
            StartLog = Logged();
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server.Listen(Port);
        }

        public string Logged()
        {
            lock (log) return log.ToString();
        }

        /// <summary>Runs one administrator command as a line of the start-up file would.</summary>
        public void Command(string line)
        {
            Program.Run(Server, line);
        }

        static int nextPid = (int)(DateTime.UtcNow.Ticks / 10000000 % 100000000);

        /// <summary>A player id on server 1 that no earlier run used.</summary>
        public int NewPid()
        {
            return Interlocked.Increment(ref nextPid);
        }

        sealed class LogWriter : TextWriter
        {
            readonly StringBuilder log;
            readonly TextWriter console = Console.Out;
            public LogWriter(StringBuilder log) { this.log = log; }
            public override Encoding Encoding { get { return Encoding.UTF8; } }
            public override void Write(char value)
            {
                lock (log) log.Append(value);
                console.Write(value);
            }
            public override void Write(string value)
            {
                lock (log) log.Append(value);
                console.Write(value);
            }
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
