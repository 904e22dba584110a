using SyneLin.DRDesign;
using SyneLin.DRDesign.Calculation.Reinforcement.Geom;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    /// <summary>
    /// Reinforcement data of a row in the table with rebar.
    /// </summary>
    internal class ReinforcementData
    {
        private readonly IMaterialDiagramReinfSteel reinforcement;
        private readonly double ratio;
        private readonly double ratioGeom;
        private readonly double diameter;
        private readonly double fctm;
        private readonly double ec;
        private readonly CI.ServiceTypes.Concrete.StiffeningModel model;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="reinforcement">Material diagram of the reinforcement.</param>
        /// <param name="ratio">Ratio.</param>
        /// <param name="ratioGeom">Geometrical ratio.</param>
        /// <param name="diameter">Diameter.</param>
        /// <param name="fctm">Fctm.</param>
        /// <param name="ec">Ec.</param>
        /// <param name="model">Stiffening model.</param>
        public ReinforcementData(IMaterialDiagramReinfSteel reinforcement, double ratio, double ratioGeom, double diameter, double fctm, double ec, CI.ServiceTypes.Concrete.StiffeningModel model)
        {
            this.reinforcement = reinforcement;
            this.ratio = ratio;
            this.ratioGeom = ratioGeom;
            this.diameter = diameter;
            this.fctm = fctm;
            this.ec = ec;
            this.model = model;
        }

        internal IMaterialDiagramReinfSteel Reinforcement
        {
            get { return reinforcement; }
        }

        internal double Ratio
        {
            get { return ratio; }
        }

        internal double RatioGeom
        {
            get { return ratioGeom; }
        }

        internal double Diameter
        {
            get { return diameter; }
        }

        internal double Fctm
        {
            get { return fctm; }
        }

        internal double Ec
        {
            get { return ec; }
        }

        internal CI.ServiceTypes.Concrete.StiffeningModel Model
        {
            get { return model; }
        }

        /// <summary>
        /// Compare rows in table with rebar.
        /// </summary>
        internal class ReinforcementDataComparer : IEqualityComparer<ReinforcementData>
        {
            private readonly bool isStiffening;

            /// <summary>
            /// Constructor. 
            /// </summary>
            /// <param name="isStiffening">Flag representing there is stiffening.</param>
            public ReinforcementDataComparer(bool isStiffening)
            {
                this.isStiffening = isStiffening;
            }

            /// <summary>
            /// Compare.
            /// </summary>
            /// <param name="x">First object.</param>
            /// <param name="y">Second object.</param>
            /// <returns></returns>
            public bool Equals(ReinforcementData x, ReinforcementData y)
            {
                // Two null records count as equal; a single null record never equals a non-null
                // one.
                if ((null == y) && (null == x))
                {
                    return true;
                }

                if ((null == x) || (null == y))
                {
                    return false;
                }

                // With stiffening, the geometric ratio is compared only when the first record's
                // model is not NoSC; without stiffening it is always compared.
                if (isStiffening)
                {
                    if (x.Model != CI.ServiceTypes.Concrete.StiffeningModel.NoSC)
                    {
                        if (!AreEqual(x.RatioGeom, y.RatioGeom, 0.000001))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (!AreEqual(x.RatioGeom, y.RatioGeom, 0.000001))
                    {
                        return false;
                    }
                }

                // Every remaining field must match: the same reinforcement diagram object, the
                // same model, then each value within its own tolerance (ratio 1e-6, diameter 1e-5,
                // Ec 1e-3, fctm 1).
                if (x.Reinforcement == y.Reinforcement)
                {
                    if (x.Model == y.Model)
                    {
                        if (AreEqual(x.Ratio, y.Ratio, 0.000001))
                        {
                            if (AreEqual(x.Diameter, y.Diameter, 0.00001))
                            {
                                if (AreEqual(x.Ec, y.Ec, 0.001))
                                {
                                    return AreEqual(x.Fctm, y.Fctm, 1);
                                }
                            }
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// Default comparer does not generate a fine hashcode.
            /// </summary>
            /// <param name="obj">Object.</param>
            /// <returns>Hash code of object.</returns>
            public int GetHashCode(ReinforcementData obj)
            {
                // The hash uses only the reinforcement's Id, so records that compare equal, which
                // share the same reinforcement object, always get the same hash. A reinforcement
                // that is not an IModelItem makes the cast yield null and this line throws.
                return (obj.Reinforcement as CI.DataModel.IModelItem).Id.GetHashCode();
            }

            /// <summary>
            /// The tolerance is absolute and the comparison inclusive: 2.0 and 2.0000005 are equal
            /// at 1e-6.
            /// </summary>
            private static bool AreEqual(double first, double second, double tolerance)
            {
                return Math.Abs(first - second) <= tolerance;
            }
        }
    }

    /// <summary>
    /// Class provides distances measured along the direction of concreting.
    /// </summary>
    internal class ConcretingDistanceCalculator
    {
        private readonly DirectionOfConcreting selectedDirectionOfConcreting;
        private readonly DRMember3D drMember3D;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectedDirectionOfConcreting">Direction of concreting.</param>
        /// <param name="drMember3D">Structural member.</param>
        public ConcretingDistanceCalculator(DirectionOfConcreting selectedDirectionOfConcreting, DRMember3D drMember3D)
        {
            this.selectedDirectionOfConcreting = selectedDirectionOfConcreting;
            this.drMember3D = drMember3D;
        }

        /// <summary>
        /// The function measures the distances from the given point to the meshes along the direction of concreting.
        /// </summary>
        /// <param name="start">Start point.</param>
        /// <param name="drMember3DGEne">3D member.</param>
        /// <param name="warrningMeshes">Meshes relevant for member in LUT warnings.</param>
        /// <param name="warnDist1">Sum of the distances in the direction of concreting and against it.</param>
        /// <param name="warnDist2">Angle of the member to the direction of concreting.</param>
        /// <returns>Distance against the direction of concreting.</returns>
        public double CalculateDistance(
            CI.Geometry3D.IPoint3D start,
            CI.Geometry3D.Segment3D drMember3DGEne,
            IList<CI.Geometry3D.ISurfaceMesh> warrningMeshes,
            out double warnDist1,
            out double warnDist2)
        {
            warnDist1 = 0;
            // A direction not listed below leaves this vector at its default value.
            CI.Geometry3D.Vector3D direction = new CI.Geometry3D.Vector3D();
            switch (selectedDirectionOfConcreting)
            {
                // Each direction value maps to the opposite unit vector of the axis it names, e.g.
                // DOCpCz gives (0, 0, -1).
                case DirectionOfConcreting.DOCpCz: direction.Set(0, 0, -1); break;
                case DirectionOfConcreting.DOCmCz: direction.Set(0, 0, 1); break;
                case DirectionOfConcreting.DOCpCy: direction.Set(0, -1, 0); break;
                case DirectionOfConcreting.DOCmCy: direction.Set(0, 1, 0); break;
                case DirectionOfConcreting.DOCpCx: direction.Set(-1, 0, 0); break;
                case DirectionOfConcreting.DOCmCx: direction.Set(1, 0, 0); break;
            }
            var directionReverse = -direction;
            double xDirDist = double.MaxValue,
                xDirDistReverse = double.MaxValue;
            CI.Geometry3D.IPoint3D intersectionPoint = default;
            // The result is not checked; the distance below is taken from whatever point the call
            // leaves in intersectionPoint.
            var isIntersecting = 
                ModelCreatorShellEx.IntersectLineSurface(warrningMeshes, start, direction, true, ref intersectionPoint, 1e-05);

            var vector = new CI.Geometry3D.Point3D(intersectionPoint) - new CI.Geometry3D.Point3D(start);
            double tmpDist = vector.Length();
            // The accumulator starts at double.MaxValue, so any hit shorter by more than 1e-05
            // replaces it.
            if (IsGreater(xDirDist, tmpDist, 1e-05))
                xDirDist = tmpDist;
            // The same mesh search is repeated against the direction of concreting, reusing
            // intersectionPoint.
            isIntersecting = 
                ModelCreatorShellEx.IntersectLineSurface(warrningMeshes, start, directionReverse, true, ref intersectionPoint, 1e-05);
            vector = new CI.Geometry3D.Point3D(intersectionPoint) - new CI.Geometry3D.Point3D(start);
            tmpDist = vector.Length();
            if (IsGreater(xDirDistReverse, tmpDist, 1e-05))
                xDirDistReverse = tmpDist;
            // Sum of both distances, e.g. 0.3 m along the direction plus 0.5 m against it gives
            // 0.8 m.
            warnDist1 = xDirDist + xDirDistReverse;
            CI.Geometry3D.Vector3D vectorMemb = new CI.Geometry3D.Point3D(drMember3DGEne.EndPoint) - new CI.Geometry3D.Point3D(drMember3DGEne.StartPoint);
            // Here * appears to be the vector product. Applying it twice gives a vector
            // perpendicular to the concreting direction, in the plane of the member and that
            // direction.
            CI.Geometry3D.Vector3D perpendicular = (direction * vectorMemb) * direction;
            // The result of | is passed directly to Acos, so it must lie in [-1, 1]. A value
            // outside that range gives NaN.
            warnDist2 = Math.Acos(perpendicular | vectorMemb);
            // Acos never returns more than PI, so this branch cannot change the value.
            if (warnDist2 > Math.PI)
            {
                warnDist2 = warnDist2 - Math.PI;
            }

            // Folds the angle into [0, PI/2]: for example, 2.0 rad becomes about 0.43 rad.
            if (warnDist2 > Math.PI / 2)
            {
                warnDist2 = warnDist2 - Math.PI / 2;
            }

            // Only the distance against the concreting direction is returned; the sum and the
            // angle are returned through the out parameters.
            return xDirDistReverse;
        }

        private static bool IsGreater(double value, double other, double tolerance)
        {
            return value - other > tolerance;
        }
    }

    /// <summary>
    /// Class providing partitioning of a segment into parts [in metres].
    /// </summary>
    internal class RangeSet
    {
        private double x1;
        private double x2;
        /// <summary>
        /// Starts empty; callers fill it through the internal setter or by adding to the list.
        /// </summary>
        private IList<Tuple<double, double>> parts;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xstart">Start in metres.</param>
        /// <param name="xend">End in metres.</param>
        public RangeSet(double xstart, double xend)
        {
            X1 = xstart;
            X2 = xend;
            Parts = new List<Tuple<double, double>>();
        }

        /// <summary>
        /// Gets the start of the tested segment [m].
        /// </summary>
        public double X1
        {
            get { return x1; }
            internal set { x1 = value; }
        }

        /// <summary>
        /// Gets the end of the tested segment [m].
        /// </summary>
        public double X2
        {
            get { return x2; }
            internal set { x2 = value; }
        }

        /// <summary>
        /// Gets the parts given by their limits.
        /// </summary>
        public IList<Tuple<double, double>> Parts
        {
            get { return parts; }
            internal set { parts = value; }
        }

        /// <summary>
        /// The function enables to find in the lines which part contains searched point.
        /// </summary>
        /// <param name="xpos">Tested point.</param>
        /// <returns>The part containing the point or null.</returns>
        public Tuple<double, double> FindPart(double xpos)
        {
            // Parts are tested in list order, so when parts overlap or share a limit, the first
            // matching part wins.
            foreach (var part in Parts)
            {
                double start, end;
                start = part.Item1;
                end = part.Item2;
                // The limits may be stored in either order; they are swapped locally and the
                // stored tuple is left unchanged.
                if (end < start)
                {
                    (start, end) = (end, start);
                }

                // Each end is widened by 0.0001 m. For the part (1.0, 2.0), a position of 2.00005
                // still matches.
                if (IsGreaterOrEqual(xpos, start, 0.0001) &&
                    IsLessOrEqual(xpos, end, 0.0001))
                {
                    // The original tuple is returned, with its limits in their original order.
                    return part;
                }
            }

            // If no part matches, or the list is empty, the result is null.
            return null;
        }

        private static bool IsGreaterOrEqual(double value, double limit, double tolerance)
        {
            return value >= limit - tolerance;
        }

        private static bool IsLessOrEqual(double value, double limit, double tolerance)
        {
            return value <= limit + tolerance;
        }
    }
}
