/*
 * Holds four shared static string-to-integer lookup tables; each stays null until something
 * assigns it.
 */
using System.Collections.Generic;

internal class DeviceTables
{
    internal static Dictionary<string, int> ParamIndex;
    internal static Dictionary<string, int> OptionIndex;
    internal static Dictionary<string, int> ValueIndex;
    internal static Dictionary<string, int> ModeIndex;
}
