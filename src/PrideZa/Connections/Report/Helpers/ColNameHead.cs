using PrideZa.Connections.Report.Tools;
using System.Globalization;
using PrideZa.Connections.Report.Providers;

namespace PrideZa.Connections.Report.Helpers;

/// <summary>
/// Class that is used for construction the IColumnHeader
/// </summary>
public class ColNameHead : IColumnHeader
{
    private readonly string title;
    private readonly IResourceProvider resourceProvider;

    /// <summary>
    /// Gets the type of table where this header belongs
    /// </summary>
    public TableType TableType { get; }

    /// <summary>
    /// Constructor of column header object
    /// </summary>
    /// <param name="title">Title of column.</param>
    /// <param name="resourceProvider">Resource provider for translation.</param>
    /// <param name="tableType">Type of table.</param>
    public ColNameHead(string title, IResourceProvider resourceProvider, TableType tableType = TableType.MainTable)
    {
        this.title = title;
        this.resourceProvider = resourceProvider;
        this.TableType = tableType;
    }

    /// <summary>
    /// Gets the string value of the header (name of a column)
    /// </summary>
    public string GetHeaderString(CultureInfo cultureInfo)
    {
        // The title is a resource key, not display text. The cultureInfo argument is ignored
        // because the provider's own culture decides the translation.
        return ConnReportHelper.CapitalizeFirstLetter(resourceProvider.GetString(title));
    }
}
