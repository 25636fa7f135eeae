/*
 * Reads and writes key=value lines of an ini file, rereading the whole file on each call. Both
 * public methods locate the key with FindKey; a write then replaces that line, inserts it at the
 * end of its section, or appends a new section, and rewrites the file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AutoUTorrent
{
    // reads and writes the keys of an ini file's [section]s in managed code, in the manner of kernel32's profile functions
    public class IniFile
    {
        private readonly string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        public string IniReadValue(string section, string key, string defaultValue)
        {
            if (!File.Exists(path))
            {
                return defaultValue;
            }
            string[] lines = File.ReadAllLines(path);
            int sectionEnd;
            int index = FindKey(lines, section, key, out sectionEnd);
            // The value is everything after the first '=', trimmed, so "Port = 80 " gives "80".
            return index < 0 ? defaultValue : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        public void IniWriteValue(string section, string key, string value)
        {
            var lines = new List<string>(File.Exists(path) ? File.ReadAllLines(path) : new string[0]);
            int sectionEnd;
            int index = FindKey(lines, section, key, out sectionEnd);
            string line = key + "=" + value;
            if (index >= 0)
            {
                lines[index] = line;
            }
            else if (sectionEnd >= 0)
            {
                // sectionEnd counts trailing blank lines as part of the section: for "[A]", "x=1",
                // "", "[B]" it is 3, so the new key goes just before "[B]".
                lines.Insert(sectionEnd, line);
            }
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(line);
            }
            File.WriteAllLines(path, lines);
        }

        // gives the line of the key in the section, or -1; sectionEnd is the line after the section's last, or -1 when there is no such section
        private static int FindKey(IList<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    // Any bracketed line switches sections; matching ignores case, and a repeated
                    // section header makes its later lines count again.
                    inSection = string.Equals(line, "[" + section + "]", StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && line.IndexOf('=') > 0 && string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
                if (inSection)
                {
                    // This is also set on the header line itself, so an empty section gets a
                    // sectionEnd just past its header.
                    sectionEnd = i + 1;
                }
            }
            return -1;
        }
    }
}
