// Stand-in for the EasyGame framework's JSON helper, which no registry serves; built on
// System.Text.Json with public fields included.
using System;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace EasyGame
{
    public static class JSON
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
            NumberHandling = JsonNumberHandling.AllowReadingFromString,
            ReferenceHandler = ReferenceHandler.IgnoreCycles,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        public static string Serialize(object o)
        {
            // A type is written as its name (an enum type as the list of its names).
            var type = o as Type;
            if (type != null) o = type.IsEnum ? (object)Enum.GetNames(type) : type.FullName;
            return JsonSerializer.Serialize(o, o == null ? typeof(object) : o.GetType(), options);
        }

        public static T Parse<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
