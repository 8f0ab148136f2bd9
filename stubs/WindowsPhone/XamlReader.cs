// Stand-in for Silverlight's markup loader: creates the elements of an embedded .xaml, sets their
// attributes, hooks event attributes to the root's methods and resolves {StaticResource} and
// {Binding}. Only what the app's three views use.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlReader
    {
        internal const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        internal const string Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        internal static XElement Read(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path))
                return stream == null ? null : XElement.Load(stream);
        }

        /// <summary>
        /// Creates an element; events are hooked to root's methods, resources found from parent up.
        /// </summary>
        internal static object Create(XElement element, object root, FrameworkElement parent)
        {
            if (element.Name.LocalName == "DataTemplate")
                return new DataTemplate(element.Elements().Single());
            object target = Activator.CreateInstance(FindType(element.Name));
            if (target is FrameworkElement)
                ((FrameworkElement)target).Parent = parent;
            Load(target, element, root, parent);
            return target;
        }

        internal static void Load(object target, XElement element, object root, FrameworkElement parent)
        {
            FrameworkElement scope = target as FrameworkElement ?? parent;
            foreach (var attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration || (attribute.Name.Namespace == Xaml && attribute.Name.LocalName != "Name"))
                    continue;
                string name = attribute.Name.LocalName;
                EventInfo eventInfo = target.GetType().GetEvent(name);
                if (eventInfo != null)
                {
                    eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, root, attribute.Value));
                    continue;
                }
                PropertyInfo property = target.GetType().GetProperty(name);
                object value = Value(attribute.Value, property.PropertyType, scope);
                if (value is Binding)
                    ((FrameworkElement)target).SetBinding(name, (Binding)value);
                else
                    property.SetValue(target, value, null);
            }
            foreach (var child in element.Elements())
            {
                string[] parts = child.Name.LocalName.Split('.');
                if (parts.Length == 1)
                {
                    ((FrameworkElement)target).Children.Add((FrameworkElement)Create(child, root, scope));
                    continue;
                }
                // A property element: its items go into a list or dictionary, or become the value.
                PropertyInfo property = target.GetType().GetProperty(parts[1]);
                object current = property.GetValue(target, null);
                foreach (var item in child.Elements())
                {
                    object value = Create(item, root, scope);
                    if (current is IDictionary)
                        ((IDictionary)current).Add(item.Attribute(XName.Get("Key", Xaml)).Value, value);
                    else if (current is IList)
                        ((IList)current).Add(value);
                    else
                        property.SetValue(target, value, null);
                }
            }
        }

        private static Type FindType(XName name)
        {
            string[] namespaces = name.NamespaceName == Presentation
                                      ? new[] { "System.Windows.Controls", "System.Windows" }
                                      : new[] { name.NamespaceName.Substring("clr-namespace:".Length).Split(';')[0] };
            return (from ns in namespaces
                    from assembly in new[] { typeof(XamlReader).Assembly, Application.Current.GetType().Assembly }
                    let type = assembly.GetType(ns + "." + name.LocalName)
                    where type != null
                    select type).First();
        }

        private static object Value(string text, Type type, FrameworkElement scope)
        {
            if (text.StartsWith("{StaticResource "))
                return Resource(text.Substring(16, text.Length - 17).Trim(), scope);
            if (text.StartsWith("{Binding"))
            {
                var binding = new Binding();
                foreach (var part in text.Substring(8, text.Length - 9).Split(',').Select(p => p.Trim()))
                {
                    int equals = part.IndexOf('=');
                    // Only a bare path, Source= and Converter= are read; other named parts such as
                    // Path= or Mode= are skipped, though Silverlight's binding syntax accepts
                    // them.
                    if (equals < 0)
                        binding.Path = part;
                    else if (part.StartsWith("Source="))
                        binding.Source = Value(part.Substring(equals + 1), typeof(object), scope);
                    else if (part.StartsWith("Converter="))
                        binding.Converter = (IValueConverter)Value(part.Substring(equals + 1), typeof(object), scope);
                }
                return binding;
            }
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(Uri))
                return new Uri(text, UriKind.RelativeOrAbsolute);
            // Other attribute text goes through Convert.ChangeType, so only enums, Uri and
            // convertible types such as numbers and strings work, whereas Silverlight's parser
            // also applies type converters, such as for brushes.
            return Convert.ChangeType(text, type, Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A keyed resource of the element or its parents, else of the application.
        /// </summary>
        private static object Resource(string key, FrameworkElement scope)
        {
            for (var element = scope; element != null; element = element.Parent)
                if (element.Resources.ContainsKey(key))
                    return element.Resources[key];
            return Application.Current.Resources[key];
        }
    }
}
