/*
 * Holds the internal forces and moments for one loading at one position along a member. It can
 * linearly interpolate a result between two known sections.
 */
using PrideZa.ZennefenLink.Identifiers;

namespace PrideZa.ZennefenLink.BimApi
{
	internal class RFEMSectionResult
	{
		public LoadIdentifier Loading { get; set; }
		public double Section { get; set; }
		public double N { get; set; }
		public double Vy { get; set; }
		public double Vz { get; set; }
		public double Mt { get; set; }
		public double My { get; set; }
		public double Mz { get; set; }

		public static RFEMSectionResult Interpolate(RFEMSectionResult a, RFEMSectionResult b, double pos)
		{
			// This is the fraction of the way from a to b. For example, sections 0 and 2 with pos
			// 0.5 give p = 0.25. A pos outside the two sections extrapolates.
			var p = (pos - a.Section) / (b.Section - a.Section);
			return new RFEMSectionResult
			{
				Loading = a.Loading,
				Section = pos,
				N = a.N + p * (b.N - a.N),
				Vy = a.Vy + p * (b.Vy - a.Vy),
				Vz = a.Vz + p * (b.Vz - a.Vz),
				Mt = a.Mt + p * (b.Mt - a.Mt),
				My = a.My + p * (b.My - a.My),
				Mz = a.Mz + p * (b.Mz - a.Mz)
			};
		}
	}
}
