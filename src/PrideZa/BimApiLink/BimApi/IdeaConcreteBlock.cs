/*
 * Holds a concrete block's material and three dimensions as settable properties; either
 * constructor hands its identifier, typed or string, to the base object.
 */
namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>Concrete block under an anchor grid, with its size (metres).</summary>
	public class IdeaConcreteBlock : IdeaObject<IIdeaConcreteBlock>, IIdeaConcreteBlock
	{
		public IdeaConcreteBlock(Identifier<IIdeaConcreteBlock> identifier)
			: base(identifier)
		{
		}

		public IdeaConcreteBlock(string id)
			: base(id)
		{
		}

		/// <summary>
		/// Virtual, unlike the dimensions, so a subclass can override how the material is obtained.
		/// </summary>
		public virtual IIdeaMaterial Material { get; set; }

		public double WidthX { get; set; }

		public double WidthY { get; set; }

		public double Height { get; set; }
	}
}
