/*
 * Small predicate holders for matching Advance Steel objects against converted model objects. Each
 * filter stores the reference value in a field and exposes a bool method that compares one
 * candidate with it: by Id for materials, beams and concrete, by scaled coordinates for points,
 * and by a composed name for plate folds.
 */
namespace PrideZa.AdvanceSteel
{
  using SyneLin.OpenModel.Connection;
  using SyneLin.OpenModel.Geometry3D;
  using SyneLin.OpenModel.Material;

  public partial class AdvanceSteelToLORDEREL
  {
    private sealed partial class ConcreteMatchFilter
    {
      internal bool MatchesConcrete(MatConcrete concrete)
      {
        return concrete.Id == this.Concrete.Id;
      }
    }

    private sealed class SteelMatchFilter
    {
      public MatSteel Steel;

      internal bool MatchesSteel(MatSteel steel)
      {
        return steel.Id == this.Steel.Id;
      }
    }

    private sealed class PointMatchFilter
    {
      public Autodesk.AdvanceSteel.Geometry.Point3d Origin;

      internal bool IsSamePoint(Point3D point)
      {
        // Origin is scaled by 0.001 before a tolerance compare of 0.001 per axis, e.g. Origin.x
        // 1500 gives 1.5, so a point X of 1.5004 still matches.
        return point.X.IsEqual(this.Origin.x * 0.001, 0.001)
          && point.Y.IsEqual(this.Origin.y * 0.001, 0.001)
          && point.Z.IsEqual(this.Origin.z * 0.001, 0.001);
      }
    }

    private sealed class CutBeamFilter
    {
      public CutBeamByBeamData CutData;

      /// <summary>
      /// A beam counts as the cut start when it is the modified object, and as the cut end when it
      /// is the cutting object.
      /// </summary>
      internal bool MatchesCutBeamStart(BeamData beam)
      {
        return beam.Id == this.CutData.ModifiedObject.Id;
      }

      internal bool MatchesCutBeamEnd(BeamData beam)
      {
        return beam.Id == this.CutData.CuttingObject.Id;
      }
    }

    private sealed class PlateFoldFilter
    {
      public Autodesk.AdvanceSteel.Modelling.PlateFold Fold;

      internal bool MatchesPlateFold(PlateData plate)
      {
        string plateName = plate.Name;
        long foldId = this.Fold.Id;
        // Ordinal, case-sensitive compare against the fold Id in decimal followed by its Handle,
        // e.g. Id 42 and Handle "1A" require the plate name "421A".
        return string.Equals(plateName, string.Concat(foldId.ToString(), this.Fold.Handle));
      }
    }
  }
}
