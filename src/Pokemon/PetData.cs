using System.Collections.Generic;

namespace Pokemon
{
    /// <summary>
    /// 宠物数据
    /// </summary>
    public class PetData
    {
        /// <summary>
        /// 位置
        /// </summary>
        public int slot;
        /// <summary>
        /// 中ID
        /// </summary>
        public int id;
        /// <summary>
        /// 种族ID
        /// </summary>
        public int type;
        /// <summary>
        /// 等级
        /// </summary>
        public int lv;
        /// <summary>
        /// 重生次数
        /// </summary>
        public int rebornCount;
        /// <summary>
        /// 经验
        /// </summary>
        public int exp;
        /// <summary>
        /// 亲密度
        /// </summary>
        public int intimacy;
        /// <summary>
        /// 亲密度等级
        /// </summary>
        public int intimacyLv;
        /// <summary>
        /// 个性类型
        /// </summary>
        public Nature nature;
        /// <summary>
        /// 努力值等级
        /// </summary>
        public int effortLv;
        /// <summary>
        /// 性别
        /// </summary>
        public int gender;
        /// <summary>
        /// 星级
        /// </summary>
        public int star;
        /// <summary>
        /// 洗练次数
        /// </summary>
        public int ivFreshCount;
        /// <summary>
        /// 阶段
        /// </summary>
        public int stage;
        /// <summary>
        /// 进阶种族ID
        /// </summary>
        public int advance;
        /// <summary>
        /// 异常状态
        /// </summary>
        public int artifact;
        /// <summary>
        /// 球ID
        /// </summary>
        public int ballId;
        /// <summary>
        /// 个体值
        /// </summary>
        public PokemonStats iv = new PokemonStats();
        /// <summary>
        /// 努力值级
        /// </summary>
        public PokemonStats effort = new PokemonStats();
        /// <summary>
        /// 装备
        /// </summary>
        public int[] equip = new int[4];
        /// <summary>
        /// 携带道具
        /// </summary>
        public int[] bring = new int[4];
        /// <summary>
        /// 技能栏
        /// </summary>
        public int[] skills = new int[4];
        /// <summary>
        /// 技能学习
        /// </summary>
        public List<SkillSetting> skillSettings = new List<SkillSetting>();
        /// <summary>
        /// 神赐标识
        /// </summary>
        public List<int> gift = new List<int>();
        /// <summary>
        /// 神赐技能
        /// </summary>
        public List<int> giftSkill = new List<int>();
        /// <summary>
        /// 神赐个性
        /// </summary>
        public List<Item> giftAbility = new List<Item>();
        /// <summary>
        /// 神赐装备
        /// </summary>
        public List<int> giftEquip = new List<int>();
        /// <summary>
        /// 洗练按钮解锁参数
        /// </summary>
        public List<bool> isUnlock = new List<bool>();
        /// 个体洗练提示参数
        public int[] ivNotice = new int[4]{ 0,0,0,0};
    }
}
