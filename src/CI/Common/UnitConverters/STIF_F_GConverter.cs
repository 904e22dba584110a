using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>An axial stiffness (force per length).</summary>
	public class STIF_F_GConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.AxialStiffness;
	}
}
