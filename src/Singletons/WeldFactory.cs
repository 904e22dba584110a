/*
 * Builds a weld object for the BIM link from an Advance Steel weld point found by id. Create looks
 * up the model object, takes the weld's name and position from its local origin, gathers the
 * welded plates and beams as connected parts through the provider's lookups, and maps the
 * upper-seam weld type to an OpenModel weld type.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.BasicTypes;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.OpenModel.Connection;
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;
using System.Collections.Generic;

namespace Singletons
{
	internal class WeldFactory : BimObjectProvider<IIdeaWeld>
	{
		public WeldFactory(ModelClient modelClient) : base(modelClient)
		{
		}

		public override IIdeaWeld Create(string id)
		{
			FilerObject obj = ModelClient.GetObject(id);
			// An id with no model object gives null, and so does an object that is not a weld
			// point.
			if (obj == null)
				return null;
			if (obj is WeldPoint weldPoint)
			{
				WeldData c = new WeldData(id);
				Point3d insertPoint = new Point3d();
				Vector3d xAxe = new Vector3d();
				Vector3d yAxe = new Vector3d();
				Vector3d zAxe = new Vector3d();
				weldPoint.GetLocalAxes(out insertPoint, out xAxe, out yAxe, out zAxe);
				// Name and description get the same text, derived from the insertion point rather
				// than from the weld itself.
				c.Name = c.Description = ModelClient.GetItemDescription(insertPoint);
				c.LcsPosition = insertPoint.ToCiPoint3D();
				IEnumerable<ObjectId> cPartsIds;
				// Only entities welded at the on-site assembly location are collected.
				weldPoint.GetWeldedEntities(out cPartsIds, AtomicElement.eAssemblyLocation.kOnSite);
				foreach (ObjectId i in cPartsIds)
				{
					FilerObject cItem = ModelClient.GetObject(i);
					// The resolved element name is the key under which the part is looked up among
					// the plates and members the link already provides.
					string cItemNo = BimIdentifierCollector.ResolveElementName(cItem, null);
					if (cItem.IsKindOf(FilerObject.eObjectType.kPlate))
					{
						// Plates are optional, so a null from GetMaybe skips the plate, while
						// beams go through Get and objects of any other kind are ignored.
						if (GetMaybe<IIdeaPlate>(cItemNo) is not null)
							(c.Parts as List<IIdeaObjectConnectable>).Add(GetMaybe<IIdeaPlate>(cItemNo));
					}
					else if (cItem.IsKindOf(FilerObject.eObjectType.kBeam))
					{
						(c.Parts as List<IIdeaObjectConnectable>).Add(Get<IIdeaMember1D>(cItemNo));
					}
				}
				// Only the upper seam decides the weld type; the lower seam is not consulted.
				WeldPattern.eWeldType cType = weldPoint.GetWeldType(WeldPattern.eSeamPosition.kUpperSeam);
				// Fillet types map to Fillet, flange and corner types to Square, butt types to
				// DoubleFillet, and any other type falls back to Fillet.
				switch (cType)
				{
					case WeldPattern.eWeldType.kWeldTypeFilletWeld:
						c.WeldType = SyneLin.OpenModel.Connection.WeldType.Fillet;
						break;
					case WeldPattern.eWeldType.kWeldTypeButtSquare:
					case WeldPattern.eWeldType.kWeldTypeButtVee:
					case WeldPattern.eWeldType.kWeldTypeButtBevel:
					case WeldPattern.eWeldType.kWeldTypeButtU:
					case WeldPattern.eWeldType.kWeldTypeButtJ:
					case WeldPattern.eWeldType.kWeldTypeButtFlare:
						c.WeldType = SyneLin.OpenModel.Connection.WeldType.DoubleFillet;
						break;
					case WeldPattern.eWeldType.kWeldTypeFlangeSquare:
					case WeldPattern.eWeldType.kWeldTypeFlangeVee:
					case WeldPattern.eWeldType.kWeldTypeFlangeBevel:
					case WeldPattern.eWeldType.kWeldTypeFlangeU:
					case WeldPattern.eWeldType.kWeldTypeFlangeJ:
					case WeldPattern.eWeldType.kWeldTypeFlangeFlare:
					case WeldPattern.eWeldType.kWeldTypeCornerSquare:
					case WeldPattern.eWeldType.kWeldTypeCornerVee:
					case WeldPattern.eWeldType.kWeldTypeCornerBevel:
						c.WeldType = SyneLin.OpenModel.Connection.WeldType.Square;
						break;
					default:
						c.WeldType = SyneLin.OpenModel.Connection.WeldType.Fillet;
						break;
				}
				return c;
			}
			return null;
		}
	}
}
