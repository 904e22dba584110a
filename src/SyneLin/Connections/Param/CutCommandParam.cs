/*
 * Holds the settings of one cut on a connection: the cutting plane, the part it acts on, an
 * offset, weld and extend flags and an orientation, all as plain settable properties.
 */
using CI.Geometry3D;

using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Param
{
	public class CutCommandParam : ConnectionParamBase, ICutCommandParam
	{
		public CutCommandParam()
		{
			// Construction hands the new instance to DualInstanceHolder094; Init later passes it
			// to that same holder again.
			Singletons.DualInstanceHolder094.Attach(this);
		}

		public int OperationId { get; set; }

		public bool Imported { get; set; }

		public string Name { get; set; }

		public bool IsActive { get; set; }

		public Plane3D CuttingPlane { get; set; }

		public IConnectionPart Object { get; set; }

		public double Offset { get; set; }

		public bool IsWeld { get; set; }

		public bool ExtendToPlane { get; set; }

		public CutOrientation Orientation { get; set; }

		/// <inheritdoc />
		protected override void Init()
		{
			// Passes this instance to three singletons in turn, the last two also getting true and
			// CutOrientation.Parallel.
			Singletons.DualInstanceHolder094.Invoke(this);
			Singletons.InstanceHolder059.Invoke(this, true);
			Singletons.Marker122.Invoke(this, CutOrientation.Parallel);
		}
	}
}
