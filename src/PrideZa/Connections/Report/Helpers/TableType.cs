/*
 * Distinguishes a report's main table from its design data table; IColumnHeader.TableType uses it
 * to tie a column to one of them.
 */
namespace PrideZa.Connections.Report.Helpers
{
	public enum TableType
	{
		MainTable,
		DesignData
	}
}
