// Replacement for SimpleJSON: JSON.Parse, node[key], .Value and HasValue(), handing the parsing on to System.Text.Json.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => new JSONNode(JsonNode.Parse(aJSON), true);
    }

    public class JSONNode
    {
        readonly JsonNode node;
        readonly bool present;

        internal JSONNode(JsonNode node, bool present) { this.node = node; this.present = present; }

        /// The member of that name; a missing one gives a node whose Value is "".
        public JSONNode this[string aKey] =>
            node is JsonObject o && o.TryGetPropertyValue(aKey, out JsonNode v) ? new JSONNode(v, true) : new JSONNode(null, false);

        /// A string's text, a number's or bool's JSON text; "" for anything else.
        public string Value => node is JsonValue v ? (v.TryGetValue(out string s) ? s : v.ToJsonString()) : "";

        /// True when the node was found and is not JSON null.
        public bool HasValue() => present && node != null;
    }
}
