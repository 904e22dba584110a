namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    using System.Linq;

    /// <summary>
    /// Represents part of the space based on bounding box dimensions and offset from the top and bottom edges.
    /// </summary>
    internal class PlateBoundaryForInternalWeb : IPlateBoundaryForInternalWeb
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlateBoundaryForInternalWeb"/> class.
        /// </summary>
        /// <param name="boundingBoxHeight">The bounding box height.</param>
        /// <param name="topOffset">The offset from the top of bounding box.</param>
        /// <param name="bottomOffset">The offset from the bottom of bounding box.</param>
        public PlateBoundaryForInternalWeb(double boundingBoxHeight, double topOffset, double bottomOffset)
        {
            this.BoundingBoxHeight = boundingBoxHeight;
            this.TopOffset = topOffset;
            this.BottomOffset = bottomOffset;
        }

        /// <summary>
        /// Gets the height of bounding box.
        /// </summary>
        public double BoundingBoxHeight { get; private set; }

        /// <summary>
        /// Gets the offset on top.
        /// </summary>
        public double TopOffset { get; private set; }

        /// <summary>
        /// Gets the offset on bottom.
        /// </summary>
        public double BottomOffset { get; private set; }

        /// <summary>
        /// Gets the max plate height within this boundary.
        /// </summary>
        public double MaxPlateHeight
        {
            get
            {
                // Both offsets are taken off the box height; if they add up to more than the
                // height, the result is negative and no plate grid can pass a size check against
                // it.
                return this.BoundingBoxHeight - this.TopOffset - this.BottomOffset;
            }
        }

        /// <summary>
        /// Gets the max plate length within this boundary.
        /// <remarks>Consider as infinite.</remarks>
        /// </summary>
        public double MaxPlateLength
        {
            get
            {
                // Length is not bounded here; double.MaxValue makes any length comparison pass, so
                // only height restricts plates on the web.
                return double.MaxValue;
            }
        }
    }
}
