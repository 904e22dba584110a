using System.Collections.Generic;
using CI.Common;

namespace PrideZa.ConnectionCheck
{
	/// <summary>
	/// Internal forces of one bolt, one entry a shear plane (or a load case); Qy and Qz are the
	/// shear components in the plane.
	/// </summary>
	public class BoltInternalForcesShearPlanes : List<InternalForce>
	{
	}
}
