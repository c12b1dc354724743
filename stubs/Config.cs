// Stand-in for the EasyGame framework's settings and web helpers (Configuration<T>, WebHelper),
// which no registry serves.
using System;
using System.IO;
using System.Net.Http;

namespace EasyGame
{
    /// <summary>Settings of type T, read once from the file T.json of the working folder (defaults when there is none).</summary>
    public static class Configuration<T> where T : new()
    {
        static T settings;

        public static T AppSettings
        {
            get
            {
                if (settings == null)
                {
                    var file = typeof(T).Name + ".json";
                    settings = File.Exists(file) ? JSON.Parse<T>(File.ReadAllText(file)) : new T();
                }
                return settings;
            }
        }
    }

    public static class WebHelper
    {
        static readonly HttpClient client = new HttpClient();

        /// <summary>The body of an HTTP GET of url, or null when the request fails.</summary>
        public static string Get(string url)
        {
            try
            {
                return client.GetStringAsync(url).Result;
            }
            catch (Exception e)
            {
                Log.Warning("GET {0} failed: {1}", url, (e.InnerException ?? e).Message);
                return null;
            }
        }
    }
}
