namespace SyneLin.Connections.Model
{
	/// <summary>What a plate of a connection is: part of a member, a flange.</summary>
	public static class PlateExtensions
	{
		/// <summary>True for a plate of a member's cross-section (the plate's assembly is a member).</summary>
		public static bool IsPlateOfMember(this IPlate plate) => plate.Assembly is IConnectedBeam;

		/// <summary>True for a flange of a member (top, bottom, left or right flange).</summary>
		public static bool IsFlange(this IPlate plate)
		{
			switch (plate.PartType)
			{
				case ConnectionPartType.TopFlange:
				case ConnectionPartType.BottomFlange:
				case ConnectionPartType.FlangeLeft:
				case ConnectionPartType.FlangeRight:
				case ConnectionPartType.BeamFlange:
				case ConnectionPartType.ColumnFlange:
					return true;
				default:
					return false;
			}
		}
	}
}
