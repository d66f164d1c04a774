/*
 * Sets up the main window: it builds the right-click menu, fills fixed lookup tables, restores the
 * saved window position, size and control values, picks the avrdude executable, and registers
 * files given on the command line. The form's saved settings (Properties.Settings.Default) are the
 * shared store: the constructor reads them, and SaveSettings writes them back when the form
 * closes. On Load, VersionInfo logs assembly details. If AvrdudeComboBox names an existing file,
 * it then calls CheckFiles, which logs the OS and runtime, the terminal tool, DLL versions and the
 * presence of every name in cmd_names, and finally clicks ReConfButton. ShowFileVersion turns a
 * file's product version into a number, which CheckFiles compares against minimum DLL versions.
 * The initializing flag is true only while the constructor runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;


namespace Avrdude
{
    public partial class MainForm : Form
    {
        #region MainForm() メンバ変数の宣言.

        /// <summary>
        /// Builds the form's context menu. It has six top-level entries with separators between the
        /// groups, and four of those entries open submenus. Every leaf item, 24 in all, is wired to
        /// the one handler menu1_Click. The parent items that only open submenus get no handler.
        /// Item variable names do not always match their labels: for example, subItemCalibDump is
        /// labelled "4-2) Dump Flash File".
        /// </summary>
        void ContextMenuSetup()
        {
            // This strip is only reachable through the form's ContextMenuStrip property, which is
            // assigned at the end of this method.
            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();

            #region ///// メニューの作成 /////

            // メニューの作成.
            ToolStripMenuItem menuItemChipRead = new ToolStripMenuItem("1) Chip Read (RESET)");
            ToolStripMenuItem menuItemSettingProgram = new ToolStripMenuItem("2) Setting Programmer");
            ToolStripMenuItem menuItemCalibDump = new ToolStripMenuItem("3) Dump Calibration");
            ToolStripMenuItem menuItemTools = new ToolStripMenuItem("4) Useful tools");
            ToolStripMenuItem menuItemSystemTools = new ToolStripMenuItem("5) System tools");
            ToolStripMenuItem menuItemExternal = new ToolStripMenuItem("9) Web/External tool");

            // "2) Setting Programmer" のサブメニュー作成.
            ToolStripMenuItem subItemEnableCOM = new ToolStripMenuItem("2-1) Enabele COM port");
            ToolStripMenuItem subItemTeraTermExecStop = new ToolStripMenuItem("2-2) TeraTerm Start/Stop");
            ToolStripMenuItem subItemGotoTerminalMode = new ToolStripMenuItem("2-3) Go Terminal mode");
            ToolStripMenuItem subItemSetSCK = new ToolStripMenuItem("2-4) Set SCK (AVRISP-mkII)");
            // "4) Useful tools" のサブメニュー作成.
            ToolStripMenuItem subItemHexAnalysys = new ToolStripMenuItem("4-1) Analyze Flash File");
            ToolStripMenuItem subItemCalibDump = new ToolStripMenuItem("4-2) Dump Flash  File");
            ToolStripMenuItem subItemEepromDump = new ToolStripMenuItem("4-3) Dump EEPROM File");
            ToolStripMenuItem subItemFuseInformation = new ToolStripMenuItem("4-4) Show FUSE info.");
            ToolStripMenuItem subItemToOctal = new ToolStripMenuItem("4-5) To Octal Strings.");
            ToolStripMenuItem subItemGenBatFile = new ToolStripMenuItem("4-6) Genarate BAT File.");
            // "5) System tools" のサブメニュー作成.
            ToolStripMenuItem subItemFindHexFile = new ToolStripMenuItem("5-1) Find HEX File (Arduino)");
            ToolStripMenuItem subItemDeleteFiles = new ToolStripMenuItem("5-2) Deletion file (Temp Folder)");
            ToolStripMenuItem subItemTempFolderClean = new ToolStripMenuItem("5-3) Temp Folder CleanUp");
            ToolStripMenuItem subItemUSBDevices = new ToolStripMenuItem("5-4) List USB devices");
            ToolStripMenuItem subItemRereadConfig = new ToolStripMenuItem("5-5) Reload avrdude.conf");
            ToolStripMenuItem subItemLogRecompaction = new ToolStripMenuItem("5-6) Log Compaction");
            // The "9-x" items are declared under the "5) System tools" group but are added to
            // menuItemExternal below, so their labels, not their position here, show where they
            // appear.
            ToolStripMenuItem subItemVisitFuseSiteWebPage = new ToolStripMenuItem("9-1) Fuse Calc (New)");
            ToolStripMenuItem subItemBoardsView = new ToolStripMenuItem("9-2) Run BoardsView");
            ToolStripMenuItem subItemVisitAtmelWebPage = new ToolStripMenuItem("9-3) Device Info (ATMEL)");
            ToolStripMenuItem subItemHelpBrowser = new ToolStripMenuItem("9-4) Help (Update Info)");
            ToolStripMenuItem subItemArduinoReferens = new ToolStripMenuItem("9-5) Arduino Ref.(Japanese)");
            ToolStripMenuItem subItemArduinoWIKI = new ToolStripMenuItem("9-6) Arduino Wiki(Japanese)");

            // Context PopUp  / Separator.
            ToolStripSeparator ToolStripSeparator1 = new ToolStripSeparator();
            ToolStripSeparator ToolStripSeparator2 = new ToolStripSeparator();
            ToolStripSeparator ToolStripSeparator3 = new ToolStripSeparator();

            // メニューを ContextMenuStrip に追加.
            contextMenuStrip.Items.Add(menuItemChipRead);
            contextMenuStrip.Items.Add(menuItemSettingProgram);
            contextMenuStrip.Items.Add(menuItemCalibDump);

            contextMenuStrip.Items.Add(ToolStripSeparator1);
            contextMenuStrip.Items.Add(menuItemTools);
            contextMenuStrip.Items.Add(ToolStripSeparator2);
            contextMenuStrip.Items.Add(menuItemSystemTools);
            contextMenuStrip.Items.Add(ToolStripSeparator3);
            contextMenuStrip.Items.Add(menuItemExternal);

            // サブメニューを追加.
            menuItemSettingProgram.DropDownItems.AddRange(new ToolStripItem[] {
                subItemEnableCOM ,
                subItemTeraTermExecStop ,
                subItemGotoTerminalMode,
                subItemSetSCK
            });
            // サブメニューを追加.
            menuItemTools.DropDownItems.AddRange(new ToolStripItem[] {
                subItemHexAnalysys  ,
                subItemCalibDump    ,
                subItemEepromDump,
                subItemFuseInformation,
                subItemToOctal,
                subItemGenBatFile
            });

            // サブメニューを追加.
            menuItemSystemTools.DropDownItems.AddRange(new ToolStripItem[] {
                subItemFindHexFile ,
                subItemDeleteFiles,
                subItemTempFolderClean,
                subItemUSBDevices,
                subItemRereadConfig,
                subItemLogRecompaction
            });
            // サブメニューを追加.
            menuItemExternal.DropDownItems.AddRange(new ToolStripItem[] {
                subItemVisitFuseSiteWebPage,
                subItemBoardsView,
                subItemVisitAtmelWebPage,
                subItemHelpBrowser,
                subItemArduinoReferens,
                subItemArduinoWIKI
            });

            #endregion

            #region ///// イベントハンドラを結びつける //////

            // menuItemChipRead and menuItemCalibDump are the only top-level items with a handler,
            // because the other four only open submenus.
            menuItemChipRead.Click += new EventHandler(this.menu1_Click);
            subItemEnableCOM.Click += new EventHandler(this.menu1_Click);
            subItemTeraTermExecStop.Click += new EventHandler(this.menu1_Click);
            subItemGotoTerminalMode.Click += new EventHandler(this.menu1_Click);
            subItemSetSCK.Click += new EventHandler(this.menu1_Click);
            menuItemCalibDump.Click += new EventHandler(this.menu1_Click);
            subItemHexAnalysys.Click += new EventHandler(this.menu1_Click);
            subItemCalibDump.Click += new EventHandler(this.menu1_Click);
            subItemEepromDump.Click += new EventHandler(this.menu1_Click);
            subItemFuseInformation.Click += new EventHandler(this.menu1_Click);
            subItemToOctal.Click += new EventHandler(this.menu1_Click);
            subItemGenBatFile.Click += new EventHandler(this.menu1_Click);
            subItemFindHexFile.Click += new EventHandler(this.menu1_Click);
            subItemDeleteFiles.Click += new EventHandler(this.menu1_Click);
            subItemTempFolderClean.Click += new EventHandler(this.menu1_Click);
            subItemUSBDevices.Click += new EventHandler(this.menu1_Click);
            subItemRereadConfig.Click += new EventHandler(this.menu1_Click);
            subItemLogRecompaction.Click += new EventHandler(this.menu1_Click);
            subItemVisitFuseSiteWebPage.Click += new EventHandler(this.menu1_Click);
            subItemBoardsView.Click += new EventHandler(this.menu1_Click);
            subItemVisitAtmelWebPage.Click += new EventHandler(this.menu1_Click);
            subItemHelpBrowser.Click += new EventHandler(this.menu1_Click);
            subItemArduinoReferens.Click += new EventHandler(this.menu1_Click);
            subItemArduinoWIKI.Click += new EventHandler(this.menu1_Click);

            #endregion
            // F1 is given to this one item only. No other item in the menu has a shortcut key.
            subItemVisitAtmelWebPage.ShortcutKeys = Keys.F1 ;
            // Assigning the strip to the form makes a right-click anywhere on the form open it.
            this.ContextMenuStrip = contextMenuStrip;
        }

        /// <summary>
        /// Constructs the form in a fixed order. Fields and lookup tables come first. Then
        /// InitializeComponent, the menu, the ports and the window geometry run inside one try.
        /// After that come the executable choice, the title, the command-line files, the baud
        /// selection, focus, colors and tooltips.
        /// </summary>
        public MainForm(string[] args)
        {
            // Stays true until the last statement of the constructor, so code that runs from
            // control events during construction can tell startup apart from user actions.
            initializing = true;

            currentProgrammer = string.Empty;
            usedComPortNumber = string.Empty;
            // Six empty slots, one per entry of XmegaFuse.
            XmegaFuse = new String[6];
            ftdiSerials = new ArrayList();

            // TERA_TERM command line optios.
            CmdsString = new StringBuilder(Avrdude.Properties.Settings.Default.terminal_options);

            // Create NameList (String Array)
            cmd_names = new string[] {
                AVRDUDE_HTML,       // [0]
                AVRDUDE_GUI,        // [1]
                AVRDUDE_GUIC,       // [2]
                AVRDUDE_CONF,       // [3]
                AVRDUDE_EXE,        // [4]
                AVRDUDE_RC,         // [5]
                AVRDUDE_ORIG_CONF,  // [6]
                AVRDUDE_ORIG,       // [7]
                BOOTLOADHID,        // [8]
                FUSE,               // [9]
                HIDSPX,             // [10]
                HIDSPX_G,           // [11]
                PICSPX,             // [12]
                PICSPX_G,           // [13]
                PTHREADGC2_DLL,     // [14]
                SREC_CAT,           // [15]
                SREC_CMP,           // [16]
                SREC_INFO           // [17]
                ,USBTOOL            // [18]
            };

            // Twenty fixed text fragments. Note that "valid parts are:\n" and "valid programmers
            // are:\n" include a trailing newline, and "not found." is also contained in "isn't
            // found.".
            avrdude_error_msgs = new string[] {
                "can't find programmer",
                "could not find usbtiny device",
                "valid parts are:\n",
                "valid programmers are:\n",
                "can't open device",
                "can't set buffers",
                "could not find pickit2",
                "could not find usb device",
                "did not find any usb device", // 2013.09.17
                "error: ",
                "failed to send command",
                "initialization failed",
                "invalid option",
                "invalid portname",
                "isn't found.",
                "not found.",
                "not in sync:",
                "open failed",
                "no devices with",
                "programmer is not responding"
            };

            extend_address = "0000";

            // A 3x3 table indexed [row, column]. Row 0 holds the byte names Low, High and Extend,
            // row 1 holds "Byte0" and two blank entries, and row 2 holds " f0" to " f2".
            fusename = new String[3, 3]
            {
                {"Low", "High", "Extend"},
                {"Byte0", "  ", "  "},
                {" f0", " f1", " f2"}
            };

            #region  ★ 初期設定ファイル.
            // ## --------------- ## ##
            // Form の初期設定.
            // ## --------------- ## ##
            string path0;
            string avrdude_orig_file;

            avrdude_orig_file = string.Empty;

            // path0 stays empty if the try fails before it is assigned, and File.Exists then
            // returns false for it below.
            path0 = string.Empty;
            // Any exception from here to the end of the block is shown in a message box, and
            // construction then carries on with the lines after the catch.
            try
            {
                // path0 becomes the expected avrdude path beside this program. For example, if the
                // program runs from C:\Tools, path0 is "C:\Tools\" followed by AVRDUDE_EXE.
                path0 = Path.GetDirectoryName(Application.ExecutablePath);
                path0 = path0 + "\\" + AVRDUDE_EXE;
                InitializeComponent();
                // ## -------------------- ## ##
                // ## ラジオボタンの初期化 ## ##
                // ## -------------------- ## ##
                this.DefaultMode.Checked = true;
                // Change_MCUtype runs here only when MCU_type is not already Default.
                // MainForm_Load calls it again unconditionally.
                if (MCU_type != MCU.Default)
                {
                    Change_MCUtype(MCU.Default);
                }
                this.VerifyEnable.Checked = true;

                // The menu is built after InitializeComponent, so the form exists before the strip
                // is assigned to it.
                ContextMenuSetup();

                // ++---------> Combo Box 初期設定.+++>
                //------------+----------->

                // COMポート・コンボボックスの設定
                PortComboBoxUpdate();

                // COMポートの自動認識.
                ComPortUpdate(false);

                #region Set Window position.
                //
                // ウィンドウの位置・サイズが有効無効チェック
                //
                // 2014.06.09a
                if (Properties.Settings.Default.Top < 0)
                {
                    // If the saved Top is negative, only Top is reset to 100. Left keeps its
                    // designer value, and the saved Left is not applied.
                    this.Top = 100;
                }
                else
                {
                    // If Left is negative, Left becomes 100 and Top keeps its designer value.
                    if (Properties.Settings.Default.Left < 0)
                        this.Left = 100;
                    else
                    {
                        // The saved corner is restored only if Left is below the working-area
                        // width and Top is below its height. With a 1920x1040 working area, a
                        // saved Left of 2500 or a saved Top of 1100 puts the window at 100,100
                        // instead. Only the corner is checked, not the window's size.
                        if (Properties.Settings.Default.Left < Screen.GetWorkingArea(this).Width)
                        {
                            // set back value that was saved when application terminated if there is valid value
                            if (Properties.Settings.Default.Top < Screen.GetWorkingArea(this).Height)
                            {
                                // set back value that was saved when application terminated if there is valid value
                                this.Left = Properties.Settings.Default.Left;
                                this.Top = Properties.Settings.Default.Top;
                            }
                            else
                            {
                                this.Left = 100;
                                this.Top = 100;
                            }
                        }
                        else
                        {
                            this.Left = 100;
                            this.Top = 100;
                        }
                    }
                }
                #endregion

                #region Set Window height & width.
                //
                // ウィンドウの高さ・幅が有効無効チェック
                //
                if (Properties.Settings.Default.Height > 0)
                {
                    // Height and Width are applied only when positive. SaveSettings stores 0 for a
                    // non-positive size, so a stored 0 leaves the designer size in place.
                    this.Height = Properties.Settings.Default.Height;
                }

                if (Properties.Settings.Default.Width > 0)
                {
                    this.Width = Properties.Settings.Default.Width;
                }
                #endregion
            }   // end try{  ... }
            catch (System.Exception x)
            {
                MessageBox.Show(x.Message, "avrdude-GUI: Initialization Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }   // end catch(System.Exception x) {...}

            // データベースの設定記録から AvrdudeComboBox に表示を行う.
            // 2014.06.06 ==> 2014.06.07
            // ファイルが存在しないときの処理入れる.
            string avrdudePath = AVRDUDE_EXE; // avrdude.exe
            // Chooses the executable path. A saved non-empty path is used as is, even if the file
            // is gone. If no path is saved and the combo box is empty, the program's own folder is
            // used when AVRDUDE_EXE exists there. Otherwise the bare name AVRDUDE_EXE remains, and
            // File.Exists resolves it against the current directory.
            if (string.IsNullOrEmpty(Avrdude.Properties.Settings.Default.Avrdude))
            {
                // avrdude.exeパスが空白の場合.
                if (string.IsNullOrEmpty(AvrdudeComboBox.Text))
                {
                    // 現在のフォルダにあるか?.
                    if (File.Exists(path0))
                    {
                        avrdudePath = path0;
                    }
                }
            }
            else
            {
                avrdudePath = Avrdude.Properties.Settings.Default.Avrdude;
            }

            // Only for an existing executable, AVRDUDE_ORIG in the same folder is registered
            // first, and the main path is registered after it. The main path is passed to
            // SetFileSpec whether or not the file exists.
            if (File.Exists(avrdudePath))
            {
                // _orig.exe があるか?
                avrdude_orig_file = Path.GetDirectoryName(avrdudePath)
                                    + "\\" + AVRDUDE_ORIG;
                if (File.Exists(avrdude_orig_file))
                {
                    SetFileSpec(avrdude_orig_file);      // avrdude_orig.exe
                }
            }

            SetFileSpec(avrdudePath);

            // program-version ＆ partno - 情報の取得.
            if (AvrdudeComboBox.Text.Length > 0)
            {
                // AvrdudeInfo runs only if AvrdudeComboBox already has text at this point.
                AvrdudeInfo(infoMode.Verbose);
            }

            // デバッグ・メッセージ(*,window) の表示状態を記録から反映.
            VerboseCheck.Checked = Avrdude.Properties.Settings.Default.DisplayWindow;

            // Command LineOptionTextBox データを記録から反映.
            if (string.IsNullOrEmpty(Avrdude.Properties.Settings.Default.CommandLineOption))
            {
                // Both branches amount to copying the saved option, with null or empty ending up
                // as an empty text box.
                CommandLineOptionTextBox.Text = string.Empty;
            }
            else
            {
                CommandLineOptionTextBox.Text
                        = Avrdude.Properties.Settings.Default.CommandLineOption;
            }

            // Only an empty saved port is acted on here, by clearing PortComboBox's text.
            if (string.IsNullOrEmpty(Avrdude.Properties.Settings.Default.Port))
            {
                PortComboBox.Text = string.Empty;
            }

            #endregion

            #region ***** ウインドウのタイトルバーにソフト名とバージョンを表示する。 *****
            // Titile Bar
            this.Text = "avrdude-GUI [DORRAREL Ver ";
            this.Text += Application.ProductVersion;
            this.Text = this.Text.Substring(0, this.Text.LastIndexOf('.'));
            this.Text += "]";
            // The finished title is kept in startup_title and written to the log once.
            startup_title = this.Text;
            LogPuts(startup_title);
            #endregion

            #region ##### START Program option. #####

            //
            // Hexファイルの登録
            //
            for (int i = 0; i < args.Length; i++)
            {
                // Empty arguments are skipped, and they are logged only in verbose mode.
                if (args[i].Length == 0)
                {
                    if (VerboseMode())
                    {
                        LogFormatPuts("command args[{0}] (File not exists)", i);
                    }
                }
                else
                {
                    if (VerboseMode())
                    {
                        LogFormatPuts("command args[{0}] = {1}", i, args[i]);
                    }

                    // Relative arguments are resolved against the current directory by
                    // Path.GetFullPath.
                    string szPath = args[i];

                    // An error from GetFullPath, such as invalid path characters, or from
                    // SetFileSpec is logged with the argument text. The loop then moves on to the
                    // next argument.
                    try
                    {
                        SetFileSpec(Path.GetFullPath(szPath));
                    }
                    catch (System.Exception x)
                    {
                        LogFormatPuts("'{0}' :: {1}", szPath, x.Message);
                    }
                }
            }   //   for (int i=0;i<args.Length;i++) { ... }

            #region 最後に使用した Flash/Eepromファイルのパス(Hexファイル)を登録する場合.
            // The last Flash and EEPROM files are restored only when no arguments were passed at
            // all. Passing only empty arguments still blocks the restore, because args.Length is
            // then non-zero.
            if (args.Length == 0)
            {
                SetFileSpec(Avrdude.Properties.Settings.Default.FlashFile);
                SetFileSpec(Avrdude.Properties.Settings.Default.EEPROMFile);
            }
            #endregion End.
            //
            // Baudの値をコンボボックスに登録
            //
            System.Text.RegularExpressions.Regex re;
            string t_baud;

            // Picks the first "/baud=<digits>" in the saved terminal options. For example, "/C=3
            // /baud=115200" gives t_baud "115200", and the "/baud=" prefix is removed next.
            re = new System.Text.RegularExpressions.Regex(@"/baud=\d+");
            t_baud = string.Empty;
            if (Avrdude.Properties.Settings.Default.terminal_options.Length > 0)
            {
                System.Text.RegularExpressions.Match match;
                match = re.Match(Avrdude.Properties.Settings.Default.terminal_options);
                if (match.Success)
                {
                    t_baud = match.Groups[0].Value;
                    t_baud = t_baud.Replace("/baud=", string.Empty);
                }
            }

            // Selects the first combo item whose text equals t_baud exactly. If nothing matches,
            // including when t_baud is empty, the current selection is left unchanged.
            for (int i = 0; i < BaudComboBox.Items.Count; i++)
            {
                if (BaudComboBox.Items[i].ToString() == t_baud)
                {
                    BaudComboBox.SelectedIndex = i;
                    break;
                }
            }

            shrinkMenuItem.Checked = Avrdude.Properties.Settings.Default.Mode;

            // Called after the saved Mode has been put into shrinkMenuItem.Checked, so it sees the
            // restored value.
            ShrinkCheckBoxCheck();
            #endregion END ##### START Program option. #####

            #region [AutoDetect] へフォーカス、カーソル.
            // ## ------------------------------- ## ##
            // ## [自動認識Button] へフォーカスする ## ##
            // ## ------------------------------- ## ##
            this.ActiveControl = AutoDetectButton;
            #endregion

            #region Get Color infoemation.
            // BackColor
            saveBackColor = TerminalExec.BackColor;
            saveForeColor = TerminalExec.ForeColor;
            saveTextColor = StatusLine.SelectionColor;
            #endregion

            #region ToolTip 設定.
            //
            // ToolTip設定
            //
            toolTip1.SetToolTip(this.ReConfButton, "Reload avrdude.conf and Update COM Port infomation");
            toolTip1.SetToolTip(this.BaudComboBox, "Debug Terminal BaudRate setting");
            toolTip1.SetToolTip(this.DebugPortComboBox, "Debug Terminal Port setting");
            toolTip1.SetToolTip(this.AutoDetectButton, "Auto detect Chip name");
            toolTip1.SetToolTip(this.AvrdudeButton,
                                "Full path name of avrdude.exe");
            toolTip1.SetToolTip(this.ChipEraseButton, "Chip Erase (Device init.)");
            toolTip1.SetToolTip(this.CMDpromptButton,
                                "CMD Prompt / (Open HEX file folder)");
            toolTip1.SetToolTip(this.ComPortEnable,
                                "FTDI BitBang -> COM PORT(VCP)");
            toolTip1.SetToolTip(this.EEPROMdumpButtom, "HEX Dump EEPROM");
            toolTip1.SetToolTip(this.EEPROMFileButton, "Set EEPROM File");
            toolTip1.SetToolTip(this.FindHexButton, "Find Hex file (Arduino IDE)");
            toolTip1.SetToolTip(this.FlashDumpButton, "HEX Dump Flash Memory");
            toolTip1.SetToolTip(this.FlashFileButton, "Set Flash File");
            toolTip1.SetToolTip(this.FviewButton, "Visit Fuse Calculator site");
            toolTip1.SetToolTip(this.ProgramFlashButton,
                                "Write Flash Memory");
            toolTip1.SetToolTip(this.ReadEEPROMButton, "Save EEPROM to File");
            toolTip1.SetToolTip(this.ReadFlashButton, "Save Flash to File");
            toolTip1.SetToolTip(this.TerminalExec,
                                "Start/Stop TeraTerm");
            toolTip1.SetToolTip(this.VerifyEEPROMBottom, "Verify EEPROM");
            toolTip1.SetToolTip(this.VerifyFlashButton,
                                "Verify Flash Memory");
            toolTip1.SetToolTip(this.WriteBothButton,
                                "Write Both(Flash & EEPROM)");
            toolTip1.SetToolTip(this.WriteEEPROMButton, "Write EEPROM");
            toolTip1.SetToolTip(this.WriteFuseButton, "Set Fuse data");
            toolTip1.SetToolTip(this.WriteLockBitButton, "Set Lockbits");
            toolTip1.SetToolTip(this.BatJobButton,
                                "Write (Fuse, Flash, EEPROM, Lockbit)");
            #endregion

            // Clears the startup flag set at the top of the constructor. It is the last step, so
            // every assignment above still counts as initialization.
            initializing = false;
        }
        #endregion ここまで MainForm() 

        #region double ShowFileVersion(string pathname)
        double ShowFileVersion(string pathname)
        {
            FileInfo fi;             // ファイル情報オブジェクト
            string product;
            FileVersionInfo fv;

            if (File.Exists(pathname))
            {
                fi = new FileInfo(pathname);
                fv = FileVersionInfo.GetVersionInfo(pathname);
                product = fv.ProductVersion;
                product = product.Replace(" ", "");

                // Prints the path left-aligned in 46 columns, the version left-aligned in 10, and
                // the size right-aligned in 10 with thousands separators.
                LogFormatPuts("{0,-46} ver = {1,-10}, size = {2,10:N0} Bytes",
                              pathname, product, fi.Length);

                char[] separator = new char[] { ' ', ',', '.' };
                string[] sa = product.Split(separator);
                if (sa.Length >= 2)
                {
                    // Parsing with the invariant culture keeps '.' as the decimal point whatever
                    // the user's locale is.
                    return double.Parse(sa[0] + "." + sa[1].PadLeft(2, '0'), System.Globalization.CultureInfo.InvariantCulture);
                }
                return 0.0;
            }

            // File isn't found.
            LogFormatPuts("{0,-46} isn't found. (0)", pathname);
            return -1.0;
        }
        #endregion double ShowFileVersion(string pathname)

        #region ShowSystem() -> Convert System version Value to string.
        /// <summary>
        /// Logs the Windows edition, the service pack and the process bitness, followed by the
        /// runtime versions. It returns false without logging anything if GetVersionEx fails, and
        /// true otherwise.
        /// </summary>
        bool ShowSystem()
        {
            // retrieve product version and build information
            string sOSVersion = ERR;
            OSVERSIONINFOEX osVersionInfo = new OSVERSIONINFOEX();

            OperatingSystem os = System.Environment.OSVersion;
            // GetVersionEx requires the structure size to be set before the call. That is why it
            // is filled in here from the marshalled size of OSVERSIONINFOEX.
            osVersionInfo.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
            if(!GetVersionEx(ref osVersionInfo))
            {
                return false;
            }

            if (os.Platform == PlatformID.Win32NT)
            {
                // Windows NTかどうかでサポート判定。
                if (os.Version.Major > 4)
                {
                    // The name starts as ERR and becomes "Microsoft " only for major versions
                    // above 4. NT versions not matched below, such as major 6 minor 2 or higher,
                    // log just "Microsoft " plus the service pack and bitness.
                    sOSVersion = "Microsoft ";
                }

                if (os.Version.Major == 6)
                {
                    // Windows Vista / Server 2008
                    if (os.Version.Minor == 0)
                    {
                        // wProductType tells a workstation apart from a server for the same
                        // version number, for example 6.1, which is either Windows 7 or Server
                        // 2008 R2.
                        if (osVersionInfo.wProductType == VER_NT_WORKSTATION)
                            sOSVersion += "Windows Vista";
                        else
                            sOSVersion += "Windows Server 2008";
                    }
                    // Windows 7 / Server 2008 R2
                    else if (os.Version.Minor == 1)
                    {
                        if (osVersionInfo.wProductType == VER_NT_WORKSTATION)
                            sOSVersion += "Windows 7";
                        else
                            sOSVersion += "Windows Server 2008 R2";
                    }
                }
                else if (os.Version.Major == 5)
                {
                    // Windows Server 2003
                    if (os.Version.Minor == 2)
                    {
                        // For 5.2, the checks run in this order: the R2 system metric, the storage
                        // and home server suite bits, a workstation in a 64-bit process, and
                        // finally plain Server 2003.
                        if (GetSystemMetrics(SM_SERVERR2) != 0)
                        {
                            sOSVersion += "Windows Server 2003 R2";
                        }
                        else if ((osVersionInfo.wSuiteMask & VER_SUITE_STORAGE_SERVER) > 0)
                        {
                            sOSVersion += "Windows Storage Server 2003";
                        }
                        else if ((osVersionInfo.wSuiteMask & VER_SUITE_WH_SERVER) > 0)
                        {
                            sOSVersion += "Windows Home Server";
                        }
                        else if (osVersionInfo.wProductType == VER_NT_WORKSTATION &&
                            IntPtr.Size == 8)
                        {
                            sOSVersion += "Windows XP Professional x64 Edition";
                        }
                        else
                        {
                            sOSVersion += "Windows Server 2003";
                        }
                    }
                    // Windows XP
                    else if (os.Version.Minor == 1)
                    {
                        sOSVersion += "Windows XP";
                    }
                    // Windows 2000
                    else if (os.Version.Minor == 0)
                    {
                        sOSVersion += "Windows 2000";
                    }
                }
                // Service Pack
                if (osVersionInfo.szCSDVersion.Length > 0)
                {
                    // Example: Windows 7 with "Service Pack 1" in a 64-bit process gives
                    // "Microsoft Windows 7 Service Pack 1, 64-bit".
                    sOSVersion = sOSVersion + " " + osVersionInfo.szCSDVersion;
                }
                // IntPtr.Size reflects the process, not the OS, so a 32-bit process on 64-bit
                // Windows logs ", 32-bit".
                if (IntPtr.Size == 4)
                {
                    sOSVersion += ", 32-bit";
                }
                else
                {
                    sOSVersion += ", 64-bit";
                }
            }
            else if (os.Platform == PlatformID.Win32Windows)
            {
                // Win95/98/98/MEは未サポート。
                sOSVersion = "This sample does not support this version of Windows.";
            }
            // 2014.06.15
            LogFormatPuts("{0} (Platform {1} Version {2}.{3} Build {4})",
                          sOSVersion,
                          os.Platform,
                          os.Version.Major,
                          os.Version.Minor,
                          os.Version.Build);
            // ImageRuntimeVersion is the runtime this assembly was built against. The same
            // variable is then reused for the runtime that is actually running.
            string ImageRuntimeVersion 
                = System.Reflection.Assembly.GetExecutingAssembly().ImageRuntimeVersion;
            LogFormatPuts("CLR Build Time version = {0}", ImageRuntimeVersion);

            ImageRuntimeVersion 
                = System.Runtime.InteropServices.RuntimeEnvironment.GetSystemVersion();

            LogFormatPuts("CLR Run   Time version = {0}", ImageRuntimeVersion);
            return true;
        }
        #endregion

        /// <summary>
        /// Runs the startup checks on the folder of the given avrdude path. The order is: system
        /// info, terminal tool, DLLs, every cmd_names entry, then a click on ReConfButton. It
        /// returns false at once for a null or empty path. Otherwise the result reflects only the
        /// cmd_names check, so a missing terminal tool or DLL does not make it false.
        /// </summary>
        bool CheckFiles(string path)
        {
            bool b = true;
            double dVer;
            
            if (path == null || path.Length == 0) return false;

            string fpath = Path.GetDirectoryName(path);

            ShowSystem();

            // 2012.05.27
            // get from [exe.config] file data.
            if (Avrdude.Properties.Settings.Default.terminal_tool != null)
            {
                TTERM_image = Avrdude.Properties.Settings.Default.terminal_tool;
            }
            if (Avrdude.Properties.Settings.Default.terminal_options != null)
            {
                TTERM_opt = Avrdude.Properties.Settings.Default.terminal_options;
            }

            // If the tool exists, it is logged and TTermOK is set. If it is missing and Is64Bit()
            // is false, the terminal group is disabled straight away.
            if (File.Exists(TTERM_image))
            {
                #region ***** teraterm.exe - file ****

                // teraterm.exe の確認.
                // -------
                LogFormatPuts("-- TeraTerm = '{0}' --", TTERM_image);

                if (TTERM_opt != null)
                {
                    LogFormatPuts("--  options = '{0}' --", TTERM_opt);
                }

                ShowFileVersion(TTERM_image);
                TTermOK = true;
                #endregion
            }
            else if (!Is64Bit())
            {
                // 32bit.
                WarnPuts(string.Format("TeraTerm ({0}) isn't found", TTERM_image));
                TTermOK = false;
                groupTerminal.Enabled = false;
            }
            else
            {
                // 64Bit.
                TTERM_image = TTERM_image.Replace("Program Files",
                                                  "Program Files (x86)");
                if (File.Exists(TTERM_image))
                {
                    LogFormatPuts("-- TeraTerm = '{0}' --", TTERM_image);

                    if (TTERM_opt != null)
                    {
                        LogFormatPuts("--  options = '{0}' --", TTERM_opt);
                    }

                    ShowFileVersion(TTERM_image);
                    TTermOK = true;
                }
                else
                {
                    WarnPuts(string.Format("{0} isn't found", TTERM_image));
                    TTermOK = false;
                    groupTerminal.Enabled = false;
                }
            }

            //
            // DLLのファイルチェック
            //
            LogPuts("-- Check DLL files. --");
            
            string[] dll_string = { FTD2XX_DLL, LIBUSB0_DLL};
            foreach (string name in dll_string)
            {
                string sPath;

                // SearchPathName returns null when the DLL is not found. The "(1)" suffix marks
                // the FTD2XX_DLL case in the log.
                sPath = SearchPathName(name);
                if (sPath == null)
                {
                    if (name == FTD2XX_DLL)
                    {
                        LogFormatPuts("{0,-46} isn't found. (1)", name);
                    }
                    else
                    {
                        LogFormatPuts("{0,-46} isn't found.", name);
                    }
                }
                else
                {
                    dVer = ShowFileVersion(sPath);
                    if (name == FTD2XX_DLL)
                    {
                        // With the encoding from ShowFileVersion, 2.08 means version 2.8. So
                        // "2.8.14" passes, while "2.4.6" gives 2.04 and triggers the warning. A
                        // result of 0 or -1 also falls below the threshold.
                        if (dVer < 2.08)
                        {
                            LogPuts("Update of a FTDI driver is needed.");
                            WarnPuts("==> http://www.ftdichip.com/Drivers/D2XX.htm");
                            // WaitMS(1500) pauses for 1.5 seconds, giving the user time to see the
                            // warning before the checks continue.
                            WaitMS(1500); // 1.5 seconds
                        }
                    }
                    else if (name == LIBUSB0_DLL)
                    {
                        if (dVer < 1.02)
                        {
                            LogPuts("Update of a libusb-win32 is needed.");
                            WarnPuts("==> http://sourceforge.net/projects/libusb-win32/files/libusb-win32-releases/");
                            WaitMS(1500);
                        }
                    }
                }
            }

            //
            // プログラム・ファイルの存在チェック
            // cmd_names = cmd string array.
            //
            LogPuts("-- Check avrdude (DORRAREL) files. --");
            foreach (string file_name in cmd_names)
            {
                // Each name is looked up beside the given path. For example, a path of
                // "D:\avr\avrdude.exe" checks "D:\avr\" followed by the name. Any missing file
                // makes the result false, but the loop still checks and logs the rest.
                if (!File.Exists(fpath + "\\" + file_name))
                {
                    b = false;
                    LogFormatPuts("{0,-46} isn't found. (2)", file_name);
                }
            }

            if (b)
            {
                LogPuts("-- avrdude files (OK). --");
            }
            else
            {
                WarnPuts("-- avrdude files (NG). --");
            }

            //
            // ReConfButton 強制クリック
            //
            ReConfButton.PerformClick();

            return b;
        }

        #region VersionInfo()
        void VersionInfo()
        {
            // アセンブリ情報(#2). =================================
            string i_ver = Application.ProductVersion;
            string i_name = Application.ProductName;
            string i_company = Application.CompanyName;
            System.Reflection.Assembly myAssembly
                        = System.Reflection.Assembly.GetEntryAssembly();

            string t_copy = "-";
            object[] cs_attribs
                        = myAssembly.GetCustomAttributes(
                            typeof(AssemblyCopyrightAttribute), false);
            if (cs_attribs != null && cs_attribs.Length > 0)
            {
                t_copy = ((AssemblyCopyrightAttribute)(cs_attribs[0])).Copyright;
            }

            string t_title = "-";
            object[] ds_attribs
                        = myAssembly.GetCustomAttributes(
                            typeof(AssemblyDescriptionAttribute), false);
            if (ds_attribs != null && ds_attribs.Length > 0)
            {
                t_title = ((AssemblyDescriptionAttribute)(ds_attribs[0])).Description;
            }
            // =====================================================
            LogPuts("***** Version Infomation *****");     // 20130924b
            LogFormatPuts("-- {0}, ver {1} --", i_name, i_ver);
            LogFormatPuts("-- {0} --", t_title);
            LogFormatPuts("-- {0} --", t_copy);

            if (AvrdudeComboBox.Text != null)
            {
                if (!File.Exists(AvrdudeComboBox.Text))
                {
                    WarnPuts("-- Set avrdude.exe file. --");
                    return;
                }

                //
                // in file and out files read ++++++++++++++++
                //
                if (!CheckFiles(AvrdudeComboBox.Text))
                {
                    WarnPuts("-- Check DLL, EXE Files. --");
                    // グループ　再設定->STOP+Edit Fileイネーブル
                    MainFormEnable(false);
                    // Avrdude ソフトウエア　Set のみ ONにする。
                    groupAvrdude.Enabled = true;
                }
            }
        }
        #endregion

        #region MainForm_Load
        /// <summary>
        /// Load order: enable double buffering, run VersionInfo and its file checks, fill the bit
        /// clock items, reset the MCU type to Default, then ShowLastLine.
        /// </summary>
        void MainForm_Load(object sender, EventArgs e)
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            LogPuts("---- Set Default Settings ----");

            this.VersionInfo();

            // ビット・クロック
            this.SetBitClockItems();

            Change_MCUtype(MCU.Default);

            ShowLastLine();
        }
        #endregion

        #region 設定ファイル.
        /// <summary>
        /// Copies the window geometry and control values into the saved settings and writes them
        /// with Save(). Any exception skips the remaining assignments and the Save call. It is
        /// reported in a message box and logged as NG.
        /// </summary>
        void SaveSettings()
        {
            bool bError = false;

            try
            {
                // A non-positive Left or Top is stored as 100, so a window placed exactly at 0
                // reopens at 100.
                if (this.Left > 0) Properties.Settings.Default.Left = this.Left; else  Properties.Settings.Default.Left = 100;
                if (this.Top > 0) Properties.Settings.Default.Top = this.Top; else  Properties.Settings.Default.Top = 100;

                int len;
                // Bottom minus Top equals the window's height. A non-positive result is stored as
                // 0, which the constructor then ignores.
                len = this.Bottom - this.Top;
                if (len > 0) Properties.Settings.Default.Height = len; else Properties.Settings.Default.Height = 0;

                len = this.Right - this.Left;
                if (len > 0) Properties.Settings.Default.Width = len; else Properties.Settings.Default.Width = 0;

                // Every "_orig" anywhere in the path is removed. For example,
                // "C:\avr\avrdude_orig.exe" is saved as "C:\avr\avrdude.exe", so the next start
                // selects the plain executable.
                Properties.Settings.Default.Avrdude = AvrdudeComboBox.Text.Replace("_orig", "");

                // A setting is written only when an item is selected, so an unselected box keeps
                // the previously saved value.
                if (ProgrammerComboBox.SelectedIndex >= 0)
                    Properties.Settings.Default.Programmer = ProgrammerComboBox.SelectedItem.ToString();
                if (PortComboBox.SelectedIndex >= 0)
                    Properties.Settings.Default.Port = PortComboBox.SelectedItem.ToString();

                if ((DeviceComboBox.SelectedIndex >= 0) && (DeviceComboBox.SelectedItem != null))
                    Properties.Settings.Default.Device = DeviceComboBox.SelectedItem.ToString();

                Properties.Settings.Default.DisplayWindow = VerboseCheck.Checked;
                Properties.Settings.Default.CommandLineOption = CommandLineOptionTextBox.Text;
                Properties.Settings.Default.FlashFile = FlashFileComboBox.Text;
                Properties.Settings.Default.EEPROMFile = EEPROMFileComboBox.Text;

                Properties.Settings.Default.Mode = shrinkMenuItem.Checked;

                // These hold the values CheckFiles may have changed, for example the x86 retry
                // path.
                Properties.Settings.Default.terminal_tool = TTERM_image;
                Properties.Settings.Default.terminal_options = TTERM_opt;

                Properties.Settings.Default.Save();     // 2012.09.06
            }
            catch (Exception x)
            {
                // Puts each "(" on a new line to shorten the message's lines. For example, "Error
                // (file)" becomes "Error \r\n(file)".
                string sErr = x.Message.Replace("(", "\r\n(");
                MessageBox.Show(sErr, "Error(exe.config File)", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                bError = true;
            }

            //
            // 記録ステイタス
            //
            if (bError)
            {
                LogPuts("-- SaveSttings (NG) --");
            }
            else
            {
                LogPuts("-- SaveSttings (OK) --");
            }
        }
        #endregion

        #region MainForm_FormClosed(object sender, FormClosedEventArgs e)
        /// <summary>
        /// Saves on FormClosed, which runs before the form is disposed, so the control values are
        /// still readable here.
        /// </summary>
        void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // 「アプリ終了」直前に値を保存しておく
            SaveSettings();
        }
        #endregion
    }
}
