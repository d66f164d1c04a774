/*
 * Covers jobs that MainForm passes to other programs, found through the Path and ComSpec that
 * Harness sets. These include the command prompt for BAT files, terminal mode and folders, and a
 * terminal program on a COM port. They also include the srecord tools, the temp-folder search and
 * cleanup, USB and COM listings, and an editor taken from the registry's .txt association. Where a
 * started program talks on the console, Harness.Console swaps this process's standard input and
 * output for files through dup2. The test can then feed commands and read replies. Jobs that
 * finish after the click returns are awaited with Pump, which gives up after ten seconds.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace AvrdudeGui.Tests
{
	/// <summary>Jobs handed to the Windows hosts, run through their stand-ins under stubs/.</summary>
	[Collection("window")]
	public class HostTests
	{
		/// <summary>
		/// Runs a context-menu job by its text, through menu1_Click with a new item.
		/// </summary>
		static void Menu1(Harness h, string text) { h.Call("menu1_Click", new ToolStripMenuItem(text), EventArgs.Empty); }

		/// <summary>
		/// setfsuid changes only the user this thread is checked as for file access; chmod with
		/// mode 0 takes every permission off the folder.
		/// </summary>
		[DllImport("libc")] static extern int setfsuid(int uid);
		[DllImport("libc")] static extern int chmod(string path, int mode);

		[Fact]
		public void BatJobRunsThroughTheCommandPromptAndWritesTheChip()
		{
			using (var h = Harness.Read())
			{
				File.WriteAllText(Path.Combine(h.Dir, "a.hex"), Harness.Hex);
				h.Form.SetFileSpec(Path.Combine(h.Dir, "a.hex"));
				// The box is changed just before the job, and the chip's hfuse must take the new
				// value, so the BAT job writes the boxes' current values.
				h.Form.fuse1Box.Text = "DA";
				h.Click("BatJobButton");
				Assert.Contains("-- BAT Job (OK) --", h.Log);
				Assert.Equal("DA", h.Chip("hfuse"));
				Assert.StartsWith("0C94", h.Chip("flash"));
				// temp points at the test folder, so the BAT file is made there; its absence after
				// the job shows it is removed.
				Assert.False(File.Exists(Path.Combine(h.Dir, "_avrdude_tmp.BAT")));
			}
		}

		[Fact]
		public void TerminalModeAndSetSckRunAvrdudeThroughTheCommandPrompt()
		{
			using (var h = Harness.Read("avrispmkII"))
			{
				// Two lines go to standard input: the dump command, then quit to end the session.
				// The chip's EEPROM reads ff.
				string output = h.Console("dump eeprom 0 4\nquit\n", () => Menu1(h, "2-3) Go Terminal mode"));
				Assert.Contains("avrdude> dump eeprom 0 4", output);
				Assert.Contains("0000  ff ff ff ff", output);

				output = h.Console("", () => Menu1(h, "2-4) Set SCK (AVRISP-mkII)"));
				Assert.Contains("SCK period set to 4 us", output);
				Assert.Contains("Set SCK as 4[usec], for 1MHz (RC OSC)", h.Log);
			}
		}

		[Fact]
		public void ComPortEnableAndTeraTermStartAndStop()
		{
			// Settings are reset and terminal_tool is set before the Harness, which is told not to
			// reset them, so the window starts with that tool.
			Avrdude.Properties.Settings.Default.Reset();
			Avrdude.Properties.Settings.Default.terminal_tool = Path.Combine(Harness.Bin, "ttermpro.exe");
			using (var h = new Harness(reset: false))
			{
				Assert.Contains("-- TeraTerm = '" + Harness.Bin, h.Log);
				h.Programmer("ftbb");
				// The port comes from -P: /dev/ttyS0 leads to COM0 in the log and to /C=0 on the
				// tool's command line.
				h.Get<TextBox>("CommandLineOptionTextBox").Text = "-P /dev/ttyS0 -B 19200";
				h.Click("AutoDetectButton");
				h.Click("ComPortEnable");
				Assert.Contains("Reset Target AVR and FTDI BitBang mode.", h.Log);
				Assert.Contains("Enable COM0", h.Log);

				h.Click("TerminalExec");
				Assert.Contains("ttermpro.exe /C=0", h.Log);
				Assert.Contains("-- START TeraTerm --", h.Log);
				h.Click("TerminalExec");
				// The stop message arrives after the click returns, so the log is polled for up to
				// ten seconds.
				Assert.True(h.Pump(() => h.Log.Contains("-- STOP  TeraTerm --")));
			}
		}

		[Fact]
		public void HexFileToolsAnalyzeAndDumpThroughSrecord()
		{
			using (var h = new Harness())
			{
				h.Menu("analyzeToolStripMenuItem");
				Assert.Contains("HEX file isn't specified.", h.Log);
				File.WriteAllText(Path.Combine(h.Dir, "a.hex"), Harness.Hex);
				h.Form.SetFileSpec(Path.Combine(h.Dir, "a.hex"));
				h.Menu("analyzeToolStripMenuItem");
				// The single data record holds 0x10 bytes, hence 16.
				Assert.Contains("Size: 16 bytes", h.Log);
				Assert.Contains("-- srec_info success. --", h.Log);
				h.Menu("dumpToolStripMenuItem");
				Assert.Contains("0C 94 34 00 0C 94 46 00", h.Log);
				Assert.Contains("-- srec_cat success. --", h.Log);
			}
		}

		[Fact]
		public void FindArduinoHexThenListAndCleanTheTempFolder()
		{
			// The program looks for "\build" in the Windows paths under the temp folder. Here the build
			// folder is named with a leading backslash (made by mv, past Mono's path mapping), and the
			// name Mono maps it to links to it.
			string id = Guid.NewGuid().ToString("N"), plain = Path.Combine(Path.GetTempPath(), "build" + id + ".tmp");
			string build = Path.GetTempPath() + "\\build" + id + ".tmp";
			Directory.CreateDirectory(plain);
			File.WriteAllText(Path.Combine(plain, "sketch.cpp.hex"), Harness.Hex);
			File.WriteAllText(Path.Combine(plain, "sketch.cpp.eep"), ":0100000055AA\r\n:00000001FF\r\n");
			// mv renames the folder to the backslash name and ln puts a link at the old name, so
			// files reached through plain are the ones in build.
			System.Diagnostics.Process.Start("mv", "\"" + plain + "\" \"" + build + "\"").WaitForExit();
			System.Diagnostics.Process.Start("ln", "-s \"" + build + "\" \"" + plain + "\"").WaitForExit();
			// A folder of the temp folder that the user can't read (root reads all, so this thread
			// looks at files as nobody while it searches).
			string locked = Path.Combine(Path.GetTempPath(), "locked" + id);
			Directory.CreateDirectory(locked);
			chmod(locked, 0);
			try
			{
				using (var h = new Harness())
				{
					// Until finally, this thread checks files as that user, so the search meets
					// the unreadable folder as a non-root user would. finally restores 0 even if a
					// click throws.
					setfsuid(65534);
					try
					{
						h.Click("FindHexButton");
						Menu1(h, "5-2) Deletion file (Temp Folder)");
					}
					finally
					{
						setfsuid(0);
					}
					// The chosen files carry the backslash folder's path, with '/' before the file
					// name.
					Assert.Equal(build + "/sketch.cpp.hex", h.Form.FlashFileComboBox.Text);
					Assert.Equal(build + "/sketch.cpp.eep", h.Form.EEPROMFileComboBox.Text);
					// The log shows the path relative to the temp folder.
					Assert.Contains("= " + build.Substring(Path.GetTempPath().Length) + "/sketch.cpp.hex", h.Log);
					Menu1(h, "5-3) Temp Folder CleanUp");
					Assert.Contains("Delete files  = 2", h.Log);
					// This check goes through the link, so it shows the file is gone from build.
					Assert.False(File.Exists(Path.Combine(plain, "sketch.cpp.hex")));
				}
			}
			finally
			{
				// Removes the folder, the link and the locked folder even when an assertion fails.
				System.Diagnostics.Process.Start("rm", "-rf \"" + build + "\" \"" + plain + "\" \"" + locked + "\"").WaitForExit();
			}
		}

		[Fact]
		public void UsbListReconfAndComPortDetails()
		{
			using (var h = Harness.Read())
			{
				h.Menu("ListUSBDeviceMenuItem");
				Assert.Contains("> usbtool.exe list", h.Log);
				Assert.Contains("-- Available COM Ports --", h.Log);
				Assert.Contains("ShowComPortDetail() failed", h.Log);
				h.Click("ReConfButton");
				// ReConf logs the options built from the chosen programmer and its port.
				Assert.Contains("Command options [-c usbasp -P usb]", h.Log);
				Menu1(h, "5-5) Reload avrdude.conf");
				Assert.Contains("ReloadConf (OK).", h.Log);
			}
		}

		[Fact]
		public void ConfigEditorOpensAndReloadsOnExit()
		{
			using (var h = new Harness())
			{
				Registry.ClassesRoot.CreateSubKey(".txt").SetValue("", "txtfile");
				var command = Registry.ClassesRoot.CreateSubKey(@"txtfile\shell\open\command");
				// The editor comes from the .txt class's open command; a quoted program path that
				// does not exist is reported and not started.
				command.SetValue("", "\"/nonexistent/editor\" %1");
				h.Menu("AvrdudeConfMenuItem");
				Assert.Contains("Editor[/nonexistent/editor] isn't found.", h.Log);

				command.SetValue("", "\"" + Path.Combine(Harness.Stubs, "editor") + "\" %1");
				// With an editor present, the job asks a question that is answered Yes; the
				// settings save and the exit message come later, so Pump waits for them.
				h.Answer("Yes", () => h.Menu("AvrdudeConfMenuItem"));
				Assert.Contains("avrdude.conf] --", h.Log);
				Assert.True(h.Pump(() => h.Log.Contains("-- SaveSttings (OK) --")));
				Assert.Contains("-- Editor exited --", h.Log);
			}
		}

		[Fact]
		public void HexFolderOpensInExplorerAndTheCommandPrompt()
		{
			using (var h = new Harness())
			{
				h.Menu("oPenFolderToolStripMenuItem");
				Assert.Contains("Select Hex File.", h.Log);
				File.WriteAllText(Path.Combine(h.Dir, "a.hex"), Harness.Hex);
				h.Form.SetFileSpec(Path.Combine(h.Dir, "a.hex"));
				// The done predicate keeps events pumping until the started program's output names
				// a.hex.
				string output = h.Console("", () => h.Menu("oPenFolderToolStripMenuItem"), o => o.Contains("a.hex"));
				Assert.Contains("Explorer: " + h.Dir, output);
				// pwd runs in the prompt opened for the hex file's folder, so its output holds
				// that folder's path.
				output = h.Console("pwd\n", () => h.Click("CMDpromptButton"), o => o.Contains(h.Dir));
				Assert.Contains(h.Dir, output);
			}
		}
	}
}
