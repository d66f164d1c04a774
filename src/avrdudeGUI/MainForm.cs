/*
 * Wraps an external command-line chip programmer in one Windows Forms window. Each action builds
 * an argument string from the programmer, port, device and option controls, runs the tool as a
 * hidden child process on the UI thread, and echoes a filtered copy of its standard error into the
 * log. Startup asks the tool for its programmer and part lists. Later actions rely on the
 * programmer name that SetProgrammer derives, and on the part, fuse, lock and COM-port values that
 * detection parses from the tool's result line. Settings are restored in the constructor and saved
 * when the form closes.
 */
using System;
using System.IO.Ports;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Threading;
using Properties = Avrdude.Properties;

namespace avrdudeGUI
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Bare file name of the tool. It is the fallback path when no saved path or adjacent copy
        /// exists. It is also the only .exe name SetFileSpec accepts from a drop or an argument,
        /// compared case-insensitively.
        /// </summary>
        private const string DEFAULT_PROGRAMMER = "avrdude.exe";
        /// <summary>
        /// Name stem of the scratch file in the temp folder that dump and fuse reads write to.
        /// ExecCommand strips it from the echoed command, so the log shows a short '-' instead of
        /// the long path.
        /// </summary>
        private const string AVRDUDE_TEMP_FILE_BASE = "_avrdude_tmp.";
        /// <summary>
        /// Programmer names as they appear before the ':' in list entries. SetProgrammer reduces
        /// the selected entry to a bare name, so the switch statements below can match these
        /// exactly (ordinal, case-sensitive).
        /// </summary>
        private const string AVRISPV2 = "avrispv2";
        private const string AVRISPMK2 = "avrispmkII";
        private const string HIDSPX = "hidspx";
        private const string PICSPX = "picspx";
        private const string PICKIT2 = "pickit2";
        private const string USBASP = "usbasp";
        private const string ARDUINO = "arduino";
        private const string BLOADHID = "bootloadHID";
        private const string FT232_BB = "diecimila";
        private const string STK500V2 = "stk500v2";

        private const string FT_FUSE_OPT = "-B 4800";
        /// <summary>
        /// Option text written into the option box for FTBB writers when it does not already
        /// contain '-P ft'; it carries its own port, so the port box is left blank for them.
        /// </summary>
        private const string FT_DEFAULT_OPT = "-P ft0 -B 38400";

        /// <summary>
        /// Full-size window width and height, restored when the compact mode check box is cleared.
        /// </summary>
        private const int X_MAX = 560;
        private const int Y_MAX = 490;
        /// <summary>
        /// Progress-bar step budget. ExecCommand adds it when the device is the auto entry and
        /// subtracts it for the HIDSPX and PICSPX programmers. Fuse writes add one of these per
        /// fuse written.
        /// </summary>
        private const int hidspx_adj = 50;

        /// <summary>
        /// Numbering starts at 1 so members match the integer codes ExecCommand returns; 0 means
        /// success and has no member. RC_OPT_ERR is what ExecCommand returns when the tool path,
        /// programmer or device is missing before anything starts.
        /// </summary>
        private enum Error_Type { RC_FAIL=1, RC_FILE, RC_INIT, RC_DEV, RC_SYNTAX, RC_OPT_ERR };
        /// <summary>
        /// Passed as plain ints to AvrdudeInfo. Verbose (1) and Reload (3) first run a version
        /// check; Quiet (2) goes straight to reading the lists.
        /// </summary>
        private enum Info_mode { Verbose=1, Quiet, Reload };

        /// <summary>
        /// Bare programmer name: the text before '=' or ':' of the selected entry. Every
        /// CheckSettings call recomputes it; an empty value means no usable selection.
        /// </summary>
        private string current_programmer = "";
        /// <summary>
        /// Digits that follow ' COM' in the detection result line, e.g. '3' from '... COM3'. It is
        /// empty when the line named no port. The terminal and Run buttons fall back to it.
        /// </summary>
        private string used_com_port_number = "";
        /// <summary>
        /// True until the constructor finishes. While it is set, a programmer change does not
        /// overwrite the option box with that programmer's defaults.
        /// </summary>
        private bool initializing = true;
        /// <summary>
        /// Shared buffer reused by log_puts and cmd_echo and cleared at the start of each call.
        /// Every caller shown runs on the form thread, so calls never overlap.
        /// </summary>
        private StringBuilder CmdsString = new StringBuilder(256);

        /// <summary>
        /// Part id in parentheses, e.g. '(m88)', set by AutoDetect from the result line and reset
        /// to empty at the start of every detection. The fuse writer reads it to choose the
        /// single-fuse form.
        /// </summary>
        private string auto_detect_device = "";
        /// <summary>
        /// Window title built in the constructor from the product version. SetProjectTitle puts the
        /// current flash file's project name in front of it.
        /// </summary>
        private string startup_title;
        /// <summary>
        /// True while the terminal started by Terminal_Exec_Click is running. Terminal_exited
        /// clears it, and the terminal button uses it to choose between start and kill.
        /// </summary>
        private bool term_tool_started = false;
        /// <summary>
        /// One-shot request: the next AutoDetect run for an FTBB writer performs a target reset
        /// instead of a detection. The Run and terminal buttons set it, and that reset branch
        /// clears it.
        /// </summary>
        private bool target_go = false;
        /// <summary>
        /// Milliseconds that WaitMS always sleeps for the AVRISP-family programmers, whatever the
        /// caller passes.
        /// </summary>
        private const int avrispv2_wait = 1000;

        /// <summary>
        /// Fragments of tool error text. AutoDetect flags a line only when a fragment occurs at an
        /// index above zero, so a fragment at the very start of a line is not counted. Any flagged
        /// line makes detection fail.
        /// </summary>
        private string[] avrdude_error_msgs = 
          { "Can't find programmer", "Valid parts are:\n", "Valid programmers are:\n", "can't open device", "can't set buffers",
            "could not find PICkit2", "could not find USB device", "did not find any USB device", "error: ", "failed to send command", 
            "initialization failed", "invalid option", "isn't found.", "not found.", "not in sync:", "open failed" };

        /// <summary>
        /// Original button colours captured in the constructor. Every button that turns blue while
        /// busy is restored from these.
        /// </summary>
        private Color saveBackColor;
        private Color saveForeColor;
        private Color saveTextColor;

        /// <summary>
        /// Handles of the external terminal and editor. Each is closed and disposed in its Exited
        /// handler, which runs on the form thread.
        /// </summary>
        private Process term_proc  = null;
        private Process edit_proc = null;

        #region StringComparerクラス
        /// <summary>
        /// Ordinal comparer for Array.Sort over port names, so order follows character codes rather
        /// than culture. For example 'COM10' sorts before 'COM2' because '1' is less than '2'.
        /// </summary>
        public class StringComparer : IComparer
        {
            public StringComparer()
            { }
            public int Compare(object a, object b)
            {
                return (String.CompareOrdinal((string)a, (string)b));
            }
        }
        #endregion StringComparerクラス

        /// <summary>
        /// Rebuilds the programming-port list in a fixed layout: a blank entry at index 0,
        /// 'avrdoper', the system serial ports in ordinal order, then 'ft0', 'LPT1', 'LPT2' and
        /// 'usb'. The blank entry matters because GetOptions and GetPort add no -P argument when it
        /// is selected.
        /// </summary>
        void PortComboBoxUpdate()
        {
            string[] PortNames = SerialPort.GetPortNames();
            Array.Sort(PortNames, new StringComparer());

            PortComboBox.Items.Clear();
            PortComboBox.Items.Add("");
            PortComboBox.Items.Add("avrdoper");

            foreach (string s in PortNames)
            {
                // Empty names are skipped, so the blank entry at index 0 stays the only empty one.
                if ( s.Length > 0 )
                {
                    PortComboBox.Items.Add(s);
                }
            }

            PortComboBox.Items.Add("ft0");
            PortComboBox.Items.Add("LPT1");
            PortComboBox.Items.Add("LPT2");
            PortComboBox.Items.Add("usb");

            // When the option box already has a -P, the blank port is selected so the port is not
            // passed twice. Otherwise the saved port is restored by exact text; if it no longer
            // exists, nothing is selected.
            if ( CommandLineOptionTextBox.Text.IndexOf("-P") >= 0 )
            {
                PortComboBox.SelectedIndex = 0;
            }
            else 
            {
                for (int i = 0; i < PortComboBox.Items.Count; i++)
                {
                    if( PortComboBox.Items[i].ToString().Equals( Properties.Settings.Default.Port ) )
                    {
                        PortComboBox.SelectedIndex = i;
                        if ( DebugBox.Checked )
                        {
                            log_puts(string.Format("Set default port[{0}]",Properties.Settings.Default.Port));
                        }
                        break;
                    }
                }
            }
        }

		/// <summary>
		/// Rebuilds the debug-terminal port list while keeping the user's choice. It remembers the
		/// selected name, refills the list in ordinal order, selects the first entry, then
		/// re-selects the remembered name if it still exists. With log set, it reports changes by
		/// count only: going from 3 to 4 ports logs '1 Port Added', while swapping one port for
		/// another logs 'unChanged'.
		/// </summary>
		void ComPortUpdate(bool log)
		{
	    	string[] PortNames;
	    	string PortNo = "";
	    	int  count_pre = DebugPortComboBox.Items.Count;

	    	if ( DebugPortComboBox.SelectedItem != null)
	    	{
				PortNo = DebugPortComboBox.SelectedItem.ToString();
	    	}

			PortNames = SerialPort.GetPortNames();
                    Array.Sort(PortNames, new StringComparer());

			DebugPortComboBox.Items.Clear();

	                 foreach (string s in PortNames)
	                 {
	                     if ( s.Length > 0 )
	                     {
	         	            DebugPortComboBox.Items.Add( s );
	                     }
	                 }
	
	                 // New item count minus old. A positive value means ports appeared, a negative
	                 // one that ports went away.
	                 int  count_cur = DebugPortComboBox.Items.Count - count_pre;

	                 if ( log )
	                 {
	                     if ( count_cur == 0 )
	                     {
		     	        log_puts("** COM Ports unChanged. **");
	                     }
	                     else 
	                     {
		     	        log_puts("** COM Ports List **");

	                         foreach (string s in DebugPortComboBox.Items)
	                         {
		     	                log_puts( s + " is detected. " );
	                         }

		               if ( count_cur > 0 )
		               {
		     	            log_puts(string.Format("** {0} Port Added. **",count_cur));
		               }
		               else 
		               {
		     	           log_puts(string.Format("** {0} Port Removed. **",-count_cur));
		               }
	                     }
	                 }

			 // The first port is selected as a default so the terminal always has a choice; the
			 // loop below then restores the previous selection when it is still listed.
			 if ( DebugPortComboBox.Items.Count > 0 )
			 {
				 DebugPortComboBox.SelectedIndex = 0;
			 }

			 for (int i = 0; i < DebugPortComboBox.Items.Count; i++)
			 {
				 if( DebugPortComboBox.Items[i].ToString().Equals( PortNo ) )
				 {
					 DebugPortComboBox.SelectedIndex = i;
					 break;
				 }
			 }

			// Same rule as in PortComboBoxUpdate: an explicit -P in the options forces the blank
			// programming port.
			if ( CommandLineOptionTextBox.Text.IndexOf("-P") >= 0 )
	           {
	                 PortComboBox.SelectedIndex = 0;
	             }
		}

        /// <summary>
        /// 
        /// avrdude.conf を再ロードする。
        /// おまけで Port も更新。
        /// 
        /// </summary>

        void ReloadConf()
        {
            // Reload mode reruns the version check and refills both lists. The saved programmer is
            // then re-selected by exact text, and both port lists are rebuilt with logging on.
            log_puts("=== Reload avrdude.conf ===");
            AvrdudeInfo((int)Info_mode.Reload);

            for (int i = 0; i < ProgrammerComboBox.Items.Count; i++)
            {
                if( ProgrammerComboBox.Items[i].ToString().Equals( Properties.Settings.Default.Programmer ) )
                {
                    ProgrammerComboBox.SelectedIndex = i;
                    break;
                }
            }

            log_puts("=== Port Reload ===");
            PortComboBoxUpdate();
            ComPortUpdate(true);
        }


		/// <summary>
		/// Finds the program Windows uses to open .txt files by reading two default values under
		/// HKEY_CLASSES_ROOT. The '.txt' key gives a file-type name, and that type's
		/// shell\open\command key gives its command line. Returns an empty string when a key or
		/// value is missing or blank.
		/// </summary>
		private static string GetDefaultTextEditorExePath()
		{
			string txtext = ".txt";
			string value = "";
			Microsoft.Win32.RegistryKey rkey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(txtext);
			if (rkey != null)
			{
				value = (string)rkey.GetValue(String.Empty);
				rkey.Close();
			}

			if (value == null || value == "")
			{
				return "";
			}

			string editor = "";
			string rpath = value + @"\shell\open\command";

			rkey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(rpath);
			if (rkey != null)
			{
				string path = (string)rkey.GetValue(String.Empty);
				rkey.Close();
				if (path == null)
				{
					return editor;
				}

				path = path.Trim();
				if (path.Length == 0)
				{
					return editor;
				}

				// A quoted command keeps only the text inside the first pair of quotes, e.g.
				// '"C:\Tools\ed.exe" "%1"' gives 'C:\Tools\ed.exe'. An unquoted command only loses
				// ' %1'. An opening quote with no closing quote leaves the result empty.
				if (path[0] == '\"')
				{
					int next = path.IndexOf('\"', 1);
					if (next != -1)
					{
						editor = path.Substring(1, next - 1);
					}
				}
				else
				{
					editor = path.Replace(" %1", "");
				}
			}

			return editor;
		}


        void log_put(string s)
        {
            LogTextBox.AppendText(s);
            show_last_line();
        }

        /// <summary>
        /// Same as log_puts but also plays the system asterisk sound, used for missing input and
        /// failures.
        /// </summary>
        void warn_puts(string s)
        {
            SystemSounds.Asterisk.Play();
            log_puts(s);
        }

        /// <summary>
        /// Writes one log line prefixed with '# ' and ending in CRLF. Tool output echoed through
        /// cmd_echo has no prefix, which keeps this form's own messages distinct from tool text.
        /// </summary>
        void log_puts(string s)
        {
            CmdsString.Length=0;
            CmdsString.Append("# ");
            CmdsString.Append(s);
            CmdsString.Append("\r\n");
            LogTextBox.AppendText(CmdsString.ToString());
            show_last_line();
        }

        void cmd_echo(string s)
        {
            CmdsString.Length=0;
            CmdsString.Append(s);
            CmdsString.Append("\r\n");
            LogTextBox.AppendText(CmdsString.ToString());
            show_last_line();
        }

        /// <summary>
        /// Moves the caret to the end and scrolls so the newest line is visible. It also moves
        /// keyboard focus to the log box on every call.
        /// </summary>
        void show_last_line()
        {
            LogTextBox.SelectionStart = LogTextBox.Text.Length;
            LogTextBox.Focus();
            LogTextBox.ScrollToCaret();
        }

        /// <summary>
        /// Returns 0, 1 or 3 from a fixed table keyed by the part id in parentheses; unknown ids
        /// give 3. The fuse writer only tests for 1, which selects the single 'fuse' memory name
        /// instead of 'lfuse'. With an empty argument it takes the device box text from '(' onward,
        /// e.g. 'desc (m88)' gives '(m88)'.
        /// </summary>
        int fuse_counts( string device )
        {
            int n;

            // Index 0 is the auto entry, so a real selection is required. Without one, a warning
            // is logged and 0 is returned.
            if ( device.Length == 0 )
            {
                if ( DeviceComboBox.SelectedIndex > 0 )
                {
                    int i = DeviceComboBox.Text.IndexOf("(");
                    device = DeviceComboBox.Text.Substring(i);
                }
                else
                {
                    warn_puts("fuse_count(): device not found.");
                    return 0;
                }
            }

              switch( device )
              {
                 case "(1200)":	//0
                   case "(2313)":
                 case "(2323)":
                   case "(2343)":	
                 case "(4414)":
                   case "(t12)":
                 case "(t15)":	
                      n = 0; break;
                 case "(4433)":	//1
                   case "(4434)":
                   case "(8515)":	
                      n = 1; break;
                 default:
                      n = 3; break;	//3
              }

        	return n;
        }

        /// <summary>
        /// Tells whether the selected programmer entry is an FTBB writer by searching for a fixed
        /// marker anywhere in the full entry text, description included. Empty text gives false.
        /// These writers get the forced '-B 4800' rule, the reset branch in AutoDetect and the
        /// COM-enable button.
        /// </summary>
        bool Is_FTBB_writer(string s)
        {
            bool Ret;

            if ( s == "" )
            {
                Ret = false;
            }
            else if ( s.IndexOf("FT232") >= 0 )
            {
                Ret = true;
            }
            else
            {
                Ret = false;
            }

            return Ret;
        }

        /// <summary>
        /// Logs a readable line for a non-zero code. RC_FAIL (1) is shown only in verbose mode,
        /// RC_INIT suggests checking the bit rate, RC_OPT_ERR asks to check options, and any other
        /// value is printed two characters wide.
        /// </summary>
        void log_put_error_code(int code)
        {   
            switch( code )
            {
                        case (int)Error_Type.RC_FAIL:
                         if( DebugBox.Checked )
                         {
                             log_puts("Return code = " + string.Format("{0,2}",code));
                         }
                         break;
                        case (int)Error_Type.RC_INIT:
	                            log_puts("Programmer initialization failed. Check bit rate.");
                         break;
                        case (int)Error_Type.RC_OPT_ERR:
                         log_puts("Check Options.");
                         break;
                        default:
                         log_puts("Return code = " + string.Format("{0,2}",code));
                         break;
            }
        }

        /// <summary>
        /// Shows the project name in front of the base title. '.cpp' is removed, so a flash file
        /// 'sketch.cpp.hex', which arrives here as 'sketch.cpp', shows as 'sketch | ...'. An empty
        /// name restores the plain title.
        /// </summary>
        void SetProjectTitle(string proj)
        {
        	if ( proj.Length > 0 )
            {
                this.Text = proj.Replace( ".cpp","" ) + " | " + startup_title;
            }
            else
            {
                this.Text = startup_title;
            }
        }

        /// <summary>
        /// TextChanged handler of the flash box. It only refreshes the title and tool tips.
        /// SetFileSpec writes this same box, and passing the empty path here stops that write from
        /// being routed again.
        /// </summary>
        void SetFilename_Changed(object sender, EventArgs e)
        {
                SetFileSpec("");
    	}

        /// <summary>
        /// Routes a path to the right box, then refreshes the title and tool tips. A folder goes to
        /// the flash box, where the flash chooser uses it as its start folder. '.hex' goes to
        /// flash, '.eep' to EEPROM, and only a file named exactly DEFAULT_PROGRAMMER goes to the
        /// tool path; other files are ignored. An empty path only refreshes. Any exception becomes
        /// a single log line.
        /// </summary>
        void SetFileSpec(string fullpath)
        {
        	try
        	{
	            if ( fullpath.Length > 0 )
	            {
				if ( Directory.Exists(fullpath) )
				{
					FlashFileTextBox.Text = fullpath;
					// Putting the caret at the end keeps the file name, rather than the drive,
					// visible in the narrow box.
					FlashFileTextBox.SelectionStart = FlashFileTextBox.Text.Length;
				}
				else if ( File.Exists(fullpath) )
				{
				       string ext = Path.GetExtension( fullpath );

					if ( ext.ToLower().Equals(".hex") )
					{
					       FlashFileTextBox.Text = fullpath;
					       FlashFileTextBox.SelectionStart = FlashFileTextBox.Text.Length;
					}
					else if ( ext.ToLower().Equals(".eep") )
					{
					       EEPROMFileTextBox.Text = fullpath;
					       EEPROMFileTextBox.SelectionStart = EEPROMFileTextBox.Text.Length;
					}
					else if ( ext.ToLower().Equals(".exe") && Path.GetFileName(fullpath).ToLower().Equals( DEFAULT_PROGRAMMER ) )
					{
					       AvrdudeTextBox.Text = fullpath;
					       AvrdudeTextBox.SelectionStart = AvrdudeTextBox.Text.Length;
					}
		              }
		         }

	            // Title and tool tip follow what the flash box now holds, so a folder or missing
	            // file shows the plain title and 'Flash (No File)'.
	            if ( File.Exists(FlashFileTextBox.Text) )
	            {
				SetProjectTitle( System.IO.Path.GetFileNameWithoutExtension(FlashFileTextBox.Text) );
				toolTip1.SetToolTip(FlashFileTextBox, Path.GetDirectoryName(FlashFileTextBox.Text) + "\n" + Path.GetFileName(FlashFileTextBox.Text));
		         }
		         else
		         {
				SetProjectTitle("");
				toolTip1.SetToolTip(FlashFileTextBox, "Flash (No File)");
		         }
	
		         if ( File.Exists(EEPROMFileTextBox.Text) )
	            {
				toolTip1.SetToolTip(EEPROMFileTextBox, Path.GetDirectoryName(EEPROMFileTextBox.Text) + "\n" + Path.GetFileName(EEPROMFileTextBox.Text));
		         }
		         else
		         {
				toolTip1.SetToolTip(EEPROMFileTextBox, "EEPROM (No File)"  );
		         }
	         }
	         catch {
	                  log_puts("=== Error at SetFileSpec() ===");
	         }
        }

        /// <summary>
        /// Derives current_programmer from the selected entry and enables the controls that
        /// programmer can use; returns false when nothing usable is selected. Entries look like
        /// 'name: description'. The text is cut at the first '=' and then at the first ':', so
        /// 'foo: Foo board' gives 'foo'. The boot-loader programmer gets the reduced control set;
        /// every other programmer gets the full set.
        /// </summary>
        bool SetProgrammer()
        {
            if (ProgrammerComboBox.SelectedItem == null)
            {
                current_programmer = "";
                return false;
            }

            toolTip1.SetToolTip(ProgrammerComboBox, ProgrammerComboBox.SelectedItem.ToString() );
            int p_start;
            string name;
            // The text is cut only when '=' is not the first character, since index 0 would leave
            // an empty name.
            if (( p_start = ProgrammerComboBox.SelectedItem.ToString().IndexOf("=")) > 0 )
            {
                name = ProgrammerComboBox.SelectedItem.ToString().Substring(0,p_start);
            }
            else
            {
                name = ProgrammerComboBox.SelectedItem.ToString();
            }

            if (( p_start = name.IndexOf(":")) > 0 )
            {
                name = name.Substring(0,p_start);
            }

            if( name.Length > 0 )
            {
                current_programmer =name;
            }
            else
            {
                current_programmer = "";
            }

            if( current_programmer != "" )
            {
                        if ( current_programmer.Equals(BLOADHID) )
                        {
                             ResetBloadMode( false );
                        }
                        else if ( current_programmer.Equals(FT232_BB) )
                        {
                             ResetBloadMode( true );
                             ComPortEnable.Enabled=true;
                        }
                        else if ( Is_FTBB_writer(ProgrammerComboBox.SelectedItem.ToString()) )
                        {
                             ResetBloadMode( true );
                             ComPortEnable.Enabled=true;
                        }
                        else
                        {
                             // ResetBloadMode(true) turns the COM-enable button on, so it is
                             // switched off again here for programmers other than FTBB writers.
                             ResetBloadMode( true );
                             ComPortEnable.Enabled=false;
                        }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Called at the start of nearly every action. It refreshes current_programmer from the
        /// list and warns when no programmer is selected. GetPort and ExecCommand also call it, so
        /// the name is always recomputed from the current selection.
        /// </summary>
        bool CheckSettings()
        {

            if ( SetProgrammer()  )
            {
                return true;
            }

            current_programmer = "";
            warn_puts("Programmer not Selected.");
            return false;
        }

        /// <summary>
        /// Enables or disables the controls the boot-loader programmer cannot use: detection, chip
        /// erase, write-both, flash verify, dump and save, COM enable, and the fuse, EEPROM and
        /// lock-bit groups. Flash write is not touched, so it stays available in both states.
        /// </summary>
        void ResetBloadMode( bool flag )
        {
                         AutoDetectButton.Enabled = flag;
                         WriteBothButton.Enabled = flag;
                         ChipEraseButton.Enabled = flag;
                         VerifyFlashButton.Enabled = flag;
                         FlashDumpButton.Enabled = flag;
                         ReadFlashButton.Enabled = flag;
                         ComPortEnable.Enabled=flag;

                         groupBox2.Enabled = flag;
                         groupBox6.Enabled = flag;
                         groupBox7.Enabled = flag;

        }

        /// <summary>
        /// Applies per-programmer defaults after a programmer change or a port refresh. The first
        /// group gets the 'usb' port unless the options hold -P. FTBB writers get the blank port
        /// and FT_DEFAULT_OPT unless '-P ft' is present. ARDUINO gets '-b 57600' when no -b is
        /// given, and its fuse, lock and device fields are cleared. The boot-loader programmer gets
        /// '-Pr', cleared fields and the reduced control set.
        /// </summary>
        void Check_ProgrammerOptions()
        {
            switch ( current_programmer )
            {
                        case (PICKIT2):
                        case (PICSPX):
                        case (HIDSPX):
                        case (USBASP):
                        case (AVRISPV2):
                        case (AVRISPMK2):
                                            if ( CommandLineOptionTextBox.Text.IndexOf( "-P" ) < 0 )
                                            {
                                                 for (int i = 0; i < PortComboBox.Items.Count; i++)
                                                 {
                                                       if( PortComboBox.Items[i].ToString().Equals("usb") )
                                                       {
                                                            PortComboBox.SelectedIndex = i;
                                                            break;
                                                       }
                                                 }
                                            }
                                              break;

                        case (FT232_BB):
                                            // The blank port keeps GetOptions from adding a -P, so
                                            // only the '-P ft0' in the option text reaches the
                                            // tool.
                                            PortComboBox.SelectedIndex = 0;
                    		      ComPortEnable.Enabled=true;
                                            if ( CommandLineOptionTextBox.Text.Length>=0 && CommandLineOptionTextBox.Text.IndexOf("-P ft") < 0 )
                                            {
                                                 CommandLineOptionTextBox.Text = FT_DEFAULT_OPT;
                                            }
                                             break;

                        case (ARDUINO):
                                            if ( CommandLineOptionTextBox.Text.Length >= 0 && CommandLineOptionTextBox.Text.IndexOf( "-b" ) < 0 )
                                            {
                                                 CommandLineOptionTextBox.Text="-b 57600";
                                            }
                                            HFuseTextBox.Text = "";
                                            LFuseTextBox.Text = "";
                                            EFuseTextBox.Text = "";
                                            LockBitTextBox.Text = "";
                                            // Index 0 is the entry the rest of the code treats as
                                            // auto or unset, so any part id left from the previous
                                            // programmer is dropped.
                                            DeviceComboBox.SelectedIndex = 0;
                                             break;

                        case (BLOADHID):
                    			       PortComboBox.SelectedIndex = 0;
                                            CommandLineOptionTextBox.Text="-Pr";
                                            HFuseTextBox.Text = "";
                                            LFuseTextBox.Text = "";
                                            EFuseTextBox.Text = "";
                                            LockBitTextBox.Text = "";
                                            DeviceComboBox.SelectedIndex = 0;
                                            ResetBloadMode( false );
                                             break;

                        default:
                                            if ( Is_FTBB_writer(ProgrammerComboBox.SelectedItem.ToString()) )
                                            {
                                                 PortComboBox.SelectedIndex = 0;
                    		                   ComPortEnable.Enabled=true;
                                                 if ( CommandLineOptionTextBox.Text.Length >= 0 &&  CommandLineOptionTextBox.Text.IndexOf("-P ft") < 0 )
                                                 {
                                                       CommandLineOptionTextBox.Text = FT_DEFAULT_OPT; 
                                                 }
                                            }
                                             break;
            }
        }

        /// <summary>
        /// Runs when a programmer is committed. The designer also wires it to the debug-port list,
        /// so committing a debug port runs it too. Once the constructor has finished, it resets the
        /// option box to the text between the first '{' and '}' of the entry (e.g. 'x: X board {-b
        /// 19200}' gives '-b 19200'), or clears the box, then applies the programmer defaults.
        /// Verbose is turned on for HIDSPX and PICSPX and off for all others, and a port refresh
        /// follows.
        /// </summary>
        void ProgrammerComboBox_ChangeComitted(object sender, EventArgs e)
        {
                if ( !CheckSettings() )
                {
                    return;
                }

                if (!initializing)
                {
                        string opt = "";
                        // Starts from the full control set with COM enable off.
                        // Check_ProgrammerOptions then narrows or widens it for the chosen
                        // programmer.
                        ComPortEnable.Enabled=false;
                        ResetBloadMode( true );

                        int p_start = ProgrammerComboBox.Text.IndexOf("{");
                        int p_end = ProgrammerComboBox.Text.IndexOf("}");

                        if ( p_start != 0 && p_end != 0 && p_end > p_start )
                        {
                              opt = ProgrammerComboBox.Text.Substring( p_start+1, p_end - p_start - 1 );
                        }

                        if ( opt.Length > 0 )
                        {
                              CommandLineOptionTextBox.Text = opt;
                        }
                        else
                        {
                              CommandLineOptionTextBox.Text = "";
                        }

                        Check_ProgrammerOptions();
                }

                if ( current_programmer.Equals(HIDSPX) || current_programmer.Equals(PICSPX) )
                {
                    DebugBox.Checked = true;
                }
                else
                {
                    DebugBox.Checked = false;
                }

                // The returned string is thrown away. The port refresh clicked next logs the
                // effective options through GetPort.
                GetOptions();
                PortUpdateButton.PerformClick();
        }


        /// <summary>
        /// Blocks the UI thread for the given time under a wait cursor. For the three AVRISP names
        /// it always sleeps avrispv2_wait, so WaitMS(400) still sleeps 1000 ms for them.
        /// </summary>
        void WaitMS(int ms)
        {
        	switch( current_programmer )
        	{
        		case AVRISPV2:
        		case AVRISPMK2:
        		case "avrisp2":
        			ms = avrispv2_wait;
        			break;
        	}

        	Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        	Thread.Sleep(ms);
        	Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Accepts a drop only when every dropped item is an existing file. A single folder or
        /// missing path leaves the effect at None and refuses the whole drop.
        /// </summary>
        void MainForm_DragEnter(object sender, DragEventArgs e)
        {
              if ( e.Data.GetDataPresent(DataFormats.FileDrop) )
              {
                  string[] args = (string[])e.Data.GetData(DataFormats.FileDrop);
                  foreach ( string file in args )
                  {
                         if ( !File.Exists( file ) )
                         {
                              return;
                         }
                  }
                  e.Effect = DragDropEffects.Copy ;
              }
        }

        /// <summary>
        /// Each dropped file is routed by extension, so dropping a .hex and an .eep together fills
        /// both boxes. Activate brings the form to the front after a drag from another window.
        /// </summary>
        void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            string[] args;
            args = (string[])e.Data.GetData(DataFormats.FileDrop);
            for(int i=0; i<args.Length; i++ )
            {
                SetFileSpec(args[i]);
            }
            Activate();
        }

        /// <summary>
        /// Picks the tool executable; the filter admits only that exact file name. After a choice,
        /// the lists are reloaded in Quiet mode, which skips the version check.
        /// </summary>
        void AvrdudeButton_Click(object sender, EventArgs e)
        {
        	OpenFileDialog.CheckFileExists = true;
		OpenFileDialog.Filter = "avrdude.exe|avrdude.exe";
		OpenFileDialog.FileName = "";
		OpenFileDialog.Title = "Select avrdude.exe File";
		OpenFileDialog.ShowDialog();

		if (OpenFileDialog.FileName.Length > 0)
		{
			AvrdudeTextBox.Text = OpenFileDialog.FileName;
			AvrdudeInfo((int)Info_mode.Quiet);
		}
	}

	void ChipEraseButton_Click(object sender, EventArgs e)
	{
        if ( !CheckSettings() )
        {
            return;
        }

        // ARDUINO and the boot-loader programmer skip chip erase. The terminal, fuse, lock-bit and
        // SCK actions bail out for them in the same way.
        if ( current_programmer.Equals(ARDUINO) || current_programmer.Equals(BLOADHID) )
        {
             log_puts("Chip Erase function (Skip).");
             return;
        }

        // The default button is No, so pressing Enter does not erase the chip.
        if (MessageBox.Show("All the settings and data in the device are deleted. Is it good ?", this.Text,
           MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes )
        {
            // Budget 50. ExecCommand raises it to 100 for the auto device entry and takes it back
            // to 50 for HIDSPX or PICSPX; with a named part and one of those programmers it stays
            // 50.
            int rc = ExecCommand("-e",hidspx_adj,false);
            if (rc == 0)
            {
                log_puts("Chip Erase (OK).");
            }
            else
            {
                log_puts("Chip Erase (NG).");
                log_put_error_code(rc);
            }
        }
	}

	/// <summary>
	/// Opens the tool's interactive terminal in a new console. cmd /K keeps the window open after
	/// the tool ends, and the arguments are the GetOptions string plus -t. A selected device is
	/// required first. WaitForExit blocks this form until the console window is closed.
	/// </summary>
	void TerminalButton_Click(object sender, EventArgs e)
	{

        if ( !CheckSettings() )
        {
            return;
        }

        if ( current_programmer.Equals(ARDUINO) || current_programmer.Equals(BLOADHID) )
        {
             log_puts("Terminal mode function (Skip).");
             return;
        }

        if (AvrdudeTextBox.Text.Length == 0)
        {
            warn_puts("Select avrdude.exe File.");
            AvrdudeButton.Focus();
            return;
        }

        if (ProgrammerComboBox.SelectedIndex < 0)
        {
            warn_puts("Select Programmer.");
            ProgrammerComboBox.Focus();
            return;
        }

        if (DeviceComboBox.SelectedIndex <= 0 || auto_detect_device == "" )
        {
            warn_puts("Please Click [Read] button.");
            AutoDetectButton.Focus();
            return;
        }

        System.Diagnostics.Process p = null;
        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
        psi.FileName = Environment.GetEnvironmentVariable("ComSpec");
        psi.Arguments = " /K \"" + AvrdudeTextBox.Text + "\" ";
        psi.Arguments += this.GetOptions();
        psi.Arguments += " -t";

        /* 起動 */
        p = System.Diagnostics.Process.Start(psi);
        p.WaitForExit();
	}

	void WriteFuseButton_Click(object sender, EventArgs e)
	{
        if ( !CheckSettings() )
        {
            return;
        }

        if ( current_programmer.Equals(ARDUINO) || current_programmer.Equals(BLOADHID) )
        {
             log_puts("FUSE Write function (Skip).");
             return;
        }

        // Each non-empty fuse must be exactly two hex digits in either case, e.g. 'E2' or 'e2'.
        // '2' and 'G1' are rejected. The designer limits the boxes to two characters, and this
        // check also rejects non-hex text.
        Regex ex = new Regex(@"^[0-9A-Fa-f]{2}$");

        if ( HFuseTextBox.Text.Length > 0 && !ex.Match(HFuseTextBox.Text).Success)
        {
           	 warn_puts("Please Set hfuse by the hexadecimal number of 2 charactors.");
        	 HFuseTextBox.Focus();
           	 return;
        }

        if ( LFuseTextBox.Text.Length > 0 && !ex.Match(LFuseTextBox.Text).Success)
        {
           	 warn_puts("Please Set lfuse by the hexadecimal number of 2 charactors.");
        	 LFuseTextBox.Focus();
           	 return;
        }

        if ( EFuseTextBox.Text.Length > 0 && !ex.Match(EFuseTextBox.Text).Success)
        {
           	 warn_puts("Please Set efuse by the hexadecimal number of 2 charactors.");
        	 EFuseTextBox.Focus();
           	 return;
        }

        // At least one fuse must be filled in. The confirm dialog defaults to No.
        if ( HFuseTextBox.Text.Length == 0 && LFuseTextBox.Text.Length == 0 && EFuseTextBox.Text.Length == 0 )
        {
           	 warn_puts("Please Set hfuse, lfuse or efuse.");
           	 return;
        }

        if (MessageBox.Show("Fuses is ReWritten. Is it good ?", this.Text,
           MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes )
        {
        	 return;
        }

        log_puts("Auto detect Device = " + auto_detect_device );

	  // Builds one immediate-value ('m') -U write per fuse and raises the progress budget by 50
	  // for each. With H=D9 and L=E2 the argument is '-U hfuse:w:0xD9:m -U lfuse:w:0xE2:m' with
	  // budget 150. The low fuse is paired with high only here. Without a high fuse, the low fuse
	  // is written alone, as 'fuse' for parts fuse_counts rates 1 and as 'lfuse' otherwise.
	  int adj = hidspx_adj;
	  string arg="";
        if ( HFuseTextBox.Text.Length > 0 )
        {
            arg += "-U hfuse:w:0x" + HFuseTextBox.Text + ":m";
	     adj += hidspx_adj;

            if ( LFuseTextBox.Text.Length > 0 )
            {
                arg += " -U lfuse:w:0x" + LFuseTextBox.Text + ":m";
       	  adj += hidspx_adj;
            }
        }
        else if ( LFuseTextBox.Text.Length > 0 ) {

	 	// The lookup uses the part found by the last detection. When that is empty, fuse_counts
	 	// falls back to the device box.
	 	if ( fuse_counts(auto_detect_device) == 1 )
            {
                arg += " -U fuse:w:0x" + LFuseTextBox.Text + ":m";
            }
            else
            {
                arg += " -U lfuse:w:0x" + LFuseTextBox.Text + ":m";
            }

  	     adj += hidspx_adj;
        }

        if ( EFuseTextBox.Text.Length > 0 )
        {
            arg += " -U efuse:w:0x" + EFuseTextBox.Text + ":m";
       	  adj += hidspx_adj;
        }

        int rc = ExecCommand(arg,adj,false);
        if (rc == 0)
        {
            log_puts("Write FUSE (OK).");
        }
        else
        {
            log_puts("Write FUSE (NG).");
            log_put_error_code(rc);
        }
	}

	void WriteLockBitButton_Click(object sender, EventArgs e)
	{
        if ( !CheckSettings() )
        {
            return;
        }

        if ( current_programmer.Equals(ARDUINO) || current_programmer.Equals(BLOADHID) )
        {
             log_puts("Write lockbit function (Skip).");
             return;
        }

        // Lock bits follow the same two-hex-digit rule as fuses. They are written as one immediate
        // -U write with a fixed budget of 100.
        Regex ex = new Regex(@"^[0-9A-Fa-f]{2}$");

        if ( LockBitTextBox.Text.Length == 0)
        {
           	 warn_puts("Please Set Lock bit.");
           	 return;
        }
        else if ( !ex.Match(LockBitTextBox.Text).Success)
        {
           	 warn_puts("Please Set Lock bit by the hexadecimal number of 2 charactors.");
        	 LockBitTextBox.Focus();
           	 return;
        }

        if (MessageBox.Show("Lock bit is ReWritten. Is it good ?", this.Text,
           MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes )
        {
        	 return;
        }

        int rc = ExecCommand("-U lock:w:0x" + LockBitTextBox.Text + ":m", 100,false);

        if (rc == 0)
        {
            log_puts("Write Lock bit (OK).");
        }
        else
        {
            log_puts("Write Lock bit (NG).");
            log_put_error_code(rc);
        }
	}

	/// <summary>
	/// CheckFileExists is off so a name that does not exist yet can be typed. If the flash box
	/// holds a folder, the dialog opens there.
	/// </summary>
	void FlashFileButton_Click(object sender, EventArgs e)
	{
		OpenFileDialog.CheckFileExists = false;
		OpenFileDialog.AddExtension = true;
		OpenFileDialog.DefaultExt = "hex";
		OpenFileDialog.Filter = "Intel Hex File(*.hex)|*.hex|All File(*.*)|*.*";
		OpenFileDialog.FileName = "";

            if ( System.IO.Directory.Exists(FlashFileTextBox.Text) )
            {
                OpenFileDialog.InitialDirectory = FlashFileTextBox.Text;
            }

		OpenFileDialog.ShowDialog();
		if (OpenFileDialog.FileName.Length > 0 )
		{
		      SetFileSpec(OpenFileDialog.FileName);
		}
	}

	/// <summary>
	/// Saves device flash to the flash file in Intel hex ('i'). An existing file must be confirmed
	/// before it is overwritten. An empty box opens a save dialog, and dismissing it cancels the
	/// read.
	/// </summary>
	void ReadFlashButton_Click(object sender, EventArgs e)
	{
        if ( !CheckSettings() )
        {
            return;
        }

        if ( FlashFileTextBox.Text.Length > 0 )
        {
            if ( File.Exists( FlashFileTextBox.Text) )
            {
        		if (MessageBox.Show("File Exists. Is it good ?", this.Text, MessageBoxButtons.YesNo,
           		MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes )
        		{
        			 return;
        		}
            }
        }
        else
        {
		SaveFileDialog.AddExtension = true;
		SaveFileDialog.DefaultExt = "hex";
		SaveFileDialog.FileName = "";
		SaveFileDialog.Filter = "Hex File (*.hex)|*.hex|All File (*.*)|*.*";
		SaveFileDialog.OverwritePrompt = true;
		SaveFileDialog.Title = "Save Flash data";
		SaveFileDialog.ValidateNames = true;

		if( SaveFileDialog.ShowDialog() != DialogResult.OK )  return;
		FlashFileTextBox.Text = SaveFileDialog.FileName;
       	  }

        // Repaints before ExecCommand, which holds the UI thread while the tool runs.
        Refresh();
        // The path is quoted because it can contain spaces.
        int rc = ExecCommand("-U flash:r:\"" + FlashFileTextBox.Text + "\":i", 100,false);

        if( rc == 0)
        {
            log_puts("Read Flash (OK).");
        }
        else
        {
            log_puts("Read Flash (NG).");
            log_put_error_code(rc);
        }
	}

	/// <summary>
	/// Opens a console, or an Explorer window when Shift is held, in the flash file's folder (or in
	/// the flash box itself when it holds a folder). It falls back to the EEPROM box when the flash
	/// box is empty.
	/// </summary>
	void CMDpromptButton_Click(object sender, EventArgs e)
	{
	    string prompt_dir;

        if (FlashFileTextBox.Text.Length != 0)
        {
            if ( System.IO.Directory.Exists(FlashFileTextBox.Text) )
            {
                 prompt_dir = FlashFileTextBox.Text;
            }
            else
            {
                 prompt_dir = System.IO.Path.GetDirectoryName(FlashFileTextBox.Text);
            }
        }
        else if (EEPROMFileTextBox.Text.Length != 0)
        {
            if ( System.IO.Directory.Exists(EEPROMFileTextBox.Text) )
            {
                 prompt_dir = EEPROMFileTextBox.Text;
            }
            else
            {
                 prompt_dir = System.IO.Path.GetDirectoryName(EEPROMFileTextBox.Text);
            }
        }
        else
        {
            warn_puts("Select Hex File.");
            FlashFileTextBox.Focus();
            return;
        }

        if( (Control.ModifierKeys & Keys.Shift) == Keys.Shift ) {

                System.Diagnostics.Process.Start("EXPLORER.EXE", "/n, "+prompt_dir );
                return;
        }
        else {
                System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
                psi.FileName = Environment.GetEnvironmentVariable("ComSpec");
                // /K keeps the shell open after the cd, /f:on turns on file-name completion, and
                // cd /d also changes the drive.
                psi.Arguments = " /f:on /K \"cd /d"+ prompt_dir + "\" ";
                System.Diagnostics.Process.Start(psi);
            }
	}

	void VerifyFlashButton_Click(object sender, EventArgs e)
	{
        if ( !CheckSettings() )
        {
            return;
        }

        if (FlashFileTextBox.Text.Length == 0)
        {
            warn_puts("Select Flash file.");
            FlashFileButton.Focus();
            return;
        }

        if ( !File.Exists( FlashFileTextBox.Text ) )
        {
            warn_puts("[" + FlashFileTextBox.Text + "] not exists.");
            FlashFileButton.Focus();
            return;
        }

        // Verify uses the auto-detected file format ('a'), so any format the tool reads can be
        // compared with the chip.
        int rc = ExecCommand("-U flash:v:\"" +FlashFileTextBox.Text + "\":a",100,false);

        if (rc == 0)
        {
            log_puts("Verify Flash (OK).");
        }
        else
        {
            log_puts("Verify Flash (NG).");
            log_put_error_code(rc);
        }
	}

	/// <summary>
	/// Writes flash with a chip erase (-e) first and a budget of 150. If the file is unset or
	/// missing, the build-folder search runs to fill the box, and the click ends there; the user
	/// presses Write again.
	/// </summary>
	void ProgramFlashButton_Click(object sender, EventArgs e)
	{

        if ( !CheckSettings() )
        {
            return;
        }

        if ( FlashFileTextBox.Text.Length == 0 )
        {
            warn_puts("Select Flash file.");
	      FindHexButton.PerformClick();
            FlashFileButton.Focus();
            return;
        }

        if ( !File.Exists( FlashFileTextBox.Text ) )
        {
            warn_puts("[" + FlashFileTextBox.Text + "] not exists.");
	      FindHexButton.PerformClick();
            FlashFileButton.Focus();
            return;
        }

        int rc = ExecCommand("-e -U flash:w:\"" +FlashFileTextBox.Text + "\":a",150,false);

        if (rc == 0)
        {
            log_puts("Write Flash (OK).");
        }
        else
        {
            log_puts("Write Flash (NG).");
            log_put_error_code(rc);
        }
	}

	/// <summary>
	/// Chooses an EEPROM file. Like the flash chooser it accepts names that do not exist yet,
	/// because the same box is the target of the EEPROM save.
	/// </summary>
	void EEPROMFileButton_Click(object sender, EventArgs e)
	{
		OpenFileDialog.CheckFileExists = false;
		OpenFileDialog.AddExtension = true;
		OpenFileDialog.DefaultExt = "eep";
		OpenFileDialog.Filter = "EEPROM File(*.eep)|*.eep|All File(*.*)|*.*";
		OpenFileDialog.FileName = "";
		OpenFileDialog.ShowDialog();
		if (OpenFileDialog.FileName.Length > 0)
		{
		      SetFileSpec(OpenFileDialog.FileName);
		}
	}

	/// <summary>
	/// Same flow as the flash save, for EEPROM: confirm an overwrite or ask for a name when the box
	/// is empty, then read in Intel hex.
	/// </summary>
	void ReadEEPROMButton_Click(object sender, EventArgs e)
	{

        if ( !CheckSettings() )
        {
            return;
        }

        if ( EEPROMFileTextBox.Text.Length > 0 )
        {
            if ( File.Exists( EEPROMFileTextBox.Text ) )
            {
        		if (MessageBox.Show("File Exists. Is it good ?", this.Text, MessageBoxButtons.YesNo,
           		MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes )
        		{
        		     return;
        		}
            }
        }
        else
        {
	    	SaveFileDialog.AddExtension = true;
	    	SaveFileDialog.DefaultExt = "eep";
	    	SaveFileDialog.FileName = "";
	    	SaveFileDialog.Filter = "EEPROM File (*.eep)|*.eep|All File (*.*)|*.*";
	    	SaveFileDialog.OverwritePrompt = true;
	    	SaveFileDialog.Title = "Save EEPROM data";
	    	SaveFileDialog.ValidateNames = true;

		if( SaveFileDialog.ShowDialog() != DialogResult.OK )  return;
		EEPROMFileTextBox.Text = SaveFileDialog.FileName;
		}

        Refresh();
        int rc = ExecCommand("-U eeprom:r:\"" +EEPROMFileTextBox.Text + "\":i", 100,false);

        if (rc == 0)
        {
            log_puts("Read EEPROM (OK).");
        }
        else
        {
            log_puts("Read EEPROM (NG).");
            log_put_error_code(rc);
        }
	}

	/// <summary>
	/// Writes EEPROM without a chip erase, budget 150. A missing file triggers the build-folder
	/// search in the same way as the flash write.
	/// </summary>
	void WriteEEPROMButton_Click(object sender, EventArgs e)
	{

        if ( !CheckSettings() )
        {
            return;
        }

        if (EEPROMFileTextBox.Text.Length == 0)
        {
            warn_puts("Select EEPROM file.");
	      FindHexButton.PerformClick();
            EEPROMFileButton.Focus();
            return;
        }

        if ( !File.Exists( EEPROMFileTextBox.Text ) )
        {
            warn_puts("[" + EEPROMFileTextBox.Text + "] not exists.");
	      FindHexButton.PerformClick();
            EEPROMFileButton.Focus();
            return;
        }

        int rc = ExecCommand("-U eeprom:w:\"" +EEPROMFileTextBox.Text + "\":a",150,false);

        if (rc == 0)
        {
            log_puts("Write EEPROM (OK).");
        }
        else
        {
            log_puts("Write EEPROM (NG).");
            log_put_error_code(rc);
        }
	}

	/// <summary>
	/// Verifies EEPROM against the file in auto format. Unlike the write, it does not search for
	/// build output when the file is missing.
	/// </summary>
	void VerifyEEPROMBottom_Click(object sender, EventArgs e)
	{
        if ( !CheckSettings() )
        {
            return;
        }

        if (EEPROMFileTextBox.Text.Length == 0)
        {
            warn_puts("Select EEPROM file.");
            EEPROMFileButton.Focus();
            return;
        }

        if ( !File.Exists( EEPROMFileTextBox.Text ) )
        {
            warn_puts("[" + EEPROMFileTextBox.Text + "] not exists.");
            EEPROMFileButton.Focus();
            return;
        }

        int rc = ExecCommand("-U eeprom:v:\"" + EEPROMFileTextBox.Text + "\":a",100,false);

        if (rc == 0)
        {
            log_puts("Verify EEPROM (OK).");
        }
        else
        {
            log_puts("Verify EEPROM (NG).");
            log_put_error_code(rc);
        }
	}

    /// <summary>
    /// Runs an external hex-info tool, started by bare name, on an Intel hex file and copies its
    /// report to the log, adding a byte size to address-range lines. 'Data:   0000 - 01FF' loses
    /// its first five characters and its spaces to become '0000-01FF', so size = 0x01FF - 0x0000 +
    /// 1 = 512. Continuation ranges indented by five spaces are sized the same way.
    /// </summary>
    void analyze_hexfile(string fname)
    {
        Process proc;
        ProcessStartInfo psi;
        string line;

        try
        {
                psi = new ProcessStartInfo();
                psi.FileName = "srec_info.exe";
                psi.RedirectStandardOutput = true;
                psi.CreateNoWindow = true;
                psi.UseShellExecute = false;
        	psi.Arguments = "\"" + fname +"\" -intel";
                proc = Process.Start(psi);
        }
        catch (Exception ex)
        {
		  warn_puts(ex.Message);
		  return ;
        }

        cmd_echo("> "+psi.FileName+" "+psi.Arguments);

        while (!proc.StandardOutput.EndOfStream)
        {
            line = proc.StandardOutput.ReadLine();

            if ( line.IndexOf( "-" ) > 0 )
            {
                 if ( line.IndexOf("Data:") >= 0 || line.IndexOf("     ") >= 0 )
                 {
                        string val = line.Substring( 5 );
                        val = val.Replace(" ","");
                        string[] strs = val.Split(new Char [] {'-'}); 
        	         // Lines that do not split into exactly two parts are skipped and not logged.
        	         if (strs.Length != 2) continue;
                        int val1 = Convert.ToInt32( strs[1],16);
                        int val2 = Convert.ToInt32( strs[0],16);
                        int size = val1 - val2 + 1;

                        log_puts(line + " , Size: " + string.Format("{0:N0}",size) + " bytes");
                        continue;
                 }
            }

            log_puts(line);
        }

        proc.WaitForExit();
        proc.Close();
    }

    /// <summary>
    /// Turns an Intel hex file into a hex dump through an external converter writing to standard
    /// output. The dump is logged as one block headed by the quoted file name, so it gets a single
    /// '# ' prefix.
    /// </summary>
    void dump_hexfile(string fname)
    {
        Process proc;
        ProcessStartInfo psi;
        string line;

        try
        {
                psi = new ProcessStartInfo();
                psi.FileName = "srec_cat.exe";
                psi.RedirectStandardOutput = true;
                psi.CreateNoWindow = true;
                psi.UseShellExecute = false;
        	psi.Arguments = "\"" + fname +"\" -intel -o - -hexdump";
                proc = Process.Start(psi);
        }
        catch (Exception ex)
        {
		  warn_puts(ex.Message);
		  return ;
        }

        cmd_echo("> "+psi.FileName+" "+psi.Arguments);

        StringBuilder sb = new StringBuilder();
        line = "\"" + fname +"\"\r\n";
        sb.Append(line);

        while (!proc.StandardOutput.EndOfStream)
        {
            line = proc.StandardOutput.ReadLine();
            sb.Append(line+"\r\n");
        }

        proc.WaitForExit();
        log_puts(sb.ToString());
        sb.Length=0;
        proc.Close();
    }



    /// <summary>
    /// Runs on the form thread because the process's SynchronizingObject is the form. It restores
    /// the terminal button colours and frees the process handle.
    /// </summary>
    void Terminal_exited(object sender, System.EventArgs e)
    {
         term_tool_started = false;
         TerminalExec.BackColor = saveBackColor;
         TerminalExec.ForeColor = saveForeColor;

         try {
                  term_proc.Close();
                  term_proc.Dispose();
         }
         catch (Exception ex) {
		  warn_puts(ex.Message);
         }

         log_puts("STOP  TeraTerm.");
    }

    /// <summary>
    /// Searches the temp folder recursively, past folders it cannot read, for build output: paths
    /// containing '\build' plus 'cpp.eep' or 'cpp.hex', larger than 13 bytes. Each match overwrites
    /// its box, so the last match in the order the search returns wins. The scan stops after 10
    /// matches in total. With no match, the title is refreshed and a warning is logged.
    /// </summary>
    void FindHexButton_Click(object sender, EventArgs e)
    {
        string env_dir = System.IO.Path.GetTempPath();

        log_puts("=== Search Arduino build folder ===");

        if( !System.IO.Directory.Exists( env_dir ) )
        {
            warn_puts("Temp Filder not exists.");
            return;
        }

        //指定されたディレクトリのすべてのファイル
        string[] files = Avrdude.MainForm.GetReadableEntries(env_dir, false);

        int j = 0;
        for( int i=0; i<files.Length; i++ )
        {
        	if ( files[i].IndexOf( "\\build" ) >= 0 )
        	{
        		// LastIndexOf >= 0 only checks that the text appears somewhere in the path, not
        		// that it ends the path.
        		if ( (files[i].LastIndexOf( "cpp.eep") >= 0) )
        		{
				System.IO.FileInfo fi = new System.IO.FileInfo(files[i]);
				long filesize = fi.Length;
				if( filesize > 13 )
			        {
			            EEPROMFileTextBox.Text = files[i];
				      SetFileSpec(files[i]);
	        			log_puts( "EEP = " + Path.GetFileName( files[i] ) );
			            j++;
			        }
        		}
        		else if ( (files[i].LastIndexOf( "cpp.hex") >= 0) )
        		{
				System.IO.FileInfo fi = new System.IO.FileInfo(files[i]);
				long filesize = fi.Length;
				if( filesize > 13 )
			        {
			            FlashFileTextBox.Text = files[i];
				      SetFileSpec(files[i]);
	        			log_puts( "HEX = " + files[i].Substring(env_dir.Length) );
			            j++;
			        }
        		}

        		if ( j == 10 ) break;
      		}
        }

        if ( j == 0 )
        {
		      SetFileSpec("");
        	warn_puts( "Build Folder not found.");
        }
    }

    /// <summary>
    /// Lists (mode false) or deletes (mode true) build leftovers under a folder. Files whose path
    /// contains one of the markers are counted; in delete mode they are removed and logged with
    /// their last-access time. Other files are logged as skipped. Empty marked folders are then
    /// removed, deepest first. Delete mode refuses to run while a visible javaw process has the
    /// checked marker text in its window title.
    /// </summary>
    void FolderCleanUp( string folderName, bool mode )
    {
        int  n_file;
        int  n_folder;
        long sum = 0;
        long del = 0;

        if( !System.IO.Directory.Exists( folderName ) )
        {
             warn_puts("Temp Filder not exists.");
             return;
        }

        foreach (Process p in Process.GetProcesses())
        {
             // The process check stops delete mode only; list mode breaks out of the loop and
             // continues.
             if  ( p.MainWindowHandle != IntPtr.Zero && p.ProcessName.Equals("javaw") && p.MainWindowTitle.IndexOf( " Arduino " ) >= 0 )
             {
                  if ( mode ) {
                         log_puts("Please operate it after stopping Arduino IDE.");
	    	         return;
                  }
                  break;
             }
        }

        // 指定されたディレクトリのすべてのファイル
        string[] files = Avrdude.MainForm.GetReadableEntries(folderName, false);

        n_file = n_folder = 0;

        // A file that cannot be read or deleted is logged and the loop continues. sum counts every
        // matching file; del counts only the removed ones.
        for( int i=0; i<files.Length; i++ )
        {
	    try
	    {
        	    if ( files[i].IndexOf( "\\build" ) >= 0 ||
        	         files[i].IndexOf( "\\arduino" ) >= 0 ||
        	         files[i].IndexOf( "\\console" ) >= 0 ||
        	         files[i].IndexOf( "\\untitled" ) >= 0 ||
        	         files[i].IndexOf( "\\jna" ) >= 0 ||
        	         files[i].IndexOf( "\\hsperfdata" ) >= 0 )
        	    {
		          System.IO.FileInfo fi = new System.IO.FileInfo(files[i]);
		          sum += fi.Length;

              	          // Read before the delete so the time can still be logged once the file
              	          // is gone.
              	          DateTime fa = System.IO.File.GetLastAccessTime(files[i]);

		          if ( mode )
		          {
                             System.IO.File.Delete(files[i]);
		               del += fi.Length;
				   n_file++;
	        			   log_puts( fa.ToString( "yyyy-MM-dd HH:mm  = ") + files[i].Replace( folderName,"" ) );
		          }
		          else
		          {
	        			   log_puts( fa.ToString( "yyyy-MM-dd HH:mm  = ") + files[i].Replace( folderName,"" ) );
		          }
        	    }
             	    else
             	    {
                             log_puts("Skip (no arduino) = " + files[i].Replace( folderName,"" ) );
         	    }
            }
            catch {
                   log_puts("Not Del file = " + files[i].Replace( folderName,"" ) );
            }
	}


        // 指定されたディレクトリ以下のすべての階層のディレクトリ

        string[] dirs = Avrdude.MainForm.GetReadableEntries(folderName, true);
	 // Sorting puts a parent before its subfolders because the parent path is a prefix of theirs,
	 // so the reverse loop visits children first. A child removed early leaves its parent empty in
	 // time for the parent's own check in the same pass.
	 Array.Sort(dirs);

        for( int i=dirs.Length-1; i>=0; i-- )
        {
               	    try
               	    {
        	    string[] entries = Directory.GetFileSystemEntries(dirs[i]);
        	    if( entries.Length == 0 )
        	    {
        	    	  if ( mode )
        	    	  {
        	    	        if ( dirs[i].IndexOf( "\\build" ) >= 0 ||
        	    	             dirs[i].IndexOf( "\\arduino" ) >= 0 ||
        	    	             dirs[i].IndexOf( "\\console" ) >= 0 ||
        	    	             dirs[i].IndexOf( "\\untitled" ) >= 0 ||
        	    	             dirs[i].IndexOf( "\\hsperfdata" ) >= 0 )
        	    	        {
			           System.IO.Directory.Delete(dirs[i]);
                                       log_puts("Delete folder = " + dirs[i].Replace( folderName,"" ) );
		                   n_folder++;
		                 }
		          }
            	    }
		    }
		    catch {
                                 log_puts("No Del folder = " + dirs[i].Replace( folderName,"" ) );
		    } 
        }

	 if ( mode ) {
                 log_puts("Delete files  = " + n_file.ToString() );
                 log_puts("Delete folder = " + n_folder.ToString() );
                 log_puts("Deletion size = " + string.Format("{0:N0}",del) + " bytes");
	 }
	 else {
                   log_puts("Size of file for deletion  = " + string.Format("{0:N0}",sum) + " bytes");
	 }
    }

    /// <summary>
    /// Lists USB devices from an external tool's 'list' output, sorted, with consecutive duplicates
    /// dropped and the rest numbered. Output 'B', 'A', 'B' logs '1 : A' and '2 : B'.
    /// </summary>
    void List_USB_device()
    {
        string line;
        Process proc;
        ProcessStartInfo psi;
        ArrayList dev_list = new ArrayList();

        try
        {
                psi = new ProcessStartInfo();
                psi.FileName = "usbtool.exe";
                psi.RedirectStandardOutput = true;
                psi.CreateNoWindow = true;
                psi.UseShellExecute = false;
        	psi.Arguments = "list";
                proc = Process.Start(psi);
        }
        catch (Exception ex)
        {
		  warn_puts(ex.Message);
		  return ;
        }

        cmd_echo("> "+psi.FileName+" "+psi.Arguments);

        while (!proc.StandardOutput.EndOfStream)
        {
            line = proc.StandardOutput.ReadLine();
            dev_list.Add(line);
        }

        proc.WaitForExit();
        proc.Close();

        dev_list.Sort();
        string lastval = "";
        int  n=1;
        foreach (string s in dev_list)
        {
        	if ( lastval != s )
        	{
        		log_puts(n.ToString() + " : " + s );
        		n++;
        	}
        	lastval = s;
        }

        dev_list.Clear();
    }

    /// <summary>
    /// Reads the calibration memory and logs it. Detection runs first, and the auto entry still
    /// selected afterwards stops the read. The ':-:h' target writes the bytes to standard output in
    /// hex, which is why only standard output is redirected and read here.
    /// </summary>
    void DumpCalibration()
    {
        string line;
        Process proc;
        string calib_read = " -U calibration:r:-:h";

        if ( !CheckSettings() )
        {
            return;
        }

        AutoDetectButton.PerformClick();
        if (DeviceComboBox.SelectedIndex == 0)
        {
            return;
        }

        string options = GetOptions() + calib_read;

        try
        {
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.FileName = AvrdudeTextBox.Text;
                psi.RedirectStandardOutput = true;
                psi.CreateNoWindow = true;
                psi.UseShellExecute = false;
        	psi.Arguments = options;
                proc = Process.Start(psi);
        }
        catch (Exception ex)
        {
		  warn_puts(ex.Message);
		  proc = null;
        }

        if (proc == null)
        {
            warn_puts(AvrdudeTextBox.Text + " ... error.");
            return;
        }

        cmd_echo("> "+ Path.GetFileName( AvrdudeTextBox.Text ) + options );

        while (!proc.StandardOutput.EndOfStream)
        {
            line = proc.StandardOutput.ReadLine();
            log_puts(line);
        }

        proc.WaitForExit();
        log_puts("=== Calibration data ===");
        proc.Close();
    }

    /// <summary>
    /// Fills fuse, lock and flash-file fields from a one-line clipboard text such as '-qm88 -fL0xE2
    /// -fH0xD9 FILE="C:\x\a.hex"'. Only the first line is used, and text over 200 characters is
    /// refused. The first token must start with '-q'. -fL0x, -fH0x, -fX0x and -l0x tokens (any
    /// case) with exactly two hex digits set low, high and extended fuse and lock, upper-cased. A
    /// token starting with ';' ends the scan.
    /// </summary>
    void SetFuse_from_clipboard()
    {
        if ( !CheckSettings() )
        {
            return;
        }

        log_puts("=== Set FUSE and FileName from ClipBoard ===");

        IDataObject iData = Clipboard.GetDataObject();

        if (iData == null || !iData.GetDataPresent(DataFormats.Text) )
        {
            log_puts("ClipBoard is Empty.");
        	return;
        }

        int val;
        string str = (string)iData.GetData(DataFormats.Text);

        if ( str.Length > 200 )
        {
            warn_puts("ClipBoard is too large.");
            return;
        }

        // Cut at the first line break. A break at index 0 leaves the text unchanged.
        int p_start = str.IndexOf( "\n" );
        if (p_start > 0 )
        {
            str = str.Substring(0,p_start);
	}

        // Everything from the first ';' on is logged as a comment, but it stays in the string and
        // is tokenised below.
        p_start = str.IndexOf( ";" );
        if (p_start > 0 )
        {
            log_puts(str.Substring(p_start));
	}

        p_start = str.IndexOf("FILE=");
        bool err;

        // Here err being true means success. The finally logs 'Illegal format' when the file is
        // missing or parsing threw. Quotes are stripped, and the path runs to the end of the line,
        // so any text after FILE= becomes part of the path.
        if (p_start > 0 ) {
        	err = false;
        	try {
        		string fpath = str.Substring(p_start + 5 );
        		fpath = fpath.Replace("\"","");
	        		 if ( System.IO.File.Exists( fpath ) )
	        		 {
		                   FlashFileTextBox.Text = fpath;
		                   log_puts("Set FileName");
		                   log_puts("==> \"" + fpath + "\"");
	        		     err = true;
	        		 }
	        		 else
	        		 {
	        			log_puts(fpath + " Not Exists.");
	        		 }
        	}
        	catch {
		     err = false;
        	}
        	finally {
        		 if ( !err ) {
		              log_puts("Illegal format [" + str + "]");
        		 }
        	}
	}

        // Splitting also on '.', ':' and ',' breaks a file path into pieces that match none of the
        // prefixes below, so they are ignored.
        string[] strs = str.Split(new Char [] { ' ', ',', '.', ':', '\t' }, StringSplitOptions.RemoveEmptyEntries); 

        if ( strs.Length <= 0 || !strs[0].StartsWith("-q") )
        {
	          log_puts("[" + str + "]");
            warn_puts("Invalid FUSE Format (-qPart ...).");
            return;
        }

        int count = 0;

        for (int i = 1; i < strs.Length; i++)
        {
            if ( strs[i].ToLower().StartsWith("-fl0x") )
            {
		err = false;
        	try {
				// Convert accepts up to four hex digits, so the length test is what enforces two.
				// For example '-fL0xE2' gives 'E2' and is logged as '0xE2' through Substring(3). A
				// value equal to the box leaves the box and the change count alone.
				val = Convert.ToInt16( strs[i].Substring(5),16);
        	
				if ( strs[i].Substring(5).Length == 2 && val < 256 )
				{
				    if ( LFuseTextBox.Text == strs[i].Substring(5).ToUpper() )
				    {
				        log_puts("Low  = " + strs[i].Substring(3));
				    }
				    else
				    {
				        log_puts("Low  = (" + LFuseTextBox.Text + ") -> " + strs[i].Substring(3));
				        LFuseTextBox.Text = strs[i].Substring(5).ToUpper();
				        count ++;
				    }

				    err = true;
				}
		}
        	catch {
		     err = false;
        	}
        	finally {
        		 if ( !err ) {
		              log_puts("Illegal format [" + strs[i] + "]");
        		 }
        	}
            }
            else if ( strs[i].ToLower().StartsWith("-fh0x") )
            {
		err = false;
        	try {
				val = Convert.ToInt16( strs[i].Substring(5),16);
        	
				if ( strs[i].Substring(5).Length == 2 && val < 256 )
				{
				    if ( HFuseTextBox.Text == strs[i].Substring(5).ToUpper() )
				    {
				        log_puts("High = " + strs[i].Substring(3));
				    }
				    else
				    {
				        log_puts("High = (" + HFuseTextBox.Text + ") -> " + strs[i].Substring(3));
				        HFuseTextBox.Text = strs[i].Substring(5).ToUpper();
				        count ++;
				    }

				    err = true;
				}
		}
        	catch {
		     err = false;
        	}
        	finally {
        		 if ( !err ) {
		              log_puts("Illegal format [" + strs[i] + "]");
        		 }
        	}
            }
            else if ( strs[i].ToLower().StartsWith("-fx0x") )
            {
		err = false;
        	try {
				val = Convert.ToInt16( strs[i].Substring(5),16);
        	
				if ( strs[i].Substring(5).Length == 2 && val < 256 )
				{
				    if ( EFuseTextBox.Text == strs[i].Substring(5).ToUpper() )
				    {
				        log_puts("Ext  = " + strs[i].Substring(3));
				    }
				    else
				    {
				        log_puts("Ext  = (" + EFuseTextBox.Text + ") -> " + strs[i].Substring(3));
				        EFuseTextBox.Text = strs[i].Substring(5).ToUpper();
				        count ++;
				    }

				    err = true;
				}
		}
        	catch {
		     err = false;
        	}
        	finally {
        		 if ( !err ) {
		              log_puts("Illegal format [" + strs[i] + "]");
        		 }
        	}
            }
            else if ( strs[i].ToLower().StartsWith("-l0x") )
            {
		err = false;
        	try {
				val = Convert.ToInt16( strs[i].Substring(4),16);
        	
				if ( strs[i].Substring(4).Length == 2 && val < 256 )
				{
				    if ( LockBitTextBox.Text == strs[i].Substring(4).ToUpper() )
				    {
				        log_puts("Lock = " + strs[i].Substring(2));
				    }
				    else
				    {
				        log_puts("Lock = (" + LockBitTextBox.Text + ") -> " + strs[i].Substring(2));
				        LockBitTextBox.Text = strs[i].Substring(4).ToUpper();
				        count ++;
				    }

				    err = true;
				}
		}
        	catch {
		     err = false;
        	}
        	finally {
        		 if ( !err ) {
		              log_puts("Illegal format [" + strs[i] + "]");
        		 }
        	}
            }
            else if ( strs[i].StartsWith(";") )
            {
                break;
            }
        }

        log_puts("=== FUSE data " + count + " Changed. ===");
    }

    /// <summary>
    /// Logs the current fields in the '-q' text form. Device 'desc (m88)' with L=E2, H=D9 and lock
    /// FF gives '-qm88 -fL0xE2 -fH0xD9 ; -l0xFF ;; desc (m88)'. Device text with no '(id)' group
    /// logs a part-name error.
    /// </summary>
    void ListFuse_data()
    {
        if ( !CheckSettings() )
        {
            return;
        }

        log_puts("=== Show FUSE infomation ===");
        bool ret = true;

        try {
		Regex ex = new Regex(@"\((\w+)\)");

	        Match m = ex.Match(DeviceComboBox.Text);
	        if (m.Success)
	        {
		       string str = "-q" + m.Groups[1].Value;

		       if (LFuseTextBox.Text.Length > 0)
		       {
		           str += " -fL0x" + LFuseTextBox.Text;
		       }

		       if (HFuseTextBox.Text.Length > 0)
		       {
		           str += " -fH0x" + HFuseTextBox.Text;
		       }

		       if (EFuseTextBox.Text.Length > 0)
		       {
		           str += " -fX0x" + EFuseTextBox.Text;
		       }

		       if (LockBitTextBox.Text.Length > 0)
		       {
		           str += " ; -l0x" + LockBitTextBox.Text;
		       }

		       if( DeviceComboBox.Text.Length > 0 )
		       {
		    		str += " ;; " + DeviceComboBox.Text;
		       }

		        log_puts("==> " + str);
		}
	        else
	        {
	            ret = false;
	        }
         }
         catch { ret = false ;}

         if( !ret )
         {
             warn_puts("=== AVR part name error ===");
         }
    }

	/// <summary>
	/// Shared handler for every context-menu item. It dispatches on the item's text prefix ('1)',
	/// '2-1)' ... '9-4)'), which sender.ToString() returns for a ToolStripItem. A relabelled item
	/// must keep its prefix or it stops doing anything.
	/// </summary>
	void menu1_Click( object sender , EventArgs e) 
	{
	    string s;

	    Refresh();
	    s = sender.ToString();

	    if( s.StartsWith("1)") )
	    {
                 AutoDetectButton.PerformClick();
                 return;
	    }

	    if( s.StartsWith("2-1)") )
	    {
                 ComPortEnable.PerformClick();
                return;
	    }

	    if( s.StartsWith("2-2)") )
	    {
		 TerminalExec.PerformClick();
                return;
	    }

	    if( s.StartsWith("2-3)") )
	    {
            TerminalButton_Click(sender,e);
            return;
	    }

	    if( s.StartsWith("2-4)") )
	    {
            SetSCK_Click(sender,e);
            return;
	    }

	    if( s.StartsWith("3)") )
	    {
            DumpCalibration();
            return;
	    }

	    if( s.StartsWith("4-1)") )
	    {
                if ( FlashFileTextBox.Text.Length > 0 )
                {
		      if( System.IO.File.Exists(FlashFileTextBox.Text) )
		        {
		             analyze_hexfile(FlashFileTextBox.Text);
	        	}
	        		 else
	        		 {
	        		     warn_puts("HEX file not exists.");
	        		 }
                }
                else
                {
                    log_puts("HEX file isn't specified.");
                }

                if ( EEPROMFileTextBox.Text.Length > 0 )
                {
		      if( System.IO.File.Exists(EEPROMFileTextBox.Text) ) 
		        {
		             analyze_hexfile(EEPROMFileTextBox.Text);
	        	}
                    else
                    {
                        log_puts("EEP file not exists.");
                    }
                }

                return;
	    }

	    if( s.StartsWith("4-2)") )
	    {
                if ( FlashFileTextBox.Text.Length > 0 )
                {
		      if( System.IO.File.Exists(FlashFileTextBox.Text) )
		        {
		             dump_hexfile(FlashFileTextBox.Text);
	        	}
	        		 else
	        		 {
	        		     warn_puts("HEX file not exists.");
	        		 }
                }
                else
                {
                    log_puts("HEX file isn't specified.");
                }

                if ( EEPROMFileTextBox.Text.Length > 0 )
                {
		      if( System.IO.File.Exists(EEPROMFileTextBox.Text) ) 
		        {
		             dump_hexfile(EEPROMFileTextBox.Text);
	        	}
                    else
                    {
                        log_puts("EEP file not exists.");
                    }
                }

                return;
	    }

	    if( s.StartsWith("4-3)") )
	    {
                SetFuse_from_clipboard();
                return;
	    }

	    if( s.StartsWith("4-4)") )
	    {
                ListFuse_data();
                return;
	    }

	    // This menu route checks the programmer before searching; the Find button itself does not.
	    if( s.StartsWith("5-1)") )
	    {
        if ( !CheckSettings() )
        {
            return;
        }
	        FindHexButton.PerformClick();
                return;
	    }

	    if( s.StartsWith("5-2)") )
	    {
               string env_dir = System.IO.Path.GetTempPath();
               log_puts("=== List dir \"" + env_dir + "\" ===");
               FolderCleanUp(env_dir,false);
                return;
	    }

	    if( s.StartsWith("5-3)") )
	    {
               string env_dir = System.IO.Path.GetTempPath();
               log_puts("=== CleanUp \"" + env_dir + "\" ===");
               FolderCleanUp(env_dir,true);
                return;
	    }

	    if( s.StartsWith("5-4)") )
	    {
               log_puts("=== List USB devices ===");
               List_USB_device();
                return;
	    }

	    if( s.StartsWith("5-5)") )
	    {
               ReloadConf();
                return;
	    }

	    // From here the branches are chained with else-if and fall through to the end instead of
	    // returning. The device-info page uses the device entry text before its first space.
	    if( s.StartsWith("9-1)") )
	    {
               FuseCalcButton_Click(sender,e);
                return;
	    }
	    else if( s.StartsWith("9-2)") )
	    {
                string str; 

	        str = "http://atmel.com/dyn/products/product_card.asp?PN=";

	        if ( DeviceComboBox.SelectedIndex > 0 )
	        {
	                 int i = DeviceComboBox.Text.IndexOf(' ');
	                 if ( i > 0 )
	                 {
		            str += DeviceComboBox.Text.Substring( 0, i );

		            try {
		               log_puts("start "+str);
		               Process.Start(str);
		            }
		            catch {
		               warn_puts("Web browser Start error.");
		            }
	                 }

	        }
	        else
	        {
			warn_puts("Select Device name");
			return;
	        }
	    }
	    else if( s.StartsWith("9-3)") )
	    {
	        UpdateInfo(sender,e);
	    }
	    else if( s.StartsWith("9-4)") )
	    {
			string str; 

			str = "http://www.musashinodenpa.com/arduino/ref/";
		
		        try {
				log_puts("start "+str);
				Process.Start(str);
	        	}
		        catch {
				warn_puts("Web browser Start error.");
	        	}
	    }
	}

        #region MainForm
        /// <summary>
        /// Builds the context menu, fills the port lists, restores the window position and saved
        /// settings, loads the tool's programmer and part lists, and applies command-line paths.
        /// The lists must be filled before the saved programmer, device and port can be
        /// re-selected. initializing stays true until the last line.
        /// </summary>
        public MainForm(string[] args)
        {
            string avr_dude_dir;
            string avr_dude_exe;

            string execorg_path = System.Windows.Forms.Application.ExecutablePath;
            avr_dude_dir = System.IO.Path.GetDirectoryName(execorg_path);

            // Fallback tool location beside this program's own executable.
            avr_dude_exe = avr_dude_dir + "\\" + DEFAULT_PROGRAMMER;

            InitializeComponent();
            System.Windows.Forms.ContextMenuStrip cms = new System.Windows.Forms.ContextMenuStrip();
            System.Windows.Forms.ToolStripMenuItem tsmi_read = new System.Windows.Forms.ToolStripMenuItem("1) Chip Read (RESET)");
            System.Windows.Forms.ToolStripMenuItem tsmi_port = new System.Windows.Forms.ToolStripMenuItem("2) Setting Programmer");
            System.Windows.Forms.ToolStripMenuItem tsmi_dump = new System.Windows.Forms.ToolStripMenuItem("3) Dump Calibration");
            System.Windows.Forms.ToolStripMenuItem tsmi_hex = new System.Windows.Forms.ToolStripMenuItem("4) HEX tools");
            System.Windows.Forms.ToolStripMenuItem tsmi_system = new System.Windows.Forms.ToolStripMenuItem("5) System tools");
            System.Windows.Forms.ToolStripMenuItem tsmi_help = new System.Windows.Forms.ToolStripMenuItem("9) Web Browser");

	    System.Windows.Forms.ToolStripMenuItem tsmi_enablecom = new System.Windows.Forms.ToolStripMenuItem("2-1) Enabele COM port");
	    System.Windows.Forms.ToolStripMenuItem tsmi_startterm = new System.Windows.Forms.ToolStripMenuItem("2-2) TeraTerm Start/Stop");
	    System.Windows.Forms.ToolStripMenuItem tsmi_terminal = new System.Windows.Forms.ToolStripMenuItem("2-3) Go Terminal mode");
	    System.Windows.Forms.ToolStripMenuItem tsmi_premkii = new System.Windows.Forms.ToolStripMenuItem("2-4) Set SCK (AVRISP-mkII)");

	    System.Windows.Forms.ToolStripMenuItem tsmi_analyze = new System.Windows.Forms.ToolStripMenuItem("4-1) Analyze");
	    System.Windows.Forms.ToolStripMenuItem tsmi_dump_hex = new System.Windows.Forms.ToolStripMenuItem("4-2) Dump");
	    System.Windows.Forms.ToolStripMenuItem tsmi_clip2fuse = new System.Windows.Forms.ToolStripMenuItem("4-3) FUSE <-- ClipBoard");
	    System.Windows.Forms.ToolStripMenuItem tsmi_showfuse = new System.Windows.Forms.ToolStripMenuItem("4-4) Show FUSE info.");

	    System.Windows.Forms.ToolStripMenuItem tsmi_hexfinder = new System.Windows.Forms.ToolStripMenuItem("5-1) Find HEX File (Arduino)");
	    System.Windows.Forms.ToolStripMenuItem tsmi_tmp = new System.Windows.Forms.ToolStripMenuItem("5-2) Deletion file list");
	    System.Windows.Forms.ToolStripMenuItem tsmi_tmpcln = new System.Windows.Forms.ToolStripMenuItem("5-3) Temp CleanUp");
	    System.Windows.Forms.ToolStripMenuItem tsmi_usb = new System.Windows.Forms.ToolStripMenuItem("5-4) List USB devices");
	    System.Windows.Forms.ToolStripMenuItem tsmi_reconf = new System.Windows.Forms.ToolStripMenuItem("5-5) Reload avrdude.conf");

	    System.Windows.Forms.ToolStripMenuItem tsmi_fusecalc = new System.Windows.Forms.ToolStripMenuItem("9-1) Fuse Calc");
	    System.Windows.Forms.ToolStripMenuItem tsmi_weboffici = new System.Windows.Forms.ToolStripMenuItem("9-2) Device Info (To ATMEL)");
	    System.Windows.Forms.ToolStripMenuItem tsmi_update = new System.Windows.Forms.ToolStripMenuItem("9-3) Help (Update Info)");
	    System.Windows.Forms.ToolStripMenuItem tsmi_weblink = new System.Windows.Forms.ToolStripMenuItem("9-4) Arduino Ref.(Japanese)");

        System.Windows.Forms.ToolStripSeparator tss1 = new System.Windows.Forms.ToolStripSeparator();
        System.Windows.Forms.ToolStripSeparator tss2 = new System.Windows.Forms.ToolStripSeparator();
        System.Windows.Forms.ToolStripSeparator tss3 = new System.Windows.Forms.ToolStripSeparator();

            
            cms.Items.Add(tsmi_read);
            cms.Items.Add(tsmi_port);
            cms.Items.Add(tsmi_dump);
            cms.Items.Add(tss1);
            cms.Items.Add(tsmi_hex);
            cms.Items.Add(tss2);
            cms.Items.Add(tsmi_system);
            cms.Items.Add(tss3);
            cms.Items.Add(tsmi_help);

	 //Port
	    tsmi_port.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
	        tsmi_enablecom,
	        tsmi_startterm,
	        tsmi_terminal,
	        tsmi_premkii});

	 //HEX
	    tsmi_hex.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { 
	        tsmi_analyze,
	        tsmi_dump_hex,
	        tsmi_clip2fuse,
	        tsmi_showfuse});

          //System
          tsmi_system.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
		  tsmi_hexfinder,
		  tsmi_tmp,
		  tsmi_tmpcln,
		  tsmi_usb,
	        tsmi_reconf});

          //Help
          tsmi_help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
		  tsmi_fusecalc,
		  tsmi_weboffici,
		  tsmi_update,
	        tsmi_weblink});

          //メニューアイテム(ToolStripMenuItem)がクリックされたときのイベントハンドラ
            tsmi_read.Click += new System.EventHandler(this.menu1_Click);
            // Every item shares menu1_Click, which tells them apart by text prefix. The parent
            // items have no handler and only open their submenus.
            tsmi_enablecom.Click += new System.EventHandler(this.menu1_Click);
            tsmi_startterm.Click += new System.EventHandler(this.menu1_Click);
            tsmi_terminal.Click += new System.EventHandler(this.menu1_Click);
            tsmi_premkii.Click += new System.EventHandler(this.menu1_Click);
            tsmi_dump.Click += new System.EventHandler(this.menu1_Click);
            tsmi_analyze.Click += new System.EventHandler(this.menu1_Click);
            tsmi_dump_hex.Click += new System.EventHandler(this.menu1_Click);
            tsmi_clip2fuse.Click += new System.EventHandler(this.menu1_Click);
            tsmi_showfuse.Click += new System.EventHandler(this.menu1_Click);
            tsmi_hexfinder.Click += new System.EventHandler(this.menu1_Click);
            tsmi_tmp.Click += new System.EventHandler(this.menu1_Click);
            tsmi_tmpcln.Click+= new System.EventHandler(this.menu1_Click);
            tsmi_usb.Click+= new System.EventHandler(this.menu1_Click);
            tsmi_reconf.Click+= new System.EventHandler(this.menu1_Click);
            tsmi_fusecalc.Click += new System.EventHandler(this.menu1_Click);
            tsmi_weboffici.Click += new System.EventHandler(this.menu1_Click);
            tsmi_weblink.Click += new System.EventHandler(this.menu1_Click);
            tsmi_update.Click += new System.EventHandler(this.menu1_Click);

	      //ショートカットキーの設定
            tsmi_update.ShortcutKeys = Keys.F1;

            this.ContextMenuStrip = cms;

            PortComboBoxUpdate();
            ComPortUpdate(false);

            // The saved position is used only when it lies within the working area. A negative Top
            // or Left resets just that coordinate to 100; a position past the right or bottom edge
            // resets both. Left=2000 on a 1920-wide area gives (100, 100).
            if ( Properties.Settings.Default.Top < 0 )
            {
                this.Top = 100;
            }
            else if (Properties.Settings.Default.Left < 0 )
            {
                this.Left = 100;
            }
            else if ( Properties.Settings.Default.Left < Screen.GetWorkingArea(this).Width  &&
                 Properties.Settings.Default.Top < Screen.GetWorkingArea(this).Height )
            {
                this.Left = Properties.Settings.Default.Left;
                this.Top = Properties.Settings.Default.Top;
            }
            else
            {
                this.Left = 100;
                this.Top = 100;
            }

            // A saved tool path wins. With none saved, a copy beside this program is used,
            // otherwise the bare file name.
            AvrdudeTextBox.Text = Properties.Settings.Default.Avrdude;

            if (Properties.Settings.Default.Avrdude.Length == 0 )
            {
                if (AvrdudeTextBox.Text.Length == 0 )
                {
                   if ( System.IO.File.Exists( avr_dude_exe ) )
                   {
                        AvrdudeTextBox.Text = avr_dude_exe;
                   }
                   else
                   {
		               AvrdudeTextBox.Text = DEFAULT_PROGRAMMER;
                   }
                }
            }
            else
            {
                AvrdudeTextBox.Text = Properties.Settings.Default.Avrdude;
                AvrdudeTextBox.SelectionStart = AvrdudeTextBox.Text.Length;
            }

            // Verbose mode runs the version check, which must exit with code 1, before the lists
            // are read.
            if ( AvrdudeTextBox.Text.Length > 0 )
            {
                 AvrdudeInfo((int)Info_mode.Verbose);
            }

            DebugBox.Checked = Properties.Settings.Default.DisplayWindow;
            CommandLineOptionTextBox.Text = Properties.Settings.Default.CommandLineOption;

            this.Text = "avrdude-GUI [DORRAREL Ver ";
            this.Text += System.Windows.Forms.Application.ProductVersion;
            this.Text = this.Text.Substring( 0, this.Text.LastIndexOf('.') );
            this.Text += "]";
            startup_title = this.Text;
            log_puts(startup_title);

            // Each command-line argument is made absolute and routed by SetFileSpec; empty
            // arguments are skipped. The saved flash and EEPROM paths are restored only when no
            // arguments were given.
            for ( int i = 0; i < args.Length; i++ )
            {
                if ( args[i].Length == 0 )
                {
                     if ( DebugBox.Checked )
                     {
                          log_puts(string.Format("command args[{0}] (File not exists)",i));
                     }
                     continue;
                }

                if ( DebugBox.Checked )
                {
                     log_puts(string.Format("command args[{0}] = ",i) + args[i] );
                }

                string wkstr = args[i];
                try {
                     string fullPath = System.IO.Path.GetFullPath(wkstr);
                     SetFileSpec( fullPath );
                }
                catch ( Exception e ) {
    		           log_puts("'" + wkstr + "' " + e.Message);
                }
            }

            if ( args.Length == 0 )
            {
                SetFileSpec(Properties.Settings.Default.FlashFile );
                SetFileSpec(Properties.Settings.Default.EEPROMFile );
            }

            // Pre-selects the terminal baud rate from a '/baud=N' part of the saved terminal
            // options, e.g. '/baud=9600' selects '9600'. No match leaves the list unselected.
            Regex regexObj = new Regex(@"/baud=\d+");
            string org_baud = "";
            if ( Properties.Settings.Default.terminal_options.Length > 0 )
            {
                Match matchResult = regexObj.Match( Properties.Settings.Default.terminal_options );

                if( matchResult.Success )
                {
                     org_baud = matchResult.Groups[0].Value;
                     org_baud = org_baud.Replace("/baud=","");
                }
            }

            for (int i = 0; i < BaudComboBox.Items.Count; i++)
            {
                if( BaudComboBox.Items[i].ToString().Equals( org_baud ) )
                {
                    BaudComboBox.SelectedIndex = i;
                    break;
                }
            }

            ModeCheckBox.Checked = Properties.Settings.Default.Mode;
            this.ActiveControl = AutoDetectButton;

            // Captured before any button is recoloured, so every busy highlight can be undone.
            saveBackColor = TerminalExec.BackColor;
            saveForeColor = TerminalExec.ForeColor;
            saveTextColor = LogTextBox.ForeColor;

            toolTip1.SetToolTip(DudeHelpButton, "Help for avrdude-GUI");
            toolTip1.SetToolTip(PortUpdateButton, "Update COM Port infomation");
            toolTip1.SetToolTip(BaudComboBox, "Debug Terminal BaudRate setting");
            toolTip1.SetToolTip(DebugPortComboBox, "Debug Terminal Port setting");
            toolTip1.SetToolTip(AutoDetectButton, "Auto detect Chip name");
            toolTip1.SetToolTip(AvrdudeButton, "Full path name of avrdude.exe");
            toolTip1.SetToolTip(ConfEditButton, "Edit avrdude.conf");
            toolTip1.SetToolTip(ChipEraseButton, "Chip Erase (Device init.)");
            toolTip1.SetToolTip(CMDpromptButton, "CMD Prompt / (Open HEX file folder)");
            toolTip1.SetToolTip(ComPortEnable, "FTDI BitBang -> COM PORT(VCP)");
            toolTip1.SetToolTip(EEPROMdumpButtom, "HEX Dump EEPROM");
            toolTip1.SetToolTip(EEPROMFileButton, "Set EEPROM File");
            toolTip1.SetToolTip(FindHexButton, "Find Hex file (Arduino IDE)");
            toolTip1.SetToolTip(FlashDumpButton, "HEX Dump Flash Memory");
            toolTip1.SetToolTip(FlashFileButton, "Set Flash File");
            toolTip1.SetToolTip(ProgramFlashButton, "Write and Verify Flash Memory");
            toolTip1.SetToolTip(ReadEEPROMButton, "Save EEPROM to File");
            toolTip1.SetToolTip(ReadFlashButton, "Save Flash to File");
            toolTip1.SetToolTip(TerminalExec, "Start/Stop TeraTerm");
            toolTip1.SetToolTip(VerifyEEPROMBottom, "Verify EEPROM");
            toolTip1.SetToolTip(VerifyFlashButton, "Verify Flash Memory");
            toolTip1.SetToolTip(WriteBothButton, "Write Both(Flash & EEPROM)");
            toolTip1.SetToolTip(WriteEEPROMButton, "Write and Verify EEPROM");
            toolTip1.SetToolTip(WriteFuseButton, "Write FUSE data");
            toolTip1.SetToolTip(WriteLockBitButton, "Write LockBits");

	      initializing = false;
        }
        #endregion

        /// <summary>
        /// Saves position and selections. A coordinate at or below 0 is stored as 100, matching the
        /// constructor's fallback.
        /// </summary>
        void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if ( this.Left > 0 )
            {
                Properties.Settings.Default.Left =  this.Left;
            }
            else
            {
                Properties.Settings.Default.Left =  100;
            }

            if ( this.Top > 0 )
            {
                Properties.Settings.Default.Top =  this.Top;
            }
            else
            {
                Properties.Settings.Default.Top =  100;
            }

            Properties.Settings.Default.Avrdude = AvrdudeTextBox.Text;

            if ( ProgrammerComboBox.SelectedIndex >= 0 )
            {
                Properties.Settings.Default.Programmer = ProgrammerComboBox.SelectedItem.ToString();
            }

            if ( PortComboBox.SelectedIndex >= 0 )
            {
                Properties.Settings.Default.Port = PortComboBox.SelectedItem.ToString();
            }

            if ( DeviceComboBox.SelectedIndex >= 0 )
            {
                Properties.Settings.Default.Device = DeviceComboBox.SelectedItem.ToString();
            }

            Properties.Settings.Default.DisplayWindow = DebugBox.Checked;
            Properties.Settings.Default.CommandLineOption = CommandLineOptionTextBox.Text;
            Properties.Settings.Default.FlashFile = FlashFileTextBox.Text;
            Properties.Settings.Default.EEPROMFile = EEPROMFileTextBox.Text;
            Properties.Settings.Default.Mode = ModeCheckBox.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Queries the tool to fill the programmer and part lists. Modes 1 and 3 first run '-v',
        /// log its output and stop unless it exits with 1; mode 2 skips this. Ports are then
        /// refreshed, '-c ?' fills the programmer list and '-p ?' the part list, each parsed line
        /// by line from standard error. Finally the saved programmer, device and port are
        /// re-selected by exact text.
        /// </summary>
        private void AvrdudeInfo(int mode)
        {
            int i;
            string stat;
            Process proc;


            if( mode == (int)Info_mode.Verbose || mode == (int)Info_mode.Reload)
            {
                if ( !File.Exists(AvrdudeTextBox.Text) )
                {
                    warn_puts(AvrdudeTextBox.Text + " isn't found. Please set the path name of avrdude.exe File.");
                    return;
                }

                proc = avrdude("-v");

                if (proc == null)
                {
                    warn_puts(AvrdudeTextBox.Text + " ... error.");
                    return;
                }

                // Reload mode keeps the old entries while the version check runs. The list is
                // cleared anyway before the '-c ?' output is read.
                if ( mode != (int)Info_mode.Reload )
                {
                    ProgrammerComboBox.Items.Clear();
                }

                cmd_echo("> "+ AvrdudeTextBox.Text + " -v" );

                while (!proc.StandardError.EndOfStream)
                {
                    stat = proc.StandardError.ReadLine();
                    log_puts(stat);
                }

                proc.WaitForExit();

                // Only exit code 1 (RC_FAIL) counts as a normal end of the version run. Any other
                // code, including 0, is shown in hex and stops the load.
                if ( proc.ExitCode != (int)Error_Type.RC_FAIL  )
                {
                    warn_puts(AvrdudeTextBox.Text + " -v : " + proc.ExitCode.ToString("X8"));
                    log_puts(AvrdudeTextBox.Text + " -v : Error was detected. Please check the setting.");
                    return;
                }
             }
 
            PortComboBoxUpdate();
            ComPortUpdate(false);
		
            proc = avrdude("-c ?");
            cmd_echo("> "+ AvrdudeTextBox.Text + " -c ?" );
            if (proc == null)
            {
                warn_puts(AvrdudeTextBox.Text + " -c ? ... error.");
                return;
            }

            ProgrammerComboBox.Items.Clear();
            int c_skip = 0;
            int c_add = 0;

            while (!proc.StandardError.EndOfStream)
            {
                stat = proc.StandardError.ReadLine();
                // Parentheses become angle brackets before matching. A line like '  foo  = Foo
                // board (rev2)  [cfg:12]' yields 'foo: Foo board <rev2>'; the pattern stops before
                // '['.
                stat = stat.Replace('(', '<');
                stat = stat.Replace(')', '>');

                Regex r = new Regex(@"([\w.=,-]+) += ([^\[]+)");
                Match m = r.Match(stat);
                if (m.Success)
                {
                    string wkstr = m.Groups[1] + ": " + m.Groups[2].Value.Trim();
                    // Entries whose description starts with '#' are counted as skipped and shown
                    // only in verbose mode.
                    if( wkstr.IndexOf(": #") < 0 )
                    {
                         c_add++;
                         ProgrammerComboBox.Items.Add(wkstr);
                    }
                    else
                    {
                        c_skip++;
                        if( DebugBox.Checked )
                        {
                            log_puts("Skipped [" + wkstr + "]");
                        }
                    }
                }

           }

            log_puts(string.Format("Programmer added {0} , and skipped {1}.",c_add,c_skip));

            proc.WaitForExit();
            if (ProgrammerComboBox.Items.Count > 0)
            {
                log_puts("Get a supported programmer list. (OK)");
            }
            else
            {
                log_puts("'avrdude -c ?' : " + proc.ExitCode.ToString("X8"));
                return;
            }

            // Sorted is also set in the designer, so entries were already sorted as they were
            // added.
            ProgrammerComboBox.Sorted = true;
            if (ProgrammerComboBox.Items.Count == 0)
            {
                log_puts(AvrdudeTextBox.Text + " -c? ... Check \"conf file\"");
                return;
            }

            for (i = 0; i < ProgrammerComboBox.Items.Count; i++)
            {
                if( ProgrammerComboBox.Items[i].ToString().Equals( Properties.Settings.Default.Programmer ) )
                {
                    ProgrammerComboBox.SelectedIndex = i;
                    break;
                }
            }

            proc = avrdude("-p ?");
            cmd_echo("> "+ AvrdudeTextBox.Text + " -p ?" );
            if (proc == null)
            {
                warn_puts(AvrdudeTextBox.Text + " -p ? ... error.");
                return;
            }

            DeviceComboBox.Items.Clear();

            while (!proc.StandardError.EndOfStream)
            {
                stat = proc.StandardError.ReadLine();
                // Upper-case 'TINY' and 'MEGA' are lowered before matching. Each part line 'id =
                // name' becomes 'name (id)', so the id always sits in the parentheses that
                // GetOptions, AutoDetect and the tool tip read back.
                stat = stat.Replace("TINY","tiny");
                stat = stat.Replace("MEGA","mega");
                Regex r = new Regex(@"(\w+) += (\w+)");
                Match m = r.Match(stat);
                if (m.Success)
                {
                    DeviceComboBox.Items.Add(m.Groups[2].Value + " (" + m.Groups[1].Value + ")");
                }
            }

            proc.WaitForExit();
            if (DeviceComboBox.Items.Count > 0)
            {
                log_puts("Get a supported Device list. (OK)");
            }
            else
            {
                log_puts("'avrdude -p ?' : " + proc.ExitCode.ToString("X8"));
                return;
            }

            if (DeviceComboBox.Items.Count > 0)
            {
                // The extra '_AVR_ (auto)' entry gives GetOptions the id 'auto'. With sorting on,
                // the rest of the code treats index 0 as this auto or unset entry.
                DeviceComboBox.Items.Add("_AVR_ (auto)");
                DeviceComboBox.Sorted = true;
            }
            else
            {
                log_puts(AvrdudeTextBox.Text + " -p? ... Check \"conf file\"");
                return;
            }

            for (i = 0; i < DeviceComboBox.Items.Count; i++)
            {
                if( DeviceComboBox.Items[i].ToString().Equals( Properties.Settings.Default.Device ) )
                {
                    DeviceComboBox.SelectedIndex = i;
                    break;
                }
            }

            for (i = 0; i < PortComboBox.Items.Count; i++)
            {
                if( PortComboBox.Items[i].ToString().Equals( Properties.Settings.Default.Port ) )
                {
                    PortComboBox.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the shorter option string used for detection: ' -c name', then ' -P port' unless
        /// the options hold -P or the port is blank, then the option text. For the AVRISP and
        /// HIDSPX/PICSPX programmers it first selects 'usb' when no -P is given. Unlike GetOptions,
        /// it adds no part and no -v, and puts a space after -P.
        /// </summary>
        private string GetPort()
        {
            int i;
            string Port = "";

            CheckSettings();

            if( current_programmer.Equals(AVRISPV2) || current_programmer.Equals(AVRISPMK2) || current_programmer.Equals(HIDSPX) || current_programmer.Equals(PICSPX) )
            {
                 if ( CommandLineOptionTextBox.Text.IndexOf( "-P" ) < 0 )
                 {
                       for ( i = 0; i < PortComboBox.Items.Count; i++)
                       {
                             if( PortComboBox.Items[i].ToString().Equals("usb") )
                             {
                                  PortComboBox.SelectedIndex = i;
                                  break;
                             }
                       }
                 }
          }

          if ( PortComboBox.SelectedIndex >= 0 && CommandLineOptionTextBox.Text.IndexOf( "-P" ) < 0 )
          {
                 Port = PortComboBox.SelectedItem.ToString();
          }

          string str = " -c " + current_programmer;

          if ( Port.Length > 0 )
          {
                   str += " -P " + Port; 
          }

          if (CommandLineOptionTextBox.Text.Length > 0 )
          {
                   str += " " + CommandLineOptionTextBox.Text + " ";
          }

          return str;
        }

        /// <summary>
        /// Detect button. It disables the form and highlights the button while a detector runs:
        /// HIDSPX and PICSPX read through a temp file, all others use AutoDetect. With no port
        /// selected nothing runs and the result is a failure. DoEvents processes pending messages
        /// while the form is still disabled.
        /// </summary>
        private void AutoDetectButton_Click(object sender, EventArgs e)
        {

        if ( !CheckSettings() )
        {
            return;
        }

        // An empty SetFileSpec call only refreshes the title and tool tips.
        SetFileSpec("");
        if (current_programmer == "")
        {
            log_puts("Programmer not Selected");
            return;
        }
  
        Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        AutoDetectButton.BackColor = Color.Blue;
        AutoDetectButton.ForeColor = Color.White;
        AutoDetectButton.Refresh();
        this.Enabled = false;

        bool flag = false;

        if (PortComboBox.SelectedIndex >= 0)
        {

        	switch( current_programmer )
        	{
        		case PICSPX:
        		case HIDSPX:
				    flag = ReadFuse_hidspx();
				    break;
				default:
				    flag = AutoDetect(sender, e);
				    break;
			}
        }

        if (!flag)
        {
            warn_puts("Device or Programmer not Detected.");
        }
        else
        {
            log_puts("Auto Detect (OK).");
        }

        System.Windows.Forms.Application.DoEvents();
        this.Enabled = true;
        Cursor.Current = System.Windows.Forms.Cursors.Default;
        AutoDetectButton.BackColor = saveBackColor;
        AutoDetectButton.ForeColor = saveForeColor;
        }

        /// <summary>
        /// Logs a tool error line only in non-verbose mode, because verbose mode has already echoed
        /// every line.
        /// </summary>
        void error_log_puts( string line )
        {
              if ( !DebugBox.Checked && line.Length > 0 )
              {
              	    log_puts(line);
              }
        }

        /// <summary>
        /// Detects the connected part and reads its fuses and lock bits. The tool runs with '-p
        /// auto -q' (the selected id for ARDUINO) plus the GetPort options. Standard error is
        /// scanned for the first line starting with '#=&gt;', which holds the part id in
        /// parentheses followed by four two-character fields. A line containing a known error
        /// fragment fails detection. On success, the device entry with that id is selected.
        /// </summary>
        private bool AutoDetect(object sender, EventArgs e)
        {
            Process proc;
            string args;
            bool detect = false;

            if ( ProgrammerComboBox.SelectedIndex < 0 )
            {
                MessageBox.Show("Select Programmer", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ProgrammerComboBox.Focus();
        	    return false;
            }

            if ( PortComboBox.SelectedIndex < 0 )
            {
                MessageBox.Show("Select Port", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                PortComboBox.Focus();
        	    return false;
            }

            if( current_programmer == ARDUINO )
            {
                 if ( CommandLineOptionTextBox.Text.Length==0 ||  CommandLineOptionTextBox.Text.IndexOf( "-b" ) < 0 )
                 {
                     warn_puts("Need '-b' option. Ex [-b 57600]");
		       CommandLineOptionTextBox.Focus();
                     return false;
                 }
            }

            // Holding Shift, or a pending target_go, turns an FTBB writer's run into a target
            // reset with '-E reset' instead of a detection. target_go is cleared and the result
            // counts as success.
            if ( (Control.ModifierKeys & Keys.Shift) == Keys.Shift || target_go )
            {
          	   if( Is_FTBB_writer(ProgrammerComboBox.SelectedItem.ToString()) )
          	   {
              	        args = "-E reset" + GetPort();
              	        cmd_echo("> "+ Path.GetFileNameWithoutExtension(AvrdudeTextBox.Text) + " " + args );
              	        proc = avrdude(args);

              	        if (proc == null)
              	        {
              	            warn_puts("AVRdude no response.");
                             return false;
              	        }

              	        while (!proc.StandardError.EndOfStream)
              	        {
              		    args = proc.StandardError.ReadLine();
              		    System.Windows.Forms.Application.DoEvents();
              		    if ( DebugBox.Checked )
						{
						     log_puts(args);
						}
					}

               	        proc.WaitForExit();
					log_puts("Reset Target AVR and FTDI BitBang mode.");

					target_go = false;
					return true;
          	   }
            }

            // Fields are cleared and repainted before the tool runs. Only values reported as
            // something other than '--' are filled back in.
            auto_detect_device = "";
            LFuseTextBox.Text = "";
            HFuseTextBox.Text = "";
            EFuseTextBox.Text = "";
            LockBitTextBox.Text = "";
            LFuseTextBox.Refresh();
            HFuseTextBox.Refresh();
            EFuseTextBox.Refresh();
            LockBitTextBox.Refresh();


 		string mcu = "auto";

        if( current_programmer == ARDUINO && DeviceComboBox.SelectedItem != null )
        {
        	Regex r = new Regex(@"\((\w+)\)");
        	Match m = r.Match(DeviceComboBox.SelectedItem.ToString());
	     if (m.Success)
	     {
	         mcu = m.Groups[1].Value;
	     }
        }

        // Programmer 'foo' on port 'COM3' with no options gives '-p auto -q -c foo -P COM3'. The
        // GetPort result is trimmed to drop its leading space.
        args = "-p " + mcu + " -q "+ GetPort().Trim();
		if ( DebugBox.Checked )
		{
			     args += " -v ";
		}

          if( Is_FTBB_writer(ProgrammerComboBox.SelectedItem.ToString()) )
          {
              // FTBB writers always detect with '-B 4800'. An existing -B value, with or without a
              // space before the digits, is replaced; otherwise the option is appended.
              args = Regex.Replace(args, @"-B(\s+|)\d+", " -B 4800");

              if ( args.IndexOf("-B") < 0 ) {
                   args += " -B 4800";
              }
          }

        cmd_echo("> "+ Path.GetFileNameWithoutExtension(AvrdudeTextBox.Text) + " " + args );
        proc = avrdude(args);

        if (proc == null)
        {
            warn_puts("AVRdude no response.");
            return false;
        }

        bool err_detect = false;

        while (!proc.StandardError.EndOfStream)
        {
            args = proc.StandardError.ReadLine();

            if ( DebugBox.Checked )
            {
                 log_puts(args);
            }

            // Result line layout, as the parsing below reads it: after the ')' of the id come a
            // space and four two-character fields separated by single spaces (low, high, extended
            // fuse, lock), with '--' meaning absent. '#=> x (m88) E2 D9 -- FF COM3' gives L=E2,
            // H=D9, E unchanged, lock FF and port '3'. An id of '?' means the part was not
            // recognised.
            if (args.StartsWith("#=>"))
            {
                if( !DebugBox.Checked )
                {
                      log_puts( args.Substring(1) );
                }
                Regex r = new Regex(@"\((\w+)\)");
                Match m = r.Match(args);
                if (m.Success)
                {
                    if( m.Groups[1].Value == "?" )
                    {
                        detect = false;
                    }
                    else
                    {
                        auto_detect_device = "(" + m.Groups[1].Value + ")";
                        detect = true;
                    }
                }

                // ARDUINO stops after the id, so its fuse and lock fields stay empty.
                if( current_programmer.Equals(ARDUINO) )
                {
                     break;
                }
                string str;

                int n;
                if ( (n = args.IndexOf(")")) < 0 ) break;
                n += 2;
                str = args.Substring(n,2);

                if (!str.Equals("--"))
                {
                   LFuseTextBox.Text = str;
                }

                str = args.Substring(n + 3, 2);

                if (!str.Equals("--"))
                {
                    HFuseTextBox.Text = str;
                }

                str = args.Substring(n + 6, 2);

                if (!str.Equals("--"))
                {
                    EFuseTextBox.Text = str;
                }

                str = args.Substring(n + 9, 2);

                if (!str.Equals("--"))
                {
                    LockBitTextBox.Text = str;
                }
 
			   n = args.IndexOf(" COM");
			   if( n >= 0 )
			   {
			       used_com_port_number = args.Substring(n+4);
			   }
			   else
			   {
			   	   used_com_port_number = "";
			   }

                break;
            }
            else 
            {
                  // Non-result lines are only checked for errors. Once set, the flag stays set and
                  // the loop keeps reading to drain the output.
                  foreach ( string msg in avrdude_error_msgs )
                  {
                          if ( args.Length > 0 && args.IndexOf( msg ) > 0 )
                          {
                          	         err_detect = true;
						 break;
                          }
                  }
                  
                  if ( err_detect )
                  {
                         error_log_puts(args);
                  }
		}
        }

        proc.WaitForExit();

        // An error line seen before the result line fails detection even when a part id was found.
        if( err_detect ) {
                  return false;
        }

        // The '(id)' must appear past index 0 of the entry text, which holds for every 'name (id)'
        // entry.
        if (detect)
        {
            for (int i = 0; i < DeviceComboBox.Items.Count; i++)
            {
                if (DeviceComboBox.Items[i].ToString().IndexOf(auto_detect_device) > 0)
                {
                    DeviceComboBox.SelectedIndex = i;
                    break;
                }
            }
        }

        // Returns true when no error line appeared, even if no part was recognised (id '?' or no
        // result line). Only the device box then shows whether anything was found.
        return true;
        }

        /// <summary>
        /// Reads fuses and lock for HIDSPX and PICSPX by writing the lock memory in hex to a temp
        /// file and parsing its first line, split on spaces and colons. Field 0 is the part name;
        /// fields 1, 3, 5 and 7 are low, high and extended fuse and lock, with '--' meaning absent.
        /// The part name selects the entry that starts with that name plus a space. The temp file
        /// is deleted before the run and always afterwards.
        /// </summary>
        bool ReadFuse_hidspx()
        {
            string fname;
            bool flag = false;

		DeviceComboBox.SelectedIndex = 0;
		HFuseTextBox.Text = "";
		LFuseTextBox.Text = "";
		EFuseTextBox.Text = "";
		fname = Environment.GetEnvironmentVariable("temp") + @"\" + AVRDUDE_TEMP_FILE_BASE;

        try
        {
            File.Delete(fname);

            // Budget 1: ExecCommand adds 50 for the auto entry just selected (51), then
            // HIDSPX/PICSPX subtract 50 again, leaving 1.
            int rc = ExecCommand("-U lock:r:\"" + fname + "\":h", 1,false);

            if (rc == 0 && File.Exists(fname))
            {
                char[] c = new Char[2];
                c[0] = ' ';
                c[1] = ':';
                string str;
                System.IO.StreamReader sr = new System.IO.StreamReader(fname);
                str = sr.ReadLine();
                sr.Close();

				if ( !DebugBox.Checked )
				{
					log_puts("hidspx-> " + str);
				}

				LFuseTextBox.Text = "";
				HFuseTextBox.Text = "";
				EFuseTextBox.Text = "";
				LockBitTextBox.Text = "";

                // A first line of 10 characters or fewer counts as a failed read.
                if (str.Length > 10)
                {
                    string[] args = str.Split(c);

                    if (args[0] != "--")
                    {
                        log_puts("Device = " + args[0]);
                        for (int i = 0; i < DeviceComboBox.Items.Count; i++)
                        {
                            if (DeviceComboBox.Items[i].ToString().StartsWith(args[0] + " "))
                            {
                                DeviceComboBox.SelectedIndex = i;
                                break;
                            }
                        }
                    }

                    if (args[1] != "--")
                    {
                        LFuseTextBox.Text = args[1];
                    }

                    if (args[3] != "--")
                    {
                        HFuseTextBox.Text = args[3];
                    }

                    if (args[5] != "--")
                    {
                        EFuseTextBox.Text = args[5];
                    }

                    if (args[6] != "--")
                    {
                        int.TryParse(args[5], System.Globalization.NumberStyles.HexNumber, null, out _);
                        int.TryParse(args[6], System.Globalization.NumberStyles.HexNumber, null, out _);
                    }

                    if (args[7] != "--")
                    {
                        LockBitTextBox.Text = args[7];
                    }
			 	   flag = true;
                }
            }

            if (flag)
            {
                log_puts("Read FUSE... (OK).");
            }
            else
            {
                log_puts("Read FUSE... (NG).");
                log_put_error_code(rc);
            }

        }
        catch (Exception ex)
        {
            warn_puts(ex.Message);
            flag = false;
        }
	   finally {
            File.Delete(fname);
	   }

	   return flag;
 	}

        /// <summary>
        /// Builds the full option string for reads, writes and the terminal: ' -c name', '
        /// -P&lt;port&gt;' (no space) for a non-blank port, ' -p id' from the device entry, then
        /// the option text and ' -v' in verbose mode. 'foo', 'usb', 'desc (m88)' and '-B 4' give '
        /// -c foo -Pusb -p m88 -B 4 '. The port follows the port box only; selecting the blank
        /// entry is the only way to leave -P out.
        /// </summary>
        string GetOptions()
        {
            string Port = "";

            if (PortComboBox.SelectedIndex >= 0)
            {
                Port = PortComboBox.SelectedItem.ToString();
            }

            string mcu = "";
            Regex r = new Regex(@"\((\w+)\)");
            Match m;
            if (DeviceComboBox.SelectedItem != null)
            {
                m = r.Match(DeviceComboBox.SelectedItem.ToString());
                if (m.Success)
                {
                    mcu = m.Groups[1].Value;
                }
            }

            string option = "";

            option +=  " -c " + current_programmer;
            if (Port.Length > 0)
            {
                option += " -P" + Port;
            }

            option += " -p " + mcu;

            if (CommandLineOptionTextBox.Text.Length > 0)
            {
                option += " " + CommandLineOptionTextBox.Text + " ";
            }

            if( DebugBox.Checked )
            {
                option +=  " -v";
            }

            return option;
        }

        /// <summary>
        /// Starts the tool with only standard error redirected, because every caller reads its
        /// results there. Returns null when the path is empty or the start throws, after logging
        /// the message. The caller owns the process and reads its output to the end before calling
        /// WaitForExit.
        /// </summary>
        private Process avrdude(string arg)
        {
            Process proc;

            if (AvrdudeTextBox.Text.Length == 0)
            {
                return null;
            }

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.FileName = AvrdudeTextBox.Text;
                psi.RedirectStandardError = true;
                psi.CreateNoWindow = true;
                psi.UseShellExecute = false;
                psi.Arguments = arg;
                proc = Process.Start(psi);
            }
            catch (Exception ex)
            {
                warn_puts(ex.Message);
                proc = null;
            }

            return proc;
        }

        private Process cmd_exec(string cmd, string arg)
        {
            Process proc;

            if (AvrdudeTextBox.Text.Length == 0)
            {
                return null;
            }

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.FileName = Path.GetDirectoryName(AvrdudeTextBox.Text) + "\\" + cmd;
                psi.RedirectStandardOutput = true;
                psi.CreateNoWindow = true;
                psi.UseShellExecute = false;
                psi.Arguments = arg;
                proc = Process.Start(psi);
            }
            catch (Exception ex)
            {
                warn_puts(ex.Message);
                proc = null;
            }

            return proc;
        }

        /// <summary>
        /// Runs one tool command with progress, logging and error mapping. Returns 0 on success,
        /// the tool's exit code on failure, RC_OPT_ERR when the tool path, programmer or device is
        /// missing, and RC_FAIL when anything throws. The arguments are GetOptions plus ' -u ' plus
        /// arg. Each '#' on standard error advances the progress bar one step. With ignoreError
        /// set, a non-zero exit still returns 0.
        /// </summary>
        int ExecCommand(string arg, int maxProgress, bool ignoreError)
        {
           CheckSettings();

           // Budget rule: +50 for the auto device entry, then -50 for HIDSPX/PICSPX while the
           // total is above 50. A budget of 100 stays 100 for a named part with another
           // programmer, becomes 150 with the auto entry, and returns to 100 for HIDSPX.
           if ( DeviceComboBox.SelectedIndex == 0)
           {
               maxProgress += hidspx_adj;
           }

           if ( current_programmer.Equals(HIDSPX) || current_programmer.Equals(PICSPX) )
           {
                 if( maxProgress > hidspx_adj )
                 {
                     maxProgress -= hidspx_adj;
                 }
           }

        if (AvrdudeTextBox.Text.Length == 0)
        {
            warn_puts("Select avrdude.exe File.");
            AvrdudeButton.Focus();
            return (int)Error_Type.RC_OPT_ERR;
        }

        if (ProgrammerComboBox.SelectedIndex < 0)
        {
            warn_puts("Select Programmer type.");
            ProgrammerComboBox.Focus();
            return (int)Error_Type.RC_OPT_ERR;
        }

        if (DeviceComboBox.SelectedIndex < 0)
        {
            warn_puts("Select Device, Please [Device Read] button click.");
            DeviceComboBox.Focus();
            return (int)Error_Type.RC_OPT_ERR;
        }

        Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        int ret;

        try
        {
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.Arguments = "";
                psi.FileName = AvrdudeTextBox.Text;
                psi.Arguments += GetOptions() + " -u " + arg;


                if( Is_FTBB_writer(ProgrammerComboBox.SelectedItem.ToString()) )
                {
                    // For FTBB writers, fuse and lock commands force '-B 4800' in place of any -B
                    // value. Other commands get '-B 4800' appended only when no -B is present, so
                    // a user's -B is kept for flash and EEPROM.
                    if ( psi.Arguments.IndexOf("fuse:") > 0 || psi.Arguments.IndexOf("lock:") > 0 )
                    {
                         psi.Arguments = Regex.Replace(psi.Arguments, @"-B(\s+|)\d+", " -B 4800");
                    }

                    if ( psi.Arguments.IndexOf("-B") < 0 ) {
                         psi.Arguments += " -B 4800";
                    }
                }

                // One pass that replaces double spaces with single ones; a run of three spaces
                // ends up as two.
                psi.Arguments = psi.Arguments.Replace("  ", " ");


                psi.CreateNoWindow = true;
                psi.RedirectStandardError = true;
                psi.UseShellExecute = false;
                // Relative names resolve in the temp folder. The echoed command shows '-' in place
                // of the temp-file path to keep the log short.
                psi.WorkingDirectory = Environment.GetEnvironmentVariable("temp");

                string cmd;
		        
                // '...:r:"C:\Temp\_avrdude_tmp.":i' is echoed as '...:r:"-":i'.
                cmd = "> " + Path.GetFileNameWithoutExtension( psi.FileName ) + " " + psi.Arguments;
			 cmd = cmd.Replace( psi.WorkingDirectory + @"\" + AVRDUDE_TEMP_FILE_BASE, "-" );
	           cmd = cmd.Replace( AVRDUDE_TEMP_FILE_BASE, "" );
	           cmd = cmd.Replace( "  -", " -" );
                cmd_echo( cmd );

                Process proc = Process.Start(psi);
                StringBuilder sb = new StringBuilder(16384);
                ProgressBar.Maximum = maxProgress;
                ProgressBar.Value = 0;

                // Reads one character at a time so each '#' mark moves the bar as it arrives, with
                // DoEvents repainting. The form stays disabled so no second command can start.
                // Every character is kept for the log.
                while (!proc.StandardError.EndOfStream)
                {
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    this.Enabled = false;

                    int charn = proc.StandardError.Read();

                    if (charn == '#' && ProgressBar.Value < ProgressBar.Maximum)
                    {
                        ProgressBar.Value++;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    sb.Append((char)charn);
                }

                // The output stream has ended at this point, so the form is re-enabled before
                // waiting for the process to finish.
                this.Enabled = true;

                proc.WaitForExit();

                if( DebugBox.Checked )
                {
                          cmd_echo(sb.ToString());
                }
                else
                {
                          // Non-verbose log: from the first 'error:' onward, otherwise from the
                          // first 'warning:' onward (case-insensitive), otherwise the whole
                          // output. A match at index 0 is not trimmed.
                          string cmdstr = sb.ToString();

                          string str = sb.ToString().ToLower();
                          int ptr;

                          if( (ptr = str.IndexOf("error:")) > 0 )
                          {
                          	 cmdstr = cmdstr.Substring(ptr);
                          }
                          else if( (ptr = str.IndexOf("warning:")) > 0 )
                          {
                          	 cmdstr = cmdstr.Substring(ptr);
                          }

                          cmd_echo(cmdstr);
                }

                // A failure beeps and resets the bar. Callers turn the returned code into a log
                // line with log_put_error_code.
                if (proc.ExitCode != 0 && !ignoreError)
                {
                    System.Media.SystemSounds.Asterisk.Play();
                    ProgressBar.Value = 0;
                    ret = proc.ExitCode;
                }
                else
                {
                    ProgressBar.Value = 0;
                    ret = 0;
                }
        }
        catch (Exception ex)
        {
            warn_puts(ex.Message);
            ProgressBar.Value = 0;
            ret = (int)Error_Type.RC_FAIL;
        }

        Cursor.Current = System.Windows.Forms.Cursors.Default;
        return ret;
        }

        /// <summary>
        /// Opens a web fuse calculator for the detected part with the current fuse values.
        /// Detection runs first, and the auto entry still selected afterwards stops it. The part
        /// name is the first 'AT' plus letters or digits in the device entry. With no low fuse the
        /// page gets only the part; with low but no high, the single-fuse page is used; otherwise
        /// low, high and extended are all sent.
        /// </summary>
        private void FuseCalcButton_Click(object sender, EventArgs e)
        {
            string device = "";
            string url = "";

            if ( !CheckSettings() )
            {
                return;
            }

            AutoDetectButton.PerformClick();

            if (DeviceComboBox.SelectedIndex == 0)
            {
                warn_puts("Please check option setting, FUSE Read function (Skip).");
                return;
            }

            Regex ex = new Regex(@"AT[0-9a-zA-Z]+");
            Match m = ex.Match(DeviceComboBox.SelectedItem.ToString());

            if (m.Success)
            {
                device = m.Groups[0].Value;
            }

            // These programmers have no fuse read, so the fields are cleared and the page opens
            // with only the part.
            if (current_programmer.Equals(ARDUINO) || current_programmer.Equals(BLOADHID))
            {
                LFuseTextBox.Text = "";
                HFuseTextBox.Text = "";
                EFuseTextBox.Text = "";
                LockBitTextBox.Text = "";
        		   log_puts("FUSE Read function (Skip).");
            }

            if (LFuseTextBox.Text != "")
            {
                if (HFuseTextBox.Text == "")
                {
                    url =
                      "http://www.engbedded.com/cgi-bin/fc.cgi/?P=" +
                      device +
                      "&V_LOW=" +
                      LFuseTextBox.Text +
                      "&O_HEX=Apply+user+values";
                }
                else
                {
                    url =
                      "http://www.engbedded.com/cgi-bin/fcx.cgi/?P=" +
                      device +
                      "&V_LOW=" +
                      LFuseTextBox.Text +
                      "&V_HIGH=" +
                      HFuseTextBox.Text +
                      "&V_EXTENDED=" +
                      EFuseTextBox.Text +
                      "&O_HEX=Apply+user+values";
                }
            }
            else
            {
                url =
                  "http://www.engbedded.com/cgi-bin/fcx.cgi/?P=" +
                  device +
                  "&O_HEX=Apply+user+values";
            }

            if (url.Length > 0)
            {
                Process.Start(url);
            }

        }

        /// <summary>
        /// The tool tip shows only the part id from the parentheses, e.g. 'm88'.
        /// </summary>
        private void DeviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string mcu = "";
            Regex r = new Regex(@"\((\w+)\)");

            if (DeviceComboBox.SelectedItem != null)
            {
                Match m = r.Match(DeviceComboBox.SelectedItem.ToString());
                if (m.Success)
                {
                    mcu = m.Groups[1].Value;
                }
            }

            toolTip1.SetToolTip(DeviceComboBox, mcu);
        }

        private void CommandLineOption_Changed(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(CommandLineOptionTextBox, CommandLineOptionTextBox.Text);
        }

        private void AvrdudeTextBox_Changed(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(AvrdudeTextBox, AvrdudeTextBox.Text);
        }

        /// <summary>
        /// Opens the HTML help page in a folder beside the tool executable through the shell's
        /// default handler. A failure only logs a warning.
        /// </summary>
        private void UpdateInfo(object sender, EventArgs e)
        {
            string url = "file://" + Path.GetDirectoryName(AvrdudeTextBox.Text) +"\\avrdude-html\\avrdude.html" ;

            try {
               log_puts("start "+url);
               Process.Start(url);
            }
            catch {
               warn_puts("Web browser Start error.");
            }
        }

        /// <summary>
        /// Turns one Intel hex record ':LLAAAATT…' into dump text, reading length, address and type
        /// at fixed offsets. Only data records (type 0) with at least one byte are shown; a record
        /// of all 'FF' gives an empty string, so erased areas are left out. Output is the address,
        /// then each byte with a space. After the 16th byte, a line break and the next address
        /// (address + 0x10, four digits) are added, e.g. ':10010000' + 16 bytes gives '0100 b0 …
        /// b15 \r\n0110 '.
        /// </summary>
        string HexDump(string intel_hex)
        {
            int size;
            int addr;
            int type;
            StringBuilder sb = new StringBuilder(256);

            size = Convert.ToInt32(intel_hex.Substring(1, 2), 16);
            addr = Convert.ToInt32(intel_hex.Substring(3, 4), 16);
            type = Convert.ToInt32(intel_hex.Substring(7, 2), 16);

            if ( type != 0 || size == 0 ) return "";

            // Blank line search
            int count = 0;

            for (int j = 0; j < size; j++)
            {
              // The comparison is on the text, so lower-case 'ff' does not count as blank.
              if ( intel_hex.Substring(9 + j * 2, 2) == "FF" ) count++;
            } 

            if ( count == size ) {
                 sb.Append("");
                 return sb.ToString();
            }

            sb.Append( intel_hex.Substring(3,4) );
            sb.Append(" ");

            for (int j = 0; j < size; j++)
            {
                sb.Append(intel_hex.Substring(9 + j * 2, 2));
                sb.Append(" ");
                if (j == 15)
                {
                      string wkstr;
                      // Padding with '00' and keeping the last four characters gives four digits:
                      // 0x100 + 0x10 gives '00110', then '0110'. Past 0xFFF0 the value wraps:
                      // 0xFFF0 + 0x10 gives '0000'.
                      wkstr = "00" + System.Convert.ToString(addr + 0x10, 16).ToUpper();
                      int p = wkstr.Length;
                      if ( p > 4 )
                      {
                           wkstr = wkstr.Substring(p-4,4);
                      }

                      sb.Append("\r\n" + wkstr + " ");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reads all flash into the temp file in Intel hex and logs it through HexDump, one line
        /// per non-blank data record. When every record is blank, it logs that flash is all 0xFF
        /// instead. The temp file is deleted before the read and again in finally, so only this
        /// run's output is parsed and nothing is left behind.
        /// </summary>
        private void FlashDumpButton_Click(object sender, EventArgs e)
        {

        if ( !CheckSettings() )
        {
            return;
        }

        bool ret = false;
        string cmd = Environment.GetEnvironmentVariable("temp") + @"\" + AVRDUDE_TEMP_FILE_BASE;

        File.Delete(cmd);

        int rc = ExecCommand("-U flash:r:\"" + cmd + "\":i",100,false);

        if( rc == 0)
        {
        	try
        	{
	             int c = 0;
	             StringBuilder  strb = new StringBuilder();

	             System.IO.StreamReader sr =
	                 new System.IO.StreamReader(cmd);

	             while (!sr.EndOfStream)
	             {
	                 string str = HexDump(sr.ReadLine());
			       if( str != "" )
			       {
	                 	  strb.Append(str + "\r\n");
				      c++;
			       }
	             }
	             sr.Close();
			 
	             if( c == 0 )
	             {
	                 cmd_echo("Flash memory is all 0xFF.");
	             }
	             else {
	                 cmd_echo(strb.ToString());
	             }

	             ret = true;
	        }
	        catch
	        {
	            ret = false;
	        }
	        finally {
	                 File.Delete(cmd);
	        }
	}
	else {
		 ret = false;
	}

	if (ret)
	{
	    log_puts("HEX dump Flash (OK).");
	}
	else
	{
        log_puts("HEX dump Flash (NG).");
        log_put_error_code(rc);
	}
 
    }

    private void LogClrButton_Click(object sender, EventArgs e)
    {
        LogTextBox.Clear();
        show_last_line();
    }

    /// <summary>
    /// Same as the flash dump, for EEPROM.
    /// </summary>
    private void EEPROMdumpButtom_Click(object sender, EventArgs e)
    {
           if ( !CheckSettings() )
           {
               return;
           }
    
           bool ret = false;
      string cmd = Environment.GetEnvironmentVariable("temp") + "\\" +
                   AVRDUDE_TEMP_FILE_BASE;

      File.Delete( cmd );

        int rc = ExecCommand("-U eeprom:r:\"" + cmd + "\":i",100,false);

        if( rc == 0)
        {
        	try
        	{
	             int c=0;
	             StringBuilder  strb = new StringBuilder();

	             System.IO.StreamReader sr =
	                 new System.IO.StreamReader(cmd);

	             while (!sr.EndOfStream)
	             {
	                 string str = HexDump(sr.ReadLine());
			       if( str != "" )
			       {
	                 	   strb.Append(str + "\r\n");
			            c++;
			       }
	             }

	             sr.Close();
		      
	             if( c == 0 )
	             {
	                 cmd_echo("EEPROM is all 0xFF.");
	             }
	             else {
	                 cmd_echo(strb.ToString());
	             }
	             ret = true;
	        }
	        catch
	        {
	            ret = false;
	        }
	        finally {
	                 File.Delete(cmd);
	        }
	}
	else {
		 ret = false;
	}

	if (ret)
	{
	    log_puts("HEX dump EEPROM (OK).");
	}
	else
	{
        log_puts("HEX dump EEPROM (NG).");
        log_put_error_code(rc);
	}
    }

    /// <summary>
    /// Compact mode disables the programmer, lock-bit and option editing, chip erase, the prompt
    /// button and fuse write, and shrinks the window to 420 by 380. In both modes the log and
    /// progress bar are kept 20 pixels narrower than the window.
    /// </summary>
    private void ModecheckBox_CheckedChanged(object sender, EventArgs e)
    {
        if (ModeCheckBox.Checked)
        {
            groupBox1.Enabled = false;
            groupBox7.Enabled = false;
            CommandLineOptionTextBox.ReadOnly = true;
            ChipEraseButton.Enabled = false;
            CMDpromptButton.Enabled = false;
            WriteFuseButton.Enabled = false;
            this.Width = 420;
            LogTextBox.Width = ProgressBar.Width
                = (this.Width - 20);

            this.Height = 380;
        }
        else
        {
            groupBox1.Enabled = true;
            groupBox7.Enabled = true;
            CommandLineOptionTextBox.ReadOnly = false;
            ChipEraseButton.Enabled = true;
            CMDpromptButton.Enabled = true;
            WriteFuseButton.Enabled = true;
            this.Width = X_MAX;
            LogTextBox.Width = ProgressBar.Width
                = (this.Width - 20);

            this.Height = Y_MAX;
        }
    }

    /// <summary>
    /// Writes flash, then EEPROM, by clicking their buttons; each runs only when its file exists.
    /// ExecCommand blocks, so each write finishes before the next starts. A failed flash write does
    /// not stop the EEPROM write.
    /// </summary>
    private void WriteBothButton_Click(object sender, EventArgs e)
    {
        if ( !CheckSettings() )
        {
            return;
        }

        WriteBothButton.BackColor = Color.Blue;
        WriteBothButton.ForeColor = Color.White;
        WriteBothButton.Refresh();
        WriteBothButton.Enabled = false;

        if ( File.Exists(FlashFileTextBox.Text) )
        {
            ProgramFlashButton.PerformClick();
        }
		else 
		{
		        log_puts("HEX file isn't specified.");
		}

        if ( File.Exists(EEPROMFileTextBox.Text ) )
        {
            WriteEEPROMButton.PerformClick();
        }

        WriteBothButton.BackColor = saveBackColor;
        WriteBothButton.ForeColor = saveForeColor;
        System.Windows.Forms.Application.DoEvents();
        WriteBothButton.Enabled = true;
    }

    /// <summary>
    /// For the AVRISP programmers, pipes 'sck 4' into the tool's terminal mode through cmd /C,
    /// using a fixed part id and -F, and waits for cmd to exit. The log line reads the result as 4
    /// µs for a 1 MHz RC clock. Other programmers do nothing here.
    /// </summary>
    private void SetSCK_Click(object sender, EventArgs e)
    {

        if ( !CheckSettings() )
        {
            return;
        }

        if ( current_programmer.Equals(ARDUINO) || current_programmer.Equals(BLOADHID) )
        {
             log_puts("Set SCK function (Skip).");
             return;
        }

        // Called only so that 'usb' is selected when no -P option is given; the returned string is
        // not used.
        GetPort();

        if( PortComboBox.SelectedIndex >= 0 )
        {
        	switch( current_programmer )
        	{
        		case AVRISPV2:
        		case AVRISPMK2:
        		case "avrisp2":
        		     string comarg = " -P " + PortComboBox.SelectedItem.ToString();
        		     string echostrs = "echo sck 4 | \""
                      + AvrdudeTextBox.Text + "\" -c "+ current_programmer + comarg
                      + " -p m88 -q -t -F";

        		     Process proc = null;
        		     ProcessStartInfo psi = new ProcessStartInfo();
        		     psi.CreateNoWindow = true;
        		     psi.FileName = Environment.GetEnvironmentVariable("ComSpec");
        		     psi.Arguments = " /C \"" + echostrs + "\"";
        		     psi.RedirectStandardError = false;
        		     psi.UseShellExecute = false;

        		     log_puts("> " + echostrs);
        		     proc = Process.Start(psi);

        		     log_puts("Set SCK as 4[usec], for 1MHz (RC OSC)");

        		     proc.WaitForExit();
        		     proc.Close();

        			break;
        	}
        }
    }

    private void ProgressBar_Click(object sender, EventArgs e)
    {

    }

    private void MainForm_Load(object sender, EventArgs e)
    {

    }

	/// <summary>
	/// Run button. It requests a target reset (target_go) and runs detection, which performs that
	/// reset for FTBB writers. When a COM number is known, it logs it and waits 1000 ms.
	/// </summary>
	private void COMPort_Enable_Click(object sender, System.EventArgs e)
	{
		target_go = true;
        AutoDetectButton.PerformClick();

        if ( used_com_port_number.Length > 0 )
        {
        	   log_puts("Enable COM" + used_com_port_number);
  	        WaitMS(avrispv2_wait);
        }
	}

	/// <summary>
	/// Starts or stops the external serial terminal. A running terminal is killed, and its Exited
	/// handler resets the state. Otherwise, FTBB writers are detected and then reset (two detect
	/// clicks, the second with target_go); other programmers are detected only when the auto entry
	/// is selected. The COM number comes from the debug-port box ('COM4' gives '4') or else from
	/// the last detection. The terminal named in settings starts with '/C=4 &lt;saved options&gt;
	/// /baud=&lt;rate&gt;'.
	/// </summary>
	void Terminal_Exec_Click(object sender, System.EventArgs e)
	{
        if (term_tool_started)
        {
            try {
                term_proc.Kill();
            }
            catch (Exception ex) {
		  	     warn_puts(ex.Message);
		  		 return ;
            }
        }
        else 
        {
        	 if( !CheckSettings() )
        	 {
        	 	return ;
        	 }
        
            if( Is_FTBB_writer(ProgrammerComboBox.SelectedItem.ToString()) )
            {
            		 AutoDetectButton.PerformClick();
	             target_go = true;
	             AutoDetectButton.PerformClick();
            }
            else if (DeviceComboBox.SelectedIndex == 0)
            {
                  AutoDetectButton.PerformClick();
            }

            string portno;
            
			if ( DebugPortComboBox.SelectedItem != null && DebugPortComboBox.SelectedItem.ToString().IndexOf("COM") >= 0 )
			{
                 portno = DebugPortComboBox.SelectedItem.ToString().Substring(3);
			}
			else if ( used_com_port_number.Length > 0 )
			{
                 portno = used_com_port_number;
			}
			else
			{
                 portno = ""; 
			}
			
			if ( portno.Length > 0 )
			{
                        if( Is_FTBB_writer(ProgrammerComboBox.SelectedItem.ToString()) )
                        {
                             // Logs used_com_port_number rather than portno, then waits 400 ms;
                             // for AVRISP programmers WaitMS makes it 1000 ms.
                             log_puts("Enable COM" + used_com_port_number);
                             WaitMS(400);
                        }
            string option = "/C=" + portno + " " + Properties.Settings.Default.terminal_options;
            option += " /baud=" + BaudComboBox.SelectedItem ;
            try
            {
                log_puts(Properties.Settings.Default.terminal_tool + " " + option);
                TerminalExec.BackColor = Color.Blue;
                TerminalExec.ForeColor = Color.White;
                TerminalExec.Refresh();
                TerminalExec.Enabled = false;
                // Exited fires only when EnableRaisingEvents is set; its handler restores the
                // button and clears term_tool_started. A start failure lands in the catch and
                // leaves the button in its normal state.
                term_proc = Process.Start(Properties.Settings.Default.terminal_tool, option);
                term_proc.EnableRaisingEvents = true;
                term_proc.SynchronizingObject = this;   // フォームと同期するには必須
                term_proc.Exited += new EventHandler(Terminal_exited);
                System.Windows.Forms.Application.DoEvents();
                TerminalExec.Enabled = true;
                term_tool_started = true;
            }
            catch {
                TerminalExec.BackColor = saveBackColor;
                TerminalExec.ForeColor = saveForeColor;
                TerminalExec.Enabled = true;
                term_tool_started = false;
            }
            TerminalExec.Enabled = true;
            if ( term_tool_started )
            {
                log_puts("START TeraTerm.");
            }
            else
            {
                warn_puts("Execution failure of TeraTerm");
            }
        }
		else 
		{
            TerminalExec.BackColor = saveBackColor;
            TerminalExec.ForeColor = saveForeColor;
            TerminalExec.Enabled = true;
            warn_puts("COM port can't be specified.");
		}
        }
	}

    // editor 終了イベント
    void Editor_exited(object sender, System.EventArgs e)
    {
		// The configuration file may have changed, so the lists are reloaded before the form,
		// disabled while editing, is enabled again.
		log_puts("=== Editor exited ===" );
    	
        try {
                edit_proc.Close();
                edit_proc.Dispose();
        }
        catch (Exception ex) {
		  warn_puts(ex.Message);
        }

         ConfEditButton.BackColor = saveBackColor;
         ConfEditButton.ForeColor = saveForeColor;
         ConfEditButton.Enabled = true;
		ReloadConf();
		
	     Refresh();
		Activate();
		this.Enabled = true;
	}

	/// <summary>
	/// Opens the tool's configuration file in the default .txt editor and disables the form until
	/// the editor exits. The path is the tool path lower-cased with '.exe' replaced by '.conf',
	/// quoted when it contains a space. Editor_exited then reloads the lists.
	/// </summary>
	void ConfEditButton_Click(object sender, EventArgs e)
	{

	    string editor;
	    string avrdudeconf;
	    editor = GetDefaultTextEditorExePath();
	    avrdudeconf = AvrdudeTextBox.Text;

	    if( !System.IO.File.Exists(editor) )
	    {
	        warn_puts(string.Format("Editor[{0}] not found.",editor));
	        return;
	    }

	    avrdudeconf = avrdudeconf.ToLower();
	    avrdudeconf = avrdudeconf.Replace(".exe", ".conf");

	    if( !System.IO.File.Exists(avrdudeconf) )
	    {
	        warn_puts(avrdudeconf + " isn't found. Please set the path name of avrdude (.exe) File.");
	        return;
	    }
	

	    if( avrdudeconf.IndexOf(" ") > 0 )
	    {
	        avrdudeconf = "\"" + avrdudeconf.Replace(".exe", ".conf") + "\"";
	    }

		log_puts(string.Format("=== Edit [{0}] ===",avrdudeconf) );
		
	     this.Enabled=false;
         ConfEditButton.BackColor = Color.Blue;
         ConfEditButton.ForeColor = Color.White;
         ConfEditButton.Refresh();
         ConfEditButton.Enabled = false;
	     // Short pause after the button repaint, before the editor starts.
	     System.Threading.Thread.Sleep(200);

        edit_proc = Process.Start(editor, avrdudeconf);
        edit_proc.EnableRaisingEvents = true;
        edit_proc.SynchronizingObject = this;   // フォームと同期するには必須
        edit_proc.Exited += new EventHandler(Editor_exited);
        System.Windows.Forms.Application.DoEvents();
	}

	void HelpButton_Click(object sender, EventArgs e)
	{
            UpdateInfo( sender,e);
		log_puts( "Help display (by Web browser)" );
	}

	/// <summary>
	/// Port update button. It rebuilds the programming-port list while keeping the selected port,
	/// refreshes the debug ports with logging, reapplies the programmer defaults and logs the
	/// resulting GetPort option string.
	/// </summary>
	void PortComboBoxUpdate_Click(object sender, EventArgs e)
	{

        if ( !CheckSettings() )
        {
            return;
        }

		log_puts("=== COM Port Update ===");

	    // Kept by text because the rebuild clears the list. A port that has vanished leaves
	    // whatever PortComboBoxUpdate selected.
	    string PortNo = Convert.ToString(PortComboBox.SelectedItem);

	    PortComboBoxUpdate();

            for (int i = 0; i < PortComboBox.Items.Count; i++)
            {
                if( PortComboBox.Items[i].ToString().Equals( PortNo ) )
                {
                    PortComboBox.SelectedIndex = i;
                    break;
                }
            }

		ComPortUpdate(true);

		  Check_ProgrammerOptions();

		  log_puts(string.Format("Command options [{0}]",GetPort().Trim()));
	}

    }
}
