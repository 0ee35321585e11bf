using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UniStripe {
  /// <summary>
  /// Reads and writes the JSON that passes between UniStripe and the native bridge. Objects become
  /// Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, and numbers long (double when they
  /// have a fraction or do not fit).
  /// </summary>
  public static class Json
  {
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    /// <summary>
    /// Returns null for null or text that is not JSON.
    /// </summary>
    public static object Deserialize(string json)
    {
      if (json == null)
      {
        return null;
      }

      try
      {
        using (JsonDocument document = JsonDocument.Parse(json))
        {
          return ToObject(document.RootElement);
        }
      }
      catch (JsonException)
      {
        return null;
      }
    }

    /// <summary>
    /// Writes dictionaries, lists, strings, numbers, bools and null.
    /// </summary>
    public static string Serialize(object obj)
    {
      return JsonSerializer.Serialize(obj, options);
    }

    private static object ToObject(JsonElement element)
    {
      switch (element.ValueKind)
      {
        case JsonValueKind.Object:
          Dictionary<string, object> dictionary = new Dictionary<string, object>();
          foreach (JsonProperty property in element.EnumerateObject())
          {
            dictionary[property.Name] = ToObject(property.Value);
          }
          return dictionary;
        case JsonValueKind.Array:
          List<object> list = new List<object>();
          foreach (JsonElement item in element.EnumerateArray())
          {
            list.Add(ToObject(item));
          }
          return list;
        case JsonValueKind.String:
          return element.GetString();
        case JsonValueKind.Number:
          long longValue;
          if (element.TryGetInt64(out longValue))
          {
            return longValue;
          }
          return element.GetDouble();
        case JsonValueKind.True:
          return true;
        case JsonValueKind.False:
          return false;
        default:
          return null;
      }
    }
  }
}
