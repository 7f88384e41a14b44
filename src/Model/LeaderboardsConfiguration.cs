/*
 * Groups a project's inputs, categories and leaderboards as three XML lists, each an outer element
 * holding one item element per entry. Setters replace a whole list and raise PropertyChanged;
 * changes inside a list arrive through the ObservableCollection's own events.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using GameConfig.Model.Core;

namespace GameConfig.Model
{
    /// <summary>
    /// The inputs, categories and leaderboards of a project.
    /// </summary>
    [Serializable]
    public class LeaderboardsConfiguration : ModelBase
    {
        /// <summary>
        /// No field is initialised here, so a list whose element is missing from the file stays
        /// null after loading.
        /// </summary>
        private ObservableCollection<Input> m_inputs;
        private ObservableCollection<Category> m_categories;
        private ObservableCollection<Leaderboard> m_leaderboards;

        [XmlArray]
        [XmlArrayItem("Input")]
        public ObservableCollection<Input> Inputs
        {
            get { return m_inputs; }
            set
            {
                m_inputs = value;
                NotifyPropertyChanged("Inputs");
            }
        }

        [XmlArray]
        [XmlArrayItem("Category")]
        public ObservableCollection<Category> Categories
        {
            get { return m_categories; }
            set
            {
                m_categories = value;
                NotifyPropertyChanged("Categories");
            }
        }

        [XmlArray]
        [XmlArrayItem("Leaderboard")]
        public ObservableCollection<Leaderboard> Leaderboards
        {
            get { return m_leaderboards; }
            set
            {
                m_leaderboards = value;
                NotifyPropertyChanged("Leaderboards");
            }
        }
    }
}
