// Stand-in for the game th_PMM.exe, which is not part of this tree. It records the arguments it
// was started with and the bytes of the cfgdata/config.cfg it reads from its working directory
// in th_PMM.log beside itself, then ends.
using System;
using System.IO;
using System.Linq;

static class Program
{
    static void Main(string[] args)
    {
        string config = File.Exists("cfgdata/config.cfg")
            ? string.Join(" ", File.ReadAllBytes("cfgdata/config.cfg").Select(b => b.ToString("X2")))
            : "(missing)";
        File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "th_PMM.log"),
            "args: " + string.Join(" ", args) + "\nconfig.cfg: " + config + "\n");
    }
}
