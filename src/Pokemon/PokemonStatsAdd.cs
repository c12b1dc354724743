/*
 * Plain holder of six double stat increments, one per stat, with no logic.
 */
namespace Pokemon
{
    /// <summary>
    /// 宝可梦能力增加量
    /// </summary>
    public class PokemonStatsAdd
    {
        public double hp;
        public double speed;
        public double atk;
        public double spAtk;
        public double def;
        public double spDef;
    }
}
