namespace PrideZa.Connections.Report.Tables
{
	/// <summary>
	/// The report sections' one source of check tables: every table kind of the report.
	/// </summary>
	public interface ITableManagerProvider : ITableManagerProviderAnchors, ITableManagerProviderAnchorsInCompression, ITableManagerProviderBasePlatesShear,
		ITableManagerProviderBolts, ITableManagerProviderBuckling, ITableManagerProviderConcreteBlocks, ITableManagerProviderFatigue, ITableManagerProviderPins,
		ITableManagerProviderPlates, ITableManagerProviderPlatesLocalDeformation, ITableManagerProviderPreloadedBolts, ITableManagerProviderSummary,
		ITableManagerProviderTimberBolts, ITableManagerProviderWelds
	{
	}
}
