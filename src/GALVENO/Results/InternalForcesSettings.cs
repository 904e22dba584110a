namespace GALVENO.Results
{
	/// <summary>How the internal forces of members are read.</summary>
	public class InternalForcesSettings
	{
		/// <summary>The coordinate system the forces are read in.</summary>
		public InternalForceDirection InternalForceDirection { get; set; }

		/// <summary>Whether forces the user defined replace the computed ones where given.</summary>
		public bool UseUserDefinedForces { get; set; }
	}
}
