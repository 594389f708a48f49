// Stand-in for CodeStage Anti-Cheat Toolkit (ObscuredTypes): a float kept in memory as its bits XOR-masked with a key, converting both ways.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredFloat
    {
        private const int CryptoKey = 0x2C71D5B3;

        // The masked bits, and a plain copy that the cheating detector compares them with.
        private int m_hiddenValue;
        private float m_checkValue;

        private ObscuredFloat(float value)
        {
            m_hiddenValue = BitConverter.SingleToInt32Bits(value) ^ CryptoKey;
            m_checkValue = value;
        }

        // A default (never assigned) value reads as 0.
        private float Decrypt()
        {
            if (m_hiddenValue == 0 && m_checkValue == 0f)
            {
                return 0f;
            }
            int bits = m_hiddenValue ^ CryptoKey;
            if (bits != BitConverter.SingleToInt32Bits(m_checkValue))
            {
                CodeStage.AntiCheat.Detectors.ObscuredCheatingDetector.OnCheatingDetected();
            }
            return BitConverter.Int32BitsToSingle(bits);
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return value.Decrypt();
        }

        public override string ToString()
        {
            return Decrypt().ToString();
        }
    }
}
