/*
 * Collects principal-stress tensor markers for 2D member parts. For each part it fetches the
 * result elements at the given stage, places each result node at its mesh vertex in the X–Z plane,
 * optionally transforms that point, and attaches tension and/or compression direction data. Each
 * marker goes into the returned list and, through a scene-to-element map, into map2 under every
 * scene that contains its element. The distance output is the smallest first value from GetMaxArea
 * across all nodes.
 */
using CI.Geometry3D;
using CI.Presentation;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using AnalysisModel;

namespace SyneLin.DRDesignPresenter {

	public static partial class DRResult2DPresenter {
		internal static IList<KeyValuePair<Point, IList<TenzorData>>> CollectTenzorPoints(
			 IDictionary<Scene2D, HashSet<MemberPart2D>> memberPart2Ds, IDRDResultNonLinear result, int stage, int mainValueIndex,
			 IDictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> map2, Matrix m,
			 bool clear0, out double distance) {
			// NaN means no value yet, so the first node seeds the minimum; it stays NaN when no
			// node is processed.
			distance = double.NaN;
			var allMemberPart2D = memberPart2Ds.SelectMany(x => x.Value).Distinct();
			if (clear0)
				allMemberPart2D = allMemberPart2D.Where(e => e.HasProperty).ToList();
			var resultElement2Ds = new List<ResultElement2D>();

			var map = new Dictionary<Scene2D, HashSet<IAnalysisElemBase>>();
			foreach (var pair in memberPart2Ds) {
				var part2d = pair;
				// map2 must not already hold any of these scenes, because Add throws on a
				// duplicate key.
				map.Add(part2d.Key, new HashSet<IAnalysisElemBase>());
				map2.Add(part2d.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
			}

			foreach (var part2d in allMemberPart2D) {
				var resultElement2D = result.GetResultElement(part2d, stage);
				if (resultElement2D != null) {
					resultElement2Ds.AddRange(resultElement2D);
				}

				// A part can belong to several scenes, so its container elements are registered
				// under each of them.
				var scene2Ds = memberPart2Ds.Where(x => x.Value.Contains(part2d));
				foreach (var res in resultElement2D ?? Enumerable.Empty<ResultElement2D>()) {
					foreach (var scene in scene2Ds) {
						map[scene.Key].Add(res.ContainerElement);
					}
				}
			}
			var meshPoints = result.MeshData.Points3D;

			// Dropping Y projects the 3D mesh points onto the X–Z drawing plane.
			var points = meshPoints?.ToDictionary(x => x.Key, x => new Point(x.Value.X, x.Value.Z));

			var verticesDict = result.MeshData.Vertices?.ToDictionary(x => x.Id, x => new Point(x.X, x.Z));
			var vertices3dDict = result.MeshData.Vertices?.ToDictionary(x => x.Id, x => (IPoint3D)x);

			var resultPoints = new List<KeyValuePair<Point, IList<TenzorData>>>();
			var areaPoint = new Point();
			foreach (var res in resultElement2Ds) {
				var verticesPathList = res.ContainerElement.CreateVerticesPathList(points, verticesDict);
				var elem = res.ContainerElement;

				foreach (var resultElement2DNode in res.GetResultNodes()) {
					if (resultElement2DNode == null)
						continue;
					var node = resultElement2DNode.ElenemtId;
					var point = new Point();
					// FEM elements look up the node's position in the vertex path. Polygon
					// elements read fixed nodes straight from the mesh points and find the others
					// by their index in VerticeIds.
					if (elem is IFemElement2D fem) point = verticesPathList[fem.IndexOfVertex(node)];
					else if (elem is IFemElement2DPoly pol) {
						if (resultElement2DNode.IsFixed)
							point = points[node];
						else
							point = verticesPathList[pol.VerticeIds.IndexOf(pol.VerticeIds.First(x => x == node))];
					}

					var mainValues = new MainValues(resultElement2DNode[5], resultElement2DNode[6], resultElement2DNode[7]);

					// areaPoint is passed by ref and shared by every iteration.
					var s2 = elem.GetMaxArea(result.MeshData.Points3D, vertices3dDict, ref areaPoint);

					if (double.IsNaN(distance)) {
						distance = s2.Item1;
					}
					else {
						distance = Math.Min(distance, s2.Item1);
					}

					if (m != Matrix.Identity) {
						point = m.Transform(point);
					}

					KeyValuePair<Point, IList<TenzorData>> kvp;
					// An index of 0 keeps only tension and 1 keeps only compression. Any other
					// value, such as -1, yields both entries.
					if (mainValueIndex < 0 || mainValueIndex > 1) {
						kvp = new KeyValuePair<Point, IList<TenzorData>>(point,
							new List<TenzorData> {
								new TenzorData(mainValues.MainAlpha, (double)mainValues.MainTension),
								new TenzorData(mainValues.MainBeta, (double)mainValues.MainCompression)
							});
						resultPoints.Add(kvp);
					}
					else {
						kvp = new KeyValuePair<Point, IList<TenzorData>>(point,
							new List<TenzorData> {
								mainValueIndex == 0 ? new TenzorData(mainValues.MainAlpha, (double) mainValues.MainTension) :
								new TenzorData(mainValues.MainBeta, (double) mainValues.MainCompression)
							});
						resultPoints.Add(kvp);
					}

					// The same pair instance is added to every scene whose element set contains
					// this element.
					foreach (var scene in map) {
						if (scene.Value.Contains(elem))
							map2[scene.Key].Add(kvp);
					}
				}
			}

			return resultPoints;
		}
	}
}
