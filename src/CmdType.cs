namespace win_iap_ymodem
{
    /// <summary>
    /// The module command that is waiting for its reply; serialPort1_DataReceived decodes by it.
    /// </summary>
    public enum CmdType
    {
        未知,
        去皮重,
        称重,
        测脂肪,
        测身高,
        标定,
        标定身高
    }
}
