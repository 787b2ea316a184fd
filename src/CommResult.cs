namespace win_iap_ymodem
{
    /// <summary>
    /// What SendAndReceived hands back for one module command.
    /// </summary>
    public class CommResult
    {
        public string Msg { get; set; }

        public int Status { get; set; }

        public CmdType CurCmdType { get; set; }
    }
}
