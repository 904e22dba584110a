namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// One load of a checked slab section: its load type, the combination it belongs to, the
	/// direction it is checked in, the time (s) at which it acts and its impulse.
	/// </summary>
	public class InputLoadSlab
	{
		public CI.Analysis.LoadType LoadType { get; set; }

		public CI.Analysis.CombinationType CombiType { get; set; }

		public CI.Analysis.TypeCheckDirection CheckDirection { get; set; }

		public double Time { get; set; }

		public object LoadImpulse { get; set; }

		/// <summary>A load of the type, combination and direction at the time; its impulse is set by the caller.</summary>
		public static InputLoadSlab CreateInputLoad(CI.Analysis.LoadType loadType, CI.Analysis.CombinationType combiType, CI.Analysis.TypeCheckDirection checkDirection, double time)
		{
			return new InputLoadSlab { LoadType = loadType, CombiType = combiType, CheckDirection = checkDirection, Time = time };
		}
	}
}
