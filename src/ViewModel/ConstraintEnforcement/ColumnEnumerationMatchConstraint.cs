using System;
using GameConfig.ViewModel.ConstraintResolution;
using GameConfig.Model;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    public class ColumnEnumerationMatchConstraint : Constraint
    {
        private ColumnViewModel m_targetVM;

        public ColumnEnumerationMatchConstraint(ColumnViewModel targetVM)
        {
            m_targetVM = targetVM;
        }

        /// <summary>
        /// Reads the model, not the view model, because the check runs while the column view model
        /// is still being built.
        /// </summary>
        public override void DetectViolations()
        {
            Message = string.Empty;
            State = ConstraintState.Valid;
            var column = m_targetVM.ModelContext as Column;
            if (column != null && column.Aggregation != null)
            {
                try
                {
                    // The aggregation Type text must exactly match an AggregationType name,
                    // compared case-sensitively; a null, empty or unknown value makes the parse
                    // throw, and so does number text, which the parse alone would accept.
                    Enum.Parse(typeof(AggregationType), column.Aggregation.Type);
                    if (!Enum.IsDefined(typeof(AggregationType), column.Aggregation.Type))
                        throw new ArgumentException(column.Aggregation.Type);
                }
                catch (Exception)
                {
                    Message = "Invalid enumeration value: [" + column.Aggregation.Type + "]. Field: [Type]. " +
                        "Object Type: [Aggregation]. Column Id: [" + column.Id + "]. Column Name: [" + column.Name + "].";
                    State = ConstraintState.Error;
                }
            }
        }

        public override Resolution CreateResolution()
        {
            if (State == ConstraintState.Error)
                return new ColumnEnumerationMatchResolution(m_targetVM);
            else return null;
        }

        /// <summary>
        /// Reports that this check never needs to be rerun after it has run once, because the type
        /// is edited through a typed enum afterwards and stays parseable.
        /// </summary>
        public override bool NeverChanges
        {
            get { return true; }
        }
    }
}
