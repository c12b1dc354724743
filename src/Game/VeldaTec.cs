/*
 * The partial game-service class handles operator commands, data-storage notifications and
 * recharge broadcasts for the server ids this process hosts. Launch splits the sid list and
 * connects data storage, which also builds the MySQL connection string that every DatabaseMysql
 * call relies on, and then flushes. Recharge broadcasts are posted onto the service context,
 * matched against unprocessed rows in t_player_recharge, applied to the online player and marked
 * processed. DataSync and the other command handlers edit or print an online player's state,
 * choosing the action from a numeric command type and a small text format. Static fields such as
 * serverIdList, DataStorage and Cid are shared by all of these paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Backend;
using EasyGame;
using Game;
using Pokemon;

namespace Game {
    partial class VeldaTec : GameServiceBase, ICmdLine, IDataStorageNotify, PokemonBackend.IPokemonCrossServerNotify, IGameServiceImpl {
        //服务器状态检测

        public static bool _shutDown = false;
        public static bool _isIOS = false;
        public static DateTime previous = DateTime.Now;
        public static int Cid;
        // ID of the last cross-server mail to everyone that OnNewMail fetched.
        private static long LastCrossMailCut;
        private static ServiceContext _flushCtx;
        private static string opLogFolder;
        private static string opLogFile;
        /// <summary>
        /// Set by ConnectDataStorage; SendMail goes through this proxy, so mail commands depend on
        /// a completed Launch.
        /// </summary>
        public static PokemonBackend.IPokemonDataStorageProxy DataStorage { get; private set; }
        public static PokemonBackend.IPokemonCrossServerDataStorageProxy CrossServerDataStorage { get; private set; }

        /// <summary>
        /// Item id that ties the sample array below to the monitor descriptor registered in
        /// ConnectServiceManager.
        /// </summary>
        private const int Monitor_ToalOnline = 0;

        /// <summary>
        /// One sample slot whose Item matches the "在线人数" descriptor, so reported values line up
        /// with that 60-second monitor.
        /// </summary>
        private MonitorSampleData[] samples = new MonitorSampleData[] { new MonitorSampleData() { Item = Monitor_ToalOnline } };

        //模块日志开启状态
        public static bool _LoginLog = false;


        /// <summary>
        /// The base service is closed before CloseFlush runs.
        /// </summary>
        public override void Close() {
            base.Close();
            CloseFlush();
        }

         /// <summary>
         /// Accepts either a LogLevel name or the special word "loginLog"; Enum.TryParse is
         /// case-sensitive here and also accepts numeric strings, so "1" selects the level whose
         /// value is 1.
         /// </summary>
         void ICmdLine.SetLogShow(string log,bool type)
         {
             Log.Info("SetLogShow: log:{0} type:{1}", log, type);
             LogLevel curType;
             if(!Enum.TryParse(log, out curType) && log != "loginLog")
             {
                 Log.Warning("不存在的log等级:{0} {1}", log, EasyGame.JSON.Serialize(typeof(LogLevel))); 
                 return;
             }
             // "loginLog" fails TryParse and leaves curType at its default value, so returning
             // here keeps that default level from being toggled; only the _LoginLog flag changes.
             if (log.Equals("loginLog")) { _LoginLog = type; Log.Info("修改调试状态成功:{0} type:{1}",log,type); return; }
             if (type)
                 EasyGame.Log.Enable(curType);
             else
                 EasyGame.Log.Disable(curType);
             Log.Info("修改日志状态成功:{0} type:{1}",log,type);
         }

        public VeldaTec() {
            // The stub dispatches incoming game-service calls to this instance and reports each
            // call's success or exception through the two log handlers.
            var stub = new Pokemon.IGameServiceStub(this);
            stub.SuccessLog += SuccessLog;
            stub.ExceptionLog += ExceptionLog;
            AddServiceStub(stub);
        }

        Task ICmdLine.ConnectServiceManager(string uri, int port, string sessionId) {
            return base.ConnectServiceManager(uri, port, sessionId, new MonitorSampleDescData[] {
                new MonitorSampleDescData(){ Interval = 60, Name = "在线人数", Item = Monitor_ToalOnline, Unit = "人" },
            });
        }

        protected override void OnServiceBroadcastMessage(string sender, string subject, string body) {
            base.OnServiceBroadcastMessage(sender, subject, body);
            // Only "recharge" messages with a body are handled; the body is an OrderItem
            // serialized as JSON.
            if (subject == "recharge"&&!string.IsNullOrEmpty(body)) {
                // The work is posted to the service context so that player lookups and Recharge
                // run there rather than on the broadcast caller.
                this.Context.Post(async (_) => {
                    OrderItem order_item = EasyGame.JSON.Parse<OrderItem>(body);
                    PlayerKey pk = new PlayerKey(order_item.sid, order_item.pid);
                    // A zero sid or pid means the body did not carry a usable key, so the order is
                    // logged and dropped.
                    if (pk.sid == 0 || pk.pid == 0) {
                        Log.Error("OnServiceBroadcastMessage:sender:{0},subject:{1},body:{2}", sender, subject, body);
                        return;
                    }
                    // Broadcasts reach every service, so orders for servers not hosted here are
                    // ignored silently.
                    if (!serverIdList.Contains(pk.sid)) return;
                    if (PokemonPlayer.HasPlayer(pk)) {
                        PokemonPlayer player = PokemonPlayer.GetPlayer(pk);
                        // Only rows with state 0 match, so an order already marked processed is
                        // never applied twice through this path.
                        List<OrderItem> orders = await DatabaseMysql.QueryObjectsAsync<OrderItem>("select * from t_player_recharge where sid=@p0 and pid=@p1 and platform=@p2 and orderid=@p3 and state=@p4;", order_item.sid, order_item.pid, order_item.platform, order_item.orderid, 0);
                        if (orders.Count == 0) return;
                        OrderItem order = orders[0];
                        //已经在线充值过一次了
                        if (player.orders.Contains(order.id)) return;
                        // The row is set to state 1 only after Recharge completes; if Recharge
                        // throws, the row stays at 0.
                        await player.Recharge(order);
                        await DatabaseMysql.ExecuteSQLAsync("update t_player_recharge set state=@p0 where id=@p1;", 1, order.id);
                    }
                    else {
                        // An offline player's order is left at state 0 in the table and is not
                        // applied here.
                        Log.Warning("OnServiceBroadcastMessage:sender:{0},subject:{1},body:{2},player is not online", sender, subject, body);
                    }
                }, null);
            }
        }

        //DataStorage Code Start
        protected override async Task ConnectDataStorage(string name, string secret, object handler, string dbName = "DataStorage") {
            await base.ConnectDataStorage(name, secret, handler, dbName);
            DataStorage = new PokemonBackend.IPokemonDataStorageProxy(DataStorageProxy);
            // Both connect methods write the same DatabaseMysql.coninfo, so whichever ran last
            // decides which database the SQL helpers use.
            DatabaseMysql.coninfo = String.Format("Server={0}; Database={1}; Uid={2}; Pwd={3}; CharSet=utf8;Port={4};", DataStorage.databaseInfo.host, DataStorage.databaseInfo.name, DataStorage.databaseInfo.user, DataStorage.databaseInfo.pwd, DataStorage.databaseInfo.port);
            Log.Info("DataStorage database connect: Server={0}; Database={1}; Port={2}", DataStorage.databaseInfo.host, DataStorage.databaseInfo.name, DataStorage.databaseInfo.port);
        }

        /// <summary>
        /// The cross-server variant connects with a cross-server notify handler and wraps the same
        /// DataStorageProxy in the cross-server proxy type.
        /// </summary>
        protected async Task ConnectCrossServerDataStorage(string name, string secret, PokemonBackend.IPokemonCrossServerNotify handler, string dbName = "DataStorage") {
            await base.ConnectDataStorage(name, secret, handler, dbName);
            CrossServerDataStorage = new PokemonBackend.IPokemonCrossServerDataStorageProxy(DataStorageProxy);
            DatabaseMysql.coninfo = String.Format("Server={0}; Database={1}; Uid={2}; Pwd={3};CharSet=utf8;Port={4};", CrossServerDataStorage.databaseInfo.host, CrossServerDataStorage.databaseInfo.name, CrossServerDataStorage.databaseInfo.user, CrossServerDataStorage.databaseInfo.pwd, CrossServerDataStorage.databaseInfo.port);
            Log.Info("CrossServerDataStorage database connect: Server={0}; Database={1}; Port={2}", CrossServerDataStorage.databaseInfo.host, CrossServerDataStorage.databaseInfo.name, CrossServerDataStorage.databaseInfo.port);
        }

        void IDataStorageNotify.OnLoadActivePlayers(List<PlayerData> players) {
        }

        /// <summary>
        /// Only a player with a live connection is told about new mail; mail for offline players
        /// waits in storage.
        /// </summary>
        void IDataStorageNotify.OnPlayerMail(long playerKey) {
            if (PokemonPlayer.HasPlayer(playerKey)) {
                PokemonPlayer player = PokemonPlayer.GetPlayer(playerKey);
                IGameNotifyProxy.OnNewMail(player.Connection);
            }
        }

        void IDataStorageNotify.OnPlayerRecharge(List<OrderItem> orders) {
            Log.Error("OnPlayerRecharge:not implemented");
        }

        void IDataStorageNotify.OnPlayersMail(List<long> playerKeys) {
            // The count is read once before the loop; offline keys in the list are skipped.
            for (int i = 0, c = playerKeys.Count; i < c; ++i) {
                if (PokemonPlayer.HasPlayer(playerKeys[i])) {
                    PokemonPlayer player = PokemonPlayer.GetPlayer(playerKeys[i]);
                    IGameNotifyProxy.OnNewMail(player.Connection);
                }

            }
        }
        //DataStorage Code End

        private async void UpdateOnlinePlayerCount(DateTime previous, DateTime now) {
            TimeSpan time1 = previous.TimeOfDay;
            TimeSpan time2 = now.TimeOfDay;
            // Example: previous 10:14 gives 14/15 = 0 and now 10:16 gives 16/15 = 1; they differ,
            // so the column index is 10*4+1 = 41, written as quarter41.
            int quarter1 = time1.Minutes / 15;
            int quarter2 = time2.Minutes / 15;
            if (quarter1 != quarter2) {
                Log.Debug("记录在线玩家人数 {0} : {1}", (time2.Hours * 4 + quarter2), User.UserCount);
                // Counts online players per server id; a sid with nobody online is absent from the
                // dictionary and reads as 0 below.
                Dictionary<int, int> pcount = new Dictionary<int, int>();
                foreach (var player in PokemonPlayer.AllPlayers) {
                    int count = 0;
                    if (pcount.TryGetValue(player.SID, out count) == false)
                    {
                        pcount.Add(player.SID, 1);
                    }
                    else
                        pcount[player.SID] = count + 1;
                }
                // One t_online row is kept per calendar day and sid, holding the quarter columns
                // for that day.
                var date = now.Date;
                for (int i = 0; i < serverIdList.Length; ++i) {
                    int count = 0;
                    pcount.TryGetValue(serverIdList[i], out count);
                    // "select 1" returns 1 when the row exists and nothing otherwise;
                    // Convert.ToInt32 turns a null result into 0, so a missing row fails the
                    // check.
                    object result = await DatabaseMysql.ExecuteScalarAsync("select 1 from t_online where time = @p0 and sid=@p1;", date, serverIdList[i]);
                    if (Convert.ToInt32(result) != 1) {
                        //不存在，当前也没人在线
                        if (count == 0) continue;
                        //不存在，插入
                        await DatabaseMysql.ExecuteSQLAsync("insert into t_online(`time`,`sid`) values(@p0,@p1);", date, serverIdList[i]);
                    }
                    // The column name and count are formatted into the SQL text because a column
                    // name cannot be a parameter; the index ranges from 0 to 95.
                    await DatabaseMysql.ExecuteSQLAsync(string.Format("update t_online set quarter{0} = {1} where time=@p0 and sid=@p1;", (time2.Hours * 4 + quarter2), count), date, serverIdList[i]);
                }
            }
        }
        public static string serverIds;
        /// <summary>
        /// Used as the filter for which sids recharge messages, recharge commands and online
        /// statistics apply to.
        /// </summary>
        public static int[] serverIdList;
        public static string AccountConnString;
        void ICmdLine.CheckTable() {
            GameTables.CheckTable();
        }
        void ICmdLine.InitWordFilter(string path, string fileName) {
            GameTables.InitWordFilter(path, fileName);
        }
        void ICmdLine.ExeMysql(string sql) {
            // Every '|' becomes a space before execution, so the statement cannot contain a
            // literal pipe.
            sql = sql.Replace('|', ' ');
            int result = DatabaseMysql.ExecuteNonQuery(sql);
            EasyGame.Log.Debug(string.Format("执行SQL:{0} 成功！返回值：{1}", sql, result));
        }

        /// <summary>
        /// Acts only on a player currently in memory; the type value is cast to DataSyncType and
        /// picks one edit or print action, each with its own data format.
        /// </summary>
        void ICmdLine.DataSync(int sid, int pid, int type, string data) {
            PlayerKey key = new PlayerKey(sid, pid);
            PokemonPlayer player = PokemonPlayer.GetPlayerOrEmpty(key);
            if (player == null) {
                EasyGame.Log.Error(string.Format("目标玩家当前没在线 sid:{0} pid:{1}", sid, pid));
                return;
            }
            DataSyncType dtype = (DataSyncType)type;
            switch (dtype) {
                case DataSyncType.Use:
                    try {
                        // Format is "add&itemId;count" or "del&itemId;count"; for example
                        // "add&1001;5" calls AddAnything(1001, 5), and a malformed string is
                        // caught below and logged.
                        string[] orders = data.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
                        string[] items = orders[1].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        if (orders[0].Equals("add")) { player.AddAnything(int.Parse(items[0]), int.Parse(items[1]), "直接获得!"); }
                        else if (orders[0].Equals("del")) { player.SpendAnything(int.Parse(items[0]), int.Parse(items[1]), "回收系统直接回收", "", -1, OperationType.None, "无"); }
                        else { EasyGame.Log.Error("未知的命令:" + orders[0] ?? ""); return; }
                    }
                    catch (Exception e) {
                        EasyGame.Log.Error(string.Format("修改失败：{0}",e.Message));
                        return;
                    }
                    EasyGame.Log.Info("修改物品操作成功!");
                    return;
                case DataSyncType.EditDiamond:
                    player.Info.gem = int.Parse(data);
                    player.UpdatePlayerInfo(true);
                    EasyGame.Log.Info("修改钻石操作成功!");
                    return;
                case DataSyncType.EditEfId:
                    try {
                        // Format is "elfId&atk|def|hp|spAtk|spDef|speed"; for example
                        // "12&31|30|29|28|27|26" sets elf 12's atk to 31 and its speed to 26.
                        string[] orders = data.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
                        string[] propertys = orders[1].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        PmInfo elf = player.GetElfById(int.Parse(orders[0]));
                        elf.Info.iv.atk = int.Parse(propertys[0]);
                        elf.Info.iv.def = int.Parse(propertys[1]);
                        elf.Info.iv.hp = int.Parse(propertys[2]);
                        elf.Info.iv.spAtk = int.Parse(propertys[3]);
                        elf.Info.iv.spDef = int.Parse(propertys[4]);
                        elf.Info.iv.speed = int.Parse(propertys[5]);
                        player.Update(false, "units");
                    }
                    catch (Exception e) {
                        EasyGame.Log.Error(string.Format("修改失败：{0}", e.Message));
                        return;
                    }
                    EasyGame.Log.Info("修改玩家个体值操作成功!");
                    return;
                case DataSyncType.EditLevelId:
                    try {
                        int intData;
                        // Non-numeric or negative text is rejected before the level is written.
                        if (!int.TryParse(data, out intData) || intData < 0)
                        {
                            Log.Warning("data is not number");
                            return;
                        }

                        player.Ext.levelId = intData;
                        player.Update(false, "ext");
                    }
                    catch (Exception e) {
                        EasyGame.Log.Error(string.Format("修改失败：{0}", e.Message));
                        return;
                    }
                    EasyGame.Log.Info("修改玩家关卡操作成功!");
                    return;
                case DataSyncType.EditQuest:
                    try {
                        int taskId;
                        if (!int.TryParse(data, out taskId) || taskId < 0)
                        {
                            Log.Warning("data is not number");
                            return;
                        }
                        // Zero does not name a task; it sets fOpenId to the row count of the 功能开放
                        // table.
                        if (taskId == 0)
                        {
                            player.Ext.fOpenId = GameTables.功能开放.Count;
                            player.Update(false, "ext");
                        }
                        else
                        {
                            // An id with no table row leaves task null, and the property access
                            // then throws into the catch, which logs the failure.
                            var task = GameTables.任务.FirstOrDefault(e => e.id == taskId);
                            // Only type 3 tasks may be set, matching the message that only guide
                            // tasks are editable.
                            if (task.type != 3)
                            {
                                Log.Error("只可修改引导任务");
                                return;
                            }
                            var quests = player.GetQuests(QuestCategory.Wizard);
                            // The wizard quest with start equal to 100 is overwritten in place
                            // with the new id, progress 0 and state 0, then saved under
                            // "wizardQuests".
                            var quest = quests.FirstOrDefault(e => e.start == 100);
                            quest.id = taskId;
                            quest.progress = 0;
                            quest.state = 0;
                            player.Update(false, "wizardQuests");
                        }
                    }
                    catch (Exception e) {
                        EasyGame.Log.Error(string.Format("修改失败：{0}", e.Message));
                        return;
                    }
                    EasyGame.Log.Info("修改玩家任务操作成功!");
                    return;
                case DataSyncType.EditVipExp:
                    player.Info.vipExp = int.Parse(data);
                    player.UpdatePlayerInfo(true);
                    EasyGame.Log.Info("修改vip经验操作成功!");
                    return;
                case DataSyncType.PrintPlayerIfo:
                    EasyGame.Log.Info(EasyGame.JSON.Serialize(player.Info));
                    return;
                case DataSyncType.PrintPlayerExt:
                    EasyGame.Log.Info(EasyGame.JSON.Serialize(player.Ext));
                    return;
                case DataSyncType.EditConsumption:
                    player._activityInfo.eventInfo.consumption.amount = int.Parse(data);
                    player.UpdateEventInfo(true);
                    return;
                case DataSyncType.PrintPlayerPms:
                    EasyGame.Log.Info(EasyGame.JSON.Serialize(player._pms.Select(e => e.Data)));
                    return;
            }
            // Reached only when the type matches none of the cases, since every case returns.
            EasyGame.Log.Error("无效的命令!");
        }
        void ICmdLine.SetServer(string agentPrefix, string dbName, string sids) {
            SetServerImpl(agentPrefix, dbName, sids);
        }

        async Task ICmdLine.Launch(string agentPrefix, string dbName, string sids) {
            this.agentPrefix = agentPrefix;

            // Example: "1,2,,3" yields [1,2,3] because empty entries are dropped; a non-numeric
            // entry makes int.Parse throw.
            int[] sidList = sids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(i => int.Parse(i)).ToArray();

            // The same list becomes "s1;s2;s3".
            serivcePath = string.Join(";", from i in sidList select "s" + i);

            // This instance is passed as the handler, so the IDataStorageNotify callbacks above
            // arrive here.
            await ConnectDataStorage(Name, "hello", this, dbName);

            Flush();

            Log.Info("完成清理工作!");
        }

        async void ICmdLine.SetCrossServer(string dbName, int cid) {
            ConnectCrossServerDataStorage(dbName, cid);
            // Clearing robotLastUpTime sets it back to null before the cross-server id is stored.
            robotLastUpTime = null;
            Cid = cid;
        }

        void ICmdLine.LoadTable(string path) {
            string filepath = "";

            // The constants CSV is loaded first and separately, before GameTables.Load, using '|',
            // ',' and ';' as separators.
            filepath = string.Format("{0}/TConstants_常量.csv", path);
            Log.Info("Load {0}", filepath);
            Pokemon.GameTables.Constant = Pokemon.Constant.LoadCSV(filepath,new char[]{ '|', ',', ';' }, '|');

            Log.Info("daily reset time:{0}", GameTables.Constant.DailyResetTime);

            Pokemon.GameTables.Load(path);
            NickNameGenarator.Init();
            // Parsing runs after Load and the nickname generator init, so it sees the loaded
            // tables.
            Pokemon.GameTables.ParseTable();
        }

        async Task ICmdLine.save() {
            // The save is only queued on the service context; Flush below runs right after
            // queuing, not after the save finishes.
            this.Context.Post((_) => {
                PokemonPlayer.SaveAllPlayers();
                Guild.Save();
                WordTreasure.SaveTreasure();
                Log.Info("save finished");
            }, null);
            Flush();
        }

        void ICmdLine.DebugEnable(bool enable) {
            Log.Info("DebugEnable:{0}", enable);
            if (enable) EasyGame.Log.Enable(EasyGame.LogLevel.Debug); else EasyGame.Log.Disable(EasyGame.LogLevel.Debug);
        }

        /// <summary>
        /// items is "itemId;count&amp;itemId;count"; for example "1001;5&amp;2002;1" becomes two
        /// mail items, and the raw string is also put into {value} in the GM title and message.
        /// </summary>
        async Task ICmdLine.SendMail(int sid, int pid, string items) {
            PlayerKey key = new PlayerKey((short)sid, pid);
            PlayerMailInfo mail = new PlayerMailInfo();
            mail.createTime = this.Context.Time;
            // The mail expires 30 days after creation, measured by the service context clock.
            mail.expiredTime = mail.createTime.AddDays(30);
            mail.from = "[客服]";
            mail.items = new List<Item>();
            string[] allItem = items.Split('&');
            foreach (string item in allItem) {
                int[] spiItems = item.Split(';').Select(i => int.Parse(i)).ToArray();
                mail.items.Add(new Item(spiItems[0], spiItems[1]));
            }
            mail.message = GameTables.Constant.GMMailMessage.Replace("{value}", items);
            mail.title = GameTables.Constant.GMMailTitle.Replace("{value}", items);
            await VeldaTec.DataStorage.SendMailAsync(key, "", EasyGame.JSON.Serialize(mail), "");
            IGameNotifyProxy.OnNewMail(key);
        }

        async Task ICmdLine.Recharge(int sid, int pid, int money, int adddiamond,int id) {
            EasyGame.Log.Info("Recharge:sid:{0},pid:{1},money:{2},adddiamond{3},id:{4}", sid, pid, money, adddiamond, id);
            if (!serverIdList.Contains(sid))
            {
                Log.Error("sid:{0} 不在log服中!", sid);
                return;
            }
            // The sid is narrowed to short when the key is built.
            Game.PlayerKey key = new Game.PlayerKey((short)sid, pid);
            if (PokemonPlayer.HasPlayer(key)) {
                PokemonPlayer player = PokemonPlayer.GetPlayer(key);
                // An online player receives the order built from id, money and adddiamond
                // directly.
                await player.Recharge(new Backend.OrderItem(id, money, adddiamond));
            }
            else {
                // For an offline player the row is only set to state 1 here; no diamonds are
                // granted in this branch.
                await DatabaseMysql.ExecuteSQLAsync("update t_player_recharge set state=@p0 where id=@p1;", 1, id);
            }
        }

        /// <summary>
        /// Logs a performance report every 60 seconds until printProfile is cleared; the flag also
        /// stops a second loop from starting.
        /// </summary>
        private async void BeginProfilePrint() {
            if (printProfile) return;
            printProfile = true;
            try {
                // Clearing the flag stops the loop only after the current delay ends and that last
                // report is written.
                while (printProfile) {
                    this.Context.BeginPerformanceMonitor();
                    await this.Context.Delay(60000);
                    Log.Logger logger = Log.BeginLog(LogLevel.Info, "性能数据分析: \n", "");
                    logger.Append(this.Context.EndPerformanceMonitor().Format());
                    logger.Append("协议性能统计:\n");
                    logger.Append(PerfStatistic.Format());
                    // Protocol statistics are cleared after each report, so each report covers
                    // only its own minute.
                    PerfStatistic.Clear();
                    logger.Commit();
                }
            }
            finally {
                // The flag is reset even when a report throws, so PrintProfile can start the loop
                // again.
                printProfile = false;
            }
        }
        void ICmdLine.PrintProfile() {
            // Acts as a toggle: it stops a running loop or starts a new one.
            if (printProfile) printProfile = false; else BeginProfilePrint();
        }

        private bool printProfile = false;
        //获取全服事件奖励
        public Dictionary<int,Dictionary<int,string>> allServerEventReward = new Dictionary<int,Dictionary<int,string>>();

        async Task ICmdLine.test() {
        }
    }
}
