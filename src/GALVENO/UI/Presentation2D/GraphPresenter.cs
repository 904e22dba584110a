/*
 * Builds 2D graph scenes for diagrams from point lists, line segments and labelled points, using a
 * GraphSetting for scale, axis direction, converters and which items to show. The public
 * PresentGraph overloads all forward to one private PresentGraph, which draws the axes, the
 * polylines, highlight marks and dashed guide lines with value labels. PresentLineGraph takes
 * Line2D segments instead: it draws a grid, axes from the resulting scene bounds, the segments and
 * force labels. Every entry point first forces the sign of ScaleDraw to follow VectAxis and writes
 * it back into graphSetting, and all helpers multiply data coordinates by that scale. The private
 * PresentGraph also leaves graph name and arrow flags changed on graphSetting after it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GALVENO.Common.Units;
using CI;
using CI.GiCL2D;
using CI.Math;
using CI.SceneDrw2D;
using static CI.SceneDrw2D.Scene2D;
using GALVENO.UI.Presentation2D.CrossSection;
using Pen = CI.SceneDrw2D.Scene2D.Pen;
using FontStyle = CI.SceneDrw2D.Scene2D.FontStyle;

namespace GALVENO.UI.Presentation2D
    {

/// <summary>
///     Presents Graph.
/// </summary>
public static class GraphPresenter
    {
    #region constants

    /// <summary>
    /// Factor applied to the caller's text height for secondary texts such as axis captions, grid
    /// values and point labels.
    /// </summary>
    private const double ReducedTextHeight = 0.75;

    /// <summary>
    /// Fraction of the data range by which each axis line runs past the data on both ends.
    /// </summary>
    private const double AxisExtend = 0.1;

    /// <summary>
    /// Rotation in degrees used for texts that run along vertical lines, such as X-axis captions
    /// and X grid values.
    /// </summary>
    private const double AngleVert = 90d;

    #endregion

    #region Methods

    /// <summary>
    /// Presents graph
    /// </summary>
    /// <param name="graphSetting">Graph setting.</param>
    /// <param name="setup">cross section setup</param>
    /// <param name="pointsDepict">Points to depict</param>
    /// <param name="pointsGraph">Graph points.</param>
    /// <param name="pointsCurved">Points for curved diagram.</param>
    /// <param name="addDepictPoint">Point to add on y-axis</param>
    /// <param name="pen">Pen.</param>
    /// <param name="textH">Text Height.</param>
    /// <param name="graphScene">Scene for graph.</param>
    public static void PresentGraph(GraphSetting graphSetting, CrossSectionPresenterSetup setup, IList<Point> pointsGraph,
        IList<Point> pointsDepict, IList<Point> pointsCurved, Point addDepictPoint, Pen pen, double textH, ref Scene2D graphScene)
      { 
      // Forwards without a second graph or text-labelled points, using the same pen for both graph
      // slots.
      PresentGraph(graphSetting, setup, pointsGraph, null, pointsDepict, null, pointsCurved, null, addDepictPoint, 
                   pen, pen, textH, null, null, ref graphScene);
      }



    /// <summary>
    /// Presents graph
    /// </summary>
    /// <param name="graphSetting">Graph setting.</param>
    /// <param name="setup">cross section setup</param>
    /// <param name="pointsGraph">Graph points.</param>
    /// <param name="pointsDepict">Points to depict</param>
    /// <param name="pointsCurved">Points for curved diagram.</param>
    /// <param name="highLightPointsInx">index of Points to highlight</param>
    /// <param name="addDepictPoint">Point to add on y-axis</param>
    /// <param name="pen">Pen.</param>
    /// <param name="textH">Text Height.</param>
    /// <param name="graphScene">Scene for graph.</param>
    public static void PresentGraph(GraphSetting graphSetting, CrossSectionPresenterSetup setup, IList<Point> pointsGraph,
                                    IList<Point> pointsDepict, IList<Point> pointsCurved, IList<int> highLightPointsInx,
                                    Point addDepictPoint, Pen pen, double textH, ref Scene2D graphScene)
      {
      // Same as the first overload, but also passes the indexes of graph points that get a red
      // circle mark.
      PresentGraph(graphSetting, setup, pointsGraph, null, pointsDepict, null, pointsCurved, highLightPointsInx, addDepictPoint, 
                   pen, pen, textH, null, null, ref graphScene);
      }



    /// <summary>
    /// Presents graph
    /// </summary>
    /// <param name="graphSetting">Graph setting.</param>
    /// <param name="setup">cross section setup</param>
    /// <param name="pointsGraph">Graph points.</param>
    /// <param name="pointsGraph2">Graph2 points.</param>
    /// <param name="textPointsDepict">Points copled with (Y,X)-strings to depict</param>
    /// <param name="pen">Pen.</param>
    /// <param name="penGraph2">Pen.</param>
    /// <param name="textH">Text Height.</param>
    /// <param name="graphName">name of graph</param>
    /// <param name="graph2Name">name of graph 2</param>
    /// <param name="graphScene">Scene for graph.</param>
    public static void PresentGraph(GraphSetting graphSetting, CrossSectionPresenterSetup setup, IList<Point> pointsGraph,
                                    IList<Point> pointsGraph2, IDictionary<Point, Tuple<string, string>> textPointsDepict,
                                    Pen pen, Pen penGraph2, double textH, string graphName, string graph2Name, ref Scene2D graphScene)
      {
      // Passes the origin as the additional point, so the axis extent always includes (0,0), and
      // the guide-line pass for it draws nothing because both coordinates are zero.
      PresentGraph(graphSetting, setup, pointsGraph, pointsGraph2, null, textPointsDepict, null, null,
                   new Point(), 
                   pen, penGraph2, textH, graphName, graph2Name, ref graphScene);
      }



    /// <summary>
    /// Presents Line Graph.
    /// </summary>
    /// <param name="graphSetting">Graph setting.</param>
    /// <param name="setup">cross section setup</param>
    /// <param name="linesGraph">Lines for Graph</param>
    /// <param name="labelPoints">Points to Label</param>
    /// <param name="pen">Pen.</param>
    /// <param name="textH">Text Height.</param>
    /// <param name="graphScene">Scene for graph.</param>
    public static void PresentLineGraph(GraphSetting graphSetting, CrossSectionPresenterSetup setup,
                                        IList<Line2D> linesGraph, IList<InterDiagramLabelPoints> labelPoints, 
                                        Pen pen, double textH, ref Scene2D graphScene)
      {

      // The Min/Max calls in PresentDiagram would throw on an empty sequence, so an empty line
      // list produces no output and leaves the scene untouched.
      if (linesGraph.Count < 1) return;

      // The scene is passed by ref so a null scene can be replaced by a new one that the caller
      // receives.
      if (graphScene == null) graphScene = new Scene2D();
      // Makes the sign of each draw scale match the sign of the axis direction while keeping its
      // magnitude, e.g. VectAxis.X = -1 and ScaleDraw.X = 2 gives -2. The change stays on
      // graphSetting for later calls.
      graphSetting.ScaleDraw.X = graphSetting.VectAxis.X.IsGreaterOrEqual(0, 1E-10) 
                                                  ? System.Math.Abs(graphSetting.ScaleDraw.X) : -System.Math.Abs(graphSetting.ScaleDraw.X);
      graphSetting.ScaleDraw.Y = graphSetting.VectAxis.Y.IsGreaterOrEqual(0, 1E-10) 
                                                  ? System.Math.Abs(graphSetting.ScaleDraw.Y) : -System.Math.Abs(graphSetting.ScaleDraw.Y);


      // Both endpoints of every segment are collected so that the grid extents cover the full data
      // range.
      var points = new List<Point>();
      foreach (Line2D line in linesGraph)
        {
        points.Add(line.Begin);
        points.Add(line.End);
        }

      // Grid and axes are drawn only for the Default or Grid items setting.
      if (graphSetting.GraphItems == GraphPresentationItems.Default ||
          graphSetting.GraphItems == GraphPresentationItems.Grid)
        {
        PresentGraphGrid(graphSetting, setup, points, graphScene, textH);

        #region axis

        if (graphSetting.PresentAxis)
          {
          // The axis extent is taken from the scene bounds after the grid has been added, so the
          // grid must be drawn before this call for the axes to span the grid; the Y range passes
          // Top as the minimum and Bottom as the maximum.
          PresentAxises(graphSetting, setup, textH * ReducedTextHeight, graphScene, graphScene.Bounds.Left,
                                            graphScene.Bounds.Right, graphScene.Bounds.Top, graphScene.Bounds.Bottom);
          }

        #endregion
        }


      // Segments and force labels are drawn only for the Default or Graph items setting.
      if (graphSetting.GraphItems == GraphPresentationItems.Default || 
          graphSetting.GraphItems == GraphPresentationItems.Graph)
        {
        #region Depict Graph Points

        // Depending on the label settings, this draws either plain lines or short segments that
        // carry value texts.
        PresentDiagram(graphSetting, linesGraph, pen, ref graphScene);

        #endregion

        #region depict Label-Points

        // Returns without drawing unless labelPoints holds items and PresentAndLabelFdFu is set.
        LabelDiagramPoints(graphSetting, setup, graphScene, labelPoints, pen, textH);

        #endregion
        }



      }



    /// <summary>
    /// Presents graph
    /// </summary>
    /// <param name="graphSetting">Graph setting.</param>
    /// <param name="setup">cross section setup</param>
    /// <param name="pointsGraph">Graph points.</param>
    /// <param name="pointsGraph2">Graph2 points.</param>
    /// <param name="pointsDepict">Points to depict</param>
    /// <param name="textPointsDepict">Points copled with (Y,X)-strings to depict</param>
    /// <param name="pointsCurved">Points for curved diagram.</param>
    /// <param name="highLightPointsInx">index of Points to highlight</param>
    /// <param name="addDepictPoint">Point to add on y-axis</param>
    /// <param name="pen">Pen.</param>
    /// <param name="penGraph2">Pen.</param>
    /// <param name="textH">Text Height.</param>
    /// <param name="graphName">name of graph</param>
    /// <param name="graph2Name">name of graph 2</param>
    /// <param name="graphScene">Scene for graph.</param>
    static void PresentGraph(GraphSetting graphSetting, CrossSectionPresenterSetup setup, IList<Point> pointsGraph,
                             IList<Point> pointsGraph2, IList<Point> pointsDepict, IDictionary<Point, Tuple<string, string>> textPointsDepict,
                             IList<Point> pointsCurved, IList<int> highLightPointsInx, Point addDepictPoint, Pen pen, 
                             Pen penGraph2, double textH, string graphName, string graph2Name, ref Scene2D graphScene)
      {

      // A null scene is replaced by a new one and handed back through the ref parameter.
      if (graphScene == null) graphScene = new Scene2D();
      // Same sign rule as in PresentLineGraph: the scale magnitude is kept and its sign follows
      // VectAxis.
      graphSetting.ScaleDraw.X = graphSetting.VectAxis.X.IsGreaterOrEqual(0, 1E-10) 
                                                  ? System.Math.Abs(graphSetting.ScaleDraw.X) : -System.Math.Abs(graphSetting.ScaleDraw.X);
      graphSetting.ScaleDraw.Y = graphSetting.VectAxis.Y.IsGreaterOrEqual(0, 1E-10) 
                                                  ? System.Math.Abs(graphSetting.ScaleDraw.Y) : -System.Math.Abs(graphSetting.ScaleDraw.Y);

      // The axes helper returns on its own unless the items setting is Default or Grid.
      PresentAxises(graphSetting, setup, pointsGraph, addDepictPoint, textH * ReducedTextHeight, ref graphScene);


      // Everything below draws only for the Default or Graph items setting.
      if (graphSetting.GraphItems == GraphPresentationItems.Default || graphSetting.GraphItems == GraphPresentationItems.Graph)
        {
        // GraphName is stored on the shared setting because PresentStressStrainDiagram reads the
        // name from there rather than from a parameter.
        graphSetting.GraphName = graphName;
        PresentStressStrainDiagram(graphSetting, pointsGraph, pen, textH, ref graphScene);

        // Highlight indexes refer to positions in pointsGraph, not in pointsGraph2.
        HighLightPoints(graphSetting, pointsGraph, highLightPointsInx, ref graphScene);

        // For the second graph, the arrow flags and name on graphSetting are overwritten with the
        // graph-2 values, and they stay overwritten after this method returns.
        if (pointsGraph2? .Any() == true)
          {
          graphSetting.ArrowDiagramLeft  = graphSetting.ArrowDiagram2Left;
          graphSetting.ArrowDiagramRight = graphSetting.ArrowDiagram2Right;
          graphSetting.GraphName = graph2Name;
          PresentStressStrainDiagram(graphSetting, pointsGraph2, penGraph2, textH, ref graphScene);
          }
        // Curved points, depict points and the additional point get dashed guide lines to both
        // axes; each branch inside does nothing when its list is null.
        DepictStressStrainDiagram(graphSetting, setup, pointsDepict, pointsCurved, addDepictPoint, 
                                  textH, pen, ref graphScene);
        // Text-labelled points use the caller's strings as given instead of converted values.
        DepictStressStrainDiagram(graphSetting, setup, textPointsDepict, textH, pen, ref graphScene);

        }

      }
    #region method calls



    static void PresentAxises(GraphSetting graphSetting, CrossSectionPresenterSetup setup, IList<Point> pointsGraph,
                              Point addDepictPoint, double textH, ref Scene2D graphScene)
      {
      // The axes are part of the grid layer, so they are skipped when only the graph is requested.
      if (graphSetting.GraphItems != GraphPresentationItems.Default && 
          graphSetting.GraphItems != GraphPresentationItems.Grid ) return;
      
      // A copy is built so that the additional point can take part in the extent without changing
      // the caller's list.
      var points = new List<Point>();
      foreach (Point p in pointsGraph) points.Add(p);
      points.Add(addDepictPoint);


      // The points are sorted by their scaled coordinate, so with a negative scale the first entry
      // is still the smallest drawn value. For example, X values 1 and 4 with scale -2 give minX =
      // -8 and maxX = -2. The sort throws if the list is empty, but the added point keeps it
      // non-empty.
      double minX = points.Cast<Point>().OrderBy(p => p.X * graphSetting.ScaleDraw.X).First().X * graphSetting.ScaleDraw.X;
      double maxX = points.Cast<Point>().OrderBy(p => p.X * graphSetting.ScaleDraw.X).Last().X * graphSetting.ScaleDraw.X;
      double min = points.Cast<Point>().OrderBy(p => p.Y * graphSetting.ScaleDraw.Y).First().Y * graphSetting.ScaleDraw.Y;
      double max = points.Cast<Point>().OrderBy(p => p.Y * graphSetting.ScaleDraw.Y).Last().Y * graphSetting.ScaleDraw.Y;

      // Only drawn extents are passed on, so the axis lines are laid out in scene units.
      PresentAxises(graphSetting, setup, textH, graphScene, minX, maxX, min, max);

      }



    /// <summary>
    /// Turns the axis caption into the converter parameter: the three known captions pass through
    /// unchanged, and any other value, including null, becomes "default".
    /// </summary>
    static string GetConstancs (string depictPointGraph)
      {
      if (depictPointGraph == "My") return "My";
      if (depictPointGraph == "Mz") return "Mz";
      if (depictPointGraph == "N" ) return "N";

      return "default";

      }
    /// <summary>
    /// Returns the sign convention coefficient for the three known captions and 1 for any other
    /// value. It multiplies the axis direction only to choose which end of the axis gets the arrow.
    /// </summary>
    static double GetConstancsCoeff (string depictPointGraph)
      {
      if (depictPointGraph == "My") return 
        GALVENO.Common.Units.InternalForcesConvention.Instance.MyCoefficient;
      if (depictPointGraph == "Mz") return
        GALVENO.Common.Units.InternalForcesConvention.Instance.MzCoefficient;
      if (depictPointGraph == "N") return 
        GALVENO.Common.Units.InternalForcesConvention.Instance.NCoefficient;

      return 1.0;
      }

    static void PresentAxises(GraphSetting graphSetting, CrossSectionPresenterSetup setup, double textH, 
                              Scene2D graphScene, double minX, double maxX, double minY, double maxY)
      {

      // Each axis runs 10% of its drawn range past the data. For example, minX = -2 and maxX = 8
      // give extendx = 1 and an X axis from -3 to 9.
      double extendx = System.Math.Abs(maxX - minX) * AxisExtend;
      double extendy = System.Math.Abs(maxY - minY) * AxisExtend;
      // The arrow size is half of the smaller extension, so both axes get arrows of the same size.
      double pt = System.Math.Min(extendx, extendy) / 2.0;

      // The arrow end is chosen from the axis direction times the convention coefficient, so a
      // negative coefficient can reverse the arrow even when VectAxis points in the positive
      // direction.
      var xc0 = graphSetting.VectAxis.X * GetConstancsCoeff(graphSetting.DepictAxisX);
      var yc0 = graphSetting.VectAxis.Y * GetConstancsCoeff(graphSetting.DepictAxisY);
      // For a non-negative product, the arrow shape goes in the slot paired with the end point,
      // and the caption sits at the positive end.
      if (xc0.IsGreaterOrEqual(0, 1E-10))
        {
        // The line starts at min(minX, 0) minus the extension, so the origin is always on the axis
        // even when every value is positive.
        graphScene.AddLineMarked(new Point(-extendx + System.Math.Min(minX,0), 0), new Point(extendx + maxX, 0), null,
                                 CommonShape.Arrow, pt, new Pen());
        if (graphSetting.DepictAxisX != null)
          {
          // The caption is the axis name followed by the converter's result for 1 with the
          // parameter "signOnly", placed in square brackets.
          string posText = graphSetting.DepictAxisX + 
                   @" [" + (string)graphSetting.ConvertorX.Convert(1d, typeof(string), "signOnly", null) + "]";
          BaseObjectPresenter.AddText(graphScene, posText, textH, new Point(extendx + maxX, 0), AngleVert, TextAlign.Top);
          }
        }
      else
        {
        // For a negative product, the arrow shape moves to the slot paired with the begin point,
        // and the caption is placed at the negative end.
        graphScene.AddLineMarked(new Point(-extendx + System.Math.Min(minX, 0), 0), new Point(extendx + maxX, 0),
                                 CommonShape.Arrow, null, pt, new Pen());
        if (graphSetting.DepictAxisX != null)
          {
          string posText = graphSetting.DepictAxisX + 
                   @" [" + (string)graphSetting.ConvertorX.Convert(1d, typeof(string), "signOnly", null) + "]";
          BaseObjectPresenter.AddText(graphScene, posText, textH, new Point(-extendx + System.Math.Min(minX, 0), 0),
                 AngleVert, TextAlign.Bottom);
          }

        }

      // The Y axis uses the same rule with the Y direction and coefficient; its caption is
      // horizontal rather than rotated.
      if (yc0.IsGreaterOrEqual(0, 1E-10))
        {
        graphScene.AddLineMarked(new Point(0, -extendy + System.Math.Min(minY, 0)), new Point(0, extendy + maxY), null, 
                                 CommonShape.Arrow, pt, new Pen());
        if (graphSetting.DepictAxisY != null)
          {
          string posText = graphSetting.DepictAxisY +
                   @" [" + (string)graphSetting.ConvertorY.Convert(1d, typeof(string), "signOnly", null) + "]";
          // Bottom alignment places the caption on the arrow point at the top end of the axis.
          BaseObjectPresenter.AddText(graphScene, posText, textH, new Point(0, extendy + maxY), 0, 
                 TextAlign.Bottom);
          }
        }
      else
        {
        graphScene.AddLineMarked(new Point(0, -extendy + System.Math.Min(minY,0)), new Point(0, extendy + maxY),
                                 CommonShape.Arrow, null, pt, new Pen());
        if (graphSetting.DepictAxisY != null)
          {
          string posText = graphSetting.DepictAxisY + 
                   @" [" + (string)graphSetting.ConvertorY.Convert(1d, typeof(string), "signOnly", null) + "]";
          // At the lower end the caption uses Top alignment.
          BaseObjectPresenter.AddText(graphScene, posText, textH, new Point(0, -extendy + System.Math.Min(minY,0)),
                                      0, TextAlign.Top);
          }
        }

      }

    /// <summary>
    /// Present Stress Strain diagram.
    /// </summary>
    /// <param name="graphSetting">Graph setting.</param>
    /// <param name="pointsGraph">List of scene points.</param>
    /// <param name="pen">Pen.</param>
    /// <param name="textH">Text Height.</param>
    /// <param name="graphScene">Scene to present.</param>
    static void PresentStressStrainDiagram(GraphSetting graphSetting, IList<Point> pointsGraph, Pen pen,
                                           double textH, ref Scene2D graphScene)
      {

      // Consecutive points are joined in list order, so the list must already be in drawing order;
      // a list with fewer than two points draws no lines.
      for (int i = 0; i < pointsGraph.Count - 1; i++)
        {
        graphScene.AddLine(
          new Point(pointsGraph[i].X * graphSetting.ScaleDraw.X, pointsGraph[i].Y * 
                                                                 graphSetting.ScaleDraw.Y),
          new Point(pointsGraph[i + 1].X * graphSetting.ScaleDraw.X,
                    pointsGraph[i + 1].Y * graphSetting.ScaleDraw.Y), pen);
        }

      // The left arrow goes from the point with the smallest X to the next point whose X is larger
      // by more than 1E-05. If no such point exists, FirstOrDefault yields the origin and the
      // arrow points there.
      if (graphSetting.ArrowDiagramLeft)
        {
        Point left = pointsGraph.OrderBy(p => p.X).FirstOrDefault();
        // The tolerance skips points that share the leftmost X, so the arrow has a direction along
        // the curve rather than zero length.
        Point right = pointsGraph.Where(p => (p.X).IsGreater(left.X, 1E-05)).OrderBy(p => p.X).FirstOrDefault();
        graphScene.AddLineMarked(
          new Point(left.X * graphSetting.ScaleDraw.X, left.Y * graphSetting.ScaleDraw.Y),
          new Point(right.X * graphSetting.ScaleDraw.X, right.Y * graphSetting.ScaleDraw.Y), CommonShape.Arrow,
          null, - 0.005, pen);
        }
      // The right arrow mirrors the left one: it goes from the point with the largest X back
      // toward the nearest point whose X is smaller by more than 1E-05.
      if (graphSetting.ArrowDiagramRight)
        {
        Point left = pointsGraph.OrderBy(p => p.X).LastOrDefault();
        Point right = pointsGraph.Where(p => p.X.IsLesser(left.X, 1E-05)).OrderBy(p => p.X).LastOrDefault();
        graphScene.AddLineMarked(new Point(left.X * graphSetting.ScaleDraw.X, left.Y * graphSetting.ScaleDraw.Y),
                                 new Point(right.X * graphSetting.ScaleDraw.X, right.Y * graphSetting.ScaleDraw.Y),
                                 CommonShape.Arrow, null, - 0.005, pen);
        }

      // The name is placed at the last point in list order, not at the largest X, and at 98% of
      // its drawn Y so that it sits slightly inside the curve end.
      if (!string.IsNullOrEmpty(graphSetting.GraphName))
        {
        // On an empty list LastOrDefault yields the origin, so the name would be drawn at (0,0).
        Point topRight = pointsGraph.LastOrDefault();
        var cs0 = new FontPattern("", pen.Color, FontStyle.Regular, Colors.White);
        // The font takes the pen's colour, so the name is shown in the colour of its curve.
        graphScene.AddText(graphSetting.GraphName, textH * ReducedTextHeight, new Point(topRight.X * 
                           graphSetting.ScaleDraw.X,
                                                                    topRight.Y * 
                                                                    graphSetting.ScaleDraw.Y*.98),
                                                                                                        0, TextAlign.TopRight, cs0);
        }

      }



    /// <summary>
    /// Highlight given points.
    /// </summary>
    /// <param name="graphSetting">Graph setting.</param>
    /// <param name="pointsGraph">List of scene points.</param>
    /// <param name="highLightPointsInx">List of index to Highlight</param>
    /// <param name="graphScene">Scene to present.</param>
    static void HighLightPoints(GraphSetting graphSetting, IList<Point> pointsGraph, 
                                IList<int> highLightPointsInx, ref Scene2D graphScene)
      {
      // A null or empty index list draws nothing.
      if (highLightPointsInx == null || !highLightPointsInx.Any()) return;

      foreach (int ind in highLightPointsInx)
        { 
        // Indexes outside the point list are skipped, so stale indexes cause no exception.
        if (ind < 0 || ind >= pointsGraph.Count) continue; // ignore

        Point p = pointsGraph.ElementAt(ind);
        // Each valid index gets a red circle at the scaled point, drawn over the curve.
        graphScene.AddMark(new Point(p.X * graphSetting.ScaleDraw.X, p.Y * graphSetting.ScaleDraw.Y), MarkShape.Circle, -0.003, Colors.Red);
        }
      }

        /// <summary>
        /// Present Line Diagram.
        /// </summary>
        /// <param name="graphSetting">Graph setting.</param>
        /// <param name="linesGraph">list of lines to present.</param>
        /// <param name="pen">Pen.</param>
        /// <param name="graphScene">Scene to present.</param>
        static void PresentDiagram (GraphSetting graphSetting, IList<Line2D> linesGraph, Pen pen, ref Scene2D graphScene)
          {
          // The data extents cover both endpoints of every segment and are measured in unscaled
          // data units.
          double maxValueX = System.Math.Max(linesGraph.Max(p => p.Begin.X), linesGraph.Max(p => p.End.X));
          double minValueX = System.Math.Min(linesGraph.Min(p => p.Begin.X), linesGraph.Min(p => p.End.X));
          double maxValueY = System.Math.Max(linesGraph.Max(p => p.Begin.Y), linesGraph.Max(p => p.End.Y));
          double minValueY = System.Math.Min(linesGraph.Min(p => p.Begin.Y), linesGraph.Min(p => p.End.Y));


          // The overall range is divided into 200 steps per axis, and each segment is cut into
          // pieces relative to that step.
          double maxNoOfCalcPoints = 200;

          // These are step sizes per axis, despite the names: one two-hundredth of the X range and
          // of the Y range.
          double maxStressValue = System.Math.Abs(maxValueX - minValueX) / maxNoOfCalcPoints;
          double maxStrainValue = System.Math.Abs(maxValueY - minValueY) / maxNoOfCalcPoints;

          // Label segments are skipped when CalledFromDocument is set, and the plain branch below
          // is used instead.
          if (graphSetting.LabelGraphLine &&
              graphSetting.CalledFromDocument == false) // don't label the graph line in the calc note
            {
            foreach (Line2D line in linesGraph)
              {
              // A segment is cut into its larger step count plus one, at most 10. With an X range
              // of 100, a Y range of 2 and a segment spanning 1 by 0.02, the steps are 0.5 and
              // 0.01, which gives max(2, 2) + 1 = 3 pieces; a segment spanning 50 in X would give
              // 101 and is capped at 10.
              int noOfCalcPoints = 1;
              // When either range is zero, a step would be zero and the division would not be
              // finite, so the segment stays in one piece.
              if (maxStressValue.IsZero() == false && maxStrainValue.IsZero() == false)
                noOfCalcPoints = (int) System.Math.Max(System.Math.Abs(line.End.X - line.Begin.X) / maxStressValue,
                                                System.Math.Abs(line.End.Y - line.Begin.Y) / maxStrainValue) + 1;

              noOfCalcPoints = System.Math.Min(10, noOfCalcPoints);
              // The piece offsets are in data units and are scaled only when the lines are placed.
              var stressDelt = (line.End.X - line.Begin.X) / noOfCalcPoints;
              var strainDelt = (line.End.Y - line.Begin.Y) / noOfCalcPoints;
              var delt = new Point (stressDelt, strainDelt);
              for (int i = 0; i < noOfCalcPoints; i++)
                {
                // Each piece goes into its own sub-scene, so the value text can be attached to
                // that piece as the block name.
                var scene = new Scene2D();
                scene.AddLine(new Point((line.Begin.X + i * delt.X) * graphSetting.ScaleDraw.X,
                                        (line.Begin.Y + i * delt.Y) * graphSetting.ScaleDraw.Y),
                              new Point((line.Begin.X + (i + 1) * delt.X) * graphSetting.ScaleDraw.X,
                                        (line.Begin.Y + (i + 1) * delt.Y) * graphSetting.ScaleDraw.Y), pen);

                // The label uses the unscaled data values at the middle of the piece, formatted by
                // the axis converters.
                string txt = GetPointString(graphSetting, line.Begin.X + (i + 0.5) * delt.X, 
                                                          line.Begin.Y + (i + 0.5) * delt.Y,
                                            graphSetting.DepictAxisX, graphSetting.DepictAxisY, graphSetting.DepictAxisZ,
                                            graphSetting.DepictZValueInGraphPoint);
                // The block is inserted with unit scale, no rotation and no offset, so the piece
                // appears exactly where its coordinates put it.
                graphScene.AddBlockInsert(scene, 1, 0, new Point(), txt);
                }
              }
            }
          else
            {
            // Without labels, each segment is one scaled line.
            foreach (Line2D line in linesGraph)
              {
              graphScene.AddLine(
                new Point(line.Begin.X * graphSetting.ScaleDraw.X, line.Begin.Y * graphSetting.ScaleDraw.Y),
                new Point(line.End.X * graphSetting.ScaleDraw.X, line.End.Y * graphSetting.ScaleDraw.Y), pen);
              }
            }
          }



    // not used
    /// <summary>
    /// Present Graph Line.
    /// </summary>
    /// <param name="graphSetting">Graph setting.</param>
    /// <param name="begin">Start point of line.</param>
    /// <param name="end">End point of line.</param>
    /// <param name="maxValueX">The max value x.</param>
    /// <param name="maxValueY">The max value y.</param>
    /// <param name="scene">Scene to draw in.</param>
    /// <param name="pen">Pen.</param>
    static void PresentGraphLine(Point begin, Point end, double maxValueX,
                                  double maxValueY,
                                  GraphSetting graphSetting, Scene2D scene,
                                  Pen pen)
      {
      int noOfCalcPoints = 1;
      if (graphSetting.CalledFromDocument == false && graphSetting.LabelGraphLine)
        {
        if (maxValueX.IsZero() == false && maxValueY.IsZero() == false)
          noOfCalcPoints = (int) System.Math.Max(System.Math.Abs(end.X - begin.X)/maxValueX,
                                          System.Math.Abs(end.Y - begin.Y)/maxValueY) + 1;

        noOfCalcPoints = System.Math.Min(10, noOfCalcPoints);
        }

      Point delt = new Point((end.X - begin.X)/noOfCalcPoints, (end.Y - begin.Y)/noOfCalcPoints);
      for (int i = 0; i < noOfCalcPoints; i++)
        {
        var sc = new Scene2D();
        sc.AddLine(new Point((begin.X + i*delt.X)*graphSetting.ScaleDraw.X, (begin.Y + i*delt.Y)*graphSetting.ScaleDraw.Y),
          new Point((begin.X + (i + 1)*delt.X)*graphSetting.ScaleDraw.X, (begin.Y + (i + 1)*delt.Y)*graphSetting.ScaleDraw.Y),pen);

        string txt = GetPointString(graphSetting, begin.X + (i + 0.5)*delt.X, begin.Y + (i + 0.5)*delt.Y,
                                     graphSetting.DepictAxisX, graphSetting.DepictAxisY, graphSetting.DepictAxisZ,
                                     graphSetting.DepictZValueInGraphPoint);
        scene.AddBlockInsert(sc, 1, 0, new Point(), txt);
        }
      }





    static void PresenCalcPoints(Point begin, Point end, GraphSetting graphSetting, Scene2D scene, MarkShape markShape, double size)
      {
      Color col = Colors.Black;
      scene.AddMark(new Point(begin.X * graphSetting.ScaleDraw.X, begin.Y * graphSetting.ScaleDraw.Y), MarkShape.Circle,
                                                                            size, col);
      scene.AddMark(new Point(end.X * graphSetting.ScaleDraw.X, end.Y * graphSetting.ScaleDraw.Y), MarkShape.Circle,
                                                                            size,col);
      }



    static void DepictStressStrainDiagram(GraphSetting graphSetting, CrossSectionPresenterSetup setup, IList<Point> pointsDepict,
                                          IList<Point> pointsCurved, Point addDepictPoint,
                                          double textH, Pen pen, ref Scene2D graphScene)
      {

      // Curved points are labelled first, checking against the depict points and the additional
      // point so that they do not repeat those labels.
      LabelStressStrainCurvedDiagram (graphSetting, setup, pointsDepict, addDepictPoint, pointsCurved, textH, pen, ref graphScene);

      // Points at the origin within 1E-9 are skipped, because the guide-line pass would draw
      // nothing for them.
      if (pointsDepict != null)
        {
        // depict input Points on both axis
        var penMat = new Pen(graphSetting.DepictPointColor);
        // Each remaining point gets dashed guide lines in the depict colour; its value labels are
        // decided by the two flags below.
        foreach (Point point in pointsDepict.Where (p => !p.IsEqualWithTolerance (new Point(), 1E-9)))
          {
          // The X value is written only for the point on its vertical line that lies nearest the X
          // axis. The query finds another point with the same X and a smaller |Y|; if one exists,
          // its X equals point.X and the flag becomes false. If none exists, the default origin is
          // returned, so a point with X = 0 also gets no X label. For example, with (3, 5) and (3,
          // 2), only (3, 2) labels X = 3.
          bool depictX = pointsDepict.Cast<Point>().Where(p => p != point && p.X.IsEqual(point.X) &&
                 System.Math.Abs(p.Y).IsLesser(System.Math.Abs(point.Y))).OrderBy(p => p.X).FirstOrDefault().X.IsEqual (point.X) == false;
          // Same rule for Y: the Y value is written only for the point with the smallest |X| on
          // its horizontal line.
          bool depictY = pointsDepict.Cast<Point>().Where(p => p != point && p.Y.IsEqual(point.Y) &&
                 System.Math.Abs(p.X).IsLesser(System.Math.Abs(point.X))).OrderBy(p => p.Y).FirstOrDefault().Y.IsEqual (point.Y) == false;

          // Labels that would fall within one text height of the additional point's drawn X or Y
          // are dropped, because that point is always labelled at full size.
          if ((point.X * graphSetting.ScaleDraw.X).IsGreaterOrEqual(addDepictPoint.X * graphSetting.ScaleDraw.X - textH, 1E-10) &&
              (point.X * graphSetting.ScaleDraw.X).IsLesserOrEqual(addDepictPoint.X * graphSetting.ScaleDraw.X + textH, 1E-10))
            depictX = false;
          if ((point.Y * graphSetting.ScaleDraw.Y).IsGreaterOrEqual(addDepictPoint.Y * graphSetting.ScaleDraw.Y - textH, 1E-10) &&
              (point.Y * graphSetting.ScaleDraw.Y).IsLesserOrEqual(addDepictPoint.Y * graphSetting.ScaleDraw.Y + textH, 1E-10))
            depictY = false;

          // Depict points use the reduced text height, while the additional point below uses the
          // full height.
          DepictDiagramPoints(graphSetting, setup, point, penMat, textH*ReducedTextHeight, depictX, depictY, ref graphScene);
          }
        }



      // on both axis through additional point
      var pen0 = new Pen(pen.Color);
      // The additional point always shows both values, in a solid pen of the graph colour.
      DepictDiagramPoints(graphSetting, setup, addDepictPoint, pen0, textH, true, true, ref graphScene);
      }


    static void LabelStressStrainCurvedDiagram (GraphSetting graphSetting, CrossSectionPresenterSetup setup, IList<Point> pointsDepict,
                                                Point addDepictPoint, IList<Point> pointsCurved, 
                                                double textH, Pen pen, ref Scene2D graphScene)
      {
      // A null or empty curved list produces nothing.
      if (pointsCurved == null || pointsCurved.Count < 1) return;

      // The flags are reset on each check, so their starting values here do not carry from one
      // point to the next.
      bool labelX = true;
      bool labelY= true;
      foreach (Point point in pointsCurved)
        {
        // Clears an X or Y label when it would fall within one text height of any depict point or
        // of the additional point.
        CheckLabelDiagramPoint (graphSetting, pointsDepict, addDepictPoint, point, textH, ref labelX, ref labelY);

        // A null pen makes DepictDiagramPoints use a default pen for these guide lines.
        DepictDiagramPoints(graphSetting, setup, point, null, textH*ReducedTextHeight, labelX, labelY, ref graphScene);

        }

      }
    /// <summary>
    /// Checks, if point should be labeled. If Value in depict points exists, correspond
    /// label should not be shown
    /// </summary>
    /// <param name="graphSetting">Graph setting.</param>
    /// <param name="pointsDepict">List of points to label</param>
    /// <param name="addDepictPoint">list of Add.points to label</param>
    /// <param name="pointToCheck">Point to check</param>
    /// <param name="textH">Text Height.</param>
    /// <param name="labelX">Show Label for x</param>
    /// <param name="labelY">Show Label for y</param>
    static void CheckLabelDiagramPoint (GraphSetting graphSetting, IList<Point> pointsDepict, Point addDepictPoint,
                                        Point pointToCheck, double textH, ref bool labelX, ref bool labelY)
      {
      // Both labels start as shown, and the checks below can only turn them off.
      labelX = true;
      labelY = true;

      // A null depict list skips only this loop; the additional point is always checked.
      if (pointsDepict != null)
        {
        foreach (Point point in pointsDepict)
          {
          CheckLabelDiagramPoint (graphSetting, point, pointToCheck, textH, ref labelX, ref labelY);
          }
        }
      // The additional point is checked last and can hide a label as well.
      CheckLabelDiagramPoint (graphSetting, addDepictPoint, pointToCheck, textH, ref labelX, ref labelY);
      }

    /// <summary>
    /// Hides the labels of the point to check, if they are within text height of the label point.
    /// </summary>
    /// <param name="graphSetting">Graph setting.</param>
    /// <param name="labelPoint">Labeled point</param>
    /// <param name="pointToCheck">Point to check</param>
    /// <param name="textH">Text Height.</param>
    /// <param name="labelX">Show Label for x</param>
    /// <param name="labelY">Show Label for y</param>
    static void CheckLabelDiagramPoint (GraphSetting graphSetting, Point labelPoint, Point pointToCheck, double textH,
                                        ref bool labelX, ref bool labelY)
      {
      // In scene units, the X label is hidden when the checked point's drawn X lies within ±textH
      // of the labelled point's drawn X. Otherwise the earlier value is kept, so once one point
      // has hidden a label it stays hidden. For example, with scale 1 and textH 0.2, a labelled X
      // of 5 hides X = 5.15 but not X = 5.3.
      labelX = (pointToCheck.X * graphSetting.ScaleDraw.X).IsGreaterOrEqual(labelPoint.X * graphSetting.ScaleDraw.X - textH, 1E-10) &&
               (pointToCheck.X * graphSetting.ScaleDraw.X).IsLesserOrEqual(labelPoint.X * graphSetting.ScaleDraw.X + textH, 1E-10) ? 
               false : labelX;
      // The same window is applied along Y, independently of X.
      labelY = (pointToCheck.Y * graphSetting.ScaleDraw.Y).IsGreaterOrEqual(labelPoint.Y * graphSetting.ScaleDraw.Y - textH, 1E-10) &&
               (pointToCheck.Y * graphSetting.ScaleDraw.Y).IsLesserOrEqual(labelPoint.Y * graphSetting.ScaleDraw.Y + textH, 1E-10) ? 
               false : labelY;
      }

    static void DepictStressStrainDiagram(GraphSetting graphSetting, 
                                          CrossSectionPresenterSetup setup, 
                                          IDictionary<Point, Tuple<string, string>> textPointsDepict,
                                          double textH, Pen pen, ref Scene2D graphScene)
      {
      // A null or empty dictionary draws nothing.
      if (textPointsDepict == null || !textPointsDepict.Any()) return;

      // depict input Points on both axis
      var penMat = new Pen(graphSetting.DepictPointColor);
      foreach (var point in textPointsDepict)
        {
        // Item1 becomes the X text and Item2 the Y text. An empty or null string leaves out that
        // text, but its guide line is still drawn.
        DepictDiagramPoints(graphSetting, setup, point.Key, penMat, textH*ReducedTextHeight, point.Value.Item1,
                                                                                             point.Value.Item2,
                                                                                             ref graphScene);
        }
      }

    /// <summary>
    /// Depict labeled diagram points.
    /// </summary>
    /// <param name="graphSetting">Graph setting.</param>
    /// <param name="point">point to depict.</param>
    /// <param name="penMat">via pen spessified Mat.</param>
    /// <param name="textHeight">Text Height.</param>
    /// <param name="depictX">if true show value for x</param>
    /// <param name="depictY">if true show value for y</param>
    /// <param name="diagramConcrScene"></param>
    private static void DepictDiagramPoints(GraphSetting graphSetting,
                    CrossSectionPresenterSetup setup, Point point, Pen penMat, double textHeight, 
                    bool depictX, bool depictY, ref Scene2D diagramConcrScene)
      {
      // Values are converted only for the labels requested. The converter parameter comes from the
      // axis caption through GetConstancs, and a label that is not requested is passed on as null.
      string bX = depictX ? (string)graphSetting.ConvertorX.Convert(point.X, typeof(double), 
                                       GetConstancs(graphSetting.DepictAxisX), null) : null;
      string bY = depictY ? (string)graphSetting.ConvertorY.Convert(point.Y, typeof(double), 
                                       GetConstancs(graphSetting.DepictAxisY), null) : null;

      // The string overload draws the lines and skips any null or empty text.
      DepictDiagramPoints(graphSetting, setup, point, penMat, textHeight, bX, bY, ref diagramConcrScene);
      }

    private static void DepictDiagramPoints(GraphSetting graphSetting,
                  CrossSectionPresenterSetup setup, Point point, Pen penMat, double textHeight, 
                  string depictX, string depictY, ref Scene2D diagramConcrScene)
      {

      #region Line & Text for  x-axis

      // Callers can pass a null pen, so a default pen supplies the colour in that case.
      if (penMat == null)
        penMat = new Pen();

      // The guide lines share one thin dashed pen in the given colour, and the texts use the same
      // colour.
      var penDash = new Pen(penMat.Color, -0.00015);
      penDash.Dash(-0.0007);
      var font = new FontPattern(string.Empty, penDash.Color);
      // The foot of the vertical guide line is on the X axis at the point's drawn X.
      var per = new Point(point.X * graphSetting.ScaleDraw.X, 0);
      // A point with X = 0 lies on the Y axis, so it gets no vertical line and no X text.
      if (point.X.IsZero ()== false)
        {
        // The vertical line runs from the X axis up or down to the point.
        diagramConcrScene.AddLine(per, new Point(per.X, point.Y * graphSetting.ScaleDraw.Y), penDash);
        if (!string.IsNullOrEmpty(depictX))
          {
          // The X text is rotated vertical and anchored at the foot on the X axis.
          GALVENO.UI.Presentation2D.BaseObjectPresenter.AddText(diagramConcrScene, depictX, textHeight, per, AngleVert,
                                                           per.Y.IsLesser(0) ? TextAlign.LeftBaseline : TextAlign.RightBaseline,
                                                           font);
          }
        }
      #endregion

      #region Line & Text for y-axis

      // A point with Y = 0 lies on the X axis, so it gets no horizontal line and no Y text.
      if (point.Y.IsZero() == false)
        {
        // The horizontal line runs from the Y axis to the point, reusing the drawn X from the
        // vertical part.
        var var = new Point(0, point.Y * graphSetting.ScaleDraw.Y);
        diagramConcrScene.AddLine(var, new Point(per.X, var.Y), penDash);
        if (!string.IsNullOrEmpty(depictY))
          {
          // The Y text sits at the Y axis, and its alignment depends on whether the point lies
          // left or right of the axis.
          GALVENO.UI.Presentation2D.BaseObjectPresenter.AddText(diagramConcrScene, depictY, textHeight, var, 
                                                           0,
                                                           per.X.IsLesser(0) ? TextAlign.LeftBaseline : 
                                                           TextAlign.RightBaseline,
                                                           font);
          }
        }
      #endregion

      }

    /// <summary>
    /// Present Graph Grid.
    /// </summary>
    /// <param name="graphSetting">Graph setting.</param>
    /// <param name="setup"></param>
    /// <param name="pointsGraph">Points the graph.</param>
    /// <param name="scene">Scene to draw in.</param>
    /// <param name="textHeight">Text Height.</param>
    static void PresentGraphGrid(GraphSetting graphSetting, CrossSectionPresenterSetup setup,
     IList<Point> pointsGraph, Scene2D scene, double textHeight)
      {

      // A zero grid spacing would make the step loops below never end, so no grid is drawn.
      if (graphSetting.ScaleGrid.X.IsZero() || graphSetting.ScaleGrid.Y.IsZero())
        {
        return;
        }

      // The grid is built in its own scene and inserted as a single block at the end.
      Scene2D sceneGrid = new Scene2D();

      var penGrid = new Pen(Colors.LightGray);
      penGrid.Dash(0.001);
      var fontText  = new FontPattern(string.Empty, penGrid.Color);

      double textScaling = textHeight * ReducedTextHeight;
      // Drawn extents are taken as in PresentAxises by sorting on the scaled coordinate. The sort
      // throws on an empty list, so this needs at least one point.
      double minX = pointsGraph.Cast<Point>().OrderBy(p => p.X * graphSetting.ScaleDraw.X).First().X * 
                    graphSetting.ScaleDraw.X;


      double maxX = pointsGraph.Cast<Point>() .OrderBy(p => p.X * graphSetting.ScaleDraw.X).Last().X * 
                    graphSetting.ScaleDraw.X;
      double minY = pointsGraph.Cast<Point>() .OrderBy(p => p.Y * graphSetting.ScaleDraw.Y).First().Y * 
                    graphSetting.ScaleDraw.Y;

      double maxY = pointsGraph.Cast<Point>().OrderBy(p => p.Y * graphSetting.ScaleDraw.Y).Last().Y * 
                    graphSetting.ScaleDraw.Y;
      // The extents are widened to include the origin, so the grid always covers the axes.
      minX = System.Math.Min(minX, 0);
      maxX = System.Math.Max(maxX, 0);
      minY = System.Math.Min(minY, 0);
      maxY = System.Math.Max(maxY, 0);

      // Grid bounds are in data units: the drawn extent is divided by the drawn spacing, truncated
      // and multiplied by the spacing. For example, maxY = 7.3, scale 1 and spacing 2 give
      // (int)4.65 = 4, so upper = 8; minY = -1 gives (int)(-1.5) = -1, so lower = -2.
      double deltaGrid = graphSetting.ScaleGrid.Y;

      // The +1 and -1 steps add one extra grid line beyond the data at each end, before the
      // truncation toward zero.
      double upper = (int)((maxY) / System.Math.Abs(deltaGrid * graphSetting.ScaleDraw.Y) + 1) * deltaGrid;
      double lower = (int)((minY) / System.Math.Abs(deltaGrid * graphSetting.ScaleDraw.Y) - 1) * deltaGrid;

      deltaGrid = graphSetting.ScaleGrid.X;
      // The X bounds follow the same rule using the X spacing.
      double right = (int)((maxX) / System.Math.Abs(deltaGrid * graphSetting.ScaleDraw.X) + 1) * deltaGrid;
      double left = (int)((minX) / System.Math.Abs(deltaGrid * graphSetting.ScaleDraw.X) - 1) * deltaGrid;


      // The loop walks down from upper to lower in steps of the grid spacing, with a 1E-10
      // tolerance so that the last line is not lost to rounding.
      for (double y = upper; y.IsGreaterOrEqual(lower, 1E-10); y = y - graphSetting.ScaleGrid.Y)
        {
        // Grid positions use the magnitude of the scale, while data points use the signed scale.
        double posY = y * System.Math.Abs(graphSetting.ScaleDraw.Y);
        sceneGrid.AddLine(new Point(left * System.Math.Abs(graphSetting.ScaleDraw.X), posY),
                    new Point(right * System.Math.Abs(graphSetting.ScaleDraw.X), posY), penGrid);

        // The Y value text is y times VectAxis.Y, converted with the Y-axis parameter and placed
        // at the left end of the grid line.
        BaseObjectPresenter.AddText(sceneGrid, (string)graphSetting.ConvertorY.Convert
          (y * graphSetting.VectAxis.Y, typeof(string), GetConstancs(graphSetting.DepictAxisY), 
           null), textScaling, new Point(left * System.Math.Abs(graphSetting.ScaleDraw.X), posY), 0,
           TextAlign.RightBaseline, fontText);


        }

      // Vertical grid lines follow the same walk, from right down to left.
      for (double x = right; x.IsGreaterOrEqual(left, 1E-10); x = x - graphSetting.ScaleGrid.X)
        {
        double value = x * System.Math.Abs(graphSetting.ScaleDraw.X);
        sceneGrid.AddLine(new Point(value, lower * System.Math.Abs(graphSetting.ScaleDraw.Y)),
                    new Point(value, upper * System.Math.Abs(graphSetting.ScaleDraw.Y)), penGrid);
        // The X value text is x times VectAxis.X, rotated vertical and placed at the bottom end of
        // the grid line.
        BaseObjectPresenter.AddText(sceneGrid, (string)graphSetting.ConvertorX.Convert
          (x * graphSetting.VectAxis.X,
          typeof(string), GetConstancs(graphSetting.DepictAxisX), null), textScaling,
          new Point(value, lower * System.Math.Abs(graphSetting.ScaleDraw.Y)), AngleVert,
          TextAlign.MiddleRight, fontText);
        }

      // The grid goes in as one unnamed block with unit scale at the origin.
      scene.AddBlockInsert(sceneGrid, 1, 0, new Point(), "");
      }


    #endregion
    #region compose points draw

    /// <summary>
    /// Labels Forces to Points, if such point exists.
    /// </summary>
    /// <param name="graphSetting">Graph setting.</param>
    /// <param name="scene">Scene to present</param>
    /// <param name="point">Diagram point.</param>
    /// <param name="Index">Index of Point in List</param>
    /// <param name="penIntDiag">pen of Interaction-Diagram,to map Point to correct Diagram Line</param>
    /// <param name="labelPoint">create Text?</param>
    public static void LabelFdPointByIndex(GraphSetting graphSetting, Scene2D scene, InterDiagramLabelPoints point,
                                            int Index, Pen penIntDiag, bool labelPoint)
      {
      // The check colour is green for a passed check result and red otherwise, unless the graph
      // colour is chosen for labels.
      var penCheck = new Pen(graphSetting.CheckResult ? Colors.Green : Colors.Red);
      var penText = graphSetting.LabelPointsUseGraphColor ? penIntDiag : penCheck;

      // The label point is given in data units and is scaled here like the curve.
      Point pointForScene = new Point(point.PointDraw.X * graphSetting.ScaleDraw.X, 
                                      point.PointDraw.Y * graphSetting.ScaleDraw.Y);

      const double pointText = -0.003;

      // The circle mark is always drawn; labelPoint controls only the leader and the index text.
      scene.AddMark(pointForScene, MarkShape.Circle, pointText, penText.Color);

      if (!labelPoint) return;

      var font = new FontPattern(string.Empty, penText.Color, FontStyle.Regular, Colors.White);
      // The leader is built in local coordinates: a slanted stroke, a horizontal stroke and the
      // index text above it.
      var mit = new Scene2D();
      mit.AddLine(new Point(), new Point(0.05, 0.09), penText);
      mit.AddLine(new Point(0.05, 0.09), new Point(0.15, 0.09), penText);
      mit.AddText(Index.ToString(), 0.13, new Point(0.12, 0.15), 0, TextAlign.Baseline, font);

      // The leader is inserted as a shape at the scaled point, so its local origin sits on the
      // mark.
      scene.AddShapeInsert(mit, -0.035, 0, pointForScene, "");
      }





    static void LabelDiagramPoints(GraphSetting graphSetting, CrossSectionPresenterSetup setup, Scene2D scene, 
                                   IList<InterDiagramLabelPoints> labelPoints, Pen penIntDiag, double textHeight)
      {
      // Nothing is drawn without label points or when PresentAndLabelFdFu is off.
      if (labelPoints == null || labelPoints.Count < 1 || graphSetting.PresentAndLabelFdFu == false) return;

      // When the graph colour is used for labels, Fd points get an extra cross in the check
      // colour, so the check result stays visible.
      bool overwritePenColor = false;

      var penCheck  = new Pen(graphSetting.CheckResult ? Colors.Green : Colors.Red);
      var penCheck2 = new Pen(graphSetting.CheckResult ? Colors.Green : Colors.Red);
      // penCheck keeps the check colour for the cross, while penCheck2 switches to the graph
      // colour for the circle and the text.
      if (graphSetting.LabelPointsUseGraphColor)
        {
        penCheck2 = new Pen(penIntDiag.Color);
        overwritePenColor = true;
        }
      var pointFont  = new FontPattern(string.Empty, penCheck2.Color);




      // Shared mark size; half of it is used as the offset between a mark and its text.
      const double pointText = -0.004;
      Point minPoint; minPoint = new Point ();
      Point maxPoint = new Point ();

      var sceneFd = new Scene2D();
      Point maxFdPoint;

        #region paint points Fd

      maxFdPoint = new Point();

      // Fd points are drawn first, because the Fu labels below are placed relative to the box of
      // the last Fd label.
      foreach (var forcePoint in labelPoints.Where (p => p.TypePoint == LabelPointType.PointFd))
        {
        var ptnew = new Point (forcePoint.PointDraw.X * graphSetting.ScaleDraw.X, 
                               forcePoint.PointDraw.Y * graphSetting.ScaleDraw.Y);
        if (overwritePenColor)
          {
          const double TextsizeFactor = 0.75;
          // The cross is drawn at 75% of the circle size.
          sceneFd.AddMark(ptnew, MarkShape.Cross, pointText * TextsizeFactor, penCheck.Color);
          }
        sceneFd.AddMark(ptnew, MarkShape.Circle, pointText, penCheck2.Color);



        // By default the text sits diagonally off the mark with BottomLeft alignment.
        var pointTyp = new Point (ptnew.X + pointText / 2, ptnew.Y + pointText / 2);
        var align    = TextAlign.BottomLeft;
        // A point with positive drawn X and Y moves its text to the other side, with TopLeft
        // alignment, when any Fu point exists, to leave room for the Fu labels.
        if (ptnew.X.IsGreater(0) && ptnew.Y.IsGreater(0) 
            && labelPoints.Count (p => p.TypePoint == LabelPointType.PointFu) > 0)
          {
          pointTyp = new Point (ptnew.X + pointText / 2, ptnew.Y - pointText / 2);
          align    = TextAlign.TopLeft;
          }
        // Without an extra label, the text is added directly; with one, it is wrapped in a block
        // whose name is LabelPointAdd.
        if (string.IsNullOrEmpty(forcePoint.LabelPointAdd))
          BaseObjectPresenter.AddText(sceneFd, forcePoint.LabelPoint, textHeight, pointTyp, 0, align, pointFont);
        else
          {
          // The text scene is built at pointTyp and then inserted at pointTyp as well, so the text
          // ends up offset by that position a second time.
          var textScene = new Scene2D();
          BaseObjectPresenter.AddText(textScene, forcePoint.LabelPoint, textHeight, pointTyp, 0, align, pointFont);
          sceneFd.AddBlockInsert(textScene, 1, 0, pointTyp, forcePoint.LabelPointAdd);
          }

        // The box is measured with the offset position, and each call overwrites minPoint and
        // maxPoint, so after the loop they hold only the last Fd label's box.
        GetTextBound(setup, forcePoint.LabelPoint, textHeight, new Point(ptnew.X + pointText / 2, ptnew.Y + pointText / 2),
          pointFont, align, ref minPoint, ref maxPoint);

        // The last Fd point in unscaled data units, used below to decide whether an Fu label goes
        // above or below.
        maxFdPoint = forcePoint.PointDraw;
        }

      // Fu labels always use the graph colour, whatever the check result.
      pointFont = new FontPattern(string.Empty, penIntDiag.Color);

      // Each Fu point is first measured at a provisional position; its final side and alignment
      // are then chosen from that box and the Fd label box.
      foreach (InterDiagramLabelPoints forcePoint in labelPoints.Where (p => p.TypePoint == LabelPointType.PointFu))
        {
        var ptnew = new Point (forcePoint.PointDraw.X * graphSetting.ScaleDraw.X, 
                               forcePoint.PointDraw.Y * graphSetting.ScaleDraw.Y);
        Point point = new Point (), pointMin = new Point (), pointMax = new Point ();
        // The provisional X side follows the sign of the point's data X, and the provisional Y
        // side follows whether it lies below the last Fd point.
        point.X = forcePoint.PointDraw.X.IsLesser(0) ? ptnew.X - pointText / 2 : ptnew.X + pointText / 2;
        point.Y = forcePoint.PointDraw.Y.IsLesser(maxFdPoint.Y) ? 
                        ptnew.Y - pointText / 2 : 
                        ptnew.Y + pointText / 2;
        // The Fu box is measured with the reduced text height and BottomLeft alignment, whatever
        // alignment is chosen afterwards.
        GetTextBound(setup, forcePoint.LabelPoint, textHeight * ReducedTextHeight , point, 
          pointFont, TextAlign.BottomLeft, ref pointMin, ref pointMax);
        var align = TextAlign.Baseline;
        // Because && binds tighter than ||, the text moves left when its box overlaps the Fd box
        // horizontally and vertically, or when its box starts left of X = 0; otherwise it goes
        // right.
        if (pointMax.X.IsGreater(minPoint.X) && pointMin.Y.IsGreater(minPoint.Y) 
            && pointMin.Y.IsLesserOrEqual(maxPoint.Y) || pointMin.X.IsLesser(0))
          {
          align = TextAlign.RightBaseline;
          point.X = ptnew.X - pointText / 2;
          }
        else
          {
          align = TextAlign.LeftBaseline;
          point.X = ptnew.X + pointText / 2;
          }
        // The text goes below the mark when its box bottom is at or below the Fd box bottom or at
        // or below zero; otherwise it goes above. The vertical flag is combined with the
        // horizontal one.
        if (pointMin.Y.IsLesserOrEqual(minPoint.Y) || pointMin.Y.IsLesserOrEqual(0))
          {
          align = align | TextAlign.Top;
          point.Y = ptnew.Y - pointText / 2;
          }
        else
          {
          align = align | TextAlign.Bottom;
          point.Y = ptnew.Y + pointText / 2;
          }

        // The Fu mark uses the graph colour, with no check-colour cross.
        sceneFd.AddMark(ptnew, MarkShape.Circle, pointText, penIntDiag.Color);
        if (string.IsNullOrEmpty(forcePoint.LabelPointAdd))
          BaseObjectPresenter.AddText(sceneFd, forcePoint.LabelPoint, textHeight * ReducedTextHeight, point, 0, align, 
                                      pointFont);
        else
          {
          var textScene2 = new Scene2D();
          BaseObjectPresenter.AddText(textScene2, forcePoint.LabelPoint, textHeight * ReducedTextHeight, new Point(), 0, align,
            pointFont);
          sceneFd.AddBlockInsert(textScene2, 1, 0, point, forcePoint.LabelPointAdd);
          }
        }

      // The join lines need exactly two Fu points; any other count draws no join.
      if (graphSetting.JoinLabelPoint)
        {
        // With exactly two Fu points, the first and last in list order are joined by a dotted
        // line.
        if (labelPoints.Where (p => p.TypePoint == LabelPointType.PointFu).Count () == 2)
          {
          Point begin = labelPoints.Where (p => p.TypePoint == LabelPointType.PointFu).FirstOrDefault().PointDraw;
          Point end = labelPoints.Where (p => p.TypePoint == LabelPointType.PointFu).LastOrDefault().PointDraw;

          begin = new Point(begin.X * graphSetting.ScaleDraw.X, begin.Y * graphSetting.ScaleDraw.Y);
          end = new Point(end.X * graphSetting.ScaleDraw.X, end.Y * graphSetting.ScaleDraw.Y);
          var penTyp = new Pen(penIntDiag.Color);
          penTyp.Dot(-0.0005);
          sceneFd.AddLine(begin, end, penTyp);
          // With exactly one Fd point, a dotted line links it to an Fu point when it lies beyond
          // the segment's reach. If it is farther from end than begin is, it links to begin;
          // otherwise, if it is farther from begin than end is, it links to end. For example,
          // begin (0,0), end (10,0) and Fd (-3,0) give 13 > 10, so Fd is linked to begin; Fd (5,1)
          // is within both distances and gets no link.
          if (labelPoints.Where (p => p.TypePoint == LabelPointType.PointFd).Count() == 1)
            {
            Point posView = labelPoints.Where (p => p.TypePoint == LabelPointType.PointFd).FirstOrDefault().PointDraw;
            posView = new Point(posView.X * graphSetting.ScaleDraw.X, posView.Y * graphSetting.ScaleDraw.Y);
            if (GiCL2D.Funcs2D.Distance(posView, end).IsGreater(GiCL2D.Funcs2D.Distance(begin, end), 0.001))
              sceneFd.AddLine(posView, begin, penTyp);
            else if(GiCL2D.Funcs2D.Distance(posView, begin).IsGreater(GiCL2D.Funcs2D.Distance(begin, end), 0.001))
              sceneFd.AddLine(posView, end, penTyp);
            }
          }
        }

        #endregion

      // All Fd and Fu marks, texts and joins go into the caller's scene as one unnamed block.
      scene.AddBlockInsert(sceneFd, 1, 0, new Point(), "");
      }



    static void GetTextBound(CrossSectionPresenterSetup setup, string text, double textHeight, Point point,
                             FontPattern fontStrain, TextAlign textAll,
                              ref Point leftDownPoint, ref Point rightUpPoint)
      {
      // The text is added to a throwaway scene just to measure it from the resulting bounds.
      Scene2D scene1 = new Scene2D();
      BaseObjectPresenter.AddText(scene1, text, textHeight, point, 0, textAll, fontStrain);
      Rect bounds = scene1.Bounds;
      // The lower-left corner is taken as the bounds' Left and Top.
      leftDownPoint = new Point(bounds.Left, bounds.Top);
      // The upper-right corner is not the measured one: its X is the middle of the box, and its Y
      // is Top plus 3 × 1.2 = 3.6 text heights.
      rightUpPoint = new Point(bounds.Left + (bounds.Right - bounds.Left) / 2, bounds.Top + textHeight * 3 * 1.2);
      }
    #endregion

    #region helper

    static string GetPointString(GraphSetting graphSetting, double xValue, double yValue, string axisX, 
                                  string axisY, string axisZ, bool depictZvalue = true)
      {
      string retStr = string.Empty;
      var textStr = new string[3];

      // AxisId must hold exactly three entries; otherwise an empty string is returned and the
      // piece gets an empty block name.
      if (graphSetting.AxisId == null || graphSetting.AxisId.Count() != 3) return retStr;
      // AxisId sets the output order: each entry is the line slot for X, Y and Z, so the entries
      // must be distinct values 0, 1 and 2. For example, {1, 0, 2} lists Y first, then X, then Z.
      // A repeated entry would overwrite an earlier text.
      textStr[graphSetting.AxisId[0]] = axisX + @" = " + (string)graphSetting.ConvertorX.Convert(xValue,
                                                              typeof(string), GetConstancs(graphSetting.DepictAxisX), null);
      textStr[graphSetting.AxisId[1]] = axisY + @" = " + (string)graphSetting.ConvertorY.Convert(yValue,
                                                              typeof(string), GetConstancs(graphSetting.DepictAxisY), null);
      // The Z line needs both a Z converter and depictZvalue; its value is the fixed PointAxisZ,
      // not a per-point value. Both operands of & are plain reads.
      if (graphSetting.ConvertorZ!= null & depictZvalue)
        {
        textStr[graphSetting.AxisId[2]] = axisZ + @" = " + (string)graphSetting.ConvertorZ.Convert(graphSetting.PointAxisZ,
                                                              typeof(string), GetConstancs(graphSetting.DepictAxisZ), null);
        }

      // Empty slots, such as a skipped Z line, are left out, and the remaining lines are joined
      // with newlines in slot order.
      foreach (string ax in textStr)
        {
        if (ax == null) continue;
        // The separator is added only before the second and later lines, so there is no leading or
        // trailing newline.
        if (!retStr.Equals(string.Empty))
          {
          retStr = retStr + "\n";
          }
        retStr = retStr + ax;
        }
      return retStr;
      }

    #endregion
    #endregion
    }
}
