// Stand-in for small EasyGame framework types the game names: GameRand (the battle random
// source), int2 (the type of Constant.test) and LogType (the kinds of guild journal entry).
using System;

namespace EasyGame.Protocol
{
    public class GameRand : Random
    {
    }
}

namespace EasyGame
{
    public struct int2
    {
    }

    public enum LogType
    {
        OnJoinGuild,
        OnQuitGuild,
        OnDissoveGuild,
        OnKickOut,
        OnDischarge,
        OnTransfer,
        OnAppointment,
        科技建设,
    }
}
