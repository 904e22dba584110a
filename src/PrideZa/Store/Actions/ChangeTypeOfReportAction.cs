namespace PrideZa.Store.Actions
{
    using global::PrideZa.Store.ReportSettings;
    using Redux;

    /// <summary>
    /// Describes: ChangeTypeOfReportAction
    /// </summary>
    public sealed class ChangeTypeOfReportAction : ReportSettingsChangedAction
    {
        /// <summary>
        /// Gets the Type of the <see cref="TypeOfReport"/> selected in the Report Settings Section.
        /// </summary>
        public TypeOfReportEnum TypeOfReport { get; set; }

        /// <summary>
        /// Records the report type chosen in the Report Settings section.
        /// </summary>
        public ChangeTypeOfReportAction(TypeOfReportEnum typeOfReport)
        {
            // Has a public setter, so the value can be changed after the action is created.
            this.TypeOfReport = typeOfReport;
        }
    }
}
