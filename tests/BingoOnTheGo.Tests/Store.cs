using System.IO.IsolatedStorage;
using System.Reflection;
using Xunit;

// The tests share App's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BingoOnTheGo.Tests
{
    public static class Store
    {
        /// <summary>
        /// What a new process starts with: App's shared settings and view model, and the settings
        /// store, are read anew.
        /// </summary>
        public static void NewProcess()
        {
            foreach (var name in new[] { "viewModel", "appSettings", "currentSettings" })
                typeof(App).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(IsolatedStorageSettings).GetField("applicationSettings", BindingFlags.NonPublic | BindingFlags.Static)
                                           .SetValue(null, null);
        }

        /// <summary>
        /// A new process on a phone where the app has saved nothing.
        /// </summary>
        public static void Empty()
        {
            IsolatedStorageFile.GetUserStoreForApplication().Remove();
            NewProcess();
        }
    }
}
