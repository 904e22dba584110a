/*
 * Builds a 2D scene of load symbols for one projection plane of a pile model. The single method
 * walks every set load case and each entry of its load map, keeps loads that pass both
 * PiloCalculator filters, and dispatches on the load type to PiloDrawHelper routines. Each routine
 * is anchored at points taken from the pile lines of the requested projection and of the opposite
 * one. Vertical loads appear only when addVerticalLoad is true, and horizontal loads and moments
 * are limited to either YZ or XZ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using SYNELIN.OM;
using SYNELIN.Tools;
using System.Windows;
using System.Windows.Media;
using CI.BasicTypes;
using CI.GiCL2D;
using CI.Geometry3D;
using System.Windows.Media.Media3D;
using CI.SceneDrw2D;
using CI.DataModel.StructuralModel;
using SyneLin.OpenModel.Geometry3D;
using Point3D = CI.Geometry3D.Point3D;


namespace SyneLin.PiloModeler
{
  /// <summary>
  /// Static only; nothing is kept between calls, so each call builds its scene from its arguments
  /// alone.
  /// </summary>
  public static  class PiloDrawing
  {


    /// <summary>
    /// Returns null when there is no set load case or the pile lines are missing or unpaired.
    /// Otherwise it returns a scene, which may hold no symbols if every load is filtered out. The
    /// matrix also decides whether hoops are drawn at the brackets.
    /// </summary>
    private static Scene2D LoadInActualLCScene(PiloData data, Dictionary<LoadCaseType, LoadCaseData> dictLoadData, PiloPresenterSetup drawingSetup, Matrix3D matrix, Projection2D projection, bool addVerticalLoad)
    {
      // At least one non-null, set load case is required; null or unset cases are skipped again
      // inside the loop.
      if (dictLoadData == null || dictLoadData.Count < 1 || !dictLoadData.Any(o => o.Value != null && o.Value.IsSet))
      {
        return null;
      }

      // These anchor points start at the default Point3D and are reassigned inside the case that
      // uses each of them.
      Point3D pMomentPoint = new Point3D(), pHorLoadPoint = new Point3D(), pHorLoadVerticalsPoint = new Point3D(), pMomentMxPoint = new Point3D();

      // The end of the last line here is treated as the top of the pile for loads applied on top.
      IList<Line2D> piloLines = PiloCalculator.GetPiloLines(data, projection);
      if (piloLines == null || piloLines.Count < 1)
      {
        return null;
      }

      // The opposite projection is XZ when YZ is requested and YZ otherwise. Its last line
      // supplies the other coordinate for placing horizontal loads and moments. The counts must
      // match because the last lines of both lists are used as a pair; otherwise null is returned.
      IList<Line2D> piloLines2 = PiloCalculator.GetPiloLines(data, projection == Projection2D.YZ ? Projection2D.XZ : Projection2D.YZ);
      if (piloLines.Count != piloLines2.Count)
      {
        return null;
      }

      Point bracket1Point;
      bool hasBracket1; //先获取当前的图形中是否有拉条
      // bracket1Point is later passed to DrawHoop, while the first-bracket case repeats this same
      // call to get its own point and check the result.
      hasBracket1 = PiloCalculator.GetBracket1Point(data, piloLines, projection, out bracket1Point);

      Point bracket2Point;
      // The result is ignored here; the second-bracket cases repeat the call and test it before
      // drawing.
      PiloCalculator.GetBracket2Point(data, piloLines, projection, out bracket2Point);

      var scene = new Scene2D();

      // All three scales come from the same call with the same arguments, so they are equal.
      // Vertical loads use the top scale, horizontal loads the second scale, and moments the
      // third.
      var horForceValTopScale = PiloCalculator.GetLoadValueScale(data, dictLoadData);
      var horForceValBratiScale = PiloCalculator.GetLoadValueScale(data, dictLoadData);
      var momentForceValScale = PiloCalculator.GetLoadValueScale(data, dictLoadData);

      var penColor = PiloDrawHelper.GetPenColor(drawingSetup.ColorScheme);

      var penColor2 = PiloDrawHelper.GetLoadPenColor(drawingSetup.ColorScheme);

      // Both pens have the same width and differ only in colour. pen draws loads tied to the pile
      // top or brackets, and penLoad draws facade loads.
      Scene2D.Pen pen = PiloDrawHelper.GetPen(penColor, -(0.001 * 0.4));
      Scene2D.Pen penLoad = PiloDrawHelper.GetPen(penColor2, -(0.001 * 0.4));


      Scene2D.FontPattern defFontPattern = PiloDrawHelper.GetDefaultFontPattern(string.Empty, penColor);
      Scene2D.FontPattern defFontPatternColor2 = PiloDrawHelper.GetDefaultFontPattern(string.Empty, penColor2);


      // Symbols from every set load case are added to the same scene, so a load type present in
      // several cases is drawn once per case.
      foreach (LoadCaseData loadCaseData in dictLoadData.Values)
      {
        if (loadCaseData == null || !loadCaseData.IsSet)
        {
          continue;
        }
        foreach (KeyValuePair<LoadType, double> keyValuePair in loadCaseData.LoadMap)
        {
          //只处理当前实际加载
          if (PiloCalculator.IsValidLoadTypeInPracticeType(data.PracticeType, keyValuePair.Key, data.ComputeSetting.ComputeType, data.ComputeSetting.FoundationType))
          {
            // A load is drawn only if it is valid for the practice, compute and foundation
            // settings and is also a real load type for the pile path.
            if (PiloCalculator.IsRealLoadType(data.PilePath, keyValuePair.Key))
            {
              // Inside this switch, continue moves on to the next load map entry and break only
              // leaves the switch. Load types without a case draw nothing.
              switch (keyValuePair.Key)
              {
                case LoadType.V_OnTop:
                  {
                    if (addVerticalLoad == false)
                    {
                      continue;
                    }
                    var line = piloLines.LastOrDefault();
                    if (line == null)
                    {
                      continue;
                    }

                    PiloDrawHelper.DrawVerticalLoad(drawingSetup, scene, pen, defFontPattern, keyValuePair.Value, PiloCalculator.GetValueWithSignFactor(data, horForceValTopScale, keyValuePair.Value), line.GetEnd(), matrix);
                    break;
                  }
                case LoadType.H_OnTop:
                  {
                    if (projection != Projection2D.YZ)
                    {
                      continue;
                    }

                    var line = piloLines.LastOrDefault();
                    var line2 = piloLines2.LastOrDefault();
                    if (line == null || line2 == null)
                    {
                      continue;
                    }

                    // The anchor keeps X at zero and takes Y from the top of the opposite
                    // projection. For example, an end point of (0.3, 5.0) gives (0, 5.0, 0).
                    double a = 0.0;
                    var pt = line2.GetEnd();
                    pHorLoadPoint = new Point3D(a, pt.Y, 0);

                    PiloDrawHelper.DrawHorizontalLoad(drawingSetup, scene, pen, defFontPattern, keyValuePair.Value, PiloCalculator.GetValueWithSignFactor(data, horForceValBratiScale, keyValuePair.Value), line.GetEnd(), matrix, pHorLoadPoint, projection);
                    break;
                  }
                case LoadType.Hy_OnTop:
                  {
                    if (projection != Projection2D.XZ)
                    {
                      continue;
                    }

                    var line = piloLines.LastOrDefault();
                    var line2 = piloLines2.LastOrDefault();

                    if (line == null || line2 == null)
                    {
                      continue;
                    }

                    var pt = line2.GetEnd();
                    // Here the opposite top's Y becomes X. For example, (0.3, 5.0) gives (5.0, 0,
                    // 0), unlike the YZ case above.
                    pHorLoadVerticalsPoint = new Point3D(pt.Y, 0, 0);

                    PiloDrawHelper.DrawHorizontalLoad(drawingSetup, scene, pen, defFontPattern, keyValuePair.Value, PiloCalculator.GetValueWithSignFactor(data, horForceValBratiScale, keyValuePair.Value), line.GetEnd(), matrix, pHorLoadVerticalsPoint, projection);
                    break;
                  }
                case LoadType.V_OnFirstBracket:
                  {
                    // The bracket point is found again and the load is skipped when the model has
                    // no first bracket.
                    if (addVerticalLoad == false || PiloCalculator.GetBracket1Point(data, piloLines, projection, out var bracketPoint) == false)
                    {
                      continue;
                    }
                    // The hoop is drawn only when the arrow was drawn and the matrix is identity,
                    // so transformed views show the arrow without a hoop.
                    if (PiloDrawHelper.DrawVerticalLoad(drawingSetup, scene, pen, defFontPattern, keyValuePair.Value, PiloCalculator.GetValueWithSignFactor(data, horForceValTopScale, keyValuePair.Value), bracketPoint, matrix) == false || matrix.IsIdentity == false)
                    {
                      continue;
                    }
                    // The hoop is centred half the lifting point offset to the left of the
                    // bracket. For example, X = 2.0 and an offset of 0.4 give 1.8.
                    double atX = bracketPoint.X - data.PilePath.LiftingPointOffset / 2;
                    DrawHoop(scene, bracket1Point, piloLines, atX, false);
                    break;
                  }
                case LoadType.H_OnFirstBracket:
                  {
                    if (projection != Projection2D.YZ || PiloCalculator.GetBracket1Point(data, piloLines, projection, out var bracketPoint1) == false)
                    {
                      continue;
                    }
                    // Bracket horizontals pass an empty Point3D as the anchor instead of a point
                    // from the opposite projection.
                    PiloDrawHelper.DrawHorizontalLoad(drawingSetup, scene, pen, defFontPattern, keyValuePair.Value, PiloCalculator.GetValueWithSignFactor(data, horForceValBratiScale, keyValuePair.Value), bracketPoint1, matrix, new Point3D(), projection);
                    break;
                  }

                case LoadType.V_OnSecondBracket:
                  {
                    if (addVerticalLoad == false || PiloCalculator.GetBracket2Point(data, piloLines, projection, out var bracketPoint) == false)
                    {
                      continue;
                    }
                    if (PiloDrawHelper.DrawVerticalLoad(drawingSetup, scene, pen, defFontPattern, keyValuePair.Value, PiloCalculator.GetValueWithSignFactor(data, horForceValTopScale, keyValuePair.Value), bracketPoint, matrix) == false || matrix.IsIdentity == false)
                    {
                      continue;
                    }
                    // A left bracket shifts the hoop by the full second bracket offset, and any
                    // other type keeps the bracket X. The last DrawHoop argument is true only for
                    // a right bracket.
                    var atX = data.PilePath.BracketType2 == BracketType.Left ? bracketPoint.X - data.PilePath.SecondBracketOffset : bracketPoint.X;
                    DrawHoop(scene, bracket2Point, piloLines, atX, data.PilePath.BracketType2 == BracketType.Right);

                    break;
                  }

                case LoadType.H_OnSecondBracket:
                  {
                    if (projection != Projection2D.YZ || PiloCalculator.GetBracket2Point(data, piloLines, projection, out var bracketPoint1) == false)
                    {
                      continue;
                    }
                    PiloDrawHelper.DrawHorizontalLoad(drawingSetup, scene, pen, defFontPattern, keyValuePair.Value, PiloCalculator.GetValueWithSignFactor(data, horForceValBratiScale, keyValuePair.Value), bracketPoint1, matrix, new Point3D(), projection);
                    break;
                  }
                case LoadType.V_OnFacade:
                  {
                    if (addVerticalLoad == false)
                    {
                      continue;
                    }

                    // One arrow is drawn per returned line, using its start and end. These arrows
                    // use the second colour for both pen and text.
                    var bracketLines = PiloCalculator.GetLineLiftingPointVertical(data, piloLines);

                    if (bracketLines != null && bracketLines.Count > 0)
                    {
                      foreach (var line in bracketLines)
                      {
                        PiloDrawHelper.DrawVerticalLoad(drawingSetup, scene, penLoad, defFontPatternColor2, keyValuePair.Value, PiloCalculator.GetValueWithSignFactor(data, horForceValTopScale, keyValuePair.Value), line.GetStart(), line.GetEnd(), matrix);

                      }
                    }


                    break;
                  }

                case LoadType.H_OnFacade:
                  {
                    if (projection != Projection2D.YZ)
                    {
                      continue;
                    }

                    // This uses the same facade lines as the vertical case, but draws horizontal
                    // arrows, and only in YZ.
                    var bracketLines = PiloCalculator.GetLineLiftingPointVertical(data, piloLines);

                    if (bracketLines != null && bracketLines.Count > 0)
                    {
                      foreach (var line in bracketLines)
                      {
                        PiloDrawHelper.DrawHorizontalLoad(drawingSetup, scene, penLoad, defFontPatternColor2, keyValuePair.Value, PiloCalculator.GetValueWithSignFactor(data, horForceValBratiScale, keyValuePair.Value), line.GetStart(), line.GetEnd(), matrix, new Point3D(), projection);
                      }
                    }
                    break;
                  }

                case LoadType.MomentOnTop:
                  {
                    if (projection != Projection2D.YZ)
                    {
                      continue;
                    }

                    var line = piloLines.LastOrDefault();
                    var line2 = piloLines2.LastOrDefault();

                    if (line == null || line2 == null)
                    {
                      continue;
                    }
                    double a = 0.0;
                    var pt = line2.GetEnd();
                    pMomentPoint = new Point3D(a, pt.Y, 0);

                    // Moments pass the scale directly, without GetValueWithSignFactor. The fixed
                    // factor is 1 for this YZ moment and -1 for the XZ moments below.
                    PiloDrawHelper.DrawMomentForce(drawingSetup, scene, pen, defFontPattern, keyValuePair.Value, 1, momentForceValScale, line.GetEnd(), matrix, pMomentPoint, projection);
                    break;
                  }
                case LoadType.MomentMxOnTop:
                  {
                    if (projection != Projection2D.XZ)
                    {
                      continue;
                    }

                    var line = piloLines.LastOrDefault();
                    var line2 = piloLines2.LastOrDefault();

                    if (line == null || line2 == null)
                    {
                      continue;
                    }

                    var pt = line2.GetEnd();
                    pMomentMxPoint = new Point3D(pt.Y, 0, 0);


                    PiloDrawHelper.DrawMomentForce(drawingSetup, scene, pen, defFontPattern, keyValuePair.Value, -1, momentForceValScale, line.GetEnd(), matrix, pMomentMxPoint, projection);
                    break;
                  }
                case LoadType.MomentMxOnBottom:
                  {
                    if (projection != Projection2D.XZ)
                    {
                      continue;
                    }

                    // Bottom moments are anchored at the default Point and an empty Point3D rather
                    // than at a pile line.
                    PiloDrawHelper.DrawMomentForce(drawingSetup, scene, pen, defFontPattern, keyValuePair.Value, -1, momentForceValScale, new Point(), matrix, new Point3D(), projection);
                    break;
                  }
                case LoadType.MomentMyOnBottom:
                  {
                    if (projection != Projection2D.YZ)
                    {
                      continue;
                    }

                    PiloDrawHelper.DrawMomentForce(drawingSetup, scene, pen, defFontPattern, keyValuePair.Value, 1, momentForceValScale, new Point(), matrix, new Point3D(), projection);
                    break;
                  }

                case LoadType.H_Impact:
                  {
                    if (projection != Projection2D.YZ)
                    {
                      continue;
                    }
                    // The impact load is delegated along with both line lists and its load case,
                    // so DrawAccidentForce can place it itself.
                    DrawAccidentForce(data, piloLines, piloLines2, loadCaseData, drawingSetup, matrix, projection, keyValuePair.Value, horForceValBratiScale, scene, pen, defFontPattern);
                    break;
                  }
                case LoadType.Hy_Impact:
                  {
                    // This uses an if instead of continue, with the same effect: in YZ nothing is
                    // drawn.
                    if (projection == Projection2D.XZ)
                    {
                      DrawAccidentForce(data, piloLines, piloLines2, loadCaseData, drawingSetup, matrix, projection, keyValuePair.Value, horForceValBratiScale, scene, pen, defFontPattern);
                    }
                    break;
                  }
              }
            }
          }
        }
      }

      // The scene is returned even if no load passed the filters.
      return scene;
    }

  }
}
