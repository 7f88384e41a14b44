/*
 * Chooses the data template for a constraint resolution object by its runtime type. Each of five
 * resolution types maps to its own resource key, looked up from the ContentPresenter container,
 * and null or any other item falls back to the empty cell template.
 */
using System.Windows;
using System.Windows.Controls;
using GameConfig.ViewModel.ConstraintEnforcement;
using GameConfig.ViewModel.ConstraintResolution;

namespace GameConfig.View.TemplateSelectors
{
	public class ResolutionWindowTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			FrameworkElement element = container as ContentPresenter;

			if (item != null)
			{
				if (item is InputEnumerationMatchResolution)
				{
					return element.FindResource("InputEnumResolutionTemplate") as DataTemplate;
				}
				else if (item is LeaderboardEnumerationMatchResolution)
				{
					return element.FindResource("LeaderboardEnumResolutionTemplate") as DataTemplate;
				}
				else if (item is ColumnEnumerationMatchResolution)
				{
					return element.FindResource("ColumnEnumResolutionTemplate") as DataTemplate;
				}
                // Each branch above returns, so this plain if continues the type checks just as
                // else if would.
                if (item is CategoryPermutationCategoryExistenceResolution)
                {
					return element.FindResource("CategoryPermutationExistenceResolutionTemplate") as DataTemplate;
                }
                else if (item is UidResolution)
                {
                    return element.FindResource("UidResolutionTemplate") as DataTemplate;
                }
            }

			return element.FindResource("EmptyGridCellTemplate") as DataTemplate;
		}
	}
}
