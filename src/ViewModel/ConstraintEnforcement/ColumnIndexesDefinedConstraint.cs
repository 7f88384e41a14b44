/*
 * Validates an input's optional min/max pair. The pair is valid when both values are empty, or
 * when both are set and each parses as the input's declared numeric type; otherwise it is marked
 * as a warning with a message. The constraint listens to the input view model, and when MinVal or
 * MaxVal changes it asks the enclosing leaderboards configuration view model to invalidate its
 * status. ConstraintKeys supplies the string names used to look up individual constraints in a
 * view model's Status collection.
 */
using System.ComponentModel;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    public class InputMinMaxColumnDefinedConstraint : Constraint
    {
        InputViewModel m_targetVM;
        LeaderboardsConfigurationViewModel m_parentVM;

        /// <summary>
        /// Runs detection immediately so that State and Message are set before anyone reads them;
        /// the parent is found by type name through ParentOfType.
        /// </summary>
        public InputMinMaxColumnDefinedConstraint(InputViewModel targetVM)
        {
            m_targetVM = targetVM;
            m_targetVM.PropertyChanged += TargetVM_PropertyChanged;
            m_parentVM = targetVM.ParentOfType["LeaderboardsConfigurationViewModel"] as LeaderboardsConfigurationViewModel;
            DetectViolations();
        }

        /// <summary>
        /// Only MinVal and MaxVal changes matter here; this handler does not call DetectViolations
        /// itself and leaves revalidation to the parent's status invalidation.
        /// </summary>
        private void TargetVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(m_targetVM.MinVal) ||
                e.PropertyName == nameof(m_targetVM.MaxVal))
            {
                m_parentVM.InvalidateStatus();
            }
        }

        public override void DetectViolations()
        {
            // Neither value set means the range is simply not used, which counts as valid.
            if (string.IsNullOrEmpty(m_targetVM.MinVal) && string.IsNullOrEmpty(m_targetVM.MaxVal))
            {
                Message = string.Empty;
                State = ConstraintState.Valid;
                return;
            }

            // Only parsability is checked, not whether min is below max. Example: with DataType
            // int, MinVal "5" and MaxVal "2.5", the min check passes, int.TryParse fails on max,
            // and the Max value warning is produced.
            if (!string.IsNullOrEmpty(m_targetVM.MinVal) && !string.IsNullOrEmpty(m_targetVM.MaxVal))
            {
                switch (m_targetVM.DataType)
                {
                    case InputDataType.@double:
                        double double_temp;
                        // Parsing uses the current culture, so decimal and group separators follow
                        // the machine's regional settings.
                        if (!double.TryParse(m_targetVM.MinVal, out double_temp))
                        {
                            Message = $"Constraint Violation: Min value must be data type {m_targetVM.DataType.ToString()}";
                            State = ConstraintState.Warning;
                            return;
                        }
                        else if (!double.TryParse(m_targetVM.MaxVal, out double_temp))
                        {
                            Message = $"Constraint Violation: Max value must be data type {m_targetVM.DataType.ToString()}";
                            State = ConstraintState.Warning;
                            return;
                        }
                        break;
                    case InputDataType.@int:
                        int int_temp;
                        if (!int.TryParse(m_targetVM.MinVal, out int_temp))
                        {
                            Message = $"Constraint Violation: Min value must be data type {m_targetVM.DataType.ToString()}";
                            State = ConstraintState.Warning;
                            return;
                        }
                        else if (!int.TryParse(m_targetVM.MaxVal, out int_temp))
                        {
                            Message = $"Constraint Violation: Max value must be data type {m_targetVM.DataType.ToString()}";
                            State = ConstraintState.Warning;
                            return;
                        }
                        break;
                    case InputDataType.@long:
                        long long_temp;
                        if (!long.TryParse(m_targetVM.MinVal, out long_temp))
                        {
                            Message = $"Constraint Violation: Min value must be data type {m_targetVM.DataType.ToString()}";
                            State = ConstraintState.Warning;
                            return;
                        }
                        else if (!long.TryParse(m_targetVM.MaxVal, out long_temp))
                        {
                            Message = $"Constraint Violation: Max value must be data type {m_targetVM.DataType.ToString()}";
                            State = ConstraintState.Warning;
                            return;
                        }
                        break;
                    // Any other data type gets a warning even when both values are present,
                    // because there is no parser for it here.
                    default:
                        Message = $"Constraint Warning: Data type {m_targetVM.DataType.ToString()} not validated";
                        State = ConstraintState.Warning;
                        return;
                }

                Message = string.Empty;
                State = ConstraintState.Valid;
            }
            else
            {
                // Reached when exactly one of the two values is set.
                Message = "Constraint Violation: Both Min and Max values must be defined";
                State = ConstraintState.Warning;
            }
        }
    }

    /// <summary>
    /// Resolutions index Status with these strings, so each value must match exactly the key its
    /// constraint is stored under.
    /// </summary>
    public static class ConstraintKeys
    {
        public static string EnumMatchKey {
            get { return "EnumMatch"; }
        }

        public static string UidUniquenessKey
        {
            get { return "UidUniqueness"; }
        }

        public static string ColumnInputAcyclicKey
        {
            get { return "ColumnInputAcyclic"; }            
        }

        public static string ConditionalOnAcyclicKey
        {
            get { return "ConditionalOnAcyclic"; }
        }

        public static string CategoryExistenceKey
        {
            get { return "CategoryExistenceKey"; }
        }

        public static string IsRankingDefinedKey
        {
            get { return "IsRankingDefined"; }
        }

        public static string CStyleVariableNameKey
        {
            get { return "CStyleVariableName"; }
        }

        public static string MinMaxDefined
        {
            get { return "MinMaxDefined"; }
        }
    }
}
