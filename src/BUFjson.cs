/*
 * Fills a new instance of a class from JSON text by recursing over the parsed document with
 * System.Text.Json. Object properties are matched to public instance fields by their exact name,
 * and names with no matching field are skipped. When a JSON value is null or has the wrong shape,
 * the field keeps the value the new instance already had.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace BUF.JSON {
}

// Decodes a JSON text into the public fields of a class (nested classes, arrays, numbers, bools, strings)
public static class BUFjson {

	public static T Decode<T>(string json) {
		using (JsonDocument doc = JsonDocument.Parse(json)) {
			return (T)Read(doc.RootElement, typeof(T), null);
		}
	}

	// A null or unusable value keeps the current one
	private static object Read(JsonElement e, Type type, object current) {
		if (e.ValueKind == JsonValueKind.Null || e.ValueKind == JsonValueKind.Undefined) {
			return current;
		}
		if (type == typeof(string)) {
			// A non-string value is kept as its raw JSON, e.g. 12 becomes "12".
			return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
		}
		if (type == typeof(bool)) {
			if (e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False) {
				return e.GetBoolean();
			}
			string b = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			// Only "1" and "true" in any case count as true, so 0 or "yes" give false.
			return b == "1" || b.Equals("true", StringComparison.OrdinalIgnoreCase);
		}
		if (type.IsPrimitive) {
			decimal number;
			string s = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (!decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
				return current;
			}
			// The value goes through decimal, so "3.7" read into an int becomes 4, and a number
			// out of range for the type, such as 300 for a byte, throws.
			return Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
		}
		if (type.IsArray) {
			if (e.ValueKind != JsonValueKind.Array) {
				return current;
			}
			Type itemType = type.GetElementType();
			Array array = Array.CreateInstance(itemType, e.GetArrayLength());
			int i = 0;
			foreach (JsonElement item in e.EnumerateArray()) {
				// Elements have no current value, so a null item is stored as null.
				array.SetValue(Read(item, itemType, null), i++);
			}
			return array;
		}
		if (e.ValueKind != JsonValueKind.Object) {
			return current;
		}
		// This needs a parameterless constructor, and field initializers supply the values that
		// absent or null properties keep.
		object obj = Activator.CreateInstance(type);
		foreach (JsonProperty p in e.EnumerateObject()) {
			FieldInfo field = type.GetField(p.Name, BindingFlags.Public | BindingFlags.Instance);
			if (field != null) {
				field.SetValue(obj, Read(p.Value, field.FieldType, field.GetValue(obj)));
			}
		}
		return obj;
	}
}
