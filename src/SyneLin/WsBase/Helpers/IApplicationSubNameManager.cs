/*
 * Contract with one method that takes an app name and returns a string.
 */
namespace SyneLin.WsBase.Helpers;

public interface IApplicationSubNameManager
{
    string SetAppSubName(string appName);
}
