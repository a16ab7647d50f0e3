// Stand-in for BestHTTP's default SocketIO JSON encoder, on System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace BestHTTP.SocketIO.JsonEncoders
{
	/// <summary>
	/// Encodes the arguments of an event (objects by their public fields and properties) and decodes
	/// a received array into strings, numbers (long or double), bools, nulls, lists and dictionaries.
	/// </summary>
	internal sealed class DefaultJsonEncoder : IJsonEncoder
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public List<object> Decode(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				List<object> list = ToValue(document.RootElement) as List<object>;
				return list ?? new List<object>();
			}
		}

		public string Encode(List<object> obj)
		{
			return JsonSerializer.Serialize(obj, options);
		}

		static object ToValue(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
					dictionary[property.Name] = ToValue(property.Value);
				return dictionary;

			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(ToValue(item));
				return list;

			case JsonValueKind.String:
				return element.GetString();

			case JsonValueKind.Number:
				long number;
				if (element.TryGetInt64(out number))
					return number;
				return element.GetDouble();

			case JsonValueKind.True:
				return true;

			case JsonValueKind.False:
				return false;

			default:
				return null;
			}
		}
	}
}
