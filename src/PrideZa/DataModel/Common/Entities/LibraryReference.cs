namespace PrideZa.DataModel.Common.Entities;

/// <summary>
/// Reference of a data-model item to an item of a library; a value, copied with the record that holds it.
/// </summary>
public record LibraryReference;
