using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace IniZone
{
    /// <summary>
    /// A small key=value file. Lines starting with ';' or '[' and blank lines are skipped; a value
    /// keeps everything after the first '=' ('=' and '|' inside values are fine). Line breaks and
    /// backslashes in values are written as \n, \r and \\.
    /// </summary>
    public class IniFile
    {
        public string Path;
        private Dictionary<string, string> values = new Dictionary<string, string>();

        public IniFile(string path)
        {
            Path = path;
            if (File.Exists(path))
            {
                Parse(File.ReadAllText(path, Encoding.UTF8));
            }
        }

        /// <summary>
        /// Replaces the values with those read from text in this file's format.
        /// </summary>
        public void Parse(string text)
        {
            values.Clear();
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                if (line.Trim() == string.Empty || line.StartsWith(";") || line.StartsWith("["))
                {
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                values[line.Substring(0, eq).Trim()] = Unescape(line.Substring(eq + 1));
            }
        }

        public bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public string GetValue(string key, string def)
        {
            string res;
            return values.TryGetValue(key, out res) ? res : def;
        }

        public void SetValue(string key, string val)
        {
            values[key] = val == null ? string.Empty : val;
        }

        /// <summary>
        /// A copy of all keys and values, so changing it does not change the file.
        /// </summary>
        public Dictionary<string, string> GetAll()
        {
            return new Dictionary<string, string>(values);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in values)
            {
                sb.Append(item.Key).Append('=').Append(Escape(item.Value)).Append('\n');
            }
            return sb.ToString();
        }

        public void Save()
        {
            string dir = System.IO.Path.GetDirectoryName(Path);
            if (dir != string.Empty && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllText(Path, ToString(), new UTF8Encoding(false));
        }

        /// <summary>
        /// Deletes a file of the player's data folder (Application.persistentDataPath).
        /// </summary>
        public static void DeleteFile(string name)
        {
            string path = System.IO.Path.Combine(Application.persistentDataPath, name);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0)
            {
                return s;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }
}
