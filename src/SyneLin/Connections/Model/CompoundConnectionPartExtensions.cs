using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
	/// <summary>Shorthands the commands use to read the plates and the box of a member part.</summary>
	public static class CompoundConnectionPartExtensions
	{
		/// <summary>The plates of the part, by id.</summary>
		public static IDictionary<int, IPlate> GetPlates(this ICompoundConnectionPart part) => part.Plates;

		/// <summary>The box circumscribed to the member.</summary>
		public static ICircumscribedBox GetCircumscribedBox(this IConnectedBeam beam) => beam.BoundingBoxInLcs;
	}
}
