using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GameConfig.View
{
    public static class DataGridExtensions
    {
        /// <summary>
        /// Selects the row for the given item, focuses the cell at the column index and starts
        /// editing it. Nothing happens if no row container, or no cells presenter, has been
        /// generated for the item.
        /// </summary>
        public static void EditCell(this DataGrid grid, object context, int column)
        {
            DataGridRow targetRow = grid.ItemContainerGenerator.ContainerFromItem(context) as DataGridRow;
            if (targetRow != null)
            {
                targetRow.IsSelected = true;

                DataGridCellsPresenter presenter =
                    targetRow.FindVisualChildren<DataGridCellsPresenter>().FirstOrDefault();

                // A virtualized row may not have its cells presenter yet; scrolling the row into
                // view and running the layout generates it.
                if (presenter == null)
                {
                    grid.ScrollIntoView(context, grid.Columns[column]);
                    grid.UpdateLayout();

                    presenter = targetRow.FindVisualChildren<DataGridCellsPresenter>().FirstOrDefault();
                }

                DataGridCell cell = presenter == null ? null : (DataGridCell) presenter.ItemContainerGenerator.ContainerFromIndex(column);

                if (cell != null)
                {
                    cell.Focus();

                    grid.BeginEdit();
                }
            }
        }
    }
}
