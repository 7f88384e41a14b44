using GameConfig.Model;
using GameConfig.ViewModel.ConstraintEnforcement;

namespace GameConfig.ViewModel.ConstraintResolution
{
    public class ColumnEnumerationMatchResolution : Resolution
    {
        ColumnViewModel m_targetVM;
        Aggregation m_targetModel;
        AggregationType m_newType;

        public ColumnEnumerationMatchResolution(ColumnViewModel targetVM)
        {
            m_targetVM = targetVM;
            // The enumeration lives on the column's aggregation.
            m_targetModel = (targetVM.ModelContext as Column).Aggregation;
            // The raw Type string is shown because it is the value that failed to match the
            // enumeration.
            Prompt = "The current aggregation type value \"" + m_targetModel.Type + "\" is not valid. " +
                "Select an aggregation type from the drop down and hit Resolve. This action cannot be undone.";
            Label = "Type:";
        }

        public override void Resolve()
        {
            // The model stores the aggregation type as text, so the chosen enumeration value is
            // written back as its name.
            m_targetModel.Type = NewType.ToString();
            // Re-check only the enumeration match so the status updates before the base resolution
            // completes.
            m_targetVM.Status[ConstraintKeys.EnumMatchKey].DetectViolations();
            base.Resolve();
        }

        public AggregationType NewType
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
