/*
 * Binding converter that flips the sign of doubles both ways, so 12.5 shows as -12.5 and converts
 * back to 12.5; other value types pass through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace QUAREFEN.BeerPong.Helpers
{
  internal class NegatingConverter: IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is double d)
        return -d;
      return value;
    }

    /// <summary>
    /// Negates doubles back; any other value passes through unchanged.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is double d)
        return -d;
      return value;
    }
  }
}
