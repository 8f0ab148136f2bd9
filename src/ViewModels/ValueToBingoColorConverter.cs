/*
 * One-way binding converter that maps a drawn number to one of eight brushes by the letter group
 * it falls in under App.CurrentSettings; ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace BingoOnTheGo.ViewModels
{
    public class ValueToBingoColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is parsed from its string form, so any bound value whose text is an
            // integer works.
            int val = Int32.Parse(value.ToString());
            SolidColorBrush[] colors = new[]
                                           {
                                               new SolidColorBrush(Color.FromArgb(255, 0, 255, 255)),
                                               new SolidColorBrush(Color.FromArgb(255, 80, 120, 255)),
                                               new SolidColorBrush(Color.FromArgb(255, 255, 140, 0)),
                                               new SolidColorBrush(Color.FromArgb(255, 227, 27, 235)),
                                               new SolidColorBrush(Color.FromArgb(255, 124, 250, 0)),
                                               new SolidColorBrush(Color.FromArgb(255, 255, 0, 0)),
                                               new SolidColorBrush(Color.FromArgb(255, 20, 240, 205)),
                                               new SolidColorBrush(Color.FromArgb(255, 20, 130, 180))
                                           };
            // The group index is (val - 1) / RangeSize: with range 15, values 1 to 15 give 0 and
            // 16 to 30 give 1. With eight brushes the index can reach at most 7, so the phrase
            // must have no more than eight letters.
            return colors[(val - 1)/App.CurrentSettings.RangeSize];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
