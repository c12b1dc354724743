using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;
using Pokemon;

namespace Game
{
    /// <summary>
    /// 巅峰王座. Every row of 竞技场精灵大师机器人 is one seat (attribute = throne id, rank); a seat
    /// with key 0 is held by the table's robot. Seats are kept per server in t_throne, or, while
    /// _isThroneCrossSever is set, in the cross-server storage.
    /// </summary>
    public class Throne
    {
        public static bool _isThroneCrossSever;
        /// <summary>
        /// Id of the latest change this server sent to the cross-server storage, so its own change
        /// coming back is skipped.
        /// </summary>
        public static string _requestguid;
        //跨服王座数据
        public static List<ThroneInfo> _CrossServerWangs = new List<ThroneInfo>();
        //本服王座数据(sid,seats)
        static Dictionary<int, List<ThroneInfo>> _wangs = new Dictionary<int, List<ThroneInfo>>();

        /// <summary>
        /// A t_throne row: the seat (tid, rank) and its ThroneInfo as JSON.
        /// </summary>
        public class ThroneRow
        {
            public int tid;
            public int rank;
            public string data;
        }

        /// <summary>
        /// 加载王座数据
        /// </summary>
        public static async void LoadwangsData()
        {
            try
            {
                if (_isThroneCrossSever)
                {
                    List<ThroneInfo> temp = await VeldaTec.CrossServerDataStorage.GetCrossServerThrone(VeldaTec.Cid);
                    if (temp == null)
                        temp = new List<ThroneInfo>();
                    var added = AddMissingSeats(temp);
                    _CrossServerWangs = temp;
                    if (added.Count > 0)
                        SendCrossServerChange(added);
                    return;
                }
                foreach (var sid in VeldaTec.serverIdList)
                {
                    var rows = await DatabaseMysql.QueryObjectsAsync<ThroneRow>("select * from t_throne where sid=@p0;", sid);
                    var seats = new List<ThroneInfo>();
                    if (rows != null)
                    {
                        foreach (var row in rows)
                        {
                            var seat = JSON.Parse<ThroneInfo>(row.data);
                            if (seat == null)
                                continue;
                            seat.tid = row.tid;
                            seat.rank = row.rank;
                            seats.Add(seat);
                        }
                    }
                    var added = AddMissingSeats(seats);
                    _wangs[sid] = seats;
                    if (added.Count > 0)
                        UpateThroneData(added, sid);
                }
            }
            catch (Exception e)
            {
                Log.Error("{0}\n{1}", e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// Adds a robot seat for every table row that has none yet and returns the added seats.
        /// </summary>
        static List<ThroneInfo> AddMissingSeats(List<ThroneInfo> seats)
        {
            var added = new List<ThroneInfo>();
            foreach (var t in GameTables.竞技场精灵大师机器人)
            {
                if (seats.Any(e => e.tid == t.attribute && e.rank == t.rank))
                    continue;
                var seat = new ThroneInfo { tid = t.attribute, rank = t.rank };
                seats.Add(seat);
                added.Add(seat);
            }
            return added;
        }

        /// <summary>
        /// 重置跨服王座: with init set, every seat of the cross-server group cid goes back to its
        /// robot and the reset is sent to the cross-server storage.
        /// </summary>
        public static void SetCrossServerThroneInitValue(int cid, bool init)
        {
            if (cid != VeldaTec.Cid)
            {
                Log.Warning("跨服王座初始化的cid不属于当前服务器:{0}", cid);
                return;
            }
            if (!init || VeldaTec.CrossServerDataStorage == null)
                return;
            var seats = new List<ThroneInfo>();
            AddMissingSeats(seats);
            _CrossServerWangs = seats;
            SendCrossServerChange(seats);
        }

        static void SendCrossServerChange(List<ThroneInfo> change)
        {
            _requestguid = Guid.NewGuid().ToString("N");
            VeldaTec.CrossServerDataStorage.UpdateThrone(VeldaTec.Cid, change, _requestguid);
        }

        /// <summary>
        /// 所有王座的座位
        /// </summary>
        public static List<ThroneInfo> GetThronesInfo(int sid)
        {
            if (_isThroneCrossSever)
                return _CrossServerWangs;
            List<ThroneInfo> seats;
            if (!_wangs.TryGetValue(sid, out seats))
                return new List<ThroneInfo>();
            return seats;
        }

        /// <summary>
        /// 指定王座的座位, null when the throne has none
        /// </summary>
        public static List<ThroneInfo> GetThroneInfo(int sid, int tid)
        {
            var seats = GetThronesInfo(sid).Where(e => e.tid == tid).ToList();
            return seats.Count == 0 ? null : seats;
        }

        /// <summary>
        /// 玩家在指定王座的座位, null when the player holds none there
        /// </summary>
        public static ThroneInfo GetThronePlayer(int sid, int tid, int pid)
        {
            return GetThronesInfo(sid).FirstOrDefault(e => e.tid == tid && e.id.sid == sid && e.id.pid == pid);
        }

        /// <summary>
        /// Stores the changed seats: in t_throne for this server, or in the cross-server storage.
        /// </summary>
        public static async void UpateThroneData(List<ThroneInfo> change, int sid)
        {
            if (_isThroneCrossSever)
            {
                SendCrossServerChange(change);
                return;
            }
            try
            {
                foreach (var seat in change)
                {
                    await DatabaseMysql.ExecuteSQLAsync("replace into t_throne(`sid`,`tid`,`rank`,`data`) values(@p0,@p1,@p2,@p3);",
                        sid, seat.tid, seat.rank, JSON.Serialize(seat));
                }
            }
            catch (Exception e)
            {
                Log.Error("{0}\n{1}", e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// 对第一份数据进行更新赋值
        /// </summary>
        public static void UpdateThroneInfo(ref ThroneInfo data, ThroneInfo update)
        {
            // Only copies between records of the same seat.
            if (data.tid != update.tid || data.rank != update.rank)
            {
                Log.Error("王座无法将不匹配的座位进行赋值!");
                return;
            }
            data.id = update.id;
            data.info = update.info;
            data.home = update.home;
            data.battleProgress = update.battleProgress;
            data.newEquips = update.newEquips;
            data.team = update.team;
            data.throne = update.throne;
            data.units = update.units;
        }

        /// <summary>
        /// 王座每日结算: every player seat of a server hosted here gets its rank's Loots by mail.
        /// </summary>
        public static void ThroneDailyResult()
        {
            foreach (var sid in VeldaTec.serverIdList)
            {
                foreach (var seat in GetThronesInfo(sid))
                {
                    if ((long)seat.id == 0 || seat.id.sid != sid)
                        continue;
                    var t = GameTables.竞技场精灵大师机器人.FirstOrDefault(e => e.attribute == seat.tid && e.rank == seat.rank);
                    if (t == null || string.IsNullOrEmpty(t.Loots))
                        continue;
                    PokemonPlayer.SendSystemMail((long)seat.id, "巅峰王座", string.Format("您在巅峰王座中位列第{0}名，获得了每日排名奖励", seat.rank), t.Loots);
                }
            }
        }
    }
}
