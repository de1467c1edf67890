// Small working replacement for the Anti-Cheat Toolkit's ObscuredInt: the value is kept XOR-ed with
// the crypto key current when it was set, beside a plain copy that each read checks against.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IFormattable
	{
		private static int ms_cryptoKey = 444444;

		// A default (all zero) value decodes to 0 with key 0.
		private int m_currentCryptoKey;
		private int m_hiddenValue;
		private int m_fakeValue;

		private ObscuredInt(int value)
		{
			m_currentCryptoKey = ms_cryptoKey;
			m_hiddenValue = value ^ m_currentCryptoKey;
			m_fakeValue = value;
		}

		// Values set from now on are encoded with the new key; values already kept keep theirs.
		public static void SetNewCryptoKey(int newKey)
		{
			ms_cryptoKey = newKey;
		}

		private int InternalDecrypt()
		{
			int value = m_hiddenValue ^ m_currentCryptoKey;
			if (value != m_fakeValue)
				ObscuredCheatingDetector.ReportCheat();
			return value;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.InternalDecrypt();
		}

		// As in the toolkit: an ObscuredInt can be stored where an ObscuredFloat is expected.
		public static implicit operator ObscuredFloat(ObscuredInt value)
		{
			return (float)value.InternalDecrypt();
		}

		public static ObscuredInt operator ++(ObscuredInt value)
		{
			return new ObscuredInt(value.InternalDecrypt() + 1);
		}

		public static ObscuredInt operator --(ObscuredInt value)
		{
			return new ObscuredInt(value.InternalDecrypt() - 1);
		}

		public override bool Equals(object obj)
		{
			if (obj is ObscuredInt)
				return InternalDecrypt() == ((ObscuredInt)obj).InternalDecrypt();
			return false;
		}

		public override int GetHashCode()
		{
			return InternalDecrypt().GetHashCode();
		}

		public override string ToString()
		{
			return InternalDecrypt().ToString();
		}

		public string ToString(string format, IFormatProvider provider)
		{
			return InternalDecrypt().ToString(format, provider);
		}
	}
}
