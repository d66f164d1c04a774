/*
 * Opens a window that lists each part block of the avrdude.conf found beside the configured
 * avrdude executable. Each row shows a part's id, description, signature, and flash and EEPROM
 * sizes. The constructor builds the list, finds the file through ConfPath, and fills the rows from
 * ReadParts, which scans the file line by line while tracking the open part and memory block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Avrdude.Branch
{
	/// <summary>
	/// Shows the AVR part information of avrdude.conf as a list:
	/// one row a part (id, name, signature and the memory sizes).
	/// </summary>
	public class BoardsView : Form
	{
		private ListView PartListView;

		public BoardsView()
		{
			PartListView = new ListView();
			PartListView.Dock = DockStyle.Fill;
			PartListView.View = View.Details;
			PartListView.FullRowSelect = true;
			PartListView.GridLines = true;
			PartListView.Font = new System.Drawing.Font("Courier New", 9F);
			foreach (string column in new string[] { "id", "Part name", "Signature", "Flash", "EEPROM" })
			{
				PartListView.Columns.Add(column, 110);
			}
			Controls.Add(PartListView);
			ClientSize = new System.Drawing.Size(580, 420);
			StartPosition = FormStartPosition.CenterParent;
			Text = "Boards view - " + ConfPath();
			foreach (string[] part in ReadParts(ConfPath()))
			{
				PartListView.Items.Add(new ListViewItem(part));
			}
		}

		// avrdude.conf beside the avrdude.exe in use.
		private static string ConfPath()
		{
			// Falls back to avrdude.exe in this program's folder when the setting is empty or
			// names no existing file. The .conf path is then taken beside whichever executable is
			// chosen.
			string exe = Properties.Settings.Default.Avrdude;
			if (string.IsNullOrEmpty(exe) || !File.Exists(exe))
			{
				exe = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "avrdude.exe");
			}
			return Path.ChangeExtension(exe, ".conf");
		}

		// Reads the part blocks of avrdude.conf: id, desc, signature and the size of each memory.
		private static List<string[]> ReadParts(string conf)
		{
			var parts = new List<string[]>();
			if (!File.Exists(conf))
			{
				return parts;
			}
			string[] part = null;
			string memory = null;
			// Matches a "key = value;" line and takes the value without its quotes, so desc =
			// "ATmega328P"; gives desc and ATmega328P.
			var field = new Regex("^\\s*(\\w+)\\s*=\\s*\"?([^\";]*)\"?\\s*;");
			foreach (string raw in File.ReadAllLines(conf))
			{
				string line = raw.Split('#')[0].Trim();
				if (line == "part" || line.StartsWith("part "))
				{
					// The size columns stay "--" for parts that declare no such memory.
					part = new string[] { "", "", "", "--", "--" };
					parts.Add(part);
				}
				else if (line.StartsWith("memory "))
				{
					memory = line.Substring(7).Trim().Trim('"');
				}
				else if (line == ";")
				{
					// A lone ; closes the innermost open block: the memory if one is open,
					// otherwise the part. After a part closes, field lines are ignored until the
					// next part opens.
					if (memory != null) memory = null; else part = null;
				}
				else if (part != null)
				{
					Match m = field.Match(line);
					if (!m.Success) continue;
					string value = m.Groups[2].Value.Trim();
					// Keys inside a memory block get the memory's name as a prefix, so size inside
					// memory "flash" becomes flash.size.
					switch (memory == null ? m.Groups[1].Value : memory + "." + m.Groups[1].Value)
					{
						case "id": part[0] = value; break;
						case "desc": part[1] = value; break;
						case "signature": part[2] = value; break;
						case "flash.size": part[3] = value; break;
						case "eeprom.size": part[4] = value; break;
					}
				}
			}
			return parts;
		}
	}
}
