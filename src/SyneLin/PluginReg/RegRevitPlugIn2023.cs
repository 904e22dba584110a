/*
 * 2023 variant: the inherited defaults apply first, then the add-in file and assembly names are
 * replaced.
 */
namespace SyneLin.PluginReg
{
	internal class RegRevitPlugIn2023 : RegRevitPlugIn
	{
		internal RegRevitPlugIn2023()
		{
			revitAddin = "IdeaConnectionPlugin.addin";
			revitPluginName = "PrideZa.RevitPlugin2023.dll";
		}
	}
}
