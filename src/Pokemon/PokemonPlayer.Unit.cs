/*
 * Looks up pet info for any player key. Online players answer from their live pets, and offline
 * players from the stored UNITS and NEWEQUIPS data. GetPmInfoData returns one pet, while GetInfo
 * returns a list matching a caller-supplied id list, which it prunes in place.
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
        public async System.Threading.Tasks.Task<PmInfoData> GetPmInfoData(long key, int id)
        {
            PokemonPlayer player = null;
            if (HasPlayer(key))
            {
                player = GetPlayer(key);
            }

            if (player != null)
            {
                var pm = player.GetElfById(id);
                if (pm == null)
                {
                    return null;
                }
                else
                {
                    return pm.Info;
                }
            }

            var datas = await Game.VeldaTec.DataStorage.QueryPlayer(key, new string[] { UNITS, NEWEQUIPS });

            // Null covers both an unknown player and, further down, a pet id the player does not
            // own.
            if (datas == null)
            {
                return null;
            }

            var pms = JSON.Parse<List<PetData>>(datas.extra[UNITS]);
            var artifacts = JSON.Parse<List<NewEquipInfo>>(datas.extra[NEWEQUIPS]);

            
            // pmInfoData is the stored PetData and not yet a PmInfoData; the call below converts
            // it.
            var pmInfoData = pms.FirstOrDefault(e => e.id == id);
            if(pmInfoData == null)
                return null;
            // The pet's carried items are linked from the stored equips, as for battle pets.
            return GetBattlePmsInfo(new List<PetData> { pmInfoData }, artifacts)[0];
        }

        /// <summary>
        /// Unlike GetTeamPmInfos, this returns null rather than an empty list when the offline
        /// player is not in storage.
        /// </summary>
        public async System.Threading.Tasks.Task<List<PmInfoData>> GetInfo(long key, List<int> _pms)
        {
            List<PmInfoData> result = new List<PmInfoData>();

            PokemonPlayer player = GetPlayerOrEmpty(key);

            if (player != null)
            {
                // Ids the player does not own are removed from _pms, and i steps back because
                // Remove shifts the next id into slot i. For example, [3, 9, 4] with 9 missing
                // becomes [3, 4] with two entries.
                for (int i = 0; i < _pms.Count; i++)
                {
                    int pmId = _pms[i];
                    var pm = player.GetElfById(pmId);
                    if (pm == null)
                    {
                        _pms.Remove(pmId);
                        i--;
                    }
                    else
                        result.Add(pm.Info);
                }

                return result;
            }

            // Both UNITS and NEWEQUIPS are requested, as both are read below.
            var datas = await Game.VeldaTec.DataStorage.QueryPlayer(key, new string[] { UNITS, NEWEQUIPS });

            if (datas == null)
            {
                return null;
            }

            var pms = JSON.Parse<List<PetData>>(datas.extra[UNITS]);
            var artifacts = JSON.Parse<List<NewEquipInfo>>(datas.extra[NEWEQUIPS]);

            for (int i = 0; i < _pms.Count; i++)
            {
                var pmid = _pms[i];
                var elfData = pms.FirstOrDefault(e => e.id == pmid);
                if (elfData == null)
                {
                    _pms.Remove(pmid);
                    i--;
                }
                else
                {
                    // Each PmInfo starts with an empty PmInfoData, which Update fills using the
                    // stored new equips.
                    var elf = new PmInfo()
                    {
                        Data = elfData,
                        Info = new PmInfoData(),
                    };

                    elf.Update(artifacts);

                    result.Add(elf.Info);
                }

            }

            return result;
        }
    }
}
