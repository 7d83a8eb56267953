using System;
using System.Collections.Generic;
using System.IO;

namespace ObreVik.File
{
    /// <summary>
    /// The program's INI file in its startup folder: "[Section]" lines, then "Key=Value" lines.
    /// </summary>
    public static class IniFile
    {
        public static string FileName
        {
            get
            {
                return Path.Combine(Helpers.GetStartupFolder, ProductVersion.ProductName + ".ini");
            }
        }

        /// <summary>
        /// Returns "" when the file, the section or the key is missing.
        /// </summary>
        public static string Read(string section, string key)
        {
            List<string> lines = ReadLines();
            int i = FindKey(lines, section, key);
            return i < 0 ? "" : lines[i].Substring(lines[i].IndexOf('=') + 1);
        }

        public static bool Write(string section, string key, string value)
        {
            try
            {
                List<string> lines = ReadLines();
                int i = FindKey(lines, section, key);
                if (i >= 0)
                    lines[i] = key + "=" + value;
                else
                {
                    int s = lines.IndexOf("[" + section + "]");
                    if (s < 0)
                    {
                        lines.Add("[" + section + "]");
                        s = lines.Count - 1;
                    }
                    lines.Insert(s + 1, key + "=" + value);
                }

                System.IO.File.WriteAllLines(FileName, lines);
                return true;
            }
            catch (Exception e)
            {
                Log.Warning(e);
                return false;
            }
        }

        private static List<string> ReadLines()
        {
            try
            {
                return new List<string>(System.IO.File.ReadAllLines(FileName));
            }
            catch
            {
                return new List<string>();
            }
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    inSection = line == "[" + section + "]";
                else if (inSection && line.StartsWith(key + "="))
                    return i;
            }
            return -1;
        }
    }
}
