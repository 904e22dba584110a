/*
 * A report settings action carrying which selected items the report includes, given at
 * construction.
 */
namespace PrideZa.Store.Actions
{
    using global::PrideZa.Store.ReportSettings;
    using Redux;

    /// <summary>
    /// Describes: IncludedSelectedConnectionsInReportAction
    /// </summary>
    public sealed class IncludeSelectedConnectionsInReportAction : ReportSettingsChangedAction
    {
        /// <summary>
        /// Set by the constructor but still writable afterwards.
        /// </summary>
        public SelectedItemsInReportEnum SelectedItemsInReportEnum { get; set; }

        public IncludeSelectedConnectionsInReportAction(SelectedItemsInReportEnum selectedItemsInReportEnum)
        {
            this.SelectedItemsInReportEnum = selectedItemsInReportEnum;
        }
    }
}
