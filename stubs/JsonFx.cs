// Stand-in for the JsonFx library, handing on to System.Text.Json with public fields included.
using System.Text.Json;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        public static T Deserialize<T>(string value) => JsonSerializer.Deserialize<T>(value, JsonWriter.options);
    }

    public static class JsonWriter
    {
        internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string Serialize(object data) => JsonSerializer.Serialize(data, data.GetType(), options);
    }
}
