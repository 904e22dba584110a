/*
 * An empty Redux action carrying no data, whose ToString always returns an empty string.
 */
using CI.Common.Store.Actions;
using CI.StructuralElements;

namespace PrideZa.SMemberStore.Actions
{
    public class ResultsAction : Redux.IAction
    {
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
