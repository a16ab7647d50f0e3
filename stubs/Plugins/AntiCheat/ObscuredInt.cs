// Stands in for Anti-Cheat Toolkit's ObscuredInt: a int kept scrambled in memory that converts to and from the plain int, so it does int arithmetic.
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[JsonConverter(typeof(ObscuredJsonConverter))]
	public struct ObscuredInt : IObscured
	{
		int key;
		int hidden;

		ObscuredInt(int value)
		{
			key = (int)ObscuredKeys.Next();
			hidden = (value ^ key);
		}

		int Value
		{
			get { return (hidden ^ key); }
		}

		public object GetPlain() { return Value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }

		public static implicit operator int(ObscuredInt value) { return value.Value; }

		public static ObscuredInt operator ++(ObscuredInt value) { return new ObscuredInt((value.Value + 1)); }

		public static ObscuredInt operator --(ObscuredInt value) { return new ObscuredInt((value.Value - 1)); }

		public override bool Equals(object obj)
		{
			if (obj is ObscuredInt) return Value == ((ObscuredInt)obj).Value;
			if (obj is int) return Value == (int)obj;
			return false;
		}

		public override int GetHashCode() { return Value.GetHashCode(); }

		public override string ToString() { return Value.ToString(); }

		public string ToString(string format) { return Value.ToString(format); }
	}
}
