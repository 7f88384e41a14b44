/*
 * Warns when a named string property of a view model is not a C-style identifier. It reads the
 * property by reflection and checks it once at construction, then again each time the target
 * raises PropertyChanged for that name.
 */
using GameConfig.ViewModel.Core;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    public class CStyleVariableNameConstraint : Constraint
    {
        /// <summary>
        /// Requires a letter or underscore followed by letters, digits or underscores, so "_score2"
        /// passes and "2score" fails.
        /// </summary>
        static Regex s_regex = new Regex(@"^[a-zA-Z_][a-zA-Z0-9_]*$", RegexOptions.Compiled);

        private ViewModelBase m_targetVM;
        private PropertyInfo m_propertyInfo;
        private string m_propertyName;

        public CStyleVariableNameConstraint(ViewModelBase targetVM, string propertyName)
        {
            m_targetVM = targetVM;
            targetVM.PropertyChanged += TargetVM_PropertyChanged;
            m_propertyInfo = m_targetVM.GetType().GetProperty(propertyName);
            m_propertyName = propertyName;
            DetectViolations();
        }

        private void TargetVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == m_propertyName)
                DetectViolations();
        }

        public override void DetectViolations()
        {
            // State is reset first, so a value that has been corrected clears the earlier warning.
            Message = string.Empty;
            State = ConstraintState.Valid;

            // A non-string property reads as null here and is treated as valid.
            string value = m_propertyInfo.GetValue(m_targetVM, null) as string;
            // Null or empty values count as valid; only a non-empty mismatch is flagged.
            if (!string.IsNullOrEmpty(value))
            {
                if (!s_regex.IsMatch(value))
                {
                    Message = "Constraint violation: value does not match C-style variable naming conventions." +
                        " Property: [" + m_propertyName + "].";
                    // A mismatch is reported as a Warning, not as an Error.
                    State = ConstraintState.Warning;
                }
            }
        }
    }
}
