/*
 * One-way binding converter that maps a drawn number to the letter of
 * App.CurrentSettings.GamePhraze heading its group.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BingoOnTheGo.ViewModels
{
    public class ValueToBingoColumnConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int val = Int32.Parse(value.ToString());
            // E.g. phrase BINGO, range 15, value 31: (31 - 1) / 15 = 2, which returns 'N' as a
            // char.
            return App.CurrentSettings.GamePhraze[(val - 1) / App.CurrentSettings.RangeSize];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
