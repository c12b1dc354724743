// Stands in for the game's data storage service: the stand-in keeps its data in the MariaDB
// database that the server uses (src/Data/schema.sql), through MySqlConnector.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MySqlConnector;

namespace PokemonBackend
{
    /// <summary>Where the storage keeps its data; parsed from DatabaseMysql's connection string.</summary>
    public class DatabaseInfo
    {
        public string host;
        public string name;
        public string user;
        public string pwd;
        public uint port;

        public static DatabaseInfo Parse(string connectionString)
        {
            var b = new MySqlConnectionStringBuilder(connectionString);
            return new DatabaseInfo { host = b.Server, name = b.Database, user = b.UserID, pwd = b.Password, port = b.Port };
        }

        public string ConnectionString
        {
            get { return new MySqlConnectionStringBuilder { Server = host, Database = name, UserID = user, Password = pwd, Port = port, CharacterSet = "utf8mb4" }.ConnectionString; }
        }
    }

    /// <summary>
    /// Runs the storage's SQL one piece of work after another, in call order, so a write that the
    /// caller does not await lands before any later read or write.
    /// </summary>
    static class Db
    {
        static readonly object gate = new object();
        static Task tail = Task.CompletedTask;

        public static Task<T> Run<T>(DatabaseInfo db, Func<MySqlConnection, Task<T>> work)
        {
            lock (gate)
            {
                var task = tail.ContinueWith(_ => Work(db, work), TaskScheduler.Default).Unwrap();
                tail = task;
                return task;
            }
        }

        public static Task Run(DatabaseInfo db, Func<MySqlConnection, Task> work)
        {
            return Run(db, async c => { await work(c); return 0; });
        }

        static async Task<T> Work<T>(DatabaseInfo db, Func<MySqlConnection, Task<T>> work)
        {
            try
            {
                using (var c = new MySqlConnection(db.ConnectionString))
                {
                    await c.OpenAsync();
                    return await work(c);
                }
            }
            catch (Exception e)
            {
                EasyGame.Log.Error("DataStorage:{0}\n{1}", e.Message, e.StackTrace);
                throw;
            }
        }

        static MySqlCommand Command(MySqlConnection c, string sql, object[] args)
        {
            var cmd = new MySqlCommand(sql, c);
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        public static Task<int> Exec(this MySqlConnection c, string sql, params object[] args)
        {
            return Command(c, sql, args).ExecuteNonQueryAsync();
        }

        /// <summary>The rows of the query, each as column name (any case) to value (null for NULL).</summary>
        public static async Task<List<Dictionary<string, object>>> Rows(this MySqlConnection c, string sql, params object[] args)
        {
            var rows = new List<Dictionary<string, object>>();
            using (var r = await Command(c, sql, args).ExecuteReaderAsync())
            {
                while (await r.ReadAsync())
                {
                    var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < r.FieldCount; i++)
                        row[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
                    rows.Add(row);
                }
            }
            return rows;
        }

        public static async Task<List<T>> Rows<T>(this MySqlConnection c, string sql, params object[] args) where T : new()
        {
            return (await c.Rows(sql, args)).Select(Map<T>).ToList();
        }

        /// <summary>A T whose public fields hold the row's columns of the same name.</summary>
        public static T Map<T>(Dictionary<string, object> row) where T : new()
        {
            var o = new T();
            foreach (var f in typeof(T).GetFields())
            {
                object v;
                if (row.TryGetValue(f.Name, out v) && v != null)
                    f.SetValue(o, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, v) : Convert.ChangeType(v, f.FieldType));
            }
            return o;
        }

        /// <summary>The public fields of o as column name and value.</summary>
        public static IEnumerable<KeyValuePair<string, object>> Fields(object o)
        {
            return o.GetType().GetFields().Select(f => new KeyValuePair<string, object>(f.Name, f.FieldType.IsEnum ? Convert.ToInt32(f.GetValue(o)) : f.GetValue(o)));
        }

        /// <summary>Writes one row of table: inserted, or its columns updated when its key exists.</summary>
        public static Task<int> Save(this MySqlConnection c, string table, IEnumerable<KeyValuePair<string, object>> columns)
        {
            var cols = columns.ToList();
            var names = cols.Select(e => "`" + e.Key + "`").ToList();
            var sql = string.Format("insert into `{0}`({1}) values({2}) on duplicate key update {3};", table,
                string.Join(",", names), string.Join(",", names.Select((n, i) => "@p" + i)),
                string.Join(",", names.Select(n => n + "=values(" + n + ")")));
            return c.Exec(sql, cols.Select(e => e.Value).ToArray());
        }

        /// <summary>"@p{first},@p{first+1},..." for an IN list of count values.</summary>
        public static string List(int first, int count)
        {
            return string.Join(",", Enumerable.Range(first, count).Select(i => "@p" + i));
        }
    }
}
