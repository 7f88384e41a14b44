/*
 * Builds a window title for a multi-binding: with all three values set and the project active, it
 * joins the project name, an asterisk when modified, a dash and the application name passed as the
 * parameter; for example "Map" and "Editor" give "Map* - Editor". In any other case only the
 * application name is returned.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace GameConfig.View.Converters
{
   public class ProjectNameAndUndoStateToWindowTitleConverter : IMultiValueConverter
    {

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string appname = parameter as string;

            // Any unset binding value falls back to the bare application name.
            if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue)
            {
                string projectName = values[0] as string;
                bool isModified = (bool)values[1];
                bool isActive = (bool)values[2];
                if (isActive)
                {
                    if (isModified)
                    {
                        return projectName + "* - " + appname;
                    }
                    else
                    {
                        return projectName + " - " + appname;
                    }
                }
            }
            return appname;

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
