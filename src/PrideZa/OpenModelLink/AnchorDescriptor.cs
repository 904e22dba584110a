using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Material;

namespace PrideZa.OpenModelLink
{
	/// <summary>An anchor grid of the connection with the concrete of its block.</summary>
	internal class AnchorDescriptor
	{
		public AnchorGrid Anchor { get; set; }

		public MatConcrete Material { get; set; }
	}
}
