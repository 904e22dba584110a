using System;
using PrideZa.Connections.Report.Tools;
using PrideZa.ReportTools;
using System.Globalization;
using System.Resources;
using System.Text;
using PrideZa.Connections.Report.Properties;
using PrideZa.Connections.Report.Providers;

namespace PrideZa.Connections.Report.Helpers;

/// <summary>
/// Class that is used for construction the IColumnHeader
/// </summary>
public class ColValHead : IColumnHeader
{
    private readonly string symbol;
    private readonly string subscript;
    private readonly string superscript;
    private readonly string explanation;
    private readonly IResourceProvider resourceProvider;

    /// <summary>
    /// Constructs new instance of <see cref="ColValHead"/>.
    /// </summary>
    /// <param name="headerSymbol">Header symbol.</param>
    /// <param name="explanation">Explanation of value.</param>
    /// <param name="resourceProvider">Resource provider for translation.</param>
    /// <param name="tableType">Type of table where this column header belongs.</param>
    public ColValHead(HeaderSymbol headerSymbol, string explanation, IResourceProvider resourceProvider, TableType tableType = TableType.MainTable)
    {
        this.symbol = headerSymbol.Symbol;
        this.subscript = headerSymbol.Subscript;
        this.superscript = headerSymbol.Superscript;
        this.explanation = explanation;
        this.resourceProvider = resourceProvider;
        this.TableType = tableType;
    }

    /// <summary>
    /// Constructs new instance of <see cref="ColValHead"/>.
    /// </summary>
    /// <param name="headerSymbol">Header symbol.</param>
    /// <param name="explanation">Explanation of value.</param>
    /// <param name="codeReference">Normative code reference.</param>
    /// <param name="resourceProvider">Resource provider for translation.</param>
    /// <param name="tableType">Type of table where this column header belongs.</param>
    public ColValHead(HeaderSymbol headerSymbol, string explanation, string codeReference, IResourceProvider resourceProvider, TableType tableType = TableType.MainTable)
    {
        this.symbol = headerSymbol.Symbol;
        this.subscript = headerSymbol.Subscript;
        this.superscript = headerSymbol.Superscript;
        this.explanation = explanation;
        this.CodeReference = codeReference;
        this.TableType = tableType;
        this.resourceProvider = resourceProvider;
    }

    /// <summary>
    /// Constructs new instance of <see cref="ColValHead"/>.
    /// </summary>
    /// <param name="headerSymbol">Header symbol.</param>
    /// <param name="explanation">Explanation of value.</param>
    /// <param name="codeReferenceManager">Normative code reference resources as <see cref="ResourceManager"/>.</param>
    /// <param name="codeReferenceKey">Key for normative code reference in given resources.</param>
    /// <param name="codeReferenceTranslatedSpecifications">Normative code reference specification.</param>
    /// <param name="resourceProvider">Resource provider for translation.</param>
    /// <param name="tableType">Type of table where this column header belongs.</param>
    public ColValHead(HeaderSymbol headerSymbol, string explanation, ResourceManager codeReferenceManager, string codeReferenceKey, IResourceProvider resourceProvider, TableType tableType = TableType.MainTable)
        : this(headerSymbol, explanation, codeReferenceManager, codeReferenceKey, Array.Empty<string>(), resourceProvider, tableType) { }

    public ColValHead(HeaderSymbol headerSymbol, string explanation, ResourceManager codeReferenceManager, string codeReferenceKey, string[] codeReferenceTranslatedSpecifications, IResourceProvider resourceProvider, TableType tableType = TableType.MainTable)
    {
        this.symbol = headerSymbol.Symbol;
        this.subscript = headerSymbol.Subscript;
        this.superscript = headerSymbol.Superscript;
        this.explanation = explanation;
        this.TableType = tableType;
        this.CodeReferenceManager = codeReferenceManager;
        this.CodeReferenceKey = codeReferenceKey;
        this.CodeReferenceTranslatedSpecifications = codeReferenceTranslatedSpecifications;
        this.resourceProvider = resourceProvider;
    }

    /// <summary>
    /// Gets the type of table where this header belongs
    /// </summary>
    public TableType TableType { get; }

    /// <summary>
    /// Gets normative code reference.
    /// </summary>
    private string CodeReference { get; } = String.Empty;

    /// <summary>
    /// Gets the code reference resource manager.
    /// </summary>
    private ResourceManager CodeReferenceManager { get; }

    /// <summary>
    /// Gets key of normative code reference.
    /// </summary>
    private string CodeReferenceKey { get; } = String.Empty;

    /// <summary>
    /// Gets specification string array of normative code reference.
    /// </summary>
    private string[] CodeReferenceTranslatedSpecifications { get; } = Array.Empty<string>();

    /// <summary>
    /// Gets the string value of the header (name of a column)
    /// </summary>
    public string GetHeaderString(CultureInfo cultureInfo)
    {
        // Subscript is tested first, so a superscript given without a subscript is never written.
        // The superscript branch needs both values.
        var value = new StringBuilder();
        if (subscript == null)
        {
            value.Append($"{symbol}");
        }
        else if (superscript == null)
        {
            value.Append($"{ProtocolHelpers.WriteSubscriptValue(symbol, subscript)}");
        }
        else
        {
            // Shifts the superscript 3px left so that it sits over the subscript instead of after
            // it.
            string offset = "position: relative; left: -3px;";
            value.Append($"{ProtocolHelpers.WriteSuperscriptValue(ProtocolHelpers.WriteSubscriptValue(symbol, subscript), superscript, offset)}");
        }

        return value.ToString();
    }

    /// <summary>
    /// Gets the string value of the header explanation (description of a column)
    /// </summary>
    public string GetExplanationString()
    {
        // The explanation is a resource key, and a missing key throws through the resource
        // provider.
        string results = resourceProvider.GetString(explanation);

        // Capitalize first letter of the result
        results = ConnReportHelper.CapitalizeFirstLetter(results);

        return AddCodeReferenceToExplanation(results);
    }

    private string AddCodeReferenceToExplanation(string result)
    {
        // A literal code reference takes precedence. The translated reference is used only when no
        // literal one was given.
        if (!string.IsNullOrEmpty(CodeReference))
        {
            result = result + " - " + CodeReference;
        }
        else
        {
            if (CodeReferenceManager != null && !string.IsNullOrEmpty(CodeReferenceKey))
            {
                // Looks up the reference in the manager's current UI culture, not the provider's
                // culture. A missing key leaves the explanation without a reference.
                string translatedSpecification = CodeReferenceManager.GetString(CodeReferenceKey);
                if (translatedSpecification != null)
                {
                    // The specifications fill numbered placeholders {0}, {1} and so on. A
                    // placeholder with no matching array entry throws FormatException.
                    translatedSpecification = string.Format(translatedSpecification, CodeReferenceTranslatedSpecifications);
                    result = result + " - " + translatedSpecification;
                }
            }
        }

        return result;
    }
}
