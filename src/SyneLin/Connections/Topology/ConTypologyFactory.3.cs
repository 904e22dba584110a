/*
 * Builds cross-section data for the design proposer from a connected beam, and classifies a beam's
 * direction relative to a column. BuildCssData collects the section type, closed-or-standard
 * integrality, shape, counts of girts, stiffeners and plates, workable size and length through
 * helper utilities. FindConnectionDirection chooses two ordered lists of the column's half-axis
 * vectors based on the column class. It passes each vector to TryAssignDirection, which writes the
 * first match onto the ClassifiedBeam, so the returned tuple and the beam's stored direction
 * agree.
 */
using SyneLin.Connections.Model;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Media3D = System.Windows.Media.Media3D;
using static PrideZa.ConDesignProposer.Common.CssClass;

namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// Factory class to create CDProposerData from IConnection
  /// </summary>
  public partial class ConTypologyFactory : IConTypologyFactory
  {
    #region Private methods

    private CssData BuildCssData(IConnectedBeam beamToUse)
    {
      CssData css = DUtils.CreateCssSurroundDataSurround();

      CrossSectionType beamCrossSectionType = Utils.GetCrossSectionType(beamToUse.CrossSection);
      css.CrossSize = new CssVoid();
      css.CrossSize.SizeTypes = beamCrossSectionType.ToString();

      var beamPlatesCls = Utils.GetIntegrality(beamToUse.Id);
      // Only an integrality value of exactly 1 counts as closed; any other value, including 0,
      // gives Standard.
      var integralityType = beamPlatesCls == 1 ? IntegralityType.Closed : IntegralityType.Standard;
      css.IntegralityType = integralityType;

      css.Shape = Utils.GetShape(beamToUse.CrossSection);

      var girs = beamToUse.GirtsToConnect;
      var stiffeners = beamToUse.StiffenersToConnect;
      var plates = beamToUse.PlatesToConnect;

      var girtsCount = girs?.Count();
      var stiffenersCount = stiffeners?.Count();
      // The sum is written only when both girts and stiffeners are non-null; if either is null the
      // count is 0, so 3 girts with null stiffeners give 0, not 3.
      css.GbiCount = (girtsCount, stiffenersCount) switch
      {
        ( { }, { }) => girtsCount!.Value + stiffenersCount!.Value,
        _ => 0
      };

      // Corner holds the plate count, or 0 when there is no plate collection.
      css.Corner = (uint)(plates?.Count() ?? 0);

      // add section info
      Rect sectionSize = Utils.GetWorkableSectionSize(beamToUse.CrossSection);
      css.CrossSize.Width = Utils.ToDoubleDivide(sectionSize.Width);
      css.CrossSize.Height = Utils.ToDoubleDivide(sectionSize.Height);

      css.ShapeLength = Utils.ToDoubleDivide(Utils.GetBeamLength(beamToUse));

      return css;
    }

    #endregion Private methods

    /// <summary>
    /// Function classify beam and find not included beam
    /// </summary>
    /// <param name="columnBeam"></param>
    /// <param name="classifiedBeam"></param>
    /// <returns></returns>
    private (ConnectionDirection, Halfaxis) FindConnectionDirection(ClassifiedBeam columnBeam, ClassifiedBeam classifiedBeam)
    {
      // The reset comes first so that a beam classified earlier does not keep a stale result when
      // nothing below matches.
      classifiedBeam.DirectionToColumn = (ConnectionDirection.Unknown, Halfaxis.NotSpecified);

      List<(Halfaxis, Vector3D)> VectorsToUse;
      List<(Halfaxis, Vector3D)> VectorsToUseNext;
      // Class2 columns try axis and flange vectors first and web vectors second; Class3 columns
      // try axis vectors first, then flange and web; all other classes try axis vectors, then
      // flange.
      switch (columnBeam.Class)
      {
        case (Class2):
          VectorsToUse = Enumerable.ToList(Enumerable.Concat(columnBeam.AxisDirection!, columnBeam.FlangeDirection!));
          VectorsToUseNext = columnBeam.WebDirection!;
          break;

        case (Class3):
          VectorsToUse = columnBeam.AxisDirection!.ToList();
          VectorsToUseNext = Enumerable.ToList(Enumerable.Concat(columnBeam.FlangeDirection!, columnBeam.WebDirection!));
          break;

        default:
          VectorsToUse = columnBeam.AxisDirection!;
          VectorsToUseNext = columnBeam.FlangeDirection!;
          break;
      }

      var found = false;

      for (int i = 0; i < VectorsToUse.Count(); i++)
      {
        var halfVector = VectorsToUse[i];
        // Vectors are tried in list order and the first match stops the loop, so the order of the
        // list decides which half-axis is reported.
        found = TryAssignDirection(columnBeam, classifiedBeam, halfVector, ConnectionDirection.Beta);
        if (found)
        {
          break;
        }
      }

      if (!found)
      {
        for (int i = 0; i < VectorsToUseNext.Count(); i++)
        {
          var halfVector = VectorsToUseNext[i];
          found = TryAssignDirection(columnBeam, classifiedBeam, halfVector, ConnectionDirection.Gamma);
          if (found)
          {
            break;
          }
        }
      }
      // When no half-axis matches, a beam whose line direction has an absolute dot product within
      // 1e-10 of 1 with the column's is marked Ignored; otherwise it stays Unknown.
      if (!found)
      {
        var l1 = classifiedBeam.Line;
        var dirBeam = l1.Direction;
        var dirCol = columnBeam.Line.Direction;
        if (Math.Abs(Math.Abs(Media3D.Vector3D.DotProduct(dirBeam, dirCol)) - 1.0) < 1.0e-10)
        {
          // beam parallel with column is not included
          classifiedBeam.DirectionToColumn = (ConnectionDirection.Ignored, Halfaxis.NotSpecified);
        }
      }

      return classifiedBeam!.DirectionToColumn!;
    }

    /// <summary>
    /// Function detect included classifiedBeam
    /// </summary>
    private bool TryAssignDirection(ClassifiedBeam columnBeam, ClassifiedBeam classifiedBeam, (Halfaxis, Vector3D) halfVector, ConnectionDirection direction)
    {
      var vecT = halfVector.Item2;
      var l1 = classifiedBeam.Line; // beam
      var dir1 = l1.Direction;
      var beamDirNormalized = new Vector3D(dir1.X, dir1.Y, dir1.Z).Normalize;
      var l2 = columnBeam.Line; // col
      var dir2 = l2.Direction;
      var colDirNormalized = new Vector3D(dir2.X, dir2.Y, dir2.Z).Normalize;
      // rotAx is normal to the plane spanned by the half-axis and the column, so the plane set
      // through the origin below contains both of them.
      var rotAx = Vector3D.CrossProduct(vecT, colDirNormalized); // normal to plane of half axis and column

      var plane = new Plane3D();
      plane.SetByPointAndNormalVector(new Media3D.Point3D(0, 0, 0), rotAx.Normalize);
      var vecTProj = ProjectBeamDirection(plane, classifiedBeam);
      // Rounding to 9 digits stops a dot product slightly above 1 from making Acos return NaN.
      var angle = Math.Acos(Math.Round(Vector3D.Dot(vecTProj, beamDirNormalized), 9));
      // A positive dot with the half-axis separates the two opposite half-axes that lie in the
      // same plane.
      var dot = Vector3D.Dot(vecT, vecTProj);

      // The projected beam must lie within five degrees of the beam itself, and the dot of the
      // half-axis with the projection must be positive by more than 1e-10.
      if ((angle - FiveDegreesInRadians < 1.0e-06) && dot > 1.0e-10)
      {
        // For example, a beam running along the half-axis projects onto itself, giving an angle of
        // 0 and a positive dot, so it is assigned; the reversed beam gets a negative dot and is
        // left for the opposite half-axis.
        classifiedBeam.DirectionToColumn = (direction, halfVector.Item1);
        return true;
      }
      return false;
    }
  }
}
