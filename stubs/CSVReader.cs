// Stand-in for the EasyGame framework's CSV table reader, which no registry serves. The first row
// names the columns; each later row becomes one T, a cell going to the member of its column's name
// (lists split on '|' or ';', other types through a static Parse(string)); empty cells stay default.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace EasyGame
{
    public static class CSVReader
    {
        static CSVReader()
        {
            // GBK and the other code pages of the tables.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public static List<T> LoadAsObjects<T>(string path, string encoding)
        {
            return LoadAsObjects<T>(ParseContent(File.ReadAllText(path, Encoding.GetEncoding(encoding))));
        }

        /// <summary>The rows of CSV text, each as its cells; empty lines are left out.</summary>
        public static List<string[]> ParseContent(string content)
        {
            var rows = new List<string[]>();
            var row = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i <= content.Length; i++)
            {
                char c = i < content.Length ? content[i] : '\n';
                if (quoted)
                {
                    if (c != '"') cell.Append(c);
                    else if (i + 1 < content.Length && content[i + 1] == '"') { cell.Append('"'); i++; }
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(cell.ToString()); cell.Clear(); }
                else if (c == '\n')
                {
                    row.Add(cell.ToString().TrimEnd('\r'));
                    cell.Clear();
                    if (row.Count > 1 || row[0].Length > 0) rows.Add(row.ToArray());
                    row.Clear();
                }
                else cell.Append(c);
            }
            return rows;
        }

        /// <summary>lines[0] is the header row; every other row becomes one T.</summary>
        public static List<T> LoadAsObjects<T>(List<string[]> lines)
        {
            var list = new List<T>();
            if (lines.Count == 0) return list;
            var members = lines[0].Select(name => SerializedMembers.Of(typeof(T)).FirstOrDefault(m => m.Name == name.Trim())).ToArray();
            foreach (var line in lines.Skip(1))
            {
                object o = SerializedMembers.Create(typeof(T));
                for (int i = 0; i < members.Length && i < line.Length; i++)
                {
                    if (members[i] == null || line[i].Length == 0) continue;
                    try
                    {
                        SerializedMembers.Set(members[i], o, Parse(line[i], SerializedMembers.TypeOf(members[i])));
                    }
                    catch (Exception e)
                    {
                        throw new FormatException(string.Format("{0}.{1}: can't read '{2}': {3}", typeof(T).Name, members[i].Name, line[i], e.Message));
                    }
                }
                list.Add((T)o);
            }
            return list;
        }

        internal static object Parse(string s, Type type)
        {
            if (type == typeof(string)) return s;
            if (type == typeof(bool)) return s.Trim() == "1" || s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
            if (type.IsEnum) return Enum.Parse(type, s.Trim(), true);
            if (type.IsPrimitive) return Convert.ChangeType(s.Trim(), type, CultureInfo.InvariantCulture);
            var item = SerializedMembers.ListItemType(type);
            if (item != null)
            {
                var parts = s.Split(new[] { '|', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => Parse(p, item)).ToArray();
                var list = type.IsArray ? (IList)Array.CreateInstance(item, parts.Length) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < parts.Length; i++)
                    if (type.IsArray) list[i] = parts[i]; else list.Add(parts[i]);
                return list;
            }
            var parse = type.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
            if (parse == null) throw new NotSupportedException("no Parse(string) on " + type.Name);
            return parse.Invoke(null, new object[] { s });
        }
    }
}
