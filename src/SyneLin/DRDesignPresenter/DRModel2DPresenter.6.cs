/*
 * Draws the support selected in the presenter setup into 2D scenes and decides whether
 * support-related commands and previews may proceed. Point and line supports are rebuilt from the
 * model check's non-conformities and from support parameters matched against the setup's
 * SelectedForPresent id. A distributed point support is first drawn into a scratch scene, and that
 * scene's extent decides whether the carrying edge or member part is drawn, the scratch scene is
 * merged and dimensions go into the parts scene. Smaller helpers draw a dimension band with two
 * labels and scale offsets into a 0 to 0.5 range.
 */
using System;
using System.Linq;
using System.Text;
 using System.Windows;
 using System.Windows.Media;
using CI;
using CI.Common;
using CI.Common.UnitConverters;
using CI.SceneDrw2D;
using GALVENO.StructModel.Structure;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignPresenter
{
    #region DRModel2DPresenter
    /// <summary>
    /// DRModel2DPresenter.
    /// </summary>
    public static partial class DRModel2DPresenter
    {
        #region Methods
        #region private
        /// <summary>
        /// Draws the distributed point support selected in the setup, but only while
        /// CalculationState holds and the setup's support is not already among the member's
        /// supports.
        /// </summary>
        private static void DrawPointSupports(IDRModel2D drModel2D, Scene2D scene, Scene2D sceneParts, DRModel2DPresenterSetup presenterSetup, double heightDifference)
        {
            var context = new PointSupportContext();
            context.Setup = presenterSetup;
            // Returns early when an existing member support matches the setup, so the selected
            // support is not drawn here.
            if (CalculationState(context.Setup) && drModel2D.Member.Supports.Any(context.MatchesSetupSupport))
            {
                return;
            }
            
            var modelToScreenMatrix = GetModelToScreenMatrix(context.Setup);
            if (CalculationState(context.Setup) && drModel2D.ModelCheck.NonConformities.Any(context.IsDistributedPointSupportSetup))
            {
                // Picks the first non-conformity that matches the setup; its RefItem supplies the
                // support object that is drawn.
                var error = drModel2D.ModelCheck.NonConformities.FirstOrDefault(context.IsDistributedPointSupportMatch);
                var supportParam = drModel2D.Member.SupportParam(context.Setup.SelectedForPresent);
                if (supportParam != null)
                {
                    if (supportParam.MemberPart != null)
                    {
                        var support = error.RefItem as DistributedPointSupport2D;
                        if (support != null)
                        {
                            // The border point is computed only once and then stored on the
                            // support object, so later redraws reuse it.
                            if (support.BorderPoint == null)
                            {
                                var parEdge = drModel2D.FindFirstCommonMPEdgeData(supportParam.MemberPart.Id, supportParam.MemberPartEdgeTag, false);
                                if (parEdge != null)
                                {
                                    var point = new Point2D();
                                    // Left distribution measures Offsets from the edge's end point
                                    // towards its start; any other type measures from the start
                                    // towards the end. For example, with Offsets 0.3 on a Left
                                    // edge the point lies 0.3 in from the end point.
                                    point.Position = supportParam.DistrType == EdgeOrientationType.Left
                                        ? parEdge.EndPoint.GetLineModel(parEdge.StartPoint, supportParam.Offsets)
                                        : parEdge.StartPoint.GetLineModel(parEdge.EndPoint, supportParam.Offsets);
                                    support.BorderPoint = point;
                                }
                            }

                            // Drawing into a scratch scene first gives the support's extent
                            // without touching the real scene, and that extent decides whether
                            // anything is shown.
                            var tempScene = new Scene2D();

                            DrawDistributedPointSupport(modelToScreenMatrix, drModel2D, support, tempScene, context.Setup, heightDifference, GetDrawPen(context.Setup), true);
                            var extend = tempScene.Extend;
                            // An empty extent means the support produced no geometry, so nothing
                            // is drawn and no dimensions are added.
                            if (extend.IsEmpty == false)
                            {
                                // A vertex support highlights only the edge it sits on; otherwise
                                // the whole member part is drawn for the supported point.
                                if (supportParam.IsVertex)
                                {
                                    bool isSelected = false;
                                    DrawMemberPartEdge(modelToScreenMatrix, drModel2D, scene, GetDrawPen(context.Setup), supportParam.MemberPart.Id, supportParam.MemberPartEdgeTag, false, isSelected, false, 0d);
                                }
                                else
                                {
                                    DrawMemberPart(drModel2D, scene, context.Setup, supportParam.MemberPart as MemberPart2D, supportParam.IdSupportedPoint);
                                }

                                // The scratch scene is merged into the main scene with the support
                                // as its attached object.
                                scene.AddScene(tempScene, 1d, 0d, default(Point), "", support, "");
                                if (CanPresentDimensions(context.Setup, typeof(DistributedPointSupport2D)))
                                {
                                    // Dimensions go into the separate parts scene and are sized
                                    // from the scratch scene's extent and the parameter's length.
                                    PresentSupportDimensions(modelToScreenMatrix, sceneParts, GetDrawPen(context.Setup), tempScene.Extend, supportParam.Length, support);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws the line support selected in the setup while CalculationState holds and a matching
        /// line-support non-conformity exists.
        /// </summary>
        private static void DrawLineSupports(IDRModel2D drModel2D, Scene2D scene, Scene2D sceneParts, DRModel2DPresenterSetup presenterSetup, double heightDifference)
        {
            var context = new LineSupportContext();
            context.Setup = presenterSetup;
            if (CalculationState(context.Setup) && drModel2D.ModelCheck.NonConformities.Any(context.IsLineSupportSetup))
            {
                var supportParam = drModel2D.LineSupportParam(context.Setup.SelectedForPresent);
                if (supportParam != null)
                {
                    var line = drModel2D.LineString(supportParam, false);
                    if (line != null)
                    {
                        // Builds a temporary support from the line-support parameters so it can be
                        // passed to PresentLineSupport; it is not added to the member.
                        var lineSupport = new LineSupport2D();
                        lineSupport.StartId = supportParam.StartId;
                        lineSupport.EndId = supportParam.EndId;
                        lineSupport.Offset1 = supportParam.Offset1;
                        lineSupport.Offset2 = supportParam.Offset2;
                        lineSupport.IdMemberPart = supportParam.IdMemberPart;
                        lineSupport.LineSupportType = LineSupportType.Line;
                        lineSupport.CurveLevel = supportParam.CurveLevel;
                        PresentLineSupport(drModel2D, scene, sceneParts, supportParam, lineSupport, line, context.Setup, heightDifference, true);
                    }
                }
            }
        }
        /// <summary>
        /// Decides whether a line-support preview is allowed. It returns true when nothing is
        /// selected (id below 1), when the command is not the create-line-support command, or when
        /// no support matches the setup. It also returns true when any support lies off the setup's
        /// line.
        /// </summary>
        private static bool CanCreateLineSupport(DRMember2D aDRMember2D, Line2D aLine2D, DRModel2DPresenterSetup aPresenterSetup)
        {
            var context = new LineCreationContext();
            context.Line = aLine2D;
            context.Setup = aPresenterSetup;
            if (context.Setup.SelectedForPresent < 1)
            {
                return true;
            }

            var supportType = context.Setup.CommandGuid;
            if (supportType == DRDesignCmdTypes.CreateLineSupportCommandGuid)
            {
                if (aDRMember2D.Supports.Any(context.MatchesLineSetup))
                {
                    if (aDRMember2D.Supports.Any(context.IsNotSetupOnLine))
                    {
                        return true;
                    }

                    // Every support matching the setup lies on the line, so the setup's
                    // ShowProfilePreview flag decides.
                    return context.Setup.ShowProfilePreview;
                }
            }

            return true;
        }
        /// <summary>
        /// True only when CalculationState holds and the first member support lying on the line is
        /// the one selected for presentation. In every other case it returns false.
        /// </summary>
        private static bool HasMatchingSupport(IDRModel2D aDRModel2D, Line2D aLine2D, DRModel2DPresenterSetup aPresenterSetup)
        {
            var matcher = new LineSupportLineMatcher();
            matcher.Line = aLine2D;
            if (CalculationState(aPresenterSetup))
            {
                var support = aDRModel2D.Member.Supports.FirstOrDefault(matcher.IsOnLine);
                if (support != null)
                {
                    return support.Id == aPresenterSetup.SelectedForPresent;
                }
            }

            return false;
        }

        /// <summary>
        /// IsCommandAllowed.
        /// </summary>
        /// <param name="aSupportState">Guid aSupportState.</param>
        /// <param name="aCreatedMemberPart">int aCreatedMemberPart.</param>
        /// <param name="aPresenterSetup">DRModel2DPresenterSetup aPresenterSetup.</param>
        /// <returns>bool.</returns>
        private static bool IsCommandAllowed(Guid aSupportState, int aCreatedMemberPart, DRModel2DPresenterSetup aPresenterSetup)
        {
            var context = new CommandFilterContext();
            context.Value = aCreatedMemberPart;
            // Re-issuing the current command on the member part being presented defers to
            // ShowProfilePreview.
            if (aPresenterSetup.SelectedForPresent == context.Value)
            {
                if (aSupportState == aPresenterSetup.CommandGuid)
                {
                    return aPresenterSetup.ShowProfilePreview;
                }
            }

            // For wall, hanging and fixing-device commands, a part that is already among the
            // selected points blocks the command. Any other case falls through to true.
            if (aSupportState == DRDesignCmdTypes.CreateWallCommandGuid || aSupportState == DRDesignCmdTypes.CreateHangingCommandGuid || aSupportState == DRDesignCmdTypes.CreateFixingDeviceCommandGuid)
            {
                if (aPresenterSetup.SelectedPoints != null)
                {
                    if (aPresenterSetup.SelectedPoints.Any(context.MatchesValue))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Writes the two values as labels beside the band's end points, right-aligned. Each label
        /// is "y = " followed by the value converted with the meter format and then with the
        /// decimeter format.
        /// </summary>
        private static void DrawDimensionTexts(Matrix matrix, Scene2D aScene, Scene2D.Pen axisPen, Tuple<Point, Point> endPoints, double anAxisValue, double anEndValue)
        {
            var converter = new StressConverter();
            var stylePattern = new Scene2D.FontPattern(string.Empty, axisPen.Color, Scene2D.FontStyle.Normal, null);
            var pointT1 = (string)converter.Convert(anAxisValue, typeof(string),
                "Length_Meter", null);
            var pointValue1 = converter.Convert(anAxisValue, typeof(string),
                "Length_Decimeter", null);
            var sceneTextItem = CreateTextItem(aScene, matrix, string.Concat("y = ", pointT1, pointValue1), -0.003, endPoints.Item1, 0, Scene2D.TextAlign.CenterRight, stylePattern, null);
            pointT1 = (string)converter.Convert(anEndValue, typeof(string),
                "Length_Meter", null);
            pointValue1 = converter.Convert(anEndValue, typeof(string), 
                "Length_Decimeter", null);
            CreateTextItem(aScene, matrix, string.Concat("y = ", pointT1, pointValue1), -0.003, endPoints.Item2, 0, Scene2D.TextAlign.CenterRight, stylePattern, null);
        }
        /// <summary>
        /// Draws a dimension band with both labels and returns it as a new scene. Both label values
        /// are passed on to DrawDimensionTexts.
        /// </summary>
        private static Scene2D BuildDimensionLine(Matrix matrix, Tuple<Point, Point> startPoints, Tuple<Point, Point> endPoints, Scene2D.Pen axisPen, double anAxisValue, double anEndValue)
        {
           
            var scene = new Scene2D();

            DrawDimensionTexts(matrix, scene, axisPen, endPoints,
                anAxisValue, anEndValue);
            var endLen = (endPoints.Item1 - endPoints.Item2).Length;
            var len = (startPoints.Item1 - startPoints.Item2).Length;
            // Spaces the connecting lines about 0.05 apart along the start segment, and both
            // segments are cut into the same number of steps. For example, a start length of 0.23
            // gives 4.6, which rounds to 5, so dx is 0.046. Math.Round rounds halves to even, so
            // 2.5 becomes 2.
            var num = (int)Math.Round(len / 0.05);
            var dx = len / num;
            var dy = endLen / num;
            double xNew = 0;
            double yNew = 0;
            // Draws num + 1 lines, so the first joins both first points and the last joins both
            // second points. Each line goes from a point along the end segment to a point along
            // the start segment.
            for (var i = 0; i < num + 1; i++)
            {
                var start = endPoints.Item1.GetLineModel(endPoints.Item2, yNew);
                var end = startPoints.Item1.GetLineModel(startPoints.Item2, xNew);
                CreateSceneLine(scene, matrix,start, end, axisPen, null);
                xNew = xNew + dx;
                yNew = yNew + dy;
            }
            return scene;
        }

        /// <summary>
        /// Scales both values linearly so that a value equal to aLenght maps to 0.5. For example, h
        /// = 2, v = 4 and length 8 give dl = 0.0625 and the result (0.125, 0.25).
        /// </summary>
        private static Tuple<double, double> ComputeScaledOffsets(double anHValue, double anVValue, double aLenght)
        {
            double min = 0;
            double max = 0.5;
            var dl = 0d;
            // A near-zero length leaves dl at 0 instead of dividing by it, so both results become
            // 0.
            if (!aLenght.IsZero(1e-09))
            {
                dl = (max - min) / aLenght;
            }

            var five = anHValue * dl + min;
            var five1 = anVValue * dl + min;

            return Tuple.Create(five, five1);
        }
        #endregion
        #endregion
    }
    #endregion
}
