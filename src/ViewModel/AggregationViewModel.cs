/*
 * Wraps an Aggregation model, keeping either a list of ColumnInputViewModel children (Ratio type)
 * or a single GameInputViewModel (every other type) in step with it. The constructor listens
 * weakly to the model's property changes, and for Ratio also to its ColumnInput collection. Edits
 * to Type and ConditionalOnColumnId go through the undo manager as commands on the model. When the
 * model's Type changes, including through undo, ReceiveWeakEvent rebuilds the children and
 * refreshes bindings. DeepContextClone goes the other way, building a fresh Aggregation from the
 * view model's state.
 */
using System;
using GameConfig.Model;
using GameConfig.UndoSystem;
using GameConfig.ViewModel.Core;
using GameConfig.ViewModel.ConstraintEnforcement;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace GameConfig.ViewModel
{
    public class AggregationViewModel : ViewModelBase
    {
        private string m_conditionalOnColumnId;
        private AggregationType m_type;
        private GameInputViewModel m_gameInput;
        private ObservableCollection<ColumnInputViewModel> m_columnInput;

        public AggregationViewModel(Aggregation aggregation, ViewModelBase parent) : base(aggregation, parent)
        {
            PropertyChangedWeakEventManager.AddListener(aggregation, this);
            if (aggregation.Type == AggregationType.Ratio.ToString())
            {
                CollectionChangedWeakEventManager.AddListener(aggregation.ColumnInput, this);
                m_columnInput = new ObservableCollection<ColumnInputViewModel>();
                foreach (var item in aggregation.ColumnInput)
                    m_columnInput.Add(new ColumnInputViewModel(item, this));
            }
            else
                m_gameInput = new GameInputViewModel(aggregation.GameInput, this);

            // m_type is parsed only when the parent column's enum-match constraint is Valid;
            // otherwise it keeps the enum's default value, even though the children above were
            // already chosen from the raw type string.
            if ((ParentOfType["ColumnViewModel"] as ColumnViewModel).Status[ConstraintKeys.EnumMatchKey].State == 
                ConstraintState.Valid)
                m_type = (AggregationType)Enum.Parse(typeof(AggregationType), aggregation.Type);
            m_conditionalOnColumnId = aggregation.ConditionalOnColumnId;
        }

        /// <summary>
        /// The clone carries only the branch matching Type: Ratio copies each column input, and any
        /// other type copies the game input.
        /// </summary>
        public override Model.Core.ModelBase DeepContextClone()
        {
            Aggregation result = new Aggregation();
            result.ConditionalOnColumnId = ConditionalOnColumnId;
            result.Type = Type.ToString();
            if (Type == AggregationType.Ratio)
            {
                result.ColumnInput = new ObservableCollection<ColumnInput>();
                foreach (var item in ColumnInput)
                    result.ColumnInput.Add(item.DeepContextClone() as ColumnInput);
            }
            else
                result.GameInput = GameInput.DeepContextClone() as GameInput;
            return result;
        }

        public ObservableCollection<ColumnInputViewModel> ColumnInput
        {
            get { return m_columnInput; }
            set
            {
                m_columnInput = value;
                NotifyPropertyChanged("ColumnInput");
            }
        }
        public GameInputViewModel GameInput 
        {
            get { return m_gameInput; }
            set
            {
                m_gameInput = value;
                NotifyPropertyChanged("GameInput");
            }
        }
        [VMBackingField("m_type")]
        public AggregationType Type
        {
            get { return m_type; }
            set
            {
                if (m_type != value)
                {
                    AggregationType oldValue = m_type;
                    m_type = value;
                    NotifyPropertyChanged("Type");
                    // m_type is already set and notified when this runs, so the commands only need
                    // to bring the model into line.
                    InitiateAggregationTypeChange(value, oldValue);
                }
            }
        }
        [VMBackingField("m_conditionalOnColumnId")]
        [VMExtraProperty("ConditionalOnColumnRef")]
        public string ConditionalOnColumnId
        {
            get { return m_conditionalOnColumnId; }
            set
            {
                if (m_conditionalOnColumnId != value)
                {
                    string oldValue = m_conditionalOnColumnId;
                    m_conditionalOnColumnId = value;
                    NotifyPropertyChanged("ConditionalOnColumnId");
                    // ConditionalOnColumnRef is computed from the id, so it has to be notified
                    // whenever the id changes.
                    NotifyPropertyChanged("ConditionalOnColumnRef");
                    InitiatePropertyChange<Aggregation, string>(ModelContext as Aggregation, value, oldValue,
                        "ConditionalOnColumnId");
                }
            }
        }
        public ColumnViewModel ConditionalOnColumnRef
        {
            get
            {
                // Returns the first column in the enclosing leaderboard whose Id equals the stored
                // id, so with two columns "score" the first wins; it yields null when there is no
                // leaderboard, no columns or no match.
                LeaderboardViewModel leaderboardViewModel = (ParentOfType["LeaderboardViewModel"] as LeaderboardViewModel);
                if (leaderboardViewModel != null && leaderboardViewModel.Columns != null)
                    return leaderboardViewModel.Columns.Where(column => column.Id == m_conditionalOnColumnId).FirstOrDefault();
                return null;
            }
            set
            {
                // Assigning null clears the id rather than throwing.
                if (value != null)
                    ConditionalOnColumnId = value.Id;
                else
                    ConditionalOnColumnId = null;
            }
        }

        /// <summary>
        /// Picks one of three command shapes, depending on whether the change enters Ratio, leaves
        /// it, or stays outside it.
        /// </summary>
        private void InitiateAggregationTypeChange(AggregationType newValue, AggregationType oldValue)
        {
            if (newValue == AggregationType.Ratio && oldValue != AggregationType.Ratio)
            {
                // A new ratio starts with two column inputs, with ordinals "0" and "1".
                ObservableCollection<ColumnInput> newColumnInput = new ObservableCollection<ColumnInput>();
                newColumnInput.Add(new ColumnInput { Ordinal = "0", });
                newColumnInput.Add(new ColumnInput { Ordinal = "1", });

                TargetSetPropertyCommand<Aggregation, ObservableCollection<ColumnInput>> cooperativeItem1 = 
                    new TargetSetPropertyCommand<Aggregation,ObservableCollection<ColumnInput>>(
                    ModelContext as Aggregation, newColumnInput, null, "ColumnInput");
                TargetSetPropertyCommand<Aggregation, GameInput> cooperativeItem2 = 
                    new TargetSetPropertyCommand<Aggregation, GameInput>(ModelContext as Aggregation,
                    null, (ModelContext as Aggregation).GameInput, "GameInput");
                TargetSetPropertyCommand<Aggregation, string> primary = new TargetSetPropertyCommand<Aggregation, string>(
                    ModelContext as Aggregation, newValue.ToString(), oldValue.ToString(), "Type");

                // The three edits are grouped into a single ComplexCommand so that one undo
                // reverts all of them. Type is listed last because the rebuild triggered by a Type
                // change reads ColumnInput and GameInput from the model.
                ComplexCommand complexCommand = new ComplexCommand(new List<ICommand>() { cooperativeItem1,
                    cooperativeItem2, primary });
                App.UndoManager.Do(complexCommand);
            }
            else if (newValue != AggregationType.Ratio && oldValue == AggregationType.Ratio)
            {
                // Leaving Ratio drops the column list and supplies a fresh, empty GameInput. The
                // removed list is kept as the old value so that undo can restore it.
                TargetSetPropertyCommand<Aggregation, ObservableCollection<ColumnInput>> cooperativeItem1 =
                    new TargetSetPropertyCommand<Aggregation, ObservableCollection<ColumnInput>>(
                    ModelContext as Aggregation, null, (ModelContext as Aggregation).ColumnInput, "ColumnInput");
                TargetSetPropertyCommand<Aggregation, GameInput> cooperativeItem2 =
                    new TargetSetPropertyCommand<Aggregation, GameInput>(ModelContext as Aggregation,
                    new GameInput { }, null, "GameInput");
                TargetSetPropertyCommand<Aggregation, string> primary = new TargetSetPropertyCommand<Aggregation, string>(
                    ModelContext as Aggregation, newValue.ToString(), oldValue.ToString(), "Type");
                ComplexCommand complexCommand = new ComplexCommand(new List<ICommand>() { cooperativeItem1,
                    cooperativeItem2, primary });
                App.UndoManager.Do(complexCommand);
            }
            else
            {
                // Moving between two non-Ratio types changes only the type string, so the existing
                // GameInput stays.
                TargetSetPropertyCommand<Aggregation, string> primary = new TargetSetPropertyCommand<Aggregation, string>(
                    ModelContext as Aggregation, newValue.ToString(), oldValue.ToString(), "Type");
                App.UndoManager.Do(primary);
            }
        }

        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Changes to the model's ColumnInput list are handled by the base helper, which
            // receives m_columnInput by reference.
            if (managerType == typeof(CollectionChangedWeakEventManager))
                return ProcessCollectionChangedWeakEvent(ref m_columnInput, sender as ObservableCollection<ColumnInput>,
                    e as NotifyCollectionChangedEventArgs, "ColumnInput");
            //Listening for propertychanged event of the modelcontext. The sender object will always be the
            //modelcontext corresponding to this vm. Necessary to reflect changes to type that may be made via undo.
            else if ((e as PropertyChangedEventArgs).PropertyName == "Type")
            {
                Aggregation modelContext = ModelContext as Aggregation;
                // The field is written directly rather than through Type, because the setter would
                // push another command while an undo is being applied.
                m_type = (AggregationType)Enum.Parse(typeof(AggregationType), modelContext.Type);
                if (modelContext.Type == AggregationType.Ratio.ToString())
                {
                    // Undo brings back the same list, which may still hold the earlier listener.
                    CollectionChangedWeakEventManager.RemoveListener(modelContext.ColumnInput, this);
                    CollectionChangedWeakEventManager.AddListener(modelContext.ColumnInput, this);
                    // The old child view models are discarded and a new set is built from the
                    // model's current list.
                    m_columnInput = new ObservableCollection<ColumnInputViewModel>();
                    foreach (var item in modelContext.ColumnInput)
                    {
                        m_columnInput.Add(new ColumnInputViewModel(item, this));
                        m_gameInput = null;
                    }
                }
                else
                {
                    m_columnInput = null;
                    m_gameInput = new GameInputViewModel(modelContext.GameInput, this);
                }
                // All three are raised after the fields settle, so bindings see a consistent Type
                // and child set.
                NotifyPropertyChanged("ColumnInput");
                NotifyPropertyChanged("GameInput");
                NotifyPropertyChanged("Type");
                return true;
            }
            // Any other property change is passed on to the base class.
            return base.ReceiveWeakEvent(managerType, sender, e);
        }

        /// <summary>
        /// Aggregations register no constraints of their own.
        /// </summary>
        public override void InitializeConstraints()
        {
        }

        public override void InvalidateStatus()
        {
            Status.Invalidate();
        }

        /// <summary>
        /// Returns true only when the clipboard holds data stored under the List&lt;ColumnInput&gt;
        /// type.
        /// </summary>
        public bool CanProcessClipboard()
        {
            IDataObject dataObject = Clipboard.GetDataObject();
            if (dataObject.GetDataPresent(typeof(List<ColumnInput>)))
                return true;
            return false;
        }
    }
}
