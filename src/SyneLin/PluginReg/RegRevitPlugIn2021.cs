/*
 * 2021 variant: the inherited defaults apply first, then the add-in file and assembly names are
 * replaced.
 */
namespace SyneLin.PluginReg
{
	internal class RegRevitPlugIn2021 : RegRevitPlugIn
	{
		internal RegRevitPlugIn2021()
		{
			revitAddin = "IdeaConnectionPlugin.addin";
			revitPluginName = "PrideZa.RevitPlugin2021.dll";
		}
	}
}
