namespace win_iap_ymodem
{
    /// <summary>
    /// The check byte of module frames: the low byte of the sum of every byte after the A5 5A
    /// header, length byte included.
    /// </summary>
    public static class CmdHelper
    {
        /// <summary>
        /// Appends the check byte: "A5 5A 03 03 34" gives "A5 5A 03 03 34 3A".
        /// </summary>
        public static string CmdFormat(string cmd)
        {
            cmd = cmd.Trim().ToUpper();
            return cmd + " " + GetCrc(cmd);
        }

        /// <summary>
        /// The check byte as two upper-case hex digits: "A5 5A 03 64 00" gives "67".
        /// </summary>
        public static string GetCrc(string cmd)
        {
            string[] hexArr = cmd.Trim().Split(' ');
            int sum = 0;
            for (int i = 2; i < hexArr.Length; i++)
            {
                sum += BinaryConverterHelper.Hex2Decimal(hexArr[i]);
            }
            return BinaryConverterHelper.Byty2Hex((byte)(sum & 0xFF));
        }
    }
}
