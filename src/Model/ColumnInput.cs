/*
 * Holds one column reference inside an Aggregation: an id and an ordinal, kept as text and written
 * as XML attributes, with each setter raising PropertyChanged under its property name.
 */
using System;
using System.Xml.Serialization;
using GameConfig.Model.Core;

namespace GameConfig.Model
{
    /// <summary>
    /// A reference to a column by its id, with its slot as text.
    /// </summary>
    [Serializable]
    public class ColumnInput : ModelBase
    {
        private string m_columnId;
        /// <summary>
        /// A Ratio uses "0" and "1" here for its two sides, which is how
        /// MissingColumnInputsResolution adds them.
        /// </summary>
        private string m_ordinal;

        [XmlAttribute]
        public string ColumnId
        {
            get { return m_columnId; }
            set
            {
                m_columnId = value;
                NotifyPropertyChanged("ColumnId");
            }
        }

        [XmlAttribute]
        public string Ordinal
        {
            get { return m_ordinal; }
            set
            {
                m_ordinal = value;
                NotifyPropertyChanged("Ordinal");
            }
        }
    }
}
