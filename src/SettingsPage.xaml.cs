/*
 * Lets the user edit the game phrase and range size. A SettingsPageViewModel seeded from
 * App.AppSettings holds the edits. The text and selection handlers push control values into it and
 * enable OK only while IsDataValid holds. OK saves the values into App.AppSettings, and Cancel
 * navigates back and drops them. Neither touches App.CurrentSettings, so a running game keeps its
 * settings until a new game starts.
 */
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using BingoOnTheGo.ViewModels;
using System;
using System.Windows;

namespace BingoOnTheGo
{
    public partial class SettingsPage : PhoneApplicationPage
    {
        private SettingsPageViewModel viewModel;
        private ApplicationBarIconButton okButton;

        // Constructor
        public SettingsPage()
        {
            InitializeComponent();

            DataContext = (viewModel = new SettingsPageViewModel());

            GamePhraze.Text = viewModel.GamePhraze; // we can't bind this, so this is just for the initial value setting
            // Buttons are found by position, index 0 being OK and index 1 Cancel, so reordering
            // them in the page markup mixes up these labels and OK's enabling.
            okButton = (ApplicationBarIconButton)ApplicationBar.Buttons[0];
            okButton.Text = BingoResources.SettingsOkButton;
            ((ApplicationBarIconButton)ApplicationBar.Buttons[1]).Text = BingoResources.SettingsCancelButton;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        private void ApplicationBarOkClick(object sender, EventArgs e)
        {
            // This AppSettings has no StorageName and only carries values; storage is written only
            // if the phrase or range differs.
            App.AppSettings.UpdateIfDifferent(new AppSettings
                                                  {
                                                      GamePhraze = viewModel.GamePhraze,
                                                      RangeSize = viewModel.RangeSize
                                                  });
            NavigationService.GoBack();
        }

        private void ApplicationBarCancelClick(object sender, EventArgs e)
        {
            NavigationService.GoBack();
        }

        private void SettingsPagePageLoaded(object sender, RoutedEventArgs e)
        {
            GameRangeSelector.SelectedItem = viewModel.RangeSize;
        }

        private void GamePhrazeTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            viewModel.GamePhraze = ((System.Windows.Controls.TextBox)sender).Text;
            okButton.IsEnabled = viewModel.IsDataValid;
        }

        private void GameRangeSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Only a change that replaces exactly one selected item with another is taken; other
            // selection events leave the view model unchanged.
            if (e.AddedItems.Count == 1 && e.RemovedItems.Count == 1)
            {
                viewModel.RangeSize = (int)((ListPicker)sender).SelectedItem;
                okButton.IsEnabled = viewModel.IsDataValid;
            }
        }
    }
}
