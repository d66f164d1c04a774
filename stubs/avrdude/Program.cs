/*
 * Stand-in for the DORRAREL avrdude.exe that avrdude-GUI drives. It is not avrdude: it reads its
 * programmers and parts from the .conf beside it and works on a simulated target chip kept in a
 * state file (AVRDUDE_STATE, default avrdude-chip.txt beside it; a new chip is the part named by
 * AVRDUDE_CHIP, default m328p). Messages go to standard error in avrdude's style.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace AvrdudeStandIn
{
	class Block
	{
		public string Kind, Name;
		public Dictionary<string, string> F = new Dictionary<string, string>();
		public List<Block> Mem = new List<Block>();
		public string this[string key] { get { string v; return F.TryGetValue(key, out v) ? v : null; } }
		public Block Memory(string name) { return Mem.FirstOrDefault(m => m.Name == name); }
		public int Int(string key, int def) { string v = this[key]; return v == null ? def : Program.ParseNum(v); }
	}

	class Program
	{
		static TextWriter err = Console.Error;
		static List<Block> conf = new List<Block>();
		static string statePath;
		static Dictionary<string, byte[]> chip = new Dictionary<string, byte[]>();
		static bool quiet, verbose, force, noVerify;

		static int Main(string[] args)
		{
			string exe = System.Reflection.Assembly.GetEntryAssembly().Location;
			string confPath = Path.ChangeExtension(exe, ".conf");
			string opt_c = null, opt_p = null, opt_P = null, opt_E = null;
			var ops = new List<string>();
			bool erase = false, terminal = false;
			for (int i = 0; i < args.Length; i++)
			{
				string a = args[i];
				Func<string> next = () => a.Length > 2 ? a.Substring(2) : (++i < args.Length ? args[i] : "");
				switch (a.Length >= 2 ? a.Substring(0, 2) : a)
				{
					case "-c": opt_c = next(); break;
					case "-p": opt_p = next(); break;
					case "-P": opt_P = next(); break;
					case "-C": confPath = next(); break;
					case "-U": ops.Add(next()); break;
					case "-E": opt_E = next(); break;
					// Bitclock, baud rate and extended options are read and then dropped here,
					// whereas avrdude applies them to the programmer.
					case "-B": case "-b": case "-x": next(); break;
					case "-e": erase = true; break;
					case "-t": terminal = true; break;
					case "-q": quiet = true; break;
					case "-v": verbose = true; break;
					case "-F": force = true; break;
					case "-V": noVerify = true; break;
					// -n is ignored here, so writes still reach the chip, whereas avrdude's -n
					// writes nothing to the device.
					case "-u": case "-n": case "-s": break;
					default:
						err.WriteLine("avrdude: invalid option -- '{0}'", a.TrimStart('-'));
						return 1;
				}
			}
			if (!File.Exists(confPath))
			{
				err.WriteLine("avrdude: can't open config file \"{0}\": No such file or directory", confPath);
				return 1;
			}
			ReadConf(File.ReadAllText(confPath));
			if (args.Length == 1 && verbose)
			{
				err.WriteLine("avrdude: Version 6.3-DORRAREL (stand-in), compiled for avrdude-GUI");
				err.WriteLine("         System wide configuration file is \"{0}\"", confPath);
				err.WriteLine("avrdude: no programmer has been specified on the command line or the config file");
				return 1;
			}
			if (opt_c == "?")
			{
				err.WriteLine("Valid programmers are:");
				foreach (Block b in conf.Where(b => b.Kind == "programmer").OrderBy(b => b["id"], StringComparer.Ordinal))
					err.WriteLine("  {0,-16} = {1}", b["id"], b["desc"]);
				return 1;
			}
			if (opt_p == "?")
			{
				err.WriteLine("Valid parts are:");
				foreach (Block b in Parts().OrderBy(b => b["id"], StringComparer.Ordinal))
					err.WriteLine("  {0,-8} = {1}", b["id"], b["desc"]);
				return 1;
			}
			Block prog = conf.FirstOrDefault(b => b.Kind == "programmer" && b["id"] == opt_c);
			if (prog == null)
			{
				err.WriteLine("avrdude: Can't find programmer id \"{0}\"", opt_c);
				return 1;
			}
			if (!PortUsable(prog["connection_type"] ?? "usb", opt_P))
			{
				err.WriteLine("avrdude: ser_open(): can't open device \"{0}\": No such file or directory", opt_P);
				return 1;
			}
			if (opt_p == null)
			{
				if (opt_E != null)
				{
					err.WriteLine("avrdude: programmer \"{0}\" released the target ({1}).", opt_c, opt_E);
					return 0;
				}
				err.WriteLine("avrdude: No AVR part has been specified, use \"-p Part\"");
				return 1;
			}
			Block wanted = null;
			if (!opt_p.StartsWith("auto"))
			{
				wanted = Parts().FirstOrDefault(b => b["id"] == opt_p);
				if (wanted == null)
				{
					err.WriteLine("avrdude: AVR Part \"{0}\" not found.", opt_p);
					return 1;
				}
			}
			statePath = Environment.GetEnvironmentVariable("AVRDUDE_STATE");
			if (string.IsNullOrEmpty(statePath))
				statePath = Path.Combine(Path.GetDirectoryName(exe), "avrdude-chip.txt");
			statePath = statePath.Replace('\\', '/');
			if (!LoadChip(Environment.GetEnvironmentVariable("AVRDUDE_CHIP") ?? "m328p"))
				return 1;
			Block part = Parts().FirstOrDefault(b => Signature(b).SequenceEqual(chip["signature"]));
			bool tpiChip = part != null && IsTpi(part["id"]), xmegaChip = part != null && part["id"].StartsWith("x");
			if ((opt_p == "auto-tpi" && !tpiChip) || (opt_p == "auto-xmega" && !xmegaChip)
				|| (opt_p == "auto" && part != null && (tpiChip || xmegaChip)))
			{
				err.WriteLine("avrdude: initialization failed, rc=-1");
				err.WriteLine("         Double check connections and try again, or use -F to override");
				return 1;
			}
			if (!quiet)
			{
				err.WriteLine("avrdude: AVR device initialized and ready to accept instructions");
				Bar("Reading", 3);
			}
			string sig = BitConverter.ToString(chip["signature"]).Replace("-", "").ToLower();
			err.WriteLine("avrdude: Device signature = 0x{0}{1}", sig, part == null ? "" : " (probably " + part["id"] + ")");
			if (wanted != null && wanted != part)
			{
				err.WriteLine("avrdude: Expected signature for {0} is {1}", wanted["desc"], BitConverter.ToString(Signature(wanted)).Replace("-", " "));
				if (!force)
				{
					err.WriteLine("         Double check chip, or use -F to override this check.");
					return 1;
				}
			}
			part = wanted ?? part;
			if (part == null)
			{
				if (ops.Count > 0 || erase || terminal)
				{
					err.WriteLine("avrdude: error: device signature 0x{0} matches no part", sig);
					return 1;
				}
				err.WriteLine("#=>  Unknown (?) -- -- --/-- --/--");
				return 0;
			}
			int rc = 0;
			if (erase)
			{
				err.WriteLine("avrdude: erasing chip");
				foreach (Block m in part.Mem.Where(m => new[] { "flash", "application", "apptable", "boot" }.Contains(m.Name)))
					chip[m.Name] = Filled(m.Int("size", 0), 0xFF);
				Block lk = part.Memory("lock");
				if (lk != null) chip["lock"] = Fresh(lk);
			}
			foreach (string op in ops)
			{
				rc = Operation(part, op, prog);
				if (rc != 0) break;
			}
			if (terminal)
				rc = Terminal(part);
			if (ops.Count == 0 && !erase && !terminal)
				err.WriteLine(DetectLine(part, opt_P));
			SaveChip();
			if (rc == 0)
			{
				// Prints the safemode message without checking anything, whereas avrdude's
				// safemode reads the fuses and reports any change.
				if (!quiet) err.WriteLine("avrdude: safemode: Fuses OK");
				err.WriteLine("avrdude done.  Thank you.");
			}
			return rc;
		}

		internal static int ParseNum(string v)
		{
			v = v.Trim();
			return v.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(v.Substring(2), 16) : int.Parse(v);
		}

		static IEnumerable<Block> Parts() { return conf.Where(b => b.Kind == "part"); }

		static bool IsTpi(string id) { return id == "t4" || id == "t5" || id == "t9" || id == "t10"; }

		static byte[] Signature(Block part)
		{
			return (part["signature"] ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => (byte)ParseNum(s)).ToArray();
		}

		static byte[] Filled(int size, byte value) { return Enumerable.Repeat(value, size).ToArray(); }

		// A memory as a new chip holds it: its default value in every byte.
		static byte[] Fresh(Block m) { return Filled(m.Int("size", 1), (byte)m.Int("default", 0xFF)); }

		// avrdude's block syntax: "programmer" / "part" / memory "name" open a block, a lone ';' closes it.
		static void ReadConf(string text)
		{
			var sb = new StringBuilder();
			bool quote = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '"') quote = !quote;
				if (c == '#' && !quote) { while (i < text.Length && text[i] != '\n') i++; sb.Append(' '); continue; }
				sb.Append(c == '\n' || c == '\t' || c == '\r' ? ' ' : c);
			}
			var stack = new Stack<Block>();
			var keyword = new Regex("^(programmer|part|memory\\s+\"(\\w+)\")\\s*");
			foreach (string raw in sb.ToString().Split(';'))
			{
				string s = raw.Trim();
				Match m;
				while ((m = keyword.Match(s)).Success)
				{
					var b = new Block { Kind = m.Groups[1].Value.Split(' ')[0], Name = m.Groups[2].Value };
					if (b.Kind == "memory") stack.Peek().Mem.Add(b); else conf.Add(b);
					stack.Push(b);
					s = s.Substring(m.Length);
				}
				int eq = s.IndexOf('=');
				if (eq > 0 && stack.Count > 0)
					stack.Peek().F[s.Substring(0, eq).Trim()] = s.Substring(eq + 1).Trim().Trim('"');
				else if (s.Length == 0 && stack.Count > 0)
					stack.Pop();
			}
		}

		static bool PortUsable(string kind, string port)
		{
			bool serial = port != null && Regex.IsMatch(port, @"^(COM\d+|/dev/tty\w+)$");
			switch (kind)
			{
				case "serial": return serial;
				case "ftdi": return port == null || serial || port == "usb" || Regex.IsMatch(port, @"^ft\d+$");
				// Only a bare "usb" is accepted here, whereas avrdude also accepts forms such as
				// usb:serialnumber.
				default: return port == null || port == "usb" || port == "avrdoper";
			}
		}

		static bool LoadChip(string newPart)
		{
			if (!File.Exists(statePath))
			{
				Block part = Parts().FirstOrDefault(b => b["id"] == newPart);
				if (part == null)
				{
					err.WriteLine("avrdude: error: AVRDUDE_CHIP names no part: {0}", newPart);
					return false;
				}
				foreach (Block m in part.Mem)
					chip[m.Name] = Fresh(m);
				chip["signature"] = Signature(part);
				return true;
			}
			foreach (string line in File.ReadAllLines(statePath))
			{
				string[] kv = line.Split(new[] { ' ' }, 2);
				if (kv.Length == 2)
					chip[kv[0]] = Enumerable.Range(0, kv[1].Trim().Length / 2).Select(i => Convert.ToByte(kv[1].Substring(i * 2, 2), 16)).ToArray();
			}
			return true;
		}

		static void SaveChip()
		{
			File.WriteAllLines(statePath, chip.Select(kv => kv.Key + " " + BitConverter.ToString(kv.Value).Replace("-", "")));
		}

		static byte[] Mem(Block part, string name)
		{
			if (part.Memory(name) == null) return null;
			byte[] data;
			if (!chip.TryGetValue(name, out data))
				chip[name] = data = Fresh(part.Memory(name));
			return data;
		}

		static string Fuse(Block part, string name, bool withMask)
		{
			byte[] m = Mem(part, name);
			if (m == null) return withMask ? "--/--" : "--";
			string v = m[0].ToString("X2");
			return withMask ? v + "/" + part.Memory(name).Int("bitmask", 0xFF).ToString("X2") : v;
		}

		// #=>  <desc> (<id>) <L> <H> <E>[/<Emask>] <LK>/<LKmask>[ COM<n>]
		static string DetectLine(Block part, string port)
		{
			var sb = new StringBuilder("#=>  " + part["desc"] + " (" + part["id"] + ")");
			if (part["id"].StartsWith("x"))
			{
				for (int i = 0; i < 6; i++) sb.Append(" " + Fuse(part, "fuse" + i, false));
				sb.Append(" " + Fuse(part, "lock", true));
				sb.AppendFormat(" {0}B {1}B", part.Memory("flash").Int("size", 0), part.Memory("eeprom").Int("size", 0));
			}
			else
			{
				bool one = part.Memory("fuse") != null;
				sb.Append(" " + Fuse(part, one ? "fuse" : "lfuse", false) + " " + Fuse(part, "hfuse", false));
				sb.Append(" " + Fuse(part, "efuse", part.Memory("efuse") != null) + " " + Fuse(part, "lock", true));
			}
			Match com = Regex.Match(port ?? "", @"^(COM|/dev/tty\D*)(\d+)$");
			if (com.Success) sb.Append(" COM" + com.Groups[2].Value);
			return sb.ToString();
		}

		static void Bar(string what, int ms)
		{
			err.WriteLine();
			// The time shown is fixed, whereas avrdude prints the measured duration.
			err.WriteLine("{0} | {1} | 100% 0.{2:D2}s", what, new string('#', 50), ms);
			err.WriteLine();
		}

		// -U mem:op:file[:fmt]
		static int Operation(Block part, string spec, Block prog)
		{
			string[] f = spec.Split(':');
			if (f.Length < 3)
			{
				err.WriteLine("avrdude: invalid -U option \"{0}\"", spec);
				return 1;
			}
			string mem = f[0], op = f[1], fmt = "a";
			string file = string.Join(":", f, 2, f.Length - 2);
			if (f.Length > 3 && f[f.Length - 1].Length == 1)
			{
				fmt = f[f.Length - 1];
				file = string.Join(":", f, 2, f.Length - 3);
			}
			file = file.Replace('\\', '/');
			byte[] data = Mem(part, mem);
			if (data == null)
			{
				err.WriteLine("avrdude: unknown memory type {0}", mem);
				return 1;
			}
			Block lk = part.Memory("lock");
			bool locked = lk != null && (Mem(part, "lock")[0] & lk.Int("bitmask", 0xFF) & 0x03) != (lk.Int("bitmask", 0xFF) & 0x03);
			if (locked && (mem == "flash" || mem == "eeprom"))
			{
				err.WriteLine("avrdude: error: the chip is locked, {0} can't be accessed until a chip erase", mem);
				return 1;
			}
			if ((prog["id"] == "hidspx" || prog["id"] == "picspx") && mem == "lock" && op == "r")
			{
				File.WriteAllText(file, string.Format("{0}:{1} H:{2} E:{3} {4} {5}\r\n", part["desc"], Fuse(part, part.Memory("fuse") != null ? "fuse" : "lfuse", false),
					Fuse(part, "hfuse", false), Fuse(part, "efuse", false), part.Memory("efuse") == null ? "--" : part.Memory("efuse").Int("bitmask", 0xFF).ToString("X2"), Fuse(part, "lock", false)));
				return 0;
			}
			if (op == "r")
			{
				err.WriteLine("avrdude: reading {0} memory:", mem);
				Bar("Reading", 5);
				int len = data.Length;
				if (mem == "flash") while (len > 0 && data[len - 1] == 0xFF) len--;
				byte[] outData = data.Take(len).ToArray();
				err.WriteLine("avrdude: writing output file \"{0}\"", file);
				// Output formats other than i, a and h, such as s for Motorola S-record or d, b
				// and o, are written as raw bytes here, whereas avrdude writes each in its own
				// format.
				string text = fmt == "i" || fmt == "a" ? IntelHex(outData) : fmt == "h" ? string.Join(",", outData.Select(b => "0x" + b.ToString("x2"))) + "\n" : null;
				if (file == "-") Console.Out.Write(text ?? Encoding.ASCII.GetString(outData));
				else if (text != null) File.WriteAllText(file, text);
				else File.WriteAllBytes(file, outData);
				return 0;
			}
			byte[] input = ReadInput(file, fmt);
			if (input == null) return 1;
			if (input.Length > data.Length)
			{
				err.WriteLine("avrdude: ERROR: address 0x{0:x4} out of range at line of {1}", data.Length, file);
				return 1;
			}
			if (op == "w")
			{
				err.WriteLine("avrdude: writing {0} ({1} bytes):", mem, input.Length);
				for (int i = 0; i < input.Length; i++)
					data[i] = mem == "lock" ? (byte)(data[i] & input[i]) : input[i];   // lock bits are only cleared by a chip erase
				Bar("Writing", 10);
				err.WriteLine("avrdude: {0} bytes of {1} written", input.Length, mem);
				if (noVerify) return 0;
			}
			else if (op != "v")
			{
				err.WriteLine("avrdude: invalid I/O mode '{0}' in update specification", op);
				return 1;
			}
			err.WriteLine("avrdude: verifying {0} memory against {1}:", mem, file);
			Bar("Reading", 5);
			for (int i = 0; i < input.Length; i++)
			{
				if (data[i] != input[i])
				{
					err.WriteLine("avrdude: verification error, first mismatch at byte 0x{0:x4}", i);
					err.WriteLine("         0x{0:x2} != 0x{1:x2}", data[i], input[i]);
					err.WriteLine("avrdude: verification error; content mismatch");
					return 1;
				}
			}
			err.WriteLine("avrdude: {0} bytes of {1} verified", input.Length, mem);
			return 0;
		}

		static byte[] ReadInput(string file, string fmt)
		{
			if (fmt == "m")
				return file.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => (byte)ParseNum(s)).ToArray();
			if (!File.Exists(file))
			{
				err.WriteLine("avrdude: can't open input file {0}: No such file or directory", file);
				err.WriteLine("avrdude: read from file '{0}' failed", file);
				return null;
			}
			err.WriteLine("avrdude: reading input file \"{0}\"", file);
			string text = File.ReadAllText(file);
			if (fmt == "h" || (fmt == "a" && text.TrimStart().StartsWith("0x")))
				return text.Split(new[] { ' ', ',', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(s => (byte)ParseNum(s)).ToArray();
			if (fmt == "i" || (fmt == "a" && text.TrimStart().StartsWith(":")))
				return ParseIntelHex(file, text);
			// Input formats other than i, h, m and an auto-detected a are read as raw bytes, so an
			// S-record file is taken byte for byte, unlike avrdude, which parses it.
			return File.ReadAllBytes(file);
		}

		static byte[] ParseIntelHex(string file, string text)
		{
			var image = new List<byte>();
			int upper = 0, lineNo = 0;
			foreach (string raw in text.Split('\n'))
			{
				string line = raw.Trim();
				lineNo++;
				if (line.Length == 0) continue;
				byte[] rec;
				try
				{
					rec = Enumerable.Range(0, (line.Length - 1) / 2).Select(i => Convert.ToByte(line.Substring(1 + i * 2, 2), 16)).ToArray();
				}
				catch (Exception) { rec = null; }
				if (line[0] != ':' || rec == null || rec.Length < 5 || rec.Length != rec[0] + 5 || rec.Sum(b => b) % 256 != 0)
				{
					err.WriteLine("avrdude: ERROR: invalid record at line {0} of \"{1}\"", lineNo, file);
					err.WriteLine("avrdude: read from file '{0}' failed", file);
					return null;
				}
				int type = rec[3], addr = upper + (rec[1] << 8) + rec[2];
				if (type == 0)
				{
					while (image.Count < addr + rec[0]) image.Add(0xFF);
					for (int i = 0; i < rec[0]; i++) image[addr + i] = rec[4 + i];
				}
				else if (type == 2) upper = ((rec[4] << 8) + rec[5]) << 4;
				else if (type == 4) upper = ((rec[4] << 8) + rec[5]) << 16;
				else if (type == 1) break;
			}
			return image.ToArray();
		}

		// Intel HEX with 32-byte records and extended linear address records past 64 KB.
		static string IntelHex(byte[] data)
		{
			var sb = new StringBuilder();
			Action<int, int, IEnumerable<byte>> rec = (addr, type, bytes) =>
			{
				byte[] r = new[] { (byte)bytes.Count(), (byte)(addr >> 8), (byte)addr, (byte)type }.Concat(bytes).ToArray();
				sb.Append(":" + BitConverter.ToString(r).Replace("-", "") + ((byte)(-r.Sum(b => b))).ToString("X2") + "\r\n");
			};
			for (int a = 0; a < data.Length; a += 32)
			{
				if (a > 0 && a % 0x10000 == 0) rec(0, 4, new[] { (byte)(a >> 24), (byte)(a >> 16) });
				rec(a & 0xFFFF, 0, data.Skip(a).Take(32));
			}
			rec(0, 1, new byte[0]);
			return sb.ToString();
		}

		// Terminal mode: commands from standard input.
		static int Terminal(Block part)
		{
			string line;
			while (true)
			{
				Console.Out.Write("avrdude> ");
				if ((line = Console.In.ReadLine()) == null) break;
				string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				Console.Out.WriteLine(line);
				if (w.Length == 0) continue;
				// Only quit, sck and dump are understood here. Avrdude's terminal also offers
				// commands such as write, erase, sig and part, which get "invalid command" here.
				if (w[0] == "quit" || w[0] == "q") break;
				// sck here only echoes the value, whereas avrdude sets the programmer's SCK
				// period.
				if (w[0] == "sck" && w.Length == 2)
					Console.Out.WriteLine(">>> sck {0}\nSCK period set to {0} us", w[1]);
				else if (w[0] == "dump" && w.Length >= 2 && Mem(part, w[1]) != null)
				{
					byte[] data = Mem(part, w[1]);
					// A dump without an address starts at 0 every time here, whereas avrdude
					// continues after the previous dump.
					int addr = w.Length > 2 ? ParseNum(w[2]) : 0, len = Math.Min(w.Length > 3 ? ParseNum(w[3]) : 64, Math.Max(0, data.Length - addr));
					for (int a = addr; a < addr + len; a += 16)
					{
						var row = data.Skip(a).Take(Math.Min(16, addr + len - a)).ToArray();
						Console.Out.WriteLine("{0:x4}  {1,-48}  |{2}|", a, string.Join(" ", row.Select(b => b.ToString("x2"))),
							new string(row.Select(b => b >= 0x20 && b < 0x7F ? (char)b : '.').ToArray()));
					}
				}
				else
					Console.Out.WriteLine("{0}: invalid command", w[0]);
			}
			Console.Out.WriteLine();
			return 0;
		}
	}
}
