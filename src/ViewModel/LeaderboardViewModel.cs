/*
 * Wraps a Model.Leaderboard for editing, mirroring its id, name, expiration and reset type in
 * fields and its permutations, columns and ranking columns in child view model collections built
 * in the constructor. Edits go to the model through InitiatePropertyChange,
 * InitiateCollectionChange or the undo manager, and the model's change events come back through
 * ReceiveWeakEvent, which updates the view model collections. InitializeConstraints and
 * InvalidateStatus recurse into every child view model. Pasting from the clipboard appends cloned
 * columns or permutations in a single compound command.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using Core = GameConfig.ViewModel.Core;
using GameConfig.ViewModel.ConstraintEnforcement;
using GameConfig.ViewModel.ConstraintResolution;
using GameConfig.Model;
using Model = GameConfig.Model;
using GameConfig.UndoSystem;

namespace GameConfig.ViewModel
{
    public class LeaderboardViewModel : Core.ViewModelBase
    {
        /// <summary>
        /// Holds the enum's default value when the model's ResetType string fails the enum-match
        /// check in the constructor.
        /// </summary>
        private LeaderboardResetType m_resetType;
        private string m_entryExpiration;
        private string m_name;
        private string m_id;
        /// <summary>
        /// The three collections mirror the model's lists with one view model per item and are kept
        /// in step through ReceiveWeakEvent.
        /// </summary>
        private ObservableCollection<ColumnViewModel> m_columns;
        private ObservableCollection<CategoryPermutationViewModel> m_categoryPermutations;
		private ObservableCollection<ColumnInputViewModel> m_rankingColumns;

        public LeaderboardViewModel(Model.Leaderboard leaderboard, Core.ViewModelBase parent)
            : base(leaderboard, parent)
        {
            // Set up listeners.
            Core.PropertyChangedWeakEventManager.AddListener(leaderboard, this);
            // Weak listeners on the model and its three lists route their change events to
            // ReceiveWeakEvent.
            Core.CollectionChangedWeakEventManager.AddListener(leaderboard.CategoryPermutations, this);
            Core.CollectionChangedWeakEventManager.AddListener(leaderboard.Columns, this);
            Core.CollectionChangedWeakEventManager.AddListener(leaderboard.RankingColumns, this);

            // Set up collections.
            m_categoryPermutations = new ObservableCollection<CategoryPermutationViewModel>();
            // Children are built in model order with this view model as their parent.
            foreach(Model.CategoryPermutation permutation in leaderboard.CategoryPermutations)
            {
                m_categoryPermutations.Add(new CategoryPermutationViewModel(permutation, this));
            }

            m_columns = new ObservableCollection<ColumnViewModel>();
            foreach (Model.Column column in leaderboard.Columns)
            {
                m_columns.Add(new ColumnViewModel(column, this));
            }

            // input definitions.
            m_rankingColumns = new ObservableCollection<ColumnInputViewModel>();
            foreach (Model.ColumnInput rankingColumn in leaderboard.RankingColumns) {
                m_rankingColumns.Add(new ColumnInputViewModel(rankingColumn, this));
            }

            // Set up primatives.
            m_id = leaderboard.Id;
            m_name = leaderboard.Name;
            m_entryExpiration = leaderboard.EntryExpiration;

            // Set up enumerations.
            LeaderboardEnumerationMatchConstraint enumMatchConstraint = new LeaderboardEnumerationMatchConstraint(this);
            enumMatchConstraint.DetectViolations();
            this.Status.AddConstraint(ConstraintEnforcement.ConstraintKeys.EnumMatchKey, enumMatchConstraint);

            // On Error, m_resetType is left at its default and the model's string is not touched.
            if (enumMatchConstraint.State == ConstraintState.Valid)
            {
                m_resetType = (LeaderboardResetType)Enum.Parse(typeof(LeaderboardResetType), leaderboard.ResetType);
            }
        }

        #region methods
        /// <summary>
        /// Builds a detached Model.Leaderboard from the view model's fields, writing ResetType back
        /// as its name, and fills fresh collections with each child's own DeepContextClone, in
        /// order. If the model string failed the enum check, the clone carries the default member's
        /// name instead.
        /// </summary>
        public override Model.Core.ModelBase DeepContextClone()
        {
            Model.Leaderboard clone = new Model.Leaderboard();
            clone.Id = this.Id;
            clone.Name = this.Name;
            clone.EntryExpiration = this.EntryExpiration;
            clone.ResetType = this.ResetType.ToString();
            clone.CategoryPermutations = new ObservableCollection<CategoryPermutation>();
            clone.Columns = new ObservableCollection<Column>();
            clone.RankingColumns = new ObservableCollection<ColumnInput>();

            foreach (CategoryPermutationViewModel permutation in this.CategoryPermutations)
            {
                clone.CategoryPermutations.Add(permutation.DeepContextClone() as Model.CategoryPermutation);
            }

            foreach (ColumnViewModel column in this.Columns)
            {
                clone.Columns.Add(column.DeepContextClone() as Model.Column);
            }

            foreach (ColumnInputViewModel rankingEntry in this.RankingColumns)
            {
                clone.RankingColumns.Add(rankingEntry.DeepContextClone() as Model.ColumnInput);
            }

            return clone;
        }

        /// <summary>
        /// Adds the id uniqueness, ranking column and Name constraints, then recurses into every
        /// child. The uniqueness constraint looks up the LeaderboardsConfigurationViewModel and
        /// scans its Leaderboards at once in its constructor, so this leaderboard must already be
        /// attached to that parent.
        /// </summary>
        public override void InitializeConstraints()
        {
            this.Status.AddConstraint(ConstraintKeys.UidUniquenessKey, new LeaderboardIdUniquenessConstraint(this));
            this.Status.AddConstraint(ConstraintKeys.IsRankingDefinedKey, new LeaderboardIsRankingColumnDefinedConstraint(this));
            this.Status.AddConstraint(ConstraintKeys.CStyleVariableNameKey, new CStyleVariableNameConstraint(this, "Name"));
            foreach (CategoryPermutationViewModel permutation in this.CategoryPermutations)
            {
                permutation.InitializeConstraints();
            }
            foreach(ColumnViewModel column in this.Columns)
            {
                column.InitializeConstraints();
            }
            foreach (ColumnInputViewModel rankingEntry in this.RankingColumns)
            {
                rankingEntry.InitializeConstraints();
            }
        }

        /// <summary>
        /// Invalidates this status first, then each permutation, column and ranking column in turn.
        /// </summary>
        public override void InvalidateStatus()
        {
            this.Status.Invalidate();

            foreach (CategoryPermutationViewModel permutation in this.CategoryPermutations)
            {
                permutation.InvalidateStatus();
            }

            foreach (ColumnViewModel column in this.Columns)
            {
                column.InvalidateStatus();
            }

            foreach (ColumnInputViewModel rankingEntry in this.RankingColumns)
            {
                rankingEntry.InvalidateStatus();
            }
        }

        /// <summary>
        /// New leaderboards start with empty lists and the Never reset type's name, which passes
        /// the enum-match check.
        /// </summary>
        public static Model.Leaderboard ConstructModelContext()
        {
            return new Model.Leaderboard
            {
                CategoryPermutations = new ObservableCollection<Model.CategoryPermutation>(),
                Columns = new ObservableCollection<Model.Column>(),
				RankingColumns = new ObservableCollection<Model.ColumnInput>(),
                ResetType = LeaderboardResetType.Never.ToString()
            };
        }

        /// <summary>
        /// Returns one more than the largest numeric column id, and at least 1. Ids that do not
        /// parse are ignored. For example, ids "1", "4" and "x" give 5, and no columns gives 1.
        /// </summary>
        private int GetNextColumnId()
        {
            if (this.Columns.Count == 0)
            {
                return 1;
            }

            // If no id parses, maxIndex stays at 0 and the result is 1.
            int maxIndex = 0;
            foreach (ColumnViewModel column in this.Columns)
            {
                int temp;
                bool conversionSucceeded = int.TryParse(column.Id, out temp);

                if (conversionSucceeded && temp > maxIndex)
                {
                    maxIndex = temp;
                }
            }

            return maxIndex + 1;
        }

        /// <summary>
        /// A new column's aggregation must point at an input, so with no inputs the user is told
        /// and nothing is added. Otherwise the column takes the next id and a name built from it,
        /// e.g. ids "1" and "4" give Id "5" and Name "NewColumn5", and its input is the first
        /// input's Id. Only the model list is changed; m_columns is updated when the collection
        /// event reaches ReceiveWeakEvent.
        /// </summary>
        public void AddNewColumn()
        {
            LeaderboardsConfigurationViewModel leaderboardsConfiguration = this.ParentOfType["LeaderboardsConfigurationViewModel"] as LeaderboardsConfigurationViewModel;
            if (leaderboardsConfiguration.Inputs.Count <= 0)
            {
                App.ProjectManager.PromptUserOk("To create a new Leaderboard column, there must be at least one uniquely-identified Input defined.",
                    "Constraint Violation", MessageBoxImage.Information);
                return;
            }
            Column newTarget = ColumnViewModel.ConstructModelContext();
            newTarget.Id = this.GetNextColumnId().ToString();
            newTarget.Name = "NewColumn" + newTarget.Id;
            newTarget.Aggregation.GameInput.InputId = leaderboardsConfiguration.Inputs[0].Id;

            InitiateCollectionChange((this.ModelContext as Model.Leaderboard).Columns, newTarget, ModifyCollectionMode.Insert);
        }

        /// <summary>
        /// Logs the column, then removes its model object; m_columns drops the view model when the
        /// model's collection event comes back.
        /// </summary>
        public void RemoveColumn(ColumnViewModel targetVM)
        {
            Column target = targetVM.ModelContext as Column;
            App.DebugOutput.Append("Column Deleted. Id: [" + target.Id + "]. Name: [" + target.Name + "].");

            InitiateCollectionChange((this.ModelContext as Model.Leaderboard).Columns, target, ModifyCollectionMode.Remove);
        }

		/// <summary>
		/// Runs a MoveUp command on the model's Columns list through App.UndoManager.Do, passing -1
		/// as the index; ReceiveWeakEvent then renumbers the ordinals.
		/// </summary>
		public void MoveColumnUp(ColumnViewModel targetVM)
        {
            ModifyCollectionCommand<Column> undoCommand = new ModifyCollectionCommand<Column>((this.ModelContext as Model.Leaderboard).Columns, targetVM.ModelContext as Column, -1, ModifyCollectionMode.MoveUp);
            App.UndoManager.Do(undoCommand);
        }

		/// <summary>
		/// Same as MoveColumnUp, with MoveDown.
		/// </summary>
		public void MoveColumnDown(ColumnViewModel targetVM)
        {
            ModifyCollectionCommand<Column> undoCommand = new ModifyCollectionCommand<Column>((this.ModelContext as Model.Leaderboard).Columns, targetVM.ModelContext as Column, -1, ModifyCollectionMode.MoveDown);
            App.UndoManager.Do(undoCommand);
        }

        /// <summary>
        /// Inserts an empty CategoryPermutation into the model list; the view model list is updated
        /// by ReceiveWeakEvent when the model's collection event arrives.
        /// </summary>
        public void AddNewCategoryPermutation()
        {
            Model.CategoryPermutation newTarget = new Model.CategoryPermutation{ };

            InitiateCollectionChange((this.ModelContext as Model.Leaderboard).CategoryPermutations, newTarget, ModifyCollectionMode.Insert);
        }

        /// <summary>
        /// Logs the permutation's Value before removing its model object.
        /// </summary>
        public void RemoveCategoryPermutation(CategoryPermutationViewModel targetVM)
        {
            CategoryPermutation target = targetVM.ModelContext as CategoryPermutation;
            App.DebugOutput.Append("CategoryPermutation Deleted. Value: [" + target.Value + "].");

            InitiateCollectionChange((this.ModelContext as Model.Leaderboard).CategoryPermutations, target, ModifyCollectionMode.Remove);
        }
        #endregion

        #region properties
        public ObservableCollection<CategoryPermutationViewModel> CategoryPermutations
        {
            get
            {
                return m_categoryPermutations;
            }
            set
            {
                m_categoryPermutations = value;
                NotifyPropertyChanged("CategoryPermutations");
            }
        }

        public ObservableCollection<ColumnViewModel> Columns
        {
            get
            {
                return m_columns;
            }
            set
            {
                m_columns = value;
                NotifyPropertyChanged("Columns");
            }
        }
        
        /// <summary>
        /// Wraps the live m_columns in a new read-only view on each get, so it shows later changes
        /// but cannot be used to add or remove columns.
        /// </summary>
        public ReadOnlyCollection<ColumnViewModel> ReadOnlyColumns
        {
            get
            {
                return new ReadOnlyCollection<ColumnViewModel>(m_columns);
            }
        }

        /// <summary>
        /// Each simple setter returns early on an equal value; otherwise it updates the field,
        /// notifies, and passes the old and new values to InitiatePropertyChange on the model.
        /// </summary>
        [Core.VMBackingField("m_id")]
        public string Id
        {
            get
            {
                return m_id;
            }
            set
            {
                if (m_id != value)
                {
                    string oldValue = m_id;
                    m_id = value;
                    NotifyPropertyChanged("Id");
                    InitiatePropertyChange(this.ModelContext as Model.Leaderboard, value, oldValue, "Id");
                }
            }
        }

        [Core.VMBackingField("m_name")]
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                if (m_name != value)
                {
                    string oldValue = m_name;
                    m_name = value;
                    NotifyPropertyChanged("Name");
                    InitiatePropertyChange(this.ModelContext as Model.Leaderboard, value, oldValue, "Name");
                }
            }
        }

        [Core.VMBackingField("m_entryExpiration")]
        public string EntryExpiration
        {
            get
            {
                return m_entryExpiration;
            }
            set
            {
                if (m_entryExpiration != value)
                {
                    string oldValue = m_entryExpiration;
                    m_entryExpiration = value;
                    NotifyPropertyChanged("EntryExpiration");
                    InitiatePropertyChange(this.ModelContext as Model.Leaderboard, value, oldValue, "EntryExpiration");
                }
            }
        }

        /// <summary>
        /// The model keeps the reset type as a string, so both values are passed as member names.
        /// </summary>
        [Core.VMBackingField("m_resetType")]
        public LeaderboardResetType ResetType
        {
            get
            {
                return m_resetType;
            }
            set
            {
                if (m_resetType != value)
                {
                    LeaderboardResetType oldValue = m_resetType;
                    m_resetType = value;
                    NotifyPropertyChanged("ResetType");
                    InitiatePropertyChange(this.ModelContext as Model.Leaderboard, value.ToString(), oldValue.ToString(), "ResetType");
                }
            }
        }

		/// <summary>
		/// The setter snapshots the old and new lists as ColumnInput objects from DeepContextClone
		/// before swapping the field, so the model receives new objects rather than the view
		/// models' contexts. The old list is read from the LeaderboardViewModel returned by
		/// ParentOfType. Afterwards this status is invalidated, which covers the ranking column
		/// constraint added in InitializeConstraints.
		/// </summary>
		public ObservableCollection<ColumnInputViewModel> RankingColumns
        {
            get
            {
                return m_rankingColumns;
            }
            set
            {
                if (m_rankingColumns != value)
                {
                    // Deep clone the model context objects.
                    LeaderboardViewModel leaderboard = this.ParentOfType["LeaderboardViewModel"] as LeaderboardViewModel;
					var oldValue = new ObservableCollection<Model.ColumnInput>();
                    foreach (ColumnInputViewModel rankingEntry in leaderboard.m_rankingColumns)
                    {
                        oldValue.Add(rankingEntry.DeepContextClone() as Model.ColumnInput);
                    }

					var liveValue = new ObservableCollection<Model.ColumnInput>();
                    foreach (ColumnInputViewModel rankingEntry in value)
                    {
                        liveValue.Add(rankingEntry.DeepContextClone() as Model.ColumnInput);
                    }

                    m_rankingColumns = value;
                    NotifyPropertyChanged("RankingColumns");

                    InitiatePropertyChange(this.ModelContext as Model.Leaderboard, liveValue, oldValue, "RankingColumns");
                    this.Status.Invalidate();
                }
            }
        }
        #endregion

        #region overrides
        /// <summary>
        /// Collection events are told apart by the sender's runtime type; any collection that is
        /// neither permutations nor ranking columns is treated as Columns.
        /// </summary>
        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(Core.CollectionChangedWeakEventManager))
            {
                if (sender.GetType() == typeof(ObservableCollection<CategoryPermutation>))
                {
                    return ProcessCollectionChangedWeakEvent<CategoryPermutationViewModel, CategoryPermutation>(ref m_categoryPermutations, sender as ObservableCollection<CategoryPermutation>, e as NotifyCollectionChangedEventArgs, "CategoryPermutations");
                }
                else if (sender.GetType() == typeof(ObservableCollection<ColumnInput>))
                {
					// Item changes on the ranking list are accepted without action; the ranking
					// view models are rebuilt when the model raises a RankingColumns property
					// change instead.
					return true;
                }
                else
                {
                    bool result = ProcessCollectionChangedWeakEvent<ColumnViewModel, Column>(ref m_columns, sender as ObservableCollection<Column>, e as NotifyCollectionChangedEventArgs, "Columns");

                    // Make sure to fix the ordinals if necessary.
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        // Ordinals are rewritten on every column change as position strings, e.g.
                        // after the middle of three columns is removed, the other two read "0" and
                        // "1".
                        Columns[i].Ordinal = i.ToString();
                    }

                    return result;
                }
            }
            else if ((e as PropertyChangedEventArgs).PropertyName == "ResetType")
            {
                // Check for copying.
                Leaderboard target = this.ModelContext as Leaderboard;
                // Updates only when the model string differs from the current member name, writing
                // the field directly instead of through the setter so no further model change is
                // started.
                if (target.ResetType != this.ResetType.ToString())
                {
                    m_resetType = (LeaderboardResetType)Enum.Parse(typeof(LeaderboardResetType), target.ResetType);
                    NotifyPropertyChanged("ResetType");
                }

                return true;
            }
            else if ((e as PropertyChangedEventArgs).PropertyName == "RankingColumns")
            {
                // The model's list of ColumnInput is replaced as a whole when a ranking column is
                // chosen and on its undo or redo, so the view models are rebuilt from it as a reset.
                return ProcessCollectionChangedWeakEvent<ColumnInputViewModel, ColumnInput>(ref m_rankingColumns, (this.ModelContext as Leaderboard).RankingColumns, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset), "RankingColumns");
            }
            // Other property changes fall through to the base handling.
            return base.ReceiveWeakEvent(managerType, sender, e);
        }
        #endregion

        #region clipboard
        /// <summary>
        /// True when the clipboard holds a list of columns or a list of category permutations.
        /// </summary>
        public bool CanProcessClipboard()
        {
            IDataObject dataObject = Clipboard.GetDataObject();
            if (dataObject.GetDataPresent(typeof(List<Column>)))
            {
                return true;
            }
            if (dataObject.GetDataPresent(typeof(List<CategoryPermutation>)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Columns are pasted when present, even if permutations are also on the clipboard. Each
        /// copy is cloned through a temporary view model, given sequential ids from GetNextColumnId
        /// and a Copy suffix, and inserted after the existing items in clipboard order; e.g. with
        /// max id 4, pasting "Score" and "Time" gives ids 5 and 6 and names "ScoreCopy5" and
        /// "TimeCopy6". All inserts run as one ComplexCommand.
        /// </summary>
        public void ProcessPaste()
        {
            IDataObject dataObject = Clipboard.GetDataObject();
            if (dataObject.GetDataPresent(typeof(List<Column>)))
            {
                List<ICommand> commands = new List<ICommand>();
                int numExistingColumns = (this.ModelContext as Leaderboard).Columns.Count;
                List<Column> columns = dataObject.GetData(typeof(List<Column>)) as List<Column>;
                int nextId = GetNextColumnId();
                foreach (Column copiedColumn in columns)
                {
                    ColumnViewModel viewModel = new ColumnViewModel(copiedColumn, m_parent);
                    Column newTarget = viewModel.DeepContextClone() as Column;
                    newTarget.Id = nextId.ToString();
                    newTarget.Name = newTarget.Name + "Copy" + nextId;
                    ++nextId;

                    commands.Add(new ModifyCollectionCommand<Column>((this.ModelContext as Leaderboard).Columns, newTarget, numExistingColumns, ModifyCollectionMode.Insert));
                    ++numExistingColumns;
                }
                App.UndoManager.Do(new ComplexCommand(commands));
            }
            else if (dataObject.GetDataPresent(typeof(List<CategoryPermutation>)))
            {
                // Permutations are cloned unchanged and appended the same way in one
                // ComplexCommand.
                List<ICommand> commands = new List<ICommand>();
                int numExistingCategoryPermutations = (this.ModelContext as Leaderboard).CategoryPermutations.Count;
                List<CategoryPermutation> categoryPermutations = dataObject.GetData(typeof(List<CategoryPermutation>)) as List<CategoryPermutation>;
                foreach (CategoryPermutation copiedPermutation in categoryPermutations)
                {
                    CategoryPermutationViewModel viewModel = new CategoryPermutationViewModel(copiedPermutation, m_parent);
                    CategoryPermutation newTarget = viewModel.DeepContextClone() as CategoryPermutation;
                    commands.Add(new ModifyCollectionCommand<CategoryPermutation>((this.ModelContext as Leaderboard).CategoryPermutations, newTarget, numExistingCategoryPermutations, ModifyCollectionMode.Insert));
                    ++numExistingCategoryPermutations;
                }
                App.UndoManager.Do(new ComplexCommand(commands));
            }
        }
        #endregion
    }
}
