using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
namespace GameConfig.View
{
    #region Styles
    /// <summary>
    /// Interaction logic for Styles.xaml
    /// </summary>
    public partial class Styles : ResourceDictionary
    {
        #region Attached DependencyProperty Backing Stores
        /// <summary>
        /// Specifies whether an ExpanderThumb is enabled or not.
        /// </summary>
        public static readonly DependencyProperty ExpanderThumbIsEnabledProperty =
            DependencyProperty.RegisterAttached("ExpanderThumbIsEnabled", typeof(bool), typeof(Styles), new UIPropertyMetadata(true));


        /// <summary>
        /// Specifies whether a CheckComboboxItem is highlighted or not.
        /// </summary>
        public static readonly DependencyProperty CheckComboBoxItemIsHighlightedProperty =
            DependencyProperty.RegisterAttached("CheckComboBoxItemIsHighlighted", typeof(bool), typeof(Styles), new UIPropertyMetadata(false));


        /// <summary>
        /// This is needed to be able to filter a ComboBox when it is in an uneditable state.
        /// </summary>
        public static readonly DependencyProperty ParentComboBoxProperty =
            DependencyProperty.RegisterAttached("ParentComboBox", typeof(ComboBox), typeof(Styles), new UIPropertyMetadata(null));

        #endregion

        #region Attached DependencyProperty Accessors

        /// <summary>
        /// Gets whether an ExpanderThumb is enabled.
        /// </summary>
        public static bool GetExpanderThumbIsEnabled(DependencyObject obj)
        {
            // Defaults to true, so a thumb with no value set counts as enabled.
            return (bool)obj.GetValue(ExpanderThumbIsEnabledProperty);
        }


        /// <summary>
        /// Sets whether an ExpanderThumb is enabled.
        /// </summary>
        public static void SetExpanderThumbIsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(ExpanderThumbIsEnabledProperty, value);
        }


        /// <summary>
        /// Gets whether a CheckComboBoxItem is highlighted.
        /// </summary>
        public static bool GetCheckComboBoxItemIsHighlighted(DependencyObject obj)
        {
            return (bool)obj.GetValue(CheckComboBoxItemIsHighlightedProperty);
        }


        /// <summary>
        /// Sets whether a CheckComboBoxItem is highlighted.
        /// </summary>
        public static void SetCheckComboBoxItemIsHighlighted(DependencyObject obj, bool value)
        {
            obj.SetValue(CheckComboBoxItemIsHighlightedProperty, value);
        }


        /// <summary>
        /// Gets the ComboBox that owns a filter.
        /// </summary>
        public static ComboBox GetParentComboBox(DependencyObject obj)
        {
            // Returns null until FilterTextBox_TextChanged has found the owning ComboBox and
            // stored it on this text box.
            return (ComboBox)obj.GetValue(ParentComboBoxProperty);
        }


        /// <summary>
        /// Sets the ComboBox that owns a filter.
        /// </summary>
        public static void SetParentComboBox(DependencyObject obj, ComboBox value)
        {
            obj.SetValue(ParentComboBoxProperty, value);
        }

        #endregion

        #region Event Handlers

        
        /// <summary>
        /// Resizes the site of the ExpandAndReorder Expander when the Thumb is dragged.
        /// </summary>
        /// <param name="sender">The source.</param>
        /// <param name="e">EventArgs.</param>
        private void Thumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // The Thumb shares a StackPanel with the Expander's "ExpandSite" presenter. Only the
            // first presenter with that name is resized.
            StackPanel parent = VisualUtility.GetVisualParent<StackPanel>(sender as DependencyObject);
            if (parent != null)
            {
                var expanderContentPresenter = (from input in VisualUtility.FindVisualChildren<ContentPresenter>(parent)
                                                where input.Name == "ExpandSite"
                                                select input).FirstOrDefault();
                if (expanderContentPresenter != null)
                {
                    // Only positive heights are applied. With ActualHeight 200, a drag of -50 sets
                    // 150, while a drag of -250 would give -50 and is ignored.
                    if (expanderContentPresenter.ActualHeight + e.VerticalChange > 0)
                    {
                        expanderContentPresenter.Height = expanderContentPresenter.ActualHeight + e.VerticalChange;
                        var child = VisualUtility.FindVisualChildren<DataGrid>(expanderContentPresenter).FirstOrDefault();
                        // NaN means Auto in WPF, so the DataGrid drops any fixed height and fits
                        // the presenter, which now holds the explicit height.
                        if (child != null)
                            child.Height = Double.NaN;
                    }
                }
            }
        }


        /// <summary>
        /// Handles the mouse down event for a CheckComboBoxItem.
        /// </summary>
        /// <param name="sender">The sender event.</param>
        /// <param name="e">MouseButtonEventArgs.</param>
        private void CheckComboBoxItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var comboBoxItem = sender as ComboBoxItem;

            if (comboBoxItem != null)
            {
                // Stays highlighted until CheckComboBoxItem_PreviewMouseUp clears it.
                SetCheckComboBoxItemIsHighlighted(comboBoxItem, true);

                var checkBox = (from input in VisualUtility.FindVisualChildren<CheckBox>(comboBoxItem) select input).FirstOrDefault();
                // Non-null when the press landed inside a CheckBox. That press is left to the
                // CheckBox itself, so it is not forwarded a second time.
                var checkBoxParent = VisualUtility.GetVisualParent<CheckBox>(e.OriginalSource);

                if (checkBox != null && checkBoxParent == null)
                {
                    // Forwards the press as a MouseDown on the item's CheckBox, so a press
                    // anywhere on the row reaches it. Marking it handled keeps the ComboBoxItem
                    // from acting on the same press.
                    checkBox.RaiseEvent(new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, e.ChangedButton, e.StylusDevice) { RoutedEvent = CheckBox.MouseDownEvent, Source = checkBox });
                    e.Handled = true;
                }
            }
        }


        /// <summary>
        /// Handles the mouse up event for a CheckComboBoxItem.
        /// </summary>
        /// <param name="sender">The sender event.</param>
        /// <param name="e">MouseButtonEventArgs.</param>
        private void CheckComboBoxItem_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            var comboBoxItem = sender as ComboBoxItem;

            // Clears the highlight set in CheckComboBoxItem_PreviewMouseDown.
            SetCheckComboBoxItemIsHighlighted(comboBoxItem, false);
        } 
        

        /// <summary>
        /// Handles the KeyDown event for a CheckComboBoxItem.
        /// </summary>
        /// <param name="sender">The sender event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void CheckComboBoxItem_PreviewKeyDown(object sender, KeyEventArgs e)
        {           
            if (e.Key == Key.Space)
            {
                var comboBoxItem = sender as ComboBoxItem;

                if (comboBoxItem != null)
                {
                    SetCheckComboBoxItemIsHighlighted(comboBoxItem, true);

                    var checkBox = (from input in VisualUtility.FindVisualChildren<CheckBox>(comboBoxItem) select input).FirstOrDefault();
                    var checkBoxParent = VisualUtility.GetVisualParent<CheckBox>(e.OriginalSource);

                    if (checkBox != null && checkBoxParent == null)
                    {
                        // IsChecked is bool?, so true and false swap while null stays null. The
                        // key event is not marked handled and keeps routing.
                        checkBox.IsChecked = !checkBox.IsChecked;
                    }
                }
            }
        }


        /// <summary>
        /// Handles the KeyUp event for a CheckComboBoxItem.
        /// </summary>
        /// <param name="sender">The sender event.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void CheckComboBoxItem_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                var comboBoxItem = sender as ComboBoxItem;

                if (comboBoxItem != null)
                    SetCheckComboBoxItemIsHighlighted(comboBoxItem, false);
            }
        }


        /// <summary>
        /// Handles the text change of a filter.
        /// </summary>
        /// <param name="sender">The sender event.</param>
        /// <param name="e">TextChangedEventArgs.</param>
        private void FilterTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;

            // The owning ComboBox is cached on the text box, so the visual-tree search below
            // repeats only until it succeeds.
            var comboBox = GetParentComboBox(textBox);

            if (comboBox == null)
            {
                // Takes the first ComboBoxItem under the enclosing Grid and asks which
                // ItemsControl generated it. If none is found, the current filter is left
                // unchanged.
                var grid = VisualUtility.GetVisualParent<Grid>(sender);
                var checkComboBoxItem = (from input in VisualUtility.FindVisualChildren<ComboBoxItem>(grid) select input).FirstOrDefault();

                if (checkComboBoxItem != null)
                {
                    comboBox = ItemsControl.ItemsControlFromItemContainer(checkComboBoxItem) as ComboBox;

                    if (comboBox != null)
                    {
                        SetParentComboBox(textBox, comboBox);
                    }
                }
            }

            if (comboBox != null)
            {
                if (comboBox.Items.CanFilter && !string.IsNullOrEmpty(textBox.Text))
                {
                    // The lambda reads textBox.Text each time it runs, not the text at this
                    // change. It keeps items whose Name contains the text, ignoring case, so
                    // "lead" keeps "Leaderboard1". Items that are not InputViewModel or have a
                    // null Name are hidden.
                    comboBox.Items.Filter = (obj) =>
                    {
                        var item = obj as GameConfig.ViewModel.InputViewModel;

                        return ((item != null) && (item.Name != null) && (item.Name.IndexOf(textBox.Text, StringComparison.OrdinalIgnoreCase) >= 0));
                    };
                }
                else
                {
                    // Empty text, or a view that cannot filter, removes the filter so every item
                    // shows.
                    comboBox.Items.Filter = null;
                }
            }
        }
        #endregion
    }
    #endregion
}
