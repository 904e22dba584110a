/*
 * Builds a reinforced cross-section at one relative position of a design member from a region
 * group's single rebars and stirrups, and can reuse an equal section already held in a cache. The
 * concrete section is either a single cross-section or an interpolated master/slave pair. Each
 * rebar becomes a one-bar layer placed in section coordinates. Each stirrup becomes a OneStirrup
 * with its wire geometry and a spacing picked from the stirrup patterns that apply there. Every
 * design-member position is converted into a position on the rebar's own parent element by using
 * the distance of that parent's reference point from node A.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Reinforcement3D;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Creates reinforced section from rebars and stirrups intersecting a certain region of <see cref="IReinforcedDesignMember"/>
        /// </summary>
        /// <param name="rdm"><see cref="IReinforcedDesignMember"/> holding reinforcement and sections</param>
        /// <param name="includeEccToStirrupGeometry">for CLT set to <code>False</code></param>
        /// <param name="reinfRegion">A region of reinforcement to include</param>
        /// <param name="cssMaster">Master cross-section at the start of region (if not interpolated)</param>
        /// <param name="cssSlave">Slave cross-section at the start of region (if not interpolated)</param>
        /// <param name="dmw"><see cref="DesignMemberWrapper"/> of the relevant design member an element of which is <code>rdm</code></param>
        /// <param name="relativePosition">A relative position of member where the reinforced section is defined</param>
        /// <param name="stirrupBegRel">A relative position of member where visible stirrups begin</param>
        /// <param name="stirrupEndRel">A relative position of member where visible stirrups end</param>
        public static IReinforcedSection CreateReinforcedSectionFromReinforcement(IReinforcedDesignMember rdm, bool includeEccToStirrupGeometry, ReinforcedSectionRegionGroup reinfRegion, ICrossSection cssMaster, ICrossSection cssSlave,
            DesignMemberWrapper dmw, double relativePosition, double stirrupBegRel, double stirrupEndRel, IList<KeyValuePair<ReinforcedRegionKey, IList<IReinforcedSection>>> reinfSectionCache = null)
        {
            // These locals are passed by ref or out into GetMemberOtherThanBeam and
            // CGetSegment3DOfRelativePosition and are reused across loop iterations; endRelPos is
            // shared by both the rebar loop and the stirrup loop.
            double startRelPos = 0.0;
            double endRelPos = 0.0;
            double stirrupStartRelPos = 0.0;

            //Region to work with
            ReinforcedRegionKey key = cssMaster == cssSlave && reinfRegion.Regions.Any(it => it.RegionType == ReinfRegionTypes.ShearWall) ? new ReinforcedRegionKey(-1.0, cssMaster, cssSlave, reinfRegion) : new ReinforcedRegionKey(relativePosition, cssMaster, cssSlave, reinfRegion);

            IReinforcedSection reinforcedSection = null;
            ReinfSection section;
            // Different master and slave sections give an interpolated section, with both
            // cross-sections added and an interpolation relative distance of 1.0; equal ones give
            // a plain section of the master.
            if (cssMaster != cssSlave)
            {
                section = new ReinfSection();
                section.AddCrossSection(cssMaster);
                section.AddCrossSection(cssSlave);
                section.AddInterpolationRelativeDistance(1.0);
            }
            else
            {
                section = ReinfSection.CreateSection(cssMaster);
            }

            // reinforcedSection and section are the same object; from here on it is used through
            // IReinforcedSection.
            reinforcedSection = section;

            List<ReinforcedSectionRegionRebarSingle> rebarRegions = new List<ReinforcedSectionRegionRebarSingle>();
            List<ReinforcedSectionRegionRebarStirrups> stirrupsRegions = new List<ReinforcedSectionRegionRebarStirrups>();

            int i;
            // Regions are split by class; a region that is neither a single rebar nor a stirrup
            // region adds nothing to the section.
            for (i = 0; i < reinfRegion.Regions.Count; i++)
            {
                ReinforcedSectionRegionBase region = reinfRegion.Regions[i];
                if (region is ReinforcedSectionRegionRebarSingle)
                {
                    rebarRegions.Add(region as ReinforcedSectionRegionRebarSingle);
                }
                else if (region is ReinforcedSectionRegionRebarStirrups)
                {
                    stirrupsRegions.Add(region as ReinforcedSectionRegionRebarStirrups);
                }
            }

            // Holds ids of bars already linked to a source rebar, so the bar-group scan below can
            // recognise the one bar each iteration adds.
            HashSet<int> rebarInPartAlreadyInSection = new HashSet<int>();

            // Starting with no bar groups makes every bar in the section one that this loop
            // created, which the id matching below depends on.
            reinforcedSection.Reinforcement.BarGroups.Clear();

            int ii;
            for (ii = 0; ii < rebarRegions.Count; ii++)
            {
                ReinforcedSectionRegionRebarSingle rebarRegion = rebarRegions[ii];

                IRebarSingle rebar = rebarRegion.Rebar;

                SpanRebarParentElementDesignMember parentSpan = rebar.ParentElement as SpanRebarParentElementDesignMember;

                // The parent's reference point is the midpoint of its two control points for a
                // span parent, otherwise its centre of gravity.
                IPoint3D p0 = parentSpan != null ? IGeometryServicesExtension.CGetMidPoint(parentSpan.ControlPointA, parentSpan.ControlPointB) : rebar.ParentElement.CGetCentreOfGravityPosition();
                double distance = dmw.DistanceFromNodeAToPointOnMemberNorm(p0, false);

                double length = rebar.ParentElement.Length;
                // Converts the section position into a position on the parent element, offset from
                // the reference point. Example: relativePosition 0.5 and ReferenceLength 10 give
                // 5; with distance 4 and length 2 the result is (5 - 4) / 2 = 0.5.
                double memberPositions = (relativePosition * dmw.ReferenceLength - distance) / length;

                IRebarSingleGeometry rebarSingleGeometry = rebarRegion.RebarSingleGeometry;

                // The element's local system at that position is the default frame for placing the
                // bar; the branch below replaces it for non-span design-member parents.
                LCSysAtPath lcSys = new LCSysAtPath(rebar.ParentElement, memberPositions);
                LCSysAtPath lcSysForReinforcementRegion = lcSys;
                List<IRebarSingleGeometry> rebarsSingleForConfig = new List<IRebarSingleGeometry>();
                rebarsSingleForConfig.Add(rebarSingleGeometry);
                // A null result means the rebar gives no bar at this position, and the block below
                // is skipped.
                IRebarSingleInSection rebarInSection = ReinforcedSectionHelpers.GetRebarInSection(rebarsSingleForConfig, lcSys);
                if (rebar.ParentElement is RebarParentElementDesignMember && !(rebar.ParentElement is ISpanRebarParentElementDesignMember))
                {
                    // For a design-member parent that is not a span parent, the member at
                    // memberPositions is looked up and split into span elements. Its start
                    // relative position, written into startRelPos, is resolved to a span index and
                    // a local parameter. The local system of that span element then becomes the
                    // placement frame.
                    IMember1D memberOtherThanBeam = dmw.GetMemberOtherThanBeam(memberPositions, true, true, ref startRelPos, ref endRelPos, 1e-10);
                    IList<ISpanElement> allSpanElements = SpanElementsExtension.CreateSpanElements(new List<ISpanElement>(), memberOtherThanBeam, true);
                    ISegment3D segment3DOfRelativePosition;
                    double relativePositionOnSegment;
                    int spanIndex;
                    ISegment3D endSegment3D;
                    int endSpanIndex;
                    SpanElementsExtension.CGetSegment3DOfRelativePosition(allSpanElements, ICurve3DExtension.CGetLength(memberOtherThanBeam.Segment), startRelPos, out segment3DOfRelativePosition, out relativePositionOnSegment, out spanIndex, out endSegment3D, out endRelPos, out endSpanIndex);
                    lcSysForReinforcementRegion = IGeometryServicesExtension.CAtPath(allSpanElements[spanIndex], relativePositionOnSegment).CGetLCSysAt(0);
                }
                if (rebarInSection != null)
                {
                    rebarInSection.PositionOz = memberPositions;
                    rebarInSection.ReinfRebarParent = rebar;
                    // The rebar's unit offset in its local system, moved into section coordinates,
                    // gives the bar centre.
                    IPoint3D position = lcSysForReinforcementRegion.TransformToSection(rebarInSection.GetUnitRebarMoveInLCSYS());
                    // Start and end points are the same, so the layer holds exactly one bar of the
                    // rebar's diameter and material at that point.
                    ReinfCreatorBarsLayer reinfCreatorBarsLayer = FReinfCreatorLayoutExtension.CreateLayerBars(1, rebar.Diameter, position.X, position.Y, position.X, position.Y, rebar.Material);
                    bool success = reinfCreatorBarsLayer.AddToReinfSection(reinforcedSection, 0, 0.0, null, null, null, null, null, true);
                    reinfCreatorBarsLayer.CreateRebars(null, false);
                    bool flag = false;
                    // The first bar whose id is not yet recorded is the bar just added. It gets
                    // the source rebar's id and shear direction, and both loops stop there, so one
                    // bar is handled per rebar.
                    foreach (IReinfBarsGroupBase item2 in reinforcedSection.Reinforcement.BarGroups)
                    {
                        foreach (IReinfBarBase reinfBar in item2.Bars)
                        {
                            if (!rebarInPartAlreadyInSection.Contains(reinfBar.GetId()))
                            {
                                reinfBar.SetReinfRebarParentId(rebar.GetId());
                                bool flag2 = rebarInPartAlreadyInSection.Add(reinfBar.GetId());
                                flag = true;
                                Vector3D value = rebarInSection.GetUnitShearVectorInLCSYS();
                                IPoint3D null3DRadCoor = lcSysForReinforcementRegion.TransformDirectionToSection(new Vector3D(value.DirectionX, value.DirectionY, value.DirectionZ));
                                // The angles are the arccosines of the X and Y direction cosines
                                // of the shear vector in section coordinates; a vector of
                                // near-zero length gives 0 for both. Example: direction (0, 1)
                                // gives Vy = acos(0) = π/2 and Vz = acos(1) = 0.
                                reinfBar.SetRad3DPositionVy(GeomOperation.IsZero(null3DRadCoor.GetNorm(), 1E-09) ? 0.0 : Math.Acos(null3DRadCoor.X / null3DRadCoor.GetNorm()));
                                reinfBar.SetRad3DPositionVz(GeomOperation.IsZero(null3DRadCoor.GetNorm(), 1E-09) ? 0.0 : Math.Acos(null3DRadCoor.Y / null3DRadCoor.GetNorm()));
                                break;
                            }
                        }
                        if (flag)
                        {
                            break;
                        }
                    }
                }
            }

            // Stirrups are rebuilt from scratch, the same way the bar groups are.
            reinforcedSection.ShearReinforcement.Stirrups.Clear();

            int iii;
            for (iii = 0; iii < stirrupsRegions.Count; iii++)
            {
                ReinforcedSectionRegionRebarStirrups stirrupsRegion = stirrupsRegions[iii];

                IRebarStirrups biggestStirrup = stirrupsRegion.Stirrups;

                IRebarSingleGeometry rebarSingleGeometryInBIM = stirrupsRegion.RebarSingleGeometry;

                SpanRebarParentElementDesignMember parentSpan2 = biggestStirrup.ParentElement as SpanRebarParentElementDesignMember;

                IPoint3D p2 = parentSpan2 != null ? IGeometryServicesExtension.CGetMidPoint(parentSpan2.ControlPointA, parentSpan2.ControlPointB) : biggestStirrup.ParentElement.CGetCentreOfGravityPosition();
                double distance2 = dmw.DistanceFromNodeAToPointOnMemberNorm(p2, false);
                double length2 = biggestStirrup.ParentElement.Length;
                double relativeDistAlongBeam = relativePosition * dmw.ReferenceLength;
                // This is the same conversion as for rebars. The absolute distance
                // relativeDistAlongBeam is kept because the pattern range tests below compare
                // against it.
                double memberPositions = (relativeDistAlongBeam - distance2) / length2;
                LCSysAtPath lcSysStirrup = new LCSysAtPath(biggestStirrup.ParentElement, memberPositions);
                LCSysAtPath practicalStirrupPositionLCSYS = lcSysStirrup;
                IPolyLine2D stirrupCrossSectionWireOriginal = null;
                IPolyLine2D stirrupCrossSectionWireSmooth = null;
                double shapeCurvatureRadius = 0.0;
                // practicalStirrupPositionLCSYS defaults to the element's frame. For a non-span
                // design-member parent it is replaced by the span-element frame at the member's
                // start position, which is found the same way as for rebars.
                if (biggestStirrup.ParentElement is RebarParentElementDesignMember)
                {
                    if (!(biggestStirrup.ParentElement is ISpanRebarParentElementDesignMember))
                    {
                        IMember1D memberOtherThanBeam2 = dmw.GetMemberOtherThanBeam(memberPositions, true, true, ref stirrupStartRelPos, ref endRelPos, 1e-10);
                        IList<ISpanElement> allSpanElements2 = SpanElementsExtension.CreateSpanElements(new List<ISpanElement>(), memberOtherThanBeam2, true);
                        ISegment3D segment3DOfRelativePosition2;
                        double t2;
                        int curveSegmentIndex2;
                        ISegment3D endSegment3D2;
                        int endSpanIndex2;
                        SpanElementsExtension.CGetSegment3DOfRelativePosition(allSpanElements2, ICurve3DExtension.CGetLength(memberOtherThanBeam2.Segment), stirrupStartRelPos, out segment3DOfRelativePosition2, out t2, out curveSegmentIndex2, out endSegment3D2, out endRelPos, out endSpanIndex2);
                        practicalStirrupPositionLCSYS = IGeometryServicesExtension.CAtPath(allSpanElements2[curveSegmentIndex2], t2).CGetLCSysAt(0);
                    }
                }
                // Without BIM geometry, the wire comes from the stirrup shape. A non-span
                // design-member parent projects the 3D shape's centre line into the practical
                // frame. Other parents use the 2D line strip directly, and tapered stirrups also
                // supply their end shape for blending.
                if (rebarSingleGeometryInBIM == null)
                {
                    if (biggestStirrup.ParentElement is RebarParentElementDesignMember && !(biggestStirrup.ParentElement is ISpanRebarParentElementDesignMember))
                    {
                        stirrupCrossSectionWireOriginal = RebarGeometryExtension.CGetCrossSectionWire(GeomOperation.CGetCenterLine(LineStripExtension.CGetPolyLine3D(biggestStirrup.Shape.LineStrip), lcSysStirrup.Position), practicalStirrupPositionLCSYS, includeEccToStirrupGeometry);
                    }
                    else
                    {
                        stirrupCrossSectionWireOriginal = LineStripExtension.CGetPolyLine2D(biggestStirrup.Shape.LineStrip);
                        IRebarTaperedStirrups taperedStirrups = biggestStirrup as IRebarTaperedStirrups;
                        if (taperedStirrups != null)
                        {
                            stirrupCrossSectionWireSmooth = LineStripExtension.CGetPolyLine2D(taperedStirrups.EndShape.LineStrip);
                        }
                    }
                    // Averages the radii of arc segments with radius above zero (tolerance 1e-10).
                    // Example: radii 0, 20 and 30 give 25. It stays 0 when there are no arcs or
                    // when BIM geometry is used.
                    if (biggestStirrup.Shape.LineStrip.Segments.Where(it => GeomOperation.IsGreater(it.Arc.Radius, 0.0, 1e-10)).Any())
                    {
                        shapeCurvatureRadius = biggestStirrup.Shape.LineStrip.Segments.Where(it => GeomOperation.IsGreater(it.Arc.Radius, 0.0, 1e-10)).Average(it => it.Arc.Radius);
                    }
                }
                else
                {
                    // With BIM geometry, the wire is that geometry's centre line projected into
                    // the practical frame.
                    stirrupCrossSectionWireOriginal = RebarGeometryExtension.CGetCrossSectionWire(rebarSingleGeometryInBIM?.CenterLine, practicalStirrupPositionLCSYS, includeEccToStirrupGeometry);
                }
                // A stirrup that yields no wire adds nothing to the section.
                if (stirrupCrossSectionWireOriginal != null)
                {
                    bool isOuterMost = biggestStirrup.IsOuterMostStirrup();
                    bool isInnerMost = biggestStirrup.IsInnerMostStirrup();
                    double spacingAlongBeam = 0.0;
                    double startPosition = 0.0;
                    double endPosition = 0.0;
                    // Each applicable pattern's range is turned into absolute distances along the
                    // design member. Relative bounds are scaled by the element length and then
                    // offset by distance2. Example: bounds 0.2 to 0.8 with length2 5 and distance2
                    // 3 give 4 to 7.
                    if (biggestStirrup.StirrupPatternAppliedToIt != null)
                    {
                        List<Tuple<IRebarStirrupPattern, int>> list = new List<Tuple<IRebarStirrupPattern, int>>();
                        for (int j = 0; j < 3; j++)
                        {
                            IRebarStirrupPattern stirrupPatternApplicableAtPosition = biggestStirrup.StirrupPatternAppliedToIt.GetStirrupPatternApplicableAtPosition(memberPositions, true, length2);
                            if (stirrupPatternApplicableAtPosition != null)
                            {
                                spacingAlongBeam = stirrupPatternApplicableAtPosition.CSpacingAlongBeam;
                                endPosition = stirrupPatternApplicableAtPosition.CGetEndPosition();
                                startPosition = stirrupPatternApplicableAtPosition.CGetStartPosition();
                                if (stirrupPatternApplicableAtPosition.IStirrupPatternPositionIsInRelative)
                                {
                                    endPosition *= length2;
                                    startPosition *= length2;
                                }
                                endPosition += distance2;
                                startPosition += distance2;
                                // In forward mode the first or last stirrup position is dropped by
                                // one spacing. Example: Left alignment with spacing 0.15 moves
                                // start 4 to 4.15.
                                if (!stirrupPatternApplicableAtPosition.IsInReverseMode)
                                {
                                    switch (stirrupPatternApplicableAtPosition.CAlignment)
                                    {
                                        case RebarStirrupPatternAlignment.Left:
                                            startPosition += spacingAlongBeam;
                                            break;
                                        case RebarStirrupPatternAlignment.Right:
                                            endPosition -= spacingAlongBeam;
                                            break;
                                    }
                                }
                                double visibleBegin = stirrupBegRel * dmw.ReferenceLength;
                                double visibleEnd = stirrupEndRel * dmw.ReferenceLength;
                                // A pattern whose range contains either visible boundary
                                // (tolerance 1e-5) scores 1 when the section lies strictly inside
                                // the range and 0 otherwise. Other patterns score 0, but only when
                                // the section lies strictly inside the visible range; if not, they
                                // are not added.
                                if (CI.Extension.IsGreaterOrEqual(visibleBegin, startPosition, 1E-05) && CI.Extension.IsLesserOrEqual(visibleBegin, endPosition, 1E-05) || CI.Extension.IsGreaterOrEqual(visibleEnd, startPosition, 1E-05) && CI.Extension.IsLesserOrEqual(visibleEnd, endPosition, 1E-05))
                                {
                                    if (GeomOperation.IsGreater(relativeDistAlongBeam, startPosition, 1E-05))
                                    {
                                        if (CI.Extension.IsLesser(relativeDistAlongBeam, endPosition, 1E-05))
                                        {
                                            list.Add(Tuple.Create(stirrupPatternApplicableAtPosition, 1));
                                            // continue skips the score-0 entry, so a pattern is
                                            // added only once per pass.
                                            continue;
                                        }
                                    }
                                    list.Add(Tuple.Create(stirrupPatternApplicableAtPosition, 0));
                                }
                                else if (GeomOperation.IsGreater(relativeDistAlongBeam, visibleBegin, 1E-05))
                                {
                                    if (CI.Extension.IsLesser(relativeDistAlongBeam, visibleEnd, 1E-05))
                                    {
                                        list.Add(Tuple.Create(stirrupPatternApplicableAtPosition, 0));
                                    }
                                }
                            }
                        }

                        // With no candidate, the whole stirrup region is left out of the section.
                        if (list.Count <= 0)
                        {
                            continue;
                        }

                        {
                            // Picks the highest score, then the smallest spacing. Example: (A, 0,
                            // 0.2), (B, 1, 0.3) and (C, 1, 0.1) give C's spacing of 0.1.
                            int maxint = list.Max((Tuple<IRebarStirrupPattern, int> p) => p.Item2);
                            Tuple<IRebarStirrupPattern, int> tuple = list.Where((Tuple<IRebarStirrupPattern, int> p) => p.Item2 == maxint).OrderBy((Tuple<IRebarStirrupPattern, int> p) => p.Item1.CSpacingAlongBeam).FirstOrDefault();
                            if (tuple != null)
                            {
                                spacingAlongBeam = tuple.Item1.CSpacingAlongBeam;
                            }
                        }
                    }

                    // When the stirrup has no applied pattern, spacingAlongBeam stays 0.
                    double stirrupIncrementalDistance = 0.0;
                    // The ratio of average bend radius to bar diameter. Example: radius 40 and
                    // diameter 10 give 4; it is 0 when the shape has no arcs.
                    stirrupIncrementalDistance = shapeCurvatureRadius / biggestStirrup.Diameter;

                    // The as-cast leaves observer null when the section does not implement
                    // IReinforcedSectionObserver.
                    IReinforcedSectionObserver observer = reinforcedSection as IReinforcedSectionObserver;

                    OneStirrup oneStirrup = new OneStirrup(biggestStirrup.Diameter, biggestStirrup.Material, stirrupIncrementalDistance, ReinforcedSectionHelpers.IsIsLogicalProperty(stirrupCrossSectionWireOriginal), isOuterMost, isInnerMost, spacingAlongBeam, observer);

                    IPolyLine2D stirrupCrossSectionWire = stirrupCrossSectionWireOriginal;
                    if (stirrupCrossSectionWireSmooth != null)
                    {
                        // For tapered stirrups the start and end shapes are blended linearly by
                        // memberPositions.
                        stirrupCrossSectionWire = stirrupCrossSectionWireOriginal.CGetLinearlyCombinedSmoothCurve(stirrupCrossSectionWireSmooth, memberPositions);
                    }

                    InputVertexPolyLine inputVertexPolyLine = stirrupCrossSectionWire.CreateInputVertexChainPolyLine();

                    oneStirrup.Geometry.Add(inputVertexPolyLine);

                    // Each geometry vertex is attached to the same observer that was given to the
                    // OneStirrup.
                    foreach (IInputVertexBase inputVertex in oneStirrup.Geometry)
                    {
                        inputVertex.Attach(observer);
                    }

                    reinforcedSection.ShearReinforcement.Stirrups.Add(oneStirrup);
                }
            }

            // The key was built before the loops. Shear-wall regions with identical master and
            // slave sections use -1.0 instead of relativePosition, so every position shares one
            // cache entry. All other regions are keyed by their position.
            if (reinfSectionCache != null)
            {
                // When no entry matches, FirstOrDefault returns a default pair with a null Value,
                // which leads to the else branch.
                KeyValuePair<ReinforcedRegionKey, IList<IReinforcedSection>> keyValuePair = reinfSectionCache.FirstOrDefault((KeyValuePair<ReinforcedRegionKey, IList<IReinforcedSection>> it) => it.Key == key);
                if (keyValuePair.Value != null)
                {
                    foreach (IReinforcedSection cachedSection in keyValuePair.Value)
                    {
                        // The first cached section that is equal over all bar types is returned,
                        // and the section just built is discarded.
                        if (cachedSection.IsEqual(reinforcedSection, BarType.All))
                        {
                            return cachedSection;
                        }
                    }

                    // No equal section exists under this key, so the new one is stored there for
                    // later calls.
                    keyValuePair.Value.Add(reinforcedSection);
                }
                else
                {
                    // The first section for a key starts a new entry holding only that section.
                    reinfSectionCache.Add(new KeyValuePair<ReinforcedRegionKey, IList<IReinforcedSection>>(key, new List<IReinforcedSection> { reinforcedSection }));
                }
            }
            // Reached without a cache, or when the new section was stored in it.
            return reinforcedSection;
        }
    }

}
