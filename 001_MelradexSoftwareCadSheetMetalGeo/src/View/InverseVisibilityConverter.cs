/*
 * Maps a Visibility to its opposite for WPF bindings: Visible becomes Collapsed, and any other
 * value becomes Visible, in both directions.
 */
namespace Melradex.Software.Cad.SheetMetal.GeoViewer.View
{
    using System;
    using System.Windows.Data;
    using System.Windows;

    public class InverseVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast throws on null or on a value that is not a Visibility, and Hidden yields
            // Visible.
            if ((Visibility)value == Visibility.Visible)
                return Visibility.Collapsed;
            else
                return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack uses the same mapping, so Collapsed on the target gives Visible at the
            // source.
            if ((Visibility)value == Visibility.Visible)
                return Visibility.Collapsed;
            else
                return Visibility.Visible;
        }
    }
}
