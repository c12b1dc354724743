/*
 * Collects player operation and spending records as ready-made SQL value tuples in two static
 * lists, and writes each list to MySQL as one multi-row INSERT once it holds more than 200 rows.
 * When a folder has been set through WriteLog, operation records also go to a local text file that
 * is moved into that folder once it passes 1 MiB. ExceptionLog and SuccessLog wrap OperationLog
 * with JSON-serialized arguments. LoadUser checks a player key, reuses a cached player or loads
 * and registers a new one, and counts new players in totalOnline, which UploadMonitorData reports
 * every minute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;

using EasyGame;
using Pokemon;
using PokemonBackend;
using Backend;
using Pokemon.Protocol;

namespace Game
{
    partial class VeldaTec : GameServiceBase, ICmdLine, IDataStorageNotify, IPokemonCrossServerNotify, IGameServiceImpl
    {
        public static bool _MagicShopState = true;
        public static bool _BeastShopState = true;
        /// <summary>
        /// Only LoadUser raises this count, and only when it adds a new player to the cache;
        /// UploadMonitorData reads it.
        /// </summary>
        public static int totalOnline = 0;

        /// <summary>
        /// A record holding a time, a server id and 96 UInt16 fields, quarter0 through quarter95.
        /// </summary>
        class t_online
        {
            public DateTime time;
            public Int32 sid;
            public UInt16 quarter0;
            public UInt16 quarter1;
            public UInt16 quarter2;
            public UInt16 quarter3;
            public UInt16 quarter4;
            public UInt16 quarter5;
            public UInt16 quarter6;
            public UInt16 quarter7;
            public UInt16 quarter8;
            public UInt16 quarter9;
            public UInt16 quarter10;
            public UInt16 quarter11;
            public UInt16 quarter12;
            public UInt16 quarter13;
            public UInt16 quarter14;
            public UInt16 quarter15;
            public UInt16 quarter16;
            public UInt16 quarter17;
            public UInt16 quarter18;
            public UInt16 quarter19;
            public UInt16 quarter20;
            public UInt16 quarter21;
            public UInt16 quarter22;
            public UInt16 quarter23;
            public UInt16 quarter24;
            public UInt16 quarter25;
            public UInt16 quarter26;
            public UInt16 quarter27;
            public UInt16 quarter28;
            public UInt16 quarter29;
            public UInt16 quarter30;
            public UInt16 quarter31;
            public UInt16 quarter32;
            public UInt16 quarter33;
            public UInt16 quarter34;
            public UInt16 quarter35;
            public UInt16 quarter36;
            public UInt16 quarter37;
            public UInt16 quarter38;
            public UInt16 quarter39;
            public UInt16 quarter40;
            public UInt16 quarter41;
            public UInt16 quarter42;
            public UInt16 quarter43;
            public UInt16 quarter44;
            public UInt16 quarter45;
            public UInt16 quarter46;
            public UInt16 quarter47;
            public UInt16 quarter48;
            public UInt16 quarter49;
            public UInt16 quarter50;
            public UInt16 quarter51;
            public UInt16 quarter52;
            public UInt16 quarter53;
            public UInt16 quarter54;
            public UInt16 quarter55;
            public UInt16 quarter56;
            public UInt16 quarter57;
            public UInt16 quarter58;
            public UInt16 quarter59;
            public UInt16 quarter60;
            public UInt16 quarter61;
            public UInt16 quarter62;
            public UInt16 quarter63;
            public UInt16 quarter64;
            public UInt16 quarter65;
            public UInt16 quarter66;
            public UInt16 quarter67;
            public UInt16 quarter68;
            public UInt16 quarter69;
            public UInt16 quarter70;
            public UInt16 quarter71;
            public UInt16 quarter72;
            public UInt16 quarter73;
            public UInt16 quarter74;
            public UInt16 quarter75;
            public UInt16 quarter76;
            public UInt16 quarter77;
            public UInt16 quarter78;
            public UInt16 quarter79;
            public UInt16 quarter80;
            public UInt16 quarter81;
            public UInt16 quarter82;
            public UInt16 quarter83;
            public UInt16 quarter84;
            public UInt16 quarter85;
            public UInt16 quarter86;
            public UInt16 quarter87;
            public UInt16 quarter88;
            public UInt16 quarter89;
            public UInt16 quarter90;
            public UInt16 quarter91;
            public UInt16 quarter92;
            public UInt16 quarter93;
            public UInt16 quarter94;
            public UInt16 quarter95;
        }

        /// <summary>
        /// Each entry is one parenthesized SQL row, built by OperationLog; ConsumeLog fills
        /// consumeLogs the same way.
        /// </summary>
        private static List<string> operationLogs = new List<string>();
        private static List<string> consumeLogs = new List<string>();
        /// <summary>
        /// Each list is handed to _flushCtx and replaced with a new empty list before the post.
        /// Records added later go into the new list, and the posted one belongs only to the
        /// callback.
        /// </summary>
        private static void Flush()
        {
            if (operationLogs.Count > 0)
            {
                EasyGame.Log.Info("flush {0} operation logs to database...", operationLogs.Count);
                var logs = operationLogs;
                operationLogs = new List<string>();
                var now = DateTime.Now;
                // The yyyyMM suffix gives one table per calendar month, created on first use. The
                // statement ends in VALUES, so the callback only appends the joined rows and a
                // semicolon.
                string sql = string.Format(@"CREATE TABLE IF NOT EXISTS `t_operation_log_{0}` (
  `id` int(11) NOT NULL AUTO_INCREMENT,
  `sid` int(11) DEFAULT NULL,
  `pid` int(11) DEFAULT NULL,
  `operation` varchar(45) DEFAULT NULL,
  `args` text,
  `result` text,
  `time` datetime DEFAULT NULL,
  PRIMARY KEY(`id`),
  KEY `t_operation_log_sid` (`sid`),
  KEY `t_operation_log_pid` (`pid`),
  KEY `t_operation_log_op` (`operation`),
  KEY `t_operation_log_time` (`time`)
) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4;
INSERT INTO t_operation_log_{0} (sid,pid,operation,args,result,time) VALUES ", now.ToString("yyyyMM"));

                // The list travels as the state argument, so the callback joins exactly the rows
                // that were swapped out.
                _flushCtx.Post(l =>
                {
                    var tmp = string.Join(",", (List<string>)l);
                    DatabaseMysql.ExecuteSQL(sql + tmp + ";");
                }, logs);
            }

            if (consumeLogs.Count > 0)
            {
                EasyGame.Log.Info("flush {0} operation logs to database...", consumeLogs.Count);
                var logs = consumeLogs;
                consumeLogs = new List<string>();
                // Consumption rows all go into one fixed table, unlike operation rows.
                string sql = "insert into t_consume_log(sid,pid,operation,moneyType,spent,`get`,`time`) values ";
                _flushCtx.Post(l =>
                {
                    var tmp = string.Join(",", (List<string>)l);
                    DatabaseMysql.ExecuteSQL(sql + tmp + ";");
                }, logs);
            }
        }

        /// <summary>
        /// Turns on file logging. The file name holds the first server id and the current month,
        /// day and time down to the second.
        /// </summary>
        void ICmdLine.WriteLog(string folder)
        {
            opLogFolder = folder;
            var now = DateTime.Now;
            opLogFile = string.Format("s{0}-{1:D2}-{2:D2} {3:D2}-{4:D2}-{5:D2}.log", serverIdList[0], now.Month, now.Day, now.Hour, now.Minute, now.Second);
        }

        /// <summary>
        /// Null and empty both become the bare word null. Other text is written unquoted and
        /// unescaped into the file line.
        /// </summary>
        static string FormatString(string s)
        {
            return string.IsNullOrEmpty(s) ? "null" : s;
        }

        /// <summary>
        /// Builds a SQL literal. Null becomes unquoted null, strings are escaped and wrapped in
        /// double quotes, and DateTime uses the sortable "s" pattern. Any other type uses plain
        /// ToString.
        /// </summary>
        static string FormatValue(object value, Type type)
        {
            if (value == null)
                return "null";
            else if (type == typeof(string))
            {
                var s = (string)value;
                // Backslashes must be doubled before quotes are escaped, or the backslash added
                // for each quote would be doubled too. For example, a"b\ becomes "a\"b\\".
                if (s.Contains('\\'))
                    s = s.Replace("\\", "\\\\");
                if (s.Contains('"'))
                    s = s.Replace("\"", "\\\"");
                if (s.Contains('\n'))
                    s = s.Replace("\n", "\\n");
                return "\"" + s + "\"";
            }
            else if (type == typeof(DateTime))
                return "\"" + ((DateTime)value).ToString("s") + "\"";
            else
                return value.ToString();
        }

        public static void OperationLog(long playerKey, string operation, string args, string result, DateTime time)
        {
            var pkey = new PlayerKey(playerKey);
            // The file is written only after WriteLog has set a name, and never for the operation
            // name that ExceptionLog passes. The database list gets every record.
            if (opLogFile != null)
            {
                if (operation != "服务器异常")
                {
                    File.AppendAllText(opLogFile, string.Format("{{ sid:{0},pid:{1},operation:\"{2}\",args:{3},result:{4},time:\"{5}\" }}\r\n", pkey.sid, pkey.pid, operation, FormatString(args), FormatString(result), time.ToString("s")));
                    var opLogInfo = new FileInfo(opLogFile);
                    // 1048576 bytes is 1 MiB. Past that, the file is moved into the folder under
                    // the same name, and a new name based on the current time takes its place.
                    if (opLogInfo.Length > 1048576L)
                    {
                        File.Move(opLogFile, opLogFolder + "/" + opLogFile);
                        var now = DateTime.Now;
                        opLogFile = string.Format("s{0}-{1:D2}-{2:D2} {3:D2}-{4:D2}-{5:D2}.log", serverIdList[0], now.Month, now.Day, now.Hour, now.Minute, now.Second);
                    }
                }
            }
            // A null operation is stored as a quoted empty string, but null args or result become
            // SQL null. The time is quoted but not escaped, since the "s" format contains no
            // quotes.
            operationLogs.Add(string.Format("({0},{1},{2},{3},{4},\"{5}\")", pkey.sid, pkey.pid, FormatValue(operation ?? string.Empty, typeof(string)), FormatValue(args,typeof(string)), FormatValue(result,typeof(string)), time.ToString("s")));
            // The check comes after the add, so a normal flush writes 201 rows.
            if (operationLogs.Count > 200)
                Flush();
        }

        /// <summary>
        /// The session must be a PokemonPlayer, or the cast throws. The call name and its JSON
        /// arguments go into args, and the exception message and stack trace go into result.
        /// </summary>
        static void ExceptionLog(object session, string name, object args, Exception ex)
        {
            Pokemon.PokemonPlayer player = (Pokemon.PokemonPlayer)session;
            OperationLog(player.Key, "服务器异常", name + " " + JSON.Serialize(args), string.Format("{0}\n{1}", ex.Message, ex.StackTrace), DateTime.Now);
        }

        /// <summary>
        /// Logs a finished call under its own name, with its arguments and result serialized to
        /// JSON.
        /// </summary>
        static void SuccessLog(object session, string name, object args, object result)
        {
            Pokemon.PokemonPlayer player = (Pokemon.PokemonPlayer)session;
            OperationLog(player.Key, name, JSON.Serialize(args), JSON.Serialize(result), DateTime.Now);
        }

        public static void ConsumeLog(long playerKey, int operation, int moneyType, int spent, string @get)
        {
            var pkey = new PlayerKey(playerKey);
            // Only get is escaped and double-quoted. The numeric columns go in as they are, and
            // the time is wrapped in single quotes.
            consumeLogs.Add(string.Format("({0},{1},{2},{3},{4},{5},'{6}')", pkey.sid, pkey.pid, operation, moneyType, spent, FormatValue(@get ?? string.Empty, typeof(string)), DateTime.Now.ToString("s")));
            if (consumeLogs.Count > 200)
                Flush();
        }

        /// <summary>
        /// Runs forever as async void. The delay comes first, so the first upload happens a minute
        /// after start. The catch is inside the loop, so one failed upload is logged and the next
        /// minute runs as usual.
        /// </summary>
        async void UploadMonitorData()
        {
            while (true)
            {
                try
                {
                    await Context.Delay(60000);
                    samples[0].Data = totalOnline;
                    ServiceManager.UploadMonitorData(DateTime.Now, samples);
                }
                catch (Exception e)
                {
                    EasyGame.Log.Error("UploadMonitorData:{0}", e.Message);
                }
            }
        }

        public override async Task<Backend.User> LoadUser(long playerKey, int uid)
        {
            EasyGame.Log.Debug("载入玩家");
            // Refuses new logins once the service has been marked as shut down.
            if (_shutDown)
                throw new Exception("the server is shutdown");
            var pkey = new PlayerKey(playerKey);
            EasyGame.Log.Info("LoadUser session id: {0} player sid: {1} pid: {2}", uid, pkey.sid, pkey.pid);
            // The player key must split into a positive sid and pid, and the sid must be one of
            // this server's ids.
            if (pkey.sid <= 0 || pkey.pid <= 0)
            {
                EasyGame.Log.Error("LoadUser:invalid sid:{0} or pid:{1},uid:{2}", pkey.sid, pkey.pid, uid);
                throw new Exception("invalid sid or pid");
            }
            if (!VeldaTec.serverIdList.Contains(pkey.sid))
            {
                EasyGame.Log.Error("LoadUser:invalid sid:{0},valid:{1}", pkey.sid, VeldaTec.serverIds);
                throw new Exception("invalid sid");
            }

            // A cached player is reloaded with the new session id and returned. totalOnline is
            // left alone here because the player was counted when first added.
            if (PokemonPlayer.HasPlayer(playerKey))
            {
                PokemonPlayer user = PokemonPlayer.GetPlayer(playerKey);
                await user.Reload(uid);
                user.Online = true;
                return user;
            }

            // While this load is awaited, another LoadUser call for the same key can add the
            // player first. That is why the cache is checked again below.
            var data = await DataStorage.LoadPlayer(playerKey);
            var player = new PokemonPlayer(uid, playerKey, data);
            player.Online = true;
            // If the race was lost, the player built here is thrown away and the cached one is
            // reloaded. This avoids a duplicate-key exception from Dictionary.Add.
            if (PokemonPlayer.HasPlayer(playerKey))
            {
                Log.Error("LoadUser:试图添加相同的键:sid:{0},pid:{1},uid:{2}", pkey.sid, pkey.pid, uid);
                PokemonPlayer user = PokemonPlayer.GetPlayer(playerKey);
                await user.Reload(uid);
                user.Online = true;
                return user;
            }
            // Counted only when a new player actually enters the cache.
            ++totalOnline;
            PokemonPlayer._players.Add(playerKey, player);
            return player;
        }

        public class TActivityData
        {
            public int sid;
            public int pid;
            public string ext;
        }
    }
}
