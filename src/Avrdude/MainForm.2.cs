using System.IO.Ports;
using System.Management;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Avrdude;

namespace Avrdude
{
	public partial class MainForm :  System.Windows.Forms.Form
	{
	}
}
