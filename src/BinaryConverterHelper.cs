using System;

namespace win_iap_ymodem
{
    /// <summary>
    /// Hex text conversions used to build and decode module frames.
    /// </summary>
    public static class BinaryConverterHelper
    {
        /// <summary>
        /// Upper-case hex with no padding: 1680 gives "690".
        /// </summary>
        public static string Int2Hex(int value)
        {
            return value.ToString("X");
        }

        /// <summary>
        /// Reads hex text as a number: "028A" gives 650.
        /// </summary>
        public static int Hex2Decimal(string hex)
        {
            return Convert.ToInt32(hex, 16);
        }

        /// <summary>
        /// One byte as two upper-case hex digits: 0x0A gives "0A".
        /// </summary>
        public static string Byty2Hex(byte value)
        {
            return value.ToString("X2");
        }
    }
}
