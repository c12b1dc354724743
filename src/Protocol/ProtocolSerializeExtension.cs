using EasyGame;

namespace Pokemon
{
    /// <summary>
    /// Serialization helpers that the IGameService stubs and IGameNotifyProxy call for every
    /// protocol value; BinaryStreamWriter/BinaryStreamReader write and read it field by field.
    /// </summary>
    public static class Pokemon_ProtocolSerializeExtension
    {
        /// <summary>
        /// Nothing to register: the writer and reader find each type's layout themselves.
        /// </summary>
        public static void init()
        {
        }

        public static void Write<T>(BinaryStreamWriter writer, T value)
        {
            writer.Write<T>(value);
        }

        public static void Read<T>(BinaryStreamReader reader, out T value)
        {
            reader.Read<T>(out value);
        }
    }
}

namespace Game
{
    /// <summary>
    /// Serialization helpers for the Game types (PlayerKey) that the stubs read from requests.
    /// </summary>
    public static class Game_ProtocolSerializeExtension
    {
        public static void Read<T>(BinaryStreamReader reader, ref T value)
        {
            reader.Read<T>(out value);
        }

        public static void Read(BinaryStreamReader reader, out PlayerKey value)
        {
            reader.Read<PlayerKey>(out value);
        }
    }
}
