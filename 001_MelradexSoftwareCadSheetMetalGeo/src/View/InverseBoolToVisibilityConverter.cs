namespace Melradex.Software.Cad.SheetMetal.GeoViewer.View
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Class to convert a Bool to and from Visibility
    /// Inverse, which means false is interpreted as Visible,
    /// and true is interpreted as Collapsed.
    /// </summary>
    public class InverseBoolToVisibilityConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Own Implementation of the Convert Method from the IValueConverter
        /// </summary>
        /// <param name="value">Value to Convert</param>
        /// <param name="targetType">Target Type to Convert to</param>
        /// <param name="parameter">Parameter (unused)</param>
        /// <param name="culture">CultureInfo(unused)</param>
        /// <returns>Converted Value according to Inverse Rule.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The direction is chosen by the runtime type of value, not by targetType, so one
            // method maps bool to Visibility and Visibility back to bool. A null value throws.
            if (value.GetType() == typeof(bool))
            {
                if ((bool)value == false)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            else
            {
                // Any value that is not a bool is cast to Visibility, and other types throw
                // InvalidCastException. Hidden counts like Collapsed and gives true.
                if ((Visibility)value == Visibility.Visible)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Own Implementation of the ConvertBack Method from the IValueConverter
        /// </summary>
        /// <param name="value">Value to Convert</param>
        /// <param name="targetType">Target Type to Convert to</param>
        /// <param name="parameter">Parameter (unused)</param>
        /// <param name="culture">CultureInfo(unused)</param>
        /// <returns>Converted Value according to Inverse Rule for reverted Conversion.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack uses the same type test and mapping as Convert, so both methods give the
            // same result for the same input.
            if (value.GetType() == typeof(bool))
            {
                if ((bool)value == false)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            else
            {
                if ((Visibility)value == Visibility.Visible)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        #endregion Methods
    }
}
