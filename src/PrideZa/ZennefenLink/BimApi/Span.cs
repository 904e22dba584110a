/*
 * A span whose start and end cross-sections are stored as numbers. Each is resolved through the
 * inherited Get every time it is read.
 */
using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;

namespace PrideZa.ZennefenLink.BimApi
{
	internal class Span : IdeaSpan
	{
		public override IIdeaCrossSection StartCrossSection => Get<IIdeaCrossSection>(StartCrossSectionNo);
		public override IIdeaCrossSection EndCrossSection => Get<IIdeaCrossSection>(EndCrossSectionNo);

		public int StartCrossSectionNo { get; init; }
		public int EndCrossSectionNo { get; init; }

		public Span(int no) : base(no)
		{
		}
	}
}
