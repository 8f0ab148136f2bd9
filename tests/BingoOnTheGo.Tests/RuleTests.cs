using System.Globalization;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows.Media;
using BingoOnTheGo.ViewModels;
using Xunit;

namespace BingoOnTheGo.Tests
{
    public class RuleTests
    {
        public RuleTests()
        {
            Store.Empty();
            App.AppSettings.LoadData();
            App.CurrentSettings.LoadData();
        }

        private static void Choose(string phraze, int rangeSize)
        {
            App.AppSettings.UpdateIfDifferent(new AppSettings { GamePhraze = phraze, RangeSize = rangeSize });
        }

        [Fact]
        public void DrawsNeverRepeatAndTheLastNumberDisablesNextNumber()
        {
            Choose("CAT", 8);
            var game = App.ViewModel;
            game.StartNewGame();
            while (game.NextValueCommand.CanExecute(null))
                game.NextValueCommand.Execute(null);

            Assert.Equal(Enumerable.Range(1, 24), game.Items.Select(i => i.BingoValue).OrderBy(v => v));
        }

        [Fact]
        public void NewGameMakesTheChosenSettingsTheRunningOnes()
        {
            Choose("CAT", 10);
            Assert.Equal("BINGO", App.CurrentSettings.GamePhraze);

            App.ViewModel.StartNewGame();

            Assert.Equal("CAT", App.CurrentSettings.GamePhraze);
            Assert.Equal(10, App.CurrentSettings.RangeSize);
            Assert.InRange(App.ViewModel.LatestValue.BingoValue, 1, 30);
        }

        [Theory]
        [InlineData("BINGO", true)]
        [InlineData("CAT", true)]
        [InlineData("ABCDEFGH", true)]
        [InlineData("", false)]
        [InlineData("   ", false)]
        [InlineData("AB", false)]
        [InlineData("ABCDEFGHI", false)]
        [InlineData("BIN GO", false)]
        [InlineData("B1NGO", false)]
        [InlineData("BINGB", false)]
        public void PhrazeIsThreeToEightDifferentLetters(string phraze, bool isValid)
        {
            Assert.Equal(isValid, new SettingsPageViewModel { GamePhraze = phraze }.IsDataValid);
        }

        [Theory]
        [InlineData("BINGO", 15, 1, 'B', "#FF00FFFF")]
        [InlineData("BINGO", 15, 15, 'B', "#FF00FFFF")]
        [InlineData("BINGO", 15, 16, 'I', "#FF5078FF")]
        [InlineData("BINGO", 15, 75, 'O', "#FF7CFA00")]
        [InlineData("ABCDEFGH", 20, 160, 'H', "#FF1482B4")]
        public void ANumberGetsItsGroupsLetterAndColour(string phraze, int rangeSize, int value, char letter, string color)
        {
            App.CurrentSettings.UpdateIfDifferent(new AppSettings { GamePhraze = phraze, RangeSize = rangeSize });

            Assert.Equal(letter, new ValueToBingoColumnConverter().Convert(value, typeof(string), null, CultureInfo.InvariantCulture));
            var brush = (SolidColorBrush)new ValueToBingoColorConverter().Convert(value, typeof(SolidColorBrush), null, CultureInfo.InvariantCulture);
            Assert.Equal(color, brush.Color.ToString());
        }

        [Fact]
        public void LoadDataGivesTheDefaultsOrTheDefaultSizeForAnUnreadableOne()
        {
            Assert.Equal("BINGO", App.AppSettings.GamePhraze);
            Assert.Equal(15, App.AppSettings.RangeSize);

            IsolatedStorageSettings.ApplicationSettings.Add(Constants.AppSettings, new[] { "CAT", "ten" });
            var settings = new AppSettings(Constants.AppSettings);
            settings.LoadData();

            Assert.Equal("CAT", settings.GamePhraze);
            Assert.Equal(15, settings.RangeSize);
        }

        [Fact]
        public void SettingsAndHistoryAreReadBackAfterARestart()
        {
            Choose("CAT", 10);
            App.ViewModel.StartNewGame();
            App.ViewModel.GetNextBingoValue();
            var called = App.ViewModel.Items.Select(i => i.BingoValue).ToList();

            Store.NewProcess();
            App.AppSettings.LoadData();
            App.CurrentSettings.LoadData();
            App.ViewModel.LoadData();

            Assert.Equal("CAT", App.AppSettings.GamePhraze);
            Assert.Equal(10, App.CurrentSettings.RangeSize);
            Assert.Equal(called, App.ViewModel.Items.Select(i => i.BingoValue));
        }
    }
}
