/*
 * Picks parts and faces of a DR model that relate to a surface mesh, and finds the surface of a
 * part that lies nearest to a point. FindNearestPart and BuildPartDescriptors both start from the
 * descriptor list that DRModel3DHelper.GetPartsVsSurfaceDescriptor builds for the mesh, and both
 * give nothing when the mesh has no points or the model is null. FindNearestPart picks a single
 * face at the lowest ExtZ, while BuildPartDescriptors returns every face of the part with the
 * highest averaged ExtZ. FindClosestMesh instead looks up a member in the model field by part id
 * and ranks its surfaces by the value IsPointIn3DTriangle writes for each triangle.
 */
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	using CI.Geometry3D;
	using SyneLin.DRDesign;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using static SyneLin.DRDesign.DRModel3DHelper;
	public partial class StructuralAnalysisDispatchDRD3D
	{
		/// <summary>
		/// Returns a new descriptor holding only PartId, FaceId and Area, so ExtZ and ExtX stay at
		/// their defaults.
		/// </summary>
		private PartVsSurfaceDescriptor FindNearestPart(ISurfaceMesh mesh, IDRModel3D drModel, TypeOfSelection typeOfSelection)
		{
			if (mesh.Points.Count > 0)
			{
				if (drModel != null)
				{
					var surfaceDescriptorList = DRModel3DHelper.GetPartsVsSurfaceDescriptor(mesh, drModel, typeOfSelection);
					// Despite its name this holds the lowest ExtZ; Min throws on an empty
					// sequence, so the helper is expected to return at least one descriptor.
					double maxZ = surfaceDescriptorList.Min(x => x.ExtZ);
					var z = surfaceDescriptorList.Where(x => x.ExtZ <= maxZ).ToList();
					double maxArea = double.MaxValue;
					PartVsSurfaceDescriptor returnValue = new PartVsSurfaceDescriptor();
					// Among the lowest-ExtZ entries the smallest Area wins, the first one on ties;
					// for example (ExtZ 0, Area 5), (ExtZ 0, Area 3) and (ExtZ 2, Area 1) yield
					// the Area 3 entry.
					foreach (var item in z.Where(x => x.Area < maxArea))
					{
						if (item.Area < maxArea)
						{
							maxArea = item.Area;
							returnValue = item;
						}
					}

					if (returnValue != null)
					{
						PartVsSurfaceDescriptor retValue = new PartVsSurfaceDescriptor();
						retValue.PartId = returnValue.PartId;
						retValue.FaceId = returnValue.FaceId;
						retValue.Area = returnValue.Area;
						return retValue;
					}

					return null;
				}
			}

			return null;
		}

		private void BuildPartDescriptors(ISurfaceMesh mesh, IDRModel3D drModel, TypeOfSelection typeOfSelection, out IList<PartVsSurfaceDescriptor> resultList)
		{
			resultList = new List<PartVsSurfaceDescriptor>();
			if (mesh.Points.Count > 0)
			{
				if (drModel != null)
				{
					var surfaceDescriptorList = DRModel3DHelper.GetPartsVsSurfaceDescriptor(mesh, drModel, typeOfSelection);
					var dict = new Dictionary<Tuple<int, int>, PartVsSurfaceDescriptor>();

					double maxZ = double.MaxValue;
					double maxArea = double.MaxValue;
					double prevX = double.MaxValue;
					foreach (var item in surfaceDescriptorList)
					{
						// Keeps one entry per (PartId, FaceId); the first occurrence is stored as
						// a copy, so the updates below change the copy and not the helper's
						// descriptor.
						if (!dict.ContainsKey(Tuple.Create(item.PartId, item.FaceId)))
						{
							maxArea = item.Area;
							maxZ = item.ExtZ;
							prevX = item.ExtX;
							PartVsSurfaceDescriptor retValue = new PartVsSurfaceDescriptor();
							retValue.PartId = item.PartId;
							retValue.FaceId = item.FaceId;
							retValue.Area = item.Area;
							retValue.ExtZ = item.ExtZ;
							retValue.ExtX = item.ExtX;
							var it = retValue;
							dict.Add(Tuple.Create(item.PartId, item.FaceId), it);
						}
						else if (item.Area < dict[Tuple.Create(item.PartId, item.FaceId)].Area && item.ExtZ < dict[Tuple.Create(item.PartId, item.FaceId)].ExtZ)
						{
							if (item.ExtX < dict[Tuple.Create(item.PartId, item.FaceId)].ExtX)
							{
								maxArea = item.Area;
								maxZ = item.ExtZ;
								prevX = item.ExtX;
								dict[Tuple.Create(item.PartId, item.FaceId)].ExtZ = maxZ;
								dict[Tuple.Create(item.PartId, item.FaceId)].Area = maxArea;
								dict[Tuple.Create(item.PartId, item.FaceId)].ExtX = prevX;
							}
						}
					}

					var elevations = new Dictionary<int, double>();
					foreach (var item in dict)
					{
						if (!elevations.ContainsKey(item.Key.Item1))
						{
							elevations.Add(item.Key.Item1, item.Value.ExtZ);
						}
						else
						{
							// This is a running pairwise average rather than a plain mean: faces
							// at ExtZ 0, 4 and 8 give 0, then 2, then 5, so later faces weigh
							// more.
							double eleveation = elevations[item.Key.Item1];
							elevations[item.Key.Item1] = (item.Value.ExtZ + eleveation) / 2;
						}
					}

					// Sorting ascending and taking the last entry picks the part with the largest
					// elevation; when dict is empty the default pair has key 0 and resultList
					// stays empty.
					var highestPart = elevations.OrderBy(x => x.Value).ToDictionary(x => x.Key, x => x.Value).LastOrDefault();
					resultList = dict.Where(x => x.Key.Item1 == highestPart.Key).Select(x => x.Value).ToList();
				}
			}
		}

		private ISurfaceMesh FindClosestMesh(int id, IPoint3D point)
		{
			var member = model.Members.FirstOrDefault(x => x.PartId == id);
			IList<ISurfaceMesh> surfaces = new List<ISurfaceMesh>();
			// When no member has this PartId, or the member is neither Solid3D nor BearingPlate3D,
			// surfaces stays empty and the method returns null.
			if (member is Solid3D)
			{
				surfaces = ((Solid3D)member).GetSurfaces();
			}

			if (member is BearingPlate3D)
			{
				surfaces = ((BearingPlate3D)member).GetSurfaces();
			}

			Dictionary<ISurfaceMesh, double> surfaceTotalHeightPair = new Dictionary<ISurfaceMesh, double>();
			double d = 0.0;
			IPoint3D b = null;
			foreach (var surface in surfaces)
			{
				foreach (var itriangle in surface.IndexTriangles)
				{
					var vertx = new List<IPoint3D>();
					vertx.Add(surface.Points[itriangle.Vertex0]);
					vertx.Add(surface.Points[itriangle.Vertex1]);
					vertx.Add(surface.Points[itriangle.Vertex2]);
					// d and b are reset for each triangle, so d stays at double.MaxValue when this
					// call does not assign it.
					d = double.MaxValue;
					b = null;
					vertx.IsPointIn3DTriangle(point, ref d, ref b);
					if (surfaceTotalHeightPair.ContainsKey(surface))
					{
						// Each surface keeps the smallest value found over all of its triangles.
						surfaceTotalHeightPair[surface] = surfaceTotalHeightPair[surface] > d ? d : surfaceTotalHeightPair[surface];
					}
					else
					{
						surfaceTotalHeightPair.Add(surface, d);
					}
				}
			}

			// Returns the surface with the smallest value, or null when there are no surfaces.
			KeyValuePair<ISurfaceMesh, double> minSurface = surfaceTotalHeightPair.OrderBy(x => x.Value).FirstOrDefault();
			return minSurface.Key;
		}
	}
}
