using GameConfig.Model;
using GameConfig.ViewModel.ConstraintEnforcement;

namespace GameConfig.ViewModel.ConstraintResolution
{
    public class LeaderboardEnumerationMatchResolution : Resolution
    {
        LeaderboardViewModel m_targetVM;
        Leaderboard m_targetModel;
        LeaderboardResetType m_newType;

        public LeaderboardEnumerationMatchResolution(LeaderboardViewModel targetVM)
        {
            m_targetVM = targetVM;
            m_targetModel = targetVM.ModelContext as Leaderboard;
            // The raw ResetType string is shown because it is the value that failed to match the
            // enumeration.
            Prompt = "The current reset type value \"" + m_targetModel.ResetType + "\" is not valid. " +
                "Select a reset type from the drop down and hit Resolve. This action cannot be undone.";
            Label = "Reset Type:";
        }

        public override void Resolve()
        {
            // The model stores the reset type as text, so the chosen enumeration value is written
            // back as its name.
            m_targetModel.ResetType = NewType.ToString();
            // Re-check only the enumeration match so the status updates before the base resolution
            // completes.
            m_targetVM.Status[ConstraintKeys.EnumMatchKey].DetectViolations();
            base.Resolve();
        }

        public LeaderboardResetType NewType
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
