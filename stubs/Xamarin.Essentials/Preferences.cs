// Stands in for Xamarin.Essentials.Preferences on this machine: the phone's shared preferences,
// kept in a JSON file so that values last from one start of the app to the next.
// The file is, in this order: Preferences.FilePath if set, else the environment variable
// ESSENTIALS_PREFERENCES_FILE, else "<LocalApplicationData>/<entry assembly name>/preferences.json".
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object gate = new object();
        static string filePath;

        /// <summary>
        /// The JSON file that holds the values. A test or a start sets it to a file of its own;
        /// null goes back to ESSENTIALS_PREFERENCES_FILE or the user's data folder.
        /// </summary>
        public static string FilePath
        {
            get
            {
                if (!string.IsNullOrEmpty(filePath))
                    return filePath;
                var fromEnvironment = Environment.GetEnvironmentVariable("ESSENTIALS_PREFERENCES_FILE");
                if (!string.IsNullOrEmpty(fromEnvironment))
                    return fromEnvironment;
                var app = Assembly.GetEntryAssembly()?.GetName().Name ?? "app";
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), app, "preferences.json");
            }
            set { lock (gate) filePath = value; }
        }

        public static string Get(string key, string defaultValue) => Read(key, "string", defaultValue, v => (string)v);

        public static int Get(string key, int defaultValue) => Read(key, "int", defaultValue, v => (int)v);

        public static long Get(string key, long defaultValue) => Read(key, "long", defaultValue, v => (long)v);

        public static bool Get(string key, bool defaultValue) => Read(key, "bool", defaultValue, v => (bool)v);

        /// <summary>A null value removes the key, as on the phone.</summary>
        public static void Set(string key, string value) => Write(key, "string", value == null ? null : new JValue(value));

        public static void Set(string key, int value) => Write(key, "int", new JValue(value));

        public static void Set(string key, long value) => Write(key, "long", new JValue(value));

        public static void Set(string key, bool value) => Write(key, "bool", new JValue(value));

        public static void Clear()
        {
            lock (gate)
                Save(new JObject());
        }

        // Each key keeps the type it was written with ({"tipo": "int", "valor": 5}); reading it
        // with another type answers the default, as the phone's store does not convert.
        static T Read<T>(string key, string type, T defaultValue, Func<JToken, T> convert)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (gate)
            {
                var entry = Load()[key] as JObject;
                if (entry == null || (string)entry["tipo"] != type)
                    return defaultValue;
                return convert(entry["valor"]);
            }
        }

        static void Write(string key, string type, JToken value)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (gate)
            {
                var all = Load();
                if (value == null)
                    all.Remove(key);
                else
                    all[key] = new JObject { ["tipo"] = type, ["valor"] = value };
                Save(all);
            }
        }

        static JObject Load()
        {
            var path = FilePath;
            if (!File.Exists(path))
                return new JObject();
            var text = File.ReadAllText(path);
            return string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
        }

        static void Save(JObject all)
        {
            var path = FilePath;
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            var temporary = path + ".tmp";
            File.WriteAllText(temporary, all.ToString(Formatting.Indented));
            if (File.Exists(path))
                File.Delete(path);
            File.Move(temporary, path);
        }
    }
}
