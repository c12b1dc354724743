// Stand-in for the EasyGame framework's binary serializer (BinaryStreamWriter/BinaryStreamReader),
// which no registry serves. Little-endian; strings are an int byte count (-1 = null) and UTF-8;
// DateTime is DateTime.ToBinary(), TimeSpan its ticks; any other value goes by reflection (see WriteValue).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace EasyGame
{
    /// <summary>
    /// The public instance fields and the public get/set properties of a type, base type first,
    /// each in declaration order: what the writer writes and the reader reads, in that order.
    /// </summary>
    static class SerializedMembers
    {
        static readonly ConcurrentDictionary<Type, MemberInfo[]> cache = new ConcurrentDictionary<Type, MemberInfo[]>();

        public static MemberInfo[] Of(Type type)
        {
            return cache.GetOrAdd(type, t =>
            {
                var chain = new List<Type>();
                for (var b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType) chain.Insert(0, b);
                const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                return chain.SelectMany(c => c.GetFields(flags).Cast<MemberInfo>()
                        .Concat(c.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0
                            && p.GetGetMethod() != null && p.GetSetMethod() != null))
                        .OrderBy(m => m.MetadataToken))
                    .ToArray();
            });
        }

        public static Type TypeOf(MemberInfo m)
        {
            return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
        }

        public static object Get(MemberInfo m, object o)
        {
            return m is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o);
        }

        public static void Set(MemberInfo m, object o, object v)
        {
            if (m is FieldInfo f) f.SetValue(o, v); else ((PropertyInfo)m).SetValue(o, v);
        }

        public static Type ListItemType(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            var list = t.GetInterfaces().Concat(new[] { t }).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>));
            return list == null ? null : list.GetGenericArguments()[0];
        }

        public static Type[] DictionaryTypes(Type t)
        {
            var dict = t.GetInterfaces().Concat(new[] { t }).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>));
            return dict == null ? null : dict.GetGenericArguments();
        }

        public static object Create(Type t)
        {
            return t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }
    }

    /// <summary>
    /// Writes values into a growing buffer; Buffer holds Position written bytes.
    /// </summary>
    public class BinaryStreamWriter
    {
        byte[] buffer = new byte[256];

        public byte[] Buffer { get { return buffer; } }
        public int Position { get; private set; }

        void Put(ReadOnlySpan<byte> bytes)
        {
            if (Position + bytes.Length > buffer.Length)
                Array.Resize(ref buffer, Math.Max(buffer.Length * 2, Position + bytes.Length));
            bytes.CopyTo(buffer.AsSpan(Position));
            Position += bytes.Length;
        }

        public void Write(bool value) { Write((byte)(value ? 1 : 0)); }
        public void Write(byte value) { Put(new[] { value }); }
        public void Write(sbyte value) { Write((byte)value); }
        public void Write(short value) { Put(BitConverter.GetBytes(value)); }
        public void Write(ushort value) { Put(BitConverter.GetBytes(value)); }
        public void Write(int value) { Put(BitConverter.GetBytes(value)); }
        public void Write(uint value) { Put(BitConverter.GetBytes(value)); }
        public void Write(long value) { Put(BitConverter.GetBytes(value)); }
        public void Write(ulong value) { Put(BitConverter.GetBytes(value)); }
        public void Write(float value) { Put(BitConverter.GetBytes(value)); }
        public void Write(double value) { Put(BitConverter.GetBytes(value)); }
        public void Write(DateTime value) { Write(value.ToBinary()); }

        public void Write(string value)
        {
            if (value == null) { Write(-1); return; }
            var bytes = Encoding.UTF8.GetBytes(value);
            Write(bytes.Length);
            Put(bytes);
        }

        public void Write(byte[] value)
        {
            Write(value == null ? -1 : value.Length);
            if (value != null) Put(value);
        }

        public void Write<T>(IList<T> value) { WriteValue(typeof(List<T>), value); }

        public void Write<T>(T value) { WriteValue(typeof(T) == typeof(object) && value != null ? value.GetType() : typeof(T), value); }

        /// <summary>
        /// Enums as their underlying number; Nullable as bool + value; lists and arrays as int
        /// count (-1 = null) + items; dictionaries as count + key, value pairs; any other class as
        /// bool "not null" + its members (SerializedMembers), a struct as its members alone.
        /// </summary>
        void WriteValue(Type type, object value)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: Write((bool)value); return;
                case TypeCode.Byte: Write((byte)value); return;
                case TypeCode.SByte: Write((sbyte)value); return;
                case TypeCode.Int16: Write((short)value); return;
                case TypeCode.UInt16: Write((ushort)value); return;
                case TypeCode.Int32: Write((int)value); return;
                case TypeCode.UInt32: Write((uint)value); return;
                case TypeCode.Int64: Write((long)value); return;
                case TypeCode.UInt64: Write((ulong)value); return;
                case TypeCode.Single: Write((float)value); return;
                case TypeCode.Double: Write((double)value); return;
                case TypeCode.String: Write((string)value); return;
                case TypeCode.DateTime: Write((DateTime)value); return;
            }
            if (type.IsEnum) { WriteValue(Enum.GetUnderlyingType(type), Convert.ChangeType(value, Enum.GetUnderlyingType(type))); return; }
            if (type == typeof(byte[])) { Write((byte[])value); return; }
            if (type == typeof(TimeSpan)) { Write(((TimeSpan)value).Ticks); return; }
            var nullable = Nullable.GetUnderlyingType(type);
            if (nullable != null)
            {
                Write(value != null);
                if (value != null) WriteValue(nullable, value);
                return;
            }
            var dict = SerializedMembers.DictionaryTypes(type);
            if (dict != null)
            {
                Write(value == null ? -1 : ((ICollection)value).Count);
                if (value != null)
                    foreach (DictionaryEntry e in (IDictionary)value) { WriteValue(dict[0], e.Key); WriteValue(dict[1], e.Value); }
                return;
            }
            var item = SerializedMembers.ListItemType(type);
            if (item != null)
            {
                Write(value == null ? -1 : ((IList)value).Count);
                if (value != null)
                    foreach (var e in (IList)value) WriteValue(item, e);
                return;
            }
            if (!type.IsValueType)
            {
                Write(value != null);
                if (value == null) return;
            }
            foreach (var m in SerializedMembers.Of(type))
                WriteValue(SerializedMembers.TypeOf(m), SerializedMembers.Get(m, value));
        }
    }

    /// <summary>
    /// Reads back, in the same order, what BinaryStreamWriter wrote.
    /// </summary>
    public class BinaryStreamReader
    {
        readonly byte[] buffer;
        readonly int end;
        int position;

        public BinaryStreamReader(byte[] buffer, int offset = 0, int count = -1)
        {
            this.buffer = buffer;
            position = offset;
            end = count < 0 ? buffer.Length : offset + count;
        }

        ReadOnlySpan<byte> Take(int count)
        {
            if (count < 0 || position + count > end) throw new System.IO.EndOfStreamException("read past the end of the message");
            var span = new ReadOnlySpan<byte>(buffer, position, count);
            position += count;
            return span;
        }

        public int ReadInt() { return BitConverter.ToInt32(Take(4)); }

        public void Read(out bool value) { value = Take(1)[0] != 0; }
        public void Read(out byte value) { value = Take(1)[0]; }
        public void Read(out sbyte value) { value = (sbyte)Take(1)[0]; }
        public void Read(out short value) { value = BitConverter.ToInt16(Take(2)); }
        public void Read(out ushort value) { value = BitConverter.ToUInt16(Take(2)); }
        public void Read(out int value) { value = ReadInt(); }
        public void Read(out uint value) { value = BitConverter.ToUInt32(Take(4)); }
        public void Read(out long value) { value = BitConverter.ToInt64(Take(8)); }
        public void Read(out ulong value) { value = BitConverter.ToUInt64(Take(8)); }
        public void Read(out float value) { value = BitConverter.ToSingle(Take(4)); }
        public void Read(out double value) { value = BitConverter.ToDouble(Take(8)); }
        public void Read(out DateTime value) { long v; Read(out v); value = DateTime.FromBinary(v); }

        public void Read(out string value)
        {
            int count = ReadInt();
            value = count < 0 ? null : Encoding.UTF8.GetString(Take(count));
        }

        public void Read(out byte[] value)
        {
            int count = ReadInt();
            value = count < 0 ? null : Take(count).ToArray();
        }

        public void Read<T>(out List<T> value) { value = (List<T>)ReadValue(typeof(List<T>)); }

        public void Read<T>(out T value) { value = (T)ReadValue(typeof(T)); }

        internal object ReadValue(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: { bool v; Read(out v); return v; }
                case TypeCode.Byte: { byte v; Read(out v); return v; }
                case TypeCode.SByte: { sbyte v; Read(out v); return v; }
                case TypeCode.Int16: { short v; Read(out v); return v; }
                case TypeCode.UInt16: { ushort v; Read(out v); return v; }
                case TypeCode.Int32: return ReadInt();
                case TypeCode.UInt32: { uint v; Read(out v); return v; }
                case TypeCode.Int64: { long v; Read(out v); return v; }
                case TypeCode.UInt64: { ulong v; Read(out v); return v; }
                case TypeCode.Single: { float v; Read(out v); return v; }
                case TypeCode.Double: { double v; Read(out v); return v; }
                case TypeCode.String: { string v; Read(out v); return v; }
                case TypeCode.DateTime: { DateTime v; Read(out v); return v; }
            }
            if (type.IsEnum) return Enum.ToObject(type, ReadValue(Enum.GetUnderlyingType(type)));
            if (type == typeof(byte[])) { byte[] v; Read(out v); return v; }
            if (type == typeof(TimeSpan)) { long v; Read(out v); return new TimeSpan(v); }
            var nullable = Nullable.GetUnderlyingType(type);
            if (nullable != null)
            {
                bool has; Read(out has);
                return has ? ReadValue(nullable) : null;
            }
            var dict = SerializedMembers.DictionaryTypes(type);
            if (dict != null)
            {
                int count = ReadInt();
                if (count < 0) return null;
                var d = (IDictionary)SerializedMembers.Create(type);
                for (int i = 0; i < count; i++) { var k = ReadValue(dict[0]); d[k] = ReadValue(dict[1]); }
                return d;
            }
            var item = SerializedMembers.ListItemType(type);
            if (item != null)
            {
                int count = ReadInt();
                if (count < 0) return null;
                if (type.IsArray)
                {
                    var a = Array.CreateInstance(item, count);
                    for (int i = 0; i < count; i++) a.SetValue(ReadValue(item), i);
                    return a;
                }
                var l = (IList)SerializedMembers.Create(type);
                for (int i = 0; i < count; i++) l.Add(ReadValue(item));
                return l;
            }
            if (!type.IsValueType)
            {
                bool notNull; Read(out notNull);
                if (!notNull) return null;
            }
            var o = SerializedMembers.Create(type);
            foreach (var m in SerializedMembers.Of(type))
                SerializedMembers.Set(m, o, ReadValue(SerializedMembers.TypeOf(m)));
            return o;
        }
    }

    public static class BinaryStreamReaderExtensions
    {
        /// <summary>The ref form of Read (an overload can't differ from Read(out T) by ref alone).</summary>
        public static void Read<T>(this BinaryStreamReader reader, ref T value) { value = (T)reader.ReadValue(typeof(T)); }
    }
}
