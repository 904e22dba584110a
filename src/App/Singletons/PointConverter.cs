/*
 * Converts three coordinates to metres, using the inch conversion when the context's unit system
 * is English and the general metre conversion otherwise, then builds the vector through
 * Holder0512.CreateVector.
 */
using PrideZa.TeklaStructuresPlugin.Importers;
using PrideZa.BimApi;

namespace App.Singletons
{
    internal static class PointConverter
    {
		public static IdeaVector3D ConvertPoint(IImportContext context, double x, double y, double z)
		{
			bool flag = Sentinel052.GetUnitsSystem(context) == UnitsSystem.English;
			if (flag)
			{
				x = UnitExtensions.InchesToMetres(x);
				y = UnitExtensions.InchesToMetres(y);
				z = UnitExtensions.InchesToMetres(z);
			}
			else
			{
				x = UnitExtensions.ToMetres(x);
				y = UnitExtensions.ToMetres(y);
				z = UnitExtensions.ToMetres(z);
			}
			return Holder0512.CreateVector(x, y, z);
		}
	}
}
