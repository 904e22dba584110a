using System.Windows.Data;

namespace PrideZa.Connections.Report.Helpers;

/// <summary>
/// Column value definition.
/// </summary>
public class ColValue : IColumnValue
{
    /// <summary>
    /// Converter of data for this column.
    /// </summary>
    public IValueConverter ValueConverter { get; }

    /// <summary>
    /// Gets the binding property for this value
    /// </summary>
    public string PropertyName { get; }

    /// <summary>
    /// Constructor of column value object.
    /// </summary>
    /// <param name="propertyName">Name of used property in object of class <see cref="ConModeler.ConnectionPlugIn.CheckResDataWithDetails"/>.</param>
    /// <param name="vc">Converter for column value.</param>
    public ColValue(string propertyName, IValueConverter vc)
    {
        // The property name is only stored here. It is not checked against any type, so a
        // misspelled name is not caught here.
        PropertyName = propertyName;
        ValueConverter = vc;
    }
}
