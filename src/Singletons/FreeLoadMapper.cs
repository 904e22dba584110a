using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Geometry3D;

namespace Singletons
{
    /// <summary>
    /// Transforms point mesh to fem mesh by physical coordinates.
    /// </summary>
    internal sealed class FreeLoadMapper: IDisposable
    {
        /// <summary>
        /// A valuable in Point or on the Element.
        /// </summary>
        internal sealed class PointLoad
        {
            /// <summary>
            /// Point and value are kept as given, without copying or checks.
            /// </summary>
            private IPoint3D _point;
            private double _value;

            /// <summary>
            /// A valuable in Point or on the Element.
            /// </summary>
            public PointLoad(IPoint3D point, double value)
            {
                _point = point;
                _value = value;
            }

            /// <summary>
            /// Point
            /// </summary>
            public IPoint3D Point => _point;

            /// <summary>
            /// Value
            /// </summary>
            public double Value => _value;
        }

        /// <summary>
        /// A valuable on the element.
        /// </summary>
        internal sealed class EdgeLoad
        {
            private IPoint3D _point1;
            private IPoint3D _point2;
            private double _value1;
            private double _value2;

            /// <summary>
            /// A valuable in Point or on the Element.
            /// </summary>
            public EdgeLoad(IPoint3D point1, IPoint3D point2, double value1, double value2)
            {
                // Value1 belongs to Point1 and Value2 to Point2. They are passed in that pairing
                // to AddValuesOnLine.
                _point1 = point1;
                _value1 = value1;
                _point2 = point2;
                _value2 = value2;
            }

            /// <summary>
            /// Point1
            /// </summary>
            public IPoint3D Point1 => _point1;

            /// <summary>
            /// Point2
            /// </summary>
            public IPoint3D Point2 => _point2;

            /// <summary>
            /// Value1
            /// </summary>
            public double Value1 => _value1;

            /// <summary>
            /// Value2
            /// </summary>
            public double Value2 => _value2;
        }



        /// <summary>
        /// A valuable in triangle points.
        /// </summary>
        internal sealed class TriangleLoad
        {
            private IPoint3D _point1;
            private IPoint3D _point2;
            private IPoint3D _point3;
            private double _value1;
            private double _value2;
            private double _value3;

            /// <summary>
            /// A valuable in Point or on the Element.
            /// </summary>
            public TriangleLoad(IPoint3D point1, IPoint3D point2, IPoint3D point3, double value1, double value2, double value3)
            {
                // Each value is paired with the point of the same number when passed to
                // AddValuesOnTriangle.
                _point1 = point1;
                _value1 = value1;
                _point2 = point2;
                _value2 = value2;
                _point3 = point3;
                _value3 = value3;
            }

            /// <summary>
            /// Point1
            /// </summary>
            public IPoint3D Point1 => _point1;

            /// <summary>
            /// Point2
            /// </summary>
            public IPoint3D Point2 => _point2;

            /// <summary>
            /// Point3
            /// </summary>
            public IPoint3D Point3 => _point3;

            /// <summary>
            /// Value1
            /// </summary>
            public double Value1 => _value1;

            /// <summary>
            /// Value2
            /// </summary>
            public double Value2 => _value2;

            /// <summary>
            /// Value3
            /// </summary>
            public double Value3 => _value3;
        }



        /// <summary>
        /// Holds the loads added during one ComputeForces call. The values are cleared at the end
        /// of each call and the mesher is disposed together with this mapper.
        /// </summary>
        readonly WelmeVan.AnalysisFreeLoad _mesher;
        bool _disposedValue;
        readonly object _syncLock = new object();

        /// <summary>
        /// Creates mesher by the lists of points and 2D elements.
        /// </summary>
        /// <param name="points">Mesh points</param>
        /// <param name="mesh">Mesh 2D elements</param>
        /// <param name="mehsUnit">Mesh unit</param>
        public FreeLoadMapper(IList<IPoint3D> points,
            IList<IFemElement2D> mesh,
            int mehsUnit)
        {
            // The mesher is built once from the points and elements. Every ComputeForces call maps
            // loads onto this same mesh.
            _mesher = new WelmeVan.AnalysisFreeLoad(points, mesh, mehsUnit);
        }

        /// <summary>
        /// Connects a value to mesh and create cumulative forces on nodes of the mesh.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="meshUnit"></param>
        /// <param name="elasticModul"></param>
        /// <returns></returns>
        public IList<ForceInNode> ComputeForces(PointLoad value, int meshUnit, double elasticModul)
        {
            List<PointLoad> list = new List<PointLoad>();
            list.Add(value);
            // The single load is wrapped in a list. The other two kinds are passed as null and
            // skipped.
            return ComputeForces(list, null, null, meshUnit, elasticModul);
        }

        /// <summary>
        /// Connects values to mesh and create cumulative forces on nodes of the mesh.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="meshUnit"></param>
        /// <param name="elasticModul"></param>
        /// <returns></returns>
        public IList<ForceInNode> ComputeForces(IList<PointLoad> values, int meshUnit, double elasticModul)
        {
            return ComputeForces(values, null, null, meshUnit, elasticModul);
        }

        /// <summary>
        /// Connects a value to mesh and create cumulative forces on nodes of the mesh.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="meshUnit"></param>
        /// <param name="elasticModul"></param>
        /// <returns></returns>
        public IList<ForceInNode> ComputeForces(EdgeLoad value, int meshUnit, double elasticModul)
        {
            List<EdgeLoad> list = new List<EdgeLoad>();
            list.Add(value);
            return ComputeForces(null, list, null, meshUnit, elasticModul);
        }

        /// <summary>
        /// Connects values to mesh and create cumulative forces on nodes of the mesh.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="meshUnit"></param>
        /// <param name="elasticModul"></param>
        /// <returns></returns>
        public IList<ForceInNode> ComputeForces(IList<EdgeLoad> values, int meshUnit, double elasticModul)
        {
            return ComputeForces(null, values, null, meshUnit, elasticModul);
        }

        /// <summary>
        /// Connects a value to mesh and create cumulative forces on nodes of the mesh.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="meshUnit"></param>
        /// <param name="elasticModul"></param>
        /// <returns></returns>
        public IList<ForceInNode> ComputeForces(TriangleLoad value, int meshUnit, double elasticModul)
        {
            List<TriangleLoad> list = new List<TriangleLoad>();
            list.Add(value);
            return ComputeForces(null, null, list, meshUnit, elasticModul);
        }

        /// <summary>
        /// Connects values to mesh and create cumulative forces on nodes of the mesh.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="meshUnit"></param>
        /// <param name="elasticModul"></param>
        /// <returns></returns>
        public IList<ForceInNode> ComputeForces(IList<TriangleLoad> values, int meshUnit, double elasticModul)
        {
            return ComputeForces(null, null, values, meshUnit, elasticModul);
        }

        /// <summary>
        /// Connects values to mesh and create cumulative forces on nodes of the mesh.
        /// </summary>
        /// <param name="pointValues"></param>
        /// <param name="twoPointValues"></param>
        /// <param name="threePointValues"></param>
        /// <param name="meshUnit"></param>
        /// <param name="elasticModul"></param>
        /// <returns></returns>
        public IList<ForceInNode> ComputeForces(IList<PointLoad> pointValues,
            IList<EdgeLoad> twoPointValues,
            IList<TriangleLoad> threePointValues,
            int meshUnit,
            double elasticModul)
        {
            // Stays null only when an exception is thrown, and then nothing is returned.
            IList<ForceInNode> result = null;
            // The mesher holds loads between the Add calls and GetForceInNodes. Without the lock,
            // two concurrent calls would add into the same state and each would get the other's
            // loads in its forces.
            lock (_syncLock)
            {
                try
                {
                    // A null list is skipped, which lets the single-kind overloads pass null for
                    // the kinds they do not use.
                    if (pointValues != null)
                    {
                        foreach (var value in pointValues)
                        {
                            _mesher.AddValuesOnPoint(value.Point, value.Value, meshUnit);
                        }
                    }

                    if (twoPointValues != null)
                    {
                        foreach (var value in twoPointValues)
                        {
                            _mesher.AddValuesOnLine(value.Point1, value.Point2, value.Value1, value.Value2, meshUnit);
                        }
                    }

                    if (threePointValues != null)
                    {
                        foreach (var value in threePointValues)
                        {
                            _mesher.AddValuesOnTriangle(value.Point1, value.Point2, value.Point3, value.Value1, value.Value2, value.Value3, meshUnit);
                        }
                    }

                    // ToList builds the result before the finally block clears the mesher values,
                    // so the returned list stays whole after the clear.
                    result = _mesher.GetForceInNodes(meshUnit, elasticModul).Select(x => x as ForceInNode).ToList();
                }
                finally
                {
                    // Runs even when adding or computing throws, so loads left from a failed call
                    // never leak into the next one. Every call therefore starts from an empty set
                    // of values for that mesh unit.
                    _mesher.DeleteValues(meshUnit);
                }
            }

            return result;
        }


        /// <summary>
        /// Disposable
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            // There is no finalizer here, and only the managed mesher is released.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposable
        /// </summary>

        private void Dispose(bool disposing)
        {
            // Dispose only runs once. Later calls do nothing.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    try
                    {
                        _mesher.Dispose();
                    }
                    finally
                    {
                        // The mapper is marked disposed even if disposing the mesher throws, so a
                        // second Dispose does not try again.
                        _disposedValue = true;
                    }
                    
                }
                
            }
        }


        /// <summary>
        /// Writes an external mesh to a file in input of a disk model.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="points"></param>
        /// <param name="mesh"></param>
        public static void WriteMeshFile(string filename, IList<IPoint3D> points, IList<IFemElement2D> mesh)
        {
            int pointCount = points.Count();
            // Coordinates are stored in two blocks: all X values first, then all Y values. With 3
            // points, X sits at indices 0..2 and Y at 3..5.
            double[] pointValues = new double[pointCount * 2];
            int edgeCount = mesh.Count();
            // Node numbers are stored as four blocks of edgeCount entries, one block per element
            // corner. With 2 elements, the i nodes are at 0..1, j at 2..3, k at 4..5 and l at
            // 6..7.
            int[] edgeValues = new int[edgeCount * 4];

            IDictionary<int, int> dic_num_i = new Dictionary<int, int>();
            for (int k = 0; k < points.Count(); k++)
            {
                // Every point must be a Point3D. Any other IPoint3D gives null here, and reading X
                // then throws.
                Point3D p1 = points[k] as Point3D;

                pointValues[k] = p1.X;
                pointValues[pointCount + k] = p1.Y;

                if (!dic_num_i.ContainsKey(p1.Id))
                {
                    // File node numbers are 1-based positions in points. If two points share an
                    // Ident, the first one keeps the number and later ones are ignored.
                    dic_num_i.Add(p1.Id, k + 1);
                }
            }

            int ni = 0;
            int nj = 0;
            int nk = 0;
            int nl = 0;

            for (int k = 0; k < mesh.Count(); k++)
            {
                IFemElement2D e1 = mesh[k];

                // A node id not found among the points is written as 0. Since real numbers start
                // at 1, 0 never collides with an existing node.
                if (!dic_num_i.TryGetValue(e1.Node_i, out ni))
                    ni = 0;

                if (!dic_num_i.TryGetValue(e1.Node_j, out nj))
                    nj = 0;

                if (!dic_num_i.TryGetValue(e1.Node_k, out nk))
                    nk = 0;

                if (!e1.IsTriangular())
                {
                    if (!dic_num_i.TryGetValue(e1.Node_l, out nl))
                        nl = 0;
                }
                else
                {
                    nl = nk;
                }

                // The slot for element k in each block is the block start plus k, which matches
                // how they are read back when writing.
                edgeValues[k] = ni;
                edgeValues[edgeCount + k] = nj;
                edgeValues[edgeCount * 2 + k] = nk;
                edgeValues[edgeCount * 3 + k] = nl;
            }

            // Creates or overwrites the file. Points are written one per line as "X Y" in point
            // order, so line n of the block is node number n.
            using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(filename))
            {
                streamWriter.WriteLine(String.Format("NOD  {0}  2", pointCount));
                streamWriter.WriteLine(String.Format("NOD  {0}  3", pointCount));

                for (int i = 0; i < pointCount; i++)
                {
                    double pointX = pointValues[i];
                    double pointY = pointValues[pointCount + i];

                    streamWriter.WriteLine(String.Format("{0} {1}", pointX, pointY));
                }

                streamWriter.WriteLine();

                streamWriter.WriteLine(String.Format("ELE {0}", edgeCount));
                streamWriter.WriteLine(String.Format("NOD  {0}  3", pointCount));

                // Each element line holds its four node numbers in i, j, k, l order.
                for (int i = 0; i < edgeCount; i++)
                {
                    int n1 = edgeValues[i];
                    int n2 = edgeValues[edgeCount + i];
                    int n3 = edgeValues[edgeCount * 2 + i];
                    int n4 = edgeValues[edgeCount * 3 + i];

                    streamWriter.WriteLine(String.Format("{0} {1} {2} {3}", n1, n2, n3, n4));
                }

                streamWriter.Close();
            }
        }
    }
}
