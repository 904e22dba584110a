/*
 * Contract for running and clearing a search, each taking an untyped parameter.
 */
namespace SyneLin.WsBase.Controls.Ws;

public interface ISearchBox
{
    void SearchQuery(object parameter);
    void ClearQuery(object parameter);
}
