/*
 * Menu and button handlers for the main window of a front end that drives the avrdude programmer.
 * The dump handlers run the tool to read flash or EEPROM into a temporary Intel HEX file. They
 * then pass the file line by line through HexDump, which keeps the upper address word from
 * extended-address records in the extend_address field, so it must be reset before each file. The
 * mode handlers keep MCU_type, the three mode check boxes and the fuse and memory controls in
 * step. The option handlers rewrite flags inside the command-line text box with regular
 * expressions, and the config editor and serial terminal run as external processes whose Exited
 * events come back on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Security.Cryptography;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Avrdude
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Turns one Intel HEX record into dump text: an eight-digit address (extend_address
        /// followed by the record's four-digit address), the data bytes in hex, and an ASCII
        /// column. With reset true it only sets extend_address back to "0000" and returns an empty
        /// string; callers do this once before each file. It also returns empty for records that
        /// are not data or carry no bytes, and, unless Dump All is checked, for records whose bytes
        /// are all FF. Malformed or short lines make the Substring or Convert calls throw, and the
        /// dump handlers catch that.
        /// </summary>
        private string HexDump(bool reset, string intel_hex)
        {
            if (reset)
            {
                this.extend_address = "0000";
                return String.Empty;
            }

            int n, t, j, k;
            StringBuilder strFlash = new StringBuilder(256);
            StringBuilder strAscii = new StringBuilder(256);
            k = 0;
            // Fixed record layout after the leading colon: characters 1-2 are the byte count, 3-6
            // the load address, 7-8 the record type, and data starts at 9. For ":10010000..." this
            // gives n = 16, j = 0x0100, t = 0.
            n = Convert.ToInt32(intel_hex.Substring(1, 2), 16);
            j = Convert.ToInt32(intel_hex.Substring(3, 4), 16);
            t = Convert.ToInt32(intel_hex.Substring(7, 2), 16);

            // Non-data records produce no output. A type 4 record with two data bytes carries the
            // upper 16 address bits, which are kept as four hex characters and prefixed to every
            // later address until the next such record or a reset.
            if (t != 0 || n == 0)
            {
                if (t == 4 && n == 2)
                {
                    this.extend_address = intel_hex.Substring(9, 4);
                }
                return String.Empty;
            }

            int i;
            int ff_cnt = 0;
            // FF bytes are counted case-insensitively. When every byte of the record is FF the
            // whole record is dropped, so erased areas don't fill the output.
            if (!DumpAllMenuItem.Checked)
            {
                for (i = 0; i < n; i++)
                {
                    if (intel_hex.Substring(9 + i * 2, 2).ToUpper() == "FF")
                    {
                        ff_cnt++;
                    }
                }
                if (ff_cnt == n)
                {
                    return String.Empty;
                }
            }

            // The row address uses the record's address text as written; e.g. extend_address
            // "0001" and record address "2340" give "00012340: ".
            strFlash.Append(this.extend_address + intel_hex.Substring(3, 4));
            strFlash.Append(": ");
            for (i = 0; i < n; i++)
            {
                strFlash.Append(intel_hex.Substring(9 + i * 2, 2));
                strFlash.Append(" ");
                k++;
                byte c = Convert.ToByte(intel_hex.Substring(9 + i * 2, 2), 16);
                // The ASCII column opens with " #". For records longer than 16 bytes it opens
                // again at the 17th byte, matching the row split below.
                if (i == 0 || i == 16)
                {
                    strAscii.Append(" #");
                }
                // Masking the top bit folds bytes 0x80-0xFF onto 0x00-0x7F before the printable
                // test, so 0xC1 shows as 'A' and 0x8A as '.'.
                c &= 0x7f;
                if (0x20 <= c && c <= 0x7f)
                {
                    strAscii.Append((char)c);
                }
                else
                {
                    strAscii.Append(".");
                }
                // After the 16th byte the row is closed with its ASCII text, and a new row header
                // is started at j + 16. That address is prefixed with "00" and cut to its last
                // four digits: j = 0x0100 gives "110", then "00110", then "0110".
                if (i == 15)
                {
                    string strAdr = "00" + Convert.ToString(j + 16, 16).ToUpper();
                    int adrLength = strAdr.Length;
                    if (adrLength > 4)
                    {
                        strAdr = strAdr.Substring(adrLength - 4, 4);
                    }
                    strFlash.Append(strAscii.ToString());
                    strAscii.Length = 0;
                    strFlash.AppendLine();
                    strFlash.Append(this.extend_address + strAdr);
                    strFlash.Append(": ");
                }
            }
            // Pads a shorter last row with three spaces per missing byte so its ASCII column lines
            // up with full rows. A 20-byte record leaves 4 bytes on the second row and gets 12 x 3
            // spaces.
            if (k % 16 != 0)
            {
                for (int c = 16 - k % 16; c > 0; c--)
                {
                    strFlash.Append("   ");
                }
            }
            strFlash.Append(strAscii.ToString());
            strAscii.Length = 0;
            return strFlash.ToString();
        }

        /// <summary>
        /// Reads the memory named by groupFlash's caption (set through the MCU mode and memory
        /// selector) from the target into a temporary Intel HEX file. The result is shown through
        /// HexDump in the message area, and the log gets OK or NG with the elapsed time. The
        /// temporary file is removed both before the read and in the finally block.
        /// </summary>
        private void FlashDumpButton_Click(object sender, EventArgs e)
        {
            if (!CheckSettings())
            {
                return;
            }
            LogCompaction(LOG_SIZE_OK);
            bool dumped = false;
            string dump_path = System.Environment.GetEnvironmentVariable("temp");
            dump_path = dump_path + @"\" + AVRDUDE_TEMP_FILE_BASE;
            // Removing any file left from an earlier run ensures that the file parsed below was
            // written by this command. File.Delete does nothing when the file is absent.
            File.Delete(dump_path);
            StreamReader sr = null;
            Stopwatch sw = new Stopwatch();
            StatusLinePuts(string.Format("-- Dump {0} section --", this.groupFlash.Text), Color.Green);
            sw.Start();
            // The -U argument has the form memory:r:file:i, a read of that memory into an Intel
            // HEX file. A nonzero return code skips parsing and is reported through
            // LogPutErrorCode.
            int rc = ExecCommand(string.Format("-U {0}:r:\"{1}\":i", this.groupFlash.Text, dump_path), 100, false);
            sw.Stop();

            if (rc == 0)
            {
                try
                {
                    int n = 0;
                    StringBuilder strFlash = new StringBuilder();
                    sr = new StreamReader(dump_path);
                    // Clears extend_address so that an upper address left from a previous dump
                    // doesn't prefix this file's first records.
                    HexDump(true, "");
                    while (!sr.EndOfStream)
                    {
                        string dump = HexDump(false, sr.ReadLine());
                        if (dump.Length > 0)
                        {
                            strFlash.AppendLine(dump);
                            n++;
                        }
                    }
                    sr.Close();
                    // n counts only non-empty results. Zero therefore means the file held no data
                    // bytes other than FF (with Dump All unchecked), or no data records at all.
                    if (n == 0)
                    {
                        MsgPuts(string.Format("{0} section is all 0xFF.", this.groupFlash.Text));
                    }
                    else
                    {
                        MsgPuts(strFlash.ToString());
                    }
                    dumped = true;
                }
                catch (Exception ex)
                {
                    // Any parse or I/O error, including a malformed HEX line, is shown as a
                    // warning and the dump is logged as NG.
                    WarnPuts(ex.Message);
                    dumped = false;
                }
                finally
                {
                    if (sr != null) sr.Close();
                    File.Delete(dump_path);
                }
            }
            else
            {
                dumped = false;
            }

            if (dumped == true)
            {
                // Elapsed.ToString() has the form hh:mm:ss.fffffff, and its first 11 characters
                // keep hundredths of a second, e.g. "00:00:03.25".
                LogFormatPuts("HEX dump of {0} (OK), {1}", this.groupFlash.Text, sw.Elapsed.ToString().Substring(0, 11));
            }
            else
            {
                LogFormatPuts("HEX dump of {0} (NG), {1}", this.groupFlash.Text, sw.Elapsed.ToString().Substring(0, 11));
                LogPutErrorCode(rc);
            }
        }

        private void LogClrButton_Click(object sender, EventArgs e)
        {
            this.LogTextBox.Clear();
            this.ShowLastLine();
        }
        
        /// <summary>
        /// Follows the same flow as the flash dump, but always reads the "eeprom" memory regardless
        /// of the memory selector. A change to one dump path usually needs the same change here.
        /// </summary>
        private void EEPROMdumpButtom_Click(object sender, EventArgs e)
        {
            if (!CheckSettings())
            {
                return;
            }
            bool dumped = false;
            StreamReader sr = null;
            string dump_path = string.Format(@"{0}\{1}",
                                System.Environment.GetEnvironmentVariable("temp"),
                                AVRDUDE_TEMP_FILE_BASE);
            File.Delete(dump_path);
            string eeprom_option = "-U eeprom:r:\"" + dump_path + "\":i";
            Stopwatch sw = new Stopwatch();
            StatusLinePuts("-- Dump EEPROM --", Color.Green);
            sw.Start();
            int rc = ExecCommand(eeprom_option, 100, false);
            sw.Stop();
            
            if (rc == 0)
            {
                try
                {
                    int n = 0;
                    StringBuilder strEEPROM = new StringBuilder();
                    sr = new StreamReader(dump_path);
                    HexDump(true, "");
                    while (!sr.EndOfStream)
                    {
                        string dump = HexDump(false, sr.ReadLine());
                        if (dump.Length > 0)
                        {
                            strEEPROM.AppendLine(dump);
                            n++;
                        }
                    }
                    sr.Close();
                    if (n == 0)
                    {
                        MsgPuts("EEPROM is all 0xFF.");
                    }
                    else
                    {
                        MsgPuts(strEEPROM.ToString());
                    }
                    dumped = true;
                }
                catch (Exception ex)
                {
                    WarnPuts(ex.Message);
                    dumped = false;
                }
                finally
                {
                    if (sr != null) sr.Close();
                    File.Delete(dump_path);
                }
            }
            else
            {
                dumped = false;
            }

            if (dumped == true)
            {
                LogFormatPuts("HEX dump of EEPROM (OK), {0}", sw.Elapsed.ToString().Substring(0, 11));
            }
            else
            {
                LogFormatPuts("HEX dump of EEPROM (NG), {0}", sw.Elapsed.ToString().Substring(0, 11));
                LogPutErrorCode(rc);
            }
        }

        /// <summary>
        /// Applies the shrink menu state. When checked, it disables the programmer, lock and fuse
        /// groups and the batch, chip erase, command prompt and reconfigure buttons, and makes the
        /// option text read-only; when unchecked it restores them. Both branches list the same
        /// controls, so a control added to one must be added to the other.
        /// </summary>
        void ShrinkCheckBoxCheck()
        {
            if (shrinkMenuItem.Checked)
            {
                groupProgrammer.Enabled = false;
                groupLock.Enabled = false;
                groupFuse.Enabled = false;
                BatJobButton.Enabled = false;
                CommandLineOptionTextBox.ReadOnly = true;
                ChipEraseButton.Enabled = false;
                CMDpromptButton.Enabled = false;
                ReConfButton.Enabled = false;
            }
            else
            {
                groupProgrammer.Enabled = true;
                groupLock.Enabled = true;
                groupFuse.Enabled = true;
                BatJobButton.Enabled = true;
                CommandLineOptionTextBox.ReadOnly = false;
                ChipEraseButton.Enabled = true;
                CMDpromptButton.Enabled = true;
                ReConfButton.Enabled = true;
            }
        }

        void ShrinkCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ShrinkCheckBoxCheck();
        }

        /// <summary>
        /// Writes flash and then EEPROM by clicking the individual write buttons, so their handlers
        /// run synchronously one after the other with their own checks and logging. The button is
        /// painted blue and disabled for the duration, then restored from saveBackColor and
        /// saveForeColor.
        /// </summary>
        private void WriteBothButton_Click(object sender, EventArgs e)
        {
            if (!CheckSettings())
            {
                return;
            }
            if (IsLock())
            {
                return;
            }
            Stopwatch sw = new Stopwatch();
            if (VerifyEnable.Checked)
            {
                StatusLinePuts("-- Write and Verify Flash/EEPROM --", Color.Green);
            }
            else
            {
                StatusLinePuts("-- Write Flash/EEPROM --", Color.Green);
            }
            sw.Start();
            WriteBothButton.BackColor = Color.Blue;
            WriteBothButton.ForeColor = Color.White;
            // Refresh repaints the button now, because the UI thread stays busy inside the writes
            // and would not otherwise show the color change.
            WriteBothButton.Refresh();
            WriteBothButton.Enabled = false;
            // A missing flash file is only logged, and the EEPROM write still runs if its file
            // exists. A missing EEPROM file is skipped without a message.
            if (File.Exists(FlashFileComboBox.Text))
            {
                ProgramFlashButton.PerformClick();
            }
            else
            {
                LogPuts("HEX file isn't specified.");
            }
            if (File.Exists(EEPROMFileComboBox.Text))
            {
                WriteEEPROMButton.PerformClick();
            }
            WriteBothButton.BackColor = saveBackColor;
            WriteBothButton.ForeColor = saveForeColor;
            sw.Stop();
            LogFormatPuts("-- Wrote to {0} and EEPROM, {1} --",
                this.groupFlash.Text,
                sw.Elapsed.ToString().Substring(0, 11));
            // Lets pending window messages be handled while the button is still disabled, before
            // it is enabled again.
            Application.DoEvents();
            WriteBothButton.Enabled = true;
        }
        
        /// <summary>
        /// Sets the programmer's SCK period by piping the text "sck 4" into the tool's interactive
        /// terminal mode (-t), through the command interpreter named by ComSpec. This happens only
        /// for the AVRISPV2, AVRISPMK2 and "avrisp2" programmer ids, and only with a port selected.
        /// ARDUINO and BLOADHID log a skip, and other programmers do nothing.
        /// </summary>
        private void SetSCK_Click(object sender, EventArgs e)
        {
            if (!CheckSettings())
            {
                return;
            }
            if (this.currentProgrammer == ARDUINO || this.currentProgrammer == BLOADHID)
            {
                LogPuts("Set SCK function (Skip).");
                return;
            }
            GetPort();
            string portstr;
            if (PortComboBox.SelectedIndex >= 0)
            {
                if (this.currentProgrammer == AVRISPV2 ||
                                this.currentProgrammer == AVRISPMK2 ||
                                this.currentProgrammer == "avrisp2")
                {
                    portstr = " -P " + PortComboBox.SelectedItem.ToString();
                    // The whole pipeline is passed as one quoted /C argument so cmd runs echo and
                    // the tool together. -F lets the tool continue even if the fixed part id
                    // doesn't match the attached chip's signature, and -q reduces its output.
                    string str = "echo sck 4 | \"" + this.AvrdudeComboBox.Text + "\" -c " + this.currentProgrammer + portstr + " -p m88 -q -t -F";
                    Process cmdProcess;
                    ProcessStartInfo processStartInfo = new ProcessStartInfo();
                    processStartInfo.CreateNoWindow = true;
                    processStartInfo.FileName = Environment.GetEnvironmentVariable("ComSpec");
                    processStartInfo.Arguments = " /C \"" + str + "\"";
                    processStartInfo.RedirectStandardError = false;
                    processStartInfo.UseShellExecute = false;
 
                    LogPuts("> " + str );
                    cmdProcess = Process.Start(processStartInfo);
                    LogPuts("Set SCK as 4[usec], for 1MHz (RC OSC)");
                    // WaitForExit blocks the UI thread until the tool finishes; none of its output
                    // is captured.
                    cmdProcess.WaitForExit();
                    cmdProcess.Close();
                }
            }
        }

        /// <summary>
        /// Runs auto-detection with targetGo set beforehand. If a COM port number was found, it
        /// then waits avrispv2_wait milliseconds before returning.
        /// </summary>
        private void COMPort_Enable_Click(object sender, EventArgs e)
        {
            targetGo = true;
            AutoDetectButton.PerformClick();
            if (usedComPortNumber.Length > 0)
            {
                LogPuts("Enable COM" + usedComPortNumber);
                WaitMS(avrispv2_wait);
            }
        }

        /// <summary>
        /// Toggles the external serial terminal. When one is running it is killed; otherwise a COM
        /// port number is found and the terminal program is started with that port, the session
        /// options and the baud rate. On success termToolStarted is set and TerminalExited is
        /// attached to the process's Exited event, and the button stays enabled so a second click
        /// reaches the kill branch.
        /// </summary>
        private void TerminalExec_Click(object sender, EventArgs e)
        {
            if (termToolStarted)
            {
                try
                {
                    termProcess.Kill();
                }
                catch (Exception ex)
                {
                    WarnPuts(ex.Message);
                }
            }
            else
            {
                string portNumber = string.Empty;
                string ttermopt;
                try
                {
                    if (!CheckSettings())
                    {
                        return;
                    }
                    // For bit-bang writers auto-detection runs twice, the second time with
                    // targetGo set. For other programmers it runs only while the first device
                    // entry is selected.
                    if (IsFtbbWriter(ProgrammerComboBox.SelectedItem.ToString()))
                    {
                        AutoDetectButton.PerformClick();
                        targetGo = true;
                        AutoDetectButton.PerformClick();
                    }
                    else
                    {
                        if (DeviceComboBox.SelectedIndex == 0)
                        {
                            AutoDetectButton.PerformClick();
                        }
                    }
                    // A debug port entry containing "COM" is cut after its first three characters,
                    // so "COM5" gives "5". Otherwise the number found by auto-detection is used,
                    // and if neither is available portNumber stays empty.
                    if (DebugPortComboBox.SelectedItem.ToString().IndexOf("COM") >= 0)
                    {
                        portNumber = DebugPortComboBox.SelectedItem.ToString().Substring(3);
                    }
                    else
                    {
                        if (this.usedComPortNumber.Length > 0)
                        {
                            portNumber = this.usedComPortNumber;
                        }
                    }
                }
                catch(System.NullReferenceException)
                {
                    WarnPuts("COM PORT isn't found.");
                    this.TTermOK = false;
                    groupTerminal.Enabled = false;
                    return;
                }
                catch (Exception exp)
                {
                    WarnPuts(exp.Message);
                    return;
                }
                if (portNumber.Length > 0)
                {
                    if (IsFtbbWriter(ProgrammerComboBox.SelectedItem.ToString()))
                    {
                        LogPuts("Enable COM" + usedComPortNumber);
                        WaitMS(400);//Com enable need 0.4sec over to open port.
                    }
                    // Session options come from TTERM_opt when set, and otherwise from the saved
                    // terminal_options setting. For example, port "5", options "/X" and baud
                    // 115200 give "/C=5 /X /baud=115200".
                    if (this.TTERM_opt.Length > 0)
                    {
                        ttermopt = "/C=" + portNumber + " " + this.TTERM_opt;
                    }
                    else
                    {
                        ttermopt = "/C=" + portNumber + " " + Avrdude.Properties.Settings.Default.terminal_options;
                    }
                    ttermopt += " /baud=" + BaudComboBox.SelectedItem;
                    try
                    {
                        LogPuts(this.TTERM_image + " " + ttermopt);
                        TerminalExec.BackColor = Color.Blue;
                        TerminalExec.ForeColor = Color.White;
                        TerminalExec.Refresh();
                        TerminalExec.Enabled = false;
                        termProcess = Process.Start(this.TTERM_image, ttermopt);
                        termProcess.EnableRaisingEvents = true;
                        // SynchronizingObject makes the Exited event run on the form's UI thread,
                        // so the handler can touch controls directly.
                        termProcess.SynchronizingObject = this;
                        termProcess.Exited += TerminalExited;
                        Application.DoEvents();
                        TerminalExec.Enabled = true;
                        this.termToolStarted = true;
                    }
                    catch
                    {
                        TerminalExec.BackColor = saveBackColor;
                        TerminalExec.ForeColor = saveForeColor;
                        TerminalExec.Enabled = true;
                        this.termToolStarted = false;
                    }
                    TerminalExec.Enabled = true;
                    if(this.termToolStarted)
                    {
                        LogPuts("-- START TeraTerm --");
                    }
                    else
                    {
                        WarnPuts("Execution failure of TeraTerm.");
                    }
                }
                else
                {
                    TerminalExec.BackColor = saveBackColor;
                    TerminalExec.ForeColor = saveForeColor;
                    TerminalExec.Enabled = true;
                    WarnPuts("COM port can't be specified.");
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread when the editor launched by ConfEdit closes. It releases the
        /// process object, reloads the edited configuration, saves settings and re-enables the main
        /// form that ConfEdit disabled. Errors from closing the process only produce a warning, so
        /// the reload and re-enable still happen.
        /// </summary>
        private void EditorExited(object sender, EventArgs e)
        {
            LogPuts("-- Editor exited --");
            try
            {
                editProcess.Close();
                editProcess.Dispose();
            }
            catch(Exception ex)
            {
                WarnPuts(ex.Message);
            }
            ReloadConf();
            SaveSettings();
            this.Refresh();
            this.Activate();
            MainFormEnable(true);
        }

        /// <summary>
        /// Opens a configuration file in the default text editor and disables the main form until
        /// EditorExited runs. With gui true or Shift held it edits this program's own .config file;
        /// otherwise it edits the tool's .conf, derived from the executable path in
        /// AvrdudeComboBox. A file not found at that path is searched for by name through
        /// SearchPathName, and the user must confirm a warning (default answer No) before the
        /// editor starts.
        /// </summary>
        private void ConfEdit(bool gui)
        {
            string confEditorExe = GetDefaultTextEditorExePath();
            if (!File.Exists(confEditorExe))
            {
                WarnPuts(string.Format("Editor[{0}] isn't found.", confEditorExe));
                return;
            }
            string confpath = AvrdudeComboBox.Text;
            if (gui || (Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                confpath = Application.ExecutablePath + ".config";
            }
            else
            {
                // Lowercasing first makes the .exe replacement case-insensitive:
                // "C:\Tools\AVRDUDE.EXE" becomes "c:\tools\avrdude.conf".
                confpath = confpath.ToLower();
                confpath = confpath.Replace(".exe", ".conf");
            }
            if (!File.Exists(confpath))
            {
                confpath = SearchPathName(Path.GetFileName(confpath));
                if (confpath == null)
                {
                    WarnPuts("avrdude.conf isn't found.");
                    return;
                }
            }
            if (MessageBox.Show("Edit of a config file requires knowledge.\r\n" +
                  "Do you wish edit of a conf file?", "avrdude-GUI", MessageBoxButtons.YesNo,
                  MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            // A path containing a space is wrapped in quotes so the editor receives it as a single
            // argument.
            if (confpath.IndexOf(" ") > 0)
            {
                if (confpath.IndexOf(".config") < 0)
                {
                    confpath = "\"" + confpath.Replace(".exe", ".conf") + "\"";
                }
                else
                {
                    confpath = "\"" + confpath + "\"";
                }
            }
            LogFormatPuts("-- Edit [{0}] --", confpath);
            MainFormEnable(false);
            Thread.Sleep(200);
            // Exited is raised only because EnableRaisingEvents is set. SynchronizingObject routes
            // it to the UI thread, where EditorExited re-enables the form.
            editProcess = Process.Start(confEditorExe, confpath);
            editProcess.EnableRaisingEvents = true;
            editProcess.SynchronizingObject = this;
            editProcess.Exited += EditorExited;
            Application.DoEvents();
        }

        /// <summary>
        /// Shift chooses the program's own configuration file instead of the tool's .conf.
        /// </summary>
        private void ConfEditButton_Click(object sender, EventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                ConfEdit(true);
                return;
            }
            ConfEdit(false);
        }

        private void VerboseBox_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Returns the part id used for automatic detection, chosen from the mode check boxes with
        /// TPI taking precedence over Xmega: "auto-tpi", "auto-xmega", or "auto" when neither is
        /// checked.
        /// </summary>
        private string MCU_auto()
        {
            string mcu;
            if (this.TpiMode.Checked == true)
            {
                mcu = "auto-tpi";
            }
            else if (this.XmegaMode.Checked == true)
            {
                mcu = "auto-xmega";
            }
            else
            {
                mcu = "auto";
            }
            return mcu;
        }

        /// <summary>
        /// Switches the MCU mode. It records the mode in MCU_type, checks the matching mode box,
        /// and relabels fuse0-fuse2 from row 0 (Default), 1 (TPI) or 2 (PDI) of fusename. It also
        /// enables the fuse boxes the mode uses and sets groupFlash's caption, which the flash dump
        /// uses as the memory name. Finally it clears the fuse boxes and reloads the configuration
        /// between disabling and re-enabling the form.
        /// </summary>
        private void Change_MCUtype(MCU t)
        {
            // MCU_type is set before the Checked properties change. The CheckedChanged handlers in
            // this file therefore see the mode already equal and don't call back into this method.
            MCU_type = t;
            // All three boxes are cleared and then one is set in the switch, so only the box for
            // the new mode ends up checked.
            DefaultMode.Checked = false;
            TpiMode.Checked = false;
            XmegaMode.Checked = false;
            switch (this.MCU_type)
            {
                case MCU.Default:
                    DefaultMode.Checked = true;
                    fuse0Label.Text = this.fusename[0, 0];
                    fuse1Label.Text = this.fusename[0, 1];
                    fuse2Label.Text = this.fusename[0, 2];
                    fuse0Box.Enabled = true;
                    fuse1Box.Enabled = true;
                    fuse2Box.Enabled = true;
                    fuse4Box.Enabled = fuse4Label.Enabled = false;
                    fuse5Box.Enabled = fuse5Label.Enabled = false;
                    groupFlash.Text = MemSelBox.Items[0].ToString();
                    MemSelBox.Enabled = false;
                    LogPuts("Default mode Checked.");
                    break;
                case MCU.TPI:
                    TpiMode.Checked = true;
                    groupFuse.Enabled = true;
                    fuse0Label.Text = this.fusename[1, 0];
                    fuse1Label.Text = this.fusename[1, 1];
                    fuse2Label.Text = this.fusename[1, 2];
                    fuse0Box.Enabled = true;
                    // TPI mode uses a single fuse box; the other two stay disabled.
                    fuse1Box.Enabled = false;
                    fuse2Box.Enabled = false;
                    fuse4Box.Enabled = fuse4Label.Enabled = false;
                    fuse5Box.Enabled = fuse5Label.Enabled = false;
                    groupFlash.Text = MemSelBox.Items[0].ToString();
                    MemSelBox.Enabled = false;
                    LogPuts("TPI mode Checked.");
                    break;
                case MCU.PDI:
                    XmegaMode.Checked = true;
                    fuse0Label.Text = this.fusename[2, 0];
                    fuse1Label.Text = this.fusename[2, 1];
                    fuse2Label.Text = this.fusename[2, 2];
                    fuse0Box.Enabled = true;
                    fuse1Box.Enabled = true;
                    fuse2Box.Enabled = true;
                    fuse4Box.Enabled = fuse4Label.Enabled = true;
                    fuse5Box.Enabled = fuse5Label.Enabled = true;
                    // CheckXmegaFuse may switch the fuse4 and fuse5 boxes back off when the
                    // programmer is a bootloader.
                    CheckXmegaFuse();
                    // An existing memory selection is kept as the section name; otherwise the
                    // first memory entry is used.
                    if (MemSelBox.Text.Length > 0)
                    {
                        groupFlash.Text = MemSelBox.Text;
                    }
                    else
                    {
                        groupFlash.Text = MemSelBox.Items[0].ToString();
                    }
                    MemSelBox.Enabled = true;
                    LogPuts("PDI mode Checked.");
                    break;
            }
            // The fuse boxes are cleared after their labels have been switched to the new mode's
            // layout.
            ClearFuseBox(false);
            MainFormEnable(false);
            ReloadConf();
            MainFormEnable(true);
        }

        /// <summary>
        /// For a bootloader programmer (IsBootLoader on the programmer text) the fuse4 and fuse5
        /// boxes are disabled while their labels keep their state; otherwise boxes and labels are
        /// enabled. The memory selector is enabled in both cases.
        /// </summary>
        private void CheckXmegaFuse()
        {
            if (IsBootLoader(ProgrammerComboBox.Text))
            {
                fuse4Box.Enabled = false;
                fuse5Box.Enabled = false;
            }
            else
            {
                fuse4Box.Enabled = fuse4Label.Enabled = true;
                fuse5Box.Enabled = fuse5Label.Enabled = true;
            }
            MemSelBox.Enabled = true;
            LogPuts("Xmega Mode");
        }

        /// <summary>
        /// The menu handlers skip the switch when the mode is already active, so choosing the
        /// current mode again doesn't clear the fuse boxes or reload the configuration.
        /// </summary>
        private void DefaultMenuItem_Click(object sender, EventArgs e)
        {
            if (this.MCU_type != MCU.Default)
            {
                MemSelBox.Enabled = false;
                Change_MCUtype(MCU.Default);
            }
        }

        private void TpiMenuItem_Click(object sender, EventArgs e)
        {
            if (this.MCU_type != MCU.TPI)
            {
                MemSelBox.Enabled = false;
                Change_MCUtype(MCU.TPI);
            }
        }

        private void XmegaMenuItem_Click(object sender, EventArgs e)
        {
            if (this.MCU_type != MCU.PDI)
            {
                Change_MCUtype(MCU.PDI);
                CheckXmegaFuse();
            }
        }

        /// <summary>
        /// Reacts only when the box becomes checked. The unchecking done inside Change_MCUtype
        /// falls through, and so does the checking it does after MCU_type already matches.
        /// </summary>
        private void DefaultMode_CheckedChanged(object sender, EventArgs e)
        {
            if (this.MCU_type != MCU.Default && DefaultMode.Checked == true)
            {
                MemSelBox.Enabled = false;
                Change_MCUtype(MCU.Default);
            }
        }

        private void TpiMode_CheckedChanged(object sender, EventArgs e)
        {
            if (this.MCU_type != MCU.TPI && TpiMode.Checked == true)
            {
                MemSelBox.Enabled = false;
                Change_MCUtype(MCU.TPI);
            }
        }

        private void XmegaMode_CheckedChanged(object sender, EventArgs e)
        {
            if (this.MCU_type != MCU.PDI && XmegaMode.Checked == true)
            {
                Change_MCUtype(MCU.PDI);
                CheckXmegaFuse();
            }
        }

        private void DeviceReadMenuItem_Click(object sender, EventArgs e)
        {
            AutoDetectButton.PerformClick();
        }

        private void OpenMenuItem_Click(object sender, EventArgs e)
        {
            FlashFileButton.PerformClick();
        }

        private void BatchWriteMenuItem_Click(object sender, EventArgs e)
        {
            BatJobButton.PerformClick();
        }

        private void WriteBothMenuItem_Click(object sender, EventArgs e)
        {
            WriteBothButton.PerformClick();
        }

        private void WriteFlashMenuItem_Click(object sender, EventArgs e)
        {
            ProgramFlashButton.PerformClick();
        }

        private void WriteEepromMenuItem_Click(object sender, EventArgs e)
        {
            WriteEEPROMButton.PerformClick();
        }

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void editCutMenuItem_Click(object sender, EventArgs e)
        {
            if (LogTextBox.SelectionLength > 0)
            {
                LogTextBox.Cut();
                return;
            }
        }

        /// <summary>
        /// The status line takes priority when it has focus. Otherwise the log selection is copied,
        /// and nothing happens when nothing is selected.
        /// </summary>
        private void editCopyMenuItem_Click(object sender, EventArgs e)
        {
            if (StatusLine.Focused)
            {
                StatusLine.Copy();
                return;
            }
            if (LogTextBox.SelectionLength > 0)
            {
                LogTextBox.Copy();
            }
            
        }

        private void editPasteMenuItem_Click(object sender, EventArgs e)
        {
            LogTextBox.Paste();
        }

        /// <summary>
        /// Entering the status line selects and copies its whole text, so focusing it puts the line
        /// on the clipboard.
        /// </summary>
        private void StatusLine_Enter(object sender, EventArgs e)
        {
            if (StatusLine.Focused)
            {
                StatusLine.SelectAll();
                StatusLine.Copy();
                
            }
        }

        /// <summary>
        /// Compacts the log with a limit of 1024, not the LOG_SIZE_OK used before a flash dump.
        /// </summary>
        private void LogClearMenuItem_Click(object sender, EventArgs e)
        {
            LogCompaction(1024);
        }

        private void selectALLMenuItem_Click(object sender, EventArgs e)
        {
            LogTextBox.SelectAll();
        }

        private void SetAvrdudeEXEMenuItem_Click(object sender, EventArgs e)
        {
            AvrdudeButton.PerformClick();
        }

        private void GUIexeConfigMenuItem_Click(object sender, EventArgs e)
        {
            ConfEdit(true);
        }

        private void AvrdudeconfMenuItem_Click(object sender, EventArgs e)
        {
            ConfEdit(false);
        }

        /// <summary>
        /// Flips the verbose check box and its menu item together, setting both to the same new
        /// value.
        /// </summary>
        private void VerboseMenuItem_Click(object sender, EventArgs e)
        {
            if (VerboseCheck.Checked)
            {
                verboseMenuItem.Checked = VerboseCheck.Checked = false;
            }
            else
            {
                verboseMenuItem.Checked = VerboseCheck.Checked = true;
            }
        }

        /// <summary>
        /// Toggles the shrink state and applies it at once through ShrinkCheckBoxCheck.
        /// </summary>
        private void ShrinkMenuItem_Click(object sender, EventArgs e)
        {
            if (shrinkMenuItem.Checked)
            {
                shrinkMenuItem.Checked = false;
            }
            else
            {
                shrinkMenuItem.Checked = true;
            }
            ShrinkCheckBoxCheck();
        }

        private void BoardsViewMenuItem_Click(object sender, EventArgs e)
        {
            BoardsView();
        }

        private void FuseViewMenuItem_Click(object sender, EventArgs e)
        {
            FviewButton.PerformClick();
        }

        /// <summary>
        /// After listing, refreshes the port combo box and the COM port list.
        /// </summary>
        private void ListUSBDeviceMenuItem_Click(object sender, EventArgs e)
        {
            LogPuts("-- List USB devices --");
            ListUsbDevice();
            PortComboBoxUpdate();
            ComPortUpdate(true);
        }

        private void SetfuseInfoMenuItem_Click(object sender, EventArgs e)
        {
            if (!SetFuseFromClipboard())
            {
                LogPuts("-- Set MCU, Fuse, Lockbit (NG) --");
            }
        }

        private void CMDPromptMenuItem_Click(object sender, EventArgs e)
        {
            this.CMDpromptButton.PerformClick();
        }

        private void ReloadAndPortRefreshMenuItem_Click(object sender, EventArgs e)
        {
            ReConfButton.PerformClick();
        }

        private void utfToOctalStringMenuItem_Click(object sender, EventArgs e)
        {
            ToOctalString();
        }

        private void GoAtmeWebSiteMenuItem_Click(object sender, EventArgs e)
        {
            OpenAtmelWebSite();
        }

        private void ShowAvrdudeManualMenuItem_Click(object sender, EventArgs e)
        {
            this.UpdateInfo(sender, e);
        }

        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            this.LogTextBox.ResetText();
            VersionInfo();
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            this.FindHexButton.PerformClick();
        }

        /// <summary>
        /// Runs FolderCleanUp on the path returned by Path.GetTempPath, logging that path first.
        /// </summary>
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            LogPuts("-- CleanUp \"" + Path.GetTempPath() + "\" --");
            FolderCleanUp(Path.GetTempPath(), true);
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            ToOctalString();
        }

        private void undoMenuItem_Click_1(object sender, EventArgs e)
        {
            LogTextBox.Undo();
        }

        /// <summary>
        /// Sets each path combo box's selection to empty at position 0, so after a resize their
        /// text isn't shown highlighted.
        /// </summary>
        private void Resize_handler(object sender, System.EventArgs e)
        {
            FlashFileComboBox.Select(0, 0);
            EEPROMFileComboBox.Select(0, 0);
            AvrdudeComboBox.Select(0, 0);
        }

        private void checkExeConfigMenuItem_Click(object sender, EventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// Tells an empty file box (logged) apart from a path that doesn't exist (warned) before
        /// analyze_hexfile is called.
        /// </summary>
        private void AnalyzeFlashFileMenuItem_Click(object sender, EventArgs e)
        {
            if (FlashFileComboBox.Text.Length > 0)
            {
                if (File.Exists(FlashFileComboBox.Text))
                {
                    analyze_hexfile(FlashFileComboBox.Text);
                }
                else
                {
                    WarnPuts("HEX file not exists.");
                }
            }
            else
            {
                LogPuts("HEX file isn't specified.");
            }
        }

        private void AnalyzeEEPROMMenuItem_Click(object sender, EventArgs e)
        {
            if (EEPROMFileComboBox.Text.Length > 0)
            {
                if (File.Exists(EEPROMFileComboBox.Text))
                {
                    analyze_hexfile(EEPROMFileComboBox.Text);
                }
                else
                {
                    WarnPuts("EEP file not exists.");
                }
            }
            else
            {
                LogPuts("EEP file isn't specified.");
            }
        }

        private void DumpFlashFileMenuItem_Click(object sender, EventArgs e)
        {
            DumpFlashFile();
        }

        private void DumpEEPROMFileMenuItem_Click(object sender, EventArgs e)
        {
            DumpEEPROMFile();
        }

        /// <summary>
        /// Collapses whitespace runs to single spaces, then replaces the number after each -B
        /// (digits and dots) with value. For example, "-c x  -B   10" with "2" gives "-c x -B 2".
        /// The match is case-sensitive, so a -b baud option is left alone.
        /// </summary>
        private static string BitClockReplace(string options, string value)
        {
            string replace_str = Regex.Replace(options, "\\s+", " ");
            replace_str = Regex.Replace(replace_str, @"-B\s*(?<port>[.0-9]+)", "-B " + value);
            return replace_str;
        }

        /// <summary>
        /// Works like BitClockReplace for the baud rate flag -b, accepting digits only: "-b 19200"
        /// with "38400" gives "-b 38400".
        /// </summary>
        private static string BaudRateReplace(string options, string value)
        {
            string replace_str = Regex.Replace(options, "\\s+", " ");
            replace_str = Regex.Replace(replace_str, @"-b\s*(?<port>[0-9]+)", "-b " + value);
            return replace_str;
        }

        /// <summary>
        /// The selected list entry is taken as a baud rate when the port is a COM port, and as a
        /// bit clock value otherwise. A default flag is appended first if absent so the replacement
        /// has something to match. For example, "-c x" on a non-COM port with "4" selected becomes
        /// "-c x -B 1" and then "-c x -B 4".
        /// </summary>
        private void BitClockComboBox_Changed(object sender, EventArgs e)
        {
            if (!CheckSettings())
            {
                return;
            }
            BitClockComboBox.SelectionLength = 0;
            string clist;
            if (this.PortComboBox.Text.IndexOf("COM") >= 0)
            {
                // IndexOf here is case-sensitive, so an existing -B doesn't count as -b and vice
                // versa.
                if (CommandLineOptionTextBox.Text.IndexOf("-b") < 0)
                {
                    CommandLineOptionTextBox.Text += " -b 38400";
                }
                clist = BitClockComboBox.Items[BitClockComboBox.SelectedIndex].ToString();
                clist = BaudRateReplace(CommandLineOptionTextBox.Text, clist);

            }
            else
            {
                if (CommandLineOptionTextBox.Text.IndexOf("-B") < 0)
                {
                    CommandLineOptionTextBox.Text += " -B 1";
                }
                clist = BitClockComboBox.Items[BitClockComboBox.SelectedIndex].ToString();
                clist = BitClockReplace(CommandLineOptionTextBox.Text, clist);
            }
            CommandLineOptionTextBox.Text = clist;
        }

        /// <summary>
        /// Collapses whitespace, then replaces the lowercase word after -E with value; e.g. "-E
        /// noreset" with "reset" gives "-E reset".
        /// </summary>
        private string ResetEnableReplace(string options, string value)
        {
            string replace_str = Regex.Replace(options, "\\s+", " ");
            replace_str = Regex.Replace(replace_str, @"-E\s*(?<port>[a-z]+)", "-E " + value);
            return replace_str;
        }

        /// <summary>
        /// Appends " -E reset" when no -E is present so the replacement has a target, then rewrites
        /// it to reset or noreset to match the check box.
        /// </summary>
        private void ResetEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (CommandLineOptionTextBox.Text.IndexOf("-E") < 0)
            {
                CommandLineOptionTextBox.Text += " -E reset";
            }
            string s;
            if (ResetEnable.Checked)
            {
                s = "reset";
            }
            else
            {
                s = "noreset";
            }
            CommandLineOptionTextBox.Text = ResetEnableReplace(CommandLineOptionTextBox.Text, s);
        }

        /// <summary>
        /// In Xmega mode the chosen memory becomes the flash group caption, which the dump uses as
        /// its memory name. In other modes the selector is disabled and the first memory entry is
        /// forced.
        /// </summary>
        private void MemSel_Changed(object sender, EventArgs e)
        {
            if (this.XmegaMode.Checked == true)
            {
                MemSelBox.Enabled = true;
                groupFlash.Text = MemSelBox.Items[MemSelBox.SelectedIndex].ToString();
            }
            else
            {
                MemSelBox.Enabled = false;
                groupFlash.Text = MemSelBox.Items[0].ToString();
            }
        }

        /// <summary>
        /// Toggles the flag that HexDump checks before dropping records whose bytes are all FF.
        /// </summary>
        private void DumpAllMenuItem_Click(object sender, EventArgs e)
        {
            this.DumpAllMenuItem.Checked = !this.DumpAllMenuItem.Checked;
        }

        private void boardsViewToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            BoardsView();
        }

        /// <summary>
        /// Disposes the designer's components container when called with disposing true, then lets
        /// the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
