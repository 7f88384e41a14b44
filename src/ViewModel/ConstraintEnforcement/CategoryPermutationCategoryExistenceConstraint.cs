/*
 * Checks that every comma-separated category name in a permutation's Value matches a category of
 * the nearest LeaderboardsConfigurationViewModel ancestor. The check re-runs on every
 * PropertyChanged from the target, and while the state is Error a resolution can be created for
 * the same target.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using GameConfig.ViewModel.Core;
using GameConfig.ViewModel.ConstraintResolution;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    public class CategoryPermutationCategoryExistenceConstraint : Constraint
    {
        private CategoryPermutationViewModel m_targetVM;

        public CategoryPermutationCategoryExistenceConstraint(CategoryPermutationViewModel targetVM)
        {
            m_targetVM = targetVM;
            m_targetVM.PropertyChanged += new PropertyChangedEventHandler(TargetVM_PropertyChanged);

            // Runs once at construction so Message and State are set before any property changes.
            DetectViolations();
        }

        private void TargetVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DetectViolations();
        }

        public override void DetectViolations()
        {
            // Resets to Valid first, so an earlier error clears once every name is found.
            Message = string.Empty;
            State = ConstraintState.Valid;

            var lbcVM = m_targetVM.ParentOfType["LeaderboardsConfigurationViewModel"] as LeaderboardsConfigurationViewModel;

            // With no such ancestor, or an empty Value, the constraint stays Valid.
            if (lbcVM != null)
            {
                if ((!string.IsNullOrEmpty(m_targetVM.Value)) )
                {
                    // Splits on commas only and keeps spaces, so "A, B" looks up "A" and " B".
                    var categories = m_targetVM.Value.Split(',');

                    foreach (var catName in categories)
                    {
                        // The match is exact and case-sensitive.
                        var foundCat = (from cat in lbcVM.Categories where cat.Name == catName select cat).FirstOrDefault();
                        // The loop does not stop at the first miss, so with several missing names
                        // the message names the last one.
                        if (foundCat == null)
                        {
                            Message = @"Constraint Violation: [CategoryPermutation]. Permutation: [" + m_targetVM.Value + "]. Missing Category: [" + catName + "].";
                            State = ConstraintState.Error;
                        }
                    }
                }
            }
        }

        #region Constraint Overrides

        /// <summary>
        /// Creates a resolution instance for this constraint, if available.
        /// </summary>
        /// <returns>An instance of a resolution for this constraint, if available. Otherwise, null.</returns>
        public override Resolution CreateResolution()
        {
            if (State == ConstraintState.Error)
            {
                return new CategoryPermutationCategoryExistenceResolution(m_targetVM);
            }

            return null;
        }

        #endregion
    }
}
