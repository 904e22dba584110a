/*
 * Exposes a stored work plane definition to connection scripts. Scalar settings and the plane pass
 * straight through to the wrapped data object. The Member and Plate references are resolved
 * through EvaluateValue from the values stored in Data on first read and then cached in fields.
 */
namespace SyneLin.Connections.Wrapper
{
	/// <summary>
	/// WorkPlaneParamWrp
	/// </summary>
	public class WorkPlaneParamWrp : ConnectionParamWrapper<SyneLin.Connections.Data.WorkPlaneData>, IWorkPlaneParam, SyneLin.Connections.Data.IConnectionPartData
	{
		/// <summary>
		/// All state lives in the data object and the base class; the reference caches start empty
		/// and fill on demand.
		/// </summary>
		public WorkPlaneParamWrp(IConnectionScriptEngine engine, SyneLin.Connections.Data.WorkPlaneData data) : base(engine, data)
		{
		}
		public int OperationId { get { return Data.OperationId; } set { Data.OperationId = value; } }
		public bool Imported { get { return Data.Imported; } set { Data.Imported = value; } }
		public string Name { get { return Data.Name; } set { Data.Name = value; } }
		public bool IsActive { get { return Data.IsActive; } set { Data.IsActive = value; } }
		public SyneLin.Connections.Data.WorkPlaneInputMethod Method { get { return Data.Method; } set { Data.Method = value; } }
		public double Param1 { get { return Data.Param1; } set { Data.Param1 = value; } }
		public double Param2 { get { return Data.Param2; } set { Data.Param2 = value; } }
		public double Param3 { get { return Data.Param3; } set { Data.Param3 = value; } }
		public CI.Geometry3D.Plane3D Plane { get { return Data.Plane; } set { Data.Plane = value; } }
		public bool IsFatigue { get { return Data.IsFatigue; } set { Data.IsFatigue = value; } }
		public SyneLin.Connections.Data.MemberRelatedTo CoordinateSystem { get { return Data.CoordinateSystem; } set { Data.CoordinateSystem = value; } }
		/// <summary>
		/// A null result from EvaluateValue is not cached and is evaluated again on the next read.
		/// A non-null result is kept even if Data.Member later changes, because this class never
		/// resets the field.
		/// </summary>
		SyneLin.Connections.Model.IConnectedBeam cmember;
		public SyneLin.Connections.Model.IConnectedBeam Member
		{
			get
			{ return cmember ?? (cmember = this.EvaluateValue<SyneLin.Connections.Model.IConnectedBeam>(Data.Member)); }
		}
		SyneLin.Connections.Model.IPlate cplate;
		/// <summary>
		/// Follows the same caching rule as Member, using Data.Plate as its source.
		/// </summary>
		public SyneLin.Connections.Model.IPlate Plate
		{
			get
			{ return cplate ?? (cplate = this.EvaluateValue<SyneLin.Connections.Model.IPlate>(Data.Plate)); }
		}
	}
}
