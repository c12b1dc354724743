// Stand-in for the EasyGame framework's service context, which no registry serves: one message
// loop thread that runs every posted callback, timer and await continuation of a service in turn.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace EasyGame
{
    public class ServiceContext : SynchronizationContext
    {
        [ThreadStatic] static ServiceContext current;

        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Dictionary<int, Timer> timers = new Dictionary<int, Timer>();
        int lastTimerId;
        Stopwatch monitor;
        int monitorCount;

        public ServiceContext(string name = null) { Name = name; }

        /// <summary>The context whose loop runs on the calling thread.</summary>
        public static new ServiceContext Current { get { return current; } }

        public string Name { get; private set; }

        public DateTime Time { get { return DateTime.Now; } }

        /// <summary>
        /// Runs the loop on the calling thread until Exit. A callback that throws is logged and
        /// the loop goes on.
        /// </summary>
        public void Run()
        {
            current = this;
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                try { callback(state); }
                catch (Exception e) { Log.Error("{0}: {1}\n{2}", Name, e.Message, e.StackTrace); }
                if (monitor != null) monitorCount++;
            }
        }

        public void Exit() { queue.CompleteAdding(); }

        public override void Post(SendOrPostCallback d, object state)
        {
            if (!queue.IsAddingCompleted) queue.Add((d, state));
        }

        /// <summary>Runs d on the loop and waits for it.</summary>
        public override void Send(SendOrPostCallback d, object state)
        {
            if (current == this) { d(state); return; }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(s => { try { d(s); } catch (Exception e) { error = e; } finally { done.Set(); } }, state);
                done.Wait();
                if (error != null) throw error;
            }
        }

        /// <summary>
        /// Runs action on the loop every ms milliseconds, repeat times (-1 = until KillTimer).
        /// Returns the timer id.
        /// </summary>
        public int SetTimer(int ms, Action action, int repeat)
        {
            lock (timers)
            {
                int id = ++lastTimerId, left = repeat;
                timers[id] = new Timer(_ => Post(__ =>
                {
                    lock (timers) if (!timers.ContainsKey(id)) return;
                    if (left > 0 && --left == 0) KillTimer(id);
                    action();
                }, null), null, ms, ms);
                return id;
            }
        }

        public void KillTimer(int id)
        {
            lock (timers)
            {
                Timer t;
                if (timers.Remove(id, out t)) t.Dispose();
            }
        }

        /// <summary>A task that completes on this loop after ms milliseconds.</summary>
        public Task Delay(int ms)
        {
            var done = new TaskCompletionSource<bool>();
            SetTimer(ms, () => done.SetResult(true), 1);
            return done.Task;
        }

        public void BeginPerformanceMonitor()
        {
            monitor = Stopwatch.StartNew();
            monitorCount = 0;
        }

        public Performance EndPerformanceMonitor()
        {
            var p = new Performance(Name, monitorCount, monitor == null ? TimeSpan.Zero : monitor.Elapsed);
            monitor = null;
            return p;
        }

        /// <summary>How many callbacks the loop ran in how long.</summary>
        public class Performance
        {
            readonly string name;
            readonly int count;
            readonly TimeSpan time;

            internal Performance(string name, int count, TimeSpan time)
            {
                this.name = name;
                this.count = count;
                this.time = time;
            }

            public string Format()
            {
                return string.Format("{0}: {1} callbacks in {2:F1}s\n", name, count, time.TotalSeconds);
            }
        }
    }
}
