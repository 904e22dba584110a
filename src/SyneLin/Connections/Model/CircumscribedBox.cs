/*
 * Builds an axis-aligned box in a beam segment's local frame and lets callers ask which of its six
 * faces a line enters and leaves through. The constructor fixes the X range from the given bounds.
 * It then widens the Y and Z range from the cross-section plates' center lines and half
 * thicknesses, and from any solid points mapped into the local frame. While doing so it records
 * which plates lie flush on each long face, and wraps each face as a VirtualSurface. Query methods
 * use the same local coordinate system of the beam segment to map world lines into box space
 * before the ray test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// Box around segment from the beginning of the influence box to the end.
    /// Contains only plates influencing the segment.
    /// </summary>
    public partial class CircumscribedBox : BoundingBox3D, ICircumscribedBox
    {
        /// <summary>
        /// Face at MaximumValue.Z, normal +Z; holds the plates whose outer face lies on that plane.
        /// </summary>
        private VirtualSurface topSurface;
        private VirtualSurface bottomSurface;
        /// <summary>
        /// Left is the +Y face (MaximumValue.Y) and right is the -Y face (MinimumValue.Y), matching
        /// the assignments made at the end of initialization.
        /// </summary>
        private VirtualSurface leftSurface;
        private VirtualSurface rightSurface;
        /// <summary>
        /// Front and back are the X end planes; they are always built with an empty plate list.
        /// </summary>
        private VirtualSurface frontSurface;
        private VirtualSurface backSurface;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="beginX">Beginning of segment CBox.</param>
        /// <param name="endX">End of segment CBox.</param>
        /// <param name="plates">Referenced plates.</param>
        /// <param name="solids">List of solids</param>
        public CircumscribedBox(IConnectedBeam beamSegment, double beginX, double endX, IDictionary<ICssCenterLineSegment, Plates> plates, IList<ISolidBlock> solids)
        {
            // Assigned before initialization because the solid pass needs the beam's local
            // coordinate system.
            this.beamSegment = beamSegment;

            InitializeCircumscribedBoxFromConnection(beginX, endX, plates, solids);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="source">Source to create circumscribed box from.</param>
        public CircumscribedBox(CircumscribedBox source) : base(source)
        {
            // Each face is rebuilt from the source's face, and the beam reference is shared, so
            // both boxes answer queries in the same frame.
            this.topSurface = new VirtualSurface(source.topSurface);
            this.bottomSurface = new VirtualSurface(source.bottomSurface);
            this.leftSurface = new VirtualSurface(source.leftSurface);
            this.rightSurface = new VirtualSurface(source.rightSurface);
            this.frontSurface = new VirtualSurface(source.frontSurface);
            this.backSurface = new VirtualSurface(source.backSurface);
            this.beamSegment = source.beamSegment;
        }

        /// <summary>
        /// Copies the extents and faces of another box, passing plateConversionTable to each face,
        /// and binds the copy to a different beam, whose LCS is then used for all later queries.
        /// </summary>
        public CircumscribedBox(IConnectedBeam beam, CircumscribedBox source, IDictionary<int, IPlate> plateConversionTable) : base(source)
        {
            this.topSurface = new VirtualSurface(source.topSurface, plateConversionTable);
            this.bottomSurface = new VirtualSurface(source.bottomSurface, plateConversionTable);
            this.leftSurface = new VirtualSurface(source.leftSurface, plateConversionTable);
            this.rightSurface = new VirtualSurface(source.rightSurface, plateConversionTable);
            this.frontSurface = new VirtualSurface(source.frontSurface, plateConversionTable);
            this.backSurface = new VirtualSurface(source.backSurface, plateConversionTable);

            this.beamSegment = beam;
        }

        /// <summary>
        /// Innitialize baundary surfaces.
        /// </summary>
        /// <param name="beginX">Segment cbox beginning.</param>
        /// <param name="endX">Segment cbox end.</param>
        /// <param name="plates">List of referenced plates.</param>
        private void InitializeCircumscribedBoxFromConnection(double beginX, double endX, IDictionary<ICssCenterLineSegment, Plates> plates, IList<ISolidBlock> solids)
        {
            Point point = new Point();

            // Min/Max make the X range valid even when beginX is greater than endX.
            MinimumValue.X = Math.Min(beginX, endX);
            MaximumValue.X = Math.Max(beginX, endX);

            List<IPlate> topSurfacePlates = new List<IPlate>();
            List<IPlate> bottomSurfacePlates = new List<IPlate>();
            List<IPlate> leftSurfacePlates = new List<IPlate>();
            List<IPlate> rightSurfacePlates = new List<IPlate>();

            // With no plates the method stops here, so only the X range is set. Solids are
            // ignored, and all six surface fields stay null.
            if (plates == null)
            {
                return;
            }

            foreach (var item in plates)
            {
                // Only the first segment of each center line is used; its direction runs from the
                // geometry start point to that segment's end point.
                Vector direction = (Point)item.Key.Geometry.Segments[0].EndPoint - (Point)item.Key.Geometry.StartPoint;
                direction.Normalize();

                // Rotating the unit direction by 90° gives the plate's thickness direction. For a
                // vertical center line with direction (0,1), this is (-1,0), so offsetX is the
                // half thickness and offsetZ is 0. For a 45° line, each offset is about 0.707
                // times the half thickness.
                point = new Point(-1 * direction.Y, direction.X);
                double fDelta = .00001;

                // Half the plate thickness, projected onto the two cross-section axes below, gives
                // how far each plate face sticks out beyond its center line.
                double height = .5 * item.Key.Thickness;

                double offsetX = Math.Abs(point.X * height);
                double offsetZ = Math.Abs(point.Y * height);

                // Center lines whose first segment is not a LineSegment2D add nothing to the
                // extents or the surface lists.
                LineSegment2D centerLine = item.Key.Geometry.Segments[0] as LineSegment2D;
                if (centerLine != null)
                {
                    IdaComPoint2D startPoint = item.Key.Geometry.StartPoint;

                    // All plates under one key share the same geometry. The first plate widens the
                    // extents, and later plates either match the flush test and are appended, or
                    // change nothing.
                    foreach (var segmentPlate in item.Value)
                    {
                        // Cross-section X maps to box Y. A plate counts for the right face only if
                        // its center line is vertical, meaning start.X equals end.X. It is
                        // appended when its outer face (start.X - offsetX) already equals
                        // MinimumValue.Y, within fDelta.
                        if (MathUtils.EQ(startPoint.X, centerLine.EndPoint.X, fDelta) && MathUtils.EQ(MinimumValue.Y + offsetX, startPoint.X, fDelta))
                        {
                            rightSurfacePlates.Add(segmentPlate);
                        }
                        else
                        {
                            // A smaller Y extent means earlier right-face plates no longer touch
                            // the face, so the list is cleared. The current plate replaces them
                            // only if its center line is vertical. For example, a vertical web at
                            // X=-100 with thickness 10 lowers MinimumValue.Y to -105 whenever the
                            // current value is above that.
                            if (MinimumValue.Y > startPoint.X - offsetX)
                            {
                                rightSurfacePlates.Clear();
                                MinimumValue.Y = startPoint.X - offsetX;

                                if (MathUtils.EQ(startPoint.X, centerLine.EndPoint.X, fDelta))
                                {
                                    rightSurfacePlates.Add(segmentPlate);
                                }
                            }

                            // The end point is tested as well, because for slanted or horizontal
                            // lines either end can be the outermost. A horizontal line has offsetX
                            // 0, so its extents are just its end X values.
                            if (MinimumValue.Y > centerLine.EndPoint.X - offsetX)
                            {
                                rightSurfacePlates.Clear();
                                MinimumValue.Y = centerLine.EndPoint.X - offsetX;

                                if (MathUtils.EQ(startPoint.X, centerLine.EndPoint.X, fDelta))
                                {
                                    rightSurfacePlates.Add(segmentPlate);
                                }
                            }
                        }

                        // Mirror of the right-face logic for MaximumValue.Y, using the outer face
                        // start.X + offsetX.
                        if (MathUtils.EQ(startPoint.X, centerLine.EndPoint.X, fDelta) && MathUtils.EQ(MaximumValue.Y - offsetX, startPoint.X, fDelta))
                        {
                            leftSurfacePlates.Add(segmentPlate);
                        }
                        else
                        {
                            if (MaximumValue.Y < startPoint.X + offsetX)
                            {
                                leftSurfacePlates.Clear();
                                MaximumValue.Y = startPoint.X + offsetX;

                                if (MathUtils.EQ(startPoint.X, centerLine.EndPoint.X, fDelta))
                                {
                                    leftSurfacePlates.Add(segmentPlate);
                                }
                            }

                            if (MaximumValue.Y < centerLine.EndPoint.X + offsetX)
                            {
                                leftSurfacePlates.Clear();
                                MaximumValue.Y = centerLine.EndPoint.X + offsetX;

                                if (MathUtils.EQ(startPoint.X, centerLine.EndPoint.X, fDelta))
                                {
                                    leftSurfacePlates.Add(segmentPlate);
                                }
                            }
                        }

                        // Cross-section Y maps to box Z. Flush plates here need a horizontal
                        // center line (start.Y equals end.Y), and the offset used is offsetZ.
                        if (MathUtils.EQ(startPoint.Y, centerLine.EndPoint.Y, fDelta) && MathUtils.EQ(MinimumValue.Z + offsetZ, startPoint.Y, fDelta))
                        {
                            bottomSurfacePlates.Add(segmentPlate);
                        }
                        else
                        {
                            if (MinimumValue.Z > startPoint.Y - offsetZ)
                            {
                                bottomSurfacePlates.Clear();
                                MinimumValue.Z = startPoint.Y - offsetZ;

                                if (MathUtils.EQ(startPoint.Y, centerLine.EndPoint.Y, fDelta))
                                {
                                    bottomSurfacePlates.Add(segmentPlate);
                                }
                            }

                            if (MinimumValue.Z > centerLine.EndPoint.Y - offsetZ)
                            {
                                bottomSurfacePlates.Clear();
                                MinimumValue.Z = centerLine.EndPoint.Y - offsetZ;

                                if (MathUtils.EQ(startPoint.Y, centerLine.EndPoint.Y, fDelta))
                                {
                                    bottomSurfacePlates.Add(segmentPlate);
                                }
                            }
                        }

                        // Mirror of the bottom-face logic for MaximumValue.Z, using start.Y +
                        // offsetZ.
                        if (MathUtils.EQ(startPoint.Y, centerLine.EndPoint.Y, fDelta) && MathUtils.EQ(MaximumValue.Z - offsetZ, startPoint.Y, fDelta))
                        {
                            topSurfacePlates.Add(segmentPlate);
                        }
                        else
                        {
                            if (MaximumValue.Z < startPoint.Y + offsetZ)
                            {
                                topSurfacePlates.Clear();
                                MaximumValue.Z = startPoint.Y + offsetZ;

                                if (MathUtils.EQ(startPoint.Y, centerLine.EndPoint.Y, fDelta))
                                {
                                    topSurfacePlates.Add(segmentPlate);
                                }
                            }

                            if (MaximumValue.Z < centerLine.EndPoint.Y + offsetZ)
                            {
                                topSurfacePlates.Clear();
                                MaximumValue.Z = centerLine.EndPoint.Y + offsetZ;

                                if (MathUtils.EQ(startPoint.Y, centerLine.EndPoint.Y, fDelta))
                                {
                                    topSurfacePlates.Add(segmentPlate);
                                }
                            }
                        }
                    }
                }
            }


            // Solid points only widen the box. They never add plates to a face list, so a face
            // moved outward by a solid keeps the plates found in the plate pass.
            if (solids != null)
            {
                if (solids.Any())
                {
                    // Solid vertices are in the global frame; transforming them by the beam's LCS
                    // puts them in the same frame as the plate extents.
                    var lcs = LocalCoordinateSystem.Get(beamSegment);

                    foreach (var solidBlock in solids)
                    {
                        foreach (var point3D in solidBlock.Geometry.Points)
                        {
                            Add(lcs.Transform(point3D));
                        }
                    }
                }
            }

            // Faces are created only after every extent update, so each plane sits at the final
            // extent, including any growth from solids.
            topSurface = new VirtualSurface(new Point3D(0, 0, MaximumValue.Z), new Vector3D(0, 0, 1), topSurfacePlates);
            bottomSurface = new VirtualSurface(new Point3D(0, 0, MinimumValue.Z), new Vector3D(0, 0, -1), bottomSurfacePlates);
            leftSurface = new VirtualSurface(new Point3D(0, MaximumValue.Y, 0), new Vector3D(0, 1, 0), leftSurfacePlates);
            rightSurface = new VirtualSurface(new Point3D(0, MinimumValue.Y, 0), new Vector3D(0, -1, 0), rightSurfacePlates);

            // The X end planes use the begin/end range and carry no plates.
            frontSurface = new VirtualSurface(new Point3D(MinimumValue.X, 0, 0), new Vector3D(-1, 0, 0), new List<IPlate>());
            backSurface = new VirtualSurface(new Point3D(MaximumValue.X, 0, 0), new Vector3D(1, 0, 0), new List<IPlate>());
        }

        /// <summary>
        /// Gets top surface of the circumscribed box.
        /// </summary>  
        /// <value>Top surface of the circumscribed box.</value>
        public IVirtualSurface TopSurface
        {
            get
            {
                return topSurface;
            }
        }

        /// <summary>
        /// Gets bottom surface of the circumscribed box.
        /// </summary>
        /// <value>Bottom surface of the circumscribed box.</value>
        public IVirtualSurface BottomSurface
        {
            get
            {
                return bottomSurface;
            }
        }

        /// <summary>
        /// Gets left surface of the circumscribed box.
        /// </summary>
        /// <value>Left surface of the circumscribed box.</value>
        public IVirtualSurface LeftSurface
        {
            get
            {
                return leftSurface;
            }
        }


        /// <summary>
        /// Gets right surface of the circumscribed box.
        /// </summary>
        /// <value>Right surface of the circumscribed box.</value>
        public IVirtualSurface RightSurface
        {
            get
            {
                return rightSurface;
            }
        }

        /// <summary>
        /// Gets front surface of the circumscribed box.
        /// </summary>
        /// <value>Front surface of the circumscribed box.</value>
        public IVirtualSurface FrontSurface
        {
            get
            {
                return frontSurface;
            }
        }

        /// <summary>
        /// Gets back surface of the circumscribed box.
        /// </summary>
        /// <value>Back surface of the circumscribed box.</value>
        public IVirtualSurface BackSurface
        {
            get
            {
                return backSurface;
            }
        }

        /// <summary>
        /// Gets width of the cicumscribed box.
        /// </summary>
        double ICircumscribedBox.Width
        {
            get
            {
                // Explicit interface members forward to the base box's Width, Height and Length.
                return this.Width;
            }
        }

        /// <summary>
        /// Gets height of the cicumscribed box.
        /// </summary>
        double ICircumscribedBox.Height
        {
            get
            {
                return this.Height;
            }
        }

        /// <summary>
        /// Gets length of the cicumscribed box.
        /// </summary>
        double ICircumscribedBox.Length
        {
            get
            {
                return this.Length;
            }
        }

        /// <summary>
        /// Exposes the base box's corner points through the interface; callers get the same objects
        /// that Translate and InflateInLocalX change.
        /// </summary>
        IPoint3D ICircumscribedBox.MinimumValue
        {
            get
            {
                return MinimumValue;
            }
        }

        IPoint3D ICircumscribedBox.MaximumValue
        {
            get
            {
                return MaximumValue;
            }
        }

        /// <summary>
        /// Evaluated on every access; the same transform is used by the constructor and by both
        /// intersection queries.
        /// </summary>
        public IMatrix44 LCS => LocalCoordinateSystem.Get(beamSegment);

        /// <summary>
        /// The beam whose local coordinate system defines the box axes.
        /// </summary>
        private readonly IConnectedBeam beamSegment;

        /// <summary>
        /// Gets intersections with the surfaces for given line.
        /// First item is beginning and second is end.
        /// </summary>
        /// <param name="point">Point of the line.</param>
        /// <param name="direction">Direction of the line.</param>
        /// <returns>Intersections with the surface.</returns>
        public IVirtualSurface[] GetIntersectedSurfaces(Point3D point, Vector3D direction)
        {
            // Point and direction are mapped into the local frame because the box extents are
            // stored there.
            Point3D p = (LocalCoordinateSystem.Get(beamSegment)).Transform(point);
            Vector3D v = (LocalCoordinateSystem.Get(beamSegment)).Transform(direction);
            Ray raycast = new Ray(p, v);
            Point3D start;
            Point3D end;
            // On a hit, Tmin and Tmax of the ray give the entry and exit points. Each is mapped to
            // a face by GetSurface. If there is no hit, the whole result is null.
            if (Intersects(this, ref raycast))
            {
                IVirtualSurface[] info = new IVirtualSurface[2];
                start = Ray.GetPointOnRay(ref p, ref v, raycast.Tmin);

                // An entry can be null when the computed point lies on no face within GetSurface's
                // tolerance.
                info[0] = GetSurface(ref start);

                end = Ray.GetPointOnRay(ref p, ref v, raycast.Tmax);
                info[1] = GetSurface(ref end);

                return info;
            }

            return null;
        }

        /// <summary>
        /// Gets intersections with the surfaces for given line.
        /// First item is beginning and second is end.
        /// </summary>
        /// <param name="straighLine">The line.</param>
        /// <returns>Intersections with the surface.</returns>
        public IVirtualSurface[] GetIntersectedSurfaces(StraightLine straighLine)
        {
            // Same steps as the point-and-direction overload, taking both values from the
            // StraightLine.
            Point3D p = (LocalCoordinateSystem.Get(beamSegment)).Transform(straighLine.Point);
            Vector3D v = (LocalCoordinateSystem.Get(beamSegment)).Transform(straighLine.Direction);
            Ray raycast = new Ray(p, v);
            Point3D start;
            Point3D end;
            if (Intersects(this, ref raycast))
            {
                IVirtualSurface[] info = new IVirtualSurface[2];
                start = Ray.GetPointOnRay(ref p, ref v, raycast.Tmin);

                info[0] = GetSurface(ref start);

                end = Ray.GetPointOnRay(ref p, ref v, raycast.Tmax);
                info[1] = GetSurface(ref end);

                return info;
            }

            return null;
        }

        /// <summary>
        /// Moves circumscribed box to the specific direction.
        /// </summary>
        /// <param name="vect">Direction to move ciscumscribed box.</param>
        public void Translate(Vector3D vect)
        {
            // Only the two corner points move. The six VirtualSurface objects keep the planes set
            // when they were built, while GetSurface compares against the moved extents.
            Rectangle.Translate(MinimumValue, ref vect);
            Rectangle.Translate(MaximumValue, ref vect);
        }

        /// <summary>
        /// Inflates in X.
        /// </summary>
        public void InflateInLocalX(double extension = 5.0)
        {
            // The copy keeps MinimumValue's Y and Z, so the added points stay inside the existing
            // Y/Z range and only the X range changes.
            CI.Geometry3D.Point3D temp = new CI.Geometry3D.Point3D(MinimumValue);
            temp.X = temp.X - extension;
            Add(temp);
            // The Y and Z of temp are reused while X is set past the far end. With an X range of
            // 0..200 and the default 5, the points added are at X=-5 and X=205.
            temp.X = MaximumValue.X + extension;
            Add(temp);
        }

        /// <summary>
        /// Get surface by found intersection point.
        /// </summary>
        /// <param name="intersection">Given intersection.</param>
        /// <returns>Surface for intersection point.</returns>
        private IVirtualSurface GetSurface(ref Point3D intersection)
        {
            // Faces are checked in a fixed order: Y faces, then Z faces, then X faces. At an edge
            // or corner, the earlier face wins. For example, a point with Y at the minimum and Z
            // at the maximum returns the right surface.
            if (MathUtils.EQ(intersection.Y, MinimumValue.Y, 1E-10))
                return rightSurface;
            else if (MathUtils.EQ(intersection.Y, MaximumValue.Y, 1E-10))
                return leftSurface;

            else if (MathUtils.EQ(intersection.Z, MaximumValue.Z, 1E-10))
                return topSurface;
            else if (MathUtils.EQ(intersection.Z, MinimumValue.Z, 1E-10))
                return bottomSurface;

            else if (MathUtils.EQ(intersection.X, MinimumValue.X, 1E-10))
                return frontSurface;
            else if (MathUtils.EQ(intersection.X, MaximumValue.X, 1E-10))
                return backSurface;

            // Returned when the point matches no extent within the absolute tolerance of 1E-10.
            return null;
        }
    }
}
