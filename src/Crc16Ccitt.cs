namespace win_iap_ymodem
{
    /// <summary>
    /// CRC-16/CCITT, polynomial 0x1021, as YMODEM appends it to every block.
    /// </summary>
    public class Crc16Ccitt
    {
        const ushort poly = 0x1021;
        ushort initialValue;

        public Crc16Ccitt(InitialCrcValue initialValue)
        {
            this.initialValue = (ushort)initialValue;
        }

        /// <summary>
        /// The CRC of the whole block as 2 bytes, high byte first, the order it is sent in.
        /// </summary>
        public byte[] ComputeChecksumBytes(byte[] bytes)
        {
            ushort crc = initialValue;
            foreach (byte b in bytes)
            {
                crc ^= (ushort)(b << 8);
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ poly) : (ushort)(crc << 1);
                }
            }
            return new byte[] { (byte)(crc >> 8), (byte)(crc & 0xFF) };
        }
    }
}
