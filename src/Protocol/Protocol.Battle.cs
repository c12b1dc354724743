using Game;

namespace Pokemon
{
    /// <summary>
    /// A battle a player has started and not yet ended (the player's _battle).
    /// </summary>
    public class Battle
    {
        public PokemonPlayer _player;
        public BattleType _battleType;

        public Battle(PokemonPlayer player, BattleType battleType)
        {
            _player = player;
            _battleType = battleType;
        }
    }

    /// <summary>
    /// 道馆战
    /// </summary>
    public class BattleGYM : Battle
    {
        public BattleGYM(PokemonPlayer player)
            : base(player, BattleType.gym)
        {
        }
    }

    /// <summary>
    /// 竞技场: the rival the player was matched with, and the mission fought (0 for a rival).
    /// </summary>
    public class BattleRankPvP : Battle
    {
        public PlayerKey _rival;
        public int _mission;

        public BattleRankPvP(PokemonPlayer player, PlayerKey rival, int mission)
            : base(player, BattleType.rankPvp)
        {
            _rival = rival;
            _mission = mission;
        }
    }
}
