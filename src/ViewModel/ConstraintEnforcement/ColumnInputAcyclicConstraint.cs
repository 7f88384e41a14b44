using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using GameConfig.Model;
using GameConfig.ViewModel.ConstraintResolution;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    /// <summary>
    /// Constraint Class for detecting and resolving acyclic violations on aggregation column operators.
    /// </summary>
    public class ColumnInputAcyclicConstraint : Constraint
    {
        #region Private Members

        private ColumnViewModel m_targetVM;
        private AggregationType m_cachedType;
        private LeaderboardViewModel m_parentVM;
        private HashSet<ColumnViewModel> m_visited = new HashSet<ColumnViewModel>();
        #endregion

        #region Constructor

        public ColumnInputAcyclicConstraint(ColumnViewModel targetVM)
        {
            // Set the target ViewModel class
            this.TargetVM = targetVM;
            // A column without an aggregation gets no handlers and no check, and keeps the default
            // state.
            if (targetVM.Aggregation != null)
            {
                // Cahce the current detected type
                CachedType = targetVM.Aggregation.Type;
                // The type is watched so the input handlers can be hooked once the aggregation
                // becomes a ratio.
                TargetVM.Aggregation.PropertyChanged += new PropertyChangedEventHandler(Aggregation_PropertyChanged);



                // m_parentVM is set only here, so ColumnInput_PropertyChanged needs an aggregation
                // present at construction.
                m_parentVM = m_targetVM.ParentOfType["LeaderboardViewModel"] as LeaderboardViewModel;

                // Do any local initialization if needed
                RegisterHandlers();




                DetectViolations();
            }
        }


        #endregion

        #region Internal Use Methods & Eventadlers
        private void RegisterHandlers()
        {
            if (TargetVM.Aggregation.Type == AggregationType.Ratio && TargetVM.Aggregation.ColumnInput != null)// Add new type on demand
            {
                // Only a ratio with exactly two inputs is hooked; CachedType then stays behind, so
                // a later Type event retries the hookup.
                if (TargetVM.Aggregation.ColumnInput != null && TargetVM.Aggregation.ColumnInput.Count == 2)
                {
                    TargetVM.Aggregation.ColumnInput[0].PropertyChanged += new PropertyChangedEventHandler(ColumnInput_PropertyChanged);
                    TargetVM.Aggregation.ColumnInput[1].PropertyChanged += new PropertyChangedEventHandler(ColumnInput_PropertyChanged);

                    // Cahce the current detected type
                    CachedType = TargetVM.Aggregation.Type;
                }
            }
            else if (TargetVM.Aggregation.Type != AggregationType.Ratio)
            {
                // The inputs of the ratio being left are unhooked, so they no longer re-check.
                if (TargetVM.Aggregation.ColumnInput != null)
                    foreach (ColumnInputViewModel input in TargetVM.Aggregation.ColumnInput)
                        input.PropertyChanged -= ColumnInput_PropertyChanged;
                //only if type changes
                CachedType = TargetVM.Aggregation.Type;
            }
        }

        void Aggregation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Type")
            {
                // Handlers are re-registered only on a real type change, which keeps an unchanged
                // ratio from being hooked twice.
                if (CachedType != TargetVM.Aggregation.Type)
                {
                    RegisterHandlers();
                }
            }
        }

        void ColumnInput_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Process Errors in Leaderboard
            m_parentVM.InvalidateStatus();
        }
        #endregion
        #region Constraint Methods

        /// <summary>
        /// Inherited from Constraint. 
        /// It implements the actual detection of constraint violations.
        /// </summary>
        ///   
        public override void DetectViolations()
        {

            // DetectViolations_Aux fills this with the first visited Id; until then nothing is
            // compared with it, so an empty Id is no cycle.
            string first = string.Empty;
            m_visited.Clear();


            if (TargetVM.Aggregation.Type == AggregationType.Ratio)
            {
                // Continue
                if (TargetVM.Aggregation.ColumnInput != null && TargetVM.Aggregation.ColumnInput.Count == 2)
                {
                    if (DetectViolations_Aux(TargetVM, ref first))
                    {
                        // Both inputs are present, so an Error for missing inputs from an earlier
                        // check no longer holds and is replaced.
                        Message = "Column Input Circular Reference Detected";
                        State = ConstraintState.Warning;
                    }
                    else
                    {
                        Message = string.Empty;
                        State = ConstraintState.Valid;
                    }
                }
                else
                {
                    // Ill-formed ratio column
                    Message = "XML Format Violation: Missing Column Inputs. Column Id: [" + TargetVM.Id + "].";
                    // A ratio needs exactly two inputs; the Error state makes CreateResolution
                    // offer the missing-inputs resolution.
                    State = ConstraintState.Error;
                    return;
                }

            }
            else
            {
                Message = string.Empty;
                State = ConstraintState.Valid;
            }
        }



        public bool DetectViolations_Aux(ColumnViewModel targetVM, ref string first)
        {

            if (targetVM != null && targetVM.Aggregation != null)
            {
                // Reaching the starting Id again along the input chain means a cycle through the
                // target column.
                if (m_visited.Count > 0 && targetVM.Id == first)
                {
                    // Reached the starting column again: circular reference
                    return true;
                }
                // A column met again holds no path back to the start, as its inputs were searched
                // already; stopping there also ends a cycle among other columns, e.g. B -> C -> B.
                if (!m_visited.Add(targetVM))
                {
                    return false;
                }

                if (m_visited.Count == 1)
                {
                    first = targetVM.Id;
                }
                // Only ratio columns have inputs to follow; other aggregations end the walk with
                // false.
                if (targetVM.Aggregation.Type == AggregationType.Ratio)
                {
                    if (targetVM.Aggregation.ColumnInput != null && targetVM.Aggregation.ColumnInput.Count == 2)
                    {
                        // Depth-first over both inputs; the left chain is searched first and
                        // short-circuits on a hit.
                        return DetectViolations_Aux(targetVM.Aggregation.ColumnInput[0].ColumnRef, ref first) || DetectViolations_Aux(targetVM.Aggregation.ColumnInput[1].ColumnRef, ref first);
                    }
                }
            }
            else
            {
                return false;
            }


            return false;
        }


        /// <summary>
        /// Creates the default resolution(if applies) for the current state of a constraint.
        /// </summary>
        /// <returns>A resolution object or null</returns>
        public override Resolution CreateResolution()
        {
            if (this.State == ConstraintState.Error)
            {
                return new MissingColumnInputsResolution(m_targetVM);
            }

            return null;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Get/Sets the local cached aggregation type of the Column. This is used for simple change detection of type changes.
        /// </summary>
        public AggregationType CachedType
        {
            get { return m_cachedType; }
            private set { m_cachedType = value; NotifyPropertyChanged("CachedType"); }
        }

        /// <summary>
        /// Get/Sets the ViewModel for this specific constraint
        /// </summary>
        public ColumnViewModel TargetVM
        {
            get { return m_targetVM; }
            private set { m_targetVM = value; NotifyPropertyChanged("TargetVM"); }
        }
        #endregion


    }
}
