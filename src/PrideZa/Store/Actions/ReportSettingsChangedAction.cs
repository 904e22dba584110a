/*
 * An empty base for the report settings actions, carrying no data.
 */
using Redux;

namespace PrideZa.Store.Actions
{
    public class ReportSettingsChangedAction : IAction
    {

    }
}
