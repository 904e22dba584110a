/*
 * 2024 variant: the inherited defaults apply first, then the add-in file and assembly names are
 * replaced.
 */
namespace SyneLin.PluginReg
{
	internal class RegRevitPlugIn2024 : RegRevitPlugIn
	{
		internal RegRevitPlugIn2024()
		{
			revitAddin = "IdeaConnectionPlugin.addin";
			revitPluginName = "PrideZa.RevitPlugin2024.dll";
		}
	}
}
