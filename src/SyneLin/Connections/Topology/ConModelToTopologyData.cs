/*
 * Adapts a connection model for topology building by wrapping each model beam, and the main beam
 * segment, in a lightweight position object. The constructor does all the work: it collects the
 * beams, sorts them with the shared id comparer and keeps the wrapped list and the main beam
 * position for the two getters. Each nested position reads its geometry live from the wrapped
 * beam's reference line and LCS. Only the bearing flag and the beam id are stored on the wrapper,
 * and they are filled in by whoever consumes the positions.
 */
using SyneLin.Connections.Model;
using SyneLin.Connections.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Math;

namespace SyneLin.Connections.Topology
{
    /// <summary>
    /// Used during transfromation from <see cref="IConnectionModel"/> to Topology
    /// class conteins beam connection model 
    /// </summary>
    public class ConModelToTopologyData : ITopologyData
    {
        /// <summary>
        /// positions for all beams
        /// </summary>
        List<IConnectedBeamPosition> positions;

        /// <summary>
        /// position for main beam
        /// </summary>
        IConnectedBeamPosition mainBeamPosition;

        public ConModelToTopologyData(IConnectionModel model)
        {
            List<IConnectedBeam> all = new List<IConnectedBeam>(model.Beams.Values);
            foreach(IConnectedBeam beam in model.Beams.Values.Where(o => (o.OperationId & 0x70000000) <= 0))
            {
                all.Add(beam);
            }
            // Sorting fixes the order of the positions list, so consumers iterating it see beams
            // in the order the shared segment comparer defines.
            all.Sort(ConnectedBeamTools.CompareBeamSegmentsById);
            positions = new List<IConnectedBeamPosition>(all.Select(c => new ConnectedBeamPosition(c)));
            // The main beam segment is wrapped even if the model returns null for it;
            // GetMainBeamPosition hides that case.
            mainBeamPosition = new ConnectedBeamPosition(model.GetMainBeamSegment());
        }

        /// <summary>
        /// position of main beam
        /// </summary>
        /// <returns></returns>
        public IConnectedBeamPosition GetMainBeamPosition()
        {
            // A wrapper around a missing main segment is reported as null, so callers need only
            // one null check.
            if (mainBeamPosition?.Beam != null)
                return mainBeamPosition;

            return null;
        }

        public IList<IConnectedBeamPosition> GetPositionsOfBeams()
        {
            // The internal list itself is returned, so changes made through it alter what later
            // callers get.
            return positions;
        }

        /// <summary>
        /// connected beam position - create on the fly
        /// </summary>
        class ConnectedBeamPosition : IConnectedBeamPosition
        {
            readonly IConnectedBeam beam;

            /// <summary>
            /// Starts at 0 and only changes through the IdBeam setter.
            /// </summary>
            int idBeam;

            /// <summary>
            /// Starts false and is only changed through IsBearingMember.
            /// </summary>
            bool isBearing;

            internal ConnectedBeamPosition(IConnectedBeam beam)
            {
                this.beam = beam;
            }

            public IConnectedBeam Beam
            {
                get
                {
                    return beam;
                }
            }

            public int Id
            {
                get { return Beam.Id; }
            }

            public int IdBeam
            {
                get
                {
                    return this.idBeam;
                }
                set
                {
                    this.idBeam = value;
                }     
            }

            public int OperationId
            {
                get
                {
                    return Beam.OperationId;
                }
            }

            public CI.Geometry3D.IPoint3D ConnectionPoint
            {
                // The connection point is the start of the first reference line segment.
                get { return Beam.ReferenceLine[0].StartPoint; }
            }

            public double PositionOnRefLine
            {
                // This is the full reference line length, measured from the start point used as
                // ConnectionPoint.
                get { return CI.Geometry3D.GeomOperation.GetLength(Beam.ReferenceLine); }
            }

            public CI.Geometry3D.StraightLine GetToConnectionDir()
            {
                var endPoint = Beam.ReferenceLine[Beam.ReferenceLine.Count - 1].EndPoint;
                var startPoint = Beam.ReferenceLine[0].StartPoint;
                // Runs from the last segment's end back to the first segment's start, so it points
                // toward ConnectionPoint.
                return CI.Geometry3D.StraightLine.CreateStraightLineFromPoints(endPoint, startPoint);
            }

            public CI.Geometry3D.IMatrix44 LCS
            {
                get { return Beam.LCS; }
            }


            /// <summary>
            /// Not available for beam connection
            /// </summary>
            public bool IsReverseOrientation
            {
                get { return false; }
                // Assignments are ignored, so the property always reads false.
                set { }
            }

            public bool IsBearingMember
            {
                get { return this.isBearing; }
                set { this.isBearing = value; }
            }

            public string ConnectedBeamName
            {
                get {
                    var beam = Beam;
                    // Without a beam there is nothing to build a name from, so null is returned.
                    if (beam == null)
                    {
                        return null;
                    }
                    return ConnectedBeamTools.CreateBeamName(beam);
                }
            }
        }
    }
}
