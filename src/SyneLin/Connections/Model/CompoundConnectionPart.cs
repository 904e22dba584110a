/*
 * Groups a compound part's plates, internal welds and rebars, each keyed by int, with solid
 * blocks, an ordered list of solid modifications and flags for uncoiling and cuts at begin and
 * end. The constructor creates every collection empty except UncoiledSegments, which stays null
 * until set. A part factory bound to this part is built on first read of Factory. Plates are found
 * by key or by position among plates that are not uncoiled base plates.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using System.Collections.Generic;
using System;
using SyneLin.OpenModel.Connection;
using CI.StructuralElements;
using SyneLin.OpenModel.Loading;
using CI.GraphicModel.Tessellation;
using CI.GraphicModel.Presentation;
using CI.GraphicModel.Geometry;
using CI.Math;
using SyneLin.OpenModel.CrossSection;
using PrideZa.Api.Connection.Model;
using PrideZa.BimApi;
using PrideZa.Plugin;
using PrideZa.ConDesignProposer.Common;

namespace SyneLin.Connections.Model
{
	#region compound base
	public abstract class CompoundConnectionPart : ConnectionPartBase
	{
		internal CompoundConnectionPart(ConnectionFactory connectionFactory)
		: base()
		{
			IsGeometryInvalidated = false;

			this.connectionFactory = connectionFactory;
			internalWelds = new Dictionary<int, IWeld>();
			plates = new Dictionary<int, IPlate>();
			rebars = new Dictionary<int, IRebar>();
			solids = new List<ISolidBlock>();

			modifSequence = new List<SolidModification>();

			// The lambda captures this part, so each part gets its own PartFactory, created only
			// when Factory is first read.
			_factory = new System.Lazy<ICompoundPartFactory>(() => new ConnectionFactory.PartFactory(connectionFactory, this));
		}


		private IConnectionFactory connectionFactory;
		private System.Lazy<ICompoundPartFactory> _factory;
		public ICompoundPartFactory Factory { get { return _factory.Value; } }

		protected IDictionary<int, IPlate> plates;
		protected IDictionary<int, IWeld> internalWelds;
		protected IDictionary<int, IRebar> rebars;
		protected IList<ISolidBlock> solids;
		protected IList<SolidModification> modifSequence;
		private bool isUncoiled;
		private bool isAnyCutBegin;
		private bool isAnyCutEnd;
		private IList<IUncoiledSegment> uncoiledSegments;

		public IDictionary<int, IWeld> InternalWelds { get { return internalWelds; } set { internalWelds = value; } }
		public IDictionary<int, IPlate> Plates { get { return plates; } set { plates = value; } }
		public IDictionary<int, IRebar> Rebars { get { return rebars; } set { rebars = value; } }
		public IList<ISolidBlock> Solids { get { return solids; } set { solids = value; } }
		public IList<SolidModification> ModificationSequence { get { return modifSequence; } set { modifSequence = value; } }
		public bool IsUncoiled { get { return isUncoiled; } set { isUncoiled = value; } }
		public bool IsAnyCutBegin { get { return isAnyCutBegin; } set { isAnyCutBegin = value; } }
		public bool IsAnyCutEnd { get { return isAnyCutEnd; } set { isAnyCutEnd = value; } }
		public IList<IUncoiledSegment> UncoiledSegments { get { return uncoiledSegments; } set { uncoiledSegments = value; } }

		public IPlate GetPlate(int key)
		{
			// TryGetValue leaves value null when the key is missing, so an unknown key returns
			// null instead of throwing.
			IPlate value;
			Plates.TryGetValue(key, out value);
			return value;
		}

		/// <summary>
		/// gets a simple plate skipping one wich has been polygonized before
		/// </summary>
		/// <param name="pltInx"></param>
		/// <returns></returns>
		public IPlate GetIndexPlate(int pltInx)
		{
			// Positions count only non-uncoiled plates in dictionary enumeration order; for plates
			// [A, uncoiled B, C], index 0 gives A, index 1 gives C and index 2 gives null.
			int i = -1;
			foreach (var plt in plates.Values)
			{
				// A flag mask test, so a plate carrying UncoiledBasePlate together with other
				// flags is still skipped.
				if ((plt.PlateType & SyneLin.Connections.Data.PlateType.UncoiledBasePlate) != SyneLin.Connections.Data.PlateType.UncoiledBasePlate)
				{
					i++;
					if (pltInx == i)
						return plt;
				}
			}

			return null;
		}

		public void RemoveWeld(IWeld weld)
		{
			// Removes by weld.Id; the result is discarded, so an absent weld is silently ignored.
			var res = this.InternalWelds.Remove(weld.Id);
		}
	}
	#endregion
}
