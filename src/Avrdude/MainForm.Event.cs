/*
 * Builds the programmer and device lists from avrdude's text output, keeps the command-line option
 * box in step with the chosen programmer and port, and handles the form's file, programmer,
 * chip-erase and terminal events. AvrdudeInfo runs avrdude with "-v", "-c ?" and "-p ?" in turn,
 * parses each standard-error line with a regex, filters entries by the TPI, Xmega or default mode,
 * and reselects the saved programmer and port. Choosing a programmer goes through SetProgrammer,
 * which sets the shared currentProgrammer field, then ExtractProgrammerOptions, which rebuilds the
 * bit-clock and memory-section lists and calls CheckProgOptions to insert or rewrite "-P".
 * SetFileSpec sends a path to the Flash, EEPROM or avrdude combo by its extension and refreshes
 * the tooltips and window title. The action handlers call CheckSettings first and skip for ARDUINO
 * and BLOADHID.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Avrdude;

namespace Avrdude
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Writes a message for the return code of avrdude to the log.
		/// </summary>
		private void LogPutErrorCode (int code)
		{
			// RC_FAIL is logged only in verbose mode, and RC_INIT and RC_OPT_ERR get a hint
			// instead of the number. Any other code is printed as eight hex digits, so -1 appears
			// as FFFFFFFF.
			switch (code) {
				case (int)ErrorType.RC_FAIL:
					if (VerboseMode ()) LogFormatPuts ("Return code = {0:X8}", code);
					break;

				case (int)ErrorType.RC_INIT:
					LogPuts ("Programmer initialization failed. Check bit rate.");
					break;

				case (int)ErrorType.RC_OPT_ERR:
					LogPuts ("Check Options.");
					break;
					
				default:
					LogFormatPuts ("Return code = {0:X8}", code);
					break;
			}
		}

		private void ErrorLogPuts (string line)
		{
			// Lines are logged here only when verbose mode is off and the line is non-empty; null
			// and empty lines are dropped.
			if (!VerboseMode() && line != null && line.Length > 0) {
				LogPuts (line);
			}
		}

		private bool IsTpi (string name)
		{
			// Exact match on the short part id taken from the "-p ?" output, not on the "desc
			// (id)" text shown in DeviceComboBox. AvrdudeInfo uses it to split TPI parts from the
			// others.
			switch (name) {
				case "t4":
				case "t5":
				case "t9":
				case "t10":
					return true;
			}
			return false;
		}

		private bool IsTpiSupport (string name)
		{
			// The name is a programmer entry in the "id: description" form built by AvrdudeInfo.
			// The tag counts only when it appears after the first character.
			if (name.IndexOf (TPI_TAG) > 0) {
				return true;
			}

			// The id is the text before the first colon; an entry with no colon, or one that
			// starts with a colon, is rejected before the switch.
			int point = name.IndexOf (":");
			string prog;
			if (point > 0) {
				prog = name.Substring (0, point);
			} else {
				return false;
			}

			// When the entry contains "=" after its first character, the text before that "="
			// replaces the colon-cut id, so "a=b: desc" is checked as "a".
			point = name.IndexOf ("=");
			if (point > 0) {
				prog = name.Substring (0, point);
			}

			switch (prog) {
				case "ponyser":
				case "siprog":
				case "dasa":
				case "dasa3":
				case "dasaftdi":
				case "c2n232i":
				case "avrsp":
				case AVRISPV2:
				case AVRISPMK2:
				case USBASP:
					return true;
			}
			return false;
		}

		private bool IsXmegaSupport (string name)
		{
			// Same tag-then-id test as IsTpiSupport, but the id is cut only at the first colon,
			// with no "=" step.
			if (name.IndexOf (XMEGA_TAG) > 0) {
				return true;
			}

			int point = name.IndexOf(":");
			string prog;
			if (point > 0) {
				prog = name.Substring(0, point);
			} else {
				return false;
			}

			switch (prog) {
				case AVRISPMK2:
				case AVRISPV2:
				case "dragon_pdi":
				case "stk600":
				case USBASP:
					return true;
			}
			return false;
		}

		private void ShowLastLine ()
		{
			// The caret is moved to the end of the text first so that ScrollToCaret brings the
			// last log line into view.
			LogTextBox.SelectionStart = LogTextBox.Text.Length;
			LogTextBox.Focus ();
			LogTextBox.ScrollToCaret ();
		}

		/// <summary>
		/// Returns the number of fuse bytes of the device.
		/// If no device is given, the selected device is used.
		/// </summary>
		private int FuseCounts (string device)
		{
			int fuse_num;

			// With no device given, the "(id)" tail of the selected device text is used. Index 0
			// counts as no selection, as it also does in TerminalButton_Click.
			if (string.IsNullOrEmpty (device)) {
				if (DeviceComboBox.SelectedIndex > 0) {
					int point = DeviceComboBox.Text.IndexOf ("(");
					// Substring keeps the parenthesis, so "NAME (m8)" yields "(m8)", which is the
					// form the case labels below expect.
					device = DeviceComboBox.Text.Substring(point);
				} else {
					WarnPuts ("fuse_count(): device isn't found.");
					return (0);
				}
			}

			// The match is exact and includes the parentheses. For example, "(t10)" gives 1 and
			// "(2313)" gives 0, and any id not listed, such as "(m8)", falls to 3.
			switch (device) {
				case "(1200)":
				case "(2313)":
				case "(2323)":
				case "(2343)":
				case "(4414)":
				case "(t12)":
				case "(t15)":
					fuse_num = 0;
					break;

				case "(4433)":
				case "(4434)":
				case "(8515)":
				case "(t4)":
				case "(t5)":
				case "(t8)":
				case "(t9)":
				case "(t10)":
					fuse_num = 1;
					break;

				default:
					fuse_num = 3;
					break;
			}
			return (fuse_num);
		}


		/// <summary>
		/// Reads the supported programmers and devices from avrdude.
		/// </summary>
		/// <param name="mode">
		/// Verbose or Reload checks the avrdude EXE File with "-v" first.
		/// Reload keeps the programmer list until it is reloaded.
		/// </param>
		private bool AvrdudeInfo (infoMode mode)
		{
			int i;
			string text;
			Process process;
			string avrdudePath;
			int skipCount, outputCount;

			try {
				// Only Verbose and Reload check the avrdude path and run "-v"; Quiet goes straight
				// to the port refresh and the list queries.
				if (mode == infoMode.Verbose || mode == infoMode.Reload) {
					if (AvrdudeComboBox.Text.Length == 0) {
						WarnPuts ("Please set the path name of avrdude EXE File.");
						return (false);
					}
					if (File.Exists (AvrdudeComboBox.Text) == false) {
						WarnPuts (string.Format (
							"{0} isn't found. Please set the path name of avrdude EXE File."
							, AvrdudeComboBox.Text));
						return (false);
					}
					process = avrdudeExec (false, "-v");
					if (process == null) {
						WarnPuts (AvrdudeComboBox.Text + " ... error.");
						return (false);
					}
					if (mode != infoMode.Reload) {
						ProgrammerComboBox.Items.Clear ();
					}

					MsgPuts ("> " + AvrdudeComboBox.Text + " -v");
					// Standard error is read to its end before WaitForExit, so the child process
					// cannot block on a full output pipe. Only the Version and "file is" lines are
					// copied to the log.
					while (process.StandardError.EndOfStream == false) {
						text = process.StandardError.ReadLine ();
						if (text.IndexOf ("Version") >= 0
							|| text.IndexOf ("file is") >= 0) {
							LogPuts (text);
						}
					}
					process.WaitForExit ();
					// For "-v", an exit code of 1 is treated as the good result, and any other
					// value stops the load with the code shown in hex.
					if (process.ExitCode != 1) {
						WarnPuts (AvrdudeComboBox.Text + " -v : " + process.ExitCode.ToString ("X8"));
						LogPuts (AvrdudeComboBox.Text + " -v : Error was detected. Please check the setting.");
						return (false);
					}
					process.Close ();
				}
				//  COM Port Refresh is performed only when starting (when AVRDUDE mode)
				PortComboBoxUpdate ();
				// The port list is refreshed before the programmer and device lists, so the loop
				// at the end can reselect the saved port.
				ComPortUpdate (false);

				//  Store the current avrdude name and display the notification of  DORRAREL omission after confirming it. 
				// (Avoid omission from disappearing due to the refresh that occurs immediately)
				avrdudePath = AvrdudeComboBox.Text;
				
				if (CheckAvrdudeExe () == false) {
					// The warning appears only when VerboseCheck is set, but the 1500 ms wait
					// happens either way.
					if (VerboseCheck.Checked) {
						WarnPuts (avrdudePath + " isn't DORRAREL version.");
					}
					WaitMS (1500);
				}
				process = avrdudeExec (false, "-c ?");
				MsgPuts ("> " + AvrdudeComboBox.Text + " -c ?");
				if (process == null) {
					WarnPuts (AvrdudeComboBox.Text + " -c ? ... error.");
					return (false);
				}
				
				ProgrammerComboBox.Items.Clear();
				skipCount = 0;
				outputCount = 0;
				while (process.StandardError.EndOfStream == false) {
					text = process.StandardError.ReadLine();

					// Parentheses become angle brackets, so a description part "(FTDI)" becomes
					// "<FTDI>", the form IsFtbbWriter looks for.
					text = text.Replace ('(', '<');
					text = text.Replace (')', '>');
					// The characters before and after "=" are extracted with regular expression.
					// But, "=" is excluded.
					Regex reg = new Regex (@"([\w.=,-]+) += ([^\[]+)");
					Match match = reg.Match (text);
					if (match.Success) {

						// Groups[1] is concatenated through the Group's string form, which is its
						// matched value.
						text = match.Groups [1] + ": " + match.Groups [2].Value.Trim ();
						// Suppress properties for programmers that only support parport.
						if (text.IndexOf (": #") < 0) {
							// The radio modes choose the filter: TPI mode and Xmega mode keep only
							// supported entries, and any other mode keeps every entry.
							if (TpiMode.Checked) {
								if (IsTpiSupport (text)) {
									ProgrammerComboBox.Items.Add (text);
									outputCount++;
								}	
							} else if (XmegaMode.Checked) {
								if (IsXmegaSupport (text)) {
									ProgrammerComboBox.Items.Add (text);
									outputCount++;
								}	
							} else {
								ProgrammerComboBox.Items.Add (text);
								outputCount++;
							}
						} else {
							// Entries whose description begins with "#" are counted here and
							// listed only in verbose mode.
							skipCount++;
							if (VerboseMode ()) {
								LogPuts ("Skipped [" + text + "]");
							}
						}
					}
				}
				LogFormatPuts ("-- Programmer added {0} , and skipped {1}. --", outputCount, skipCount);
				process.WaitForExit();

				// The conf path is the exe path with ".exe" replaced by ".conf", e.g.
				// "avrdude.exe" gives "avrdude.conf". When that file is missing, SearchPathName
				// looks the name up by file name alone.
				string confFile = AvrdudeComboBox.Text.Replace (".exe", ".conf");
				if (ProgrammerComboBox.Items.Count > 0) {
					LogPuts ("Get a supported programmer list. (OK)");
					if (! File.Exists (confFile)) {
						confFile = SearchPathName (Path.GetFileName (confFile));
						if (confFile != null) {
							WarnPuts (string.Format ("Use {0} , (OK)", confFile));
						}
					}
				} else {
					// No Items
					LogFormatPuts ("'{0} -c ?' : ret_code = {1:X8} (NG)", AvrdudeComboBox.Text, process.ExitCode);
					if (File.Exists (confFile)) {
						LogFormatPuts ("Check {0} , (NG)", confFile);
					} else {
						confFile = SearchPathName (Path.GetFileName (confFile));
						if (confFile == null) {
							WarnPuts ("conf file isn't found.");
						} else {
							WarnPuts (string.Format ("Check {0} , (NG)", confFile));
						}
					}
					return (false);
				}
				process.Close ();

				// Sorting is turned on only after the list is filled. The saved programmer string
				// must match an item exactly, otherwise the first item is selected.
				ProgrammerComboBox.Sorted = true;
				for (i = 0; i < ProgrammerComboBox.Items.Count; i++) {
					if (ProgrammerComboBox.Items [i].ToString () == Avrdude.Properties.Settings.Default.Programmer) {
						ProgrammerComboBox.SelectedIndex = i;
						break;
					}
				}
				if (ProgrammerComboBox.Items.Count > 0 && ProgrammerComboBox.SelectedIndex < 0) {
					ProgrammerComboBox.SelectedIndex = 0;
				}

				//  Reload conf if exe name has changed
				SetFileSpec (avrdudePath);

				string option = " -p ?";
				process = avrdudeExec (false, option);
				MsgPuts ("> " + AvrdudeComboBox.Text + option);
				if (process == null) {
					WarnPuts (AvrdudeComboBox.Text + option + " ... error.");
					return (false);
				}
				
				DeviceComboBox.Items.Clear ();
				while (process.StandardError.EndOfStream == false) {
					text = process.StandardError.ReadLine();

					// TINY , MEGA --> tiny , mega
					text = text.Replace ("TINY", "tiny");
					text = text.Replace ("MEGA", "mega");
					// The characters before and after "=" are extracted with regular expression.
					// But, "=" is excluded.
					Regex reg = new Regex (@"(\w+) += (\w+)");
					Match match = reg.Match (text);
					
					// device_id = device_desc
					if (match.Success) {
						// The three modes are tested in order, so if none is checked no device is
						// added. The first-character test is safe because \w+ always matches at
						// least one character.
						if (TpiMode.Checked) {
							if (IsTpi (match.Groups[1].Value)) {
								DeviceComboBox.Items.Add (match.Groups [2].Value + " (" + match.Groups [1].Value + ")");
							}
						} else if (DefaultMode.Checked) {
							// Default mode drops the TPI ids and every id that starts with "x";
							// Xmega mode below keeps only the ids that start with "x".
							if (!IsTpi (match.Groups[1].Value) && match.Groups[1].Value.Substring(0, 1) != "x") {
								DeviceComboBox.Items.Add (match.Groups [2].Value + " (" + match.Groups [1].Value + ")");
							}
						} else if (XmegaMode.Checked) {
							if (match.Groups[1].Value.Substring(0, 1) == "x") {
								DeviceComboBox.Items.Add (match.Groups [2].Value + " (" + match.Groups [1].Value + ")");
							}
						}
					}
				}
				process.WaitForExit ();
				if (DeviceComboBox.Items.Count > 0) {
					LogPuts ("Get a supported Device list. (OK)");
				} else {
					LogFormatPuts ("'avrdude -p ?' : {0:X8}", process.ExitCode);
					return (false);
				}
				process.Close ();

				if (DeviceComboBox.Items.Count > 0) {
					// The "_AVR_ (auto)" entry is added before sorting, and index 0 of the sorted
					// list is then selected.
					DeviceComboBox.Items.Add ("_AVR_ (auto)");
					DeviceComboBox.Sorted = true;
				} else {
					LogFormatPuts ("{0} -p ? ... Check \"conf file\"", AvrdudeComboBox.Text);
					return (false);
				}
				DeviceComboBox.SelectedIndex = 0;

				// By referring to the last selected one, PortComboBox.Text is also set
				for (i = 0; i < PortComboBox.Items.Count; i++) {
					// The saved port is matched exactly against the port list refreshed at the
					// start of this method.
					if (PortComboBox.Items [i].ToString () == Avrdude.Properties.Settings.Default.Port) {
						PortComboBox.SelectedIndex = i;
						break;
					}
				}

				return (true);
				
			} catch (Exception exc) {
				// Any exception during the three avrdude runs or the list building is logged, and
				// the method returns false.
				LogPuts("-- Error at AvrdudeInfo() --");
				WarnPuts(exc.Message);
				return (false);
			}
		}

		private void ClearFuseBox (bool lock_erase)
		{
			// The fuse boxes are always cleared, and EFuseRaw shows "--". The lock byte is cleared
			// only when lock_erase is true, because IsLock reads it.
			fuse0Box.Text = string.Empty;
			fuse1Box.Text = string.Empty;
			fuse2Box.Text = string.Empty;
			fuse4Box.Text = string.Empty;
			fuse5Box.Text = string.Empty;
			EFuseRaw.Text = "--";
			if (lock_erase) {
				LockBitTextBox.Text = string.Empty;
			}
		}

		private bool IsFtbbWriter (string s)
		{
			if (string.IsNullOrEmpty (s)) {
				return false;
			}
			// "<FTDI>" matches the angle-bracket form that AvrdudeInfo produces from "(FTDI)".
			if (s.IndexOf ("FT232") >= 0 || s.IndexOf ("<FTDI>") >= 0) {
				return true;
			}
			return false;
		}

		private void SetProjectTitle (string proj)
		{
			if (proj.Length > 0) {
				// Every ".cpp" in the name is removed. SetFileSpec passes the name without its
				// last extension, so "sketch.cpp.hex" gives the title "sketch | " followed by
				// startup_title.
				this.Text = proj.Replace(".cpp", String.Empty) + " | " + startup_title;
			} else {
				this.Text = startup_title;
			}
		}


		void Flash_Changed(object sender, System.EventArgs e)
		{
			if (FlashFileComboBox.SelectedItem != null) {
				// Routing the chosen item through SetFileSpec also refreshes the tooltip and the
				// window title.
				SetFileSpec (FlashFileComboBox.SelectedItem.ToString());
			}
		}

		void EEPROM_Changed(object sender, System.EventArgs e)
		{
			if (EEPROMFileComboBox.SelectedItem != null) {
				SetFileSpec (EEPROMFileComboBox.SelectedItem.ToString());
			}
		}

		void ExeName_Changed(object sender, System.EventArgs e)
		{
			if (AvrdudeComboBox.SelectedItem != null) {
				// The order matters: the exe path is recorded first, then the conf is reloaded,
				// and then a read is triggered by clicking AutoDetectButton.
				SetFileSpec(AvrdudeComboBox.SelectedItem.ToString ());
				LogPuts ("ExeName_Changed");
				ReloadConf ();
				AutoDetectButton.PerformClick ();
			}
		}

		public static void SetComboScrollWidth (object sender)
		{
			try {
				// The drop-down is never narrower than the combo itself. It widens to the widest
				// trimmed item, plus the scroll-bar width when the item count exceeds
				// MaxDropDownItems. For example, a width of 200 and items measuring 250 and 180
				// give 250.
				ComboBox cb = (ComboBox)sender;
				int hWidth = cb.Width;
				Graphics g = cb.CreateGraphics();
				System.Drawing.Font font = cb.Font;

				// The width of the vertical scroll bar
				int vertScrollBarWidth = (
					(cb.Items.Count > cb.MaxDropDownItems)
					? SystemInformation.VerticalScrollBarWidth : 0);

				// Items are cast to string, and null items are skipped; any exception, such as a
				// non-string item, is swallowed and leaves DropDownWidth unchanged.
				foreach (string s in cb.Items) {
					if (s == null) continue;
					int newWidth = (int)(g.MeasureString(s.Trim(), font).Width) + vertScrollBarWidth;
					if (hWidth < newWidth) {
						hWidth = newWidth;
					}
				}
				g.Dispose();
				cb.DropDownWidth = hWidth;
			} catch (Exception) {
				
			}
		}

		/// <summary>
		/// Set the file path of Flash, EEPROM, or AVRDUDE to the specified pull-down menu.
		/// </summary>
		internal void SetFileSpec (string fullpath)
		{
			try {
				// An empty path skips the routing, and only the tooltip and title refresh below
				// runs. A folder becomes the Flash combo text; files are routed by extension,
				// compared in lower case.
				if (fullpath.Length > 0) {
					// Set the path of the specified folder to the root of the Flash File
					if (Directory.Exists (fullpath)) {
						FlashFileComboBox.Text = fullpath;
					} else if (File.Exists (fullpath)) {
						string ext = Path.GetExtension (fullpath);
						if (ext.ToLower () == ".hex") {
							FlashFileComboBox.Text = fullpath;
							if (FlashFileComboBox.Items.IndexOf(fullpath) < 0 && File.Exists(fullpath)) {
								LogPuts ("SetFilespec : " + fullpath);
								FlashFileComboBox.Items.Add (fullpath);
							}
							SetComboScrollWidth (FlashFileComboBox);
						} else if (ext.ToLower () == ".eep"){
							EEPROMFileComboBox.Text = fullpath;
							if (EEPROMFileComboBox.Items.IndexOf(fullpath) < 0 && File.Exists(fullpath)) {
								LogPuts ("SetFilespec : " + fullpath);
								EEPROMFileComboBox.Items.Add (fullpath);
							}
							SetComboScrollWidth(EEPROMFileComboBox);
						} else if (ext.ToLower () == ".exe"){
							AvrdudeComboBox.Text = fullpath;
							// An exe is added to the list only when a ".conf" of the same name
							// sits beside it. The combo text is set either way.
							if (AvrdudeComboBox.Items.IndexOf(fullpath) < 0) {
								if (File.Exists(fullpath)) {
									string fullpathConf = fullpath.Replace (".exe", ".conf");
									if (File.Exists (fullpathConf)) {
										LogPuts ("SetFilespec : " + fullpath);
										AvrdudeComboBox.Items.Add (fullpath);
									} else {
										WarnPuts (string.Format (
											"SetFilespec : {0} isn't found.", fullpathConf));
									}
								}
								SetComboScrollWidth(AvrdudeComboBox);
							}
						}
					}
				}
					
				// Flash and EEPROM pull-down menus will be ToopTips for the file path that has already been selected.
				if (File.Exists (FlashFileComboBox.Text)) {
					SetProjectTitle (Path.GetFileNameWithoutExtension(FlashFileComboBox.Text));
					toolTip1.SetToolTip (FlashFileComboBox, Path.GetDirectoryName(FlashFileComboBox.Text)
					                     + "\n" + Path.GetFileName(FlashFileComboBox.Text));
				} else {
					SetProjectTitle (string.Empty);
					toolTip1.SetToolTip(FlashFileComboBox, "Flash (No File)");
				}
				if (File.Exists(EEPROMFileComboBox.Text)) {
					toolTip1.SetToolTip(EEPROMFileComboBox,
					                    Path.GetDirectoryName(EEPROMFileComboBox.Text)
					                    + "\n" + Path.GetFileName(EEPROMFileComboBox.Text));
				} else {
					toolTip1.SetToolTip(EEPROMFileComboBox, "EEPROM (No File)");
				}
			} catch (Exception exc) {
				// A null path or any other exception ends up here; the combos keep whatever was
				// set before the failure.
				LogPuts("-- Error at SetFileSpec() --");
				WarnPuts(exc.Message);
			}
		}

		private bool SetProgrammer ()
		{
			// currentProgrammer is shared with CheckProgOptions and the action handlers, so it is
			// reset to empty whenever no programmer is selected.
			if (ProgrammerComboBox.SelectedItem == null){
				currentProgrammer = string.Empty;
				return false;
			}
			toolTip1.SetToolTip(ProgrammerComboBox, ProgrammerComboBox.SelectedItem.ToString());

			//  Extract from "programmer = {...}".
			int point;
			string prog;

			// "progammer=xxxx" --> xxxx
			//  and exclude logo strings.

			if ((point = ProgrammerComboBox.SelectedItem.ToString().IndexOf("=")) > 0) {
				prog = ProgrammerComboBox.SelectedItem.ToString().Substring(0, point);
			} else {
				prog = ProgrammerComboBox.SelectedItem.ToString();
			}
			// "xxxx:****" --> xxxx.
			if ((point = prog.IndexOf(":")) > 0) {
				prog = prog.Substring(0, point);
			}
			
			if (prog.Length > 0) {
				currentProgrammer = prog;
			} else {
				currentProgrammer = string.Empty;
			}

			//  For a programmer who has firmware separately from general AISP
			//  or programmer who does not have general AISP firmware
			if (currentProgrammer.Length > 0) {
				// While the programmer group is enabled, BLOADHID disables most actions. FT
				// writers enable everything, including the COM port toggle, and other programmers
				// enable everything except that toggle.
				if (groupProgrammer.Enabled) {
					if (currentProgrammer == BLOADHID) {
						ResetBloadMode (false);
					} else if (IsFtbbWriter(ProgrammerComboBox.SelectedItem.ToString())) {
						ResetBloadMode (true);
						ComPortEnable.Enabled = true;
					} else {
						ResetBloadMode (true);
						ComPortEnable.Enabled = false;
					}
				}
				return true;
			}
			return false;
		}

		private bool IsBootLoader (string prog)
		{
			// The match is by substring against the whole programmer text, so any of these words
			// anywhere in the entry marks it as a bootloader.
			string [] bloader = {"avr109", "avr911", "avr910", "butterfly", ARDUINO, BLOADER_TAG};
			bool ret = false;

			for (int i = 0; i < bloader.Length; i++) {
				if (prog.IndexOf(bloader[i]) >= 0) {
					ret = true;
					break;
				}
			}
			return (ret);
		}

		private bool CheckSettings()
		{
			// SetProgrammer already resets currentProgrammer on failure; this adds the warning for
			// the handlers that call it.
			if (SetProgrammer () == false) {
				currentProgrammer = string.Empty;
				WarnPuts("Programmer not Selected.");
				return (false);
			}
			return (true);
		}

		/// <summary>
		/// Checks if the lock bits are set by referring to the read lock byte.
		/// Return value "true" means "can not change settings" of MCU,
		/// so that the new settings can be done after "Chip Erase".
		/// </summary>
		private bool IsLock ()
		{
			bool ret = false;
			//  Bootloaders are not checked (FFh = not locked)
			if (!IsBootLoader(ProgrammerComboBox.Text)) {
				// Any non-empty lock text other than exactly "FF" counts as locked, so "ff" or
				// "3F" both return true. Bootloader programmers are never reported as locked.
				if (LockBitTextBox.Text.Length > 0 && LockBitTextBox.Text != "FF") {
					WarnPuts ("Please Check LockBits (Need Chip Erase).");
					ret = true;
				}
			}
			return (ret);
		}

		private void ResetBloadMode (bool flag)
		{
			AutoDetectButton.Enabled = flag;
			WriteBothButton.Enabled = flag;
			ChipEraseButton.Enabled = flag;
			VerifyFlashButton.Enabled = flag;
			FlashDumpButton.Enabled = flag;
			ReadFlashButton.Enabled = flag;
			ComPortEnable.Enabled = flag;
			groupFuse.Enabled = flag;
			if (TpiMode.Checked) {
				groupEEPROM.Enabled = false;
			} else {
				groupEEPROM.Enabled = flag;
			}
			groupLock.Enabled = flag;
		}

		/// <summary>
		/// Compare the port specified by Assist with "-P" of the command line and if it is different,
		/// it will be replaced.
		/// </summary>
		private static string PortReplace (string options, string port)
		{
			// Runs of whitespace are collapsed first. Then each "-P" with its optional spaces and
			// following word characters is rewritten, so "-b  57600 -P COM3" with "COM5" gives "-b
			// 57600 -P COM5".
			string ret = Regex.Replace (options, @"\s+", " ");
			ret = Regex.Replace (ret, @"-P\s*(?<port>\w*)", "-P " + port);
			return (ret);
		}

		private void CheckProgOptions()
		{
			//  For programmer that performs firmware transfer itself
			switch (currentProgrammer) {
				case PICKIT2:
				case FLIP2:
				case PICSPX:
				case HIDSPX:
				case USBASP:
				case AVRISPV2:
				case AVRISPMK2:
					// For these programmers, the "usb" port entry is selected if it is present.
					for (int i = 0; i < PortComboBox.Items.Count; i++) {
						if (PortComboBox.Items[i].ToString() == "usb"){
							PortComboBox.SelectedIndex = i;
							break;
						}
					}
					break;

				case BLOADHID:
					// For BLOADHID, the port and device go back to index 0 and the options become
					// "-Pr". The actions are then disabled again after ExtractProgrammerOptions
					// re-enabled them.
					PortComboBox.SelectedIndex = 0;
					CommandLineOptionTextBox.Text = "-Pr";
					ClearFuseBox (true);
					DeviceComboBox.SelectedIndex = 0;
					ResetBloadMode(false);
					break;

				case ARDUINO:
					// The "-b 57600" default is set only when the options are empty or have no
					// "-b". A COM port is then prepended or replaced, e.g. "-b 57600" with COM4
					// gives "-P COM4 -b 57600".
					if (CommandLineOptionTextBox.Text.Length == 0
					    || CommandLineOptionTextBox.Text.IndexOf ("-b") < 0) {
						CommandLineOptionTextBox.Text = "-b 57600";
					}
					ClearFuseBox (true);
					DeviceComboBox.SelectedIndex = 0;
					if (PortComboBox.Text.Length > 0) {
						if (PortComboBox.Text.IndexOf ("COM") >= 0) {
							if (CommandLineOptionTextBox.Text.IndexOf ("-P") < 0) {
								CommandLineOptionTextBox.Text =
									string.Format ("-P {0} {1}"
										, PortComboBox.Text
										, CommandLineOptionTextBox.Text);
							} else {
								CommandLineOptionTextBox.Text =
										PortReplace (CommandLineOptionTextBox.Text, PortComboBox.Text);
							}
						} else {
							LogFormatPuts ("This {0} is not usable, COM Port Only.", PortComboBox.Text);
						}
					}
					break;

				default:
					//  If it is an FT board and the user has not specified a port, assist specifies.
					if (IsFtbbWriter (ProgrammerComboBox.SelectedItem.ToString ())) {
						ComPortEnable.Enabled = true;
						// When a port name of six or more characters other than "avrdoper" is
						// chosen and no "-P" is present yet, the whole option text is replaced by
						// "-P port", and any earlier text is dropped.
						if (PortComboBox.Text.Length >= 6
						    && PortComboBox.Text != "avrdoper") {
							//   When User is setting detailed options
							if (CommandLineOptionTextBox.Text.IndexOf ("-P") >= 0) {
								CommandLineOptionTextBox.Text =
									PortReplace (CommandLineOptionTextBox.Text, PortComboBox.Text);
							} else {
								CommandLineOptionTextBox.Text = "-P " + PortComboBox.Text;
							}
						}
						// FT writers always end with some "-P", defaulting to "ft0", and with
						// FT_DEFAULT_OPT appended whenever no "-B" is present.
						if (CommandLineOptionTextBox.Text.IndexOf ("-P") < 0) {
							CommandLineOptionTextBox.Text += " -P ft0";
							PortComboBox.SelectedIndex = 0;
						}
						if (CommandLineOptionTextBox.Text.IndexOf ("-B") < 0) {
							CommandLineOptionTextBox.Text += " " + FT_DEFAULT_OPT;
						}
					} else {
						// For other programmers, any non-empty port text is prepended as "-P port"
						// or replaces the existing "-P" value.
						if (PortComboBox.Text.Length > 0) {
							if (CommandLineOptionTextBox.Text.IndexOf ("-P") < 0) {
								CommandLineOptionTextBox.Text =
									string.Format ("-P {0} {1}"
										,  PortComboBox.Text
										, CommandLineOptionTextBox.Text);
							} else {
								CommandLineOptionTextBox.Text =
									PortReplace (CommandLineOptionTextBox.Text, PortComboBox.Text);
							}
						}
					}
					break;
			}							
			//   Workaround (when user is not setting detailed options)
			if (CommandLineOptionTextBox.Text.IndexOf ("-P") < 0) {
				CommandLineOptionTextBox.Text = CommandLineOptionTextBox.Text.Trim ();
			}
		}

		/// <summary>
		/// Selection of item to be written to MCU
		/// The item can be changed by means other than the programmer (Assist Menu).
		/// </summary>
		private void SetMemSectionItems ()
		{
			string [] mem =  {"flash", "boot", "application", "apptable", "prodsig", "usersig"};
			string [] memty = {"application", "flash"};

			// An empty programmer text leaves both the list and the options untouched.
			if (string.IsNullOrEmpty (ProgrammerComboBox.Text)) {
				return;
			}

			//  Need to set Port ioption also.
			CheckProgOptions ();

			MemSelBox.Items.Clear ();
			// An avr109 entry in Xmega mode gets only "application" and "flash"; every other case
			// gets all six sections. The first item is selected.
			if (XmegaMode.Checked && ProgrammerComboBox.Text.IndexOf("avr109") >= 0) {
				for (int i = 0; i < memty.Length; i++) {
					MemSelBox.Items.Add (memty[i]);
				}
			} else {
				for (int i = 0; i < mem.Length; i++) {
					MemSelBox.Items.Add (mem[i]);
				}
			}
			MemSelBox.SelectedIndex = 0;
		}

		/// <summary>
		/// The item of the option to be argument is selected in Programmer.
		/// The item can be changed by means other than the programmer (Assist Menu).
		/// </summary>
		private void SetBitClockItems ()
		{
			string [] bitclk = {"0.25", "0.33", "0.5", "1", "2", "3", "4", "8", "10", "20"}; // AVRDUDE manual , -B 
			string [] baudrate = {"3000000", "1500000", "1000000", "921600", "460800", "230400", "115200"
				, "57600", "38400", "19200", "9600", "4800", "2400"}; // baud , constant param baudRate[]. Avrdude/arduino.c
			string [] xmega = {"2", "3", "4"};

			if (string.IsNullOrEmpty (ProgrammerComboBox.Text)) {
				return;
			}

			//  Need to set Port ioption also.
			CheckProgOptions ();

			// The list is chosen by the first test that matches: FT writer, then a COM port, then
			// USBASP in Xmega mode, then the default clock list. An FT writer gets the baud list
			// under the Bit Clock label.
			BitClockComboBox.Text = string.Empty;
			BitClockComboBox.Items.Clear ();

			//  When FTDI
			//  All PORT are "FT**" and Arduino does not come because of bit rate.
			if (IsFtbbWriter (ProgrammerComboBox.SelectedItem.ToString())) {
				SelectOptions.Text = "Mem section        Bit Clock (-B)         Port (-P)";
				for (int i = 0; i < baudrate.Length; i++) {
					BitClockComboBox.Items.Add (baudrate[i]);
				}
			} else if (PortComboBox.Text.IndexOf("COM") >= 0) {
				SelectOptions.Text = "Mem section       BaudRate (-b)        Port (-P)";
				for (int i = 0; i < baudrate.Length; i++) {
					BitClockComboBox.Items.Add (baudrate[i]);
				}
			} else if (ProgrammerComboBox.Text.IndexOf(USBASP) >= 0 && XmegaMode.Checked) { 
				SelectOptions.Text = "Mem section        Bit Clock (-B)         Port (-P)";
				for (int i = 0; i < xmega.Length; i++) {
					BitClockComboBox.Items.Add (xmega[i]);
				}
			} else {
				SelectOptions.Text = "Mem section        Bit Clock (-B)         Port (-P)";
				for (int i = 0; i < bitclk.Length; i++) {
					BitClockComboBox.Items.Add (bitclk[i]);
				}
			}
		}

		/// <summary>
		/// Extract the argument option of User options.
		/// </summary>
		private void ExtractProgrammerOptions ()
		{
			// This does nothing while initializing is set.
			if (initializing == false) {
				//  programmer
				string userOpt = string.Empty;

				// The COM toggle is turned off and all actions are re-enabled. The item builders
				// and CheckProgOptions that follow then disable them again where needed.
				ComPortEnable.Enabled = false;
				ResetBloadMode(true);

				SetBitClockItems ();
				SetMemSectionItems();

				if (ProgrammerComboBox.Text.Length > 0) {
					int start = ProgrammerComboBox.Text.IndexOf("{");
					int last = ProgrammerComboBox.Text.IndexOf("}");
					// Without braces both indexes are -1, so last > start fails and the options
					// are emptied. For example, "abc: d {-B 4 -P usb}" yields "-B 4 -P usb".
					if (start != 0 && last != 0 && last > start) {
						// Exclude character strings other than options
						userOpt = ProgrammerComboBox.Text.Substring(start + 1, last - start - 1);
					}
					if (userOpt.Length > 0) {
						CommandLineOptionTextBox.Text = userOpt;
						if (CommandLineOptionTextBox.Text.IndexOf ("-P") >= 0) {
							// When the stored options carry their own "-P", the port combo goes
							// back to index 0.
							PortComboBox.SelectedIndex = 0;
						}
					} else {
						CommandLineOptionTextBox.Text = string.Empty;
					}
					CheckProgOptions ();
				}
			}
		}

		void ProgrammerComboBox_ChangeComitted(object sender, System.EventArgs e)
		{
			// The order matters: the programmer id is set first, the MCU type is reset, the fuse
			// and lock boxes are cleared, the options are rebuilt, and then the saved
			// configuration is reapplied through ReConfButton.
			if (CheckSettings () == false) {
				return;
			}

			if (MCU_type != MCU.Default) {
				Change_MCUtype(MCU.Default);
			}

			CheckXmegaFuse ();
			ClearFuseBox (true);

			// Extract and organize programmer options.
			ExtractProgrammerOptions ();
			
			//  If you are selecting COM or USB, you need to refer to the saved value.
			ReConfButton.PerformClick ();
		}

		void AvrdudeButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog.CheckFileExists = true;
			OpenFileDialog.Filter = "avrdude.exe|avrdude*.exe";
			// FileName is cleared beforehand, so a cancelled dialog leaves it empty and nothing
			// changes. Quiet mode reloads the lists without the "-v" check.
			OpenFileDialog.FileName = string.Empty;
			OpenFileDialog.Title = "Select avrdude.exe File";

			// Move the initial display to the folder specified by text only if it is a folder path.
			if (Directory.Exists(AvrdudeComboBox.Text)) {
				OpenFileDialog.InitialDirectory = AvrdudeComboBox.Text;
			}
			OpenFileDialog.ShowDialog();
			if (OpenFileDialog.FileName.Length > 0) {
				AvrdudeComboBox.Text = OpenFileDialog.FileName;
				AvrdudeInfo(infoMode.Quiet);
			}
		}

		void ChipEraseButton_Click(object sender, System.EventArgs e)
		{
			if (CheckSettings () == false) {
				return;
			}

			if (currentProgrammer == ARDUINO || currentProgrammer == BLOADHID) {
				LogPuts ("Chip Erase function (Skip).");
				return;
			}

			// The confirmation defaults to No (Button2). A successful erase triggers a new read
			// through AutoDetectButton so the fuse and lock boxes are refreshed.
			if (System.Windows.Forms.MessageBox.Show(
				"All the settings and data in the device are deleted. Is it good ?", this.Text,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
				Stopwatch sw = new Stopwatch ();
				StatusLinePuts ("-- Chip Erase --", Color.Green);

				sw.Start ();
				int retcode = ExecCommand ("-e", hidspx_adj, false);
				sw.Stop ();

				if (retcode == 0) {
					LogFormatPuts ("Chip Erase (OK), {0}"
						, sw.Elapsed.ToString().Substring(0, 11)); // hh:mm:ss.ff
					AutoDetectButton.PerformClick ();
				} else {
					LogFormatPuts ("Chip Erase (NG), {0}"
						, sw.Elapsed.ToString().Substring(0, 11)); // hh:mm:ss.ff
					LogPutErrorCode (retcode);
				}
			}
			// The log size check also runs when the user declines or the programmer is skipped.
			CheckLogSize (true);
		}

		void TerminalButton_Click(object sender, System.EventArgs e)
		{
			if (CheckSettings() == false) {
				return;
			}

			if (currentProgrammer == ARDUINO || currentProgrammer == BLOADHID) {
				LogPuts ("Terminal mode function (Skip).");
				return;
			}

			if (string.IsNullOrEmpty (AvrdudeComboBox.Text)) {
				WarnPuts ("Select avrdude.exe File.");
				AvrdudeButton.Focus();
				return;
			}

			if (ProgrammerComboBox.SelectedIndex < 0) {
				WarnPuts ("Select Programmer.");
				ProgrammerComboBox.Focus();
				return;
			}

			// The terminal opens only after a device has been read: the selection must be past
			// index 0 and autoDetectDevice must be set.
			if ((DeviceComboBox.SelectedIndex <= 0) || string.IsNullOrEmpty (autoDetectDevice)) {
				WarnPuts ("Please Click [Read] button.");
				AutoDetectButton.Focus();
				return;
			}

			Process process = null;
			ProcessStartInfo ps = new ProcessStartInfo();
			// The command shell from ComSpec is started with "/K", the quoted avrdude path, the
			// options from GetOptions, and "-t". WaitForExit blocks the form until that console
			// window is closed.
			ps.FileName= Environment.GetEnvironmentVariable ("ComSpec");
			ps.Arguments = " /K \"" + AvrdudeComboBox.Text + "\" ";

			// Reflects options specified by Assist
			ps.Arguments += GetOptions();
			ps.Arguments += " -t";
			
			// The closing window is suspended because of "/k"
			process = Process.Start (ps);
			process.WaitForExit ();
			process.Close ();
		}
	}
}
