/*
 * Keeps gym rankings for each server: every player has one score slot per gym room, and each room
 * keeps the list of players ranked in it, with both stored in MySQL tables. Load must run first,
 * because it fills the player map before it builds the rooms. AllocRooms reads that map to fill
 * each room's ranks, and it caches each server's room list after the first call. UpdateRankValue
 * records a player's gains in memory and in the database. Once a day, Update shifts each room's
 * players down one room, halving their values, and sets the new room owners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pokemon
{
    public class Pokemon_GYM
    {
        /// <summary>
        /// Length of each player's ranks array, matching the score columns v1 to v9 that the
        /// inserts and updates write in t_gym_ranks.
        /// </summary>
        public static int _roomCount = 9;

        /// <summary>
        /// Keyed by the long form of a player key. Each entry's ranks array is indexed by room
        /// position, and each slot is the same PlayerRankData object that sits in that room's ranks
        /// list.
        /// </summary>
        private static Dictionary<long, PlayerRank> _allPlayerRank = new Dictionary<long, PlayerRank>();
        /// <summary>
        /// Keyed by server id. Each list holds one room per gym table row, in table order.
        /// </summary>
        private static Dictionary<int, List<GYMRoom>> _rooms = new Dictionary<int, List<GYMRoom>>();

        #region 游戏业务逻辑

        public static async Task Load()
        {
            // The server ids are joined into the SQL text itself, so this single query loads the
            // ranks of every configured server at once.
            string selectRankSql = string.Format("select * from `t_gym_ranks` where `sid` in ({0});", string.Join(",", Game.VeldaTec.serverIdList));
            List<PlayerGYMRankData> rankDatas = await Game.DatabaseMysql.QueryObjectsAsync<PlayerGYMRankData>(selectRankSql);
            foreach (PlayerGYMRankData rankData in rankDatas)
            {
                Game.PlayerKey pk = new Game.PlayerKey(rankData.sid, rankData.pid);
                // Player info is fetched one at a time, one await per row. Add throws if two rows
                // give the same key.
                PlayerInfo info = await PRankServer.GetPlayerInfo(pk);
                _allPlayerRank.Add(pk, rankData.ToPlayerRank(info));
            }
            string selectRoomSql = "select * from `t_gym_room` where `sid`=@p0;";
            for (int i = 0, length = Game.VeldaTec.serverIdList.Length; i < length; i++)
            {
                int sid = Game.VeldaTec.serverIdList[i];
                List<GYMRoomData> roomDatas = await Game.DatabaseMysql.QueryObjectsAsync<GYMRoomData>(selectRoomSql, sid);
                // The ranks must already be in the map at this point, because AllocRooms builds
                // each room's ranks from it.
                List<GYMRoom> rooms = await AllocRooms(sid, roomDatas);
            }
        }

        public static async Task Update(DateTime pre, DateTime now)
        {
            // This fires only on the tick where pre and now straddle the closing time. For
            // example, with closing at 22:00, a pre of 21:59 and a now of 22:00 trigger it once;
            // later ticks on the same day do not.
            if (pre.TimeOfDay < GameTables.Constant.GYMClosingHoursReal && now.TimeOfDay >= GameTables.Constant.GYMClosingHoursReal)
            {
                List<GYMRoom>[] rooms = _rooms.Values.ToArray();
                for (int i = 0, length = rooms.Length; i < length; i++)
                {
                    List<GYMRoom> roomList = rooms[i];
                    int roomCount = roomList.Count;
                    // Walks from the first room up, so each room pulls from a successor that has
                    // not been reset yet in this pass.
                    for (int j = 0; j < roomCount; j++)
                    {
                        GYMRoom room = roomList[j];
                        await GYMRoomReset(room, roomList, j, roomCount);
                        room.SendOwnerReward();
                    }
                }
            }
        }

        /// <summary>
        /// Moves every player of the room at index + 1 into this room, unless they are already
        /// ranked in it. The last room has no successor, so it returns without changes, and in that
        /// case Update only sends its owner reward.
        /// </summary>
        private static async Task GYMRoomReset(GYMRoom room, List<GYMRoom> roomList, int index, int roomCount)
        {
            if (index + 1 >= roomList.Count) return;
            GYMRoom nextRoom = roomList[index + 1];
            List<PlayerRankData> moved = new List<PlayerRankData>();
            for (int i = 0, length = nextRoom.ranks.Count; i < length; i++)
            {
                PlayerRankData nextRankData = nextRoom.ranks[i];
                if (room.ranks.Any(r => r.info.id == nextRankData.info.id)) continue;
                PlayerRankData rankData = new PlayerRankData();
                rankData.info = nextRankData.info;
                // Integer halving, so a value of 7 becomes 3. The full value 7 is then appended to
                // the carried points history.
                rankData.value = nextRankData.value / 2;
                rankData.points = nextRankData.GetPoints();
                rankData.points.Add(nextRankData.value);
                // The database column is chosen by the room's data id, while the in-memory slot is
                // chosen by list position.
                await UpdatePlayerRankValue(rankData.info.id, nextRoom.data.id, 0);
                await UpdatePlayerRankValue(rankData.info.id, room.data.id, rankData.value);
                PlayerRank playerRank = GetPlayerRank(rankData.info.id);
                playerRank.ranks[index] = rankData;
                playerRank.ranks[index + 1] = null;
                moved.Add(nextRankData);
                room.ranks.Add(rankData);
            }
            // Removal happens after the loop, so the loop over nextRoom.ranks never sees its list
            // change.
            nextRoom.ranks.RemoveAll(moved.Contains);
            room._dirty = nextRoom._dirty = true;
            // The highest value comes first, and equal values are ordered by the higher task
            // level. The top entry becomes the owner below.
            List<PlayerRankData> ranks = room.ranks.OrderByDescending(m => m.value).ThenByDescending(m => m.info.taskLevel).ToList();
            // The successor's most recent level is appended to this room's level history, whether
            // or not any player moved.
            room.levels.Add(nextRoom.levels[nextRoom.levels.Count - 1]);
            string updateRoomSql = "update `t_gym_room` set `sid`=@p0,`psid`=@p1,`ppid`=@p2,`rank`=@p3,`level`=@p4,`levels`=@p5 where `sid`=@p0 and `id`=@p6;";
            if (ranks.Count == 0)
            {
                // A room with no ranked players is cleared: it gets no owner, rank 0 and level 0,
                // and only its level list is saved.
                room.data.psid = room.data.ppid = 0;
                room.data.rank = 0;
                await Game.DatabaseMysql.ExecuteSQLAsync(updateRoomSql, room.data.sid, 0, 0, 0, 0, EasyGame.JSON.Serialize(room.levels), room.data.id);
                return;
            }
            PlayerRankData pRankData = ranks[0];
            room.data.sid = pRankData.info.sid;
            room.data.psid = pRankData.info.sid;
            room.data.ppid = pRankData.info.pid;
            room.data.rank = 1;
            // The owner's current value is added to its points history a second time.
            ranks[0].points.Add(ranks[0].value);
            // The room row is keyed by its sid and id, and its sid is set to the owner's server.
            await Game.DatabaseMysql.ExecuteSQLAsync(updateRoomSql, ranks[0].info.sid, pRankData.info.sid, pRankData.info.pid, 1, nextRoom.levels[nextRoom.levels.Count - 1], EasyGame.JSON.Serialize(room.levels), room.data.id);
        }
        #endregion

        #region PlayerRank

        /// <summary>
        /// Returns null when the player has no rank entry yet.
        /// </summary>
        public static PlayerRank GetPlayerRank(long playerKey)
        {
            PlayerRank playerRank;
            _allPlayerRank.TryGetValue(playerKey, out playerRank);
            return playerRank;
        }

        /// <summary>
        /// 更新排名值
        /// </summary>
        public static async Task UpdateRankValue(int sid, PlayerInfo info, int roomId, int value)
        {
            // A zero change is skipped before any room or database work.
            if (value == 0) return;
            try
            {
                List<GYMRoom> rooms = await AllocRooms(sid);
                // roomId is 1-based: room 1 maps to list index 0 and to column v1. Ids outside the
                // list are ignored without any error.
                if (roomId >= 1 && roomId <= rooms.Count)
                {
                    int rankIndex = roomId - 1;
                    GYMRoom room = rooms[roomId - 1];
                    long playerKey = info.id;
                    PlayerRank playerRank;
                    // A known player only gets a new slot or a larger value in the existing slot.
                    // An unknown player gets a new entry and a new database row.
                    if (_allPlayerRank.TryGetValue(playerKey, out playerRank))
                    {
                        //如果等级、VIP等级发生了变化，这里应该更新玩家排名的信息
                        playerRank.info = info;
                        for (int i = 0, length = playerRank.ranks.Length; i < length; i++)
                        {
                            if (playerRank.ranks[i] != null)
                                playerRank.ranks[i].info = info;
                        }
                        //如果没有体育道馆，则创建，否则更新体育道馆的数据
                        if (playerRank.ranks[rankIndex] == null)
                        {
                            // The first gain in a room also adds the new entry to that room's
                            // list, so the room and the player share one object.
                            PlayerRankData rankData = new PlayerRankData(info, value);
                            playerRank.ranks[rankIndex] = rankData;
                            room.ranks.Add(rankData);
                            room._dirty = true;
                            await UpdatePlayerRankValue(playerKey, roomId, rankData.value);
                        }
                        else
                        {
                            PlayerRankData rankData = playerRank.ranks[rankIndex];
                            rankData.value += value;
                            room._dirty = true;
                            await UpdatePlayerRankValue(playerKey, roomId, rankData.value);
                        }
                    }
                    else
                    {
                        // The array covers all _roomCount slots, and only the slot for this room
                        // is filled.
                        playerRank = new PlayerRank() { info = info };
                        playerRank.ranks = new PlayerRankData[_roomCount];
                        PlayerRankData rankData = new PlayerRankData(info, value);
                        playerRank.ranks[rankIndex] = rankData;
                        _allPlayerRank.Add(playerKey, playerRank);
                        room.ranks.Add(rankData);
                        room._dirty = true;
                        await CreatePlayerRankData(playerKey, roomId, rankData.value);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged with its message only. The in-memory changes made before
                // the failure are kept.
                EasyGame.Log.Error(ex.Message);
            }
        }

        /// <summary>
        /// If a row for the player already exists, only its column v{i} is updated. Otherwise a row
        /// with zeros in v1 to v9 is inserted, and then v{i} is set, so i = 3 with value 50 leaves
        /// v3 = 50 and the others at 0.
        /// </summary>
        private static async Task CreatePlayerRankData(long playerKey, int i, int value)
        {
            Game.PlayerKey pk = new Game.PlayerKey(playerKey);
            List<PlayerGYMRankData> ranks = await Game.DatabaseMysql.QueryObjectsAsync<PlayerGYMRankData>("select * from t_gym_ranks where sid=@p0 and pid=@p1;", pk.sid, pk.pid);
            if (ranks.Count != 0)
            {
                EasyGame.Log.Error("GYM::CreatePlayerRankData:has created,sid:{0},pid:{1}", pk.sid, pk.pid);
                await Game.DatabaseMysql.ExecuteSQLAsync(string.Format("update t_gym_ranks set v{0}=@p2 where sid=@p0 and pid=@p1;",i), pk.sid, pk.pid, value);
                return;
            }
            // The insert and the update run as two statements in one command. Parameter @p11
            // carries the value.
            string sql = string.Format("insert into t_gym_ranks (sid,pid,v1,v2,v3,v4,v5,v6,v7,v8,v9) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10);update t_gym_ranks set v{0}=@p11 where sid=@p0 and pid=@p1;",i);
            await Game.DatabaseMysql.ExecuteSQLAsync(sql, pk.sid, pk.pid, 0, 0, 0, 0, 0, 0, 0, 0,0, value);
            
        }

        /// <summary>
        /// 更新玩家某房间的排名值
        /// </summary>
        private static async Task UpdatePlayerRankValue(long playerKey, int i, int value)
        {
            // The player key is split back into sid and pid for the WHERE clause. i picks the
            // column name, so it has to lie in 1 to 9.
            Game.PlayerKey pk = new Game.PlayerKey(playerKey);
            string sql = string.Format("update `t_gym_ranks` set `v{0}`=@p2 where `sid`=@p0 and `pid`=@p1;", i);
            await Game.DatabaseMysql.ExecuteSQLAsync(sql, pk.sid, pk.pid, value);
        }

        #endregion

        #region GYMRoom

        public static async Task<List<GYMRoom>> AllocRooms(int sid, List<GYMRoomData> roomDatas = null)
        {
            List<GYMRoom> rooms;
            // Once a server's list is cached, the roomDatas argument is ignored.
            if (_rooms.TryGetValue(sid, out rooms)) return rooms;
            string insertRoomSql = "insert into `t_gym_room`(`sid`,`id`,`psid`,`ppid`) values(@p0,@p1,@p2,@p3);";
            rooms = InitGYMRooms(sid);
            for (int i = 0, length = rooms.Count; i < length; i++)
            {
                GYMRoom room = rooms[i];
                GYMRoomData roomData = null;
                if (roomDatas != null)
                {
                    // Saved rows are matched by room id. A room with no saved row keeps its
                    // defaults and is inserted below.
                    roomData = roomDatas.FirstOrDefault(r => r.id == room.data.id);
                }
                if (roomData != null)
                {
                    room.data = roomData;
                    // When the saved levels field is empty, the room keeps the levels list it
                    // already has.
                    if (!string.IsNullOrEmpty(roomData.levels))
                        room.levels = EasyGame.JSON.Parse<List<int>>(roomData.levels);
                }
                else
                {
                    await Game.DatabaseMysql.ExecuteSQLAsync(insertRoomSql, room.data.sid, room.data.id, room.data.psid, room.data.ppid);
                }
                // Takes each player's slot i, but only for players whose info is on this server.
                room.ranks = _allPlayerRank.Values.Where(r => r.ranks[i] != null && r.info.sid == sid).Select(r => r.ranks[i]).ToList();
                room.GetRankList();
            }
            // The list is cached only after every room is filled and its missing rows are
            // inserted.
            _rooms.Add(sid, rooms);
            return rooms;
        }

        /// <summary>
        /// Builds one empty room per gym table row, taking its id from the row and its sid from the
        /// argument. Nothing is read from or written to the database here.
        /// </summary>
        private static List<GYMRoom> InitGYMRooms(int sid)
        {
            List<GYMRoom> rooms = new List<GYMRoom>();
            for (int i = 0, length = GameTables.道馆表.Count; i < length; i++)
            {
                table_道馆表 row = GameTables.道馆表[i];
                GYMRoom room = new GYMRoom();
                GYMRoomData roomData = new GYMRoomData() { id = row.Id, sid = sid};
                room.data = roomData;
                rooms.Add(room);
            }
            return rooms;
        }
        #endregion

    }

}
