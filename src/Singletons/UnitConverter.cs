/*
 * Converts three coordinates into metres and returns them as an IdeaVector3D, using the import
 * context's base unit to choose inch or metric conversion.
 */
using PrideZa.BimApi;
using PrideZa.TeklaStructuresPlugin.Importers;

namespace Singletons
{
    internal static class UnitConverter
    {
        public static IdeaVector3D ToVector3D(IImportContext importContext, double x, double y, double z)
        {
            // Every base unit other than English takes the metric branch, and all three axes are
            // always converted the same way.
            if (importContext.BaseUnit == UnitsSystem.English)
            {
                x = App.Singletons.UnitExtensions.InchesToMetres(x);
                y = App.Singletons.UnitExtensions.InchesToMetres(y);
                z = App.Singletons.UnitExtensions.InchesToMetres(z);
            }
            else //metric
            {
                x = App.Singletons.UnitExtensions.ToMetres(x);
                y = App.Singletons.UnitExtensions.ToMetres(y);
                z = App.Singletons.UnitExtensions.ToMetres(z);
            }

            return new IdeaVector3D(x, y, z);
        }
    }
}
