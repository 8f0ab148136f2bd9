// Stand-in for the controls of Silverlight for Windows Phone 7 and its toolkit, and for the
// phone's frame and pages. Called members only; no layout, drawing, styles or animation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;

namespace System.Windows.Controls
{
    public class StackPanel : FrameworkElement { }

    public class TextBlock : FrameworkElement
    {
        private string text;
        /// <summary>
        /// Null unless set or bound, whereas Silverlight's TextBlock has a default foreground
        /// brush; Screen adds the colour only when one is set.
        /// </summary>
        private SolidColorBrush foreground;

        public string Text
        {
            get { return GetValue("Text", text); }
            set { text = value; }
        }
        public SolidColorBrush Foreground
        {
            get { return GetValue("Foreground", foreground); }
            set { foreground = value; }
        }
    }

    public class ButtonBase : FrameworkElement
    {
        private object content;
        private ICommand command;

        public object Content
        {
            get { return GetValue("Content", content); }
            set { content = value; }
        }
        public ICommand Command
        {
            get { return GetValue("Command", command); }
            set { command = value; }
        }
        /// <summary>
        /// As the command allows.
        /// </summary>
        public bool IsEnabled
        {
            // Read-only here and computed from CanExecute on each read, whereas Silverlight's
            // Control.IsEnabled is a property that can also be set.
            get { return Command == null || Command.CanExecute(null); }
        }

        /// <summary>
        /// What a tap on the screen does; nothing when disabled.
        /// </summary>
        public virtual void Tap()
        {
            if (IsEnabled && Command != null)
                Command.Execute(null);
        }
    }

    public class Button : ButtonBase { }

    public class HyperlinkButton : ButtonBase
    {
        public Uri NavigateUri { get; set; }

        /// <summary>
        /// Runs the command, or navigates the page's frame to NavigateUri.
        /// </summary>
        public override void Tap()
        {
            base.Tap();
            if (NavigateUri == null) return;
            FrameworkElement page = this;
            while (!(page is Microsoft.Phone.Controls.PhoneApplicationPage))
                page = page.Parent;
            ((Microsoft.Phone.Controls.PhoneApplicationPage)page).NavigationService.Navigate(NavigateUri);
        }
    }

    public class TextBox : FrameworkElement
    {
        /// <summary>
        /// Setting Text raises no TextChanged in this stub, unlike Silverlight, which raises it for
        /// any change of the text; only Type raises it.
        /// </summary>
        public string Text { get; set; }
        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// What the phone's keyboard does: replaces the text and raises TextChanged.
        /// </summary>
        public void Type(string text)
        {
            Text = text;
            if (TextChanged != null)
                TextChanged(this, new TextChangedEventArgs());
        }
    }

    public class TextChangedEventArgs : RoutedEventArgs { }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList removedItems, IList addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList AddedItems { get; private set; }
        public IList RemovedItems { get; private set; }
    }

    public class ItemsControl : FrameworkElement
    {
        private IEnumerable itemsSource;

        public IEnumerable ItemsSource
        {
            get { return GetValue("ItemsSource", itemsSource); }
            set { itemsSource = value; }
        }
    }

    public class ListBox : ItemsControl
    {
        public DataTemplate ItemTemplate { get; set; }

        /// <summary>
        /// Each item through ItemTemplate, as the list shows it.
        /// </summary>
        public IEnumerable<FrameworkElement> ItemElements()
        {
            foreach (var item in ItemsSource)
            {
                var element = ItemTemplate.LoadContent(this);
                element.DataContext = item;
                yield return element;
            }
        }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
        public NavigationService NavigationService { get; internal set; }
        public ApplicationBar ApplicationBar { get; set; }
    }

    /// <summary>
    /// Keeps the pages navigated to; the page on top is the one shown.
    /// </summary>
    public class PhoneApplicationFrame : FrameworkElement
    {
        private readonly Stack<PhoneApplicationPage> pages = new Stack<PhoneApplicationPage>();

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public PhoneApplicationPage Content
        {
            get { return pages.Count == 0 ? null : pages.Peek(); }
        }
        public bool CanGoBack
        {
            get { return pages.Count > 1; }
        }

        /// <summary>
        /// Makes a new page of the class that the .xaml at source names.
        /// </summary>
        public bool Navigate(Uri source)
        {
            var assembly = Application.Current.GetType().Assembly;
            var markup = XamlReader.Read(assembly, source.OriginalString.TrimStart('/'));
            if (markup == null)
            {
                if (NavigationFailed != null)
                    NavigationFailed(this, new NavigationFailedEventArgs());
                return false;
            }
            var type = assembly.GetType(markup.Attribute(System.Xml.Linq.XName.Get("Class", XamlReader.Xaml)).Value);
            var page = (PhoneApplicationPage)Activator.CreateInstance(type);
            page.NavigationService = new NavigationService(this);
            // The page is made, pushed and shown before Navigate returns, whereas Silverlight
            // navigates asynchronously and raises Navigated later.
            pages.Push(page);
            Show();
            return true;
        }

        public void GoBack()
        {
            pages.Pop();
            Show();
        }

        private void Show()
        {
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs());
            Content.OnLoaded();
        }
    }

    public class Panorama : FrameworkElement
    {
        private object title;

        public object Title
        {
            get { return GetValue("Title", title); }
            set { title = value; }
        }
    }

    public class PanoramaItem : FrameworkElement
    {
        private object header;

        public object Header
        {
            get { return GetValue("Header", header); }
            set { header = value; }
        }
    }

    /// <summary>
    /// Starts with nothing selected; each change of SelectedItem raises SelectionChanged.
    /// </summary>
    public class ListPicker : ItemsControl
    {
        private object selectedItem;

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                var removed = selectedItem == null ? new object[0] : new[] { selectedItem };
                selectedItem = value;
                // Raised on every assignment, even of the item already selected, whereas the
                // toolkit's ListPicker raises it only when the selection changes.
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs(removed, new[] { value }));
            }
        }
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
    }
}
