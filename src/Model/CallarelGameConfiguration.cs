/*
 * Holds the top of a project file for XmlSerializer: three header values as attributes and the
 * leaderboards configuration as a child element. Each setter stores the value and raises
 * PropertyChanged with the property's name, which listeners match by name.
 */
using System;
using System.Xml.Serialization;
using GameConfig.Model.Core;

namespace GameConfig.Model
{
    /// <summary>
    /// Root of a project file.
    /// </summary>
    [Serializable]
    public class CallarelGameConfiguration : ModelBase
    {
        private string m_gameTitle;
        private string m_configVersion;
        /// <summary>
        /// FileVersion is an int, so a non-numeric attribute in the file makes deserialization
        /// fail.
        /// </summary>
        private int m_fileVersion;
        private LeaderboardsConfiguration m_leaderboardsConfiguration;

        [XmlAttribute]
        public string GameTitle
        {
            get { return m_gameTitle; }
            set
            {
                m_gameTitle = value;
                NotifyPropertyChanged("GameTitle");
            }
        }

        [XmlAttribute]
        public string ConfigVersion
        {
            get { return m_configVersion; }
            set
            {
                m_configVersion = value;
                NotifyPropertyChanged("ConfigVersion");
            }
        }

        /// <summary>
        /// Raised by one on every save.
        /// </summary>
        [XmlAttribute]
        public int FileVersion
        {
            get { return m_fileVersion; }
            set
            {
                m_fileVersion = value;
                NotifyPropertyChanged("FileVersion");
            }
        }

        /// <summary>
        /// A null configuration is written with no LeaderboardsConfiguration element.
        /// </summary>
        [XmlElement]
        public LeaderboardsConfiguration LeaderboardsConfiguration
        {
            get { return m_leaderboardsConfiguration; }
            set
            {
                m_leaderboardsConfiguration = value;
                NotifyPropertyChanged("LeaderboardsConfiguration");
            }
        }
    }
}
