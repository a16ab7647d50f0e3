// Stands in for Anti-Cheat Toolkit's ObscuredLong: a long kept scrambled in memory that converts to and from the plain long, so it does long arithmetic.
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[JsonConverter(typeof(ObscuredJsonConverter))]
	public struct ObscuredLong : IObscured
	{
		long key;
		long hidden;

		ObscuredLong(long value)
		{
			key = (long)ObscuredKeys.Next();
			hidden = (value ^ key);
		}

		long Value
		{
			get { return (hidden ^ key); }
		}

		public object GetPlain() { return Value; }

		public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }

		public static implicit operator long(ObscuredLong value) { return value.Value; }

		public static ObscuredLong operator ++(ObscuredLong value) { return new ObscuredLong((value.Value + 1)); }

		public static ObscuredLong operator --(ObscuredLong value) { return new ObscuredLong((value.Value - 1)); }

		public override bool Equals(object obj)
		{
			if (obj is ObscuredLong) return Value == ((ObscuredLong)obj).Value;
			if (obj is long) return Value == (long)obj;
			return false;
		}

		public override int GetHashCode() { return Value.GetHashCode(); }

		public override string ToString() { return Value.ToString(); }

		public string ToString(string format) { return Value.ToString(format); }
	}
}
