// Stand-in for the framework's MySQL helper Game.DatabaseMysql, which no registry serves; built on
// the MySqlConnector package. Values are passed as the parameters @p0, @p1 ... (args in order);
// rows become objects by matching column names to public fields/properties (case-insensitive).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using EasyGame;
using MySqlConnector;

namespace Game
{
    public static class DatabaseMysql
    {
        /// <summary>The connection string every call without its own uses.</summary>
        public static string coninfo;

        public static string ConnectionString { get { return coninfo; } }

        public static void Initialize(string connString)
        {
            coninfo = connString;
        }

        /// <summary>Whether a connection with connString opens.</summary>
        public static bool TestConnection(string connString)
        {
            try
            {
                using (var c = new MySqlConnection(connString)) c.Open();
                return true;
            }
            catch (Exception e)
            {
                Log.Error("TestConnection failed: {0}", e.Message);
                return false;
            }
        }

        static MySqlCommand Command(MySqlConnection connection, string sql, object[] args)
        {
            var cmd = new MySqlCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        public static int ExecuteNonQuery(string sql, params object[] args)
        {
            using (var c = new MySqlConnection(coninfo))
            {
                c.Open();
                using (var cmd = Command(c, sql, args)) return cmd.ExecuteNonQuery();
            }
        }

        public static int ExecuteSQL(string sql, params object[] args) { return ExecuteNonQuery(sql, args); }

        public static Task<int> ExecuteNonQueryAsync(string sql, params object[] args) { return ExecuteSQLUseConnAsync(coninfo, sql, args); }

        public static Task<int> ExecuteSQLAsync(string sql, params object[] args) { return ExecuteSQLUseConnAsync(coninfo, sql, args); }

        public static Task<int> ExecuteAsync(string sql, params object[] args) { return ExecuteSQLUseConnAsync(coninfo, sql, args); }

        public static async Task<int> ExecuteSQLUseConnAsync(string connString, string sql, params object[] args)
        {
            using (var c = new MySqlConnection(connString))
            {
                await c.OpenAsync().ConfigureAwait(false);
                using (var cmd = Command(c, sql, args)) return await cmd.ExecuteNonQueryAsync().ConfigureAwait(false);
            }
        }

        /// <summary>The first column of the first row (null when there is no row).</summary>
        public static async Task<object> ExecuteScalarAsync(string sql, params object[] args)
        {
            using (var c = new MySqlConnection(coninfo))
            {
                await c.OpenAsync().ConfigureAwait(false);
                using (var cmd = Command(c, sql, args)) return await cmd.ExecuteScalarAsync().ConfigureAwait(false);
            }
        }

        public static Task<List<T>> QueryObjectsAsync<T>(string sql, params object[] args) { return QueryObjectsUseConnAsync<T>(coninfo, sql, args); }

        public static async Task<List<T>> QueryObjectsUseConnAsync<T>(string connString, string sql, params object[] args)
        {
            var list = new List<T>();
            using (var c = new MySqlConnection(connString))
            {
                await c.OpenAsync().ConfigureAwait(false);
                using (var cmd = Command(c, sql, args))
                using (var r = await cmd.ExecuteReaderAsync().ConfigureAwait(false))
                {
                    var members = Enumerable.Range(0, r.FieldCount).Select(i => Member(typeof(T), r.GetName(i))).ToArray();
                    while (await r.ReadAsync().ConfigureAwait(false))
                    {
                        object o = SerializedMembers.Create(typeof(T));
                        for (int i = 0; i < members.Length; i++)
                            if (members[i] != null && !r.IsDBNull(i))
                                SerializedMembers.Set(members[i], o, To(r.GetValue(i), SerializedMembers.TypeOf(members[i])));
                        list.Add((T)o);
                    }
                }
            }
            return list;
        }

        /// <summary>The first column of every row.</summary>
        public static List<T> QueryValues<T>(string sql, params object[] args) { return QueryValuesUseConn<T>(coninfo, sql, args); }

        public static List<T> QueryValuesUseConn<T>(string connString, string sql, params object[] args)
        {
            var list = new List<T>();
            using (var c = new MySqlConnection(connString))
            {
                c.Open();
                using (var cmd = Command(c, sql, args))
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) list.Add(r.IsDBNull(0) ? default(T) : (T)To(r.GetValue(0), typeof(T)));
            }
            return list;
        }

        public static Task<List<T>> QueryValuesAsync<T>(string sql, params object[] args) { return QueryValuesUseConnAsync<T>(coninfo, sql, args); }

        public static async Task<List<T>> QueryValuesUseConnAsync<T>(string connString, string sql, params object[] args)
        {
            var list = new List<T>();
            using (var c = new MySqlConnection(connString))
            {
                await c.OpenAsync().ConfigureAwait(false);
                using (var cmd = Command(c, sql, args))
                using (var r = await cmd.ExecuteReaderAsync().ConfigureAwait(false))
                    while (await r.ReadAsync().ConfigureAwait(false)) list.Add(r.IsDBNull(0) ? default(T) : (T)To(r.GetValue(0), typeof(T)));
            }
            return list;
        }

        /// <summary>The settable public field or property of type named column, in any case.</summary>
        static MemberInfo Member(Type type, string column)
        {
            return SerializedMembers.Of(type).FirstOrDefault(m => string.Equals(m.Name, column, StringComparison.OrdinalIgnoreCase));
        }

        static object To(object value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type)));
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
