/*
 * Supports 2D reinforcement editing by placing a Hanging element that carries a length issue,
 * clearing a group's elements from the active scene, finding the Wall2D parts and intersection
 * segments that a polyline crosses, and building ULS steel material diagrams. CreatePolyLine turns
 * clicked points into a polyline. GetWallMemberParts and GetWallSegmentInfos take such a polyline
 * and test it against each wall region through GetLineIntersectionNodes. For diagrams,
 * CreateSteelMaterialDiagram calls GetReinforcementDiagram, which picks the ECEN or ACI builder by
 * the material's interface, and each builder returns a five-point curve that is symmetric about
 * the origin.
 */
using CI.Analysis;
using CI.BasicTypes;
using CI.CrossSection;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Velsadex;
using CI.GraphicModel.TypeConverters;
using CI.Material;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using CI.ServicesCommon;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.American;
using GALVENO.StructModel.Libraries.Material.ECEN;
using SyneLin.DRDesign.Common;
using SyneLin.DRDesign.Converters;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Import;
using SyneLin.DRDesign.Math;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.DRDesign.RelatedElements;
using SyneLin.DRDesign.ScriptExecution;
using SyneLin.DRDesignDRModel2DClearSript;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;

namespace SyneLin.DRDesign
{
  public static partial class ReinforcementHelper
  {
    /// <summary>
    /// Builds one Hanging at index 0 and draws it with an issue type. Both branches build the same
    /// Hanging and differ only in the type passed to Draw: IssueReinforcementLengthLessMinimum is
    /// drawn as IssueHangingLengthLessMinimum, and any other type is passed through unchanged. The
    /// method always returns true.
    /// </summary>
    internal static bool AddReinforcementLengthIssue(
      IDRModel2D doc,
      Model2DGroup group,
      double secondPointX,
      double secondPointY,
      string arrowStyle,
      int Lockmark,
      SegmentBase<System.Windows.Point> segment,
      Type issueType)
    {
      if (issueType == typeof (IssueReinforcementLengthLessMinimum))
      {
        Hanging hanging = new Hanging() { Index = 0 };
        hanging.SetSecondPointX(secondPointX);
        hanging.SetSecondPointY(secondPointY);
        // A null or empty arrow style is stored as the literal "Empty", so the Hanging never gets
        // a blank style.
        hanging.SetArrowStyle(string.IsNullOrEmpty(arrowStyle) ? "Empty" : arrowStyle);
        hanging.SetLockmark(Lockmark);
        // When segment is null the ends are not applied, and the Hanging is still added and drawn.
        segment?.ApplyEnds((ModelBase) hanging, false, false, false);
        group.AddElement((ModelBase) hanging);
        ReinforcementHelper.Draw(doc, group, (ModelBase) hanging, typeof (IssueHangingLengthLessMinimum));
      }
      else
      {
        Hanging hanging = new Hanging() { Index = 0 };
        hanging.SetSecondPointX(secondPointX);
        hanging.SetSecondPointY(secondPointY);
        hanging.SetArrowStyle(string.IsNullOrEmpty(arrowStyle) ? "Empty" : arrowStyle);
        hanging.SetLockmark(Lockmark);
        segment?.ApplyEnds((ModelBase) hanging, false, false, false);
        group.AddElement((ModelBase) hanging);
        ReinforcementHelper.Draw(doc, group, (ModelBase) hanging, issueType);
      }
      return true;
    }

    /// <summary>
    /// Acts only if at least one group element passes the filter's IsModelWithId test for Lockmark.
    /// In that case every element of the group, matching or not, is removed from the active scene.
    /// With no match, nothing changes.
    /// </summary>
    internal static void MoveGroupModelsToModel(IDRModel2D doc, Model2DGroup group, int Lockmark)
    {
      ReinforcementHelper.ModelIdFilter modelIdFilter = new ReinforcementHelper.ModelIdFilter();
      modelIdFilter.TargetId = Lockmark;
      if (group.GetElementAsArrayList().Any<ModelBase>(new Func<ModelBase, bool>(modelIdFilter.IsModelWithId)))
      {
        foreach (ModelBase modelBase in group.GetElementAsArrayList())
          doc.GetActiveScene().RemoveModelBase(modelBase);
        // The list is cleared only after the loop has finished enumerating it, so the removal loop
        // never runs over a list that is being emptied.
        group.GetElementAsArrayList().Clear();
      }
    }

    /// <summary>
    /// The guard checks that some net part has a Bar, but the result collects Wall2D parts whose
    /// region the polyline crosses. Null input, no Bar, or no crossing wall all return null rather
    /// than an empty list.
    /// </summary>
    internal static IList<MemberPart2D> GetWallMemberParts(
      DRMember2D member,
      CI.Geometry2D.IPolyLine2D currentPolyLine)
    {
      if (member == null || member.NetPart == null || !member.NetPart.Any<MemberPart>((Func<MemberPart, bool>) (item => item.Bar != null)) || currentPolyLine == null)
        return (IList<MemberPart2D>) null;
      List<MemberPart2D> selectedBars = new List<MemberPart2D>();
      foreach (Wall2D wall2D in member.NetPart.OfType<Wall2D>())
      {
        if (ReinforcementHelper.RegionIntersects((CI.Geometry2D.IRegion2D) wall2D.Region, currentPolyLine))
          selectedBars.Add((MemberPart2D) wall2D);
      }
      return selectedBars.Count <= 0 ? (IList<MemberPart2D>) null : (IList<MemberPart2D>) selectedBars;
    }

    /// <summary>
    /// Returns one SegmentInfo per intersection segment of each crossed Wall2D, or null when the
    /// input is missing, no part has a RebarNetSupplement, or nothing intersects.
    /// </summary>
    internal static IList<SegmentInfo> GetWallSegmentInfos(
      DRMember2D member,
      CI.Geometry2D.IPolyLine2D currentPolyLine)
    {
      if (member == null || member.NetPart == null || !member.NetPart.Any<MemberPart>((Func<MemberPart, bool>) (item => item.RebarNetSupplement != null)) || currentPolyLine == null)
        return (IList<SegmentInfo>) null;
      List<SegmentInfo> selectedConnectionsNet = new List<SegmentInfo>();
      foreach (Wall2D wall2D in member.NetPart.OfType<Wall2D>())
      {
        List<ConnectionLineSegment> intersectionNodes = ReinforcementHelper.GetLineIntersectionNodes(wall2D.Region, (IList<ConnectionLineSegment>) null, currentPolyLine);
        if (intersectionNodes != null)
        {
          foreach (ConnectionLineSegment connectionLineSegment in intersectionNodes)
          {
            // Both extends stay NaN unless the segment has a working line and projecting the point
            // onto it succeeds within 1E-06.
            double startExtend = double.NaN;
            double endExtend = double.NaN;
            if (connectionLineSegment.ReinforcementWorkingLine != null)
            {
              double d = 0.0;
              System.Windows.Point basePoint = connectionLineSegment.BasePoint;
              System.Windows.Point point = connectionLineSegment.StartPoint;
              // The shared d is read only after a successful call. If the end-point projection
              // fails, endExtend stays NaN even though d still holds the start value.
              if (Intersection2D.GetPointInLine(connectionLineSegment.ReinforcementWorkingLine, ref basePoint, ref point, 1E-06, ref d))
                startExtend = d;
              point = connectionLineSegment.End;
              if (Intersection2D.GetPointInLine(connectionLineSegment.ReinforcementWorkingLine, ref basePoint, ref point, 1E-06, ref d))
                endExtend = d;
            }
            selectedConnectionsNet.Add(new SegmentInfo()
            {
              DRMember = (DRMemberPart) wall2D,
              ReinforcementWorkingLine = connectionLineSegment.ReinforcementWorkingLine,
              StartPoint = connectionLineSegment.StartPoint,
              EndPoint = connectionLineSegment.End,
              StartExtend = startExtend,
              EndExtend = endExtend
            });
          }
        }
      }
      return selectedConnectionsNet.Count <= 0 ? (IList<SegmentInfo>) null : (IList<SegmentInfo>) selectedConnectionsNet;
    }

    /// <summary>
    /// A null result from GetLineIntersectionNodes counts as no intersection, so only a non-empty
    /// segment list returns true.
    /// </summary>
    internal static bool RegionIntersects(
      CI.Geometry2D.IRegion2D wallRegionGeometry,
      CI.Geometry2D.IPolyLine2D currentPolyLine)
    {
      List<ConnectionLineSegment> intersectionNodes = ReinforcementHelper.GetLineIntersectionNodes(wallRegionGeometry, (IList<ConnectionLineSegment>) null, currentPolyLine);
      return intersectionNodes != null && intersectionNodes.Count > 0;
    }

    /// <summary>
    /// Same test against a cursor polygon instead of a polyline.
    /// </summary>
    internal static bool RegionIntersects(
      CI.Geometry2D.IRegion2D wallRegionGeometry,
      CI.Geometry2D.IPolygon2D cursorPolygon)
    {
      List<ConnectionLineSegment> intersectionNodes = ReinforcementHelper.GetLineIntersectionNodes(wallRegionGeometry, (IList<ConnectionLineSegment>) null, cursorPolygon);
      return intersectionNodes != null && intersectionNodes.Count > 0;
    }

    /// <summary>
    /// The first point becomes the start, and each later point adds a straight segment. For
    /// example, three clicks give a start point plus two segments, and a single click gives a
    /// polyline with no segments. An empty collection makes ElementAt(0) throw.
    /// </summary>
    internal static CI.Geometry2D.IPolyLine2D CreatePolyLine(
      IEnumerable<System.Windows.Point> clickPointCollection)
    {
      PolyLine2D currentPolyLine = new PolyLine2D();
      System.Windows.Point point = clickPointCollection.ElementAt<System.Windows.Point>(0);
      currentPolyLine.StartPoint = point.GetPoint2D();
      PolyLine2D polyLine2D = currentPolyLine;
      for (int index = 1; index < clickPointCollection.Count<System.Windows.Point>(); ++index)
        polyLine2D.Segments.Add((ISegment2D) new LineSegment2D() { EndPoint = clickPointCollection.ElementAt<System.Windows.Point>(index).GetPoint2D() });
      return (CI.Geometry2D.IPolyLine2D) polyLine2D;
    }

    /// <summary>
    /// Builds the diagram from the stress-strain curve chosen by GetReinforcementDiagram and
    /// switches it to the ULS combination before returning.
    /// </summary>
    internal static MaterialDiagram CreateSteelMaterialDiagram(
      IScriptExecutionContext scriptExecutionContext,
      IDRModel doc,
      string id)
    {
      DRMaterial idMaterial = new DRMaterial(MaterialType.ReinforcementSteel, id);
      MaterialDiagram materialDiagram = doc.GetModel().GetMaterialDiagram(scriptExecutionContext, idMaterial, ReinforcementHelper.GetReinforcementDiagram(doc, idMaterial), false, true) as MaterialDiagram;
      materialDiagram.CurrentCombination = CombinationType.ULS;
      return materialDiagram;
    }

    /// <summary>
    /// Differs from CreateSteelMaterialDiagram by feeding GetMaterialCalculationsForGraph the
    /// design tensile strength value instead of a full curve. It also sets ULS.
    /// </summary>
    internal static MaterialDiagram CreateSteelMaterialDiagramAlt(
      IScriptExecutionContext scriptExecutionContext,
      IDRModel doc,
      string id)
    {
      DRMaterial idMaterial = new DRMaterial(MaterialType.ReinforcementSteel, id);
      MaterialDiagram calculationsForGraph = doc.GetModel().GetMaterialCalculationsForGraph(scriptExecutionContext, idMaterial, ReinforcementHelper.GetDesignTensileStrengthValue(doc, idMaterial), false, true) as MaterialDiagram;
      calculationsForGraph.CurrentCombination = CombinationType.ULS;
      return calculationsForGraph;
    }

    /// <summary>
    /// ECEN is tested first, so a material implementing both interfaces gets the ECEN curve. Any
    /// other material throws ScriptExecutionException.
    /// </summary>
    internal static ReinforcementDiagram GetReinforcementDiagram(
      IDRModel doc,
      DRMaterial threadMaterial)
    {
      if (threadMaterial is IMatReinforcementECEN)
        return ReinforcementHelper.CreateEcenReinforcementDiagram(doc, threadMaterial);
      if (threadMaterial is IMatReinforcementACI)
        return ReinforcementHelper.CreateAciReinforcementDiagram(doc, threadMaterial);
      throw new ScriptExecutionException(Messages.ErrorReinforcementMaterialNotSupported);
    }

    internal static ReinforcementDiagram CreateEcenReinforcementDiagram(
      IDRModel doc,
      DRMaterial threadMaterial)
    {
      double tensileStrengthValue = threadMaterial.GetTensileStrengthValue();
      IConcSetupECEN calculationSetup = doc.GetCalculationSetup() as IConcSetupECEN;
      // Falls back to 1.15 when the calculation setup is not ECEN-typed.
      double num1 = calculationSetup != null ? calculationSetup.SafetyFactors.GetGammaS() : 1.15;
      IMatReinforcementECEN matReinforcementecen = threadMaterial as IMatReinforcementECEN;
      double num2 = matReinforcementecen != null ? matReinforcementecen.GetYieldingPoint(num1) : 350000000.0;
      // X is the strain at the yield stress, taken as stress divided by the material's tensile
      // strength value. For example, 400e6 / 200e9 gives 0.002.
      double X = num2 / tensileStrengthValue;
      // The limit strain comes from the setup's GetMaximalEpsilonUK when both material and ECEN
      // setup exist, from 0.9 times the strain at maximum force when only the material exists, and
      // is 0.05 otherwise.
      double num3 = matReinforcementecen != null ? (calculationSetup != null ? calculationSetup.GetMaximalEpsilonUK(matReinforcementecen.GetStrainAtMaximumForce()) : 0.9 * matReinforcementecen.GetStrainAtMaximumForce()) : 0.05;
      // Type1 diagrams end at the limit strain with stress raised by the exponent. Other types end
      // at ±0.1 with the yield stress, which gives a flat plateau past X.
      double num5 = matReinforcementecen.DiagramType == ReinfDiagramType.Type1 ? matReinforcementecen.GetExponent() : 1.0;
      double num6 = matReinforcementecen.DiagramType == ReinfDiagramType.Type1 ? num3 : 0.1;
      double num7 = matReinforcementecen.DiagramType == ReinfDiagramType.Type1 ? num3 : 0.1;
      List<System.Windows.Point> pointList = new List<System.Windows.Point>();
      // The points run from compression to tension: end, yield, origin, yield, end. They mirror
      // each other, so the curve is odd-symmetric.
      pointList.Add(new System.Windows.Point(-num6, -num2 * num5));
      pointList.Add(new System.Windows.Point(-X, -num2));
      pointList.Add(new System.Windows.Point(0.0, 0.0));
      pointList.Add(new System.Windows.Point(X, num2));
      pointList.Add(new System.Windows.Point(num7, num2 * num5));
      return pointList.ToDiagramPoints().GetAsDiagramOfType(3, 1);
    }

    internal static ReinforcementDiagram CreateAciReinforcementDiagram(
      IDRModel doc,
      DRMaterial threadMaterial)
    {
      // The ACI curve uses no setup factors. The yield stress comes straight from the material, or
      // is 350000000.0 when the material is not ACI-typed.
      double tensileStrengthValue = threadMaterial.GetTensileStrengthValue();
      ICalculationSetup calculationSetup = doc.GetCalculationSetup();
      IMatReinforcementACI matReinforcementAci = threadMaterial as IMatReinforcementACI;
      double num1 = matReinforcementAci != null ? ((IConcReinforcement) matReinforcementAci).GetYieldingPoint() : 350000000.0;
      double X = num1 / tensileStrengthValue;
      double num2 = matReinforcementAci != null ? matReinforcementAci.GetStrainAtMaximumForce() : 0.05;
      // A multiplier of 1.0 keeps the end stress equal to the yield stress, so past X the curve is
      // a flat plateau out to ±strain at maximum force (0.05 by fallback).
      double num4 = 1.0;
      double num5 = num2;
      double num6 = num2;
      List<System.Windows.Point> pointList = new List<System.Windows.Point>();
      pointList.Add(new System.Windows.Point(-num5, -num1 * num4));
      pointList.Add(new System.Windows.Point(-X, -num1));
      pointList.Add(new System.Windows.Point(0.0, 0.0));
      pointList.Add(new System.Windows.Point(X, num1));
      pointList.Add(new System.Windows.Point(num6, num1 * num4));
      return pointList.ToDiagramPoints().GetAsDiagramOfType(3, 1);
    }
  }
}
