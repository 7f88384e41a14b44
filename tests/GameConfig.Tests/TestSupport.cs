using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The tests change the working directory and static state of the window, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameConfig.Tests
{
    /// <summary>
    /// A fresh working directory holding an empty cfgdata folder, as the programs expect; the old
    /// one comes back on Dispose.
    /// </summary>
    public sealed class WorkDir : IDisposable
    {
        private readonly string previous = Environment.CurrentDirectory;

        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "gctest-" + Guid.NewGuid().ToString("N"));

        public WorkDir()
        {
            Directory.CreateDirectory(System.IO.Path.Combine(Path, "cfgdata"));
            Environment.CurrentDirectory = Path;
        }

        public string File(string relative)
        {
            return System.IO.Path.Combine(Path, relative);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previous;
            Directory.Delete(Path, true);
        }
    }

    public static class Reflect
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Any).SetValue(target, value);
        }

        public static void SetStatic(Type type, string name, object value)
        {
            type.GetField(name, Any).SetValue(null, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(name, Any).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Runs action while closing every message box it shows; returns their count.</summary>
        public static int DismissingMessageBoxes(Action action)
        {
            int shown = 0;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        shown++;
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        /// <summary>Pumps window messages until done() holds, for at most the given seconds.</summary>
        public static bool PumpUntil(Func<bool> done, double seconds = 5)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
            return done();
        }
    }
}
