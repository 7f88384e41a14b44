/*
 * Wraps a Category model node for the view, keeping a local copy of its name that edits flow
 * through to the model. It also declares the validation constraints a category must satisfy.
 * Before the category is treated as free of dependencies, it checks whether any leaderboard still
 * refers to it.
 */
using System;
using System.Windows.Media.Media3D;
using System.ComponentModel;

using GameConfig.Model;
using GameConfig.Model.Core;
using GameConfig.ViewModel.ConstraintEnforcement;
using GameConfig.ViewModel.Core;

namespace GameConfig.ViewModel
{
    /// <summary>
    /// ViewModel used to represent a category node and its attendant properties
    /// </summary>
    public class CategoryViewModel : ViewModelBase
    {
        #region Private Data members

        /// <summary>
        /// Seeded from the model's name in the constructor; the VMBackingField attribute on Name
        /// points at this field.
        /// </summary>
        private string m_name;

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="category"></param>
        public CategoryViewModel(Category category, ViewModelBase parent)
            : base(category, parent)
        {
            // listen for property changes on the category we are wrapping
            PropertyChangedWeakEventManager.AddListener(category, this);

            // initialize our properties
            m_name = category.Name;             
        }

        public override ModelBase DeepContextClone()
        {
            // Only the name is carried into the new Category; no other state of the wrapped model
            // is copied.
            return new Category() { Name = Name };
        }

        public override void InitializeConstraints()
        {
            // Both constraints are registered in Status by key, and the second is told to check
            // the property called Name.
            Status.AddConstraint(ConstraintKeys.UidUniquenessKey, new CategoryNameUniquenessConstraint(this));
            Status.AddConstraint(ConstraintKeys.CStyleVariableNameKey, new CStyleVariableNameConstraint(this, "Name"));  
        }

        public override void InvalidateStatus()
        {
            Status.Invalidate();
        }

        #region Properties

        [VMBackingField("m_name")]
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                // Equal values are ignored, so setting the same name raises no notification and
                // starts no model change. The view is notified before the change, with its old
                // value, is passed on to the wrapped Category.
                if (m_name != value)
                {
                    string oldValue = m_name;
                    m_name = value;
                    NotifyPropertyChanged("Name");

                    this.InitiatePropertyChange((ModelContext as Category), value, oldValue, "Name");                    
                }
            }
        }        

        #endregion
        
        #region Public Methods

        public bool PerformDependencyTest()
        {
            // Returns false as soon as any category permutation of any leaderboard lists this
            // name. Otherwise it returns true, including when no
            // LeaderboardsConfigurationViewModel is found among the ancestors.
            LeaderboardsConfigurationViewModel config =  (ParentOfType["LeaderboardsConfigurationViewModel"] as LeaderboardsConfigurationViewModel);
            if (config != null)
            {
                foreach (LeaderboardViewModel leaderboardVM in config.Leaderboards)
                {
                    foreach (CategoryPermutationViewModel permutation in leaderboardVM.CategoryPermutations)
                    {
                        if (!string.IsNullOrEmpty(permutation.Value))
                        {
                            // Entries are compared exactly, with no trimming. For a value
                            // "Map,Mode", a category named Mode matches, but "Map, Mode" splits
                            // into " Mode", which does not.
                            string[] categories = permutation.Value.Split(new char[] { ',' });
                            foreach (string category in categories)
                            {
                                if (category == Name)
                                {    
                                    return false;
                                }                            
                            }
                        }
                    }
                }
            }

            return true;
        }

        #endregion 
    }
}
