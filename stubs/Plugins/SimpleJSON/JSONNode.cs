// Stands in for SimpleJSON's JSONNode: a parsed JSON value read through indexers and As* conversions.
// A missing key or index reads as an empty node whose Value is "".
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JToken token;

		JSONNode(JToken token)
		{
			this.token = token;
		}

		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrEmpty(aJSON)) return new JSONNode(null);
			return new JSONNode(JToken.Parse(aJSON));
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JObject obj = token as JObject;
				JToken child = obj != null && aKey != null ? obj[aKey] : null;
				return new JSONNode(child);
			}
		}

		public JSONNode this[int aIndex]
		{
			get
			{
				JArray array = token as JArray;
				JToken child = array != null && aIndex >= 0 && aIndex < array.Count ? array[aIndex] : null;
				return new JSONNode(child);
			}
		}

		public int Count
		{
			get
			{
				JContainer container = token as JContainer;
				return container != null ? container.Count : 0;
			}
		}

		/// <summary>The value as text: strings without quotes, numbers and booleans as written, "" for nothing.</summary>
		public string Value
		{
			get
			{
				if (token == null || token.Type == JTokenType.Null) return "";
				JValue value = token as JValue;
				if (value != null)
				{
					if (value.Type == JTokenType.Boolean) return (bool)value.Value ? "true" : "false";
					return System.Convert.ToString(value.Value, CultureInfo.InvariantCulture);
				}
				return token.ToString(Newtonsoft.Json.Formatting.None);
			}
		}

		public int AsInt
		{
			get { return (int)AsDouble; }
		}

		public float AsFloat
		{
			get { return (float)AsDouble; }
		}

		public double AsDouble
		{
			get
			{
				double result;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0.0;
			}
		}

		public bool AsBool
		{
			get
			{
				bool result;
				if (bool.TryParse(Value, out result)) return result;
				return !string.IsNullOrEmpty(Value) && Value != "0";
			}
		}

		/// <summary>The elements when this is an array; empty otherwise.</summary>
		public List<JSONNode> AsArray
		{
			get
			{
				List<JSONNode> list = new List<JSONNode>();
				JArray array = token as JArray;
				if (array != null)
					foreach (JToken item in array) list.Add(new JSONNode(item));
				return list;
			}
		}

		public override string ToString()
		{
			return token == null ? "" : token.ToString(Newtonsoft.Json.Formatting.None);
		}
	}
}
