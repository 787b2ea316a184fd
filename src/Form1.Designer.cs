namespace win_iap_ymodem
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btn_Port = new System.Windows.Forms.Button();
            this.lbl_Port = new System.Windows.Forms.Label();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lbl_Bps = new System.Windows.Forms.Label();
            this.lbl_Pass = new System.Windows.Forms.Label();
            this.cbx_Port = new System.Windows.Forms.ComboBox();
            this.cbx_Baud = new System.Windows.Forms.ComboBox();
            this.txb_FilePath = new System.Windows.Forms.TextBox();
            this.btn_SelectFile = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tbx_show = new System.Windows.Forms.TextBox();
            this.btn_Clear = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.ButClearResult = new System.Windows.Forms.Button();
            this.ButMark = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btn_RunApp = new System.Windows.Forms.Button();
            this.btn_IAPMenu = new System.Windows.Forms.Button();
            this.btn_Erase = new System.Windows.Forms.Button();
            this.btn_Update = new System.Windows.Forms.Button();
            this.cbx_PageSize = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ButPeelHeavy = new System.Windows.Forms.Button();
            this.ButWeigh = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.CBoxTestType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.CBoxSex = new System.Windows.Forms.ComboBox();
            this.TBoxWeight = new System.Windows.Forms.TextBox();
            this.TBoxHeight = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TBoxAge = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ButTestFat = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.ButDemarcate = new System.Windows.Forms.Button();
            this.TBoxMark = new System.Windows.Forms.TextBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.TestHeight = new System.Windows.Forms.Button();
            this.TextBoxSetHeightValue = new System.Windows.Forms.TextBox();
            this.SetHeight = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Port
            // 
            this.btn_Port.Location = new System.Drawing.Point(79, 75);
            this.btn_Port.Name = "btn_Port";
            this.btn_Port.Size = new System.Drawing.Size(61, 22);
            this.btn_Port.TabIndex = 0;
            this.btn_Port.Text = "打开";
            this.btn_Port.UseVisualStyleBackColor = true;
            this.btn_Port.Click += new System.EventHandler(this.btn_Port_Click);
            // 
            // lbl_Port
            // 
            this.lbl_Port.AutoSize = true;
            this.lbl_Port.Location = new System.Drawing.Point(20, 25);
            this.lbl_Port.Name = "lbl_Port";
            this.lbl_Port.Size = new System.Drawing.Size(53, 12);
            this.lbl_Port.TabIndex = 1;
            this.lbl_Port.Text = "串口号：";
            // 
            // serialPort1
            // 
            this.serialPort1.BaudRate = 115200;
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "bin文件(*.bin)|*.bin|hex文件(*.hex)|*.hex";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // lbl_Bps
            // 
            this.lbl_Bps.AutoSize = true;
            this.lbl_Bps.Location = new System.Drawing.Point(20, 49);
            this.lbl_Bps.Name = "lbl_Bps";
            this.lbl_Bps.Size = new System.Drawing.Size(53, 12);
            this.lbl_Bps.TabIndex = 3;
            this.lbl_Bps.Text = "波特率：";
            // 
            // lbl_Pass
            // 
            this.lbl_Pass.AutoSize = true;
            this.lbl_Pass.Location = new System.Drawing.Point(19, 18);
            this.lbl_Pass.Name = "lbl_Pass";
            this.lbl_Pass.Size = new System.Drawing.Size(65, 12);
            this.lbl_Pass.TabIndex = 4;
            this.lbl_Pass.Text = "文件路径：";
            // 
            // cbx_Port
            // 
            this.cbx_Port.FormattingEnabled = true;
            this.cbx_Port.Location = new System.Drawing.Point(79, 19);
            this.cbx_Port.Name = "cbx_Port";
            this.cbx_Port.Size = new System.Drawing.Size(98, 20);
            this.cbx_Port.TabIndex = 5;
            this.cbx_Port.DropDown += new System.EventHandler(this.cbx_Port_DropDown);
            this.cbx_Port.SelectedIndexChanged += new System.EventHandler(this.cbx_Port_SelectedIndexChanged);
            // 
            // cbx_Baud
            // 
            this.cbx_Baud.FormattingEnabled = true;
            this.cbx_Baud.Items.AddRange(new object[] {
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "115200"});
            this.cbx_Baud.Location = new System.Drawing.Point(79, 47);
            this.cbx_Baud.Name = "cbx_Baud";
            this.cbx_Baud.Size = new System.Drawing.Size(98, 20);
            this.cbx_Baud.TabIndex = 6;
            this.cbx_Baud.SelectedIndexChanged += new System.EventHandler(this.cbx_Baud_SelectedIndexChanged);
            // 
            // txb_FilePath
            // 
            this.txb_FilePath.BackColor = System.Drawing.SystemColors.Window;
            this.txb_FilePath.Location = new System.Drawing.Point(21, 43);
            this.txb_FilePath.Name = "txb_FilePath";
            this.txb_FilePath.Size = new System.Drawing.Size(155, 21);
            this.txb_FilePath.TabIndex = 7;
            // 
            // btn_SelectFile
            // 
            this.btn_SelectFile.Location = new System.Drawing.Point(106, 15);
            this.btn_SelectFile.Name = "btn_SelectFile";
            this.btn_SelectFile.Size = new System.Drawing.Size(64, 23);
            this.btn_SelectFile.TabIndex = 8;
            this.btn_SelectFile.Text = "选择文件";
            this.btn_SelectFile.UseVisualStyleBackColor = true;
            this.btn_SelectFile.Click += new System.EventHandler(this.btn_SelectFile_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_Port);
            this.groupBox1.Controls.Add(this.lbl_Bps);
            this.groupBox1.Controls.Add(this.lbl_Port);
            this.groupBox1.Controls.Add(this.cbx_Port);
            this.groupBox1.Controls.Add(this.cbx_Baud);
            this.groupBox1.Location = new System.Drawing.Point(13, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(191, 103);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "端口操作";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox6);
            this.groupBox2.Controls.Add(this.groupBox5);
            this.groupBox2.Location = new System.Drawing.Point(220, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(959, 688);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "信息视窗";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.tbx_show);
            this.groupBox6.Controls.Add(this.btn_Clear);
            this.groupBox6.Location = new System.Drawing.Point(6, 17);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(479, 671);
            this.groupBox6.TabIndex = 18;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "原始数据";
            // 
            // tbx_show
            // 
            this.tbx_show.BackColor = System.Drawing.SystemColors.HighlightText;
            this.tbx_show.Location = new System.Drawing.Point(6, 18);
            this.tbx_show.Multiline = true;
            this.tbx_show.Name = "tbx_show";
            this.tbx_show.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbx_show.Size = new System.Drawing.Size(467, 645);
            this.tbx_show.TabIndex = 9;
            this.tbx_show.TextChanged += new System.EventHandler(this.tbx_show_TextChanged);
            this.tbx_show.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbx_show_KeyPress);
            // 
            // btn_Clear
            // 
            this.btn_Clear.Location = new System.Drawing.Point(84, -3);
            this.btn_Clear.Name = "btn_Clear";
            this.btn_Clear.Size = new System.Drawing.Size(75, 23);
            this.btn_Clear.TabIndex = 16;
            this.btn_Clear.Text = "清除窗口";
            this.btn_Clear.UseVisualStyleBackColor = true;
            this.btn_Clear.Click += new System.EventHandler(this.btn_Clear_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.ButClearResult);
            this.groupBox5.Controls.Add(this.ButMark);
            this.groupBox5.Location = new System.Drawing.Point(491, 17);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(462, 671);
            this.groupBox5.TabIndex = 17;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "解析数据";
            // 
            // ButClearResult
            // 
            this.ButClearResult.Location = new System.Drawing.Point(82, -3);
            this.ButClearResult.Name = "ButClearResult";
            this.ButClearResult.Size = new System.Drawing.Size(75, 23);
            this.ButClearResult.TabIndex = 17;
            this.ButClearResult.Text = "清除窗口";
            this.ButClearResult.UseVisualStyleBackColor = true;
            this.ButClearResult.Click += new System.EventHandler(this.ButClearResult_Click);
            // 
            // ButMark
            // 
            this.ButMark.BackColor = System.Drawing.SystemColors.HighlightText;
            this.ButMark.Location = new System.Drawing.Point(6, 18);
            this.ButMark.Multiline = true;
            this.ButMark.Name = "ButMark";
            this.ButMark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ButMark.Size = new System.Drawing.Size(450, 645);
            this.ButMark.TabIndex = 10;
            this.ButMark.TextChanged += new System.EventHandler(this.ButMark_TextChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.progressBar1);
            this.groupBox3.Controls.Add(this.btn_RunApp);
            this.groupBox3.Controls.Add(this.btn_IAPMenu);
            this.groupBox3.Controls.Add(this.btn_Erase);
            this.groupBox3.Controls.Add(this.btn_Update);
            this.groupBox3.Controls.Add(this.cbx_PageSize);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.lbl_Pass);
            this.groupBox3.Controls.Add(this.btn_SelectFile);
            this.groupBox3.Controls.Add(this.txb_FilePath);
            this.groupBox3.Location = new System.Drawing.Point(12, 112);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(190, 188);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "文件设置";
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.progressBar1.Location = new System.Drawing.Point(2, 162);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(185, 19);
            this.progressBar1.TabIndex = 2;
            // 
            // btn_RunApp
            // 
            this.btn_RunApp.Location = new System.Drawing.Point(106, 128);
            this.btn_RunApp.Name = "btn_RunApp";
            this.btn_RunApp.Size = new System.Drawing.Size(81, 28);
            this.btn_RunApp.TabIndex = 14;
            this.btn_RunApp.Text = "运行App";
            this.btn_RunApp.UseVisualStyleBackColor = true;
            this.btn_RunApp.Click += new System.EventHandler(this.btn_RunApp_Click);
            // 
            // btn_IAPMenu
            // 
            this.btn_IAPMenu.Location = new System.Drawing.Point(106, 94);
            this.btn_IAPMenu.Name = "btn_IAPMenu";
            this.btn_IAPMenu.Size = new System.Drawing.Size(81, 28);
            this.btn_IAPMenu.TabIndex = 16;
            this.btn_IAPMenu.Text = "进入IAP菜单";
            this.btn_IAPMenu.UseVisualStyleBackColor = true;
            this.btn_IAPMenu.Click += new System.EventHandler(this.btn_IAPMenu_Click);
            // 
            // btn_Erase
            // 
            this.btn_Erase.Location = new System.Drawing.Point(5, 128);
            this.btn_Erase.Name = "btn_Erase";
            this.btn_Erase.Size = new System.Drawing.Size(98, 28);
            this.btn_Erase.TabIndex = 12;
            this.btn_Erase.Text = "擦除固件Erase";
            this.btn_Erase.UseVisualStyleBackColor = true;
            this.btn_Erase.Click += new System.EventHandler(this.btn_Erase_Click);
            // 
            // btn_Update
            // 
            this.btn_Update.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btn_Update.ForeColor = System.Drawing.SystemColors.Desktop;
            this.btn_Update.Location = new System.Drawing.Point(6, 94);
            this.btn_Update.Name = "btn_Update";
            this.btn_Update.Size = new System.Drawing.Size(98, 28);
            this.btn_Update.TabIndex = 15;
            this.btn_Update.Text = "更新固件UpDate";
            this.btn_Update.UseVisualStyleBackColor = false;
            this.btn_Update.Click += new System.EventHandler(this.btn_Update_Click);
            // 
            // cbx_PageSize
            // 
            this.cbx_PageSize.FormattingEnabled = true;
            this.cbx_PageSize.Items.AddRange(new object[] {
            "32",
            "64",
            "128",
            "256",
            "512",
            "1024"});
            this.cbx_PageSize.Location = new System.Drawing.Point(78, 68);
            this.cbx_PageSize.Name = "cbx_PageSize";
            this.cbx_PageSize.Size = new System.Drawing.Size(98, 20);
            this.cbx_PageSize.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = "包长度：";
            // 
            // ButPeelHeavy
            // 
            this.ButPeelHeavy.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ButPeelHeavy.ForeColor = System.Drawing.SystemColors.Desktop;
            this.ButPeelHeavy.Location = new System.Drawing.Point(101, 22);
            this.ButPeelHeavy.Name = "ButPeelHeavy";
            this.ButPeelHeavy.Size = new System.Drawing.Size(69, 28);
            this.ButPeelHeavy.TabIndex = 18;
            this.ButPeelHeavy.Text = "去皮重";
            this.ButPeelHeavy.UseVisualStyleBackColor = false;
            this.ButPeelHeavy.Click += new System.EventHandler(this.ButPeelHeavy_Click);
            // 
            // ButWeigh
            // 
            this.ButWeigh.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ButWeigh.ForeColor = System.Drawing.SystemColors.Desktop;
            this.ButWeigh.Location = new System.Drawing.Point(101, 58);
            this.ButWeigh.Name = "ButWeigh";
            this.ButWeigh.Size = new System.Drawing.Size(69, 28);
            this.ButWeigh.TabIndex = 19;
            this.ButWeigh.Text = "称重";
            this.ButWeigh.UseVisualStyleBackColor = false;
            this.ButWeigh.Click += new System.EventHandler(this.ButWeigh_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.CBoxTestType);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.CBoxSex);
            this.groupBox4.Controls.Add(this.TBoxWeight);
            this.groupBox4.Controls.Add(this.TBoxHeight);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.TBoxAge);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.ButTestFat);
            this.groupBox4.Location = new System.Drawing.Point(13, 520);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(190, 180);
            this.groupBox4.TabIndex = 21;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "测脂肪";
            // 
            // CBoxTestType
            // 
            this.CBoxTestType.FormattingEnabled = true;
            this.CBoxTestType.Items.AddRange(new object[] {
            "全身",
            "双手",
            "双脚"});
            this.CBoxTestType.Location = new System.Drawing.Point(72, 18);
            this.CBoxTestType.Name = "CBoxTestType";
            this.CBoxTestType.Size = new System.Drawing.Size(112, 20);
            this.CBoxTestType.TabIndex = 30;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 29;
            this.label5.Text = "测量类型：";
            // 
            // CBoxSex
            // 
            this.CBoxSex.FormattingEnabled = true;
            this.CBoxSex.Items.AddRange(new object[] {
            "男",
            "女"});
            this.CBoxSex.Location = new System.Drawing.Point(72, 44);
            this.CBoxSex.Name = "CBoxSex";
            this.CBoxSex.Size = new System.Drawing.Size(112, 20);
            this.CBoxSex.TabIndex = 28;
            this.CBoxSex.Text = "男";
            // 
            // TBoxWeight
            // 
            this.TBoxWeight.Location = new System.Drawing.Point(72, 124);
            this.TBoxWeight.Name = "TBoxWeight";
            this.TBoxWeight.Size = new System.Drawing.Size(112, 21);
            this.TBoxWeight.TabIndex = 27;
            this.TBoxWeight.Text = "65.0";
            this.TBoxWeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBoxWeight_KeyPress);
            // 
            // TBoxHeight
            // 
            this.TBoxHeight.Location = new System.Drawing.Point(72, 98);
            this.TBoxHeight.Name = "TBoxHeight";
            this.TBoxHeight.Size = new System.Drawing.Size(112, 21);
            this.TBoxHeight.TabIndex = 26;
            this.TBoxHeight.Text = "168";
            this.TBoxHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBoxHeight_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 101);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 25;
            this.label4.Text = "身高(cm)：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 126);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 24;
            this.label3.Text = "体重(kg)：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(26, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 23;
            this.label2.Text = "年龄：";
            // 
            // TBoxAge
            // 
            this.TBoxAge.Location = new System.Drawing.Point(72, 72);
            this.TBoxAge.Name = "TBoxAge";
            this.TBoxAge.Size = new System.Drawing.Size(112, 21);
            this.TBoxAge.TabIndex = 22;
            this.TBoxAge.Text = "30";
            this.TBoxAge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBoxAge_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(29, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 21;
            this.label6.Text = "性别：";
            // 
            // ButTestFat
            // 
            this.ButTestFat.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ButTestFat.ForeColor = System.Drawing.SystemColors.Desktop;
            this.ButTestFat.Location = new System.Drawing.Point(106, 149);
            this.ButTestFat.Name = "ButTestFat";
            this.ButTestFat.Size = new System.Drawing.Size(64, 23);
            this.ButTestFat.TabIndex = 20;
            this.ButTestFat.Text = "测脂肪";
            this.ButTestFat.UseVisualStyleBackColor = false;
            this.ButTestFat.Click += new System.EventHandler(this.ButTestFat_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label7);
            this.groupBox7.Controls.Add(this.ButDemarcate);
            this.groupBox7.Controls.Add(this.ButWeigh);
            this.groupBox7.Controls.Add(this.TBoxMark);
            this.groupBox7.Controls.Add(this.ButPeelHeavy);
            this.groupBox7.Location = new System.Drawing.Point(13, 306);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(190, 100);
            this.groupBox7.TabIndex = 22;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "称重相关";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 19);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(71, 12);
            this.label7.TabIndex = 3;
            this.label7.Text = "标定值:(Kg)";
            this.label7.Click += new System.EventHandler(this.label7_Click);
            // 
            // ButDemarcate
            // 
            this.ButDemarcate.Location = new System.Drawing.Point(14, 62);
            this.ButDemarcate.Name = "ButDemarcate";
            this.ButDemarcate.Size = new System.Drawing.Size(71, 21);
            this.ButDemarcate.TabIndex = 2;
            this.ButDemarcate.Text = "标定";
            this.ButDemarcate.UseVisualStyleBackColor = true;
            this.ButDemarcate.Click += new System.EventHandler(this.ButDemarcate_Click);
            // 
            // TBoxMark
            // 
            this.TBoxMark.Location = new System.Drawing.Point(14, 35);
            this.TBoxMark.Name = "TBoxMark";
            this.TBoxMark.Size = new System.Drawing.Size(61, 21);
            this.TBoxMark.TabIndex = 1;
            this.TBoxMark.TextChanged += new System.EventHandler(this.TBoxMark_TextChanged);
            this.TBoxMark.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBoxMark_KeyPress);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label8);
            this.groupBox8.Controls.Add(this.TestHeight);
            this.groupBox8.Controls.Add(this.TextBoxSetHeightValue);
            this.groupBox8.Controls.Add(this.SetHeight);
            this.groupBox8.Location = new System.Drawing.Point(12, 412);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(190, 102);
            this.groupBox8.TabIndex = 23;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "测身高";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(98, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(71, 12);
            this.label8.TabIndex = 20;
            this.label8.Text = "标定值:(mm)";
            // 
            // TestHeight
            // 
            this.TestHeight.BackColor = System.Drawing.SystemColors.ControlLight;
            this.TestHeight.ForeColor = System.Drawing.SystemColors.Desktop;
            this.TestHeight.Location = new System.Drawing.Point(7, 22);
            this.TestHeight.Name = "TestHeight";
            this.TestHeight.Size = new System.Drawing.Size(69, 75);
            this.TestHeight.TabIndex = 19;
            this.TestHeight.Text = "测身高";
            this.TestHeight.UseVisualStyleBackColor = false;
            this.TestHeight.Click += new System.EventHandler(this.TestHeight_Click);
            // 
            // TextBoxSetHeightValue
            // 
            this.TextBoxSetHeightValue.Location = new System.Drawing.Point(99, 41);
            this.TextBoxSetHeightValue.Name = "TextBoxSetHeightValue";
            this.TextBoxSetHeightValue.Size = new System.Drawing.Size(69, 21);
            this.TextBoxSetHeightValue.TabIndex = 1;
            this.TextBoxSetHeightValue.TextChanged += new System.EventHandler(this.TextBoxSetHeightValue_TextChanged);
            // 
            // SetHeight
            // 
            this.SetHeight.BackColor = System.Drawing.SystemColors.ControlLight;
            this.SetHeight.ForeColor = System.Drawing.SystemColors.Desktop;
            this.SetHeight.Location = new System.Drawing.Point(99, 66);
            this.SetHeight.Name = "SetHeight";
            this.SetHeight.Size = new System.Drawing.Size(69, 28);
            this.SetHeight.TabIndex = 18;
            this.SetHeight.Text = "标定身高";
            this.SetHeight.UseVisualStyleBackColor = false;
            this.SetHeight.Click += new System.EventHandler(this.SetHeight_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(1182, 734);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "Form1";
            this.Text = "广州腾立科技体脂模块上位机调试工具  QQ:100000000 电话：13000000000";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_Port;
        private System.Windows.Forms.Label lbl_Port;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label lbl_Bps;
        private System.Windows.Forms.Label lbl_Pass;
        private System.Windows.Forms.ComboBox cbx_Port;
        private System.Windows.Forms.ComboBox cbx_Baud;
        private System.Windows.Forms.TextBox txb_FilePath;
        private System.Windows.Forms.Button btn_SelectFile;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox tbx_show;
        private System.Windows.Forms.Button btn_Clear;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cbx_PageSize;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button ButPeelHeavy;
        private System.Windows.Forms.Button ButWeigh;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button ButTestFat;
        private System.Windows.Forms.ComboBox CBoxTestType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox CBoxSex;
        private System.Windows.Forms.TextBox TBoxWeight;
        private System.Windows.Forms.TextBox TBoxHeight;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TBoxAge;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button ButClearResult;
        private System.Windows.Forms.TextBox ButMark;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TextBox TBoxMark;
        private System.Windows.Forms.Button ButDemarcate;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btn_RunApp;
        private System.Windows.Forms.Button btn_IAPMenu;
        private System.Windows.Forms.Button btn_Erase;
        private System.Windows.Forms.Button btn_Update;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button TestHeight;
        private System.Windows.Forms.TextBox TextBoxSetHeightValue;
        private System.Windows.Forms.Button SetHeight;
    }
}
