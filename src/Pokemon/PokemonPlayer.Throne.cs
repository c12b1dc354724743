/*
 * Resolves a list of pet ids into PmInfoData for a given player key, whether that player is online
 * or offline, and prunes the caller's id list in place.
 */
using System.Collections.Generic;
using System.Linq;
using EasyGame;
using Game;
using Backend;
using PokemonBackend;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        /// <summary>
        /// Returns entries in _pms order. Ids the player does not own are removed from _pms, so
        /// after the call _pms and the result line up. For [3, 9, 4] with pet 9 missing, _pms
        /// becomes [3, 4] and two entries are returned.
        /// </summary>
        public List<PmInfoData> GetTeamPmInfos(long key, List<int> _pms)
        {
            List<PmInfoData> result = new List<PmInfoData>();

            PokemonPlayer player = PokemonPlayer.GetPlayerOrEmpty(key);
            if (player != null)
            {
                for (int i = 0; i < _pms.Count; i++)
                {
                    int pmId = _pms[i];
                    var pm = player.GetElfById(pmId);
                    if (pm == null)
                    {
                        _pms.Remove(pmId);
                        // Remove shifts later ids down one index, so i steps back to check the id
                        // that moved into this slot.
                        i--;
                    }
                    else
                        result.Add(pm.Info);
                }

                return result;
            }
            else
            {
                // The offline query is waited on, so the continuation fills the result and
                // edits _pms before the method returns.
                Game.VeldaTec
                .DataStorage
                .QueryPlayer(key, new string[] { UNITS, NEWEQUIPS })
                .ContinueWith(data =>
                {
                    var data2 = data.Result;
                    // If no stored player is found, the result stays empty and _pms is left
                    // untouched.
                    if (data2 == null)
                        return;

                    var pms = JSON.Parse<List<PetData>>(data2.extra[UNITS]);
                    // NEWEQUIPS is requested alongside UNITS.
                    var artifacts = JSON.Parse<List<NewEquipInfo>>(data2.extra[NEWEQUIPS]);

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
                            var elf = new PmInfo() 
                            { 
                                Data = elfData, 
                                Info = new PmInfoData(), 
                            };

                            // Update is given the stored new equips when it fills elf.Info from
                            // the pet's stored data.
                            elf.Update(artifacts);

                            result.Add(elf.Info);
                        }
                    }
                }).Wait();
            } 

            return result;
        }
    }
}
