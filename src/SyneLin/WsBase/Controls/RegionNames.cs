/*
 * String constants naming shell regions and controls, so the code that registers a region and the
 * code that looks it up use the same text.
 */
namespace SyneLin.WsBase.Controls;

public static class RegionNames
{
    public const string NavigatorRegion = "NavigatorRegion";
    public const string MainRegion = "MainRegion";
    public const string DataRegion = "DataRegion";
    public const string DetailRegion = "DetailRegion";
    public const string MainToolBarRegion = "MainToolBarRegion";
    /// <summary>
    /// The value is spelled "StatusbarRegion", with a lowercase b, unlike the constant's name, so
    /// lookups must use the constant rather than retype the name.
    /// </summary>
    public const string StatusBarRegion = "StatusbarRegion";

    public const string MainRegionController = "MainRegionController"; 
    public const string NavigatorControl = "NavigatorControl"; 
    public const string ToolBarControl = "ToolBarControl";
    public const string PresentManagerControl = "PresentManagerControl";
    public const string SceneManagerControl = "SceneManagerControl";
}
