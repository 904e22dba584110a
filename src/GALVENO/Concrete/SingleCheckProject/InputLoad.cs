namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// One load of a checked section: its load type, the combination it belongs to, the time (s)
	/// at which it acts and its impulse (internal forces, stresses, deformations or losses).
	/// </summary>
	public class InputLoad
	{
		public CI.Analysis.LoadType LoadType { get; set; }

		public CI.Analysis.CombinationType CombiType { get; set; }

		public double Time { get; set; }

		public object LoadImpulse { get; set; }

		/// <summary>A load of the type and combination at the time, with zero internal forces.</summary>
		public static InputLoad CreateInputLoad(CI.Analysis.LoadType loadType, CI.Analysis.CombinationType combiType, double time)
		{
			return new InputLoad { LoadType = loadType, CombiType = combiType, Time = time, LoadImpulse = new CI.Common.InternalForce() };
		}
	}
}
