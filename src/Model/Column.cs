/*
 * Describes one leaderboard column for XmlSerializer, with id, name and ordinal as attributes and
 * its Aggregation as a child element. Every setter raises PropertyChanged with its property name,
 * even when the value does not change.
 */
using System;
using System.Xml.Serialization;
using GameConfig.Model.Core;

namespace GameConfig.Model
{
    /// <summary>
    /// One column of a leaderboard; Ordinal is its position in the leaderboard as text.
    /// </summary>
    [Serializable]
    public class Column : ModelBase
    {
        private string m_id;
        private string m_name;
        /// <summary>
        /// Being text, the ordinal is not checked as a number on load, so "x" deserializes as
        /// readily as "2".
        /// </summary>
        private string m_ordinal;
        private Aggregation m_aggregation;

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
        public string Ordinal
        {
            get { return m_ordinal; }
            set
            {
                m_ordinal = value;
                NotifyPropertyChanged("Ordinal");
            }
        }

        /// <summary>
        /// The aggregation-type check skips a column whose Aggregation is null.
        /// </summary>
        [XmlElement]
        public Aggregation Aggregation
        {
            get { return m_aggregation; }
            set
            {
                m_aggregation = value;
                NotifyPropertyChanged("Aggregation");
            }
        }
    }
}
