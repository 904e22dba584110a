/*
 * Holds eight keyed maps that gather a model's entities (nodes, one- and two-dimensional elements,
 * bond elements, bushings, RBE3s, MPCs) and stress values per integer key, exposed through
 * read-write properties that share the stored dictionaries with every caller.
 */
using System.Collections.Generic;
using AnalysisModel;

namespace Singletons
{
	/// <summary>
	/// Each instance starts with all maps empty; nothing here fills them or keeps their keys
	/// aligned across maps.
	/// </summary>
	internal class TendonElementMaps
	{
		/// <summary>
		/// Unlike the list maps, each key holds an inner dictionary from an integer to a double.
		/// </summary>
		private IDictionary<int, Dictionary<int, double>> mapTendonsStress = new Dictionary<int, Dictionary<int, double>>();

		private IDictionary<int, IList<INode>> mapTendonsNodes = new Dictionary<int, IList<INode>>();

		private IDictionary<int, IList<IFemElement1D>> mapTendonsCrods = new Dictionary<int, IList<IFemElement1D>>();

		private IDictionary<int, IList<IConcreteReinforcementBondElement>> mapTendonsBonds = new Dictionary<int, IList<IConcreteReinforcementBondElement>>();

		private IDictionary<int, IList<IPBush>> mapTendonsPBush = new Dictionary<int, IList<IPBush>>();

		private IDictionary<int, IList<IRbe3>> mapTendonsRbe3 = new Dictionary<int, IList<IRbe3>>();

		private IDictionary<int, IList<IFemElement2D>> mapTendonsQuads = new Dictionary<int, IList<IFemElement2D>>();

		private IDictionary<int, IList<IMpc>> mapTendonsMpcs = new Dictionary<int, IList<IMpc>>();

		/// <summary>
		/// Getters return the stored dictionary itself, so additions through it change this
		/// instance; setters swap in the given map, and a null value would make later reads return
		/// null.
		/// </summary>
		public IDictionary<int, Dictionary<int, double>> MapTendonsStress
		{
			get
			{
				return mapTendonsStress;
			}
			set
			{
				mapTendonsStress = value;
			}
		}

		public IDictionary<int, IList<INode>> MapTendonsNodes
		{
			get
			{
				return mapTendonsNodes;
			}
			set
			{
				mapTendonsNodes = value;
			}
		}

		public IDictionary<int, IList<IFemElement1D>> MapTendonsCrods
		{
			get
			{
				return mapTendonsCrods;
			}
			set
			{
				mapTendonsCrods = value;
			}
		}

		public IDictionary<int, IList<IConcreteReinforcementBondElement>> MapTendonsBonds
		{
			get
			{
				return mapTendonsBonds;
			}
			set
			{
				mapTendonsBonds = value;
			}
		}

		public IDictionary<int, IList<IPBush>> MapTendonsPBush
		{
			get
			{
				return mapTendonsPBush;
			}
			set
			{
				mapTendonsPBush = value;
			}
		}

		public IDictionary<int, IList<IRbe3>> MapTendonsRbe3
		{
			get
			{
				return mapTendonsRbe3;
			}
			set
			{
				mapTendonsRbe3 = value;
			}
		}

		public IDictionary<int, IList<IFemElement2D>> MapTendonsQuads
		{
			get
			{
				return mapTendonsQuads;
			}
			set
			{
				mapTendonsQuads = value;
			}
		}

		/// <summary>
		/// Replacing this map leaves the other seven untouched.
		/// </summary>
		public IDictionary<int, IList<IMpc>> MapTendonsMpcs
		{
			get
			{
				return mapTendonsMpcs;
			}
			set
			{
				mapTendonsMpcs = value;
			}
		}
	}
}
