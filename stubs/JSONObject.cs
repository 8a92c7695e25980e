// Stand-in for the JSONObject add-on (a JSON parser): the members the billing scripts call, with the
// parsing handed on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class JSONObject
{
	private readonly JsonElement element;
	public List<JSONObject> list = new List<JSONObject>();

	public JSONObject(string json) : this(JsonDocument.Parse(json).RootElement)
	{
	}

	private JSONObject(JsonElement element)
	{
		this.element = element;
		if (element.ValueKind == JsonValueKind.Array)
			list = element.EnumerateArray().Select(e => new JSONObject(e)).ToList();
		else if (element.ValueKind == JsonValueKind.Object)
			list = element.EnumerateObject().Select(p => new JSONObject(p.Value)).ToList();
	}

	/// <summary>
	/// The members whose values are strings, numbers or booleans, a number as written; null when
	/// this is not an object.
	/// </summary>
	public Dictionary<string, string> ToDictionary()
	{
		if (element.ValueKind != JsonValueKind.Object)
			return null;
		Dictionary<string, string> members = new Dictionary<string, string>();
		foreach (JsonProperty p in element.EnumerateObject())
		{
			if (p.Value.ValueKind == JsonValueKind.String)
				members[p.Name] = p.Value.GetString();
			else if (p.Value.ValueKind is JsonValueKind.Number or JsonValueKind.True or JsonValueKind.False)
				members[p.Name] = p.Value.GetRawText();
		}
		return members;
	}

	public override string ToString()
	{
		return element.GetRawText();
	}
}
