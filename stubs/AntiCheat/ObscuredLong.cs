// Small working replacement for the Anti-Cheat Toolkit's ObscuredLong: the value is kept XOR-ed
// with the crypto key current when it was set, beside a plain copy that each read checks against.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredLong : IFormattable
	{
		private static long ms_cryptoKey = 444442;

		// A default (all zero) value decodes to 0 with key 0.
		private long m_currentCryptoKey;
		private long m_hiddenValue;
		private long m_fakeValue;

		private ObscuredLong(long value)
		{
			m_currentCryptoKey = ms_cryptoKey;
			m_hiddenValue = value ^ m_currentCryptoKey;
			m_fakeValue = value;
		}

		// Values set from now on are encoded with the new key; values already kept keep theirs.
		public static void SetNewCryptoKey(long newKey)
		{
			ms_cryptoKey = newKey;
		}

		private long InternalDecrypt()
		{
			long value = m_hiddenValue ^ m_currentCryptoKey;
			if (value != m_fakeValue)
				ObscuredCheatingDetector.ReportCheat();
			return value;
		}

		public static implicit operator ObscuredLong(long value)
		{
			return new ObscuredLong(value);
		}

		public static implicit operator long(ObscuredLong value)
		{
			return value.InternalDecrypt();
		}

		public override bool Equals(object obj)
		{
			if (obj is ObscuredLong)
				return InternalDecrypt() == ((ObscuredLong)obj).InternalDecrypt();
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
