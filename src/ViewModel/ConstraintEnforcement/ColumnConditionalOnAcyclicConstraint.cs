using GameConfig.ViewModel.ConstraintResolution;
using System.Collections.Generic;
using System.ComponentModel;
namespace GameConfig.ViewModel.ConstraintEnforcement
{
    /// <summary>
    /// Warns when a column's ConditionalOn chain leads back to the column itself, either directly
    /// or through other columns.
    /// </summary>
    public class ColumnConditionalOnAcyclicConstraint : Constraint
    {
        private ColumnViewModel m_targetVM = default(ColumnViewModel);
        private LeaderboardViewModel m_parentVM = null;

        public ColumnConditionalOnAcyclicConstraint(ColumnViewModel targetVM)
        {
            m_targetVM = targetVM;
            // Only a column with an Aggregation subscribes for changes, looks up its leaderboard
            // and runs an initial check.
            if (m_targetVM.Aggregation != null)
            {
                m_targetVM.Aggregation.PropertyChanged += new PropertyChangedEventHandler(Aggregation_PropertyChanged);
                m_parentVM = m_targetVM.ParentOfType["LeaderboardViewModel"] as LeaderboardViewModel;
                DetectViolations();
            }
        }

        // If the value of "ConditionalOnColumnId" is changed on the Aggregation, 
        // recheck for cyclic dependency among columns.
        private void Aggregation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ConditionalOnColumnId")
            {
                // Changing one column's reference can create or break a cycle seen from other
                // columns, so the status of the whole leaderboard is invalidated.
                m_parentVM.InvalidateStatus();
            }
        }

        public override void DetectViolations()
        {            
            if (m_targetVM.Aggregation != null)
            {
                // Conditional On can't refer to itself.
                if (m_targetVM.Aggregation.ConditionalOnColumnId == m_targetVM.Id)
                {
                    Message = "Constraint Violation: ConditionalOn cannot refer to the host Column. Id: " + "[" + m_targetVM.Id + "]" + ". " + "Name: " + "[" + m_targetVM.Name + "]" + ".";
                    State = ConstraintState.Warning;
                    return;
                }

                // Check that there are no cycles among the Columns' "ConditionalOn" graph.
                string startId = m_targetVM.Id;
                // This follows ConditionalOnColumnRef from column to column. Reaching this
                // column's id again means a cycle, for example A -> B -> A. The walk ends at a
                // column with no Aggregation or no reference, or at an id it has already passed,
                // which is a cycle among other columns, for example A -> B -> C -> B.
                ColumnViewModel t = m_targetVM;
                HashSet<string> visited = new HashSet<string>();
                while (t.Aggregation != null && t.Aggregation.ConditionalOnColumnRef != null && visited.Add(t.Id))
                {
                    t = t.Aggregation.ConditionalOnColumnRef;
                    if (t.Id == startId)
                    {
                        Message = "Circular ConditionalOn detected. Id: " + "[" + m_targetVM.Id + "]" + ". " + "Name: " + "[" + m_targetVM.Name + "]" + ".";
                        State = ConstraintState.Warning;
                        return;
                    }
                }

                Message = string.Empty;
                State = ConstraintState.Valid;
                return;               
            }
            
            Message = string.Empty;
            State = ConstraintState.Valid;
        }
    }
}
