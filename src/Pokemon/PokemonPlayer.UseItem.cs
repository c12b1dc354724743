/*
 * Lists, slot by slot over _team.gridConfig, which of the player's pets share the quality of the
 * pet receiving an item, for feeding. QuerySingleItemUsePets keys on one pet id.
 * QueryMultiItemUsePets keys on the first of several ids and excludes all of them.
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
        public List<PmInfoData> QuerySingleItemUsePets(int id)
        {
            // 找到可以使用该道具的宠物 并标注对应的pos
            // ** 喂养宠物
            var usePm = this._pms.FirstOrDefault(p => p.Data.id == id);
            // Candidates are the other owned pets with the same quality as usePm, and battle and
            // help pets of that quality are appended after them.
            var perferPms = this._pms.Where(p => p.Type.quality == usePm.Type.quality && p.Data.id != id).ToList();
            Action<List<PmInfo>, List<int>> action = (p, t) =>
            {
                for (int i = 0; i < p.Count; i++)
                {
                    var pm = p[i];
                    if (pm != null && pm.Type.quality == usePm.Type.quality)
                    {
                        perferPms.Add(pm);
                    }
                }
            };

            action(this.GetBattlePms().ToList(), this._team.pms);
            action(this.GetBattlePms(this._team.helps).ToList(), this._team.helps);

            var pms = new List<PmInfoData>();
            // Gives one entry per grid slot: the first candidate with the slot's id, or null, so
            // positions line up with gridConfig.
            for (int i = 0; i < _team.gridConfig.Count; i++)
            {
                var p = perferPms.FirstOrDefault(pm => pm.Data.id == _team.gridConfig[i].id);
                pms.Add(p == null ? null : p.Info);
            }

            return pms;
        }

        public List<PmInfoData> QueryMultiItemUsePets(List<int> pmids)
        {
            // 找到可以使用该道具的宠物 并标注对应的pos
            // ** 喂养宠物
            var usePm = GetElfById(pmids[0]);
            var type = usePm.Type.quality;
            var perferPms = this._pms.Where(p => p.Type.quality == type && !pmids.Contains(p.Data.id)).ToList();

            Action<List<PmInfo>, List<int>> action = (p, t) =>
            {
                for (int i = 0; i < p.Count; i++)
                {
                    var pm = p[i];
                    if (pm != null && pm.Type.quality == usePm.Type.quality)
                    {
                        perferPms.Add(pm);
                    }
                }
            };

            action(this.GetBattlePms().ToList(), this._team.pms);
            action(this.GetBattlePms(this._team.helps).ToList(), this._team.helps);

            var pms = new List<PmInfoData>();
            for (int i = 0; i < _team.gridConfig.Count; i++)
            {
                var p = perferPms.FirstOrDefault(pm => pm.Data.id == _team.gridConfig[i].id);
                pms.Add(p == null ? null : p.Info);
            }

            return pms;
        }
    }
}
