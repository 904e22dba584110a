/*
 * Resolves an internal force applied at a point on a member group, then computes it.
 * BuildInternalForce reads the group's cross-section height at the point. It calls
 * FindNearestMember to pick a load group and a location on it, and packs both into a
 * ResolvedForceEntry. ComputeInternalForce starts from an empty InternalForce and lets
 * ApplyMemberForce add the matching mapped force plus an offset term. It then passes the result by
 * ref through each optional impulse in list order.
 */
using CI.VelsadexAdapter;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.Material;
using CI.StructuralElements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.InputModel;
using SyneLin.DRDesign.Core.WPF;
using CI.Geometry2D.Segments;
using CI;
using CI.Common;
using CI.Computes.Common;
using CI.Math.Standard;
using Matrix = System.Windows.Media.Matrix;

namespace SyneLin.DRDesign.Commands
{
  public sealed partial class CreateInternalForceCommand : DRDesignCommandBase
  {
    #region Methods

    /// <summary>
    /// Створює дані для внутрішньої сили моделі.
    /// </summary>
    /// <param name="loadParam">Параметри завантаження.</param>
    /// <param name="groups">Колекція груп моделі - носіїв рени.</param>
    /// <param name="group">Модельна група - носій руху.</param>
    /// <param name="orientationType">Вказаний напрям руху.</param>
    /// <param name="point">Точка прикладення руху.</param>
    /// <param name="solverData">Дані для запуска солвера..</param>
    /// <returns>Дані для розрахунку внутрішньої сили.</returns>
    private static ResolvedForceEntry BuildInternalForce(IInternalForceParam loadParam, List<Model2DGroup> groups, Model2DGroup group,
       OrientationType orientationType, IdaComPoint2D point, SolverData solverData)
    {
      Member1DAttribute member1DAttribute = group.GetAttribute<Member1DAttribute>();
      // Without a member attribute or a cross section no height can be read, so null is returned
      // and the caller gets no entry.
      if (member1DAttribute == null) return null;
      IPolyLine2D crossSection = member1DAttribute.CrossSection;
      if (crossSection == null) return null;
      double h = member1DAttribute.CrossSection.GetHeight(point.Convert(), 1e-05);
      Model2DGroup loadGroup = null;
      // loadGroup and minDist stay null and 0 when FindNearestMember finds no candidate, and the
      // entry then carries no impulse group.
      double minDist = 0;

      FindNearestMember(groups, loadParam.ForcesMap, point.Convert(), ref loadGroup, ref minDist);

      ResolvedForceEntry command = new ResolvedForceEntry();
      command.Groups = groups;
      command.OrientationType = orientationType;
      command.NewGroup = group;
      command.Height = h;
      command.Position = point.Convert();
      command.SolverData = solverData;
      command.ImpulseGroup = loadGroup;
      command.ImpulseDistance = minDist;
      return command;
    }

    /// <summary>
    /// Пошук члена, до якого буде прикладатись навантаження.
    /// </summary>
    /// <param name="groups">Колекція груп.</param>
    /// <param name="forcesMap">Дані з силами яка прикладають навантаження на СЕ.</param>
    /// <param name="position">Розташування сили.</param>
    /// <param name="loadGroup">Елемент моделі для якого шукається СЕ.</param>
    /// <param name="minDist">Положення точки на знайденому елементі.</param>
    private static void FindNearestMember(List<Model2DGroup> groups,
      ForcesMap forcesMap, Point position, ref Model2DGroup loadGroup, ref double minDist)
    {
      // With a non-empty map, only groups named by the map's forces are candidates, and minDist
      // becomes the force's own X location. Otherwise both end points of every group are tried,
      // and minDist becomes a height.
      if (forcesMap != null && forcesMap.Any())
      {
        double minDistance = Double.PositiveInfinity;

        foreach (var force in forcesMap)
        {
          MemberGroupFilter filter = new MemberGroupFilter();
          filter.TargetMember = force;
          // Find returns the first group the filter accepts, or null, in which case this force is
          // skipped.
          var group = groups.Find(filter.MatchesTargetMemberGroup);
          if (group != null)
          {
            Member1DAttribute member1DAttribute = group.GetAttribute<Member1DAttribute>();
            if (member1DAttribute != null &&
              member1DAttribute.CrossSection.GetTangentOnLocation(force.X, out Point tangent))
            {
              Vector r = tangent - position;
              double distance = r.Length;

              // The strict comparison with tolerance 1e-10 keeps the first candidate on ties; two
              // forces both at distance 2.0 leave the earlier one chosen.
              if (distance.IsLesser(minDistance, 1e-10))
              {
                minDistance = distance;
                loadGroup = group;
                minDist = force.X;
              }
            }
          }
        }
      }
      else
      {
        double minDistance = Double.PositiveInfinity;
        Model2DGroup nearestGroup = null;
        Point mdlResultPoint = new Point();
        foreach (Model2DGroup group in groups)
        {
          if (group == null) continue;
          Member1DAttribute member1DAttribute = group.GetAttribute<Member1DAttribute>();
          if (member1DAttribute != null)
          {
            IdaComPoint2D firstPoint = member1DAttribute.CrossSection.StartPoint;
            Vector tangent = position - firstPoint.Convert();
            double distance = tangent.Length;

            if (distance.IsLesser(minDistance, 1e-10))
            {
              minDistance = distance;
              nearestGroup = group;
              mdlResultPoint = firstPoint.Convert();
            }

            // The end point of the last segment serves as the member's far end, so both ends are
            // compared. For position (0,0) with ends at (1,0) and (3,0), the start wins at
            // distance 1.
            IdaComPoint2D lastPoint = member1DAttribute.CrossSection.Segments.Last().EndPoint;
            tangent = position - lastPoint.Convert();
            distance = tangent.Length;

            if (distance.IsLesser(minDistance, 1e-10))
            {
              minDistance = distance;
              nearestGroup = group;
              mdlResultPoint = lastPoint.Convert();
            }
          }
        }

        // If no group had a member attribute, loadGroup and minDist keep the values passed in by
        // the caller.
        if (nearestGroup != null)
        {
          Member1DAttribute member1DAttribute = nearestGroup.GetAttribute<Member1DAttribute>();
          if (member1DAttribute != null)
          {
            loadGroup = nearestGroup;
            // minDist here is the cross-section height at the winning end point, not the distance
            // to it.
            minDist = member1DAttribute.CrossSection.GetHeight(mdlResultPoint, 1e-05);
          }
        }
      }
    }

    /// <summary>
    /// Створює внутрішню силу.
    /// </summary>
    /// <param name="commandBase">Дані для створення внутр. сили.</param>
    /// <param name="reloadLoads">Чи виконувати перезавантаження?</param>
    /// <param name="optionalImpulses">Необов'язкові зусилля.</param>
    /// <param name="forcesMap">Дані з силами.</param>
    /// <returns>Згенерована внутр. сила.</returns>
    private static InternalForce ComputeInternalForce(IDRModel2D model, ResolvedForceEntry commandBase,
      bool reloadLoads, List<LoadImpulse2D> optionalImpulses, ForcesMap forcesMap)
    {
      InternalForce targetInternalForce = new InternalForce();
      // ApplyMemberForce runs first, so the impulses see the mapped force already added. Its
      // return value is not used.
      bool isCompute = ApplyMemberForce(commandBase, forcesMap, ref targetInternalForce);

      // Each impulse receives the force by ref and may adjust or replace it, so the order of the
      // list affects the result.
      foreach (var impulse in optionalImpulses)
      {
        impulse.CalculateParameters(model, commandBase, reloadLoads, ref targetInternalForce);
      }
      return targetInternalForce;
    }

    /// <summary>
    /// Вираховуємо геометричні паарметри у кожному члені команди створення внутрішнього зусилля.
    /// </summary>
    /// <param name="command">Дані, для яких буде розраховуватись геометричне положення.</param>
    /// <param name="forceParams">Даннні з силами.</param>
    /// <param name="internalForce">Внутрішня сила, до якої додається зусилля.</param>
    private static bool ApplyMemberForce(ResolvedForceEntry command, ForcesMap forceParams,
      ref InternalForce internalForce)
    {
      GroupValuePositionFilter parameters = new GroupValuePositionFilter();
      // By default the lookup wants the right-side force of the new group at its height. Opposite
      // switches to the left side of the impulse group at its stored location.
      parameters.PositionType = InternalForcesPosType.Right;
      parameters.Group = command.NewGroup;
      parameters.ExpectedValue = command.Height;

      if (command.OrientationType == OrientationType.Opposite)
      {
        parameters.PositionType = InternalForcesPosType.Left;
        parameters.Group = command.ImpulseGroup;
        parameters.ExpectedValue = command.ImpulseDistance;
      }

      // A null map or no match leaves currentForce null, and the force passes through unchanged.
      var currentForce = forceParams?.FirstOrDefault(parameters.MatchesGroupValuePosition);
      Point localForcePoint = new Point();
      var member = command.NewGroup.GetAttribute<Member1DAttribute>();
      if (member != null)
      {
        // If the new group has no member attribute, localForcePoint stays at (0,0).
        member.CrossSection.GetTangentOnLocation(command.Height, out localForcePoint);
      }

      Point loadTangent = new Point();
      // member is reused for the impulse group, so the contour-distance check below reads the
      // impulse member, not the new group's.
      member = command.ImpulseGroup?.GetAttribute<Member1DAttribute>();
      if (member != null)
      {
        member.CrossSection.GetTangentOnLocation(command.ImpulseDistance, out loadTangent);
      }

      Vector impulseGroupDist = new Vector();
      // impulseGroupDist stays the zero vector when there is no impulse member or the call returns
      // false. It sets the rotation angle applied below.
      bool isConnectedToImpulseElement = member != null && member.CrossSection.GetDistanceToBaseContour(0, out impulseGroupDist);

      if (currentForce != null)
      {
        internalForce = internalForce + currentForce.Force;
        Matrix matrix = new Matrix();
        // The offset from the load point to the force point is rotated by the negated angle from
        // the X axis to impulseGroupDist. This expresses the offset in that direction's frame.
        matrix.Rotate(-VectorExtensions.GetAngle(new Vector(1, 0), impulseGroupDist));
        Vector oldPoint = Point.Subtract(localForcePoint, loadTangent);
        Vector newPoint = matrix.Transform(oldPoint);
        // N grows by the mapped force's N times the rotated Y offset plus its Qx times the rotated
        // X offset. With no rotation, offset (2,3), N=10 and Qx=4, the increase is 10*3+4*2=38.
        internalForce.N = internalForce.N + (currentForce.Force.N * newPoint.Y + currentForce.Force.Qx * newPoint.X);
      }
      // Always true, whether or not a mapped force matched.
      return true;
    }
    #endregion
  }
}
