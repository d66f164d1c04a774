/*
 * Part of the main window of a Windows front end for the avrdude programmer tool: constants for
 * file, programmer and option names, the form's state and controls, and helper methods. The
 * helpers enable or disable control groups, fill the programmer-port and terminal-port lists from
 * serial ports, WMI and FTDI USB serial numbers, find files on disk and on the PATH, and write to
 * the log box and status line. GetUsbInfo fills ftdiSerials, which PortComboBoxUpdate and
 * ShowComPortDetail then read. Every log helper appends through the shared CmdsString builder and
 * ends by scrolling to the last line.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using Microsoft.Win32;
using System.Collections;
using System.Collections.Generic;
using Avrdude.Branch;
using System.Management;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Text;
using System.IO.Ports;
using System.Threading;

namespace Avrdude
{
	/// <summary>
	/// MainForm Class
	/// </summary>
	public partial class MainForm : Form
	{
		const string AVRDUDE_EXE = "avrdude.exe";               // ★Default executable file
		const string AVRDUDE_ORIG = "avrdude_orig.exe";         // Original executable file for write timing issues.
		/// <summary>
		/// Base name for a scratch file that avrdude runs can write and read back.
		/// </summary>
		const string AVRDUDE_TEMP_FILE_BASE = "_avrdude_tmp.";  // temporal file should not exist in the same folder.
		#region DISTRIBUTION_FILES
		const string AVRDUDE_HTML = @"avrdude-html\avrdude.html";  // Help page (UpdateInfo).
		const string AVRDUDE_GUI = "avrdude-GUI.exe";           // This program.
		const string AVRDUDE_GUIC = "avrdude-GUI.exe.config";   // This program's settings.
		const string AVRDUDE_CONF = "avrdude.conf";
		const string AVRDUDE_RC = "avrdude.rc";
		const string AVRDUDE_ORIG_CONF = "avrdude_orig.conf";
		const string BOOTLOADHID = "bootloadHID.exe";
		const string FUSE = "fuse.txt";
		const string HIDSPX_G = "hidspx-GUI.exe";
		const string PICSPX_G = "picspx-GUI.exe";
		const string PTHREADGC2_DLL = "pthreadGC2.dll";
		const string SREC_CAT = "srec_cat.exe";
		const string SREC_CMP = "srec_cmp.exe";
		const string SREC_INFO = "srec_info.exe";
		const string USBTOOL = "usbtool.exe";
		const string FTD2XX_DLL = "ftd2xx.dll";             // FTDI D2XX driver.
		const string LIBUSB0_DLL = "libusb0.dll";           // libusb-win32 driver.
		#endregion
		#region PROGRAMMER_NAME
		const string AVRISPV2 = "avrispv2";         // AVRISP v2.
		const string AVRISPMK2 = "avrispmkII";      // ATMEL Original Program. 
		const string HIDSPX = "hidspx";             // HIDASP.
		const string PICSPX = "picspx";             // PICSPX.
		const string PICKIT2 = "pickit2";           // Microchip PICKIT2
		const string USBASP = "usbasp";             // USBasp.
		const string FLIP2 = "flip2";               // FLIP.
		const string ARDUINO = "arduino";           // Arduino bootloader.
		const string BLOADHID = "bootloadHID";      // BOOTLOAD_HID.
		const string STK500V2 = "stk500v2";         // STK500.
		#endregion


		/// <summary>
		/// Fixed baud options: the slower one is for writing fuses; the other is the normal rate.
		/// </summary>
		const string FT_FUSE_OPT = "-B 4800";        // Ftdi BAUD Option for Fuse set.
		const string FT_DEFAULT_OPT = "-B 19200";    // Ftdi BAUD Option for Default.

		/// <summary>
		/// Markers in text that flag TPI, Xmega or bootloader targets.
		/// </summary>
		const string TPI_TAG = "<TPI>";
		const string XMEGA_TAG = "<Xmega>";
		const string BLOADER_TAG = "<Bloader>";

		const int X_MAX = 640;      // MainForm MAX X (Width)
		const int Y_MAX = 600;      // MainForm MAX Y
		const int hidspx_adj = 50;
		const int avrispv2_wait = 1000;
		/// <summary>
		/// Log size in characters, passed to LogCompaction by ReloadConf (1,536,000).
		/// </summary>
		const int LOG_SIZE_OK = 1536000;

		#region OSVERSIONINFOEX
		/// <summary>
		/// Version and suite flag values for OSVERSIONINFOEX, filled by the GetVersionEx import
		/// below.
		/// </summary>
		const string ERR = "unknown";
		const int VER_NT_WORKSTATION = 1;
		const int VER_NT_DOMAIN_CONTROLLER = 2;
		const int VER_NT_SERVER = 3;
		const int VER_SUITE_SMALLBUSINESS = 1;
		const int VER_SUITE_ENTERPRISE = 2;
		const int VER_SUITE_TERMINAL = 16;
		const int VER_SUITE_DATACENTER = 128;
		const int VER_SUITE_SINGLEUSERTS = 256;
		const int VER_SUITE_PERSONAL = 512;
		const int VER_SUITE_BLADE = 1024;
		const int VER_SUITE_STORAGE_SERVER = 8192;
		const int VER_SUITE_WH_SERVER = 32768;
		const int SM_SERVERR2 = 89;
		[DllImport("kernel32.dll")]
		private static extern bool GetVersionEx(ref OSVERSIONINFOEX osVersionInfo);
		#endregion
		//
		#region OS_dependent
		[DllImport("user32.dll")]
		static extern int GetSystemMetrics(int nIndex);
		//
		static bool Is64Bit()
		{
			// Reports the bitness of this process, not of Windows, because a pointer is 8 bytes
			// only in a 64-bit process; SearchPathName uses it to pick SysWow64 or System32.
			if (IntPtr.Size != 8)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		#endregion
		//
		#region MainFormData
		string autoDetectDevice;
		/// <summary>
		/// Name of the programmer in use; WaitMS and ReloadConf read it, and it must not be null
		/// when ReloadConf runs.
		/// </summary>
		string currentProgrammer;
		string usedComPortNumber;
		string startup_title;       // ini CommandLine
		string TTERM_image;
		string TTERM_opt;
		MCU MCU_type;
		bool TTermOK = false;
		bool termToolStarted = false;
		bool fuseReadError;
		bool initializing;
		bool targetGo;
		Color saveBackColor = Color.Empty;
		Color saveForeColor = Color.Empty;
		Color saveTextColor = Color.Empty;
		string[] XmegaFuse;
		Process termProcess;
		Process editProcess;
		/// <summary>
		/// Sorted FTDI USB serial numbers, rebuilt by each GetUsbInfo call; an entry's position
		/// gives its "ftN" label in ShowComPortDetail.
		/// </summary>
		ArrayList ftdiSerials;
		/// <summary>
		/// Scratch builder reused by LogPuts and MsgPuts; each call clears it before it formats its
		/// line.
		/// </summary>
		StringBuilder CmdsString;
		string[] cmd_names;
		/// <summary>
		/// First stderr line captured from avrdude.
		/// </summary>
		string[] avrdude_error_msgs;	// captured 1st line of stderr.
		string extend_address;
		string[,] fusename;
		#endregion
		//
		#region Controls
		private System.ComponentModel.IContainer components;
		private GroupBox groupProgrammer;
		private ComboBox ProgrammerComboBox;
		private GroupBox groupFuse;
		private Label fuse2Label;
		private Label fuse0Label;
		private Label fuse1Label;
		private Button WriteFuseButton;
		private GroupBox groupDevice;
		private GroupBox groupAvrdude;
		private GroupBox groupFlash;
		private Button CMDpromptButton;
		private Button ReadFlashButton;
		private Button FlashFileButton;
		private GroupBox groupEEPROM;
		private Button WriteEEPROMButton;
		private Button ReadEEPROMButton;
		private Button EEPROMFileButton;
		private GroupBox groupLock;
		private Button WriteLockBitButton;
		private ProgressBar ProgressBar;
		private Button ProgramFlashButton;
		private Button VerifyFlashButton;
		private Button ChipEraseButton;
		private OpenFileDialog OpenFileDialog;
		private Button AvrdudeButton;
		private GroupBox SelectOptions;
		private ComboBox PortComboBox;
		private CheckBox VerboseCheck;
		private SaveFileDialog SaveFileDialog;
		private GroupBox groupOPtions;
		private TextBox CommandLineOptionTextBox;
		private Button VerifyEEPROMBottom;
		private Button AutoDetectButton;
		private GroupBox groupTerminal;
		private Button FlashDumpButton;
		private Button EEPROMdumpButtom;
		private TextBox LogTextBox;
		private Button WriteBothButton;
		private Button FindHexButton;
		private ToolTip toolTip1;
		private Button TerminalExec;
		private Button ComPortEnable;
		private ComboBox BaudComboBox;
		private ComboBox DebugPortComboBox;
		private Button ReConfButton;
		private GroupBox groupMode;
		private Label EFuseRaw;
		private Button FviewButton;
		private Button BatJobButton;
		private ComboBox AvrdudeComboBox;
		internal ComboBox FlashFileComboBox;
		internal TextBox fuse2Box;
		internal TextBox fuse0Box;
		internal TextBox fuse1Box;
		internal TextBox LockBitTextBox;
		internal ComboBox EEPROMFileComboBox;
		internal ComboBox DeviceComboBox;
		internal RichTextBox StatusLine;
		private MenuStrip MainMenu;
		private ToolStripMenuItem EditMenu;
		private ToolStripMenuItem SettingMenu;
		private ToolStripMenuItem ToolMenu;
		private ToolStripMenuItem HelpMenu;
		private ToolStripMenuItem fuseViewMenuItem;
		private ToolStripMenuItem LogClearMenuItem;
		private ToolStripMenuItem ListUSBDeviceMenuItem;
		private ToolStripMenuItem SetAvrdudeEXEMenuItem;
		private ToolStripMenuItem AvrdudeManualMenuItem;
		private ToolStripMenuItem GoAtmelWebSiteMenuItem;
		private ToolStripMenuItem AvrdudeConfMenuItem;
		private ToolStripMenuItem GUIexeconfigMenuItem;
		private ToolStripMenuItem ModeMenu;
		private ToolStripMenuItem verboseMenuItem;
		private ToolStripMenuItem shrinkMenuItem;
		private ToolStripMenuItem CMDPromptMenuItem;
		private ToolStripMenuItem ReloadPortRefreshMenuItem;
		private ToolStripMenuItem AboutMenuItem;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem selectALLMenuItem;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem FileMenu;
		private ToolStripMenuItem OpenMenuItem;
		private ToolStripMenuItem DeviceReadMenuItem;
		private ToolStripSeparator toolStripSeparator16;
		private ToolStripSeparator toolStripSeparator17;
		private ToolStripMenuItem WriteBothMenuItem;
		private ToolStripMenuItem WriteBatchMenuItem;
		private ToolStripMenuItem WriteFlashMenuItem;
		private ToolStripMenuItem WriteEepromMenuItem;
		private ToolStripSeparator toolStripSeparator18;
		private ToolStripMenuItem ExitMenuItem;
		private ToolStripMenuItem CutMenuItem;
		private ToolStripMenuItem CopyMenuItem;
		private ToolStripMenuItem PasteMenuItem;
		private ToolStripMenuItem SetfuseInfoMenuItem;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem toolStripMenuItem3;
		private ToolStripMenuItem toolStripMenuItem4;
		private ToolStripMenuItem toolStripMenuItem5;
		private ToolStripMenuItem undoMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private TableLayoutPanel tableLayoutPanel1;
		private TableLayoutPanel tableLayoutPanel2;
		private ToolStripMenuItem oPenFolderToolStripMenuItem;
		private ToolStripMenuItem checkExeconfigToolStripMenuItem;
		private RadioButton XmegaMode;
		private RadioButton TpiMode;
		private RadioButton DefaultMode;
		private TableLayoutPanel tableLayoutPanel3;
		private ToolStripMenuItem McuMenuItem;
		private ToolStripMenuItem defaultToolStripMenuItem;
		private ToolStripMenuItem tPIToolStripMenuItem;
		private ToolStripMenuItem xmegaToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private CheckBox VerifyEnable;
		private ToolStripMenuItem flashFileToolStripMenuItem;
		private ToolStripMenuItem analyzeToolStripMenuItem;
		private ToolStripMenuItem dumpToolStripMenuItem;
		private ToolStripMenuItem eEPROMFileToolStripMenuItem;
		private ToolStripMenuItem analyzeToolStripMenuItem1;
		private ToolStripMenuItem dumpToolStripMenuItem1;
		internal TextBox fuse5Box;
		private Label fuse5Label;
		internal TextBox fuse4Box;
		private Label fuse4Label;
		private ComboBox BitClockComboBox;
		private CheckBox ResetEnable;
		private ComboBox MemSelBox;
		private ToolStripMenuItem DumpAllMenuItem;
		private ToolStripMenuItem boardsViewToolStripMenuItem;
		#endregion
		//
		#region PROGRAMDeclaration
		// enable or disable the controls of the main window
		private void MainFormEnable(bool flag)
		{
			groupProgrammer.Enabled = flag;
			groupDevice.Enabled = flag;
			groupAvrdude.Enabled = flag;
			groupFlash.Enabled = flag;
			// A TPI target keeps the EEPROM group disabled even when flag is true.
			if (MCU_type == MCU.TPI)
			{
				groupEEPROM.Enabled = false;
			}
			else
			{
				groupEEPROM.Enabled = flag;
			}
			groupFuse.Enabled = flag;
			groupLock.Enabled = flag;
			SelectOptions.Enabled = flag;
			groupOPtions.Enabled = flag;
			// The terminal group is only changed when the terminal tool is available; if no COM
			// port exists it stays off, and a warning is shown only when enabling.
			if (TTermOK == true)
			{
                string[] comPorts = System.IO.Ports.SerialPort.GetPortNames();
				if (comPorts.Length == 0)
				{
					groupTerminal.Enabled = false;
					if (flag == true)
					{
						WarnPuts("COM PORT isn't found.");
					}
				}
				else
				{
					groupTerminal.Enabled = flag;
				}
			}
			groupMode.Enabled = flag;
			BatJobButton.Enabled = flag;
			CMDpromptButton.Enabled = flag;
			ChipEraseButton.Enabled = flag;
			VerboseCheck.Enabled = flag;
			FindHexButton.Enabled = flag;
			FviewButton.Enabled = flag;
			ReConfButton.Enabled = flag;
			TerminalExec.Enabled = flag;
			WriteBothButton.Enabled = flag;
			// A bootloader programmer, or a failed fuse read, keeps fuse, lock-bit and chip-erase
			// writes disabled whatever flag is. This branch sets ChipEraseButton after the line
			// above, so its value is the one that holds.
			if (IsBootLoader(ProgrammerComboBox.Text) || fuseReadError)
			{
				WriteFuseButton.Enabled = false;
				WriteLockBitButton.Enabled = false;
				ChipEraseButton.Enabled = false;
			}
			else
			{
				WriteFuseButton.Enabled = flag;
				WriteLockBitButton.Enabled = flag;
				ChipEraseButton.Enabled = flag;
			}
			if (flag == false)
			{
				// When disabling, repaint now so the greyed controls show before any long blocking
				// work that follows.
				this.Refresh();
			}
        }

        // get ShortPathName
        private static string GetShortPath(string longPath)
        {
            // 260 characters is the Windows MAX_PATH limit. The API's return count is not checked,
            // so the result is whatever text it wrote into the buffer.
            const Int32 bufferMax = 260;
            var shortPathBuffer = new StringBuilder(bufferMax);
            GetShortPathName(longPath, shortPathBuffer, bufferMax);
            return shortPathBuffer.ToString();
        }
        [DllImport("kernel32.dll")]
        static extern int GetShortPathName(String longPath, StringBuilder shortPathBuffer, int bufferSize);

        // Show Win32_COM-Port Detail
		private void ShowComPortDetail()
		{
			try
			{
				// Keyed by COM number, so the ports log in numeric order (COM2 before COM10); a
				// second entry with the same number throws and ends up in the general catch.
				SortedList<int, string> ports = new SortedList<int, string>();
				ManagementClass mc = new ManagementClass("Win32_PnPEntity");
				foreach (ManagementObject mo in mc.GetInstances())
				{
					var name = (string)mo.GetPropertyValue("Name");
					if (name.IndexOf("(COM") >= 0)
					{
						// Example: "USB Serial Port (COM3)" gives i = 16, s becomes "3", num = 3,
						// and the display name is the text before the space before "(COM", which
						// is "USB Serial Port".
						int i = name.IndexOf("(COM");
						if (i > 1)
						{
							var s = name.Substring(i);
							s = s.Replace("(COM", string.Empty);
							s = s.Replace(")", string.Empty);
							int num;
							if (int.TryParse(s, out num))
							{

								string serial;
								var id = (string)mo.GetPropertyValue("DeviceID");
								if (id.IndexOf("FTDIBUS") >= 0)
								{
									// For the two FTDI product IDs handled here, removing the bus
									// prefix and the trailing port suffix leaves only the serial:
									// "FTDIBUS\VID_0403+PID_6001+XYZA\0000" becomes "XYZ".
									if (id.IndexOf("PID_6001") >= 0)
									{
										id = id.Replace(@"FTDIBUS\VID_0403+PID_6001+", string.Empty);
										id = id.Replace(@"A\0000", string.Empty);
									}
									else if (id.IndexOf("PID_6010") >= 0)
									{
										id = id.Replace(@"FTDIBUS\VID_0403+PID_6010+", string.Empty);
										id = id.Replace(@"B\0000", string.Empty);
									}
									else
									{
										id = string.Empty;
									}
								}
								else
								{
									id = string.Empty;
								}
								if (id.Length > 0)
								{
									// Example: "USB Serial Port 'XYZ'=ft0" when XYZ is first in
									// ftdiSerials; a serial missing from that list shows as ft-1.
									serial = string.Format("{0} '{1}'=ft{2}", name.Substring(0, i - 1), id, ftdiSerials.IndexOf(id));
								}
								else
								{
									serial = name.Substring(0, i - 1);
								}
								// Port number 0 is never listed.
								if (num != 0)
								{
									ports.Add(num, serial);
								}
							}
						}
					}
				}
				foreach (var kvp in ports)
				{
					LogFormatPuts("COM{0, -2} = {1}", kvp.Key, kvp.Value);
				}
			}
			catch (ManagementException)
			{
				WarnPuts("ShowComPortDetail(): Win32_PnPEntity isn't found.");
			}
			catch (NullReferenceException)
			{
				// A device with no Name or DeviceID gives a null cast, and the dereference lands
				// in this handler.
				WarnPuts("ShowComPortDetail(): COM Port isn't found.");
			}
			catch (Exception ex)
			{
				WarnPuts(String.Format("ShowComPortDetail() failed: {0}", ex.ToString()));
			}
		}
        // Get USB Device information
		private void GetUsbInfo(bool verb = true)
		{
			verb = false;
			// Trigger the query and print the result
			if (verb)
			{
				LogPuts("==== Get FTDI serial numbers ====");
			}
            // The list is cleared first, so a failed query leaves it empty instead of holding
            // stale serials.
            ftdiSerials.Clear();
            try
            {
                var searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_USBControllerDevice");
                foreach (ManagementObject queryObj in searcher.Get())
                {
                    // Dependent is a WMI object path. The +7 moves past the six-character ="USB\
                    // marker and the escaping backslash after it, and the quotes are then removed.
                    string deviceId = (string)queryObj["Dependent"];
                    int index = deviceId.IndexOf("=\"USB\\");
                    if (index < 0)
                    {
                        continue;
                    }
                    deviceId = deviceId.Substring(index + 7);
                    deviceId = deviceId.Replace("\"", string.Empty);

                    // Only the two FTDI VID/PID pairs are kept; the serial is the text after the
                    // last backslash.
                    if (deviceId.IndexOf(@"VID_0403&PID_6001\") < 0 && deviceId.IndexOf(@"VID_0403&PID_6010\") < 0)
                    {
                        continue;
                    }
                    index = deviceId.LastIndexOf('\\');
                    string serial;
                    if (index > 0)
                    {
                        serial = deviceId.Substring(index + 1);
                        ftdiSerials.Add(serial);
                    }
                    else
                    {
                        serial = string.Empty;
                    }
                }
                // Sorting fixes the order, so the ftN index stays the same for a given set of
                // connected devices.
                ftdiSerials.Sort();
                int num = 0;
                foreach (string serial in ftdiSerials)
                {
                    const string label = "FTDI(USB)";
                    if (verb)
                    {
                        LogFormatPuts("{0} ft{1}=\"{2}\"", label, num, serial);
                        ++num;
                    }
                }
            }
            catch (ManagementException)
            {
                WarnPuts("GetUsbInfo(): FTDI serial PORT isn't found.");
            }
            catch (System.Exception ex)
            {
                WarnPuts("GetUsbInfo() error occurred while querying for WMI data: " + ex.Message);
            }
        }
        // list com ports to the combobox.
        private void PortComboBoxUpdate()
        {
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            Array.Sort(ports, new StringComparer());
            PortComboBox.BeginUpdate();
            PortComboBox.Items.Clear();
            // Entries in order: a blank first, then the FTDI serials, "avrdoper", the COM ports,
            // LPT1, LPT2 and "usb".
            PortComboBox.Items.Add(string.Empty);
            GetUsbInfo(!initializing);
            foreach (string serial in ftdiSerials)
            {
                PortComboBox.Items.Add(serial);
            }
            PortComboBox.Items.Add("avrdoper");
            foreach (string s in ports)
            {
                // Ports whose name contains "CNC" are skipped, here and in ComPortUpdate.
                if (s.Length <= 0 || s.IndexOf("CNC") >= 0)
                {
                    continue;
                }
                PortComboBox.Items.Add(s);
            }
            PortComboBox.Items.Add("LPT1");
            PortComboBox.Items.Add("LPT2");
            PortComboBox.Items.Add("usb");
            // If the free-form options already contain -P, the blank entry is selected instead of
            // the saved port from the settings.
            if (CommandLineOptionTextBox.Text.IndexOf("-P") >= 0)
            {
                PortComboBox.SelectedIndex = 0;
            }
            else
            {
                // If the saved port is no longer in the list, no entry is selected.
                for (int i = 0; i < PortComboBox.Items.Count; i++)
                {
                    if (PortComboBox.Items[i].ToString() == Avrdude.Properties.Settings.Default.Port)
                    {
                        PortComboBox.SelectedIndex = i;
                        if (VerboseMode())
                        {
                            LogFormatPuts("Set default port[{0}]", Avrdude.Properties.Settings.Default.Port);
                        }
                        break;
                    }
                }
            }
            PortComboBox.EndUpdate();
        }
        // list com ports to the combobox.
		private void ComPortUpdate(bool log)
		{
			string currentComPort = string.Empty;
			// The old count is kept so that only the net change is logged; one port added and one
			// removed shows as unchanged.
			int orgPortCnt = DebugPortComboBox.Items.Count;
			if (DebugPortComboBox.SelectedItem != null)
			{
				currentComPort = DebugPortComboBox.SelectedItem.ToString();
			}
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            DebugPortComboBox.BeginUpdate();
            DebugPortComboBox.Items.Clear();
            if (ports.Length == 0)
			{
				groupTerminal.Enabled = false;
			}
			else
			{
				if (TTermOK == false)
				{
					groupTerminal.Enabled = false;
				}
                // Sorted with the project's StringComparer class, as in PortComboBoxUpdate.
                Array.Sort(ports, new StringComparer());
                foreach (string s in ports)
                {
                    if (s.Length <= 0 || s.IndexOf("CNC") >= 0)
                    {
                        continue;
                    }
                    DebugPortComboBox.Items.Add(s);
                }
			}
			int num = DebugPortComboBox.Items.Count - orgPortCnt;
			if (log)
			{
				LogPuts("-- Available COM Ports --");
				ShowComPortDetail();
				if (num > 0)
				{
					LogFormatPuts("-- {0} Port Added --", num);
				}
				else if (num < 0)
				{
					LogFormatPuts("-- {0} Port Removed --", -num);
				}
				else
				{
					LogPuts("-- COM Ports unChanged --");
				}
			}
			// Select the first port, then move back to the port selected before the refresh if it
			// still exists.
			if (DebugPortComboBox.Items.Count > 0)
			{
				DebugPortComboBox.SelectedIndex = 0;
			}
			for (int n = 0; n < DebugPortComboBox.Items.Count; n++)
			{
				if (DebugPortComboBox.Items[n].ToString() == currentComPort)
				{
					DebugPortComboBox.SelectedIndex = n;
					break;
				}
			}
			DebugPortComboBox.EndUpdate();
		}
		// Search the path for the file.
		private string SearchPathName(string file)
		{
			// An empty PATH entry produces a path starting with a backslash. A missing PATH
			// variable throws here, before the try block.
			string[] pathList = Environment.GetEnvironmentVariable("Path").Split(';');
			string ret_fpath = null;
			string target;
			string fpath;
			try
			{
				// DLL lookup order: the folder of the selected avrdude executable, the current
				// directory, SysWow64 in a 64-bit process or System32 otherwise, and the Windows
				// folder. The PATH is searched after these.
				if (Path.GetExtension(file).ToLower() == ".dll")	// Is this a DLL?
				{
					// An empty or invalid avrdude path can throw here; the catch turns that into a
					// warning and a null result.
					target = Path.GetDirectoryName(AvrdudeComboBox.Text);
					if (Directory.Exists(target) == true) { 
						fpath = target + "\\" + file;
						if (File.Exists(fpath) == true)
						{
							return fpath;
						}
					}
					fpath = Environment.CurrentDirectory + "\\" + file;
					if (File.Exists(fpath) == true)
					{
						return fpath;
					}
					if (Is64Bit())
					{
						fpath = Path.GetFullPath(Environment.SystemDirectory + "\\..\\SysWow64\\" + file);
						if (File.Exists(fpath))
						{
							return fpath;
						}
					}
					else
					{
						fpath = Environment.SystemDirectory + "\\" + file;	/* "C:\Windows\System32"	*/
						if (File.Exists(fpath))
						{
							return fpath;
						}
					}
					target = Environment.GetEnvironmentVariable("windir");		/* "C:\Windows"	*/
					if (Directory.Exists(target) == true)
					{
						fpath = target + "\\" + file;
						if (File.Exists(fpath) == true)
						{
							return fpath;
						}
					}
				}
				// A bare name such as "srec_cat" is searched as "srec_cat.exe"; a DLL not found
				// above still gets a PATH search.
				if (Path.GetExtension(file) == string.Empty)
				{
					file = file + ".exe";
				}
				foreach (string s in pathList)
				{
					fpath = s + "\\" + file;
					if (File.Exists(fpath) == true)
					{
						return fpath;
					}
				}
				ret_fpath = null;
			}
			catch (Exception e)
			{
				WarnPuts(e.Message);
				ret_fpath = null;
			}
			return ret_fpath;
		}
		// Reset MakeAvrdudeCmds.conf
		private void ReloadConf()
		{
			// Compaction LogText
			LogCompaction(LOG_SIZE_OK);
			string programmerEntry;
			if (ProgrammerComboBox.Text.Length > 0)
			{
				programmerEntry = ProgrammerComboBox.Text;
			}
			else
			{
				return;
			}
			LogFormatPuts("-- ReloadConf '{0}' --", programmerEntry);
			if (AvrdudeInfo(infoMode.Reload))
			{
				#region ProgrammerComboBox
				// Reselects the entry that was shown before the reload; if currentProgrammer is
				// empty, it selects the saved default programmer instead.
				for (int i = 0; i < ProgrammerComboBox.Items.Count; i++)
				{
					if (currentProgrammer.Length > 0)
					{
						if (ProgrammerComboBox.Items[i].ToString() == programmerEntry)
						{
							ProgrammerComboBox.SelectedIndex = i;
							break;
						}
					}
					else
					{
						if (ProgrammerComboBox.Items[i].ToString() == Avrdude.Properties.Settings.Default.Programmer)
						{
							ProgrammerComboBox.SelectedIndex = i;
							break;
						}
					}
				}
				#endregion
				// Runs after the programmer selection is restored, and the two port lists are
				// rebuilt after that.
				ExtractProgrammerOptions();
				PortComboBoxUpdate();
				ComPortUpdate(false);
				LogPuts("ReloadConf (OK).");
			}
			else
			{
				LogPuts("ReloadConf (NG).");
			}
		}
		// Get the default text editor command path
		private static string GetDefaultTextEditorExePath()
		{
			string textFileType = string.Empty;
			string textFileExtKey = ".txt";
			// Reads the file type linked to .txt from HKEY_CLASSES_ROOT, then that type's
			// shell\open\command. An empty string means no editor was found.
			RegistryKey extKey = Registry.ClassesRoot.OpenSubKey(textFileExtKey);
			if (extKey != null)
			{
				textFileType = (string)extKey.GetValue(string.Empty);
				extKey.Close();
			}
			if (string.IsNullOrEmpty(textFileType))
			{
				return string.Empty;
			}
			else	// .txt =      txtfile
			{
				string commandText = string.Empty;

				string textEditorCommandKey = textFileType + @"\shell\open\command";
				RegistryKey key = Registry.ClassesRoot.OpenSubKey(textEditorCommandKey);

				if (key != null)
				{
					string s = (string)key.GetValue(string.Empty);
					key.Close();

					if (s == null)
						return commandText;

					s = s.Trim();
					if (string.IsNullOrEmpty(s))
						return commandText;

					// Quoted command: "C:\Tools\ed.exe" "%1" gives C:\Tools\ed.exe. Unquoted:
					// notepad.exe %1 gives notepad.exe.
					if (s[0] == '"')
					{
						int index = s.IndexOf('"', 1);
						if (index != -1)
						{
							commandText = s.Substring(1, index - 1);
						}
					}
					else
					{
						commandText = s.Replace(@" %1", string.Empty);
					}
				}
				return commandText;
			}
		}
		// Verbose Mode
		private bool VerboseMode()
		{
			if (VerboseCheck.Checked == true)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		// Wait ? ms.
		private void WaitMS(int ms)
		{
			// For the AVRISP mkII family the wait is always 1000 ms, longer or shorter than the ms
			// argument.
			switch (currentProgrammer)
			{
				case AVRISPV2:
				case AVRISPMK2:
				case "avrisp2":
					ms = avrispv2_wait;
					break;
			}

			Cursor.Current = Cursors.WaitCursor;
			// Sleeps on the calling thread, which is the UI thread for form handlers, so the
			// window does not respond during the wait.
			Thread.Sleep(ms);
			Cursor.Current = Cursors.Default;
		}
		// Drag & Drop Event
		private void MainForm_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
				foreach (string filename in filenames)
				{
					// If any dropped path is not an existing file (a folder, for example), no drop
					// effect is set and the drop is refused.
					if (!File.Exists(filename))
						return;
				}
				e.Effect = DragDropEffects.Copy;
			}
		}
		// Drop Event
		private void MainForm_DragDrop(object sender, DragEventArgs e)
		{
			string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
			for (int i = 0; i < filenames.Length; i++)
			{
				// Each file is passed to SetFileSpec in the order it was dropped.
				SetFileSpec(filenames[i]);
			}
			Activate();
		}
		// Log Compaction
		private void LogCompaction(int size)
		{
			int Length_cnt = LogTextBox.Text.Length;
			// Does nothing but scroll when the log is within size. Otherwise it keeps only command
			// lines (starting "> ") and result lines containing "(OK)" or "(NG)".
			if (size < Length_cnt)
			{
				StringBuilder sb = new StringBuilder(128);
				StringReader sr = new StringReader(LogTextBox.Text);
				sb.AppendLine();
				while (sr.Peek() > -1)
				{
					string line = sr.ReadLine();
					if (line.IndexOf("> ") == 0 || line.IndexOf("(OK)") > 0 || line.IndexOf("(NG)") > 0)
					{
						sb.AppendLine(line);
					}
					else
					{
						continue;
					}
				}
				sr.Close();

				LogTextBox.ResetText();
				// Example: size 100 and a 150-character summary: the first 50 characters are
				// dropped, then everything up to the first line break and the two characters of
				// that break, so no partial line is left.
				if (sb.ToString().Length > size)
				{
					sb.Remove(0, sb.ToString().Length - size);
					int ret = sb.ToString().IndexOf(Environment.NewLine);
					if (ret > 0)
					{
						sb.Remove(0, ret + 2);
					}
				}
				LogPuts(sb.ToString());
				sb.Length = 0;
				DateTime dt = DateTime.Now;
				LogFormatPuts("Now Log {0:N0} lines, {1:N0} chars.", LogTextBox.Lines.Length, LogTextBox.Text.Length);
				LogFormatPuts("-- Log summary was generated. {0} --", dt.ToString());
			}
			ShowLastLine();
		}
		// Check Log Compaction
		private void CheckLogSize(bool flag)
		{
			// Above 500,000 characters it only warns, unless flag asks for compaction down to
			// 50,000.
			if (LogTextBox.Text.Length > 500000)
			{
				LogPuts(string.Format("Log text is too long ({0:N0} lines).", LogTextBox.Lines.Length));
				if (flag == true)
				{
					LogCompaction(50000);
				}
			}
		}
		// Status Line Puts
		private void StatusLinePuts(string s, Color c)
		{
			// An empty message leaves the status text as it is, but the selection colour is still
			// reset.
			if (s.Length > 0)
			{
				StatusLine.Clear();
				StatusLine.SelectionColor = c;
				StatusLine.AppendText(s);
				StatusLine.Refresh();
			}
			StatusLine.SelectionColor = saveTextColor;
		}
		// Display Warning Messages
		private void WarnPuts(string s)
		{
			System.Media.SystemSounds.Asterisk.Play();
			LogPuts(s);
			StatusLinePuts(s, Color.Red);
		}
		// Log Messages
		internal void LogPuts(string s)
		{
			if (s != null && s.Length >= 0)
			{
				CmdsString.Length = 0;
				// "\n" becomes a blank line; any other text is prefixed with "# ".
				if (s == "\n")
				{
					CmdsString.AppendLine();
				}
				else
				{
					CmdsString.Append("# ");
					CmdsString.AppendLine(s);
				}
				//
				LogTextBox.HideSelection = false;
				LogTextBox.AppendText(CmdsString.ToString());
				// The markers count only after the first character: "(OK)" or a trailing " --"
				// turns the status line green, "(NG)" turns it red, and other messages leave the
				// status line unchanged.
				if (s.IndexOf("(OK)") > 0)
				{
					StatusLinePuts(s, Color.Green);
				}
				else if (s.IndexOf("(NG)") > 0)
				{
					StatusLinePuts(s, Color.Red);
				}
				else if (s.LastIndexOf(" --") > 0)
				{
					StatusLinePuts(s, Color.Green);
				}
			}
			ShowLastLine();
		}
		private void LogFormatPuts(string m, params object[] args)
		{
			try
			{
				// A format string that does not match its arguments logs a fixed error line
				// instead of throwing.
				string s = String.Format(m, args);
				LogPuts(s);
			}
			catch (System.FormatException)
			{
				LogPuts("LogFormatPuts() :: FormatException");
			}
		}
		// Format MessageBox Messages
		private void FormatPuts(string m, params object[] args)
		{
			try
			{
				string s = string.Format(m, args);
				MsgPuts(s);
			}
			catch (System.FormatException)
			{
				LogPuts("LogFormatPuts() :: FormatException");
			}
		}
		// Puts MessageBox Messages
		private void MsgPuts(string s)
		{
			// Appends the text to the log box, without the "# " prefix and without touching the
			// status line; null or empty text is ignored.
			if (s != null && 0 < s.Length)
			{
				//
				CmdsString.Length = 0;
				CmdsString.AppendLine(s);
				//
				LogTextBox.HideSelection = false;
				LogTextBox.AppendText(CmdsString.ToString());
			}
		}
		#endregion
	}
}
