/*
 * Builds avrdude command lines from the form's programmer, port, device and option controls, runs
 * avrdude as a hidden child process, and turns its redirected error-stream output into log lines,
 * progress-bar steps and the fuse and lock values shown in the form. Detection starts at
 * AutoDetectButton_Click, which hands off either to AutoDetect or to ReadFuseSpxCmd. AutoDetect is
 * a quiet avrdude run whose "#=>" summary line is parsed for the signature, fuses and lock bits.
 * ReadFuseSpxCmd goes through ExecCommand and reads its result back from a temporary file.
 * ExecCommand joins GetOptions to a caller-supplied operation, while avrdudeExec and GetPort serve
 * the lighter detection runs. The two fuse-calculator buttons reuse detection through
 * PerformClick, then open a web page whose query string carries the values left in the fuse boxes
 * and XmegaFuse.
 */
using System;
using System.Drawing;
using System.IO;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using System.Media;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Globalization;

namespace Avrdude
{
    /// <summary>
    /// アプリケーションのメイン.
    /// </summary>
    public partial class MainForm : Form
    {
        #region "AVRdude options"
        /// <summary>
        /// Returns the programmer and port part of a detection command line: "-c
        /// &lt;programmer&gt;", then "-P &lt;port&gt;" when a port is selected and the option text
        /// has no "-P", then the whole option text. For AVRISPV2, AVRISPMK2, HIDSPX and PICSPX it
        /// first moves PortComboBox to its "usb" entry unless the option text names a port; this
        /// changes the visible selection. Example: PICSPX with options "-B 1" and a "usb" entry
        /// yields "-c &lt;programmer&gt; -P usb -B 1".
        /// </summary>
        private string GetPort()
        {
            CheckSettings();
            string port = string.Empty;
            int i;

            if ((currentProgrammer == AVRISPV2) || (currentProgrammer == AVRISPMK2) ||
                (currentProgrammer == HIDSPX) || (currentProgrammer == PICSPX))
            {
                // This is a plain substring test, so any "-P" anywhere in the option text counts
                // as the user choosing the port and leaves the combo untouched.
                if (0 > CommandLineOptionTextBox.Text.IndexOf("-P"))
                {
                    // If the list has no "usb" item, the previous selection stays.
                    for (i = 0; i < PortComboBox.Items.Count; i++)
                    {
                        if (PortComboBox.Items[i].ToString() == "usb")
                        {
                            PortComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }

            // The selection is read after the possible switch to "usb"; with nothing selected, or
            // with "-P" in the options, no -P is generated here.
            if ((PortComboBox.SelectedIndex >= 0) && (0 > CommandLineOptionTextBox.Text.IndexOf("-P")))
            {
                port = PortComboBox.SelectedItem.ToString();
            }

            string options = " -c " + currentProgrammer;
            if (port.Length > 0)
            {
                options += " -P " + port;
            }
            if (CommandLineOptionTextBox.Text.Length > 0)
            {
                options += " " + CommandLineOptionTextBox.Text + " ";
            }
            // Trim removes the space appended after the option text and the leading space before
            // "-c".
            return options.Trim();
        }

        /// <remarks>
        /// -c option を入れる
        ///  -C option を入れない
        ///  -u option(書き込み後の脱着) を入れない
        /// </remarks>
        private string GetOptions()
        {
            // Unlike GetPort, the selected port is used as it is, with no switch to "usb". "-c"
            // and "-P" are each left out when the option text already contains them; the test is
            // case-sensitive, so a "-C" in the text does not suppress "-c".
            string port = string.Empty;
            if (PortComboBox.SelectedIndex >= 0)
            {
                port = PortComboBox.SelectedItem.ToString();
            }
            string mcu = string.Empty;
            // The part id is the first word in parentheses in the device item text; an item such
            // as "ATmega168 (m168)" gives "m168", and the word "auto" is replaced by whatever
            // MCU_auto returns.
            Regex r = new Regex(@"\((\w+)\)");
            if (DeviceComboBox.SelectedItem != null)
            {
                Match m = r.Match(DeviceComboBox.SelectedItem.ToString());
                if (m.Success == true)
                {
                    mcu = m.Groups[1].Value;
                    if (mcu == "auto")
                    {
                        mcu = MCU_auto();
                    }
                }
            }
            StringBuilder args = new StringBuilder(128);


            if (CommandLineOptionTextBox.Text.IndexOf("-c") < 0)
            {
                args.Append(" -c ");
                args.Append(currentProgrammer);
            }
            if ((CommandLineOptionTextBox.Text.IndexOf("-P") < 0) && (port.Length > 0))
            {
                args.Append(" -P ");
                args.Append(port);
            }
            // "-p" is appended even when no id was found, so a missing selection or an item
            // without parentheses leaves "-p" with an empty value.
            args.Append(" -p ");
            args.Append(mcu);
            if (CommandLineOptionTextBox.Text.Length > 0)
            {
                args.Append(" ");
                args.Append(CommandLineOptionTextBox.Text);
                args.Append(" ");
            }
            // Verbose adds -v, and an unchecked verify box adds -V, which turns off avrdude's
            // verify pass.
            if (VerboseCheck.Checked == true)
            {
                args.Append(" -v");
            }
            if (VerifyEnable.Checked == false)
            {
                args.Append(" -V");
            }
            // Example: programmer P, port COM3, device "(m168)", no option text, verbose off and
            // verify off give "-c P -P COM3 -p m168 -V".
            return args.ToString().Trim();
        }
        #endregion

        #region "GetAvrdudeExe"
        /// <summary>
        /// Gives the path used to launch avrdude for detection: the directory of the chosen
        /// executable passed through GetShortPath, with a file name ending in "_orig.exe" mapped
        /// back to ".exe", so "avrdude_orig.exe" becomes "avrdude.exe". The rename only happens
        /// when "_orig.exe" is found after the first character of the file name.
        /// </summary>
        private string GetAvrdudeExe()
        {
            string baseName = Path.GetFileName(AvrdudeComboBox.Text);
            string dirName = Path.GetDirectoryName(AvrdudeComboBox.Text);

            dirName = GetShortPath(dirName);
            if (0 < baseName.LastIndexOf("_orig.exe"))
            {
                baseName = baseName.Replace("_orig.exe", ".exe");
            }

            return Path.Combine(dirName, baseName);
        }

        /// <summary>
        /// Uses the same shortened directory as GetAvrdudeExe, but the file name is always
        /// AVRDUDE_ORIG, whatever was selected.
        /// </summary>
        private string GetAvrdudeOrig()
        {
            string baseName = Path.GetFileName(AvrdudeComboBox.Text);
            string dirName = Path.GetDirectoryName(AvrdudeComboBox.Text);

            dirName = GetShortPath(dirName);
            if (0 != baseName.CompareTo(AVRDUDE_ORIG))
            {
                baseName = AVRDUDE_ORIG;
            }

            return Path.Combine(dirName, baseName);
        }

        /// <summary>
        /// Returns false when the selected path contains "_orig.exe" anywhere, and true otherwise,
        /// including for an empty selection.
        /// </summary>
        private bool CheckAvrdudeExe()
        {
            if (AvrdudeComboBox.Text.Contains(@"_orig.exe") == true)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region "AutoDetect"
        /// <summary>
        /// Wraps one detection run: it logs, locks the form and colours the button during the run,
        /// then unlocks and restores the saved colours whatever the outcome.
        /// </summary>
        private void AutoDetectButton_Click(object sender, EventArgs e)
        {
            if (CheckSettings() == false)
            {
                return;
            }
            LogCompaction(LOG_SIZE_OK);
            SetFileSpec(string.Empty);

            // This returns before any UI locking, so nothing needs restoring.
            if (string.IsNullOrEmpty(currentProgrammer))
            {
                LogPuts("Programmer not Selected");
                return;
            }

            if (currentProgrammer != FLIP2)
            {
                LogPuts("-- Automatic detection start. --");
            }
            Cursor.Current = Cursors.WaitCursor;
            AutoDetectButton.BackColor = Color.Blue;
            AutoDetectButton.ForeColor = Color.White;
            AutoDetectButton.Refresh();
            bool stat = false;
            MainFormEnable(false);

            // Detection only runs when a port is selected. Otherwise stat stays false and the
            // not-detected warning is printed for every programmer except FLIP2.
            if (PortComboBox.SelectedIndex >= 0)
            {
                switch (currentProgrammer)
                {
                    // FLIP2 is never probed; it is reported as OK unconditionally below.
                    case FLIP2:
                        break;
                    case PICSPX:
                    case HIDSPX:
                        stat = ReadFuseSpxCmd();
                        break;
                    default:
                        stat = AutoDetect(sender, e);
                        break;
                }
            }

            if (currentProgrammer == FLIP2)
            {
                LogPuts("-- Programmer is FLIP2 (OK). --");
            }
            else
            {
                if (false == stat)
                {
                    WarnPuts("Device or Programmer not Detected.");
                    WarnPuts("-- Is mode choice (Default/TPI/Xmega), Options, Port right? --");
                }
                else
                {
                    LogPuts("-- Automatic detection completion (OK). --");
                }
            }
            // Lets pending repaints and queued messages run before the form is re-enabled.
            Application.DoEvents();
            MainFormEnable(true);
            Cursor.Current = Cursors.Default;
            AutoDetectButton.BackColor = saveBackColor;
            AutoDetectButton.ForeColor = saveForeColor;
        }

        /// <summary>
        /// Runs avrdude once in quiet mode and reads its error stream line by line. The first line
        /// starting with "#=&gt;" carries the signature, fuses and lock bits, and any line
        /// containing an avrdude_error_msgs entry marks the run as failed. Returns true only when a
        /// signature was read, no error text was seen and a DeviceComboBox item contains that
        /// signature.
        /// </summary>
        private bool AutoDetect(object sender, EventArgs e)
        {
            string args;
            bool stat = false;
            if (ProgrammerComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("Select Programmer", this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ProgrammerComboBox.Focus();
                return false;
            }
            if (PortComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("Select Port", this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                PortComboBox.Focus();
                return false;
            }
            // ARDUINO needs a baud rate, so the option text must contain "-b" before anything is
            // launched.
            if (currentProgrammer == ARDUINO)
            {
                if (string.IsNullOrEmpty(CommandLineOptionTextBox.Text) || CommandLineOptionTextBox.Text.IndexOf("-b") < 0)
                {
                    WarnPuts("Need '-b' option. Ex [-b 57600]");
                    CommandLineOptionTextBox.Focus();
                    return false;
                }
            }
            // With Shift held or targetGo set, and a programmer accepted by IsFtbbWriter,
            // detection is replaced by a reset run of "-E reset" plus the GetPort options. That
            // branch clears targetGo and returns true without reading any device; for other
            // programmers it falls through to normal detection.
            if (((Control.ModifierKeys & Keys.Shift) == Keys.Shift) || (targetGo == true))
            {
                /*  start parameter - ftbbwrit.cmd
                    HIDspx :  -E reset -V -P usb 7600
                    PICspx :  -E reset -c picspx -P free 9600
                    TINY861:  -E reset -P usb -B 9600
                    megaXplanationBoard: -E reset -c avrispv2 -P COM17 -B 9600
                    megaXplanation custom:
                              -E reset -P <port> -B 9600 -V
                */
                if (IsFtbbWriter(ProgrammerComboBox.SelectedItem.ToString()))
                {
                    args = @"-E reset " + GetPort();
                    MsgPuts(@"> " + Path.GetFileNameWithoutExtension(AvrdudeComboBox.Text) + " " + args);
                    Process cmd = avrdudeExec(true, args);
                    if (cmd == null)
                    {
                        WarnPuts("AVRdude no response.");
                        return false;
                    }
                    // Output is echoed only in verbose mode, but it is read to the end before
                    // WaitForExit.
                    while (!cmd.StandardError.EndOfStream)
                    {
                        string line = cmd.StandardError.ReadLine();
                        Application.DoEvents();
                        if (true == VerboseMode())
                        {
                            LogPuts(line);
                        }
                    }
                    cmd.WaitForExit();
                    cmd.Close();
                    LogPuts("Reset Target AVR and FTDI BitBang mode.");
                    targetGo = false;
                    return true;
                }
            }

            // Cleared so that a failed run cannot reuse the previous signature.
            autoDetectDevice = string.Empty;

            ClearFuseBox(true);
            fuse0Box.Refresh();
            fuse1Box.Refresh();
            fuse2Box.Refresh();
            fuse4Box.Refresh();
            fuse5Box.Refresh();
            LockBitTextBox.Refresh();

            // MCU_auto supplies the part id for detection; only ARDUINO with a device selected
            // overrides it with the id in parentheses from the selected item.
            string mcu = MCU_auto();
            #region "Arduino add"
            if ((currentProgrammer == ARDUINO) && (DeviceComboBox.SelectedItem != null))
            {
                Regex r = new Regex(@"\((\w+)\)");
                Match m = r.Match(DeviceComboBox.SelectedItem.ToString());
                if (m.Success == true)
                {
                    mcu = m.Groups[1].Value;
                }
            }
            #endregion
            args = @"-p " + mcu + @" -q " + GetPort();
            if (VerboseCheck.Checked ==true)
            {
                args += @" -v ";
            }
            #region "HIDspx support"
            // For IsFtbbWriter programmers any "-B <n>" or "-B<n>" is swapped for FT_FUSE_OPT, and
            // FT_FUSE_OPT is appended when no "-B" remains.
            if (IsFtbbWriter(ProgrammerComboBox.SelectedItem.ToString()))
            {
                args = Regex.Replace(args, @"-B(\s+|)\d+", " " + FT_FUSE_OPT);
                if (args.IndexOf("-B") < 0)
                {
                    args += " " + FT_FUSE_OPT;
                }
            }
            #endregion

            MsgPuts(@"> " + Path.GetFileNameWithoutExtension(GetAvrdudeExe()) + " " + args);
            Process detectCmd = avrdudeExec(true, args);
            if (detectCmd == null)
            {
                WarnPuts("AVRdude no response.");
                return false;
            }

            bool checkAvrdudeError = false;
            // Each break inside this loop leaves it at once, so lines after the summary line are
            // not read.
            while (!detectCmd.StandardError.EndOfStream)
            {
                string line = detectCmd.StandardError.ReadLine();
                if (true == VerboseMode())
                {
                    LogPuts(line);
                }

                // Only the first "#=>" line is handled, because every path through this block ends
                // with break.
                if (line.StartsWith("#=>"))
                {

                    if (false == VerboseMode())
                    {
                        // Substring(1) drops the leading '#', so the log shows "=>...".
                        LogPuts(line.Substring(1));
                    }

                    // device main signature - (0x55, 0x55, 0x55)
                    Regex r = new Regex(@"\((\w+)\)");
                    Match m = r.Match(line);
                    if (m.Success == true)
                    {
                        if (m.Groups[1].Value == "?")
                        {
                            stat = false;
                        }
                        else
                        {
                            autoDetectDevice = @"(" + m.Groups[1] + @")";
                            stat = true;
                        }
                    }

                    // ARDUINO outside Xmega mode reads no fuses, and the three boxes show "--".
                    if ((false == XmegaMode.Checked) && (currentProgrammer == ARDUINO))
                    {
                        fuse0Box.Text = fuse1Box.Text = fuse2Box.Text = "--";
                        break;
                    }

                    char[] del = { ' ' };
                    for (int i = 0; i < 6; i++)
                    {
                        XmegaFuse[i] = string.Empty;
                    }
                    ClearFuseBox(false);
                    // A summary line holding "[" or "):" is not parsed for fuses.
                    if ((0 <= line.IndexOf("[")) || (0 <= line.IndexOf("):")))
                    {    // skip
                        break;
                    }

                    #region "automatic reading of FUSE"
                    int efuse = 0;
                    int lockBits = 0;
                    int mask = 0;
                    // The split is on single spaces, so runs of spaces produce empty fields, and
                    // the indexes below count them. Field 4 is fuse 0 and field 5 is fuse 1. Field
                    // 6 is fuse 2 as "VV", optionally followed at offsets 3-4 by a mask. The lock
                    // field is at index 7 unless the line is longer.
                    string[] part = line.Split(del);
                    int adj = 7;

                    /*-------------------------------------------------------
                     *   t861 7 Part
                     * #=>  ATtiny861(0x55, 0x55, 0x55) -- --16% 16KB  3B 2% 1000B{a:--/w:--/r:--} fuse:(--, --, 2F) lock:(--)
                     *   m168 12 Part
                     * #=>  ATmega168(0x55, 0x55, 0x55) -- --86% 32KB  4B 2% 1024B{a:--/w:--/r:--} fuse:(62, D9, --) (IDE) fuse:(--, --, --)
                     *   x32 13 Part
                     * #=>  ATxmega32A4(0x55, 0x55, 0x55) -- --60% 32KB 66B 8K 100%4096B{a:--/w:--/r:--} fuse:(--, --, --, FF, 00, 02)
                     *                 #=>  ATxmega32A4(0x55, 0x55, 0x55) -- --60% 32KB 66B 8K 100%4096B{a:--/w:--/r:--} fuse:(--, --, --) (XMEGA) fuse:(--, FF, 00, 02)
                     *-------------------------------------------------------
                     */
                    try
                    {
                        // Seven or fewer fields means the line is not a full summary, so it is
                        // logged as an error and the run fails.
                        if (7 >= part.Length)
                        {
                            checkAvrdudeError = true;
                            ErrorLogPuts(line);
                            break;
                        }

                        // More than 12 fields is the XMEGA layout: the first two characters of
                        // fields 7-9 become fuses 3-5, fuses 4 and 5 are also shown in their
                        // boxes, and the lock field moves to index 10. An exception anywhere in
                        // this block is swallowed by the empty catch, which keeps whatever was
                        // filled in up to that point.
                        if (12 < part.Length)
                        {
                            adj = 10;
                            XmegaFuse[3] = part[7].Substring(0, 2);
                            fuse4Box.Text = XmegaFuse[4] = part[8].Substring(0, 2);
                            fuse5Box.Text = XmegaFuse[5] = part[9].Substring(0, 2);
                        }
                        else
                        {
                            adj = 7;
                        }
                        string temp = part[4];
                        if (temp != "--")
                        {
                            XmegaFuse[0] = fuse0Box.Text = temp;
                        }
                        temp = part[5];
                        if (temp != "--")
                        {
                            XmegaFuse[1] = fuse1Box.Text = temp;
                        }
                        temp = part[6].Substring(0, 2);
                        if (temp != "--")
                        {
                            XmegaFuse[2] = fuse2Box.Text = temp;
                            if (5 <= part[6].Length)
                            {
                                string maskbit = part[6].Substring(3, 2);
                                if (maskbit != "--")
                                {
                                    // Only bits set in the mask are real fuse bits. Example: value
                                    // F9 with mask 07 gives raw "(01)" (F9 & 07) and box "F9" (F9
                                    // | F8); value 01 with mask 07 also shows "F9" with raw
                                    // "(01)", so unused bits always read as 1.
                                    efuse = Int32.Parse(temp, NumberStyles.HexNumber);
                                    mask = Int32.Parse(maskbit, NumberStyles.HexNumber);
                                    if (XmegaMode.Checked == true)
                                    {
                                        // In Xmega mode the raw extended value is not shown.
                                        EFuseRaw.Text = "--";
                                    }
                                    else
                                    {
                                        EFuseRaw.Text = string.Format("({0:X2})", (efuse & mask));
                                    }
                                    fuse2Box.Text = string.Format("{0:X2}", (efuse | (~mask & 0xFF)));
                                }
                            }
                            else
                            {
                                EFuseRaw.Text = "--";
                            }
                        }
                        // Lock bits are padded the same way: bits outside the mask are forced to
                        // 1.
                        temp = part[adj].Substring(0, 2);
                        if (temp != "--")
                        {
                            if (5 <= part[adj].Length)
                            {
                                string maskbit = part[adj].Substring(3, 2);
                                if (maskbit != "--")
                                {
                                    lockBits = Int32.Parse(temp, NumberStyles.HexNumber);
                                    mask = Int32.Parse(maskbit, NumberStyles.HexNumber);
                                    LockBitTextBox.Text = string.Format("{0:X2}", (lockBits | (~mask & 0xFF)));
                                }
                            }
                            else
                            {
                                LockBitTextBox.Text = "--";
                            }
                        }
                        // The text after " COM" up to the end of the line is kept as the port
                        // number; it is cleared when " COM" is absent.
                        int patt = line.IndexOf(" COM");
                        if (0 <= patt)
                        {
                            usedComPortNumber = line.Substring(patt + 4);
                        }
                        else
                        {
                            usedComPortNumber = string.Empty;
                        }
                    }
                    catch
                    {
                    }

                    // Counts zero readings among fuse 0, fuse 1, the extended fuse and the lock
                    // bits. efuse and lockBits stay 0 when their fields were "--", absent or
                    // unparsable, so they count as zero too. Only all four being zero sets
                    // fuseReadError, prints the warning and pauses for 1.5 s.
                    int zeroCount = 0;
                    for (int i = 0; i < 2; i++)
                    {
                        if (XmegaFuse[i] == "00")
                        {
                            zeroCount++;
                        }
                    }
                    if (efuse == 0)
                    {
                        zeroCount++;
                    }
                    if (lockBits == 0)
                    {
                        zeroCount++;
                    }
                    if (zeroCount < 4)
                    {
                        fuseReadError = false;
                        break;
                    }
                    fuseReadError = true;
                    WarnPuts(@"-- There is possibility of a FUSE read error. (NG) --");
                    WaitMS(1500);
                    break;
                    #endregion
                }

                #region "find avrdude failed"
                // Each pattern is searched for in the lower-cased line, so only lower-case entries
                // can match. Once checkAvrdudeError is set it stays true, so every later line is
                // also logged as an error.
                foreach (string str in avrdude_error_msgs)
                {
                    if ((0 < line.Length) && (0 <= line.ToLower().IndexOf(str)))
                    {
                        checkAvrdudeError = true;
                        break;
                    }
                }
                if (checkAvrdudeError == true)
                {
                    ErrorLogPuts(line);
                }
                #endregion
            }
            detectCmd.WaitForExit();
            detectCmd.Close();

            if (checkAvrdudeError == true)
            {
                return false;
            }

            if (stat == true)
            {
                // device signature must exist
                int i;
                // The stored "(sig)" must appear after the first character of an item's text for
                // that item to be selected.
                for (i = 0; i < DeviceComboBox.Items.Count; i++)
                {
                    if (0 < DeviceComboBox.Items[i].ToString().IndexOf(autoDetectDevice))
                    {
                        DeviceComboBox.SelectedIndex = i;
                        break;
                    }
                }
                if (i < DeviceComboBox.Items.Count)
                {
                    string deviceName = DeviceComboBox.Items[i].ToString();
                    // Parts without "(x" in their item text and not of TPI type get fuses 0-2
                    // enabled and fuses 4-5 disabled.
                    if ((deviceName.IndexOf("(x") < 0) && (MCU_type != MCU.TPI))
                    {
                        fuse0Box.Enabled = true;
                        fuse1Box.Enabled = true;
                        fuse2Box.Enabled = true;

                        fuse4Box.Enabled = fuse4Label.Enabled = false;
                        fuse5Box.Enabled = fuse5Label.Enabled = false;
                    }
                }

                if (i < DeviceComboBox.Items.Count)
                {
                    // Three "3F" values are reported as a suspected read error, but detection
                    // still counts as successful.
                    if ((0 < fuse2Box.Text.Length) && (fuse0Box.Text == "3F") && (fuse1Box.Text == "3F") && (fuse2Box.Text == "3F"))
                    {
                        WarnPuts(@"-- There is possibility of a FUSE read error. (NG) --");
                    }
                    return true;
                }
                else
                {
                    // A signature missing from the device list is only logged, and the method
                    // returns false.
                    LogPuts(@"-- MCU = " + autoDetectDevice + @" --");
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the lock bits through ExecCommand into a temporary hex file and parses that file's
        /// first line as a device name followed by fuse values, a mask and lock bits. Returns true
        /// only when that line was longer than 10 characters and parsed without an exception.
        /// </summary>
        private bool ReadFuseSpxCmd()
        {
            string tempPath;
            bool stat = false;
            // Index 0 is selected first, so ExecCommand's device check passes and its index-0
            // progress adjustment applies while no device is known.
            DeviceComboBox.SelectedIndex = 0;
            ClearFuseBox(false);
            // The file lives in the TEMP directory. It is deleted before the run and again in
            // finally, so a stale file cannot be read back.
            tempPath = Environment.GetEnvironmentVariable("temp") + "\\" + AVRDUDE_TEMP_FILE_BASE;
            try
            {
                File.Delete(tempPath);

                // ExecCommand puts the GetOptions output and "-u" in front of this operation.
                string args = string.Format("-U lock:r:\"{0}\":h", tempPath);

                Stopwatch stopWatch = new Stopwatch();
                StatusLinePuts("-- Read Fuse --", Color.Green);
                stopWatch.Start();
                // With maxProgress 1 and ignoreError false, a non-zero avrdude exit is returned as
                // status and decoded in the failure branch below.
                int status = ExecCommand(args, 1, false);
                stopWatch.Stop();
                if ((0 == status) && File.Exists(tempPath))
                {
                    // Fields are split on spaces and colons: field 0 is the device name, 1 is fuse
                    // 0, 3 is fuse 1, 5 is fuse 2, 6 is its mask and 7 is the lock. A "--" leaves
                    // the box as ClearFuseBox(true) set it.
                    char[] del = { ' ', ':' };

                    StreamReader fs = new StreamReader(tempPath);
                    string s = fs.ReadLine();
                    fs.Close();
                    if (false == VerboseMode())
                    {
                        LogPuts("hidspx-> " + s);
                    }
                    ClearFuseBox(true);
                    if (10 < s.Length)
                    {
                        string[] part = s.Split(del);
                        if (part[0] != "--")
                        {
                            LogPuts("Device = " + part[0]);

                            // The device is selected only when an item starts with that name
                            // followed by a space.
                            for (int i = 0; i < DeviceComboBox.Items.Count; i++)
                            {
                                if (DeviceComboBox.Items[i].ToString().StartsWith(part[0] + " "))
                                {
                                    DeviceComboBox.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                        if (part[1] != "--")
                        {
                            fuse0Box.Text = part[1];
                        }
                        if (part[3] != "--")
                        {
                            fuse1Box.Text = part[3];
                        }
                        if (part[5] != "--")
                        {
                            fuse2Box.Text = part[5];
                            if (part[6] == "--")
                            {
                                EFuseRaw.Text = "--";
                            }
                            else
                            {
                                // Uses the same masking as AutoDetect: the raw field shows value &
                                // mask, and the box shows the value with non-mask bits forced to
                                // 1.
                                int efuse = Int32.Parse(part[5], NumberStyles.HexNumber);
                                int mask = Int32.Parse(part[6], NumberStyles.HexNumber);
                                EFuseRaw.Text = string.Format("({0:X2})", (efuse & mask));
                                fuse2Box.Text = string.Format("{0:X2}", (efuse | (~mask & 0xFF)));
                            }
                        }
                        if (part[7] != "--")
                        {
                            LockBitTextBox.Text = part[7];
                        }
                        stat = true;
                    }
                }
                if (true == stat)
                {
                    // Substring(0, 11) keeps the elapsed time down to hundredths of a second, as
                    // in "00:00:01.23".
                    LogFormatPuts("Read from FUSE (OK), {0}", stopWatch.Elapsed.ToString().Substring(0, 11));
                }
                else
                {
                    LogFormatPuts("Read from FUSE (NG), {0}", stopWatch.Elapsed.ToString().Substring(0, 11));
                    LogPutErrorCode(status);
                }
                CheckLogSize(true);
            }
            catch (Exception exp)
            {
                // Any exception, including a hex parse error on a field, ends as a warning and a
                // false result.
                WarnPuts(exp.Message);
                stat = false;
            }
            finally
            {
                File.Delete(tempPath);
            }
            return stat;
        }
        #endregion

        #region "Exec commands"
        /// <summary>
        /// Starts the avrdude executable hidden, with only its error stream redirected, and returns
        /// the running Process. It returns null when the path is empty or missing, or when
        /// Process.Start throws. mode true launches the GetAvrdudeExe path (shortened directory,
        /// "_orig" removed), and false launches the selected path unchanged. Callers read
        /// StandardError to the end, then call WaitForExit and Close.
        /// </summary>
        private Process avrdudeExec(bool mode, string arg)
        {
            if (string.IsNullOrEmpty(AvrdudeComboBox.Text))
            {
                WarnPuts("avrdude.exe is Null or Empty.");
                return null;
            }

            if (File.Exists(AvrdudeComboBox.Text) == false)
            {
                WarnPuts(string.Format("{0} isn't found.", AvrdudeComboBox.Text));
                return null;
            }

            Process cmd;
            try
            {
                ProcessStartInfo psInfo = new ProcessStartInfo();

                if (true == mode)
                {
                    psInfo.FileName = GetAvrdudeExe();
                }
                else
                {
                    psInfo.FileName = AvrdudeComboBox.Text;
                }

                psInfo.RedirectStandardError = true;
                psInfo.CreateNoWindow = true;
                psInfo.UseShellExecute = false;
                psInfo.Arguments = arg;
                cmd = Process.Start(psInfo);
            }
            catch (Exception exp)
            {
                WarnPuts(exp.Message);
                return null;
            }
            return cmd;
        }

        /// <remarks>
        /// -V - disable smart verify(required for HIDspx)
        /// </remarks>
        private int ExecCommand(string arg, int maxProgress, bool ignoreError)
        {
            // Runs one avrdude operation with the full GetOptions set and shows its progress. It
            // returns 0 on success, or for any exit code when ignoreError is true; otherwise it
            // returns avrdude's exit code on failure, RC_OPT_ERR when a setting is missing, and
            // RC_FAIL on an exception.
            CheckSettings();
            // maxProgress is the expected count of '#' progress characters, tuned by hidspx_adj.
            // It is reduced for a 150-step run without verify, increased while device index 0 is
            // selected, and reduced again for HIDSPX/PICSPX when it exceeds hidspx_adj. Example: a
            // 150-step run with verify off, a real device and HIDSPX ends at 150 - 2*hidspx_adj
            // when 150 - hidspx_adj exceeds hidspx_adj.
            if (VerifyEnable.Checked == false)
            {
                if (maxProgress == 150)
                {
                    maxProgress -= hidspx_adj;
                }
            }
            if (DeviceComboBox.SelectedIndex == 0)
            {
                maxProgress += hidspx_adj;
            }
            if ((currentProgrammer == HIDSPX) || (currentProgrammer == PICSPX))
            {
                if (maxProgress > hidspx_adj)
                {
                    maxProgress -= hidspx_adj;
                }
            }

            // Each missing setting returns RC_OPT_ERR before anything is started and focuses the
            // control that needs fixing.
            if (string.IsNullOrEmpty(AvrdudeComboBox.Text))
            {
                WarnPuts("Select avrdude.exe File.");
                AvrdudeButton.Focus();
                return (int)ErrorType.RC_OPT_ERR;
            }
            if (File.Exists(AvrdudeComboBox.Text) == false)
            {
                WarnPuts(string.Format("{0} isn't found.", AvrdudeComboBox.Text));
                AvrdudeButton.Focus();
                return (int)ErrorType.RC_OPT_ERR;
            }
            if (ProgrammerComboBox.SelectedIndex < 0)
            {
                WarnPuts("Select Programmer type.");
                ProgrammerComboBox.Focus();
                return (int)ErrorType.RC_OPT_ERR;
            }
            if (DeviceComboBox.SelectedIndex < 0)
            {
                WarnPuts("Select Device, Please [Device Read] button click.");
                DeviceComboBox.Focus();
                return (int)ErrorType.RC_OPT_ERR;
            }
            Cursor.Current = Cursors.WaitCursor;
            int cmdStatus;

            try
            {
                ProcessStartInfo psInfo = new ProcessStartInfo();
                psInfo.Arguments = string.Empty;

                // read avrdude command
                if (AvrdudeComboBox.Text.IndexOf(" ") > 0)
                {
                    // Only a path containing a space gets its directory shortened; any other path
                    // is used as typed.
                    string baseName = Path.GetFileName(AvrdudeComboBox.Text);
                    string dirName = Path.GetDirectoryName(AvrdudeComboBox.Text);
                    dirName = GetShortPath(dirName);
                    psInfo.FileName = Path.Combine(dirName, baseName);

                }
                else
                {
                    psInfo.FileName = AvrdudeComboBox.Text;
                }
                psInfo.Arguments += GetOptions();
                // Whitespace in the generated options is collapsed to single spaces before " -u "
                // and the operation are appended, so the caller's arg keeps its own spacing.
                psInfo.Arguments = Regex.Replace(psInfo.Arguments, @"\s+", " ");
                psInfo.Arguments += @" -u " + arg;

                #region "HIDspx support"
                if (IsFtbbWriter(ProgrammerComboBox.SelectedItem.ToString()))
                {
                    // For IsFtbbWriter programmers, a fuse or lock operation has its "-B" rate
                    // replaced by FT_FUSE_OPT, and FT_FUSE_OPT is appended whenever no "-B" is
                    // present at all.
                    if ((0 < psInfo.Arguments.IndexOf("fuse:")) || (0 < psInfo.Arguments.IndexOf("lock:")))
                    {
                        psInfo.Arguments = Regex.Replace(psInfo.Arguments, @"-B(\s+|)\d+", " " + FT_FUSE_OPT);
                    }
                    if (psInfo.Arguments.IndexOf("-B") < 0)
                    {
                        psInfo.Arguments += " " + FT_FUSE_OPT;
                    }
                }
                #endregion
                psInfo.CreateNoWindow = true;
                psInfo.RedirectStandardError = true;
                psInfo.UseShellExecute = false;
                // Relative paths in arg resolve against the TEMP directory.
                psInfo.WorkingDirectory = Environment.GetEnvironmentVariable("temp");

                string title = @"> " + Path.GetFileNameWithoutExtension(psInfo.FileName) + " " + psInfo.Arguments;
                // The echoed command line replaces the full temp-file path with "-", removes any
                // remaining bare temp-file name, then tidies the double space this leaves.
                title = title.Replace(psInfo.WorkingDirectory + @"\" + AVRDUDE_TEMP_FILE_BASE, "-");
                title = title.Replace(AVRDUDE_TEMP_FILE_BASE, string.Empty);
                title = title.Replace("  -", " -");
                MsgPuts(title);

                Process cmd = Process.Start(psInfo);

                StringBuilder sb = new StringBuilder(16384);

                ProgressBar.Maximum = maxProgress;
                ProgressBar.Value = 0;
                MainFormEnable(false);
                // Output is read one character at a time, so each '#' advances the bar as it
                // arrives, capped at Maximum; every character is also kept in sb for the log.
                while (!cmd.StandardError.EndOfStream)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    int ch = cmd.StandardError.Read();
                    if (ch == '#')
                    {
                        if (ProgressBar.Value < ProgressBar.Maximum)
                        {
                            ProgressBar.Value += 1;
                            Application.DoEvents();
                        }
                    }
                    sb.Append((char)ch);
                }
                MainFormEnable(true);
                cmd.WaitForExit();
                if (true == VerboseMode())
                {
                    MsgPuts(sb.ToString());
                }
                else
                {
                    // Outside verbose mode, only the tail starting at the first "error" found
                    // after position 0 is logged, or failing that the first "warning", matched
                    // case-insensitively. Output containing neither word is not shown.
                    int errPos;
                    string str = string.Empty;
                    if (0 < (errPos = sb.ToString().IndexOf("error", StringComparison.OrdinalIgnoreCase)))
                    {
                        str = sb.ToString().Substring(errPos);
                    }
                    else if (0 < (errPos = sb.ToString().IndexOf("warning", StringComparison.OrdinalIgnoreCase)))
                    {
                        str = sb.ToString().Substring(errPos);
                    }
                    if (0 < str.Length)
                    {
                        MsgPuts(str);
                    }
                }
                // A non-zero exit beeps and is returned unless ignoreError is set, which turns
                // every exit into 0.
                if ((0 != cmd.ExitCode) && (false == ignoreError))
                {
                    SystemSounds.Asterisk.Play();
                    ProgressBar.Value = 0;
                    cmdStatus = cmd.ExitCode;
                }
                else
                {
                    ProgressBar.Value = 0;
                    cmdStatus = 0;
                }
                cmd.Close();
            }
            catch
            {
                // Any exception while starting or reading the process leaves RC_FAIL as the
                // result.
                ProgressBar.Value = 0;
                cmdStatus = (int)ErrorType.RC_FAIL;
            }

            Cursor.Current = Cursors.Default;
            return cmdStatus;
        }

        /// <summary>
        /// Runs detection by clicking the detect button, then opens an online fuse-calculator page
        /// with the part name and the values now in the fuse boxes.
        /// </summary>
        private void FuseCalcButton_Click(object sender, EventArgs e)
        {
            StringBuilder msg = new StringBuilder(256);
            string strMcu = string.Empty;
            if (CheckSettings() == false)
            {
                return;
            }
            // PerformClick runs AutoDetectButton_Click synchronously, so the fuse boxes and device
            // selection are updated before they are read here.
            AutoDetectButton.PerformClick();
            // Index 0 or no selection means detection found no device.
            if ((0 == DeviceComboBox.SelectedIndex) || (DeviceComboBox.SelectedItem == null))
            {
                WarnPuts("Please check option setting, FUSE Read function (Skip).");
                return;
            }
            // The part name is the first "AT" followed by letters and digits in the item text,
            // such as "ATmega168"; it stays empty if there is none.
            Regex r1 = new Regex(@"AT[0-9a-zA-Z]+");
            Match m1 = r1.Match(DeviceComboBox.SelectedItem.ToString());
            if (m1.Success == true)
            {
                strMcu = m1.Groups[0].Value;
            }
            // For ARDUINO and BLOADHID the boxes are cleared, so the URL below carries only the
            // part name.
            if ((currentProgrammer == ARDUINO) || (currentProgrammer == BLOADHID))
            {
                ClearFuseBox(true);
                LogPuts("FUSE Read function (Skip).");
            }

            // The URL sends the low fuse alone when the high box is empty, all three fuses when it
            // is set, and no fuses when the low box is empty.
            if (fuse0Box.Text.Length > 0)
            {
                if (string.IsNullOrEmpty(fuse1Box.Text))
                {
                    msg.Append("http://www.engbedded.com/fusecalc/?P=");
                    msg.Append(strMcu);
                    msg.Append("&V_LOW=");
                    msg.Append(fuse0Box.Text);
                    msg.Append("&O_HEX=Apply+user+values");
                }
                else
                {
                    msg.Append("http://www.engbedded.com/fusecalc/?P=");
                    msg.Append(strMcu);
                    msg.Append("&V_LOW=");
                    msg.Append(fuse0Box.Text);
                    msg.Append("&V_HIGH=");
                    msg.Append(fuse1Box.Text);
                    msg.Append("&V_EXTENDED=");
                    msg.Append(fuse2Box.Text);
                    msg.Append("&O_HEX=Apply+user+values");
                }
            }
            else
            {
                msg.Append("http://www.engbedded.com/fusecalc/?P=");
                msg.Append(strMcu);
                msg.Append("&O_HEX=Apply+user+values");
            }
            if (msg.Length > 0)
            {
                if (true == VerboseMode())
                {
                    LogPuts(msg.ToString());
                }
                // Process.Start with a URL string hands it to the shell, which opens the
                // registered browser.
                Process.Start(msg.ToString());
            }
        }

        /// <summary>
        /// Works like FuseCalcButton_Click but targets another calculator page, using a lower-case
        /// part name plus lock bits and, for PDI parts, the XmegaFuse array.
        /// </summary>
        private void FviewButton_Click(object sender, EventArgs e)
        {
            StringBuilder msg = new StringBuilder(256);
            string strMcu = string.Empty;
            if (CheckSettings() == false)
            {
                return;
            }

            // Shift-click skips detection and only calls the separate site-opening method.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                OpenAtmelWebSite();
                return;
            }

            AutoDetectButton.PerformClick();
            if ((0 == DeviceComboBox.SelectedIndex) || (DeviceComboBox.SelectedItem == null))
            {
                WarnPuts(@"Please check option setting, FUSE Read function (Skip).");
                return;
            }
            Regex r1 = new Regex(@"AT[0-9a-zA-Z]+");
            Match m1 = r1.Match(DeviceComboBox.SelectedItem.ToString());
            if (m1.Success == true)
            {
                strMcu = m1.Groups[0].Value.ToLower();
            }
            if ((currentProgrammer == ARDUINO) || (currentProgrammer == BLOADHID))
            {
                ClearFuseBox(true);
                LogPuts("FUSE Read function (Skip).");
            }

            // PDI parts send their XmegaFuse entries as FUSEn parameters. Index 3 is skipped and
            // indexes 4 and 5 shift down, so entries 0, 1, 2, 4 and 5 become FUSE0 to FUSE4; empty
            // entries are left out.
            if (MCU_type == MCU.PDI)
            {
                msg.Append("http://www.fuseview.example/fusecalc/fusecalc.php?chip=");
                msg.Append(strMcu);
                for (int i = 0; i < 6; i++)
                {
                    if (i == 3)
                    {
                        continue;
                    }
                    if (!string.IsNullOrEmpty(XmegaFuse[i]))
                    {
                        int j;
                        if (3 < i)
                        {
                            j = (i - 1);
                        }
                        else
                        {
                            j = i;
                        }
                        msg.Append(string.Format("&FUSE{0}=", j));
                        msg.Append(XmegaFuse[i]);
                    }
                }
                // Lock bits are appended whenever the lock box is non-empty, here and in the
                // branch for other parts.
                if (0 < LockBitTextBox.Text.Length)
                {
                    msg.Append("&LOCKBIT=");
                    msg.Append(LockBitTextBox.Text);
                }
            }
            else if (fuse0Box.Text.Length > 0)
            {
                if (string.IsNullOrEmpty(fuse1Box.Text))
                {
                    msg.Append("http://www.fuseview.example/fusecalc/fusecalc.php?chip=");
                    msg.Append(strMcu);
                    msg.Append("&LOW=");
                    msg.Append(fuse0Box.Text);
                }
                else
                {
                    msg.Append("http://www.fuseview.example/fusecalc/fusecalc.php?chip=");
                    msg.Append(strMcu);
                    msg.Append("&LOW=");
                    msg.Append(fuse0Box.Text);
                    msg.Append("&HIGH=");
                    msg.Append(fuse1Box.Text);
                    msg.Append("&EXTENDED=");
                    msg.Append(fuse2Box.Text);
                }
                if (0 < LockBitTextBox.Text.Length)
                {
                    msg.Append("&LOCKBIT=");
                    msg.Append(LockBitTextBox.Text);
                }
            }
            else
            {
                msg.Append("http://www.fuseview.example/fusecalc/fusecalc.php?chip=");
                msg.Append(strMcu);
            }
            if (msg.Length > 0)
            {
                if (true == VerboseMode())
                {
                    LogPuts(msg.ToString());
                }
                Process.Start(msg.ToString());
            }
        }
        #endregion

        #region "Event Handler"
        /// <summary>
        /// Shows the part id of the selected device as its tooltip, resolving "auto" through
        /// MCU_auto. With no selection or no parenthesised word, the tooltip is empty.
        /// </summary>
        private void DeviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string mcu;
            mcu = string.Empty;
            Regex r = new Regex(@"\((\w+)\)");

            if (DeviceComboBox.SelectedItem != null)
            {
                Match m = r.Match(DeviceComboBox.SelectedItem.ToString());
                if (m.Success == true)
                {
                    mcu = m.Groups[1].Value;
                    if (mcu == "auto")
                    {
                        mcu = MCU_auto();
                    }
                }
            }

            toolTip1.SetToolTip(DeviceComboBox, mcu);
        }

        private void CommandLineOption_Changed(object sender, EventArgs e)
        {
            // Mirrors the whole option text in the tooltip on every change.
            toolTip1.SetToolTip(CommandLineOptionTextBox, CommandLineOptionTextBox.Text);
        }

        private bool UpdateInfo(object sender, EventArgs e)
        {
            if (File.Exists(AvrdudeComboBox.Text) == true)
            {
                string webPath = "file://" + Path.GetDirectoryName(AvrdudeComboBox.Text) + @"\" +
                                             AVRDUDE_HTML;
                try
                {
                    LogPuts("start " + webPath);
                    Process.Start(webPath);
                }
                catch
                {
                    WarnPuts("Web browser Start error.");
                    return false;
                }
                return true;
            }
            return false;
        }
        #endregion
    }
}
