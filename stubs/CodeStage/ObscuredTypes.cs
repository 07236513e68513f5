// Stands in for the Anti-Cheat Toolkit's obscured value types (CodeStage.AntiCheat.ObscuredTypes):
// value structs that keep their value masked with a per-value key in memory.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	static class ObscuredKey
	{
		[ThreadStatic] static Random s_cRandom;
		public static int Next() { return (s_cRandom ??= new Random()).Next(1, int.MaxValue); }
	}

	/// <summary>
	/// Unlike the toolkit's ObscuredInt, this stub keeps no fake copy of the value and never
	/// reports tampering to a cheating detector; it only masks the value with a random key.
	/// </summary>
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IFormattable
	{
		int m_iKey, m_iHidden;
		public ObscuredInt(int value) { m_iKey = ObscuredKey.Next(); m_iHidden = value ^ m_iKey; }
		int Value { get { return m_iHidden ^ m_iKey; } }
		public void RandomizeCryptoKey() { this = new ObscuredInt(Value); }
		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.Value; }
		public bool Equals(ObscuredInt other) { return Value == other.Value; }
		public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
		public string ToString(string format) { return Value.ToString(format); }
		public string ToString(string format, IFormatProvider provider) { return Value.ToString(format, provider); }
	}

	/// <summary>
	/// The toolkit's ObscuredFloat also has ToString(string format); this stub offers only the
	/// parameterless and two-argument overloads.
	/// </summary>
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IFormattable
	{
		int m_iKey, m_iHidden;
		public ObscuredFloat(float value) { m_iKey = ObscuredKey.Next(); m_iHidden = BitConverter.SingleToInt32Bits(value) ^ m_iKey; }
		float Value { get { return BitConverter.Int32BitsToSingle(m_iHidden ^ m_iKey); } }
		public void RandomizeCryptoKey() { this = new ObscuredFloat(Value); }
		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.Value; }
		public bool Equals(ObscuredFloat other) { return Value.Equals(other.Value); }
		public override bool Equals(object obj) { return obj is ObscuredFloat o && Equals(o); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
		public string ToString(string format, IFormatProvider provider) { return Value.ToString(format, provider); }
	}

	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		int m_iKey, m_iHidden;
		public ObscuredBool(bool value) { m_iKey = ObscuredKey.Next(); m_iHidden = (value ? 1 : 0) ^ m_iKey; }
		bool Value { get { return (m_iHidden ^ m_iKey) != 0; } }
		public void RandomizeCryptoKey() { this = new ObscuredBool(Value); }
		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.Value; }
		public bool Equals(ObscuredBool other) { return Value == other.Value; }
		public override bool Equals(object obj) { return obj is ObscuredBool o && Equals(o); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
	}

	/// <summary>
	/// The default value is null; each character is kept XOR-ed with the key.
	/// </summary>
	[Serializable]
	public struct ObscuredString : IEquatable<ObscuredString>
	{
		char m_cKey;
		char[] m_arrHidden;
		public ObscuredString(string value)
		{
			m_cKey = (char)ObscuredKey.Next();
			m_arrHidden = value == null ? null : Mask(value.ToCharArray(), m_cKey);
		}
		static char[] Mask(char[] arr, char key)
		{
			for (int i = 0; i < arr.Length; i++) arr[i] ^= key;
			return arr;
		}
		string Value { get { return m_arrHidden == null ? null : new string(Mask((char[])m_arrHidden.Clone(), m_cKey)); } }
		public void RandomizeCryptoKey() { this = new ObscuredString(Value); }
		public static implicit operator ObscuredString(string value) { return new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return value.Value; }
		public bool Equals(ObscuredString other) { return Value == other.Value; }
		public override bool Equals(object obj) { return obj is ObscuredString o && Equals(o); }
		public override int GetHashCode() { return Value == null ? 0 : Value.GetHashCode(); }
		public override string ToString() { return Value; }
	}
}
