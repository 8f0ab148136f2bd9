/*
 * Holds the settings being edited on the settings page, seeded from App.AppSettings, and decides
 * whether they may be saved.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace BingoOnTheGo.ViewModels
{
    public class SettingsPageViewModel : ViewModelBase
    {
        private string gamePhraze;
        private int rangeSize;

        public string GamePhraze
        {
            get { return gamePhraze; }
            set
            {
                if (gamePhraze != value)
                {
                    gamePhraze = value;
                    NotifyPropertyChanged("GamePhraze");
                }
            }
        }
        public int RangeSize
        {
            get { return rangeSize; }
            set
            {
                if (rangeSize != value)
                {
                    rangeSize = value;
                    NotifyPropertyChanged("RangeSize");
                }
            }
        }
        private List<int> allowedRanges = new List<int>();
        public List<int> AllowedRanges { get { return allowedRanges; } }
        /// <summary>
        /// Checks only the phrase: 3 to 8 ASCII letters with no letter repeated. E.g. "BINGO"
        /// passes, while "AB", "BIN GO" and "Bob" fail, the last because b repeats ignoring case.
        /// </summary>
        public bool IsDataValid
        {
            get
            {
                if (string.IsNullOrWhiteSpace(GamePhraze)) return false;
                if (GamePhraze.Length < 3 || GamePhraze.Length > 8) return false;
                // Matches any character outside a-z and A-Z, such as digits, spaces or accented
                // letters.
                if (new Regex("[^a-zA-Z]+").Match(GamePhraze).Success) return false;
                // Any letter appearing more than once, in either case, makes the phrase invalid.
                if (GamePhraze.ToCharArray().GroupBy(x => char.ToUpperInvariant(x)).Where(
                    c => c.Count() > 1).Count() > 0) return false;
                return true;
            }
        }
		
		public SettingsPageViewModel()
		{
			// Backing fields are set directly, so no PropertyChanged is raised during
			// construction.
			gamePhraze = App.AppSettings.GamePhraze;
			rangeSize = App.AppSettings.RangeSize;
			// Offers range sizes 8 through 20 inclusive, thirteen values in all.
			for (int i = 8; i <= 20; i++)
				AllowedRanges.Add(i);
		}
    }
}
