/*
 * A one-dimensional member keyed by its number and named "M" plus that number, so member 5 is
 * "M5". Its cross-section is resolved from CrossSectionNo on each read.
 */
using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;
using PrideZa.Public;

namespace PrideZa.ZennefenLink.BimApi
{
	internal class Member1D : IdeaMember1D
	{
		public override string Name => $"M{No}";
		
		public override IIdeaCrossSection CrossSection => Get<IIdeaCrossSection>(CrossSectionNo);
		
		public int CrossSectionNo { get; init; }
		
		public int No { get; }
		
		public double Length { get; init; }

		public Member1D(int no) : base(no)
		{
			No = no;
		}
	}
}
