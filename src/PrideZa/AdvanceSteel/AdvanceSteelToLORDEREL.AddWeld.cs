/*
 * Converts one Advance Steel weld point into a weld record of the open model and attaches it to
 * the most recently added connection. The weld takes its position from its coordinate system
 * origin and its thickness from its throat thickness, both scaled by 0.001. It lists the connected
 * plates by ID and maps the Advance Steel weld type to one of three open model types. The weld is
 * also added to connectionDescriptor's weld list.
 */
using System;
using System.Collections.Generic;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Connection;
using Autodesk.AdvanceSteel.Connection.EventHandlers;
using Autodesk.AdvanceSteel.Connection.Special;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.DocumentManagement;
using Autodesk.AdvanceSteel.DotNetRoots.Units;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Runtime;
using Autodesk.AdvanceSteel.Visualization;
using PrideZa.AdvanceSteelPlugin;

namespace PrideZa.AdvanceSteel
{
	/// <summary>
	/// Class AdvanceSteelToLORDEREL.
	/// </summary>
	public partial class AdvanceSteelToLORDEREL
	{
		/// <summary>
		/// Adds the weld.
		/// </summary>
		/// <param name="openModel">The open model.</param>
		/// <param name="weld">The weld.</param>
		public void AddWeld(SyneLin.OpenModel.OpenModel openModel, WeldPoint weld)
		{
			SyneLin.OpenModel.Connection.WeldData weldData = new SyneLin.OpenModel.Connection.WeldData();
			// The ID comes from the shared counter NextFootingId, which is post-incremented, so
			// successive calls get distinct IDs: if the counter is 5, this weld gets 5 and the
			// counter becomes 6.
			weldData.Id = NextFootingId++;
			weldData.Name = System.Guid.NewGuid().ToString();
			SyneLin.OpenModel.Connection.WeldData weldData2 = weldData;
			Point3d start = default(Point3d);
			Vector3d normal0 = default(Vector3d);
			Vector3d normal1 = default(Vector3d);
			Vector3d normal2 = default(Vector3d);
			// Only the origin of the weld's coordinate system is used as the weld position.
			weld.CS.GetCoordSystem(ref start, ref normal0, ref normal1, ref normal2);
			// Each coordinate is scaled by 0.001, so an X of 2500 becomes 2.5.
			weldData2.Start = new SyneLin.OpenModel.Geometry3D.Point3D
			{
				X = start.X * 0.001,
				Y = start.Y * 0.001,
				Z = start.Z * 0.001
			};
			SyneLin.OpenModel.Connection.WeldData weldData3 = weldData;
			weldData3.End = new SyneLin.OpenModel.Geometry3D.Point3D
			{
				X = start.X * 0.001,
				Y = start.Y * 0.001,
				Z = start.Z * 0.001
			};
			// Uses the same 0.001 scale as the coordinates, so a throat of 5 becomes 0.005.
			weldData.Thickness = 0.001 * weld.ThroatThickness;
			IEnumerable<ObjectId> connectedIds = default(IEnumerable<ObjectId>);
			// Collects the connected elements from every assembly location.
			weld.GetAtomicElements(out connectedIds, AtomicElement.eAssemblyLocation.ALL);
			foreach (ObjectId objectId in connectedIds)
			{
				FilerObject filerObject = DatabaseManager.Open(objectId);
				// Only plates and bent plates become connected parts; every other element is
				// skipped.
				if (!filerObject.IsKindOf(FilerObject.eObjectType.kBentPlateObject) && !filerObject.IsKindOf(FilerObject.eObjectType.kPlateObject))
				{
					continue;
				}
				long key = filerObject.GetUniqueId();
				string text = key.ToString();
				// For objects that are a Plate, the handle is appended to the ID text, so ID 42
				// with handle "1A" gives "421A". Other objects keep the ID alone.
				if (filerObject is Plate plate)
				{
					key = plate.GetUniqueId();
					text = (key.ToString() + plate.Handle);
				}
				weldData.ConnectedPartIds.Add(text);
			}
			// The type is read at the part-start seam position only. Plain and double butt welds
			// map to Square, double corner welds to DoubleFillet, and any other type to Fillet.
			switch (weld.GetWeldType(WeldPattern.eSeamPosition.kPartStart))
			{
			case WeldPattern.eWeldType.kButtWeld:
				weldData.WeldType = SyneLin.OpenModel.Connection.WeldType.Square;
				break;
			case WeldPattern.eWeldType.kCornerWeldDoubleV:
			case WeldPattern.eWeldType.kCornerWeldDoubleVUSeam:
			case WeldPattern.eWeldType.kCornerWeldDoubleBevel:
			case WeldPattern.eWeldType.kCornerWeldDoubleBevelUSeam:
			case WeldPattern.eWeldType.kCornerWeldDoubleVPartialPenetration:
			case WeldPattern.eWeldType.kCornerWeldDoubleVUSeamPartialPenetration:
				weldData.WeldType = SyneLin.OpenModel.Connection.WeldType.DoubleFillet;
				break;
			case WeldPattern.eWeldType.kButtWeldDoubleV:
			case WeldPattern.eWeldType.kButtWeldDoubleVUSeam:
			case WeldPattern.eWeldType.kButtWeldDoubleBevel:
			case WeldPattern.eWeldType.kButtWeldDoubleBevelUSeam:
			case WeldPattern.eWeldType.kButtWeldDoubleVPartialPenetration:
			case WeldPattern.eWeldType.kButtWeldDoubleVUSeamPartialPenetration:
			case WeldPattern.eWeldType.kButtWeldDoubleBevelPartialPenetration:
			case WeldPattern.eWeldType.kButtWeldDoubleBevelUSeamPartialPenetration:
			case WeldPattern.eWeldType.kButtWeldDoubleVThirdWPPartialPenetration:
				weldData.WeldType = SyneLin.OpenModel.Connection.WeldType.Square;
				break;
			default:
				weldData.WeldType = SyneLin.OpenModel.Connection.WeldType.Fillet;
				break;
			}
			// The connection list must not be empty, because index Count - 1 is used. A null Welds
			// list is created here before the weld is added.
			List<SyneLin.OpenModel.Connection.WeldData> list = openModel.Connections[openModel.Connections.Count - 1].Welds;
			if (list == null)
			{
				List<SyneLin.OpenModel.Connection.WeldData> value;
				openModel.Connections[openModel.Connections.Count - 1].Welds = value = new List<SyneLin.OpenModel.Connection.WeldData>();
				list = value;
			}
			list.Add(weldData);
			connectionDescriptor.Welds.Add(weld);
		}
	}
}
