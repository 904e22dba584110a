/*
 * Holds the length figures, haunch plates, operation points and an end flag for one connected beam
 * segment as plain mutable properties. Each property reads and writes its own field with no
 * validation or calculation, so callers set and read every value and must keep the figures
 * consistent with each other themselves.
 */
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System;

namespace SyneLin.Connections.Tools
{
    public class BeamSegmentLenghtData
    {
        #region private fields

        private IConnectedBeam _beamSegment;
        private double _requiredLenght;
        private double _segmentExtension;
        private double _originalSegmentLenght;
        /// <summary>
        /// Each entry pairs a plate with two numbers whose meaning is set by whatever code fills
        /// the list.
        /// </summary>
        private List<Tuple<IPlate, double, double>> _haunches;
        private List<IPoint3D> _operationsPoints;
        private bool _extendEnd;
        private double _modifiedTotalLenght;

        #endregion private fields

        #region public properties

        /// <summary>
        /// Leaves BeamSegment, Haunches and OperationsPoints null, the doubles at zero and
        /// ExtendEnd false, so the lists must be assigned before anything is added to them.
        /// </summary>
        public BeamSegmentLenghtData()
        {
        }

        public IConnectedBeam BeamSegment
        {
            get { return _beamSegment; }
            set { _beamSegment = value; }
        }

        public double RequiredLenght
        {
            get { return _requiredLenght; }
            set { _requiredLenght = value; }
        }

        public double SegmentExtension
        {
            get { return _segmentExtension; }
            set { _segmentExtension = value; }
        }

        public double OriginalSegmentLenght
        {
            get
            {
                return _originalSegmentLenght;
            }

            set
            {
                _originalSegmentLenght = value;
            }
        }

        /// <summary>
        /// The setter keeps the caller's list instance, so later changes made through that list
        /// show up here.
        /// </summary>
        public List<Tuple<IPlate, double, double>> Haunches
        {
            get
            {
                return _haunches;
            }

            set
            {
                _haunches = value;
            }
        }

        public List<IPoint3D> OperationsPoints
        {
            get
            {
                return _operationsPoints;
            }

            set
            {
                _operationsPoints = value;
            }
        }

        public bool ExtendEnd
        {
            get
            {
                return _extendEnd;
            }

            set
            {
                _extendEnd = value;
            }
        }

        /// <summary>
        /// Not computed from the other lengths here; whoever changes the segment must set it.
        /// </summary>
        public double ModifiedTotalLenght
        {
            get
            {
                return _modifiedTotalLenght;
            }

            set
            {
                _modifiedTotalLenght = value;
            }
        }

        #endregion public properties
    }
}
