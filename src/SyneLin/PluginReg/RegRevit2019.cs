/*
 * Sets the 2019 plugin assembly name; other fields keep their inherited values.
 */
namespace SyneLin.PluginReg
{
	internal class RegRevit2019 : RegRevit
	{
		internal RegRevit2019()
		{
			revitPluginName = "PrideZa.Revit2019.dll";
		}
	}
}
