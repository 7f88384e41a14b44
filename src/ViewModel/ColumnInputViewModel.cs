/*
 * Wraps a column input model that pairs an ordinal with a column Id, and resolves that Id to a
 * column view model of the enclosing leaderboard. ColumnRef is computed from ColumnId on every
 * read. For that reason the ColumnId setter raises notifications for both properties before it
 * sends the change to the model through InitiatePropertyChange.
 */
using GameConfig.Model;
using GameConfig.Model.Core;
using GameConfig.ViewModel.Core;
using GameConfig.ViewModel.ConstraintEnforcement;
using System.Linq;

namespace GameConfig.ViewModel
{
    public class ColumnInputViewModel : ViewModelBase
    {
        private string m_columnId;
        private string m_ordinal;

        public ColumnInputViewModel(ColumnInput columnInput, ViewModelBase parent)
                : base(columnInput, parent)
        {
            // Weak listener, so the model does not keep this view model alive.
            PropertyChangedWeakEventManager.AddListener(columnInput, this);

            m_ordinal = columnInput.Ordinal;
            m_columnId = columnInput.ColumnId;
        }

        public override ModelBase DeepContextClone()
        {
            return new ColumnInput()
            {
                Ordinal = Ordinal,
                ColumnId = ColumnId
            };
        }

        /// <summary>
        /// Column inputs register no constraints.
        /// </summary>
        public override void InitializeConstraints()
        {

        }

        public override void InvalidateStatus()
        {
            Status.Invalidate();
        }

        [VMBackingField("m_ordinal")]
        public string Ordinal
        {
            get => m_ordinal;
            set
            {
                if (m_ordinal != value)
                {
                    (ModelContext as ColumnInput).Ordinal = value;
                }
            }
        }

        [VMBackingField("m_columnId")]
        [VMExtraProperty("ColumnRef")]
        public string ColumnId
        {
            get => m_columnId;
            set
            {
                if (m_columnId != value)
                {
                    string oldValue = m_columnId;
                    m_columnId = value;

                    NotifyPropertyChanged("ColumnId");
                    // ColumnRef is derived from m_columnId, so bindings to it must be told to
                    // refresh as well.
                    NotifyPropertyChanged("ColumnRef");
                    this.InitiatePropertyChange<ColumnInput, string>(ModelContext as ColumnInput, value, oldValue, "ColumnId");
                }
            }
        }

        /// <summary>
        /// Returns the first column of the ancestor leaderboard whose Id equals m_columnId. The
        /// result is null when there is no leaderboard ancestor, it has no Columns, or no column
        /// carries that Id.
        /// </summary>
        public ColumnViewModel ColumnRef
        {
            get
            {
                var leaderboardViewModel = ParentOfType[typeof(LeaderboardViewModel).Name] as LeaderboardViewModel;
                if (leaderboardViewModel != null && leaderboardViewModel.Columns != null)
                {
                    return leaderboardViewModel.Columns.Where(column =>
                            column.Id == m_columnId).FirstOrDefault();
                }
                return null;
            }
            set
            {
                // Assigning null clears ColumnId to null; any other column stores its Id.
                if (value != null)
                {
                    ColumnId = value.Id;
                }
                else
                {
                    ColumnId = null;
                }
            }
        }
    }
}
