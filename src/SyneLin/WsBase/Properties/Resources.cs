using System.Globalization;
using System.Resources;

namespace SyneLin.WsBase.Properties
{
	/// <summary>
	/// Strongly typed access to the Resources resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Resources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.WsBase.Properties.Resources", typeof(Resources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string Calc => ResourceManager.GetString(nameof(Calc), Culture);

		public static string Calc_tooltip => ResourceManager.GetString(nameof(Calc_tooltip), Culture);

		public static string Close => ResourceManager.GetString(nameof(Close), Culture);

		public static string Close_tooltip => ResourceManager.GetString(nameof(Close_tooltip), Culture);

		public static string Data_tab => ResourceManager.GetString(nameof(Data_tab), Culture);

		public static string DxfEntityArc => ResourceManager.GetString(nameof(DxfEntityArc), Culture);

		public static string DxfEntityCircle => ResourceManager.GetString(nameof(DxfEntityCircle), Culture);

		public static string DxfEntityLine => ResourceManager.GetString(nameof(DxfEntityLine), Culture);

		public static string DxfEntityLwPolyline => ResourceManager.GetString(nameof(DxfEntityLwPolyline), Culture);

		public static string DxfEntityPolyline => ResourceManager.GetString(nameof(DxfEntityPolyline), Culture);

		public static string DxfEntitySpline => ResourceManager.GetString(nameof(DxfEntitySpline), Culture);

		public static string DxfEntityText => ResourceManager.GetString(nameof(DxfEntityText), Culture);

		public static string ExportToIdea => ResourceManager.GetString(nameof(ExportToIdea), Culture);

		public static string ExportToIdea_tooltip => ResourceManager.GetString(nameof(ExportToIdea_tooltip), Culture);

		public static string GoReport => ResourceManager.GetString(nameof(GoReport), Culture);

		public static string GoReportTT => ResourceManager.GetString(nameof(GoReportTT), Culture);

		public static string New => ResourceManager.GetString(nameof(New), Culture);

		public static string New_tooltip => ResourceManager.GetString(nameof(New_tooltip), Culture);

		public static string Open => ResourceManager.GetString(nameof(Open), Culture);

		public static string Open_tooltip => ResourceManager.GetString(nameof(Open_tooltip), Culture);

		public static string ProjectData_CountryCodeAUS => ResourceManager.GetString(nameof(ProjectData_CountryCodeAUS), Culture);

		public static string ProjectData_CountryCodeAmerican => ResourceManager.GetString(nameof(ProjectData_CountryCodeAmerican), Culture);

		public static string ProjectData_CountryCodeCHN => ResourceManager.GetString(nameof(ProjectData_CountryCodeCHN), Culture);

		public static string ProjectData_CountryCodeCanadian => ResourceManager.GetString(nameof(ProjectData_CountryCodeCanadian), Culture);

		public static string ProjectData_CountryCodeECEN => ResourceManager.GetString(nameof(ProjectData_CountryCodeECEN), Culture);

		public static string ProjectData_CountryCodeHKG => ResourceManager.GetString(nameof(ProjectData_CountryCodeHKG), Culture);

		public static string ProjectData_CountryCodeIND => ResourceManager.GetString(nameof(ProjectData_CountryCodeIND), Culture);

		public static string ProjectData_CountryCodeRUS => ResourceManager.GetString(nameof(ProjectData_CountryCodeRUS), Culture);

		public static string Redo => ResourceManager.GetString(nameof(Redo), Culture);

		public static string RedoTT => ResourceManager.GetString(nameof(RedoTT), Culture);

		public static string Report => ResourceManager.GetString(nameof(Report), Culture);

		public static string ReportSetup => ResourceManager.GetString(nameof(ReportSetup), Culture);

		public static string ReportSetupTT => ResourceManager.GetString(nameof(ReportSetupTT), Culture);

		public static string Save => ResourceManager.GetString(nameof(Save), Culture);

		public static string Save_tooltip => ResourceManager.GetString(nameof(Save_tooltip), Culture);

		public static string Undo => ResourceManager.GetString(nameof(Undo), Culture);

		public static string UndoTT => ResourceManager.GetString(nameof(UndoTT), Culture);
	}
}
