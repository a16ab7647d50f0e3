// Stand-in for the LitJson library's mapper: object to JSON text and back.
using System.Text.Json;

namespace LitJson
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
