// Stands in for Anti-Cheat Toolkit's obscured types' common side: the plain value, for saving as JSON.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	internal interface IObscured
	{
		object GetPlain();
	}

	/// <summary>Writes an obscured value as its plain value and reads it back the same way.</summary>
	internal class ObscuredJsonConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return typeof(IObscured).IsAssignableFrom(objectType);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			serializer.Serialize(writer, ((IObscured)value).GetPlain());
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (objectType == typeof(ObscuredInt)) return (ObscuredInt)Convert.ToInt32(reader.Value);
			if (objectType == typeof(ObscuredLong)) return (ObscuredLong)Convert.ToInt64(reader.Value);
			if (objectType == typeof(ObscuredByte)) return (ObscuredByte)Convert.ToByte(reader.Value);
			if (objectType == typeof(ObscuredBool)) return (ObscuredBool)Convert.ToBoolean(reader.Value);
			return existingValue;
		}
	}
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>Each obscured value gets its own key; a default value (key 0) reads as zero.</summary>
	internal static class ObscuredKeys
	{
		static int seed = 0x1F3D5B79;

		public static int Next()
		{
			seed = unchecked(seed * 1103515245 + 12345);
			int key = (seed >> 8) & 0x7FFFFF;
			return key == 0 ? 0x5A5A : key;
		}
	}
}
