/*
 * Maps bool, int and any other bound value to Visibility, using ConverterParameter to choose the
 * comparison. A false result yields Hidden when UseHidden is set, and Collapsed otherwise.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QUAREFEN.Core.Client.Converter
{
    public class VisibilityConverter : IValueConverter
    {
        public bool UseHidden { get; set; }

        /// <summary>
        /// Only the string "false" in any case gives false; null and all other strings give true. A
        /// non-string parameter makes the cast throw.
        /// </summary>
        private bool ParameterToBool(object parameter)
        {
            return !bool.FalseString.Equals((string)parameter, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// A non-string or unparsable parameter falls back to 0.
        /// </summary>
        private int ParameterToInt(object parameter)
        {

            var parameterAsString = parameter as string;
            if (parameterAsString == null)
            {
                return 0;
            }

            int result;
            if (int.TryParse(parameterAsString, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return 0;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool result;
            if (value is bool)
            {
                // Visible when the value matches the parameter, so a parameter of "False" inverts
                // the usual mapping.
                result = ((bool)value) == ParameterToBool(parameter);
            }
            else if (value is int)
            {
                // Visible when the value differs from the parameter. For example, 0 with no
                // parameter is hidden, and 3 with "3" is hidden.
                result = ((int)value) != ParameterToInt(parameter);
            }
            else
            {
                // A null value lands here, because null is neither bool nor int; non-null is
                // visible unless the parameter is "False".
                result = (value != null) == ParameterToBool(parameter);
            }

            if (result)
            {
                return Visibility.Visible;
            }

            return UseHidden ? Visibility.Hidden : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
