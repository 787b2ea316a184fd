namespace win_iap_ymodem
{
    /// <summary>
    /// Start value of the CRC register; YMODEM starts from zero.
    /// </summary>
    public enum InitialCrcValue
    {
        Zeros = 0x0000
    }
}
