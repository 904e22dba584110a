/*
 * Builds a 2D result scene for bar elements and a matching legend. It first inverts the
 * scene-to-element map so that each FEM element knows every scene that draws it. It then averages
 * each bar's position values to find the display range and the distinct nonzero values, and
 * configures a color map for the chosen palette. After that it derives a drawing step and a range
 * span, and processes all bars in parallel through one shared context. Last, for some palettes, it
 * replaces the output scene with a legend scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Media;
using App.Singletons;
using AnalysisModel;
using CI.GraphicModel.Strategy;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult1DPresenter
    {
        /// <summary>
        /// displayMinValue and displayMaxValue are ref values that are widened, not reset, so a
        /// caller can carry a range across calls; passing NaN starts a fresh range. For the None,
        /// Flat, Limit and Rainbow palettes, resultScene stays the empty scene created below.
        /// </summary>
        internal static void BuildScene(IEnumerable<Tuple<IBaseBar2D, ResultElement1D>> resultValues, int param, IDRDResult results, string strName, IValueConverter converter, double lowerLimit, double upperLimit, double referenceLength, Matrix transform, IDictionary<Scene2D, IList<IFemElement1D>> lineElements, TenzorPallete colorModelType, IList<IBaseBar2D> pickedElements, 
            out Scene2D resultScene,          
            ref double displayMinValue, 
            ref double displayMaxValue,
            bool useSignedRange = false,
            int layerIndex = -1, 
            bool excludeZeros = true,
            bool includeZero = false)
        {
            var context = new ResultContext();
            context.SectionIndex = param;
            context.Result2 = results;
            context.LowerLimit = lowerLimit;
            context.UpperLimit = upperLimit;
            context.Bars = pickedElements;
            context.UseSignedRange = useSignedRange;
            context.Transform = transform;
            context.LayerIndex = layerIndex;
            context.Palette = colorModelType;

            var taskOptions = new ParallelOptions();
            taskOptions.MaxDegreeOfParallelism = Math.Max(1, Environment.ProcessorCount / 2);
            resultScene = new Scene2D();
            context.ElementsByScene = new Dictionary<IFemElement1D, IList<Scene2D>>();

            double min = double.PositiveInfinity, max = double.NegativeInfinity;
            var nonZeroValues = new HashSet<double>();

            IList<Scene2D> scenes = default(IList<Scene2D>);
            foreach (var lineScenePair in lineElements)
            {
                var scene = lineScenePair.Key;
                foreach (var lineElem in lineScenePair.Value)
                {
                    // One element may be drawn in several scenes, so each element collects a list
                    // of the scenes that hold it.
                    if (!context.ElementsByScene.TryGetValue(lineElem, out scenes))
                    {
                        scenes = new List<Scene2D>();
                        context.ElementsByScene.Add(lineElem, scenes);
                    }
                    scenes.Add(scene);
                }
            }
            // NaN is replaced because Math.Max and Math.Min return NaN whenever either argument is
            // NaN, which would lock the range at NaN.
            if (double.IsNaN(displayMinValue)) displayMinValue = double.PositiveInfinity;
            if (double.IsNaN(displayMaxValue)) displayMaxValue = double.NegativeInfinity;
            foreach (var itemPair in resultValues)
            {
                var resultElemTemp = itemPair.Item2;
                // The indexer throws KeyNotFoundException when an element appears in no scene, so
                // every result element must be present in lineElements.
                _ = context.ElementsByScene[resultElemTemp.Element];
                float tempValue = resultElemTemp.Positions.Average(position => context.GetPositionValue(position));
                // Skips this item when its averaged value lies inside the open band
                // (-lowerLimit, upperLimit); it then does not widen the display range.
                if (!(tempValue <= -lowerLimit || tempValue >= upperLimit)) continue;
                displayMaxValue = Math.Max(displayMaxValue, tempValue);
                displayMinValue = Math.Min(displayMinValue, tempValue);
                // min and max track only nonzero values, unlike the display range. The set keeps
                // each distinct nonzero value once.
                if (!(Math.Abs(tempValue) < 1e-09f))
                {
                    nonZeroValues.Add(tempValue);
                    min = Math.Min(min, tempValue);
                    max = Math.Max(max, tempValue);
                }
            }

            context.ColorMap = null;
            if (colorModelType != TenzorPallete.None)
            {
                context.ColorMap = new(20);
                if (colorModelType == TenzorPallete.Multiply)
                {
                    context.ColorMap.Thickness = 16;
                    context.ColorMap.TypeColorSpectrum = RegionStrategy.eTypeColorSpectrum.AquaFuchsia;
                    // The Multiply palette builds 16 contour colors across the display range
                    // rather than across the nonzero-only range.
                    HelperScene2D.GetContourColors(context.ColorMap, displayMinValue, displayMaxValue, 1d, false, 16);
                }
                else if (colorModelType == TenzorPallete.Flat)
                {
                    HelperScene2D.GetColorIndexes2(context.ColorMap, ColorsUtils.HotCold());
                }
                else if (colorModelType == TenzorPallete.Limit)
                {
                    HelperScene2D.GetColorIndexes3(context.ColorMap);
                }
                else if (colorModelType == TenzorPallete.Boolean)
                {
                    // With a signed range, the boolean map gets the nonzero bounds and the
                    // distinct values. Otherwise it gets only the display maximum.
                    if (useSignedRange)
                    {
                        HelperScene2D.GetColorIndexes4(context.ColorMap, min, max, nonZeroValues.ToList());
                    }
                    else
                    {
                        HelperScene2D.GetColorIndexes4(context.ColorMap, displayMaxValue);
                    }
                }
                else if (colorModelType == TenzorPallete.Posterization)
                {
                    HelperScene2D.GetColorIndexes5(context.ColorMap);
                }
                else if (colorModelType == TenzorPallete.Rainbow)
                {
                    HelperScene2D.GetColorIndexes6(context.ColorMap);
                }
                else
                {
                    // Every other palette, Cube included, builds a saturated map across the
                    // display range.
                    var saturtColor = HelperScene2D.ApplySaturation(context.ColorMap, HelperScene2D.Create(context.ColorMap), displayMinValue, displayMaxValue);
                }
            }

            // leng is the largest magnitude in the display range, falling back to 1 near zero. If
            // no item passed the band filter, the range stays at ±infinity, so leng is infinite
            // and Step becomes 0.
            var leng = Math.Max(Math.Abs(displayMaxValue), Math.Abs(displayMinValue));
            if (Math.Abs(leng) < 1e-9)
            {
                leng = 1;
            }
            // With nonzero values -4 and 10, RangeSpan is 4. If no nonzero value was found, both
            // bounds are still infinite, so RangeSpan is infinite too.
            context.RangeSpan = Math.Min(Math.Abs(max), Math.Abs(min));
            if (!excludeZeros)
            {
                // When zeros count, the span uses the display range instead. It falls back to 1
                // only when both bounds are about zero.
                context.RangeSpan = Math.Min(Math.Abs(displayMaxValue), Math.Abs(displayMinValue));
                if (Math.Abs(context.RangeSpan) < 1e-9)
                {
                    if (Math.Abs(Math.Max(Math.Abs(displayMaxValue), Math.Abs(displayMinValue))) < 1e-9)
                    {
                        context.RangeSpan = 1;
                    }
                }
            }
            var scaleFactor = 0.05;
            // Example: referenceLength 200 and leng 10 give Step = 0.05 × 200 / 10 = 1.
            context.Step = scaleFactor * referenceLength / leng;
            context.Style = Tuple.Create(Scene2D.Brush.Create(Brushes.Gray.Color), new Scene2D.Pen(Brushes.Gray.Color, 0.0));
            context.Background = new();
            context.Legend = new(new LegendOptions.Create2());
            context.Outline = new();
            context.Highlight = new();

            // ProcessBar runs concurrently on at most half the processors, with at least one. For
            // that reason, every context field must be set before this call.
            Parallel.ForEach(resultValues, taskOptions, context.ProcessBar);

            if (colorModelType == TenzorPallete.Multiply)
            {
                // A finite upper limit above the maximum means no value reached it, so the top
                // bound is reset to 0. For example, upperLimit 5 and displayMax 3 give a top bound
                // of 0. The lower bound is handled the same way against -lowerLimit.
                if (!double.IsInfinity(upperLimit) && displayMaxValue < upperLimit)
                {
                    displayMaxValue = 0d;
                }
                if (!double.IsInfinity(lowerLimit) && displayMinValue > -lowerLimit)
                {
                    displayMinValue = 0d;
                }
                // When both bounds have the same sign, zero is pulled into the legend range. For
                // example, a range of 2 to 8 becomes 0 to 8.
                if (includeZero && Math.Sign(displayMinValue) == Math.Sign(displayMaxValue))
                {
                    if (displayMinValue > 0d)
                    {
                        displayMinValue = Math.Min(displayMinValue, 0d);
                    }
                    else
                    {
                        displayMaxValue = Math.Max(displayMaxValue, 0d);
                    }
                }
                resultScene = HelperScene2D.CreateContourLegend(displayMinValue, displayMaxValue, converter, strName,
                    string.Format(ResourceStringLookup.GetString(1458), converter.Convert(1d, typeof(string), ResourceStringLookup.GetString(456), null)),
                    false, TextOffset, 16, false);
                return;
            }
            if (colorModelType == TenzorPallete.Cube)
            {
                // unitFactor is the converter's result for a value of 1, so the legend can scale
                // raw values into display units.
                double unitFactor = (double)converter.Convert(1d, typeof(double), null, null);
                resultScene = HelperScene2D.CreateValueLegend(displayMinValue, displayMaxValue, unitFactor,
                    string.Format(ResourceStringLookup.GetString(1458), converter.Convert(1d, typeof(string), ResourceStringLookup.GetString(456), null)),
                    string.Empty, 18);
                return;
            }
            if (colorModelType == TenzorPallete.Posterization)
            {
                string legendTitle = string.Format(ResourceStringLookup.GetString(1458), converter.Convert(1d, typeof(string), ResourceStringLookup.GetString(456), null));
                resultScene = HelperScene2D.CreateColorLegend(HelperScene2D.GetLegendColors(context.ColorMap), converter, strName, legendTitle, -0.005, false, false);
                return;
            }
            if (colorModelType == TenzorPallete.Boolean)
            {
                string legendTitle = string.Format(ResourceStringLookup.GetString(1458), converter.Convert(1d, typeof(string), ResourceStringLookup.GetString(456), null));
                // Boolean uses the same color legend as Posterization and then reaches the end of
                // the method without an early return.
                resultScene = HelperScene2D.CreateColorLegend(HelperScene2D.GetLegendColors(context.ColorMap), converter, strName, legendTitle, -0.005, false, false);
            }
        }
    }
}
