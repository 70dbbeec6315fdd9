// Stand-in for SimpleJSON: a thin wrapper over System.Text.Json.Nodes.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonNode node;

        public JSONNode(JsonNode node)
        {
            this.node = node;
        }

        /// <summary>
        /// Chained lookups past a missing key throw here; SimpleJSON yields empty nodes.
        /// </summary>
        public JSONNode this[string key] => new JSONNode(node[key]);
        public JSONNode this[int index] => new JSONNode(node[index]);
        public JSONNode AsArray => this;
        public int Count => node.AsArray().Count;
        public string Value => node?.ToString() ?? "";
    }

    public static class JSON
    {
        public static JSONNode Parse(string json) => new JSONNode(JsonNode.Parse(json));
    }
}
