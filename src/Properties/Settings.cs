/*
 * Stores the GUI's user-scoped settings through ApplicationSettingsBase. Each property reads and
 * writes a value under its own name in the base class's indexer, and its attribute gives the
 * default used until a saved value exists. Default hands out one synchronized instance, so every
 * caller that goes through it sees the same values.
 */
using System.Configuration;

namespace Avrdude.Properties
{
	/// <summary>
	/// User settings of avrdude-GUI, restored at start and saved on close.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized returns a wrapper whose property access is serialized across threads.
		/// </summary>
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default { get { return defaultInstance; } }

		/// <summary>
		/// The indexer key must match the property name, because the base class throws on a name it
		/// has no property for.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("")]
		public string Avrdude { get { return (string)this["Avrdude"]; } set { this["Avrdude"] = value; } }

		[UserScopedSetting, DefaultSettingValue("")]
		public string Programmer { get { return (string)this["Programmer"]; } set { this["Programmer"] = value; } }

		[UserScopedSetting, DefaultSettingValue("")]
		public string Port { get { return (string)this["Port"]; } set { this["Port"] = value; } }

		[UserScopedSetting, DefaultSettingValue("")]
		public string Device { get { return (string)this["Device"]; } set { this["Device"] = value; } }

		/// <summary>
		/// Default strings are parsed into the property's type, so "False" becomes false and "100"
		/// becomes 100.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("False")]
		public bool DisplayWindow { get { return (bool)this["DisplayWindow"]; } set { this["DisplayWindow"] = value; } }

		[UserScopedSetting, DefaultSettingValue("")]
		public string CommandLineOption { get { return (string)this["CommandLineOption"]; } set { this["CommandLineOption"] = value; } }

		[UserScopedSetting, DefaultSettingValue("")]
		public string FlashFile { get { return (string)this["FlashFile"]; } set { this["FlashFile"] = value; } }

		[UserScopedSetting, DefaultSettingValue("")]
		public string EEPROMFile { get { return (string)this["EEPROMFile"]; } set { this["EEPROMFile"] = value; } }

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool Mode { get { return (bool)this["Mode"]; } set { this["Mode"] = value; } }

		/// <summary>
		/// Defaults to a fixed executable path that may not exist on a given machine.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue(@"C:\Program Files\teraterm\ttermpro.exe")]
		public string terminal_tool { get { return (string)this["terminal_tool"]; } set { this["terminal_tool"] = value; } }

		[UserScopedSetting, DefaultSettingValue("")]
		public string terminal_options { get { return (string)this["terminal_options"]; } set { this["terminal_options"] = value; } }

		[UserScopedSetting, DefaultSettingValue("100")]
		public int Left { get { return (int)this["Left"]; } set { this["Left"] = value; } }

		[UserScopedSetting, DefaultSettingValue("100")]
		public int Top { get { return (int)this["Top"]; } set { this["Top"] = value; } }

		[UserScopedSetting, DefaultSettingValue("0")]
		public int Height { get { return (int)this["Height"]; } set { this["Height"] = value; } }

		[UserScopedSetting, DefaultSettingValue("0")]
		public int Width { get { return (int)this["Width"]; } set { this["Width"] = value; } }
	}
}
