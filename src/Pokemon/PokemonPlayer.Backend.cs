using EasyGame;
using Game;
using Backend;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
    }
}
