namespace PrideZa.Common.Models;


/// <summary>
/// Immutable record with value equality, so two reports with the same message, flag and counts
/// compare equal; create a new instance with "with" to change values.
/// </summary>
public record ProgressChangeItem
{
    /// <summary>
    /// Gets the progress message.
    /// </summary>
    public string? Message { get; init; }

    /// <summary>
    /// Gets a value indicating whether the progress is indeterminate.
    /// </summary>
    public bool IsIndeterminate { get; init; } = false;

    /// <summary>
    /// Gets the current item in the progress.
    /// </summary>
    public int CurrentItem { get; init; } = 0;

    /// <summary>
    /// Gets the total number of items in the progress.
    /// </summary>
    public int TotalItems { get; init; } = 0;
}
