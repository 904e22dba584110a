/*
 * Wraps a 2D member so that its Name is the label with "A" in front; for example, label "12" gives
 * "A12".
 */
using PrideZa.BimApiLink;
using PrideZa.BimApiLink.BimApi;
using PrideZa.Plugin;

namespace PrideZa.CSiLink.BimApi;

internal class Member2D : IdeaMember2D
{
	public override string Name => "A" + Label;
	public string Label { get; }

	public Member2D(string label) : base(label)
	{
		Label = label;
	}
}
