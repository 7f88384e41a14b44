/*
 * Shows a category permutation, whose Value is a comma-separated list of category names, as one
 * toggle per category of the enclosing leaderboards configuration. The toggles are rebuilt from
 * Value whenever that configuration's category list changes, or when the model's Value changes
 * from outside. Flipping a toggle rewrites Value from the current string, adding or removing that
 * one name, and the Value setter passes the change to the model through InitiatePropertyChange.
 * Category existence and value uniqueness constraints are registered for validation.
 */
using GameConfig.Model;
using GameConfig.Model.Core;
using System.Collections.ObjectModel;
using GameConfig.ViewModel.Core;
using GameConfig.ViewModel.ConstraintEnforcement;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System;
using System.Linq;

namespace GameConfig.ViewModel
{
    public class CategoryPermutationViewModel : ViewModelBase
    {
        private string m_value;
        private ObservableCollection<CategoryInclusionViewModel> m_inclusions;

        public CategoryPermutationViewModel(CategoryPermutation categoryPermutation, ViewModelBase parent)
                : base(categoryPermutation, parent)
        {
            // Weak listener on the model, so Value changes made outside this view model arrive in
            // ReceiveWeakEvent.
            PropertyChangedWeakEventManager.AddListener(categoryPermutation, this);

            // This needs a LeaderboardsConfigurationViewModel among the ancestors; ParentOfType is
            // keyed by the type's Name.
            LeaderboardsConfigurationViewModel viewModel = ParentOfType[typeof(LeaderboardsConfigurationViewModel).Name] as LeaderboardsConfigurationViewModel;
            // Any add, remove or move of a category rebuilds the toggles, so the list always
            // mirrors the configuration's category order. The weak listener lets a discarded
            // permutation view model go.
            CollectionChangedWeakEventManager.AddListener(viewModel.Categories, this);

            // The field is set directly so that construction does not push a change back into the
            // model through the Value setter.
            m_value = categoryPermutation.Value;

            // The collection must exist before GenerateCategoryInclusions runs, because that
            // method clears and refills it.
            m_inclusions = new ObservableCollection<CategoryInclusionViewModel>();
            GenerateCategoryInclusions();
        }

        private void Categories_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            GenerateCategoryInclusions();
        }

        /// <summary>
        /// Splits m_value on commas and marks a category included when its Name exactly equals one
        /// piece. For example, Value "A,C" with categories A, B, C gives toggles true, false, true.
        /// Names in Value that match no category get no toggle.
        /// </summary>
        private void GenerateCategoryInclusions()
        {
            // Handlers are detached from the old toggles first, so discarded toggles can no longer
            // rewrite Value.
            foreach (var oldInclusion in Inclusions)
            {
                oldInclusion.PropertyChanged -= Inclusion_PropertyChanged;
            }
            // Clearing instead of replacing keeps the same collection instance that the view is
            // already bound to.
            Inclusions.Clear();

            LeaderboardsConfigurationViewModel configViewModel = ParentOfType[typeof(LeaderboardsConfigurationViewModel).Name] as LeaderboardsConfigurationViewModel;
            
            List<string> includedStrings = null;
            // A null or empty Value leaves includedStrings null, so every toggle starts off.
            if (!string.IsNullOrEmpty(m_value))
            {
                includedStrings = m_value.Split(',').ToList<string>();
            }
            
            foreach (var category in configViewModel.Categories)
            {
                bool included = false;
                if (includedStrings != null)
                {
                    if (includedStrings.Contains(category.Name))
                    {
                        included = true;
                    }
                }

                CategoryInclusionViewModel inclusion = new CategoryInclusionViewModel(category.ModelContext as Category, this, included);
                // The handler is attached after construction, so any notification raised while the
                // toggle is built cannot reach it.
                inclusion.PropertyChanged += Inclusion_PropertyChanged;
                Inclusions.Add(inclusion);
            }
        }

        /// <summary>
        /// Handles any property change of a toggle; the property name is not checked. Value is
        /// rebuilt from the current string rather than from all toggles, so names in Value that
        /// match no category are kept. For example, Value "A,C" with B switched on becomes "A,C,B",
        /// and switching A off then gives "C,B".
        /// </summary>
        private void Inclusion_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CategoryInclusionViewModel inclusionVM = sender as CategoryInclusionViewModel;

            List<string> includedStrings = null;
            if (!string.IsNullOrEmpty(m_value))
            {
                includedStrings = m_value.Split(',').ToList<string>();
            }
            else
            {
                includedStrings = new List<string>();
            }

            if (inclusionVM.IsIncluded)
            {
                includedStrings.Add(inclusionVM.CategoryName);
            }
            else
            {
                // List.Remove drops only the first occurrence of the name.
                if (includedStrings.Contains(inclusionVM.CategoryName))
                {
                    includedStrings.Remove(inclusionVM.CategoryName);
                }
            }

            // Joins the names with commas and no trailing comma; an empty list gives an empty
            // string.
            string newValue = string.Empty;
            for (int i = 0; i < includedStrings.Count; i++)
            {
                newValue += includedStrings[i];
                if (i != includedStrings.Count - 1)
                {
                    newValue += ',';
                }
            }

            // Goes through the setter so the model is updated. When the model then reports the
            // same string, ReceiveWeakEvent sees no difference and does not rebuild the toggles.
            Value = newValue;
        }

        /// <summary>
        /// The clone is a new model that carries only Value.
        /// </summary>
        public override ModelBase DeepContextClone()
        {
            return new CategoryPermutation()
            {
                Value = Value
            };
        }

        public override void InitializeConstraints()
        {
            Status.AddConstraint(
                ConstraintKeys.CategoryExistenceKey, 
                new CategoryPermutationCategoryExistenceConstraint(this));

            // Value uniqueness is registered under UidUniquenessKey.
            Status.AddConstraint(
                ConstraintKeys.UidUniquenessKey, 
                new CategoryPermutationValueUniquenessConstraint(this));
        }

        public override void InvalidateStatus()
        {
            Status.Invalidate();
        }

        public ObservableCollection<CategoryInclusionViewModel> Inclusions
        {
            get => m_inclusions;
            set
            {
                m_inclusions = value;
                NotifyPropertyChanged("Inclusions");
            }
        }

        [VMBackingField("m_value")]
        public string Value
        {
            get => m_value;
            set
            {
                // The equality guard stops redundant model changes when the same string is
                // assigned again.
                if (m_value != value)
                {
                    string oldValue = m_value;
                    m_value = value;

                    NotifyPropertyChanged("Value");
                    this.InitiatePropertyChange<CategoryPermutation, string>(ModelContext as CategoryPermutation, value, oldValue, "Value");
                }
            }
        }

        /// <summary>
        /// Two kinds of event arrive here: collection changes of the configuration's Categories,
        /// and property changes of this permutation's model.
        /// </summary>
        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CollectionChangedWeakEventManager))
            {
                Categories_CollectionChanged(sender, e as NotifyCollectionChangedEventArgs);
                return true;
            }
            // Any event that is not a collection change is treated as a PropertyChangedEventArgs.
            string propertyName = (e as PropertyChangedEventArgs).PropertyName;
            switch (propertyName)
            {
                case "Value":
                    CategoryPermutation categoryPermutation = ModelContext as CategoryPermutation;
                    // Only a differing value rebuilds the toggles. The field is written directly
                    // so the update is not sent back into the model.
                    if (this.Value != categoryPermutation.Value)
                    {
                        m_value = categoryPermutation.Value;
                        GenerateCategoryInclusions();
                        NotifyPropertyChanged("Value");
                    }
                    break;
            }

            return true;
        }
    }
}
