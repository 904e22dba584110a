using System;

namespace PrideZa.Connections.Report.Helpers;

/// <summary>
/// Object hold row data for code settings table
/// </summary>
public class CodeSettingsTableRow
{
    /// <summary>
    /// Constructs new instance of <see cref="CodeSettingsTableRow"/>.
    /// </summary>
    /// <param name="item">Item of table row.</param>
    /// <param name="value">Value of table row.</param>
    /// <param name="unit">Unit of table row.</param>
    /// <param name="reference">Reference of table row.</param>
    public CodeSettingsTableRow(string item, string value, string unit, string reference)
    {
        // Null value and unit become empty strings so that table cells never hold null. Item and
        // reference are stored as given and may be null.
        Item = item;
        Value = value ?? string.Empty;
        Unit = unit ?? string.Empty;
        Reference = reference;
    }

    /// <summary>
    /// Item property of table row.
    /// </summary>
    public string Item { get; }

    /// <summary>
    /// Value property of table row.
    /// </summary>
    public string Value { get; }

    /// <summary>
    /// Unit property of table row.
    /// </summary>
    public string Unit { get; }

    /// <summary>
    /// Reference property of table row.
    /// </summary>
    public string Reference { get; }
}
