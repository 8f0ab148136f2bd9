/*
 * Runs a bingo game. It draws distinct random numbers from 1 to App.CurrentSettings.MaxValue,
 * keeps them newest first in Items, and saves the whole list to isolated storage after every draw.
 * LoadData restores a saved history or starts a new game, and it needs App.CurrentSettings loaded
 * first, as App does. Commands wrap the game actions for binding, and NextValueCommand is enabled
 * only while undrawn numbers remain. StartNewGame copies App.AppSettings into App.CurrentSettings,
 * which is when edited settings take effect.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO.IsolatedStorage;
using System.Windows;
using Microsoft.Phone.Tasks;
using BingoOnTheGo.ViewModels;

namespace BingoOnTheGo.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        public ObservableCollection<ItemViewModel> Items { get; private set; }
        private IsolatedStorageSettings appSettigContainer;
        private bool canGetNextBingoValue;
        private ItemViewModel latestValue;
        public ItemViewModel LatestValue
        {
            get { return latestValue; }
            set
            {
                if(value != latestValue)
                {
                    latestValue = value;
                    NotifyPropertyChanged("LatestValue");
                }
            }
        }
        public bool IsDataLoaded { get; private set; }

        readonly Random Rand = new Random();

        public MainViewModel()
        {
            Items = new ObservableCollection<ItemViewModel>();
            appSettigContainer = IsolatedStorageSettings.ApplicationSettings;
            InitializeCommands();
        }
        public void LoadData()
        {
            var history = new List<ItemViewModel>();
            // The initial list is replaced: a missing key leaves history null, which starts a new
            // game.
            appSettigContainer.TryGetValue(Constants.BingoHistorySetting, out history);
            if (history != null && history.Count > 0)
            {
                history.ForEach(i => Items.Add(i));
                // History is kept newest first, so the first item is the latest draw.
                LatestValue = Items.First();
                // E.g. 75 saved items with MaxValue 75 gives false, so a finished game stays
                // finished after a restart.
                CanGetNextBingoValue = Items.Count < App.CurrentSettings.MaxValue;
            }
            else
                StartNewGame();

            IsDataLoaded = true;
        }
        
        #region ViewModelCommands
        public ViewModelCommand NewGameCommand { get; private set; }
        public ViewModelCommand NextValueCommand { get; private set; }
        public ViewModelCommand ReportBugCommand { get; private set; }
        public ViewModelCommand SuggestionCommand { get; private set; }

        private void InitializeCommands()
        {
            NewGameCommand = new ViewModelCommand(args => StartNewGame(),
                                                  _ => true);

            NextValueCommand = new ViewModelCommand(args => GetNextBingoValue(),
                                                    _ => CanGetNextBingoValue);

            ReportBugCommand = new ViewModelCommand(args => ReportBug(),
                                                    _ => true);

            SuggestionCommand = new ViewModelCommand(args => MakeSuggestion(),
                                                     _ => true);
        }

        #endregion

        #region Business Methods

        public bool CanGetNextBingoValue
        {
            get { return canGetNextBingoValue; }
            set
            {
                if (canGetNextBingoValue != value)
                {
                    canGetNextBingoValue = value;
                    NotifyPropertyChanged("CanGetNextBingoValue");
                    // Bound controls re-query CanExecute, which reads this property.
                    NextValueCommand.RaiseCanExecuteChanged();
                }
            }
        }
        public void GetNextBingoValue()
        {
            CanGetNextBingoValue = false;

            LatestValue = GenerateNextBingoValue();

            Items.Insert(0, LatestValue);

            // Once every number from 1 to MaxValue has been drawn this stays false and the game is
            // over.
            CanGetNextBingoValue = Items.Count < App.CurrentSettings.MaxValue;

            SaveData();
        }
        public void StartNewGame()
        {
            LatestValue = null;
            Items.Clear();
            ClearSavedData();
            // Must run before the draw, since the draw range comes from CurrentSettings.MaxValue;
            // it writes to storage only if settings changed.
            App.CurrentSettings.UpdateIfDifferent(App.AppSettings);
            GetNextBingoValue();
        }

        void ReportBug()
        {
            // Opens the phone's email composer prefilled with the support address and a resource
            // subject; the user still sends it.
            new EmailComposeTask()
            {
                To = Constants.SupportEmailAddress,
                Subject = BingoResources.ReportBugSubject,
            }.Show();
        }
        void MakeSuggestion()
        {
            new EmailComposeTask()
            {
                To = Constants.SupportEmailAddress,
                Subject = BingoResources.SuggestionSubject,
            }.Show();
        }

        ItemViewModel GenerateNextBingoValue()
        {
            // Random.Next(n) returns 0 to n-1, so adding 1 gives 1 to MaxValue; e.g. MaxValue 75
            // gives 1 to 75.
            int newRandomValue = Rand.Next(App.CurrentSettings.MaxValue)+1;
            // Retries on a duplicate, so at least one undrawn value must exist or this never
            // returns; retries grow as the board fills.
            if (Items.Any(i => i.BingoValue == newRandomValue))
                return GenerateNextBingoValue(); // no values can be repeated
            return new ItemViewModel { BingoValue = newRandomValue, TimeStamp = DateTime.Now };
        }
        void SaveData()
        {
            appSettigContainer.Remove(Constants.BingoHistorySetting);
            // Stores a list copy of Items, newest first, which LoadData reads back in the same
            // order.
            appSettigContainer.Add(Constants.BingoHistorySetting, Items.ToList());
            appSettigContainer.Save();
        }
        void ClearSavedData()
        {
            appSettigContainer.Remove(Constants.BingoHistorySetting);
            appSettigContainer.Save();
        }
        #endregion

    }
}
