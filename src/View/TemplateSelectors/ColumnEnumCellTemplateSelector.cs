/*
 * Chooses the display template for a column cell, returning the enum template only when the column
 * view model's enum-match constraint is Valid, and the empty cell template otherwise or for a null
 * item.
 */
using System.Windows;
using System.Windows.Controls;

namespace GameConfig.View.TemplateSelectors
{
	public class ColumnEnumCellTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			FrameworkElement element = container as ContentPresenter;

			if (item != null)
			{
                ViewModel.ColumnViewModel vm = item as ViewModel.ColumnViewModel;

				if (vm.Status[ViewModel.ConstraintEnforcement.ConstraintKeys.EnumMatchKey].State == ViewModel.ConstraintEnforcement.ConstraintState.Valid)
				{
					return element.FindResource("ColumnEnumTemplate") as DataTemplate;
				}
			}

			return element.FindResource("EmptyGridCellTemplate") as DataTemplate;
		}
	}
}
