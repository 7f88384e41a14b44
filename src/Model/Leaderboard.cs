/*
 * Describes one leaderboard for XmlSerializer: four attributes and three wrapped lists (category
 * permutations, columns and ranking columns), each written as an outer element named after the
 * property that holds the item elements. The lists are ObservableCollections, so adding or
 * removing an entry raises CollectionChanged, while replacing a whole list raises PropertyChanged
 * instead.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using GameConfig.Model.Core;

namespace GameConfig.Model
{
    /// <summary>
    /// One leaderboard. ResetType holds a LeaderboardResetType name as text.
    /// </summary>
    [Serializable]
    public class Leaderboard : ModelBase
    {
        private string m_id;
        private string m_name;
        private string m_entryExpiration;
        private string m_resetType;
        private ObservableCollection<CategoryPermutation> m_categoryPermutations;
        private ObservableCollection<Column> m_columns;
        private ObservableCollection<ColumnInput> m_rankingColumns;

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
        public string EntryExpiration
        {
            get { return m_entryExpiration; }
            set
            {
                m_entryExpiration = value;
                NotifyPropertyChanged("EntryExpiration");
            }
        }

        [XmlAttribute]
        public string ResetType
        {
            get { return m_resetType; }
            // Text, so an unknown name still loads; LeaderboardEnumerationMatchResolution writes a
            // chosen LeaderboardResetType back here as its name.
            set
            {
                m_resetType = value;
                NotifyPropertyChanged("ResetType");
            }
        }

        /// <summary>
        /// Written as a CategoryPermutations element holding one CategoryPermutation element per
        /// entry, each with its own Value attribute, such as "A" and "A,B".
        /// </summary>
        [XmlArray]
        [XmlArrayItem("CategoryPermutation")]
        public ObservableCollection<CategoryPermutation> CategoryPermutations
        {
            get { return m_categoryPermutations; }
            set
            {
                m_categoryPermutations = value;
                NotifyPropertyChanged("CategoryPermutations");
            }
        }

        /// <summary>
        /// Each Column carries its own Aggregation, so a ratio column's ColumnInput entries nest
        /// inside that column's element.
        /// </summary>
        [XmlArray]
        [XmlArrayItem("Column")]
        public ObservableCollection<Column> Columns
        {
            get { return m_columns; }
            set
            {
                m_columns = value;
                NotifyPropertyChanged("Columns");
            }
        }

        /// <summary>
        /// Each entry names a column by ColumnId; Ordinal is its ranking slot.
        /// </summary>
        [XmlArray]
        [XmlArrayItem("ColumnInput")]
        public ObservableCollection<ColumnInput> RankingColumns
        {
            get { return m_rankingColumns; }
            set
            {
                m_rankingColumns = value;
                NotifyPropertyChanged("RankingColumns");
            }
        }
    }
}
