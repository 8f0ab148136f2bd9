/*
 * Shared defaults and isolated-storage key names; the two settings keys keep edited settings apart
 * from those of the game in progress.
 */
namespace BingoOnTheGo.ViewModels
{
    public class Constants
    {
        public const string DefaultPhraze = "BINGO";
        public const int DefaultGroupSize = 15;
        public const string SupportEmailAddress = "support@bingoapp.example";
        public const string BingoHistorySetting = "BingoHistory";
        public const string AppSettings = "AppSettings";
        public const string CurrentAppSettings = "CurrentAppSettings";
    }
}
