using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    /// <summary>
    /// Holds the constraints by key and exposes the worst one as ActiveConstraint, since only one
    /// problem can be shown at a time.
    /// </summary>
    public class ViewModelStatus : INotifyPropertyChanged
    {
        public ViewModelStatus()
        {
            m_constraints = new Dictionary<string, Constraint>();
        }
        public void Invalidate()
        {
            foreach (Constraint constraint in m_constraints.Values)
            {
                // Some Constraints depend on external sources, so we can't
                // determine statically that a config change won't also
                // affect the state of the constraint. But for some constraints,
                // we can tell that a config change won't affect them, so
                // we allow them to opt out of config change notifications
                // to save work.
                if (! constraint.NeverChanges)
                {
                    constraint.DetectViolations();
                }
            }
            // Runs even when no constraint raised a change, so ActiveConstraint is refreshed after
            // every Invalidate, including when every constraint opts out.
            EvaluateConstraints();
        }
        public void AddConstraint(string key, Constraint constraint)
        {
            constraint.PropertyChanged += new PropertyChangedEventHandler(Constraint_PropertyChanged);
            // Dictionary.Add throws ArgumentException on a duplicate key and ArgumentNullException
            // on a null key.
            m_constraints.Add(key, constraint);
            EvaluateConstraints();
        }
        public void Constraint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A constraint's status can only have changed if a property
            // of that constraint changed, so we don't need to check the
            // nature of the change in this case.
            EvaluateConstraints();
        }

        void EvaluateConstraints()
        {
            // The constraint enforcer can only present a single constraint
            // violation at a time, since they both display in the same
            // location. We have to pick the worst violation to display.
            // We assume that Error is the worst status, and HardRule is
            // the next worst.

            Constraint worstConstraint = null;
            // Strict greater-than means the first constraint enumerated wins among equal states.
            // States compare by the enum's underlying value. With no constraints, ActiveConstraint
            // becomes null.
            foreach (Constraint constraint in m_constraints.Values)
            {
                if (worstConstraint != null)
                {
                    if (constraint.State > worstConstraint.State)
                    {
                        worstConstraint = constraint;
                    }
                }
                else
                {
                    worstConstraint = constraint;
                }
            }
            ActiveConstraint = worstConstraint;
        }

        public Constraint ActiveConstraint
        {
            get
            {
                return m_activeConstraint;
            }
            private set
            {
                m_activeConstraint = value;
                // Raises the notification on every evaluation, even when the same constraint stays
                // active.
                NotifyPropertyChanged("ActiveConstraint");
            }
        }
        public Constraint this[string key]
        {
            get
            {
                // An unknown key yields null instead of throwing.
                if (m_constraints.ContainsKey(key))
                {
                    return m_constraints[key];
                }
                else
                {
                    return null;
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        Dictionary<string, Constraint> m_constraints;
        Constraint m_activeConstraint;
    }
}
