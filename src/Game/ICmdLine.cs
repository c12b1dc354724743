/*
 * Declares the command set a host can run against the game server. It covers connecting and
 * launching, database and table setup, cross-server settings, player sanctions, mail and recharge,
 * robots, data restores and logging. Members returning Task are awaitable, and the rest complete
 * synchronously. The interface has no access modifier, so it is internal and only this assembly
 * can implement or use it.
 */
namespace Game
{
    interface ICmdLine
    {
        System.Threading.Tasks.Task ConnectServiceManager(string uri, int port, string sessionId);
        System.Threading.Tasks.Task Launch(string agentPrefix, string dbName, string sids);
        void SetConnectionString(string connString);
        void SetAccountConnString(string accountConnString);
        void LoadTable(string path);
        void SetThroneCrosserver(bool type);
        void InitThroneCrosserver(int cid, bool init);
        void SetCrossServer(string dbName, int cid);
        void CheckTable();
        System.Threading.Tasks.Task save();
        System.Threading.Tasks.Task test();
        void DebugEnable(bool enable);
        System.Threading.Tasks.Task SendMail(int sid, int pid, string items);
        System.Threading.Tasks.Task Recharge(int sid, int pid, int money, int adddiamond, int id);
        void CreateRobots(int sid);
        System.Threading.Tasks.Task UpdateRobots(int sid);
        void ShutDown();
        void KickOut(int sid, int pid, string reason);
        void Ban(int sid, int pid, string reason);
        void ReleaseBan(int sid, int pid);
        void Mute(int sid, int pid, int hours, string reason);
        void ReleaseMute(int sid, int pid);
        void WriteLog(string folder);
        void PrintProfile();
        void InitWordFilter(string path, string fileName);
        void SetServer(string agentPrefix, string dbName, string sids);
        void SetIOS(bool ios);
        void DataSync(int sid, int pid, int type, string data);
        void ExeMysql(string sql);
        /// <summary>
        /// AllPlayersRestore and PlayersRestore each take a restore type, a point and a callback
        /// name. CallBackRestore takes only such a name as its argument.
        /// </summary>
        System.Threading.Tasks.Task AllPlayersRestore(int sid, string type, string point, string callBackName);
        System.Threading.Tasks.Task CallBackRestore(string callBackName);
        System.Threading.Tasks.Task PlayersRestore(string pks, string type, string point, string callBackName);
        void FreshBeast();
        void SetLogShow(string log, bool type);
        void UpdateShopState(int type, bool state);
        void StopCrossServer();
    }
}
