/*
 * Picks, for each slot in _team.pms, a pet whose type is allowed by canUseList, for the sweep
 * query.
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
        // 塔防的接口
        public List<PmInfoData> SweepQueryPokemonInfo(int id, List<int> canUseList)
        {
            // ** 塔防的宠物
            var perferPms = this._pms.Where(p => p.Data.id != id && canUseList.Contains(p.Data.type)).ToList();
            // Battle and help pets are appended as well, filtered by type only, so one pet can be
            // listed more than once; the first match wins below.
            Action<List<PmInfo>, List<int>> action = (p, t) =>
            {
                for (int i = 0; i < p.Count; i++)
                {
                    var pm = p[i];
                    if (pm != null && canUseList.Contains(pm.Data.type))
                    {
                        perferPms.Add(pm);
                    }
                }
            };

            action(this.GetBattlePms().ToList(), this._team.pms);
            action(this.GetBattlePms(this._team.helps).ToList(), this._team.helps);

            var pms = new List<PmInfoData>();

            // The result has one entry per _team.pms slot, with null where no candidate has that
            // slot's id.
            for (int i = 0; i < _team.pms.Count; i++)
            {
                var pm = perferPms.FirstOrDefault(p => p.Data.id == _team.pms[i]);
                pms.Add(pm == null ? null : pm.Info);
            }

            return pms;
        }
    }
}
