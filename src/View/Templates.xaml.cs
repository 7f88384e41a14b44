using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using GameConfig.ViewModel;
using GameConfig.Model;


namespace GameConfig.View
{
    public partial class Templates
    {
        //These events are used to filter the combo boxes.
        //They dont update the underlying VM.
        #region Combobox Filter Event Handlers

        /// <summary>
        /// Filters the items in the combobox so that the aggregation column itself is not offered as one of its Column Inputs.
        /// It keeps track of the current aggregation column via DataContext.
        /// </summary>
        private void AggregationColumnInputCellEditTemplate_ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Only ColumnViewModel rows get a filter; any other DataContext leaves the list
            // unfiltered.
            ComboBox comboBox = sender as ComboBox;

            ColumnViewModel currentAggregation = comboBox.DataContext as ColumnViewModel;

            if (currentAggregation != null)
            {
                // Items is shared with the combobox's ItemsSource view, so this filter stays in
                // force until ButtonComboBox_DropDownClosed sets it back to null.
                comboBox.Items.Filter = delegate(object obj)
                {
                    ColumnViewModel curVM = obj as ColumnViewModel;
                    // Matching is by Id, not by reference, so a different view model carrying the
                    // same Id is hidden as well.
                    if (curVM != null && (currentAggregation.Id == curVM.Id))
                    {
                        return false;
                    }

                    return true;
                };
            }
                
        }

        
        /// <summary>
        /// Filters the items in the combobox so that the current column itself is not offered.
        /// It keeps track of the current column via DataContext.
        /// </summary>
        private void RankingColumnCellEditTemplate_ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            ColumnViewModel currentColumn = comboBox.DataContext as ColumnViewModel;

            if (currentColumn != null)
            {
                // Same rule as the aggregation filter: the column being edited is never offered as
                // its own ranking choice.
                comboBox.Items.Filter = delegate(object obj)
                {
                    ColumnViewModel curVM = obj as ColumnViewModel;
                    if (curVM != null && (currentColumn.Id == curVM.Id))
                    {
                        return false;
                    }

                    return true;
                };
            }

        }

        #endregion

        #region Inline Add Game Inputs
        /// <summary>
        /// Determines if the Add Game Input command can be executed (for the Inline version)
        /// </summary>
        private void GameInputs_InlineAddCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }


        /// <summary>
        /// Executes the Add Game Input command (for the Inline version)
        /// </summary>
        private void GameInputs_InlineAddCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The command is expected to come from a ComboBox whose DataContext is a
            // ColumnViewModel with a LeaderboardsConfigurationViewModel ancestor; anything else
            // throws.
            ColumnViewModel vm = (sender as ComboBox).DataContext as ColumnViewModel;
            LeaderboardsConfigurationViewModel parentVM = vm.ParentOfType["LeaderboardsConfigurationViewModel"] as LeaderboardsConfigurationViewModel;
            parentVM.AddNewInput();
        }
        #endregion

        #region Combobox ItemSource Clear Filter Event Handler
        
        /// <summary>
        /// Opens the drop down of the combobox once the Combobox Control is loaded.
        /// </summary>
        private void AutoExpandComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ComboBox)
            {
                ComboBox comboBox = sender as ComboBox;
                comboBox.IsDropDownOpen = true;
            }
        }


        /// <summary>
        /// Clears the filter for an element in the item source collection after the combobox closes.
        /// This clear is to account for filter changes that might have occured last time the combobox was used.
        /// </summary>
        private void ButtonComboBox_DropDownClosed(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            // Clearing on close means the next combobox sharing the same items starts with the
            // full list before its own Loaded filter runs.
            comboBox.Items.Filter = null;
           
        }


        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            ColumnViewModel vm;

            if ((vm = comboBox.SelectedItem as ColumnViewModel) != null)
            {
                int index = -1;
                // Only the three named ranking comboboxes map to a slot; any other name keeps
                // index -1.
                switch(comboBox.Name)
                {
                    case "EditRankingCol1":
                        index = 0;
                        break;
                    case "EditRankingCol2":
                        index = 1;
                        break;
                    case "EditRankingCol3":
                        index = 2;
                        break;
                }
                
                LeaderboardViewModel currentLeaderboard = comboBox.DataContext as LeaderboardViewModel;
                LeaderboardViewModel parentVM = currentLeaderboard.ParentOfType["LeaderboardViewModel"] as LeaderboardViewModel;


                // A fresh collection is built and assigned as a whole, so RankingColumns raises
                // its own change instead of being edited in place.
                ObservableCollection<ColumnInputViewModel> coll = new ObservableCollection<ColumnInputViewModel>();

                foreach (ColumnInputViewModel cvm in currentLeaderboard.RankingColumns)
                {
                    // Each entry is rebuilt from ColumnId and Ordinal only, so the copies keep no
                    // other state of the old view models.
                    ColumnInput temporalInput = new ColumnInput();
                    temporalInput.ColumnId = cvm.ColumnId;
                    temporalInput.Ordinal = cvm.Ordinal;
                    coll.Add(new ColumnInputViewModel(temporalInput, parentVM));
                }



                ColumnInput newInput = new ColumnInput();
                newInput.ColumnId = vm.Id;
                // Ordinal is the slot number as text, e.g. "EditRankingCol2" gives "1".
                newInput.Ordinal = index.ToString();
                // If the list is shorter than the slot, the choice is appended; with 1 entry and
                // slot 2 it lands at position 1 while its Ordinal still reads "2".
                if (coll.Count > index)
                {
                    // replace collection item at custom index
                    coll[index] = new ColumnInputViewModel(newInput, parentVM);
                }
                else
                {
                    // just add normally
                    coll.Add(new ColumnInputViewModel(newInput, parentVM));
                }
                


                currentLeaderboard.RankingColumns = coll;
                                
            }
        }

        #endregion
    }
}
