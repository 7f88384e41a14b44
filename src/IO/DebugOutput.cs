/*
 * Accumulates debug text line by line and raises change notifications so a bound view can show the
 * text and become visible whenever something is appended.
 */
using System;
using System.ComponentModel;
namespace GameConfig.IO
{
    public class DebugOutput : INotifyPropertyChanged
    {
        #region  Tail stuff
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String propertyName)
        {
            // Raising only when a handler is subscribed avoids invoking a null event.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Tail stuff
        string m_outputString;
        public string OutputString
        {
            get { return m_outputString; }
            private set
            { 
                m_outputString = value;
                NotifyPropertyChanged("OutputString");
 
            }
        }
        bool m_isOutputVisible = false;
        public bool IsOutputVisible
        {
            get { return m_isOutputVisible; }
            set
            {
                m_isOutputVisible = value;
                NotifyPropertyChanged("IsOutputVisible");

            }

        }
        
        public void Append(string text)
        {
            // This bypasses the setter, so the notification below is needed; a still-null field
            // concatenates as empty, giving "text\n".
            m_outputString += text + "\n";
            // The setter notifies on every assignment, even when already true.
            IsOutputVisible = true;
            NotifyPropertyChanged("OutputString");
        }
    }
}
