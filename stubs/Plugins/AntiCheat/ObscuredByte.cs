// Stands in for Anti-Cheat Toolkit's ObscuredByte: a byte kept scrambled in memory that converts to and from the plain byte, so it does byte arithmetic.
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[JsonConverter(typeof(ObscuredJsonConverter))]
	public struct ObscuredByte : IObscured
	{
		byte key;
		byte hidden;

		ObscuredByte(byte value)
		{
			key = (byte)ObscuredKeys.Next();
			hidden = (byte)(value ^ key);
		}

		byte Value
		{
			get { return (byte)(hidden ^ key); }
		}

		public object GetPlain() { return Value; }

		public static implicit operator ObscuredByte(byte value) { return new ObscuredByte(value); }

		public static implicit operator byte(ObscuredByte value) { return value.Value; }

		public static ObscuredByte operator ++(ObscuredByte value) { return new ObscuredByte((byte)(value.Value + 1)); }

		public static ObscuredByte operator --(ObscuredByte value) { return new ObscuredByte((byte)(value.Value - 1)); }

		public override bool Equals(object obj)
		{
			if (obj is ObscuredByte) return Value == ((ObscuredByte)obj).Value;
			if (obj is byte) return Value == (byte)obj;
			return false;
		}

		public override int GetHashCode() { return Value.GetHashCode(); }

		public override string ToString() { return Value.ToString(); }

		public string ToString(string format) { return Value.ToString(format); }
	}
}
