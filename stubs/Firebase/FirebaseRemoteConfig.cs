// Stand-in for Firebase Remote Config. The server is a key=value text file named by the environment
// variable REMOTE_CONFIG; the fetch fails where it is unset or missing, and then the defaults stand.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        public string StringValue { get; internal set; }
    }

    public static class FirebaseRemoteConfig
    {
        private static readonly Dictionary<string, string> _defaults = new Dictionary<string, string>();
        private static Dictionary<string, string> _fetched;
        private static Dictionary<string, string> _active = new Dictionary<string, string>();

        public static void SetDefaults(IDictionary<string, object> defaults)
        {
            foreach (var pair in defaults)
                _defaults[pair.Key] = Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static Task FetchAsync()
        {
            string path = Environment.GetEnvironmentVariable("REMOTE_CONFIG");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return Task.FromException(new IOException("remote config unreachable"));
            // The file is read right here, so the task is already done, unlike Firebase's network
            // fetch; API's wait loop then passes without waiting a frame.
            var values = new Dictionary<string, string>();
            foreach (var line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                    values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
            }
            _fetched = values;
            return Task.CompletedTask;
        }

        public static bool ActivateFetched()
        {
            if (_fetched == null)
                return false;
            _active = _fetched;
            _fetched = null;
            return true;
        }

        public static ConfigValue GetValue(string key)
        {
            string value;
            if (!_active.TryGetValue(key, out value))
                _defaults.TryGetValue(key, out value);
            return new ConfigValue { StringValue = value ?? string.Empty };
        }
    }
}
