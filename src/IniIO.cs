using System;
using System.Runtime.InteropServices;

public class IniIO
{
	public static int read(string section, string key, int defValue)
	{
		return Module1.ob(section, key, defValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool read(string section, string key, [MarshalAs(UnmanagedType.U1)] bool defValue)
	{
		// A stored bool counts as true only when its text is exactly "True"; any other text,
		// including other casing, reads as false. The default is passed as that same text, so a
		// missing key returns defValue.
		if (defValue)
		{
			string text = "True";
			return Module1.oa(section, key, text) == text;
		}
		return Module1.oa(section, key, "False") == "True";
	}

	public static string read(string section, string key, string defValue)
	{
		return Module1.oa(section, key, defValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool write(string section, string key, int value)
	{
		return Module1.oc(section, key, Convert.ToString(value));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool write(string section, string key, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		// Convert.ToString on a bool yields "True" or "False", matching what read compares
		// against.
		return Module1.oc(section, key, Convert.ToString(value));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool write(string section, string key, string value)
	{
		return Module1.oc(section, key, value);
	}
}
