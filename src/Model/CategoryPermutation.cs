using System;
using System.Xml.Serialization;
using GameConfig.Model.Core;

namespace GameConfig.Model
{
    /// <summary>
    /// A permutation of categories, held as comma-separated category names, such as "A,B".
    /// </summary>
    [Serializable]
    public class CategoryPermutation : ModelBase
    {
        private string m_value;

        [XmlAttribute]
        public string Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                NotifyPropertyChanged("Value");
            }
        }
    }
}
