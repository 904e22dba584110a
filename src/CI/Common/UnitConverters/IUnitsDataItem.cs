using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// The units a quantity can be shown in and the one selected.
	/// </summary>
	public interface IUnitsDataItem
	{
		UnitsEnum Quantity { get; }

		UnitItem SelectedUnit { get; set; }
	}
}
