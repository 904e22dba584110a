/*
 * Assigns named direction vectors (half-axes) to a connection's primary beam, grouped into
 * primary, secondary and tertiary sets, according to the class of the beam's cross-section.
 * Candidate directions come from the beam's local coordinate system: plus and minus local X and Y,
 * plus four further vectors offset along local Z. A switch on the section class picks and orders
 * these and passes each group to TypologyInjector. Circular hollow sections probe for connected
 * plates to choose which side is primary, and edge sections use the secondary beams' projected
 * directions instead. The beam's own screw-line half-axes are appended after the switch for every
 * class.
 */
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;

namespace SyneLin.Connections.Topology
{
    public partial class ConTypologyFactory
    {
        /// <summary>
        /// Only the Edge case reads secondaryBeams; the other cases build every vector from the
        /// primary beam's own local system and section.
        /// </summary>
        private void AssignHalfaxes(ClassifiedBeam primaryBeam, List<ClassifiedBeam> secondaryBeams)
        {
            Vector3D PrimA, PrimB, PrimC, PrimD;
            Vector3D SecA, SecB, SecC, SecD;

            Vector3D prim1, prim2, prim3, prim4;
            Vector3D sec1, sec2, sec3, sec4;
            Vector3D ter1, ter2;

            // Item1 is the section class and Item3 the flag that the Chs case uses to pick the
            // axis to probe.
            var sectionClassification = GetSectionClassification(primaryBeam);
            CssClass sectionCssClass = sectionClassification.Item1;
            // The class is stored on the beam before any half-axis is added, so it is already set
            // if the Edge case throws.
            primaryBeam.CssClass = sectionCssClass;

            bool checkAlongXAxis = sectionClassification.Item3;
            IMatrix44 lcs = primaryBeam.ConnectedBeam.GetLcs();

            // PrimA to PrimD are plus X, minus X, plus Y and minus Y of the beam's local system.
            Vector3D.CreateFrom(out PrimA, lcs.AxisX);
            Vector3D.CreateFrom(out PrimB, lcs.AxisX.Multiply(-1));
            Vector3D.CreateFrom(out PrimC, lcs.AxisY);
            Vector3D.CreateFrom(out PrimD, lcs.AxisY.Multiply(-1));

            // the same directions turned by 45 degrees around the local z axis
            Vector3D.CreateFrom(out SecA, lcs.AxisY);
            SecA = SecA.Add(lcs.AxisZ, QuarterPi);

            Vector3D.CreateFrom(out SecB, lcs.AxisX.Multiply(-1));
            SecB = SecB.Add(lcs.AxisZ, QuarterPi);

            Vector3D.CreateFrom(out SecC, lcs.AxisY.Multiply(-1));
            SecC = SecC.Add(lcs.AxisZ, QuarterPi);

            Vector3D.CreateFrom(out SecD, lcs.AxisX);
            SecD = SecD.Add(lcs.AxisZ, QuarterPi);

            var connectedBeam = primaryBeam.ConnectedBeam;
            // The circumscribed box is computed once here and is passed as the search region to
            // every plate probe in the Chs case.
            var plateOrientationBox = connectedBeam.GetCircumscribedBox();

            switch (sectionCssClass)
            {
                case CssClass.Rectangular:
                    {
                        double sectionWidth = primaryBeam.ConnectedBeam.CrossSection.Bounds.Width;

                        double sectionHeight = primaryBeam.ConnectedBeam.CrossSection.Bounds.Height;

                        // A section whose width equals its height within 1e-10 gets the X
                        // directions as primary and the Y directions as secondary. Any other
                        // rectangle gets them the other way round.
                        if (sectionWidth.IsEqual(sectionHeight, 1e-10))
                        {
                            prim1 = PrimA;
                            prim2 = PrimB;
                            sec1 = PrimC;
                            sec2 = PrimD;
                        }
                        else
                        {
                            prim1 = PrimC;
                            prim2 = PrimD;
                            sec1 = PrimA;
                            sec2 = PrimB;
                        }

                        TypologyInjector.AddPrimaryCurveTypeTopologyBeam(primaryBeam, new List<(Halfaxis, Vector3D)> {
                            (Halfaxis.Prim1, prim1),
                            (Halfaxis.Prim2, prim2)
                        });

                        TypologyInjector.AddSecondaryCurveTypeTopologyBeam(primaryBeam, new List<(Halfaxis, Vector3D)> {
                            (Halfaxis.Sec1, sec1),
                            (Halfaxis.Sec2, sec2)
                        });

                        break;
                    }

                case CssClass.Chs:
                    {
                        if (checkAlongXAxis)
                        {
                            // Two probe lines run in opposite directions, one starting at plus X
                            // and one at minus X.
                            var line45 = new StraightLine
                            {
                                Point = PrimA.AsCiPoint(),
                                Direction = PrimB.AsCiVector()
                            };
                            var line46 = new StraightLine
                            {
                                Point = PrimB.AsCiPoint(),
                                Direction = PrimA.AsCiVector()
                            };

                            // Only the plate collections are read afterwards. The returned flags
                            // and the first out value are not used.
                            bool plateFound1 = connectedBeam.TryForBeam(line45, plateOrientationBox, true, true, out _, out ICollection<IPlate> connectedPlates1);
                            bool plateFound2 = connectedBeam.TryForBeam(line46, plateOrientationBox, true, true, out _, out ICollection<IPlate> connectedPlates2);

                            // If the probe starting at plus X finds at least one plate, plus X
                            // becomes Prim1 and minus X Sec1. If the collection is null or empty,
                            // the roles swap. The Y directions become the two tertiary half-axes
                            // either way.
                            if (connectedPlates1 != null && connectedPlates1.Any())
                            {
                                prim1 = PrimA;
                                sec1 = PrimB;
                            }
                            else
                            {
                                prim1 = PrimB;
                                sec1 = PrimA;
                            }

                            ter1 = PrimC;
                            ter2 = PrimD;
                        }
                        else
                        {
                            var secondaryLine1 = new StraightLine
                            {
                                Point = PrimC.AsCiPoint(),
                                Direction = PrimD.AsCiVector()
                            };
                            var secondaryLine2 = new StraightLine
                            {
                                Point = PrimD.AsCiPoint(),
                                Direction = PrimC.AsCiVector()
                            };

                            // The same probing is done along Y, but here only the result of the
                            // probe starting at minus Y is read.
                            connectedBeam.TryForBeam(secondaryLine1, plateOrientationBox, true, true, out _, out ICollection<IPlate> connectedPlates1);
                            connectedBeam.TryForBeam(secondaryLine2, plateOrientationBox, true, true, out _, out ICollection<IPlate> connectedPlates2);

                            // Plates found from minus Y make minus Y primary and plus Y secondary.
                            // Otherwise plus Y is primary. The X directions are then tertiary.
                            if (connectedPlates2 != null && connectedPlates2.Any())
                            {
                                prim1 = PrimD;
                                sec1 = PrimC;
                            }
                            else
                            {
                                prim1 = PrimC;
                                sec1 = PrimD;
                            }

                            ter1 = PrimA;
                            ter2 = PrimB;
                        }

                        // A circular hollow section gets exactly one primary, one secondary and
                        // two tertiary half-axes.
                        TypologyInjector.AddPrimaryCurveTypeTopologyBeam(primaryBeam, new List<(Halfaxis, Vector3D)> {
                            (Halfaxis.Prim1, prim1)
                        });

                        TypologyInjector.AddSecondaryCurveTypeTopologyBeam(primaryBeam, new List<(Halfaxis, Vector3D)> {
                            (Halfaxis.Sec1, sec1)
                        });

                        TypologyInjector.AddTertiaryCurveTypeTopologyBeam(primaryBeam, new List<(Halfaxis, Vector3D)> {
                            (Halfaxis.Ter1, ter1),
                            (Halfaxis.Ter2, ter2)
                        });
                        break;
                    }

                case CssClass.Tapered:
                    {
                        // The primary half-axes go round the section as plus X, plus Y, minus X,
                        // minus Y. Only SecA and SecC of the offset vectors are used, one as
                        // secondary and one as tertiary.
                        prim1 = PrimA;
                        prim2 = PrimC;
                        prim3 = PrimB;
                        prim4 = PrimD;
                        sec1 = SecA;
                        ter1 = SecC;

                        TypologyInjector.AddPrimaryCurveTypeTopologyBeam(primaryBeam, new List<(Halfaxis, Vector3D)> {
                            (Halfaxis.Prim1, prim1),
                            (Halfaxis.Prim2, prim2),
                            (Halfaxis.Prim3, prim3),
                            (Halfaxis.Prim4, prim4)
                        });

                        TypologyInjector.AddSecondaryCurveTypeTopologyBeam(primaryBeam, new List<(Halfaxis, Vector3D)> {
                            (Halfaxis.Sec1, sec1)
                        });

                        TypologyInjector.AddTertiaryCurveTypeTopologyBeam(primaryBeam, new List<(Halfaxis, Vector3D)> {
                            (Halfaxis.Ter1, ter1)
                        });
                        break;
                    }

                case CssClass.IShaped:
                   {
                        prim1 = PrimA;
                        prim2 = PrimC;
                        prim3 = PrimB;
                        prim4 = PrimD;
                        sec1 = SecA;
                        sec2 = SecB;
                        sec3 = SecC;
                        sec4 = SecD;

                        // An I-shaped section gets four primary and four secondary half-axes and
                        // no tertiary ones.
                        TypologyInjector.AddPrimaryCurveTypeTopologyBeam(primaryBeam, new List<(Halfaxis, Vector3D)> {
                            (Halfaxis.Prim1, prim1),
                            (Halfaxis.Prim2, prim2),
                            (Halfaxis.Prim3, prim3),
                            (Halfaxis.Prim4, prim4),
                        });

                        TypologyInjector.AddSecondaryCurveTypeTopologyBeam(primaryBeam, new List<(Halfaxis, Vector3D)> {
                            (Halfaxis.Sec1, sec1),
                            (Halfaxis.Sec2, sec2),
                            (Halfaxis.Sec3, sec3),
                            (Halfaxis.Sec4, sec4)
                        });

                        break;
                    }

                case CssClass.Edge:
                    {
                        int beamCount = secondaryBeams.Count;

                        // More than 20 secondary beams is logged and rejected with an exception,
                        // so nothing is added for this beam. This stops the Prim1 + i numbering
                        // further down from running past 20 values.
                        if (beamCount > 20)
                        {
                            Logger.SendException(logger, "Not allowed to generate topology", null);
                            throw new TooManyEdgeCornersException();
                        }

                        // The primary beam's line direction is normalized and used as the normal
                        // of a plane through the origin, onto which each secondary beam's
                        // direction is projected.
                        var primaryLineOrientation = primaryBeam.ConnectedBeam.Line.Direction;
                        primaryLineOrientation.Normalize();

                        var primaryLineOrientationPlane = new Plane3D
                        {
                            PointOnPlane = new System.Windows.Media.Media3D.Point3D(0, 0, 0),
                            NormalVector = primaryLineOrientation
                        };

                        var parallelPoints = new List<Vector3D>();

                        var pointPairs = new List<(Halfaxis, Vector3D)>();

                        for (var i = 0; i < beamCount; i++)
                        {
                            var beam = secondaryBeams[i];

                            var projectedDirection = ProjectBeamDirection(primaryLineOrientationPlane, beam);

                            // A projection whose magnitude is zero within 1e-9 is dropped. Beams
                            // that give no usable direction in the plane therefore get no
                            // half-axis, and the remaining ones keep their order from
                            // secondaryBeams.
                            if (!projectedDirection.Magnitude.IsZero(1e-9))
                            {
                                parallelPoints.Add(projectedDirection);
                            }
                        }

                        for (int i = 0; i < parallelPoints.Count; i++)
                        {
                            // Half-axes are numbered by adding the list index to Prim1. For
                            // example, if three secondary beams give two nonzero projections, they
                            // are tagged Prim1 and Prim1 + 1.
                            pointPairs.Add((Halfaxis.Prim1 + i, parallelPoints[i]));
                        }

                        // An edge section gets only primary half-axes, one per kept projection.
                        TypologyInjector.AddPrimaryCurveTypeTopologyBeam(primaryBeam, pointPairs);
                        break;
                    }

                case CssClass.Oval:
                    {
                        // An oval section uses the same choice as a square rectangle: X directions
                        // primary, Y directions secondary.
                        prim1 = PrimA;
                        prim2 = PrimB;
                        sec1 = PrimC;
                        sec2 = PrimD;

                        TypologyInjector.AddPrimaryCurveTypeTopologyBeam(primaryBeam, new List<(Halfaxis, Vector3D)> {
                            (Halfaxis.Prim1, prim1),
                            (Halfaxis.Prim2, prim2)
                        });

                        TypologyInjector.AddSecondaryCurveTypeTopologyBeam(primaryBeam, new List<(Halfaxis, Vector3D)> {
                            (Halfaxis.Sec1, sec1),
                            (Halfaxis.Sec2, sec2)
                        });
                        break;
                    }

            }

            // These calls run after the switch for every section class, including a class that
            // matches no case, so the screw-line half-axes always come after any added above. If a
            // screw-line collection is null, the null-conditional passes null instead of a list.
            TypologyInjector.AddPrimaryCurveTypeTopologyBeam(primaryBeam, primaryBeam.PrimaryScrewLineHalfaxis?.Select(MapPrimaryHalfaxis).ToList());
            // Secondary screw-line half-axes are mapped through MapSecondaryHalfaxis before they
            // are added.
            TypologyInjector.AddSecondaryCurveTypeTopologyBeam(primaryBeam, primaryBeam.SecondaryScrewLineHalfaxis?.Select(MapSecondaryHalfaxis).ToList());
            // Tertiary ones are mapped through MapTertiaryHalfaxis, so a class given no tertiary
            // directions above can still receive some here.
            TypologyInjector.AddTertiaryCurveTypeTopologyBeam(primaryBeam, primaryBeam.TertiaryScrewLineHalfaxis?.Select(MapTertiaryHalfaxis).ToList());
        }
    }
}
