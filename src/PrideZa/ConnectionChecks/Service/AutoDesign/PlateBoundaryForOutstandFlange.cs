namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    using System.Linq;

    /// <summary>
    /// Represents part of the space within which can be placed a plate from the outstand flange.
    /// It is given based on the web section dimensions by plate max height and flange width and offset.
    /// It is valid for either the inner or the outer flange face.
    /// </summary>
    internal class PlateBoundaryForOutstandFlange : IPlateBoundaryForOutstandFlange
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlateBoundaryForOutstandFlange"/> class.
        /// </summary>
        /// <param name="maxPlateHeightForInnerSurface">The maximum plate height for inner surface.</param>
        /// <param name="maxPlateHeightForOuterSurface">The maximum plate height for outer surface.</param>
        /// <param name="flangeWidth">The flange width.</param>
        public PlateBoundaryForOutstandFlange(double maxPlateHeightForInnerSurface, double maxPlateHeightForOuterSurface, double flangeWidth)
        {
            this.MaxPlateHeightForInnerSurface = maxPlateHeightForInnerSurface;
            this.MaxPlateHeightForOuterSurface = maxPlateHeightForOuterSurface;
            this.FlangeWidth = flangeWidth;
        }

        /// <summary>
        /// Gets the flange width.
        /// </summary>
        public double FlangeWidth { get; private set; }

        /// <summary>
        /// Gets the max height of plate for inner surface.
        /// </summary>
        public double MaxPlateHeightForInnerSurface { get; private set; }

        /// <summary>
        /// Gets the max height of plate for outer surface.
        /// </summary>
        public double MaxPlateHeightForOuterSurface { get; private set; }

        /// <summary>
        /// Gets the max plate height within this boundary.
        /// </summary>
        public double MaxPlateHeight
        {
            // Taking the smaller of the two heights lets one plate size suit both the inner and
            // the outer flange face. For inner 120 and outer 150 this returns 120.
            get { return new double[] { this.MaxPlateHeightForInnerSurface, this.MaxPlateHeightForOuterSurface }.Min(); }
        }

        /// <summary>
        /// Gets the max plate length within this boundary.
        /// <remarks>Consider as infinite.</remarks>
        /// </summary>
        public double MaxPlateLength
        {
            get
            {
                // Length is left unbounded with double.MaxValue; FlangeWidth is not used to limit
                // it here.
                return double.MaxValue;
            }
        }
    }
}
