// Stand-in for Org.Json.JSONObject: a JSON object built or parsed, read with typed getters that throw when the key is missing.
using System.Text.Json.Nodes;

namespace Org.Json
{
	public class JSONObject : Java.Lang.Object
	{
		readonly JsonObject json;

		public JSONObject ()
		{
			json = new JsonObject ();
		}

		public JSONObject (string json)
		{
			this.json = JsonNode.Parse (json)!.AsObject ();
		}

		JSONObject Put (string name, JsonNode? value)
		{
			json [name] = value;
			return this;
		}

		public JSONObject Put (string name, bool value) => Put (name, JsonValue.Create (value));
		public JSONObject Put (string name, int value) => Put (name, JsonValue.Create (value));
		public JSONObject Put (string name, long value) => Put (name, JsonValue.Create (value));
		public JSONObject Put (string name, string? value) => Put (name, JsonValue.Create (value));

		/// <summary>
		/// Mistyped values throw InvalidOperationException here; org.json coerces numeric strings
		/// and throws JSONException.
		/// </summary>
		JsonNode Get (string name)
			=> json [name] ?? throw new JSONException ("No value for " + name);

		public bool GetBoolean (string name) => Get (name).GetValue<bool> ();
		public int GetInt (string name) => Get (name).GetValue<int> ();
		public long GetLong (string name) => Get (name).GetValue<long> ();
		public string GetString (string name) => Get (name).ToString ();

		public override string ToString () => json.ToJsonString ();
	}

	public class JSONException : Java.Lang.Exception
	{
		public JSONException (string? message) : base (message) { }
	}
}
