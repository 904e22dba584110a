/*
 * Keeps rebar shapes, single rebars and stirrup sets in a ContainerStorageImmutable, keyed by user
 * id, in step with a reinforced section and a design member. Each getter looks up the stored item
 * by user id and compares it with the wanted values under small tolerances. A match is returned as
 * is; otherwise the stored item is removed and a new one is built through StructureItemFactory
 * under the same user id. The Create methods skip the comparison and always rebuild. The equality
 * helpers (PolyLinesEqual, BendsEqual, HookBendsEqual, PatternsEqual) back the reuse decisions.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Reinforcement3D;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Services;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMember
{
    /// <summary>
    /// Service to create bends by the reinforced section.
    /// </summary>
    internal partial class DeploymentDesigner : ISubStructureService
    {
        #region private supported methods
        /// <summary>
        /// Returns the stored shape when it is one straight segment from the origin to (length, 0,
        /// 0) with zero radii at both ends, within 1e-6; otherwise it builds that segment afresh.
        /// For example, length 2.5 gives a start at (0, 0, 0) and an end at (2.5, 0, 0).
        /// </summary>
        private IRebarShape GetStraightBend(int userId, ContainerStorageImmutable storage, StructureItemFactory factory, double length)
        {
            IRebarShape bend = null;
            var container = storage.GetContainer<IRebarShape>();
            container.TryGetDataByUserId(userId, out bend);
            if (bend != null)
            {
                IRebarPolyLine3D oldPolyLine = bend.PolyLine;
                if (oldPolyLine != null)
                {
                    // With exactly one segment, Segments.Last() below is that segment, so its end
                    // point is the bar's far end.
                    if (oldPolyLine.Segments.Count() == 1)
                    {
                        IRebarPoint3D oldStartPoint = oldPolyLine.StartPoint;
                        if (IsNear(oldStartPoint, new Point3D(0d, 0d, 0d), 1e-6))
                        {
                            if (IsZero(oldStartPoint.Radius, 1e-6))
                            {
                                IRebarPoint3D oldEndPoint = oldPolyLine.Segments.Last().EndPoint;
                                if (IsNear(oldEndPoint, new Point3D(length, 0d, 0d), 1e-6))
                                {
                                    if (IsZero(oldEndPoint.Radius, 1e-6))
                                    {
                                        return bend;
                                    }
                                }
                            }
                        }
                    }
                }
                // A stored shape that fails any check is removed before its replacement is created
                // under the same user id.
                container.TryRemoveByUserId(userId);
            }

            bend = factory.CreateRebarShape(userId);
            bend.UserId = userId;
            RebarPoint3D startPoint = new RebarPoint3D(0d, 0d, 0d);
            RebarPoint3D endPoint = new RebarPoint3D(length, 0d, 0d);
            IRebarPolyLine3D polyLine = new RebarPolyLine3D();
            polyLine.StartPoint = startPoint;
            polyLine.AddSegment(new RebarLineSegment3D(endPoint));
            bend.PolyLine = polyLine;
            return bend;
        }

        /// <summary>
        /// Linear search over every group and bar of the section; returns the first bar whose Id
        /// matches, or null when none does.
        /// </summary>
        private IReinfBarBase FindBar(IReinforcedSection reinforcedSection, int barId)
        {
            foreach (IReinfBarsGroupBase group in reinforcedSection.Reinforcement.Groups)
            {
                foreach (IReinfBarBase bar in group.Bars)
                {
                    if (bar.Id == barId)
                    {
                        return bar;
                    }
                }
            }

            return null;
        }

        private void RemoveBend(int userId, ContainerStorageImmutable storage)
        {
            storage.GetContainer<IRebarShape>().TryRemoveByUserId(userId);
        }

        /// <summary>
        /// Always discards any stored single rebar with this user id and builds a new one from the
        /// section bar's diameter, material, position and the given shape.
        /// </summary>
        private IRebarSingle CreateSingleRebar(int userId, IReinfBarBase bar, ContainerStorageImmutable storage, StructureItemFactory factory, IRebarShape shape, IDesignMember member, ISpan span, bool isInSpan)
        {
            IRebarSingle rebarSingle = null;
            var container = storage.GetContainer<IRebarSingle>();
            if (container.TryGetDataByUserId(userId, out rebarSingle))
            {
                container.TryRemoveByUserId(userId);
            }

            rebarSingle = factory.CreateRebarSingle(userId);
            rebarSingle.UserId = userId;
            rebarSingle.BarDiameter = bar.BarDiameter;
            rebarSingle.Material = bar.Material as IMatReinforcement;
            if (!isInSpan)
            {
                // The section bar's X and Y become the rebar's Y and Z, with X = 0 along the
                // member. For example, a bar at (0.1, -0.2) gives (0, 0.1, -0.2). Inside a span
                // the position is left as the factory set it.
                rebarSingle.Position = new Vector3D(0d, bar.Position.X, bar.Position.Y);
            }
            rebarSingle.RoundingRadius = 0d;
            rebarSingle.Shape = shape;
            // The span is passed only when isInSpan is true; otherwise the placement is on the
            // whole member.
            rebarSingle.SetPlacement(member, isInSpan ? span : null);
            return rebarSingle;
        }

        /// <summary>
        /// Same construction as CreateSingleRebar, but a stored rebar is reused when recreate is
        /// false and its diameter, material id, position, zero rounding radius, shape id and
        /// placement member id all match the wanted values.
        /// </summary>
        private IRebarSingle GetOrCreateSingleRebar(int userId, IReinfBarBase bar, ContainerStorageImmutable storage, StructureItemFactory factory, IRebarShape shape, IDesignMember member, ISpan span, bool recreate, bool isInSpan)
        {
            IRebarSingle rebarSingle = null;
            var container = storage.GetContainer<IRebarSingle>();
            if (container.TryGetDataByUserId(userId, out rebarSingle))
            {
                if (!recreate)
                {
                    if (IsNear(rebarSingle.BarDiameter, bar.BarDiameter, 1e-6))
                    {
                        // A bar with no material never matches, so its rebar is always rebuilt.
                        if (bar.Material != null)
                        {
                            if (rebarSingle.Material.Id == bar.Material.Id)
                            {
                                Vector3D position = rebarSingle.Position;
                                // The stored position is compared with the out-of-span form (0, X,
                                // Y) whatever isInSpan is.
                                if (IsNear(position, new Vector3D(0d, bar.Position.X, bar.Position.Y), 1e-6))
                                {
                                    if (IsNear(rebarSingle.RoundingRadius, 0d, 1e-8))
                                    {
                                        if (rebarSingle.Shape.Id == shape.Id)
                                        {
                                            // A placement member that is not an IDesignMember
                                            // gives null here and forces a rebuild.
                                            IDesignMember oldMember = rebarSingle.Placement.Member as IDesignMember;
                                            if (oldMember != null)
                                            {
                                                if (oldMember.Id == member.Id)
                                                {
                                                    return rebarSingle;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // A stored rebar is removed whether recreate was requested or a check failed.
                container.TryRemoveByUserId(userId);
            }

            rebarSingle = factory.CreateRebarSingle(userId);
            rebarSingle.UserId = userId;
            rebarSingle.BarDiameter = bar.BarDiameter;
            rebarSingle.Material = bar.Material as IMatReinforcement;
            if (!isInSpan)
            {
                rebarSingle.Position = new Vector3D(0d, bar.Position.X, bar.Position.Y);
            }
            rebarSingle.RoundingRadius = 0d;
            rebarSingle.Shape = shape;
            rebarSingle.SetPlacement(member, isInSpan ? span : null);
            return rebarSingle;
        }

        private void RemoveSingleRebar(int userId, ContainerStorageImmutable storage)
        {
            storage.GetContainer<IRebarSingle>().TryRemoveByUserId(userId);
        }

        /// <summary>
        /// Two polylines are equal when their segment counts match and the start point and every
        /// segment end point agree in position and radius within 1e-6. A null on either side counts
        /// as unequal, even when both are null.
        /// </summary>
        private bool PolyLinesEqual(IRebarPolyLine3D oldPolyLine, IRebarPolyLine3D newPolyLine)
        {
            if (oldPolyLine == null || newPolyLine == null)
            {
                return false;
            }

            if (oldPolyLine.SegmentCount != newPolyLine.SegmentCount)
            {
                return false;
            }

            if (!IsNear(oldPolyLine.StartPoint.Radius, newPolyLine.StartPoint.Radius, 1e-6))
            {
                return false;
            }

            if (!IsNear(oldPolyLine.StartPoint, newPolyLine.StartPoint, 1e-6))
            {
                return false;
            }

            for (int i = 0; i < oldPolyLine.SegmentCount; i++)
            {
                if (!IsNear(oldPolyLine.GetSegment(i).EndPoint.Radius, newPolyLine.GetSegment(i).EndPoint.Radius, 1e-6))
                {
                    return false;
                }

                if (!IsNear(oldPolyLine.GetSegment(i).EndPoint, newPolyLine.GetSegment(i).EndPoint, 1e-6))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares two shapes by their polylines and by the hook bends at both ends; a null shape
        /// on either side makes them unequal.
        /// </summary>
        private bool BendsEqual(IRebarShape oldBend, IRebarShape newBend)
        {
            if (oldBend == null || newBend == null)
            {
                return false;
            }
            if (!PolyLinesEqual(oldBend.PolyLine, newBend.PolyLine))
            {
                return false;
            }
            // The as-cast turns any end bend that is not an IRebarHookBend into null, so two such
            // ends compare equal in HookBendsEqual.
            if (!HookBendsEqual(oldBend.StartBend as IRebarHookBend, newBend.StartBend as IRebarHookBend))
            {
                return false;
            }
            if (!HookBendsEqual(oldBend.EndBend as IRebarHookBend, newBend.EndBend as IRebarHookBend))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Two null hooks are equal, while one null hook is not. Otherwise the sides must match
        /// exactly, and bed length, hook body length, hook length, inner diameter and XDistance
        /// must each agree within 1e-6.
        /// </summary>
        private bool HookBendsEqual(IRebarHookBend oldHook, IRebarHookBend newHook)
        {
            if (oldHook == null)
            {
                if (newHook == null)
                {
                    return true;
                }
            }

            if (oldHook == null || newHook == null)
            {
                return false;
            }

            if (oldHook.Side == newHook.Side)
            {
                if (IsNear(oldHook.BedLength, newHook.BedLength, 1e-6))
                {
                    if (IsNear(oldHook.HookBodyLength, newHook.HookBodyLength, 1e-6) && IsNear(oldHook.HookLength, newHook.HookLength, 1e-6))
                    {
                        if (IsNear(oldHook.InnerDiameter, newHook.InnerDiameter, 1e-6))
                        {
                            return IsNear(oldHook.XDistance, newHook.XDistance, 1e-6);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the wanted stirrup shape first, then keeps the stored shape if BendsEqual finds
        /// them the same, in which case the new one is dropped. The tolerance is passed by
        /// reference to RebarShapeCreator.CreateStirrup.
        /// </summary>
        private IRebarShape GetStirrupBend(int userId, ContainerStorageImmutable storage, IReinforcedSection reinforcedSection, IOneStirrup oneStirrup, ref double tolerance)
        {
            IRebarShape newBend = RebarShapeCreator.CreateStirrup(reinforcedSection, oneStirrup, ref tolerance);
            newBend.UserId = userId;
            IRebarShape oldBend = null;
            var container = storage.GetContainer<IRebarShape>();
            container.TryGetDataByUserId(userId, out oldBend);
            if (oldBend != null)
            {
                if (BendsEqual(oldBend, newBend))
                {
                    return oldBend;
                }
                container.TryRemoveByUserId(userId);
            }

            // Unlike the straight-bend path, the new shape is added to the container here under
            // the user id.
            container.TryAdd(newBend, userId);
            return newBend;
        }

        /// <summary>
        /// Sums per-degree increments over a whole-degree range. When referenceAngle is at most 90
        /// (within 1e-4), it runs i = 1..delta through TogglePlugin and negates the total. When
        /// referenceAngle lies strictly between 90 and 180, it runs i = 90..(int)referenceAngle − 1
        /// through QuotePackage and keeps the total positive. Any other case returns 0.
        /// </summary>
        private double GetAngleCorrection(double angle, double referenceAngle)
        {
            double correction = 0d;
            if (IsLessOrEqual(referenceAngle, 90d, 0.0001))
            {
                // The cast truncates toward zero, so angle 95.7 with reference 90 gives delta 5. A
                // delta of zero or less skips the loop and yields 0.
                int delta = (int)(angle - referenceAngle);
                double initialDelta = 0.000375;
                for (int i = 1; i < delta + 1; i++)
                {
                    initialDelta = TogglePlugin(i, initialDelta);
                    correction += initialDelta;
                }
                correction *= -1d;
            }

            if (IsGreater(referenceAngle, 90d, 0.0001))
            {
                if (IsLess(referenceAngle, 180d, 0.0001))
                {
                    // Truncation means a reference of 90.5 gives 90 and no iterations, while 120
                    // gives 30 iterations for i = 90..119.
                    int delta2 = (int)referenceAngle;
                    double initialDelta = 0.00025;
                    for (int i = 90; i < delta2; i++)
                    {
                        initialDelta = QuotePackage(i, initialDelta);
                        correction += initialDelta;
                    }
                }
            }
            return correction;
        }

        /// <summary>
        /// Always replaces any stored stirrup set with this user id. It copies diameter, material,
        /// corner radius type and bar numbers from the stirrup definition and places the set on the
        /// member without a span.
        /// </summary>
        private IRebarStirrups CreateStirrups(int userId, IOneStirrup oneStirrup, IList<IRebarStirrupPattern> patterns, ContainerStorageImmutable storage, StructureItemFactory factory, IRebarShape shape, IDesignMember member, double length)
        {
            IRebarStirrups stirrups = null;
            var container = storage.GetContainer<IRebarStirrups>();
            if (container.TryGetDataByUserId(userId, out stirrups))
            {
                container.TryRemoveByUserId(userId);
            }
            stirrups = factory.CreateRebarStirrups(userId);
            stirrups.Diameter = oneStirrup.Diameter;
            stirrups.Material = oneStirrup.Material;
            stirrups.CornerRadiusType = oneStirrup.CornerRadiusType;
            stirrups.BarNumbers = oneStirrup.BarNumbers;
            stirrups.Shape = shape;
            stirrups.SetPlacement(member, null);
            Point3D referencePoint = new Point3D(0d, 0d, 0d);
            // Clearing first ensures the set holds only the patterns added below.
            stirrups.Patterns.Clear();
            // Without patterns, one default pattern spaced by Distance runs from half a spacing to
            // length minus half a spacing, excluding the first position and including the last.
            // For example, length 3.0 and spacing 0.2 give X1 = 0.1 and X2 = 2.9.
            if (patterns == null)
            {
                RebarStirrupPattern stirrupPattern = new RebarStirrupPattern();
                stirrupPattern.Origin = new Vector3D(referencePoint.X, referencePoint.Y, referencePoint.Z);
                stirrupPattern.Distance = oneStirrup.Distance;
                stirrupPattern.X1 = oneStirrup.Distance / 2d;
                stirrupPattern.X2 = length - oneStirrup.Distance / 2d;
                stirrupPattern.IncludeFirst = false;
                stirrupPattern.IncludeLast = true;
                stirrups.Patterns.Add(stirrupPattern);
            }
            else
            {
                foreach (var pattern in patterns)
                {
                    // The caller's pattern objects are changed in place: their Origin is reset to
                    // the origin before they are added.
                    pattern.Origin = new Vector3D(referencePoint.X, referencePoint.Y, referencePoint.Z);
                    stirrups.Patterns.Add(pattern);
                }
            }

            return stirrups;
        }

        /// <summary>
        /// Mirrors CreateStirrups but asks the factory for a tapered set and gives it a separate
        /// end shape. It uses the same IRebarStirrups container for the lookup and removal, and
        /// makes no SetPlacement call.
        /// </summary>
        private IRebarTaperedStirrups CreateTaperedStirrups(int userId, IOneStirrup oneStirrup, IList<IRebarStirrupPattern> patterns, ContainerStorageImmutable storage, StructureItemFactory factory, IRebarShape shape, IRebarShape endShape, IDesignMember member, double length)
        {
            IRebarStirrups stirrups = null;
            var container = storage.GetContainer<IRebarStirrups>();
            if (container.TryGetDataByUserId(userId, out stirrups))
            {
                container.TryRemoveByUserId(userId);
            }
            // EndShape is set through the concrete RebarTaperedStirrups type, so the factory's
            // result is expected to be that class.
            stirrups = factory.CreateRebarTaperedStirrups(userId);
            (stirrups as GALVENO.StructModel.Structure.Reinforcement3D.RebarTaperedStirrups).EndShape = endShape;
            stirrups.Diameter = oneStirrup.Diameter;
            stirrups.Material = oneStirrup.Material;
            stirrups.CornerRadiusType = oneStirrup.CornerRadiusType;
            stirrups.BarNumbers = oneStirrup.BarNumbers;
            stirrups.Shape = shape;
            Point3D referencePoint = new Point3D(0d, 0d, 0d);
            stirrups.Patterns.Clear();
            if (patterns == null)
            {
                RebarStirrupPattern stirrupPattern = new RebarStirrupPattern();
                stirrupPattern.Origin = new Vector3D(referencePoint.X, referencePoint.Y, referencePoint.Z);
                stirrupPattern.Distance = oneStirrup.Distance;
                stirrupPattern.X1 = oneStirrup.Distance / 2d;
                stirrupPattern.X2 = length - oneStirrup.Distance / 2d;
                stirrupPattern.IncludeFirst = false;
                stirrupPattern.IncludeLast = true;
                stirrups.Patterns.Add(stirrupPattern);
            }
            else
            {
                foreach (var pattern in patterns)
                {
                    pattern.Origin = new Vector3D(referencePoint.X, referencePoint.Y, referencePoint.Z);
                    stirrups.Patterns.Add(pattern);
                }
            }

            return stirrups as GALVENO.StructModel.Structure.Reinforcement3D.IRebarTaperedStirrups;
        }

        /// <summary>
        /// Patterns match position by position, so order matters. Counts must agree, then X1, X2
        /// and Y must each agree within 1e-10, and TypeFlags and StirrupsCount must match exactly.
        /// Distance and Origin are not compared.
        /// </summary>
        private bool PatternsEqual(IList<IRebarStirrupPattern> oldPatterns, IRebarStirrupPatternCollection newPatterns)
        {
            if (oldPatterns.Count != newPatterns.Count)
            {
                return false;
            }

            for (int i = 0; i < oldPatterns.Count; i++)
            {
                IRebarStirrupPattern oldPattern = oldPatterns[i];
                IRebarStirrupPattern currentPattern = newPatterns[i];
                if (!IsNear(oldPattern.X1, currentPattern.X1, 1e-10))
                {
                    return false;
                }

                if (!IsNear(oldPattern.X2, currentPattern.X2, 1e-10))
                {
                    return false;
                }

                if (!IsNear(oldPattern.Y, currentPattern.Y, 1e-10))
                {
                    return false;
                }

                if (oldPattern.TypeFlags != currentPattern.TypeFlags)
                {
                    return false;
                }

                if (oldPattern.StirrupsCount != currentPattern.StirrupsCount)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
