namespace Garvozo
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.BtnRead = new System.Windows.Forms.Button();
            this.cbEdidVGA = new System.Windows.Forms.CheckBox();
            this.cbEdidHDMI = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btnProgram = new System.Windows.Forms.Button();
            this.cbbDBaudRate = new System.Windows.Forms.ComboBox();
            this.cbAnalyseReturnCode = new System.Windows.Forms.CheckBox();
            this.cbEnableAllAutomated = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbbDelayTime = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbVideoUndetect = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbVideoDetect = new System.Windows.Forms.TextBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.VGAbtn = new System.Windows.Forms.Button();
            this.HDMIbtn = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.versionL = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.btnSportSwi = new System.Windows.Forms.Button();
            this.CboxBaudRate = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.CboxPortName = new System.Windows.Forms.ComboBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer_read = new System.Windows.Forms.Timer(this.components);
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.HDMIbox = new System.Windows.Forms.CheckBox();
            this.VGAbox = new System.Windows.Forms.CheckBox();
            this.UpDateBtn = new System.Windows.Forms.Button();
            this.BrowseBtn = new System.Windows.Forms.Button();
            this.cbLanguage = new System.Windows.Forms.CheckBox();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(633, 25);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.exitToolStripMenuItem,
            this.resetToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(39, 21);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(108, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(108, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(108, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(108, 22);
            this.resetToolStripMenuItem.Text = "Reset";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.BtnRead);
            this.groupBox1.Controls.Add(this.cbEdidVGA);
            this.groupBox1.Controls.Add(this.cbEdidHDMI);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.btnProgram);
            this.groupBox1.Controls.Add(this.cbbDBaudRate);
            this.groupBox1.Controls.Add(this.cbAnalyseReturnCode);
            this.groupBox1.Controls.Add(this.cbEnableAllAutomated);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.cbbDelayTime);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbVideoUndetect);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbVideoDetect);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(0, 91);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(631, 229);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "DisPlay Control Commands";
            // 
            // BtnRead
            // 
            this.BtnRead.Enabled = false;
            this.BtnRead.Location = new System.Drawing.Point(425, 190);
            this.BtnRead.Name = "BtnRead";
            this.BtnRead.Size = new System.Drawing.Size(75, 23);
            this.BtnRead.TabIndex = 1;
            this.BtnRead.Text = "Read";
            this.BtnRead.UseVisualStyleBackColor = true;
            this.BtnRead.Click += new System.EventHandler(this.BtnRead_Click);
            // 
            // cbEdidVGA
            // 
            this.cbEdidVGA.AutoSize = true;
            this.cbEdidVGA.Location = new System.Drawing.Point(309, 16);
            this.cbEdidVGA.Name = "cbEdidVGA";
            this.cbEdidVGA.Size = new System.Drawing.Size(132, 16);
            this.cbEdidVGA.TabIndex = 29;
            this.cbEdidVGA.Text = "VGA Internal Edid ";
            this.cbEdidVGA.UseVisualStyleBackColor = true;
            // 
            // cbEdidHDMI
            // 
            this.cbEdidHDMI.AutoSize = true;
            this.cbEdidHDMI.Location = new System.Drawing.Point(475, 16);
            this.cbEdidHDMI.Name = "cbEdidHDMI";
            this.cbEdidHDMI.Size = new System.Drawing.Size(132, 16);
            this.cbEdidHDMI.TabIndex = 23;
            this.cbEdidHDMI.Text = "HDMI Internal Edid";
            this.cbEdidHDMI.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(349, 158);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(107, 12);
            this.label9.TabIndex = 17;
            this.label9.Text = "Display Baud Rate";
            // 
            // btnProgram
            // 
            this.btnProgram.Enabled = false;
            this.btnProgram.Location = new System.Drawing.Point(114, 190);
            this.btnProgram.Name = "btnProgram";
            this.btnProgram.Size = new System.Drawing.Size(75, 23);
            this.btnProgram.TabIndex = 0;
            this.btnProgram.Text = "Program";
            this.btnProgram.UseVisualStyleBackColor = true;
            this.btnProgram.Click += new System.EventHandler(this.btnProgram_Click);
            // 
            // cbbDBaudRate
            // 
            this.cbbDBaudRate.FormattingEnabled = true;
            this.cbbDBaudRate.Location = new System.Drawing.Point(462, 155);
            this.cbbDBaudRate.Name = "cbbDBaudRate";
            this.cbbDBaudRate.Size = new System.Drawing.Size(129, 20);
            this.cbbDBaudRate.TabIndex = 18;
            // 
            // cbAnalyseReturnCode
            // 
            this.cbAnalyseReturnCode.AutoSize = true;
            this.cbAnalyseReturnCode.Location = new System.Drawing.Point(46, 109);
            this.cbAnalyseReturnCode.Name = "cbAnalyseReturnCode";
            this.cbAnalyseReturnCode.Size = new System.Drawing.Size(222, 16);
            this.cbAnalyseReturnCode.TabIndex = 21;
            this.cbAnalyseReturnCode.Text = "Analyse Return Code from Receiver\r\n";
            this.cbAnalyseReturnCode.UseVisualStyleBackColor = true;
            // 
            // cbEnableAllAutomated
            // 
            this.cbEnableAllAutomated.AutoSize = true;
            this.cbEnableAllAutomated.Location = new System.Drawing.Point(46, 159);
            this.cbEnableAllAutomated.Name = "cbEnableAllAutomated";
            this.cbEnableAllAutomated.Size = new System.Drawing.Size(252, 16);
            this.cbEnableAllAutomated.TabIndex = 19;
            this.cbEnableAllAutomated.Text = "Enable All Automated Display Functions";
            this.cbEnableAllAutomated.UseVisualStyleBackColor = true;
            this.cbEnableAllAutomated.CheckedChanged += new System.EventHandler(this.cbEnableAllAutomated_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(349, 113);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(131, 12);
            this.label8.TabIndex = 16;
            this.label8.Text = "No Input Signal Delay";
            // 
            // cbbDelayTime
            // 
            this.cbbDelayTime.FormattingEnabled = true;
            this.cbbDelayTime.Location = new System.Drawing.Point(486, 110);
            this.cbbDelayTime.Name = "cbbDelayTime";
            this.cbbDelayTime.Size = new System.Drawing.Size(91, 20);
            this.cbbDelayTime.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(423, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "Video Undetect";
            // 
            // tbVideoUndetect
            // 
            this.tbVideoUndetect.Location = new System.Drawing.Point(351, 66);
            this.tbVideoUndetect.Name = "tbVideoUndetect";
            this.tbVideoUndetect.Size = new System.Drawing.Size(250, 21);
            this.tbVideoUndetect.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(112, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "Video Detect";
            // 
            // tbVideoDetect
            // 
            this.tbVideoDetect.Location = new System.Drawing.Point(46, 66);
            this.tbVideoDetect.Name = "tbVideoDetect";
            this.tbVideoDetect.Size = new System.Drawing.Size(250, 21);
            this.tbVideoDetect.TabIndex = 1;
            // 
            // checkBox1
            // 
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(46, 16);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(222, 16);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "Display And Enter Commands In Hex";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.ForeColor = System.Drawing.Color.Black;
            this.groupBox2.Location = new System.Drawing.Point(561, 20);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(68, 44);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Display Com Settings";
            this.groupBox2.Visible = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkBox5);
            this.groupBox3.Controls.Add(this.VGAbtn);
            this.groupBox3.Controls.Add(this.HDMIbtn);
            this.groupBox3.Controls.Add(this.groupBox2);
            this.groupBox3.ForeColor = System.Drawing.Color.Black;
            this.groupBox3.Location = new System.Drawing.Point(0, 326);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(631, 83);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Switcher Commands";
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Checked = true;
            this.checkBox5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBox5.Location = new System.Drawing.Point(403, 43);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(84, 16);
            this.checkBox5.TabIndex = 8;
            this.checkBox5.Text = "Automatic ";
            this.checkBox5.UseVisualStyleBackColor = true;
            this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
            // 
            // VGAbtn
            // 
            this.VGAbtn.Location = new System.Drawing.Point(258, 41);
            this.VGAbtn.Name = "VGAbtn";
            this.VGAbtn.Size = new System.Drawing.Size(75, 23);
            this.VGAbtn.TabIndex = 4;
            this.VGAbtn.Text = "VGA";
            this.VGAbtn.UseVisualStyleBackColor = true;
            this.VGAbtn.Click += new System.EventHandler(this.VGAbtn_Click);
            // 
            // HDMIbtn
            // 
            this.HDMIbtn.Location = new System.Drawing.Point(34, 41);
            this.HDMIbtn.Name = "HDMIbtn";
            this.HDMIbtn.Size = new System.Drawing.Size(75, 23);
            this.HDMIbtn.TabIndex = 3;
            this.HDMIbtn.Text = "HDMI";
            this.HDMIbtn.UseVisualStyleBackColor = true;
            this.HDMIbtn.Click += new System.EventHandler(this.HDMIbtn_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            this.statusStrip1.Location = new System.Drawing.Point(0, 505);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(633, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(4, 17);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(0, 17);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.versionL);
            this.groupBox4.Controls.Add(this.lbVersion);
            this.groupBox4.Controls.Add(this.textBox7);
            this.groupBox4.Controls.Add(this.btnSportSwi);
            this.groupBox4.Controls.Add(this.CboxBaudRate);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.CboxPortName);
            this.groupBox4.ForeColor = System.Drawing.Color.Black;
            this.groupBox4.Location = new System.Drawing.Point(0, 28);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(631, 57);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "PC SerialPort Settings";
            // 
            // versionL
            // 
            this.versionL.AutoSize = true;
            this.versionL.Location = new System.Drawing.Point(420, 31);
            this.versionL.Name = "versionL";
            this.versionL.Size = new System.Drawing.Size(0, 12);
            this.versionL.TabIndex = 26;
            // 
            // lbVersion
            // 
            this.lbVersion.AutoSize = true;
            this.lbVersion.Location = new System.Drawing.Point(360, 31);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(53, 12);
            this.lbVersion.TabIndex = 25;
            this.lbVersion.Text = "Version:";
            // 
            // textBox7
            // 
            this.textBox7.AcceptsReturn = true;
            this.textBox7.Location = new System.Drawing.Point(165, 23);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new System.Drawing.Size(10, 21);
            this.textBox7.TabIndex = 24;
            this.textBox7.Text = "19200";
            this.textBox7.Visible = false;
            // 
            // btnSportSwi
            // 
            this.btnSportSwi.Location = new System.Drawing.Point(526, 21);
            this.btnSportSwi.Name = "btnSportSwi";
            this.btnSportSwi.Size = new System.Drawing.Size(75, 23);
            this.btnSportSwi.TabIndex = 23;
            this.btnSportSwi.Text = "Open";
            this.btnSportSwi.UseVisualStyleBackColor = true;
            this.btnSportSwi.Click += new System.EventHandler(this.btnSportSwi_Click);
            // 
            // CboxBaudRate
            // 
            this.CboxBaudRate.FormattingEnabled = true;
            this.CboxBaudRate.Location = new System.Drawing.Point(248, 25);
            this.CboxBaudRate.Name = "CboxBaudRate";
            this.CboxBaudRate.Size = new System.Drawing.Size(85, 20);
            this.CboxBaudRate.TabIndex = 22;
            this.CboxBaudRate.SelectedIndexChanged += new System.EventHandler(this.CboxBaudRate_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(183, 28);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(59, 12);
            this.label12.TabIndex = 21;
            this.label12.Text = "Baud Rate";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 28);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 12);
            this.label11.TabIndex = 20;
            this.label11.Text = "PortName";
            // 
            // CboxPortName
            // 
            this.CboxPortName.FormattingEnabled = true;
            this.CboxPortName.Location = new System.Drawing.Point(71, 25);
            this.CboxPortName.Name = "CboxPortName";
            this.CboxPortName.Size = new System.Drawing.Size(93, 20);
            this.CboxPortName.TabIndex = 19;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.progressBar1);
            this.groupBox5.Controls.Add(this.HDMIbox);
            this.groupBox5.Controls.Add(this.VGAbox);
            this.groupBox5.Controls.Add(this.UpDateBtn);
            this.groupBox5.Controls.Add(this.BrowseBtn);
            this.groupBox5.Location = new System.Drawing.Point(0, 415);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(629, 87);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Update EDID And Firmware";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(222, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(101, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "Update Progress:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(224, 47);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(375, 23);
            this.progressBar1.TabIndex = 4;
            // 
            // HDMIbox
            // 
            this.HDMIbox.AutoSize = true;
            this.HDMIbox.Location = new System.Drawing.Point(139, 64);
            this.HDMIbox.Name = "HDMIbox";
            this.HDMIbox.Size = new System.Drawing.Size(48, 16);
            this.HDMIbox.TabIndex = 3;
            this.HDMIbox.Text = "HDMI";
            this.HDMIbox.UseVisualStyleBackColor = true;
            this.HDMIbox.CheckedChanged += new System.EventHandler(this.HDMIbox_CheckedChanged);
            // 
            // VGAbox
            // 
            this.VGAbox.AutoSize = true;
            this.VGAbox.Location = new System.Drawing.Point(139, 25);
            this.VGAbox.Name = "VGAbox";
            this.VGAbox.Size = new System.Drawing.Size(42, 16);
            this.VGAbox.TabIndex = 2;
            this.VGAbox.Text = "VGA";
            this.VGAbox.UseVisualStyleBackColor = true;
            this.VGAbox.CheckedChanged += new System.EventHandler(this.VGAbox_CheckedChanged);
            // 
            // UpDateBtn
            // 
            this.UpDateBtn.Location = new System.Drawing.Point(14, 64);
            this.UpDateBtn.Name = "UpDateBtn";
            this.UpDateBtn.Size = new System.Drawing.Size(119, 23);
            this.UpDateBtn.TabIndex = 1;
            this.UpDateBtn.Text = "Update";
            this.UpDateBtn.UseVisualStyleBackColor = true;
            this.UpDateBtn.Click += new System.EventHandler(this.UpDateBtn_Click);
            // 
            // BrowseBtn
            // 
            this.BrowseBtn.Location = new System.Drawing.Point(14, 21);
            this.BrowseBtn.Name = "BrowseBtn";
            this.BrowseBtn.Size = new System.Drawing.Size(119, 23);
            this.BrowseBtn.TabIndex = 0;
            this.BrowseBtn.Text = "Browse";
            this.BrowseBtn.UseVisualStyleBackColor = true;
            this.BrowseBtn.Click += new System.EventHandler(this.BrowseBtn_Click);
            // 
            // cbLanguage
            // 
            this.cbLanguage.AutoSize = true;
            this.cbLanguage.Checked = true;
            this.cbLanguage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLanguage.Location = new System.Drawing.Point(486, 9);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Size = new System.Drawing.Size(114, 16);
            this.cbLanguage.TabIndex = 7;
            this.cbLanguage.Text = "English/Deutsch";
            this.cbLanguage.UseVisualStyleBackColor = true;
            this.cbLanguage.CheckedChanged += new System.EventHandler(this.cbLanguage_CheckedChanged);
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 527);
            this.Controls.Add(this.cbLanguage);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Garvozo V1.0";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbbDelayTime;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbVideoUndetect;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbVideoDetect;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cbbDBaudRate;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button BtnRead;
        private System.Windows.Forms.Button btnProgram;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.CheckBox cbEnableAllAutomated;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox CboxPortName;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox CboxBaudRate;
        private System.Windows.Forms.Button btnSportSwi;
        private System.Windows.Forms.CheckBox cbAnalyseReturnCode;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.CheckBox cbEdidHDMI;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer_read;
        private System.Windows.Forms.CheckBox cbEdidVGA;
        private System.Windows.Forms.Button VGAbtn;
        private System.Windows.Forms.Button HDMIbtn;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.CheckBox HDMIbox;
        private System.Windows.Forms.CheckBox VGAbox;
        private System.Windows.Forms.Button UpDateBtn;
        private System.Windows.Forms.Button BrowseBtn;
        private System.Windows.Forms.Label versionL;
        private System.Windows.Forms.Label lbVersion;
        private System.Windows.Forms.CheckBox cbLanguage;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.Timer timer2;
    }
}
