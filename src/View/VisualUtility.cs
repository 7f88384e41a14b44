using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace GameConfig.View
{
    public static class VisualUtility
    {
        /// <summary>
        /// Walks up from the input until it reaches a T. Returns null when the input is not a
        /// DependencyObject or no ancestor is a T.
        /// </summary>
        public static T GetVisualParent<T>(object input) where T : Visual
        {
            DependencyObject target = input as DependencyObject;
            while (target != null && !(target is T))
                target = VisualTreeHelper.GetParent(target);
            return target as T;
        }

        //Enumerates through all children of the input, which must be a DependencyObject.
        //Recursive search is performed on each child that isn't of type T, since
        //T may reside within a child of another type.
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject input) where
            T : DependencyObject
        {
            if (input != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(input); ++i)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(input, i);
                    // The search does not descend into a matching child, so a T nested inside
                    // another T is not returned.
                    if (child != null && child is T)
                        yield return (T)child;
                    else
                        foreach (var item in FindVisualChildren<T>(child))
                            yield return item;
                }
            }
        }
    }
}
