/*
 * Maps between the store's report type enum and the shared-settings ReportType in both directions,
 * matching BRIEF, ONEPAGE and DETAILED.
 */
using PrideZa.Store.ReportSettings;
using SERReportType = PrideZa.ConnectionBasicTypes.SharedSettings.Models.ReportType;

namespace PrideZa.Store.Converters;

public class ReportTypeToTypeOfReport
{
	public static SERReportType ConvertToTypeOfReport(TypeOfReportEnum typeOfReport)
	{
		// Any other value, including an out-of-range cast, becomes NO_DEFINITION.
		return typeOfReport switch
		{
			TypeOfReportEnum.BRIEF => SERReportType.BRIEF,
			TypeOfReportEnum.ONEPAGE => SERReportType.ONEPAGE,
			TypeOfReportEnum.DETAILED => SERReportType.DETAILED,
			_ => SERReportType.NO_DEFINITION,
		};
	}

	public static TypeOfReportEnum ConvertToTypeOfReport(SERReportType reportType)
	{
		// NO_DEFINITION and any other unmatched value become BRIEF, so the round trip is not
		// lossless.
		return reportType switch
		{
			SERReportType.BRIEF => TypeOfReportEnum.BRIEF,
			SERReportType.ONEPAGE => TypeOfReportEnum.ONEPAGE,
			SERReportType.DETAILED => TypeOfReportEnum.DETAILED,
			_ => TypeOfReportEnum.BRIEF,
		};
	}
}
