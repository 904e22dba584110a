namespace PrideZa.TeklaShared.Descriptors
{
	using System.Collections.Generic;
	using App.Singletons;
	using global::Tekla.Structures;
	using global::Tekla.Structures.Model;

	/// <summary>
	/// The Tekla objects that make up one connection, gathered before it is written to the open
	/// model: its welds and bolt groups by identifier, its bent plates, and the parts that cut the members.
	/// </summary>
	public class ConnectionDescriptor
	{
		public Dictionary<Identifier, BaseWeld> Welds { get; } = new Dictionary<Identifier, BaseWeld>();

		public Dictionary<Identifier, BoltGroup> Bolts { get; } = new Dictionary<Identifier, BoltGroup>();

		public List<BentPlate> Plates { get; } = new List<BentPlate>();

		internal List<CuttingPartInfo> Elements { get; } = new List<CuttingPartInfo>();

		internal List<CuttingPartInfo> SetPrimaryObj { get; } = new List<CuttingPartInfo>();
	}
}
