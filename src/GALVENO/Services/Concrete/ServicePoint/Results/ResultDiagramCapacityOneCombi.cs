using GALVENO.Services.Concrete.IntDiagram;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>The ULS capacity of the section to its interaction diagram for one combination.</summary>
	public class ResultDiagramCapacityOneCombi : ResOneCombiBase
	{
		/// <summary>Capacity forces on the diagram in the direction of the design forces.</summary>
		public CI.Common.InternalForce Fu { get; set; }

		public CI.Common.InternalForce Fu1 { get; set; }

		public CI.Common.InternalForce Fu2 { get; set; }

		/// <summary>How the capacity was found on the diagram.</summary>
		public IntDiagCheckMethodFlags CheckMethod { get; set; }
	}
}
