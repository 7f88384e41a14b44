/*
 * Routes the main window's WPF routed commands and one Windows message to the shared
 * App.ProjectManager and App.UndoManager, and to the current project's leaderboards configuration
 * when inputs and categories are added or deleted. CanExecute handlers decide when a command is
 * enabled, and Executed handlers only delegate. A message hook added once the native window exists
 * forwards device changes. On closing, the project manager decides whether the window stays open.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using GameConfig.IO;
using GameConfig.View.Windows;
using GameConfig.ViewModel;
using GameConfig.ViewModel.ConstraintEnforcement;
using GameConfig.ViewModel.Core;

namespace GameConfig
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: hands the window's commands and messages to
    /// App.ProjectManager and App.UndoManager.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        #region Window

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The HWND exists only from OnSourceInitialized on, so the hook is attached here
            // rather than in the constructor.
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
        }

        /// <summary>
        /// Only observes: handled is never set and IntPtr.Zero is returned for every message, so
        /// WPF still processes each message normally.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // WM_DEVICECHANGE
            if (msg == ProjectManager.DeviceChanged)
            {
                App.ProjectManager.RespondToDeviceChange();
            }

            return IntPtr.Zero;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // True from CancelWindowClosing keeps the window open; false lets it close.
            e.Cancel = App.ProjectManager.CancelWindowClosing();
        }

        #endregion

        #region Project commands

        private void ProjectLoadedCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Any command bound to this handler stays disabled until a project is loaded.
            e.CanExecute = App.ProjectManager.IsProjectLoaded;
        }

        /// <summary>
        /// The leaderboards editor's Add buttons send New to their grid. When the grid refuses (no
        /// leaderboard selected) the command bubbles up here, and must not start a new project.
        /// </summary>
        private void NewCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Any source that is not a DataGrid leaves New enabled.
            e.CanExecute = !(e.OriginalSource is DataGrid);
        }

        private void NewCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            App.ProjectManager.New();
        }

        private void OpenCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            App.ProjectManager.Open();
        }

        private void SaveCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            App.ProjectManager.Save();
        }

        private void SaveAsCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            App.ProjectManager.SaveAs();
        }

        private void CloseCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            App.ProjectManager.Close();
        }

        private void RunExternalCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            App.ProjectManager.Run();
        }

        #endregion

        #region Undo commands

        private void UndoCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = App.UndoManager.CanUndo;
        }

        private void UndoCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            App.UndoManager.Undo();
        }

        private void RedoCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = App.UndoManager.CanRedo;
        }

        private void RedoCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            App.UndoManager.Redo();
        }

        #endregion

        #region Input and category commands

        /// <summary>
        /// The parameter names what to add: "Input" or "Category".
        /// </summary>
        private void AddCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Precondition: a project is loaded, since CurrentProject is read here without a
            // check.
            LeaderboardsConfigurationViewModel configuration = App.ProjectManager.CurrentProject.LeaderboardsConfiguration;

            // Comparing from the literal side means a null or non-string parameter just fails to
            // match, and any parameter other than the two names does nothing.
            if ("Input".Equals(e.Parameter))
            {
                configuration.AddNewInput();
            }
            else if ("Category".Equals(e.Parameter))
            {
                configuration.AddNewCategory();
            }
        }

        /// <summary>
        /// The parameter is the selected input or category. The leaderboards editor's grids
        /// handle their own Delete before it reaches here.
        /// </summary>
        private void DeleteCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Any other parameter, including null, disables Delete.
            e.CanExecute = e.Parameter is InputViewModel || e.Parameter is CategoryViewModel;
        }

        private void DeleteCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LeaderboardsConfigurationViewModel configuration = App.ProjectManager.CurrentProject.LeaderboardsConfiguration;

            if (e.Parameter is InputViewModel input)
            {
                configuration.RemoveInput(input);
            }
            else if (e.Parameter is CategoryViewModel category)
            {
                // A category named by a permutation stays.
                if (category.PerformDependencyTest())
                {
                    configuration.RemoveCategory(category);
                }
                else
                {
                    // The user is told why, and the configuration is left unchanged.
                    App.ProjectManager.PromptUserOk("The category \"" + category.Name + "\" is used by a category permutation and cannot be deleted.",
                        "Constraint Violation", MessageBoxImage.Information);
                }
            }
        }

        /// <summary>
        /// The parameter is the row's view model; only an Error offers a resolution.
        /// </summary>
        private void ResolveCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            ViewModelBase target = e.Parameter as ViewModelBase;
            // Each test guards the next against null; any state other than Error, such as Valid,
            // leaves Resolve disabled.
            e.CanExecute = target != null && target.Status.ActiveConstraint != null && target.Status.ActiveConstraint.State == ConstraintState.Error;
        }

        private void ResolveCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModelBase target = e.Parameter as ViewModelBase;

            // The dialog's DataContext is whatever CreateResolution returns; for a
            // ColumnEnumerationMatchConstraint that is null unless its State is Error, and the
            // dialog's Resolve button then applies nothing but still closes with DialogResult
            // true.
            if (target != null && target.Status.ActiveConstraint != null)
            {
                var resolveConstraintDialog = new ResolveErrorWindow { DataContext = target.Status.ActiveConstraint.CreateResolution() };

                // Blocks until the dialog closes; its result is not read, because any change was
                // already written to the model when Resolve was pressed.
                resolveConstraintDialog.ShowDialog();
            }
        }

        #endregion
    }
}
