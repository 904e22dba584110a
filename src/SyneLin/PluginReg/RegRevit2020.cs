/*
 * Sets the 2020 plugin assembly name; other fields keep their inherited values.
 */
namespace SyneLin.PluginReg
{
	internal class RegRevit2020 : RegRevit
	{
		internal RegRevit2020()
		{
			revitPluginName = "PrideZa.Revit2020.dll";
		}
	}
}
