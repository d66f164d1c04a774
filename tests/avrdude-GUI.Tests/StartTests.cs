/*
 * xUnit tests that drive the avrdude GUI form through a Harness and check it through its log text,
 * its controls and its saved settings. They cover startup from stored settings, parsing fuse
 * values from the log and the clipboard, the parts list of the boards view, and log compaction
 * with compact mode persisted across closing and reopening. The tests share Settings.Default and
 * the clipboard.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Avrdude.Branch;
using Xunit;

namespace AvrdudeGui.Tests
{
	/// <summary>
	/// Tests in the same xUnit collection run one after another, which keeps them from racing on
	/// the shared settings, clipboard and window.
	/// </summary>
	[Collection("window")]
	public class StartTests
	{
		[Fact]
		public void StartRestoresSettingsLoadsListsAndLogsChecks()
		{
			// Settings are cleared and then given a programmer and window flag, and the harness
			// below is built with reset: false, so startup should read these values.
			var s = Avrdude.Properties.Settings.Default;
			s.Reset();
			s.DisplayWindow = true;
			s.Programmer = "usbasp: USBasp, fischl.de <TPI><Xmega>";
			using (var h = new Harness(reset: false))
			{
				Assert.Contains("-- avrdude files (OK). --", h.Log);
				Assert.Contains("***** Version Infomation *****", h.Log);
				Assert.Contains("Get a supported programmer list. (OK)", h.Log);
				Assert.Contains("ATmega328P (m328p)", h.Get<ComboBox>("DeviceComboBox").Items.Cast<object>().Select(o => o.ToString()));
				Assert.StartsWith("usbasp:", h.Get<ComboBox>("ProgrammerComboBox").Text);
				Assert.True(h.Get<CheckBox>("VerboseCheck").Checked);
				Assert.StartsWith("avrdude-GUI [DORRAREL Ver ", h.Form.Text);
			}
		}

		[Fact]
		public void FuseTextToolsShowOptionsAndReadTheClipboard()
		{
			using (var h = new Harness())
			{
				h.Programmer("usbasp");
				h.Form.fuse0Box.Text = "E2";
				h.Form.fuse1Box.Text = "D9";
				h.Call("menu1_Click", new ToolStripMenuItem("4-4) Show FUSE info."), EventArgs.Empty);
				Assert.Contains("==> -qauto -fL0xE2 -fH0xD9 ;; _AVR_ (auto)", h.Log);

				// A fuse line in the tool's own text format; the device comes from the text after
				// the double semicolon.
				Clipboard.SetText("-qATmega168 -fl0xFF -fh0xDD -fx0x01 ; ;; ATmega168 (m168)");
				h.Menu("SetfuseInfoMenuItem");
				Assert.Equal("ATmega168 (m168)", h.Form.DeviceComboBox.Text);
				Assert.Equal("FF", h.Form.fuse0Box.Text);
				Assert.Equal("DD", h.Form.fuse1Box.Text);

				// Query parameters carry chip, fuse and lock values; the query-less URL that
				// follows is expected to empty the lock bit box.
				Clipboard.SetText("http://fuse-calcs.example/fusecalc/avr_fuse.php?chip=ATmega88&LOW=E2&HIGH=DF&EXTENDED=F9&LOCKBIT=3C");
				h.Menu("SetfuseInfoMenuItem");
				Assert.Equal("ATmega88 (m88)", h.Form.DeviceComboBox.Text);
				Assert.Equal("E2", h.Form.fuse0Box.Text);
				Assert.Equal("3C", h.Form.LockBitTextBox.Text);
				Clipboard.SetText("http://fuse-calcs.example/fusecalc/avr_fuse.php");
				h.Menu("SetfuseInfoMenuItem");
				Assert.Equal("", h.Form.LockBitTextBox.Text);

				h.Form.LogPuts("日本");
				var log = h.Get<TextBox>("LogTextBox");
				// Selects exactly the two logged characters so the menu item acts on that
				// selection.
				log.Select(log.Text.LastIndexOf("日本"), 2);
				h.Menu("toolStripMenuItem5");
				Assert.Contains(@"""\223\372\226{""); // ""日本""", h.Log);
			}
		}

		[Fact]
		public void BoardsViewListsThePartsOfTheConf()
		{
			using (var h = new Harness())
			using (var view = new BoardsView())
			{
				// PartListView is not public, so the test reads it through reflection.
				var list = (ListView)typeof(BoardsView).GetField("PartListView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
				var row = list.Items.Cast<ListViewItem>().First(i => i.Text == "m328p");
				Assert.Equal(new[] { "m328p", "ATmega328P", "0x1e 0x95 0x0f", "32768", "1024" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text));
				Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == "x32a4");
			}
		}

		[Fact]
		public void LogCompactionCompactModeAndSettingsSavedOnClose()
		{
			// Not in a using block, because the form must be disposed here before a second harness
			// checks what was saved on close.
			var h = new Harness();
			h.Form.LogPuts("kept line (OK)");
			h.Form.LogPuts("dropped line");
			h.Menu("LogClearMenuItem");
			Assert.Contains("kept line (OK)", h.Log);
			Assert.DoesNotContain("dropped line", h.Log);
			Assert.Contains("-- Log summary was generated.", h.Log);

			h.Menu("shrinkMenuItem");
			Assert.False(h.Get<GroupBox>("groupProgrammer").Enabled);
			Assert.True(h.Get<TextBox>("CommandLineOptionTextBox").ReadOnly);
			h.Get<CheckBox>("VerboseCheck").Checked = true;
			h.Dispose();

			using (var again = new Harness(reset: false))
			{
				Assert.True(again.Get<ToolStripMenuItem>("shrinkMenuItem").Checked);
				Assert.True(again.Get<CheckBox>("VerboseCheck").Checked);
			}
		}
	}
}
