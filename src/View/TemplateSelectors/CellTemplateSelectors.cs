using System;
using System.Windows;
using System.Windows.Controls;
using GameConfig.ViewModel;
using GameConfig.ViewModel.ConstraintEnforcement;

namespace GameConfig.View.TemplateSelectors
{
    #region Aggregation template selectors

    /// <summary>
    /// AggMethodInputCellTemplateSelector
    /// </summary>
    public class AggMethodInputCellTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Ratio aggregations get the column-input template and every other aggregation type gets
        /// the game-input template. A column without Aggregation, or a null item, gets an empty
        /// cell.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The container must be a ContentPresenter, because FindResource is called on it in
            // every path, including the empty fallback.
            var contentPresenter = container as ContentPresenter;

            if (item != null)
            {
                var columnVM = item as ColumnViewModel;

                if (columnVM.Aggregation != null)
                {
                    if (columnVM.Aggregation.Type  == AggregationType.Ratio)
                    {
                        return contentPresenter.FindResource("AggregationColumnInputCellTemplate") as DataTemplate; //Ratio
                    }
                    else
                    {
                        return contentPresenter.FindResource("AggregationGameInputCellTemplate") as DataTemplate; //All other agg methods
                    }
                }
            }
            
            return contentPresenter.FindResource("EmptyGridCellTemplate") as DataTemplate; 
        }
    }


    /// <summary>
    /// AggMethodInputCellEditTemplateSelector
    /// </summary>
    public class AggMethodInputCellEditTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Edit counterpart of AggMethodInputCellTemplateSelector. Both must choose by the same
        /// rule so display and edit modes agree.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var contentPresenter = container as ContentPresenter;

            if (item != null)
            {
                var columnVM = item as ColumnViewModel;

                if (columnVM.Aggregation != null)
                {
                    if (columnVM.Aggregation.Type == AggregationType.Ratio)
                    {
                        return contentPresenter.FindResource("AggregationColumnInputCellEditTemplate") as DataTemplate; //Ratio
                    }
                    else
                    {
                        return contentPresenter.FindResource("AggregationGameInputCellEditTemplate") as DataTemplate; //All other agg methods
                    }
                }
            }

            return contentPresenter.FindResource("EmptyGridCellTemplate") as DataTemplate;
        }
    }


    /// <summary>
    /// AggConditionalOnCellTemplateSelector
    /// </summary>
    public class AggConditionalOnCellTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Any non-null Aggregation shows the conditional-on cell, whatever its type.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var contentPresenter = container as ContentPresenter;

            if (item != null)
            {
                var columnVM = item as ColumnViewModel;

                if (columnVM.Aggregation != null)
                {
                    return contentPresenter.FindResource("AggregationConditionalOnCellTemplate") as DataTemplate;
                }
            }

            return contentPresenter.FindResource("EmptyGridCellTemplate") as DataTemplate;
        }
    }


    /// <summary>
    /// AggConditionalOnCellEditTemplateSelector
    /// </summary>
    public class AggConditionalOnCellEditTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Edit counterpart of AggConditionalOnCellTemplateSelector, with the same rule.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var contentPresenter = container as ContentPresenter;

            if (item != null)
            {
                var columnVM = item as ColumnViewModel;

                if (columnVM.Aggregation != null)
                {
                    return contentPresenter.FindResource("AggregationConditionalOnCellEditTemplate") as DataTemplate;
                }
            }

            return contentPresenter.FindResource("EmptyGridCellTemplate") as DataTemplate;
        }
    }


    /// <summary>
    /// RankingColumnOnCellTemplateSelector
    /// </summary>
    public class RankingColumnOnCellTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Checks only that RankingColumns is non-null, so an empty list still gets the ranking
        /// template.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var contentPresenter = container as ContentPresenter;

            if (item != null)
            {
                var leaderboardVM = item as LeaderboardViewModel;

                if (leaderboardVM.RankingColumns != null)
                {
                    return contentPresenter.FindResource("RankingColumnOnCellTemplate") as DataTemplate;
                }
            }

            return contentPresenter.FindResource("EmptyGridCellTemplate") as DataTemplate;
        }
    }


    /// <summary>
    /// RankingColumnOnCellEditTemplateSelector
    /// </summary>
    public class RankingColumnOnCellEditTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Edit counterpart of RankingColumnOnCellTemplateSelector, with the same rule.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var contentPresenter = container as ContentPresenter;

            if (item != null)
            {
                var leaderboardVM = item as LeaderboardViewModel;

                if (leaderboardVM.RankingColumns != null)
                {
                    return contentPresenter.FindResource("RankingColumnOnCellEditTemplate") as DataTemplate;
                }
            }

            return contentPresenter.FindResource("EmptyGridCellTemplate") as DataTemplate;
        }
    }

    #endregion

    #region Enum

    /// <summary>
    /// Chooses the default template when Input value is enum.
    /// </summary>
    public class InputEnumCellTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Selects the enum template when the item's enum match constraint is valid; otherwise the empty cell template.
        /// </summary>
        /// <param name="item">Data object to check (the value returned by the binding).</param>
        /// <param name="container">The element to which the template will be applied.</param>
        /// <returns>A DataTemplate.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var contentPresenter = container as ContentPresenter;

            if (item != null)
            {
                var inputVM = item as InputViewModel;

                // Any state other than Valid, such as Warning or Error, shows an empty cell
                // instead of the enum template.
                if (inputVM.Status[ConstraintKeys.EnumMatchKey].State == ConstraintState.Valid)
                {
                    return contentPresenter.FindResource("InputEnumTemplate") as DataTemplate;
                }
            }
            
            return contentPresenter.FindResource("EmptyGridCellTemplate") as DataTemplate;
        }
    }


    /// <summary>
    /// Chooses the editable template when Input value is enum.
    /// </summary>
    public class InputEnumCellEditTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Selects the enum editing template when the item's enum match constraint is valid; otherwise the empty cell template.
        /// </summary>
        /// <param name="item">Data object to check (the value returned by the binding).</param>
        /// <param name="container">The element to which the template will be applied.</param>
        /// <returns>A DataTemplate.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var contentPresenter = container as ContentPresenter;

            if (item != null)
            {
                var inputVM = item as InputViewModel;

                // Uses the same EnumMatchKey rule as InputEnumCellTemplateSelector so display and
                // edit modes agree.
                if (inputVM.Status[ConstraintKeys.EnumMatchKey].State == ConstraintState.Valid)
                {
                    return contentPresenter.FindResource("InputEnumEditingTemplate") as DataTemplate;
                }
            }

            return contentPresenter.FindResource("EmptyGridCellTemplate") as DataTemplate;
        }
    }


    /// <summary>
    /// Chooses the default template when Leaderboard value is enum.
    /// </summary>
    public class LeaderboardEnumCellTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Selects the enum template when the item's enum match constraint is valid; otherwise the empty cell template.
        /// </summary>
        /// <param name="item">Data object to check (the value returned by the binding).</param>
        /// <param name="container">The element to which the template will be applied.</param>
        /// <returns>A DataTemplate.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var contentPresenter = container as ContentPresenter;

            if (item != null)
            {
                var lbVM = item as LeaderboardViewModel;

                // Any state other than Valid, such as Warning or Error, shows an empty cell
                // instead of the enum template.
                if (lbVM.Status[ConstraintKeys.EnumMatchKey].State == ConstraintState.Valid)
                {
                    return contentPresenter.FindResource("LeaderboardEnumTemplate") as DataTemplate;
                }
            }

            return contentPresenter.FindResource("EmptyGridCellTemplate") as DataTemplate;
        }
    }


    /// <summary>
    /// Chooses the editable template when Leaderboard value is enum.
    /// </summary>
    public class LeaderboardEnumCellEditTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Selects the enum editing template when the item's enum match constraint is valid; otherwise the empty cell template.
        /// </summary>
        /// <param name="item">Data object to check (the value returned by the binding).</param>
        /// <param name="container">The element to which the template will be applied.</param>
        /// <returns>A DataTemplate.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var contentPresenter = container as ContentPresenter;

            if (item != null)
            {
                var lbVM = item as LeaderboardViewModel;

                // Uses the same EnumMatchKey rule as LeaderboardEnumCellTemplateSelector so
                // display and edit modes agree.
                if (lbVM.Status[ConstraintKeys.EnumMatchKey].State == ConstraintState.Valid)
                {
                    return contentPresenter.FindResource("LeaderboardEnumEditingTemplate") as DataTemplate;
                }
            }

            return contentPresenter.FindResource("EmptyGridCellTemplate") as DataTemplate;
        }
    }

    #endregion
}
