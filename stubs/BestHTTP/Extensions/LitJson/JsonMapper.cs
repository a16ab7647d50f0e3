// Stand-in for the LitJson mapper bundled with BestHTTP: object to JSON text and back.
using System.Text.Json;

namespace BestHTTP.Extensions.LitJson
{
	public static class JsonMapper
	{
		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj);
		}

		public static T ToObject<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json);
		}
	}
}
