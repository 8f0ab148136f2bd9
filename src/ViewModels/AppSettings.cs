/*
 * Holds a game phrase and range size, stored under StorageName in isolated storage as a two-string
 * array of phrase and range text. LoadData reads them, falling back to Constants defaults.
 * UpdateIfDifferent replaces and saves them only on change. An instance built without a name skips
 * both and only carries values.
 */
using System.IO.IsolatedStorage;

namespace BingoOnTheGo.ViewModels
{
    public class AppSettings
    {
        public string GamePhraze { get; set; }
        public int RangeSize { get; set; }
        public int MaxValue
        {
            // One range of numbers per phrase letter; e.g. a 5-letter phrase with range 15 gives
            // 75. GamePhraze must be set.
            get { return GamePhraze.Length * RangeSize; }
        }
        public string StorageName { get; set; }
        private IsolatedStorageSettings appSettigContainer = IsolatedStorageSettings.ApplicationSettings;

        public AppSettings()
        { }
        public AppSettings(string storageName)
        {
            StorageName = storageName;
        }
        internal void LoadData()
        {
            if (string.IsNullOrEmpty(StorageName)) return;

            string[] settings = new[] { "", "" };
            // If the key is missing, TryGetValue sets settings to null, discarding the placeholder
            // array.
            appSettigContainer.TryGetValue(StorageName, out settings);

            if(settings == null)
            {
                GamePhraze = Constants.DefaultPhraze;
                RangeSize = Constants.DefaultGroupSize;
                return;
            }
            
            GamePhraze = settings[0];

            int temp;
            if(!int.TryParse(settings[1], out temp))
                temp = Constants.DefaultGroupSize;
            RangeSize = temp;
        }

        internal void UpdateIfDifferent(AppSettings appSettings)
        {
            if (string.IsNullOrEmpty(StorageName)) return;

            if(GamePhraze != appSettings.GamePhraze || RangeSize != appSettings.RangeSize)
            {
                GamePhraze = appSettings.GamePhraze;
                RangeSize = appSettings.RangeSize;
                // Remove comes before Add because Add fails when the key already exists; Save then
                // commits the change.
                appSettigContainer.Remove(StorageName);
                appSettigContainer.Add(StorageName, new[] { GamePhraze, RangeSize.ToString() });
                appSettigContainer.Save();
            }
        }
    }
}
