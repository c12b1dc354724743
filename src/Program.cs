using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using EasyGame;

namespace Game
{
    /// <summary>
    /// The server's start: creates VeldaTec, runs the typed commands of ICmdLine from the start-up
    /// file and then from standard input (one a line: the method name, then its arguments), and
    /// listens for clients on the port that GAME_PORT names (7001 when unset).
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            var server = new VeldaTec();
            foreach (var line in File.ReadLines(args.Length > 0 ? args[0] : "Data/startup.txt"))
                Run(server, line);
            int port;
            server.Listen(int.TryParse(Environment.GetEnvironmentVariable("GAME_PORT"), out port) ? port : 7001);
            string command;
            while ((command = Console.ReadLine()) != null)
                Run(server, command);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Runs one command line on the service context and waits until it (and the task it
        /// returns) has finished. Quoted arguments may hold spaces.
        /// </summary>
        public static void Run(VeldaTec server, string line)
        {
            var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            // ICmdLine.SetServer drops the task of the start-up sequence (SetServerImpl): that task is
            // awaited here instead, so the command ends, and its exception is logged, when it has.
            var method = words[0] == "SetServer" ? typeof(VeldaTec).GetMethod("SetServerImpl", BindingFlags.Instance | BindingFlags.NonPublic) : typeof(ICmdLine).GetMethod(words[0]);
            var parameters = method == null ? null : method.GetParameters();
            if (parameters == null || parameters.Length != words.Length - 1)
            {
                Log.Error("unknown command or wrong argument count: {0}", line);
                return;
            }
            var values = parameters.Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType)).ToArray();
            var done = new TaskCompletionSource<bool>();
            server.Context.Post(async _ =>
            {
                try
                {
                    var task = method.Invoke(server, values) as Task;
                    if (task != null) await task;
                }
                catch (Exception e)
                {
                    e = e.InnerException ?? e;
                    Log.Error("command {0} failed: {1}\n{2}", words[0], e.Message, e.StackTrace);
                }
                done.SetResult(true);
            }, null);
            done.Task.Wait();
        }
    }
}
