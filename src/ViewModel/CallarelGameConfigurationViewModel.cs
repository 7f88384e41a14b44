using System.Windows.Controls;
using GameConfig.ViewModel.ConstraintEnforcement;
using GameConfig.ViewModel.ConstraintResolution;
using GameConfig.ViewModel.Core;

namespace GameConfig.ViewModel
{
    /// <summary>
    /// View model over a CallarelGameConfiguration. GameTitle and ConfigVersion are held in fields and
    /// pushed to the model on change, while FileVersion is read from the model on every get.
    /// </summary>
    public class CallarelGameConfigurationViewModel : ViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the CallarelGameConfigurationViewModel class.
        /// </summary>
        public CallarelGameConfigurationViewModel(GameConfig.Model.CallarelGameConfiguration callarelGameConfiguration, ViewModelBase parent)
            : base(callarelGameConfiguration, parent)
        {
            // Weak subscription, so the model's PropertyChanged does not keep this view model
            // alive.
            PropertyChangedWeakEventManager.AddListener(callarelGameConfiguration, this);

            m_leaderboardsConfiguration = new LeaderboardsConfigurationViewModel(callarelGameConfiguration.LeaderboardsConfiguration, this);

            m_gameTitle = callarelGameConfiguration.GameTitle;

            m_configVersion = callarelGameConfiguration.ConfigVersion;


            // Must run after the child view model exists, since InitializeConstraints only
            // delegates to LeaderboardsConfiguration.
            InitializeConstraints();
        }

        #endregion

        #region Public Properties

        [VMBackingField("m_gameTitle")]
        public string GameTitle 
        {
            set
            {
                // Assigning the same value does nothing. Otherwise the view is notified first,
                // then the model change is initiated with both the new and old values.
                if (m_gameTitle != value)
                {
                    var oldVal = m_gameTitle;
                    m_gameTitle = value;

                    NotifyPropertyChanged("GameTitle");
                    this.InitiatePropertyChange<GameConfig.Model.CallarelGameConfiguration, string>(ModelContext as GameConfig.Model.CallarelGameConfiguration, value, oldVal, "GameTitle");
                }
            }

            get
            {
                return m_gameTitle;
            }
        }


        [VMBackingField("m_configVersion")]
        public string ConfigVersion
        {
            set
            {
                if (m_configVersion != value)
                {
                    var oldVal = m_configVersion;
                    m_configVersion = value;

                    NotifyPropertyChanged("ConfigVersion");
                    this.InitiatePropertyChange<GameConfig.Model.CallarelGameConfiguration, string>(ModelContext as GameConfig.Model.CallarelGameConfiguration, value, oldVal, "ConfigVersion");
                }
            }

            get
            {
                return m_configVersion;
            }
        }


        public LeaderboardsConfigurationViewModel LeaderboardsConfiguration 
        {
            set
            {
                // Replaces only the view-model reference and always notifies. The model's
                // LeaderboardsConfiguration is left untouched.
                m_leaderboardsConfiguration = value;

                NotifyPropertyChanged("LeaderboardsConfiguration");
            }

            get
            {
                return m_leaderboardsConfiguration;
            }
        }

        /// <summary>
        /// Get - The file version of the user configuration file.
        /// </summary>
        public int FileVersion
        {
            get { return (ModelContext as GameConfig.Model.CallarelGameConfiguration).FileVersion; }
        }

        #endregion

        #region Public Methods

        public override void InitializeConstraints()
        {
            LeaderboardsConfiguration.InitializeConstraints();
        }

        /// <summary>
        /// Invalidates the status for this instance.
        /// </summary>
        public override void InvalidateStatus()
        {
            Status.Invalidate();

            LeaderboardsConfiguration.InvalidateStatus();
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A clone instance of this CallarelGameConfiguration instance.</returns>
        public override GameConfig.Model.Core.ModelBase DeepContextClone()
        {
            // Built from the view-model values, not from ModelContext. FileVersion is not copied,
            // so the clone keeps the model's default.
            return new GameConfig.Model.CallarelGameConfiguration()
            {
                GameTitle = GameTitle,
                ConfigVersion = ConfigVersion,
                LeaderboardsConfiguration = LeaderboardsConfiguration.DeepContextClone() as GameConfig.Model.LeaderboardsConfiguration
            };
        }

        /// <summary>
        /// Creates an instance of CallarelGameConfiguration with initialized references.
        /// </summary>
        /// <returns>An instance of CallarelGameConfiguration with initialized references.</returns>
        public static GameConfig.Model.CallarelGameConfiguration ConstructModelContext()
        {
            // Ensures a fresh model never starts with a null LeaderboardsConfiguration.
            return new GameConfig.Model.CallarelGameConfiguration()
            {
                LeaderboardsConfiguration = LeaderboardsConfigurationViewModel.ConstructModelContext()
            };
        }

        /// <summary>
        /// Increments the version of the game config.
        /// </summary>
        public void IncrementVersion()
        {
            (ModelContext as GameConfig.Model.CallarelGameConfiguration).FileVersion += 1;
            // FileVersion has no field or setter here, so the change made on the model has to be
            // announced by hand.
            NotifyPropertyChanged("FileVersion");
        }

        #endregion

        #region Private Member Variables

        private string m_configVersion;
        private string m_gameTitle;
        private LeaderboardsConfigurationViewModel m_leaderboardsConfiguration;

        #endregion
    }
}
