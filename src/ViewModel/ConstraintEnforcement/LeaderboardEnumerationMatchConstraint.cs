/*
 * Checks that a leaderboard model's ResetType string names a member of LeaderboardResetType and
 * sets the constraint's Message and State to match. While the state is Error, it offers an
 * enumeration-match resolution for the leaderboard view model.
 */
using System;
using GameConfig.ViewModel.ConstraintResolution;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    public class LeaderboardEnumerationMatchConstraint : ViewModel.ConstraintEnforcement.Constraint
    {
        private ViewModel.LeaderboardViewModel m_targetVM;

        public LeaderboardEnumerationMatchConstraint(ViewModel.LeaderboardViewModel targetVM)
        {
            m_targetVM = targetVM;
        }

        /// <summary>
        /// Starts out Valid and switches to Error only when the stored string names no
        /// LeaderboardResetType: Enum.Parse rejects it, or it is number text. A null model context
        /// leaves the constraint Valid.
        /// </summary>
        public override void DetectViolations()
        {
            Message = string.Empty;
            State = ConstraintState.Valid;

            Model.Leaderboard target = m_targetVM.ModelContext as Model.Leaderboard;

            if (target != null)
            {
                try
                {
                    // IsDefined with a string matches only a single member name, so it also turns
                    // away comma lists like "A, B" that Parse accepts; a null ResetType makes
                    // Parse throw and likewise ends in Error.
                    Enum.Parse(typeof(LeaderboardResetType), target.ResetType);
                    if (!Enum.IsDefined(typeof(LeaderboardResetType), target.ResetType))
                        throw new ArgumentException(target.ResetType);
                }
                catch (Exception)
                {
                    Message = "Invalid enumeration value: [" + target.ResetType + "]. Field: [ResetType]. Object Type: [Leaderboard]. Id: [" + target.Id + "]. Name: [" + target.Name + "].";
                    State = ConstraintState.Error;
                }
            }
        }

        public override ViewModel.ConstraintResolution.Resolution CreateResolution()
        {
            // Returns null while Valid, so callers get a resolution only for a detected error.
            if (State == ConstraintState.Error)
            {
                return new LeaderboardEnumerationMatchResolution(m_targetVM);
            }

            return null;
        }

        public override bool NeverChanges
        {
            get
            {
                return true;
            }
        }
    }
}
