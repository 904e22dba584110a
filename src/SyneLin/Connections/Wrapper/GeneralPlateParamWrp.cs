using System.Collections.Generic;
using System.Windows.Media.Media3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Wrapper
{
	/// <summary>
	/// Exposes a stored general plate (<see cref="GeneralPlateData"/>) to scripts as an
	/// <see cref="IGeneralPlateParam"/>; plain settings pass straight through to the data. A
	/// negative volume made from the plate overrides the four thicknesses I, J, K and L on the
	/// wrapper before the plate's parameters are computed.
	/// </summary>
	public class GeneralPlateParamWrp : ConnectionParamWrapper<GeneralPlateData>, IGeneralPlateParam
	{
		private IWeldDataParam cweld;
		private IConnectedBeam clocMember;
		private IConnectionPart clocPlate;

		public GeneralPlateParamWrp(IConnectionScriptEngine engine, GeneralPlateData data)
			: base(engine, data)
		{
			// Like GeneralWeldParamWrp, the weld wrapper is made once, from the weld the data has now.
			if (data.Weld != null)
				cweld = new WeldDataWrp(engine, data.Weld);
		}

		/// <summary>Thickness I of the negative volume made from the plate.</summary>
		public double ThickI { get; set; }

		/// <summary>Thickness J of the negative volume made from the plate.</summary>
		public double ThickJ { get; set; }

		/// <summary>Thickness K of the negative volume made from the plate.</summary>
		public double ThickK { get; set; }

		/// <summary>Thickness L of the negative volume made from the plate.</summary>
		public double ThickL { get; set; }

		public double Thickness { get { return Data.Thickness; } set { Data.Thickness = value; } }
		public string PlateMaterialName { get { return Data.PlateMaterialName; } set { Data.PlateMaterialName = value; } }
		public IList<PlateEditorData> ShapeData { get { return Data.ShapeData; } set { Data.ShapeData = value; } }
		public int OperationId { get { return Data.OperationId; } set { Data.OperationId = value; } }
		public bool Imported { get { return Data.Imported; } set { Data.Imported = value; } }
		public string Name { get { return Data.Name; } set { Data.Name = value; } }
		public bool IsActive { get { return Data.IsActive; } set { Data.IsActive = value; } }
		public PlateShapeCode Shape { get { return Data.Shape; } set { Data.Shape = value; } }
		public double ShapeParam1 { get { return Data.ShapeParam1; } set { Data.ShapeParam1 = value; } }
		public double ShapeParam2 { get { return Data.ShapeParam2; } set { Data.ShapeParam2 = value; } }
		public double ShapeParam3 { get { return Data.ShapeParam3; } set { Data.ShapeParam3 = value; } }
		public double ShapeParam4 { get { return Data.ShapeParam4; } set { Data.ShapeParam4 = value; } }
		public GeometricItems.Region CustomGeometry { get { return Data.CustomGeometry; } set { Data.CustomGeometry = value; } }
		public IEnumerable<double> CoordSystem { get { return Data.CoordSystem; } set { Data.CoordSystem = value; } }
		public PlateRelatedTo LocRelatedTo { get { return Data.LocRelatedTo; } set { Data.LocRelatedTo = value; } }
		public Point3D LocJointPoint { get { return Data.LocJointPoint; } set { Data.LocJointPoint = value; } }
		public Point3D LocJointRotation { get { return Data.LocJointRotation; } set { Data.LocJointRotation = value; } }

		/// <summary>The member the plate is located on, evaluated from <see cref="GeneralPlateData.LocMemberPath"/> on first read.</summary>
		public IConnectedBeam LocMember
		{
			get { return clocMember ?? (clocMember = this.EvaluateValue<IConnectedBeam>(Data.LocMemberPath)); }
		}

		/// <summary>The part the plate is located on, evaluated from <see cref="GeneralPlateData.LocPlatePath"/> on first read.</summary>
		public IConnectionPart LocPlate
		{
			get { return clocPlate ?? (clocPlate = this.EvaluateValue<IConnectionPart>(Data.LocPlatePath)); }
		}

		public ConnectionPartType LocType { get { return Data.LocType; } set { Data.LocType = value; } }
		public PositionCode LocLocation { get { return Data.LocLocation; } set { Data.LocLocation = value; } }
		public double LocXposition { get { return Data.LocXposition; } set { Data.LocXposition = value; } }
		public double LocYposition { get { return Data.LocYposition; } set { Data.LocYposition = value; } }
		public double LocPitch { get { return Data.LocPitch; } set { Data.LocPitch = value; } }
		public double LocRotation { get { return Data.LocRotation; } set { Data.LocRotation = value; } }
		public bool LocIsWelded { get { return Data.LocIsWelded; } set { Data.LocIsWelded = value; } }
		public int PlateEdgeInx { get { return Data.PlateEdgeInx; } set { Data.PlateEdgeInx = value; } }
		public IWeldDataParam Weld => cweld;
		public string OriginalModelId { get { return Data.OriginalModelId; } set { Data.OriginalModelId = value; } }
		public PlateType PlateType { get { return Data.PlateType; } set { Data.PlateType = value; } }
	}
}
