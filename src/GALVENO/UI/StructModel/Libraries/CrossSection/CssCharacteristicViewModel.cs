using CI.Geometry2D;
using System.Windows;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
    /// <summary>
    /// View model for CssCharacteristic
    /// </summary>
    public class CssCharacteristicViewModel
    {
        /// <summary>
        /// Implementation of ICssCharacteristics
        /// </summary>
        private ICssCharacteristics characteristics;

        /// <summary>
        /// Minimum X coordinate of the bounds if set
        /// </summary>
        private double? x1;

        /// <summary>
        /// Maximum X coordinate of the bounds if set
        /// </summary>
        private double? x2;

        /// <summary>
        /// Minimum Y coordinate of the bounds if set
        /// </summary>
        private double? y1;

        /// <summary>
        /// Maximum Y coordinate of the bounds if set
        /// </summary>
        private double? y2;

        /// <summary>
        /// Creates a view model of a cross-section characteristic; bounds used for drawing are not retrieved
        /// </summary>
        /// <param name="characteristics">Characteristics of the cross-section</param>
        public CssCharacteristicViewModel(ICssCharacteristics characteristics)
        {
            // The reference is kept rather than copied, so every getter reflects the current state
            // of the characteristics object. A null argument is accepted here and only fails when
            // a characteristic property is first read.
            this.characteristics = characteristics;

            // All four bounds stay null together, so a caller can test any one of them to know
            // whether drawing bounds were supplied.
            x1 = null;
            x2 = null;
            y1 = null;
            y2 = null;
        }

        /// <summary>
        /// Creates a view model of a cross-section characteristic
        /// </summary>
        /// <param name="characteristics">Characteristics of the cross-section</param>
        /// <param name="bounds">Bounds retrieved from a cross-section geometry</param>
        public CssCharacteristicViewModel(ICssCharacteristics characteristics, Rect bounds)
        {
            this.characteristics = characteristics;

            // Rect uses screen-style axes where Y grows downward, so Top is the smaller Y and maps
            // to the minimum y1, Bottom to the maximum y2. An empty Rect has infinite or
            // negative-infinity edges, and those values are stored as they are.
            this.x1 = bounds.Left;
            this.x2 = bounds.Right;
            this.y1 = bounds.Top;
            this.y2 = bounds.Bottom;
        }

        /// <summary>
        /// Creates a view model of a cross-section characteristic
        /// </summary>
        /// <param name="characteristics">Characteristics of the cross-section</param>
        /// <param name="x1">Minimum X coordinate of the outer point of a cross-section</param>
        /// <param name="x2">Maximum X coordinate of the outer point of a cross-section</param>
        /// <param name="y1">Minimum Y coordinate of the outer point of a cross-section</param>
        /// <param name="y2">Maximum Y coordinate of the outer point of a cross-section</param>
        public CssCharacteristicViewModel(ICssCharacteristics characteristics, double x1, double x2, double y1, double y2)
        {
            this.characteristics = characteristics;

            // The values are stored without checking that x1 <= x2 or y1 <= y2; the caller is
            // responsible for passing minimum before maximum.
            this.x1 = x1;
            this.x2 = x2;
            this.y1 = y1;
            this.y2 = y2;
        }

        /// <summary>
        /// Bounded characteristic if cross-section
        /// </summary>
        public ICssCharacteristics Characteristics
        {
            get { return characteristics; }
        }

        /// <summary>
        /// Cross-section characteristic; cross-section area
        /// </summary>
        public double A
        {
            // All characteristic properties read through on each access and hold no cached value,
            // so the displayed numbers are only as current as the underlying object.
            get { return characteristics.A; }
        }

        /// <summary>
        /// Cross-section characteristic; the section's statical moment about horizontal axis
        /// </summary>
        public double Sx
        {
            get { return characteristics.Sx; }
        }

        /// <summary>
        /// Cross-section characteristic; the section's statical moment about vertical axis
        /// </summary>
        public double Sy
        {
            get { return characteristics.Sy; }
        }

        /// <summary>
        /// Cross-section characteristic; the section's inertia about horizontal axis
        /// </summary>
        public double Ix
        {
            get { return characteristics.Ix; }
        }

        /// <summary>
        /// Cross-section characteristic; the section's inertia about vertical axis
        /// </summary>
        public double Iy
        {
            get { return characteristics.Iy; }
        }

        /// <summary>
        /// Centre of gravity X coordinate, passed through from the characteristics.
        /// </summary>
        public double Cgx
        {
            get { return characteristics.Cgx; }
        }

        public double Cgy
        {
            get { return characteristics.Cgy; }
        }

        /// <summary>
        /// Radius of gyration about the X axis, passed through from the characteristics.
        /// </summary>
        public double Rgx
        {
            get { return characteristics.Rgx; }
        }

        public double Rgy
        {
            get { return characteristics.Rgy; }
        }

        /// <summary>
        /// Minimum X coordinate of the bounds if set
        /// </summary>
        public double? X1
        {
            // Null means the instance was built without bounds; it does not mean a zero
            // coordinate.
            get { return x1; }
        }

        /// <summary>
        /// Maximum X coordinate of the bounds if set
        /// </summary>
        public double? X2
        {
            get { return x2; }
        }

        /// <summary>
        /// Minimum Y coordinate of the bounds if set
        /// </summary>
        public double? Y1
        {
            get { return y1; }
        }

        /// <summary>
        /// Maximum Y coordinate of the bounds if set
        /// </summary>
        public double? Y2
        {
            get { return y2; }
        }
    }
}
