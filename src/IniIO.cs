/*
 * Typed overloads over Module1's string and int setting calls, chosen by the type of the default
 * or value; booleans round-trip as the text "True" or "False".
 */
using System;

public class IniIO
{
	public static int read(string section, string key, int defValue)
	{
		return Module1.ReadInt(section, key, defValue);
	}

	public static bool read(string section, string key, bool defValue)
	{
		// A missing key falls back to text matching defValue; any stored text other than exactly
		// "True" reads as false.
		if (defValue)
		{
			return Module1.ReadString(section, key, "True") == "True";
		}
		return Module1.ReadString(section, key, "False") == "True";
	}

	public static string read(string section, string key, string defValue)
	{
		return Module1.ReadString(section, key, defValue);
	}

	public static bool write(string section, string key, int value)
	{
		return Module1.WriteString(section, key, Convert.ToString(value));
	}

	public static bool write(string section, string key, bool value)
	{
		// Convert.ToString gives "True" or "False", the form the bool read compares against.
		return Module1.WriteString(section, key, Convert.ToString(value));
	}

	public static bool write(string section, string key, string value)
	{
		return Module1.WriteString(section, key, value);
	}
}
