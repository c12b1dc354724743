/*
 * Reports whether a pet may be used: false only when it is both placed in the team's pets or helps
 * and owned.
 */
using System;
using System.Linq;
using EasyGame;
using Game;
using Backend;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
		public bool CanUsePm(int id)
		{
            //! 宠物在上阵宠物中
            if ((_team.pms.Contains(id) || _team.helps.Contains(id)) && _pms.FirstOrDefault(p => p.Data.id == id) != null)
            {
                return false;
            }
            
            return true;
        }
	}
}
