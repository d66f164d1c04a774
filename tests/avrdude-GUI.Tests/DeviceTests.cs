/*
 * Drives MainForm's device jobs through Harness, one window per test: most tests start from
 * Harness.Read, which picks usbasp and runs automatic detection. They then fill boxes, click
 * buttons by field name, and check the log and the chip lines that Chip reads from chip.txt in the
 * test's own new folder. Jobs that ask for confirmation run inside Answer. A job clicked without
 * it must not open a box, because a modal box left unanswered would block the click. The shared
 * "window" collection keeps these tests from running in parallel with others that change the same
 * process-wide environment and settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AvrdudeGui.Tests
{
	/// <summary>Device jobs through the window against the avrdude stand-in and its simulated chip.</summary>
	[Collection("window")]
	public class DeviceTests
	{
		[Fact]
		public void ReadDeviceSelectsThePartAndShowsItsFuses()
		{
			// Detection alone fills the device and fuse boxes here, since Read does nothing after
			// clicking AutoDetectButton.
			using (var h = Harness.Read())
			{
				Assert.Equal("ATmega328P (m328p)", h.Form.DeviceComboBox.Text);
				Assert.Equal(new[] { "62", "D9", "FF", "FF" }, new[] { h.Form.fuse0Box.Text, h.Form.fuse1Box.Text, h.Form.fuse2Box.Text, h.Form.LockBitTextBox.Text });
				// EFuseRaw is checked apart from fuse2Box: the label shows (07) while the box
				// holds FF.
				Assert.Equal("(07)", h.Get<Label>("EFuseRaw").Text);
				Assert.Contains("-- Automatic detection completion (OK). --", h.Log);
			}
		}

		[Fact]
		public void ChipReadFromTheContextMenuReadsTheDevice()
		{
			// A plain Harness, so nothing has been read yet and the context menu item must do the
			// reading itself.
			using (var h = new Harness())
			{
				h.Programmer("usbasp");
				// The item is found by its exact Text, and Single throws if the menu holds none or
				// more than one with that text.
				h.Form.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "1) Chip Read (RESET)").PerformClick();
				// A menu item click does not go through Harness.Click, so events are pumped by
				// hand, as Click would pump them.
				Application.DoEvents();
				Assert.Equal("ATmega328P (m328p)", h.Form.DeviceComboBox.Text);
				Assert.Equal("62", h.Form.fuse0Box.Text);
			}
		}

		[Fact]
		public void WriteFusesAndLockChangeTheChip()
		{
			using (var h = Harness.Read())
			{
				h.Form.fuse0Box.Text = "E2";
				// The fuse write asks for confirmation; Answer clicks Yes on the box from a 50 ms
				// timer while the click runs, and the chip's lfuse line must then hold the new
				// value.
				h.Answer("Yes", () => h.Click("WriteFuseButton"));
				Assert.Equal("E2", h.Chip("lfuse"));
				Assert.Contains("Wrote to FUSE (OK)", h.Log);

				h.Form.LockBitTextBox.Text = "FC";
				h.Answer("Yes", () => h.Click("WriteLockBitButton"));
				Assert.Equal("FC", h.Chip("lock"));
				Assert.Equal("FC", h.Form.LockBitTextBox.Text);
			}
		}

		[Fact]
		public void BadFuseHexAndUnchangeableLockAreRefused()
		{
			using (var h = Harness.Read())
			{
				// G1 is not hex, so the write is refused without a confirmation box, which is why
				// no Answer wraps this click.
				h.Form.fuse1Box.Text = "G1";
				h.Click("WriteFuseButton");
				Assert.Contains("Please Set High fuse by the hexadecimal number", h.Log);
				// hfuse keeps D9, the value detection read, so nothing was written.
				Assert.Equal("D9", h.Chip("hfuse"));

				h.Form.LockBitTextBox.Text = "XY";
				h.Click("WriteLockBitButton");
				Assert.Contains("Please Set Lock bit by the hexadecimal number", h.Log);
			}
		}

		[Fact]
		public void FlashWriteVerifyReadAndDump()
		{
			using (var h = Harness.Read())
			{
				// Files are made in the test's folder, which Dispose deletes.
				string file = Path.Combine(h.Dir, "blink.hex");
				File.WriteAllText(file, Harness.Hex);
				h.Form.SetFileSpec(file);
				h.Click("ProgramFlashButton");
				Assert.Contains("Wrote to flash ... Verify=ON (OK)", h.Log);
				// The chip's flash line begins with the record's data bytes in order: 0C 94 34 00
				// 0C 94 46 00.
				Assert.StartsWith("0C9434000C944600", h.Chip("flash"));

				h.Click("VerifyFlashButton");
				Assert.Contains("Verify flash (OK)", h.Log);
				// This is the same record with its third data byte changed from 34 to 35 and the
				// checksum lowered by one, from 6A to 69. The file stays valid Intel HEX but no
				// longer matches the chip.
				File.WriteAllText(file, ":100000000C9435000C9446000C9446000C94460069\r\n:00000001FF\r\n");
				h.Click("VerifyFlashButton");
				Assert.Contains("Verify flash (NG)", h.Log);

				// The box text names the file that ReadFlash writes.
				h.Form.FlashFileComboBox.Text = Path.Combine(h.Dir, "read.hex");
				h.Click("ReadFlashButton");
				// Exact equality: the read file must hold the same data record and end-of-file
				// record, with CRLF line ends.
				Assert.Equal(Harness.Hex, File.ReadAllText(Path.Combine(h.Dir, "read.hex")));

				h.Click("FlashDumpButton");
				Assert.Contains("00000000: 0C 94 34 00 0C 94 46 00", h.Log);
				Assert.Contains("HEX dump of flash (OK)", h.Log);
			}
		}

		[Fact]
		public void EepromWriteVerifyReadAndDump()
		{
			using (var h = Harness.Read())
			{
				string file = Path.Combine(h.Dir, "data.eep");
				// One record of four data bytes, 41 42 53 44, at address 0, then the end-of-file
				// record.
				File.WriteAllText(file, ":0400000041425344E2\r\n:00000001FF\r\n");
				h.Form.SetFileSpec(file);
				h.Click("WriteEEPROMButton");
				Assert.Contains("Wrote to EEPROM (OK)", h.Log);
				// Bytes past the four written still read FF.
				Assert.StartsWith("41425344FF", h.Chip("eeprom"));
				// Buttons are reflected fields of MainForm, so their names are spelled exactly as
				// the fields are.
				h.Click("VerifyEEPROMBottom");
				Assert.Contains("Verify EEPROM (OK)", h.Log);

				h.Form.EEPROMFileComboBox.Text = Path.Combine(h.Dir, "read.eep");
				h.Click("ReadEEPROMButton");
				// The read file's first record carries 0x20 data bytes, so only its start is
				// compared.
				Assert.StartsWith(":2000000041425344FF", File.ReadAllText(Path.Combine(h.Dir, "read.eep")));
				h.Click("EEPROMdumpButtom");
				Assert.Contains("00000000: 41 42 53 44 FF", h.Log);
			}
		}

		[Fact]
		public void WriteBothThenChipEraseClearsTheChip()
		{
			using (var h = Harness.Read())
			{
				File.WriteAllText(Path.Combine(h.Dir, "a.hex"), Harness.Hex);
				File.WriteAllText(Path.Combine(h.Dir, "a.eep"), ":0100000055AA\r\n:00000001FF\r\n");
				h.Form.SetFileSpec(Path.Combine(h.Dir, "a.hex"));
				// A second SetFileSpec with a .eep path does not displace the .hex: after
				// WriteBoth, flash holds a.hex and EEPROM holds a.eep.
				h.Form.SetFileSpec(Path.Combine(h.Dir, "a.eep"));
				h.Click("WriteBothButton");
				Assert.StartsWith("0C94", h.Chip("flash"));
				Assert.StartsWith("55", h.Chip("eeprom"));

				// Chip erase also asks for confirmation.
				h.Answer("Yes", () => h.Click("ChipEraseButton"));
				Assert.Contains("Chip Erase (OK)", h.Log);
				Assert.StartsWith("FFFF", h.Chip("flash"));
			}
		}

		[Fact]
		public void LockedChipRefusesWritesUntilErased()
		{
			using (var h = Harness.Read())
			{
				// Lock FC is written first; after that, flash jobs on this chip are refused.
				h.Form.LockBitTextBox.Text = "FC";
				h.Answer("Yes", () => h.Click("WriteLockBitButton"));
				File.WriteAllText(Path.Combine(h.Dir, "a.hex"), Harness.Hex);
				h.Form.SetFileSpec(Path.Combine(h.Dir, "a.hex"));
				h.Click("ProgramFlashButton");
				Assert.Contains("Please Check LockBits (Need Chip Erase).", h.Log);
				h.Click("VerifyFlashButton");
				Assert.Contains("Verify flash (NG)", h.Log);
				// The refused write left flash erased.
				Assert.StartsWith("FFFF", h.Chip("flash"));
			}
		}

		[Fact]
		public void TpiModeReadsAndWritesTheOneFuse()
		{
			// On a t10 chip, the TPI radio changes the fuse labels and the device list before
			// detection runs.
			using (var h = new Harness("t10"))
			{
				h.Programmer("usbasp");
				h.Get<RadioButton>("TpiMode").Checked = true;
				Assert.Equal("Byte0", h.Get<Label>("fuse0Label").Text);
				Assert.Equal(new[] { "_AVR_ (auto)", "ATtiny10 (t10)", "ATtiny4 (t4)" }, h.Form.DeviceComboBox.Items.Cast<object>().Select(o => o.ToString()));
				h.Click("AutoDetectButton");
				Assert.Equal("ATtiny10 (t10)", h.Form.DeviceComboBox.Text);
				h.Form.fuse0Box.Text = "FE";
				h.Answer("Yes", () => h.Click("WriteFuseButton"));
				// The TPI chip keeps a single memory line, named fuse.
				Assert.Equal("FE", h.Chip("fuse"));
			}
		}

		[Fact]
		public void XmegaModeWritesFusesInTwoPasses()
		{
			using (var h = new Harness("x32a4"))
			{
				// Xmega mode is clicked before a programmer is chosen and again after it; the
				// label check falls between the two clicks.
				h.Menu("xmegaToolStripMenuItem");
				Assert.Equal(" f0", h.Get<Label>("fuse0Label").Text);
				h.Programmer("avrispmkII");
				h.Menu("xmegaToolStripMenuItem");
				h.Click("AutoDetectButton");
				Assert.Equal("ATxmega32A4 (x32a4)", h.Form.DeviceComboBox.Text);
				// Detection fills fuse4Box from the chip with FE.
				Assert.Equal("FE", h.Form.fuse4Box.Text);
				h.Form.fuse1Box.Text = "AA";
				h.Form.fuse4Box.Text = "F7";
				h.Answer("Yes", () => h.Click("WriteFuseButton"));
				Assert.Equal("AA", h.Chip("fuse1"));
				Assert.Equal("F7", h.Chip("fuse4"));
				Assert.Contains("Wrote to FUSE (OK)", h.Log);

				var mem = h.Get<ComboBox>("MemSelBox");
				mem.SelectedIndex = mem.Items.IndexOf("boot");
				// The handler is called by reflection after the index is set, so the test does not
				// depend on which change event it is bound to.
				h.Call("MemSel_Changed", mem, EventArgs.Empty);
				// Choosing boot renames the flash group box after the chosen memory.
				Assert.Equal("boot", h.Get<GroupBox>("groupFlash").Text);

				h.Get<CheckBox>("VerboseCheck").Checked = true;
				try { h.Click("FviewButton"); } catch (Exception) { } // no URL handler on this Mono
				// In the query, fuse1Box's AA appears as FUSE1, while fuse4Box's F7 appears as
				// FUSE3 and FUSE4 is FF.
				Assert.Contains("chip=atxmega32a4&FUSE0=FF&FUSE1=AA&FUSE2=FF&FUSE3=F7&FUSE4=FF&LOCKBIT=FF", h.Log);
			}
		}

		[Fact]
		public void HidspxReadsFusesThroughTheLockFile()
		{
			// hidspx logs the device line and a Read from FUSE message, and only three values are
			// checked, with no extended fuse box.
			using (var h = Harness.Read("hidspx"))
			{
				Assert.Contains("Device = ATmega328P", h.Log);
				Assert.Equal("ATmega328P (m328p)", h.Form.DeviceComboBox.Text);
				Assert.Equal(new[] { "62", "D9", "FF" }, new[] { h.Form.fuse0Box.Text, h.Form.fuse1Box.Text, h.Form.LockBitTextBox.Text });
				Assert.Contains("Read from FUSE (OK)", h.Log);
			}
		}

		[Fact]
		public void CalibrationDumpBatTextAndFuseCalculatorUrl()
		{
			using (var h = Harness.Read())
			{
				// menu1_Click gets a new item holding only the text, so the handler picks its job
				// from the sender's Text, matched as written.
				h.Call("menu1_Click", new ToolStripMenuItem("3) Dump Calibration"), EventArgs.Empty);
				Assert.Contains("# 0x9a", h.Log);

				h.Call("menu1_Click", new ToolStripMenuItem("4-6) Genarate BAT File."), EventArgs.Empty);
				Assert.Contains("-c usbasp -p m328p", h.Log);
				// Fuses come out as hfuse, lfuse, efuse, with efuse FF as fuse2Box shows, not the
				// (07) of the raw label.
				Assert.Contains("-e -u -U hfuse:w:0xD9:m -U lfuse:w:0x62:m -U efuse:w:0xFF:m", h.Log);
				Assert.Contains("IF ERRORLEVEL 1 goto NG", h.Log);

				h.Get<CheckBox>("VerboseCheck").Checked = true;
				try { h.Click("FviewButton"); } catch (Exception) { } // no URL handler on this Mono
				Assert.Contains("fusecalc.php?chip=atmega328p&LOW=62&HIGH=D9&EXTENDED=FF&LOCKBIT=FF", h.Log);
			}
		}

		[Fact]
		public void DeviceNotDetectedWithAWrongPortOrSignature()
		{
			// stk500v2 fails at opening its device and usbasp on a t10 chip fails at
			// initialization; both end in the same not-detected message.
			using (var h = Harness.Read("stk500v2"))
			{
				Assert.Contains("can't open device", h.Log);
				Assert.Contains("Device or Programmer not Detected.", h.Log);
			}
			// The argument is named so the programmer stays usbasp.
			using (var h = Harness.Read(chip: "t10"))
			{
				Assert.Contains("initialization failed", h.Log);
				Assert.Contains("Device or Programmer not Detected.", h.Log);
			}
			using (var h = Harness.Read())
			{
				// Verification then runs with m168 chosen against the m328p chip and logs NG.
				h.Form.DeviceComboBox.SelectedIndex = h.Form.DeviceComboBox.Items.IndexOf("ATmega168 (m168)");
				File.WriteAllText(Path.Combine(h.Dir, "a.hex"), Harness.Hex);
				h.Form.SetFileSpec(Path.Combine(h.Dir, "a.hex"));
				h.Click("VerifyFlashButton");
				Assert.Contains("Verify flash (NG)", h.Log);
				// A path with no file is refused, and its name appears in the message.
				h.Form.FlashFileComboBox.Text = Path.Combine(h.Dir, "missing.hex");
				h.Click("ProgramFlashButton");
				Assert.Contains("missing.hex] not exists.", h.Log);
			}
		}
	}
}
