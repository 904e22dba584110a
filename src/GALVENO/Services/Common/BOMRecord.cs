namespace GALVENO.Services.Common
{
	/// <summary>
	/// One row of a bill of materials (a member group, a 2D member, a steel member or a total).
	/// The bill-of-materials view model that fills the rows is not in this code base, so no value
	/// of a row is read here.
	/// </summary>
	public class BOMRecord
	{
	}
}
