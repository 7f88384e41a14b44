// Stand-in for the game pad libraries SharpDX.DirectInput and SharpDX.XInput, which NuGet does
// not serve here: a game pad is a device. It holds only the members thuks_config calls. The pad
// is a plain text file named by the environment variable GAMEPAD_STUB_FILE, one key=value a
// line, read again at every poll, so a run presses a button or pushes a stick by rewriting it:
//   api=DirectInput      (or XInput: the pad then sits in slot One)
//   name=My Pad          (the DirectInput product name)
//   buttons=0 3          (pressed buttons: numbers for DirectInput, A B X Y LeftShoulder
//                         RightShoulder Start Back for XInput)
//   x=32767              (DirectInput stick, 0 to 65535, centre 32767; y likewise)
//   lx=0                 (XInput sticks, -32768 to 32767; ly, rx and ry likewise)
// No variable or no file means that no pad is attached.
using System;
using System.Collections.Generic;
using System.IO;

namespace SharpDX
{
    internal static class PadFile
    {
        public static Dictionary<string, string> Read()
        {
            string path = Environment.GetEnvironmentVariable("GAMEPAD_STUB_FILE");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // A run may rewrite the file at any time, so it is read without locking it.
            string text;
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
            {
                text = reader.ReadToEnd();
            }
            foreach (string line in text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                {
                    values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
            return values;
        }

        public static bool Is(Dictionary<string, string> pad, string api)
        {
            return string.Equals(Get(pad, "api", null), api, StringComparison.OrdinalIgnoreCase);
        }

        public static string Get(Dictionary<string, string> pad, string key, string defValue)
        {
            string value;
            return pad != null && pad.TryGetValue(key, out value) ? value : defValue;
        }

        public static string[] Buttons(Dictionary<string, string> pad)
        {
            return Get(pad, "buttons", "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
