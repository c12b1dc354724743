// Stand-in for the EasyGame framework's logging, timing and statistics (Log, LogLevel, TimeCounter,
// PerfStatistic), which no registry serves. Log lines go to standard output.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace EasyGame
{
    public enum LogLevel { Debug, Info, Warning, Error }

    public static class Log
    {
        static readonly bool[] enabled = { false, true, true, true };

        public static void Enable(LogLevel level) { enabled[(int)level] = true; }
        public static void Disable(LogLevel level) { enabled[(int)level] = false; }

        public static void Debug(string format, params object[] args) { Write(LogLevel.Debug, format, args); }
        public static void Info(string format, params object[] args) { Write(LogLevel.Info, format, args); }
        public static void Warning(string format, params object[] args) { Write(LogLevel.Warning, format, args); }
        public static void Error(string format, params object[] args) { Write(LogLevel.Error, format, args); }

        static void Write(LogLevel level, string format, object[] args)
        {
            if (!enabled[(int)level]) return;
            // A message without arguments is written as it is, so braces in it need no escaping; one
            // whose braces are no format items is written with its arguments after it.
            string text;
            try { text = args == null || args.Length == 0 ? format : string.Format(format, args); }
            catch (FormatException) { text = format + " " + string.Join(" ", args); }
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, text);
        }

        /// <summary>
        /// The object as JSON, built only when the log line is really written.
        /// </summary>
        public static object FormatObjectLazy(object o) { return new Lazy(o); }

        sealed class Lazy
        {
            readonly object o;
            public Lazy(object o) { this.o = o; }
            public override string ToString() { return JSON.Serialize(o); }
        }

        public static Logger BeginLog(LogLevel level, string head, string tail) { return new Logger(level, head, tail); }

        /// <summary>
        /// Collects one multi-part log entry; Commit writes head, the appended parts and tail.
        /// </summary>
        public class Logger
        {
            readonly LogLevel level;
            readonly string tail;
            readonly StringBuilder text = new StringBuilder();

            internal Logger(LogLevel level, string head, string tail)
            {
                this.level = level;
                this.tail = tail;
                text.Append(head);
            }

            public void Append(string s) { text.Append(s); }
            public void Commit() { Write(level, text.Append(tail).ToString(), null); }
        }
    }

    public class TimeCounter
    {
        readonly Stopwatch watch = Stopwatch.StartNew();

        public static TimeCounter BeginNew() { return new TimeCounter(); }

        /// <summary>Milliseconds since BeginNew.</summary>
        public long End() { return watch.ElapsedMilliseconds; }
    }

    /// <summary>
    /// Count, total and longest time (ms) of each named operation since the last Clear.
    /// </summary>
    public static class PerfStatistic
    {
        sealed class Item { public int Count; public long Total; public long Max; }

        static readonly Dictionary<string, Item> items = new Dictionary<string, Item>();

        public static void AddItem(string name, long ms)
        {
            lock (items)
            {
                Item i;
                if (!items.TryGetValue(name, out i)) items.Add(name, i = new Item());
                i.Count++;
                i.Total += ms;
                i.Max = Math.Max(i.Max, ms);
            }
        }

        public static string Format()
        {
            lock (items)
                return string.Concat(items.OrderByDescending(e => e.Value.Total).Select(e =>
                    string.Format("{0}: count {1}, total {2}ms, avg {3:F1}ms, max {4}ms\n", e.Key, e.Value.Count, e.Value.Total, (double)e.Value.Total / e.Value.Count, e.Value.Max)));
        }

        public static void Clear() { lock (items) items.Clear(); }
    }
}
