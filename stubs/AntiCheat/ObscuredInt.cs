// Stand-in for CodeStage Anti-Cheat Toolkit (ObscuredTypes): an int kept in memory XOR-masked with a key, converting both ways.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        private const int CryptoKey = 0x5A3C96E1;

        // The masked value, and a plain copy that the cheating detector compares it with.
        private int m_hiddenValue;
        private int m_checkValue;

        private ObscuredInt(int value)
        {
            m_hiddenValue = value ^ CryptoKey;
            m_checkValue = value;
        }

        // A default (never assigned) value reads as 0.
        private int Decrypt()
        {
            if (m_hiddenValue == 0 && m_checkValue == 0)
            {
                return 0;
            }
            int value = m_hiddenValue ^ CryptoKey;
            if (value != m_checkValue)
            {
                CodeStage.AntiCheat.Detectors.ObscuredCheatingDetector.OnCheatingDetected();
            }
            return value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.Decrypt();
        }

        public override string ToString()
        {
            return Decrypt().ToString();
        }
    }
}
