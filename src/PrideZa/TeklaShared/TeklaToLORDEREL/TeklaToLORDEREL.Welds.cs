/*
 * Converts the welds in a connection descriptor into weld records and appends them to the last
 * connection of the open model. Each record gets a running id, the ids of the two joined parts,
 * start and end points from its solid's bounding box, a mapped weld type and a thickness from the
 * larger leg size, with lengths scaled from millimetres to metres.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using SyneLin.OpenModel.Connection;
using Tekla.Structures.Model;
using TeklaStructures = Tekla.Structures.Model;
using Tekla.Structures;
using Tekla.Structures.Catalogs;
using Material = Tekla.Structures.Model.Material;
using Point = SyneLin.OpenModel.Geometry3D.Point3D;
using Vector = SyneLin.OpenModel.Geometry3D.Vector3D;
using PrideZa.TeklaShared.Descriptors;
using SyneLin.OpenModel;
using PrideZa.Plugin;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	/// <summary>
	/// Exports data from Tekla Structures model to LORDEREL.
	/// </summary>
	public partial class TeklaToLORDEREL
	{

		/// <summary>
		/// The open model must already hold at least one connection, because welds go to the last
		/// one; an empty list gives index -1 and throws.
		/// </summary>
		public void AddWelds(OpenModel openModel, ConnectionDescriptor conDescriptor)
		{
			// The counter advances before a weld can be skipped, so skipped welds leave gaps in
			// the ids.
			int counter = 1;
			foreach (BaseWeld teklaWeld in conDescriptor.Welds.Select(x => x.Value))
			{
				WeldData weld = new WeldData
				{
					Id = counter++,
					ConnectedPartIds = new List<string>()
				};

				bool usep1 = false;
				bool usep2 = false;
				// Both advanced options are read again for every weld and decide below whether the
				// leg size is reduced.
				TeklaStructuresSettings.GetAdvancedOption("USEP1", ref usep1);
				bool usep2Errospalne = TeklaStructuresSettings.GetAdvancedOption("USEP2", ref usep2);

				// Start and end are the box's minimum and maximum corners, so they span its
				// diagonal rather than following the weld line.
				Solid boundingBox = teklaWeld.GetSolid();

				weld.Start = new Point
				{
					X =  boundingBox.MinimumPoint.X * 0.001,
					Y = boundingBox.MinimumPoint.Y * 0.001,
					Z = boundingBox.MinimumPoint.Z * 0.001
				};
				weld.End = new Point
				{
					X = boundingBox.MaximumPoint.X * 0.001,
					Y = boundingBox.MaximumPoint.Y * 0.001,
					Z = boundingBox.MaximumPoint.Z * 0.001
				};

				int p1Value = teklaWeld.MainObject.Identifier.ID;
				int p2Value = teklaWeld.SecondaryObject.Identifier.ID;

				weld.ConnectedPartIds.Add(p1Value.ToString());
				weld.ConnectedPartIds.Add(p2Value.ToString());

				WeldType weldType = WeldType.Fillet;
				double leg = 0;
				// A weld with both a transverse and a longitudinal type becomes a double fillet.
				if (teklaWeld.WeldTypeTransverse != BaseWeld.WeldTypeEnum.WELD_TYPE_NONE
					&& teklaWeld.WeldTypeLongitudinal != BaseWeld.WeldTypeEnum.WELD_TYPE_NONE)
				{
					weldType = WeldType.DoubleFillet;
				}
				else
				{
					BaseWeld.WeldTypeEnum weldTypeT = BaseWeld.WeldTypeEnum.WELD_TYPE_NONE;
					if (teklaWeld.WeldTypeTransverse != BaseWeld.WeldTypeEnum.WELD_TYPE_NONE)
					{
						weldTypeT = teklaWeld.WeldTypeTransverse;
					}
					else
					{
						weldTypeT = teklaWeld.WeldTypeLongitudinal;
					}
					// A weld with neither type set is not exported.
					if (weldTypeT == BaseWeld.WeldTypeEnum.WELD_TYPE_NONE)
						continue;
					switch (weldTypeT)
					{
						// These bevel groove, butt and backing kinds map to Square, and every
						// other kind maps to Fillet.
						case BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT:
						case BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT:
						case BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_BACKING:
						case BaseWeld.WeldTypeEnum.WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT:
						case BaseWeld.WeldTypeEnum.WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT:
							weldType = WeldType.Square;
							break;
						default:
							weldType = WeldType.Fillet;
							break;
					}
					
				}


				leg = Math.Max((double)teklaWeld.SizeAbovePlane, (double)teklaWeld.SizeBelowPlane);
				// This holds when either option is set, and the leg is then divided by √2, so an 8
				// mm leg gives 5.657 mm and is stored as 0.005657.
				if (usep1 || (!usep1 && usep2))
				{
					leg /= Math.Sqrt(2);
				}

				weld.Thickness =  leg * 0.001;
				weld.WeldType = weldType;
				// The last connection's weld list is created when the first weld is added.
				var model = openModel.Connections[openModel.Connections.Count - 1].Welds;
				if (model == null)
				{
					model = new List<WeldData>();
					openModel.Connections[openModel.Connections.Count - 1].Welds = model;
				}
				model.Add(weld);
			}
		}

	}
}
