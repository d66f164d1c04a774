/*
 * Declares MainForm's private enums and the OSVERSIONINFOEX layout used to query the Windows
 * version. It also defines a comparer that orders strings naturally: first by the text before the
 * first digit run, then by that run's numeric value, so "COM2" comes before "COM10".
 */
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System;
using System.Management;
using System.Windows.Forms;
using System.Collections;

namespace Avrdude
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Values run from 1 to 6 in the listed order, so 0 is not a member.
		/// </summary>
		private enum ErrorType { RC_FAIL = 1, RC_FILE, RC_INIT, RC_DEV, RC_SYNTAX, RC_OPT_ERR };
		private enum MCU { Default = 0, TPI, PDI };

		// The needed structures and constants for creating OSVERSIONINFOEX
		// structure for getting operating system versioin info.
		private struct OSVERSIONINFOEX
		{
			/// <summary>
			/// Fields must keep this order and these widths to match the native layout. Windows
			/// expects this field to hold the struct's byte size before the call.
			/// </summary>
			public int dwOSVersionInfoSize;
			public int dwMajorVersion;
			public int dwMinorVersion;
			public int dwBuildNumber;
			public int dwPlatformId;
			/// <summary>
			/// Marshals as an inline buffer of 128 characters, as the native struct embeds it.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string szCSDVersion;
			public short wServicePackMajor;
			public short wServicePackMinor;
			public short wSuiteMask;
			public byte wProductType;
			public byte wReserved;
		}
		private enum infoMode { Verbose = 1, Quiet = 2, Reload = 3 };
	}

	public class StringComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			string xFull = Convert.ToString(x);
			string yFull = Convert.ToString(y);

			string xstr = xFull, ystr = yFull;

			// Return '0' quickly if both strings are exactly the same
			if (xFull == yFull) { return 0; }

			int? xint = null, yint = null;

			if (NumberCheck)
			{
				Match xmatch = regex.Match(xFull);
				if (xmatch.Success)
				{
					xstr = xmatch.Groups[1].Value;
					xint = Convert.ToInt32(xmatch.Groups[2].Value);
				}

				Match ymatch = regex.Match(yFull);
				if (ymatch.Success)
				{
					ystr = ymatch.Groups[1].Value;
					yint = Convert.ToInt32(ymatch.Groups[2].Value);
				}
			}

			// Check the first part of the strings - everything before the first number
			int retval = String.Compare(xstr, ystr);

			// Next check the numbers if any
			if (NumberCheck && retval == 0)
			{
				// When the prefixes are equal, a string with no number sorts first, so "COM" comes
				// before "COM1". When neither has a number, the full strings decide.
				if (!xint.HasValue && yint.HasValue)
				{
					retval = -1;
				}
				else if (xint.HasValue && !yint.HasValue)
				{
					retval = 1;
				}
				else if (!xint.HasValue && !yint.HasValue)
				{
					retval = String.Compare(xFull, yFull);
				}
				else
				{
					// Equal values such as "a01" and "a1" fall back to comparing the full strings.
					retval = (int)xint - (int)yint;
					if (retval == 0)
					{
						retval = String.Compare(xFull, yFull);
					}
				}
			}

			return retval;
		}

		private static bool NumberCheck = true;
		private static string _numRegex = @"^(.*?)([0-9]+).*?$";
		private static Regex regex = new Regex(_numRegex);
	}
}
