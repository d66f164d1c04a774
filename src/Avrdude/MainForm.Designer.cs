namespace Avrdude
{
	partial class MainForm
	{
		/// <summary>
		/// Builds the controls of the main window.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupDevice = new System.Windows.Forms.GroupBox();
			this.AutoDetectButton = new System.Windows.Forms.Button();
			this.DeviceComboBox = new System.Windows.Forms.ComboBox();
			this.groupFuse = new System.Windows.Forms.GroupBox();
			this.fuse0Label = new System.Windows.Forms.Label();
			this.fuse0Box = new System.Windows.Forms.TextBox();
			this.fuse1Label = new System.Windows.Forms.Label();
			this.fuse1Box = new System.Windows.Forms.TextBox();
			this.fuse2Label = new System.Windows.Forms.Label();
			this.fuse2Box = new System.Windows.Forms.TextBox();
			this.EFuseRaw = new System.Windows.Forms.Label();
			this.fuse4Label = new System.Windows.Forms.Label();
			this.fuse4Box = new System.Windows.Forms.TextBox();
			this.fuse5Label = new System.Windows.Forms.Label();
			this.fuse5Box = new System.Windows.Forms.TextBox();
			this.WriteFuseButton = new System.Windows.Forms.Button();
			this.StatusLine = new System.Windows.Forms.RichTextBox();
			this.LogTextBox = new System.Windows.Forms.TextBox();
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.groupFlash = new System.Windows.Forms.GroupBox();
			this.FlashFileComboBox = new System.Windows.Forms.ComboBox();
			this.FlashFileButton = new System.Windows.Forms.Button();
			this.ProgramFlashButton = new System.Windows.Forms.Button();
			this.VerifyFlashButton = new System.Windows.Forms.Button();
			this.FlashDumpButton = new System.Windows.Forms.Button();
			this.ReadFlashButton = new System.Windows.Forms.Button();
			this.groupEEPROM = new System.Windows.Forms.GroupBox();
			this.EEPROMFileComboBox = new System.Windows.Forms.ComboBox();
			this.EEPROMFileButton = new System.Windows.Forms.Button();
			this.WriteEEPROMButton = new System.Windows.Forms.Button();
			this.VerifyEEPROMBottom = new System.Windows.Forms.Button();
			this.EEPROMdumpButtom = new System.Windows.Forms.Button();
			this.ReadEEPROMButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.CMDpromptButton = new System.Windows.Forms.Button();
			this.WriteBothButton = new System.Windows.Forms.Button();
			this.BatJobButton = new System.Windows.Forms.Button();
			this.ChipEraseButton = new System.Windows.Forms.Button();
			this.FviewButton = new System.Windows.Forms.Button();
			this.groupTerminal = new System.Windows.Forms.GroupBox();
			this.BaudComboBox = new System.Windows.Forms.ComboBox();
			this.TerminalExec = new System.Windows.Forms.Button();
			this.DebugPortComboBox = new System.Windows.Forms.ComboBox();
			this.ComPortEnable = new System.Windows.Forms.Button();
			this.groupLock = new System.Windows.Forms.GroupBox();
			this.LockBitTextBox = new System.Windows.Forms.TextBox();
			this.WriteLockBitButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.FindHexButton = new System.Windows.Forms.Button();
			this.ReConfButton = new System.Windows.Forms.Button();
			this.VerboseCheck = new System.Windows.Forms.CheckBox();
			this.VerifyEnable = new System.Windows.Forms.CheckBox();
			this.groupMode = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.DefaultMode = new System.Windows.Forms.RadioButton();
			this.TpiMode = new System.Windows.Forms.RadioButton();
			this.XmegaMode = new System.Windows.Forms.RadioButton();
			this.groupAvrdude = new System.Windows.Forms.GroupBox();
			this.AvrdudeComboBox = new System.Windows.Forms.ComboBox();
			this.AvrdudeButton = new System.Windows.Forms.Button();
			this.groupOPtions = new System.Windows.Forms.GroupBox();
			this.CommandLineOptionTextBox = new System.Windows.Forms.TextBox();
			this.ResetEnable = new System.Windows.Forms.CheckBox();
			this.groupProgrammer = new System.Windows.Forms.GroupBox();
			this.ProgrammerComboBox = new System.Windows.Forms.ComboBox();
			this.SelectOptions = new System.Windows.Forms.GroupBox();
			this.MemSelBox = new System.Windows.Forms.ComboBox();
			this.BitClockComboBox = new System.Windows.Forms.ComboBox();
			this.PortComboBox = new System.Windows.Forms.ComboBox();
			this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.MainMenu = new System.Windows.Forms.MenuStrip();
			this.FileMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.OpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DeviceReadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
			this.WriteBothMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.WriteBatchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.WriteFlashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.WriteEepromMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
			this.flashFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.analyzeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dumpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.eEPROMFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.analyzeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.dumpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.oPenFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
			this.ExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.EditMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.undoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.CutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.selectALLMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LogClearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SettingMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.SetAvrdudeEXEMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.AvrdudeConfMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.GUIexeconfigMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.checkExeconfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.SetfuseInfoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ModeMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.verboseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.shrinkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DumpAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.McuMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.defaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tPIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.xmegaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.fuseViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.boardsViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.ListUSBDeviceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CMDPromptMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ReloadPortRefreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.HelpMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.AvrdudeManualMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.GoAtmelWebSiteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.AboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.groupDevice.SuspendLayout();
			this.groupFuse.SuspendLayout();
			this.groupFlash.SuspendLayout();
			this.groupEEPROM.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupTerminal.SuspendLayout();
			this.groupLock.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.groupMode.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.groupAvrdude.SuspendLayout();
			this.groupOPtions.SuspendLayout();
			this.groupProgrammer.SuspendLayout();
			this.SelectOptions.SuspendLayout();
			this.MainMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupDevice
			// 
			this.groupDevice.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupDevice.Controls.Add(this.AutoDetectButton);
			this.groupDevice.Controls.Add(this.DeviceComboBox);
			this.groupDevice.Location = new System.Drawing.Point(2, 27);
			this.groupDevice.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupDevice.Name = "groupDevice";
			this.groupDevice.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupDevice.Size = new System.Drawing.Size(250, 45);
			this.groupDevice.TabIndex = 0;
			this.groupDevice.TabStop = false;
			this.groupDevice.Text = "Device";
			// 
			// AutoDetectButton
			// 
			this.AutoDetectButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AutoDetectButton.Location = new System.Drawing.Point(7, 15);
			this.AutoDetectButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.AutoDetectButton.Name = "AutoDetectButton";
			this.AutoDetectButton.Size = new System.Drawing.Size(51, 23);
			this.AutoDetectButton.TabIndex = 0;
			this.AutoDetectButton.Text = "Re&ad";
			this.AutoDetectButton.UseVisualStyleBackColor = true;
			this.AutoDetectButton.Click += new System.EventHandler(this.AutoDetectButton_Click);
			// 
			// DeviceComboBox
			// 
			this.DeviceComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.DeviceComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.DeviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DeviceComboBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DeviceComboBox.FormattingEnabled = true;
			this.DeviceComboBox.Location = new System.Drawing.Point(64, 15);
			this.DeviceComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.DeviceComboBox.MaxDropDownItems = 12;
			this.DeviceComboBox.Name = "DeviceComboBox";
			this.DeviceComboBox.Size = new System.Drawing.Size(178, 23);
			this.DeviceComboBox.TabIndex = 1;
			this.DeviceComboBox.SelectedIndexChanged += new System.EventHandler(this.DeviceComboBox_SelectedIndexChanged);
			// 
			// groupFuse
			// 
			this.groupFuse.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupFuse.Controls.Add(this.fuse0Label);
			this.groupFuse.Controls.Add(this.fuse0Box);
			this.groupFuse.Controls.Add(this.fuse1Label);
			this.groupFuse.Controls.Add(this.fuse1Box);
			this.groupFuse.Controls.Add(this.fuse2Label);
			this.groupFuse.Controls.Add(this.fuse2Box);
			this.groupFuse.Controls.Add(this.EFuseRaw);
			this.groupFuse.Controls.Add(this.fuse4Label);
			this.groupFuse.Controls.Add(this.fuse4Box);
			this.groupFuse.Controls.Add(this.fuse5Label);
			this.groupFuse.Controls.Add(this.fuse5Box);
			this.groupFuse.Controls.Add(this.WriteFuseButton);
			this.groupFuse.Location = new System.Drawing.Point(257, 27);
			this.groupFuse.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupFuse.Name = "groupFuse";
			this.groupFuse.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupFuse.Size = new System.Drawing.Size(372, 45);
			this.groupFuse.TabIndex = 1;
			this.groupFuse.TabStop = false;
			this.groupFuse.Text = "Fuse (HEX)";
			// 
			// fuse0Label
			// 
			this.fuse0Label.AutoSize = false;
			this.fuse0Label.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fuse0Label.Location = new System.Drawing.Point(3, 19);
			this.fuse0Label.Name = "fuse0Label";
			this.fuse0Label.Size = new System.Drawing.Size(36, 15);
			this.fuse0Label.TabIndex = 0;
			this.fuse0Label.Text = "Low";
			// 
			// fuse0Box
			// 
			this.fuse0Box.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.fuse0Box.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fuse0Box.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.fuse0Box.Location = new System.Drawing.Point(39, 16);
			this.fuse0Box.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.fuse0Box.MaxLength = 2;
			this.fuse0Box.Name = "fuse0Box";
			this.fuse0Box.Size = new System.Drawing.Size(24, 21);
			this.fuse0Box.TabIndex = 1;
			// 
			// fuse1Label
			// 
			this.fuse1Label.AutoSize = false;
			this.fuse1Label.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fuse1Label.Location = new System.Drawing.Point(65, 19);
			this.fuse1Label.Name = "fuse1Label";
			this.fuse1Label.Size = new System.Drawing.Size(36, 15);
			this.fuse1Label.TabIndex = 2;
			this.fuse1Label.Text = "High";
			// 
			// fuse1Box
			// 
			this.fuse1Box.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.fuse1Box.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fuse1Box.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.fuse1Box.Location = new System.Drawing.Point(101, 16);
			this.fuse1Box.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.fuse1Box.MaxLength = 2;
			this.fuse1Box.Name = "fuse1Box";
			this.fuse1Box.Size = new System.Drawing.Size(24, 21);
			this.fuse1Box.TabIndex = 3;
			// 
			// fuse2Label
			// 
			this.fuse2Label.AutoSize = false;
			this.fuse2Label.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fuse2Label.Location = new System.Drawing.Point(127, 19);
			this.fuse2Label.Name = "fuse2Label";
			this.fuse2Label.Size = new System.Drawing.Size(42, 15);
			this.fuse2Label.TabIndex = 4;
			this.fuse2Label.Text = "Extend";
			// 
			// fuse2Box
			// 
			this.fuse2Box.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.fuse2Box.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fuse2Box.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.fuse2Box.Location = new System.Drawing.Point(169, 16);
			this.fuse2Box.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.fuse2Box.MaxLength = 2;
			this.fuse2Box.Name = "fuse2Box";
			this.fuse2Box.Size = new System.Drawing.Size(24, 21);
			this.fuse2Box.TabIndex = 5;
			// 
			// EFuseRaw
			// 
			this.EFuseRaw.AutoSize = false;
			this.EFuseRaw.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.EFuseRaw.Location = new System.Drawing.Point(194, 19);
			this.EFuseRaw.Name = "EFuseRaw";
			this.EFuseRaw.Size = new System.Drawing.Size(32, 15);
			this.EFuseRaw.TabIndex = 6;
			this.EFuseRaw.Text = "--";
			// 
			// fuse4Label
			// 
			this.fuse4Label.AutoSize = false;
			this.fuse4Label.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fuse4Label.Location = new System.Drawing.Point(228, 19);
			this.fuse4Label.Name = "fuse4Label";
			this.fuse4Label.Size = new System.Drawing.Size(20, 15);
			this.fuse4Label.TabIndex = 7;
			this.fuse4Label.Text = "f4";
			// 
			// fuse4Box
			// 
			this.fuse4Box.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.fuse4Box.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fuse4Box.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.fuse4Box.Location = new System.Drawing.Point(248, 16);
			this.fuse4Box.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.fuse4Box.MaxLength = 2;
			this.fuse4Box.Name = "fuse4Box";
			this.fuse4Box.Size = new System.Drawing.Size(24, 21);
			this.fuse4Box.TabIndex = 8;
			// 
			// fuse5Label
			// 
			this.fuse5Label.AutoSize = false;
			this.fuse5Label.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fuse5Label.Location = new System.Drawing.Point(274, 19);
			this.fuse5Label.Name = "fuse5Label";
			this.fuse5Label.Size = new System.Drawing.Size(20, 15);
			this.fuse5Label.TabIndex = 9;
			this.fuse5Label.Text = "f5";
			// 
			// fuse5Box
			// 
			this.fuse5Box.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.fuse5Box.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fuse5Box.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.fuse5Box.Location = new System.Drawing.Point(294, 16);
			this.fuse5Box.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.fuse5Box.MaxLength = 2;
			this.fuse5Box.Name = "fuse5Box";
			this.fuse5Box.Size = new System.Drawing.Size(24, 21);
			this.fuse5Box.TabIndex = 10;
			// 
			// WriteFuseButton
			// 
			this.WriteFuseButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.WriteFuseButton.Location = new System.Drawing.Point(322, 15);
			this.WriteFuseButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.WriteFuseButton.Name = "WriteFuseButton";
			this.WriteFuseButton.Size = new System.Drawing.Size(46, 23);
			this.WriteFuseButton.TabIndex = 11;
			this.WriteFuseButton.Text = "Write";
			this.WriteFuseButton.UseVisualStyleBackColor = true;
			this.WriteFuseButton.Click += new System.EventHandler(this.WriteFuseButton_Click);
			// 
			// StatusLine
			// 
			this.StatusLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.StatusLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.StatusLine.DetectUrls = false;
			this.StatusLine.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.StatusLine.Location = new System.Drawing.Point(6, 76);
			this.StatusLine.Multiline = false;
			this.StatusLine.Name = "StatusLine";
			this.StatusLine.ReadOnly = true;
			this.StatusLine.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.StatusLine.Size = new System.Drawing.Size(622, 22);
			this.StatusLine.TabIndex = 2;
			this.StatusLine.TabStop = false;
			this.StatusLine.Enter += new System.EventHandler(this.StatusLine_Enter);
			// 
			// LogTextBox
			// 
			this.LogTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.LogTextBox.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.LogTextBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LogTextBox.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.LogTextBox.Location = new System.Drawing.Point(6, 102);
			this.LogTextBox.MaxLength = 0;
			this.LogTextBox.Multiline = true;
			this.LogTextBox.Name = "LogTextBox";
			this.LogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.LogTextBox.Size = new System.Drawing.Size(622, 186);
			this.LogTextBox.TabIndex = 3;
			this.LogTextBox.TabStop = false;
			this.LogTextBox.WordWrap = false;
			// 
			// ProgressBar
			// 
			this.ProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.ProgressBar.Location = new System.Drawing.Point(6, 292);
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(622, 10);
			this.ProgressBar.TabIndex = 4;
			// 
			// groupFlash
			// 
			this.groupFlash.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupFlash.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupFlash.Controls.Add(this.FlashFileComboBox);
			this.groupFlash.Controls.Add(this.FlashFileButton);
			this.groupFlash.Controls.Add(this.ProgramFlashButton);
			this.groupFlash.Controls.Add(this.VerifyFlashButton);
			this.groupFlash.Controls.Add(this.FlashDumpButton);
			this.groupFlash.Controls.Add(this.ReadFlashButton);
			this.groupFlash.Location = new System.Drawing.Point(2, 306);
			this.groupFlash.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupFlash.Name = "groupFlash";
			this.groupFlash.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupFlash.Size = new System.Drawing.Size(309, 79);
			this.groupFlash.TabIndex = 5;
			this.groupFlash.TabStop = false;
			this.groupFlash.Text = "flash";
			// 
			// FlashFileComboBox
			// 
			this.FlashFileComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.FlashFileComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.FlashFileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.FlashFileComboBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FlashFileComboBox.FormattingEnabled = true;
			this.FlashFileComboBox.Location = new System.Drawing.Point(4, 18);
			this.FlashFileComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.FlashFileComboBox.MaxDropDownItems = 12;
			this.FlashFileComboBox.Name = "FlashFileComboBox";
			this.FlashFileComboBox.Size = new System.Drawing.Size(258, 23);
			this.FlashFileComboBox.TabIndex = 0;
			this.FlashFileComboBox.SelectionChangeCommitted += new System.EventHandler(this.Flash_Changed);
			// 
			// FlashFileButton
			// 
			this.FlashFileButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FlashFileButton.Location = new System.Drawing.Point(267, 17);
			this.FlashFileButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.FlashFileButton.Name = "FlashFileButton";
			this.FlashFileButton.Size = new System.Drawing.Size(30, 22);
			this.FlashFileButton.TabIndex = 1;
			this.FlashFileButton.Text = "...";
			this.FlashFileButton.UseVisualStyleBackColor = true;
			this.FlashFileButton.Click += new System.EventHandler(this.FlashFileButton_Click);
			// 
			// ProgramFlashButton
			// 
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
			this.VerifyFlashButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.VerifyFlashButton.Location = new System.Drawing.Point(82, 48);
			this.VerifyFlashButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.VerifyFlashButton.Name = "VerifyFlashButton";
			this.VerifyFlashButton.Size = new System.Drawing.Size(65, 23);
			this.VerifyFlashButton.TabIndex = 3;
			this.VerifyFlashButton.Text = "Verify";
			this.VerifyFlashButton.UseVisualStyleBackColor = true;
			this.VerifyFlashButton.Click += new System.EventHandler(this.VerifyFlashButton_Click);
			// 
			// FlashDumpButton
			// 
			this.FlashDumpButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FlashDumpButton.Location = new System.Drawing.Point(157, 48);
			this.FlashDumpButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.FlashDumpButton.Name = "FlashDumpButton";
			this.FlashDumpButton.Size = new System.Drawing.Size(65, 23);
			this.FlashDumpButton.TabIndex = 4;
			this.FlashDumpButton.Text = "Dump";
			this.FlashDumpButton.UseVisualStyleBackColor = true;
			this.FlashDumpButton.Click += new System.EventHandler(this.FlashDumpButton_Click);
			// 
			// ReadFlashButton
			// 
			this.ReadFlashButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ReadFlashButton.Location = new System.Drawing.Point(232, 48);
			this.ReadFlashButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.ReadFlashButton.Name = "ReadFlashButton";
			this.ReadFlashButton.Size = new System.Drawing.Size(65, 23);
			this.ReadFlashButton.TabIndex = 5;
			this.ReadFlashButton.Text = "Save";
			this.ReadFlashButton.UseVisualStyleBackColor = true;
			this.ReadFlashButton.Click += new System.EventHandler(this.ReadFlashButton_Click);
			// 
			// groupEEPROM
			// 
			this.groupEEPROM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupEEPROM.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupEEPROM.Controls.Add(this.EEPROMFileComboBox);
			this.groupEEPROM.Controls.Add(this.EEPROMFileButton);
			this.groupEEPROM.Controls.Add(this.WriteEEPROMButton);
			this.groupEEPROM.Controls.Add(this.VerifyEEPROMBottom);
			this.groupEEPROM.Controls.Add(this.EEPROMdumpButtom);
			this.groupEEPROM.Controls.Add(this.ReadEEPROMButton);
			this.groupEEPROM.Location = new System.Drawing.Point(2, 388);
			this.groupEEPROM.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupEEPROM.Name = "groupEEPROM";
			this.groupEEPROM.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupEEPROM.Size = new System.Drawing.Size(309, 75);
			this.groupEEPROM.TabIndex = 6;
			this.groupEEPROM.TabStop = false;
			this.groupEEPROM.Text = "EEPROM";
			// 
			// EEPROMFileComboBox
			// 
			this.EEPROMFileComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.EEPROMFileComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.EEPROMFileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.EEPROMFileComboBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.EEPROMFileComboBox.FormattingEnabled = true;
			this.EEPROMFileComboBox.Location = new System.Drawing.Point(4, 16);
			this.EEPROMFileComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.EEPROMFileComboBox.MaxDropDownItems = 12;
			this.EEPROMFileComboBox.Name = "EEPROMFileComboBox";
			this.EEPROMFileComboBox.Size = new System.Drawing.Size(258, 23);
			this.EEPROMFileComboBox.TabIndex = 0;
			this.EEPROMFileComboBox.SelectionChangeCommitted += new System.EventHandler(this.EEPROM_Changed);
			// 
			// EEPROMFileButton
			// 
			this.EEPROMFileButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.EEPROMFileButton.Location = new System.Drawing.Point(267, 15);
			this.EEPROMFileButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.EEPROMFileButton.Name = "EEPROMFileButton";
			this.EEPROMFileButton.Size = new System.Drawing.Size(30, 22);
			this.EEPROMFileButton.TabIndex = 1;
			this.EEPROMFileButton.Text = "...";
			this.EEPROMFileButton.UseVisualStyleBackColor = true;
			this.EEPROMFileButton.Click += new System.EventHandler(this.EEPROMFileButton_Click);
			// 
			// WriteEEPROMButton
			// 
			this.WriteEEPROMButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.WriteEEPROMButton.Location = new System.Drawing.Point(7, 44);
			this.WriteEEPROMButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.WriteEEPROMButton.Name = "WriteEEPROMButton";
			this.WriteEEPROMButton.Size = new System.Drawing.Size(65, 23);
			this.WriteEEPROMButton.TabIndex = 2;
			this.WriteEEPROMButton.Text = "Write";
			this.WriteEEPROMButton.UseVisualStyleBackColor = true;
			this.WriteEEPROMButton.Click += new System.EventHandler(this.WriteEEPROMButton_Click);
			// 
			// VerifyEEPROMBottom
			// 
			this.VerifyEEPROMBottom.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.VerifyEEPROMBottom.Location = new System.Drawing.Point(82, 44);
			this.VerifyEEPROMBottom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.VerifyEEPROMBottom.Name = "VerifyEEPROMBottom";
			this.VerifyEEPROMBottom.Size = new System.Drawing.Size(65, 23);
			this.VerifyEEPROMBottom.TabIndex = 3;
			this.VerifyEEPROMBottom.Text = "Verify";
			this.VerifyEEPROMBottom.UseVisualStyleBackColor = true;
			this.VerifyEEPROMBottom.Click += new System.EventHandler(this.VerifyEEPROMBottom_Click);
			// 
			// EEPROMdumpButtom
			// 
			this.EEPROMdumpButtom.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.EEPROMdumpButtom.Location = new System.Drawing.Point(157, 44);
			this.EEPROMdumpButtom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.EEPROMdumpButtom.Name = "EEPROMdumpButtom";
			this.EEPROMdumpButtom.Size = new System.Drawing.Size(65, 23);
			this.EEPROMdumpButtom.TabIndex = 4;
			this.EEPROMdumpButtom.Text = "Dump";
			this.EEPROMdumpButtom.UseVisualStyleBackColor = true;
			this.EEPROMdumpButtom.Click += new System.EventHandler(this.EEPROMdumpButtom_Click);
			// 
			// ReadEEPROMButton
			// 
			this.ReadEEPROMButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ReadEEPROMButton.Location = new System.Drawing.Point(232, 44);
			this.ReadEEPROMButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.ReadEEPROMButton.Name = "ReadEEPROMButton";
			this.ReadEEPROMButton.Size = new System.Drawing.Size(65, 23);
			this.ReadEEPROMButton.TabIndex = 5;
			this.ReadEEPROMButton.Text = "Save";
			this.ReadEEPROMButton.UseVisualStyleBackColor = true;
			this.ReadEEPROMButton.Click += new System.EventHandler(this.ReadEEPROMButton_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100.0F));
			this.tableLayoutPanel1.Controls.Add(this.CMDpromptButton, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.WriteBothButton, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.BatJobButton, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.ChipEraseButton, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.FviewButton, 0, 4);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(316, 306);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 5;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20.0F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20.0F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20.0F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20.0F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20.0F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(96, 150);
			this.tableLayoutPanel1.TabIndex = 7;
			// 
			// CMDpromptButton
			// 
			this.CMDpromptButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CMDpromptButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.CMDpromptButton.Name = "CMDpromptButton";
			this.CMDpromptButton.Size = new System.Drawing.Size(88, 24);
			this.CMDpromptButton.TabIndex = 0;
			this.CMDpromptButton.Text = "CMDprompt";
			this.CMDpromptButton.UseVisualStyleBackColor = true;
			this.CMDpromptButton.Click += new System.EventHandler(this.CMDpromptButton_Click);
			// 
			// WriteBothButton
			// 
			this.WriteBothButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.WriteBothButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.WriteBothButton.Name = "WriteBothButton";
			this.WriteBothButton.Size = new System.Drawing.Size(88, 24);
			this.WriteBothButton.TabIndex = 1;
			this.WriteBothButton.Text = "&Write(B)";
			this.WriteBothButton.UseVisualStyleBackColor = true;
			this.WriteBothButton.Click += new System.EventHandler(this.WriteBothButton_Click);
			// 
			// BatJobButton
			// 
			this.BatJobButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BatJobButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.BatJobButton.Name = "BatJobButton";
			this.BatJobButton.Size = new System.Drawing.Size(88, 24);
			this.BatJobButton.TabIndex = 2;
			this.BatJobButton.Text = "BatJob";
			this.BatJobButton.UseVisualStyleBackColor = true;
			this.BatJobButton.Click += new System.EventHandler(this.BatJobButton_Click);
			// 
			// ChipEraseButton
			// 
			this.ChipEraseButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ChipEraseButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.ChipEraseButton.Name = "ChipEraseButton";
			this.ChipEraseButton.Size = new System.Drawing.Size(88, 24);
			this.ChipEraseButton.TabIndex = 3;
			this.ChipEraseButton.Text = "ChipErase";
			this.ChipEraseButton.UseVisualStyleBackColor = true;
			this.ChipEraseButton.Click += new System.EventHandler(this.ChipEraseButton_Click);
			// 
			// FviewButton
			// 
			this.FviewButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FviewButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.FviewButton.Name = "FviewButton";
			this.FviewButton.Size = new System.Drawing.Size(88, 24);
			this.FviewButton.TabIndex = 4;
			this.FviewButton.Text = "Fview";
			this.FviewButton.UseVisualStyleBackColor = true;
			this.FviewButton.Click += new System.EventHandler(this.FviewButton_Click);
			// 
			// groupTerminal
			// 
			this.groupTerminal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupTerminal.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupTerminal.Controls.Add(this.BaudComboBox);
			this.groupTerminal.Controls.Add(this.TerminalExec);
			this.groupTerminal.Controls.Add(this.DebugPortComboBox);
			this.groupTerminal.Controls.Add(this.ComPortEnable);
			this.groupTerminal.Location = new System.Drawing.Point(416, 306);
			this.groupTerminal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupTerminal.Name = "groupTerminal";
			this.groupTerminal.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupTerminal.Size = new System.Drawing.Size(130, 77);
			this.groupTerminal.TabIndex = 8;
			this.groupTerminal.TabStop = false;
			this.groupTerminal.Text = "Debugging Tools";
			// 
			// BaudComboBox
			// 
			this.BaudComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.BaudComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.BaudComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.BaudComboBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BaudComboBox.FormattingEnabled = true;
			this.BaudComboBox.Items.AddRange(new object[] {
			"300",
			"600",
			"1200",
			"2400",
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
			this.TerminalExec.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.TerminalExec.Name = "TerminalExec";
			this.TerminalExec.Size = new System.Drawing.Size(46, 23);
			this.TerminalExec.TabIndex = 1;
			this.TerminalExec.Text = "&Term";
			this.TerminalExec.UseVisualStyleBackColor = true;
			this.TerminalExec.Click += new System.EventHandler(this.TerminalExec_Click);
			// 
			// DebugPortComboBox
			// 
			this.DebugPortComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.DebugPortComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.DebugPortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DebugPortComboBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DebugPortComboBox.FormattingEnabled = true;
			this.DebugPortComboBox.Location = new System.Drawing.Point(6, 47);
			this.DebugPortComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.DebugPortComboBox.MaxDropDownItems = 12;
			this.DebugPortComboBox.Name = "DebugPortComboBox";
			this.DebugPortComboBox.Size = new System.Drawing.Size(66, 23);
			this.DebugPortComboBox.TabIndex = 2;
			// 
			// ComPortEnable
			// 
			this.ComPortEnable.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ComPortEnable.Location = new System.Drawing.Point(78, 48);
			this.ComPortEnable.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.ComPortEnable.Name = "ComPortEnable";
			this.ComPortEnable.Size = new System.Drawing.Size(46, 23);
			this.ComPortEnable.TabIndex = 3;
			this.ComPortEnable.Text = "&Run";
			this.ComPortEnable.UseVisualStyleBackColor = true;
			this.ComPortEnable.Click += new System.EventHandler(this.COMPort_Enable_Click);
			// 
			// groupLock
			// 
			this.groupLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupLock.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupLock.Controls.Add(this.LockBitTextBox);
			this.groupLock.Controls.Add(this.WriteLockBitButton);
			this.groupLock.Location = new System.Drawing.Point(416, 388);
			this.groupLock.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupLock.Name = "groupLock";
			this.groupLock.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupLock.Size = new System.Drawing.Size(130, 45);
			this.groupLock.TabIndex = 9;
			this.groupLock.TabStop = false;
			this.groupLock.Text = "Lock Bit";
			// 
			// LockBitTextBox
			// 
			this.LockBitTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.LockBitTextBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LockBitTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.LockBitTextBox.Location = new System.Drawing.Point(6, 17);
			this.LockBitTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.LockBitTextBox.MaxLength = 2;
			this.LockBitTextBox.Name = "LockBitTextBox";
			this.LockBitTextBox.Size = new System.Drawing.Size(24, 21);
			this.LockBitTextBox.TabIndex = 0;
			// 
			// WriteLockBitButton
			// 
			this.WriteLockBitButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.WriteLockBitButton.Location = new System.Drawing.Point(40, 16);
			this.WriteLockBitButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.WriteLockBitButton.Name = "WriteLockBitButton";
			this.WriteLockBitButton.Size = new System.Drawing.Size(48, 22);
			this.WriteLockBitButton.TabIndex = 1;
			this.WriteLockBitButton.Text = "Write";
			this.WriteLockBitButton.UseVisualStyleBackColor = true;
			this.WriteLockBitButton.Click += new System.EventHandler(this.WriteLockBitButton_Click);
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100.0F));
			this.tableLayoutPanel2.Controls.Add(this.FindHexButton, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.ReConfButton, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.VerboseCheck, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.VerifyEnable, 0, 3);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(552, 306);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 4;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25.0F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25.0F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25.0F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25.0F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(78, 124);
			this.tableLayoutPanel2.TabIndex = 10;
			// 
			// FindHexButton
			// 
			this.FindHexButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FindHexButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.FindHexButton.Name = "FindHexButton";
			this.FindHexButton.Size = new System.Drawing.Size(70, 24);
			this.FindHexButton.TabIndex = 0;
			this.FindHexButton.Text = "&Find";
			this.FindHexButton.UseVisualStyleBackColor = true;
			this.FindHexButton.Click += new System.EventHandler(this.FindHexButton_Click);
			// 
			// ReConfButton
			// 
			this.ReConfButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ReConfButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.ReConfButton.Name = "ReConfButton";
			this.ReConfButton.Size = new System.Drawing.Size(70, 24);
			this.ReConfButton.TabIndex = 1;
			this.ReConfButton.Text = "ReConf";
			this.ReConfButton.UseVisualStyleBackColor = true;
			this.ReConfButton.Click += new System.EventHandler(this.ReConf_PortUpdate_Click);
			// 
			// VerboseCheck
			// 
			this.VerboseCheck.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.VerboseCheck.Name = "VerboseCheck";
			this.VerboseCheck.Size = new System.Drawing.Size(70, 22);
			this.VerboseCheck.TabIndex = 2;
			this.VerboseCheck.Text = "verbose";
			this.VerboseCheck.UseVisualStyleBackColor = true;
			this.VerboseCheck.CheckedChanged += new System.EventHandler(this.VerboseBox_CheckedChanged);
			// 
			// VerifyEnable
			// 
			this.VerifyEnable.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.VerifyEnable.Name = "VerifyEnable";
			this.VerifyEnable.Size = new System.Drawing.Size(70, 22);
			this.VerifyEnable.TabIndex = 3;
			this.VerifyEnable.Text = "verify";
			this.VerifyEnable.UseVisualStyleBackColor = true;
			// 
			// groupMode
			// 
			this.groupMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupMode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupMode.Controls.Add(this.tableLayoutPanel3);
			this.groupMode.Location = new System.Drawing.Point(416, 436);
			this.groupMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupMode.Name = "groupMode";
			this.groupMode.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupMode.Size = new System.Drawing.Size(214, 45);
			this.groupMode.TabIndex = 11;
			this.groupMode.TabStop = false;
			this.groupMode.Text = "MCU mode";
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 3;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
			this.tableLayoutPanel3.Controls.Add(this.DefaultMode, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.TpiMode, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.XmegaMode, 2, 0);
			this.tableLayoutPanel3.Location = new System.Drawing.Point(4, 16);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 1;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100.0F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(206, 26);
			this.tableLayoutPanel3.TabIndex = 0;
			// 
			// DefaultMode
			// 
			this.DefaultMode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DefaultMode.Name = "DefaultMode";
			this.DefaultMode.Size = new System.Drawing.Size(64, 20);
			this.DefaultMode.TabIndex = 0;
			this.DefaultMode.Text = "Default";
			this.DefaultMode.UseVisualStyleBackColor = true;
			this.DefaultMode.CheckedChanged += new System.EventHandler(this.DefaultMode_CheckedChanged);
			// 
			// TpiMode
			// 
			this.TpiMode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TpiMode.Name = "TpiMode";
			this.TpiMode.Size = new System.Drawing.Size(64, 20);
			this.TpiMode.TabIndex = 1;
			this.TpiMode.Text = "TPI";
			this.TpiMode.UseVisualStyleBackColor = true;
			this.TpiMode.CheckedChanged += new System.EventHandler(this.TpiMode_CheckedChanged);
			// 
			// XmegaMode
			// 
			this.XmegaMode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.XmegaMode.Name = "XmegaMode";
			this.XmegaMode.Size = new System.Drawing.Size(64, 20);
			this.XmegaMode.TabIndex = 2;
			this.XmegaMode.Text = "Xmega";
			this.XmegaMode.UseVisualStyleBackColor = true;
			this.XmegaMode.CheckedChanged += new System.EventHandler(this.XmegaMode_CheckedChanged);
			// 
			// groupAvrdude
			// 
			this.groupAvrdude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupAvrdude.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupAvrdude.Controls.Add(this.AvrdudeComboBox);
			this.groupAvrdude.Controls.Add(this.AvrdudeButton);
			this.groupAvrdude.Location = new System.Drawing.Point(2, 466);
			this.groupAvrdude.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupAvrdude.Name = "groupAvrdude";
			this.groupAvrdude.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupAvrdude.Size = new System.Drawing.Size(309, 47);
			this.groupAvrdude.TabIndex = 12;
			this.groupAvrdude.TabStop = false;
			this.groupAvrdude.Text = "avrdude (exe File)";
			// 
			// AvrdudeComboBox
			// 
			this.AvrdudeComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.AvrdudeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.AvrdudeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.AvrdudeComboBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AvrdudeComboBox.FormattingEnabled = true;
			this.AvrdudeComboBox.Location = new System.Drawing.Point(6, 18);
			this.AvrdudeComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.AvrdudeComboBox.MaxDropDownItems = 12;
			this.AvrdudeComboBox.Name = "AvrdudeComboBox";
			this.AvrdudeComboBox.Size = new System.Drawing.Size(258, 23);
			this.AvrdudeComboBox.TabIndex = 0;
			this.AvrdudeComboBox.SelectionChangeCommitted += new System.EventHandler(this.ExeName_Changed);
			// 
			// AvrdudeButton
			// 
			this.AvrdudeButton.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AvrdudeButton.Location = new System.Drawing.Point(267, 17);
			this.AvrdudeButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.AvrdudeButton.Name = "AvrdudeButton";
			this.AvrdudeButton.Size = new System.Drawing.Size(30, 22);
			this.AvrdudeButton.TabIndex = 1;
			this.AvrdudeButton.Text = "...";
			this.AvrdudeButton.UseVisualStyleBackColor = true;
			this.AvrdudeButton.Click += new System.EventHandler(this.AvrdudeButton_Click);
			// 
			// groupOPtions
			// 
			this.groupOPtions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupOPtions.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupOPtions.Controls.Add(this.CommandLineOptionTextBox);
			this.groupOPtions.Controls.Add(this.ResetEnable);
			this.groupOPtions.Location = new System.Drawing.Point(316, 484);
			this.groupOPtions.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupOPtions.Name = "groupOPtions";
			this.groupOPtions.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupOPtions.Size = new System.Drawing.Size(314, 47);
			this.groupOPtions.TabIndex = 13;
			this.groupOPtions.TabStop = false;
			this.groupOPtions.Text = "Command line Options";
			// 
			// CommandLineOptionTextBox
			// 
			this.CommandLineOptionTextBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CommandLineOptionTextBox.Location = new System.Drawing.Point(6, 18);
			this.CommandLineOptionTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.CommandLineOptionTextBox.Name = "CommandLineOptionTextBox";
			this.CommandLineOptionTextBox.Size = new System.Drawing.Size(232, 21);
			this.CommandLineOptionTextBox.TabIndex = 0;
			this.CommandLineOptionTextBox.TextChanged += new System.EventHandler(this.CommandLineOption_Changed);
			// 
			// ResetEnable
			// 
			this.ResetEnable.Checked = true;
			this.ResetEnable.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ResetEnable.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ResetEnable.Location = new System.Drawing.Point(246, 19);
			this.ResetEnable.Name = "ResetEnable";
			this.ResetEnable.Size = new System.Drawing.Size(62, 19);
			this.ResetEnable.TabIndex = 1;
			this.ResetEnable.Text = "Reset";
			this.ResetEnable.UseVisualStyleBackColor = true;
			this.ResetEnable.CheckedChanged += new System.EventHandler(this.ResetEnable_CheckedChanged);
			// 
			// groupProgrammer
			// 
			this.groupProgrammer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupProgrammer.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupProgrammer.Controls.Add(this.ProgrammerComboBox);
			this.groupProgrammer.Location = new System.Drawing.Point(2, 516);
			this.groupProgrammer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupProgrammer.Name = "groupProgrammer";
			this.groupProgrammer.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupProgrammer.Size = new System.Drawing.Size(309, 47);
			this.groupProgrammer.TabIndex = 14;
			this.groupProgrammer.TabStop = false;
			this.groupProgrammer.Text = "Programmer (-c)";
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
			this.ProgrammerComboBox.MaxDropDownItems = 12;
			this.ProgrammerComboBox.Name = "ProgrammerComboBox";
			this.ProgrammerComboBox.Size = new System.Drawing.Size(295, 23);
			this.ProgrammerComboBox.TabIndex = 0;
			this.ProgrammerComboBox.SelectionChangeCommitted += new System.EventHandler(this.ProgrammerComboBox_ChangeComitted);
			// 
			// SelectOptions
			// 
			this.SelectOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.SelectOptions.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SelectOptions.Controls.Add(this.MemSelBox);
			this.SelectOptions.Controls.Add(this.BitClockComboBox);
			this.SelectOptions.Controls.Add(this.PortComboBox);
			this.SelectOptions.Location = new System.Drawing.Point(316, 534);
			this.SelectOptions.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.SelectOptions.Name = "SelectOptions";
			this.SelectOptions.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.SelectOptions.Size = new System.Drawing.Size(314, 47);
			this.SelectOptions.TabIndex = 15;
			this.SelectOptions.TabStop = false;
			this.SelectOptions.Text = "Mem section        Bit Clock (-B)         Port (-P)";
			// 
			// MemSelBox
			// 
			this.MemSelBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.MemSelBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.MemSelBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.MemSelBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MemSelBox.FormattingEnabled = true;
			this.MemSelBox.Items.AddRange(new object[] {
			"flash",
			"boot",
			"application",
			"apptable",
			"prodsig",
			"usersig"});
			this.MemSelBox.Location = new System.Drawing.Point(6, 18);
			this.MemSelBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MemSelBox.MaxDropDownItems = 12;
			this.MemSelBox.Name = "MemSelBox";
			this.MemSelBox.Size = new System.Drawing.Size(96, 23);
			this.MemSelBox.TabIndex = 0;
			this.MemSelBox.SelectionChangeCommitted += new System.EventHandler(this.MemSel_Changed);
			// 
			// BitClockComboBox
			// 
			this.BitClockComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.BitClockComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.BitClockComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.BitClockComboBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BitClockComboBox.FormattingEnabled = true;
			this.BitClockComboBox.Location = new System.Drawing.Point(108, 18);
			this.BitClockComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.BitClockComboBox.MaxDropDownItems = 12;
			this.BitClockComboBox.Name = "BitClockComboBox";
			this.BitClockComboBox.Size = new System.Drawing.Size(96, 23);
			this.BitClockComboBox.TabIndex = 1;
			this.BitClockComboBox.SelectionChangeCommitted += new System.EventHandler(this.BitClockComboBox_Changed);
			// 
			// PortComboBox
			// 
			this.PortComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.PortComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.PortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PortComboBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PortComboBox.FormattingEnabled = true;
			this.PortComboBox.Location = new System.Drawing.Point(210, 18);
			this.PortComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.PortComboBox.MaxDropDownItems = 12;
			this.PortComboBox.Name = "PortComboBox";
			this.PortComboBox.Size = new System.Drawing.Size(96, 23);
			this.PortComboBox.TabIndex = 2;
			// 
			// toolTip1
			// 
			this.toolTip1.AutoPopDelay = 3000;
			this.toolTip1.InitialDelay = 500;
			this.toolTip1.ReshowDelay = 100;
			// 
			// MainMenu
			// 
			this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.FileMenu,
			this.EditMenu,
			this.SettingMenu,
			this.ModeMenu,
			this.ToolMenu,
			this.HelpMenu});
			this.MainMenu.Location = new System.Drawing.Point(0, 0);
			this.MainMenu.Name = "MainMenu";
			this.MainMenu.Size = new System.Drawing.Size(634, 24);
			this.MainMenu.TabIndex = 20;
			// 
			// FileMenu
			// 
			this.FileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.OpenMenuItem,
			this.DeviceReadMenuItem,
			this.toolStripSeparator16,
			this.WriteBothMenuItem,
			this.WriteBatchMenuItem,
			this.WriteFlashMenuItem,
			this.WriteEepromMenuItem,
			this.toolStripSeparator17,
			this.flashFileToolStripMenuItem,
			this.eEPROMFileToolStripMenuItem,
			this.oPenFolderToolStripMenuItem,
			this.toolStripSeparator18,
			this.ExitMenuItem});
			this.FileMenu.Name = "FileMenu";
			this.FileMenu.Size = new System.Drawing.Size(60, 22);
			this.FileMenu.Text = "&File";
			// 
			// OpenMenuItem
			// 
			this.OpenMenuItem.Name = "OpenMenuItem";
			this.OpenMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.OpenMenuItem.Size = new System.Drawing.Size(220, 22);
			this.OpenMenuItem.Text = "&Open Flash File...";
			this.OpenMenuItem.Click += new System.EventHandler(this.OpenMenuItem_Click);
			// 
			// DeviceReadMenuItem
			// 
			this.DeviceReadMenuItem.Name = "DeviceReadMenuItem";
			this.DeviceReadMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.DeviceReadMenuItem.Size = new System.Drawing.Size(220, 22);
			this.DeviceReadMenuItem.Text = "&Device Read";
			this.DeviceReadMenuItem.Click += new System.EventHandler(this.DeviceReadMenuItem_Click);
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new System.Drawing.Size(220, 6);
			// 
			// WriteBothMenuItem
			// 
			this.WriteBothMenuItem.Name = "WriteBothMenuItem";
			this.WriteBothMenuItem.Size = new System.Drawing.Size(220, 22);
			this.WriteBothMenuItem.Text = "Write &Both (Flash && EEPROM)";
			this.WriteBothMenuItem.Click += new System.EventHandler(this.WriteBothMenuItem_Click);
			// 
			// WriteBatchMenuItem
			// 
			this.WriteBatchMenuItem.Name = "WriteBatchMenuItem";
			this.WriteBatchMenuItem.Size = new System.Drawing.Size(220, 22);
			this.WriteBatchMenuItem.Text = "Write by BAT &Job";
			this.WriteBatchMenuItem.Click += new System.EventHandler(this.BatchWriteMenuItem_Click);
			// 
			// WriteFlashMenuItem
			// 
			this.WriteFlashMenuItem.Name = "WriteFlashMenuItem";
			this.WriteFlashMenuItem.Size = new System.Drawing.Size(220, 22);
			this.WriteFlashMenuItem.Text = "Write &Flash";
			this.WriteFlashMenuItem.Click += new System.EventHandler(this.WriteFlashMenuItem_Click);
			// 
			// WriteEepromMenuItem
			// 
			this.WriteEepromMenuItem.Name = "WriteEepromMenuItem";
			this.WriteEepromMenuItem.Size = new System.Drawing.Size(220, 22);
			this.WriteEepromMenuItem.Text = "Write &EEPROM";
			this.WriteEepromMenuItem.Click += new System.EventHandler(this.WriteEepromMenuItem_Click);
			// 
			// toolStripSeparator17
			// 
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			this.toolStripSeparator17.Size = new System.Drawing.Size(220, 6);
			// 
			// flashFileToolStripMenuItem
			// 
			this.flashFileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.analyzeToolStripMenuItem,
			this.dumpToolStripMenuItem});
			this.flashFileToolStripMenuItem.Name = "flashFileToolStripMenuItem";
			this.flashFileToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.flashFileToolStripMenuItem.Text = "Flash File";
			// 
			// analyzeToolStripMenuItem
			// 
			this.analyzeToolStripMenuItem.Name = "analyzeToolStripMenuItem";
			this.analyzeToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.analyzeToolStripMenuItem.Text = "Analyze";
			this.analyzeToolStripMenuItem.Click += new System.EventHandler(this.AnalyzeFlashFileMenuItem_Click);
			// 
			// dumpToolStripMenuItem
			// 
			this.dumpToolStripMenuItem.Name = "dumpToolStripMenuItem";
			this.dumpToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.dumpToolStripMenuItem.Text = "Dump";
			this.dumpToolStripMenuItem.Click += new System.EventHandler(this.DumpFlashFileMenuItem_Click);
			// 
			// eEPROMFileToolStripMenuItem
			// 
			this.eEPROMFileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.analyzeToolStripMenuItem1,
			this.dumpToolStripMenuItem1});
			this.eEPROMFileToolStripMenuItem.Name = "eEPROMFileToolStripMenuItem";
			this.eEPROMFileToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.eEPROMFileToolStripMenuItem.Text = "EEPROM File";
			// 
			// analyzeToolStripMenuItem1
			// 
			this.analyzeToolStripMenuItem1.Name = "analyzeToolStripMenuItem1";
			this.analyzeToolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
			this.analyzeToolStripMenuItem1.Text = "Analyze";
			this.analyzeToolStripMenuItem1.Click += new System.EventHandler(this.AnalyzeEEPROMMenuItem_Click);
			// 
			// dumpToolStripMenuItem1
			// 
			this.dumpToolStripMenuItem1.Name = "dumpToolStripMenuItem1";
			this.dumpToolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
			this.dumpToolStripMenuItem1.Text = "Dump";
			this.dumpToolStripMenuItem1.Click += new System.EventHandler(this.DumpEEPROMFileMenuItem_Click);
			// 
			// oPenFolderToolStripMenuItem
			// 
			this.oPenFolderToolStripMenuItem.Name = "oPenFolderToolStripMenuItem";
			this.oPenFolderToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.oPenFolderToolStripMenuItem.Text = "O&pen HEX Folder";
			this.oPenFolderToolStripMenuItem.Click += new System.EventHandler(this.OpenHexFolder_Click);
			// 
			// toolStripSeparator18
			// 
			this.toolStripSeparator18.Name = "toolStripSeparator18";
			this.toolStripSeparator18.Size = new System.Drawing.Size(220, 6);
			// 
			// ExitMenuItem
			// 
			this.ExitMenuItem.Name = "ExitMenuItem";
			this.ExitMenuItem.Size = new System.Drawing.Size(220, 22);
			this.ExitMenuItem.Text = "E&xit";
			this.ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
			// 
			// EditMenu
			// 
			this.EditMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.undoMenuItem,
			this.toolStripSeparator4,
			this.CutMenuItem,
			this.CopyMenuItem,
			this.PasteMenuItem,
			this.toolStripSeparator7,
			this.selectALLMenuItem,
			this.LogClearMenuItem});
			this.EditMenu.Name = "EditMenu";
			this.EditMenu.Size = new System.Drawing.Size(60, 22);
			this.EditMenu.Text = "&Edit";
			// 
			// undoMenuItem
			// 
			this.undoMenuItem.Name = "undoMenuItem";
			this.undoMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.undoMenuItem.Size = new System.Drawing.Size(220, 22);
			this.undoMenuItem.Text = "&Undo";
			this.undoMenuItem.Click += new System.EventHandler(this.undoMenuItem_Click_1);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(220, 6);
			// 
			// CutMenuItem
			// 
			this.CutMenuItem.Name = "CutMenuItem";
			this.CutMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this.CutMenuItem.Size = new System.Drawing.Size(220, 22);
			this.CutMenuItem.Text = "Cu&t";
			this.CutMenuItem.Click += new System.EventHandler(this.editCutMenuItem_Click);
			// 
			// CopyMenuItem
			// 
			this.CopyMenuItem.Name = "CopyMenuItem";
			this.CopyMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.CopyMenuItem.Size = new System.Drawing.Size(220, 22);
			this.CopyMenuItem.Text = "&Copy";
			this.CopyMenuItem.Click += new System.EventHandler(this.editCopyMenuItem_Click);
			// 
			// PasteMenuItem
			// 
			this.PasteMenuItem.Name = "PasteMenuItem";
			this.PasteMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.PasteMenuItem.Size = new System.Drawing.Size(220, 22);
			this.PasteMenuItem.Text = "&Paste";
			this.PasteMenuItem.Click += new System.EventHandler(this.editPasteMenuItem_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(220, 6);
			// 
			// selectALLMenuItem
			// 
			this.selectALLMenuItem.Name = "selectALLMenuItem";
			this.selectALLMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.selectALLMenuItem.Size = new System.Drawing.Size(220, 22);
			this.selectALLMenuItem.Text = "Select &All";
			this.selectALLMenuItem.Click += new System.EventHandler(this.selectALLMenuItem_Click);
			// 
			// LogClearMenuItem
			// 
			this.LogClearMenuItem.Name = "LogClearMenuItem";
			this.LogClearMenuItem.Size = new System.Drawing.Size(220, 22);
			this.LogClearMenuItem.Text = "C&lear Log";
			this.LogClearMenuItem.Click += new System.EventHandler(this.LogClearMenuItem_Click);
			// 
			// SettingMenu
			// 
			this.SettingMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.SetAvrdudeEXEMenuItem,
			this.AvrdudeConfMenuItem,
			this.GUIexeconfigMenuItem,
			this.checkExeconfigToolStripMenuItem,
			this.toolStripSeparator8,
			this.SetfuseInfoMenuItem});
			this.SettingMenu.Name = "SettingMenu";
			this.SettingMenu.Size = new System.Drawing.Size(60, 22);
			this.SettingMenu.Text = "&Settings";
			// 
			// SetAvrdudeEXEMenuItem
			// 
			this.SetAvrdudeEXEMenuItem.Name = "SetAvrdudeEXEMenuItem";
			this.SetAvrdudeEXEMenuItem.Size = new System.Drawing.Size(220, 22);
			this.SetAvrdudeEXEMenuItem.Text = "Set avrdude.&exe...";
			this.SetAvrdudeEXEMenuItem.Click += new System.EventHandler(this.SetAvrdudeEXEMenuItem_Click);
			// 
			// AvrdudeConfMenuItem
			// 
			this.AvrdudeConfMenuItem.Name = "AvrdudeConfMenuItem";
			this.AvrdudeConfMenuItem.Size = new System.Drawing.Size(220, 22);
			this.AvrdudeConfMenuItem.Text = "Edit avrdude.&conf";
			this.AvrdudeConfMenuItem.Click += new System.EventHandler(this.AvrdudeconfMenuItem_Click);
			// 
			// GUIexeconfigMenuItem
			// 
			this.GUIexeconfigMenuItem.Name = "GUIexeconfigMenuItem";
			this.GUIexeconfigMenuItem.Size = new System.Drawing.Size(220, 22);
			this.GUIexeconfigMenuItem.Text = "Edit avrdude-GUI.exe.c&onfig";
			this.GUIexeconfigMenuItem.Click += new System.EventHandler(this.GUIexeConfigMenuItem_Click);
			// 
			// checkExeconfigToolStripMenuItem
			// 
			this.checkExeconfigToolStripMenuItem.Name = "checkExeconfigToolStripMenuItem";
			this.checkExeconfigToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.checkExeconfigToolStripMenuItem.Text = "&Save Settings";
			this.checkExeconfigToolStripMenuItem.Click += new System.EventHandler(this.checkExeConfigMenuItem_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(220, 6);
			// 
			// SetfuseInfoMenuItem
			// 
			this.SetfuseInfoMenuItem.Name = "SetfuseInfoMenuItem";
			this.SetfuseInfoMenuItem.Size = new System.Drawing.Size(220, 22);
			this.SetfuseInfoMenuItem.Text = "Set MCU, Fuse from Clip&board";
			this.SetfuseInfoMenuItem.Click += new System.EventHandler(this.SetfuseInfoMenuItem_Click);
			// 
			// ModeMenu
			// 
			this.ModeMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.verboseMenuItem,
			this.shrinkMenuItem,
			this.DumpAllMenuItem,
			this.toolStripSeparator2,
			this.McuMenuItem});
			this.ModeMenu.Name = "ModeMenu";
			this.ModeMenu.Size = new System.Drawing.Size(60, 22);
			this.ModeMenu.Text = "&Mode";
			// 
			// verboseMenuItem
			// 
			this.verboseMenuItem.Name = "verboseMenuItem";
			this.verboseMenuItem.Size = new System.Drawing.Size(220, 22);
			this.verboseMenuItem.Text = "&Verbose";
			this.verboseMenuItem.Click += new System.EventHandler(this.VerboseMenuItem_Click);
			// 
			// shrinkMenuItem
			// 
			this.shrinkMenuItem.Name = "shrinkMenuItem";
			this.shrinkMenuItem.Size = new System.Drawing.Size(220, 22);
			this.shrinkMenuItem.Text = "&Compact mode";
			this.shrinkMenuItem.Click += new System.EventHandler(this.ShrinkMenuItem_Click);
			// 
			// DumpAllMenuItem
			// 
			this.DumpAllMenuItem.Name = "DumpAllMenuItem";
			this.DumpAllMenuItem.Size = new System.Drawing.Size(220, 22);
			this.DumpAllMenuItem.Text = "&Dump all (0xFF lines)";
			this.DumpAllMenuItem.Click += new System.EventHandler(this.DumpAllMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(220, 6);
			// 
			// McuMenuItem
			// 
			this.McuMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.defaultToolStripMenuItem,
			this.tPIToolStripMenuItem,
			this.xmegaToolStripMenuItem});
			this.McuMenuItem.Name = "McuMenuItem";
			this.McuMenuItem.Size = new System.Drawing.Size(220, 22);
			this.McuMenuItem.Text = "&MCU";
			// 
			// defaultToolStripMenuItem
			// 
			this.defaultToolStripMenuItem.Name = "defaultToolStripMenuItem";
			this.defaultToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.defaultToolStripMenuItem.Text = "Default";
			this.defaultToolStripMenuItem.Click += new System.EventHandler(this.DefaultMenuItem_Click);
			// 
			// tPIToolStripMenuItem
			// 
			this.tPIToolStripMenuItem.Name = "tPIToolStripMenuItem";
			this.tPIToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.tPIToolStripMenuItem.Text = "TPI";
			this.tPIToolStripMenuItem.Click += new System.EventHandler(this.TpiMenuItem_Click);
			// 
			// xmegaToolStripMenuItem
			// 
			this.xmegaToolStripMenuItem.Name = "xmegaToolStripMenuItem";
			this.xmegaToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.xmegaToolStripMenuItem.Text = "Xmega";
			this.xmegaToolStripMenuItem.Click += new System.EventHandler(this.XmegaMenuItem_Click);
			// 
			// ToolMenu
			// 
			this.ToolMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fuseViewMenuItem,
			this.toolStripMenuItem1,
			this.boardsViewToolStripMenuItem,
			this.toolStripSeparator9,
			this.ListUSBDeviceMenuItem,
			this.CMDPromptMenuItem,
			this.ReloadPortRefreshMenuItem,
			this.toolStripSeparator10,
			this.toolStripMenuItem3,
			this.toolStripMenuItem4,
			this.toolStripMenuItem5});
			this.ToolMenu.Name = "ToolMenu";
			this.ToolMenu.Size = new System.Drawing.Size(60, 22);
			this.ToolMenu.Text = "&Tools";
			// 
			// fuseViewMenuItem
			// 
			this.fuseViewMenuItem.Name = "fuseViewMenuItem";
			this.fuseViewMenuItem.Size = new System.Drawing.Size(220, 22);
			this.fuseViewMenuItem.Text = "&Fuse View";
			this.fuseViewMenuItem.Click += new System.EventHandler(this.FuseViewMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
			this.toolStripMenuItem1.Text = "Fuse &Calc";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.FuseCalcButton_Click);
			// 
			// boardsViewToolStripMenuItem
			// 
			this.boardsViewToolStripMenuItem.Name = "boardsViewToolStripMenuItem";
			this.boardsViewToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.boardsViewToolStripMenuItem.Text = "&Boards View";
			this.boardsViewToolStripMenuItem.Click += new System.EventHandler(this.BoardsViewMenuItem_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(220, 6);
			// 
			// ListUSBDeviceMenuItem
			// 
			this.ListUSBDeviceMenuItem.Name = "ListUSBDeviceMenuItem";
			this.ListUSBDeviceMenuItem.Size = new System.Drawing.Size(220, 22);
			this.ListUSBDeviceMenuItem.Text = "List &USB Devices";
			this.ListUSBDeviceMenuItem.Click += new System.EventHandler(this.ListUSBDeviceMenuItem_Click);
			// 
			// CMDPromptMenuItem
			// 
			this.CMDPromptMenuItem.Name = "CMDPromptMenuItem";
			this.CMDPromptMenuItem.Size = new System.Drawing.Size(220, 22);
			this.CMDPromptMenuItem.Text = "C&MD Prompt";
			this.CMDPromptMenuItem.Click += new System.EventHandler(this.CMDPromptMenuItem_Click);
			// 
			// ReloadPortRefreshMenuItem
			// 
			this.ReloadPortRefreshMenuItem.Name = "ReloadPortRefreshMenuItem";
			this.ReloadPortRefreshMenuItem.Size = new System.Drawing.Size(220, 22);
			this.ReloadPortRefreshMenuItem.Text = "&Reload conf && Port Refresh";
			this.ReloadPortRefreshMenuItem.Click += new System.EventHandler(this.ReloadAndPortRefreshMenuItem_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(220, 6);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(220, 22);
			this.toolStripMenuItem3.Text = "Find &HEX File (Arduino)";
			this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(220, 22);
			this.toolStripMenuItem4.Text = "&Temp Folder CleanUp";
			this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(220, 22);
			this.toolStripMenuItem5.Text = "To &Octal Strings";
			this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
			// 
			// HelpMenu
			// 
			this.HelpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.AvrdudeManualMenuItem,
			this.GoAtmelWebSiteMenuItem,
			this.toolStripSeparator1,
			this.AboutMenuItem});
			this.HelpMenu.Name = "HelpMenu";
			this.HelpMenu.Size = new System.Drawing.Size(60, 22);
			this.HelpMenu.Text = "&Help";
			// 
			// AvrdudeManualMenuItem
			// 
			this.AvrdudeManualMenuItem.Name = "AvrdudeManualMenuItem";
			this.AvrdudeManualMenuItem.Size = new System.Drawing.Size(220, 22);
			this.AvrdudeManualMenuItem.Text = "avrdude &Manual";
			this.AvrdudeManualMenuItem.Click += new System.EventHandler(this.ShowAvrdudeManualMenuItem_Click);
			// 
			// GoAtmelWebSiteMenuItem
			// 
			this.GoAtmelWebSiteMenuItem.Name = "GoAtmelWebSiteMenuItem";
			this.GoAtmelWebSiteMenuItem.Size = new System.Drawing.Size(220, 22);
			this.GoAtmelWebSiteMenuItem.Text = "&Device Info (ATMEL)";
			this.GoAtmelWebSiteMenuItem.Click += new System.EventHandler(this.GoAtmeWebSiteMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(220, 6);
			// 
			// AboutMenuItem
			// 
			this.AboutMenuItem.Name = "AboutMenuItem";
			this.AboutMenuItem.Size = new System.Drawing.Size(220, 22);
			this.AboutMenuItem.Text = "&About";
			this.AboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.ClientSize = new System.Drawing.Size(634, 585);
			this.Controls.Add(this.SelectOptions);
			this.Controls.Add(this.groupProgrammer);
			this.Controls.Add(this.groupOPtions);
			this.Controls.Add(this.groupAvrdude);
			this.Controls.Add(this.groupMode);
			this.Controls.Add(this.tableLayoutPanel2);
			this.Controls.Add(this.groupLock);
			this.Controls.Add(this.groupTerminal);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.groupEEPROM);
			this.Controls.Add(this.groupFlash);
			this.Controls.Add(this.ProgressBar);
			this.Controls.Add(this.LogTextBox);
			this.Controls.Add(this.StatusLine);
			this.Controls.Add(this.groupFuse);
			this.Controls.Add(this.groupDevice);
			this.Controls.Add(this.MainMenu);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MainMenuStrip = this.MainMenu;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MinimumSize = new System.Drawing.Size(650, 500);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "avrdude-GUI";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
			this.Resize += new System.EventHandler(this.Resize_handler);
			this.groupDevice.ResumeLayout(false);
			this.groupDevice.PerformLayout();
			this.groupFuse.ResumeLayout(false);
			this.groupFuse.PerformLayout();
			this.groupFlash.ResumeLayout(false);
			this.groupFlash.PerformLayout();
			this.groupEEPROM.ResumeLayout(false);
			this.groupEEPROM.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.groupTerminal.ResumeLayout(false);
			this.groupTerminal.PerformLayout();
			this.groupLock.ResumeLayout(false);
			this.groupLock.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.groupMode.ResumeLayout(false);
			this.groupMode.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.groupAvrdude.ResumeLayout(false);
			this.groupAvrdude.PerformLayout();
			this.groupOPtions.ResumeLayout(false);
			this.groupOPtions.PerformLayout();
			this.groupProgrammer.ResumeLayout(false);
			this.groupProgrammer.PerformLayout();
			this.SelectOptions.ResumeLayout(false);
			this.MainMenu.ResumeLayout(false);
			this.MainMenu.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
