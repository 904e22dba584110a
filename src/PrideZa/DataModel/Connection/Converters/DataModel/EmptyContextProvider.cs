/*
 * Returns a new EmptyContext each time ActualContext is read, so lib commands can be constructed
 * without an editor.
 */
using ConModeler.ConnectionPlugIn;

namespace PrideZa.DataModel.Connection.Converters.DataModel
{
    public class EmptyContextProvider : IConnectionEditorContextProvider
    {
        public IConnectionEditorContext ActualContext => new EmptyContext();
    }
}
