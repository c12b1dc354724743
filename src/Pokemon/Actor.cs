/*
 * Holds a combatant's team, info record and raw stat fields; only team and data are set by the
 * constructor, attacks are always allowed and defense is fixed.
 */
namespace Pokemon
{
    using System;

    public class Actor
    {
        public int atk;
        public int battleHp;
        public int battleSp;
        public PmInfo data;
        public int hp;
        public int sp;
        public int spatk;
        public int team;

        public Actor(PmInfo elfInfo, int formation, int team)
        {
            this.team = team;
            this.data = elfInfo;
        }

        public bool CanAttack(Random rand)
        {
            return true;
        }

        public int battleDef
        {
            get
            {
                return 50;
            }
        }
    }
}
