using GameConfig.ViewModel.ConstraintResolution;
using System.ComponentModel;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    /// <summary>
    /// Unique ID constraint for objects. The name of the constraint is obsolete since uniqueness is only
    /// required for IDs within each type, not across all input types. The constraint remains the same.
    /// </summary>
    public class InputIdUniquenessConstraint : Constraint
    {
        private InputViewModel m_targetVM;
        private LeaderboardsConfigurationViewModel m_parentVM;

        public InputIdUniquenessConstraint(InputViewModel targetVM)
        {
            m_targetVM = targetVM;

            // Register to receive updates as the target VM's property changes
            m_targetVM.PropertyChanged += TargetVM_PropertyChanged;

            // The parent is resolved once, here; DetectViolations and the Id handler both
            // dereference it, so the target must already sit under a
            // LeaderboardsConfigurationViewModel when the constraint is built.
            m_parentVM = targetVM.ParentOfType[typeof(LeaderboardsConfigurationViewModel).Name] as LeaderboardsConfigurationViewModel;

            DetectViolations();
        }

        void TargetVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Id")
            {
                // An Id change can create or clear a duplicate on other inputs too, so the whole
                // parent status is invalidated rather than only this constraint.
                m_parentVM.InvalidateStatus();
            }
        }

        /// <summary>
        /// Detect violation on the target VM.
        /// </summary>
        public override void DetectViolations()
        {
            // Both null and empty Ids fail here, before the uniqueness scan.
            if (!string.IsNullOrEmpty(m_targetVM.Id))
            {
                foreach (InputViewModel input in m_parentVM.Inputs)
                {
                    // Reference comparison skips the target itself; any other input with the same
                    // Id, even another instance of equal content, counts as a duplicate.
                    if (input != m_targetVM && input.Id == m_targetVM.Id)
                    {
                        Message = "Non-unique id detected: [" + m_targetVM.Id + "]. Object Type: [Input].";
                        State = ConstraintState.Error;
                        return;
                    }
                }

                Message = string.Empty;
                State = ConstraintState.Valid;
            }
            else
            {
                Message = "Null id detected. Object Type: [Input].";
                State = ConstraintState.Error;
            }
        }

        public override Resolution CreateResolution()
        {
            // A resolution is offered only while in error; valid or other states get null.
            switch (State)
            {
                case ConstraintState.Error:
                    return new UidResolution(m_targetVM, "Id");

                default:
                    return null;
            }
        }
    }
}
