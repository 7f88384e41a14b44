/*
 * Exposes the application-wide UndoManager, ProjectManager and DebugOutput objects, each fetched
 * by key from the running App's resources on first access and then cached in a static field. Each
 * getter follows the same pattern: while its cache is null it looks the object up again. So a null
 * result, from no App running or a resource of the wrong type, is not cached, and the lookup
 * repeats on the next call.
 */
using GameConfig.IO;
using GameConfig.UndoSystem;
using System.Windows;

namespace GameConfig
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// Stays null until a lookup succeeds; after that the same instance is returned for the
        /// life of the process.
        /// </summary>
        private static UndoManager s_undoManager;
        public static UndoManager UndoManager
        {
            get
            {
                if (s_undoManager == null)
                {
                    App current = Application.Current as App;
                    if (current != null)
                    {
                        s_undoManager = current.Resources["UndoManager"] as UndoManager;
                    }
                }
                return s_undoManager;
            }
        }

        private static ProjectManager s_projectManager;
        public static ProjectManager ProjectManager
        {
            get
            {
                if (s_projectManager == null)
                {
                    App current = Application.Current as App;
                    if (current != null)
                    {
                        s_projectManager = current.Resources["ProjectManager"] as ProjectManager;
                    }
                }
                return s_projectManager;
            }
        }

        private static DebugOutput s_debugOutput;
        public static DebugOutput DebugOutput
        {
            get
            {
                if (s_debugOutput == null)
                {
                    App current = Application.Current as App;
                    if (current != null)
                    {
                        s_debugOutput = current.Resources["DebugOutput"] as DebugOutput;
                    }
                }
                return s_debugOutput;
            }
        }
    }
}
