/*
 * Flags a leaderboard whose Id is null, empty or equal to another leaderboard's Id in the parent
 * configuration, and offers a UidResolution on the Id property while in Error. The constructor
 * records the parent, listens for Id changes and runs a first check. An Id change invalidates the
 * whole parent configuration, since renaming one leaderboard can create or clear a clash on the
 * others.
 */
using System.ComponentModel;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    public class LeaderboardIdUniquenessConstraint : ViewModel.ConstraintEnforcement.Constraint
    {
        private ViewModel.LeaderboardViewModel m_targetVM;
        private ViewModel.LeaderboardsConfigurationViewModel m_parentVM;

        public LeaderboardIdUniquenessConstraint(ViewModel.LeaderboardViewModel targetVM)
        {
            m_targetVM = targetVM;
            m_targetVM.PropertyChanged += new PropertyChangedEventHandler(TargetVM_PropertyChanged);

            m_parentVM = targetVM.ParentOfType["LeaderboardsConfigurationViewModel"] as ViewModel.LeaderboardsConfigurationViewModel;

            DetectViolations();
        }

        private void TargetVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Id")
            {
                m_parentVM.InvalidateStatus();
            }
        }

        public override void DetectViolations()
        {
            if (!string.IsNullOrEmpty(m_targetVM.Id))
            {
                foreach (ViewModel.LeaderboardViewModel leaderboard in m_parentVM.Leaderboards)
                {
                    // Compared by reference to skip itself; with two leaderboards both named "A",
                    // each one's check finds the other and both end in Error.
                    if (leaderboard != m_targetVM && leaderboard.Id == m_targetVM.Id)
                    {
                        this.Message = "Non-unique id detected: [" + m_targetVM.Id + "]. Object Type: [Leaderboard].";
                        this.State = ConstraintState.Error;
                        return;
                    }
                }
                // Reached only when the loop found no clash.
                this.Message = string.Empty;
                this.State = ConstraintState.Valid;
            }
            else
            {
                this.Message = "Null id detected. Object Type: [Leaderboard].";
                this.State = ConstraintState.Error;
            }
        }

        public override ViewModel.ConstraintResolution.Resolution CreateResolution()
        {
            if (State == ConstraintState.Error)
            {
                return new ViewModel.ConstraintResolution.UidResolution(m_targetVM, "Id");
            }

            return null;
        }
    }
}
