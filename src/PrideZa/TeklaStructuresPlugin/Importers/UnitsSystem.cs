/*
 * Members are explicitly 1 and 2, so default(UnitsSystem) is 0 and matches neither.
 */
namespace PrideZa.TeklaStructuresPlugin.Importers
{
	internal enum UnitsSystem
	{
		English = 1,
		Metric = 2,
	}
}
