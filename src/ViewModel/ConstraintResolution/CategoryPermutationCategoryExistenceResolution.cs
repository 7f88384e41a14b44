/*
 * Lets the user fix a category permutation that names a missing category. NewText starts as the
 * model's current Value and is edited by the user. Resolve writes it straight to the model,
 * re-runs the category existence check, and then calls the base completion step.
 */
using GameConfig.Model;
using GameConfig.ViewModel.ConstraintEnforcement;

namespace GameConfig.ViewModel.ConstraintResolution
{
    public class CategoryPermutationCategoryExistenceResolution : Resolution
    {
        private CategoryPermutationViewModel m_targetVM;
        private CategoryPermutation m_targetModel;

        private string m_newText;

        public CategoryPermutationCategoryExistenceResolution(CategoryPermutationViewModel targetVM)
        {
            m_targetVM = targetVM;
            m_targetModel = m_targetVM.ModelContext as CategoryPermutation;

            NewText = m_targetModel.Value;

            Prompt = "The category permutation contains a reference to a category that does not exist. " +
                "You can edit the text directly in the field below. This action cannot be undone.";
            Label = "Text:";
        }

        public override void Resolve()
        {
            // Writes to the model, not to the view model's Value, so no InitiatePropertyChange is
            // issued. The view model picks up the new string through its weak listener.
            m_targetModel.Value = m_newText;
            m_targetVM.Status[ConstraintKeys.CategoryExistenceKey].DetectViolations();

            base.Resolve();
        }

        public string NewText
        {
            get => m_newText;
            set
            {
                m_newText = value;
                NotifyPropertyChanged("NewText");
            }
        }
    }
}
