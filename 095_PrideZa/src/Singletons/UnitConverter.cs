using PrideZa.BimApi;
using PrideZa.TeklaStructuresPlugin.Importers;

namespace Singletons
{
    internal static class UnitConverter
    {
        public static IdeaVector3D ToVector3D(IImportContext importContext, double x, double y, double z)
        {
            // Only the English system takes the imperial factor; every other value takes the
            // metric branch.
            if (importContext.GetUnitsSystem() == UnitsSystem.English)
            {
                x = UnitFactors.MeasureImImportStatic(x);
                y = UnitFactors.MeasureImImportStatic(y);
                z = UnitFactors.MeasureImImportStatic(z);
            }
            else //metric
            {
                x = UnitFactors.MeasureImImportMetric(x);
                y = UnitFactors.MeasureImImportMetric(y);
                z = UnitFactors.MeasureImImportMetric(z);
            }

            // All three axes use the same factor, so the vector stays in one unit.
            return new IdeaVector3D(x, y, z);
        }
    }
}
