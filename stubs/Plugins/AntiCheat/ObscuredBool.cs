// Stands in for Anti-Cheat Toolkit's ObscuredBool: a bool kept scrambled in memory that converts to and from the plain bool.
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[JsonConverter(typeof(ObscuredJsonConverter))]
	public struct ObscuredBool : IObscured
	{
		int key;
		int hidden;

		ObscuredBool(bool value)
		{
			key = ObscuredKeys.Next() & 0xFF;
			hidden = (value ? 1 : 0) ^ key;
		}

		bool Value
		{
			get { return (hidden ^ key) != 0; }
		}

		public object GetPlain() { return Value; }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }

		public static implicit operator bool(ObscuredBool value) { return value.Value; }

		public override bool Equals(object obj)
		{
			if (obj is ObscuredBool) return Value == ((ObscuredBool)obj).Value;
			if (obj is bool) return Value == (bool)obj;
			return false;
		}

		public override int GetHashCode() { return Value.GetHashCode(); }

		public override string ToString() { return Value.ToString(); }
	}
}
