using System;
using System.Windows.Forms;

namespace Avrdude
{
	static class Program
	{
		/// <summary>
		/// The main entry point of avrdude-GUI.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm(args));
		}
	}
}
