using System;
using System.ComponentModel;
using System.Xml;

namespace GameConfig.Model.Core
{
    /// <summary>
    /// Base class of every model node. View models listen to PropertyChanged and mirror each
    /// change by property name; the undo system sets model properties by reflection.
    /// </summary>
    [Serializable]
    public abstract class ModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Not serialized, so a model copied to the clipboard does not carry its listeners.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private XmlAttribute[] m_allAttributes;
        private XmlElement[] m_allElements;

        /// <summary>
        /// Attributes the model does not declare. ProjectManager's serialization overrides bind this
        /// to XmlAnyAttribute, so they are kept on load and written back on save.
        /// </summary>
        public XmlAttribute[] AllAttributes
        {
            get { return m_allAttributes; }
            set { m_allAttributes = value; }
        }

        /// <summary>
        /// Elements the model does not declare. ProjectManager's serialization overrides bind this
        /// to XmlAnyElement, so they are kept on load and written back on save.
        /// </summary>
        public XmlElement[] AllElements
        {
            get { return m_allElements; }
            set { m_allElements = value; }
        }

        /// <summary>
        /// Helper method to emit the PropertyChanged event for property "propertyName".
        /// </summary>
        /// <param name="propertyName">Name of the property that has changed</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
