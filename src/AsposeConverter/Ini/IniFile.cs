/*
 * Gives two threads one INI file to share: ReadContentValue and WriteContentValue both reread the
 * whole file through ReadLines and find the key with FindKey, so no value is cached between calls.
 * A write rebuilds the full list of lines, puts the key's new line in place of its old lines, and
 * swaps the result in by a rename. A write that fails with IOException is retried in a loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace AsposeConverter.Ini
{
    /// <summary>
    /// Reads and writes one key of an INI file ([section] then key=value lines, UTF-8). A value
    /// may run over several lines (an exception's text); the lines after key= that hold no '='
    /// and open no section belong to it, and reading gives its first line. The monitor thread
    /// reads while the worker writes, so a read that meets the file busy gives an empty value
    /// rather than throwing.
    /// </summary>
    class IniFile
    {
        /// <summary>
        /// The only state, so every call sees what is on disk at that moment.
        /// </summary>
        private string m_strFile;
        public IniFile(string file)
        {
            m_strFile = file;
        }

        public string ReadContentValue(string section, string key)
        {
            try
            {
                string[] lines = ReadLines();
                int idx = FindKey(lines, section, key);
                if (idx < 0)
                    return "";
                // Cuts at the first '=', so a value that holds '=' comes back whole: "msg=a=b"
                // gives "a=b".
                return lines[idx].Substring(lines[idx].IndexOf('=') + 1).Trim();
            }
            catch (IOException)
            {
                return "";
            }
        }

        public void WriteContentValue(string section, string key, string value)
        {
            // Ends by returning after a write, or by rethrowing the IOException of attempt 20, the
            // 21st, after twenty 10 ms waits.
            for (int attempt = 0; ; ++attempt)
            {
                try
                {
                    List<string> lines = new List<string>(ReadLines());
                    string line = key + "=" + (value ?? "");
                    int idx = FindKey(lines.ToArray(), section, key);
                    if (idx >= 0)
                    {
                        // The old value's continuation lines go with its key line. A value holding
                        // line breaks is inserted as one entry here and reads back later as a key
                        // line plus continuation lines.
                        int end = idx + 1;
                        while (end < lines.Count && !lines[end].Contains("=") && !lines[end].TrimStart().StartsWith("["))
                            ++end;
                        lines.RemoveRange(idx, end - idx);
                        lines.Insert(idx, line);
                    }
                    else
                    {
                        // A new key goes at the end of its section, before the next '[' line; with
                        // no such section, a new section and the key are added at the end of the
                        // file.
                        int sec = lines.FindIndex(l => IsSection(l, section));
                        if (sec < 0)
                        {
                            lines.Add("[" + section + "]");
                            lines.Add(line);
                        }
                        else
                        {
                            int end = sec + 1;
                            while (end < lines.Count && !lines[end].TrimStart().StartsWith("["))
                                ++end;
                            lines.Insert(end, line);
                        }
                    }
                    // Written beside the file and renamed over it, so a reader never meets it
                    // half written.
                    string tmp = m_strFile + "." + Guid.NewGuid().ToString("N") + ".tmp";
                    // Written without a byte order mark; ReadLines decodes UTF-8 either way.
                    File.WriteAllText(tmp, string.Join("\r\n", lines) + "\r\n", new UTF8Encoding(false));
                    // File.Replace needs an existing target, so a first write moves the file into
                    // place instead.
                    if (File.Exists(m_strFile))
                        File.Replace(tmp, m_strFile, null);
                    else
                        File.Move(tmp, m_strFile);
                    return;
                }
                catch (IOException)
                {
                    if (attempt >= 20)
                        throw;
                    Thread.Sleep(10);
                }
            }
        }

        private string[] ReadLines()
        {
            if (!File.Exists(m_strFile))
                return new string[0];
            // Shares read, write and delete, so an open read does not stop another handle from
            // writing or replacing the file.
            using (var fs = new FileStream(m_strFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(fs, Encoding.UTF8))
            {
                string text = reader.ReadToEnd();
                if (text.Length == 0)
                    return new string[0];
                // Trailing breaks are dropped, so rewriting does not add blank lines:
                // "a=1\r\nb=2\r\n" gives ["a=1", "b=2"].
                return text.TrimEnd('\r', '\n').Replace("\r\n", "\n").Split('\n');
            }
        }

        private static bool IsSection(string line, string section)
        {
            // Ignores case and surrounding spaces: " [Status] " matches the section "status".
            return string.Equals(line.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase);
        }

        private static int FindKey(string[] lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Length; ++i)
            {
                string line = lines[i].Trim();
                // Every '[' line starts a new section, so a key is found only between its own
                // header and the next one.
                if (line.StartsWith("["))
                {
                    inSection = IsSection(line, section);
                    continue;
                }
                int eq = line.IndexOf('=');
                // eq > 0 skips lines that start with '='. Keys above the first header never match.
                if (inSection && eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
