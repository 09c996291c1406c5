using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;

namespace UploadFiles
{
    /// <summary>The program's settings: the service addresses from its config file, and ini files.</summary>
    public static class ApiHelper
    {
        /// <summary>The address under this key in the config file's appSettings; defaultValue when it names none.</summary>
        public static string GetURL(string key, string defaultValue)
        {
            return ConfigurationManager.AppSettings[key] ?? defaultValue;
        }

        /// <summary>Writes key=value into the section of an ini file, as the Windows function of this name does.</summary>
        public static void WritePrivateProfileString(string section, string key, string value, string filePath)
        {
            List<string> lines = File.Exists(filePath) ? new List<string>(File.ReadAllLines(filePath)) : new List<string>();
            int at = lines.FindIndex(l => string.Equals(l.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
            if (at < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            else
            {
                int i = at + 1;
                for (; i < lines.Count && !lines[i].Trim().StartsWith("["); i++)
                {
                    int eq = lines[i].IndexOf('=');
                    if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = key + "=" + value;
                        File.WriteAllLines(filePath, lines);
                        return;
                    }
                }
                lines.Insert(i, key + "=" + value);
            }
            File.WriteAllLines(filePath, lines);
        }
    }
}
