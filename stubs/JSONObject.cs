// Stand-in for the JSONObject class of the outside Unity JSON asset (v1 member names), only the members
// Velrinor.cs calls; parses with System.Text.Json. As in the original, `str` is a string's raw text
// between its quotes, escapes kept (the callers strip backslashes themselves), and text that is not
// JSON gives an object with no fields.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	public string str;
	public float n;
	public List<JSONObject> list = new List<JSONObject>();
	List<string> keys = new List<string>();

	public JSONObject(string json)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json ?? string.Empty))
			{
				Fill(doc.RootElement);
			}
		}
		catch (JsonException)
		{
		}
	}

	JSONObject(JsonElement e)
	{
		Fill(e);
	}

	void Fill(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				foreach (JsonProperty p in e.EnumerateObject())
				{
					keys.Add(p.Name);
					list.Add(new JSONObject(p.Value));
				}
				break;
			case JsonValueKind.Array:
				foreach (JsonElement item in e.EnumerateArray())
				{
					list.Add(new JSONObject(item));
				}
				break;
			case JsonValueKind.String:
				string raw = e.GetRawText();
				str = raw.Substring(1, raw.Length - 2);
				break;
			case JsonValueKind.Number:
				n = (float)e.GetDouble();
				break;
		}
	}

	public bool HasField(string name)
	{
		return keys.Contains(name);
	}

	public JSONObject GetField(string name)
	{
		int i = keys.IndexOf(name);
		return i < 0 ? null : list[i];
	}
}
