namespace TORBEVEX.UtilityLib
{
    /// <summary>
    /// Table-driven reflected CRC-32: initial value 0xFFFFFFFF, final XOR 0xFFFFFFFF
    /// (with the polynomial 0x04C11DB7 this is the common CRC-32).
    /// </summary>
    public class Crc32Calculator
    {
        private readonly uint[] _table = new uint[256];

        /// <summary>
        /// Builds the table for the polynomial, given in its normal (not reflected) form.
        /// </summary>
        public void Initialize(uint polynomial)
        {
            uint reflected = 0;
            for (int bit = 0; bit < 32; bit++)
            {
                if ((polynomial & (1u << bit)) != 0)
                {
                    reflected |= 1u << (31 - bit);
                }
            }

            for (uint i = 0; i < 256; i++)
            {
                uint value = i;
                for (int bit = 0; bit < 8; bit++)
                {
                    value = (value & 1) != 0 ? (value >> 1) ^ reflected : value >> 1;
                }

                _table[i] = value;
            }
        }

        public uint GetCrc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc = _table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }

            return crc ^ 0xFFFFFFFF;
        }
    }
}
