namespace PrideZa.DataModel.Common.Enums;

/// <summary>
/// The design code a connection is checked by.
/// </summary>
public enum DesignCode
{
    None,
}
