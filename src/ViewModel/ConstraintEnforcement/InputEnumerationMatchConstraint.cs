using System;
using GameConfig.ViewModel.ConstraintResolution;
using GameConfig.Model;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    public class InputEnumerationMatchConstraint : Constraint
    {
        private InputViewModel m_targetVM;

        public InputEnumerationMatchConstraint(InputViewModel targetVM)
        {
            m_targetVM = targetVM;
        }

        public override void DetectViolations()
        {
            Message = string.Empty;
            State = ConstraintState.Valid;
            var input = m_targetVM.ModelContext as Input;
            if (input != null)
            {
                try
                {
                    // The DataType text must exactly match an InputDataType name (int, long or
                    // double), compared case-sensitively; a null, empty or unknown value makes the
                    // parse throw, and so does number text, which the parse alone would accept.
                    Enum.Parse(typeof(InputDataType), input.DataType);
                    if (!Enum.IsDefined(typeof(InputDataType), input.DataType))
                        throw new ArgumentException(input.DataType);
                }
                catch (Exception)
                {
                    // The message names the bad value, field, object type, id and name so the
                    // entry can be found.
                    Message = "Invalid enumeration value: [" + input.DataType + "]. Field: [DataType]. " +
                        "Object Type: [Input]. Id: [" + input.Id + "]. Name: [" + input.Name + "].";
                    State = ConstraintState.Error;
                }
            }
        }

        public override Resolution CreateResolution()
        {
            if (State == ConstraintState.Error)
                return new InputEnumerationMatchResolution(m_targetVM);
            else return null;
        }

        /// <summary>
        /// Reports that this check never needs to be rerun after it has run once.
        /// </summary>
        public override bool NeverChanges
        {
            get { return true; }
        }
    }
}
