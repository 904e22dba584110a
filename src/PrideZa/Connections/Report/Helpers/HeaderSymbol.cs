namespace PrideZa.Connections.Report.Helpers;

/// <summary>
/// Header symbol definition.
/// </summary>
public class HeaderSymbol
{
    /// <summary>
    /// Constructs new instance of <see cref="HeaderSymbol"/> with only symbol value.
    /// </summary>
    /// <param name="symbol"> Value of symbol.</param>
    public HeaderSymbol(string symbol)
    {
        // Subscript and superscript are both null, so the column header shows the bare symbol.
        this.Symbol = symbol;
        this.Subscript = null;
        this.Superscript = null;
    }

    /// <summary>
    /// Constructs new instance of <see cref="HeaderSymbol"/> with symbol value and subscript value.
    /// </summary>
    /// <param name="symbol"> Value of symbol.</param>
    /// <param name="subscript"> Value of subscript.</param>
    public HeaderSymbol(string symbol, string subscript)
    {
        this.Symbol = symbol;
        this.Subscript = subscript;
        // Superscript is null, so the header shows only symbol and subscript.
        this.Superscript = null;
    }

    /// <summary>
    /// Constructs new instance of <see cref="HeaderSymbol"/> with symbol value, subscript value and superscript value.
    /// </summary>
    /// <param name="symbol"> Value of symbol.</param>
    /// <param name="subscript"> Value of subscript.</param>
    /// <param name="superscript"> Value of superscript.</param>
    public HeaderSymbol(string symbol, string subscript, string superscript)
    {
        this.Symbol = symbol;
        this.Subscript = subscript;
        this.Superscript = superscript;
    }

    /// <summary>
    /// The symbol value.
    /// </summary>
    public string Symbol { get; }

    /// <summary>
    /// The subscript value.
    /// </summary>
    public string Subscript { get; }

    /// <summary>
    /// The superscript value.
    /// </summary>
    public string Superscript { get; }
}
