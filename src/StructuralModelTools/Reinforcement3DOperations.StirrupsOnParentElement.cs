/*
 * Turns stirrup pattern definitions into stirrup positions along a parent element, each given as a
 * fraction of the element's length. GetStirrupsOnParentElement and
 * ProjectRebarStirrupsToRebarParentElement share the same per-pattern logic. Each reads RangeStart
 * and RangeEnd, which are fractions when RangeMode is set and distances otherwise. It derives a
 * stirrup count from Spacing, then walks from the start, the end or the midpoint, depending on
 * RangeAlignment. The first method returns the fractions per pattern; the second reads the length
 * from the path distances, stops early on missing input, and passes each pattern's fractions to
 * Mathematics_Helper.Convert_Points_To_LCSys. The last method is an overload that forwards to a
 * longer ConvertRebarSturrupsToRebarStirrupGeometry with fixed extra arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using StructuralModelTools;

using BasicTypes = CI.BasicTypes;
using CI;
using Geometry3D = CI.Geometry3D;
using ProjectData = CI.ProjectData;
using ServiceTypes = CI.ServiceTypes;
using Structural = GALVENO.StructModel;
using StructuralTypes = CI.StructuralElements;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Gets stirrup on parent element.
        /// </summary>
        /// <param name="rebarStirrupsPatterns">The rebar stirrups patterns.</param>
        /// <param name="rebarParentElementLength">Length of the rebar parent element.</param>
        /// <returns></returns>
        public static List<List<double>> GetStirrupsOnParentElement(IList<Structural.Structure.IRebarStirrupPattern> rebarStirrupsPatterns
                                                                    , double rebarParentElementLength)
        {
            // There is one inner list per pattern, in the same order as rebarStirrupsPatterns; an
            // empty input list gives an empty result. This method divides by
            // rebarParentElementLength without checking it, so the caller must supply a nonzero
            // length.
            var rebarStirrupSpacingsOnParentElement = new List<List<double>>();

            // These hold the current pattern's RangeStart and RangeEnd. Both are reassigned at the
            // top of every iteration, so no value carries over from one pattern to the next.
            double xyz1 = 0;
            double xyz2 = 0;

            for (int i = 0; i < rebarStirrupsPatterns.Count; ++i)
            {
                // Each pattern is handled on its own. An alignment other than the four handled
                // below throws NotSupportedException, and the whole call ends with no partial
                // result.
                var stirrupsPattern = rebarStirrupsPatterns[i];

                // Calculate steps on the parent element. Output for each stirrup pattern.
                var stepsAlongParentElement = new List<double>();

                // RangeStart and RangeEnd are used twice: their difference sets the stirrup count,
                // and each end is later appended on its own as a boundary position.
                xyz1 = stirrupsPattern.RangeStart;
                xyz2 = stirrupsPattern.RangeEnd;

                // range is the covered length as a distance. With RangeMode the ends are
                // fractions, so the difference is multiplied by the element length to make it
                // comparable with Spacing. If RangeEnd is below RangeStart, range is negative.
                var range = xyz2 - xyz1;

                if (stirrupsPattern.RangeMode)
                    range *= rebarParentElementLength;

                // The middle alignments fill each half outward from the midpoint, so only half the
                // range is divided into spacings. MiddleEnd also gives up half a spacing, because
                // its two innermost stirrups sit half a step either side of the midpoint.
                if (stirrupsPattern.RangeAlignment == Structural.Structure.RebarStirrupPatternAlignment.MiddleStart)
                    range *= 0.5;
                else if (stirrupsPattern.RangeAlignment == Structural.Structure.RebarStirrupPatternAlignment.MiddleEnd)
                {
                    range *= 0.5;
                    range -= 0.5 * stirrupsPattern.Spacing;
                }

                int count = 0;
                double step = 0;
                // A Spacing within 1e-9 of zero leaves count at 0. This avoids dividing by zero
                // and means the pattern yields no stepped positions.
                if (!MathHelpers.IsNearlyZero(stirrupsPattern.Spacing, 1e-9))
                {
                    // count is the number of whole spacings that fit; for example, range 4 and
                    // Spacing 1.5 give floor(2.67) = 2. A negative range gives a negative count,
                    // so the loops and the count > 0 blocks below are skipped.
                    count = (int)Math.Floor(range / stirrupsPattern.Spacing);
                }
                // step spreads range evenly over count intervals and then divides by the element
                // length, so it is a fraction like every output value. For example, range 4, count
                // 2 and length 10 give a step of 0.2.
                if (count != 0)
                    step = range / count / rebarParentElementLength;

                double stepsAlongPatternRange = 0;
                double uvValue = 0;

                // Worked example with length 10, RangeMode false, RangeStart 2, RangeEnd 6 and
                // Spacing 1.5: count is 2, step 0.2 and the start fraction 0.2. With
                // SetFirstParameter the output is [0.2, 0.4, 0.6]; without it the output is [0.4,
                // 0.6].
                if (stirrupsPattern.RangeAlignment == Structural.Structure.RebarStirrupPatternAlignment.DistanceStart)
                {
                    stepsAlongPatternRange = xyz1;

                    // Without RangeMode the start is a distance and is converted to a fraction of
                    // the length; with RangeMode it already is one.
                    if (!stirrupsPattern.RangeMode)
                        stepsAlongPatternRange /= rebarParentElementLength;

                    // SetFirstParameter decides whether the stirrup exactly at the start of the
                    // range is emitted.
                    if (stirrupsPattern.SetFirstParameter)
                    {
                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                    }

                    // The loop starts at 1 because the start point is handled above and the end
                    // point below, so count intervals need only count - 1 interior stirrups.
                    for (int j = 1; j < count; ++j)
                    {
                        stepsAlongPatternRange += step;
                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                    }

                    // The end point comes straight from RangeEnd rather than from adding steps, so
                    // rounding in the additions cannot shift it. It is omitted when count is zero
                    // or negative.
                    if (count > 0)
                    {
                        stepsAlongPatternRange = xyz2;

                        if (!stirrupsPattern.RangeMode)
                            stepsAlongPatternRange /= rebarParentElementLength;

                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                    }
                }
                else if (stirrupsPattern.RangeAlignment == Structural.Structure.RebarStirrupPatternAlignment.DistanceEnd)
                {
                    // This branch mirrors DistanceStart: positions run from RangeEnd down toward
                    // RangeStart.
                    stepsAlongPatternRange = xyz2;

                    if (!stirrupsPattern.RangeMode)
                        stepsAlongPatternRange /= rebarParentElementLength;

                    if (stirrupsPattern.SetFirstParameter)
                    {
                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                    }

                    // These are the same count - 1 interior positions as in DistanceStart, reached
                    // by subtracting step on each pass.
                    for (int j = 1; j < count; ++j)
                    {
                        stepsAlongPatternRange -= step;
                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                    }

                    // Here the closing point at RangeStart also needs SetFirstParameter. Without
                    // that flag the output holds only the count - 1 interior positions, whereas
                    // DistanceStart still appends its closing point.
                    if (stirrupsPattern.SetFirstParameter && count > 0)
                    {
                        stepsAlongPatternRange = xyz1;

                        if (!stirrupsPattern.RangeMode)
                            stepsAlongPatternRange /= rebarParentElementLength;

                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                    }
                }
                else if (stirrupsPattern.RangeAlignment == Structural.Structure.RebarStirrupPatternAlignment.MiddleStart)
                {
                    // This is the midpoint of the range: the average of two fractions or of two
                    // distances, and in the distance case it is normalized below.
                    double range1 = 0.5 * (xyz1 + xyz2);

                    if (!stirrupsPattern.RangeMode)
                        range1 /= rebarParentElementLength;

                    stepsAlongPatternRange = range1;
                    // range2 walks from the midpoint toward the start, while
                    // stepsAlongPatternRange walks toward the end.
                    double range2 = stepsAlongPatternRange;

                    uvValue = stepsAlongPatternRange;
                    stepsAlongParentElement.Add(uvValue);

                    // Each pass adds the pair midpoint + j*step and midpoint - j*step, so the
                    // output alternates sides and is not sorted. Example with length 10, RangeMode
                    // false, range 0 to 10 and Spacing 2: the half range is 5, count 2 and step
                    // 0.25. The output is 0.5, 0.75, 0.25, then 1.0 and, with SetFirstParameter,
                    // 0.0.
                    for (int j = 1; j < count; ++j)
                    {
                        stepsAlongPatternRange += step;
                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                        range2 -= step;
                        uvValue = range2;
                        stepsAlongParentElement.Add(uvValue);
                    }

                    // The range ends are appended last, end before start. When count is 0 or
                    // negative, only the midpoint is produced.
                    if (count > 0)
                    {
                        stepsAlongPatternRange = xyz2;

                        if (!stirrupsPattern.RangeMode)
                            stepsAlongPatternRange /= rebarParentElementLength;

                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);

                        // Only the start end depends on SetFirstParameter; the far end at RangeEnd
                        // is added whenever count > 0.
                        if (stirrupsPattern.SetFirstParameter)
                        {
                            stepsAlongPatternRange = xyz1;

                            if (!stirrupsPattern.RangeMode)
                                stepsAlongPatternRange /= rebarParentElementLength;

                            uvValue = stepsAlongPatternRange;
                            stepsAlongParentElement.Add(uvValue);
                        }
                    }
                }
                else if (stirrupsPattern.RangeAlignment == Structural.Structure.RebarStirrupPatternAlignment.MiddleEnd)
                {
                    double range1 = 0.5 * (xyz1 + xyz2);

                    if (!stirrupsPattern.RangeMode)
                        range1 /= rebarParentElementLength;

                    stepsAlongPatternRange = range1;
                    double range2 = stepsAlongPatternRange;

                    // The two innermost stirrups sit half a step either side of the midpoint, so
                    // no stirrup lands exactly on it. With count 0, step is 0 and both values
                    // equal the midpoint, so the same position is added twice.
                    stepsAlongPatternRange += 0.5 * step;
                    uvValue = stepsAlongPatternRange;
                    stepsAlongParentElement.Add(uvValue);

                    range2 -= 0.5 * step;
                    uvValue = range2;
                    stepsAlongParentElement.Add(uvValue);

                    // Example with length 10, RangeMode false, range 0 to 10 and Spacing 2: range
                    // is 5 - 1 = 4, count 2 and step 0.2. The output is 0.6, 0.4, 0.8, 0.2, then
                    // 1.0 and, with SetFirstParameter, 0.0.
                    for (int j = 1; j < count; ++j)
                    {
                        stepsAlongPatternRange += step;
                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                        range2 -= step;
                        uvValue = range2;
                        stepsAlongParentElement.Add(uvValue);
                    }

                    if (count > 0)
                    {
                        stepsAlongPatternRange = xyz2;

                        if (!stirrupsPattern.RangeMode)
                            stepsAlongPatternRange /= rebarParentElementLength;

                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);

                        if (stirrupsPattern.SetFirstParameter)
                        {
                            stepsAlongPatternRange = xyz1;

                            if (!stirrupsPattern.RangeMode)
                                stepsAlongPatternRange /= rebarParentElementLength;

                            uvValue = stepsAlongPatternRange;
                            stepsAlongParentElement.Add(uvValue);
                        }
                    }
                }
                else
                    throw new NotSupportedException();

                // The list is appended even when it is empty, so indices in the result stay
                // aligned with the input patterns.
                rebarStirrupSpacingsOnParentElement.Add(stepsAlongParentElement);
            }

            return rebarStirrupSpacingsOnParentElement;
        }

        /// <summary>
        /// Projects the rebar stirrups to rebar parent element.
        /// </summary>
        /// <param name="rebarStirrupsPatterns">The rebar stirrups patterns.</param>
        /// <param name="rebarParentElement">The rebar parent element.</param>
        /// <param name="rebarParentElementDistancesAlongPath">The rebar parent element distances along path.</param>
        /// <param name="rebarStirrupsLCSysPerPatterns">The rebar stirrups local coordinate systems per patterns.</param>
        /// <param name="rebarStirrupsRelativeLocationAlongPath">The rebar stirrups relative location along path.</param>
        public static void ProjectRebarStirrupsToRebarParentElement(Structural.Structure.IRebarStirrupPatternCollection rebarStirrupsPatterns
                                                                    , Structural.Structure.IRebarParentElementBase rebarParentElement
                                                                    , List<double> rebarParentElementDistancesAlongPath
                                                                    , out List<List<List<LCSysAtPath>>> rebarStirrupsLCSysPerPatterns
                                                                    , out List<List<List<double>>> rebarStirrupsRelativeLocationAlongPath)
        {
            // Both outputs are created before any check, so an early return leaves the caller with
            // empty lists rather than null.
            rebarStirrupsLCSysPerPatterns = new List<List<List<LCSysAtPath>>>();
            rebarStirrupsRelativeLocationAlongPath = new List<List<List<double>>>();

            // Any missing input, or a near-zero element length, ends the call before any pattern
            // is processed.
            if (rebarStirrupsPatterns == null || rebarStirrupsPatterns.Count <= 0)
                return;

            if (rebarParentElement == null)
                return;

            if (rebarParentElementDistancesAlongPath == null || rebarParentElementDistancesAlongPath.Count <= 0)
                return;

            // Only the last distance is read, and it is taken as the element's total length; it is
            // the divisor for every fraction below.
            var rebarParentElementLength = rebarParentElementDistancesAlongPath[rebarParentElementDistancesAlongPath.Count - 1];

            // A near-zero length would make the divisions by rebarParentElementLength meaningless,
            // so the method stops here with empty outputs.
            if (MathHelpers.IsNearlyZero(rebarParentElementLength, 1e-9))
                return;

            double xyz1 = 0;
            double xyz2 = 0;

            // Positions for each pattern are computed exactly as in GetStirrupsOnParentElement,
            // including the NotSupportedException for an unhandled alignment. The only difference
            // is the conversion step at the end of each iteration.
            for (int i = 0; i < rebarStirrupsPatterns.Count; ++i)
            {
                var stirrupsPattern = rebarStirrupsPatterns[i];

                // Calculate steps on the parent element. Output for each stirrup pattern.
                var stepsAlongParentElement = new List<double>();

                xyz1 = stirrupsPattern.RangeStart;
                xyz2 = stirrupsPattern.RangeEnd;

                var range = xyz2 - xyz1;

                if (stirrupsPattern.RangeMode)
                    range *= rebarParentElementLength;

                if (stirrupsPattern.RangeAlignment == Structural.Structure.RebarStirrupPatternAlignment.MiddleStart)
                    range *= 0.5;
                else if (stirrupsPattern.RangeAlignment == Structural.Structure.RebarStirrupPatternAlignment.MiddleEnd)
                {
                    range *= 0.5;
                    range -= 0.5 * stirrupsPattern.Spacing;
                }

                int count = 0;
                double step = 0;
                if (!MathHelpers.IsNearlyZero(stirrupsPattern.Spacing, 1e-9))
                {
                    count = (int)Math.Floor(range / stirrupsPattern.Spacing);
                }
                if (count != 0)
                    step = range / count / rebarParentElementLength;

                double stepsAlongPatternRange = 0;
                double uvValue = 0;

                if (stirrupsPattern.RangeAlignment == Structural.Structure.RebarStirrupPatternAlignment.DistanceStart)
                {
                    stepsAlongPatternRange = xyz1;

                    if (!stirrupsPattern.RangeMode)
                        stepsAlongPatternRange /= rebarParentElementLength;

                    if (stirrupsPattern.SetFirstParameter)
                    {
                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                    }

                    for (int j = 1; j < count; ++j)
                    {
                        stepsAlongPatternRange += step;
                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                    }

                    if (count > 0)
                    {
                        stepsAlongPatternRange = xyz2;

                        if (!stirrupsPattern.RangeMode)
                            stepsAlongPatternRange /= rebarParentElementLength;

                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                    }
                }
                else if (stirrupsPattern.RangeAlignment == Structural.Structure.RebarStirrupPatternAlignment.DistanceEnd)
                {
                    stepsAlongPatternRange = xyz2;

                    if (!stirrupsPattern.RangeMode)
                        stepsAlongPatternRange /= rebarParentElementLength;

                    if (stirrupsPattern.SetFirstParameter)
                    {
                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                    }

                    for (int j = 1; j < count; ++j)
                    {
                        stepsAlongPatternRange -= step;
                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                    }

                    if (stirrupsPattern.SetFirstParameter && count > 0)
                    {
                        stepsAlongPatternRange = xyz1;

                        if (!stirrupsPattern.RangeMode)
                            stepsAlongPatternRange /= rebarParentElementLength;

                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                    }
                }
                else if (stirrupsPattern.RangeAlignment == Structural.Structure.RebarStirrupPatternAlignment.MiddleStart)
                {
                    double range1 = 0.5 * (xyz1 + xyz2);

                    if (!stirrupsPattern.RangeMode)
                        range1 /= rebarParentElementLength;

                    stepsAlongPatternRange = range1;
                    double range2 = stepsAlongPatternRange;

                    uvValue = stepsAlongPatternRange;
                    stepsAlongParentElement.Add(uvValue);

                    for (int j = 1; j < count; ++j)
                    {
                        stepsAlongPatternRange += step;
                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                        range2 -= step;
                        uvValue = range2;
                        stepsAlongParentElement.Add(uvValue);
                    }

                    if (count > 0)
                    {
                        stepsAlongPatternRange = xyz2;

                        if (!stirrupsPattern.RangeMode)
                            stepsAlongPatternRange /= rebarParentElementLength;

                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);

                        if (stirrupsPattern.SetFirstParameter)
                        {
                            stepsAlongPatternRange = xyz1;

                            if (!stirrupsPattern.RangeMode)
                                stepsAlongPatternRange /= rebarParentElementLength;

                            uvValue = stepsAlongPatternRange;
                            stepsAlongParentElement.Add(uvValue);
                        }
                    }
                }
                else if (stirrupsPattern.RangeAlignment == Structural.Structure.RebarStirrupPatternAlignment.MiddleEnd)
                {
                    double range1 = 0.5 * (xyz1 + xyz2);

                    if (!stirrupsPattern.RangeMode)
                        range1 /= rebarParentElementLength;

                    stepsAlongPatternRange = range1;
                    double range2 = stepsAlongPatternRange;

                    stepsAlongPatternRange += 0.5 * step;
                    uvValue = stepsAlongPatternRange;
                    stepsAlongParentElement.Add(uvValue);

                    range2 -= 0.5 * step;
                    uvValue = range2;
                    stepsAlongParentElement.Add(uvValue);

                    for (int j = 1; j < count; ++j)
                    {
                        stepsAlongPatternRange += step;
                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);
                        range2 -= step;
                        uvValue = range2;
                        stepsAlongParentElement.Add(uvValue);
                    }

                    if (count > 0)
                    {
                        stepsAlongPatternRange = xyz2;

                        if (!stirrupsPattern.RangeMode)
                            stepsAlongPatternRange /= rebarParentElementLength;

                        uvValue = stepsAlongPatternRange;
                        stepsAlongParentElement.Add(uvValue);

                        if (stirrupsPattern.SetFirstParameter)
                        {
                            stepsAlongPatternRange = xyz1;

                            if (!stirrupsPattern.RangeMode)
                                stepsAlongPatternRange /= rebarParentElementLength;

                            uvValue = stepsAlongPatternRange;
                            stepsAlongParentElement.Add(uvValue);
                        }
                    }
                }
                else
                    throw new NotSupportedException();

                List<List<LCSysAtPath>> stirrupSetLCSysPerPattern;
                List<List<double>> stirrupSetRelativeLocationAlongPath;

                // The fractions are converted using the element and the same length that
                // normalized them. The resulting coordinate systems and relative path locations
                // come back as nested lists for this one pattern.
                Mathematics_Helper.Convert_Points_To_LCSys(stepsAlongParentElement,
                                                                        rebarParentElement,
                                                                        rebarParentElementLength,
                                                                        out stirrupSetLCSysPerPattern,
                                                                        out stirrupSetRelativeLocationAlongPath);

                // Both outputs gain one entry per processed pattern, so their indices match the
                // pattern collection.
                rebarStirrupsLCSysPerPatterns.Add(stirrupSetLCSysPerPattern);
                rebarStirrupsRelativeLocationAlongPath.Add(stirrupSetRelativeLocationAlongPath);
            }
        }

        /// <summary>
        /// This shorter overload fills the remaining parameters of the full
        /// ConvertRebarSturrupsToRebarStirrupGeometry with fixed values. offsideValueSum is passed
        /// by ref, so whatever the full overload writes to it is seen by this caller.
        /// </summary>
        public static void ConvertRebarSturrupsToRebarStirrupGeometry(Structural.Structure.IRebarStirrups rebarStirrups,
                                                                      bool offsideSamePoints,
                                                                      ref double offsideValueSum,
                                                                      double stepAngleDeg,
                                                                      IList<Structural.Structure.IRebarPatternBase> existingPartsPattern,
                                                                      out List<Structural.Structure.IRebarStirrupGeometry> rebarStirrupsOut)
        {
            // false, false, 0 and 1 are the only values this overload ever passes for the extra
            // parameters; a caller needing others has to call the full overload directly.
            Reinforcement3DOperations.ConvertRebarSturrupsToRebarStirrupGeometry(rebarStirrups
                                                                                , offsideSamePoints
                                                                                , ref offsideValueSum
                                                                                , stepAngleDeg
                                                                                , existingPartsPattern
                                                                                , false
                                                                                , false
                                                                                , 0
                                                                                , 1
                                                                                , out rebarStirrupsOut);
        }
    }
}
