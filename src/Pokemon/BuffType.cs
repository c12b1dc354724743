/*
 * Lists buff and status effect kinds with explicit values 0 through 25, so each member maps to one
 * fixed integer.
 */
namespace Pokemon
{
    public enum BuffType
    {
        物攻百分比 = 0,
        特攻百分比 =1,
        物防百分比 =2,
        特防百分比 =3,
        速度百分比 =4,
        命中百分比 =5,
        闪避百分比 =6,
        暴击几率百分比 =7,
        暴击伤害百分比 =8,
        伤害百分比=9,
        反弹伤害百分比=10,
        /// <summary>
        /// Combined members are ordinary sequential values, not bit flags, so they cannot be built
        /// by OR-ing single members.
        /// </summary>
        物攻和特攻百分比=11,
        物防和特防百分比 = 12,
        物攻和速度百分比 = 13,
        特攻和速度百分比 = 14,
        物攻特攻和速度百分比 = 15,
        毒伤 =16,
        火伤 = 17,
        冰冻=18,
        混乱=19,
        麻痹=20,
        睡眠=21,
        解除所有效果=22,
        回复特攻值百分比生命=23,
        最大生命回复百分比 =24,
        吸血=25,
    }
}
