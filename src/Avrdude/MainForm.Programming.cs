/*
 * Runs the device programming and file handling behind the form's buttons. Each device handler
 * checks the settings and builds a command string in avrdude's -U memory:operation:value:format
 * form from the form's text boxes, then passes it to ExecCommand. A result of 0 is logged as OK;
 * any other value is logged as NG and handed to LogPutErrorCode. The call is timed with a
 * Stopwatch, and the handler ends with CheckLogSize(true). Fuse and lock-bit writes treat
 * AutoDetectButton.PerformClick as refreshing the same text boxes from the chip, so typed values
 * are saved before that click and compared or restored after it. Other helpers run the SREC_INFO
 * and SREC_CAT tools and parse their output, find build output under the temp folder, and clean
 * temporary Arduino folders.
 */
namespace Avrdude
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Management;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Writes the fuse bytes typed in the fuse boxes. Checks run in this order: settings, tool,
        /// programmer, lock state, then the format of each box. A box left empty is not written, so
        /// the user can change one fuse without touching the others.
        /// </summary>
        private void WriteFuseButton_Click(object sender, EventArgs e)
        {
            if (!CheckSettings())
            {
                return;
            }

            // The wording of the warning is used as it stands; the handler stops before any
            // command is built.
            if (!CheckAvrdudeExe()) {
                WarnPuts( AvrdudeComboBox.Text + " isn't DORRAREL version.");
                return;
            }

            // For the ARDUINO and BLOADHID programmer settings, the fuse write is only logged as
            // skipped and nothing is sent.
            if (currentProgrammer == ARDUINO || 
                currentProgrammer == BLOADHID)
            {
                LogPuts("FUSE Write function (Skip).");
                return;
            }

            if (IsLock())
            {
                return;
            }

            // This anchored pattern accepts exactly two hex digits, such as "3f" or "E2". Values
            // such as "F" or "0x3F" fail. An empty box passes because each test below first
            // requires Length > 0.
            var regex = new Regex("^[0-9A-Fa-f]{2}$");
            if (fuse0Box.Text.Length > 0 && !regex.Match(fuse0Box.Text).Success)
            {
                WarnPuts(string.Format("Please Set {0} fuse by the hexadecimal number of 2 charactors.", fuse0Label.Text));
                fuse0Box.Focus();
                return;
            }

            if (fuse1Box.Text.Length > 0 && !regex.Match(fuse1Box.Text).Success)
            {
                WarnPuts(string.Format("Please Set {0} fuse by the hexadecimal number of 2 charactors.", fuse1Label.Text));
                fuse1Box.Focus();
                return;
            }

            if (fuse2Box.Text.Length > 0 && !regex.Match(fuse2Box.Text).Success)
            {
                WarnPuts(string.Format("Please Set {0} fuse by the hexadecimal number of 2 charactors.", fuse2Label.Text));
                fuse2Box.Focus();
                return;
            }

            // どこにもセットされていないときはエラー
            if (string.IsNullOrEmpty(fuse0Box.Text)
                && string.IsNullOrEmpty(fuse1Box.Text)
                && string.IsNullOrEmpty(fuse2Box.Text)
                && (!XmegaMode.Checked || (string.IsNullOrEmpty(fuse4Box.Text) && string.IsNullOrEmpty(fuse5Box.Text))))
            {
                // Reached when fuse0 to fuse2 are all empty and, in Xmega mode, fuse4 and fuse5
                // are also empty, so there would be nothing to write.
                WarnPuts(string.Format("Please Set {0}, {1} or {2} Fuse.", fuse0Label.Text, fuse1Label.Text, fuse2Label.Text));
                return;
            }

            if (XmegaMode.Checked)
            {
                // The fuse4 and fuse5 boxes are only checked in Xmega mode. Outside that mode they
                // never reach a command.
                if (fuse4Box.Text.Length > 0 && !regex.Match(fuse4Box.Text).Success)
                {
                    WarnPuts("Please Set fuse4 by the hexadecimal number of 2 charactors.");
                    fuse4Box.Focus();
                    return;
                }

                if (fuse5Box.Text.Length > 0 && !regex.Match(fuse5Box.Text).Success)
                {
                    WarnPuts("Please Set fuse5 by the hexadecimal number of 2 charactors.");
                    fuse5Box.Focus();
                    return;
                }
            }

            // The default button is No (Button2), so pressing Enter on this prompt cancels the
            // write.
            if (MessageBox.Show("Fuses is ReWritten. Is it good ?",
                this.Text,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            EFuseRaw.Text = "--";

            // Display readed device infomation.
            LogPuts("Auto detect Device = " + autoDetectDevice);

            // wait_value starts at one hidspx_adj and grows by one hidspx_adj for each fuse
            // appended. Writing hfuse, lfuse and efuse therefore passes 4 × hidspx_adj to
            // ExecCommand.
            int wait_value = hidspx_adj;
            string cmdspec = string.Empty;

            // Xmega mode writes fuse0, fuse1, fuse2 and fuse5 under their own names in this first
            // command. fuse4 is left for a second command that runs only after this one succeeds.
            if (XmegaMode.Checked)
            {
                if (fuse0Box.Text.Length > 0)
                {
                    // The ":m" suffix marks the value as an immediate byte rather than a file. A
                    // box holding "3F" becomes "-U fuse0:w:0x3F:m".
                    cmdspec += " -U fuse0:w:0x" + fuse0Box.Text + ":m";
                    wait_value = wait_value + hidspx_adj;
                }

                if (fuse1Box.Text.Length > 0)
                {
                    cmdspec += " -U fuse1:w:0x" + fuse1Box.Text + ":m";
                    wait_value = wait_value + hidspx_adj;
                }

                if (fuse2Box.Text.Length > 0)
                {
                    cmdspec += " -U fuse2:w:0x" + fuse2Box.Text + ":m";
                    wait_value = wait_value + hidspx_adj;
                }

                if (fuse5Box.Text.Length > 0)
                {
                    cmdspec += " -U fuse5:w:0x" + fuse5Box.Text + ":m";
                    wait_value = wait_value + hidspx_adj;
                }
            }
            else
            {
                if (fuse1Box.Text.Length > 0)
                {
                    // In classic mode, fuse1 maps to hfuse. fuse0 is appended as lfuse after it
                    // only in this branch, so with both boxes set the order is hfuse then lfuse.
                    cmdspec += "-U hfuse:w:0x" + fuse1Box.Text + ":m";
                    wait_value = wait_value + hidspx_adj;

                    if (fuse0Box.Text.Length > 0)
                    {
                        cmdspec += " -U lfuse:w:0x" + fuse0Box.Text + ":m";
                        wait_value = wait_value + hidspx_adj;
                    }
                }
                else if (fuse0Box.Text.Length > 0)
                {
                    // 1 byte is ATtiny13
                    if (FuseCounts(autoDetectDevice) == 1)
                    {
                        // When only fuse0 is given, a device for which FuseCounts reports a single
                        // fuse byte gets the plain "fuse" memory name. Any other device gets
                        // "lfuse".
                        cmdspec += " -U fuse:w:0x" + fuse0Box.Text + ":m";
                    }
                    else
                    {
                        cmdspec += " -U lfuse:w:0x" + fuse0Box.Text + ":m";
                    }
                    wait_value = wait_value + hidspx_adj;
                }

                if (fuse2Box.Text.Length > 0)
                {
                    // fuse2 maps to efuse whether or not fuse0 and fuse1 are set.
                    cmdspec += " -U efuse:w:0x" + fuse2Box.Text + ":m";
                    wait_value = wait_value + hidspx_adj;
                }
            }

            var sw = new Stopwatch();
            // The typed fuse4 value is saved before any command, because the display refresh after
            // a successful write replaces fuse4Box with the value read back.
            var backup_fuse4 = fuse4Box.Text;

            if (XmegaMode.Checked)
            {
                StatusLinePuts("-- Set fuse 0, 1, 2, 5 --", System.Drawing.Color.Green);
            }
            else
            {
                StatusLinePuts("-- Set Fuse --", System.Drawing.Color.Green);
            }
            sw.Start();
            int result = ExecCommand(cmdspec, wait_value, false);
            // The fuse4 pass runs only if the first command returned 0. After a failure, fuse4 is
            // not sent and result keeps the first command's error code.
            if (result == 0 && XmegaMode.Checked)
            {
                // To set fuse4 before the rest, so be why can not.
                wait_value = hidspx_adj;
                // This pass starts a fresh string. If fuse4Box is empty, the command is just " -V"
                // with a wait of one hidspx_adj.
                cmdspec = " -V";

                if (fuse4Box.Text.Length > 0)
                {
                    cmdspec += " -U fuse4:w:0x" + fuse4Box.Text + ":m";
                    wait_value = wait_value + hidspx_adj;
                }

                LogFormatPuts("-- Set fuse 4 (0x{0}) --", fuse4Box.Text);
                result = ExecCommand(cmdspec, wait_value, false);
            }
            sw.Stop();

            if (result == 0)
            {
                // for Display update
                AutoDetectButton.PerformClick();
                // Compares the saved fuse4 text with what the refresh put in the box. Any
                // difference is logged as a fuse4 write error even though ExecCommand returned 0.
                // For example, typed "FE" and read back "FF" logs "(0xFE => 0xFF)" and NG.
                if (backup_fuse4 == fuse4Box.Text)
                {
                    // Elapsed.ToString() has the form hh:mm:ss.fffffff, and the first 11
                    // characters keep hundredths of a second. For example, "00:00:03.2512345" is
                    // logged as "00:00:03.25".
                    LogFormatPuts("Wrote to FUSE (OK), {0}", sw.Elapsed.ToString().Substring(0, 11));
                }
                else
                {
                    LogFormatPuts("-- Write Error: fuse4 (0x{0} => 0x{1}) --", backup_fuse4, fuse4Box.Text);
                    LogFormatPuts("Wrote to FUSE (NG), {0}", sw.Elapsed.ToString().Substring(0, 11));
                }
            }
            else
            {
                LogFormatPuts("Wrote to FUSE (NG), {0}", sw.Elapsed.ToString().Substring(0, 11));
                LogPutErrorCode(result);
            }
            CheckLogSize(true);
        }

        /// <summary>
        /// Writes the lock byte. The typed value is kept in strAfter, the chip is re-read into
        /// LockBitTextBox to get the current value, and then the typed value is put back. The write
        /// command is built from the box afterwards.
        /// </summary>
        private void WriteLockBitButton_Click(object sender, EventArgs e)
        {
            if (!CheckSettings())
            {
                return;
            }

            if (!CheckAvrdudeExe())
            {
                WarnPuts( AvrdudeComboBox.Text + " isn\'t DORRAREL version.");
                return;
            }

            // Uses the same programmer skip as the fuse write.
            if ( currentProgrammer == ARDUINO || 
                 currentProgrammer == BLOADHID)
            {
                LogPuts("Set Lockbit function (Skip).");
                return;
            }

            if (string.IsNullOrEmpty(LockBitTextBox.Text))
            {
                WarnPuts("Please Set Lock bit.");
                return;
            }

            int after;
            int before;
            string strAfter;

            try
            {
                strAfter = LockBitTextBox.Text;
                var regex = new Regex("^[0-9A-Fa-f]{2}$");
                if (!regex.Match(LockBitTextBox.Text).Success)
                {
                    WarnPuts("Please Set Lock bit by the hexadecimal number of 2 charactors.");
                    LockBitTextBox.Focus();
                    return;
                }

                // The regex has already required two hex digits, so after is in the range 0 to
                // 255.
                after = int.Parse(strAfter, System.Globalization.NumberStyles.HexNumber);

                // 起動時に L T H C の文字で見た目が勝手に相違している。
                AutoDetectButton.PerformClick();

                // If the refresh left the box empty, there is no current value to compare against.
                // The typed value is restored and nothing is written.
                if (string.IsNullOrEmpty(LockBitTextBox.Text))
                {
                    LockBitTextBox.Text = strAfter;
                    return;
                }

                // before is the value the refresh just read back, not the text the user saw before
                // clicking.
                before = int.Parse(LockBitTextBox.Text, System.Globalization.NumberStyles.HexNumber);

                // infoリフラッシュして起動時の表示だと、(0x3F => 0x3F)の時に変化が見えないから排除。
                var checkValue = (before ^ after) & (~after);
                LogFormatPuts("Change LockBit 0x{0:X2} -> 0x{1:X2}", before, after);
                // checkValue keeps the bits that change and are 0 in after, that is, the bits
                // going from 1 to 0. A change made only of 0 to 1 bits is refused. Example: before
                // 0x3C and after 0x3F give xor 0x03; masking with ~after clears both bits, so
                // checkValue is 0 and the warning is shown. Before 0x3F and after 0x3C give
                // checkValue 0x03, so the write goes ahead.
                if (after != before && checkValue == 0)
                {
                    WarnPuts("This LockBit can't change it.");
                    return;
                }

                // Puts the user's value back over the refreshed one. The write command below reads
                // it from the box.
                LockBitTextBox.Text = strAfter;
            }
            catch (Exception err)
            {
                // Appends the current box text to the exception message.
                WarnPuts(err.Message + LockBitTextBox.Text);
                return;
            }

            // Is there the change?
            if (after == before)
            {
                // When the value is unchanged, the prompt and the command are skipped, but control
                // still falls through to the refresh and the log-size check below.
                LogPuts("No Change value, Skip Write Lock bit (OK).");
            }
            else if (MessageBox.Show("Lock bit is ReWritten. Is it good ?",
                    this.Text,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
            {
                // Declining the prompt returns before the refresh and before CheckLogSize.
                return;
            }
            else
            {
                // The box now holds the typed two-digit value, giving for example "-U
                // lock:w:0x3C:m".
                var CmdSpec = string.Format("-U lock:w:0x{0}:m", LockBitTextBox.Text);
                var sw = new Stopwatch();

                StatusLinePuts("-- Set Lockbit --", System.Drawing.Color.Green);
                sw.Start();
                var result = ExecCommand(CmdSpec, 100, false);
                sw.Stop();
                if (result == 0)
                {
                    LogFormatPuts("Wrote to Lock bit (OK), {0}", sw.Elapsed.ToString().Substring(0, 11));
                }
                else
                {
                    LogFormatPuts("Wrote to Lock bit (NG), {0}", sw.Elapsed.ToString().Substring(0, 11));
                    LogPutErrorCode(result);
                }
            }

            // deviceComboBox.Textで検査するとATMEGA...がSTKドライバー表記の文字列にかなり条件が煩雑になるからスマートな条件式を選ぶ。
            // 型仕様で取るものは規定の仕様のみ取る。
            if (DeviceComboBox.Text.IndexOf("AT90S") < 0)
            {
                // The refresh runs for every device name that does not contain "AT90S", including
                // the case where no write was needed.
                AutoDetectButton.PerformClick();
            }
            CheckLogSize(true);
        }

        /// <summary>
        /// Opens a browse dialog for a flash hex file. CheckFileExists is false, so a name that
        /// does not exist yet is accepted. FileName is cleared first and tested afterwards in place
        /// of the dialog result, so cancelling leaves it empty and SetFileSpec is not called.
        /// </summary>
        private void FlashFileButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog.CheckFileExists = false;
            OpenFileDialog.AddExtension = true;
            OpenFileDialog.DefaultExt = "hex";
            OpenFileDialog.Filter = "Intel Hex File(*.hex)|*.hex|All File(*.*)|*.*";
            OpenFileDialog.FileName = string.Empty;

            // The combo box text is used as the start folder only when it names an existing
            // directory.
            if (System.IO.Directory.Exists(FlashFileComboBox.Text))
                 OpenFileDialog.InitialDirectory = FlashFileComboBox.Text;

            OpenFileDialog.ShowDialog();
            if (OpenFileDialog.FileName.Length > 0)
                SetFileSpec(OpenFileDialog.FileName);
        }

        /// <summary>
        /// Reads flash into an Intel hex file. A path already in the box is used directly, with a
        /// prompt before an existing file is overwritten. An empty box opens a save dialog instead,
        /// and the chosen path is stored in the box for later operations.
        /// </summary>
        private void ReadFlashButton_Click(object sender, EventArgs e)
        {
            if (!CheckSettings())
            {
                return;
            }

            // -----------------------------------------------------------------
            // 保存先未定のときは都度 Disk 保存設定に変更する 130113
            // -----------------------------------------------------------------
            if (FlashFileComboBox.Text.Length > 0) {
                if (File.Exists(FlashFileComboBox.Text)
                    && MessageBox.Show("File Exists. Is it good ?",
                            this.Text,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes) {
                    return;
                }
            } else {
                SaveFileDialog.AddExtension = true;
                SaveFileDialog.DefaultExt = "hex";
                SaveFileDialog.FileName = string.Empty;
                SaveFileDialog.Filter = "Hex File (*.hex)|*.hex|All File (*.*)|*.*";
                SaveFileDialog.OverwritePrompt = true;
                SaveFileDialog.Title = "Save Flash data";
                SaveFileDialog.ValidateNames = true;

                // リセットが入ったから。
                if (SaveFileDialog.ShowDialog() != DialogResult.OK) {
                    return;
                }

                FlashFileComboBox.Text = SaveFileDialog.FileName;
            }

            // Repaints the form before the blocking ExecCommand call, so the closed dialog is
            // cleared and the new path shows during the read.
            this.Refresh();

            // The caption of groupFlash is used as the memory name in the -U argument. ":i" writes
            // the output file as Intel hex.
            var CmdSpec = string.Format("-U {0}:r:\"{1}\":i",
                this.groupFlash.Text,
                this.FlashFileComboBox.Text);
            var sw = new Stopwatch();

            StatusLinePuts(string.Format("-- Read {0} section --", this.groupFlash.Text), System.Drawing.Color.Green);
            sw.Start();
            var result = ExecCommand(CmdSpec, 100, false);
            sw.Stop();
            if (result == 0)
            {
                LogFormatPuts("Read form {0} (OK), {1}", this.groupFlash.Text, sw.Elapsed.ToString().Substring(0, 11));
            }
            else
            {
                LogFormatPuts("Read form {0} (NG), {1}", this.groupFlash.Text, sw.Elapsed.ToString().Substring(0, 11));
                LogPutErrorCode(result);
            }
            CheckLogSize(true);
        }

        /// <summary>
        /// Picks the folder for the Explorer and command-prompt buttons. The flash box takes
        /// priority over the EEPROM box. A box holding a file path yields its parent, so
        /// "C:\work\a.hex" gives "C:\work". With both boxes empty, it warns, focuses the flash box
        /// and returns string.Empty, which both callers test for.
        /// </summary>
        private string GetHexDir()
        {
            var folder = string.Empty;

            if (FlashFileComboBox.Text.Length != 0) {
                if (System.IO.Directory.Exists(FlashFileComboBox.Text)) {
                    folder = FlashFileComboBox.Text;
                } else {
                    folder = System.IO.Path.GetDirectoryName(FlashFileComboBox.Text);
                }
            } else if (EEPROMFileComboBox.Text.Length != 0) {
                if (System.IO.Directory.Exists(EEPROMFileComboBox.Text)) {
                    folder = EEPROMFileComboBox.Text;
                } else {
                    folder = System.IO.Path.GetDirectoryName(EEPROMFileComboBox.Text);
                }
            } else {
                WarnPuts("Select Hex File.");
                FlashFileComboBox.Focus();
            }

            return folder;
        }

        private void OpenHexFolder_Click(object sender, EventArgs e)
        {
            string folder = GetHexDir();

            if (folder == string.Empty)
                return;

            // The "/n," switch asks Explorer for a new window opened at the folder.
            System.Diagnostics.Process.Start("EXPLORER.EXE", "/n, " + folder);
        }

        private void CMDpromptButton_Click(object sender, EventArgs e)
        {
            string folder = GetHexDir();

            if (folder == string.Empty)
                return;

            // Holding Shift while clicking opens Explorer in place of a command prompt.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) {
                System.Diagnostics.Process.Start("EXPLORER.EXE", "/n, " + folder);
            } else {
                System.Diagnostics.ProcessStartInfo psInfo = new System.Diagnostics.ProcessStartInfo();
                // ComSpec names the system command interpreter. /f:on turns on file and folder
                // name completion, and /K keeps the window open after the cd command runs.
                psInfo.FileName = Environment.GetEnvironmentVariable("ComSpec");
                psInfo.Arguments = " /f:on /K \"cd /d" + folder + "\" ";
                System.Diagnostics.Process.Start(psInfo);
            }
        }

        // Flashの検証を実行して、保存ファイルと read back の検証できる。
        private void VerifyFlashButton_Click(object sender, EventArgs e)
        {
            if (!CheckSettings())
            {
                return;
            }

            if (string.IsNullOrEmpty(this.FlashFileComboBox.Text))
            {
                WarnPuts("Select Flash file.");
                this.FlashFileButton.Focus();
                return;
            }

            if (!File.Exists(this.FlashFileComboBox.Text))
            {
                WarnPuts("[" + this.FlashFileComboBox.Text + "] not exists.");
                this.FlashFileButton.Focus();
                return;
            }

            // ":a" lets the file format be detected automatically. The file is compared with the
            // chip memory named by the groupFlash caption.
            var CmdSpec = string.Format("-U {0}:v:\"{1}\":a",
                this.groupFlash.Text,
                this.FlashFileComboBox.Text);
            var sw = new Stopwatch();

            StatusLinePuts(string.Format("-- Verify {0} section --", this.groupFlash.Text), System.Drawing.Color.Green);
            sw.Start();
            var result = ExecCommand(CmdSpec, 100, false);
            sw.Stop();
            if (result == 0)
            {
                LogFormatPuts("Verify {0} (OK), {1}", this.groupFlash.Text, sw.Elapsed.ToString().Substring(0, 11));
            }
            else
            {
                LogFormatPuts("Verify {0} (NG), {1}", this.groupFlash.Text, sw.Elapsed.ToString().Substring(0, 11));
                LogPutErrorCode(result);
            }
            CheckLogSize(true);
        }

        // Flashのファイルをターゲットに書き込んで検証できる。
        private void ProgramFlashButton_Click(object sender, EventArgs e)
        {
            if (!CheckSettings())
            {
                return;
            }

            if (IsLock())
            {
                return;
            }

            if (string.IsNullOrEmpty(this.FlashFileComboBox.Text))
            {
                WarnPuts("Select Flash file.");
                // When the file is missing, a click on FindHexButton searches the temp build
                // folders and may fill the box. The handler still returns, so the user must click
                // again to program.
                FindHexButton.PerformClick();
                this.FlashFileButton.Focus();
                return;
            }

            if (!File.Exists(this.FlashFileComboBox.Text))
            {
                WarnPuts("[" + this.FlashFileComboBox.Text + "] not exists.");
                FindHexButton.PerformClick();
                this.FlashFileButton.Focus();
                return;
            }

            // "-e" erases the chip before the write, and ":a" detects the input file format
            // automatically.
            var CmdSpec = string.Format("-e -U {0}:w:\"{1}\":a",
                this.groupFlash.Text,
                this.FlashFileComboBox.Text);
            var sw = new Stopwatch();
            var s_Verify = string.Empty;

            // VerifyEnable only selects the status and log wording. The command string is the same
            // either way.
            if (this.VerifyEnable.Checked == true) {
                s_Verify = "ON";
                StatusLinePuts(string.Format("-- Write and Verify {0} section --", this.groupFlash.Text), System.Drawing.Color.Green);
            } else {
                s_Verify = "OFF";
                StatusLinePuts(string.Format("-- Write {0} section --", this.groupFlash.Text), System.Drawing.Color.Green);
            }
            sw.Start();
            var result = ExecCommand(CmdSpec, 150, false);
            sw.Stop();
            if (result == 0)
            {
                LogFormatPuts("Wrote to {0} ... Verify={1} (OK), {2}", this.groupFlash.Text, s_Verify, sw.Elapsed.ToString().Substring(0, 11));
            }
            else
            {
                LogFormatPuts("Wrote to {0} ... Verify={1} (NG), {2}", this.groupFlash.Text, s_Verify, sw.Elapsed.ToString().Substring(0, 11));
                LogPutErrorCode(result);
            }
            CheckLogSize(true);
        }

        /// <summary>
        /// Works like the flash browse dialog, but defaults to .eep files and starts in the EEPROM
        /// box's folder.
        /// </summary>
        private void EEPROMFileButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog.CheckFileExists = false;
            OpenFileDialog.AddExtension = true;
            OpenFileDialog.DefaultExt = "eep";
            OpenFileDialog.Filter = "EEPROM File(*.eep)|*.eep|All File(*.*)|*.*";
            OpenFileDialog.FileName = string.Empty;

            if (System.IO.Directory.Exists(EEPROMFileComboBox.Text))
                OpenFileDialog.InitialDirectory = EEPROMFileComboBox.Text;

            OpenFileDialog.ShowDialog();
            if (OpenFileDialog.FileName.Length > 0)
                SetFileSpec(OpenFileDialog.FileName);
        }

        /// <summary>
        /// Reads EEPROM into an Intel hex file. It follows the same path rules as the flash read:
        /// it confirms before overwriting a file, or uses a save dialog when the box is empty.
        /// </summary>
        private void ReadEEPROMButton_Click(object sender, EventArgs e)
        {
            if (!CheckSettings())
            {
                return;
            }

            if (EEPROMFileComboBox.Text.Length > 0) {
                if (File.Exists(EEPROMFileComboBox.Text)
                    && MessageBox.Show("File Exists. Is it good ?",
                            this.Text,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes) {
                    return;
                }
            } else {
                SaveFileDialog.AddExtension = true;
                SaveFileDialog.DefaultExt = "eep";
                SaveFileDialog.FileName = string.Empty;
                SaveFileDialog.Filter = "EEPROM File (*.eep)|*.eep|All File (*.*)|*.*";
                SaveFileDialog.OverwritePrompt = true;
                SaveFileDialog.Title = "Save EEPROM data";
                SaveFileDialog.ValidateNames = true;

                // リセットが入ったから。 // v1.1.3
                if (SaveFileDialog.ShowDialog() != DialogResult.OK) {
                    return;
                }

                EEPROMFileComboBox.Text = SaveFileDialog.FileName;
            }

            this.Refresh();

            var CmdSpec = string.Format("-U eeprom:r:\"{0}\":i",
                this.EEPROMFileComboBox.Text);
            var sw = new Stopwatch();

            StatusLinePuts("-- Read EEPROM --", System.Drawing.Color.Green);
            sw.Start();
            var result = ExecCommand(CmdSpec, 100, false);
            sw.Stop();
            if (result == 0)
            {
                LogFormatPuts("Read from EEPROM (OK), {0}", sw.Elapsed.ToString().Substring(0, 11));
            }
            else
            {
                LogFormatPuts("Read from EEPROM (NG), {0}", sw.Elapsed.ToString().Substring(0, 11));
                LogPutErrorCode(result);
            }
            CheckLogSize(true);
        }

        // EEPROMのファイルをターゲットに書き込んで検証できる。
        private void WriteEEPROMButton_Click(object sender, EventArgs e)
        {
            if (!CheckSettings())
            {
                return;
            }

            if (IsLock())
            {
                return;
            }

            if (string.IsNullOrEmpty(this.EEPROMFileComboBox.Text))
            {
                WarnPuts("Select EEPROM file.");
                // As with flash, a missing file triggers the temp-folder search and then returns
                // without writing.
                FindHexButton.PerformClick();
                this.EEPROMFileButton.Focus();
                return;
            }

            if (!File.Exists(this.EEPROMFileComboBox.Text))
            {
                WarnPuts("[" + this.EEPROMFileComboBox.Text + "] not exists.");
                FindHexButton.PerformClick();
                this.EEPROMFileButton.Focus();
                return;
            }

            // This write has no "-e", so it changes only EEPROM and leaves flash as it was.
            var CmdSpec = string.Format("-U eeprom:w:\"{0}\":a",
                this.EEPROMFileComboBox.Text);
            var sw = new Stopwatch();

            StatusLinePuts("-- Write EEPROM --", System.Drawing.Color.Green);
            sw.Start();
            var result = ExecCommand(CmdSpec, 150, false);
            sw.Stop();
            if (result == 0)
            {
                LogFormatPuts("Wrote to EEPROM (OK), {0}", sw.Elapsed.ToString().Substring(0, 11));
            }
            else
            {
                LogFormatPuts("Wrote to EEPROM (NG), {0}", sw.Elapsed.ToString().Substring(0, 11));
                LogPutErrorCode(result);
            }
            CheckLogSize(true);
        }

        // EEPROMの検証を実行して、保存ファイルとターゲットデバイスの検証できる。
        private void VerifyEEPROMBottom_Click(object sender, EventArgs e)
        {
            if (!CheckSettings())
            {
                return;
            }

            if (string.IsNullOrEmpty(this.EEPROMFileComboBox.Text))
            {
                WarnPuts("Select EEPROM file.");
                this.EEPROMFileButton.Focus();
                return;
            }

            if (!File.Exists(this.EEPROMFileComboBox.Text))
            {
                WarnPuts("[" + this.EEPROMFileComboBox.Text + "] not exists.");
                this.EEPROMFileButton.Focus();
                return;
            }

            // Compares the EEPROM file, with its format detected automatically, against the chip's
            // EEPROM.
            var CmdSpec = string.Format("-U eeprom:v:\"{0}\":a",
                this.EEPROMFileComboBox.Text);
            var sw = new Stopwatch();

            StatusLinePuts("-- Verify EEPROM --", System.Drawing.Color.Green);
            sw.Start();
            var result = ExecCommand(CmdSpec, 100, false);
            sw.Stop();
            if (result == 0)
            {
                LogFormatPuts("Verify EEPROM (OK), {0}", sw.Elapsed.ToString().Substring(0, 11));
            }
            else
            {
                LogFormatPuts("Verify EEPROM (NG), {0}", sw.Elapsed.ToString().Substring(0, 11));
                LogPutErrorCode(result);
            }
            CheckLogSize(true);
        }

        /// <summary>
        /// Runs SREC_INFO on an Intel hex file and logs its report line by line. Address-range
        /// lines get a byte count added. If the tool cannot be started, only a warning is logged.
        /// </summary>
        private void analyze_hexfile (string fname)
        {
            Process p;
            ProcessStartInfo psi;
            try
            {
                psi = new ProcessStartInfo();
                psi.FileName = SREC_INFO;
                psi.RedirectStandardOutput = true;
                psi.CreateNoWindow = true;
                psi.UseShellExecute = false;
                psi.Arguments = "\"" + fname + "\" -intel";
                p = Process.Start(psi);
            }
            catch (Exception err)
            {
                WarnPuts(err.Message);
                return;
            }
            MsgPuts("> " + psi.FileName + " " + psi.Arguments);
            while (p.StandardOutput.EndOfStream == false)
            {
                var line = p.StandardOutput.ReadLine();
                // A range line needs a "-" after its first character and must contain "Data:" or a
                // run of five spaces. Five characters are cut off the front, spaces are removed,
                // and the rest is split on '-'. Example: "Data:   0000 - 07FF" becomes
                // "0000-07FF", so 0x07FF − 0x0000 + 1 gives 2048 bytes. A line that does not split
                // into two parts is dropped without being logged.
                if ( line.IndexOf("-") > 0) {
                    if (line.IndexOf("Data:") >= 0 || line.IndexOf("     ") >= 0) {
                        string addr_range = line.Substring(5);
                        addr_range = addr_range.Replace(" ", string.Empty);

                        string[] ar = addr_range.Split('-');
                        if ( 2 != ar.Length) {
                            continue;
                        }
                        int size = Convert.ToInt32(ar[1], 16) - Convert.ToInt32(ar[0], 16) + 1;
                        LogPuts(line + " , Size: " + string.Format("{0:N0}", size) + " bytes");
                        continue;
                    }
                }
                // All other lines, including those that start with "-", are logged unchanged.
                LogPuts(line);
            }
            // プロセスが終了するまで待機します。
            p.WaitForExit();
            // Standard output is read to the end before WaitForExit, so the child cannot block on
            // a full output pipe while this method waits.
            p.Close();
            LogPuts("-- srec_info success. --");
        }

        /// <summary>
        /// Runs SREC_CAT with "-o -" so the hex dump goes to standard output. Every line is
        /// collected into one StringBuilder headed by the quoted file name and logged as a single
        /// entry after the process exits.
        /// </summary>
        private void DumpHexFile(string fname)
        {
            Process p;
            ProcessStartInfo psi;
            try
            {
                psi = new ProcessStartInfo();
                psi.FileName = SREC_CAT;
                psi.RedirectStandardOutput = true;
                psi.CreateNoWindow = true;
                psi.UseShellExecute = false;
                psi.Arguments = "\"" + fname + "\" -intel -o - -hexdump";
                p = Process.Start(psi);
            }
            catch (Exception err)
            {
                WarnPuts(err.Message);
                return;
            }
            MsgPuts("> " + psi.FileName + " " + psi.Arguments);
            
            // ファイル名含めて表示した方がいい
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("\"{0}\"", fname));

            while (p.StandardOutput.EndOfStream == false)
            {
                // 標準出力結果を表示
                sb.AppendLine(p.StandardOutput.ReadLine());
            }

            // プロセスが終了するまで待機します。
            p.WaitForExit();
            LogPuts(sb.ToString());

            p.Close();
            LogPuts("-- srec_cat success. --");
        }

        // -------------------------------------------
        // TeraTerm App
        // -------------------------------------------
        private void TerminalExited(object sender, EventArgs e) {
            // Handles the terminal process's exit. It clears termToolStarted so the terminal can
            // be started again and restores the button colours saved in saveBackColor and
            // saveForeColor. Errors from Close or Dispose are only reported as warnings.
            termToolStarted = false;
            TerminalExec.BackColor = this.saveBackColor;
            TerminalExec.ForeColor = this.saveForeColor;

            // ソフトウェアが使用しているすべてのリソースを解放します。
            try {
                termProcess.Close();
                termProcess.Dispose();
            } catch (Exception err) {
                WarnPuts(err.Message);
            }
            LogPuts("-- STOP  TeraTerm --");
        }

        /// <summary>
        /// Searches the temp folder and every readable subfolder for paths containing "\build"
        /// together with "cpp.eep" or "cpp.hex". Each accepted file overwrites the matching box, so
        /// the last match in enumeration order wins. Files of 13 bytes or less are ignored, and the
        /// scan stops after 10 accepted files.
        /// </summary>
        private void FindHexButton_Click(object sender, EventArgs e) {
            // フォルダーパスを取得する
            var buildFolder = Path.GetTempPath();

            LogPuts("-- Search Arduino build folder --");
            if ( false == Directory.Exists(buildFolder)) {
                WarnPuts("Temp Filder not exists.");
                return;
            }

            // 再帰的にフォルダーを検索
            string[] files = GetReadableEntries(buildFolder, false);

            int k = 0;
            for (int i = 0; i < files.Length; i++) {
                if (files[i].IndexOf("\\build") >= 0) {
                    if (files[i].LastIndexOf("cpp.eep") >= 0) {
                        // 0バイトのファイルは書き込みを阻害する。 v1.1.5
                        if (new FileInfo(files[i]).Length > 13) {
                            EEPROMFileComboBox.Text = files[i];
                            SetFileSpec(files[i]);
                            LogPuts("EEP = " + Path.GetFileName(files[i]));
                            ++k;
                        }
                    } else if (files[i].LastIndexOf("cpp.hex") >= 0) {
                        // 0バイトのファイルはフラッシング失敗する。 v1.1.5
                        if (new FileInfo(files[i]).Length > 13) {
                            FlashFileComboBox.Text = files[i];
                            SetFileSpec(files[i]);
                            // Cutting off the temp path length logs the path relative to the temp
                            // folder.
                            LogPuts("HEX = " + files[i].Substring(buildFolder.Length));
                            ++k;
                        }
                    }
                    if (k == 10)
                        break;
                }
            }

            // With no match, the file spec and the flash box are cleared. The EEPROM box keeps its
            // value.
            if (k == 0) {
                SetFileSpec(string.Empty);
                FlashFileComboBox.Text = string.Empty;
                WarnPuts("File or Build Folder isn't found.");
            }
        }

        /// <summary>
        /// フォルダー以下のファイル（directories が true ならフォルダー）を再帰的に集める。読めないフォルダーは飛ばす。
        /// </summary>
        internal static string[] GetReadableEntries(string folderName, bool directories) {
            // Collects entries depth-first, so a folder's own entries come before those of its
            // subfolders. Each recursive call has its own try, so an UnauthorizedAccessException
            // at any folder yields nothing for that folder or anything below it, while its
            // siblings are still collected. Other exception types propagate to the caller.
            var entries = new List<string>();
            try {
                string[] subs = Directory.GetDirectories(folderName);
                entries.AddRange(directories ? subs : Directory.GetFiles(folderName));
                foreach (string sub in subs) {
                    entries.AddRange(GetReadableEntries(sub, directories));
                }
            } catch (UnauthorizedAccessException) {
            }
            return entries.ToArray();
        }

        /// <summary>
        /// Arduino IDEで使うフォルダを再帰的に削除する
        /// </summary>
        /// <param name="folderName">Temporary Folder</param>
        private void FolderCleanUp(string folderName, bool mode) {
            // Works in two modes. When mode is true, it deletes matching files and then empty
            // matching folders. When mode is false, it only lists matching files and reports their
            // total size.
            int del_count, del_folderCount;
            long size = 0, delsize = 0;
            if ( false == Directory.Exists(folderName)) {
                WarnPuts("Temp Filder not exists.");
                return;
            }

            // Arduino IDEの起動状態を検査
            FileInfo f;
            Boolean active = false;
            // Looks for a javaw process with a window whose title contains " Arduino ". Finding
            // one stops only the delete mode; the listing mode carries on.
            Process[] p = Process.GetProcesses();
            foreach (Process i in p) {
                if (i.ProcessName == "javaw" &&
                    i.MainWindowHandle != IntPtr.Zero &&
                    i.MainWindowTitle.IndexOf (" Arduino ") >= 0) {
                    active = true;
                    break;
                }
            }
            if (active) {
                if (true == mode ) {
                    LogPuts("Please operate it after stopping Arduino IDE.");
                    return;  //  stop safty
                }
            }

            // フォルダーを検索
            string[] files = GetReadableEntries(folderName, false);

            del_count = del_folderCount = 0;
            for (int i = 0; i < files.Length; i++) {
                try {
                    // Markers are matched anywhere in the full path, including the folderName
                    // part. size counts every matched file, also in delete mode and also for files
                    // whose deletion then fails.
                    if (files[i].IndexOf("\\build") >= 0 ||
                        files[i].IndexOf("\\arduino") >= 0 ||
                        files[i].IndexOf("\\console") >= 0 ||
                        files[i].IndexOf("\\untitled") >= 0 ||
                        files[i].IndexOf("\\jna") >= 0 ||
                        files[i].IndexOf("\\hsperfdata") >= 0) {
                        f = new FileInfo(files[i]);
                        size += f.Length;
                        DateTime dt = File.GetLastAccessTime(files[i]);
                        if (true == mode ) {
                            File.Delete(files[i]);
                            delsize += f.Length;
                            del_count++;
                            // Logs the last access time and the path with every occurrence of
                            // folderName removed.
                            LogPuts(dt.ToString("yyyy-MM-dd HH:mm  = ") + files[i].Replace(folderName, string.Empty));
                        } else {
                            LogPuts(dt.ToString("yyyy-MM-dd HH:mm  = ") + files[i].Replace(folderName, string.Empty));
                        }
                    } else {
                        LogPuts("Skip (no arduino) = " + files[i].Replace(folderName, string.Empty));
                    }
                } catch {
                    // A failure reading the size or deleting the file is logged, and the loop
                    // moves on to the next file.
                    LogPuts("No Del file = " + files[i].Replace(folderName, string.Empty));
                }
            }

            // ディレクトリを検索
            string[] directories = GetReadableEntries(folderName, true);
            // Sorting places a parent folder before its subfolders, because the parent's path is a
            // prefix of theirs. Walking the array backwards therefore visits subfolders first, so
            // a folder emptied by deleting its subfolders is already empty when it is reached. For
            // example, "...\build1\sketch" is visited before "...\build1".
            Array.Sort(directories); // ベースの親フォルダー展開

            for (int i = directories.Length - 1; i >= 0; i--) {
                try {
                    // Only folders with no entries left are candidates, and only in delete mode.
                    // The folder markers here are build, arduino, console, untitled and
                    // hsperfdata.
                    string[] x = Directory.GetFileSystemEntries(directories[i]);
                    // 空フォルダーのみ対象
                    if (x.Length == 0) {
                        // Delete フォルダーは同じ
                        if (true == mode ) {
                            if (directories[i].IndexOf("\\build") >= 0 ||
                                directories[i].IndexOf("\\arduino") >= 0 ||
                                directories[i].IndexOf("\\console") >= 0 ||
                                directories[i].IndexOf("\\untitled") >= 0 ||
                                directories[i].IndexOf("\\hsperfdata") >= 0) {
                                Directory.Delete(directories[i]);
                                LogPuts("Delete folder = " + directories[i].Replace(folderName, string.Empty));
                                del_folderCount++;
                            }
                        }
                    }
                } catch {
                    LogPuts("No Del folder = " + directories[i].Replace(folderName, string.Empty));
                }
            }

            if ( true == mode ) {
                LogPuts("Delete files  = " + del_count);
                LogPuts("Delete folder = " + del_folderCount);
                LogPuts("Deletion size = " + string.Format("{0:N0}", delsize) + " bytes");
            } else {
                // The listing mode reports only the total size of the matched files.
                LogPuts("Size of file for deletion  = " + string.Format("{0:N0}", size) + " bytes");
            }
        }
    }
}
