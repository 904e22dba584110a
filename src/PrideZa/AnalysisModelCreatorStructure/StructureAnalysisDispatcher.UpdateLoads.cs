/*
 * Transfers the loads of one load case from the structural model onto the finite elements of a
 * connection analysis model, reading this.structure and this.analysisModel. Surface loads go to
 * the elements of the plate they reference. Line loads on a connected beam are either spread over
 * that beam's elements or passed to UpdateLoadEccentricity. A point load on a beam becomes a short
 * fake line load whose total equals its force; it is applied through UpdateFakeLoad, its
 * eccentricity torsion through AddLoadEccentricity, and its force is zeroed only after both
 * succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using CI.Loading;
using CI.ServiceTypes;
using GALVENO.StructModel.Connection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using AnalysisModel;
using AnalysisModelCreator;
using Extension=CI.Extension;

namespace PrideZa.AnalysisModelCreatorStructure
{
    public partial class StructureAnalysisDispatcher
    {
        /// <summary>
        /// Finds element 1d
        /// </summary>
        private IElement1D GetElem1D(ISegment3D sg)
        {
            // Walks every member of the substructure, each geometry element of that member and
            // each 1D element inside it, and returns the first whose Segment is the same object as
            // sg; interface operands are compared by reference.
            foreach (IMemberInSubstructureModel member in this.structure.MembersInSubstructure)
            {
                foreach (IMember1D memberGeometry in member.Member.GetMemberGeometry().Elements)
                {
                    foreach (IElement1D elem in memberGeometry.Elements)
                    {
                        if (elem.Segment == sg)
                        {
                            return elem;
                        }
                    }
                }
            }
            // Null means no element refers to sg.
            return null;
        }

        private void UpdateLoad(ConnectionAnalysisDispatch generator, SolverLoadCase analysisLoadCase, IList<ILoadOnSurface> loadCaseLoadsOnSurface)
        {
            // Loads whose geometry has no plate, or whose plate has no entry in PlateElements, are
            // skipped without error.
            foreach (var pressureLoad in loadCaseLoadsOnSurface)
            {
                IPlate plate = this.GetConnModelPlate(pressureLoad.ReferencedGeometry);
                if (plate != null)
                {
                    IList<IFemElement2D> elementsList;
                    if (this.analysisModel.PlateElements.TryGetValue(plate.Id, out elementsList))
                    {
                        IList<IPoint3D> loads = AnalysisUtils.CreateListOnXPoints3D(elementsList, this.analysisModel);
                        generator.AddSurfaceLoad(pressureLoad, analysisLoadCase, elementsList, loads, this.analysisModel);
                    }
                }
            }
        }

        private void UpdateLoad(ConnectionAnalysisDispatch generator, SolverLoadCase analysisLoadCase, IList<IPointLoadOnLine> loadCaseLoadsOnLine, double absTolerance)
        {
            // Replaced loads are only zeroed after the loop, because AddLoadEccentricity still
            // reads their forces.
            List<IPointLoadOnLine> fakePointsToRemove = new List<IPointLoadOnLine>();
            foreach (IPointLoadOnLine pointLoad in loadCaseLoadsOnLine)
            {
                IConnectedBeam beam0 = this.GetConnModelBeam(pointLoad.Axis);
                if (beam0 != null)
                {
                    // Only loads on a P-joint beam or without a border are converted; the others
                    // keep their forces.
                    if (beam0.IsPJoint() || pointLoad.GetBorder() == Border.None)
                    {
                        double relBeg;
                        double relEnd;
                        // The range spans absTolerance along the axis, so an intensity of force /
                        // absTolerance restores the total: Fx = 1000 with absTolerance 0.025 gives
                        // 40000 over 0.025, i.e. 1000. On an axis of 0.01 or shorter the range is
                        // empty.
                        this.GetPositions(pointLoad, absTolerance, out relBeg, out relEnd);
                        // create fake load
                        FakeLoadOnLine loadLine = new FakeLoadOnLine();
                        loadLine.SetLine(pointLoad.Axis);
                        loadLine.SetStart(new LoadImpulse(pointLoad.Fx / absTolerance, pointLoad.Fy / absTolerance, pointLoad.Fz / absTolerance));
                        loadLine.SetEnd(new LoadImpulse(pointLoad.Fx / absTolerance, pointLoad.Fy / absTolerance, pointLoad.Fz / absTolerance));
                        loadLine.SetRelBegin(relBeg);
                        loadLine.SetRelEnd(relEnd);
                        loadLine.SetLoadDirection(pointLoad.CoordinateSystem);
                        loadLine.SetEccentricityY(pointLoad.EccentricityY);
                        loadLine.SetEccentricityZ(pointLoad.EccentricityZ);
                        ILoadOnLine loadLine0 = loadLine;

                        // The point load is replaced only when AddLoadProperly reports that the
                        // fake load was applied.
                        if (this.UpdateFakeLoad(generator, analysisLoadCase, beam0, loadLine0))
                        {
                            // The fake line load carries only the force, so the torsion from the
                            // point load's eccentricities is added separately.
                            this.AddLoadEccentricity(generator, analysisLoadCase, beam0, loadLine0, pointLoad);
                            fakePointsToRemove.Add(pointLoad);
                        }
                    }
                }
            }

            // clear the point loads that were replaced by fake loads
            foreach (IPointLoadOnLine p in fakePointsToRemove)
            {
                p.Fx = 0;
                p.Fy = 0;
                p.Fz = 0;
            }
        }

        /// <summary>
        /// Gets the relative range of a short segment around the position of the point load
        /// </summary>
        private void GetPositions(IPointLoadOnLine pointLoad, double absTolerance, out double relBeg, out double relEnd)
        {
            // Both ends stay 0 when the axis is 0.01 or shorter.
            relBeg = 0;
            relEnd = 0;
            double length = MathFunctions.Get3DLength(pointLoad.Axis);
            if (length > 0.01)
            {
                // absTolerance as a fraction of the axis length: length 2 and absTolerance 0.05
                // give 0.025.
                double rel25 = absTolerance / length;
                // The end test comes first, so a position near both ends gets a range ending at
                // it. With rel25 = 0.025, position 0.99 gives 0.965 to 0.99.
                if (MathFunctions.CloseTo(pointLoad.GetRelativePosition(), 1.0, rel25))
                {
                    relBeg = pointLoad.GetRelativePosition() - rel25;
                    relEnd = pointLoad.GetRelativePosition();
                }
                else
                {
                    // Near the start the range runs forward, so it does not begin before the axis:
                    // 0.01 gives 0.01 to 0.035.
                    if (MathFunctions.CloseTo(pointLoad.GetRelativePosition(), 0.0, rel25))
                    {
                        relBeg = pointLoad.GetRelativePosition();
                        relEnd = pointLoad.GetRelativePosition() + rel25;
                    }
                    else
                    {
                        // Elsewhere the range is centred: 0.5 gives 0.4875 to 0.5125.
                        relBeg = pointLoad.GetRelativePosition() - rel25 * 0.5;
                        relEnd = pointLoad.GetRelativePosition() + rel25 * 0.5;
                    }
                }
            }
        }

        private void UpdateLoad(ConnectionAnalysisDispatch generator, SolverLoadCase analysisLoadCase, IList<ILoadOnLine> loadCaseLoadsOnLine)
        {
            foreach (ILoadOnLine loadLine in loadCaseLoadsOnLine)
            {
                // The beam is found from the real line; Geometry is used only when GetRealLine
                // returns null.
                IPolyLine3D loadPolyLine = loadLine.GetRealLine();
                if (loadPolyLine == null)
                {
                    loadPolyLine = loadLine.Geometry;
                }
                IConnectedBeam beam = this.GetConnModelBeam(loadPolyLine);
                if (beam != null)
                {
                    // Loads on a P-joint beam or without a border are spread over the beam's
                    // elements; the rest go to UpdateLoadEccentricity.
                    if (beam.IsPJoint() || loadLine.GetBorder() == Border.None)
                    {
                        this.UpdateLoadMember(generator, analysisLoadCase, beam, loadLine);
                    }
                    else
                    {
                        this.UpdateLoadEccentricity(generator, analysisLoadCase, beam, loadLine);
                    }
                }
            }
        }

        private void UpdateLoadMember(ConnectionAnalysisDispatch generator, SolverLoadCase analysisLoadCase, IConnectedBeam beam, ILoadOnLine loadLine)
        {
            ConnectionPartType part = this.GetBeamPart(loadLine);

            IList<IFemElement2D> femElementsPart = new List<IFemElement2D>();
            this.DistributeMember(beam, femElementsPart, part);
            IPlate plate = this.GetBeamEndPlate(beam, part);
            IList<IFemElement2D> elementsList = new List<IFemElement2D>();
            Extension.AddRange(elementsList, femElementsPart);

            // Load points come from the nodes of the distributed elements; if none result, no
            // stress load is added.
            IList<int> nodesOnBeam = this.GetNodesOnBeam(elementsList);
            IList<IPoint3D> loads = this.GeProperLoadPoint(nodesOnBeam, this.analysisModel);
               
            if (loads != null)
            {
                if (loads.Any())
                {
                    // AddStressLoad takes a list, so the single load is wrapped in one.
                    IList<ILoadOnLine> load2Here = new List<ILoadOnLine>(1)
                    {
                        loadLine
                    };
                    generator.AddStressLoad(load2Here, analysisLoadCase, femElementsPart, loads, plate.GetFemElement());
                }
            }
        }

        private ConnectionPartType GetBeamPart(ILoadOnLine loadLine)
        {
            // Enum.Equals is the static object.Equals, comparing the boxed enum values.
            if (Enum.Equals(loadLine.GetBorder(), Border.Start))
            {
                return ConnectionPartType.Beamij;
            }
            
            if (Enum.Equals(loadLine.GetBorder(), Border.End))
            {
                return ConnectionPartType.Beamjk;
            }
            
            // Any other border, including None, maps to the whole beam.
            return ConnectionPartType.FullBeam;
        }

        private void AddLoadEccentricity(ConnectionAnalysisDispatch generator, SolverLoadCase analysisLoadCase, IConnectedBeam beam, ILoadOnLine loadLine, IPointLoadOnLine pointLoad)
        {
            IList<IFemElement2D> elementsList = new List<IFemElement2D>();
            // Elements are taken from the fake load's range, so the moment acts where the force
            // does.
            this.DistributeMember(beam, elementsList, loadLine);

            Vector3D vec = new Vector3D(pointLoad.Fx, pointLoad.Fy, pointLoad.Fz);
            IMatrix44 geomMatrix = new Matrix44(beam.LCS);

            double eccZ, moment;
            Vector3D axMoment, globalMoment;
            Vector3D directionVector;

            // global force is transformed to the local system of the member
            if (loadLine.GetLoadDirection() == LoadDirection.FromGlobal)
            {
                // A global point force is rotated into the beam's local axes before the moment is
                // formed; local forces are used as given.
                directionVector = new Vector3D(pointLoad.Fx, pointLoad.Fy, pointLoad.Fz);
                vec = geomMatrix.TransformToLCS(directionVector);
            }

            // The origin is cleared after the force transform, before the moment is mapped back to
            // global axes.
            geomMatrix.Origin = new Point3D(0, 0, 0);

            // torsional moment caused by the eccentricity of the load
            double eccY = pointLoad.EccentricityY;
            eccZ = pointLoad.EccentricityZ;
            // Torsion about local x: eccY = 0.1, eccZ = 0.05, Fz = −10 and Fy = 2 give −1 − 0.1 =
            // −1.1.
            moment = eccY * vec.Z - eccZ * vec.Y;
            axMoment = new Vector3D(moment, 0, 0);
            // from local to global
            globalMoment = geomMatrix.TransformToGCS(axMoment);

            this.AddMomentLoad(elementsList, globalMoment.X, globalMoment.Y, globalMoment.Z, analysisLoadCase);
        }

        private bool UpdateFakeLoad(ConnectionAnalysisDispatch generator, SolverLoadCase analysisLoadCase, IConnectedBeam beam, ILoadOnLine loadLine)
        {
            IList<IFemElement2D> elementsList = new List<IFemElement2D>();
            this.DistributeMember(beam, elementsList, loadLine);

            // Local loads are rotated from the beam's LCS; global loads use a new Matrix44
            // instead.
            IMatrix44 matrix = beam.LCS;
            if (loadLine.GetLoadDirection() == LoadDirection.FromGlobal)
            {
                matrix = new Matrix44();
            }

            // total force of the load over its length
            IPoint3D relPoint25 = MathFunctions.GetRelPoint3D(loadLine.Geometry, loadLine.StartPosition);
            IPoint3D relPoint26 = MathFunctions.GetRelPoint3D(loadLine.Geometry, loadLine.EndPosition);
            double length = MathFunctions.Get3DDistance(relPoint25, relPoint26);
            // Total force by the trapezoid rule: mean of start and end intensity times the
            // distance between the start and end points; 40000 over 0.025 gives 1000.
            double x1 = (loadLine.GetStart().X + loadLine.GetEnd().X) * length * 0.5;
            double y1 = (loadLine.GetStart().Y + loadLine.GetEnd().Y) * length * 0.5;
            double z1 = (loadLine.GetStart().Z + loadLine.GetEnd().Z) * length * 0.5;
            Vector3D vec = new Vector3D(x1, y1, z1);
            Vector3D vecT = matrix.TransformToGCS(vec);

            // The result tells the point-load UpdateLoad whether to zero the original load.
            return this.AddLoadProperly(elementsList, vecT.X, vecT.Y, vecT.Z, analysisLoadCase);
        }
    }
}
