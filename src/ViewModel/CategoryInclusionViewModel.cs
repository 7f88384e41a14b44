/*
 * Wraps a Category with an inclusion flag that lives only in this view model and is never written
 * to the Category.
 */
using GameConfig.Model;
using GameConfig.Model.Core;
using GameConfig.ViewModel.Core;

namespace GameConfig.ViewModel
{
    public class CategoryInclusionViewModel : ViewModelBase
    {
        bool m_isIncluded;

        public CategoryInclusionViewModel(Category category, ViewModelBase parent, bool isIncluded)
            : base(category, parent)
        {
            m_isIncluded = isIncluded;
        }

        /// <summary>
        /// Assumes ModelContext is a Category; any other context makes this throw.
        /// </summary>
        public string CategoryName => (ModelContext as Category).Name;
        public bool IsIncluded
        { get { return m_isIncluded; }
            // Raises the change notification on every set, even when the value is unchanged.
            set { m_isIncluded = value; NotifyPropertyChanged("IsIncluded"); } 
        }

        public override void InitializeConstraints()
        {
        }

        public override void InvalidateStatus()
        {
            Status.Invalidate();
        }

        public override ModelBase DeepContextClone()
        {
            return null;
        }
    }
}
