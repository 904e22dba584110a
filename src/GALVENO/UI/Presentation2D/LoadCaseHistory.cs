/*
 * Builds a schematic 2D chart of how load cases pile up over the construction stages of a
 * structure, and a variant that adds a deflection check. The chart is written into a Scene2D
 * supplied by the caller. Both public entry points first compute scales from the scene's current
 * bounds. GetLoadCaseScene then turns the stage data into segment objects: stacked vertical steps
 * for permanent cases, and curves for rheological ones. Stage-name, time, axis-label and legend
 * scenes are built next, and all parts are placed into nested block-insert grids. Only after every
 * part exists is the target scene cleared and refilled, so a failure leaves it as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GALVENO.UI.Presentation2D.CrossSection;
using CI.SceneDrw2D;
using CI.Geometry2D;
using GALVENO.StructModel.Loading;

namespace GALVENO.UI.Presentation2D
{
    public static class LoadCaseHistory
    {
        /// <summary>
        /// Draws the plain load-case history, with no deflection check, and replaces the contents
        /// of sceneRet. Returns false and leaves sceneRet unchanged when the scales can't be
        /// computed or the chart can't be built.
        /// </summary>
        public static bool PresentLoadCaseHistory(Scene2D sceneRet, IDictionary<int, double> stageTimes,
            IDictionary<int, IList<int>> stageLoadCases, IDictionary<int, int> stageIndexes,
            IList<ILoadCase> allLoadCases,
            bool showLegend,
            string strDays, string strStructuralResponse, string strSchematically, string strExplanations, string strPermLcExplanation, string strRheoLcExplanation, string strPrestressLcExplanation)
        {
            // False keeps the stage, time and axis-label fonts black instead of gray, and leaves
            // the history segments without the OnBackGround flag.
            bool deflectionPicture = false;
            return PresentLoadCaseHistory(sceneRet, stageTimes, stageLoadCases, stageIndexes, allLoadCases, showLegend,
                strDays, strStructuralResponse, strSchematically, strExplanations, strPermLcExplanation, strRheoLcExplanation, strPrestressLcExplanation, deflectionPicture);
        }

        
        /// <summary>
        /// Draws the load-case history in the background style and overlays a check at
        /// deflCheckTime. The overlay has three parts: the combination's permanent cases stacked at
        /// that time, its variable cases on top, and, when the check time lies within the stage
        /// span, the long-term growth up to the last stage. Dimension lines are labelled "u sl", "u
        /// st", "u ll", "u lt", "u" and "u incr". dimLinesExplanations is looked up with the keys
        /// without spaces ("usl" and so on), while the legend shows the spaced names.
        /// </summary>
        public static bool PresentDeflectionLoadCaseHistory(Scene2D sceneRet, IDictionary<int, double> stageTimes,
           IDictionary<int, IList<int>> stageLoadCases, IDictionary<int, int> stageIndexes,
           IList<ILoadCase> allLoadCases,
           IDictionary<int, IList<ILoadCase>> stageVariableLc,
           IList<ILoadCase> loadCasesInCombination,
           double deflCheckTime,
           bool showLegend,
           string strDays, string strStructuralResponse, string strSchematically, string strExplanations, string
          strPermLcExplanation, string strRheoLcExplanation, string strPrestressLcExplanation,
          IDictionary<string, string> dimLinesExplanations,
          string deflectionAnalysis,
          string structureAnalysis)
        {
            // True makes the history fonts gray and marks the history segments OnBackGround. In
            // CalculateScales it can also add vertical room when no load case is rheological.
            bool deflectionPicture = true;
            double sizeX, sizeZ, deltaLC;
            Point minPointAxis, minPoint, maxPoint;
            // The scales here and those inside GetLoadCaseScene come from the same inputs and the
            // same, unchanged scene bounds. So the sizeX and deltaLC used by the overlay match the
            // chart that the history is drawn into.
            if (!CalculateScales(sceneRet, stageTimes, stageLoadCases, allLoadCases, deflectionPicture, out sizeX, out sizeZ, out deltaLC, out minPoint, out maxPoint, out minPointAxis))
            {
                return false;
            }

            // Every stage-position call passes this false, so GetStagePosX returns sizeX times the
            // stage ordinal.
            bool addLineV = false;
            Point maxPointZ1;
            IList<ConstructionStageLCSegment> segments = null;
            // Besides the chart scene, this returns two values. maxPointZ1 has a Y one deltaLC
            // above the top of the stacked history. segments is the list the legend later searches
            // for rheological and prestressing cases.
            var sceneRetActLoadCase = GetLoadCaseScene(sceneRet, stageTimes, stageLoadCases, stageIndexes, allLoadCases, stageVariableLc, deflectionPicture, out maxPointZ1, out segments);
            if (sceneRetActLoadCase == null)
                return false;
            Scene2D sceneRetStageStructuralName = GetSceneStageName(stageTimes, stageIndexes, sizeX, addLineV, deflectionPicture);
            Scene2D sceneRetTimeTime = GetSceneStageTime(stageTimes, maxPoint, strDays, sizeX, addLineV, deflectionPicture);
            Dictionary<string, string> explanations = new Dictionary<string, string>();


            // With no combination, only the history, axis labels, legend and analysis texts are
            // drawn: no check marker and no dimension lines.
            if (loadCasesInCombination != null && loadCasesInCombination.Count > 0)
            {
                // First pass over the combination cases that appear in some stage list.
                // Rheological ones go to the rheo list, and every other non-Variable one goes to
                // the permanent list. A case listed in several stages is added once per listing.
                List<ILoadCase> permLCInCombination = new List<ILoadCase>();
                List<ILoadCase> rheoLCInCombination = new List<ILoadCase>();
                foreach (KeyValuePair<int, IList<int>> sLC in stageLoadCases)
                {
                    if (sLC.Value != null)
                    {
                        foreach (int lc in sLC.Value)
                        {
                            // The Any match guarantees that FirstOrDefault below finds a case, so
                            // loadCase is not null.
                            if (loadCasesInCombination.Any(c => c.Id == lc))
                            {
                                var loadCase = loadCasesInCombination.FirstOrDefault(c => c.Id == lc);
                                if (loadCase.IsPermanentRheoligical)
                                    rheoLCInCombination.Add(loadCase);
                                else if (loadCase.LoadType != LoadCaseType.Variable)
                                    permLCInCombination.Add(loadCase);
                            }
                        }
                    }
                }

                // Second pass over combination cases not yet classified, which includes Variable
                // cases met in stage lists because the first pass skipped them. Variable or
                // WeightsForConstruction cases go to the variable list. All others go to the rheo
                // or permanent list according to IsPermanentRheoligical.
                List<ILoadCase> variableLCInCombination = new List<ILoadCase>();

                if (loadCasesInCombination.Any(c => !rheoLCInCombination.Any(r => r.Id == c.Id) && !permLCInCombination.Any(p => p.Id == c.Id)))
                {
                    foreach (ILoadCase lcComb in loadCasesInCombination.Where(c => !rheoLCInCombination.Any(r => r.Id == c.Id) && !permLCInCombination.Any(p => p.Id == c.Id)))
                    {
                        if (lcComb.LoadType == LoadCaseType.Variable || lcComb.LoadType == LoadCaseType.WeightsForConstruction)
                        {
                            variableLCInCombination.Add(lcComb);
                        }
                        else
                        {
                            if (lcComb.IsPermanentRheoligical)
                                rheoLCInCombination.Add(lcComb);
                            else
                                permLCInCombination.Add(lcComb);
                        }
                    }
                }

                // stageLevel is the fractional stage ordinal of deflCheckTime, interpolated
                // linearly between neighbouring stage times. Example with times 0, 28, 100 and a
                // check at 64: at i=1, 28 < 64 sets 1.5; at i=2, 100 ≥ 64 gives (64−28)/(100−28)+1
                // = 1.5. A check after the last stage ends at Count−0.5 (2.5 here). A single stage
                // leaves 0.
                double stageLevel =0;
                int i = 1;
                while (i < stageTimes.Count)
                {
                    double prevStageTime = stageTimes.Values.ElementAt(i - 1);
                    double actStageTime = stageTimes.Values.ElementAt(i);
                    // Times within 0.001 of the check time count as already reached.
                    if (Extension.IsGreaterOrEqual(actStageTime, deflCheckTime, 0.001))
                    {
                        // When two consecutive stages share a time, interpolation would divide by
                        // zero, so the ordinal i is taken directly.
                        stageLevel = Extension.IsEqual(actStageTime, prevStageTime, 0.001) ?
                            i : ((deflCheckTime - prevStageTime) / (actStageTime - prevStageTime) + (i - 1));
                        break;
                    }
                    stageLevel = i + 0.5;
                    ++i;
                }
                
                
                // The ordinal is scaled to X. For example, level 1.5 with sizeX 15 puts the check
                // line at 22.5.
                double posXDeflCheck = GetStagePosX(deflCheckTime, sizeX, stageLevel, addLineV);
                List <ConstructionStageLCSegment> renderLoadCaseSegments=new List<ConstructionStageLCSegment>();
                // levelZ counts the permanent combination cases stacked so far; each adds one
                // deltaLC step upward from the time axis. Example: three cases with deltaLC 2.5
                // give the steps 0–2.5, 2.5–5 and 5–7.5, and leave levelZ at 3.
                int levelZ = 0;
                foreach (ILoadCase lCase in permLCInCombination)
                {
                    renderLoadCaseSegments.Add(new
                        ConstructionStageLCSegmentLineVCaseP()
                    {
                        Beg = new Point(posXDeflCheck, levelZ++ * deltaLC),
                        End = new Point(posXDeflCheck, levelZ * deltaLC),
                        LoadCase = lCase
                    });
                }

                // Top dimensions are drawn to the left of their point and bottom dimensions to the
                // right. The summary dictionary gets its second entry, "u incr", only inside the
                // long-term block; that entry triggers the difference dimension.
                Dictionary<string, Point> dictTopDimensions = new Dictionary<string, Point>();
                Dictionary<string, Point> dictBottomDimensions = new Dictionary<string, Point>();
                Dictionary<string, Point> dictSummaryDimensions = new Dictionary<string, Point>();

                // "u sl" and "u" both mark the top of the permanent stack at the check time.
                dictTopDimensions.Add("u sl", new Point(posXDeflCheck, levelZ * deltaLC));
                dictSummaryDimensions.Add("u", new Point(posXDeflCheck, levelZ * deltaLC));
                string explanation;
                if (dimLinesExplanations.TryGetValue("usl", out explanation))
                    explanations.Add("u sl", explanation);

                //variable load case
                double deltaVariableLC = 1.0;
                // All variable cases are drawn together as one block one deltaLC tall
                // (deltaVariableLC is 1.0), however many there are.
                if (variableLCInCombination.Any())
                {
                    renderLoadCaseSegments.Add(new
                       ConstructionStageLCSegmentVariableLC()
                    {
                        Beg = new Point(posXDeflCheck, levelZ * deltaLC),
                        End = new Point(posXDeflCheck, (levelZ + deltaVariableLC) * deltaLC),
                        LoadCases = variableLCInCombination
                    });

                    dictTopDimensions.Add("u st", new Point(posXDeflCheck, (levelZ + deltaVariableLC) * deltaLC));
                    if (dimLinesExplanations.TryGetValue("ust", out explanation))
                        explanations.Add("u st", explanation);
                }

                // The long-term part is drawn only when the check lies within the stage span, i.e.
                // stageLevel ≤ Count−1 within 0.001. A check time after the last stage (level
                // Count−0.5) skips it.
                if (Extension.IsLesserOrEqual(stageLevel, stageTimes.Count - 1, 0.001))
                {
                   
                    // Counts the stages whose list holds at least one combination case. This count
                    // is the long-term growth, in deltaLC steps, before the factor below scales
                    // it.
                    double permLCInAllStagesCount=0;
                    foreach (KeyValuePair<int, IList<int>> sLC in stageLoadCases)
                    {
                        // Stages with a null load case list are skipped, as in the loop above.
                        if (sLC.Value != null && sLC.Value.Any(c => loadCasesInCombination.Any(l => l.Id == c)))
                            ++permLCInAllStagesCount;
                    }

                    // True when any load case listed in any stage is rheological according to
                    // allLoadCases. Once true, it stays true.
                    bool areThereSomePermLCRheological = false;
                    foreach (KeyValuePair<int, IList<int>> sLC in stageLoadCases)
                    {
                        foreach (int lc in sLC.Value ?? Enumerable.Empty<int>())
                        {
                            if (allLoadCases.Any(c => c.Id == lc))
                            {
                                var loadCase = allLoadCases.FirstOrDefault(c => c.Id == lc);
                                areThereSomePermLCRheological = !areThereSomePermLCRheological ? loadCase.IsPermanentRheoligical : areThereSomePermLCRheological;
                            }
                        }
                    }

                    // When the combination has no rheological case, the growth is limited to the
                    // room left in the history stack above levelZ. That room is
                    // maxPointZ1.Y/deltaLC − 1 − levelZ, i.e. the final history level minus
                    // levelZ. The growth becomes 0 when the history has no rheological case at
                    // all. Example: history top level 6, levelZ 3, count 5 gives min(5, 3) = 3.
                    if (!loadCasesInCombination.Any(c=>c.IsPermanentRheoligical))
                    {
                        double levelZCount = (maxPointZ1.Y / deltaLC) - 1 - levelZ;
                        permLCInAllStagesCount =areThereSomePermLCRheological? Math.Min(permLCInAllStagesCount, levelZCount):0;
                    }

                    // The flag is true when the first stage's list has entries. In that case every
                    // stage counts toward the divisor; otherwise the first stage is left out.
                    bool firstStageIsEmpty = stageLoadCases.FirstOrDefault().Value.Any();
                    int targetStageCounter = firstStageIsEmpty ? stageTimes.Count : stageTimes.Count - 1;
                    // The share of growth still to come after the check time, capped at 1; a
                    // single stage uses 1. Example: 3 stages, level 1.5, first stage with cases
                    // gives (3−1.5)/3 = 0.5, so a count of 4 yields a growth of 2 steps.
                    double permLCIncreaseFactor = stageTimes.Count > 1 ? Math.Min((stageTimes.Count - stageLevel) / targetStageCounter, 1.0) : 1.0;
                    double permLCIncreaseHeight = permLCInAllStagesCount * permLCIncreaseFactor;
                   
                    // With rheology, a curve rises from the check point to the last stage at
                    // levelZ plus the growth. Red base lines run along the bottom and up the last
                    // stage to frame the increase. Otherwise only a flat red line carries the
                    // permanent level to the last stage.
                    if (areThereSomePermLCRheological)
                    {
                     renderLoadCaseSegments.Add(new
                        ConstructionStageLCSegmentParabola()
                        {
                            Beg = new Point(posXDeflCheck, levelZ * deltaLC),
                            End = new Point((stageTimes.Count - 1) * sizeX, (levelZ + permLCIncreaseHeight) * deltaLC),
                            LoadCase = null
                        });

                        renderLoadCaseSegments.Add(new
                      ConstructionStageLCSegmentLineBase()
                      {
                          Beg = new Point(posXDeflCheck, levelZ * deltaLC),
                          End = new Point((stageTimes.Count - 1) * sizeX, levelZ * deltaLC),
                          LoadCase = null,
                          SegmentColor = Colors.Red
                      });
                        renderLoadCaseSegments.Add(new
                                                  ConstructionStageLCSegmentLineBase()
                                                  {
                                                      Beg = new Point((stageTimes.Count - 1) * sizeX, levelZ * deltaLC),
                                                      End = new Point((stageTimes.Count - 1) * sizeX, (levelZ + permLCIncreaseHeight) * deltaLC),
                                                      LoadCase = null,
                                                      SegmentColor = Colors.Red
                                                  });

                    }
                    else
                    {
                        renderLoadCaseSegments.Add(new
                       ConstructionStageLCSegmentLineVCaseP()
                       {
                           Beg = new Point(posXDeflCheck, levelZ * deltaLC),
                           End = new Point((stageTimes.Count - 1) * sizeX, levelZ * deltaLC),
                           LoadCase = null,
                           SegmentColor = Colors.Red
                       });
                    }
                    // "u ll" marks the long-term permanent level at the last stage X: levelZ plus
                    // the growth height, in deltaLC units.
                    dictBottomDimensions.Add("u ll", new Point((stageTimes.Count - 1) * sizeX, (levelZ + permLCIncreaseHeight) * deltaLC));
                    if (dimLinesExplanations.TryGetValue("ull", out explanation))
                        explanations.Add("u ll", explanation);

                    // Variable cases are repeated on top of the long-term level, giving "u lt",
                    // and "u incr" then measures to their top. Without variable cases, "u incr"
                    // coincides with "u ll".
                    if (variableLCInCombination.Any())
                    {
                        renderLoadCaseSegments.Add(new
                           ConstructionStageLCSegmentVariableLC()
                        {
                            Beg = new Point((stageTimes.Count - 1) * sizeX, (levelZ + permLCIncreaseHeight) * deltaLC),
                            End = new Point((stageTimes.Count - 1) * sizeX, (levelZ + permLCIncreaseHeight + deltaVariableLC) * deltaLC),
                            LoadCases = variableLCInCombination
                        });
                        dictBottomDimensions.Add("u lt", new Point((stageTimes.Count - 1) * sizeX, (levelZ + permLCIncreaseHeight + deltaVariableLC) * deltaLC));
                        if (dimLinesExplanations.TryGetValue("ult", out explanation))
                            explanations.Add("u lt", explanation);
                        dictSummaryDimensions.Add("u incr", new Point((stageTimes.Count - 1) * sizeX, (levelZ + permLCIncreaseHeight+deltaVariableLC) * deltaLC));

                    }
                    else
                    {
                        dictSummaryDimensions.Add("u incr", new Point((stageTimes.Count - 1) * sizeX, (levelZ + permLCIncreaseHeight) * deltaLC));
                    }
                    if (dimLinesExplanations.TryGetValue("uincr", out explanation))
                        explanations.Add("u incr", explanation);
                }

             // The history segments were already inserted inside GetLoadCaseScene. These overlay
             // segments are inserted after them, in the order they were added.
             foreach (ConstructionStageLCSegment segment in renderLoadCaseSegments)
                {
                    Scene2D sceneRetLoad = segment.Draw();
                    if (sceneRetLoad != null)
                        sceneRetActLoadCase.AddBlockInsert(sceneRetLoad, 1.0, 0, new Point());
                }

                   // The check time is written in red on the time row at the check X, and a red
                   // circle marks the same point on the chart's time axis.
                   var font = new Scene2D.FontPattern(String.Empty, Colors.Red, Scene2D.FontStyle.Normal, Colors.White);
                     Point minValPointLX = new Point(posXDeflCheck, 0);
                    sceneRetTimeTime.AddText(String.Format("{0}", deflCheckTime), -0.005  , minValPointLX, 0, Scene2D.TextAlign.Center, font);
                    sceneRetActLoadCase.AddMark(minValPointLX, Scene2D.MarkShape.CircleO, -0.005 , Colors.Red);


                    //Dimensions----------
                    if(dictTopDimensions.Any() || dictBottomDimensions.Any())
                    {
                          // Dimension lines are spaced a quarter stage apart. The n-th top
                          // dimension sits n·sizeX/4 to the left of its point and the n-th bottom
                          // one n·sizeX/4 to the right. Each runs from the time axis (Y 0) up to
                          // its point.
                          double segLength = sizeX / 4;
                          Scene2D.Pen stroke = new Scene2D.Pen(Colors.Black, 0.0);
                          DimensionPresenterSetup setup = new DimensionPresenterSetup(false) { DimensionTextHeight = 0.004 };
                        int ii = 0;
                        foreach(KeyValuePair<string, Point> keyValue in dictTopDimensions)
                        {
                        ii++;
                        DimensionPresenterHelpers.AddDimV(new Point(keyValue.Value.X - ii*segLength, 0), new Point(keyValue.Value.X - ii*segLength, keyValue.Value.Y), true, keyValue.Key, sceneRetActLoadCase, setup, null, 0.0, stroke);
                        }

                        ii = 0;
                        foreach(KeyValuePair<string, Point> keyValue in dictBottomDimensions)
                        {
                        ii++;
                        DimensionPresenterHelpers.AddDimV(new Point(keyValue.Value.X  +ii*segLength, 0), new Point(keyValue.Value.X + ii*segLength, keyValue.Value.Y), false, keyValue.Key, sceneRetActLoadCase, setup, null, 0.0, stroke);
                        }
               
                        // The summary dimension continues the right-hand spacing after the bottom
                        // ones. For example, after two bottom dimensions it sits 3·sizeX/4 right
                        // of the last stage. It runs from the "u" height to the "u incr" height.
                        // The entries are read by enumeration position: the first is treated as
                        // "u" and the second as "u incr".
                        if (dictSummaryDimensions != null && dictSummaryDimensions.Count == 2)
                        {
                        ii++;
                            var inxPointBottom = dictSummaryDimensions.ElementAt(0);
                            var inxPointTop = dictSummaryDimensions.ElementAt(1);
                            // When the two heights match within 1e-6, no dimension is drawn and
                            // its legend text is removed, so the legend names only dimensions that
                            // appear.
                            if (!Extension.IsEqual(inxPointBottom.Value.Y, inxPointTop.Value.Y, 0.000001))
                            {
                                DimensionPresenterHelpers.AddDimV(new Point(inxPointTop.Value.X + ii * segLength, inxPointBottom.Value.Y), new Point(inxPointTop.Value.X + ii * segLength , inxPointTop.Value.Y), false, inxPointTop.Key, sceneRetActLoadCase, setup, null, 0.0, stroke);
                            }
                            else if (explanations.TryGetValue("u incr", out explanation))
                            {
                                explanations.Remove("u incr");
                            }
                        }
                    }
                }

            // The axis labels are anchored at maxPointZ1, the top of the vertical axis.
            var sceneRetStageNames = GetScenesLabelAxisY(maxPointZ1, strStructuralResponse, strSchematically, deflectionPicture);
            // The legend gets the history segments and the collected dimension texts. Passing
            // false keeps its font black, even in this background-style picture.
            Scene2D sceneRetExplanations = GetSceneExplanations(segments, strExplanations, strPermLcExplanation, strRheoLcExplanation,
                 strPrestressLcExplanation, explanations, false);
            // Each analysis text gets its own scene so it can take its own grid cell. A null or
            // empty text leaves an empty scene.
            Scene2D deflLeftDown = new Scene2D();
            if (!String.IsNullOrEmpty(deflectionAnalysis))
            {
                var font = new Scene2D.FontPattern(String.Empty, Colors.Red, Scene2D.FontStyle.Normal, Colors.White);
                deflLeftDown.AddText(deflectionAnalysis, -0.0045, new Point(), 0.0, Scene2D.TextAlign.Left, font);
            }
          
            Scene2D deflLeftCenter = new Scene2D();
            if (!String.IsNullOrEmpty(structureAnalysis))
            {
                var font = new Scene2D.FontPattern(String.Empty, Colors.Gray, Scene2D.FontStyle.Normal, Colors.White);
                deflLeftCenter.AddText(structureAnalysis, -0.0045,new Point(), 0.0, Scene2D.TextAlign.Left, font);
            }

            // The axis label shares the second index with the chart cell [1,2]. Times, stage names
            // and the two analysis texts fill the other cells that share the chart's first index;
            // the unused cells stay null.
            Scene2D[,] imagesSceneGrid = new Scene2D[2, 5];
            imagesSceneGrid[0, 2] = sceneRetStageNames;
            imagesSceneGrid[1, 0] = sceneRetTimeTime;
            imagesSceneGrid[1, 1] = sceneRetStageStructuralName;
            imagesSceneGrid[1, 2] = sceneRetActLoadCase;
            imagesSceneGrid[1, 3] = deflLeftCenter;
            imagesSceneGrid[1, 4] = deflLeftDown;
            Scene2D deflCheckIma = new Scene2D();
            deflCheckIma.AddBlockInsertGrid(imagesSceneGrid, 0.0, new Point(), -0.001, null);

            Scene2D[,] imagesSceneGrid1 = new Scene2D[1, 2];
            // When showLegend is false the legend cell is null, and only the chart block is
            // placed.
            imagesSceneGrid1[0, 0] = showLegend ? sceneRetExplanations : null;
            imagesSceneGrid1[0, 1] = deflCheckIma;
            
            // Bounds are read before ClearItems. If the scene had finite bounds, the new content
            // is inserted at its old Top; otherwise at 0.
            double height = (sceneRet.Bounds.Width != double.PositiveInfinity && sceneRet.Bounds.Width != double.NegativeInfinity) ?
                sceneRet.Bounds.Top : 0.0;
            sceneRet.ClearItems();

            sceneRet.AddBlockInsertGrid(imagesSceneGrid1, 0.0, new Point(0, height), -0.0025, null);
           
            return true;
        }


        /// <summary>
        /// Builds the plain history layout: scales, chart, stage names, times, axis labels and
        /// legend in a 2×3 grid beside the optional legend, then replaces the contents of sceneRet.
        /// deflectionPicture only switches fonts to gray and marks segments OnBackGround. No
        /// variable cases or dimension texts are passed.
        /// </summary>
        private static bool PresentLoadCaseHistory(Scene2D sceneRet, IDictionary<int, double> stageTimes,
            IDictionary<int, IList<int>> stageLoadCases, IDictionary<int, int> stageIndexes,
            IList<ILoadCase> allLoadCases,
            bool showLegend,
            string strDays, string strStructuralResponse, string strSchematically, string strExplanations, string strPermLcExplanation, string strRheoLcExplanation, string strPrestressLcExplanation, bool deflectionPicture)
        {
            double sizeX, sizeZ, deltaLC;
            Point minPointAxis, minPoint, maxPoint;
            if (!CalculateScales(sceneRet, stageTimes, stageLoadCases, allLoadCases, deflectionPicture, out sizeX, out sizeZ, out deltaLC, out minPoint, out maxPoint, out minPointAxis))
            {
                return false;
            }

            bool addLineV = false;
            Point maxPointZ1;
            IList<ConstructionStageLCSegment> segments = null;
            // Null for the stage variable cases means the history draws no variable blocks.
            var sceneRetActLoadCase = GetLoadCaseScene(sceneRet, stageTimes, stageLoadCases, stageIndexes, allLoadCases, null, deflectionPicture, out maxPointZ1, out segments);
            if (sceneRetActLoadCase == null)
                return false;
            Scene2D sceneRetStageStructuralName = GetSceneStageName(stageTimes, stageIndexes, sizeX, addLineV, deflectionPicture);
            Scene2D sceneRetTimeTime = GetSceneStageTime(stageTimes, maxPoint, strDays, sizeX, addLineV, deflectionPicture);
            var sceneRetStageNames = GetScenesLabelAxisY(maxPointZ1, strStructuralResponse, strSchematically, deflectionPicture);
            // The legend is built without dimension explanations, so it holds only the G(i), R(i)
            // and P(i) rows that apply.
            Scene2D sceneRetExplanations = GetSceneExplanations(segments, strExplanations, strPermLcExplanation, strRheoLcExplanation,
                 strPrestressLcExplanation, null, deflectionPicture);

            Scene2D[,] imagesSceneGrid = new Scene2D[2, 3];
            imagesSceneGrid[0, 2] = sceneRetStageNames;
            imagesSceneGrid[1, 0] = sceneRetTimeTime;
            imagesSceneGrid[1, 1] = sceneRetStageStructuralName;
            imagesSceneGrid[1, 2] = sceneRetActLoadCase;

            Scene2D deflCheckIma = new Scene2D();
            deflCheckIma.AddBlockInsertGrid(imagesSceneGrid, 0.0, new Point(), -0.001, null);

            Scene2D[,] imagesSceneGrid1 = new Scene2D[1, 2];
            imagesSceneGrid1[0, 0] = showLegend ? sceneRetExplanations : null;
            imagesSceneGrid1[0, 1] = deflCheckIma;

            double height = (sceneRet.Bounds.Width != double.PositiveInfinity && sceneRet.Bounds.Width != double.NegativeInfinity) ?
                sceneRet.Bounds.Top : 0.0;

            sceneRet.ClearItems();
            sceneRet.AddBlockInsertGrid(imagesSceneGrid1, 0.0, new Point(0, height), -0.0025, null);

            return true;
        }

        /// <summary>
        /// Builds the history chart by walking the stages in order while currPrevStageStartIndex
        /// holds the current stack height in deltaLC steps. Each rheological case adds a one-step
        /// rise, drawn as a curve from the previous stage; each permanent case adds one step. Flat
        /// lines carry the level between stages, and vertical base lines drop to the axis. When the
        /// scales fail, returns null with maxPointZ left at default and segments null.
        /// </summary>
        private static Scene2D GetLoadCaseScene(Scene2D sceneRet, IDictionary<int, double> stageTimes,
            IDictionary<int, IList<int>> stageLoadCases, IDictionary<int, int> stageIndexes,
            IList<ILoadCase> allLoadCases, IDictionary<int, IList<ILoadCase>> stageVariableLc,
             bool deflectionPicture, out Point maxPointZ, out IList<ConstructionStageLCSegment> segments)
        {
            double sizeX, sizeZ, deltaLC;
            Point minPointAxis, maxPoint, minPoint;
            maxPointZ = new Point();
            segments = null;
            if (!CalculateScales(sceneRet, stageTimes, stageLoadCases, allLoadCases, deflectionPicture, out sizeX, out sizeZ, out deltaLC, out minPoint, out maxPoint, out minPointAxis))
            {
                return null;
            }

            Scene2D sceneRetActLoadCase = new Scene2D();
            bool addLineV = false;

            // segments gets a fresh list only after the scales succeed, so a null segments value
            // always comes with a null scene.
            segments = new List<ConstructionStageLCSegment>();

            KeyValuePair<int, double> actStage = stageTimes.FirstOrDefault();
            // prevPosX holds the X of the last stage that drew something; it starts at ordinal 0.
            double prevPosX = GetStagePosX(actStage.Value, sizeX, 0, addLineV);
            // Stays false until the first stage that SortLcStage accepts. In that stage no case is
            // picked as rheological, and only its Permanent-typed cases are stacked. Every later
            // stage looks for a rheological case first.
            bool forceDisplayLoadAfter = false;
            ILoadCase rCase = null;
            IList<ILoadCase> pCases = null;
            bool addFirstRheologicalLC = false;
            // The current stack height in deltaLC steps. It grows by one per rheological rise and
            // per permanent case, and its final value sets the length of the vertical axis.
            int currPrevStageStartIndex = 0;
            for (int i = 0; i < stageTimes.Count; i++)
            {
                if (pCases != null)
                    new List<ILoadCase>(pCases);

                actStage = stageTimes.ElementAt(i);
                IList<int> lCases = null;
                stageLoadCases.TryGetValue(actStage.Key, out lCases);
                // A stage is accepted when, after the first accepted stage, it has a rheological
                // case, or when it has at least one Permanent-typed case. Other stages fall to the
                // branches below.
                if (SortLcStage(lCases, allLoadCases, forceDisplayLoadAfter,addFirstRheologicalLC, out rCase, out pCases))
                {
                    // prevStagePosX keeps the X of the previous accepted stage, so curves and flat
                    // lines start where the last drawing ended.
                    var prevStagePosX = prevPosX;

                    prevPosX = GetStagePosX(actStage.Value, sizeX, i, addLineV);



                    // A stage with only a rheological case starts a run. Following stages that
                    // also hold only a rheological case are absorbed into it, so the whole run is
                    // drawn as a single one-step rise instead of one step per stage.
                    if (rCase != null && (pCases == null || pCases.Count < 1))
                    {
                        int samePrevStageStartIndex = currPrevStageStartIndex;
                        // Incremented once for the whole run. For example, level 2 becomes 3
                        // however many stages the run covers.
                        currPrevStageStartIndex++;
                        int firstStageIndex = i;
                        // The scan stops at the first stage that is not purely rheological, or at
                        // the last stage, and i then points at that stage. Its permanent cases are
                        // stacked there by the AddPermanentLCSegment call below, and the for loop
                        // resumes after it.
                        if (i + 1 < stageTimes.Count)
                        {
                            i++;
                            bool nextStageRheological = true;
                            while (i < stageTimes.Count & nextStageRheological)
                            {
                                nextStageRheological = false;
                                actStage = stageTimes.ElementAt(i);
                                lCases = null;
                                stageLoadCases.TryGetValue(actStage.Key, out lCases);
                                if (SortLcStage(lCases, allLoadCases, forceDisplayLoadAfter, addFirstRheologicalLC, out rCase, out pCases) && rCase != null)
                                {
                                    if (pCases == null || pCases.Count < 1)
                                    {
                                        if (i + 1 < stageTimes.Count)
                                        {
                                            i++;
                                            nextStageRheological = true;
                                        }
                                    }
                                }
                            }
                            // prevPosX moves to the stage where the run ends, so the rise spans
                            // from the previous accepted stage to there.
                            prevPosX = GetStagePosX(actStage.Value, sizeX, i, addLineV);
                        }

                        /* permanents load cases are displayed between two rheological cases */
                        double prevStageLength = prevPosX - prevStagePosX;
                        // This equals one deltaLC, since the run raised the level by one; the test
                        // below is false only when deltaLC is near zero.
                        double currentStageLevelDifference = currPrevStageStartIndex * deltaLC - samePrevStageStartIndex * deltaLC;
                        double prevStageActHeight = samePrevStageStartIndex * deltaLC;

                        if (Math.Abs(currentStageLevelDifference) > 0.00001)
                        {
                            double xAct = prevStagePosX;
                            double yAct = samePrevStageStartIndex * deltaLC;
                            for (int j = firstStageIndex; j <= i; j++)
                            {
                                actStage = stageTimes.ElementAt(j);
                                lCases = null;
                                stageLoadCases.TryGetValue(actStage.Key, out lCases);
                                bool presentPermLC =SortLcStage(lCases, allLoadCases, forceDisplayLoadAfter, addFirstRheologicalLC, out rCase, out pCases);
                                if (presentPermLC)
                                {
                                    if (rCase != null)
                                    {
                                        double stagePosX = GetStagePosX(actStage.Value, sizeX, j, addLineV);
                                        // A stepped quarter ellipse. At a stage X, the rise
                                        // reached is sqrt(1 − ((endX − X)/L)²) of one step above
                                        // the old level, where L is the run length. Example:
                                        // previous stage at 0 and run stages at 15, 30 and 45 (L
                                        // 45) give 0.745, 0.943 and 1.0 of a step.
                                        double deltaCurr = currentStageLevelDifference * Math.Sqrt(1.0 - Math.Pow((prevPosX - stagePosX) / prevStageLength, 2.0)) + samePrevStageStartIndex * deltaLC;

                                        // The level is at least 1 here, so only j>0 matters. A
                                        // flat base line carries the height reached so far to this
                                        // stage, and a vertical base line drops from it to the
                                        // axis.
                                        if (currPrevStageStartIndex > 0 && j>0)
                                        {
                                            segments.Add(new
                                                ConstructionStageLCSegmentLineBase()
                                                {
                                                    Beg = new Point(xAct, yAct),
                                                    End = new Point(stagePosX, yAct),
                                                    LoadCase = rCase,
                                                    OnBackGround = deflectionPicture
                                                });
                                            segments.Add(new
                                                                               ConstructionStageLCSegmentLineBase()
                                                                               {
                                                                                   Beg = new Point(stagePosX, 0),
                                                                                   End = new Point(stagePosX, yAct),
                                                                                   LoadCase = rCase,
                                                                                   OnBackGround = deflectionPicture
                                                                               });


                                        }


                                        // The R segment covers this stage's share of the rise,
                                        // from the height reached so far up to deltaCurr.
                                        segments.Add(new
                                            ConstructionStageLCSegmentLineVCaseR()
                                            {
                                                Beg = new Point(stagePosX, yAct),
                                                End = new Point(stagePosX, deltaCurr),
                                                LoadCase = rCase,
                                                OnBackGround = deflectionPicture
                                            });
                                        xAct = stagePosX;
                                        yAct = deltaCurr;
                                    }
                                }
                                else if (j + 1 == stageTimes.Count)
                                {
                                    segments.Add(new
                                  ConstructionStageLCSegmentLineBase()
                                  {
                                      Beg = new Point(prevPosX, 0),
                                      End = new Point(prevPosX, currPrevStageStartIndex * deltaLC),
                                      LoadCase = rCase,
                                      OnBackGround = deflectionPicture
                                  });
                                }
                            }
                        }
                          // The curve spans the whole run, from the previous accepted stage at the
                          // old level to the run end at the new level. It is added whether or not
                          // the stepped segments were.
                          segments.Add(new
                                        ConstructionStageLCSegmentParabola()
                                        {
                                            Beg = new Point(prevStagePosX, prevStageActHeight),
                                            End = new Point(prevPosX, currPrevStageStartIndex * deltaLC),
                                            LoadCase = rCase,
                                            OnBackGround = deflectionPicture
                                        });
                      
                        // addLineV is false because the run code above already drew the vertical
                        // base lines.
                        AddPermanentLCSegment(segments, pCases, rCase, prevPosX, deltaLC, ref currPrevStageStartIndex, false, forceDisplayLoadAfter, deflectionPicture);
                    }
                    else
                    {
                        // clearLines tells AddPermanentLCSegment whether it still has to draw the
                        // vertical base line at this stage. It is cleared once the rheological
                        // branch has drawn one.
                        bool clearLines = true;
                        if (rCase != null)
                        {
                            // A flat base line carries the current level from the previous stage,
                            // and a vertical base line rises from the axis to it. Both are skipped
                            // at stage 0 or when nothing is stacked yet.
                            if (currPrevStageStartIndex > 0 && i > 0)
                            {
                                segments.Add(new
                                    ConstructionStageLCSegmentLineBase()
                                    {
                                        Beg = new Point(prevStagePosX, currPrevStageStartIndex * deltaLC),
                                        End = new Point(prevPosX, currPrevStageStartIndex * deltaLC),
                                        LoadCase = addFirstRheologicalLC  ? null : rCase,
                                        OnBackGround = deflectionPicture
                                    });
                                segments.Add(new
                                                                   ConstructionStageLCSegmentLineBase()
                                                                   {
                                                                       Beg = new Point(prevPosX, 0),
                                                                       End = new Point(prevPosX, currPrevStageStartIndex * deltaLC),
                                                                       LoadCase = addFirstRheologicalLC ? null : rCase,
                                                                       OnBackGround = deflectionPicture
                                                                   });
                                clearLines = false;
                            }
                            // The level rises by exactly one step for the rheological case, drawn
                            // both as a vertical R step here and as a curve from the previous
                            // stage. Example: level 2 gives a step from 2 to 3 at this X and a
                            // curve from (prevX, 2) to (X, 3), with heights in deltaLC.
                            currPrevStageStartIndex++;
                            segments.Add(new
                                ConstructionStageLCSegmentLineVCaseR()
                                {
                                    Beg = new Point(prevPosX, (currPrevStageStartIndex - 1) * deltaLC),
                                    End = new Point(prevPosX, currPrevStageStartIndex * deltaLC),
                                    LoadCase = addFirstRheologicalLC ? null : rCase,
                                    OnBackGround=deflectionPicture
                                });
                            segments.Add(new
                                               ConstructionStageLCSegmentParabola()
                                               {
                                                   Beg = new Point(prevStagePosX, (currPrevStageStartIndex - 1) * deltaLC),
                                                   End = new Point(prevPosX, currPrevStageStartIndex * deltaLC),
                                                   LoadCase = addFirstRheologicalLC ? null : rCase,
                                                   OnBackGround = deflectionPicture
                                               });
                        }
                        else if (pCases != null && pCases.Count > 0 && currPrevStageStartIndex > 0)
                        {
                            segments.Add(new
                                           ConstructionStageLCSegmentLineVCaseP()
                                           {
                                               Beg = new Point(prevStagePosX, currPrevStageStartIndex * deltaLC),
                                               End = new Point(prevPosX, currPrevStageStartIndex * deltaLC),
                                               LoadCase = null,
                                               OnBackGround = deflectionPicture
                                           });
                        }

                        //vykreslit permanentni zatezove stavy
                        AddPermanentLCSegment(segments, pCases, rCase, prevPosX, deltaLC, ref currPrevStageStartIndex, clearLines, forceDisplayLoadAfter, deflectionPicture);
                    }
                    // From here on, SortLcStage looks for a rheological case in each stage.
                    forceDisplayLoadAfter = true ;
                }
                else if (i == 0 && i + 1 < stageTimes.Count)
                {
                    KeyValuePair<int, double> stage1 = stageTimes.ElementAt(i + 1);
                    ILoadCase rCase1 = null;
                    IList<ILoadCase> pCases1 = null;
                    stageLoadCases.TryGetValue(stage1.Key, out lCases);

                    if (SortLcStage(null, allLoadCases, true, addFirstRheologicalLC, out rCase1, out pCases1))
                    {
                        forceDisplayLoadAfter = true;
                    }
                }
                else if (i + 1 == stageTimes.Count)
                {
                    //cl lines from 000 to last stage, there is no rheological stage in lload combination
                    var prevPosXAct = prevPosX;
                    // prevPosX moves to the last stage, so a variable block for it, if any, is
                    // drawn at that X.
                    prevPosX = GetStagePosX(actStage.Value, sizeX, i, addLineV);
                    segments.Add(new
                                     ConstructionStageLCSegmentLineVCaseP()
                                     {
                                         Beg = new Point(prevPosXAct, currPrevStageStartIndex * deltaLC),
                                         End = new Point(prevPosX, currPrevStageStartIndex * deltaLC),
                                         LoadCase = null,
                                         OnBackGround = deflectionPicture
                                     });
                    segments.Add(new
                                                     ConstructionStageLCSegmentLineBase()
                                                     {
                                                         Beg = new Point(prevPosX, 0),
                                                         End = new Point(prevPosX, currPrevStageStartIndex * deltaLC),
                                                         LoadCase = rCase,
                                    OnBackGround = deflectionPicture
                                                     });

                }

                // A stage's variable cases form one block, one step high, on top of the current
                // level at prevPosX. The block doesn't raise the level, so later stages stack from
                // the same height.
                if (stageVariableLc != null && stageVariableLc.Any())
                {
                    double deltaVariableLC = 1.0;
                    IList<ILoadCase> variableLc;

                    if (stageVariableLc.TryGetValue(actStage.Key, out variableLc) &&
                        variableLc.Any())
                    {
                        segments.Add(new
                       ConstructionStageLCSegmentVariableLC()
                        {
                            Beg = new Point(prevPosX, currPrevStageStartIndex * deltaLC),
                            End = new Point(prevPosX, (currPrevStageStartIndex + deltaVariableLC) * deltaLC),
                            LoadCases = variableLc,
                            OnBackGround = deflectionPicture
                        });
                    }
                }
            }

            // Segments of type ConstructionStageLCSegmentLineBase, or of a type derived from it,
            // are inserted first. The two axes follow, and every other segment is inserted after
            // them.
            foreach (ConstructionStageLCSegment item in segments.Where(s=>s is ConstructionStageLCSegmentLineBase))
            {
                Scene2D segmentScene = item.Draw();
                if (segmentScene != null)
                    sceneRetActLoadCase.AddBlockInsert(segmentScene, 1.0, 0, new Point());
            }

            Scene2D.Pen infLineStroke = new Scene2D.Pen(Colors.Black, -0.0005);
            // The time axis runs from minPointAxis to maxPoint, which lies at three quarters of
            // the scene width.
            sceneRetActLoadCase.AddLineMarked(minPointAxis, maxPoint, null, Scene2D.CommonShape.Arrow, -0.005, infLineStroke);

            // The vertical axis ends one step above the final stack height. Callers recover that
            // height as maxPointZ.Y / deltaLC − 1.
            maxPointZ = new Point(minPointAxis.X, (currPrevStageStartIndex + 1) * deltaLC);
            sceneRetActLoadCase.AddLineMarked(minPointAxis, maxPointZ, null, Scene2D.CommonShape.Arrow, -0.005, infLineStroke);

            foreach (ConstructionStageLCSegment item in segments.Where(s => !(s is ConstructionStageLCSegmentLineBase)))
            {
                Scene2D segmentScene = item.Draw();
                if (segmentScene != null)
                    sceneRetActLoadCase.AddBlockInsert(segmentScene, 1.0, 0, new Point());
            }

            Color pointColor = Colors.Black;
            int stageCounter = 0;
  var fontx = new Scene2D.FontPattern(String.Empty, Colors.Black, Scene2D.FontStyle.Normal, Colors.White);
            // A circle marks each stage position on the time axis, at the stage ordinal times
            // sizeX.
            foreach (KeyValuePair<int, double> actCase in stageTimes)
            {
                Point minValPointLX = new Point(GetStagePosX(actCase.Value, sizeX, stageCounter++, addLineV), 0);
               
                sceneRetActLoadCase.AddMark(minValPointLX, Scene2D.MarkShape.CircleO, -0.005, pointColor);
                int stageIndex;
                stageIndex = actCase.Key;
                if (!stageIndexes.TryGetValue(actCase.Key, out stageIndex))
                    stageIndex = actCase.Key;
            }

            return sceneRetActLoadCase;
        }

        /// <summary>
        /// Gray font colour used for pictures drawn in the background style (onBackGround true).
        /// </summary>
        private static Color BackGroundColor()
        {
            return Colors.Gray;
        }

        /// <summary>
        /// Writes one "ST(n)" label per stage, centred at its X on the axis line. n is the stage's
        /// value in stageIndexes, or its key when it has none. Example: key 7 mapped to 2 gives
        /// "ST(2)".
        /// </summary>
        private static Scene2D GetSceneStageName(IDictionary<int, double> stageTimes, IDictionary<int, int> stageIndexes,
            double sizeX, bool logAxis, bool onBackGround)
        {
            Color pointColor = Colors.Black;
            Scene2D sceneRetStageTime = new Scene2D();
            int stageCounter = 0;
            var font = new Scene2D.FontPattern(String.Empty, onBackGround ? BackGroundColor() : Colors.Black, Scene2D.FontStyle.Normal, Colors.White);
            foreach (KeyValuePair<int, double> actCase in stageTimes)
            {
                Point minValPoint = new Point(GetStagePosX(actCase.Value, sizeX, stageCounter++, logAxis), 0);
                int stageIndex;
                stageIndex = actCase.Key;
                // TryGetValue writes 0 into stageIndex when the key is missing, so the key is
                // assigned again after the call.
                if (!stageIndexes.TryGetValue(actCase.Key, out stageIndex))
                    stageIndex = actCase.Key;
                sceneRetStageTime.AddText(String.Format("ST({0})", stageIndex), -0.004 , minValPoint, 0, Scene2D.TextAlign.Center, font);
            }
            return sceneRetStageTime;
        }

        /// <summary>
        /// Time row: the unit caption "t[...]" sits at maxPoint, the right end of the time axis,
        /// and each stage's time value is centred at its X.
        /// </summary>
        private static Scene2D GetSceneStageTime(IDictionary<int, double> stageTimes, Point maxPoint, string strDays,
            double sizeX, bool logAxis, bool onBackGround)
        {
            Scene2D sceneRetStageTime = new Scene2D();
            var font = new Scene2D.FontPattern(String.Empty, onBackGround ? BackGroundColor() : Colors.Black, Scene2D.FontStyle.Normal, Colors.White);
            sceneRetStageTime.AddText(String.Format("t[{0}]", strDays), -0.004, maxPoint, 0, Scene2D.TextAlign.Left, font);
            int stageCounter = 0;
            foreach (KeyValuePair<int, double> actCase in stageTimes)
            {
                Point minValPoint = new Point(GetStagePosX(actCase.Value, sizeX, stageCounter++, logAxis), 0);
                // String.Format without a provider formats the time with the current culture.
                sceneRetStageTime.AddText(String.Format("{0}", actCase.Value), -0.004 , minValPoint, 0, Scene2D.TextAlign.Center, font);
            }
            return sceneRetStageTime;
        }


        /// <summary>
        /// Two texts, rotated 90° and anchored at the top of the vertical axis, stacked in a
        /// two-cell grid: the response caption and the qualifier in parentheses.
        /// </summary>
        private static Scene2D GetScenesLabelAxisY(Point maxPointZ, string strStructuralResponse, string strSchematically, bool onBackGround)
        {
            var font = new Scene2D.FontPattern(String.Empty, onBackGround ? BackGroundColor() : Colors.Black, Scene2D.FontStyle.Normal, Colors.White);
            Scene2D[,] grid = new Scene2D[2, 1];

            Scene2D strucResp = new Scene2D();
            strucResp.AddText(strStructuralResponse, -0.004, maxPointZ, 90, Scene2D.TextAlign.Bottom, font);
            Scene2D strucRespEx = new Scene2D();
            strucRespEx.AddText(String.Format("({0})", strSchematically), -0.004 , maxPointZ, 90, Scene2D.TextAlign.Bottom, font);

            grid[0, 0] = strucResp;
            grid[1, 0] = strucRespEx;
            Scene2D ret = new Scene2D();
            ret.AddBlockInsertGrid(grid, 0, new Point(), -0.001, null);

            return ret;
        }

        /// <summary>
        /// Builds the legend from rows of symbol, "..." and text. The G(i) row is always present;
        /// R(i) and P(i) appear only when some segment's load case is rheological or prestressing.
        /// The rows are filled from the last cell of the grid's second dimension backwards.
        /// Dimension explanations go in a second grid stacked below, and strExplanations takes its
        /// own cell beside everything.
        /// </summary>
        private static Scene2D GetSceneExplanations(IList<ConstructionStageLCSegment> segments, string strExplanations, string strPermLcExplanation, string strRheoLcExplanation,
                string strPrestressLcExplanation,  IDictionary<string, string> dimExplanations, bool onBackGround)
        {
            var font = new Scene2D.FontPattern(  String.Empty,  onBackGround ? BackGroundColor():Colors.Black, Scene2D.FontStyle.Normal, Colors.White);
            Scene2D scenePermLC = new Scene2D();

            Scene2D sceneDimCombinatios = null;
            // The second dimension has at least 3 cells and widens to the number of dimension
            // explanations when there are more; for example, 5 explanations give a 3×5 grid.
            Scene2D[,] grid = dimExplanations!=null && dimExplanations.Any() ? new Scene2D[3, Math.Max(3, dimExplanations.Count)] : new Scene2D[3, Math.Max(3, 3)];
            Scene2D[,] gridDim = dimExplanations != null && dimExplanations.Any() ? new Scene2D[3, dimExplanations.Count] : null;
            Scene2D sceneRheolLC = new Scene2D();

            var fontOffsetPlus = -0.0035 ;
            if (!String.IsNullOrEmpty(strExplanations))
            {
                sceneRheolLC.AddText(strExplanations, fontOffsetPlus, new Point(), 0.0, Scene2D.TextAlign.Left, font);
            }

            Scene2D scenePermanentLC = new Scene2D();
            scenePermanentLC.AddText(strPermLcExplanation, fontOffsetPlus, new Point(), 0.0, Scene2D.TextAlign.Left, font);
            Scene2D sceneRheoLC = new Scene2D();
            sceneRheoLC.AddText(strRheoLcExplanation, fontOffsetPlus, new Point(), 0.0, Scene2D.TextAlign.Left, font);
            Scene2D scenePrestressLC = new Scene2D();
            scenePrestressLC.AddText(strPrestressLcExplanation, fontOffsetPlus, new Point(), 0.0, Scene2D.TextAlign.Left, font);
            Scene2D sceneExplanationDots = new Scene2D();
            sceneExplanationDots.AddText("...", fontOffsetPlus, new Point(), 0.0, Scene2D.TextAlign.Left, font);
            int ii = 0;

            // Dimension explanations are written in reverse enumeration order, so the last entry
            // lands in cell 0. The "..." scene is shared by all cells.
            if (dimExplanations!= null && gridDim!=null)
            {
                for (int i = dimExplanations.Count - 1; i >= 0; i--)
                {
                    Scene2D sceneDimName = new Scene2D();
                    sceneDimName.AddText(dimExplanations.ElementAt(i).Key, fontOffsetPlus, new Point(), 0.0, Scene2D.TextAlign.Left, font);
                    gridDim[0, ii] = sceneDimName;
                    gridDim[1, ii] = sceneExplanationDots;
                    sceneDimName = new Scene2D();
                    sceneDimName.AddText(dimExplanations.ElementAt(i).Value, fontOffsetPlus, new Point(), 0.0, Scene2D.TextAlign.Left, font);
                    gridDim[2, ii++] = sceneDimName;
                }

                sceneDimCombinatios = new Scene2D();
                sceneDimCombinatios.AddBlockInsertGrid(gridDim, 0.0, new Point(), -0.001, null);
            }

            // The slot index counts down from the grid's last cell: G(i) takes the last cell, R(i)
            // the one before it, and P(i) the next free one.
            ii = 2;
            if (dimExplanations != null && dimExplanations.Any())
            {
                ii = Math.Max(3, dimExplanations.Count) - 1;
            }
           
            Scene2D sceneConstructionLCI = new Scene2D();
            sceneConstructionLCI.AddText("G(i)", fontOffsetPlus, new Point(), 0.0, Scene2D.TextAlign.Left, font);
            grid[0, ii] = sceneConstructionLCI;
            grid[1, ii] = sceneExplanationDots;
            grid[2, ii--] = scenePermanentLC;

            if (segments.Any(s => s.LoadCase != null && s.LoadCase.IsPermanentRheoligical))
            {
                Scene2D sceneRheoLciSim = new Scene2D();
                sceneRheoLciSim.AddText("R(i)", fontOffsetPlus, new Point(), 0.0, Scene2D.TextAlign.Left, font);
                grid[0, ii] =sceneRheoLciSim;
                grid[1, ii] = sceneExplanationDots;
                grid[2, ii--] = sceneRheoLC;
            }

            if (segments.Any(s => s.LoadCase != null && s.LoadCase.IsPermanentPrestressing) && ii>=0)
            {
                Scene2D sceneRheoLciSim = new Scene2D();
                sceneRheoLciSim.AddText("P(i)", fontOffsetPlus, new Point(), 0.0, Scene2D.TextAlign.Left, font);
                grid[0, ii] = sceneRheoLciSim;
                grid[1, ii] = sceneExplanationDots;
                grid[2, ii--] = scenePrestressLC;
            }

            // The remaining leading cells in the first row get a white "A" on a white background.
            // They hold text of the same size but don't show.
            if (dimExplanations != null && dimExplanations.Any())
            {
               var invisibleFont = new Scene2D.FontPattern(
                String.Empty, Colors.White, Scene2D.FontStyle.Normal, Colors.White);
                while (ii >= 0)
                {
                    Scene2D sceneAll = new Scene2D();
                    sceneAll.AddText("A", fontOffsetPlus, new Point(), 0.0, Scene2D.TextAlign.Left, invisibleFont);
                    grid[0, ii--] = sceneAll;
                }
            }

            Scene2D scenePermRheo = new Scene2D();
            scenePermRheo.AddBlockInsertGrid(grid, 0.0,  new Point(), -0.001, null);

            // The legend block places the G/R/P grid, with the dimension grid stacked under it
            // when present, beside the explanation text.
            var imagesSceneGrid = new Scene2D[1, 2];
            if (sceneDimCombinatios == null)
            {
                imagesSceneGrid[0, 0] = scenePermRheo;
                imagesSceneGrid[0, 1] = sceneRheolLC;
            }
            else
            {
                Scene2D[,] gridA = new Scene2D[2, 1];
                gridA[0, 0] = scenePermRheo;
                gridA[1, 0] = sceneDimCombinatios;
                Scene2D allScene = new Scene2D();
                allScene.AddBlockInsertGrid(gridA, 0.0,  new Point(), -0.005, null);
                imagesSceneGrid[0, 0] = allScene;
                imagesSceneGrid[0, 1] = sceneRheolLC;
            }
            Scene2D sceneLegend = new Scene2D();
            sceneLegend.AddBlockInsertGrid(imagesSceneGrid, 0.0, new Point(), -0.001, null);

            return sceneLegend;
        }

        /// <summary>
        /// Position along the time axis is length times the stage ordinal inx, which may be
        /// fractional; for example, 15 × 1.5 = 22.5. Every call in this class passes false for
        /// logAxis, so the time value doesn't change the position.
        /// </summary>
        private static double GetStagePosX(double time, double length, double inx, bool logAxis)
        {
            if(logAxis)
                return Mathematics.Conversions.ToLogAxis(time, 0);

            return (length * inx);
        }

        /// <summary>
        /// Splits a stage's load-case ids into a rheological case and permanent cases. When
        /// sortByRheologicLC is set, the first id whose case is rheological becomes rCase. Every
        /// other id whose case has LoadType Permanent goes to pCases, and ids not found in
        /// allLoadCases are ignored. Example: ids 3, 5, 7 with 5 rheological, 3 Permanent and 7
        /// Variable give rCase 5 and pCases [3]. Returns whether anything was found.
        /// </summary>
        private static bool SortLcStage(IList<int> stageLoadCases, IList<ILoadCase> allLoadCases,
            bool sortByRheologicLC, bool addDefaultRheologicalLc, out ILoadCase rCase, out IList<ILoadCase> pCases)
        {
            rCase = null;
            pCases = null;
            if (stageLoadCases == null || stageLoadCases.Count < 1)
            {
                if (!addDefaultRheologicalLc)
                    return false;
            }

            if (sortByRheologicLC)
            {
                foreach (int lcId in stageLoadCases)
                {
                    ILoadCase lCase = allLoadCases.FirstOrDefault(l=>l.Id == lcId);
                    if (lCase != null)
                    {
                        if (lCase.IsPermanentRheoligical)
                        {
                            rCase = lCase;
                            break;
                        }
                    }
                }
            }

            pCases = new List<ILoadCase>();
            foreach (int lcId in stageLoadCases)
            {
                if (rCase == null || lcId != rCase.Id)
                {
                    ILoadCase lCase = allLoadCases.FirstOrDefault(c=>c.Id== lcId);
                    if (lCase != null)
                    {
                        if (lCase.LoadType == LoadCaseType.Permanent)
                            pCases.Add(lCase);
                    }
                }
            }

            // When no rheological case was found and addDefaultRheologicalLc is set, the first
            // case of allLoadCases is used instead.
            if (addDefaultRheologicalLc && rCase == null)
                rCase = allLoadCases.FirstOrDefault();
            return rCase != null || pCases.Count > 0;
        }

        /// <summary>
        /// Stacks each permanent case as one vertical P step at levelXAct. levelZ rises by one per
        /// case through the ref parameter, so the caller's level follows. A base line from the axis
        /// to the current level is added first, only when both addLineV and sortByRheologicLC are
        /// true. Example: levelZ 2, deltaLC 2.5 and two cases give steps 5–7.5 and 7.5–10, leaving
        /// levelZ at 4.
        /// </summary>
        private static void AddPermanentLCSegment(IList<ConstructionStageLCSegment> segments, IList<ILoadCase> pCasesAct, ILoadCase rCaseAct, double levelXAct, double deltaLC,
            ref int levelZ, bool addLineV, bool sortByRheologicLC, bool onBackGround)
        {
            if (pCasesAct != null && pCasesAct.Count > 0)

                foreach (ILoadCase pCase in pCasesAct)
                {
                    if (addLineV & sortByRheologicLC)
                    {
                        segments.Add(new
                        ConstructionStageLCSegmentLineBase()
                        {
                            Beg = new Point(levelXAct, 0),
                            End = new Point(levelXAct, levelZ * deltaLC),
                            LoadCase = rCaseAct,
                            OnBackGround = onBackGround
                        });
                        // Cleared so the base line is drawn once per call, not once per case.
                        addLineV = false;
                    }
                    levelZ = levelZ + 1;
                    segments.Add(new
                        ConstructionStageLCSegmentLineVCaseP()
                        {
                            Beg = new Point(levelXAct, (levelZ - 1) * deltaLC),
                            End = new Point(levelXAct, levelZ * deltaLC),
                            LoadCase = pCase,
                            OnBackGround = onBackGround
                        });
                }
        }


        /// <summary>
        /// Derives the chart scale from the bounds of sceneRet. The time axis runs to three
        /// quarters of the width, or of 100 when the width is infinite. sizeX is the axis length
        /// divided by the stage count, and sizeZ is a third of that length. deltaLC is sizeZ
        /// divided by the total number of load-case ids over all stages. Example: axis length 75, 5
        /// stages and 10 ids give sizeX 15, sizeZ 25 and deltaLC 2.5.
        /// </summary>
        private static bool CalculateScales(Scene2D sceneRet, IDictionary<int, double> stageTimes,
            IDictionary<int, IList<int>> stageLoadCases,
           IList<ILoadCase> allLoadCases,  bool deflectionPicture,
            out double sizeX, out double sizeZ,
            out double deltaLC, out Point minPoint, out Point maxPoint, out Point minPointAxis)
        {
            double maxTimeValue = 0.0;
            // Max throws InvalidOperationException when stageTimes is empty.
            double scaleMaxTime = stageTimes.Values.Max(c => c);
            double boundW = sceneRet.Bounds.Width != double.PositiveInfinity && sceneRet.Bounds.Width != double.NegativeInfinity ?
                sceneRet.Bounds.Width : 100.0;
            double boundH = sceneRet.Bounds.Height;
            minPoint = new Point(Mathematics.Conversions.ToLogAxis(maxTimeValue, maxTimeValue), 0.0);
            maxPoint = new Point(boundW * 0.75, 0.0);

            sizeX = (maxPoint - minPoint).Length / stageTimes.Count;
            sizeZ = (maxPoint - minPoint).Length / 3.0;
            minPointAxis = new Point();
            int stageCounter = 0;
            foreach (KeyValuePair<int, IList<int>> actCase in stageLoadCases)
            {
                // Stages with a null list add nothing. If no stage holds any id, deltaLC is sizeZ
                // / 0, which in double arithmetic gives infinity, or NaN when sizeZ is also 0.
                stageCounter += actCase.Value != null ? actCase.Value.Count : 0;
            }

            if (deflectionPicture)
            {
                // In deflection pictures without any rheological case, adds stage count − 2; for
                // example, 6 stages add 4 steps.
                if (!allLoadCases.Any(l => l.IsPermanentRheoligical))
                    stageCounter += stageLoadCases.Count - 2;
            }

            deltaLC = sizeZ / stageCounter;
            // The result depends only on the stage times: true when the largest is at least 0.001.
            return Extension.IsGreaterOrEqual(scaleMaxTime, 0.001, 1e-10);
        }
    }
}
