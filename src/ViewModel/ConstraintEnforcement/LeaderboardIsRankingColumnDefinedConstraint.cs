using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows;
using GameConfig.ViewModel.Core;
using GameConfig.ViewModel.ConstraintResolution;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    /// <summary>
    /// Warns when a leaderboard has no ranking columns or lists the same ColumnId twice. The check
    /// re-runs whenever the list or a watched property changes.
    /// </summary>
    public class LeaderboardIsRankingColumnDefinedConstraint : Constraint, IWeakEventListener
    {
        private LeaderboardViewModel m_targetVM;

        #region Constructors

        public LeaderboardIsRankingColumnDefinedConstraint(LeaderboardViewModel targetVM)
        {
            m_targetVM = targetVM;

            // Columns present now are watched below. Columns added later are subscribed in
            // ReceiveWeakEvent.
            CollectionChangedEventManager.AddListener(m_targetVM.RankingColumns, this);

            foreach (var rankingColumn in m_targetVM.RankingColumns)
            {
                PropertyChangedEventManager.AddListener(rankingColumn, this, "ColumnId");
            }

            DetectViolations();
        }

        #endregion

        #region IWeakEventListener Members

        /// <summary>
        /// Receives a weak event from a WeakEventManager.
        /// </summary>
        /// <param name="managerType">The WeakEventManager that is delivering the event.</param>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        /// <returns>True if target wants the event; otherwise, false.</returns>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (e is NotifyCollectionChangedEventArgs)
            {
                var args = e as NotifyCollectionChangedEventArgs;

                if (args.Action == NotifyCollectionChangedAction.Add)
                {
                    // A collection change subscribes only the first new item.
                    var cvm = args.NewItems[0] as ColumnInputViewModel;

                    PropertyChangedEventManager.AddListener(cvm, this, "ColumnId");
                }
                // Any add or remove can make or clear a duplicate, or empty the list.
                DetectViolations();
            }
            else if (e is PropertyChangedEventArgs)
            {
                DetectViolations();
            }

            return true;
        }

        #endregion

        #region Constraint Overrides

        public override void DetectViolations()
        {
            if ((m_targetVM.RankingColumns != null) && (m_targetVM.RankingColumns.Count > 0))
            {
                //Are there any duplicate ranking columns?

                for (int i = 0; i < m_targetVM.RankingColumns.Count; ++i)
                {
                    for (int j = 0; j < m_targetVM.RankingColumns.Count; ++j)
                    {
                        // Entries with equal Ordinal count as the same entry, so a column is never
                        // matched with itself. Ordinals 0 and 1 both with ColumnId 5 give the
                        // duplicate warning.
                        if (m_targetVM.RankingColumns[i].Ordinal != m_targetVM.RankingColumns[j].Ordinal)
                        {
                            if (m_targetVM.RankingColumns[i].ColumnId == m_targetVM.RankingColumns[j].ColumnId)
                            {
                                Message = @"Constraint Violation: Duplicate Ranking column defined.";
                                State = ConstraintState.Warning;
                                return;
                            }
                        }
                    }
                }

                Message = string.Empty;
                State = ConstraintState.Valid;
            }
            else
            {
                // A null or empty list gives a warning, not an error.
                Message = @"Constraint Violation: At least 1 Ranking column must be defined.";
                State = ConstraintState.Warning;
            }
        }

        #endregion
    }
}
