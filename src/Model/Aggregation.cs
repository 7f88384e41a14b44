using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using GameConfig.Model.Core;

namespace GameConfig.Model
{
    /// <summary>
    /// How a column gets its value. Type holds an AggregationType name as text; a Ratio reads the
    /// two ColumnInput entries, any other type reads GameInput.
    /// </summary>
    [Serializable]
    public class Aggregation : ModelBase
    {
        private string m_type;
        private string m_conditionalOnColumnId;
        private ObservableCollection<ColumnInput> m_columnInput;
        private GameInput m_gameInput;

        [XmlAttribute]
        public string Type
        {
            get { return m_type; }
            set
            {
                m_type = value;
                NotifyPropertyChanged("Type");
            }
        }

        [XmlAttribute]
        public string ConditionalOnColumnId
        {
            get { return m_conditionalOnColumnId; }
            set
            {
                m_conditionalOnColumnId = value;
                NotifyPropertyChanged("ConditionalOnColumnId");
            }
        }

        /// <summary>
        /// Written as repeated ColumnInput elements directly inside the Aggregation element.
        /// </summary>
        [XmlElement("ColumnInput")]
        public ObservableCollection<ColumnInput> ColumnInput
        {
            get { return m_columnInput; }
            set
            {
                m_columnInput = value;
                NotifyPropertyChanged("ColumnInput");
            }
        }

        [XmlElement]
        public GameInput GameInput
        {
            get { return m_gameInput; }
            set
            {
                m_gameInput = value;
                NotifyPropertyChanged("GameInput");
            }
        }
    }
}
