/*
 * Picks the editing template for a column cell: the enum editor when the column view model's
 * enum-match constraint is Valid, and otherwise the empty cell template, which also covers a null
 * item.
 */
using System.Windows;
using System.Windows.Controls;

namespace GameConfig.View.TemplateSelectors
{
	public class ColumnEnumCellEditTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			FrameworkElement element = container as ContentPresenter;

			if (item != null)
			{
                ViewModel.ColumnViewModel vm = item as ViewModel.ColumnViewModel;

				if (vm.Status[ViewModel.ConstraintEnforcement.ConstraintKeys.EnumMatchKey].State == ViewModel.ConstraintEnforcement.ConstraintState.Valid)
				{
					return element.FindResource("ColumnEnumEditingTemplate") as DataTemplate;
				}
			}

			return element.FindResource("EmptyGridCellTemplate") as DataTemplate;
		}
	}
}
