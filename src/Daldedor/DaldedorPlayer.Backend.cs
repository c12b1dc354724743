using EasyGame;
using Game;
using EasyNetwork;
using Game.Protocol;
using Backend;
using GameFramework;
using GameLogic;

namespace Daldedor
{
    public partial class DaldedorPlayer : Player
    {
    }
}
