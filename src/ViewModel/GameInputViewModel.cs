/*
 * Mirrors a game input model's InputId for editing and resolves it to the matching input view
 * model of the enclosing leaderboards configuration. Setting InputId, directly or through
 * InputRef, pushes the change to the model through InitiatePropertyChange and notifies both
 * properties, since InputRef is derived from the id.
 */
using System.Linq;
using Core = GameConfig.ViewModel.Core;
using Model = GameConfig.Model;

namespace GameConfig.ViewModel
{
    public class GameInputViewModel : Core.ViewModelBase
    {
        private string m_inputId;

        public GameInputViewModel(Model.GameInput gameInput, Core.ViewModelBase parent)
            : base(gameInput, parent)
        {
            // Setting up initial values and listeners
            Core.PropertyChangedWeakEventManager.AddListener(gameInput, this);

            m_inputId = gameInput.InputId;
        }

        #region methods
        public override Model.Core.ModelBase DeepContextClone()
        {
            // This should just be a shallow copy.
            GameConfig.Model.GameInput clone = new GameConfig.Model.GameInput();
            clone.InputId = this.InputId;

            return clone;
        }

        /// <summary>
        /// No constraints are attached to a game input.
        /// </summary>
        public override void InitializeConstraints()
        {
        }

        public override void InvalidateStatus()
        {
            this.Status.Invalidate();
        }
        #endregion

        #region properties
        [Core.VMExtraProperty("InputRef")]
        [Core.VMBackingField("m_inputId")]
        public string InputId
        {
            get
            {
                return m_inputId;
            }
            set
            {
                // Equal values return early, so no notification or model change is made.
                if (m_inputId != value)
                {
                    string oldValue = m_inputId;
                    m_inputId = value;
                    NotifyPropertyChanged("InputId");
                    NotifyPropertyChanged("InputRef");
                    InitiatePropertyChange(this.ModelContext as Model.GameInput, value, oldValue, "InputId");
                }
            }
        }

        public InputViewModel InputRef
        {
            get
            {
                LeaderboardsConfigurationViewModel leaderboardsConfiguration = this.ParentOfType["LeaderboardsConfigurationViewModel"] as LeaderboardsConfigurationViewModel;

                if(leaderboardsConfiguration != null && leaderboardsConfiguration.Inputs != null)
                {
                    // First input whose Id matches; null when none matches, and a null m_inputId
                    // matches only an input whose Id is also null.
                    return leaderboardsConfiguration.Inputs.Where(input => input.Id == m_inputId).FirstOrDefault();
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // A null value leaves InputId alone but still raises the notification, so a bound
                // control reads back the current input.
                if(value != null)
                {
                    this.InputId = value.Id;
                }
                NotifyPropertyChanged("InputRef");
            }
        }
        #endregion
    }
}
