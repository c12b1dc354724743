/*
 * Gathers data about other players for the map and plunder features. GetMapPlayers refreshes this
 * player's fight value and takes the match list from PRankServer. For each match it reads info and
 * follower data from the live player object when that player is loaded; otherwise it loads team,
 * units and equipment from storage and parses them as JSON. FindRival adds a player to the rival
 * list in _plunderInfo, up to a constant cap, and then saves the plunder data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Backend;
using EasyGame;
using Game;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {

        /// <summary>
        /// Values are explicit and 7 is skipped, so each member stands for a fixed number rather
        /// than its position.
        /// </summary>
        public enum YuandanRewardQuestType
        {
            活力无限 = 1,
            花点小钱 = 2,
            前进前进 = 3,
            消费达人 = 4,
            坚持不懈 = 5,
            快速前进 = 6,
            升星大师 = 8,
            橙宠大师 = 9,
        }
        public async Task<List<MapPlayer>> GetMapPlayers()
        {
            // id is reused below for each matched player, so it no longer holds this player's key
            // once the loop starts.
            long id = (long)Key;
            UpdateFightValue(true);

            List<MapPlayer> list = new List<MapPlayer>();
            List<PlayerRankData> arr_list = PRankServer.GetMapMatchList(id);

            if (arr_list.Count == 0)
                return list;            

            for (int i = 0; i < arr_list.Count; i++)
            {
                MapPlayer data = new MapPlayer();

                PlayerRankData rank = arr_list[i];

                PlayerKey key = rank.info.id;
                id = (long)key;

                // A loaded player supplies its current info; otherwise the info stored in the rank
                // entry is used.
                if (HasPlayer(id))
                {
                    PokemonPlayer player = GetPlayer(id);
                    data.info = player.Info;

                    data.follow = player.GetFollowPmData();
                }
                else
                {
                    // Matches missing from storage, or with any part that fails to parse, are
                    // logged and skipped, so the returned list can be shorter than the match list.
                    PlayerData ret = await Game.VeldaTec.DataStorage.QueryPlayer(id, TEAM, UNITS, NEWEQUIPS);
                    if (ret == null)
                    {
                        Log.Error("GetMapPlayers:player not exist,sid:{0},pid:{1}", key.sid, key.pid);
                        continue;
                    }

                    data.info = rank.info;
                    TeamConfig team = JSON.Parse<TeamConfig>(ret.extra[TEAM]);
                    List<PetData> pms = JSON.Parse<List<PetData>>(ret.extra[UNITS]);
                    List<NewEquipInfo> eqs = JSON.Parse<List<NewEquipInfo>>(ret.extra[NEWEQUIPS]);
                    if (team == null || pms == null || eqs == null)
                    {
                        Log.Error("GetMapPlayers:sid:{0} pid:{1} data is error", key.sid, key.pid);
                        continue;
                    }
                    data.follow = GetFollowPmData(team.follows, pms, eqs);
                }

                list.Add(data);
            }

            return list;
        }

        public async Task<Rival> FindRival(PlayerKey pk)
        {
            long id = (long)pk;

            PlunderInfo tmp_planter_data = _plunderInfo;
            // An existing rival is returned unchanged, even when the list is full.
            Rival rival = tmp_planter_data.Rivals.FirstOrDefault(r => (long)r.Info.id == id);
            if (rival != null)
            {
                Log.Debug("已经有指定的仇敌");
                return rival;
            }

            // The cap is checked only for new rivals, before any storage query.
            if (tmp_planter_data.Rivals.Count >= GameTables.Constant.MeetPVPRobPerson)
            {
                Log.Debug("仇敌人数已满");
                return null;
            }

            PlayerData p = await Game.VeldaTec.DataStorage.QueryPlayer(id, null);
            if (p == null)
            {
                Log.Debug("没有找到指定的玩家");
                return null;
            }

            rival = new Rival();
            rival.Info = p.info.ToPayerInfo(id);

            // UpdatePlunder(true) and the operation log entry run only after a successful add.
            tmp_planter_data.Rivals.Add(rival);
            UpdatePlunder(true);

            OpLog("指定仇敌", id.ToString(), null);
            return rival;
        }
    }
}
