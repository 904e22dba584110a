namespace PrideZa.BimApiLink.Plugin
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;
	using SyneLin.OpenModel.Geometry3D;

	/// <summary>
	/// One connection picked in a CAD host: its origin, the members that meet there and the other
	/// objects (plates, bolts, welds, cuts) that belong to it.
	/// </summary>
	public class CadUserSelection
	{
		public Point3D Origin { get; set; }

		public List<Identifier<IIdeaConnectedMember>> Members { get; set; }

		public IEnumerable<IIdentifier> Objects { get; set; }
	}
}
