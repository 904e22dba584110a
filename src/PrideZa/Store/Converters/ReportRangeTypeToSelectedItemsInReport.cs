/*
 * Maps between the store's report range enum and the shared-settings ReportRangeType in both
 * directions, matching ALL and SELECTED.
 */
using PrideZa.Store.ReportSettings;
using SERReportRangeType = PrideZa.ConnectionBasicTypes.SharedSettings.Models.ReportRangeType;

namespace PrideZa.Store.Converters;

public class ReportRangeTypeToSelectedItemsInReport
{
	public static SERReportRangeType ConvertToTypeOfReport(SelectedItemsInReportEnum typeOfReport)
	{
		// Unmatched values become the target enum's default, its zero value.
		return typeOfReport switch
		{
			SelectedItemsInReportEnum.ALL => SERReportRangeType.ALL,
			SelectedItemsInReportEnum.SELECTED => SERReportRangeType.SELECTED,
			_ => default,
		};
	}

	public static SelectedItemsInReportEnum ConvertToTypeOfReport(SERReportRangeType reportType)
	{
		// Unmatched values fall back to ALL instead of the default.
		return reportType switch
		{
			SERReportRangeType.ALL => SelectedItemsInReportEnum.ALL,
			SERReportRangeType.SELECTED => SelectedItemsInReportEnum.SELECTED,
			_ => SelectedItemsInReportEnum.ALL,
		};
	}
}
