using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Configuration
{
    /// <summary>
    /// The program's settings, kept as name=value lines in one file beside the program and written
    /// whenever a value is set; a missing file or name gives the default.
    /// </summary>
    internal class AppSettingsStore
    {
        public static readonly AppSettingsStore AppSettings = new AppSettingsStore(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LoselessAudioValidator.settings"));

        readonly string path;
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public AppSettingsStore(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    int i = line.IndexOf('=');
                    if (i > 0)
                    {
                        values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                    }
                }
            }
        }

        int GetInt(string name, int defaultValue)
        {
            string value;
            return values.TryGetValue(name, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        void Set(string name, string value)
        {
            values[name] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>
        /// The LCID of the user interface's language; by default the system's.
        /// </summary>
        public int GetLanguageId()
        {
            return GetInt("LanguageId", CultureInfo.CurrentUICulture.LCID);
        }

        /// <summary>
        /// 0: check for updates at every start, 1: once a day, 2: once a week.
        /// </summary>
        public int GetUpdateCheckMode()
        {
            return GetInt("UpdateCheckMode", 1);
        }

        public DateTime GetLastUpdateCheck()
        {
            string value;
            return values.TryGetValue("LastUpdateCheck", out value) ? DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) : DateTime.MinValue;
        }

        public void SetLastUpdateCheck(DateTime value)
        {
            Set("LastUpdateCheck", value.ToString("o", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The least possibility, in percent, that a verdict needs to count as sure.
        /// </summary>
        public int GetPossibilityThreshold()
        {
            return GetInt("PossibilityThreshold", 80);
        }
    }
}
