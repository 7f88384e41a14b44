/*
 * Defines the base for checks that expose an observable State and Message, which subclasses set
 * from DetectViolations. Listeners learn of each change through PropertyChanged. Non-empty
 * messages are also appended to App.DebugOutput.
 */
using System;
using System.Linq;
using System.ComponentModel;
using GameConfig.ViewModel.ConstraintResolution;

namespace GameConfig.ViewModel.ConstraintEnforcement
{
    public abstract class Constraint : INotifyPropertyChanged
    {
        public abstract void DetectViolations();
        /// <summary>
        /// Returns a plain Resolution only while State is Error and null otherwise; subclasses can
        /// override this to supply a specific one.
        /// </summary>
        public virtual Resolution CreateResolution()
        {
            if (State == ConstraintState.Error)
            {
                return new Resolution();
            }
            else
            {
                return null;
            }
        }
        public string Message
        {
            get
            {
                return m_message;
            }
            protected set
            {
                // Assigning the same text again raises no event and logs nothing, while null or
                // empty text updates and notifies without logging.
                if (m_message != value)
                {
                    m_message = value;
                    if (! String.IsNullOrEmpty(value))
                    {
                        App.DebugOutput.Append(value);
                    }
                    NotifyPropertyChanged("Message");
                }
            }
        }
        public ConstraintState State
        {
            get
            {
                return m_state;
            }
            protected set
            {
                // Unlike Message, every assignment raises a change event even when the value is
                // unchanged.
                m_state = value;
                NotifyPropertyChanged("State");
            }
        }
        /// <summary>
        /// Defaults to false, so the constraint is re-detected on every invalidation unless a
        /// subclass opts out.
        /// </summary>
        public virtual bool NeverChanges
        {
            get { return false; }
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

        string m_message;
        ConstraintState m_state;
    }
}
