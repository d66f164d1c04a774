using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Avrdude;

namespace AvrdudeGui.Tests
{
	/// <summary>
	/// Builds Avrdude.MainForm as Program.Main does, in a folder of its own for the chip state and
	/// the temp files, and reaches its controls and handlers.
	/// </summary>
	public sealed class Harness : IDisposable
	{
		public static readonly string Bin = Path.GetDirectoryName(typeof(Harness).Assembly.Location);
		public static readonly string Stubs = Path.GetFullPath(Path.Combine(Bin, "../../../../../stubs/bin"));
		public readonly string Dir;
		public MainForm Form;

		public const string Hex = ":100000000C9434000C9446000C9446000C9446006A\r\n:00000001FF\r\n";

		/// <summary>A window whose programmer is chosen and whose device is read, as a user starts.</summary>
		public static Harness Read(string programmer = "usbasp", string chip = "m328p")
		{
			var h = new Harness(chip);
			h.Programmer(programmer);
			h.Click("AutoDetectButton");
			return h;
		}

		public Harness(string chip = "m328p", bool reset = true)
		{
			Dir = Path.Combine(Path.GetTempPath(), "avrgui-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			// A trailing '/': Mono splits unquoted arguments as a shell does, so the program's unquoted
			// "%temp%\_avrdude_tmp." reaches avrdude as ".../_avrdude_tmp." in that folder.
			Environment.SetEnvironmentVariable("temp", Dir + "/");
			Environment.SetEnvironmentVariable("AVRDUDE_STATE", Path.Combine(Dir, "chip.txt"));
			Environment.SetEnvironmentVariable("AVRDUDE_CHIP", chip);
			// The program reads the Windows names of the search path ("Path", ';'-separated) and of the shell.
			Environment.SetEnvironmentVariable("Path", string.Join(";", Bin, Stubs, Environment.GetEnvironmentVariable("PATH").Replace(':', ';')));
			Environment.SetEnvironmentVariable("PATH", Bin + ":" + Stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
			Environment.SetEnvironmentVariable("ComSpec", Path.Combine(Stubs, "cmd.exe"));
			Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", Path.Combine(Stubs, "../asound.conf"));
			if (reset)
			{
				Avrdude.Properties.Settings.Default.Reset();
			}
			if (string.IsNullOrEmpty(Avrdude.Properties.Settings.Default.Avrdude))
			{
				// The test host is not avrdude-GUI.exe: point the saved avrdude path at the folder built beside it.
				Avrdude.Properties.Settings.Default.Avrdude = Path.Combine(Bin, "avrdude.exe");
			}
			Form = new MainForm(new string[0]);
			Form.Show();
			Application.DoEvents();
		}

		public T Get<T>(string name)
		{
			return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
		}

		public object Call(string name, params object[] args)
		{
			return typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, args);
		}

		public void Click(string button) { Get<Button>(button).PerformClick(); Application.DoEvents(); }

		public void Menu(string item) { Get<ToolStripMenuItem>(item).PerformClick(); Application.DoEvents(); }

		public string Log { get { return Get<TextBox>("LogTextBox").Text; } }

		/// <summary>Selects the programmer whose entry starts with id, as a user picks it from the list.</summary>
		public void Programmer(string id)
		{
			var box = Get<ComboBox>("ProgrammerComboBox");
			box.SelectedIndex = box.Items.Cast<object>().Select(o => o.ToString()).ToList().FindIndex(s => s.StartsWith(id + ":"));
			Call("ProgrammerComboBox_ChangeComitted", box, EventArgs.Empty);
		}

		/// <summary>Answers the next message boxes with the button named answer while action runs.</summary>
		public void Answer(string answer, Action action)
		{
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					var b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == answer);
					if (f != Form && b != null) b.PerformClick();
				}
			};
			timer.Start();
			try { action(); } finally { timer.Stop(); timer.Dispose(); }
		}

		/// <summary>Processes window events until done() holds, at most ten seconds.</summary>
		public bool Pump(Func<bool> done)
		{
			var until = DateTime.Now.AddSeconds(10);
			while (!done() && DateTime.Now < until)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			return done();
		}

		[DllImport("libc")] static extern int dup(int fd);
		[DllImport("libc")] static extern int dup2(int fd, int to);
		[DllImport("libc")] static extern int close(int fd);

		/// <summary>
		/// Runs action with this process's standard input read from a file holding input and its
		/// standard output going to a file, as the console that the started tools inherit.
		/// </summary>
		public string Console(string input, Action action, Func<string, bool> done = null)
		{
			string inFile = Path.Combine(Dir, "stdin.txt"), outFile = Path.Combine(Dir, "stdout.txt");
			File.WriteAllText(inFile, input);
			int saveIn = dup(0), saveOut = dup(1);
			using (var i = File.OpenRead(inFile))
			using (var o = new FileStream(outFile, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
			{
				dup2((int)i.SafeFileHandle.DangerousGetHandle(), 0);
				dup2((int)o.SafeFileHandle.DangerousGetHandle(), 1);
				try
				{
					action();
					Pump(() => done == null || done(Output(outFile)));
				}
				finally
				{
					dup2(saveIn, 0);
					dup2(saveOut, 1);
					close(saveIn);
					close(saveOut);
				}
			}
			return Output(outFile);
		}

		static string Output(string file)
		{
			using (var f = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				return new StreamReader(f).ReadToEnd();
		}

		public string Chip(string memory)
		{
			return File.ReadAllLines(Path.Combine(Dir, "chip.txt")).First(l => l.StartsWith(memory + " ")).Substring(memory.Length + 1);
		}

		public void Dispose()
		{
			Form.Close();
			Form.Dispose();
			Application.DoEvents();
			try { Directory.Delete(Dir, true); } catch (IOException) { }
		}
	}
}
