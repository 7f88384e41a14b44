using System;
using System.Xml.Serialization;
using GameConfig.Model.Core;

namespace GameConfig.Model
{
    /// <summary>
    /// A reference to an input by its id.
    /// </summary>
    [Serializable]
    public class GameInput : ModelBase
    {
        private string m_inputId;

        [XmlAttribute]
        public string InputId
        {
            get { return m_inputId; }
            set
            {
                m_inputId = value;
                NotifyPropertyChanged("InputId");
            }
        }
    }
}
