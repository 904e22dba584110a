/*
 * Turns the weld descriptors of an imported connection into weld operations in the connection
 * data, in three passes. First, each plate pair that touches without a weld is matched against the
 * unused descriptors that join the same two parts. A descriptor is created as a weld when it lies
 * in the pair's region and is queued as a replacement candidate when it does not. Pairs left
 * unmatched get a suggested weld if recommended welds are imported. Second, candidates are grouped
 * by part ids and one weld is created per group; third, any descriptor still left is placed from
 * its geometry as a general weld command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using GALVENO.StructModel.Libraries.CrossSection;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using ConPartType = SyneLin.Connections.Model.ConnectionPartType;

namespace PrideZa.OpenModelLink
{
    /// <summary>
    /// Factory for connection project.
    /// </summary>
    internal partial class IdeaConProjFactory : IDisposable
    {
		/// <summary>
		/// Adds the welds of the connection descriptor to the connection data.
		/// </summary>
		/// <param name="conDescriptor">Descriptor of the connection with its welds</param>
		/// <param name="connectionData">Connection data the weld operations are added to</param>
		/// <param name="connectionModel">Model of the connection</param>
		/// <param name="contextProvider">Provider of the editor context</param>
		private void AddWelds(ConnectionDescriptor conDescriptor, ConModeler.Data.ConnData connectionData, IConnectionModel connectionModel, IConnectionEditorContextProvider contextProvider)
		{
			// The context is read once here and is only used by FromCM in the third pass.
			IConnectionEditorContext context = contextProvider.ActualContext;
			// Numbers default weld names ("Weld 1", "Weld 2", ...); CreateWeld and
			// CreateSugestedWeld return the next value, and the third pass increments it only when
			// it actually adds an operation.
			int weldId = 1;
			// Reference point for IsWeldInRegion and, in the third pass, the origin the fillet
			// midpoint is expressed against.
			var conPoint = conDescriptor.GetConnectionPoint();
			// Pairs and descriptors already turned into welds, so a later descriptor for the same
			// parts can be combined with an earlier one that fitted fully.
			var madeItem = new List<Tuple<MissingWeldInfo, WeldDescriptor>>();
			// Descriptors that matched a pair by part ids but not by region; they are handled in
			// the replacement pass after all pairs are scanned.
			var cadidateWeldsFroReplacment = new List<Tuple<MissingWeldInfo, WeldDescriptor>>();
			//scan all plate pairs for welds
			foreach (MissingWeldInfo weldPart in connectionModel.GetConnectedPlatesWithMissingWelds(conDescriptor.ImportRecommendedWelds ? 0.00001 : 0.009, conDescriptor.ImportRecommendedWelds ? 0.00001 : 0.009))
			{
				// Pairs where either side belongs to a bolt-type beam are skipped, as are pairs
				// whose edge plate is a stiffener; both tolerances given to
				// GetConnectedPlatesWithMissingWelds are 0.00001 when recommended welds are
				// imported and 0.009 otherwise.
				var cahnedBeam1 = weldPart.EdgePlate.Assembly as ConnectedBeam;
				if (cahnedBeam1 != null && cahnedBeam1.BeamType == BeamType.Bolt)
				{
					continue;
				}
				var ahnedBeam2 = weldPart.SurfacePlate.Assembly as ConnectedBeam;
				if (ahnedBeam2 != null && ahnedBeam2.BeamType == BeamType.Bolt)
					continue;

				if (weldPart.EdgePlate.PartType == ConPartType.Stiffener)
				{
					continue;
				}

				// Set once this pair has received a weld; when it stays false, a suggested weld
				// may be created below.
				bool made = false;
				//try to find any non used existing weld for this couple 
				foreach (WeldDescriptor wd in conDescriptor.WeldDescriptors)
				{
					// The eight tests cover each Beam/Plate combination for both sides and both
					// orders, since the descriptor's first object may be either the edge plate or
					// the surface plate; for a beam the owning assembly's OperationId is compared,
					// for a plate the plate's own.
					bool matchPair = false;
					if (wd.FirstObjType == AsObjectType.Beam && weldPart.EdgePlate.Assembly as ConnectedBeam != null && (weldPart.EdgePlate.Assembly as ConnectedBeam).OperationId == wd.FirstObjOperationId &&
				wd.SecondObjType == AsObjectType.Beam && weldPart.SurfacePlate.Assembly as ConnectedBeam != null && (weldPart.SurfacePlate.Assembly as ConnectedBeam).OperationId == wd.SecondObjOperationId)
						matchPair = true;
					if (wd.FirstObjType == AsObjectType.Beam && weldPart.EdgePlate.Assembly as ConnectedBeam != null && (weldPart.EdgePlate.Assembly as ConnectedBeam).OperationId == wd.FirstObjOperationId &&
						wd.SecondObjType == AsObjectType.Plate && weldPart.SurfacePlate.OperationId == wd.SecondObjOperationId)
						matchPair = true;
					if (wd.FirstObjType == AsObjectType.Plate && weldPart.EdgePlate.OperationId == wd.FirstObjOperationId &&
						wd.SecondObjType == AsObjectType.Beam && weldPart.SurfacePlate.Assembly as ConnectedBeam != null && (weldPart.SurfacePlate.Assembly as ConnectedBeam).OperationId == wd.SecondObjOperationId)
						matchPair = true;
					if (wd.FirstObjType == AsObjectType.Plate && weldPart.EdgePlate.OperationId == wd.FirstObjOperationId &&
						wd.SecondObjType == AsObjectType.Plate && weldPart.SurfacePlate.OperationId == wd.SecondObjOperationId)
						matchPair = true;
					if (wd.FirstObjType == AsObjectType.Beam && weldPart.SurfacePlate.Assembly as ConnectedBeam != null && (weldPart.SurfacePlate.Assembly as ConnectedBeam).OperationId == wd.FirstObjOperationId &&
				wd.SecondObjType == AsObjectType.Beam && weldPart.EdgePlate.Assembly as ConnectedBeam != null && (weldPart.EdgePlate.Assembly as ConnectedBeam).OperationId == wd.SecondObjOperationId)
						matchPair = true;
					if (wd.FirstObjType == AsObjectType.Beam && weldPart.SurfacePlate.Assembly as ConnectedBeam != null && (weldPart.SurfacePlate.Assembly as ConnectedBeam).OperationId == wd.FirstObjOperationId &&
						wd.SecondObjType == AsObjectType.Plate && weldPart.EdgePlate.OperationId == wd.SecondObjOperationId)
						matchPair = true;
					if (wd.FirstObjType == AsObjectType.Plate && weldPart.SurfacePlate.OperationId == wd.FirstObjOperationId &&
						wd.SecondObjType == AsObjectType.Beam && weldPart.EdgePlate.Assembly as ConnectedBeam != null && (weldPart.EdgePlate.Assembly as ConnectedBeam).OperationId == wd.SecondObjOperationId)
						matchPair = true;
					if (wd.FirstObjType == AsObjectType.Plate && weldPart.SurfacePlate.OperationId == wd.FirstObjOperationId &&
						wd.SecondObjType == AsObjectType.Plate && weldPart.EdgePlate.OperationId == wd.SecondObjOperationId)
						matchPair = true;
					if (!matchPair)
						continue;

					//ok correct weld found
					double excessOver = weldPart.EdgePlate.Thickness + (wd.Weld.Thickness * 2);

					// The region result picks one of three outcomes: create now, queue as a
					// candidate, or try to combine with an earlier weld.
					IdeaConProjFactory.WeldInRegion weldRgn = IsWeldInRegion(weldPart, wd, conPoint, excessOver);
					if (weldRgn == WeldInRegion.AllEndsInLenFit || weldRgn == WeldInRegion.AllEndsInLenNotFitWeldOnMiddle)
					{
						weldId = CreateWeld(weldId, weldPart, wd, conDescriptor, connectionData, contextProvider);
						made = true;
						madeItem.Add(new Tuple<MissingWeldInfo, WeldDescriptor>(weldPart, wd));
						// The break that follows is required, because removing from the list being
						// enumerated would make the next iteration of the foreach throw.
						conDescriptor.WeldDescriptors.Remove(wd); //remove the used weld to not use it twice
						CleanItemFromList(cadidateWeldsFroReplacment, weldPart, wd);
						break;  //no need to look other weld
					}
					else if (weldRgn == WeldInRegion.AllEndsInLenNotFit || weldRgn == WeldInRegion.AllEndsInLenNotFitWeldOnSide)
					{
						//to be replaced
						cadidateWeldsFroReplacment.Add(new Tuple<MissingWeldInfo, WeldDescriptor>(weldPart, wd));
					}
					else
					{
						// Looks for an already created weld whose descriptor has the same first
						// and second AsId and OperationId, so that two descriptors can produce two
						// welds on one pair.
						foreach (var maded in madeItem)
						{
							if (maded.Item2.FirstObjAsId == wd.FirstObjAsId
							 && maded.Item2.FirstObjOperationId == wd.FirstObjOperationId
							 && maded.Item2.SecondObjAsId == wd.SecondObjAsId
							 && maded.Item2.SecondObjOperationId == wd.SecondObjOperationId)
							{
								// The region test here uses the earlier descriptor, not wd: wd is
								// accepted as a second weld only if the earlier one fits fully
								// within this pair.
								if (IsWeldInRegion(weldPart, maded.Item2, conPoint, excessOver) == WeldInRegion.AllEndsInLenFit)
								{
									//second weld to combine
									weldId = CreateWeld(weldId, weldPart, wd, conDescriptor, connectionData, contextProvider);
									made = true;
									break;
								}

							}
						}
						// Same bookkeeping as the direct case: record, remove from
						// WeldDescriptors, clear candidates and stop enumerating the modified
						// list.
						if (made)
						{
							madeItem.Add(new Tuple<MissingWeldInfo, WeldDescriptor>(weldPart, wd));
							conDescriptor.WeldDescriptors.Remove(wd); //remove the used weld to not use it twice
							CleanItemFromList(cadidateWeldsFroReplacment, weldPart, wd);
							break;  //no need to look other weld
						}
						else
						{
							// Without an earlier weld to combine with, a descriptor with one end
							// and its middle in the region is still accepted; anything else
							// becomes a candidate.
							var weldInRegion = IsWeldInRegion(weldPart, wd, conPoint, excessOver);
							if (weldInRegion == WeldInRegion.OneOfEndsAndMidInLenFit)
							{
								//one point near end of weld - check
								weldId = CreateWeld(weldId, weldPart, wd, conDescriptor, connectionData, contextProvider);
								made = true;
								madeItem.Add(new Tuple<MissingWeldInfo, WeldDescriptor>(weldPart, wd));
								conDescriptor.WeldDescriptors.Remove(wd); //remove the used weld to not use it twice
								CleanItemFromList(cadidateWeldsFroReplacment, weldPart, wd);
								break;  //no need to look other weld
							}
						else
							{
								cadidateWeldsFroReplacment.Add(new Tuple<MissingWeldInfo, WeldDescriptor>(weldPart, wd));
							}
						}
					}
				} //foreach plate pair for weld

				// Only when no descriptor matched this pair; the pair's candidates are cleared
				// with a null descriptor before the suggested weld is created.
				if (!made && conDescriptor.ImportRecommendedWelds)
				{
					//not found for this plate pair, suggest new
					//remove candidates
					CleanItemFromList(cadidateWeldsFroReplacment, weldPart, null);
					weldId = CreateSugestedWeld(weldId, weldPart, conDescriptor, connectionData, contextProvider);
				}
			} //foreach plate pair

			// Replacement pass: each iteration creates one weld for one group of candidates; it
			// stops when the candidate list is empty or no descriptor is left unplaced.
			while (cadidateWeldsFroReplacment.Count > 0)      //try to correct wrongly placed welds
			{
				if (conDescriptor.WeldDescriptors.Count == 0)
					break;                  //already all placed in model

				// Starting choice, replaced below by GetBestWeldCaseForGroup for the selected
				// group.
				var used = cadidateWeldsFroReplacment.First();
				//group items
				Dictionary<string, List<Tuple<MissingWeldInfo, WeldDescriptor>>> byBeams = new Dictionary<string, List<Tuple<MissingWeldInfo, WeldDescriptor>>>();
				foreach (var candidate in cadidateWeldsFroReplacment)
				{
					// Candidates are grouped by the two AsIds concatenated into one string, and
					// the groups are rebuilt from the remaining candidates on each iteration.
					string key = candidate.Item2.FirstObjAsId + candidate.Item2.SecondObjAsId;
					if (!byBeams.ContainsKey(key))
						byBeams.Add(key, new List<Tuple<MissingWeldInfo, WeldDescriptor>>());
					byBeams[key].Add(candidate);
				}

				//select the beam to process
				var key1 = byBeams.First();

				//select one
				used = GetBestWeldCaseForGroup(conPoint, used, key1);

				// Only the first group is processed per iteration; if it holds more than one
				// candidate, the chosen descriptor is turned into a double fillet before the weld
				// is created.
				if (key1.Value.Count > 1)
				{
					used.Item2.Weld.WeldType = SyneLin.OpenModel.Connection.WeldType.DoubleFillet;  //2 ends
				}

				//create weld with bigger width
				weldId = CreateWeld(weldId, used.Item1, used.Item2, conDescriptor, connectionData, contextProvider);
				// Group descriptors with the same weld thickness as the chosen one are removed so
				// the third pass does not place them again; those with a different thickness stay
				// in WeldDescriptors.
				foreach (var other in key1.Value)
				{
					if (CI.Extension.IsEqual(other.Item2.Weld.Thickness, used.Item2.Weld.Thickness))
						conDescriptor.WeldDescriptors.Remove(other.Item2);
				}

				//remove all others with this combinations
				CleanItemFromList(cadidateWeldsFroReplacment, used.Item1, used.Item2);
			}

			//try to import undetected welds
			foreach (WeldDescriptor wd in conDescriptor.WeldDescriptors)
            {
				// Third pass, over descriptors no earlier pass consumed; welds detected from a
				// multi-contour notch are not drawn.
				if (wd.WeldByMultiContourNotch)
                {
					//do not draw - skip laser notch auto detected weld
					continue;
                }
				// Same connection point as at the start, fetched again for each descriptor.
				Point3D conPoint1 = conDescriptor.GetConnectionPoint();
				Point3D start = new Point3D(wd.Weld.Start.X, wd.Weld.Start.Y, wd.Weld.Start.Z);
				Point3D end = new Point3D(wd.Weld.End.X, wd.Weld.End.Y, wd.Weld.End.Z);
				Point3D FilletPosition = CI.Geometry3D.GeomOperation.GetMidPoint(ref start, ref end);
				WeldTypeCode weldType = WeldTypeCode.FilletWeld;
				// Converts by enum name, so the descriptor's weld type name must exist in
				// WeldTypeCode or Enum.Parse throws; the FilletWeld default is always overwritten.
				weldType = (WeldTypeCode)Enum.Parse(typeof(WeldTypeCode), wd.Weld.WeldType.ToString());
				FilletPosition = (Point3D)(FilletPosition - conPoint1);
				List<WeldedEdgeDescriptor> edges = new List<WeldedEdgeDescriptor>();
				WeldedEdgeDescriptor pltEdgeUp = null;
				int fId = wd.FirstObjOperationId;
				AsObjectType fType = wd.FirstObjType;
				int sId = wd.SecondObjOperationId;
				AsObjectType sType = wd.SecondObjType;
				// Descriptors with a zero operation id on either side touch only one part and are
				// skipped.
				if (fId == 0 || sId == 0)
					continue;       //single side touch

				// GetConnectedPlates fills edges for the part whose plate edge lies at the
				// midpoint; if the first part finds none, the second is tried and the roles are
				// swapped, so f always names the side whose edges were found.
				if (!GetConnectedPlates(connectionModel, FilletPosition, fId, fType, false, edges))
				{
					//plate on boreder - swap entities
					if (GetConnectedPlates(connectionModel, FilletPosition, sId, sType, false, edges))
					{
						//sometimes wrong direction due to evaluation error of touch point
						//swap first and second
						fId = sId;
						fType = sType;
						sId = wd.FirstObjOperationId;
						sType = wd.FirstObjType;
					}
					else
						continue;
				}
				else
				{
					// Even when the first side succeeded, a second side that is a beam with a
					// compound cross-section is tried too; if it yields edges the roles swap,
					// otherwise edges is rebuilt from the first side. Each retry is given a new
					// list.
					var bm = connectionModel.BeamByOperationId(sId);
					if (bm != null)
					{
						//asymetric member, detected single plate, check other side
						var cTyp = bm.CrossSection.CrossSectionType;
						if (cTyp == CrossSectionType.CompoundSymetric || cTyp == CrossSectionType.CompoundAsymetric)
						{
							edges = new List<WeldedEdgeDescriptor>();
							if (GetConnectedPlates(connectionModel, FilletPosition, sId, sType, false, edges))
							{
								//two plates from second part
								fId = sId;
								fType = sType;
								sId = wd.FirstObjOperationId;
								sType = wd.FirstObjType;
							}
							else
							{
								//all ok restore original!
								edges = new List<WeldedEdgeDescriptor>();
								GetConnectedPlates(connectionModel, FilletPosition, fId, fType, false, edges);
							}
						}
					}
				}

				// A plate as the surface side must contain the midpoint; it is described as a
				// whole surface (EdgeInx -1) with an id from GetIdentifier(operation id, 1).
				if (sType == AsObjectType.Plate)
				{
					IPlate p1 = connectionModel.PartByOperationId(sId) as IPlate;
					if (!SyneLin.Connections.Commands.PlateTools.IsPointInsidePlate(FilletPosition, p1))
						continue;
					pltEdgeUp = new WeldedEdgeDescriptor() { Plate = connectionModel.PartByOperationId(sId) as IPlate, EdgeInx = -1, BeamId = 0 };
					pltEdgeUp.PlateId = (int)ConnectionModelTools.GetIdentifier((uint)pltEdgeUp.Plate.OperationId, 1);
				}
				else
				{
					//search the member plate the weld lies on
					IConnectedBeam beam = connectionModel.BeamByOperationId(sId);
					// For a beam surface side, the first welded edge is used to decide which of
					// the beam's plates carries the weld.
					WeldedEdgeDescriptor weldedEdge = edges[0];
					IPlate weldedPlate = weldedEdge.Plate;
					// The weld is skipped unless the midpoint lies inside at least one of the
					// beam's plates.
					bool outsideMember = true;
					foreach (KeyValuePair<int, IPlate> memberPlate in beam.Plates)
					{
						if (PlateTools.IsPointInsidePlate(FilletPosition, memberPlate.Value))
						{
							outsideMember = false;
							break;
						}
					}
					if (outsideMember)
						continue;

					if (weldedPlate != null)
					{
						bool edgeFound = true;
						CI.Geometry3D.IPoint3D edgeStart = null;
						// Start point of the welded edge, taken from a line or arc segment; any
						// other segment type leaves pltEdgeUp unset.
						var lineSegment = weldedPlate.Geometry.Outline[weldedEdge.EdgeInx] as CI.Geometry3D.ILineSegment3D;
						if (lineSegment != null)
						{
							edgeStart = lineSegment.StartPoint;
						}
						else
						{
							var arcSegment = weldedPlate.Geometry.Outline[weldedEdge.EdgeInx] as CI.Geometry3D.IArcSegment3D;
							if (arcSegment != null)
							{
								edgeStart = arcSegment.StartPoint;
							}
							else
							{
								edgeFound = false;
							}
						}

						if (edgeFound)
						{
							double minDistance = double.MaxValue;
							foreach (IPlate plate in beam.Plates.Values)
							{
								// Only non-stiffener plates containing the midpoint are
								// considered. A plate parallel to the welded plate is accepted
								// only when the point's local Z is within half its thickness;
								// otherwise its distance is MaxValue so it is never chosen.
								if ((plate.PartType & ConPartType.Stiffener) == 0 && PlateTools.IsPointInsidePlate(FilletPosition, plate))
								{
									double distance = 0;
									if (CI.Extension.IsEqual(Math.Abs(Vector3D.DotProduct(weldedPlate.CenterPlane.NormalVector, plate.CenterPlane.NormalVector)), 1, DotProdPrecision))
									{
										//parallel plates, check the weld lies on the surface
										Point3D localPosition = plate.LCS.TransformToLCS(FilletPosition);
										double localZ = Math.Abs(localPosition.Z);
										if (CI.Extension.IsLesserOrEqual(localZ, 0.5 * plate.Thickness, OnSurfacePrecision))
										{
											pltEdgeUp = GetPltSurfaceDescriptor(beam, plate);
											break;
										}
										distance = double.MaxValue;
									}
									else
									{
										// For a non-parallel plate, the distance from its centre
										// plane to the edge start is used. A distance equal to
										// half the thickness (edge on the surface, e.g. 6 for a 12
										// plate) wins at once; otherwise the nearest plate is
										// kept.
										distance = Math.Abs(CI.Geometry3D.Plane3DExtensions.GetPointDistance(plate.CenterPlane, edgeStart));
									}

									if (CI.Extension.IsEqual(distance, 0.5 * plate.Thickness, OnSurfacePrecision))
									{
										minDistance = distance;
										pltEdgeUp = GetPltSurfaceDescriptor(beam, plate);
										break;
									}
									if (CI.Extension.IsLesser(distance, minDistance, 1e-10))
									{
										minDistance = distance;
										pltEdgeUp = GetPltSurfaceDescriptor(beam, plate);
									}
								}
							}
						}
					}
					else
					{
						// Without a welded plate, the midpoint itself is measured against the
						// centre planes of all non-stiffener plates, using the same half-thickness
						// and nearest rules.
						double minDistance = double.MaxValue;
						foreach (IPlate plate in beam.Plates.Values)
						{
							if ((plate.PartType & ConPartType.Stiffener) == 0)
							{
								double distance = Math.Abs(CI.Geometry3D.Plane3DExtensions.GetPointDistance(plate.CenterPlane, ref FilletPosition));
								if (CI.Extension.IsEqual(distance, 0.5 * plate.Thickness, OnSurfacePrecision))
								{
									minDistance = distance;
									pltEdgeUp = GetPltSurfaceDescriptor(beam, plate);
									break;
								}
								if (CI.Extension.IsLesser(distance, minDistance, 1e-10))
								{
									minDistance = distance;
									pltEdgeUp = GetPltSurfaceDescriptor(beam, plate);
								}
							}
						}
					}
				}

                // One general weld command is prepared for each welded edge, and only when a
                // surface descriptor was found.
                if (edges.Count > 0 && pltEdgeUp != null)
                {
					foreach (WeldedEdgeDescriptor pltEdge in edges)
					{
						string s1 = pltEdge.GetPlateScript();
						string s2 = pltEdge.GetBeamScript();
						// Index of the welded edge facing the surface plate.
						int edgeInx = FindEdge(pltEdgeUp, pltEdge);
						Vector3D dir = default(Vector3D);
						if (pltEdge.Plate != null)
						{
							var sEdge = GetSegment3D(pltEdge.Plate.Geometry, edgeInx);
							dir = CI.Geometry3D.GeomOperation.GetDirection(sEdge);
							var line = CI.Geometry3D.GeomOperation.GetStraightLine(sEdge);
							// If the edge's straight line crosses the surface plate's centre
							// plane, the second side's edges are tried; when that alternative line
							// does not cross it, its paths and index are used and the "up" plate
							// is swapped.
							if (!CI.Geometry3D.GeomOperation.IsNaN(CI.Geometry3D.Plane3DExtensions.GetIntersection(pltEdgeUp.Plate.CenterPlane, ref line)))
							{
								//swap because origina were intersected
								List<WeldedEdgeDescriptor> edges2 = new List<WeldedEdgeDescriptor>();
								if (GetConnectedPlates(connectionModel, FilletPosition, sId, sType, false, edges2) && edges2.Count > 0 && edges2[0].Plate != null)
								{
									//double sided connected
									WeldedEdgeDescriptor edgeUp2 = new WeldedEdgeDescriptor() { Plate = connectionModel.PartByOperationId(fId) as IPlate, EdgeInx = -1, BeamId = 0 };
									if (edgeUp2.Plate != null)
									{
										edgeUp2.PlateId = (int)ConnectionModelTools.GetIdentifier((uint)edgeUp2.Plate.OperationId, 1);
										int edgeInxUp2 = FindEdge(edgeUp2, edges2[0]);
										var line2 = CI.Geometry3D.GeomOperation.GetStraightLine(GetSegment3D(edges2[0].Plate.Geometry, edgeInxUp2));
										if (CI.Geometry3D.GeomOperation.IsNaN(CI.Geometry3D.Plane3DExtensions.GetIntersection(pltEdgeUp.Plate.CenterPlane, ref line2)))
										{
											s1 = edges2[0].GetPlateScript();
											s2 = edges2[0].GetBeamScript();
											edgeInx = edgeInxUp2;
											pltEdgeUp = edgeUp2; //change "down" and "up" assigment, becuse geomety does not work well
										}
									}
								}
							}
						}

						// The connecting plate is the side opposite the surface plate; the edge
						// index is converted with FindLocalEdge against it, or against the edge's
						// own plate, and otherwise is used as is.
						int connectingPlate = pltEdgeUp.Plate.OperationId == fId ? sId : fId;
						IPlate pltEdgeUpModel1 = connectionModel.PartByOperationId(connectingPlate) as IPlate;
						int edgeInx2 = edgeInx;

						if (pltEdgeUpModel1 != null)
						{
							edgeInx2 = FindLocalEdge(edgeInx, pltEdgeUp.Plate, pltEdgeUpModel1, GeneralWeldPlacement.Edge);
						}
						else if (pltEdge.Plate != null)
						{
							edgeInx2 = FindLocalEdge(edgeInx, pltEdgeUp.Plate, pltEdge.Plate, GeneralWeldPlacement.Edge);
						}
						GeneralWeldLibCmd2 cmd123 = new GeneralWeldLibCmd2(contextProvider);
						// Marked as imported, like the operation data below.
						var data123 = new SyneLin.Connections.Data.GeneralWeldData() { Imported = true };

						SyneLin.Connections.Data.WeldData data3 = new SyneLin.Connections.Data.WeldData()
						{
							Size = wd.Weld.Thickness,
							WeldType = weldType
						};
						data123.Weld = data3;
						data123.WeldedEdgeInx = edgeInx2;
						data123.WeldedPlateEdgePath = s1;
						data123.WeldedMemberEdgePath = s2;
						string s4;
						if (pltEdgeUp != null)
						{
							// For a double-sided case (midpoint on the surface plate's edge and
							// edges found from the second side), the other edge's direction is
							// compared with dir. Outline is indexed with edgeInxu2 - 1 here, while
							// GetSegment3D receives the index as is; when parallel, the weld is
							// placed at the bottom with a surface edge index.
							bool wel = IsPointOnPltEdge(pltEdgeUp.Plate, FilletPosition, false, out List<int> edgeIds);
							List<WeldedEdgeDescriptor> edges2 = new List<WeldedEdgeDescriptor>();
							if (pltEdge.Plate != null && wel && GetConnectedPlates(connectionModel, FilletPosition, sId, sType, false, edges2) && edges2.Count > 0 && edges2[0].Plate != null)
							{
								//double sided connected
								WeldedEdgeDescriptor edgeUp2 = new WeldedEdgeDescriptor() { Plate = connectionModel.PartByOperationId(fId) as IPlate, EdgeInx = -1, BeamId = 0 };
								// A missing first-side plate skips this edge without adding an
								// operation.
								if (edgeUp2.Plate == null)
									continue;
								edgeUp2.PlateId = (int)ConnectionModelTools.GetIdentifier((uint)edgeUp2.Plate.OperationId, 1);
								int edgeInxu2 = FindEdge(edgeUp2, edges2[0]);
								if (CI.Geometry3D.GeomOperation.IsParallel(CI.Geometry3D.GeomOperation.GetDirection(edges2[0].Plate.Geometry.Outline[edgeInxu2 - 1]), dir, 0.00000001))
								{
									int surfaceEdgeInx = FindLocalEdge(edgeInx, pltEdgeUpModel1, pltEdgeUp.Plate, GeneralWeldPlacement.Bottom);
									data123.WeldPlacement = GeneralWeldPlacement.Bottom;      //vertical up
									data123.SurfaceEdgeInx = surfaceEdgeInx;
								}
							}
							data123.WeldedMemberSurfacePath = pltEdgeUp.GetBeamScript();
							data123.WeldedPlateSurfacePath = pltEdgeUp.GetPlateScript();
							s4 = data123.WeldedPlateSurfacePath;
						}
						else
						{
							if (sType != AsObjectType.Beam)
								continue;

							data123.WeldedMemberSurfacePath = string.Format("BeamByOperationId({0})", sId);
							data123.WeldedPlateSurfacePath = string.Empty;
							s4 = data123.WeldedMemberSurfacePath;
						}

						// Key built from plate edge path, edge index and surface path, e.g. "P1",
						// 3 and "S" give "P1E3-S"; an operation is added only for a key not yet in
						// WeldPartsSet.
						string key = String.Format("{0}E{1}-{2}", data123.WeldedPlateEdgePath, edgeInx, s4);
						if (!conDescriptor.WeldPartsSet.Contains(key))
						{
							conDescriptor.WeldPartsSet.Add(key);
							// Default library data of the command is filled from data123 with the
							// editor context.
							var libData123 = cmd123.GetDefaultLibData();
							cmd123.FromCM(libData123, data123, context);
							ConModeler.ConnectionPlugIn.OpCommandData opcdata = ConModeler.ConnectionPlugIn.OpCommandData.Default;
							opcdata.Data = libData123;
							opcdata.CommandId = SyneLin.Connections.ConnectionCmdTypes.GeneralWeldCommand2Guid;
							// OperationId serves as both the operation id and the key in
							// OpCommands, and is advanced after each addition.
							opcdata.Id = OperationId;
							opcdata.Imported = true;
							// A blank descriptor name falls back to "Weld" plus the running weld
							// number.
							if (String.IsNullOrWhiteSpace(wd.Weld.Name))
							{
								opcdata.Name = string.Format("Weld {0}", weldId);
							}
							else
							{
								opcdata.Name = wd.Weld.Name;
							}

							connectionData.OpCommands.Add(OperationId, opcdata);
							OperationId++;
							weldId++;
						}
					}
				}
			}
		}
    }
}
