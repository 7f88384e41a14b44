/*
 * Marks a category with a warning when its name is empty or when another category in the enclosing
 * leaderboards configuration has the same name. The constructor finds that parent, subscribes to
 * the category's changes and runs detection once, so State and Message are set as soon as the
 * constraint exists.
 */
using GameConfig.ViewModel.ConstraintResolution;
using System;
using System.ComponentModel;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    public class CategoryNameUniquenessConstraint : Constraint
    {
        CategoryViewModel m_targetVM;
        LeaderboardsConfigurationViewModel m_parentVM;

        public CategoryNameUniquenessConstraint(CategoryViewModel targetVM)
        {
            m_targetVM = targetVM;
            m_targetVM.PropertyChanged += new PropertyChangedEventHandler(TargetVM_PropertyChanged);
            // The parent must be found before DetectViolations runs on the next line, because
            // detection iterates the parent's Categories.
            m_parentVM = targetVM.ParentOfType["LeaderboardsConfigurationViewModel"] as LeaderboardsConfigurationViewModel;
            DetectViolations();
        }

        /// <summary>
        /// Any property change on the category reports to the parent, not only a change of Name.
        /// </summary>
        void TargetVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            m_parentVM.InvalidateStatus();
        }

        public override void DetectViolations()
        {
            // A null or empty name skips the duplicate search and ends with the null-name warning
            // below.
            if (!string.IsNullOrEmpty(m_targetVM.Name))
            {
                foreach (CategoryViewModel category in m_parentVM.Categories)
                {
                    // The reference check stops the category from matching itself, and string
                    // equality is ordinal and case-sensitive, so "Speed" and "speed" count as
                    // different names.
                    if (category != m_targetVM && category.Name == m_targetVM.Name)
                    {
                        Message = "Non-unique name detected: ["  + m_targetVM.Name + "]. Object Type: [Category].";
                        State = ConstraintState.Warning;
                        return;
                    }
                }
                Message = string.Empty;
                State = ConstraintState.Valid;
                return;
            }
 
            Message = "Null name detected. Object Type: [Category].";
            State = ConstraintState.Warning;
        }

        public override Resolution CreateResolution()
        {
            if (State == ConstraintState.Error)
            {
                return new UidResolution(m_targetVM, "Name");
            }
            return null;
        }
    }
}
