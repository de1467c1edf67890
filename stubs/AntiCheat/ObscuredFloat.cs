// Small working replacement for the Anti-Cheat Toolkit's ObscuredFloat: the float's bits are kept
// XOR-ed with the crypto key current when it was set, beside a plain copy that each read checks
// against.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IFormattable
	{
		private static int ms_cryptoKey = 230887;

		// A default (all zero) value decodes to 0 with key 0.
		private int m_currentCryptoKey;
		private int m_hiddenValue;
		private float m_fakeValue;

		private ObscuredFloat(float value)
		{
			m_currentCryptoKey = ms_cryptoKey;
			m_hiddenValue = BitConverter.SingleToInt32Bits(value) ^ m_currentCryptoKey;
			m_fakeValue = value;
		}

		// Values set from now on are encoded with the new key; values already kept keep theirs.
		public static void SetNewCryptoKey(int newKey)
		{
			ms_cryptoKey = newKey;
		}

		private float InternalDecrypt()
		{
			int bits = m_hiddenValue ^ m_currentCryptoKey;
			// Compared bit for bit, so a kept NaN still matches its copy.
			if (bits != BitConverter.SingleToInt32Bits(m_fakeValue))
				ObscuredCheatingDetector.ReportCheat();
			return BitConverter.Int32BitsToSingle(bits);
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
		{
			return value.InternalDecrypt();
		}

		public override bool Equals(object obj)
		{
			if (obj is ObscuredFloat)
				return InternalDecrypt().Equals(((ObscuredFloat)obj).InternalDecrypt());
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
