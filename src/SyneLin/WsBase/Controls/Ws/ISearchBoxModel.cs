namespace SyneLin.WsBase.Controls.Ws;

/// <summary>
/// Holds the text bound from the search UI.
/// </summary>
public interface ISearchBoxModel
{
    /// <summary>
    /// Query from UI
    /// </summary>
    string Query { get; set; }
}
