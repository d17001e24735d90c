using Flurl.Http.Configuration;
using Newtonsoft.Json;

namespace Velvivex.Core.Infrastructure;

/// <summary>
/// Utilise for both set as the Flurl JSON serializer and deserializer.
/// </summary>
public class FlurlJsonSerializer : ISerializer
{
    /// <summary>
    /// JSON serializer.
    /// </summary>
    private static ISerializer? jsonSerializer;
    /// <summary>
    /// Get default JSON serializer.
    /// </summary>
    public static ISerializer Instance => jsonSerializer ?? (jsonSerializer = new FlurlJsonSerializer());

    /// <summary>
    /// Deserialize JSON string into object instance.
    /// </summary>
    /// <typeparam name="T">Type of object to deserialize to.</typeparam>
    /// <param name="s">JSON string.</param>
    /// <returns>Instance of object deserialized from the JSON string.</returns>
    public T? Deserialize<T>(string s)
    {
        // Returns null for the JSON literal null; for value types malformed input throws from
        // Newtonsoft rather than yielding default.
        return JsonConvert.DeserializeObject<T>(s);
    }

    /// <summary>
    /// Read JSON stream and deserialize JSON string into instance of object.
    /// </summary>
    /// <typeparam name="T">Type of object to deserialize to.</typeparam>
    /// <param name="stream">Stream.</param>
    /// <returns>Instance of object deserialized from the JSON string.</returns>
    public T? Deserialize<T>(Stream stream)
    {
        T? result = default;

        // Disposing the reader also disposes the caller's stream, so the stream cannot be reused
        // after this call.
        using (var reader = new StreamReader(stream))
        using (var jsonTextReader = new JsonTextReader(reader))
        {
            result = new JsonSerializer().Deserialize<T>(jsonTextReader);
        }

        return result;
    }

    /// <summary>
    /// Serialize a object into JSON string.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <returns>JSON string.</returns>
    public string Serialize(object obj)
    {
        // Uses Newtonsoft default settings, so nulls are written and property names follow
        // JsonProperty attributes.
        return JsonConvert.SerializeObject(obj);
    }
}
