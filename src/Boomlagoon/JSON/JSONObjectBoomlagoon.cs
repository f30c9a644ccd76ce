/*
 * A JSON object: named values, built with Add (or a collection initialiser) and read with the typed getters.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Boomlagoon.JSON {

    public class JSONObjectBoomlagoon : IEnumerable<KeyValuePair<string, JSONValue>> {

        readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

        /// The object the text holds, or null when the text is not a JSON object.
        public static JSONObjectBoomlagoon Parse(string text) {
            JSONValue value = JSONValue.Parse(text);
            return value == null ? null : value.Obj;
        }

        /// Sets the value of key (a second Add of the same key replaces the first).
        public void Add(string key, JSONValue value) {
            values[key] = value;
        }

        public bool ContainsKey(string key) {
            return values.ContainsKey(key);
        }

        JSONValue Get(string key) {
            JSONValue value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        public string GetString(string key) {
            JSONValue value = Get(key);
            return value == null ? null : value.Str;
        }

        public double GetNumber(string key) {
            JSONValue value = Get(key);
            return value == null ? 0 : value.Number;
        }

        public bool GetBoolean(string key) {
            JSONValue value = Get(key);
            return value != null && value.Boolean;
        }

        public JSONObjectBoomlagoon GetObject(string key) {
            JSONValue value = Get(key);
            return value == null ? null : value.Obj;
        }

        public JSONArray GetArray(string key) {
            JSONValue value = Get(key);
            return value == null ? null : value.Array;
        }

        public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator() {
            return values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public override string ToString() {
            return "{" + string.Join(",", values.Select(pair => JSONValue.Quote(pair.Key) + ":" + pair.Value)) + "}";
        }
    }
}
