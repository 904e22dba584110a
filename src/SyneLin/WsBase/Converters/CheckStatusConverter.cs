using CI.Common.UnitConverters;

namespace SyneLin.WsBase.Converters
{
	/// <summary>
	/// Check status of a result for the report tables: true as OK, false as Not OK (the boolean
	/// OK / Not OK converter under the name the report uses).
	/// </summary>
	public class CheckStatusConverter : BooleanToOkNotOKStringConverter
	{
	}
}
