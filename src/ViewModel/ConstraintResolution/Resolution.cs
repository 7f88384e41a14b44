using System.ComponentModel;
using System.ComponentModel.Design;
using GameConfig.View.Windows;

namespace GameConfig.ViewModel.ConstraintResolution
{
	/// <summary>
    /// Base class for a Constraint Resolution
    /// </summary>
	public class Resolution : INotifyPropertyChanged
	{
		/// <summary>
        /// Directly use PropertyChanged event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
        /// Backing field for property Prompt
        /// </summary>
        private string m_prompt;
		
		/// <summary>
        /// Backing field for property Label
        /// </summary>
        private string m_label;
		
		/// <summary>
        /// Backing field for property IsResolved
        /// </summary>
        private bool m_isResolved;

		/// <summary>
		/// Property Prompt. Tooltip for the Resolution.
		/// </summary>
		public string Prompt
		{
			get
			{
				return m_prompt;
			}
			set
			{
				// No equality check, so every assignment raises a notification.
				m_prompt = value;
				NotifyPropertyChanged("Prompt");
			}
		}
		
		/// <summary>
		/// Property Label. Description of the simple action ("Set to 3 instead").
		/// </summary>
		public string Label
		{
			get
			{
				return m_label;
			}
			set
			{
				m_label = value;
				NotifyPropertyChanged("Label");
			}
		}
		
		/// <summary>
		/// Property IsResolved. Determines if this resolution has been applied.
		/// </summary>
		public bool IsResolved
		{
			get
			{
				return m_isResolved;
			}
			set
			{
				// Notifies on every set, even when the value is unchanged.
				m_isResolved = value;
				NotifyPropertyChanged("IsResolved");
			}
		}

		/// <summary>
		/// Actually resolve the conflict, depending on override.
		/// </summary>
		public virtual void Resolve()
		{
			// The base version only marks the resolution applied. Calling it again raises the
			// IsResolved notification again.
			IsResolved = true;
		}
		
		#region NotifyPropertyChanged
		/// <summary>
        /// Helper method to emit the PropertyChanged event for property "propertyName".
        /// </summary>
        /// <param name="propertyName">Name of the property that has changed</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // Null when nothing is subscribed.
            if (PropertyChanged != null)
			{
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
        }
        #endregion NotifyPropertyChanged
	}
}
