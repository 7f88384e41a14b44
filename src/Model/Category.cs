/*
 * Holds one category's name as an XML attribute and raises PropertyChanged with "Name" whenever it
 * is set, even to the same value.
 */
using System;
using System.Xml.Serialization;
using GameConfig.Model.Core;

namespace GameConfig.Model
{
    /// <summary>
    /// A category, known by its name.
    /// </summary>
    [Serializable]
    public class Category : ModelBase
    {
        private string m_name;

        [XmlAttribute]
        public string Name
        {
            get { return m_name; }
            set
            {
                m_name = value;
                NotifyPropertyChanged("Name");
            }
        }
    }
}
