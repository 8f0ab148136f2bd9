// Stand-in for Silverlight for Windows Phone 7's System.Windows: the application, elements with
// their bindings and resources, brushes, navigation types. Called members only; no layout or drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            Resources = new ResourceDictionary();
            ApplicationLifetimeObjects = new List<object>();
        }

        public static Application Current { get; private set; }
        public ResourceDictionary Resources { get; private set; }
        public IList ApplicationLifetimeObjects { get; private set; }
        public FrameworkElement RootVisual { get; set; }
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Loads the markup "/Assembly;component/Path" embedded in the component's assembly into
        /// the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString.Split(new[] { ";component/" }, StringSplitOptions.None)[1];
            XamlReader.Load(component, XamlReader.Read(component.GetType().Assembly, path), component, null);
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs { }
    public class RoutedEventArgs : EventArgs { }
    public class ResourceDictionary : Dictionary<object, object> { }

    /// <summary>
    /// The stand-in keeps every element's content in one list, Children.
    /// </summary>
    public class FrameworkElement
    {
        private object dataContext;
        private readonly Dictionary<string, Binding> bindings = new Dictionary<string, Binding>();

        public FrameworkElement()
        {
            Children = new List<FrameworkElement>();
            Resources = new ResourceDictionary();
        }

        public string Name { get; set; }
        public FrameworkElement Parent { get; internal set; }
        public List<FrameworkElement> Children { get; private set; }
        public ResourceDictionary Resources { get; private set; }
        public event EventHandler<RoutedEventArgs> Loaded;

        /// <summary>
        /// Inherited from the parent unless set here.
        /// </summary>
        public object DataContext
        {
            get { return dataContext ?? (Parent == null ? null : Parent.DataContext); }
            set { dataContext = value; }
        }

        public virtual void OnApplyTemplate()
        { }

        public FrameworkElement FindName(string name)
        {
            if (Name == name) return this;
            foreach (var child in Children)
            {
                var found = child.FindName(name);
                if (found != null) return found;
            }
            return null;
        }

        internal void SetBinding(string property, Binding binding)
        {
            bindings[property] = binding;
        }

        /// <summary>
        /// A bound property is read through its binding each time; otherwise the local value.
        /// </summary>
        protected T GetValue<T>(string property, T local)
        {
            Binding binding;
            return bindings.TryGetValue(property, out binding) ? (T)binding.Read(DataContext, typeof(T)) : local;
        }

        internal void OnLoaded()
        {
            if (Loaded != null)
                Loaded(this, new RoutedEventArgs());
        }
    }

    /// <summary>
    /// Keeps its markup, and makes a new element tree from it for each item shown.
    /// </summary>
    public class DataTemplate
    {
        private readonly Xml.Linq.XElement content;

        internal DataTemplate(Xml.Linq.XElement content)
        {
            this.content = content;
        }

        internal FrameworkElement LoadContent(FrameworkElement parent)
        {
            return (FrameworkElement)XamlReader.Create(content, null, parent);
        }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    /// <summary>
    /// {Binding Path, Source, Converter}: the path is followed from Source, or else from the
    /// element's DataContext; a path that can't be followed gives no value.
    /// </summary>
    internal class Binding
    {
        public string Path { get; set; }
        public object Source { get; set; }
        public IValueConverter Converter { get; set; }

        public object Read(object dataContext, Type targetType)
        {
            object value = Source ?? dataContext;
            foreach (var part in Path.Split('.'))
            {
                if (value == null) return null;
                value = value.GetType().GetProperty(part).GetValue(value, null);
            }
            if (value == null) return null;
            if (Converter != null)
                value = Converter.Convert(value, targetType, null, CultureInfo.CurrentCulture);
            return targetType == typeof(string) ? value.ToString() : value;
        }
    }
}

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A, R, G, B;

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        public override string ToString()
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
        }
    }

    public class SolidColorBrush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }

        public void GoBack()
        {
            frame.GoBack();
        }
    }

    public class NavigationEventArgs : EventArgs { }
    public class NavigationFailedEventArgs : EventArgs { }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// Only App.xaml.cs's using directive names this namespace.
    /// </summary>
    public class Dispatcher { }
}
