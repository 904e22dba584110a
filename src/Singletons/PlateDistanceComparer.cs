/*
 * Orders plates for sorting by a double computed from each plate and a stored reference point, so
 * that plates with larger values come first.
 */
namespace Singletons
{
    using System.Collections.Generic;

    using System.Windows.Media.Media3D;

    using SyneLin.Connections.Model;

    sealed class PlateDistanceComparer : IComparer<IPlate>
    {
        public PlateDistanceComparer(ref Point3D referencePoint)
        {
            // Point3D is a struct, so the field holds its own copy, and later changes to the
            // caller's variable do not change the ordering.
            this.referencePoint = referencePoint;
        }

        private Point3D referencePoint;

        /// <summary>
        /// Returns -1 only when the first value is greater. For example, values 5 and 3 give -1, so
        /// x sorts first, while equal values give 1.
        /// </summary>
        public int Compare(SyneLin.Connections.Model.IPlate x, SyneLin.Connections.Model.IPlate y)
        { double distanceX = SingletonHolder035.c949c1f9717b25ab294829b24496140f0(InstanceHolder1417.c4b4a9b57e2cf43911d0d352e2916ab93(x), ref this.referencePoint); double distanceY = SingletonHolder035.c949c1f9717b25ab294829b24496140f0(InstanceHolder1417.c4b4a9b57e2cf43911d0d352e2916ab93(y), ref this.referencePoint); if (!(IndigoMantle.c949c1f9717b25ab294829b24496140f0(distanceX) <= IndigoMantle.c949c1f9717b25ab294829b24496140f0(distanceY))) return -1; return 1; }

        }
}
