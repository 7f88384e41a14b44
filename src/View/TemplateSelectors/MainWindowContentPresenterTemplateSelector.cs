/*
 * Picks the main window's content template from the runtime type of the bound item: the game
 * configuration view model gets the project template, the leaderboards configuration view model
 * gets its own template, and a plain string gets a text tab template.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GameConfig.ViewModel;

namespace GameConfig.View.TemplateSelectors
{
    public class MainWindowContentPresenterTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var contentPresenter = container as ContentPresenter;

            if (item is CallarelGameConfigurationViewModel)
            {
                return contentPresenter.FindResource("ProjectGeneralTemplate") as DataTemplate;
            }
            else if (item is LeaderboardsConfigurationViewModel)
            {
                return contentPresenter.FindResource("LeaderboardsConfigurationTemplate") as DataTemplate;
            }
            else
            {
                if (item is String)
                {
                    return contentPresenter.FindResource("TextBlockTabTemplate") as DataTemplate;
                }
            }
            // Any other item, including null, gets no template.
            return null;
        }
    }
}
