/*
 * Holds small WeldTools helpers whose instance methods act as point, plane and weld predicates or
 * actions. Each helper reads values kept in its fields (planes and Scale, a point array, a
 * reference point, a plate, a weld stack), so those fields must be set before a method runs.
 * Methods such as MatchesTarget can be passed directly as delegates to LINQ.
 */
namespace SyneLin.Connections.Commands
{
  using CI.Geometry3D;
  using SyneLin.Connections.Model;
  using Singletons;
  using System;
  using System.Linq;
  using System.Collections.Concurrent;

  /// <summary>
  /// Weld tools.
  /// </summary>
  public static partial class WeldTools
  {
    private sealed partial class PlaneFilterContext
    {
      /// <summary>
      /// True only when the Scale-multiplied PlaneMath result for SecondPlane equals FirstSideValue
      /// under ==, so the two doubles must match exactly.
      /// </summary>
      internal bool IsOnSecondPlane(IPoint3D point)
      {
        return PlaneMath.c949c1f9717b25ab294829b24496140f0(SecondPlane, point) * Scale == FirstSideValue;
      }

      /// <summary>
      /// Returns the same Scale-multiplied value for FirstPlane that IsOnFirstPlane compares
      /// against SecondSideValue.
      /// </summary>
      internal double DistanceToFirstPlane(IPoint3D point)
      {
        return PlaneMath.c949c1f9717b25ab294829b24496140f0(FirstPlane, point) * Scale;
      }

      internal bool IsOnFirstPlane(IPoint3D point)
      {
        return PlaneMath.c949c1f9717b25ab294829b24496140f0(FirstPlane, point) * Scale == SecondSideValue;
      }

      /// <summary>
      /// Compares object identity, not coordinates: a separate point object with equal coordinates
      /// returns false. Points.First() throws when Points is empty.
      /// </summary>
      internal bool IsFirstPoint(IPoint3D point)
      {
        return ReferenceEquals(point, Points.First());
      }

      /// <summary>
      /// Unlike IsFirstPoint, this does not compare identity: it passes the first of Points and the
      /// point taken from the indexed wrapper to SharedInstanceHolder023 with a fixed 1e-10
      /// argument.
      /// </summary>
      internal bool IsNearFirstPoint(IndexedPoint<int, IPoint3D> point)
      {
        return SharedInstanceHolder023.c949c1f9717b25ab294829b24496140f0(Points.First(), HeaderParser.c4b4a9b57e2cf43911d0d352e2916ab93(point), 1e-10);
      }
    }

    private sealed class PointSetMatcher
    {
      public IPoint3D[] Candidates;

      /// <summary>
      /// Wraps the point in a PointMatchTarget so its MatchesTarget method can serve as the Any
      /// predicate. Any stops at the first match and returns false for an empty Candidates array.
      /// </summary>
      internal bool ContainsPoint(IPoint3D point)
      {
        var target = new PointMatchTarget { Target = point };
        return Candidates.Any(target.MatchesTarget);
      }
    }

    private sealed class PointMatchTarget
    {
      public IPoint3D Target;

      internal bool MatchesTarget(IPoint3D candidate)
      {
        // GapTolerance is shared across WeldTools, so every PointMatchTarget uses the same value.
        return InstanceHolder09011.c949c1f9717b25ab294829b24496140f0(candidate, Target, GapTolerance);
      }
    }

    private sealed class PointExclusion
    {
      public IPoint3D Reference;

      internal bool IsNotReference(IPoint3D point)
      {
        return !ReferenceEquals(point, Reference);
      }

      /// <summary>
      /// Negates the same GapTolerance call that MatchesTarget makes, with Reference in the second
      /// position.
      /// </summary>
      internal bool IsNotSamePoint(IPoint3D point)
      {
        return !InstanceHolder09011.c949c1f9717b25ab294829b24496140f0(point, Reference, GapTolerance);
      }
    }

    private sealed class WeldStackCollector
    {
      public IPlate Plate;
      public ConcurrentStack<Tuple<ICompoundConnectionPart, IWeld>> WeldStack;

      internal bool IsWithinPlateTolerance(IPoint3D first, IPoint3D second)
      {
        // The third argument is read from Plate, so the result depends on which plate was
        // assigned.
        return SharedInstanceHolder023.c949c1f9717b25ab294829b24496140f0(first, second, SingletonHolder0864.c4b4a9b57e2cf43911d0d352e2916ab93(Plate));
      }

      internal void PushWeld((ICompoundConnectionPart, IWeld) partWeld)
      {
        // Converts the value tuple into a reference Tuple through WeldTupleFactory, the element
        // type that WeldStack holds.
        InstanceHolder11714.c4b4a9b57e2cf43911d0d352e2916ab93(WeldStack, WeldTupleFactory.c949c1f9717b25ab294829b24496140f0(partWeld.Item1, partWeld.Item2));
      }
    }

    private sealed class PlateContext
    {
      public IPlate Plate;
      public Func<Tuple<ICompoundConnectionPart, WeldUpdateParam>, bool> UpdateFilter;

      internal bool MatchesPlate(Tuple<ICompoundConnectionPart, WeldUpdateParam> update)
      {
        // Follows a chain of calls from the update and takes element [0] of the result. The match
        // holds when AdaptedWeldKeyGetter gives that element the same key as Plate.
        return AdaptedWeldKeyGetter.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder74.c4b4a9b57e2cf43911d0d352e2916ab93(InstanceHolder13311.c4b4a9b57e2cf43911d0d352e2916ab93(InstanceHolder12015.c4b4a9b57e2cf43911d0d352e2916ab93(update)))[0]) == AdaptedWeldKeyGetter.c4b4a9b57e2cf43911d0d352e2916ab93(Plate);
      }
    }
  }
}
