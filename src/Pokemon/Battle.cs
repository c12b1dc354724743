/*
 * Provides building blocks for battles. These are a buff parameter parsed from comma-separated
 * text, an active skill whose energy gauge is bounded by table constants, a buff that keeps its
 * own round counter, and enums naming battle and ranking types. An ActiveSkill loads its table row
 * once at construction. It gains energy per round through RoundBegin, and RecoverEx adjusts it by
 * arbitrary amounts.
 */
using EasyGame.Protocol;
using Game;
using System;
using System.Linq;

namespace Pokemon
{
    public class BuffParam
    {
        public int id;
        public TargetType target;
        public double prob;
        public int round;
        public double param;

        /// <summary>
        /// Needs at least four comma-separated fields (id, target, probability, rounds), or
        /// indexing throws; a fifth field sets param, which otherwise stays 0. For example,
        /// "7,1,0.5,2" gives id 7, target as enum value 1 (Enum.Parse accepts numbers as well as
        /// names), prob 0.5 and round 2. The numbers are parsed with the current culture.
        /// </summary>
        static public BuffParam Parse(String str)
        {
            var o = new BuffParam();
            var arr = str.Split(',');
            o.id = int.Parse(arr[0]);
            o.target = (TargetType)Enum.Parse(typeof(TargetType), arr[1]);
            o.prob = double.Parse(arr[2]);
            o.round = int.Parse(arr[3]);
            if (arr.Length >= 5)
            {
                o.param = double.Parse(arr[4]);
            }
            return o;
        }
    }

    //主动技能
    public class ActiveSkill
    {
        public int ex;

        public int level;

        public table_宝可梦技能 data
        {
            get;
            private set;
        }

        /// <summary>
        /// Throws if the skill id has no table row, so a constructed skill always has data. Energy
        /// starts at the configured initial value.
        /// </summary>
        public ActiveSkill(int skillId, int level)
        {
            var data = GameTables.GetSkillClassData(skillId);
            if (data == null)
                throw new Exception(String.Format("activeSkill[{0}]不存在", skillId));
            this.data = data;
            this.level = level;
            ReSetEx();
        }

        public bool CanRelease()
        {
            // The skill can fire once the gauge reaches the energy cost in its table row.
            return this.ex >= this.data.ex;
        }

        //是否命中
        public bool IsHit(BattlePet src, BattlePet target, GameRand rand)
        {
            return true;
        }

        public void ReSetEx()
        {
            ex = GameTables.Constant.初始能量槽值;
        }

        //每一大回合开始时候，主动技能能量增加
        public void RoundBegin()
        {
            // Adds the per-round recovery, capped at the gauge maximum.
            ex = Math.Min(GameTables.Constant.技能能量槽上限, ex + GameTables.Constant.spRoundRecover);
        }

        public void RecoverEx(int value)
        {
            // Clamps the result to the range 0..maximum, so a negative value drains energy without
            // going below zero.
            ex += value;
            ex = Math.Max(0, ex);
            ex = Math.Min(ex, GameTables.Constant.技能能量槽上限);
        }
    }

    public class Buff
    {
        public BuffClassData data;
        public BuffParam param;
        public int round;
        public Buff(BuffClassData data, BuffParam param)
        {
            this.data = data;
            this.param = param;
            // The countdown starts from the parameter's round value but is held separately, so
            // changing it leaves param untouched.
            this.round = param.round;
        }
    }

    public enum BattleType
    {
        none,
        normalMission,
        dungeon,
        pvp,
        cave,
        friend,
        legendary,
        guildBoss,
        story,
        rift,
        activity,
        mining,

        //新增加类型
        rankPvp,
        rankPvpMission,
        gym,
    }
    public enum BigCompeteType
    {
        FightRank = 4,//战力排行
        PetFightRank = 5,//宠物战力排名
        RankPvPRank = 6,//精灵大赛排名
    }
}
