/*
 * Maps evolve stones to fixed item ids in two blocks.
 */
namespace Pokemon
{
    public enum EvolveStone
    {

        Stone1 = 12101,
        Stone2 = 12102,
        Stone3 = 12103,
        Stone4 = 12104,
        Stone5 = 12105,
        Stone6 = 12106,
        Stone7 = 12107,
        Stone8 = 12108,
        Stone9 = 12109,
        /// <summary>
        /// Casting 12110 yields an unnamed value, since no member uses it.
        /// </summary>
        MegaStoneId = 12111,

        /// <summary>
        /// The second block restarts at 12121, not after 12111.
        /// </summary>
        Stone10 = 12121,
        Stone11 = 12122,
        Stone12 = 12123,
        Stone13 = 12124,
        Stone14 = 12125,
        Stone15 = 12126,
        Stone16 = 12127,
        Stone17 = 12128,
        Stone18 = 12129,

    }
}
