/*
 * Wraps a Column model for editing and validation. The constructor copies the column's id, name
 * and ordinal into backing fields. When the column has an Aggregation, it also wraps that in an
 * AggregationViewModel and attaches an enumeration-match constraint. The Id and Name setters
 * update their field, raise a change notification and pass old and new values to
 * InitiatePropertyChange. InitializeConstraints attaches the remaining constraints as a separate
 * call. DeepContextClone rebuilds a Column from the view model's current values.
 */
using System.Linq;
using GameConfig.Model;
using GameConfig.Model.Core;
using GameConfig.ViewModel.Core;
using GameConfig.ViewModel.ConstraintEnforcement;
using GameConfig.ViewModel.ConstraintResolution;
using GameConfig.UndoSystem;

namespace GameConfig.ViewModel
{
    public class ColumnViewModel : ViewModelBase
    {
        public ColumnViewModel(Column column, ViewModelBase parent)
            : base(column, parent)
        {
            PropertyChangedWeakEventManager.AddListener(column, this);
            if (column.Aggregation != null)
            {
                // This check runs only for columns with an Aggregation. It is run once here before
                // joining Status. Columns without one get neither this constraint nor a wrapper,
                // so Aggregation stays null.
                var constraint = new ColumnEnumerationMatchConstraint(this);
                constraint.DetectViolations();
                Status.AddConstraint(ConstraintKeys.EnumMatchKey, constraint);
                m_aggregation = new AggregationViewModel(column.Aggregation, this);
            }

            // Fields are set directly rather than through the setters, so building the view model
            // raises no notifications and starts no property changes.
            m_id = column.Id;
            m_name = column.Name;
            m_ordinal = column.Ordinal;
        }

        public override ModelBase DeepContextClone()
        {
            // The copy is built from the view model's values, not from ModelContext. The
            // aggregation is cloned through its own DeepContextClone. Because the result is cast
            // with "as", a result that is not an Aggregation leaves the copy's Aggregation null.
            var column = new Column();
            column.Id = Id;
            column.Name = Name;
            column.Ordinal = Ordinal;
            if (Aggregation != null)
            {
                column.Aggregation = Aggregation.DeepContextClone() as Aggregation;
            }
            return column;
        }

        public override void InitializeConstraints()
        {
            // Four constraints are registered, each under its own key. Their violation detection
            // is not triggered here.
            Status.AddConstraint(ConstraintKeys.UidUniquenessKey, new ColumnIdUniquenessConstraint(this));
            Status.AddConstraint(ConstraintKeys.ColumnInputAcyclicKey, new ColumnInputAcyclicConstraint(this));
            Status.AddConstraint(ConstraintKeys.ConditionalOnAcyclicKey, new ColumnConditionalOnAcyclicConstraint(this));
            Status.AddConstraint(ConstraintKeys.CStyleVariableNameKey, new CStyleVariableNameConstraint(this, "Name"));
        }

        public override void InvalidateStatus()
        {
            Status.Invalidate();
        }

        //Constructs an empty column. This method is used to facilitate the creation of the column model from the view.
        public static Column ConstructModelContext()
        {
            var column = new Column();
            column.Aggregation = new Aggregation();
            column.Aggregation.GameInput = new GameInput();
            // The type is stored as the enum's name text, "Last", not as the enum value.
            column.Aggregation.Type = AggregationType.Last.ToString();
            
            return column;
        }

        public AggregationViewModel Aggregation
        {
            get { return m_aggregation; }
            set
            {
                // No equality check is made, so assigning the same value still raises a
                // notification.
                m_aggregation = value;
                NotifyPropertyChanged("Aggregation");
            }
        }

        #region Property support

        private string m_ordinal;
        private string m_name;
        private string m_id;
        private AggregationViewModel m_aggregation;

        #endregion

        #region Propery overrides

        //The attribute on top signals this property as reversible,
        //the string argument specifies the variable the new value will be saved to.
        [VMBackingField("m_id")]
        public string Id
        {
            get{ return m_id; }
            set
            {
                // Equal values are ignored, so no notification fires and no change is recorded.
                // The old value is saved before the overwrite so InitiatePropertyChange receives
                // both values. If ModelContext is not a Column, it receives null.
                if (m_id != value)
                {
                    var oldValue = m_id;
                    m_id = value;
                    NotifyPropertyChanged("Id");
                    InitiatePropertyChange(ModelContext as Column, value, oldValue, "Id");
                }
            }
        }

        [VMBackingField("m_name")]
        public string Name
        {
            get{ return m_name; }
            set
            {
                // Same rule as Id: skip equal values and capture the old name before overwriting
                // it.
                if (m_name != value)
                {
                    var oldValue = m_name;
                    m_name = value;
                    NotifyPropertyChanged("Name");
                    InitiatePropertyChange(ModelContext as Column, value, oldValue, "Name");
                }
            }
        }

        [VMBackingField("m_ordinal")]
        public string Ordinal
        {
            get { return m_ordinal; }
            set 
            {
                if (m_ordinal != value)
                {
                    (ModelContext as Column).Ordinal = value;
                }
            }
        }

        #endregion
    }
}
