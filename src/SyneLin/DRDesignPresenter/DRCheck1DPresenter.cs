/*
 * Draws a chosen check value along the tendons of several 2D scenes and builds the matching
 * legend. The tendons of all scenes are gathered once, and their 1D results are read for the given
 * increment, one read per result type. The results can be limited to the checked bar segments.
 * They are grouped by result type, and each scene gets a list of the elements to label. Everything
 * is then passed to DRResult1DPresenter.BuildScene. For a CheckValueConverter, the legend it
 * returns is replaced by a tolerance legend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using AnalysisModel;
using AnalysisModel.Misc;
using CI.Common.NonScaledShapes;
using CI.Common.UnitConverters;
using CI.Controller.Legend;
using CI.Drawing.Mesh;
using CI.Drawing.Mesh.Misc;
using CI.Extensions;
using CI.GraphicModel;
using CI.Misc.LanguageResources;
using CI.SceneDrw2D;
using GALVENO.UI.Drawing3D;
using GALVENO.UI.Drawing3D.Misc;
using GALVENO.UI.Drawing3D.Primitives;
using GALVENO.UI.Drawing3D.Tools;
using GALVENO.UI.Presentation2D.DrawingPrimitives;
using GALVENO.UI.Presentation2D.Mesh;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using GALVENO.UI.Presentation2D.Primitives;
using GALVENO.UI.Presentation2D.Primitives.Text;
using GALVENO.UI.Presentation2D.Tools;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Calculate;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using Color = System.Drawing.Color;
using Colors = System.Windows.Media.Colors;
using FontFamily = CI.Common.Primitives.FontFamily;
using FontStyle = GALVENO.UI.Drawing.FontStyle;
using Line = CI.Drawing.Mesh.Line;
using Math = CI.Math.Math;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRCheck1DPresenter
    {
        public static void DrawTendonValue(
            IDictionary<Scene2D, TendonScene> scenes,
            CheckValue1D value,
            string valueName,
            IValueConverter valueConverter,
            IDRModel2D model,
            IDRDResultNonLinear result,
            double reinforcementScale,
            Matrix matrix,
            int increment,
            TypePresentationReinforcement typePresentation,
            bool onlyCheckedParts,
            PaletteType paletteType,
            string sceneLabel,
            out Scene2D sceneLegend)
        {
            // The out value must be set before any early return, so every exit that draws nothing
            // leaves the legend null.
            sceneLegend = null;

            if (scenes == null)
                return;

            // Distinct processes a tendon shown in several scenes only once, so its results are
            // not added twice to checkValues.
            var tendons = scenes.SelectMany(x => x.Value.Tendons2D).Distinct();
            if (model == null || tendons == null || !tendons.Any())
                return;

            if (result == null)
                return;

            // The IDs of the checked elements are the values of the bar segment entries with
            // non-negative keys. They are used only when onlyCheckedParts is set.
            var elementIndexes = new HashSet<int>(result.BarSegments
                .GetBarSegmentsDictionary()
                .Where(x => x.Key >= 0)
                .Select(x => x.Value));

            var valueNames = value.GetValueNames();
            if (valueNames == null || valueNames.Count == 0)
                return;

            // Value names are grouped by result type, so each type is read once per tendon. For
            // example, three names on two types cause two GetValues1D calls, not three.
            var sortedNames = new
                List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
            foreach (var group in valueNames.GroupBy(x => x.Value.Item1))
            {
                IList<Tuple<string, int>> values = new List<Tuple<string, int>>();
                foreach (var item in group)
                    values.Add(Tuple.Create(item.Key, item.Value.Item2));
                sortedNames.Add(Tuple.Create(group.Key, values));
            }

            var scenesLabels = new Dictionary<Scene2D, IList<IFemElement1D>>();
            var checkValues = new Dictionary<ResultElement1DReader.ResultType, List<Tuple<IBaseBar2D, ResultElement1D>>>();

            // Every scene starts with an empty label list, so the indexer below cannot throw for
            // any scene that holds the tendon.
            foreach (var sceneTuple in scenes)
                scenesLabels.Add(sceneTuple.Key, new List<IFemElement1D>());

            foreach (var tendon in tendons)
            {
                // Labels come only from the first result type whose results are not null. A tendon
                // with two types therefore does not get duplicate labels.
                var first = true;

                foreach (var item in sortedNames)
                {
                    var results = result.GetValues1D(item.Item1, tendon, increment);

                    IEnumerable<ResultElement1D> checkedValues = null;

                    if (results == null)
                        continue;

                    checkedValues = onlyCheckedParts
                        ? results.Where(x => elementIndexes.Contains(x.Id))
                        : results;

                    if (checkedValues == null)
                        continue;

                    // The results of all tendons for one result type are added to a single shared
                    // list. Each result is paired with the tendon it belongs to.
                    if (!checkValues.TryGetValue(item.Item1, out var resultS))
                    {
                        resultS = new List<Tuple<IBaseBar2D, ResultElement1D>>();
                        checkValues.Add(item.Item1, resultS);
                    }

                    foreach (var check in checkedValues)
                        resultS.Add(Tuple.Create((IBaseBar2D)tendon, check));

                    if (first)
                    {
                        // A tendon drawn in several scenes gets its labels in each of those
                        // scenes.
                        foreach (var pair in scenes.Where(x => x.Value.Tendons2D.Contains(tendon)))
                            foreach (var check in checkedValues)
                                scenesLabels[pair.Key].Add(check);

                        first = false;
                    }
                }
            }

            var valuesDict = GetDictionaryValues(checkValues, value, valueName, result, result.Id);

            // The minimum and maximum start at opposite infinities, so that BuildScene can narrow
            // them through its ref parameters.
            var minValue = double.PositiveInfinity;
            var maxValue = double.NegativeInfinity;

            // The palette follows the converter. A CheckValueConverter gets check-value colouring,
            // and any other converter gets limit-formula colouring.
            DRResult1DPresenter.BuildScene(valuesDict, 0, result, sceneLabel, valueConverter, double.NegativeInfinity, double.PositiveInfinity, reinforcementScale, matrix, scenesLabels, valueConverter is CheckValueConverter ? TenzorPallete.ByCheckValues : TenzorPallete.ByLimitFormula, null, out sceneLegend, ref minValue, ref maxValue, false, -1, true, true);

            if (valueConverter is CheckValueConverter)
            {
                // The legend from BuildScene is replaced. The new one uses StrainTolerance and a
                // caption built from the converter's text for the value 1.
                sceneLegend = CreateLegendScene(sceneLabel, string.Format(_(1458), valueConverter.Convert(1d, typeof(string), _(456), null)),
                    Matrix.Identity, StrainTolerance);
            }
        }
    }
}
