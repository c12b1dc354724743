/*
 * Numbers the restorable data categories one to five, with all at ten.
 */
using EasyGame.Protocol;

namespace Game
{
    public enum RestorePokemonType
    {
        items = 1,
        pms = 2,
        info = 3,
        home = 4,
        ext = 5,
        all = 10,
    }
}
