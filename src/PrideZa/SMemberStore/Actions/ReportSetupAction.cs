using CI.Common.Store.Actions;
using CI.StructuralElements;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// Action to set up the report
    /// </summary>
    public abstract class ReportSetupAction : Redux.IAction
    {
    }
}
