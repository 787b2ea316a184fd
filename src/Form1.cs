/*
 * Drives a serial-attached device along two paths. The bootloader path sends the text commands
 * "update", "erase", "menu" and "runapp", then streams a .bin file in YMODEM-style packets, each
 * followed by a CRC-16. The measurement path builds space-separated hex frames starting A5 5A for
 * tare, weighing, body-fat testing, height and calibration. Replies are collected in ReciveData by
 * serialPort1_DataReceived and dispatched on CurCmdType, which each send sets first. The
 * bootloader routines detach DataReceived while they read the port themselves and re-attach it
 * afterwards. Form1_Load turns off cross-thread checks, so the serial and update threads write to
 * controls directly.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports; 
using System.Text.RegularExpressions;

namespace win_iap_ymodem
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The byte YmodemUpdateFile expects from ReadByte right after the ACK for the initial
        /// packet. Any other byte ends the transfer with false.
        /// </summary>
        const byte C = (byte)'C';

        private const int FILE_NAME_LENGTH = 256;
        private const byte FILE_SIZE_LENGTH = 16;

        /// <summary>
        /// The last chosen path. After a successful .hex conversion it holds the .bin path. Because
        /// the field is static, every Form1 instance shares it.
        /// </summary>
        public static string filePath = "";
        /// <summary>
        /// Rebuilt on each body-fat click as the space-separated hex bytes for sex, age, height and
        /// weight, then placed at the end of the command frame.
        /// </summary>
        public string PersonInfoStr;

        /// <summary>
        /// Every set re-evaluates both flags, so the four bootloader buttons are enabled only while
        /// a port is open and a file has been chosen. Opening a port before choosing a file keeps
        /// them disabled.
        /// </summary>
        public bool HasOpenPort { get => hasOpenPort; set{ hasOpenPort = value; if (hasOpenPort && hasSelectBin) openControlBtn(); else closeControlBtn(); } }
        /// <summary>
        /// Set to true once a file is confirmed in the dialog. Like HasOpenPort, it re-runs the
        /// button check on every assignment.
        /// </summary>
        public bool HasSelectBin { get => hasSelectBin;  set { hasSelectBin = value; if (hasOpenPort && hasSelectBin) openControlBtn(); else closeControlBtn(); } }

        /// <summary>
        /// Gives the two-character hex code placed right after the length byte in the body-fat
        /// frame. "双手" gives 01, "双脚" gives 03, and "全身" or any other item gives 08.
        /// </summary>
        public string TestType
        {
            get
            {
                // With nothing selected the property still returns a code, so the body-fat command
                // can be built without choosing a test type.
                if (CBoxTestType.SelectedItem == null)
                {
                    return "08";
                }
                else
                {
                    string txtType = CBoxTestType.SelectedItem.ToString();
                    switch (txtType)
                    {
                        case "双手":
                            return "01";
                        case "双脚":
                            return "03";
                        default:
                            return "08";
                    }
                }
            }
        }

        /// <summary>
        /// Backing fields for the two properties above. Writing them directly would skip the button
        /// update.
        /// </summary>
        private bool hasOpenPort = false;
        private bool hasSelectBin = false;

        /// <summary>
        /// Characters typed into tbx_show since the last Enter. tbx_show_KeyPress adds to it, trims
        /// it on Backspace, and sends it on Enter.
        /// </summary>
        private string sendCmd = "";

        /// <summary>
        /// Length of the chosen file, read in the FileOk handler only to show it. The transfer
        /// computes the packet count from its own stream.
        /// </summary>
        int fsLen = 0;

        /// <summary>
        /// Header byte for every packet in a transfer. YmodemUpdateFile overwrites it from the
        /// packet-size box before sending, so 0x02 is only a starting value.
        /// </summary>
        byte STX = 0x02;

        /// <summary>
        /// Accumulates bytes across DataReceived events until they form whole frames.
        /// SendAndReceived clears it before each write. The handlers clear it after use, and
        /// PopReceveData replaces it with a new list holding what is left after the first frame.
        /// </summary>
        public List<byte> ReciveData { get; set; } = new List<byte>();
        /// <summary>
        /// Selects the parsing branch in serialPort1_DataReceived. Send methods set it before
        /// writing. CheckIfComplete, CheckIfError and the handler's default branch switch it to 称重
        /// as a side effect.
        /// </summary>
        public CmdType CurCmdType { get; set; } = CmdType.未知;
        /// <summary>
        /// Hex strings for sex, age, height and weight, built by ButTestFat_Click. Cleared at the
        /// start of each click so earlier values never carry over.
        /// </summary>
        List<string> cmd = new List<string>();

        /// <summary>
        /// Set back to true when a reply sequence ends in completion or error, when a measurement
        /// write fails, or when the receive handler throws.
        /// </summary>
        public bool IsCanSend = true;

        /// <summary>
        /// Matches digits with at most one '.', including the empty string and a lone '.'. The
        /// KeyPress handlers test the current text plus the new '.'. For example "65." matches, but
        /// "65.0." does not, so a second dot is rejected.
        /// </summary>
        private Regex regex = new Regex(@"^\d*[.]?\d*$");
        /// <summary>
        /// The four measurement buttons start disabled. btn_Port_Click enables them only after the
        /// port opens.
        /// </summary>
        public Form1()
        {
            InitializeComponent();

            ButPeelHeavy.Enabled = false;
            ButTestFat.Enabled = false;
            ButWeigh.Enabled = false;
            ButDemarcate.Enabled = false;
        }

        /// <summary>
        /// The order matters. The bootloader buttons are disabled, the port list is filled, and
        /// only then are the default baud and page size selected. Setting cbx_Baud.SelectedIndex
        /// raises cbx_Baud_SelectedIndexChanged, which closes the not-yet-open port and sets
        /// HasOpenPort to false.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            closeControlBtn();

            // Fills cbx_Port from the registry. If the key is missing or empty, a message is shown
            // and the list stays empty.
            EnumComportfromReg(cbx_Port);

            //在C#中输出串口是 乱码，需要把串口编码置为GB2312或GBK**，就可以正确输出了
            serialPort1.Encoding = System.Text.Encoding.GetEncoding("gb2312");

            //获取了串口设备后，发现不能打开串口。提示是跨线程错误，于是在Form_load的方法里面加上“Control.CheckForIllegalCrossThreadCalls =false;”
            Control.CheckForIllegalCrossThreadCalls = false;

            // Index 2 is "9600" in the designer's list. Index 5 of the page-size list on the next
            // line is "1024", which sets both the packet length and the header byte 0xA8.
            cbx_Baud.SelectedIndex = 2;
            cbx_PageSize.SelectedIndex = 5;
        }

        /// <summary>
        /// Enables the update, erase, menu and run buttons. It is reached from the HasOpenPort and
        /// HasSelectBin setters when both flags are true.
        /// </summary>
        private void openControlBtn()
        {
            btn_Update.Enabled = true;
            btn_Erase.Enabled = true;
            btn_IAPMenu.Enabled = true;
            btn_RunApp.Enabled = true;
        }

        /// <summary>
        /// Disables the same four buttons. It runs at load and whenever either flag is set while
        /// the other is false.
        /// </summary>
        private void closeControlBtn()
        {
            btn_Update.Enabled = false;
            btn_Erase.Enabled = false;
            btn_IAPMenu.Enabled = false;
            btn_RunApp.Enabled = false;
        }

        /// <summary>
        /// FileOk fires only when the user confirms a file, so cancelling leaves filePath and the
        /// buttons unchanged.
        /// </summary>
        private void btn_SelectFile_Click(object sender, EventArgs e)
        {
            openFileDialog1.ShowDialog();
        }

        /// <summary>
        /// The chosen path may be replaced by its .bin sibling. The result is shown, HasSelectBin
        /// is raised, and the file length is read and logged.
        /// </summary>
        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            filePath = openFileDialog1.FileName;
            string extension = Path.GetExtension(filePath);

            if (extension == ".hex")
            {
                // A .hex file is converted by HexToBin, and the .bin written beside it is the path
                // kept and shown. When the conversion fails the .hex path stays.
                if (HexToBin.convertHexToBin(filePath) == true)
                {
                    filePath = Path.ChangeExtension(filePath, ".bin");
                    tbx_show.AppendText("> 文件转换完成!\r\n");
                }
                else
                {
                    tbx_show.AppendText("> 文件转换失败!\r\n");
                }
            }

            txb_FilePath.Text = filePath;
            HasSelectBin = true;

            // Opens the selected file only to read its length, then closes it. This runs outside
            // any try, so a file that cannot be opened throws out of the dialog event.
            FileStream f = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            fsLen = (int)f.Length; 
            f.Close();
            tbx_show.AppendText("文件大小: " + fsLen.ToString() + "\r\n");

        }

        /// <summary>
        /// Re-reads the registry each time the list drops down, but only while no port is open, so
        /// the selection cannot change under an open port.
        /// </summary>
        private void cbx_Port_DropDown(object sender, EventArgs e)
        {
            if (HasOpenPort == false)
            {
                EnumComportfromReg(cbx_Port);
            }
        }

        /// <summary>
        /// Toggles the port. Closing disables the measurement buttons before Close is attempted, so
        /// they stay disabled even if Close throws.
        /// </summary>
        private void btn_Port_Click(object sender, EventArgs e)
        {
            if (serialPort1.IsOpen)
            {
                ButPeelHeavy.Enabled = false;
                ButTestFat.Enabled = false;
                ButWeigh.Enabled = false;
                ButDemarcate.Enabled = false;
                try
                {
                    serialPort1.Close();
                    btn_Port.Text = "打开";
                    HasOpenPort = false;
                }
                catch (Exception)
                {
                    MessageBox.Show("关闭失败");
                }
            }
            else
            {
                // With no ports listed the click does nothing, and no message is shown.
                if (cbx_Port.Items.Count == 0) return;

                try
                {
                    // Non-numeric baud text, an empty port name and a failed open all land in the
                    // catch, and the measuring buttons are enabled only once the port is open.
                    int bps = int.Parse(cbx_Baud.Text);
                    // The port name comes from the combo text, so a typed name is tried as well as
                    // a listed one.
                    serialPort1.PortName = cbx_Port.Text;
                    serialPort1.BaudRate = bps;
                    serialPort1.Open();
                    this.btn_Port.Text = "关闭";
                    HasOpenPort = true;
                    ButPeelHeavy.Enabled = true;
                    ButTestFat.Enabled = true;
                    ButWeigh.Enabled = true;
                    ButDemarcate.Enabled = true;
                }
                catch (Exception)
                {
                    MessageBox.Show("打开失败");
                }
            }

        }

        //从注册表中查询可用串口
        private void EnumComportfromReg(ComboBox Combobox)
        {
            // Clearing first means any failure below leaves an empty list. btn_Port_Click then
            // returns early on the next open attempt.
            Combobox.Items.Clear();

            // A key under HKEY_LOCAL_MACHINE whose values map device names to COM port names. The
            // value data, not the value names, is what goes into the list.
            string keyPath = @"Hardware\\DeviceMap\\SerialComm";

            try
            {
                RegistryKey local = Registry.LocalMachine;
                RegistryKey key = local.OpenSubKey(keyPath);
                if (key == null)
                {
                    MessageBox.Show("获取串口设备失败：无法打开注册表项：" + keyPath);
                    return;
                }

                // Each value name is only a lookup key. GetValue(name) below returns the port name
                // that is added.
                var nameList = key.GetValueNames();

                if (nameList.Length == 0)
                {
                    MessageBox.Show("获取串口设备失败：注册表项为空：" + keyPath);

                    // The key and the HKLM root are closed on this early return too, matching the
                    // close on the success path.
                    key.Close();
                    local.Close();

                    return;
                }

                foreach (var name in nameList)
                {
                    Combobox.Items.Add(key.GetValue(name));
                }

                // Clears the edit text after filling, so no port is preselected and the user must
                // pick one before opening.
                Combobox.Text = "";

                key.Close();
                local.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("获取串口设备失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Runs on the worker thread started by btn_Update_Click. The DataReceived handler is
        /// re-attached only after YmodemUpdateFile returns, whether the transfer succeeded or
        /// failed.
        /// </summary>
        private void updateFileThread()
        {
            YmodemUpdateFile(txb_FilePath.Text);
            serialPort1.DataReceived += serialPort1_DataReceived;
        }
        /// <summary>
        /// The handler is detached before "update\r\n" is written, so the device's reply stays in
        /// the port buffer for ReadTo. The method then waits up to 3000 ms for a 'C' before handing
        /// the transfer to a new thread.
        /// </summary>
        private void btn_Update_Click(object sender, EventArgs e)
        {
            // Only a .bin path passes this test. A .hex file that failed to convert stays in
            // txb_FilePath and fails here.
            if (!File.Exists(txb_FilePath.Text) || Path.GetExtension(txb_FilePath.Text) != ".bin")
            {
                MessageBox.Show("请选择有效的bin文件", "提示");
                return;
            }

            progressBar1.Value = 0;
            serialPort1.DataReceived -= serialPort1_DataReceived;
            serialPort1.Write("update\r\n");
            // This timeout stays in effect for every ReadByte in YmodemUpdateFile, which does not
            // set its own, so each ACK or 'C' must arrive within 3 s.
            serialPort1.ReadTimeout = 3000;
            try
            {
                // ReadTo consumes everything up to and including the first 'C', so the transfer
                // thread starts with an empty input buffer as far as that reply goes.
                serialPort1.ReadTo("C");
                Thread updateThread = new Thread(updateFileThread);
                updateThread.Start();
            }
            catch {
                MessageBox.Show("后台下载失败");
                // Without the 'C' there is no transfer, so the handler is re-attached here. After
                // a start, updateFileThread re-attaches it once the transfer has read its last
                // reply, so DataReceived cannot take the ACKs meant for it.
                serialPort1.DataReceived += serialPort1_DataReceived;
            }

        }

        private void btn_Erase_Click(object sender, EventArgs e)
        {
            progressBar1.Value = 0;
            serialPort1.DataReceived -= serialPort1_DataReceived;
            serialPort1.Write("erase\r\n");
            // Each ReadTo waits at most 1000 ms for the next '@', so a pause between pages longer
            // than that ends the loop through the TimeoutException catch.
            serialPort1.ReadTimeout = 1000;
            try
            {
                string n = serialPort1.ReadTo("@");
                n = serialPort1.ReadTo("@");
                // Non-numeric text here throws FormatException. That is not caught, but the
                // finally block still re-attaches the handler before the exception leaves the
                // method.
                progressBar1.Maximum = System.Convert.ToInt32(n);
                tbx_show.AppendText("\r\n\n> 需要擦除 " + n + " 页:\r\n");
                while (true)
                {
                    n = serialPort1.ReadTo("@");
                    // Two '@' in a row give an empty field, which is skipped instead of being
                    // converted.
                    if (n != "")
                    {
                        int page = System.Convert.ToInt32(n);
                        // Any page number at or above the count is treated as the last one. The
                        // bar is set to full and the loop ends, so a page count of 0 ends at the
                        // first page read.
                        if (page < progressBar1.Maximum)
                        {
                            this.progressBar1.Value = page;
                            tbx_show.AppendText("> 正在擦除 " + page + " 页.\r\n");
                        }
                        else
                        {
                            this.progressBar1.Value = progressBar1.Maximum;
                            tbx_show.AppendText("> 正在擦除 " + page + " 页.\r\n");
                            tbx_show.AppendText("> 擦除完成.\r\n");
                            break;
                        }
                    }
                }
            }
            catch (TimeoutException)
            {
                tbx_show.AppendText("> 响应超时.\r\n");
            }
            finally
            {
                // Runs on every exit path, including a timeout, so the measurement parser receives
                // data again after an erase.
                serialPort1.DataReceived += serialPort1_DataReceived;
            }
        }

        private void btn_Upload_Click(object sender, EventArgs e)
        {
            MessageBox.Show("不好意思，这个功能还没有做。");
        }

        /// <summary>
        /// Writes the command text with CR LF. Any reply arrives through serialPort1_DataReceived,
        /// which is attached at this point.
        /// </summary>
        private void btn_IAPMenu_Click(object sender, EventArgs e)
        {
            serialPort1.Write("menu\r\n");
        }

        /// <summary>
        /// Same pattern as the menu command. Nothing waits for or checks a reply.
        /// </summary>
        private void btn_RunApp_Click(object sender, EventArgs e)
        {
            serialPort1.Write("runapp\r\n");
        }

        /// <summary>
        /// Same pattern, sending "reset".
        /// </summary>
        private void btn_Reset_Click(object sender, EventArgs e)
        {
            serialPort1.Write("reset\r\n");
        }

        /// <summary>
        /// Clears only the raw log. The parsed results in ButMark are cleared by
        /// ButClearResult_Click.
        /// </summary>
        private void btn_Clear_Click(object sender, EventArgs e)
        {
            tbx_show.Text = "";

        }

        /// <summary>
        /// Turns tbx_show into a simple terminal. e.Handled is never set, so typed characters also
        /// appear in the box. On Enter (13) the buffered word either runs the matching button
        /// handler, for example "erase" calls btn_Erase_Click, or is written as-is followed by CR
        /// LF. The buffer is then reset.
        /// </summary>
        private void tbx_show_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                switch(sendCmd)
                {
                    case "update":
                        btn_Update_Click(null,null);
                        break;
                    case "upload":
                        btn_Upload_Click(null, null);
                        break;
                    case "erase":
                        btn_Erase_Click(null, null);
                        break;
                    case "menu":
                        btn_IAPMenu_Click(null, null);
                        break;
                    case "runapp":
                        btn_RunApp_Click(null, null);
                        break;
                    default:
                        // Any unrecognised text, including an empty buffer, is sent with CR LF.
                        // Pressing Enter alone therefore writes just "\r\n".
                        this.serialPort1.Write(sendCmd + "\r\n");
                        break;
                }
                sendCmd = "";

            }
            else if (e.KeyChar == 8)
            {
                // Backspace (8) removes the last buffered character. On an empty buffer it does
                // nothing, so no exception is thrown.
                if (sendCmd.Length > 0) sendCmd = sendCmd.Substring(0, sendCmd.Length-1);
            }
            else
            {
                // Every other key, including control characters other than 13 and 8, is appended
                // to the buffer as typed.
                sendCmd += e.KeyChar.ToString();
            }

        }

        /// <summary>
        /// Only digits and Backspace reach the age box. ButTestFat_Click can still be called with
        /// an empty box, which it rejects with a message.
        /// </summary>
        private void TBoxAge_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar != 8 && !char.IsDigit(e.KeyChar)))
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// A '.' is tested by appending it to the current text and matching the regex, so it is
        /// allowed only when the text has no dot yet. The check does not consider where the caret
        /// is.
        /// </summary>
        private void TBoxHeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString() == ".")
            {
                string content = TBoxHeight.Text + e.KeyChar.ToString();
                if (!regex.IsMatch(content))
                {
                    e.Handled = true;
                }
                return;
            }
            // For keys other than '.', only digits and Backspace pass. Setting Handled drops the
            // character.
            if ((e.KeyChar != 8 && !char.IsDigit(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same rule as the height box, applied to the weight box.
        /// </summary>
        private void TBoxWeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString() == ".")
            {
                string content = TBoxWeight.Text + e.KeyChar.ToString();
                if (!regex.IsMatch(content))
                {
                    e.Handled = true;
                }
                return;
            }
            if ((e.KeyChar != 8 && !char.IsDigit(e.KeyChar)))
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// Same rule again for the calibration value. ButDemarcate_Click parses the result as a
        /// float.
        /// </summary>
        private void TBoxMark_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString() == ".")
            {
                string content = TBoxMark.Text + e.KeyChar.ToString();
                if (!regex.IsMatch(content))
                {
                    e.Handled = true;
                }
                return;
            }
            if ((e.KeyChar != 8 && !char.IsDigit(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clears the parsed-results box, not the raw log.
        /// </summary>
        private void ButClearResult_Click(object sender, EventArgs e)
        {
            ButMark.Text = "";
        }


        /// <summary>
        /// Sends a fixed tare frame. The string returned by CmdHelper.CmdFormat is both what is
        /// logged and what SendData turns into bytes. Replies are handled later under CmdType.去皮重.
        /// </summary>
        private void ButPeelHeavy_Click(object sender, EventArgs e)
        {
            string cmdStr = "A5 5A 03 03 34";
            // Detaching before the log line and re-attaching after leaves the subscription count
            // as it was when the handler was attached, and attaches it when it was not.
            serialPort1.DataReceived -= serialPort1_DataReceived;
            cmdStr = CmdHelper.CmdFormat(cmdStr);
            tbx_show.AppendText(string.Format("[{0}] 发送：{1}\r\n", DateTime.Now.ToString("yyyyMMdd HH:mm:ss fff"), cmdStr));
            serialPort1.DataReceived += serialPort1_DataReceived;
            // The CommResult returned here is ignored. The outcome shows up later in ButMark when
            // the reply frames arrive.
            SendData(CmdType.去皮重, cmdStr);
        }

        /// <summary>
        /// Same flow as tare, with a different command byte. Replies are parsed under CmdType.称重.
        /// </summary>
        private void ButWeigh_Click(object sender, EventArgs e)
        {
            string cmdStr = "A5 5A 03 03 36";
            serialPort1.DataReceived -= serialPort1_DataReceived;
            cmdStr = CmdHelper.CmdFormat(cmdStr);
            tbx_show.AppendText(string.Format("[{0}] 发送：{1}\r\n", DateTime.Now.ToString("yyyyMMdd HH:mm:ss fff"), cmdStr));
            serialPort1.DataReceived += serialPort1_DataReceived;

            SendData(CmdType.称重, cmdStr);

        }

        /// <summary>
        /// Fields are checked in this order: sex chosen, age present and at most 99, height a float
        /// up to 300, weight a float up to 200. The first failure shows a message and returns
        /// before anything is sent.
        /// </summary>
        private void ButTestFat_Click(object sender, EventArgs e)
        {
            cmd.Clear();
            PersonInfoStr = string.Empty;
            if (CBoxSex.SelectedItem == null)
            {
                MessageBox.Show("请选择性别");
                return;
            }

            string txtSex = CBoxSex.SelectedItem.ToString();
            // Any selection other than "男", including typed text that matches no item, gives 'W'.
            char Sex = txtSex == "男" ? 'M' : 'W';

            // The char is converted to its code, so 'M' is 77 and 'W' is 87 before Int2Hex formats
            // it.
            cmd.Add(BinaryConverterHelper.Int2Hex(Sex));
            if (string.IsNullOrWhiteSpace(TBoxAge.Text))
            {
                MessageBox.Show("请输入年龄");
                return;
            }

            // Age text is digit-only from KeyPress, so int.Parse here accepts it unless the number
            // is too large for an int.
            if (int.Parse(TBoxAge.Text) > 99)
            {
                MessageBox.Show("年龄不合法");
                return;
            }

            cmd.Add(BinaryConverterHelper.Int2Hex(int.Parse(TBoxAge.Text)));

            if (string.IsNullOrWhiteSpace(TBoxHeight.Text))
            {
                MessageBox.Show("请输入身高");
                return;
            }
            // TryParse rejects text such as "." or "1.2.3" that might arrive by paste. There is no
            // lower bound, so 0 passes.
            if (!float.TryParse(TBoxHeight.Text, out float height) || height > 300)
            {
                MessageBox.Show("身高不合法！");
                return;
            }
            // Height is sent in tenths of a centimetre with the fraction truncated: 168 becomes
            // 1680, and 168.55 becomes 1685.
            int heightTemp = (int)(height * 10);
            //数据格式化
            cmd.Add(FormatStr(BinaryConverterHelper.Int2Hex(heightTemp), 4));

            if (string.IsNullOrWhiteSpace(TBoxWeight.Text))
            {
                MessageBox.Show("请输入体重");
                return;
            }

            if (!float.TryParse(TBoxWeight.Text, out float weight) || weight > 200)
            {
                MessageBox.Show("体重不合法！");
                return;
            }
            // Weight uses the same tenths scaling: 65.0 kg becomes 650.
            int weightTemp = (int)(weight * 10);

            //数据格式化
            cmd.Add(FormatStr(BinaryConverterHelper.Int2Hex(weightTemp), 4));

            string temp = string.Empty;
            string cmdStr;

            // Each entry is padded to an even length with a leading '0' when it has 1 or 3
            // characters, and cut to its last 4 when longer. Four-character entries are split into
            // two bytes. For example "5" becomes "05" and "0690" becomes "06 90".
            foreach(string val in cmd)
            {
                temp = val;
                if (temp.Length == 3 || temp.Length == 1)
                {
                    temp = "0" + val;
                }
                if (temp.Length > 4)
                {
                    temp = temp.Substring(temp.Length - 4, 4);
                }
                if (temp.Length == 4)
                {
                    PersonInfoStr += " " + temp.Substring(0, 2);
                    PersonInfoStr += " " + temp.Substring(2, 2);
                }
                else
                {
                    PersonInfoStr += " " + temp;
                }
            }

            PersonInfoStr = PersonInfoStr.TrimStart(' ');
            // Eight bytes follow the length byte 09: the test type, 37, then the six person bytes
            // for sex, age, two for height and two for weight.
            cmdStr = "A5 5A 09 "+ TestType + " 37 " + PersonInfoStr;

            // The handler is detached and re-attached around the log line, as in the tare handler.
            // The frame is then sent under CmdType.测脂肪.
            serialPort1.DataReceived -= serialPort1_DataReceived;
            cmdStr = CmdHelper.CmdFormat(cmdStr);
            tbx_show.AppendText(string.Format("[{0}] 发送：{1}\r\n", DateTime.Now.ToString("yyyyMMdd HH:mm:ss fff"), cmdStr));
            serialPort1.DataReceived += serialPort1_DataReceived;

            SendData(CmdType.测脂肪, cmdStr);
        }
        /// <summary>
        /// Fixed height-measurement frame. Replies are parsed under CmdType.测身高.
        /// </summary>
        private void TestHeight_Click(object sender, EventArgs e)
        {
            string cmdStr = "A5 5A 03 03 35";
            serialPort1.DataReceived -= serialPort1_DataReceived;
            cmdStr = CmdHelper.CmdFormat(cmdStr);
            tbx_show.AppendText(string.Format("[{0}] 发送：{1}\r\n", DateTime.Now.ToString("yyyyMMdd HH:mm:ss fff"), cmdStr));
            serialPort1.DataReceived += serialPort1_DataReceived;
            SendData(CmdType.测身高, cmdStr);
        }

        /// <summary>
        /// The value must be a whole number of millimetres. It is sent as two bytes after "A5 5A 05
        /// 03 33". A hex string of three characters such as "6A4" becomes "06A4" and is sent as "06
        /// A4". Longer strings keep only their last four characters.
        /// </summary>
        private void SetHeight_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(TextBoxSetHeightValue.Text))
            {
                MessageBox.Show("请输入身高！");
                return;
            }
            int value = 0;
            if (!int.TryParse(TextBoxSetHeightValue.Text, out value))
            {
                MessageBox.Show("身高不合法，请输入毫米值！");
                return;
            }

            string valuesStr = FormatStr(BinaryConverterHelper.Int2Hex(value), 4);

            string tempStr = valuesStr.Substring(0, 2);
            tempStr += " " + valuesStr.Substring(2, 2);

            string cmd = $"A5 5A 05 03 33 {tempStr}";
            cmd = CmdHelper.CmdFormat(cmd);
            tbx_show.AppendText(string.Format("[{0}] 发送：{1}\r\n", DateTime.Now.ToString("yyyyMMdd HH:mm:ss fff"), cmd));
            // Removing then adding in the same step keeps the handler attached exactly as before,
            // or attaches it if it was not.
            serialPort1.DataReceived -= serialPort1_DataReceived;
            serialPort1.DataReceived += serialPort1_DataReceived;
            SendData(CmdType.标定身高, cmd);
        }

        /// <summary>
        /// Maps the packet-size text to the header byte used for every packet of the transfer:
        /// 32→0xA3, 64→0xA4, 128→0xA5, 256→0xA6, 512→0xA7, 1024→0xA8. Any other number gives 0x02,
        /// and non-numeric text throws from Convert.ToInt32.
        /// </summary>
        private byte getPageHead(string text)
        {
            switch (System.Convert.ToInt32(text))
            {
                case 32:
                    return 0xA3;
                case 64:
                    return 0xA4;
                case 128:
                    return 0xA5;
                case 256:
                    return 0xA6;
                case 512:
                    return 0xA7;
                case 1024:
                    return 0xA8;
            }
            return 0x02;
        }


        //重点是sendYmodemInitialPacket，打开文件，把它的名字、长度等等信息打包发到下位机，等下位机回复C再开始。
        private bool YmodemUpdateFile(string filePath)
        {

            // The box text is used as the data length of every packet, including the initial and
            // closing ones, so the device must expect the length that matches the header byte from
            // getPageHead.
            int packetSize = System.Convert.ToInt32(this.cbx_PageSize.Text);
            this.STX = getPageHead(this.cbx_PageSize.Text);

            int sendPacketCount = 0; //已发送包的数量
            int packetNumber = 0;
            int invertedPacketNumber = 255;
            // One buffer is reused for every data packet. The initial packet is built in it first,
            // and each read overwrites it from index 0.
            byte[] data = new byte[packetSize];
            byte[] CRC = new byte[2];

            //打开文件流
            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);

            //计算一共应该发送多少包
            int totalPacketCount = fileStream.Length % packetSize == 0 ?
                (int)(fileStream.Length / packetSize) : (int)(fileStream.Length / packetSize) + 1;

            // The bar is set from the worker thread, which works only because cross-thread checks
            // were disabled in Form1_Load.
            this.progressBar1.Maximum = totalPacketCount; //传输进度条

            try
            {
                //Send initial packet

                /////////////////开始打包
                 if (sendYmodemInitialPacket(STX, packetNumber, invertedPacketNumber, data, packetSize, filePath, fileStream, CRC, CRC.Length) == false)
                    return false; //发包失败

                //ASCII 6指的是ACK回复

                if (serialPort1.ReadByte() != (int)ASCIICode.ACK)
                {
                    Console.WriteLine("Can't send the initial packet.");
                    tbx_show.AppendText("Can't send the initial packet.");
                    return false;
                }
                
                
                if (serialPort1.ReadByte() != C) //文件开始包收到回复后，下位机会发送一个C出来，意思是请求继续文件包的传输
                    return false;
                
                //Send data packets
                int bytesRead;
                do
                {
                    // Reads straight into the shared buffer. A short final read leaves stale bytes
                    // after bytesRead, which the padding below overwrites.
                    bytesRead = fileStream.Read(data, 0, packetSize); //一次读取n个byte

                    // A file whose length is an exact multiple of packetSize ends here: the read
                    // after the last full packet returns 0, and no empty packet is sent.
                    if (bytesRead == 0) //文件结束
                    {
                        break;
                    }

                    // The last partial packet is zero-filled to full length, so the CRC and the
                    // write always cover packetSize bytes. For 2500 bytes the third packet carries
                    // 452 file bytes and 572 zeros.
                    if (bytesRead != packetSize)
                    {
                        for (int i = bytesRead; i < packetSize; i++)
                            data[i] = 0x00;
                    }

                    ///准备包裹数据
                    packetNumber++;
                    
                    // Packet numbers count 1, 2, … 255, then wrap to 0, 1, …. The initial packet
                    // used 0, so the 256th data packet also carries 0.
                    if (packetNumber > 255)
                        packetNumber -= 256;
                    
                    Console.WriteLine(packetNumber);

                    invertedPacketNumber = 255 - packetNumber; //包序号的原码和反码之和为255，这么做是为了容错


                    //计算CRC校验包
                    Crc16Ccitt crc16 = new Crc16Ccitt(InitialCrcValue.Zeros); //CRC-16校验
                    CRC = crc16.ComputeChecksumBytes(data);


                    if (sendYmodemPacket(STX, packetNumber, invertedPacketNumber, data, packetSize, CRC, CRC.Length) == false)
                        return false;

                    // The bar advances once the packet has been written, before its ACK is read,
                    // so a rejected packet still shows as sent.
                    this.progressBar1.Value = ++sendPacketCount;

                    if (serialPort1.ReadByte() != (int)ASCIICode.ACK)
                    {
                        Console.WriteLine("Couldn't send a packet.");
                        tbx_show.AppendText("Couldn't send a packet.");
                        return false;
                    }
                    
                }
                while (packetSize == bytesRead); //文件读取必须读完一整包，中间没有seek跳转，默认情况下如此

                //Send EOT
                serialPort1.Write(new byte[] { (byte)ASCIICode.EOT }, 0, 1);
                
                //Send last data packet
                packetNumber = 0;
                // The closing packet reuses number 0 with complement 255 and a fresh all-zero
                // buffer of full packet length, sent with the same header byte.
                invertedPacketNumber = 255;
                data = new byte[packetSize];
                CRC = new byte[2];

                // EOT was written just above, and no reply is read between it and this packet. The
                // single ACK read afterwards decides success.
                if (sendYmodemClosingPacket(STX, packetNumber, invertedPacketNumber, data, packetSize, CRC, CRC.Length) == false)
                    return false;

                //从下位机接收到确认消息，意思是已经收到，正常关闭
                if (serialPort1.ReadByte() != (int)ASCIICode.ACK)
                {
                    Console.WriteLine("Can't complete the transfer.");
                    tbx_show.AppendText("Can't complete the transfer.");
                    return false;
                }
            }
            catch (TimeoutException)
            {
                // Each catch resets the bar and shows a message. Exceptions of other types are not
                // caught here and leave the worker thread after the file stream is closed.
                progressBar1.Value = 0;
                MessageBox.Show("数据传输超时");
                return false;
            }
            catch (InvalidOperationException)
            {
                progressBar1.Value = 0;
                MessageBox.Show("端口打开失败");
                return false;
            }
            catch (IOException)
            {
                progressBar1.Value = 0;
                MessageBox.Show("端口被中断，请检查连接");
                return false;
            }
            finally //释放资源
            {
                // Closes the file stream on every path through the try, including the early
                // returns from failed sends and wrong replies.
                fileStream.Close();
            }

            // Appended without a line break, so the next log text continues on the same line.
            Console.WriteLine("File transfer is succesful");
            tbx_show.AppendText("File transfer is succesful");
            return true;

        }



        /// <summary>
        /// Writes one packet as five consecutive writes: header byte, packet number, its
        /// complement, dataSize data bytes, then crcSize CRC bytes. A 1024-byte packet is 3 + 1024
        /// + 2 = 1029 bytes. The casts keep only the low 8 bits of each number.
        /// </summary>
        private bool sendYmodemPacket(byte STX, int packetNumber, int invertedPacketNumber,
            byte[] data, int dataSize, byte[] CRC, int crcSize)
        {
            try
            {
                serialPort1.Write(new byte[] { STX }, 0, 1);
                serialPort1.Write(new byte[] { (byte)packetNumber }, 0, 1);
                serialPort1.Write(new byte[] { (byte)invertedPacketNumber }, 0, 1);
                serialPort1.Write(data, 0, dataSize);
                serialPort1.Write(CRC, 0, crcSize);
                return true;
            }
            catch (InvalidOperationException)
            {
                // These catches turn write failures into a message and false. The caller then
                // stops the transfer without reading a reply.
                MessageBox.Show("端口打开失败");
                return false;
            }
            catch (TimeoutException)
            {
                MessageBox.Show("数据传输超时");
                return false;
            }
            catch (IOException)
            {
                MessageBox.Show("端口被中断，请检查连接");
                return false;
            }
        }

        /// <summary>
        /// Builds the initial packet payload: the file name's characters, a NUL, the file length as
        /// decimal digits, another NUL, then zeros up to dataSize. For "fw.bin" at 2500 bytes the
        /// payload starts 'f','w','.','b','i','n',0,'2','5','0','0',0. The name, the digits and
        /// both NULs must fit in dataSize, or the writes index past the end of data and throw.
        /// </summary>
        private bool sendYmodemInitialPacket(byte STX, int packetNumber, int invertedPacketNumber,
            byte[] data, int dataSize, string path, FileStream fileStream, byte[] CRC, int crcSize)
        {
            string fileName = Path.GetFileName(path);
            string fileSize = fileStream.Length.ToString();

            int index;
            // Copies characters until the string ends or an embedded '\0' is met. Each char is
            // cast to byte, so only its low 8 bits are kept.
            for (index = 0; (index < fileName.Length) && (fileName.ToCharArray()[index] != 0); index++)
                data[index] = (byte)fileName.ToCharArray()[index];

            // index now points just past the name, so this NUL ends the name and the size digits
            // start one position later.
            data[index] = (int)ASCIICode.NUL; //结束符号

            int index2;
            for (index2 = 0; (index2 < fileSize.Length) && (fileSize.ToCharArray()[index2] != 0); index2++)
                data[index + 1 + index2] = (byte)fileSize.ToCharArray()[index2];

            data[index + 1 + index2] = (int)ASCIICode.NUL;//结束符号

            // Zeros the rest of the buffer. The shared buffer is reused later for data packets, so
            // this fill is what makes the CRC depend only on the name and size.
            for (int i = index + 1 + index2 + 1; i < dataSize; i++)
                data[i] = (int)ASCIICode.NUL;//结束符号

            // The CRC is computed here over the full dataSize buffer. The argument array is
            // replaced locally and only this new value is sent.
            Crc16Ccitt crc16 = new Crc16Ccitt(InitialCrcValue.Zeros);
            CRC = crc16.ComputeChecksumBytes(data);

            if (sendYmodemPacket(STX, packetNumber, invertedPacketNumber, data, dataSize, CRC, crcSize) == false)
                return false;
            else
                return true;
        }

        /// <summary>
        /// The closing packet's CRC is computed over the all-zero buffer the caller allocated, then
        /// the packet is sent through sendYmodemPacket.
        /// </summary>
        private bool sendYmodemClosingPacket(byte STX, int packetNumber, int invertedPacketNumber,
            byte[] data, int dataSize, byte[] CRC, int crcSize)
        {
            Crc16Ccitt crc16 = new Crc16Ccitt(InitialCrcValue.Zeros);
            CRC = crc16.ComputeChecksumBytes(data);

            if (sendYmodemPacket(STX, packetNumber, invertedPacketNumber, data, dataSize, CRC, crcSize) == false)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Parses a space-separated hex string into bytes and writes it without setting CurCmdType,
        /// so any reply is parsed under whatever command type is current. Each token goes through
        /// Hex2Decimal and is cast to byte, keeping its low 8 bits.
        /// </summary>
        public bool SendData(string cmd)
        {
            var hexArr = cmd.Split(' ');

            List<byte> cmdByteLst = new List<byte>();

            foreach (var hex in hexArr)
            {
                cmdByteLst.Add((byte)BinaryConverterHelper.Hex2Decimal(hex));
            }
            return sendYmodemPacketBase(cmdByteLst.ToArray(), 0, hexArr.Length);
        }

        /// <summary>
        /// Same parsing as the overload above, but routed through SendAndReceived so the receive
        /// handler knows which command the reply belongs to.
        /// </summary>
        public CommResult SendData(CmdType cmdType, string cmd)
        {
            var hexArr = cmd.Split(' ');

            List<byte> cmdByteLst = new List<byte>();

            foreach (var hex in hexArr)
            {
                cmdByteLst.Add((byte)BinaryConverterHelper.Hex2Decimal(hex));
            }

            return SendAndReceived(cmdType, cmdByteLst.ToArray(), 0, hexArr.Length);
        }

        /// <summary>
        /// Writes a finished frame in a single call. On failure it sets IsCanSend back to true and
        /// shows a message. No exception is rethrown, and the caller gets false.
        /// </summary>
        private bool sendYmodemPacketBase(byte[] sendData, int offset, int count)
        {
            try
            {
               
                serialPort1.Write(sendData, offset, count);
               
                return true;
            }
            catch (InvalidOperationException)
            {
                IsCanSend = true;
                MessageBox.Show("端口打开失败");
                
                return false;
            }
            catch (TimeoutException)
            {
                IsCanSend = true;
                MessageBox.Show("数据传输超时");
                
                return false;
            }
            catch (IOException)
            {
                IsCanSend = true;
                MessageBox.Show("端口被中断，请检查连接");
                
                return false;
            }
        }

        /// <summary>
        /// CurCmdType is set and ReciveData cleared before the write, so the reply cannot be parsed
        /// under the previous command or mixed with leftover bytes. The result says sent and
        /// received with Status 0 whatever the write did. Replies come later through DataReceived.
        /// </summary>
        public CommResult SendAndReceived(CmdType cmdType, byte[] sendData, int offset, int count)
        {
            CurCmdType = cmdType;
            ReciveData.Clear();

            sendYmodemPacketBase(sendData, offset, count);

            return new CommResult { Msg = "指令发送且接收完成！", Status = 0, CurCmdType = cmdType };

        }

        /// <summary>
        /// Runs on the serial port's event thread. Each event appends the available bytes to
        /// ReciveData. Nothing is parsed until CheckData finds the buffer made only of whole,
        /// check-valid frames. The full buffer is then logged as hex and handled by the branch for
        /// CurCmdType. For example, a frame split across two events is only logged after its second
        /// part arrives.
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                byte[] buffer = new byte[serialPort1.BytesToRead];

                serialPort1.Read(buffer, 0, buffer.Length);

                foreach (var value in buffer)
                {
                    ReciveData.Add(value);
                }

                // A partial frame or a check mismatch returns with the bytes kept. A corrupted
                // frame therefore stays at the start of the buffer until SendAndReceived clears it
                // on the next send.
                if (!CheckData(ReciveData.ToArray()))
                {
                    return;
                }

                foreach (var item in ReciveData)
                {
                    sb.Append(" " + BinaryConverterHelper.Byty2Hex(item));
                }
                tbx_show.AppendText(string.Format("[{0}] 接收：{1}\r\n", DateTime.Now.ToString("HH:mm:ss fff"), sb.ToString().TrimStart()));

                switch (CurCmdType)
                {
                    
                    // If the buffer holds several frames, they are unpacked only once its last
                    // frame is the completion frame. Until then the bytes stay in the buffer and
                    // more are awaited. A single frame is treated as completion, error, or a
                    // progress report with byte 3 equal to 100 (0x64).
                    case CmdType.测脂肪:
                        if (CheckIfLongCmd(ReciveData.ToArray()))
                        {
                            if (CheckIfComplete(ReciveData.ToArray()))
                            {
                                // UnpackTestFat pops one frame per call. A completion or error
                                // frame returns from it but does not end this loop. The loop ends
                                // when the list is empty.
                                while (ReciveData.Count != 0)
                                {
                                    UnpackTestFat();
                                }
                            }
                        }
                        else
                        {
                            byte[] buffer1 = ReciveData.ToArray();
                            if (CheckIfComplete(buffer1))
                            {
                                ButMark.AppendText(string.Format("[{0}] 称重完成\r\n", DateTime.Now.ToString("HH:mm:ss fff")));
                                IsCanSend = true;
                                ReciveData.Clear();
                                return;
                            }

                            if (CheckIfError(buffer1))
                            {
                                var statusHex = BinaryConverterHelper.Byty2Hex(buffer1[4]);
                                ButMark.AppendText(string.Format("[{0}] 测量出错，错误码：[{1}] \r\n", DateTime.Now.ToString("HH:mm:ss fff"), BinaryConverterHelper.Hex2Decimal(statusHex)));
                                IsCanSend = true;
                                ReciveData.Clear();
                                return;
                            }

                            // The completion frame "A5 5A 03 64 00 67" also has 0x64 in byte 3. It
                            // is caught by CheckIfComplete above, so only other frames reach this
                            // progress line.
                            if (ReciveData.ToArray()[3] == 100)
                            {
                                int value = BinaryConverterHelper.Hex2Decimal(BinaryConverterHelper.Byty2Hex(ReciveData.ToArray()[4]));
                                ButMark.AppendText(string.Format("[{0}]当前测脂肪进度:{1}\r\n", DateTime.Now.ToString("HH:mm:ss fff"), value));
                                ReciveData.Clear();
                            }
                        }
                        break;
                    // Tare replies are always handled as single frames. Anything that is neither
                    // the completion frame nor an error is shown as progress from byte 4 and then
                    // cleared.
                    case CmdType.去皮重:
                        byte[] buffer2 = ReciveData.ToArray();
                        if (CheckIfComplete(buffer2))
                        {
                            ButMark.AppendText(string.Format("[{0}] 操作完成!\r\n", DateTime.Now.ToString("HH:mm:ss fff")));
                            ReciveData.Clear();
                            IsCanSend = true;
                        }
                        else
                        {
                            if (CheckIfError(buffer2))
                            {
                                // The code is the last frame's byte 4, the one before its check byte.
                                var statusHex = BinaryConverterHelper.Byty2Hex(buffer2[buffer2.Length - 2]);
                                ButMark.AppendText(string.Format("[{0}] 测量出错，错误码：[{1}] \r\n", DateTime.Now.ToString("HH:mm:ss fff"), BinaryConverterHelper.Hex2Decimal(statusHex)));
                                IsCanSend = true;
                                ReciveData.Clear();
                                return;
                            }
                            int value = BinaryConverterHelper.Hex2Decimal(BinaryConverterHelper.Byty2Hex(ReciveData.ToArray()[4]));
                            ButMark.AppendText(string.Format("[{0}]当前去皮重进度:{1}\r\n", DateTime.Now.ToString("HH:mm:ss fff"), value));
                            ReciveData.Clear();
                        }
                        break;
                    // With several frames buffered, nothing is shown until the last frame is the
                    // completion frame. Each frame is then popped in order and shown as a weight
                    // in tenths of a kilogram, taken from bytes 4 and 5.
                    case CmdType.称重:
                        if (CheckIfLongCmd(ReciveData.ToArray()))
                        {
                            if (CheckIfComplete(ReciveData.ToArray()))
                            {
                                while (ReciveData.Count != 0)
                                {
                                    byte[] buffer1 = PopReceveData();
                                    // CheckIfComplete looks at a buffer's last frame, so
                                    // completion is the final popped frame and returning here
                                    // leaves ReciveData empty.
                                    if (CheckIfComplete(buffer1))
                                    {
                                        ButMark.AppendText(string.Format("[{0}] 称重完成\r\n", DateTime.Now.ToString("HH:mm:ss fff")));
                                        IsCanSend = true;
                                        return;
                                    }

                                    if (CheckIfError(buffer1))
                                    {
                                        var statusHex = BinaryConverterHelper.Byty2Hex(buffer1[4]);
                                        ButMark.AppendText(string.Format("[{0}] 测量出错，错误码：[{1}] \r\n", DateTime.Now.ToString("HH:mm:ss fff"), BinaryConverterHelper.Hex2Decimal(statusHex)));
                                        IsCanSend = true;
                                        return;
                                    }

                                    string hexData = BinaryConverterHelper.Byty2Hex(buffer1[4])
                                        + BinaryConverterHelper.Byty2Hex(buffer1[5]);
                                    decimal data = (decimal)BinaryConverterHelper.Hex2Decimal(hexData) / 10;
                                    ButMark.AppendText($"[{DateTime.Now.ToString("HH:mm:ss fff")}]当前称重结果:[{data.ToString("f1")}kg]\r\n");
                                }
                            }
                        }
                        else
                        {
                            // A lone frame is completion, error, or one weight reading. Each case
                            // clears the buffer, so the next event starts from an empty list.
                            byte[] buffer1 = ReciveData.ToArray();
                            if (CheckIfComplete(buffer1))
                            {
                                ButMark.AppendText(string.Format("[{0}] 称重完成\r\n", DateTime.Now.ToString("HH:mm:ss fff")));
                                IsCanSend = true;
                                ReciveData.Clear();
                                return;
                            }

                            if (CheckIfError(buffer1))
                            {
                                var statusHex = BinaryConverterHelper.Byty2Hex(buffer1[4]);
                                ButMark.AppendText(string.Format("[{0}] 测量出错，错误码：[{1}] \r\n", DateTime.Now.ToString("HH:mm:ss fff"), BinaryConverterHelper.Hex2Decimal(statusHex)));
                                IsCanSend = true;
                                ReciveData.Clear();
                                return;
                            }

                            string hexData = BinaryConverterHelper.Byty2Hex(buffer1[4])
                                            + BinaryConverterHelper.Byty2Hex(buffer1[5]);
                            decimal data = (decimal)BinaryConverterHelper.Hex2Decimal(hexData) / 10;
                            ButMark.AppendText($"[{DateTime.Now.ToString("HH:mm:ss fff")}]当前称重结果:[{data.ToString("f1")}kg]\r\n");
                            ReciveData.Clear();
                        }
                        break;
                    // Calibration replies are parsed like weighing replies, and each reading is
                    // shown in kilograms. Both completion and error set IsCanSend and end
                    // processing.
                    case CmdType.标定:
                        if (CheckIfLongCmd(ReciveData.ToArray()))
                        {
                            if (CheckIfComplete(ReciveData.ToArray()))
                            {
                                while (ReciveData.Count != 0)
                                {
                                    byte[] buffer1 = PopReceveData();
                                    if (CheckIfComplete(buffer1))
                                    {
                                        ButMark.AppendText(string.Format("[{0}] 标定完成\r\n", DateTime.Now.ToString("HH:mm:ss fff")));
                                        IsCanSend = true;
                                        return;
                                    }

                                    if (CheckIfError(buffer1))
                                    {
                                        var statusHex = BinaryConverterHelper.Byty2Hex(buffer1[4]);
                                        ButMark.AppendText(string.Format("[{0}] 标定出错，错误码：[{1}] \r\n", DateTime.Now.ToString("HH:mm:ss fff"), BinaryConverterHelper.Hex2Decimal(statusHex)));
                                        IsCanSend = true;
                                        return;
                                    }

                                    string hexData = BinaryConverterHelper.Byty2Hex(buffer1[4])
                                        + BinaryConverterHelper.Byty2Hex(buffer1[5]);
                                    decimal data = (decimal)BinaryConverterHelper.Hex2Decimal(hexData) / 10;
                                    ButMark.AppendText($"[{DateTime.Now.ToString("HH:mm:ss fff")}]当前标定结果:[{data.ToString("f1")}kg]\r\n");
                                }
                            }
                        }
                        else
                        {
                            byte[] buffer1 = ReciveData.ToArray();
                            if (CheckIfComplete(buffer1))
                            {
                                ButMark.AppendText(string.Format("[{0}] 标定完成\r\n", DateTime.Now.ToString("HH:mm:ss fff")));
                                IsCanSend = true;
                                ReciveData.Clear();
                                return;
                            }

                            if (CheckIfError(buffer1))
                            {
                                var statusHex = BinaryConverterHelper.Byty2Hex(buffer1[4]);
                                ButMark.AppendText(string.Format("[{0}] 标定出错，错误码：[{1}] \r\n", DateTime.Now.ToString("HH:mm:ss fff"), BinaryConverterHelper.Hex2Decimal(statusHex)));
                                IsCanSend = true;
                                ReciveData.Clear();
                                return;
                            }

                            string hexData = BinaryConverterHelper.Byty2Hex(buffer1[4])
                                            + BinaryConverterHelper.Byty2Hex(buffer1[5]);
                            decimal data = (decimal)BinaryConverterHelper.Hex2Decimal(hexData) / 10;
                            ButMark.AppendText($"[{DateTime.Now.ToString("HH:mm:ss fff")}]当前标定结果:[{data.ToString("f1")}kg]\r\n");
                            ReciveData.Clear();
                        }
                        break;
                    // Height-calibration replies use the same frame handling, with readings in
                    // tenths shown as centimetres.
                    case CmdType.标定身高:
                        if (CheckIfLongCmd(ReciveData.ToArray()))
                        {
                            if (CheckIfComplete(ReciveData.ToArray()))
                            {
                                while (ReciveData.Count != 0)
                                {
                                    byte[] buffer1 = PopReceveData();
                                    if (CheckIfComplete(buffer1))
                                    {
                                        ButMark.AppendText(string.Format("[{0}] 标定完成\r\n", DateTime.Now.ToString("HH:mm:ss fff")));
                                        IsCanSend = true;
                                        return;
                                    }

                                    if (CheckIfError(buffer1))
                                    {
                                        var statusHex = BinaryConverterHelper.Byty2Hex(buffer1[4]);
                                        ButMark.AppendText(string.Format("[{0}] 标定出错，错误码：[{1}] \r\n", DateTime.Now.ToString("HH:mm:ss fff"), BinaryConverterHelper.Hex2Decimal(statusHex)));
                                        IsCanSend = true;
                                        return;
                                    }

                                    string hexData = BinaryConverterHelper.Byty2Hex(buffer1[4])
                                                   + BinaryConverterHelper.Byty2Hex(buffer1[5]);

                                    decimal data = (decimal)BinaryConverterHelper.Hex2Decimal(hexData) / 10;
                                    ButMark.AppendText($"[{DateTime.Now.ToString("HH:mm:ss fff")}]当前标定结果:[{data.ToString("f1")}]cm\r\n");
                                }
                            }
                        }
                        else
                        {
                            byte[] buffer1 = ReciveData.ToArray();
                            if (CheckIfComplete(buffer1))
                            {
                                ButMark.AppendText(string.Format("[{0}] 标定完成\r\n", DateTime.Now.ToString("HH:mm:ss fff")));
                                IsCanSend = true;
                                ReciveData.Clear();
                                return;
                            }

                            if (CheckIfError(buffer1))
                            {
                                var statusHex = BinaryConverterHelper.Byty2Hex(buffer1[4]);
                                ButMark.AppendText(string.Format("[{0}] 标定出错，错误码：[{1}] \r\n", DateTime.Now.ToString("HH:mm:ss fff"), BinaryConverterHelper.Hex2Decimal(statusHex)));
                                IsCanSend = true;
                                ReciveData.Clear();
                                return;
                            }

                            string hexData = BinaryConverterHelper.Byty2Hex(buffer1[4])
                                            + BinaryConverterHelper.Byty2Hex(buffer1[5]);

                            decimal data = (decimal)BinaryConverterHelper.Hex2Decimal(hexData) / 10;
                            ButMark.AppendText($"[{DateTime.Now.ToString("HH:mm:ss fff")}]当前标定结果:[{data.ToString("f1")}]\r\n");
                            ReciveData.Clear();
                        }
                        break;
                    // Height-measurement replies use the same frame handling, with readings in
                    // tenths shown as centimetres.
                    case CmdType.测身高:
                        if (CheckIfLongCmd(ReciveData.ToArray()))
                        {
                            if (CheckIfComplete(ReciveData.ToArray()))
                            {
                                while (ReciveData.Count != 0)
                                {
                                    byte[] buffer1 = PopReceveData();
                                    if (CheckIfComplete(buffer1))
                                    {
                                        ButMark.AppendText(string.Format("[{0}] 测量完成\r\n", DateTime.Now.ToString("HH:mm:ss fff")));
                                        IsCanSend = true;
                                        return;
                                    }

                                    if (CheckIfError(buffer1))
                                    {
                                        var statusHex = BinaryConverterHelper.Byty2Hex(buffer1[4]);
                                        ButMark.AppendText(string.Format("[{0}] 测量出错，错误码：[{1}] \r\n", DateTime.Now.ToString("HH:mm:ss fff"), BinaryConverterHelper.Hex2Decimal(statusHex)));
                                        IsCanSend = true;
                                        return;
                                    }

                                    string hexData = BinaryConverterHelper.Byty2Hex(buffer1[4])
                                                   + BinaryConverterHelper.Byty2Hex(buffer1[5]);

                                    decimal data = (decimal)BinaryConverterHelper.Hex2Decimal(hexData) / 10;
                                    ButMark.AppendText($"[{DateTime.Now.ToString("HH:mm:ss fff")}]当前测量结果:[{data.ToString("f1")}cm]\r\n");
                                }
                            }
                        }
                        else
                        {
                            byte[] buffer1 = ReciveData.ToArray();
                            if (CheckIfComplete(buffer1))
                            {
                                ButMark.AppendText(string.Format("[{0}] 身高测量完成\r\n", DateTime.Now.ToString("HH:mm:ss fff")));
                                IsCanSend = true;
                                ReciveData.Clear();
                                return;
                            }

                            if (CheckIfError(buffer1))
                            {
                                var statusHex = BinaryConverterHelper.Byty2Hex(buffer1[4]);
                                ButMark.AppendText(string.Format("[{0}] 测量出错，错误码：[{1}] \r\n", DateTime.Now.ToString("HH:mm:ss fff"), BinaryConverterHelper.Hex2Decimal(statusHex)));
                                IsCanSend = true;
                                ReciveData.Clear();
                                return;
                            }

                            string hexData = BinaryConverterHelper.Byty2Hex(buffer1[4])
                                            + BinaryConverterHelper.Byty2Hex(buffer1[5]);

                            decimal data = (decimal)BinaryConverterHelper.Hex2Decimal(hexData) / 10;
                            ButMark.AppendText($"[{DateTime.Now.ToString("HH:mm:ss fff")}]当前测量结果:[{data.ToString("f1")}cm]\r\n");
                            ReciveData.Clear();
                        }
                        break;
                    // Any other type, including the starting 未知, only logs the bytes to the
                    // results box. CurCmdType then becomes 称重, so later unsolicited frames are
                    // parsed as weighing replies.
                    default:
                        CurCmdType = CmdType.称重;
                        ButMark.AppendText(string.Format("[{0}]接收到数据:{1}\r\n", DateTime.Now.ToString("HH:mm:ss fff"), sb.ToString().TrimStart()));
                        ReciveData.Clear();
                        break;
                }

            }
            catch (Exception)
            {
                IsCanSend = true;
                MessageBox.Show("串口出现故障");
            }
        }

        /// <summary>
        /// Shows one body-composition item from the next buffered frame. Byte 3 is the item ID, and
        /// bytes 4 and 5 are a signed value in tenths. Longer frames also carry a range, and byte 6
        /// is the score. Completion and error frames are reported instead.
        /// </summary>
        private void UnpackTestFat()
        {
            byte[] datas = PopReceveData();
            if (CheckIfComplete(datas))
            {
                ButMark.AppendText(string.Format("[{0}] 测量完成\r\n", DateTime.Now.ToString("HH:mm:ss fff")));
                IsCanSend = true;
                return;
            }

            if (CheckIfError(datas))
            {
                var statusHex = BinaryConverterHelper.Byty2Hex(datas[4]);
                ButMark.AppendText(string.Format("[{0}] 测量出错，错误码：[{1}] \r\n", DateTime.Now.ToString("HH:mm:ss fff"), BinaryConverterHelper.Hex2Decimal(statusHex)));
                IsCanSend = true;
                return;
            }

            int id = datas[3];
            // The two bytes form a signed 16-bit value in tenths. 02 8A is 650, giving 65.0, and
            // FF 9C is −100, giving −10.0.
            float val = (short)((datas[4] << 8) | datas[5]) / 10.0f;
            float lower = 0;
            float upper = 0;

            // The score is taken from byte 6 as hex text. On frames that carry a range, this byte
            // is instead the high byte of upper, and the text is replaced below.
            string score = BinaryConverterHelper.Byty2Hex(datas[6]);
            // Frames of 24 or 46 bytes keep lower and upper at 0 and take the score from byte 6.
            if (datas.Length == 24 || datas.Length == 46)
            {
                //反应命令
            }
            else if (datas.Length > 9)
            {
                // lower, which is printed first, comes from bytes 8–9, and upper comes from bytes
                // 6–7. Both are unsigned tenths, so 00 64 gives 10.0.
                lower = ((datas[8] << 8) | datas[9]) / 10.0f;
                upper = ((datas[6] << 8) | datas[7]) / 10.0f;
                // Frames that carry a range have their score text replaced with the conversion of
                // 255.
                score = BinaryConverterHelper.Byty2Hex(255);
            }

            // The ID is written before the switch. IDs with no case, such as 54–59, 64–69 or above
            // 74, leave only "ID=n:" with no line break.
            ButMark.AppendText($"ID={id.ToString("d")}:");
            switch (id)
            {
                case 0:
                    {
                        ButMark.AppendText($"体脂肪率：[{val.ToString("f1")}%];指标：[{GetScoreStr(score)}]; 正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 1:
                    {
                        ButMark.AppendText($"体水分率：[{val.ToString("f1")}%]; 指标：[{GetScoreStr(score)}]; 正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 2:
                    {
                        ButMark.AppendText($"骨骼肌率：[{val.ToString("f1")}%]; 指标：[{GetScoreStr(score)}]; 正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 3:
                    {
                        ButMark.AppendText($"内脏脂肪：[{val.ToString("f1")} ]; 指标：[{GetScoreStr(score)}]; 正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 4:
                    {
                        ButMark.AppendText($"体格指数：[{val.ToString("f1")} ]; 指标：[{GetScoreStr(score)}]; 正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 5:
                    {
                        // This item's value, lower and upper are each multiplied by 10 and printed
                        // without decimals. Bytes 00 96 give 15.0, shown as 150 Kcal.
                        lower = lower * 10;
                        upper = upper * 10;
                        ButMark.AppendText($"基础代谢：[{(val * 10).ToString("f0")}Kcal]; 指标：[{GetScoreStr(score)}]; 正常范围：[{lower.ToString("f0")} ,{upper.ToString("f0")}]; \r\n");
                    }
                    break;
                case 6:
                    {
                        ButMark.AppendText($"骨矿含量：[{val.ToString("f1")}kg]; 指标：[{GetScoreStr(score)}]; 正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 7:
                    {
                        ButMark.AppendText($"综合评分：[{val.ToString("f1")}]; 指标：[{GetScoreStr(score)}];\r\n");
                    }
                    break;
                case 8:
                    {
                        // Scaled back by 10 to a whole number. Bytes 00 1E give 3.0, shown as 30
                        // 岁.
                        ButMark.AppendText($"身体年龄：[{(val * 10).ToString("f0")}岁];\r\n");
                    }
                    break;
                case 9:
                    {
                        ButMark.AppendText($"去脂体重：[{(val).ToString("f1")}kg]; 正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 10:
                    {
                        ButMark.AppendText($"细胞外液：[{(val).ToString("f1")}L];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 11:
                    {
                        ButMark.AppendText($"阻抗值  ：[{(val).ToString("f1")}Ω];\r\n");
                    }
                    break;
                case 12:
                    {
                        ButMark.AppendText($"体重    ：[{(val).ToString("f1")}Kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 13:
                    {
                        ButMark.AppendText($"身高    ：[{(val).ToString("f1")}cm];\r\n");
                    }
                    break;
                case 14:
                    {
                        ButMark.AppendText($"细胞内液：[{(val).ToString("f1")}L];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 15:
                    {
                        ButMark.AppendText($"脂肪重量：[{(val).ToString("f1")}kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 16:
                    {
                        ButMark.AppendText($"总水分  ：[{(val).ToString("f1")}L];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 17:
                    {
                        ButMark.AppendText($"蛋白质  ：[{(val).ToString("f1")}kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 18:
                    {
                        ButMark.AppendText($"无机盐  ：[{(val).ToString("f1")}kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 19:
                    {
                        ButMark.AppendText($"右手脂肪：[{(val).ToString("f1")}kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 20:
                    {
                        ButMark.AppendText($"左手脂肪：[{(val).ToString("f1")}kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 21:
                    {
                        ButMark.AppendText($"躯干脂肪：[{(val).ToString("f1")}kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 22:
                    {
                        ButMark.AppendText($"右脚脂肪：[{(val).ToString("f1")}kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 23:
                    {
                        ButMark.AppendText($"左脚脂肪：[{(val).ToString("f1")}kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 24:
                    {
                        ButMark.AppendText($"右手肌肉：[{(val).ToString("f1")}kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 25:
                    {
                        ButMark.AppendText($"左手肌肉：[{(val).ToString("f1")}kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 26:
                    {
                        ButMark.AppendText($"躯干肌肉：[{(val).ToString("f1")}kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 27:
                    {
                        ButMark.AppendText($"右脚肌肉：[{(val).ToString("f1")}kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 28:
                    {
                        ButMark.AppendText($"左脚肌肉：[{(val).ToString("f1")}kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 29:
                    {
                        ButMark.AppendText($"右手脂肪百分比：[{val.ToString("f1")}%];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 30:
                    {
                        ButMark.AppendText($"左手脂肪百分比：[{val.ToString("f1")}%];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 31:
                    {
                        ButMark.AppendText($"躯干脂肪百分比：[{val.ToString("f1")}%];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 32:
                    {
                        ButMark.AppendText($"右脚脂肪百分比：[{val.ToString("f1")}%];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 33:
                    {
                        ButMark.AppendText($"左脚脂肪百分比：[{val.ToString("f1")}%];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 34:
                    {
                        ButMark.AppendText($"右手肌肉百分比：[{val.ToString("f1")}%];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 35:
                    {
                        ButMark.AppendText($"左手肌肉百分比：[{val.ToString("f1")}%];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 36:
                    {
                        ButMark.AppendText($"躯干肌肉百分比：[{val.ToString("f1")}%];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 37:
                    {
                        ButMark.AppendText($"右脚肌肉百分比：[{val.ToString("f1")}%];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 38:
                    {
                        ButMark.AppendText($"左脚肌肉百分比：[{val.ToString("f1")}%];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 39:
                    {
                        ButMark.AppendText($"右手FFM：[{val.ToString("f1")}Kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 40:
                    {
                        ButMark.AppendText($"左手FFM：[{val.ToString("f1")}Kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 41:
                    {
                        ButMark.AppendText($"躯干FFM：[{val.ToString("f1")}Kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 42:
                    {
                        ButMark.AppendText($"右脚FFM：[{val.ToString("f1")}Kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 43:
                    {
                        ButMark.AppendText($"左脚FFM：[{val.ToString("f1")}Kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 44:
                    {
                        ButMark.AppendText($"右手水分：[{val.ToString("f1")}L];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 45:
                    {
                        ButMark.AppendText($"左手水分：[{val.ToString("f1")}L];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 46:
                    {
                        ButMark.AppendText($"躯干水分：[{val.ToString("f1")}L];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 47:
                    {
                        ButMark.AppendText($"右脚水分：[{val.ToString("f1")}L];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 48:
                    {
                        ButMark.AppendText($"左脚水分：[{val.ToString("f1")}L];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 49:
                    {
                        // The tenths are multiplied back to whole numbers and printed after "0.".
                        // Bytes 00 26 give 3.8, then 38, shown as "0.38". The range is handled the
                        // same way.
                        val *= 10;
                        lower *= 10;
                        upper *= 10;
                        ButMark.AppendText($"右手细胞外水分比率：[0.{val.ToString("f0")}];  正常范围：[0.{lower.ToString("f0")} ,0.{upper.ToString("f0")}]; \r\n");
                    }
                    break;
                case 50:
                    {
                        val *= 10;
                        lower *= 10;
                        upper *= 10;
                        ButMark.AppendText($"左手细胞外水分比率：[0.{val.ToString("f0")}];  正常范围：[0.{lower.ToString("f0")} ,0.{upper.ToString("f0")}]; \r\n");
                    }
                    break;
                case 51:
                    {
                        val *= 10;
                        lower *= 10;
                        upper *= 10;
                        ButMark.AppendText($"躯干细胞外水分比率：[0.{val.ToString("f0")}];  正常范围：[0.{lower.ToString("f0")} ,0.{upper.ToString("f0")}]; \r\n");
                    }
                    break;
                case 52:
                    {
                        val *= 10;
                        lower *= 10;
                        upper *= 10;
                        ButMark.AppendText($"右脚细胞外水分比率：[0.{val.ToString("f0")}];  正常范围：[0.{lower.ToString("f0")} ,0.{upper.ToString("f0")}]; \r\n");
                    }
                    break;
                case 53:
                    {
                        val *= 10;
                        lower *= 10;
                        upper *= 10;
                        ButMark.AppendText($"左脚细胞外水分比率：[0.{val.ToString("f0")}];  正常范围：[0.{lower.ToString("f0")} ,0.{upper.ToString("f0")}]; \r\n");
                    }
                    break;
                case 60:
                    {
                        ButMark.AppendText($"肌肉量：[{val.ToString("f1")}Kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 61:
                    {
                        ButMark.AppendText($"骨骼肌：[{val.ToString("f1")}Kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 62:
                    {
                        val *= 10;
                        lower *= 10;
                        upper *= 10;
                        // Same "0." formatting as the IDs 49–53 above, applied to the value and
                        // both range ends.
                        ButMark.AppendText($"腰臀比WHR：[0.{val.ToString("f0")}];  正常范围：[0.{lower.ToString("f0")} ,0.{upper.ToString("f0")}]; \r\n");
                    }
                    break;
                case 63:
                    {
                        val *= 10;
                        // Only the value is scaled, and no range is printed for this ID.
                        ButMark.AppendText($"体型：[{val.ToString("f0")}]; \r\n");
                    }
                    break;
                case 70:
                    {
                        ButMark.AppendText($"标准体重：[{val.ToString("f1")}Kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 71:
                    {
                        ButMark.AppendText($"目标体重：[{val.ToString("f1")}Kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 72:
                    {
                        ButMark.AppendText($"体重控制：[{val.ToString("f1")}Kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 73:
                    {
                        ButMark.AppendText($"脂肪控制：[{val.ToString("f1")}Kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                case 74:
                    {
                        ButMark.AppendText($"肌肉控制：[{val.ToString("f1")}Kg];  正常范围：[{lower.ToString("f1")} ,{upper.ToString("f1")}]; \r\n");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps score text to a level: 1–3 低, 4–6 偏低, 7–9 正常, 0A–0C 偏高, 0D–0F 高, anything else 未知.
        /// Digits 1–9 match with or without a leading zero. A–F match only as two uppercase
        /// characters.
        /// </summary>
        private string GetScoreStr(string hexStr)
        {
            switch (hexStr)
            {
                case "1":
                case "2":
                case "01":
                case "02":
                case "03":
                case "3":
                    {
                        return "低";
                    }
                case "4":
                case "5":
                case "04":
                case "05":
                case "06":
                case "6":
                    {
                        return "偏低";
                    }
                case "7":
                case "8":
                case "07":
                case "08":
                case "09":
                case "9":
                    {
                        return "正常";
                    }
                case "0A":
                case "0B":
                case "0C":
                    {
                        return "偏高";
                    }
                case "0D":
                case "0E":
                case "0F":
                    {
                        return "高";
                    }
                default:
                    {
                        return "未知";
                    }
            }
        }

        /// <summary>
        /// Forces str to exactly len characters. Empty or blank input gives len zeros, longer input
        /// keeps its last len characters, and shorter input is left-padded with '0'. With len 4:
        /// "6A4" becomes "06A4" and "1ABCD" becomes "ABCD".
        /// </summary>
        public string FormatStr(string str, int len)
        {
            StringBuilder sb = new StringBuilder();

            if (string.IsNullOrWhiteSpace(str))
            {
                for (int i = 0; i < len; i++)
                {
                    sb.Append("0");
                }

                return sb.ToString();
            }

            int strLen = str.Length;
            if (strLen == len) return str; //长度相等，直接返回

            if (strLen > len) //数据长度大于截取长度进行截取
            {
                return str.Substring(strLen - len, len);
            }

            for (int i = 0; i < len - strLen; i++) //增加数据
            {
                str = "0" + str;
            }

            return str;
        }

        /// <summary>
        /// 校验
        /// </summary>
        /// <param name="buffer">接收到的数据</param>
        /// <returns></returns>
        private bool CheckData(byte[] buffer)
        {
            // Fewer than 4 bytes cannot hold a frame with a check byte, so a short tail, including
            // the one left after a recursive call, makes the whole check false.
            if (buffer.Length < 4) return false;
            int lenth = BinaryConverterHelper.Hex2Decimal(BinaryConverterHelper.Byty2Hex(buffer[2]));
            // Returns false until all 3 + N bytes of the first frame have arrived. For "A5 5A 03
            // 64 00 67", N is 3 and six bytes are needed.
            if (buffer.Length < 3 + lenth) return false;

            string content = string.Empty;
            string crcTemp = string.Empty;
            for (int i = 0; i < 3 + lenth; i++)
            {
                if (i == 0)
                {
                    content = BinaryConverterHelper.Byty2Hex(buffer[i]);
                    continue;
                }

                if (i < 2 + lenth)
                {
                    content += " " + BinaryConverterHelper.Byty2Hex(buffer[i]);
                }
                else
                {
                    crcTemp = BinaryConverterHelper.Byty2Hex(buffer[i]);
                }
            }

            if (CmdHelper.GetCrc(content) == crcTemp.Trim().ToUpper())
            {
                if (buffer.Length == 3 + lenth)
                {
                    return true;
                }
                else
                {
                    // Whatever follows a valid frame is checked the same way. The buffer passes
                    // only when it is whole frames back to back, so a trailing partial frame fails
                    // the check until the rest arrives.
                    var data = buffer.Skip(3 + lenth).Take(buffer.Length - 3 - lenth).ToArray();
                    return CheckData(data);
                }
            }

            return false;
        }

        /// <summary>
        /// True only for a valid buffer that goes past its first frame, meaning it holds at least
        /// two frames.
        /// </summary>
        private bool CheckIfLongCmd(byte[] buffer)
        {
            if (CheckData(buffer) == false) return false;
            int lenth = BinaryConverterHelper.Hex2Decimal(BinaryConverterHelper.Byty2Hex(buffer[2]));

            if (buffer.Length > 3 + lenth)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Follows the frames to the last one and compares it, as uppercase hex text, with the
        /// fixed completion frame. A match also sets CurCmdType to 称重, which the handlers see on
        /// later replies.
        /// </summary>
        private bool CheckIfComplete(byte[] buffer)
        {
            StringBuilder sb = new StringBuilder();

            if (CheckIfLongCmd(buffer) == false)
            {
                foreach (var val in buffer)
                {
                    sb.Append(" " + BinaryConverterHelper.Byty2Hex(val).ToUpper());
                }


                string cmdStr = sb.ToString().TrimStart(' ');
                if (cmdStr == "A5 5A 03 64 00 67")
                {
                    CurCmdType = CmdType.称重;
                    return true;
                }
            }
            else
            {
                int lenth = BinaryConverterHelper.Hex2Decimal(BinaryConverterHelper.Byty2Hex(buffer[2]));
                // The remaining frames after the first. The original buffer passed CheckData, so
                // this remainder is itself whole, valid frames.
                var data = buffer.Skip(3 + lenth).Take(buffer.Length - 3 - lenth).ToArray();

                return CheckIfComplete(data);
            }

            return false;
        }

        /// <summary>
        /// Looks at the last frame and reports an error when its byte 3 is C8. Like
        /// CheckIfComplete, a match switches CurCmdType to 称重.
        /// </summary>
        private bool CheckIfError(byte[] buffer)
        {
            if (CheckIfLongCmd(buffer) == false)
            {
                string cmdStr = BinaryConverterHelper.Byty2Hex(buffer[3]).ToUpper();
                if (cmdStr == "C8")
                {
                    CurCmdType = CmdType.称重;
                    return true;
                }
            }
            else
            {
                int lenth = BinaryConverterHelper.Hex2Decimal(BinaryConverterHelper.Byty2Hex(buffer[2]));
                var data = buffer.Skip(3 + lenth).Take(buffer.Length - 3 - lenth).ToArray();
                return CheckIfError(data);
            }

            return false;
        }

        /// <summary>
        /// Removes the first frame from the buffer and returns it. If only one frame is present,
        /// the buffer is cleared. Otherwise ReciveData is replaced by a new list holding the
        /// remaining frames.
        /// </summary>
        private byte[] PopReceveData()
        {
            byte[] buffer1 = ReciveData.ToArray();
            if (CheckIfLongCmd(buffer1) == false)
            {
                ReciveData.Clear();
                return buffer1;
            }

            int lenth = BinaryConverterHelper.Hex2Decimal(BinaryConverterHelper.Byty2Hex(buffer1[2]));
            ReciveData.Clear();
            ReciveData = buffer1.Skip(3 + lenth).Take(buffer1.Length - 3 - lenth).ToList();

            return buffer1.Take(3 + lenth).ToArray();

        }

        /// <summary>
        /// Wired to tbx_show.TextChanged in the designer. The body is empty, so appending to the
        /// log runs nothing.
        /// </summary>
        private void tbx_show_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Changing the port selection closes any open port and resets the button text. The user
        /// must click 打开 again before sending.
        /// </summary>
        private void cbx_Port_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.serialPort1.Close();
            this.btn_Port.Text = "打开";
            HasOpenPort = false;
        }

        /// <summary>
        /// Wired to label7's Click event. The body is empty, so clicks do nothing.
        /// </summary>
        private void label7_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wired to ButMark.TextChanged. The body is empty.
        /// </summary>
        private void ButMark_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Changing the baud rate closes the port in the same way. The new rate is applied the next
        /// time the port is opened.
        /// </summary>
        private void cbx_Baud_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.serialPort1.Close();
            this.btn_Port.Text = "打开";
            HasOpenPort = false;
        }

        /// <summary>
        /// Sends a calibration weight in tenths of a kilogram as two bytes after "A5 5A 05 03 3B".
        /// For example 20.5 becomes 205. Replies are parsed under CmdType.标定.
        /// </summary>
        private void ButDemarcate_Click(object sender, EventArgs e)
        {
            // An empty box or a lone '.' is refused before the handler is detached.
            if (!float.TryParse(TBoxMark.Text, out float mark))
            {
                MessageBox.Show("标定值不合法！");
                return;
            }
            serialPort1.DataReceived -= serialPort1_DataReceived;

            // The fraction beyond tenths is truncated by the cast, so 20.57 becomes 205.
            int markTemp = (int)(mark * 10);

            string valuesStr = FormatStr(BinaryConverterHelper.Int2Hex(markTemp), 4);

            string tempStr = valuesStr.Substring(0, 2);
            tempStr += " " + valuesStr.Substring(2, 2);

            string cmd = $"A5 5A 05 03 3B {tempStr}";
            cmd = CmdHelper.CmdFormat(cmd);
            tbx_show.AppendText(string.Format("[{0}] 发送：{1}\r\n", DateTime.Now.ToString("yyyyMMdd HH:mm:ss fff"), cmd));
            serialPort1.DataReceived += serialPort1_DataReceived;

            SendData(CmdType.标定, cmd);
        }

        /// <summary>
        /// Wired to TBoxMark.TextChanged. The body is empty.
        /// </summary>
        private void TBoxMark_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wired to TextBoxSetHeightValue.TextChanged. The body is empty.
        /// </summary>
        private void TextBoxSetHeightValue_TextChanged(object sender, EventArgs e)
        {

        }

        private void comboBoxCmd_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
