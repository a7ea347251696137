// Stand-in for SimpleJSON (the small JSON reader/writer for Unity): JSON.Parse, node[key].Value and
// JSONClass.Add, with the parsing and writing handed to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		protected JsonNode m_node;
		public JSONNode(JsonNode node) { m_node = node; }
		/// <summary>The member of an object, or an empty node when there is none.</summary>
		public virtual JSONNode this[string key] { get { return new JSONNode(m_node is JsonObject o && o.TryGetPropertyValue(key, out JsonNode v) ? v : null); } }
		/// <summary>A string's text, a number or bool as written, "" for nothing.</summary>
		public string Value
		{
			get
			{
				if (m_node == null) return "";
				if (m_node is JsonValue v && v.GetValueKind() == JsonValueKind.String) return v.GetValue<string>();
				return m_node.ToJsonString();
			}
		}
		public override string ToString() { return m_node == null ? "" : m_node.ToJsonString(); }
	}

	public class JSONClass : JSONNode
	{
		public JSONClass() : base(new JsonObject()) { }
		public void Add(string key, string value) { ((JsonObject)m_node)[key] = value; }
	}

	public static class JSON
	{
		public static JSONNode Parse(string text) { return new JSONNode(JsonNode.Parse(text)); }
	}
}
