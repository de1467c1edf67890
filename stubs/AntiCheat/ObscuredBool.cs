// Small working replacement for the Anti-Cheat Toolkit's ObscuredBool: the value is kept as a byte
// XOR-ed with the crypto key current when it was set, beside a plain copy that each read checks
// against.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredBool
	{
		private static byte ms_cryptoKey = 215;

		// A default (all zero) value decodes to false with key 0.
		private byte m_currentCryptoKey;
		private byte m_hiddenValue;
		private bool m_fakeValue;

		private ObscuredBool(bool value)
		{
			m_currentCryptoKey = ms_cryptoKey;
			m_hiddenValue = (byte)((value ? 1 : 0) ^ m_currentCryptoKey);
			m_fakeValue = value;
		}

		// Values set from now on are encoded with the new key; values already kept keep theirs.
		public static void SetNewCryptoKey(byte newKey)
		{
			ms_cryptoKey = newKey;
		}

		private bool InternalDecrypt()
		{
			int raw = m_hiddenValue ^ m_currentCryptoKey;
			if (raw != (m_fakeValue ? 1 : 0))
				ObscuredCheatingDetector.ReportCheat();
			return raw != 0;
		}

		public static implicit operator ObscuredBool(bool value)
		{
			return new ObscuredBool(value);
		}

		public static implicit operator bool(ObscuredBool value)
		{
			return value.InternalDecrypt();
		}

		public override bool Equals(object obj)
		{
			if (obj is ObscuredBool)
				return InternalDecrypt() == ((ObscuredBool)obj).InternalDecrypt();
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
	}
}
