/*
 * Runs the tool actions of the main window: listing USB devices, reading the chip calibration,
 * loading fuse settings from clipboard text, printing them back in a compact form, turning text
 * into octal escapes, and building and running a batch job of avrdude commands. The actions share
 * the form's controls as their state. These include the device list, the fuse and lock boxes, the
 * flash and EEPROM file boxes and the progress bar. Output from child processes is streamed into
 * the log through LogPuts, MsgPuts and WarnPuts. menu1_Click maps a numbered menu label to each
 * action and re-enables and refreshes the form afterwards. Several actions call CheckSettings
 * first and return early when it fails.
 */
using System;
using System.Text; // Encoding
using System.IO; // Stream
using System.Diagnostics; // ProcessStartInfo, Stopwatch

using System.Threading; // Thread
using System.Media;
using System.Collections; // ArrayList
using System.Text.RegularExpressions; // RegularExpressions
using System.Drawing; // Color
using System.Windows.Forms; // MessageBox
using System.Management; // OS Version
using Avrdude.Branch;

using Microsoft.VisualBasic;


namespace Avrdude
{
    /// <summary>
    /// Summary description for MainForm: AVR Flash Utility.
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs the USB tool with the "list" argument, collects its standard output and logs each
        /// distinct line once, in sorted order.
        /// </summary>
        private void ListUsbDevice()
        {
            Process p;
            ProcessStartInfo psInfo;
            // Holds every output line so the lines can be sorted before logging. Sorting puts
            // duplicate lines next to each other.
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            // Starts empty, so after sorting any empty lines, which come first, compare equal to
            // it and are never logged.
            string prevLine = string.Empty;

            try
            {
                // Start process
                psInfo = new ProcessStartInfo();
                psInfo.FileName = USBTOOL;
                psInfo.RedirectStandardOutput = true;
                psInfo.CreateNoWindow = true;
                psInfo.UseShellExecute = false;
                psInfo.Arguments = "list";
                p = Process.Start(psInfo);
            }
            catch (Exception ex)
            {
                // A start failure, such as a missing tool path, is only reported. Nothing else
                // runs because no process exists.
                WarnPuts(ex.Message);
                return;
            }

            MsgPuts("> " + psInfo.FileName + " " + psInfo.Arguments);
            // Reads line by line until end of stream. Only standard output is redirected, so
            // anything the tool writes to standard error is not captured here.
            while (!p.StandardOutput.EndOfStream)
            {
                list.Add(p.StandardOutput.ReadLine());
            }
            // Waits for the tool to exit only after its output has been drained, so the tool
            // cannot block on a full output pipe.
            p.WaitForExit();
            p.Close();
            list.Sort();
            foreach (string s in list)
            {
                // Compares each line only with the line just before it. This is enough because the
                // sort made duplicates adjacent: "A, B, A" sorts to "A, A, B" and logs "A" and
                // "B".
                if (prevLine != s) LogPuts(s);
                prevLine = s;
            }
            list.Clear();
        }

        /// <summary>
        /// Obtain a calibration value of MCU
        /// </summary>
        private void DumpCalibration()
        {
            Process p;
            // Uses avrdude's -U memory:operation:file:format syntax. It reads ("r") the
            // calibration memory to "-", which is standard output, in hex format ("h"), so the
            // value arrives on the redirected stream.
            string mycmd = " -U calibration:r:-:h";

            if (CheckSettings() == false) return;

            // PerformClick raises the detect button's Click handler synchronously, so the device
            // combo box is up to date before the selection check below.
            AutoDetectButton.PerformClick();
            // Index 0 is treated as "no device chosen". A detection that selects nothing stops
            // here, before avrdude is started.
            if (DeviceComboBox.SelectedIndex == 0)
            {
                LogPuts("A device name isn't designated.");
                return;
            }

            // GetOptions supplies the programmer, port and part switches. The calibration read is
            // appended after them, so the logged command matches what is run.
            string options = GetOptions() + mycmd;
            string linestr;

            try
            {
                // Start process
                ProcessStartInfo psInfo = new ProcessStartInfo();
                psInfo.FileName = AvrdudeComboBox.Text;
                psInfo.RedirectStandardOutput = true;
                psInfo.CreateNoWindow = true;
                psInfo.UseShellExecute = false;
                psInfo.Arguments = options;
                p = Process.Start(psInfo);
            }
            catch (Exception ex)
            {
                WarnPuts(ex.Message);
                // A null p marks the failure for the check below, which logs the avrdude path that
                // could not be started.
                p = null;
            }

            if (p == null)
            {
                WarnPuts(AvrdudeComboBox.Text + " ... error.");
                return;
            }
            MsgPuts("> " + Path.GetFileName(AvrdudeComboBox.Text) + options);

            // Each line of avrdude's standard output is logged as it arrives. The calibration byte
            // or bytes appear among these lines.
            while (!p.StandardOutput.EndOfStream)
            {
                linestr = p.StandardOutput.ReadLine();
                LogPuts(linestr);
            }
            p.WaitForExit();
            LogPuts("-- Calibration data --");
            p.Close();
        }

        /// <summary>
        /// Set from Clipboard data for Programmer.
        /// </summary>
        /// <returns>bool</returns>
        private bool SetFuseFromClipboard()
        {
            // Fills the device, fuse, lock and file fields from clipboard text in one of two
            // layouts: a fuse-calculator URL with key=value pairs, or a "-qPart -fl0x.. -fh0x..
            // -fx0x.. ; ..." option string. Returns true only when a device could be selected, or
            // when the URL layout parsed without an exception.
            if (CheckSettings() == false) return false;

            LogPuts("");
            LogPuts("-- Set FUSE and FileName from ClipBoard --");
            IDataObject cIData = Clipboard.GetDataObject();
            bool rc = false;
            // http://www.engbedded.com/fusecalc/ ==> "-qATmega328P -fl0xFF -fh0x98 -fx0x07 ; ;; ATmega328P (m328p)"
            // http://www.engbedded.com/fusecalc/ ==> -qATmega328P -fl0xFF -fh0x98 -fx0x07 ; ;; ATmega328P (m328p)
            if (cIData == null || cIData.GetDataPresent(DataFormats.Text) == false)
            {
                LogPuts("ClipBoard is Empty.");
                return false;
            }
            string buf;
            string[] word;
            // Separators used when splitting the option-string layout into tokens. Because ':' and
            // ',' are among them, a token never contains those characters.
            char[] trim_c = { '?', ' ', ',', '.', ':', '\t' };

            buf = (string)cIData.GetData(DataFormats.Text);
            // Rejects clipboard text over 250 characters before any parsing. This keeps an
            // unrelated large copy from being treated as settings.
            if (buf.Length > 250)
            {
                WarnPuts("ClipBoard is too large.");
                return false;
            }
            // Only the first line is kept. For "-qX -fl0xFF\nmore" the working text becomes "-qX
            // -fl0xFF". A text that starts with a newline (pos 0) is kept whole.
            int pos = buf.IndexOf("\n");
            if (pos > 0)
            {
                buf = buf.Substring(0, pos);
            }

            // URL layout: the text must start exactly with the fuse-calculator prefix. The fields
            // are cleared first, so any key missing from the URL leaves its field empty.
            if (buf.IndexOf("http://fuse-calcs.example/fusecalc/") == 0)
            {
                // if data is similar to the following.
                // avr_fuse.php?chip=mega128&LOW=FF&HIGH=D3&EXTENDED=FE&FUSE3=80&FUSE4=01&LOCKBIT=coOL
                if (buf.Length > 0)
                {
                    fuse0Box.Text = fuse1Box.Text = string.Empty;
                    fuse2Box.Text = LockBitTextBox.Text = string.Empty;
                    EFuseRaw.Text = "--";
                }
                string[] akvalue = new string[6];
                string findWord = string.Empty;
                for (int cnt = 0; cnt <= 5; cnt++)
                {
                    akvalue[cnt] = string.Empty;
                }
                // Turns "&" into ", " so that each value is followed by a comma. The chip search
                // uses that comma as its end marker.
                buf = buf.Replace("&", ", ");
                try
                {
                    // Each key is searched anywhere in the text. A later key in the code
                    // overwrites a field an earlier key set, so FUSE0= and then BYTE0= win over
                    // LOW= for the low fuse box.
                    pos = buf.IndexOf("chip=");
                    if (pos >= 0)
                    {
                        // epos is measured from the '=' sign. For "chip=mega128, LOW=FF",
                        // Substring(pos + 4) is "=mega128, LOW=FF", so epos is 8 and the name is
                        // taken from pos + 5 with length 7: "mega128". If no comma follows, epos
                        // is -1 and the chip is skipped.
                        int epos = buf.Substring(pos + 4).IndexOf(",");
                        if (epos > 1)
                        {
                            findWord = buf.Substring(pos + 5, epos - 1);
                            for (int wcnt = 0; wcnt < DeviceComboBox.Items.Count; wcnt++)
                            {
                                // Picks the first device entry whose text contains the chip name,
                                // ignoring case. An empty name matches nothing.
                                if (findWord.Length > 0 &&
                                    DeviceComboBox.Items[wcnt].ToString().ToLower().IndexOf(findWord.ToLower()) >= 0
                                   )
                                {
                                    DeviceComboBox.SelectedIndex = wcnt;
                                    rc = true;
                                    break;
                                }
                            }
                        }
                    }
                    pos = buf.IndexOf("LOW=");
                    if (pos >= 0)
                    {
                        // Every value is exactly the two characters after '='. If fewer than two
                        // remain, Substring throws and the catch below reports the whole preset as
                        // malformed.
                        fuse0Box.Text = buf.Substring(pos + 4, 2);
                    }
                    pos = buf.IndexOf("HIGH=");
                    if (pos >= 0)
                    {
                        fuse1Box.Text = buf.Substring(pos + 5, 2);
                    }
                    pos = buf.IndexOf("EXTENDED=");
                    if (pos >= 0)
                    {
                        fuse2Box.Text = buf.Substring(pos + 9, 2);
                        EFuseRaw.Text = "--";
                    }
                    pos = buf.IndexOf("FUSE0=");
                    if (pos >= 0)
                    {
                        akvalue[0] = fuse0Box.Text = buf.Substring(pos + 6, 2);
                    }
                    pos = buf.IndexOf("FUSE1=");
                    if (pos >= 0)
                    {
                        akvalue[1] = fuse1Box.Text = buf.Substring(pos + 6, 2);
                    }
                    pos = buf.IndexOf("FUSE2=");
                    if (pos >= 0)
                    {
                        akvalue[2] = fuse2Box.Text = buf.Substring(pos + 6, 2);
                        EFuseRaw.Text = "--";
                    }
                    pos = buf.IndexOf("FUSE3=");
                    if (pos >= 0)
                    {
                        akvalue[4] = fuse4Box.Text = buf.Substring(pos + 6, 2);
                    }
                    pos = buf.IndexOf("FUSE4=");
                    if (pos >= 0)
                    {
                        akvalue[5] = fuse5Box.Text = buf.Substring(pos + 6, 2);
                    }
                    pos = buf.IndexOf("FUSE5=");
                    if (pos >= 0)
                    {
                        akvalue[5] = fuse5Box.Text = buf.Substring(pos + 6, 2);
                    }
                    pos = buf.IndexOf("BYTE0=");
                    if (pos >= 0)
                    {
                        fuse0Box.Text = buf.Substring(pos + 6, 2);
                    }
                    pos = buf.IndexOf("LOCKBIT=");
                    if (pos >= 0)
                    {
                        LockBitTextBox.Text = buf.Substring(pos + 8, 2);
                    }
                    // Success here means only that no exception occurred. It is set whether or not
                    // the chip name matched a device.
                    rc = true;
                }
                catch
                {
                    WarnPuts("-- The format of a preset value is illegal. --");
                    WarnPuts(buf.Substring(Math.Min(48, buf.Length)));
                    rc = false;
                }
                SystemSounds.Asterisk.Play();
                // The equivalent avrdude command line is echoed to the log only when a FUSE0 value
                // was read.
                if (akvalue[0].Length > 0)
                {
                    string cmdbuf = "avrdude -c " + currentProgrammer;
                    for (int cc = 0; cc <= 5; cc++)
                    {
                        // Only values that are exactly two characters long are emitted, and index
                        // 3 is never emitted. For FUSE0=FF and FUSE1=D3 the log shows "avrdude -c
                        // <programmer> -U fuse0:w:0xff:m -U fuse1:w:0xd3:m".
                        if (cc != 3 && akvalue[cc].Length == 2)
                        {
                            cmdbuf += string.Format(" -U fuse{0}:w:0x{1}:m", cc, akvalue[cc].ToLower());
                        }
                    }
                    LogPuts("> " + cmdbuf);
                }
                StatusLine.Text = buf.Substring(Math.Min(48, buf.Length));
                return rc;
            }

            // Option-string layout: text after the first ';' is logged and then checked as a file
            // path. Failing to find a file does not stop the fuse parsing that follows.
            pos = buf.IndexOf(";");
            if (pos > 0)
            {
                LogPuts(buf.Substring(pos));
            }
            LogPuts(buf);

            if (pos > 0)
            {
                rc = false;
                try
                {
                    // Skips five characters from the ';', which is the length of "; ;; ", and
                    // removes quotes. For '-qX ; ;; "C:\a.hex"' this leaves C:\a.hex. If the tail
                    // is a device description instead, the file does not exist and only a log
                    // message results.
                    string hname = buf.Substring(pos + 5);
                    hname = hname.Replace("\"", string.Empty);
                    if (System.IO.File.Exists(hname))
                    {
                        SetFileSpec(hname);
                        LogPuts("Set FileName");
                        LogPuts("==> \"" + hname + "\"");
                        rc = true;
                    }
                    else
                    {
                        LogPuts(hname + " Not Exists.");
                    }
                }
                catch (Exception ex)
                {
                    WarnPuts(ex.Message);
                    rc = false;
                }
                finally
                {
                    if (!rc)
                    {
                        LogPuts("Illegal format [" + buf + "]");
                    }
                }
            }

            // Cut out from framgment.
            word = buf.Split(trim_c, System.StringSplitOptions.RemoveEmptyEntries);
            // After splitting on the separators, the first token must be "-q" followed by the part
            // name. For "-qATmega328P -fl0xFF ; ;; ..." the tokens are "-qATmega328P", "-fl0xFF",
            // ";", ";;" and so on.
            if (word.Length <= 0 || word[0].StartsWith("-q") == false)
            {
                LogPuts("[" + buf + "]");
                WarnPuts("Invalid FUSE Format (-qPart ...).");
                return false;
            }
            // Counts the fuse and lock fields whose text actually changed. It is used only in the
            // summary line and does not affect the return value.
            int changeCount = 0;
            int val;
            string part = word[0].Substring(2);
            LogPuts("MCU  = " + part);
            for (int i = 1; i < word.Length; i++)
            {
                // Prefixes are compared after lowering case, so both "-fL0xFF" and "-fl0xff" are
                // accepted. The value is stored in upper case.
                if (word[i].ToLower().StartsWith("-fl0x"))
                {
                    rc = false;
                    try
                    {
                        // Convert.ToInt16 with base 16 throws on non-hex text such as "-fl0xZZ".
                        // The catch then logs the exception and the token as an illegal format.
                        val = Convert.ToInt16(word[i].Substring(5), 16);
                        // Exactly two hex digits are required. "-fl0xF" parses but is rejected, so
                        // the box keeps its value. Two digits can be at most 0xFF, which always
                        // passes the < 256 test.
                        if (word[i].Substring(5).Length == 2 && val < 256)
                        {
                            // An unchanged value is logged without the "(old) ->" part and is not
                            // counted.
                            if (fuse0Box.Text == word[i].Substring(5).ToUpper())
                            {
                                LogPuts("Low  = " + word[i].Substring(3));
                            }
                            else
                            {
                                LogPuts("Low  = (" + fuse0Box.Text + ") -> " + word[i].Substring(3));
                                fuse0Box.Text = word[i].Substring(5).ToUpper();
                                changeCount++;
                            }
                            rc = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        WarnPuts(ex.Message);
                        rc = false;
                    }
                    if (!rc) LogPuts("Illegal format [" + word[i] + "]");
                }
                else if (word[i].ToLower().StartsWith("-fh0x"))
                {
                    rc = false;
                    try
                    {
                        val = Convert.ToInt16(word[i].Substring(5), 16);
                        if (word[i].Substring(5).Length == 2 && val < 256)
                        {
                            if (fuse1Box.Text == word[i].Substring(5).ToUpper())
                            {
                                LogPuts("High = " + word[i].Substring(3));
                            }
                            else
                            {
                                LogPuts("High = (" + fuse1Box.Text + ") -> " + word[i].Substring(3));
                                fuse1Box.Text = word[i].Substring(5).ToUpper();
                                changeCount++;
                            }
                            rc = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        WarnPuts(ex.Message);
                        rc = false;
                    }
                    if (!rc) LogPuts("Illegal format [" + word[i] + "]");
                }
                else if (word[i].ToLower().StartsWith("-fx0x"))
                {
                    rc = false;
                    try
                    {
                        val = Convert.ToInt16(word[i].Substring(5), 16);
                        if (word[i].Substring(5).Length == 2 && val < 256)
                        {
                            if (fuse2Box.Text == word[i].Substring(5).ToUpper())
                            {
                                LogPuts("Ext  = " + word[i].Substring(3));
                            }
                            else
                            {
                                LogPuts("Ext  = (" + fuse2Box.Text + ") -> " + word[i].Substring(3));
                                fuse2Box.Text = word[i].Substring(5).ToUpper();
                                changeCount++;
                            }
                            rc = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        WarnPuts(ex.Message);
                        rc = false;
                    }
                    if (!rc) LogPuts("Illegal format [" + word[i] + "]");
                }
                else if (word[i].ToLower().StartsWith("-l0x"))
                {
                    // The lock token has no 'f', so its digits start at index 4. The logged "0x.."
                    // starts at index 2.
                    rc = false;
                    try
                    {
                        val = Convert.ToInt16(word[i].Substring(4), 16);
                        if (word[i].Substring(4).Length == 2 && val < 256)
                        {
                            if (LockBitTextBox.Text == word[i].Substring(4).ToUpper())
                            {
                                LogPuts("Lock = " + word[i].Substring(2));
                            }
                            else
                            {
                                LogPuts("Lock = (" + LockBitTextBox.Text + ") -> " + word[i].Substring(2));
                                LockBitTextBox.Text = word[i].Substring(4).ToUpper();
                                changeCount++;
                            }
                            rc = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        WarnPuts(ex.Message);
                        rc = false;
                    }
                    if (!rc) LogPuts("Illegal format [" + word[i] + "]");
                }
                else if (word[i].StartsWith(";"))
                {
                    // The first token starting with ';' ends the scan, so nothing after it is read
                    // as a fuse or lock value.
                    break;
                }
            }
            // The return value is reset here and depends only on the device match. Fuse parsing
            // results do not affect it.
            rc = false;
            // The first device entry containing the part name wins, ignoring case. "m328p" matches
            // an entry such as "ATmega328P (m328p)".
            for (int wcnt = 0; wcnt < DeviceComboBox.Items.Count; wcnt++)
            {
                if (part.Length > 0 &&
                    DeviceComboBox.Items[wcnt].ToString().ToLower().IndexOf(part.ToLower()) >= 0)
                {
                    DeviceComboBox.SelectedIndex = wcnt;
                    rc = true;
                    break;
                }
            }
            if (!rc)
            {
                LogFormatPuts("-- {0} MCU not found. --", part);
            }
            LogPuts("-- FUSE data " + changeCount.ToString() + " Changed from Clipboard. --");
            return rc;
        }

        /// <summary>
        /// FUSE, LOCKBIT and Notfound AVRdude command string's output in character.
        /// avrdude -c usbasp -p att44 -U lfuse:w:0xe2:m -U hfuse:w:0xdf:m -U efuse:w:0xff:m -U lock:w:0xff:m
        /// </summary>
        private void ListFuseData()
        {
            // Prints the current fuse and lock values as an option string of the form the
            // clipboard loader reads. It uses the short part name found in parentheses in the
            // device text.
            if (CheckSettings() == false) return;

            LogPuts("-- Show FUSE infomation --");
            bool rc = true;
            try
            {
                // check for (m328p) device indicate ok.
                Regex regex;
                Match match;

                // Captures the word characters inside the first pair of parentheses: "ATmega328P
                // (m328p)" gives "m328p". Device text without parentheses leads to the part name
                // error below.
                regex = new Regex(@"\((\w+)\)");
                match = regex.Match(DeviceComboBox.Text);
                if (match.Success)
                {
                    // Each field is appended only when non-empty. FF, 98 and 07 with lock 3F give
                    // "-qm328p -fL0xFF -fH0x98 -fX0x07 ; -l0x3F ;; ATmega328P (m328p)".
                    string msg = "-q" + match.Groups[1].Value;
                    if (fuse0Box.Text.Length > 0) msg += " -fL0x" + fuse0Box.Text;
                    if (fuse1Box.Text.Length > 0) msg += " -fH0x" + fuse1Box.Text;
                    if (fuse2Box.Text.Length > 0) msg += " -fX0x" + fuse2Box.Text;
                    if (LockBitTextBox.Text.Length > 0) msg += " ; -l0x" + LockBitTextBox.Text;
                    if (DeviceComboBox.Text.Length > 0) msg += " ;; " + DeviceComboBox.Text;
                    LogPuts("==> " + msg); // generate avrdude comand options string.
                }
                else
                {
                    rc = false;
                }
            }
            catch
            {
                rc = false;
            }
            if (!rc)
            {
                WarnPuts("-- AVR part name error --");
            }
        }

        /// <summary>
        /// Convert to octal character string from character code.
        /// <para>Example: change of octal character string from selected character string.</para>
        /// </summary>
        private void ToOctalString()
        {
            // Turns text into a C-style quoted string that uses octal escapes for non-ASCII bytes
            // of its Shift_JIS encoding, followed by a comment holding the original text. The
            // result is placed on the clipboard.
            string linestr = string.Empty;
            IDataObject cIData = Clipboard.GetDataObject();

            // Selected log text takes priority over the clipboard. The clipboard is read only when
            // nothing is selected.
            if (LogTextBox.SelectedText.Length > 0)
            {
                linestr = LogTextBox.SelectedText;
            }
            else if (cIData != null && cIData.GetDataPresent(DataFormats.Text))
            {
                linestr = (string)cIData.GetData(DataFormats.Text);
            }
            if (linestr.Length == 0)
            {
                LogPuts("Text data is Empty.");
                return;
            }
            // Line breaks become the four literal characters \r\n before encoding. So only a lone
            // LF that is not part of a CR LF pair reaches the byte loop as byte 10.
            linestr = linestr.Replace(Environment.NewLine, "\\r\\n");

            // Text that already contains the "); // " marker written below is treated as converted
            // output, so running the action twice does not wrap it again.
            if (linestr.IndexOf(@"); // ") < 0)
            {
                Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");
                byte[] b;
                b = enc.GetBytes(linestr);
                byte val;
                StringBuilder octal = new StringBuilder();

                for (int cc = 0; cc < b.Length; cc++)
                {
                    val = b[cc];
                    // Printable ASCII 0x20 to 0x7F is copied as is. Every other byte, such as a
                    // Shift_JIS lead byte 0x82, becomes a backslash and octal digits: "\202".
                    if (val >= 0x20 && val < 0x80)
                    {
                        octal.Append((char)val);
                    }
                    else if (val == 9) // \t
                    {
                        octal.Append(@"\t");
                    }
                    else if (val == 13) // \r
                    {
                        octal.Append(@"\r");
                    }
                    else if (val == 10) // \n
                    {
                        // Conversion stops after the first line feed, so any text after it is not
                        // in the octal string.
                        octal.Append(@"\n");
                        break;
                    }
                    else
                    {
                        octal.Append(@"\");
                        octal.Append(Convert.ToString(val, 8));
                    }
                }

                try
                {
                    // The output has the form "octal"); // "original", which is the marker the
                    // check above looks for.
                    string buf = string.Format("\"{0}\"); // \"{1}\"", octal.ToString(), linestr);
                    Clipboard.SetDataObject(buf);
                    LogPuts("\n");
                    LogPuts("-- UTF-8 to Shift_JIS --");
                    LogPuts(buf);
                }
                catch (Exception ex)
                {
                    LogFormatPuts("ToOctalString() :: {0}", ex.Message);
                    LogPuts("A change is unnecessary.");
                }
            }
            else
            {
                LogPuts("A change is unnecessary.");
            }
        }

        /// <summary>
        /// FUSE, LOCKBIT and HEX file's BAT-JOB.
        /// </summary>
        private void BatJobExec(Boolean fout)
        {
            string options;
            StringBuilder batfile = new StringBuilder(1024);

            if (CheckSettings() == false) return;
            // "(auto)" in the device text means the part has not been resolved, so no batch file
            // can name a part.
            if (DeviceComboBox.Text.IndexOf("(auto)") > 0)
            {
                WarnPuts("Please Click! [Device Read]");
                return;
            }
            string mcupart = string.Empty;
            string av = string.Empty;
            // The avrdude path is quoted only if it contains a space, so that cmd.exe reads it as
            // one word.
            if (AvrdudeComboBox.Text.IndexOf(" ") < 0)
            {
                av = AvrdudeComboBox.Text;
            }
            else
            {
                av = "\"" + AvrdudeComboBox.Text + "\"";
            }

            // if Shift-Key down then original avrdude.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                // Holding Shift switches to the alternate avrdude executable, but only if that
                // file exists. Otherwise a note is logged and the normal path is kept.
                string avrdude_orig = GetAvrdudeOrig();
                if (File.Exists(avrdude_orig))
                {
                    av = avrdude_orig;
                    LogFormatPuts("Use {0}", AVRDUDE_ORIG);
                }
                else
                {
                    LogFormatPuts("{0} isn't found. (3)", AVRDUDE_ORIG);
                }
            }

            Regex regex;

            // The part switch comes from the parenthesized short name of the selected item. An
            // "auto" entry is resolved through MCU_auto.
            regex = new Regex(@"\((\w+)\)");
            if (DeviceComboBox.SelectedItem != null)
            {
                Match match = regex.Match(DeviceComboBox.SelectedItem.ToString());
                if (match.Success)
                {
                    mcupart = match.Groups[1].Value;
                    if (mcupart == "auto") mcupart = MCU_auto();
                }
            }

            // The progress maximum is an estimate of how many '#' characters avrdude will print.
            // It starts at 150 and grows by 100 for each fuse, flash or EEPROM step and by 150 for
            // lock. hfuse, lfuse, efuse and flash give 150 + 400 = 550.
            ProgressBar.Maximum = 150;
            string myavr = av + " -c " + currentProgrammer + " -p " + mcupart + " " + CommandLineOptionTextBox.Text;
            LogPuts("-- Generate BAT File --");
            batfile.AppendLine("@echo off");
            batfile.AppendLine("REM AVR Write BAT File");
            // The first command always chip-erases (-e) and disables safe mode (-u), even when no
            // fuse box is filled.
            options = "-e -u "; // chip Erase and unlock bits.
            if (fuse1Box.Text.Length > 0 || fuse0Box.Text.Length > 0 || fuse2Box.Text.Length > 0)
            { // hfuse, lfuse, efuse
                // lfuse is written together with hfuse only inside this branch. When only the low
                // box is filled, the branch below chooses the memory name.
                if (fuse1Box.Text.Length > 0)
                {
                    options += "-U hfuse:w:0x" + fuse1Box.Text + ":m";
                    ProgressBar.Maximum += 100;
                    if (fuse0Box.Text.Length > 0)
                    {
                        options += " -U lfuse:w:0x" + fuse0Box.Text + ":m";
                        ProgressBar.Maximum += 100;
                    }
                }
                else if (fuse0Box.Text.Length > 0)
                {
                    // A part whose FuseCounts is 1 has a single fuse byte, so avrdude's "fuse"
                    // memory name is used instead of "lfuse".
                    if (FuseCounts(autoDetectDevice) == 1) // 2^0
                    {
                        options += " -U fuse:w:0x" + fuse0Box.Text + ":m";
                    }
                    else
                    {
                        options += " -U lfuse:w:0x" + fuse0Box.Text + ":m";
                    }
                    ProgressBar.Maximum += 100;
                }
                if (fuse2Box.Text.Length > 0)
                {
                    options += " -U efuse:w:0x" + fuse2Box.Text + ":m";
                    ProgressBar.Maximum += 100;
                }
            }

            // Each avrdude line is followed by an ERRORLEVEL test, so the first failing step jumps
            // to :NG. The remaining steps are skipped and the script exits with 1.
            batfile.AppendFormat("{0} {1}\r\n", myavr, options);
            batfile.AppendLine("IF ERRORLEVEL 1 goto NG");

            if (FlashFileComboBox.Text.Length > 0 && File.Exists(FlashFileComboBox.Text) == true)
            {
                // The flash step is added only if the file exists. groupFlash.Text supplies the
                // memory name, and ":a" lets avrdude detect the file format.
                batfile.AppendFormat("{0} -u -U {1}:w:\"{2}\":a\r\n", myavr, groupFlash.Text, FlashFileComboBox.Text);
                batfile.AppendLine("IF ERRORLEVEL 1 goto NG");
                ProgressBar.Maximum += 100;
            }
            if (EEPROMFileComboBox.Text.Length > 0 && File.Exists(EEPROMFileComboBox.Text) == true)
            {
                batfile.AppendFormat("{0} -u -U eeprom:w:\"{1}\":a\r\n", myavr, EEPROMFileComboBox.Text);
                batfile.AppendLine("IF ERRORLEVEL 1 goto NG");
                ProgressBar.Maximum += 100;
            }
            // Lock is skipped when empty or exactly "FF". Lowercase "ff" is not treated as equal.
            if (LockBitTextBox.Text.Length > 0 && LockBitTextBox.Text != "FF")
            {
                batfile.AppendFormat("{0} -u -U lock:w:0x{1}:m\r\n", myavr, LockBitTextBox.Text);
                batfile.AppendLine("IF ERRORLEVEL 1 goto NG");
                ProgressBar.Maximum += 150;
            }
            // The :OK part is reached only when every step passed. The exit codes 0 and 1 are what
            // the ExitCode check below reads.
            batfile.AppendLine(":OK");
            batfile.AppendLine("echo BAT Write success.");
            batfile.AppendLine("exit 0");
            batfile.AppendLine(":NG");
            batfile.AppendLine("echo BAT Write failure.");
            batfile.Append("exit 1");

            // With fout false, the script is only shown in the log and nothing is written or run.
            if (!fout)
            {
                MsgPuts(batfile.ToString());
                return;
            }
            // foutが指定されていると、batを作成し実行後
            Boolean oldVerbose = VerboseCheck.Checked;
            // The verbose box is forced on for the run and restored to its saved state afterwards.
            VerboseCheck.Checked = true;
            // The script is written as "<base>BAT" in the temp folder and deleted after the run.
            string myfile = Environment.GetEnvironmentVariable("temp") + "\\" + AVRDUDE_TEMP_FILE_BASE + "BAT";
            using (StreamWriter objSW = new StreamWriter(myfile, false, System.Text.Encoding.GetEncoding("shift_jis")))
            {
                objSW.Write(batfile.ToString());
                objSW.Close();
            }
            Process p = null;

            // Start process
            ProcessStartInfo psInfo = new ProcessStartInfo();
            psInfo.CreateNoWindow = true;
            // The script runs through the command interpreter named by ComSpec. /C makes it exit
            // when the script ends, so the script's exit code becomes the process exit code.
            psInfo.FileName = Environment.GetEnvironmentVariable("ComSpec");
            psInfo.Arguments = " /C \"" + myfile + "\"";
            psInfo.RedirectStandardOutput = true;
            psInfo.RedirectStandardError = true;
            psInfo.UseShellExecute = false;

            // The form is disabled while the job runs. The loop below pumps messages, so user
            // input could otherwise start a second action.
            MainFormEnable(false);
            p = Process.Start(psInfo);
            LogPuts("-- Bat Job Start --");
            ProgressBar.Value = 0;
            // avrdude writes its progress, including the '#' bar characters, to standard error. It
            // is read one character at a time so the log and progress bar update live.
            while (p.StandardError.EndOfStream == false)
            {
                Cursor.Current = Cursors.WaitCursor;
                int ch = p.StandardError.Read();
                LogTextBox.AppendText(((char)ch).ToString());
                // Each '#' moves the bar one step, capped at Maximum. Once the bar passes 300 the
                // status line switches from the erase/fuse message to the flash/EEPROM/lock
                // message.
                if (ch == '#' && ProgressBar.Value < ProgressBar.Maximum)
                {
                    ProgressBar.Value += 1;
                    if ((ProgressBar.Value % hidspx_adj) == 0)
                    {
                        if (ProgressBar.Value < 300)
                        {
                            StatusLinePuts("-- Chip Erase, Fuse Write and Verify --", Color.Green);
                        }
                        else
                        {
                            StatusLinePuts("-- Flash, EEPROM, Lockbit Write and Verify --", Color.Green);
                        }
                    }
                }
                // The loop runs on the UI thread, so DoEvents is what lets the log and progress
                // bar repaint during the job.
                Application.DoEvents();
            }
            ProgressBar.Value = ProgressBar.Maximum;
            p.WaitForExit();
            // ExitCode is the code the script passed to "exit": 0 from :OK, 1 from :NG.
            if (p.ExitCode == 0)
            {
                LogPuts("-- BAT Job (OK) --");
            }
            else
            {
                LogPuts("-- BAT Job (NG) --");
            }
            p.Close();
            System.IO.File.Delete(myfile);
            ProgressBar.Value = 0;
            VerboseCheck.Checked = oldVerbose;
            MainFormEnable(true);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// [BatJob] can calculate the processing time and display BatJobExec() function.
        /// </summary>
        private void BatJobButton_Click(object sender, System.EventArgs e)
        {
            // Times the whole batch run, including script generation.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            BatJobExec(true);
            sw.Stop();
            // TimeSpan text has the form "hh:mm:ss.fffffff". The first 11 characters keep
            // hundredths: "00:01:23.4567890" gives "00:01:23.45".
            LogFormatPuts("-- Bat Job done, {0} --", sw.Elapsed.ToString().Substring(0, 11));
        }

        /// <summary>
        /// Display the AVR part information of the list type.
        /// </summary>
        private void BoardsView()
        {
            // The form is disabled while the modal dialog is open. The dialog is disposed after
            // ShowDialog returns, because a modal form is not disposed on close.
            MainFormEnable(false);
            BoardsView views = new BoardsView();
            views.ShowDialog(this);
            views.Dispose();
            MainFormEnable(true);
        }

        /// <summary>
        /// the [Boards view]
        /// </summary>
        private void HelpButton_Click(object sender, EventArgs e)
        {
            // PartNames Boards of the view.
            // Click the [Boards view] with the Shift key down.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                // Shift+click opens the boards list instead of the help page. A plain click logs
                // only when UpdateInfo returns true.
                BoardsView();
            }
            else if (UpdateInfo(sender, e))
            {
                LogPuts("Help display (by Web browser)");
            }
        }

        /// <summary>
        /// ComboBox Port Update
        /// </summary>
        private void ReConf_PortUpdate_Click(object sender, System.EventArgs e)
        {
            if (CheckSettings() == false) return;

            MainFormEnable(false);
            string str = string.Empty;
            // The port name is remembered only when an entry past the first is selected. After the
            // lists are rebuilt, the same text is selected again; if it is gone, the rebuilt
            // list's selection is kept.
            if (PortComboBox.SelectedIndex > 0)
            {
                str = PortComboBox.SelectedItem.ToString();
                SetBitClockItems(); // set ComboBoxItem of the bitclock.
            }
            PortComboBoxUpdate();
            ComPortUpdate(true);
            for (int wcnt = 0; wcnt < PortComboBox.Items.Count; wcnt++)
            {
                if (PortComboBox.Items[wcnt].ToString() == str)
                {
                    PortComboBox.SelectedIndex = wcnt;
                    break;
                }
            }
            // After the port lists change, the programmer options are checked again and the
            // resulting port switch is logged.
            CheckProgOptions();
            LogFormatPuts("Command options [{0}]", GetPort());

            LogFormatPuts("LogText size = {0:N0} bytes", LogTextBox.Text.Length);
            CheckLogSize(false);
            // The flash and EEPROM file settings are applied again so their displayed state
            // matches the files as they are now.
            SetFileSpec(FlashFileComboBox.Text);
            SetFileSpec(EEPROMFileComboBox.Text);
            MainFormEnable(true);
        }

        /// <summary>
        /// Open the Device page of Atmel.
        /// </summary>
        private void OpenAtmelWebSite()
        {
            if (DeviceComboBox.SelectedIndex > 0)
            {
                // The page name is the device text up to the first space: "ATmega328P (m328p)"
                // gives "ATmega328P". Text with no space, or a leading space, opens nothing.
                int ps = DeviceComboBox.Text.IndexOf(' ');
                if (ps > 0)
                {
                    string url = string.Format("http://www.atmel.com/devices/{0}.aspx", DeviceComboBox.Text.Substring(0, ps));
                    try
                    {
                        LogPuts("start " + url);
                        Process.Start(url);
                    }
                    catch
                    {
                        WarnPuts("Web browser Start error.");
                    }
                }
            }
            else
            {
                WarnPuts("Select Device name.");
            }
        }

        private void DumpFileSrec(string fname)
        {
            // An empty name and a missing file get separate messages. Only an existing file is
            // passed to DumpHexFile.
            if (fname.Length > 0)
            {
                if (File.Exists(fname))
                {
                    DumpHexFile(fname);
                }
                else
                {
                    WarnPuts("File not exists.");
                }
            }
            else
            {
                LogPuts("File isn't specified.");
            }
        }

        /// <summary>
        /// Show the dump of HEX file.
        /// </summary>
        private void DumpFlashFile()
        {
            DumpFileSrec(FlashFileComboBox.Text);
        }

        /// <summary>
        /// Show the dump of EEPROM file.
        /// </summary>
        private void DumpEEPROMFile()
        {
            DumpFileSrec(EEPROMFileComboBox.Text);
        }

        /// <summary>
        /// Menu processing
        /// </summary>
        private void menu1_Click(object sender, System.EventArgs e)
        {
            // For a menu item, ToString returns its caption. The text before the first ")" is the
            // dispatch key: "4-2) Dump" gives "4-2".
            string arg = sender.ToString();
            int pos = arg.IndexOf(@")");

            // Captions without ")" or starting with it run nothing, and they also skip the
            // re-enable and refresh at the end.
            if (pos > 0)
            {
                arg = arg.Substring(0, pos);
                switch (arg)
                {
                    case "1":
                        AutoDetectButton.PerformClick(); // Device read
                        break;
                    case "2-1": // COM Port activated
                        ComPortEnable.PerformClick();
                        break;
                    case "2-2":
                        TerminalExec.PerformClick();
                        break;
                    case "2-3":
                        TerminalButton_Click(sender, e);
                        break;
                    case "2-4":
                        SetSCK_Click(sender, e);
                        break;
                    case "3":
                        DumpCalibration();
                        break;
                    case "4-1":
                        if (FlashFileComboBox.Text.Length > 0)
                        {
                            if (System.IO.File.Exists(FlashFileComboBox.Text) == true)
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
                        break;
                    case "4-2":
                        DumpFlashFile();
                        break;
                    case "4-3":
                        DumpEEPROMFile();
                        break;
                    case "4-4":
                        ListFuseData();
                        break;
                    case "4-5": // ToOctalString
                        ToOctalString();
                        break;
                    case "4-6":
                        BatJobExec(false);
                        break;
                    case "5-1": // [Find HEX file]
                        if (CheckSettings() == false) break;
                        FindHexButton.PerformClick();
                        break;
                    case "5-2": // List temporary files.
                        LogPuts("-- List dir \"" + Path.GetTempPath() + "\" --");
                        FolderCleanUp(Path.GetTempPath(), false);
                        break;
                    case "5-3": // delete temporary files.
                        LogPuts("-- CleanUp \"" + Path.GetTempPath() + "\" --");
                        FolderCleanUp(Path.GetTempPath(), true);
                        break;
                    case "5-4": // USB device List
                        LogPuts("-- List USB devices --");
                        ListUsbDevice();
                        break;
                    case "5-5": // Reload configuration file.
                        ReloadConf();
                        break;
                    case "5-6": // Log Compaction
                        LogCompaction(1024);
                        break;
                    case "9-1":
                        FviewButton_Click(sender, e);
                        break;
                    case "9-2":
                        try
                        {
                            if (AvrdudeComboBox.Text != null)
                            {
                                BoardsView();
                            }
                        }
                        catch
                        {
                            WarnPuts("BoardsView.exe Start error.");
                        }
                        break;
                    case "9-3": // http://www.atmel.com/devices/
                        OpenAtmelWebSite();
                        break;

                    case "9-4":
                        UpdateInfo(sender, e);
                        break;
                    case "9-5":
                        string url = "http://www.musashinodenpa.com/arduino/ref/";
                        try
                        {
                            LogPuts("start " + url);
                            Process.Start(url);
                        }
                        catch
                        {
                            WarnPuts("Web browser Start error.");
                        }
                        break;
                    case "9-6":
                        string url2 = "http://www.musashinodenpa.com/wiki/";
                        try
                        {
                            LogPuts("start " + url2);
                            Process.Start(url2);
                        }
                        catch
                        {
                            WarnPuts("Web browser Start error.");
                        }
                        break;
                }
                // Every caption with a key, even one that matches no case, ends by re-enabling the
                // form, pumping messages, pausing 100 ms and repainting.
                MainFormEnable(true);
                Application.DoEvents();
                WaitMS(100);
                this.Refresh();
            }
        }
    }
}
