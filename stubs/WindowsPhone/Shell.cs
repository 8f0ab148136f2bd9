// Stand-in for the Windows Phone 7 shell, its tasks and the application's settings store.
// Called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text.Json;

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode { Enabled, Disabled }

    public class LaunchingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }

    /// <summary>
    /// Raises the application's lifetime events when the phone starts, resumes, leaves or closes it.
    /// </summary>
    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        public void Launch()
        {
            if (Launching != null) Launching(this, new LaunchingEventArgs());
        }
        public void Activate()
        {
            if (Activated != null) Activated(this, new ActivatedEventArgs());
        }
        public void Deactivate()
        {
            if (Deactivated != null) Deactivated(this, new DeactivatedEventArgs());
        }
        public void Close()
        {
            if (Closing != null) Closing(this, new ClosingEventArgs());
        }
    }

    public class ApplicationBar
    {
        public ApplicationBar()
        {
            Buttons = new List<object>();
        }

        public IList Buttons { get; private set; }
    }

    public class ApplicationBarIconButton
    {
        public ApplicationBarIconButton()
        {
            IsEnabled = true;
        }

        public string Text { get; set; }
        public bool IsEnabled { get; set; }
        public event EventHandler Click;

        /// <summary>
        /// What a tap on the button does; nothing when disabled.
        /// </summary>
        public void Tap()
        {
            if (IsEnabled && Click != null)
                Click(this, EventArgs.Empty);
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    /// <summary>
    /// Shows the e-mail as the phone's mail app would open it.
    /// </summary>
    public class EmailComposeTask
    {
        public string To { get; set; }
        public string Subject { get; set; }

        public void Show()
        {
            Console.WriteLine("E-mail to: " + To);
            Console.WriteLine("Subject: " + Subject);
        }
    }
}

namespace System.IO.IsolatedStorage
{
    /// <summary>
    /// The application's settings: a dictionary kept in a file of the application's isolated
    /// store, read on first use and written by Save(). Each value is kept with its type.
    /// </summary>
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__ApplicationSettings";
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private IsolatedStorageSettings()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(FileName)) return;
                using (var stream = store.OpenFile(FileName, FileMode.Open))
                    foreach (var entry in JsonSerializer.Deserialize<Dictionary<string, string[]>>(stream))
                        values[entry.Key] = JsonSerializer.Deserialize(entry.Value[1], Type.GetType(entry.Value[0]));
            }
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (applicationSettings == null)
                    applicationSettings = new IsolatedStorageSettings();
                return applicationSettings;
            }
        }

        /// <summary>
        /// False, with value left at its default, when the key is missing.
        /// </summary>
        public bool TryGetValue<T>(string key, out T value)
        {
            object stored;
            bool found = values.TryGetValue(key, out stored);
            value = found ? (T)stored : default(T);
            return found;
        }

        public void Add(string key, object value)
        {
            values.Add(key, value);
        }

        public bool Remove(string key)
        {
            return values.Remove(key);
        }

        public void Save()
        {
            var saved = new Dictionary<string, string[]>();
            foreach (var entry in values)
                saved[entry.Key] = new[] { entry.Value.GetType().AssemblyQualifiedName, JsonSerializer.Serialize(entry.Value, entry.Value.GetType()) };
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var stream = store.CreateFile(FileName))
                JsonSerializer.Serialize(stream, saved);
        }
    }
}
