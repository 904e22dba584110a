/*
 * Value-type key of row and column, compared field by field when used as a dictionary key.
 */
namespace SyneLin.Connections.Commands.FastenerHelpers.Model
{
	public struct RowColPair
	{
		public int PointRow { get; set; }
		public int PointCol { get; set; }
	}
}
