/*
 * Exposes a stored general weld definition to connection scripts. Scalar settings read and write
 * straight through to the wrapped data object. Member and plate references are stored as paths;
 * they are resolved through EvaluateValue on first read and then cached. The weld's own settings
 * are wrapped once, when this object is constructed.
 */
namespace SyneLin.Connections.Wrapper
{
	/// <summary>
	/// GeneralWeldParamWrp
	/// </summary>
	public class GeneralWeldParamWrp : ConnectionParamWrapper<SyneLin.Connections.Data.GeneralWeldData>, IGeneralWeldParam, SyneLin.Connections.Data.IConnectionPartData
	{
		public GeneralWeldParamWrp(IConnectionScriptEngine engine, SyneLin.Connections.Data.GeneralWeldData data) : base(engine, data)
		{
			// The weld wrapper is built only here. If data.Weld is null, Weld returns null for the
			// life of this object, and a weld assigned to Data later is not picked up.
			if (data.Weld != null)
				cweld = new WeldDataWrp(engine, data.Weld);
		}
		public int OperationId { get { return Data.OperationId; } set { Data.OperationId = value; } }
		public bool Imported { get { return Data.Imported; } set { Data.Imported = value; } }
		public string Name { get { return Data.Name; } set { Data.Name = value; } }
		public bool IsActive { get { return Data.IsActive; } set { Data.IsActive = value; } }
		public SyneLin.Connections.Data.GeneralWeldPlacement WeldPlacement { get { return Data.WeldPlacement; } set { Data.WeldPlacement = value; } }
		/// <summary>
		/// Cache for WeldedMemberEdge. The other three reference properties follow the same
		/// pattern. The ?? only stores a non-null result, so a path that evaluates to null is
		/// evaluated again on every read. Once a non-null result is stored, this class never clears
		/// it, so later changes to the path in Data are not reflected.
		/// </summary>
		SyneLin.Connections.Model.IConnectedBeam cweldedMemberEdge;
		public SyneLin.Connections.Model.IConnectedBeam WeldedMemberEdge
		{
			// Read-only: the reference can be changed only through Data.WeldedMemberEdgePath, and
			// only before the first successful read.
			get
			{ return cweldedMemberEdge ?? (cweldedMemberEdge = this.EvaluateValue<SyneLin.Connections.Model.IConnectedBeam>(Data.WeldedMemberEdgePath)); }
		}
		SyneLin.Connections.Model.IPlate cweldedPlateEdge;
		public SyneLin.Connections.Model.IPlate WeldedPlateEdge
		{
			get
			{ return cweldedPlateEdge ?? (cweldedPlateEdge = this.EvaluateValue<SyneLin.Connections.Model.IPlate>(Data.WeldedPlateEdgePath)); }
		}
		public int WeldedEdgeInx { get { return Data.WeldedEdgeInx; } set { Data.WeldedEdgeInx = value; } }
		public CI.Common.Integers WeldedEdgeIndexes { get { return Data.WeldedEdgeIndexes; } set { Data.WeldedEdgeIndexes = value; } }
		SyneLin.Connections.Model.IConnectedBeam cweldedMemberSurface;
		public SyneLin.Connections.Model.IConnectedBeam WeldedMemberSurface
		{
			get
			{ return cweldedMemberSurface ?? (cweldedMemberSurface = this.EvaluateValue<SyneLin.Connections.Model.IConnectedBeam>(Data.WeldedMemberSurfacePath)); }
		}
		SyneLin.Connections.Model.IPlate cweldedPlateSurface;
		public SyneLin.Connections.Model.IPlate WeldedPlateSurface
		{
			get
			{ return cweldedPlateSurface ?? (cweldedPlateSurface = this.EvaluateValue<SyneLin.Connections.Model.IPlate>(Data.WeldedPlateSurfacePath)); }
		}
		public int SurfaceEdgeInx { get { return Data.SurfaceEdgeInx; } set { Data.SurfaceEdgeInx = value; } }
		/// <summary>
		/// Set only by the constructor, so Weld has no setter.
		/// </summary>
		IWeldDataParam cweld;
		public IWeldDataParam Weld
		{
			get
			{ return cweld; }
		}
	}
}
