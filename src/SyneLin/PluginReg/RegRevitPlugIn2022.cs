/*
 * 2022 variant: the inherited defaults apply first, then the add-in file and assembly names are
 * replaced.
 */
namespace SyneLin.PluginReg
{
	internal class RegRevitPlugIn2022 : RegRevitPlugIn
	{
		internal RegRevitPlugIn2022()
		{
			revitAddin = "IdeaConnectionPlugin.addin";
			revitPluginName = "PrideZa.RevitPlugin2022.dll";
		}
	}
}
