using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GALVENO.ArchiveTools.PlugInReport.Converters;

/// <summary>
/// Value converter for XAML bindings: any non-null value shows the target and null collapses it.
/// The mapping does not depend on targetType, parameter or culture.
/// </summary>
public class InvertedNullToVisibilityConverter : IValueConverter
{
    #region Methods

    /// <summary>
    /// Converts the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="targetType">Type of the target.</param>
    /// <param name="parameter">The parameter.</param>
    /// <param name="culture">The culture.</param>
    /// <returns>The converted visibility.</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
        // Only null is tested, so an empty string, zero or false still count as present and give
        // Visible. Collapsed also removes the element from layout, not just from view.
        return value != null ? Visibility.Visible : Visibility.Collapsed;

    }

    /// <summary>
    /// Converts the back.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="targetType">Type of the target.</param>
    /// <param name="parameter">The parameter.</param>
    /// <param name="culture">The culture.</param>
    /// <returns>The back converted visibility.</returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
        // One-way only. A TwoWay binding that writes back through this converter throws
        // NotSupportedException.
        throw new NotSupportedException();
    }

    #endregion
}
