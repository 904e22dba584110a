/*
 * 2020 variant: the inherited defaults apply first, then the add-in file and assembly names are
 * replaced.
 */
namespace SyneLin.PluginReg
{
	internal class RegRevitPlugIn2020 : RegRevitPlugIn
	{
		internal RegRevitPlugIn2020()
		{
			revitAddin = "IdeaConnectionPlugin.addin";
			revitPluginName = "PrideZa.RevitPlugin2020.dll";
		}
	}
}
