/*
 * Lets the user replace an input's invalid data type string with a chosen InputDataType value,
 * then rechecks the enum-match constraint on the input's view model.
 */
using GameConfig.Model;
using GameConfig.ViewModel.ConstraintEnforcement;

namespace GameConfig.ViewModel.ConstraintResolution
{
    public class InputEnumerationMatchResolution : Resolution
    {
        InputViewModel m_targetVM;
        Input m_targetModel;
        InputDataType m_newType;

        public InputEnumerationMatchResolution(InputViewModel targetVM)
        {
            m_targetVM = targetVM;
            m_targetModel = targetVM.ModelContext as Input;
            // The prompt captures DataType as it is at construction and is not updated later.
            Prompt = "The current data type value \"" + m_targetModel.DataType + "\" is not valid. " +
                "Select an input data type from the drop down and hit Resolve. This action cannot be undone.";
            Label = "Type:";
        }

        public override void Resolve()
        {
            // Stores the enum member's name as the model's string; NewType starts at the enum's
            // zero value if it is never set.
            m_targetModel.DataType = NewType.ToString();
            m_targetVM.Status[ConstraintKeys.EnumMatchKey].DetectViolations();
            base.Resolve();
        }

        public InputDataType NewType
        {
            get { return m_newType; }
            set
            {
                m_newType = value;
                NotifyPropertyChanged(nameof(NewType));
            }
        }       
    }
}
