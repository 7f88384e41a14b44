/*
 * Describes one game input as five text XML attributes: id, name, data type and optional bounds.
 * Each setter stores the new value and raises PropertyChanged with the property's name, which view
 * models use to mirror the change.
 */
using System;
using System.Xml.Serialization;
using GameConfig.Model.Core;

namespace GameConfig.Model
{
    /// <summary>
    /// One game input. DataType holds an InputDataType name as text; MinVal and MaxVal may be
    /// blank.
    /// </summary>
    [Serializable]
    public class Input : ModelBase
    {
        private string m_id;
        private string m_name;
        /// <summary>
        /// Free text here, so a value that names no InputDataType still loads.
        /// </summary>
        private string m_dataType;
        /// <summary>
        /// The bounds are text rather than numbers, so blank bounds load without error; nothing
        /// here checks that MinVal is at most MaxVal.
        /// </summary>
        private string m_minVal;
        private string m_maxVal;

        [XmlAttribute]
        public string Id
        {
            get { return m_id; }
            set
            {
                m_id = value;
                NotifyPropertyChanged("Id");
            }
        }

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

        [XmlAttribute]
        public string DataType
        {
            get { return m_dataType; }
            set
            {
                m_dataType = value;
                NotifyPropertyChanged("DataType");
            }
        }

        [XmlAttribute]
        public string MinVal
        {
            get { return m_minVal; }
            set
            {
                m_minVal = value;
                NotifyPropertyChanged("MinVal");
            }
        }

        [XmlAttribute]
        public string MaxVal
        {
            get { return m_maxVal; }
            set
            {
                m_maxVal = value;
                NotifyPropertyChanged("MaxVal");
            }
        }
    }
}
