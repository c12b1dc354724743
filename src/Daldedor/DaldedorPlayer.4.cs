using EasyGame;
using Game;
using Game.Protocol;
using Backend;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
    }
}
