using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BioScan
{
    /// <summary>
    /// Reads and writes the key=value lines of an INI file's [sections]; section and key names are
    /// matched without regard to case.
    /// </summary>
    public class IniFile
    {
        private readonly string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// The value of the key in the section; "" when the file, the section or the key is absent.
        /// </summary>
        public string Read(string section, string key)
        {
            if (!File.Exists(path))
                return "";
            List<string> lines = File.ReadAllLines(path).ToList();
            int index = FindKey(lines, section, key, out _);
            return index < 0 ? "" : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Sets the key in the section, adding either where absent; creates the file and its folder.
        /// </summary>
        public void Write(string section, string key, string value)
        {
            List<string> lines = File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
            int index = FindKey(lines, section, key, out int sectionEnd);
            if (index >= 0)
                lines[index] = key + "=" + value;
            else if (sectionEnd >= 0)
                lines.Insert(sectionEnd, key + "=" + value);
            else
                lines.AddRange(new[] { "[" + section + "]", key + "=" + value });
            new FileInfo(path).Directory.Create();
            File.WriteAllLines(path, lines);
        }

        /// <summary>
        /// The line of the key, or -1; sectionEnd is the line after the section's last key line, or
        /// -1 when the section is absent.
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                        sectionEnd = i + 1;
                    continue;
                }
                if (!inSection || line.Length == 0)
                    continue;
                sectionEnd = i + 1;
                int equals = line.IndexOf('=');
                if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
