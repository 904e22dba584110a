namespace GALVENO.Concrete.SingleCheckProject.Builder.Column
{
	/// <summary>A span of a column between two supports: where it begins and ends along the member.</summary>
	internal class ColumnSpanRelation
	{
		public double PositionBegin { get; set; }

		public double PositionEnd { get; set; }
	}
}
