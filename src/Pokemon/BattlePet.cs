/*
 * Models one battler: stats come from a PmData built from a monster table row, and combat derives
 * hit, crit and dodge odds from those stats plus constant factors. A round runs RoundBegin (buffs,
 * then skills), then Attack against a target, which lowers the target's battleHp through
 * SetDamage, then RoundEnd, which ages buffs. CanAttack is false once battleHp reaches zero.
 */
namespace Pokemon
{
    using EasyGame;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class BattlePet
    {
        public Battle battle;
        public int battleHp;
        public List<Buff> buffs = new List<Buff>();
        public PokemonPlayer Owner;
        public ActiveSkill selectedSkill;
        public List<ActiveSkill> skills = new List<ActiveSkill>();

        /// <summary>
        /// Data.skill is filled here from the table row, but the skills list of ActiveSkill objects
        /// starts empty.
        /// </summary>
        public BattlePet(Battle battle, int id, int team, table_怪物能力 monsterData)
        {
            this.battle = battle;
            this.PmClassData = GameTables.GetPmClassData(monsterData.ElfID);
            this.Data = new PmData();
            this.Data.num = id;
            this.Data.lv = monsterData.Level;
            this.Data.team = team;
            // With no explicit skill string, the class's parsed skills whose count is at most the
            // level are kept by type; at level 10, entries with count 5 and 12 leave only the
            // first.
            if (string.IsNullOrEmpty(monsterData.Skill))
            {
                this.Data.skill = (from e in (from e in this.PmClassData.parsedSkill
                    where e.count <= this.Data.lv
                    select e).Select<Item, int>(e => e.type) select e).ToList<int>();
            }
            else
            {
                this.Data.skill = monsterData.Skill.ToIntList(new char[] { ';' });
            }
        }

        /// <summary>
        /// The buff applies once immediately on add, and again at each RoundBegin while it stays in
        /// the list.
        /// </summary>
        public void AddBuff(Buff buff, Random rand)
        {
            this.buffs.Add(buff);
            this.ExecuteBuff(buff, rand);
        }

        public bool CanAttack(Random rand)
        {
            // SetDamage clamps battleHp at zero, so this catches a defeated battler.
            if (this.battleHp <= 0)
            {
                Log.Debug("");
                return false;
            }
            return true;
        }

        public void ExecuteBuff(Buff buff, Random rand)
        {
        }

        public void ExecuteBuffs(Random rand)
        {
            foreach (Buff buff in this.buffs)
            {
                this.ExecuteBuff(buff, rand);
            }
        }

        public int GetATKDamage(ActiveSkill skill)
        {
            // Skill damage scales linearly with level: damage 20 at level 3 gives 60.
            return (skill.data.damage * skill.level);
        }

        public int GetATKSPDamage(ActiveSkill skill)
        {
            return (skill.data.damage * skill.level);
        }

        /// <summary>
        /// Returns the first releasable skill in list order, or null when none can be released.
        /// </summary>
        public ActiveSkill GetAvailableSkill()
        {
            foreach (ActiveSkill skill in this.skills)
            {
                if (skill.CanRelease())
                {
                    return skill;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null when no skill has this id.
        /// </summary>
        public ActiveSkill GetSkill(int id)
        {
            return this.skills.FirstOrDefault<ActiveSkill>(s => s.data.id == id);
        }

        public bool IsHit(ActiveSkill skill, BattlePet target, Random rand)
        {
            // The roll is 0.00 to 0.99 in steps of 0.01, so a chance of 1 or more always hits and
            // 0 or less never does. Dod adds 1.0 to evade: hit 1.5, skill hit 0.5 and evade 0.2
            // give 1.5 + 0.5 - 1.2 = 0.8, an 80% hit.
            double hitChance = (this.Hit + (this.HitFactor * skill.data.hit)) - target.Dod;
            double hitRoll = ((double) rand.Next(100)) / 100.0;
            if (hitRoll < hitChance)
            {
                Log.Debug("skill hit:");
                return true;
            }
            Log.Debug("skill miss:");
            return false;
        }

        public void Attack(BattlePet target, ActiveSkill skill, Random rand)
        {
            // Type 0 can critically hit, type 1 deals flat skill damage, and types 2 and above do
            // nothing here; no hit roll is made in this method.
            switch (skill.data.skillType)
            {
                case 0:
                {
                    int aTKDamage = this.GetATKDamage(skill);
                    double cri = this.Cri;
                    double critMultiplier = 1.0;
                    double critRoll = ((double) rand.Next(100)) / 100.0;
                    if (critRoll < cri)
                    {
                        // The crit multiplier is the attacker's crit damage minus the target's
                        // resistance: 60 damage with 1.5 - 0.2 gives 60 * 1.3 = 78, truncated to
                        // int.
                        critMultiplier = this.CriDamage - target.AntiCriDamage;
                    }
                    target.SetDamage((int) (aTKDamage * critMultiplier));
                    return;
                }
                case 1:
                {
                    int spdamage = this.GetATKSPDamage(skill);
                    target.SetDamage(spdamage);
                    break;
                }
                case 2:
                    break;

                default:
                    return;
            }
        }

        public void RecoverHP(int value)
        {
            this.battleHp += value;
            Log.Info("RecoverHP,value:{0}", new object[] { value });
        }

        public void RoundBegin(Random rand)
        {
            // Buffs fire before each skill's per-round update.
            this.ExecuteBuffs(rand);
            foreach (ActiveSkill skill in this.skills)
            {
                skill.RoundBegin();
            }
        }

        public void RoundEnd()
        {
            foreach (Buff buff in this.buffs)
            {
                // Only positive counters tick down, so a buff with a negative round is never
                // removed.
                if (buff.round > 0)
                {
                    buff.round--;
                }
            }
            // The list is rebuilt instead of removing items inside the foreach, which would throw
            // when changing the collection mid-enumeration; a buff with round 1 drops out this
            // round.
            this.buffs = (from e in this.buffs
                where e.round != 0
                select e).ToList<Buff>();
        }

        public void SetDamage(int damage)
        {
            // Damage larger than the remaining hp leaves battleHp at zero rather than negative.
            this.battleHp = Math.Max(0, this.battleHp - damage);
        }

        public PmData Data { get; private set; }

        public double Dod
        {
            get
            {
                return (this.Data.evade + this.DodFactor);
            }
        }

        public double DodFactor
        {
            get
            {
                return 1.0;
            }
        }

        public double Hit
        {
            get
            {
                return (double) this.Data.hit;
            }
        }

        public double HitFactor
        {
            get
            {
                return 1.0;
            }
        }

        public int Sp
        {
            get
            {
                // Speed is truncated to an int.
                return (int)this.Data.speed;
            }
        }

        public int Team
        {
            get
            {
                return this.Data.team;
            }
        }

        public table_宝可梦 PmClassData { get; private set; }

        public double Cri
        {
            get
            {
                // Compared against the same 0.00 to 0.99 roll as hit, so 0.25 crits on 25 of 100
                // rolls.
                return (((double)this.Data.cri) + this.CriFactor);
            }
        }

        public double CriFactor
        {
            get
            {
                return 0.0;
            }
        }

        public double CriAdd
        {
            get
            {
                return 0.0;
            }
        }

        public double CriDamage
        {
            get
            {
                return (((double)this.Data.criDam) + this.CriDamageFactor);
            }
        }

        public double CriDamageFactor
        {
            get
            {
                return 0.0;
            }
        }

        public double CriDamageAdd
        {
            get
            {
                return 0.0;
            }
        }

        public double AntiCriDamage
        {
            get
            {
                return (((double)this.Data.antiCriDam) + this.AntiCriDamageFactor);
            }
        }

        public double AntiCriDamageFactor
        {
            get
            {
                return 0.0;
            }
        }

        public double AntiCriDamageAdd
        {
            get
            {
                return 0.0;
            }
        }
    }
}
