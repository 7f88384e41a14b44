/*
 * Marks a category permutation with a warning when its Value is empty or matches another
 * permutation of the same leaderboard. Values are comma-separated lists and are compared after
 * their tokens are sorted, so order does not matter. The constructor finds the parent leaderboard,
 * subscribes to the permutation's changes and runs detection once.
 */
using GameConfig.ViewModel.ConstraintResolution;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    public class CategoryPermutationValueUniquenessConstraint : Constraint
    {
        CategoryPermutationViewModel m_targetVM;
        LeaderboardViewModel m_parentVM;

        public CategoryPermutationValueUniquenessConstraint(CategoryPermutationViewModel targetVM)
        {
            m_targetVM = targetVM;
            m_targetVM.PropertyChanged += new PropertyChangedEventHandler(TargetVM_PropertyChanged);
            // Set before DetectViolations runs, which reads the parent's CategoryPermutations.
            m_parentVM = targetVM.ParentOfType["LeaderboardViewModel"] as LeaderboardViewModel;
            DetectViolations();
        }

        /// <summary>
        /// Any property change on the permutation, not only Value, invalidates the parent's status.
        /// </summary>
        void TargetVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            m_parentVM.InvalidateStatus();
        }

        public override void DetectViolations()
        {
            if (!string.IsNullOrEmpty(m_targetVM.Value))
            {
                foreach (CategoryPermutationViewModel categoryPermutation in m_parentVM.CategoryPermutations)
                {
                    // Both values are normalized before comparing, so "b,a" and "a,b" both become
                    // "a,b" and are reported as duplicates.
                    if (categoryPermutation != m_targetVM &&
                        BuildAlphabeticalOrderedValue(categoryPermutation.Value) == BuildAlphabeticalOrderedValue(m_targetVM.Value))
                    {
                        Message = "Non-unique CategoryPermutation detected: ["  + m_targetVM.Value + "]" + ".";
                        State = ConstraintState.Warning;
                        return;
                    }
                }
                Message = string.Empty;
                State = ConstraintState.Valid;
                return;
            }
 
            Message = "Null CategoryPermutation detected.";
            State = ConstraintState.Warning;
        }

        public override Resolution CreateResolution()
        {
            if (State == ConstraintState.Error)
            {
                return new UidResolution(m_targetVM, "Value");
            }
            return null;
        }

        /// <summary>
        /// Splits on commas, sorts the tokens and joins them again with commas. Tokens are not
        /// trimmed or deduplicated, so "a, b" differs from "a,b", and "a,a" differs from "a". An
        /// empty token from "a,,b" is kept. Null or empty input gives an empty string.
        /// </summary>
        string BuildAlphabeticalOrderedValue(string value)
        {
            string alphabeticalOrderedValue = string.Empty;
            if (!string.IsNullOrEmpty(value))
            {
                List<string> tokens = value.Split(',').ToList();

                // string.CompareTo compares under the current culture, so the order of the tokens
                // can depend on culture settings.
                tokens.Sort(delegate(string left, string right)
                {
                    return left.CompareTo(right);
                });

                // A comma follows every token except the last; for the tokens "a" and "b" this
                // builds "a," and then "a,b".
                for (int i = 0; i < tokens.Count; i++)
                {
                    if (i == tokens.Count - 1)
                    {
                        alphabeticalOrderedValue += tokens[i];
                    }
                    else
                    {
                        alphabeticalOrderedValue += tokens[i] + ",";
                    }
                }
            }

            return alphabeticalOrderedValue;
        }
    }
}
