/*
 * Cross-section built from components; it starts with an empty component set that callers fill
 * after construction.
 */
using PrideZa.BimApi;
using System.Collections.Generic;

namespace Singletons
{
	internal class PolygonSection : PrideZa.BimApiLink.BimApi.IdeaCrossSectionByComponents
	{
		public PolygonSection(string name) : base(name)
		{
			Components = new HashSet<IIdeaCrossSectionComponent>();
		}
	}
}
