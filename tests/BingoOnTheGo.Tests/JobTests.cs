/*
 * Drives the app through Phone as a user would and checks the text that Screen returns. Each test
 * starts a new app in the constructor and sends commands through Do, which fails the test if a
 * command closes the app. History and Number cut the history list out of that text and read the
 * drawn numbers from it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Emulator;
using Xunit;

namespace BingoOnTheGo.Tests
{
    /// <summary>
    /// Each job as a user does it on the phone stand-in, from a first start on an empty store;
    /// each start of the app's process creates App once.
    /// </summary>
    public class JobTests
    {
        private Phone phone;

        /// <summary>
        /// xUnit constructs the class anew for each test, so each test begins on the emptied store
        /// with the app's first page shown.
        /// </summary>
        public JobTests()
        {
            Store.Empty();
            Start(false);
        }

        /// <summary>
        /// What the phone does when it starts the app's process.
        /// </summary>
        private void Start(bool activated)
        {
            phone = new Phone(new App().RootFrame);
            phone.Start(activated);
        }

        /// <summary>
        /// The history's lines, newest first: letter, colour, number, colour, time.
        /// </summary>
        private string[] History()
        {
            var lines = phone.Screen().Split(Environment.NewLine);
            // Takes the lines after the "== History ==" header up to "== Options =="; if the
            // header is absent, the result is empty.
            return lines.SkipWhile(l => l != "== History ==").Skip(1).TakeWhile(l => l != "== Options ==").ToArray();
        }

        private static int Number(string historyLine)
        {
            // Phone joins a list item's texts with two spaces, so the second field is the number,
            // a space and its colour: a field starting "7 " gives 7.
            return int.Parse(historyLine.Split("  ")[1].Split(' ')[0]);
        }

        private void Do(params string[] commands)
        {
            foreach (var command in commands)
                Assert.True(phone.Do(command));
        }

        [Fact]
        public void StartDrawsTheFirstNumberAndShowsItWithItsLetterAndColour()
        {
            var latest = Assert.Single(History());
            int number = Number(latest);

            Assert.InRange(number, 1, 75);
            // The letter comes from the number's block of fifteen: 31 gives (31 - 1) / 15 = 2, so
            // "N". The colour text starts with an opaque alpha byte.
            Assert.StartsWith("BINGO".Substring((number - 1) / 15, 1) + " #FF", latest);
            string[] parts = latest.Split("  ");
            Assert.Contains(parts[0] + Environment.NewLine + parts[1] + Environment.NewLine + "[Next Number]", phone.Screen());
        }

        [Fact]
        public void NextNumberPutsANewNumberOnTopOfTheHistory()
        {
            var first = History();
            Do("tap Next Number");
            var second = History();
            Do("tap Next Number");

            var history = History();
            // Each tap puts exactly one line on top and leaves the older lines below it unchanged.
            Assert.Equal(second, history.Skip(1));
            Assert.Equal(first, second.Skip(1));
            Assert.Equal(3, history.Select(Number).Distinct().Count());
        }

        [Fact]
        public void ChosenSettingsRunFromNewGameUntilEveryNumberIsCalled()
        {
            var first = History();
            Do("tap Change Settings");
            Assert.Contains("|BINGO|", phone.Screen());
            Assert.Contains(" (15) ", phone.Screen());
            Do("type CAT", "pick 10", "tap Ok");
            // Ok leaves the current game's history as it was; the new phrase and count apply from
            // New Game on.
            Assert.Equal(first, History());

            Do("tap New Game");
            // New Game's own draw plus these 29 taps make 30 numbers, three letters of CAT times
            // ten, so every number is called.
            for (int i = 1; i < 30; i++)
                Do("tap Next Number");

            var history = History();
            Assert.Equal(Enumerable.Range(1, 30), history.Select(Number).OrderBy(n => n));
            foreach (var line in history)
                Assert.StartsWith(new[] { "C #FF00FFFF", "A #FF5078FF", "T #FFFF8C00" }[(Number(line) - 1) / 10], line);
            Assert.Contains("[Next Number]*", phone.Screen());
        }

        [Theory]
        [InlineData("type")]
        [InlineData("type CaAT")]
        public void AnInvalidPhrazeDisablesOkAndCancelDropsIt(string typing)
        {
            // Tapping a disabled Ok does nothing, so the settings page stays shown; the bare
            // "type" command enters empty text.
            Do("tap Change Settings", typing, "tap Ok");
            Assert.Contains("[Ok]* [Cancel]", phone.Screen());

            Do("tap Cancel", "tap Change Settings");
            Assert.Contains("|BINGO|", phone.Screen());
        }

        [Theory]
        [InlineData("Found a Bug", "Bingo on the Go! Bug Report")]
        [InlineData("Make a Suggestion", "Bingo on the Go! Suggestion")]
        public void OptionsComposeAnEmailToSupport(string link, string subject)
        {
            var shown = new StringWriter();
            var console = Console.Out;
            // The e-mail task writes to the console, so its output is captured here and restored
            // in finally even if the tap throws.
            Console.SetOut(shown);
            try
            {
                Do("tap " + link);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal("E-mail to: support@bingoapp.example" + Environment.NewLine + "Subject: " + subject + Environment.NewLine,
                         shown.ToString());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ARestartOrResumeKeepsTheSettingsAndHistoryAndDrawsOn(bool activated)
        {
            Do("tap Next Number", "tap Change Settings", "type CAT", "tap Ok");
            var history = History();
            // Back from the first page closes the app, which Do reports as false.
            Assert.False(phone.Do("back"));

            Store.NewProcess();
            Start(activated);
            Assert.Equal(history, History());
            Do("tap Next Number");
            Assert.Equal(3, History().Select(Number).Distinct().Count());
            // The restart keeps the old game, so its letters still come from BINGO although CAT
            // was saved.
            Assert.All(History(), line => Assert.Matches("^[BINGO] ", line));
            Do("tap Change Settings");
            Assert.Contains("|CAT|", phone.Screen());
        }
    }
}
