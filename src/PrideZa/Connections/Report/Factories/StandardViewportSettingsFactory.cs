/*
 * Creates standard viewport settings tied to one report setup and culture. Create uses the
 * caller's name, CreateDesign builds the name from the view type, and CreateCheck always uses the
 * Blocks3D view. All three go through Build.
 */
using ConModeler.ConnectionPlugIn;
using CI.GraphicModel;
using PrideZa.Connections.PresentationLogic.Dto;
using System.Globalization;

namespace PrideZa.Connections.Report.Factories;
/// <summary>
/// <see cref="StandardViewportSettings"/>
/// </summary>
internal sealed class StandardViewportSettingsFactory : IStandardViewportSettingsFactory
{
	private ReportSetupData reportSetup;

	private CultureInfo cultureInfo;

	public StandardViewportSettingsFactory(ReportSetupData data, CultureInfo cultureInfo)
	{
		reportSetup = data;
		this.cultureInfo = cultureInfo;
	}

	public StandardViewportSettings Create(ViewType viewType, string name, bool? blackAndWhite = null)
	{
		return Build(name, viewType, DisplayTypeMode.Normal, blackAndWhite);
	}

	public StandardViewportSettings CreateDesign(ViewType viewType, bool? blackAndWhite = null)
	{
		// The view type's enum name is appended after the Design_ prefix.
		return Build($"Design_{viewType}", viewType, DisplayTypeMode.Normal, blackAndWhite);
	}

	public StandardViewportSettings CreateCheck(string checkName, DisplayTypeMode displayTypeMode, bool? blackAndWhite = null)
	{
		return Build("Check_" + checkName, ViewType.Blocks3D, displayTypeMode, blackAndWhite);
	}

	/// <summary>
	/// When blackAndWhite is null, the report setup's GPictureWB flag decides, so callers pass a
	/// value only to override it.
	/// </summary>
	private StandardViewportSettings Build(string baseName, ViewType viewType, DisplayTypeMode displayTypeMode, bool? blackAndWhite)
	{
		return new StandardViewportSettings(viewType)
		{
			CultureInfo = cultureInfo,
			Name = baseName,
			BlackAndWhite = (blackAndWhite ?? reportSetup.GPictureWB),
			DisplayTypeMode = displayTypeMode
		};
	}
}
