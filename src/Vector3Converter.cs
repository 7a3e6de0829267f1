/*
 * Converts UnityEngine.Vector3 to and from a JSON object with x, y and z properties for
 * Newtonsoft.Json. CanConvert limits the converter to Vector3. WriteJson writes the three
 * components in that order. ReadJson turns a JSON null into Vector3.zero and otherwise loads the
 * object and reads the three properties as floats.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Writes a Vector3 of the map data as {"x":..,"y":..,"z":..} and reads it back.
/// </summary>
public class Vector3Converter : JsonConverter
{
	public override bool CanConvert(Type objectType)
	{
		return objectType == typeof(Vector3);
	}

	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
	{
		Vector3 v = (Vector3)value;
		writer.WriteStartObject();
		writer.WritePropertyName("x");
		writer.WriteValue(v.x);
		writer.WritePropertyName("y");
		writer.WriteValue(v.y);
		writer.WritePropertyName("z");
		writer.WriteValue(v.z);
		writer.WriteEndObject();
	}

	public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
	{
		if (reader.TokenType == JsonToken.Null)
		{
			return Vector3.zero;
		}
		JObject o = JObject.Load(reader);
		return new Vector3((float)o["x"], (float)o["y"], (float)o["z"]);
	}
}
