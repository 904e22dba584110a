/*
 * Draws the 2D stress results of one nonlinear increment onto a set of scenes and returns a legend
 * plus the range it shows. Cut-series and load-series stresses are gathered for each distinct
 * member part. Nodes whose principal stresses pass the tension or pressure limit are kept. For
 * every type except Tenzors, load-node values become per-element colour data handed to each scene.
 * For every type except SurfaceLayer, principal-stress arrows are added to the scenes through
 * tensor presenters. Both branches read the shared per-scene element sets built first, so only
 * elements of parts shown in a scene are drawn there.
 */
namespace SyneLin.DRDesignPresenter
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Media;
	using CI.Common.UnitConverters;
	using CI.DataModel;
	using CI.DataModel.Data;
	using CI.Geometry3D;
	using CI.GraphicModel;
	using CI.GraphicModel.Mesh;
	using CI.Presentation;
	using CI.SceneDrw2D;
	using GALVENO.UI.Presentation2D;
	using GALVENO.UI.Presentation2D.Mesh.Misc;
	using SyneLin.DRDesign;
	using SyneLin.DRDesignCalculator;
	using SyneLin.DRDesignCalculator.Result;
	using AnalysisModel;
	using CI.Math;

	public static partial class DRResult2DPresenter
	{
		/// <summary>
		/// minValue, maxValue and sceneLegend stay at 0, 0 and null when scenes, model or result is
		/// null. They are only set by the colour branch or the Tenzors legend branch.
		/// </summary>
		public static void DrawSaTStress2(IDictionary<Scene2D, HashSet<MemberPart2D>> scenes, SaTType satType,
			IDRModel2D model, IDRDResultNonLinear result, Matrix matrix, int increment,
			double limitPressureValue, double limitTensionValue, double scale, bool onlyCheckedParts, PaletteType paletteType,
			out Scene2D sceneLegend, out double minValue, out double maxValue)
		{
			ResultElement2DNode minResultCut = null;
			ResultElement2DNode maxResultCut = null;
			ResultElement2DNode minResultSup = null;
			ResultElement2DNode maxResultSup = null;
			ResultElement2DNode minResultTenzor = null;
			ResultElement2DNode maxResultTenzor = null;
			// Reused for every arrow element: passed by ref to GetMaxRange, then overwritten with
			// the element centre.
			var localToGlobal = new Point();
			minValue = 0;
			maxValue = 0;
			sceneLegend = null;

			if (scenes == null)
				return;
			// Distinct makes a part that appears in several scenes get processed once.
			var sceneParts = scenes.SelectMany(item => item.Value).Distinct();
			IEnumerable<MemberPart2D> members = sceneParts;

			// ToList fixes the filtered set, because members is enumerated several times below.
			if (onlyCheckedParts)
				members = sceneParts.Where(item => item.IsChecked).ToList();

			if (model == null || members == null)
				return;
			if (result == null)
				return;
			var vertices = result.Model.Vertices;
			// Untransformed vertex positions by index, used later for element ranges and centres;
			// null when the model has no vertices.
			var pnts = vertices?.ToDictionary(vert => vert.Index, vert => vert.Position);

			// Every scene gets a set, even an empty one, so later lookups by scene key always find
			// an entry.
			var scene2D2Elements = new Dictionary<Scene2D, HashSet<IAnalysisElemBase>>();
			foreach (var scene in scenes)
				scene2D2Elements.Add(scene.Key, new HashSet<IAnalysisElemBase>());

			// Maps a FEM element id to the value GetMemberPart2Element gives its part, so nodes
			// can be grouped per part element.
			var it2element = new Dictionary<int, int>();
			var cutPart2Element = GetMemberPart2Element(members);
			var elementResultsCut = new List<ResultElement2D>();
			var elementResultsSupports = new List<ResultElement2D>();
			var elementResultsLoads = new List<ResultElement2D>();
			foreach (var part in members)
			{
				// The same cut-series result objects go into both the cut list and the list used
				// for arrows.
				var results = result.GetSeriesStress2D(part, increment);
				if (results != null)
				{
					var element = cutPart2Element[part];
					foreach (var e in results)
						it2element[e.Element.Id] = element;

					elementResultsCut.AddRange(results);
					elementResultsSupports.AddRange(results.Select(x => x));
				}

				var resultsLoads = result.GetSeriesStress2DLoads(part, increment);
				if (resultsLoads != null)
				{
					// Load elements are mapped here only when the part has no cut series;
					// otherwise their ids must already be mapped by the cut elements.
					if (results == null)
					{
						var element = cutPart2Element[part];
						foreach (var e in resultsLoads)
							it2element[e.Element.Id] = element;
					}

					elementResultsLoads.AddRange(resultsLoads);
				}

				// Only cut-series elements are registered with the scenes that show this part.
				var partScenes = scenes.Where(item => item.Value.Contains(part));
				if (results != null)
				{
					foreach (var e in results)
					{
						foreach (var scene in partScenes)
							scene2D2Elements[scene.Key].Add(e.Element);
					}
				}
			}

			// tenzors2Scene holds the arrow points for each scene, and tenzors2id holds each
			// scene's element id to colour data used by SetStressColors2.
			var tenzors2Scene = new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();
			var tenzors2id = new List<Tuple<Scene2D, Dictionary<int, ElementValuesBase>>>();
			foreach (var scene in scene2D2Elements)
			{
				tenzors2Scene.Add(scene.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
				tenzors2id.Add(new Tuple<Scene2D, Dictionary<int, ElementValuesBase>>(scene.Key,
					new Dictionary<int, ElementValuesBase>()));
			}

			var converter = new StressConverter();

			// The running extremes start at the infinities so the first value always replaces
			// them; they stay infinite when no node qualifies.
			var sMax = double.NegativeInfinity;
			var sMin = double.PositiveInfinity;
			// NaN marks that no element range has been read yet.
			var maxTenzor = double.NaN;
			GetMinMaxNodes(elementResultsCut, it2element, ref minResultCut, ref maxResultCut);
			GetMinMaxNodes(elementResultsLoads, it2element, ref minResultSup, ref maxResultSup);
			// For each part element, load nodes are keyed with NodeComparer so a cut node can find
			// its equal load node. AddNonExisting keeps the first node of a duplicate.
			var nodesPresRC = new Dictionary<int, IDictionary<ResultElement2DNode, ResultElement2DNode>>();

			foreach (var resultElement2D in elementResultsLoads)
			{
				IDictionary<ResultElement2DNode, ResultElement2DNode> dictNodes = null;
				var element = it2element[resultElement2D.Element.Id];
				if (!nodesPresRC.TryGetValue(element, out dictNodes))
				{
					dictNodes = new Dictionary<ResultElement2DNode, ResultElement2DNode>(new NodeComparer());
					nodesPresRC.Add(element, dictNodes);
				}

				foreach (var node in resultElement2D.Nodes)
				{
					dictNodes.AddNonExisting(node, node);
				}
			}

			// nodesPressure keeps the qualifying nodes of each part element with their governing
			// value; nodesRefine records the nodes already visited.
			var nodesPressure = new Dictionary<int, IDictionary<ResultElement2DNode, float>>();
			var nodesRefine = new Dictionary<int, HashSet<ResultElement2DNode>>();

			foreach (var re2D in elementResultsCut)
			{
				MainValues max = null;
				MainValues min2 = null;
				var element = it2element[re2D.Element.Id];
				IDictionary<ResultElement2DNode, float> nodesPressOuter;
				if (!nodesPressure.TryGetValue(element, out nodesPressOuter))
				{
					nodesPressOuter = new Dictionary<ResultElement2DNode, float>();
					nodesPressure[element] = nodesPressOuter;
				}

				HashSet<ResultElement2DNode> nodesRefineAdd;
				if (!nodesRefine.TryGetValue(element, out nodesRefineAdd))
				{
					nodesRefineAdd = new HashSet<ResultElement2DNode>();
					nodesRefine[element] = nodesRefineAdd;
				}

				foreach (var node in re2D.Nodes)
				{
					var node1 = new MainValues(node.GetStress(0), node.GetStress(1), node.GetStress(2));
					// max is the node with the largest Sigma1 above both zero and the tension
					// limit so far in this element. With a limit of 2 and Sigma1 values 1, 3 and
					// 2.5, the first node is skipped and max ends at 3.
					if (node1.Sigma1.IsGreater(0, 1e-10) && node1.Sigma1.IsGreaterOrEqual(limitTensionValue, 1e-10))
					{
						if (max == null)
						{
							max = node1;
						}
						else if (node1.Sigma1.IsGreater(max.Sigma1, 1e-10f))
						{
							max = node1;
						}
					}

					// min2 works the same way for Sigma2 below zero and below minus the pressure
					// limit.
					if (node1.Sigma2.IsLess(0, 1e-10) && node1.Sigma2.IsLessOrEqual(-limitPressureValue, 1e-10))
					{
						if (min2 == null)
						{
							min2 = node1;
						}
						else if (node1.Sigma2.IsLess(min2.Sigma2, 1e-10f))
						{
							min2 = node1;
						}
					}

					// Each node gets the running extreme at the moment it is visited, not its own
					// stress, and min2 takes precedence over max. With a pressure limit of 5 and
					// Sigma2 values -6 then -2, both nodes get -6. A skipped node stays in
					// nodesRefineAdd, so it is not retried by later elements of the same part
					// element.
					if (!nodesRefineAdd.Contains(node))
					{
						nodesRefineAdd.Add(node);
						var dist = 0f;
						if (min2 != null)
						{
							dist = min2.Sigma2;
							if ((!dist.IsLess(0, 1e-10) || !dist.IsLessOrEqual(-limitPressureValue, 1e-10)) &&
							    (!dist.IsGreater(0, 1e-10) || !dist.IsGreaterOrEqual(limitTensionValue, 1e-10)))
								continue;
						}
						else if (max != null)
						{
							dist = max.Sigma1;
							if ((!dist.IsLess(0, 1e-10) || !dist.IsLessOrEqual(-limitPressureValue, 1e-10)) &&
							    (!dist.IsGreater(0, 1e-10) || !dist.IsGreaterOrEqual(limitTensionValue, 1e-10)))
								continue;
						}
						else
							continue;

						nodesPressOuter.Add(node, dist);
					}
				}

				// Colour data is built only when the view is not the tensor-only view.
				if (satType != SaTType.Tenzors)
				{
					var go = false;
					IDictionary<ResultElement2DNode, ResultElement2DNode> dicNodes;
					// An element with no load nodes gets an empty dictionary, so no node matches
					// and go stays false.
					if (!nodesPresRC.TryGetValue(element, out dicNodes))
					{
						dicNodes = new Dictionary<ResultElement2DNode, ResultElement2DNode>(new NodeComparer());
						nodesPresRC.Add(element, dicNodes);
					}

					{
						ElementValuesBase dataElement = null;
						// A four-node element fills one slot per window direction whose id matches
						// the node: right 0, left 1, top 2, bottom 3. A node that matches none of
						// these also writes to slot 0.
						if (re2D.Element is IFemElement2D einfo)
						{
							dataElement = new ElementValuesBase();

							foreach (var node in re2D.Nodes)
							{
								var nodeId = node.NodeId;
								var distance = 0f;
								if (nodesPressOuter.ContainsKey(node) && dicNodes.TryGetValue(node, out var loadNode))
								{
									go = true;
									// The stress is read from the load-series node that is equal
									// under NodeComparer, not from the cut-series node. A node the
									// loads series has no match for is skipped and stays at zero.
									distance = loadNode.GetStress(1);
									sMin = Math.Min(sMin, distance);
									sMax = Math.Max(sMax, distance);
								}

								var position = 0;
								if (einfo.WindowToRight == nodeId)
									position = 0;
								else if (einfo.WindowToLeft == nodeId)
									position = 1;
								else if (einfo.WindowToTop == nodeId)
									position = 2;
								else if (einfo.WindowToBottom == nodeId)
									position = 3;
								dataElement[position] = new Tuple<int, float>(nodeId, distance);
							}
						}
						else if (re2D.Element is IFemElement2DPoly)
						{
							// For a polygon element the first node is the centre value, and nodes
							// 1..Count-1 go to slots 0..Count-2.
							dataElement = new ElementPolyValues(re2D.Nodes.Count - 1);
							for (int index = 0; index < re2D.Nodes.Count; index++)
							{
								var node = re2D.Nodes[index];
								var nodeId = node.NodeId;
								var distance = 0f;
								if (nodesPressOuter.ContainsKey(node) && dicNodes.TryGetValue(node, out var loadNode))
								{
									go = true;
									distance = loadNode.GetStress(1);
									sMin = Math.Min(sMin, distance);
									sMax = Math.Max(sMax, distance);
								}

								if (index == 0)
									(dataElement as ElementPolyValues).CenterValue = new Tuple<int, float>(nodeId, distance);
								else
									dataElement[index - 1] = new Tuple<int, float>(nodeId, distance);
							}
						}

						// Data is stored only if at least one node carried a load value, and only
						// for scenes that contain this element.
						if (go)
						{
							foreach (var scene in tenzors2id)
							{
								if (!scene2D2Elements[scene.Item1].Contains(re2D.Element))
									continue;

								scene.Item2[re2D.Element.Id] = dataElement;
							}
						}
					}
				}
			}

			// The tensor view uses a fixed 0..1 range. Other types keep the extremes gathered in
			// the loop above.
			if (satType == SaTType.Tenzors)
			{
				sMin = 0;
				sMax = 1;
			}
			if (satType != SaTType.Tenzors)
			{
				IDictionary<int, IPoint3D> pntConverter = null;
				IDictionary<int, IPoint3D> vpntConverter = null;
				// An identity matrix uses the model points as they are. Otherwise X and Y are
				// transformed and Z is kept.
				if (matrix.IsIdentity)
				{
					pntConverter = result.Model.Points?.ToDictionary(p => p.Id, p => p);
					vpntConverter = result.Model.Vertices?.ToDictionary(vert => vert.Index, vert => vert.Position);
				}
				else
				{
					var convert = new Func<IPoint3D, IPoint3D>(p =>
					{
						var transformed = matrix.Transform(new Point(p.X, p.Y));
						return new Point3D(transformed.X, transformed.Y, p.Z);
					});
					pntConverter = result.Model.Points?.ToDictionary(p => p.Id, convert);
					vpntConverter = result.Model.Vertices?.ToDictionary(vert => vert.Index, vert => convert(vert.Position));
				}

				// If no node qualified, the range collapses to 0..0 instead of infinities.
				if (double.IsInfinity(sMin))
					sMin = 0;
				if (double.IsInfinity(sMax))
					sMax = 0;
				foreach (var scene in tenzors2id)
				{
					// The scenes are coloured with the unclamped range; only the returned range
					// and the legend use the clamped values below.
					scene.Item1.SetStressColors2(pntConverter, vpntConverter, scene2D2Elements[scene.Item1].ToList(), scene.Item2,
						sMin, sMax, 1.0, true, 10);
				}

				// With a tension limit of 3 and sMax 2, the legend maximum becomes 0.
				if (sMax < limitTensionValue)
					sMax = 0;
				if (sMin > -limitPressureValue)
					sMin = 0;
				minValue = sMin;
				maxValue = sMax;
				sceneLegend = SceneDrw2DHelper.PrepareLegend(sMin, sMax, converter,
					$"{PresentationResources.Instance["G_Legend_Stresses2D"]} [{converter.VerboseSymbol}]", string.Empty, false,
					-0.005, 16, false);
			}

			var minAll = double.PositiveInfinity;
			var maxAll = double.NegativeInfinity;
			// Global queries without an increment, and CaseGlobal queries the last increment. Each
			// merges the von Mises and maximal principal extremes; any other palette type leaves
			// both values infinite.
			if (paletteType == PaletteType.Global)
			{
				var resultsAllCut = result.GetMinMaxSeriesStress2D(Element2DValue.VonMises, Element2DValueType.Global, members);
				if (resultsAllCut.Any(item => item.IsMaximum))
					maxAll = resultsAllCut.First(item => item.IsMaximum).Value;
				if (resultsAllCut.Any(item => item.IsMinimum))
					minAll = resultsAllCut.First(item => item.IsMinimum).Value;

				resultsAllCut = result.GetMinMaxSeriesStress2D(Element2DValue.MaximalPrincipalStress, Element2DValueType.Global,
					members);
				if (resultsAllCut.Any(item => item.IsMaximum))
					maxAll = Math.Max(maxAll, resultsAllCut.First(item => item.IsMaximum).Value);
				if (resultsAllCut.Any(item => item.IsMinimum))
					minAll = Math.Min(minAll, resultsAllCut.First(item => item.IsMinimum).Value);
			}
			else if (paletteType == PaletteType.CaseGlobal)
			{
				var resultsAllCut = result.GetMinMaxSeriesStress2D(Element2DValue.VonMises, Element2DValueType.Global, members,
					result.TotalIncrements - 1);
				if (resultsAllCut.Any(item => item.IsMaximum))
					maxAll = resultsAllCut.First(item => item.IsMaximum).Value;
				if (resultsAllCut.Any(item => item.IsMinimum))
					minAll = resultsAllCut.First(item => item.IsMinimum).Value;

				resultsAllCut = result.GetMinMaxSeriesStress2D(Element2DValue.MaximalPrincipalStress, Element2DValueType.Global,
					members, result.TotalIncrements - 1);
				if (resultsAllCut.Any(item => item.IsMaximum))
					maxAll = Math.Max(maxAll, resultsAllCut.First(item => item.IsMaximum).Value);
				if (resultsAllCut.Any(item => item.IsMinimum))
					minAll = Math.Min(minAll, resultsAllCut.First(item => item.IsMinimum).Value);
			}

			// Arrows are drawn for every type except SurfaceLayer.
			if (satType != SaTType.SurfaceLayer)
			{
				Rect rectTenzor = new Rect();
				foreach (var part in members)
				{
					if (part.ConcreteSurface != null)
						rectTenzor.Union(part.ConcreteSurface.Contour.GetBoundingRect());
				}

				TenzorPallete palleteType = TenzorPallete.Progressive;
				if (satType == SaTType.Tenzors)
					palleteType = TenzorPallete.Symmetric;

				// Unlike the earlier calls, this overload takes no element-id map.
				GetMinMaxNodes(elementResultsSupports, ref minResultTenzor, ref maxResultTenzor);
				foreach (var re2D in elementResultsSupports)
				{
					// maxTenzor becomes the largest range Item1 over all arrow elements; the
					// presenter receives 2.5 times it.
					var range = ModelHelpers.GetMaxRange(re2D.Element, result.Model.Elements, pnts, ref localToGlobal);
					if (double.IsNaN(maxTenzor))
						maxTenzor = range.Item1;
					else
						maxTenzor = Math.Max(maxTenzor, range.Item1);

					// Only the first node's stresses stand for the whole element.
					var firstNode = re2D.Nodes.FirstOrDefault();
					var main1 = new MainValues(firstNode.GetStress(0), firstNode.GetStress(1), firstNode.GetStress(2));
					localToGlobal = ModelHelpers.GetElementCenter(re2D.Element, result.Model.Elements, pnts);
					if (!matrix.IsIdentity)
						localToGlobal = matrix.Transform(localToGlobal);

					// The Sigma2 arrow is added when Sigma2 passes either limit. The Sigma1 arrow
					// is tested only inside this branch, so Sigma1 alone never produces an arrow.
					// Both arrows share the element centre.
					if (main1.Sigma2.IsLess(0, 0.0000000001) && main1.Sigma2.IsLessOrEqual(-limitPressureValue, 0.0000000001) ||
					    main1.Sigma2.IsGreater(0, 0.0000000001) && main1.Sigma2.IsGreaterOrEqual(limitTensionValue, 0.0000000001))
					{
						var point = localToGlobal;
						var listData = new List<TenzorData>();
						listData.Add(new TenzorData(main1.PrincipalStress2, (double)Math.Abs(main1.Sigma2)));
						var tenzor = new KeyValuePair<Point, IList<TenzorData>>(point, listData);
						foreach (var scene in scene2D2Elements)
						{
							if (!scene.Value.Contains(re2D.Element))
								continue;

							tenzors2Scene[scene.Key].Add(tenzor);
						}

						if (main1.Sigma1.IsLess(0, 0.0000000001) && main1.Sigma1.IsLessOrEqual(-limitPressureValue, 0.0000000001) ||
						    main1.Sigma1.IsGreater(0, 0.0000000001) && main1.Sigma1.IsGreaterOrEqual(limitTensionValue, 0.0000000001))
						{
							point = localToGlobal;
							listData = new List<TenzorData>();
							listData.Add(new TenzorData(main1.PrincipalStress1, (double)Math.Abs(main1.Sigma1)));
							tenzor = new KeyValuePair<Point, IList<TenzorData>>(point, listData);
							foreach (var scene in scene2D2Elements)
							{
								if (!scene.Value.Contains(re2D.Element))
									continue;

								tenzors2Scene[scene.Key].Add(tenzor);
							}
						}
					}
				}

				foreach (var scene in tenzors2Scene)
				{
					// One presenter is added to every scene, even when its arrow list is empty.
					var presenter = new TenzorPresenter2D(scene.Value, 2.5 * maxTenzor, scale, palleteType, minAll, maxAll,
						-0.0003, 1d);
					if (satType == SaTType.Tenzors)
						presenter.IsMonochrome = true;

					scene.Key.AddPresenter(presenter);
				}

				if (satType == SaTType.Tenzors)
				{
					// sMin and sMax are 0 and 1 here, so a tension limit above 1 turns the legend
					// maximum to 0. The label still shows the stress converter's symbol.
					if (sMax < limitTensionValue)
						sMax = 0;
					if (sMin > -limitPressureValue)
						sMin = 0;
					minValue = 0.0;
					maxValue = 1d;
					var checkConverter = new CheckValueConverter();
					sceneLegend = SceneDrw2DHelper.PrepareLegend(sMin, sMax, checkConverter,
						$"{PresentationResources.Instance["G_Legend_Stresses2D"]} [{converter.VerboseSymbol}]", string.Empty, false,
						-0.005, 16, false);
				}
			}
		}
	}
}
