/*
 * 2019 variant: the inherited defaults apply first, then the add-in file and assembly names are
 * replaced.
 */
namespace SyneLin.PluginReg
{
	internal class RegRevitPlugIn2019 : RegRevitPlugIn
	{
		internal RegRevitPlugIn2019()
		{
			revitAddin = "IdeaConnectionPlugin.addin";
			revitPluginName = "PrideZa.RevitPlugin2019.dll";
		}
	}
}
