namespace win_iap_ymodem
{
    /// <summary>
    /// The control bytes of the YMODEM transfer.
    /// </summary>
    public enum ASCIICode
    {
        NUL = 0x00,
        EOT = 0x04,
        ACK = 0x06
    }
}
