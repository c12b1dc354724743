// Stand-in for the EasyGame framework's service manager client, its monitor data and the agent
// info: the manager and its agents run on other machines and command them, so here no manager is
// known (no service is listed, monitor data goes to the log).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EasyGame
{
    public enum ServiceStatus { Busy }

    /// <summary>A service as the manager lists it; CustomInfo is its JSON settings.</summary>
    public class ServiceInfo
    {
        public string CustomInfo;
    }

    /// <summary>An agent service's settings (the JSON CustomInfo of a listed agent).</summary>
    public class AgentInfo
    {
    }

    public class ServiceManager
    {
        /// <summary>The services whose name starts with prefix: none, as no manager is known.</summary>
        public Task<List<ServiceInfo>> GetServicesInfo(string prefix)
        {
            return Task.FromResult(new List<ServiceInfo>());
        }

        /// <summary>With no manager to take them, the samples are written to the log.</summary>
        public void UploadMonitorData(DateTime time, MonitorSampleData[] samples)
        {
            Log.Info("monitor {0:HH:mm:ss}: {1}", time, string.Join(", ", samples.Select(s => s.Item + "=" + s.Data)));
        }
    }

    /// <summary>A monitored value (Item names the MonitorSampleDescData it belongs to).</summary>
    public class MonitorSampleData
    {
        public int Item;
        public long Data;
    }

    public class MonitorSampleDescData
    {
        public int Item;
        public string Name;
        public string Unit;
        /// <summary>Seconds between samples.</summary>
        public int Interval;
    }

    /// <summary>A connected service as the game reaches it: its name and its notification handler.</summary>
    public class ServiceProxy
    {
        public ServiceProxy(string name, object notifyHandler)
        {
            Name = name;
            NotifyHandler = notifyHandler;
        }

        public string Name { get; private set; }
        public object NotifyHandler { get; private set; }
    }
}
