// Stand-in for the phone: starts the app as the phone does, shows its page as text, and turns
// the user's taps, typing and picks into what the page's controls do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Emulator
{
    public class Phone
    {
        private readonly PhoneApplicationFrame frame;

        public Phone(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public static void Main(string[] args)
        {
            var phone = new Phone(new BingoOnTheGo.App().RootFrame);
            phone.Start(args.Contains("activated"));
            Console.WriteLine(phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!phone.Do(line.Trim())) return;
                Console.WriteLine(phone.Screen());
            }
            PhoneApplicationService.Current.Deactivate();
        }

        /// <summary>
        /// Raises Launching, or Activated on a resume, then shows the manifest's start page.
        /// </summary>
        public void Start(bool activated)
        {
            if (activated)
                PhoneApplicationService.Current.Activate();
            else
                PhoneApplicationService.Current.Launch();
            var assembly = Application.Current.GetType().Assembly;
            using (var stream = assembly.GetManifestResourceStream("Properties/WMAppManifest.xml"))
            {
                var task = XDocument.Load(stream).Descendants("DefaultTask").First();
                frame.Navigate(new Uri("/" + task.Attribute("NavigationPage").Value, UriKind.Relative));
            }
        }

        /// <summary>
        /// Runs one command: tap LABEL, type TEXT, pick ITEM or back. False once the app has closed.
        /// </summary>
        public bool Do(string command)
        {
            string[] words = command.Split(new[] { ' ' }, 2);
            string argument = words.Length > 1 ? words[1] : "";
            var page = frame.Content;
            switch (words[0])
            {
                case "tap":
                    var button = Elements(page).OfType<ButtonBase>().FirstOrDefault(b => Equals(b.Content, argument));
                    var barButton = page.ApplicationBar == null ? null : page.ApplicationBar.Buttons
                        .OfType<ApplicationBarIconButton>().FirstOrDefault(b => b.Text == argument);
                    if (button != null) button.Tap();
                    else if (barButton != null) barButton.Tap();
                    else Console.WriteLine("Nothing to tap: " + argument);
                    break;
                case "type":
                    Elements(page).OfType<TextBox>().Single().Type(argument);
                    break;
                case "pick":
                    var picker = Elements(page).OfType<ListPicker>().Single();
                    picker.SelectedItem = picker.ItemsSource.Cast<object>().First(i => i.ToString() == argument);
                    break;
                case "back":
                    if (!frame.CanGoBack)
                    {
                        PhoneApplicationService.Current.Close();
                        return false;
                    }
                    frame.GoBack();
                    break;
                default:
                    Console.WriteLine("Commands: tap LABEL, type TEXT, pick ITEM, back");
                    break;
            }
            return true;
        }

        /// <summary>
        /// The page as text: a line for each text, [button] (* when disabled), |text box|, list
        /// picker items with (selected), a line for each list item, then the application bar.
        /// </summary>
        public string Screen()
        {
            var page = frame.Content;
            var lines = new List<string> { "----" };
            lines.AddRange(Lines(page));
            if (page.ApplicationBar != null)
                lines.Add(string.Join(" ", page.ApplicationBar.Buttons.OfType<ApplicationBarIconButton>()
                                              .Select(b => Label(b.Text, b.IsEnabled))));
            return string.Join(Environment.NewLine, lines);
        }

        private static IEnumerable<FrameworkElement> Elements(FrameworkElement element)
        {
            return new[] { element }.Concat(element.Children.SelectMany(Elements));
        }

        private static IEnumerable<string> Lines(FrameworkElement element)
        {
            var lines = new List<string>();
            switch (element)
            {
                case Panorama panorama:
                    lines.Add(panorama.Title.ToString());
                    break;
                case PanoramaItem item:
                    lines.Add("== " + item.Header + " ==");
                    break;
                case TextBlock block:
                    lines.Add(block.Foreground == null ? block.Text : block.Text + " " + block.Foreground.Color);
                    break;
                case ButtonBase button:
                    lines.Add(Label(button.Content, button.IsEnabled));
                    break;
                case TextBox box:
                    lines.Add("|" + box.Text + "|");
                    break;
                case ListPicker picker:
                    lines.Add(string.Join(" ", picker.ItemsSource.Cast<object>()
                                                     .Select(i => Equals(i, picker.SelectedItem) ? "(" + i + ")" : i.ToString())));
                    break;
                case ListBox list:
                    lines.AddRange(list.ItemElements().Select(i => string.Join("  ", Lines(i))));
                    break;
            }
            return lines.Concat(element.Children.SelectMany(Lines));
        }

        private static string Label(object text, bool isEnabled)
        {
            return "[" + text + "]" + (isEnabled ? "" : "*");
        }
    }
}
