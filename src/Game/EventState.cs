/*
 * Three event lifecycle stages: new, then current, then ended.
 */
namespace Game
{
    public enum EventState
    {
        New,
        Current,
        Ended,
    }
}
