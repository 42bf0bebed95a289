#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;

#endregion Using Directives

namespace ContentMapper.Utilities
{
    /// <summary>
    /// Reads and writes a profile file of [Section] lines, each followed by its Key=Value lines.
    /// Section and key names compare without regard to case, as Windows profile files do.
    /// </summary>
    public class IniFile
    {
        private string path;

        public IniFile(string iniPath)
        {
            this.path = iniPath;
        }
        /// <summary>
        /// Returns the key's value, or "" when the file, the section or the key is missing.
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            List<string> lines = this.ReadLines();
            int sectionEnd;
            int keyLine = FindKey(lines, Section, Key, out sectionEnd);
            if (keyLine < 0)
            {
                return "";
            }
            return lines[keyLine].Substring(lines[keyLine].IndexOf('=') + 1).Trim();
        }
        /// <summary>
        /// Replaces the key's value in place, or adds the key at the end of its section, or adds
        /// the section at the end of the file; the file is created when missing.
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = this.ReadLines();
            int sectionEnd;
            int keyLine = FindKey(lines, Section, Key, out sectionEnd);
            string entry = Key + "=" + Value;
            if (keyLine >= 0)
            {
                lines[keyLine] = entry;
            }
            else if (sectionEnd >= 0)
            {
                lines.Insert(sectionEnd, entry);
            }
            else
            {
                lines.Add("[" + Section + "]");
                lines.Add(entry);
            }
            File.WriteAllLines(this.path, lines);
        }
        /// <summary>
        /// Writes each value under the key with its index appended, counting from 0 (Key0, Key1,
        /// ...), so a reader takes keys until one is missing.
        /// </summary>
        public void IniWriteIndexedValues(string Section, string Key, string[] Values)
        {
            for (int i = 0; i < Values.Length; i++)
            {
                this.IniWriteValue(Section, Key + i, Values[i]);
            }
        }
        private List<string> ReadLines()
        {
            if (!File.Exists(this.path))
            {
                return new List<string>();
            }
            return new List<string>(File.ReadAllLines(this.path));
        }
        /// <summary>
        /// Returns the line that holds the key in the section, or -1. sectionEnd is set to the line
        /// after the section's last non-blank line, or -1 when the section is missing.
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            int keyLine = -1;
            bool inSection = false;
            sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        sectionEnd = i + 1;
                    }
                }
                else if (inSection && line.Length > 0)
                {
                    sectionEnd = i + 1;
                    int separator = line.IndexOf('=');
                    if (keyLine < 0 && separator > 0 && string.Equals(line.Substring(0, separator).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        keyLine = i;
                    }
                }
            }
            return keyLine;
        }
    }
}
