using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>The SLS stiffnesses of the section to EN 1992-1-1, for one combination: uncracked (I), cracked (II) and effective.</summary>
	public class ResSLSStiffnessOneCombiEC2 : ResOneCombiBase
	{
		public CI.Analysis.ISectStiffnesses LinearStiff { get; set; }

		public CI.Analysis.ISectStiffnesses Stiff { get; set; }

		public CI.Analysis.ISectStiffnesses Stiff_I { get; set; }

		public CI.Analysis.ISectStiffnesses Stiff_II { get; set; }

		public CI.Geometry2D.ISectModelCalcChar Chars_I { get; set; }

		public CI.Geometry2D.ISectModelCalcChar Chars_II { get; set; }

		/// <summary>Forces at first cracking.</summary>
		public CI.Common.InternalForce Fr { get; set; }
	}
}
