/*
 * Checks which game phrases the settings view model accepts, and that loading saved settings keeps
 * the phrase but falls back to the default range size when the saved size can't be read.
 */
using System.IO.IsolatedStorage;
using BingoOnTheGo.ViewModels;
using Xunit;

namespace BingoOnTheGo.Tests
{
    public class RuleTests
    {
        public RuleTests()
        {
            // xUnit makes a new instance for each test, so each test starts with nothing saved.
            Store.Empty();
        }

        [Theory]
        [InlineData("BINGO", true)]
        [InlineData("CAT", true)]
        [InlineData("ABCDEFGH", true)]
        [InlineData("   ", false)]
        [InlineData("AB", false)]
        [InlineData("ABCDEFGHI", false)]
        [InlineData("BIN GO", false)]
        [InlineData("B1NGO", false)]
        public void PhrazeIsThreeToEightDifferentLetters(string phraze, bool isValid)
        {
            Assert.Equal(isValid, new SettingsPageViewModel { GamePhraze = phraze }.IsDataValid);
        }

        [Fact]
        public void LoadDataFallsBackToTheDefaultSizeForAnUnreadableOne()
        {
            // The phrase is saved first and the size second; "ten" is words, not digits.
            IsolatedStorageSettings.ApplicationSettings.Add(Constants.AppSettings, new[] { "CAT", "ten" });
            var settings = new AppSettings(Constants.AppSettings);
            settings.LoadData();

            Assert.Equal("CAT", settings.GamePhraze);
            Assert.Equal(Constants.DefaultGroupSize, settings.RangeSize);
        }
    }
}
