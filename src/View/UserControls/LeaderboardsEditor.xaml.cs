/*
 * Code-behind for a three-grid editor: a grid of leaderboards, plus grids for the columns and
 * category permutations of the leaderboard each of those two grids has as its DataContext. Each
 * grid has command handlers for copy, paste, add, delete and constraint resolution; the columns
 * grid can also reorder, and each grid has a text filter. Copy turns the selected view models into
 * model clones placed on the clipboard, while paste, add, delete and reordering are handed to the
 * view models. The control subscribes through weak collection-changed events to the three
 * collections. When an item is added to one of them, the new row's editable cell is opened after
 * the dispatcher has caught up.
 */
using GameConfig.Model;
using GameConfig.View.Windows;
using GameConfig.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GameConfig.View.UserControls
{
    /// <summary>
    /// Interaction logic for LeaderboardsEditor.xaml
    /// </summary>
    public partial class LeaderboardsEditor : UserControl, IWeakEventListener
    {
        public LeaderboardsEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts listening for additions to the leaderboard collection of a new
        /// LeaderboardsConfigurationViewModel. Any other DataContext is ignored.
        /// CollectionChangedEventManager holds this listener weakly, so the subscription does not
        /// keep the control alive.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var config = e.NewValue as LeaderboardsConfigurationViewModel;

            if (config != null)
            {
                CollectionChangedEventManager.AddListener(config.Leaderboards, this);
            }
        }

        /// <summary>
        /// Follows the grid's DataContext from one leaderboard to the next. It subscribes to the
        /// new leaderboard's CategoryPermutations and unsubscribes from the old one's, so additions
        /// only open cells for the leaderboard the grid shows. Either side is skipped when it is
        /// not a LeaderboardViewModel, for example null.
        /// </summary>
        private void CategoryPermutationsDataGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is LeaderboardViewModel)
            {
                LeaderboardViewModel leaderboard = e.NewValue as LeaderboardViewModel;
                CollectionChangedEventManager.AddListener(leaderboard.CategoryPermutations, this);
            }

            if (e.OldValue is LeaderboardViewModel)
            {
                LeaderboardViewModel old = e.OldValue as LeaderboardViewModel;
                CollectionChangedEventManager.RemoveListener(old.CategoryPermutations, this);
            }
        }

        /// <summary>
        /// Same subscription swap as for the permutations grid, but over the Columns collection of
        /// the leaderboard that is now and was before the ColumnsDataGrid's DataContext.
        /// </summary>
        private void ColumnsDataGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is LeaderboardViewModel)
            {
                LeaderboardViewModel leaderboard = e.NewValue as LeaderboardViewModel;
                CollectionChangedEventManager.AddListener(leaderboard.Columns, this);
            }

            if (e.OldValue is LeaderboardViewModel)
            {
                LeaderboardViewModel old = e.OldValue as LeaderboardViewModel;
                CollectionChangedEventManager.RemoveListener(old.Columns, this);
            }
        }

        /// <summary>
        /// Called by CollectionChangedEventManager for every collection this control subscribed to.
        /// It returns true in every case, so the event counts as handled even when the arguments
        /// are not collection-change arguments and nothing is done.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (e is NotifyCollectionChangedEventArgs)
            {
                // Background priority runs SelectCell only after higher-priority dispatcher work
                // such as layout. That gives the grid a chance to create a row for the item just
                // added before a cell in it is edited.
                Dispatcher.BeginInvoke((Action)(() => SelectCell(sender, e as NotifyCollectionChangedEventArgs)), System.Windows.Threading.DispatcherPriority.Background);
            }

            return true;
        }

        /// <summary>
        /// Acts only on Add notifications, and only on the first of the added items, so a batch add
        /// opens one cell. The sender is the collection that raised the event. Its runtime type
        /// picks the grid and the cell index passed to EditCell.
        /// </summary>
        void SelectCell(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var item = e.NewItems[0];

                // The two type tests tell the collections apart. A sender of any other type falls
                // to the final branch, which is where the CategoryPermutations collections
                // subscribed above end up.
                if (sender is System.Collections.ObjectModel.ObservableCollection<LeaderboardViewModel>)
                {
                    LeaderboardsDataGrid.EditCell(item, 2); //Goes to Name Column
                }
                else if (sender is System.Collections.ObjectModel.ObservableCollection<ColumnViewModel>)
                {
                    ColumnsDataGrid.EditCell(item, 2); // Goes to Name Column
                }
                else
                {
                    CategoryPermutationsDataGrid.EditCell(item, 1); //Goes to Value Column
                }
            }
        }



        #region Commands

      
        #region Leaderboards Commands

        /// <summary>
        /// Copy is enabled whenever at least one leaderboard row is selected.
        /// </summary>
        private void LeaderboardsCopyCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = LeaderboardsDataGrid.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Puts deep clones of the selected leaderboards on the clipboard as a
        /// List&lt;Leaderboard&gt;. The clones are in the order the rows appear in the grid, not
        /// the order they were selected in.
        /// </summary>
        private void LeaderboardsCopyCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            List<LeaderboardViewModel> leaderboardViewModels = new List<LeaderboardViewModel>();
            List<Leaderboard> leaderboards = new List<Leaderboard>();

            foreach (LeaderboardViewModel leaderboard in LeaderboardsDataGrid.SelectedItems)
            {
                leaderboardViewModels.Add(leaderboard);
            }

            // SelectedItems follows the order of selection, so the list is sorted by each item's
            // position in the grid's current view. Example: selecting the row at index 4 and then
            // the row at index 1 yields [row 1, row 4].
            leaderboardViewModels.Sort((left, right) => LeaderboardsDataGrid.Items.IndexOf(left).CompareTo(LeaderboardsDataGrid.Items.IndexOf(right)));

            foreach (LeaderboardViewModel leaderboard in leaderboardViewModels)
            {
                // DeepContextClone gives back an object, and the cast with as stores it as a
                // Leaderboard model. The clipboard therefore holds model objects rather than the
                // view models bound to the grid.
                leaderboards.Add(leaderboard.DeepContextClone() as Leaderboard);
            }

            DataObject dataObject = new DataObject();
            // The data is stored under the List<Leaderboard> type as its format key, so a reader
            // must ask for that same type to get it back.
            dataObject.SetData(typeof(List<Leaderboard>), leaderboards);

            Clipboard.SetDataObject(dataObject);
        }

        /// <summary>
        /// Paste is enabled only when the grid is bound to a configuration view model and that view
        /// model reports it can handle what is on the clipboard.
        /// </summary>
        private void LeaderboardsPasteCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var configuration = LeaderboardsDataGrid.DataContext as LeaderboardsConfigurationViewModel;
            e.CanExecute = configuration != null && configuration.CanProcessClipboard();
        }

        /// <summary>
        /// Reads the grid's DataContext without a null check. It relies on CanExecute having
        /// already confirmed that it is a LeaderboardsConfigurationViewModel. Reading and inserting
        /// the clipboard data is left to ProcessPaste.
        /// </summary>
        private void LeaderboardsPasteCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            (LeaderboardsDataGrid.DataContext as LeaderboardsConfigurationViewModel).ProcessPaste();
        }

        private void LeaderboardsAddCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Adding goes through the control's own DataContext rather than the grid's. It does
        /// nothing when that DataContext is not a LeaderboardsConfigurationViewModel.
        /// </summary>
        private void LeaderboardsAddCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LeaderboardsConfigurationViewModel leaderboardGridViewModel = DataContext as LeaderboardsConfigurationViewModel;

            if (leaderboardGridViewModel != null)
            {
                leaderboardGridViewModel.AddNewLeaderboard();
            }
        }

        private void LeaderboardsDeleteCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = LeaderboardsDataGrid.SelectedItems.Count > 0;
        }

        /// <summary>
        /// When several rows are selected, they are copied into a list and removed in one
        /// RemoveLeaderboardRange call. A single selection goes through RemoveLeaderboard. With no
        /// selection nothing happens.
        /// </summary>
        private void LeaderboardsDeleteCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LeaderboardsConfigurationViewModel leaderboardGridViewModel = DataContext as LeaderboardsConfigurationViewModel;

            if (leaderboardGridViewModel != null)
            {
                if (LeaderboardsDataGrid.SelectedItems.Count > 1)
                {
                    // The live SelectedItems collection is copied first. Removing leaderboards
                    // from the bound collection would otherwise change the selection while it is
                    // being read.
                    List<LeaderboardViewModel> leaderboards = new List<LeaderboardViewModel>();

                    foreach (object item in LeaderboardsDataGrid.SelectedItems)
                    {
                        leaderboards.Add(item as LeaderboardViewModel);
                    }

                    leaderboardGridViewModel.RemoveLeaderboardRange(leaderboards);
                }
                else if (LeaderboardsDataGrid.SelectedItems.Count == 1)
                {
                    LeaderboardViewModel leaderboard = LeaderboardsDataGrid.SelectedItem as LeaderboardViewModel;

                    if (leaderboard != null)
                    {
                        leaderboardGridViewModel.RemoveLeaderboard(leaderboard);
                    }
                }
            }
        }

        /// <summary>
        /// CanExecute starts false and is only set when the selected leaderboard has an active
        /// constraint. So the command is enabled only when that constraint is in the Error state,
        /// and disabled when nothing is selected or there is no active constraint.
        /// </summary>
        private void LeaderboardsResolveCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (LeaderboardsDataGrid.SelectedItem is LeaderboardViewModel && (LeaderboardsDataGrid.SelectedItem as LeaderboardViewModel).Status.ActiveConstraint != null)
            {
                e.CanExecute = (LeaderboardsDataGrid.SelectedItem as LeaderboardViewModel).Status.ActiveConstraint.State == GameConfig.ViewModel.ConstraintEnforcement.ConstraintState.Error;
            }
        }

        /// <summary>
        /// Builds a resolution from the active constraint and shows it in a modal
        /// ResolveErrorWindow. Control returns here only after the dialog is closed.
        /// </summary>
        private void LeaderboardsResolveCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (LeaderboardsDataGrid.SelectedItem is LeaderboardViewModel && (LeaderboardsDataGrid.SelectedItem as LeaderboardViewModel).Status.ActiveConstraint != null)
            {
                var resolution = (LeaderboardsDataGrid.SelectedItem as LeaderboardViewModel).Status.ActiveConstraint.CreateResolution();

                var resolveConstraintDialog = new ResolveErrorWindow { DataContext = resolution };

                resolveConstraintDialog.ShowDialog();

                // Invalidating ItemsSource makes the grid re-read its bound collection, so rows
                // show any values the dialog changed.
                LeaderboardsDataGrid.InvalidateProperty(ItemsControl.ItemsSourceProperty);
            }
        }

        #endregion

        #region Column Commands

        private void ColumnsCopyCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ColumnsDataGrid.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Works the same as the leaderboard copy, for columns. Selected ColumnViewModels are
        /// sorted by grid position, cloned with DeepContextClone into Column models, and stored on
        /// the clipboard under the List&lt;Column&gt; type.
        /// </summary>
        private void ColumnsCopyCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            List<ColumnViewModel> columnViewModels = new List<ColumnViewModel>();
            List<Column> columns = new List<Column>();

            foreach (ColumnViewModel column in ColumnsDataGrid.SelectedItems)
            {
                columnViewModels.Add(column);
            }

            columnViewModels.Sort((left, right) => ColumnsDataGrid.Items.IndexOf(left).CompareTo(ColumnsDataGrid.Items.IndexOf(right)));

            foreach (ColumnViewModel column in columnViewModels)
            {
                columns.Add(column.DeepContextClone() as Column);
            }

            DataObject dataObject = new DataObject();
            dataObject.SetData(typeof(List<Column>), columns);

            Clipboard.SetDataObject(dataObject);
        }

        /// <summary>
        /// Paste for columns asks the grid's own leaderboard whether the clipboard content can be
        /// processed. A grid with no leaderboard DataContext disables it.
        /// </summary>
        private void ColumnsPasteCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var leaderboard = ColumnsDataGrid.DataContext as LeaderboardViewModel;
            e.CanExecute = leaderboard != null && leaderboard.CanProcessClipboard();
        }

        /// <summary>
        /// Relies on CanExecute having confirmed a LeaderboardViewModel DataContext. Which
        /// clipboard data the leaderboard accepts is decided inside ProcessPaste.
        /// </summary>
        private void ColumnsPasteCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            (ColumnsDataGrid.DataContext as LeaderboardViewModel).ProcessPaste();
        }

        /// <summary>
        /// Enabled by the selection in the leaderboards grid, while Executed works on the columns
        /// grid's DataContext. If that DataContext is not a LeaderboardViewModel, Executed does
        /// nothing.
        /// </summary>
        private void ColumnsAddCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = LeaderboardsDataGrid.SelectedItem != null;
        }

        private void ColumnsAddCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LeaderboardViewModel columnGridViewModel = ColumnsDataGrid.DataContext as LeaderboardViewModel;

            if (columnGridViewModel != null)
            {
                columnGridViewModel.AddNewColumn();
            }
        }

        private void ColumnsDeleteCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ColumnsDataGrid.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Only the grid's SelectedItem is removed, so with several rows selected one call deletes
        /// one column.
        /// </summary>
        private void ColumnsDeleteCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LeaderboardViewModel columnGridViewModel = ColumnsDataGrid.DataContext as LeaderboardViewModel;

            if (columnGridViewModel != null)
            {
                ColumnViewModel column = ColumnsDataGrid.SelectedItem as ColumnViewModel;

                if (column != null)
                {
                    columnGridViewModel.RemoveColumn(column);
                }
            }
        }

        /// <summary>
        /// Disabled with no selection (index -1) and on the first row (index 0). Every other index
        /// enables it. Example: with 3 rows, index 2 returns true and index 0 returns false.
        /// </summary>
        private void ColumnsMoveUpCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (ColumnsDataGrid.SelectedIndex == -1)
            {
                e.CanExecute = false;
            }
            else if (ColumnsDataGrid.SelectedIndex == 0)
            {
                e.CanExecute = false;
            }
            else if (ColumnsDataGrid.SelectedIndex == ColumnsDataGrid.Items.Count - 1)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = true;
            }
        }

        private void ColumnsMoveUpCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LeaderboardViewModel leaderboard = ColumnsDataGrid.DataContext as LeaderboardViewModel;

            if (leaderboard != null)
            {
                ColumnViewModel column = ColumnsDataGrid.SelectedItem as ColumnViewModel;

                if (column != null)
                {
                    // The reordering itself is done by the leaderboard view model. The command
                    // then refocuses the grid.
                    leaderboard.MoveColumnUp(column);

                    // Focus is requested at Background priority, after the grid has processed the
                    // reordered collection. This keeps keyboard focus on the grid so the next key
                    // command can reach it again.
                    Dispatcher.BeginInvoke((Action)(() => ColumnsDataGrid.Focus()), System.Windows.Threading.DispatcherPriority.Background);
                }
            }
        }

        /// <summary>
        /// Mirrors MoveUp: disabled with no selection or on the last row (index Count - 1), enabled
        /// otherwise. Example: with 3 rows, index 2 returns false and index 1 returns true.
        /// </summary>
        private void ColumnsMoveDownCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (ColumnsDataGrid.SelectedIndex == -1)
            {
                e.CanExecute = false;
            }
            else if (ColumnsDataGrid.SelectedIndex == 0)
            {
                e.CanExecute = true;
            }
            else if (ColumnsDataGrid.SelectedIndex == ColumnsDataGrid.Items.Count - 1)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
        }

        private void ColumnsMoveDownCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LeaderboardViewModel leaderboard = ColumnsDataGrid.DataContext as LeaderboardViewModel;

            if (leaderboard != null)
            {
                ColumnViewModel column = ColumnsDataGrid.SelectedItem as ColumnViewModel;

                if (column != null)
                {
                    // Same order of steps as MoveUp: the view model moves the column, then focus
                    // goes back to the grid once pending dispatcher work is done.
                    leaderboard.MoveColumnDown(column);

                    Dispatcher.BeginInvoke((Action)(() => ColumnsDataGrid.Focus()), System.Windows.Threading.DispatcherPriority.Background);
                }
            }
        }

        /// <summary>
        /// Same rule as for leaderboards. Enabled only when the selected column's active constraint
        /// is in the Error state, and left false when it has no active constraint.
        /// </summary>
        private void ColumnsResolveCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (ColumnsDataGrid.SelectedItem is ColumnViewModel && (ColumnsDataGrid.SelectedItem as ColumnViewModel).Status.ActiveConstraint != null)
            {
                e.CanExecute = (ColumnsDataGrid.SelectedItem as ColumnViewModel).Status.ActiveConstraint.State == GameConfig.ViewModel.ConstraintEnforcement.ConstraintState.Error;
            }
        }

        /// <summary>
        /// Opens the resolution dialog for the selected column's active constraint. Afterwards it
        /// invalidates the grid's ItemsSource so the rows are re-read.
        /// </summary>
        private void ColumnsResolveCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (ColumnsDataGrid.SelectedItem is ColumnViewModel && (ColumnsDataGrid.SelectedItem as ColumnViewModel).Status.ActiveConstraint != null)
            {
                var resolution = (ColumnsDataGrid.SelectedItem as ColumnViewModel).Status.ActiveConstraint.CreateResolution();

                var resolveConstraintDialog = new ResolveErrorWindow { DataContext = resolution };

                resolveConstraintDialog.ShowDialog();

                ColumnsDataGrid.InvalidateProperty(ItemsControl.ItemsSourceProperty);
            }
        }

        /// <summary>
        /// Disables the command and marks it handled, which stops the CanExecute query from routing
        /// further up. Delete bindings on ancestor elements are then not reached from this element.
        /// </summary>
        private void AggInputDeleteCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            e.Handled = true;
        }

        /// <summary>
        /// Marks the event handled without doing anything, so no further delete handling runs for
        /// it.
        /// </summary>
        private void AggInputDeleteCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
        }

        #endregion

        #region Category Permutation Commands

        private void CategoryPermutationsCopyCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CategoryPermutationsDataGrid.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Same copy process as for leaderboards and columns. Selected permutations are sorted by
        /// grid position, deep-cloned into CategoryPermutation models, and stored under the
        /// List&lt;CategoryPermutation&gt; type.
        /// </summary>
        private void CategoryPermutationsCopyCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            List<CategoryPermutationViewModel> categoryPermutationViewModels = new List<CategoryPermutationViewModel>();
            List<CategoryPermutation> categoryPermutations = new List<CategoryPermutation>();

            foreach (CategoryPermutationViewModel categoryPermutation in CategoryPermutationsDataGrid.SelectedItems)
            {
                categoryPermutationViewModels.Add(categoryPermutation);
            }

            categoryPermutationViewModels.Sort((left, right) => CategoryPermutationsDataGrid.Items.IndexOf(left).CompareTo(CategoryPermutationsDataGrid.Items.IndexOf(right)));

            foreach (CategoryPermutationViewModel categoryPermutation in categoryPermutationViewModels)
            {
                categoryPermutations.Add(categoryPermutation.DeepContextClone() as CategoryPermutation);
            }

            DataObject dataObject = new DataObject();
            dataObject.SetData(typeof(List<CategoryPermutation>), categoryPermutations);

            Clipboard.SetDataObject(dataObject);
        }

        /// <summary>
        /// Enabled when the grid's leaderboard exists and its CanProcessClipboard check passes.
        /// </summary>
        private void CategoryPermutationsPasteCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var leaderboard = CategoryPermutationsDataGrid.DataContext as LeaderboardViewModel;
            e.CanExecute = leaderboard != null && leaderboard.CanProcessClipboard();
        }

        /// <summary>
        /// Assumes a LeaderboardViewModel DataContext, which CanExecute has already confirmed. The
        /// paste is done in ProcessPaste.
        /// </summary>
        private void CategoryPermutationsPasteCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            (CategoryPermutationsDataGrid.DataContext as LeaderboardViewModel).ProcessPaste();
        }

        /// <summary>
        /// Depends on a leaderboard being selected in the top grid. Executed then adds to whichever
        /// leaderboard is the permutations grid's DataContext.
        /// </summary>
        private void CategoryPermutationsAddCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = LeaderboardsDataGrid.SelectedItem != null;
        }

        private void CategoryPermutationsAddCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LeaderboardViewModel categoryPermutationGridViewModel = CategoryPermutationsDataGrid.DataContext as LeaderboardViewModel;

            if (categoryPermutationGridViewModel != null)
            {
                categoryPermutationGridViewModel.AddNewCategoryPermutation();
            }
        }

        private void CategoryPermutationsDeleteCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CategoryPermutationsDataGrid.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Removes only the grid's SelectedItem. It does nothing when that is not a
        /// CategoryPermutationViewModel or the DataContext is not a leaderboard.
        /// </summary>
        private void CategoryPermutationsDeleteCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LeaderboardViewModel categoryPermutationGridViewModel = CategoryPermutationsDataGrid.DataContext as LeaderboardViewModel;

            if (categoryPermutationGridViewModel != null)
            {
                CategoryPermutationViewModel categoryPermutation = CategoryPermutationsDataGrid.SelectedItem as CategoryPermutationViewModel;

                if (categoryPermutation != null)
                {
                    categoryPermutationGridViewModel.RemoveCategoryPermutation(categoryPermutation);
                }
            }
        }

        /// <summary>
        /// Enabled only when the selected permutation's active constraint exists and is in the
        /// Error state. Otherwise CanExecute keeps its default of false.
        /// </summary>
        private void CategoryPermutationsResolveCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (CategoryPermutationsDataGrid.SelectedItem is CategoryPermutationViewModel && (CategoryPermutationsDataGrid.SelectedItem as CategoryPermutationViewModel).Status.ActiveConstraint != null)
            {
                e.CanExecute = (CategoryPermutationsDataGrid.SelectedItem as CategoryPermutationViewModel).Status.ActiveConstraint.State == GameConfig.ViewModel.ConstraintEnforcement.ConstraintState.Error;
            }
        }

        /// <summary>
        /// Shows the modal resolution window for the selected permutation's constraint, then
        /// invalidates ItemsSource so the grid reloads its rows.
        /// </summary>
        private void CategoryPermutationsResolveCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (CategoryPermutationsDataGrid.SelectedItem is CategoryPermutationViewModel && (CategoryPermutationsDataGrid.SelectedItem as CategoryPermutationViewModel).Status.ActiveConstraint != null)
            {
                var resolution = (CategoryPermutationsDataGrid.SelectedItem as CategoryPermutationViewModel).Status.ActiveConstraint.CreateResolution();

                var resolveConstraintDialog = new ResolveErrorWindow { DataContext = resolution };

                resolveConstraintDialog.ShowDialog();

                CategoryPermutationsDataGrid.InvalidateProperty(ItemsControl.ItemsSourceProperty);
            }
        }

        #endregion

        #endregion


        #region Grid Filters

        /// <summary>
        /// Each text change replaces the grid's view filter, and assigning a filter refreshes the
        /// view. Empty text, or a view that cannot filter, clears the filter so every row shows.
        /// </summary>
        private void LeaderboardsFilterTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (LeaderboardsDataGrid.Items.CanFilter && !string.IsNullOrEmpty(LeaderboardsFilterTextBox.Text))
            {
                // The predicate reads the text box each time it runs rather than capturing the
                // text. Rows with a null Name are hidden. The match is a case-insensitive
                // substring, so "AB" keeps a row named "Crab".
                LeaderboardsDataGrid.Items.Filter = (obj) =>
                {
                    var leaderboard = obj as LeaderboardViewModel;
                    return leaderboard != null && leaderboard.Name != null && leaderboard.Name.IndexOf(LeaderboardsFilterTextBox.Text, StringComparison.OrdinalIgnoreCase) >= 0;
                };
            }
            else
            {
                LeaderboardsDataGrid.Items.Filter = null;
            }
        }

        /// <summary>
        /// Same filter rules as for leaderboards, applied to column names: an ordinal
        /// case-insensitive substring match, rows with a null Name hidden, and the filter cleared
        /// when the text is empty.
        /// </summary>
        private void ColumnsFilterTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (ColumnsDataGrid.Items.CanFilter && !string.IsNullOrEmpty(ColumnsFilterTextBox.Text))
            {
                ColumnsDataGrid.Items.Filter = (obj) =>
                {
                    var column = obj as ColumnViewModel;
                    return column != null && column.Name != null && column.Name.IndexOf(ColumnsFilterTextBox.Text, StringComparison.OrdinalIgnoreCase) >= 0;
                };
            }
            else
            {
                ColumnsDataGrid.Items.Filter = null;
            }
        }

        /// <summary>
        /// Filters the permutations on their Value rather than a Name. Rows with a null Value are
        /// hidden while text is entered, and all rows return when the box is emptied.
        /// </summary>
        private void CategoryPermutationsFilterTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (CategoryPermutationsDataGrid.Items.CanFilter && !string.IsNullOrEmpty(CategoryPermutationsFilterTextBox.Text))
            {
                CategoryPermutationsDataGrid.Items.Filter = (obj) =>
                {
                    var categoryPermutation = obj as CategoryPermutationViewModel;
                    return categoryPermutation != null && categoryPermutation.Value != null && categoryPermutation.Value.IndexOf(CategoryPermutationsFilterTextBox.Text, StringComparison.OrdinalIgnoreCase) >= 0;
                };
            }
            else
            {
                CategoryPermutationsDataGrid.Items.Filter = null;
            }
        }

        #endregion
    }
}
