/*
 * Builds a tensor point for each 2D result element of the given member parts. Each point pairs the
 * element's center with its principal strain directions and strain characteristics, and the method
 * also reports the largest result value found. It first records which scenes hold each element,
 * then computes every element's point. Each point goes into the returned list and into the
 * caller's per-scene dictionary for every scene containing that element.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Media;

using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using CI.Geometry3D;

using AnalysisModel;

using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
		internal static IList<KeyValuePair<Point, IList<TenzorData>>> CollectTenzorPoints2(
			IDictionary<Scene2D, HashSet<MemberPart2D>> allPartSceneContentDic,
			IDRDResultNonLinear calcResult, 
			int elementMaxResultType,
			int elementMinResultType,
			IDictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>> dictionaryPoint2TensorValues,
			Matrix scene2ModelTransform,
			bool onlyOwn,
			out double maxValue)
		{
			// Stays NaN when no element produces a value.
			maxValue = double.NaN;

			IEnumerable<MemberPart2D> allParts = allPartSceneContentDic.SelectMany(p => p.Value).Distinct();
			// With onlyOwn set, only parts that are their own owner object are kept.
			if (onlyOwn)
				allParts = allParts.Where(p => p.OwnObj == p).ToList();

			List<ResultElement2D> allElements2D = new List<ResultElement2D>();
			IDictionary<Scene2D, HashSet<IAnalysisElemBase>> dictionaryElement2DList = new Dictionary<Scene2D, HashSet<IAnalysisElemBase>>();

			ResultElement2DNode material1NodeResultMin = null, material1NodeResultMax = null;
			foreach (var scenontentElements in allPartSceneContentDic)
			{
				var scene = scenontentElements.Key;
				// Dictionary.Add throws on an existing key, so the caller must pass a dictionary
				// that doesn't already hold these scenes.
				dictionaryElement2DList.Add(scene, new HashSet<IAnalysisElemBase>());
				dictionaryPoint2TensorValues.Add(scene, new List<KeyValuePair<Point, IList<TenzorData>>>());
			}

			foreach (MemberPart2D part in allParts)
			{
				// Elements are fetched with elementMaxResultType; a null result skips the part.
				IEnumerable<ResultElement2D> partElements = calcResult.GetElements2D(part, elementMaxResultType);
				if (partElements == null)
					continue;

				allElements2D.AddRange(partElements);

				// This query is lazy, so it re-scans the scene dictionary for every element of the
				// part.
				var partScenes = allPartSceneContentDic.Where(p => p.Value.Contains(part));
				foreach (ResultElement2D partElement in partElements)
				{
					foreach (var item in partScenes)
					{
						dictionaryElement2DList[item.Key].Add(partElement.Element);
					}
				}
			}

			GetExtremeNodes(allElements2D, ref material1NodeResultMin, ref material1NodeResultMax);

			// Vertex lookup by Id; ToDictionary throws on duplicate ids, and a null vertex list
			// leaves the lookup null.
			IList<IVertex> anVertexes = calcResult.AnModel.GetVertexes();
			Dictionary<int, IPoint3D> anVertexesDic =
				anVertexes == null ? null
					: anVertexes.ToDictionary(v => v.Id, v => v.Point);

			var allValues = new List<KeyValuePair<Point, IList<TenzorData>>>();

			foreach (ResultElement2D element2D in allElements2D)
			{
				// Only the element's first node feeds the values; elements without nodes are
				// skipped entirely.
				ResultElement2DNode node = element2D.Nodes.FirstOrDefault();
				if (node == null)
					continue;

				MainValues elementMainValues = CreateValues(node[0], node[1], node[2]);

				Tuple<double, double> resuleValue = GetResultValues(
					element2D.Element,
					calcResult.AnModel.Elements2D,
					anVertexesDic,
					out Point sceneElemCenter2);

				// The first element's value seeds the maximum and later values are folded in with
				// Math.Max.
				if (double.IsNaN(maxValue))
					maxValue = resuleValue.Item1;
				else
					maxValue = Math.Max(maxValue, resuleValue.Item1);

				// Point in world coordinates to be used for draw tensor mesh
				if (!scene2ModelTransform.IsIdentity)
					sceneElemCenter2 = scene2ModelTransform.Transform(sceneElemCenter2);

				KeyValuePair<Point, IList<TenzorData>> tensorPoint;
				// A value of 0 keeps only the max strain direction and 1 keeps only the min;
				// anything else, such as -1 or 2, keeps both.
				if (elementMinResultType < 0 || elementMinResultType > 1)
				{
					var values = new List<TenzorData>();
					values.Add(new TenzorData(elementMainValues.MainStrainDirectionMax, CalcStrainCharacteristic(elementMainValues.MainStrainMax)));
					values.Add(new TenzorData(elementMainValues.MainStrainDirectionMin, CalcStrainCharacteristic(elementMainValues.MainStrainMin)));
					tensorPoint = new KeyValuePair<Point, IList<TenzorData>>(sceneElemCenter2, values);
					allValues.Add(tensorPoint);
				}
				else
				{
					Point sceneElemCenter = sceneElemCenter2;
					IList<TenzorData> position = new List<TenzorData>();
					position.Add(elementMinResultType == 0
						? new TenzorData(elementMainValues.MainStrainDirectionMax, CalcStrainCharacteristic(elementMainValues.MainStrainMax))
						: new TenzorData(elementMainValues.MainStrainDirectionMin, CalcStrainCharacteristic(elementMainValues.MainStrainMin)));
					tensorPoint = new KeyValuePair<Point, IList<TenzorData>>(sceneElemCenter, position);
					allValues.Add(tensorPoint);
				}

				// An element shared by several scenes gets the same tensor point added to each
				// scene's list.
				foreach (KeyValuePair<Scene2D, HashSet<IAnalysisElemBase>> item in dictionaryElement2DList)
				{
					if (item.Value.Contains(element2D.Element))
					{
						dictionaryPoint2TensorValues[item.Key].Add(tensorPoint);
					}
				}
			}

			return allValues;
		}
    }
}
