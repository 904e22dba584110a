namespace PrideZa.Connections.Report.Helpers;

/// <summary>
/// Class that contains names of images that can be used by ICheckbotImage objects
/// </summary>
public static class ImageNameHelper
{
	/// <summary>
	/// Stream with JPEG/PNG image of cross sections.
	/// Supports other checks than Connection.
	/// </summary>
	public const string CrossSection = nameof(CrossSection);


	/// <summary>
	/// Stream with BmpIcon strips.
	/// </summary>
	public const string BillOfMaterialPreview = "bom-plate-shape";

	/// <summary>
	/// Stream with BmpIcon strips.
	/// </summary>
	public const string BillOfMaterialBig = "bom-plate-shape-big";

	/// <summary>
	/// Stream with JPEG or PNG image of design isometric view
	/// </summary>
	public const string DesignIsometric = nameof(DesignIsometric);

	/// <summary>
	/// Stream with Gif image of the initial (not deformed) (INDEED GIF, because other report BaseHtmlHelper images have different images based on user image settings.)
	/// </summary>
	public const string Strain = nameof(Strain);

	/// <summary>
	/// Stream with Gif image of the design
	/// </summary> 
	public const string CheckStrain2D = nameof(CheckStrain2D);

	/// <summary>
	/// Stream with Gif image of the check
	/// </summary>
	public const string Stress = nameof(Stress);

	/// <summary>
	/// Stream with Gif image of the check
	/// </summary>
	public const string CheckStress2D = nameof(CheckStress2D);

	/// <summary>
	/// Stream with an image
	/// </summary>
	public const string Overall = nameof(Overall);

	/// <summary>
	/// Stream with an image
	/// </summary>
	public const string TemperatureDistribution = nameof(TemperatureDistribution);

	/// <summary>
	/// User more (picture) in connection report.
	/// Connection check only (yet?)
	/// </summary>
	public const string UserNote = "user-note";

	/// <summary>
	/// Chart for rotation stiffness
	/// </summary>
	public const string CheckRotationalStiffness = "check-stiffness-rot";

	/// <summary>
	/// Chart for axial stiffness
	/// </summary>
	public const string CheckAxialStiffness = "check-stiffness-axial";

	/// <summary>
	/// Total capacity graph image
	/// </summary>
	public const string CheckTotalCapacity = "check-total-capacity";

	/// <summary>
	/// Shape of the buckled membrane
	/// </summary>
	public const string Buckling = nameof(Buckling);

	/// <summary>
	/// Shape of the buckled membrane
	/// </summary>
	public const string CheckBuckling2D = nameof(CheckBuckling2D);

	/// <summary>
	/// Stream with an image
	/// </summary>
	public const string DesignMaterials = "Design_Materials";
}
