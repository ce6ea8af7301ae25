// Stand-in for the vendor JSON helper MiniJSON: decodes to Hashtable, ArrayList, string, double, bool and null,
// and encodes them back, handing the work on to System.Text.Json.
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

public class MiniJSON
{
    /// <summary>The decoded value, or null when the text is not JSON.</summary>
    public static object jsonDecode(string json)
    {
        try
        {
            using (var doc = JsonDocument.Parse(json))
                return ToObject(doc.RootElement);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    public static string jsonEncode(object json)
    {
        var stream = new MemoryStream();
        using (var writer = new Utf8JsonWriter(stream))
            Write(writer, json);
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    static object ToObject(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var table = new Hashtable();
                foreach (var p in e.EnumerateObject()) table[p.Name] = ToObject(p.Value);
                return table;
            case JsonValueKind.Array:
                var list = new ArrayList();
                foreach (var item in e.EnumerateArray()) list.Add(ToObject(item));
                return list;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }

    static void Write(Utf8JsonWriter w, object value)
    {
        switch (value)
        {
            case null: w.WriteNullValue(); break;
            case string s: w.WriteStringValue(s); break;
            case bool b: w.WriteBooleanValue(b); break;
            case IDictionary d:
                w.WriteStartObject();
                foreach (DictionaryEntry entry in d) { w.WritePropertyName(entry.Key.ToString()); Write(w, entry.Value); }
                w.WriteEndObject();
                break;
            case IEnumerable items:
                w.WriteStartArray();
                foreach (var item in items) Write(w, item);
                w.WriteEndArray();
                break;
            case System.Enum en: w.WriteNumberValue(System.Convert.ToInt64(en)); break;
            default: w.WriteNumberValue(System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture)); break;
        }
    }
}
