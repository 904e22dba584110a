/*
 * Converts per-node analysis results for 2D elements into per-element corner values, fills each
 * target scene with coloured result regions, and builds the legend scene returned through scene2d.
 * Each node's value is clamped to the band between normalInverse and norminalValue and, for
 * quadrilaterals, stored at the corner whose node id matches. The running upper and lower limits
 * widen across every element in results, not per scene. Mesh points are optionally mapped through
 * drawMat and then shared by all scenes. One three-way choice (isobands in mitsu, a nonzero
 * checkValueId, or the limit-based range) decides both how each scene is filled and which 結果作成
 * overload builds the legend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.SceneDrw2D;
using CI.VelsadexAdapter;
using CI.Presentation2D;
using CI.Geometry3D;
using SyneLin.DRDesignCalculator;
using AnalysisModel;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using CI.ServiceTypes;
using System.Windows.Data;
using System.Windows.Media;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.GraphicModel.Mesh;
using AnalysisTools.Utils;
using CI.DataModel.Strategy.IsobandStrategy;

namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// 読み込んだ結果を2D表現する結果計算
    /// </summary>
    public static partial class DRResult2DPresenter
    {
        /// <summary>
        /// Passed as the tolerance argument to every 結果作成 call at the end of CreateResultScene.
        /// </summary>
        private const double ValueTolerance = -0.004;

        /// <summary>
        /// 読み込んだ結果を2D表現する結果計算を行い、対象のシーンに結果を加える
        /// </summary>
        /// <param name="results">対象要素</param>
        /// <param name="result">計算結果</param>
        /// <param name="valueId">表示する値のID</param>
        /// <param name="resultName">英語の結果説明</param>
        /// <param name="resultNameJ">日本語の結果説明</param>
        /// <param name="convertor">カテゴリ作成コンバーター</param>
        /// <param name="sceneAndHSet">対象のシーンと要素のリスト</param>
        /// <param name="drawMat">表示の向きの変更行列</param>
        /// <param name="upperLimit">表示する値の上限</param>
        /// <param name="lowerLimit">表示する値の下限</param>
        /// <param name="norminalValue">値を制限する上限</param>
        /// <param name="normalInverse">値を制限する下限</param>
        /// <param name="checkValueId">凡例の種類 (0 のとき上限と下限による凡例)</param>
        /// <param name="decimalPlaces">値の範囲に用いる値のID (-1 のときは表示する値)</param>
        internal static void CreateResultScene(IEnumerable<ResultElement2D> results, IDRDResult result, int valueId, string resultName, string resultNameJ, IValueConverter convertor, IDictionary<Scene2D, HashSet<IAnalysisElemBase>> sceneAndHSet,
            Matrix drawMat, double upperLimit, double lowerLimit, double norminalValue , double normalInverse, bool isNomanid, bool isGamma, int checkValueId, out Scene2D scene2d,IList<Isoband> mitsu=null , int decimalPlaces = -1)
        {
            // One entry per scene in sceneAndHSet, each with an empty element-id map filled below;
            // the scene key is reused later to look up that scene's element set.
            var sceneElelmentValuesPair = SyneLin.DRDesignPresenter.DrawingParts.CreateDictElementPoly();
            foreach (var pair in sceneAndHSet)
            {
                sceneElelmentValuesPair.Add(new Tuple<Scene2D, Dictionary<int, ElementValuesBase>>(pair.Key,
                    new Dictionary<int, ElementValuesBase>()));
            }

            // 計算結果を要素ごとの値 (ElementValuesBase) に格納します。
            foreach (var item in results)
            {
                // Stays null when the element is neither IFemElement2D nor IFemElement2DPoly, and
                // that null is still added to the scene maps below.
                ElementValuesBase evalue = null;
                var femElement= item.Element as IFemElement2D;
                if (femElement != null)
                {
                    evalue = StrategyUtility.CreateElementPolyValues();
                    // Each entry carries a NodeId; an entry whose value for valueId is NaN is
                    // skipped, leaving that corner unset and the limits untouched.
                    for (int i = 0; i < item.ValuesByAnalysis.Count; i++)
                    {
                        int nodeId = item.ValuesByAnalysis[i].NodeId;
                        var d = SyneLin.DRDesignPresenter.ResultList.目的意識に合わせた値が出力される(item.ValuesByAnalysis[i], valueId);
                        if (!double.IsNaN(d))
                        {
                            // Clamps into [normalInverse, norminalValue] and rounds through float;
                            // for example, with bounds -1 and 1, a value of 1.5 becomes 1.0 and -2
                            // becomes -1.0.
                            d = (float)Math.Min(norminalValue, Math.Max(d, normalInverse));
                            // When decimalPlaces is an id (0 or more), the legend range follows
                            // that other value, read unclamped, instead of the drawn value;
                            // otherwise it follows the clamped d. The limits start from the
                            // caller's values and only widen: starting at 0 and 0 with values 3
                            // and -1 gives upper 3 and lower -1.
                            if (decimalPlaces > -1)
                            {
                                var check = SyneLin.DRDesignPresenter.ResultList.目的意識に合わせた値が出力される(item.ValuesByAnalysis[i], decimalPlaces);
                                if (!double.IsNaN(check))
                                {
                                    upperLimit = Math.Max(upperLimit, check);
                                    lowerLimit = Math.Min(lowerLimit, check);
                                }
                            }
                            else
                            {
                                upperLimit = Math.Max(upperLimit, d);
                                lowerLimit = Math.Min(lowerLimit, d);
                            }

                            //節点に対応する角の番号
                            int mitui = 0;
                            // The corner index follows node order I, K, M, O as 0 to 3; a node id
                            // matching none of them stays at index 0 and overwrites that corner.
                            if (femElement.I == nodeId)
                            {
                                mitui = 0;
                            }
                            else if (femElement.K == nodeId)
                            {
                                mitui = 1;
                            }
                            else if (femElement.M == nodeId)
                            {
                                mitui = 2;
                            }
                            else if (femElement.O == nodeId)
                            {
                                mitui = 3;
                            }

                            evalue.SetValue(mitui, MyMath.GetGammaDecimalPlaces(nodeId, d));
                        }
                    }
                }
                else if (item.Element is IFemElement2DPoly)
                {
                    // Polygon values get one slot fewer than the entries, because entry 0 holds
                    // the element's inside value and entries 1 to n map to corners 0 to n-1.
                    evalue = StrategyUtility.CreateElementPolyValues(item.ValuesByAnalysis.Count - 1);
                    for (int i = 0; i < item.ValuesByAnalysis.Count; i++)
                    {
                        int nodeId = item.ValuesByAnalysis[i].NodeId;
                        var d = SyneLin.DRDesignPresenter.ResultList.目的意識に合わせた値が出力される(item.ValuesByAnalysis[i], valueId);
                        if (!double.IsNaN(d))
                        {
                            d = (float)Math.Min(norminalValue, Math.Max(d, normalInverse));
                            if (decimalPlaces > -1)
                            {
                                var check = SyneLin.DRDesignPresenter.ResultList.目的意識に合わせた値が出力される(item.ValuesByAnalysis[i], decimalPlaces);
                                if (!double.IsNaN(check))
                                {
                                    upperLimit = Math.Max(upperLimit, check);
                                    lowerLimit = Math.Min(lowerLimit, check);
                                }
                            }
                            else
                            {
                                upperLimit = Math.Max(upperLimit, d);
                                lowerLimit = Math.Min(lowerLimit, d);
                            }

                            // For example, with four entries, entry 0 sets InsideValue and entries
                            // 1, 2 and 3 set corners 0, 1 and 2.
                            if (i == 0)
                                (evalue as ElementPolyValues).InsideValue = MyMath.GetGammaDecimalPlaces(nodeId, d);
                            else
                                evalue.SetValue(i - 1, MyMath.GetGammaDecimalPlaces(nodeId, d));
                        }
                    }
                }

                // An element shared by several scenes gets the same values object in each;
                // Dictionary.Add throws ArgumentException if the same element Id reaches one scene
                // twice.
                foreach (var pair in sceneElelmentValuesPair)
                {
                    if (sceneAndHSet[pair.Item1].Contains(item.Element))
                        pair.Item2.Add(item.Element.Id, evalue);
                }
            }
          

            // 以下、結果を2次元描画データに変換します。
            IDictionary<int, IPoint3D> pointContainer = null;
            IDictionary<int, IPoint3D> cp3 = null;

            // With an identity matrix the mesh's own point map is used as is; otherwise every
            // point and vertex is copied, with X and Y passed through drawMat while Z and Id are
            // kept.
            if (drawMat.IsIdentity)
            {
                // 変換行列が単位行列のとき
                pointContainer = result.Mesh.PointsById;
                var vertices = result.Mesh.Vertices;
                // The null-conditional call leaves cp3 null when the mesh has no vertex list, and
                // ToDictionary throws on a repeated vertex Id.
                cp3 = vertices?.ToDictionary(p => p.Id, p => (IPoint3D)p);
            }
            else
            {
                // 点を変換行列で変換するとき
                Func<IPoint3D, IPoint3D> transform = p =>
                {
                    // Only the 2D part is transformed, so drawMat changes the drawing plane and
                    // never the Z coordinate.
                    var t = drawMat.Transform(new System.Windows.Point(p.X, p.Y));
                    return new Point3D(t.X, t.Y, p.Z) { Id = p.Id };
                };
                var points = result.Mesh.Points;
                pointContainer = points?.ToDictionary(p => p.Id, transform);
                var vertices = result.Mesh.Vertices;
                cp3 = vertices?.ToDictionary<IPoint3D, int, IPoint3D>(p => p.Id, transform);
            }
            
            foreach (var item in sceneElelmentValuesPair)
            {
                // Isobands take priority: when mitsu is given, checkValueId and the computed
                // limits are ignored for filling this scene, and a fresh 20-step isoband set is
                // built for each scene.
                if (mitsu != null)
                {
                    var iso = IsobandsHelper.Make(20);

                    StrategyUtility.Set(iso,
                        mitsu,
                        pointContainer,
                        cp3,
                        sceneAndHSet[item.Item1].ToList(),
                        item.Item2);
                    StrategyUtility.SetValueFrom(item.Item1, iso, 1);
                    continue;
                }
                if (checkValueId != 0)
                {
                    // -1 selects the decimal-places region strategy and any other nonzero value
                    // uses the default gradation, so only 0 reaches the limit-based branch.
                    if (checkValueId == -1)
                    {
                        StrategyUtility.SetValueFrom(item.Item1,
                            pointContainer,
                            cp3,
                            sceneAndHSet[item.Item1].ToList(),
                            item.Item2, 1,
                            RegionStrategy.DecimalPlacesCalculation());
                    }
                    else
                    {
                        StrategyUtility.SetValueFrom(item.Item1,
                            pointContainer,
                            cp3,
                            sceneAndHSet[item.Item1].ToList(),
                            item.Item2, 1,
                            StrategyUtility.CreateGradation());
                    }
                }
                else
                {
                    // Uses the limits widened over all results, so every scene filled this way
                    // shares one colour range.
                    StrategyUtility.SetValueFrom(item.Item1,
                        pointContainer,
                        cp3,
                        sceneAndHSet[item.Item1].ToList(),
                        item.Item2, upperLimit, lowerLimit, 1,
                        isNomanid, isGamma, 24);
                }
            }
            // The legend follows the same priority as the scene filling above; an empty mitsu
            // makes Min throw InvalidOperationException.
            if (mitsu!=null)
            {
                var iso = IsobandsHelper.Make(20);
                // The legend range spans from the lowest LowerLimit to the highest HigherLimit
                // over all supplied isobands.
                var min = mitsu.Min(p => p.LowerLimit);
                var max = mitsu.Max(p => p.HigherLimit);
                RegionStrategy.SetIsobandSteps(iso, mitsu);
                scene2d= DRResult2DPresenter.結果作成(resultName, RegionStrategy.GetGradation(iso, min, max), convertor, -0.003, resultNameJ, ValueTolerance, false, false, false, false);
                return;
            }

            if (checkValueId != 0)
            {
                // This legend uses the default gradation even when checkValueId is -1 and the
                // scenes were filled with the decimal-places strategy.
                scene2d= DRResult2DPresenter.結果作成(resultName, resultNameJ, StrategyUtility.CreateGradation(), ValueTolerance);
                return;
            }

            else
                scene2d = DRResult2DPresenter.結果作成(upperLimit, lowerLimit, convertor, resultName, resultNameJ, isNomanid, isGamma, ValueTolerance, 24);
        }
    }
}
