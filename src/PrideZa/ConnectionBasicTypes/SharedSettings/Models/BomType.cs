namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// What the report's bill of materials shows for a project item: nothing, a table, or drawings and a table.
	/// </summary>
	public enum BomType
	{
		NoBom,
		Table,
		DrawingsAndTable,
	}
}
