namespace avrdudeGUI
{
    partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ProgrammerComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.WriteFuseButton = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.EFuseTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.LFuseTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.HFuseTextBox = new System.Windows.Forms.TextBox();
            this.AutoDetectButton = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.DeviceComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.AvrdudeButton = new System.Windows.Forms.Button();
            this.AvrdudeTextBox = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.FlashDumpButton = new System.Windows.Forms.Button();
            this.ProgramFlashButton = new System.Windows.Forms.Button();
            this.VerifyFlashButton = new System.Windows.Forms.Button();
            this.ReadFlashButton = new System.Windows.Forms.Button();
            this.FlashFileButton = new System.Windows.Forms.Button();
            this.FlashFileTextBox = new System.Windows.Forms.TextBox();
            this.CMDpromptButton = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.EEPROMdumpButtom = new System.Windows.Forms.Button();
            this.VerifyEEPROMBottom = new System.Windows.Forms.Button();
            this.WriteEEPROMButton = new System.Windows.Forms.Button();
            this.ReadEEPROMButton = new System.Windows.Forms.Button();
            this.EEPROMFileButton = new System.Windows.Forms.Button();
            this.EEPROMFileTextBox = new System.Windows.Forms.TextBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.CommandLineOptionTextBox = new System.Windows.Forms.TextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.WriteLockBitButton = new System.Windows.Forms.Button();
            this.LockBitTextBox = new System.Windows.Forms.TextBox();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.ChipEraseButton = new System.Windows.Forms.Button();
            this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.PortComboBox = new System.Windows.Forms.ComboBox();
            this.DebugBox = new System.Windows.Forms.CheckBox();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.DebugPortComboBox = new System.Windows.Forms.ComboBox();
            this.BaudComboBox = new System.Windows.Forms.ComboBox();
            this.TerminalExec = new System.Windows.Forms.Button();
            this.ComPortEnable = new System.Windows.Forms.Button();
            this.LogTextBox = new System.Windows.Forms.TextBox();
            this.ModeCheckBox = new System.Windows.Forms.CheckBox();
            this.WriteBothButton = new System.Windows.Forms.Button();
            this.FindHexButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ConfEditButton = new System.Windows.Forms.Button();
            this.DudeHelpButton = new System.Windows.Forms.Button();
            this.PortUpdateButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ProgrammerComboBox);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(2, 414);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(444, 47);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Programmer (-c)";
            // 
            // ProgrammerComboBox
            // 
            this.ProgrammerComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.ProgrammerComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.ProgrammerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProgrammerComboBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProgrammerComboBox.FormattingEnabled = true;
            this.ProgrammerComboBox.Location = new System.Drawing.Point(7, 16);
            this.ProgrammerComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ProgrammerComboBox.Name = "ProgrammerComboBox";
            this.ProgrammerComboBox.Size = new System.Drawing.Size(431, 23);
            this.ProgrammerComboBox.Sorted = true;
            this.ProgrammerComboBox.TabIndex = 0;
            this.ProgrammerComboBox.SelectionChangeCommitted += new System.EventHandler(this.ProgrammerComboBox_ChangeComitted);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.WriteFuseButton);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.EFuseTextBox);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.LFuseTextBox);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.HFuseTextBox);
            this.groupBox2.Location = new System.Drawing.Point(257, 2);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox2.Size = new System.Drawing.Size(225, 43);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Fuse (HEX)";
            // 
            // WriteFuseButton
            // 
            this.WriteFuseButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WriteFuseButton.Location = new System.Drawing.Point(162, 15);
            this.WriteFuseButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.WriteFuseButton.Name = "WriteFuseButton";
            this.WriteFuseButton.Size = new System.Drawing.Size(54, 23);
            this.WriteFuseButton.TabIndex = 3;
            this.WriteFuseButton.Text = "Write";
            this.WriteFuseButton.UseVisualStyleBackColor = true;
            this.WriteFuseButton.Click += new System.EventHandler(this.WriteFuseButton_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(99, 19);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(20, 15);
            this.label6.TabIndex = 8;
            this.label6.Text = "Ex";
            // 
            // EFuseTextBox
            // 
            this.EFuseTextBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EFuseTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.EFuseTextBox.Location = new System.Drawing.Point(121, 16);
            this.EFuseTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.EFuseTextBox.MaxLength = 2;
            this.EFuseTextBox.Name = "EFuseTextBox";
            this.EFuseTextBox.Size = new System.Drawing.Size(24, 21);
            this.EFuseTextBox.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(21, 15);
            this.label4.TabIndex = 0;
            this.label4.Text = "Lo";
            // 
            // LFuseTextBox
            // 
            this.LFuseTextBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LFuseTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.LFuseTextBox.Location = new System.Drawing.Point(26, 16);
            this.LFuseTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.LFuseTextBox.MaxLength = 2;
            this.LFuseTextBox.Name = "LFuseTextBox";
            this.LFuseTextBox.Size = new System.Drawing.Size(24, 21);
            this.LFuseTextBox.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(52, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(19, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Hi";
            // 
            // HFuseTextBox
            // 
            this.HFuseTextBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HFuseTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.HFuseTextBox.Location = new System.Drawing.Point(73, 16);
            this.HFuseTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.HFuseTextBox.MaxLength = 2;
            this.HFuseTextBox.Name = "HFuseTextBox";
            this.HFuseTextBox.Size = new System.Drawing.Size(24, 21);
            this.HFuseTextBox.TabIndex = 1;
            // 
            // AutoDetectButton
            // 
            this.AutoDetectButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.AutoDetectButton.Location = new System.Drawing.Point(7, 15);
            this.AutoDetectButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.AutoDetectButton.Name = "AutoDetectButton";
            this.AutoDetectButton.Size = new System.Drawing.Size(51, 23);
            this.AutoDetectButton.TabIndex = 0;
            this.AutoDetectButton.Text = "Re&ad";
            this.AutoDetectButton.UseVisualStyleBackColor = true;
            this.AutoDetectButton.Click += new System.EventHandler(this.AutoDetectButton_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.DeviceComboBox);
            this.groupBox3.Controls.Add(this.AutoDetectButton);
            this.groupBox3.Location = new System.Drawing.Point(2, 2);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox3.Size = new System.Drawing.Size(249, 43);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Device";
            // 
            // DeviceComboBox
            // 
            this.DeviceComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.DeviceComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.DeviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DeviceComboBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeviceComboBox.FormattingEnabled = true;
            this.DeviceComboBox.Location = new System.Drawing.Point(64, 15);
            this.DeviceComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.DeviceComboBox.MaxDropDownItems = 20;
            this.DeviceComboBox.Name = "DeviceComboBox";
            this.DeviceComboBox.Size = new System.Drawing.Size(176, 23);
            this.DeviceComboBox.TabIndex = 1;
            this.DeviceComboBox.SelectedIndexChanged += new System.EventHandler(this.DeviceComboBox_SelectedIndexChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.AvrdudeButton);
            this.groupBox4.Controls.Add(this.AvrdudeTextBox);
            this.groupBox4.Location = new System.Drawing.Point(2, 359);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox4.Size = new System.Drawing.Size(258, 47);
            this.groupBox4.TabIndex = 14;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "avrdude (exe File)";
            // 
            // AvrdudeButton
            // 
            this.AvrdudeButton.Location = new System.Drawing.Point(219, 20);
            this.AvrdudeButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.AvrdudeButton.Name = "AvrdudeButton";
            this.AvrdudeButton.Size = new System.Drawing.Size(30, 22);
            this.AvrdudeButton.TabIndex = 1;
            this.AvrdudeButton.Text = "...";
            this.AvrdudeButton.UseVisualStyleBackColor = true;
            this.AvrdudeButton.Click += new System.EventHandler(this.AvrdudeButton_Click);
            // 
            // AvrdudeTextBox
            // 
            this.AvrdudeTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.AvrdudeTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.AvrdudeTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AvrdudeTextBox.Location = new System.Drawing.Point(6, 19);
            this.AvrdudeTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.AvrdudeTextBox.MaxLength = 512;
            this.AvrdudeTextBox.Name = "AvrdudeTextBox";
            this.AvrdudeTextBox.Size = new System.Drawing.Size(207, 19);
            this.AvrdudeTextBox.TabIndex = 0;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.FlashDumpButton);
            this.groupBox5.Controls.Add(this.ProgramFlashButton);
            this.groupBox5.Controls.Add(this.VerifyFlashButton);
            this.groupBox5.Controls.Add(this.ReadFlashButton);
            this.groupBox5.Controls.Add(this.FlashFileButton);
            this.groupBox5.Controls.Add(this.FlashFileTextBox);
            this.groupBox5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox5.Location = new System.Drawing.Point(2, 190);
            this.groupBox5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox5.Size = new System.Drawing.Size(309, 79);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Flash";
            // 
            // FlashDumpButton
            // 
            this.FlashDumpButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FlashDumpButton.Location = new System.Drawing.Point(157, 48);
            this.FlashDumpButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.FlashDumpButton.Name = "FlashDumpButton";
            this.FlashDumpButton.Size = new System.Drawing.Size(65, 23);
            this.FlashDumpButton.TabIndex = 4;
            this.FlashDumpButton.Text = "Dump";
            this.FlashDumpButton.UseVisualStyleBackColor = true;
            this.FlashDumpButton.Click += new System.EventHandler(this.FlashDumpButton_Click);
            // 
            // ProgramFlashButton
            // 
            this.ProgramFlashButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ProgramFlashButton.BackgroundImage")));
            this.ProgramFlashButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ProgramFlashButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProgramFlashButton.Location = new System.Drawing.Point(7, 48);
            this.ProgramFlashButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ProgramFlashButton.Name = "ProgramFlashButton";
            this.ProgramFlashButton.Size = new System.Drawing.Size(65, 23);
            this.ProgramFlashButton.TabIndex = 2;
            this.ProgramFlashButton.Text = "Write";
            this.ProgramFlashButton.UseVisualStyleBackColor = true;
            this.ProgramFlashButton.Click += new System.EventHandler(this.ProgramFlashButton_Click);
            // 
            // VerifyFlashButton
            // 
            this.VerifyFlashButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VerifyFlashButton.Location = new System.Drawing.Point(82, 48);
            this.VerifyFlashButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.VerifyFlashButton.Name = "VerifyFlashButton";
            this.VerifyFlashButton.Size = new System.Drawing.Size(65, 23);
            this.VerifyFlashButton.TabIndex = 3;
            this.VerifyFlashButton.Text = "Verify";
            this.VerifyFlashButton.UseVisualStyleBackColor = true;
            this.VerifyFlashButton.Click += new System.EventHandler(this.VerifyFlashButton_Click);
            // 
            // ReadFlashButton
            // 
            this.ReadFlashButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReadFlashButton.Location = new System.Drawing.Point(232, 48);
            this.ReadFlashButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ReadFlashButton.Name = "ReadFlashButton";
            this.ReadFlashButton.Size = new System.Drawing.Size(65, 23);
            this.ReadFlashButton.TabIndex = 5;
            this.ReadFlashButton.Text = "Save";
            this.ReadFlashButton.UseVisualStyleBackColor = true;
            this.ReadFlashButton.Click += new System.EventHandler(this.ReadFlashButton_Click);
            // 
            // FlashFileButton
            // 
            this.FlashFileButton.Location = new System.Drawing.Point(267, 15);
            this.FlashFileButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.FlashFileButton.Name = "FlashFileButton";
            this.FlashFileButton.Size = new System.Drawing.Size(30, 22);
            this.FlashFileButton.TabIndex = 1;
            this.FlashFileButton.Text = "...";
            this.FlashFileButton.UseVisualStyleBackColor = true;
            this.FlashFileButton.Click += new System.EventHandler(this.FlashFileButton_Click);
            // 
            // FlashFileTextBox
            // 
            this.FlashFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.FlashFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.FlashFileTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FlashFileTextBox.Location = new System.Drawing.Point(4, 18);
            this.FlashFileTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.FlashFileTextBox.Name = "FlashFileTextBox";
            this.FlashFileTextBox.Size = new System.Drawing.Size(254, 19);
            this.FlashFileTextBox.TabIndex = 0;
            this.toolTip1.SetToolTip(this.FlashFileTextBox, "No File");
            this.FlashFileTextBox.TextChanged += new System.EventHandler(this.SetFilename_Changed);
            // 
            // CMDpromptButton
            // 
            this.CMDpromptButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.CMDpromptButton.Location = new System.Drawing.Point(318, 209);
            this.CMDpromptButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.CMDpromptButton.Name = "CMDpromptButton";
            this.CMDpromptButton.Size = new System.Drawing.Size(84, 23);
            this.CMDpromptButton.TabIndex = 5;
            this.CMDpromptButton.Text = "CMDprompt";
            this.CMDpromptButton.UseVisualStyleBackColor = true;
            this.CMDpromptButton.Click += new System.EventHandler(this.CMDpromptButton_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.EEPROMdumpButtom);
            this.groupBox6.Controls.Add(this.VerifyEEPROMBottom);
            this.groupBox6.Controls.Add(this.WriteEEPROMButton);
            this.groupBox6.Controls.Add(this.ReadEEPROMButton);
            this.groupBox6.Controls.Add(this.EEPROMFileButton);
            this.groupBox6.Controls.Add(this.EEPROMFileTextBox);
            this.groupBox6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox6.Location = new System.Drawing.Point(2, 278);
            this.groupBox6.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox6.Size = new System.Drawing.Size(309, 75);
            this.groupBox6.TabIndex = 4;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "EEPROM";
            // 
            // EEPROMdumpButtom
            // 
            this.EEPROMdumpButtom.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EEPROMdumpButtom.Location = new System.Drawing.Point(157, 42);
            this.EEPROMdumpButtom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.EEPROMdumpButtom.Name = "EEPROMdumpButtom";
            this.EEPROMdumpButtom.Size = new System.Drawing.Size(65, 23);
            this.EEPROMdumpButtom.TabIndex = 4;
            this.EEPROMdumpButtom.Text = "Dump";
            this.EEPROMdumpButtom.UseVisualStyleBackColor = true;
            this.EEPROMdumpButtom.Click += new System.EventHandler(this.EEPROMdumpButtom_Click);
            // 
            // VerifyEEPROMBottom
            // 
            this.VerifyEEPROMBottom.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VerifyEEPROMBottom.Location = new System.Drawing.Point(82, 42);
            this.VerifyEEPROMBottom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.VerifyEEPROMBottom.Name = "VerifyEEPROMBottom";
            this.VerifyEEPROMBottom.Size = new System.Drawing.Size(65, 23);
            this.VerifyEEPROMBottom.TabIndex = 3;
            this.VerifyEEPROMBottom.Text = "Verify";
            this.VerifyEEPROMBottom.UseVisualStyleBackColor = true;
            this.VerifyEEPROMBottom.Click += new System.EventHandler(this.VerifyEEPROMBottom_Click);
            // 
            // WriteEEPROMButton
            // 
            this.WriteEEPROMButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("WriteEEPROMButton.BackgroundImage")));
            this.WriteEEPROMButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.WriteEEPROMButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WriteEEPROMButton.Location = new System.Drawing.Point(7, 42);
            this.WriteEEPROMButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.WriteEEPROMButton.Name = "WriteEEPROMButton";
            this.WriteEEPROMButton.Size = new System.Drawing.Size(65, 23);
            this.WriteEEPROMButton.TabIndex = 2;
            this.WriteEEPROMButton.Text = "Write";
            this.WriteEEPROMButton.UseVisualStyleBackColor = true;
            this.WriteEEPROMButton.Click += new System.EventHandler(this.WriteEEPROMButton_Click);
            // 
            // ReadEEPROMButton
            // 
            this.ReadEEPROMButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReadEEPROMButton.Location = new System.Drawing.Point(232, 43);
            this.ReadEEPROMButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ReadEEPROMButton.Name = "ReadEEPROMButton";
            this.ReadEEPROMButton.Size = new System.Drawing.Size(65, 23);
            this.ReadEEPROMButton.TabIndex = 5;
            this.ReadEEPROMButton.Text = "Save";
            this.ReadEEPROMButton.UseVisualStyleBackColor = true;
            this.ReadEEPROMButton.Click += new System.EventHandler(this.ReadEEPROMButton_Click);
            // 
            // EEPROMFileButton
            // 
            this.EEPROMFileButton.Location = new System.Drawing.Point(267, 13);
            this.EEPROMFileButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.EEPROMFileButton.Name = "EEPROMFileButton";
            this.EEPROMFileButton.Size = new System.Drawing.Size(30, 22);
            this.EEPROMFileButton.TabIndex = 1;
            this.EEPROMFileButton.Text = "...";
            this.EEPROMFileButton.UseVisualStyleBackColor = true;
            this.EEPROMFileButton.Click += new System.EventHandler(this.EEPROMFileButton_Click);
            // 
            // EEPROMFileTextBox
            // 
            this.EEPROMFileTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.EEPROMFileTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.EEPROMFileTextBox.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EEPROMFileTextBox.Location = new System.Drawing.Point(4, 16);
            this.EEPROMFileTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.EEPROMFileTextBox.Name = "EEPROMFileTextBox";
            this.EEPROMFileTextBox.Size = new System.Drawing.Size(254, 19);
            this.EEPROMFileTextBox.TabIndex = 0;
            this.toolTip1.SetToolTip(this.EEPROMFileTextBox, "No File");
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.CommandLineOptionTextBox);
            this.groupBox9.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox9.Location = new System.Drawing.Point(266, 360);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(196, 47);
            this.groupBox9.TabIndex = 15;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Command line Options";
            // 
            // CommandLineOptionTextBox
            // 
            this.CommandLineOptionTextBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CommandLineOptionTextBox.Location = new System.Drawing.Point(6, 18);
            this.CommandLineOptionTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.CommandLineOptionTextBox.Name = "CommandLineOptionTextBox";
            this.CommandLineOptionTextBox.Size = new System.Drawing.Size(182, 21);
            this.CommandLineOptionTextBox.TabIndex = 0;
            this.CommandLineOptionTextBox.TextChanged += new System.EventHandler(this.CommandLineOption_Changed);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.WriteLockBitButton);
            this.groupBox7.Controls.Add(this.LockBitTextBox);
            this.groupBox7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox7.Location = new System.Drawing.Point(318, 308);
            this.groupBox7.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox7.Size = new System.Drawing.Size(93, 45);
            this.groupBox7.TabIndex = 11;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Lock Bit";
            // 
            // WriteLockBitButton
            // 
            this.WriteLockBitButton.Location = new System.Drawing.Point(40, 17);
            this.WriteLockBitButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.WriteLockBitButton.Name = "WriteLockBitButton";
            this.WriteLockBitButton.Size = new System.Drawing.Size(48, 22);
            this.WriteLockBitButton.TabIndex = 1;
            this.WriteLockBitButton.Text = "Write";
            this.WriteLockBitButton.UseVisualStyleBackColor = true;
            this.WriteLockBitButton.Click += new System.EventHandler(this.WriteLockBitButton_Click);
            // 
            // LockBitTextBox
            // 
            this.LockBitTextBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LockBitTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.LockBitTextBox.Location = new System.Drawing.Point(6, 17);
            this.LockBitTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.LockBitTextBox.MaxLength = 2;
            this.LockBitTextBox.Name = "LockBitTextBox";
            this.LockBitTextBox.Size = new System.Drawing.Size(24, 21);
            this.LockBitTextBox.TabIndex = 0;
            // 
            // ProgressBar
            // 
            this.ProgressBar.Location = new System.Drawing.Point(9, 176);
            this.ProgressBar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(540, 10);
            this.ProgressBar.TabIndex = 0;
            this.ProgressBar.Click += new System.EventHandler(this.ProgressBar_Click);
            // 
            // ChipEraseButton
            // 
            this.ChipEraseButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChipEraseButton.Location = new System.Drawing.Point(471, 311);
            this.ChipEraseButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ChipEraseButton.Name = "ChipEraseButton";
            this.ChipEraseButton.Size = new System.Drawing.Size(74, 23);
            this.ChipEraseButton.TabIndex = 12;
            this.ChipEraseButton.Text = "ChipErase";
            this.ChipEraseButton.UseVisualStyleBackColor = true;
            this.ChipEraseButton.Click += new System.EventHandler(this.ChipEraseButton_Click);
            // 
            // OpenFileDialog
            // 
            this.OpenFileDialog.FileName = "openFileDialog1";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.PortComboBox);
            this.groupBox8.Location = new System.Drawing.Point(452, 414);
            this.groupBox8.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox8.Size = new System.Drawing.Size(96, 47);
            this.groupBox8.TabIndex = 18;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Port (-P)";
            // 
            // PortComboBox
            // 
            this.PortComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.PortComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.PortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PortComboBox.Font = new System.Drawing.Font("Courier New", 9F);
            this.PortComboBox.FormattingEnabled = true;
            this.PortComboBox.Location = new System.Drawing.Point(9, 18);
            this.PortComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.PortComboBox.MaxDropDownItems = 12;
            this.PortComboBox.Name = "PortComboBox";
            this.PortComboBox.Size = new System.Drawing.Size(80, 23);
            this.PortComboBox.TabIndex = 0;
            // 
            // DebugBox
            // 
            this.DebugBox.AutoSize = true;
            this.DebugBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DebugBox.Location = new System.Drawing.Point(419, 278);
            this.DebugBox.Name = "DebugBox";
            this.DebugBox.Size = new System.Drawing.Size(70, 19);
            this.DebugBox.TabIndex = 9;
            this.DebugBox.Text = "verbose";
            this.DebugBox.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox10.Controls.Add(this.DebugPortComboBox);
            this.groupBox10.Controls.Add(this.BaudComboBox);
            this.groupBox10.Controls.Add(this.TerminalExec);
            this.groupBox10.Controls.Add(this.ComPortEnable);
            this.groupBox10.Location = new System.Drawing.Point(419, 190);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(130, 77);
            this.groupBox10.TabIndex = 7;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Debugging Tools";
            // 
            // DebugPortComboBox
            // 
            this.DebugPortComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.DebugPortComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.DebugPortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DebugPortComboBox.Font = new System.Drawing.Font("Courier New", 9F);
            this.DebugPortComboBox.FormattingEnabled = true;
            this.DebugPortComboBox.Location = new System.Drawing.Point(6, 47);
            this.DebugPortComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.DebugPortComboBox.MaxDropDownItems = 12;
            this.DebugPortComboBox.Name = "DebugPortComboBox";
            this.DebugPortComboBox.Size = new System.Drawing.Size(66, 23);
            this.DebugPortComboBox.TabIndex = 2;
            this.DebugPortComboBox.SelectionChangeCommitted += new System.EventHandler(this.ProgrammerComboBox_ChangeComitted);
            // 
            // BaudComboBox
            // 
            this.BaudComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.BaudComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.BaudComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BaudComboBox.Font = new System.Drawing.Font("Courier New", 9F);
            this.BaudComboBox.FormattingEnabled = true;
            this.BaudComboBox.Items.AddRange(new object[] {
            "300",
            "600",
            "1200",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200",
            "230400",
            "460800"});
            this.BaudComboBox.Location = new System.Drawing.Point(6, 19);
            this.BaudComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.BaudComboBox.MaxDropDownItems = 12;
            this.BaudComboBox.Name = "BaudComboBox";
            this.BaudComboBox.Size = new System.Drawing.Size(66, 23);
            this.BaudComboBox.TabIndex = 0;
            // 
            // TerminalExec
            // 
            this.TerminalExec.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TerminalExec.Location = new System.Drawing.Point(78, 19);
            this.TerminalExec.Name = "TerminalExec";
            this.TerminalExec.Size = new System.Drawing.Size(46, 23);
            this.TerminalExec.TabIndex = 1;
            this.TerminalExec.Text = "&Term";
            this.TerminalExec.UseVisualStyleBackColor = true;
            this.TerminalExec.Click += new System.EventHandler(this.Terminal_Exec_Click);
            // 
            // ComPortEnable
            // 
            this.ComPortEnable.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComPortEnable.Location = new System.Drawing.Point(78, 48);
            this.ComPortEnable.Name = "ComPortEnable";
            this.ComPortEnable.Size = new System.Drawing.Size(46, 23);
            this.ComPortEnable.TabIndex = 3;
            this.ComPortEnable.Text = "&Run";
            this.ComPortEnable.UseVisualStyleBackColor = true;
            this.ComPortEnable.Click += new System.EventHandler(this.COMPort_Enable_Click);
            // 
            // LogTextBox
            // 
            this.LogTextBox.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.LogTextBox.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LogTextBox.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.LogTextBox.Location = new System.Drawing.Point(6, 52);
            this.LogTextBox.MaxLength = 0;
            this.LogTextBox.Multiline = true;
            this.LogTextBox.Name = "LogTextBox";
            this.LogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LogTextBox.Size = new System.Drawing.Size(542, 122);
            this.LogTextBox.TabIndex = 17;
            this.LogTextBox.TabStop = false;
            this.LogTextBox.WordWrap = false;
            // 
            // ModeCheckBox
            // 
            this.ModeCheckBox.AutoSize = true;
            this.ModeCheckBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ModeCheckBox.Location = new System.Drawing.Point(324, 278);
            this.ModeCheckBox.Name = "ModeCheckBox";
            this.ModeCheckBox.Size = new System.Drawing.Size(58, 19);
            this.ModeCheckBox.TabIndex = 8;
            this.ModeCheckBox.Text = "mode";
            this.ModeCheckBox.UseVisualStyleBackColor = true;
            this.ModeCheckBox.CheckedChanged += new System.EventHandler(this.ModecheckBox_CheckedChanged);
            // 
            // WriteBothButton
            // 
            this.WriteBothButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("WriteBothButton.BackgroundImage")));
            this.WriteBothButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.WriteBothButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WriteBothButton.Location = new System.Drawing.Point(317, 238);
            this.WriteBothButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.WriteBothButton.Name = "WriteBothButton";
            this.WriteBothButton.Size = new System.Drawing.Size(84, 23);
            this.WriteBothButton.TabIndex = 6;
            this.WriteBothButton.Text = " &Write(B)";
            this.WriteBothButton.UseVisualStyleBackColor = true;
            this.WriteBothButton.Click += new System.EventHandler(this.WriteBothButton_Click);
            // 
            // FindHexButton
            // 
            this.FindHexButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FindHexButton.Location = new System.Drawing.Point(495, 275);
            this.FindHexButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.FindHexButton.Name = "FindHexButton";
            this.FindHexButton.Size = new System.Drawing.Size(50, 23);
            this.FindHexButton.TabIndex = 10;
            this.FindHexButton.Text = "&Find";
            this.FindHexButton.UseVisualStyleBackColor = true;
            this.FindHexButton.Click += new System.EventHandler(this.FindHexButton_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 3000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // ConfEditButton
            // 
            this.ConfEditButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.ConfEditButton.Location = new System.Drawing.Point(471, 347);
            this.ConfEditButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ConfEditButton.Name = "ConfEditButton";
            this.ConfEditButton.Size = new System.Drawing.Size(74, 23);
            this.ConfEditButton.TabIndex = 13;
            this.ConfEditButton.Text = "CONF Edit";
            this.ConfEditButton.UseVisualStyleBackColor = true;
            this.ConfEditButton.Click += new System.EventHandler(this.ConfEditButton_Click);
            // 
            // DudeHelpButton
            // 
            this.DudeHelpButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.DudeHelpButton.Location = new System.Drawing.Point(489, 16);
            this.DudeHelpButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.DudeHelpButton.Name = "DudeHelpButton";
            this.DudeHelpButton.Size = new System.Drawing.Size(56, 23);
            this.DudeHelpButton.TabIndex = 2;
            this.DudeHelpButton.Text = "Help";
            this.DudeHelpButton.UseVisualStyleBackColor = true;
            this.DudeHelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // PortUpdateButton
            // 
            this.PortUpdateButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PortUpdateButton.Location = new System.Drawing.Point(471, 383);
            this.PortUpdateButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.PortUpdateButton.Name = "PortUpdateButton";
            this.PortUpdateButton.Size = new System.Drawing.Size(74, 23);
            this.PortUpdateButton.TabIndex = 16;
            this.PortUpdateButton.Text = "&Port upd";
            this.PortUpdateButton.UseVisualStyleBackColor = true;
            this.PortUpdateButton.Click += new System.EventHandler(this.PortComboBoxUpdate_Click);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(554, 465);
            this.Controls.Add(this.PortUpdateButton);
            this.Controls.Add(this.DudeHelpButton);
            this.Controls.Add(this.ConfEditButton);
            this.Controls.Add(this.FindHexButton);
            this.Controls.Add(this.ChipEraseButton);
            this.Controls.Add(this.WriteBothButton);
            this.Controls.Add(this.CMDpromptButton);
            this.Controls.Add(this.ModeCheckBox);
            this.Controls.Add(this.LogTextBox);
            this.Controls.Add(this.DebugBox);
            this.Controls.Add(this.groupBox10);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox ProgrammerComboBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox EFuseTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox LFuseTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox HFuseTextBox;
        private System.Windows.Forms.Button WriteFuseButton;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox DeviceComboBox;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox AvrdudeTextBox;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button CMDpromptButton;
        private System.Windows.Forms.Button ReadFlashButton;
        private System.Windows.Forms.Button FlashFileButton;
        private System.Windows.Forms.TextBox FlashFileTextBox;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button WriteEEPROMButton;
        private System.Windows.Forms.Button ReadEEPROMButton;
        private System.Windows.Forms.Button EEPROMFileButton;
        private System.Windows.Forms.TextBox EEPROMFileTextBox;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Button WriteLockBitButton;
        private System.Windows.Forms.TextBox LockBitTextBox;
        private System.Windows.Forms.ProgressBar ProgressBar;
        private System.Windows.Forms.Button ProgramFlashButton;
        private System.Windows.Forms.Button VerifyFlashButton;
        private System.Windows.Forms.Button ChipEraseButton;
        private System.Windows.Forms.OpenFileDialog OpenFileDialog;
        private System.Windows.Forms.Button AvrdudeButton;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.ComboBox PortComboBox;
        private System.Windows.Forms.CheckBox DebugBox;
        private System.Windows.Forms.SaveFileDialog SaveFileDialog;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.TextBox CommandLineOptionTextBox;
        private System.Windows.Forms.Button VerifyEEPROMBottom;
        private System.Windows.Forms.Button AutoDetectButton;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Button FlashDumpButton;
        private System.Windows.Forms.Button EEPROMdumpButtom;
        private System.Windows.Forms.TextBox LogTextBox;
        private System.Windows.Forms.CheckBox ModeCheckBox;
        private System.Windows.Forms.Button WriteBothButton;
        private System.Windows.Forms.Button FindHexButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button TerminalExec;
        private System.Windows.Forms.Button ComPortEnable;
        private System.Windows.Forms.ComboBox BaudComboBox;
        private System.Windows.Forms.Button ConfEditButton;
        private System.Windows.Forms.Button DudeHelpButton;
        private System.Windows.Forms.ComboBox DebugPortComboBox;
        private System.Windows.Forms.Button PortUpdateButton;
    }
}
