/*
 * Builds a bolt grid for the connection model from the Advance Steel screw bolt pattern found
 * under the given id, returning null when that id yields no such pattern. The pattern's local axes
 * are copied into a vector-based coordinate system, and its dimensions, converted from internal
 * units, fill one bolt assembly. Plates and beams that share the pattern become the grid's back
 * plates, and each control point becomes a node. Every plate, member and node is fetched by id
 * through Get, and points are matched to ids by Model.GetPointId.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using PrideZa.BimApi;
using System.Collections.Generic;

#nullable enable

namespace Singletons
{
	/// <summary>
	/// Importer to get BoltGrid from Advace Steel model on the based of identifier
	/// </summary>
	internal class BoltGridImporter : BimObjectProvider<IIdeaBoltGrid>
	{
		/// <summary>
		/// BoltGrid importer
		/// </summary>
		/// <param name="model"></param>
		public BoltGridImporter ( ModelClient model ) : base (model)
		{
		}
		
		/// <summary>
		/// Create bolt grid on based of it identifier
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public override IIdeaBoltGrid? Create ( string id )
		{
			// Get bolt grid from AS
			ScrewBoltPattern? screwBoltPattern = Model.Get ( id ) as ScrewBoltPattern;
			
			// Both a missing object and an object of another type give null here, because the `as`
			// cast yields null either way.
			if ( screwBoltPattern == null )
			{
				return null;
			}
			
			// Get bolt grid coordinate system
			Point3d origin;
			Vector3d xAxis, yAxis, zAxis;
			screwBoltPattern.GetCS ().GetCoordSystem ( out origin, out xAxis, out yAxis, out zAxis );
			
			// Only the three axis vectors are set below; the origin is not stored here but as a
			// point id on the grid.
			CoordSystemByVector coord = Common.Get3dCoordinateSystem ();
			
			Vector3D vectorX = new Vector3D ();
			vectorX.X = xAxis.x;
			vectorX.Y = xAxis.y;
			vectorX.Z = xAxis.z;
			
			coord.VecX = vectorX;
			
			Vector3D vectorY = new Vector3D ();
			vectorY.X = yAxis.x;
			vectorY.Y = yAxis.y;
			vectorY.Z = yAxis.z;
			
			coord.VecY = vectorY;
			
			Vector3D vectorZ = new Vector3D ();
			vectorZ.X = zAxis.x;
			vectorZ.Y = zAxis.y;
			vectorZ.Z = zAxis.z;
			
			coord.VecZ = vectorZ;
			
			// Bolt assembly
			BoltAssemblyItem boltAssembly = new BoltAssemblyItem ( screwBoltPattern.Handle );
			
			boltAssembly . Diameter = Common.ConvertFromInternalUnits ( screwBoltPattern.ScrewDiameter );
			
			boltAssembly . HeadDiameter = Common.ConvertFromInternalUnits ( screwBoltPattern.HeadDiameter );
			
			boltAssembly . DiagonalHeadDiameter = Common.ConvertFromInternalUnits ( screwBoltPattern.DiagonalHeadDiameter );
			
			boltAssembly . NutDiameter = Common.ConvertFromInternalUnits ( screwBoltPattern.HeadDiameter );
			
			boltAssembly . HeadHeight = Common.ConvertFromInternalUnits ( screwBoltPattern.HeadHeight );
			
			// The tolerance is added before unit conversion, so a screw diameter of 20 and a
			// tolerance of 2 give 22 internal units, which are then converted.
			boltAssembly . BoreHole = Common.ConvertFromInternalUnits ( screwBoltPattern.ScrewDiameter + screwBoltPattern.HoleTolerance );
			
			// The material is looked up by the grade text and the screw diameter still in internal
			// units.
			boltAssembly . Material = BoltMaterialFactory.Instance.GetMaterial ( screwBoltPattern.Grade.ToString (), screwBoltPattern.ScrewDiameter, true );
			
			boltAssembly . NutThickness = Common.ConvertFromInternalUnits ( screwBoltPattern.NutHeight );
			
			boltAssembly . Standard = screwBoltPattern.Standard;
			
			boltAssembly . Description = screwBoltPattern.BoltAssembly;
			
			List<IIdeaObjectConnectable> list = new List<IIdeaObjectConnectable> ();
			
			// Get plates and members
			foreach ( FilerObject objectInCommon in Model.GetObjectsInCommon ( screwBoltPattern ) )
			{
				// The resolved name is the id under which the plate or member is fetched below.
				string elementId = BimIdentifierCollector.ResolveElementName ( objectInCommon, null );
				
				// Shared objects that are neither plates nor beams are not added.
				if ( objectInCommon.IsKindOf ( FilerObject.eObjectType.kPlate ) )
				{
					list . Add ( Get<IIdeaPlate>( elementId ) );
				}
				else if ( objectInCommon.IsKindOf ( FilerObject.eObjectType.kBeam ) )
				{
					list . Add ( Get<IIdeaMember1D>( elementId ) );
				}
			}
			
			// The nodes keep the order of the control points, one node for each point.
			screwBoltPattern.GetControlPoints ( out Point3d[] values );
			// Get nodes
			List<IIdeaNode> list2 = new List<IIdeaNode> ();
			
			foreach ( Point3d point in values )
			{
				string pointId = Model.GetPointId ( point );

				IIdeaNode item = Get<IIdeaNode>( pointId );
				
				list2.Add ( item );
			}
			
			// Finally create IIdeaBoltGrid and fill the feilds
			BoltGridItem boltGrid = new BoltGridItem ( id );
			
			// The origin goes through the same point-to-id lookup as the bolt nodes.
			boltGrid.OriginNo = Model . GetPointId ( origin );
			boltGrid.CoordinateSystem = coord;
			boltGrid.BoltNodes = list2;
			boltGrid.BackPlates = list;
			boltGrid.Recalculate = false;
			boltGrid.BoltPlaneType = BoltShearType.Bearing;
			boltGrid.Bolts = boltAssembly;
			
			return boltGrid;
		}
	}
}
