/*
 * Helpers for a partial dispatcher that map loads and their geometry onto parts of the model. They
 * read the shared `structure` (members, beams, plates, connections) and `analysisModel` (nodes,
 * FEM elements per plate) fields, so both must be set before any helper runs. Lookups return the
 * first match in enumeration order, or null when nothing matches, and callers must handle null.
 * The two `AddElems` overloads append FEM elements to a caller-owned list without clearing it, so
 * repeated calls accumulate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using PrideZa.AnalysisModelCreator.AnalyisModelCreatorConnection;
using AnalysisModel;
using BimBB = AnalysisModelCreatorConnection.BimBB;

namespace PrideZa.AnalysisModelCreatorStructure
{
	public partial class StructureAnalysisDispatcher
	{
		protected IGeometricalModel structure;

		protected IAnalysisModel analysisModel;

		/// <summary>
		/// Keeps the order of the given ids and silently drops any id the analysis model has no
		/// node for, so the result may be shorter than the input.
		/// </summary>
		private IList<IPoint3D> SelectNodes(IList<int> locBeamNodesId, IAnalysisModel analysisModel)
		{
			IList<IPoint3D> list = new List<IPoint3D>();
			foreach (int item in locBeamNodesId)
			{
				if (analysisModel.TryGetNode(item, out var node))
				{
					list.Add(node);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns null both for a null beam and when no plate has the requested part type.
		/// </summary>
		private IPlate BeamPlate(IConnectedBeam beam, ConnectionPartType partType)
		{
			if (beam != null)
			{
				foreach (KeyValuePair<int, IPlate> item in beam.Plates)
				{
					if (item.Value.PartType.Equals(partType))
					{
						return item.Value;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Walks every member, beam and plate, and returns the first plate whose geometry lies
		/// inside the region.
		/// </summary>
		private IPlate PlateSubstructure(IRegion3D geometry)
		{
			foreach (IMemberInSubstructureModel item in structure.MembersInSubstructure)
			{
				foreach (KeyValuePair<int, IConnectedBeam> item2 in item.Beams)
				{
					foreach (KeyValuePair<int, IPlate> item3 in item2.Value.Plates)
					{
						if (geometry.Contains(item3.Value.Geometry))
						{
							return item3.Value;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// A member qualifies when any of its beams lies within 0.001 of the load point; the
		/// element is then the first segment of that member that contains the point, within 0.0001
		/// tolerances.
		/// </summary>
		private IElement1D GetElem1D(IPolyLine3D loadingGeometry, double relativePosition)
		{
			IPoint3D loadPt = loadingGeometry.GetPointOnPolyLine(relativePosition);
			IMemberInSubstructureModel memberInSubstructureModel = structure.MembersInSubstructure.FirstOrDefault((IMemberInSubstructureModel b) => b.Beams.Any((KeyValuePair<int, IConnectedBeam> c) => c.Value.Model.Geometry.Distance(loadPt) < 0.001));
			if (memberInSubstructureModel == null)
			{
				return null;
			}
			foreach (IMember1D item in memberInSubstructureModel.Model.MembersSubstructure.OfType<IMember1D>())
			{
				foreach (IElement1D item2 in item.Elements1D)
				{
					if (GeomOperation.GetRelativePosition(item2.Segment, loadPt, out var _, 0.0001, 0.0001, false))
					{
						return item2;
					}
				}
			}
			return null;
		}

		private IConnectedBeam MemberSubstructure(IPolyLine3D loadPolyLine)
		{
			// The indexer on the next lines only runs after this search found a member holding the
			// same key.
			IMemberInSubstructureModel memberInSubstructureModel = structure.MembersInSubstructure.FirstOrDefault((IMemberInSubstructureModel b) => b.Beams.Keys.Contains(loadPolyLine.Symmetrize8().LocalId));
			if (memberInSubstructureModel == null)
			{
				return null;
			}
			return memberInSubstructureModel.Beams[loadPolyLine.Symmetrize8().LocalId];
		}

		/// <summary>
		/// Despite the parameter name, plates of whatever part type is passed are matched.
		/// </summary>
		private void AddElems(IConnectedBeam beam, IList<IFemElement2D> femElemsAll, ConnectionPartType topFlange)
		{
			if (beam == null)
			{
				return;
			}
			foreach (KeyValuePair<int, IPlate> item in beam.Plates)
			{
				if (item.Value.PartType.Equals(topFlange) && analysisModel.PlateElements.TryGetValue(item.Value.Id, out var elements))
				{
					femElemsAll.AddRange(elements);
				}
			}
		}

		/// <summary>
		/// Collects elements of every plate on the beam whose centre node falls, in the beam's
		/// local Z, between the load line's start and end points, bounds inclusive.
		/// </summary>
		private void AddElems(IConnectedBeam beam, IList<IFemElement2D> femElemsAll, ILoadOnLine loadLine)
		{
			if (beam == null)
			{
				return;
			}
			IPoint3D iPoint3D = loadLine.Geometry.GetPointOnPolyLine(loadLine.StartPosition);
			IPoint3D iPoint3D2 = loadLine.Geometry.GetPointOnPolyLine(loadLine.EndPosition);
			IPoint3D iPoint3D3 = beam.Model.Geometry.TransformToLocal(iPoint3D);
			IPoint3D iPoint3D4 = beam.Model.Geometry.TransformToLocal(iPoint3D2);
			// Orders the bounds so the first point has the lower Z, whichever end the load starts
			// from.
			if (iPoint3D3.Z > iPoint3D4.Z)
			{
				IPoint3D iPoint3D5 = iPoint3D3;
				iPoint3D3 = iPoint3D4;
				iPoint3D4 = iPoint3D5;
			}
			// Too short a range is widened by half the minimum spacing on each side, e.g. spacing
			// 0.01 with Z 0.500 and 0.503 gives 0.495 to 0.508.
			if (iPoint3D4.Z - iPoint3D3.Z < BimBB.GetMinSpacingBetweenNodes(analysisModel))
			{
				iPoint3D3.Z -= BimBB.GetMinSpacingBetweenNodes(analysisModel) * 0.5;
				iPoint3D4.Z += BimBB.GetMinSpacingBetweenNodes(analysisModel) * 0.5;
			}
			Dictionary<int, IPoint3D> dictionary = analysisModel.Nodes.ToDictionary((IPoint3D b) => (b as Node).Id, (IPoint3D b) => b);
			foreach (KeyValuePair<int, IPlate> item in beam.Plates)
			{
				if (!analysisModel.PlateElements.TryGetValue(item.Value.Id, out var elements))
				{
					continue;
				}
				foreach (IFemElement2D item2 in elements)
				{
					// Looks up the element's centre node by its local id.
					IPoint3D iPoint3D6 = dictionary[BimBB.GetCenter(item2).LocalId];
					IPoint3D iPoint3D7 = beam.Model.Geometry.TransformToLocal(iPoint3D6);
					if (iPoint3D3.Z <= iPoint3D7.Z && iPoint3D7.Z <= iPoint3D4.Z)
					{
						femElemsAll.Add(item2);
					}
				}
			}
		}

		/// <summary>
		/// Returns true as soon as one connection has at least one anchor grid among its connector
		/// grids.
		/// </summary>
		private bool ContainsAnchoring()
		{
			foreach (IConnInSubstructModel item in structure.Connections)
			{
				IEnumerable<IAnchorGrid> anchorGrids = item.ConnectorGrids.Values.OfType<IAnchorGrid>();
				if (anchorGrids != null && anchorGrids.Any())
				{
					return true;
				}
			}
			return false;
		}
	}
}
