/*
 * Two event outcomes: handled, or modified.
 */
namespace Game
{
    public enum EventMofify
    {
        Handled,
        Modified,
    }
}
