using EasyNetwork;
using EasyGame;
using Game;
using Game.Protocol;
using Backend;
using GameLogic;
using GameFramework;

namespace Daldedor
{
    public partial class DaldedorPlayer : Player
    {
    }
}
