// Stands in for the JSONInStream plugin: reads values by key from a JSON text; Start enters a nested object, End leaves it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

public class JSONInStream {

	JsonElement cur;
	Stack<JsonElement> outer = new Stack<JsonElement>();

	public JSONInStream (string json) {
		// Text that is no JSON (an empty or failed download) reads as an object with no keys.
		try { cur = JsonDocument.Parse (json).RootElement; } catch (Exception) { }
	}

	// A missing object is entered too: every key in it is then missing.
	public void Start (string key) {
		JsonElement e;
		Find (key, out e);
		outer.Push (cur);
		cur = e;
	}

	public void End () {
		cur = outer.Pop ();
	}

	// Missing key or unreadable value: "" (main1 skips blank urls), 0 (no layers, active off), -10000.25 (the marker Pct and Video turn to 0).
	public void Content (string key, out string value) {
		JsonElement e;
		value = !Find (key, out e) ? "" : e.ValueKind == JsonValueKind.String ? e.GetString () : e.GetRawText ();
	}

	public void Content (string key, out int value) {
		double d;
		value = Number (key, out d) ? (int)d : 0;
	}

	public void Content (string key, out float value) {
		double d;
		value = Number (key, out d) ? (float)d : -10000.25f;
	}

	bool Number (string key, out double d) {
		string s;
		Content (key, out s);
		return double.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
	}

	bool Find (string key, out JsonElement e) {
		e = default (JsonElement);
		return cur.ValueKind == JsonValueKind.Object && cur.TryGetProperty (key, out e) && e.ValueKind != JsonValueKind.Null;
	}
}
