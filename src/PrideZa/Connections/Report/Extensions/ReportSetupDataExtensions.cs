/*
 * Adds a check of whether the report setup asks for the separated explanation table rather than
 * another table type.
 */
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Extensions;

internal static class ReportSetupDataExtensions
{
    public static bool IsExplanationTableSeparated(this ReportSetupData reportSetupData)
    {
        return reportSetupData.ExplanationTableType == ReportSetupData.eExplanationTable.SeparatedExplanation;
    }
}
