// Stand-in for MiniJSON, the small public-domain JSON helper (MiniJSON.Json): System.Text.Json
// does the work, and values come in MiniJSON's shapes: an object as Dictionary<string, object>,
// an array as List<object>, a whole number as long, any other number as double, and strings,
// bools and null as themselves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>The value the JSON text holds; null when the text is null or not JSON.</summary>
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
					return ToValue(document.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>The JSON text of a dictionary, list, string, bool, number or null; any other value is written as its text.</summary>
		public static string Serialize(object obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
					Write(writer, obj);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static object ToValue(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> fields = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
						fields[property.Name] = ToValue(property.Value);
					return fields;
				case JsonValueKind.Array:
					List<object> items = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
						items.Add(ToValue(item));
					return items;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					if (element.GetRawText().IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && element.TryGetInt64(out long whole))
						return whole;
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		private static void Write(Utf8JsonWriter writer, object value)
		{
			switch (value)
			{
				case null:
					writer.WriteNullValue();
					break;
				case string text:
					writer.WriteStringValue(text);
					break;
				case char character:
					writer.WriteStringValue(character.ToString());
					break;
				case bool flag:
					writer.WriteBooleanValue(flag);
					break;
				case IDictionary fields:
					writer.WriteStartObject();
					foreach (DictionaryEntry field in fields)
					{
						writer.WritePropertyName(field.Key.ToString());
						Write(writer, field.Value);
					}
					writer.WriteEndObject();
					break;
				case IEnumerable items:
					writer.WriteStartArray();
					foreach (object item in items)
						Write(writer, item);
					writer.WriteEndArray();
					break;
				case float single:
					writer.WriteNumberValue(single);
					break;
				case double number:
					writer.WriteNumberValue(number);
					break;
				case decimal money:
					writer.WriteNumberValue(money);
					break;
				case ulong large:
					writer.WriteNumberValue(large);
					break;
				case sbyte _:
				case byte _:
				case short _:
				case ushort _:
				case int _:
				case uint _:
				case long _:
					writer.WriteNumberValue(Convert.ToInt64(value));
					break;
				default:
					writer.WriteStringValue(value.ToString());
					break;
			}
		}
	}
}
