/*
 * Draws 2D stress results for a set of scenes. DrawStress gathers the result elements of the
 * selected member parts at one increment and records which visible scenes show each element's
 * mesh. It then hands the elements to CreateResultScene for the colour map and legend. It takes
 * one of three paths by the requested value: stress components with principal stresses, Kc with
 * Rfs, or equivalent stress. Each path can add tensor arrows per scene through TenzorPresenter2D,
 * scaled against principal-stress maxima of the last increment. For principal stresses the node
 * components are overwritten in place before CreateResultScene runs, so that order must hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using AnalysisModel;
using AnalysisModel.ResultData;
using CI.BasicTypes;
using CI.Common;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Presentation.Main;
using CI.PresentationStrategy;
using CI.Presentation2D;
using CI.Presentation2D.Mesh;
using CI.Presentation2D.Mesh.Isolines;
using CI.Presentation2D.Mesh.Misc;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter.Isolines;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;

namespace SyneLin.DRDesignPresenter
{
	public static partial class DRResult2DPresenter
	{
		#region (public) Static methods: Stresses

		/// <summary>
		/// Returns early with a null legend when scenes, model or result is null. Every handled
		/// value ends in a return, so only a value outside the components, principal stresses, Kc,
		/// Rfs and SigEq reaches the exception at the end. The legend scene is the one produced by
		/// the chosen path's CreateResultScene call.
		/// </summary>
		public static void DrawStress(IDictionary<Scene2D, HashSet<MemberPart2D>> scenes,
			TypeValueStresses2D valueStress, TypeLocationResult2D location, bool arrows,
			IDRModel2D model, IDRDResultNonLinear result, Matrix matrix, int increment, bool onlyCheckedParts,
			PaletteType paletteType, out Scene2D sceneLegend)
		{
			sceneLegend = null;

			if(scenes == null)
			{
				return;
			}

			// A part shown in several scenes is handled once. With onlyCheckedParts only parts
			// marked IsVisibleInGraphic remain, and ToList fixes that selection for the repeated
			// enumerations below.
			var visibleParts = scenes.SelectMany(x => x.Value).Distinct();
			IEnumerable<MemberPart2D> membersTmp = visibleParts;
			if(onlyCheckedParts)
			{
				membersTmp = visibleParts.Where(x => x.IsVisibleInGraphic).ToList();
			}

			if(model == null || membersTmp == null)
			{
				return;
			}

			if(result == null)
			{
				return;
			}

			// Vertex positions keyed by Id, used to anchor arrows at each element's point; the ?.
			// yields null instead of calling ToDictionary when GetVertices returns null.
			Dictionary<int, IPoint3D> vertices = IModelBaseExtensions.GetVertices(result.Model)?.ToDictionary(x => x.Id, x => (IPoint3D)x.VertexValue);

			List<ResultElement2D> elements = new List<ResultElement2D>();
			IDictionary<Scene2D, HashSet<IAnalysisElemBase>> meshes = new Dictionary<Scene2D, HashSet<IAnalysisElemBase>>();
			StressConverter converter = new StressConverter();

			if(valueStress == TypeValueStresses2D.Sigx || valueStress == TypeValueStresses2D.Sigy ||
				valueStress == TypeValueStresses2D.Sigxy || valueStress == TypeValueStresses2D.Sig1 ||
				valueStress == TypeValueStresses2D.Sig2)
			{
				// Per-element averaged arrows are used only for principal stresses at node
				// location; with arrows on at any other location, arrows come from the first
				// unconverted node of each element in the loop further down.
				bool arrowsPaint = arrows && location == TypeLocationResult2D.Node &&
					(valueStress == TypeValueStresses2D.Sig1 || valueStress == TypeValueStresses2D.Sig2);

				List<ResultElement2D> arrowsElements = arrowsPaint ? new List<ResultElement2D>() : null;

				foreach(KeyValuePair<Scene2D, HashSet<MemberPart2D>> item in scenes)
				{
					// Every scene gets a mesh set, hidden ones included, so the meshes[item.Key]
					// lookups below never miss.
					meshes.Add(item.Key, new HashSet<IAnalysisElemBase>());
				}

				// Maps each element's MeshLocalHash to its member's index; Add throws on a
				// repeated hash, so hashes must be unique across all chosen members.
				IDictionary<int, int> meshLocalHashes = new Dictionary<int, int>();

				IDictionary<MemberPart2D, int> memberIndexes = GetMemberIndexes(membersTmp);
				foreach(MemberPart2D member in membersTmp)
				{
					// The ?? turns a missing result into an empty sequence, so the member is still
					// walked but contributes no elements.
					IEnumerable<ResultElement2D> resultElements = result.GetElementResult(member, increment) ?? Enumerable.Empty<ResultElement2D>();
					if(resultElements != null)
					{
						int baseIndex = memberIndexes[member];

						foreach(ResultElement2D element in resultElements)
						{
							meshLocalHashes.Add(element.TopologyData.MeshLocalHash, baseIndex);
						}

						elements.AddRange(resultElements);
						if(arrowsPaint)
						{
							arrowsElements.AddRange(resultElements.Select(x => x));
						}
					}

					// This lazy query is re-run for each element: only visible scenes that hold
					// this member receive its meshes.
					IEnumerable<KeyValuePair<Scene2D, HashSet<MemberPart2D>>> visibleScenes =
						scenes.Where(x => x.Value.Contains(member) && x.Key.IsVisible);

					// A member with no results gives an empty sequence, so this loop adds no
					// meshes for it.
					foreach(ResultElement2D element in resultElements)
					{
						foreach(KeyValuePair<Scene2D, HashSet<MemberPart2D>> item in visibleScenes)
						{
							meshes[item.Key].Add(element.TopologyData);
						}
					}
				}

				if(valueStress == TypeValueStresses2D.Sigx || valueStress == TypeValueStresses2D.Sigy ||
					valueStress == TypeValueStresses2D.Sigxy)
				{
					ResultElement2DNode minNode = null;
					ResultElement2DNode maxNode = null;

					switch(location)
					{
						case TypeLocationResult2D.Node:
							GetMinMaxNodeResult(elements, meshLocalHashes, out minNode, out maxNode);
							break;
						case TypeLocationResult2D.Gauss:
							GetMinMaxGaussResult(elements, out minNode, out maxNode);
							break;
						case TypeLocationResult2D.Axial:
							GetMinMaxAxialResult(elements, out minNode, out maxNode);
							break;
						case TypeLocationResult2D.Element:
							GetMinMaxElementResult(elements, meshLocalHashes, out minNode, out maxNode);
							break;
						case TypeLocationResult2D.Center:
							GetMinMaxCenterResult(elements, out minNode, out maxNode);
							break;
						case TypeLocationResult2D.Values:
							GetMinMaxValues(elements, meshLocalHashes, out minNode, out maxNode);
							break;
					}

					// The palette index picks which node component CreateResultScene colours: 0, 1
					// and 2 for the x, y and shear components.
					int tenzorPaletteIndex = 0;
					string tenzorPaletteTitle = "";
					switch(valueStress)
					{
						case TypeValueStresses2D.Sigx:
							tenzorPaletteIndex = 0;
							tenzorPaletteTitle = Messages.CommandDRDesignStressesPalette1;
							break;
						case TypeValueStresses2D.Sigy:
							tenzorPaletteIndex = 1;
							tenzorPaletteTitle = Messages.CommandDRDesignStressesPalette2;
							break;
						case TypeValueStresses2D.Sigxy:
							tenzorPaletteIndex = 2;
							tenzorPaletteTitle = Messages.CommandDRDesignStressesPalette3;
							break;
					}

					double limitMax;
					double limitMin;

					// ApplyPaletteRange returns the colour limits for the palette type from the
					// results of the chosen members.
					ApplyPaletteRange(paletteType, result, valueStress.GetElement2DValue(),
						location.GetElement2DValueType(), membersTmp, out limitMin, out limitMax);

					// The converter's text for 1.0 with the Tonf_cm2 parameter is formatted into
					// the legend title; the second limit pair is left open at minus and plus
					// infinity.
					CreateResultScene(elements, result, tenzorPaletteIndex, tenzorPaletteTitle,
						string.Format(Messages.CommandDRDesignStressesLegendTitle, converter.Convert(1.0, typeof(string), Messages.Tonf_cm2,
							null)), converter, meshes, matrix, limitMin, limitMax,
						double.NegativeInfinity, double.PositiveInfinity, false, false, 0, out sceneLegend, null, -1);
					return;
				}

				if(valueStress == TypeValueStresses2D.Sig1 || valueStress == TypeValueStresses2D.Sig2)
				{
					// Index 0 selects the first principal value A and index 1 the second value C,
					// matching the node slots overwritten below.
					int tenzorPaletteIndex = 0;
					string tenzorPaletteTitle = "";
					switch(valueStress)
					{
						case TypeValueStresses2D.Sig1:
							tenzorPaletteIndex = 0;
							tenzorPaletteTitle = Messages.CommandDRDesignStressesPalette4;
							break;
						case TypeValueStresses2D.Sig2:
							tenzorPaletteIndex = 1;
							tenzorPaletteTitle = Messages.CommandDRDesignStressesPalette5;
							break;
					}

					IDictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> ellipsesObjects =
						new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();

					foreach(KeyValuePair<Scene2D, HashSet<IAnalysisElemBase>> item in meshes)
					{
						ellipsesObjects.Add(item.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
					}

					IList<KeyValuePair<Point, IList<TenzorData>>> allEllipses = new List<KeyValuePair<Point, IList<TenzorData>>>();
					// Neighbouring elements can share nodes; checkNodes makes each node convert
					// once, since a second pass would treat already-principal values as
					// components.
					HashSet<ResultElement2DNode> checkNodes = new HashSet<ResultElement2DNode>();
					Dictionary<ResultElement2DNode, MainValues> nodeMainValues = new Dictionary<ResultElement2DNode, MainValues>();
					foreach(ResultElement2D element in elements)
					{
						// Limits the arrows built in this loop to one per element.
						bool arrowPaint = true;
						MainValues mainValues = null;

						foreach(ResultElement2DNode node in element.Nodes)
						{
							if(checkNodes.Contains(node))
							{
								continue;
							}

							// Principal values are computed from the node's three stored
							// components.
							mainValues = new MainValues(node[0], node[1], node[2]);

							// Runs only when arrows are wanted but the location is not Node. The
							// arrow uses the element's first unconverted node, so an element whose
							// nodes were all converted by earlier elements gets no arrow.
							if(!arrowsPaint && arrows && arrowPaint)
							{
								// Sig1 draws along the Y vector with value A; Sig2 draws along the
								// X vector with value C.
								Vector vector = tenzorPaletteIndex == 0 ? GetVectorY(mainValues) : GetVectorX(mainValues);
								double value = tenzorPaletteIndex == 0 ? GetValue(mainValues.A) : GetValue(mainValues.C);
								// The arrow anchors at the element's vertex point, moved into
								// scene space by the matrix unless it is the identity.
								Point point = GetVerticePoint(element.TopologyData, result.Model, vertices);
								if(!matrix.IsIdentity)
								{
									point = matrix.Transform(point);
								}
								List<TenzorData> angles = new List<TenzorData> { new TenzorData(vector, value) };
								KeyValuePair<Point, IList<TenzorData>> tmpAllAngles = new KeyValuePair<Point, IList<TenzorData>>(point, angles);
								allEllipses.Add(tmpAllAngles);

								// The arrow is added to each scene whose mesh set holds this
								// element, so scenes that were hidden get none.
								foreach(KeyValuePair<Scene2D, HashSet<IAnalysisElemBase>> item in meshes)
								{
									if(item.Value.Contains(element.TopologyData))
									{
										ellipsesObjects[item.Key].Add(tmpAllAngles);
									}
								}

								arrowPaint = false;
							}

							// Overwrites slots 0 and 1 with A and C so CreateResultScene colours
							// the principal value chosen by the palette index. The unconverted
							// results stay available in nodeMainValues for the averaged arrows.
							node[0] = mainValues.A;
							node[1] = mainValues.C;
							nodeMainValues[node] = mainValues;
							checkNodes.Add(node);
						}
					}

					ResultElement2DNode minNode = null;
					ResultElement2DNode maxNode = null;

					switch(location)
					{
						case TypeLocationResult2D.Node:
							GetMinMaxNodeResult(elements, meshLocalHashes, out minNode, out maxNode);
							break;
						case TypeLocationResult2D.Gauss:
							GetMinMaxGaussResult(elements, out minNode, out maxNode);
							break;
						case TypeLocationResult2D.Axial:
							GetMinMaxAxialResult(elements, out minNode, out maxNode);
							break;
						case TypeLocationResult2D.Element:
							GetMinMaxElementResult(elements, meshLocalHashes, out minNode, out maxNode);
							break;
						case TypeLocationResult2D.Center:
							GetMinMaxCenterResult(elements, out minNode, out maxNode);
							break;
						case TypeLocationResult2D.Values:
							GetMinMaxValues(elements, meshLocalHashes, out minNode, out maxNode);
							break;
					}

					double limitMax;
					double limitMin;

					ApplyPaletteRange(paletteType, result, valueStress.GetElement2DValue(),
						location.GetElement2DValueType(), membersTmp, out limitMin, out limitMax);

					// Runs after the in-place overwrite, so the colour map shows principal values
					// rather than raw components.
					CreateResultScene(elements, result, tenzorPaletteIndex, tenzorPaletteTitle,
						string.Format(Messages.CommandDRDesignStressesLegendTitle, converter.Convert(1.0, typeof(string), Messages.Tonf_cm2,
							null)), converter, meshes, matrix, limitMin, limitMax,
						double.NegativeInfinity, double.PositiveInfinity, false, false, 0, out sceneLegend, null, -1);

					if(arrows)
					{
						if(arrowsPaint)
						{
							GetMinMaxGaussResult(arrowsElements, out minNode, out maxNode);
							foreach(ResultElement2D item in arrowsElements)
							{
								// Elements without nodes get no arrow, which also keeps the
								// 1/Count factor below from dividing by zero.
								ResultElement2DNode tmpNode = item.Nodes.FirstOrDefault();
								if(tmpNode == null)
								{
									continue;
								}

								// The element's arrow comes from the mean of its nodes' values.
								// For example, 4 nodes are summed and then multiplied by 1/4.
								// The values used are those computed from the nodes' stored
								// components before they were overwritten above.
								MainValues mainValues = new MainValues(0, 0, 0);
								foreach(ResultElement2DNode node in item.Nodes)
								{
									// arrowsElements holds the same elements as the conversion
									// loop, so every node here was stored in nodeMainValues.
									mainValues.Add(nodeMainValues[node]);
								}

								mainValues.Multiply(1f / item.Nodes.Count);

								Vector vector = tenzorPaletteIndex == 0
									? GetVectorY(mainValues)
									: GetVectorX(mainValues);
								double value = tenzorPaletteIndex == 0 ? GetValue(mainValues.A) : GetValue(mainValues.C);
								Point point = GetVerticePoint(item.TopologyData, result.Model, vertices);
								if(!matrix.IsIdentity)
								{
									point = matrix.Transform(point);
								}

								List<TenzorData> angles = new List<TenzorData> { new TenzorData(vector, value) };

								KeyValuePair<Point, IList<TenzorData>> tmpAllAngles = new KeyValuePair<Point, IList<TenzorData>>(point, angles);
								allEllipses.Add(tmpAllAngles);
								foreach(KeyValuePair<Scene2D, HashSet<IAnalysisElemBase>> scene in meshes)
								{
									if(scene.Value.Contains(item.TopologyData))
									{
										ellipsesObjects[scene.Key].Add(tmpAllAngles);
									}
								}
							}
						}

						// The limits restart unbounded; only the Global and CaseGlobal palettes
						// fill them from results.
						limitMax = double.NegativeInfinity;
						limitMin = double.PositiveInfinity;
						double sizeMax = 0;
						foreach(KeyValuePair<Scene2D, HashSet<IAnalysisElemBase>> item in meshes)
						{
							// The arrow base size is 5% of the larger side of the largest scene
							// bounds; bounds of 200 by 100 give 10.
							System.Windows.Rect bounds = item.Key.GetBounds();
							sizeMax = Math.Max(sizeMax, Math.Max(bounds.Width, bounds.Height) * 0.05);
						}

						// Gauss location reads results per element, every other location per node.
						Element2DValueType valueType = location == TypeLocationResult2D.Gauss
							? Element2DValueType.Element
							: Element2DValueType.Node;

						// The default scale reference is the ultimate principal stress at the last
						// increment.
						IEnumerable<MinMaxValue2D> principalStressData = result.GetUltimeteElementResult(
							valueStress == TypeValueStresses2D.Sig1 ? Element2DValue.PrincipalStress1 : Element2DValue.PrincipalStress2,
							valueType, membersTmp, result.IncrementsCount - 1);

						if(paletteType == PaletteType.Global)
						{
							// Global replaces the reference with results over the whole result
							// set; each limit is the Value of the first entry that has max or min
							// data respectively.
							principalStressData = result.GetElementResult(valueStress.GetElement2DValue(),
								location.GetElement2DValueType(), membersTmp);

							if(principalStressData.Any(x => x.MaxData.Any()))
							{
								limitMax = principalStressData.First(x => x.MaxData.Any()).Value;
							}

							if(principalStressData.Any(x => x.MinData.Any()))
							{
								limitMin = principalStressData.First(x => x.MinData.Any()).Value;
							}
						}
						else if(paletteType == PaletteType.CaseGlobal)
						{
							// CaseGlobal reads the requested value and location type at the last
							// increment.
							principalStressData = result.GetUltimeteElementResult(valueStress.GetElement2DValue(),
								location.GetElement2DValueType(), membersTmp,
								result.IncrementsCount - 1);

							if(principalStressData.Any(x => x.MaxData.Any()))
							{
								limitMax = principalStressData.First(x => x.MaxData.Any()).Value;
							}

							if(principalStressData.Any(x => x.MinData.Any()))
							{
								limitMin = principalStressData.First(x => x.MinData.Any()).Value;
							}
						}

						if(principalStressData.Any())
						{
							double max = principalStressData.Max(x => x.Value);

							// Scaling is skipped when there are no arrows or the reference maximum
							// is about zero, which would divide by zero.
							if(allEllipses.Count > 0 && !(Math.Abs(max) < 0.000000001))
							{
								if(double.IsInfinity(limitMax))
								{
									// With no palette maximum, the largest arrow value takes its
									// place.
									limitMax = allEllipses.Max(x => x.Value.Max(y => y.Value));
								}

								// Arrows scale by current limit over reference: base size 10,
								// limitMax 2 and max 4 give 5.
								sizeMax *= limitMax / max;
							}
						}

						foreach(KeyValuePair<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> item in ellipsesObjects)
						{
							// Each scene gets one presenter over its own arrow list, sharing the
							// size and limits found above.
							TenzorPresenter2D tmpAngles = new TenzorPresenter2D(item.Value, sizeMax, 1.0, default(TenzorPallete), limitMin, limitMax, -4.0E-4, 1.0);
							item.Key.Add(tmpAngles);
						}
					}

					return;
				}
			}

			if(valueStress == TypeValueStresses2D.Kc || valueStress == TypeValueStresses2D.Rfs)
			{
				string tenzorPaletteTitle = "";
				int tenzorPaletteIndex = 0;
				double limitMin = double.NegativeInfinity;
				double limitMax = double.PositiveInfinity;

				// Rfs uses the pressure converter; Kc uses the plain value converter for its
				// legend text.
				IValueConverter convs = new PressureConverter();
				if(valueStress == TypeValueStresses2D.Kc)
				{
					convs = new ValueConverter();
				}

				foreach(KeyValuePair<Scene2D, HashSet<MemberPart2D>> item in scenes)
				{
					meshes.Add(item.Key, new HashSet<IAnalysisElemBase>());
				}

				IDictionary<int, int> meshLocalHashes = new Dictionary<int, int>();

				IDictionary<MemberPart2D, int> memberIndexes = GetMemberIndexes(membersTmp);
				foreach(MemberPart2D member in membersTmp)
				{
					// Kc element results feed both the Kc and the Rfs display.
					IEnumerable<ResultElement2D> resultElements =
						result.GetKcElementResult(member, increment) ?? Enumerable.Empty<ResultElement2D>();
					if(resultElements != null)
					{
						int baseIndex = memberIndexes[member];

						foreach(ResultElement2D element in resultElements)
						{
							meshLocalHashes.Add(element.TopologyData.MeshLocalHash, baseIndex);
						}

						elements.AddRange(resultElements);
					}

					IEnumerable<KeyValuePair<Scene2D, HashSet<MemberPart2D>>> visibleScenes =
						scenes.Where(x => x.Value.Contains(member) && x.Key.IsVisible);
					foreach(ResultElement2D element in resultElements)
					{
						foreach(KeyValuePair<Scene2D, HashSet<MemberPart2D>> item in visibleScenes)
						{
							meshes[item.Key].Add(element.TopologyData);
						}
					}
				}

				switch(valueStress)
				{
					case TypeValueStresses2D.Kc:
						tenzorPaletteTitle = Messages.CommandDRDesignStressesPalette7;
						tenzorPaletteIndex = 0;

						// If Kc is not limited to positive values, Values location is always used.
						// Otherwise Element and Values swap, and Axial and Center swap, before the
						// min/max lookup.
						if(!PositiveValuesKc)
						{
							location = TypeLocationResult2D.Values;
						}
						else if(location == TypeLocationResult2D.Element)
						{
							location = TypeLocationResult2D.Values;
						}
						else if(location == TypeLocationResult2D.Values)
						{
							location = TypeLocationResult2D.Element;
						}
						else if(location == TypeLocationResult2D.Axial)
						{
							location = TypeLocationResult2D.Center;
						}
						else if(location == TypeLocationResult2D.Center)
						{
							location = TypeLocationResult2D.Axial;
						}

						break;
					case TypeValueStresses2D.Rfs:
						tenzorPaletteTitle = Messages.CommandDRDesignStressesPalette6;
						tenzorPaletteIndex = 1;
						// Rfs gets a fixed second range from 0 to 10.
						limitMin = 0.0;
						limitMax = 10.0;
						break;
				}

				ResultElement2DNode minNode = null;
				ResultElement2DNode maxNode = null;

				switch(location)
				{
					case TypeLocationResult2D.Node:
						GetMinMaxNodeResult(elements, meshLocalHashes, out minNode, out maxNode);
						break;
					case TypeLocationResult2D.Gauss:
						GetMinMaxGaussResult(elements, out minNode, out maxNode);
						break;
					case TypeLocationResult2D.Axial:
						GetMinMaxAxialResult(elements, out minNode, out maxNode);
						break;
					case TypeLocationResult2D.Element:
						GetMinMaxElementResult(elements, meshLocalHashes, out minNode, out maxNode);
						break;
					case TypeLocationResult2D.Center:
						GetMinMaxCenterResult(elements, out minNode, out maxNode);
						break;
					case TypeLocationResult2D.Values:
						GetMinMaxValues(elements, meshLocalHashes, out minNode, out maxNode);
						break;
				}

				// Kc colour limits are fixed to 0 to 1. Rfs takes palette limits only for Global
				// or CaseGlobal and otherwise keeps this inverted pair, max at minus infinity and
				// min at plus infinity.
				double limitMaxAux = double.NegativeInfinity;
				double limitMinAux = double.PositiveInfinity;
				if(valueStress == TypeValueStresses2D.Kc)
				{
					limitMaxAux = 1.0;
					limitMinAux = 0.0;
				}
				else if(paletteType == PaletteType.Global || paletteType == PaletteType.CaseGlobal)
				{
					ApplyPaletteRange(paletteType, result, valueStress.GetElement2DValue(),
						location.GetElement2DValueType(), membersTmp, out limitMinAux, out limitMaxAux);
				}

				CreateResultScene(elements, result, tenzorPaletteIndex, tenzorPaletteTitle,
					string.Format(Messages.CommandDRDesignStressesLegendTitle, convs.Convert(1.0, typeof(string), Messages.Tonf_cm2,
						null)), convs, meshes, matrix, limitMinAux, limitMaxAux, limitMin, limitMax,
					true, valueStress == TypeValueStresses2D.Kc, 0, out sceneLegend, null, -1);

				if(arrows)
				{
					IDictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> ellipsesObjects =
						new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();
					foreach(KeyValuePair<Scene2D, HashSet<IAnalysisElemBase>> item in meshes)
					{
						ellipsesObjects.Add(item.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
					}

					double maxNodeValue;
					// CollectTenzorPoints2 fills the per-scene lists and returns every arrow
					// point, with the largest node value as base size; it works from scenes and
					// onlyCheckedParts rather than membersTmp.
					IList<KeyValuePair<Point, IList<TenzorData>>> allAngles = CollectTenzorPoints2(scenes,
						result, increment,
						-1, ellipsesObjects, matrix, onlyCheckedParts, out maxNodeValue);
					Element2DValueType valueType = location == TypeLocationResult2D.Gauss
						? Element2DValueType.Element
						: Element2DValueType.Node;

					IEnumerable<MinMaxValue2D> principalStress1Data = result.GetUltimeteElementResult(
						Element2DValue.PrincipalStress1, valueType, membersTmp,
						result.IncrementsCount - 1);

					IEnumerable<MinMaxValue2D> principalStress2Data = result.GetUltimeteElementResult(
						Element2DValue.PrincipalStress2, valueType, membersTmp,
						result.IncrementsCount - 1);

					// The reference is the larger of the two principal-stress maxima at the last
					// increment; once a first maximum exists it replaces the 0 start, so it can be
					// negative.
					double sizeMax = 0;
					if(principalStress1Data.Any())
					{
						sizeMax = principalStress1Data.Max(x => x.Value);
					}

					if(principalStress2Data.Any())
					{
						sizeMax = Math.Max(sizeMax, principalStress2Data.Max(x => x.Value));
					}

					if(allAngles.Count > 0 && !(Math.Abs(sizeMax) < 0.000000001))
					{
						// An infinite limit here is the minus-infinity start left for Rfs without
						// a Global palette; the largest arrow value replaces it.
						if(double.IsInfinity(limitMaxAux))
						{
							limitMaxAux = allAngles.Max(x => x.Value.Max(y => y.Value));
						}

						// The base size scales by limit over reference: with Kc's limit 1, node
						// value 8 and reference 4, the size becomes 2.
						maxNodeValue *= limitMaxAux / sizeMax;
					}

					foreach(KeyValuePair<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> anglesItem in
						ellipsesObjects)
					{
						TenzorPresenter2D tmpAngles = new TenzorPresenter2D(anglesItem.Value, maxNodeValue, 1.0, default(TenzorPallete),
							limitMinAux, limitMaxAux, -3.0E-4, 1.0);
						anglesItem.Key.Add(tmpAngles);
					}
				}

				return;
			}

			if(valueStress == TypeValueStresses2D.SigEq)
			{
				// Equivalent stress uses the stress converter and palette index 1, with the second
				// limit pair left open.
				IValueConverter converters = new StressConverter();

				foreach(KeyValuePair<Scene2D, HashSet<MemberPart2D>> item in scenes)
				{
					meshes.Add(item.Key, new HashSet<IAnalysisElemBase>());
				}

				IDictionary<int, int> meshLocalHashes = new Dictionary<int, int>();

				IDictionary<MemberPart2D, int> memberIndexes = GetMemberIndexes(membersTmp);
				foreach(MemberPart2D member in membersTmp)
				{
					IEnumerable<ResultElement2D> resultElements = result.GetSigEqElementResult(member, increment) ?? Enumerable.Empty<ResultElement2D>();
					if(resultElements != null)
					{
						int baseIndex = memberIndexes[member];

						foreach(ResultElement2D element in resultElements)
						{
							meshLocalHashes.Add(element.TopologyData.MeshLocalHash, baseIndex);
						}

						elements.AddRange(resultElements);
					}

					IEnumerable<KeyValuePair<Scene2D, HashSet<MemberPart2D>>> visibleScenes =
						scenes.Where(x => x.Value.Contains(member) && x.Key.IsVisible);
					foreach(ResultElement2D element in resultElements)
					{
						foreach(KeyValuePair<Scene2D, HashSet<MemberPart2D>> item in visibleScenes)
						{
							meshes[item.Key].Add(element.TopologyData);
						}
					}
				}

				string tenzorPaletteTitle = Messages.CommandDRDesignStressesPalette8;
				int tenzorPaletteIndex = 1;
				double limitMin = double.NegativeInfinity;
				double limitMaxPalette = double.PositiveInfinity;

				ResultElement2DNode minNode = null;
				ResultElement2DNode maxNode = null;

				switch(location)
				{
					case TypeLocationResult2D.Node:
						GetMinMaxNodeResult(elements, meshLocalHashes, out minNode, out maxNode);
						break;
					case TypeLocationResult2D.Gauss:
						GetMinMaxGaussResult(elements, out minNode, out maxNode);
						break;
					case TypeLocationResult2D.Axial:
						GetMinMaxAxialResult(elements, out minNode, out maxNode);
						break;
					case TypeLocationResult2D.Element:
						GetMinMaxElementResult(elements, meshLocalHashes, out minNode, out maxNode);
						break;
					case TypeLocationResult2D.Center:
						GetMinMaxCenterResult(elements, out minNode, out maxNode);
						break;
					case TypeLocationResult2D.Values:
						GetMinMaxValues(elements, meshLocalHashes, out minNode, out maxNode);
						break;
				}

				// These limits start as an inverted pair and are filled only for the Global and
				// CaseGlobal palettes.
				double limitMax = double.NegativeInfinity;
				double limitMinAux = double.PositiveInfinity;
				if(paletteType == PaletteType.Global || paletteType == PaletteType.CaseGlobal)
				{
					ApplyPaletteRange(paletteType, result, valueStress.GetElement2DValue(),
						location.GetElement2DValueType(), membersTmp, out limitMinAux, out limitMax);
				}

				CreateResultScene(elements, result, tenzorPaletteIndex, tenzorPaletteTitle,
					string.Format(Messages.CommandDRDesignStressesLegendTitle, converters.Convert(1.0, typeof(string), Messages.Tonf_cm2,
						null)), converters, meshes, matrix, limitMinAux, limitMax, limitMin, limitMaxPalette,
					false, false, 0, out sceneLegend, null, -1);

				if(arrows)
				{
					IDictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> ellipsesObjects =
						new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();
					foreach(KeyValuePair<Scene2D, HashSet<IAnalysisElemBase>> item in meshes)
					{
						ellipsesObjects.Add(item.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
					}

					double maxNodeValue;
					IList<KeyValuePair<Point, IList<TenzorData>>> allAngles = CollectTenzorPoints2(scenes,
						result, increment,
						-1, ellipsesObjects, matrix, onlyCheckedParts, out maxNodeValue);
					Element2DValueType valueType = location == TypeLocationResult2D.Gauss
						? Element2DValueType.Element
						: Element2DValueType.Node;

					IEnumerable<MinMaxValue2D> principalStress1Data = result.GetUltimeteElementResult(
						Element2DValue.PrincipalStress1, valueType, membersTmp,
						result.IncrementsCount - 1);

					IEnumerable<MinMaxValue2D> principalStress2Data = result.GetUltimeteElementResult(
						Element2DValue.PrincipalStress2, valueType, membersTmp,
						result.IncrementsCount - 1);

					double sizeMax = 0;
					if(principalStress1Data.Any())
					{
						sizeMax = principalStress1Data.Max(x => x.Value);
					}

					if(principalStress2Data.Any())
					{
						sizeMax = Math.Max(sizeMax, principalStress2Data.Max(x => x.Value));
					}

					// Same scaling as the Kc branch: an infinite limitMax falls back to the
					// largest arrow value, then the base size is multiplied by limitMax over the
					// reference.
					if(allAngles.Count > 0 && !(Math.Abs(sizeMax) < 0.000000001))
					{
						if(double.IsInfinity(limitMax))
						{
							limitMax = allAngles.Max(x => x.Value.Max(y => y.Value));
						}

						maxNodeValue *= limitMax / sizeMax;
					}

					foreach(KeyValuePair<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> anglesItem in
						ellipsesObjects)
					{
						TenzorPresenter2D tmpAngles = new TenzorPresenter2D(anglesItem.Value, maxNodeValue, 1.0, default(TenzorPallete),
							limitMinAux, limitMax, -3.0E-4, 1.0);
						anglesItem.Key.Add(tmpAngles);
					}
				}

				return;
			}

			// Reached only by a stress value that none of the branches above handles.
			throw new ArgumentNullException(Messages.PresenterDRMemberElem2DBase_TenzorDataCalcule);
		}

		#endregion
	}
}
