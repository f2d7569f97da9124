// Replacement for SimpleJSON (not served by any registry here): the members that the loaders call, with the
// parsing handed to System.Text.Json. A missing key or index gives an empty node (Count 0, Value "", AsInt 0).
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text) => new JSONNode(JsonDocument.Parse(text).RootElement);
	}

	public class JSONNode
	{
		readonly JsonElement? element;

		public JSONNode(JsonElement? element) => this.element = element;

		JsonValueKind Kind => element?.ValueKind ?? JsonValueKind.Undefined;

		public JSONNode this[string key] =>
			new JSONNode(Kind == JsonValueKind.Object && element.Value.TryGetProperty(key, out JsonElement e) ? e : null);

		public JSONNode this[int index] =>
			new JSONNode(index >= 0 && index < Count && Kind == JsonValueKind.Array ? element.Value[index] : null);

		public int Count => Kind == JsonValueKind.Array ? element.Value.GetArrayLength()
			: Kind == JsonValueKind.Object ? element.Value.EnumerateObject().Count() : 0;

		public string Value => Kind == JsonValueKind.String ? element.Value.GetString()
			: Kind == JsonValueKind.Number || Kind == JsonValueKind.True || Kind == JsonValueKind.False ? element.Value.GetRawText() : "";

		public float AsFloat => float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;
		public int AsInt => (int)AsFloat;
		public JSONArray AsArray => new JSONArray(element);

		public static implicit operator string(JSONNode node) => node.Value;
	}

	public class JSONArray : JSONNode
	{
		public JSONArray(JsonElement? element) : base(element) { }
	}
}
