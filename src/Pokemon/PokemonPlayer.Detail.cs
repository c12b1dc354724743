/*
 * Builds a PlayerDetail for any player key. It uses the live player when online, and otherwise
 * parses the stored team, pets, equips, home and battle progress fields. Stored data is read from
 * the local store first, and from cross-server storage only when the local lookup returns null.
 */
using System;
using System.Collections.Generic;
using EasyGame;
using Game;
using Backend;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        public async System.Threading.Tasks.Task<PlayerDetail> QueryPlayer(Game.PlayerKey key)
        {
            long pid = (long)key;
            if (HasPlayer(pid))
            {
                var player = GetPlayer(pid);
                return GetPlayerDetail(player);
            }

            var data = await Game.VeldaTec.DataStorage.QueryPlayer(pid,
                new string[]{
                    PokemonPlayer.TEAM,
                    PokemonPlayer.UNITS,
                    PokemonPlayer.HOME,
                    PokemonPlayer.NEWEQUIPS,
                    PokemonPlayer.BATTLEPROGRESS,
                });
            if (data == null && Game.VeldaTec.CrossServerDataStorage != null)
            {
                data = await Game.VeldaTec.CrossServerDataStorage.QueryCrossServerPlayerData(pid);
            }

            // Null means the player was found in neither store.
            if (data == null)
            {
                return null;
            }

            var detail = new PlayerDetail();
            var playerInfo = data.info.ToPayerInfo(pid);
            var team = JSON.Parse<TeamConfig>(data.extra[PokemonPlayer.TEAM]);
            var pms = JSON.Parse<List<PetData>>(data.extra[PokemonPlayer.UNITS]);
            var artifact = JSON.Parse<List<NewEquipInfo>>(data.extra[PokemonPlayer.NEWEQUIPS]);
            var extraBattleProgress = JSON.Parse<BattleProgress>(data.extra[PokemonPlayer.BATTLEPROGRESS]);
            detail.playerInfo = playerInfo;
            detail.team = team;
            // Battle pets combine the pet list, team and new equips, while help pets need only the
            // pet list and team.
            detail.battlePms = PokemonPlayer.GetBattlePms(pms, team, artifact);
            detail.helpPms = PokemonPlayer.GetHelpPms(pms, team);
            var extraHome = data.extra[PokemonPlayer.HOME];
            // Home is optional, and an empty field leaves detail.home unset.
            if (!String.IsNullOrEmpty(extraHome))
            {
                var myHome = JSON.Parse<MyHomeInfo>(extraHome);
                detail.home = myHome.HomeInfo;
            }

            var guildMember = Guild.FindMember(pid);
            // Guild science is filled only for a member with a nonzero guildId whose guild still
            // exists.
            if (guildMember != null && guildMember.info.guildId != 0)
            {
                var guild = Guild.GetGuild(guildMember.info.guildId);
                if (guild != null)
                {
                    detail.science = guild.GetMemberGuildScience(guildMember);
                }
            }

            // honorLv stays at its default when battle progress or its gymInfo is missing.
            if( extraBattleProgress != null && extraBattleProgress.gymInfo != null )
                detail.honorLv = extraBattleProgress.gymInfo.info.honorLevel;
            
            return detail;
        }
    }
}
