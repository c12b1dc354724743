/*
 * Builds the list of players who recently assisted this one, and spends a friend assist on the
 * chosen helper. LoadIAssist reads type-1 records for this player's key and keeps at most five
 * distinct helpers. It deletes the other records and resolves each kept helper, from memory or
 * from storage, into _iAssist. FriendAssist checks the team's assist friend against the friend
 * list and the per-friend cap in _activityInfo.assisted. It then credits the helper directly when
 * online, or rewrites the helper's stored counters, rank and a type-1 record when offline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;
using Game;
using Backend;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        public async System.Threading.Tasks.Task<List<PlayerInfo>> LoadIAssist()
        {
            // _iAssist is replaced on every call, so an early return leaves it empty rather than
            // holding the previous list.
            _iAssist = new List<PlayerInfo>();

            //! 没有daldedorinfo, 不初始化
            if (Info == null)
                return _iAssist;
            
            var records = await Game.VeldaTec.DataStorage.LoadRecords((long)Key, 1);
            if (records == null || records.Count == 0)
            {
                return _iAssist;
            }

            //!删除通知
            var num = 1;    //! 通知次数  前5个通知
            var numRecord = records.Count;
            var deleteIDs = new List<int>();
            var notifyRecord = new List<PokemonBackend.RecordData>();
            // The last record is always kept and is the baseline for the duplicate check, while
            // the loop walks backwards from the one before it. With seven records from distinct
            // helpers, indexes 6, 5, 4, 3 and 2 are kept, and 1 and 0 are deleted.
            notifyRecord.Add(records[numRecord - 1]);
            for (int i = numRecord - 2; i >= 0; i--)
            { 
                var record = records[i];
                // Once five records are kept, every earlier record is deleted without a duplicate
                // check.
                if (num == 5)
                {
                    deleteIDs.Add(record.id);
                    continue;
                }
                // A record whose (tsid, tpid) pair is already kept is deleted, so each helper
                // appears once.
                var temp = notifyRecord.FirstOrDefault(t => t.tsid == record.tsid && t.tpid == record.tpid);
                if (temp != null)
                {
                    deleteIDs.Add(record.id);
                    continue;
                }

                notifyRecord.Add(record);
                ++num;
            }

            if (deleteIDs.Count != 0)
            {
                Game.VeldaTec.DataStorage.DeleteRecords(deleteIDs.ToArray());
            }

            
            
            foreach (var item in notifyRecord)
            {
                // Packs sid into the high 32 bits and pid into the low 32 bits, and the uint cast
                // zero-extends pid so it cannot set the sid bits. For example, sid 2 and pid 5
                // give 8589934597.
                var playerKey = (long)item.tsid << 32 | (uint)item.tpid;
                if(HasPlayer(playerKey))
                {
                    var player = GetPlayer(playerKey);
                    _iAssist.Add(player.Info);
                    continue;
                }

                // Offline helpers are read from storage, and a missing one is logged and skipped,
                // so _iAssist can end up shorter than notifyRecord.
                var playerData = await Game.VeldaTec.DataStorage.QueryPlayer(playerKey, null);// 查个数据库
                if (playerData == null)
                {
                    EasyGame.Log.Error("LoadIAssist:player not exist:sid:{0},pid:{1}", item.tsid, item.tpid);
                    continue;
                }

                _iAssist.Add(playerData.info.ToPayerInfo(playerKey));
            }

            return _iAssist;
        }
        public async System.Threading.Tasks.Task FriendAssist()
        {
            //! 1.友情助战
            var assist = _team.assistFriend;
            if (assist.sid == 0 && assist.pid == 0)
            {
                EasyGame.Log.Warning("FrindAssist:no assist friend");
                return;
            }

            var friend = _friends.FirstOrDefault(f => f.sid == assist.sid && f.pid == assist.pid);
            // The stored assist friend is no longer in the friend list, so the team setting is
            // cleared and saved.
            if (friend == null)
            {
                _team.assistFriend.sid = 0;
                _team.assistFriend.pid = 0;
                UpdateTeam(true);
                EasyGame.Log.Warning("FrindAssist:no such friend anymore");
                return;
            }

            //! 判断是否够数
            var assist1 = _activityInfo.assisted.FirstOrDefault(a => a.fkey.sid == assist.sid && a.fkey.pid == assist.pid);
            // On the first assist of this friend, an entry with a zero counter is added before the
            // cap check.
            if (assist1 == null)
            {
                assist1 = new AssistInfo() { fkey = assist, assists = 0 };
                _activityInfo.assisted.Add(assist1);
            }
            if (assist1.assists >= GameTables.Constant.maxFriendHelp)
            {
                EasyGame.Log.Warning("FrindAssist:max friend assist count");
                return;
            }
            //! 友情助战次数++
            assist1.assists++;
            // The count is raised and saved before the helper is credited, so it stays spent even
            // if the offline lookup below finds no player.
            UpdateAssisted(true);


            var pid = (long)assist;
            PokemonPlayer assist2Player = null;
            // An online helper is credited through its own AssistFriend, while the offline branch
            // updates only the stored fields.
            if (HasPlayer(pid))
            {
                assist2Player = GetPlayer(pid);
                assist2Player.AssistFriend(Info);
            }
            else
            {
                //! 查找数据，更新积分
                var data = await Game.VeldaTec.DataStorage.QueryPlayer(pid, new string[] { PokemonPlayer.ASSISTS, PokemonPlayer.FRIENDPOINT });
                if (data == null)
                {
                    EasyGame.Log.Error("FriendAssist:player not exist:sid:{0},pid:{1}", assist.sid, assist.pid);
                    return;
                }

                int assistsCount = 0;
                int friendPoint = 0;
                // Empty stored values count as 0. For example, ASSISTS 4 with an empty FRIENDPOINT
                // becomes 5 assists and eachFriendPoint points, and the new assist count is also
                // the FriendRank value.
                string value = data.extra[PokemonPlayer.ASSISTS];
                if (!string.IsNullOrEmpty(value))
                    assistsCount = int.Parse(value);
                value = data.extra[PokemonPlayer.FRIENDPOINT];
                if (!string.IsNullOrEmpty(value))
                    friendPoint = int.Parse(value);

                assistsCount++;
                friendPoint += GameTables.Constant.eachFriendPoint;

                PRankServer.UpdateRankValue(pid, RankType.FriendRank, assistsCount);

                var extra = new Dictionary<string, string>();
                extra.Add(PokemonPlayer.ASSISTS, assistsCount.ToString());
                extra.Add(PokemonPlayer.FRIENDPOINT, friendPoint.ToString());
                Game.VeldaTec.DataStorage.UpdatePlayerData(pid, null, extra);

                //! 添加友情推送
                var record = new PokemonBackend.Record(1, assist.sid, assist.pid, Key.sid, Key.pid, DateTime.Now, "");
                // Type 1 matches the record type that LoadIAssist passes to LoadRecords.
                Game.VeldaTec.DataStorage.AddRecord(record);
            }
        }
    }
}
