// Stand-in for MiniJSON: Json.Deserialize/Serialize over System.Text.Json (objects as Dictionary<string,object>, arrays as List<object>, numbers as long or double), plus MiniJsonExtensions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		// null for empty or malformed text.
		public static object Deserialize(string json)
		{
			if (string.IsNullOrEmpty(json)) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return ToObject(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = ToObject(p.Value);
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(ToObject(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l)) return l;
					return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static string Serialize(object obj)
		{
			var stream = new MemoryStream();
			var options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
			using (var w = new Utf8JsonWriter(stream, options)) Write(w, obj);
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void Write(Utf8JsonWriter w, object v)
		{
			if (v == null) { w.WriteNullValue(); return; }
			if (v is string) { w.WriteStringValue((string)v); return; }
			if (v is bool) { w.WriteBooleanValue((bool)v); return; }
			if (v is char) { w.WriteStringValue(v.ToString()); return; }
			if (v is IDictionary)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry kv in (IDictionary)v)
				{
					w.WritePropertyName(Convert.ToString(kv.Key, CultureInfo.InvariantCulture));
					Write(w, kv.Value);
				}
				w.WriteEndObject();
				return;
			}
			if (v is IEnumerable)
			{
				w.WriteStartArray();
				foreach (object item in (IEnumerable)v) Write(w, item);
				w.WriteEndArray();
				return;
			}
			if (v is float || v is double)
			{
				double d = Convert.ToDouble(v, CultureInfo.InvariantCulture);
				// NaN and infinities become null here, whereas MiniJSON writes them through
				// ToString("R"), which gives text such as NaN.
				if (double.IsNaN(d) || double.IsInfinity(d)) w.WriteNullValue();
				else if (v is float) w.WriteNumberValue((float)v);   // shortest text of the float, e.g. 1.55
				else w.WriteNumberValue(d);
				return;
			}
			if (v is decimal) { w.WriteNumberValue((decimal)v); return; }
			if (v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint || v is long)
			{
				w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
				return;
			}
			if (v is ulong) { w.WriteNumberValue((ulong)v); return; }
			// Enums are written as their number here, whereas MiniJSON writes the enum's name as a
			// string.
			if (v is Enum) { w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture)); return; }
			w.WriteStringValue(Convert.ToString(v, CultureInfo.InvariantCulture));
		}
	}
}

// Global helper the game calls without `using MiniJSON`.
public static class MiniJsonExtensions
{
	public static string dictionaryToJsonMiniJSON(Dictionary<string, object> dict)
	{
		return MiniJSON.Json.Serialize(dict);
	}
}
