/*
 * Flags a column whose Id is empty or is shared with another column of the same leaderboard, at
 * Error level. When Id changes it hands off to the leaderboard's InvalidateStatus instead of
 * rechecking itself, since a rename can change other columns' results too. CreateResolution offers
 * a UidResolution on Id only while the state is Error.
 */
using GameConfig.ViewModel.ConstraintResolution;
using GameConfig.ViewModel.Core;
using System;
using System.ComponentModel;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    public class ColumnIdUniquenessConstraint : Constraint
    {
        ColumnViewModel m_targetVM;
        LeaderboardViewModel m_parentVM;

        public ColumnIdUniquenessConstraint(ColumnViewModel targetVM)
        {
            m_targetVM = targetVM;
            targetVM.PropertyChanged += TargetVM_PropertyChanged;
            m_parentVM = targetVM.ParentOfType["LeaderboardViewModel"] as LeaderboardViewModel;
            DetectViolations();
        }

        private void TargetVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Id")
                m_parentVM.InvalidateStatus();
        }

        public override void DetectViolations()
        {
            if (!string.IsNullOrEmpty(m_targetVM.Id))
            {
                foreach(var obj in m_parentVM.Columns)
                {
                    // The reference check skips the column itself, so if columns A and B both have
                    // Id "x", each of them reports an error.
                    if (!Object.ReferenceEquals(obj, m_targetVM) && obj.Id == m_targetVM.Id)
                    {
                        Message = "Non-unique id detected: [" + m_targetVM.Id + "]. Object Type: [Column].";
                        State = ConstraintState.Error;
                        // Stops at the first duplicate it finds, leaving the error set.
                        return;
                    }
                }
                Message = string.Empty;
                State = ConstraintState.Valid;
            }
            else
            {
                // A null Id and an empty Id are reported the same way.
                Message = "Null id detected. Object Type: [Column].";
                State = ConstraintState.Error;
            }
        }

        public override Resolution CreateResolution()
        {
            if (State == ConstraintState.Error)
                return new UidResolution(m_targetVM, "Id");
            // Valid and Warning states get no resolution.
            return null;
        }
    }
}
