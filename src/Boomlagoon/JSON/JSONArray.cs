/*
 * A JSON array: a list of values, indexed and enumerable.
 */
using System.Collections;
using System.Collections.Generic;

namespace Boomlagoon.JSON {

    public class JSONArray : IEnumerable<JSONValue> {

        readonly List<JSONValue> values = new List<JSONValue>();

        /// The array the text holds, or null when the text is not a JSON array.
        public static JSONArray Parse(string text) {
            JSONValue value = JSONValue.Parse(text);
            return value == null ? null : value.Array;
        }

        public void Add(JSONValue value) {
            values.Add(value);
        }

        public void Remove(int index) {
            values.RemoveAt(index);
        }

        public int Length {
            get { return values.Count; }
        }

        public JSONValue this[int index] {
            get { return values[index]; }
        }

        public IEnumerator<JSONValue> GetEnumerator() {
            return values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public override string ToString() {
            return "[" + string.Join(",", values) + "]";
        }
    }
}
