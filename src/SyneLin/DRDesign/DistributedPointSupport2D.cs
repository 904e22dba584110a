using System.Windows;
using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A point support of a 2D design model spread over a bearing polygon.
    /// </summary>
    public class DistributedPointSupport2D : Support
    {
        /// <summary>The point the support is placed at.</summary>
        public Point2D Point { get; set; }

        public Point2D Position { get => Point; set => Point = value; }

        /// <summary>Id of the member part the support bears on.</summary>
        public int MemberPartId { get; set; }

        /// <summary>Direction of the support's axis in the model plane.</summary>
        public Vector Direction2DVect { get; set; }

        /// <summary>Length of the edge section the support is spread over [m].</summary>
        public double SectionLength { get; set; }

        public double ArmLength { get; set; }

        public double GammaRC { get; set; }

        public bool ShowAllConnectionSolutions { get; set; }

        public bool UniformReinforcementArea { get; set; }

        public double AllowedBearingPlateOverhangWidth { get; set; }

        public double AllowedBearingPlateOverhangPercent { get; set; }

        /// <summary>Number of the support line the support belongs to.</summary>
        public int LineNumber { get; set; }

        /// <summary>The polygon the support force is spread over.</summary>
        public IPolygon2D SupportPolygon { get; set; }

        public IPolygon2D GetContour()
        {
            return SupportPolygon;
        }

        /// <summary>The convex hull of the support polygon, anticlockwise; null without one.</summary>
        public IPolygon2D ConvexOuterBound => SupportPolygon == null ? null : ConvexHull2D.Of(SupportPolygon);

        /// <summary>The support restrains the warping of the part it bears on.</summary>
        public bool IsWarping { get; set; }

        /// <summary>The check of the connection solution has been done.</summary>
        public bool SolutionConnectionCheckCompleted { get; set; }

        /// <summary>The solid the support spreads into its member through (faces and their areas).</summary>
        public SyneLin.DRDesign.Commands.DistributedSupportGeometry Geometry { get; set; }
    }
}
