using System;
using System.Collections.Generic;
using System.IO;

// The file half of IniIO: one plain INI file, BootSetting.ini in the working directory, made of
// [Section] lines and key=value lines. Section and key names match without regard to case and
// the first match wins; the file is read and written as UTF-8.
internal static class Module1
{
	private const string FileName = "BootSetting.ini";

	// The value of key in section, or defValue when the file, the section or the key is missing.
	public static string ReadString(string section, string key, string defValue)
	{
		if (!File.Exists(FileName))
		{
			return defValue;
		}
		List<string> lines = new List<string>(File.ReadAllLines(FileName));
		int insertAt;
		int index = Find(lines, section, key, out insertAt);
		return index < 0 ? defValue : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
	}

	// The value of key in section as a number, or defValue when it is missing or no number.
	public static int ReadInt(string section, string key, int defValue)
	{
		int value;
		return int.TryParse(ReadString(section, key, null), out value) ? value : defValue;
	}

	// Sets key in section to value, making the file, the section or the key as needed and keeping
	// every other line; false when the file cannot be read or written.
	public static bool WriteString(string section, string key, string value)
	{
		try
		{
			List<string> lines = File.Exists(FileName) ? new List<string>(File.ReadAllLines(FileName)) : new List<string>();
			string entry = key + "=" + value;
			int insertAt;
			int index = Find(lines, section, key, out insertAt);
			if (index >= 0)
			{
				lines[index] = entry;
			}
			else if (insertAt < 0)
			{
				lines.Add("[" + section + "]");
				lines.Add(entry);
			}
			else
			{
				lines.Insert(insertAt, entry);
			}
			File.WriteAllLines(FileName, lines);
			return true;
		}
		catch (IOException)
		{
			return false;
		}
		catch (UnauthorizedAccessException)
		{
			return false;
		}
	}

	// The index of the first line of key in section, or -1. insertAt is where a new key goes: after
	// the last non-blank line of the section, or -1 when there is no such section.
	private static int Find(List<string> lines, string section, string key, out int insertAt)
	{
		bool inSection = false;
		insertAt = -1;
		for (int i = 0; i < lines.Count; i++)
		{
			string text = lines[i].Trim();
			if (text.StartsWith("[") && text.EndsWith("]"))
			{
				inSection = string.Equals(text.Substring(1, text.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
				if (inSection)
				{
					insertAt = i + 1;
				}
			}
			else if (inSection)
			{
				int equals = text.IndexOf('=');
				if (equals > 0 && string.Equals(text.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
				if (text.Length > 0)
				{
					insertAt = i + 1;
				}
			}
		}
		return -1;
	}
}
