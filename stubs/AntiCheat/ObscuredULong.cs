// Small working replacement for the Anti-Cheat Toolkit's ObscuredULong: the value is kept XOR-ed
// with the crypto key current when it was set, beside a plain copy that each read checks against.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredULong : IFormattable
	{
		private static ulong ms_cryptoKey = 444443;

		// A default (all zero) value decodes to 0 with key 0.
		private ulong m_currentCryptoKey;
		private ulong m_hiddenValue;
		private ulong m_fakeValue;

		private ObscuredULong(ulong value)
		{
			m_currentCryptoKey = ms_cryptoKey;
			m_hiddenValue = value ^ m_currentCryptoKey;
			m_fakeValue = value;
		}

		// Values set from now on are encoded with the new key; values already kept keep theirs.
		public static void SetNewCryptoKey(ulong newKey)
		{
			ms_cryptoKey = newKey;
		}

		private ulong InternalDecrypt()
		{
			ulong value = m_hiddenValue ^ m_currentCryptoKey;
			if (value != m_fakeValue)
				ObscuredCheatingDetector.ReportCheat();
			return value;
		}

		public static implicit operator ObscuredULong(ulong value)
		{
			return new ObscuredULong(value);
		}

		public static implicit operator ulong(ObscuredULong value)
		{
			return value.InternalDecrypt();
		}

		public override bool Equals(object obj)
		{
			if (obj is ObscuredULong)
				return InternalDecrypt() == ((ObscuredULong)obj).InternalDecrypt();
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
