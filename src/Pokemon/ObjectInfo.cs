/*
 * Abstract base giving subclasses public id and type fields.
 */
namespace Pokemon
{
    public abstract class ObjectInfo
    {
        public int id;
        public ushort type;
    }
}
