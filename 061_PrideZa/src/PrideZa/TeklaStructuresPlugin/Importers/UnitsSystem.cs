/*
 * Unit systems with explicit values: Metric is 2 and English is 1.
 */
namespace PrideZa.TeklaStructuresPlugin.Importers
{
    enum UnitsSystem
    {
        Metric = 2,
        English = 1,
    }
}
