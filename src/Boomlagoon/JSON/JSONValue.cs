/*
 * One JSON value (string, number, boolean, object, array or null), read and written with System.Text.Json.
 */
using System.Globalization;
using System.Text.Json;

namespace Boomlagoon.JSON {

    /// <summary>
    /// Holds one JSON value, tagged by Type, with the payload in the property that matches it.
    /// Values are made from C# strings, doubles, bools, objects and arrays through implicit
    /// conversions, or by Parse, which reads text with System.Text.Json and converts each element
    /// recursively through From. ToString writes JSON back out, and it recurses through the object
    /// and array types.
    /// </summary>
    public class JSONValue {

        /// <summary>
        /// The payload properties that do not match Type keep their defaults (null, 0 or false).
        /// For example, Str on a number value is null, so a typed getter that reads the wrong kind
        /// gets that default.
        /// </summary>
        public JSONValueType Type { get; private set; }
        public string Str { get; private set; }
        public double Number { get; private set; }
        public bool Boolean { get; private set; }
        public JSONObjectBoomlagoon Obj { get; private set; }
        public JSONArray Array { get; private set; }

        JSONValue(JSONValueType type) {
            Type = type;
        }

        /// <summary>
        /// A null string becomes a value of type Null rather than a String. The object and array
        /// conversions below do the same.
        /// </summary>
        public static implicit operator JSONValue(string value) {
            return new JSONValue(value == null ? JSONValueType.Null : JSONValueType.String) { Str = value };
        }

        public static implicit operator JSONValue(double value) {
            return new JSONValue(JSONValueType.Number) { Number = value };
        }

        public static implicit operator JSONValue(bool value) {
            return new JSONValue(JSONValueType.Boolean) { Boolean = value };
        }

        public static implicit operator JSONValue(JSONObjectBoomlagoon value) {
            return new JSONValue(value == null ? JSONValueType.Null : JSONValueType.Object) { Obj = value };
        }

        public static implicit operator JSONValue(JSONArray value) {
            return new JSONValue(value == null ? JSONValueType.Null : JSONValueType.Array) { Array = value };
        }

        /// The value the text holds, or null when the text is not JSON.
        internal static JSONValue Parse(string text) {
            try {
                // Null text is parsed as empty text. Text that is not valid JSON ends in the catch
                // and gives null.
                using (JsonDocument document = JsonDocument.Parse(text ?? "")) {
                    return From(document.RootElement);
                }
            } catch (JsonException) {
                return null;
            }
        }

        static JSONValue From(JsonElement element) {
            switch (element.ValueKind) {
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    // Every number becomes a double. Integers above 2^53 may therefore lose
                    // precision; for example, 9007199254740993 reads back as 9007199254740992.
                    return element.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return element.GetBoolean();
                case JsonValueKind.Object:
                    JSONObjectBoomlagoon obj = new JSONObjectBoomlagoon();
                    foreach (JsonProperty property in element.EnumerateObject()) {
                        // Add overwrites an existing key, so when an object has duplicate names
                        // the last one wins.
                        obj.Add(property.Name, From(property.Value));
                    }
                    return obj;
                case JsonValueKind.Array:
                    JSONArray array = new JSONArray();
                    foreach (JsonElement item in element.EnumerateArray()) {
                        array.Add(From(item));
                    }
                    return array;
                default:
                    // A JSON null gives a value whose Type is Null. That is a real instance, not a
                    // C# null, so Parse("null") does not return null.
                    return new JSONValue(JSONValueType.Null);
            }
        }

        internal static string Quote(string text) {
            // Serializing the string produces it wrapped in quotes with JSON escapes, for example
            // a"b becomes "a\"b".
            return JsonSerializer.Serialize(text);
        }

        public override string ToString() {
            switch (Type) {
                case JSONValueType.String:
                    return Quote(Str);
                case JSONValueType.Number:
                    // "R" keeps every bit of the double, so large numbers such as ticks read back the same.
                    return Number.ToString("R", CultureInfo.InvariantCulture);
                case JSONValueType.Boolean:
                    return Boolean ? "true" : "false";
                case JSONValueType.Object:
                    return Obj.ToString();
                case JSONValueType.Array:
                    return Array.ToString();
                default:
                    return "null";
            }
        }
    }
}
