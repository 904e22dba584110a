using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using System.Collections.Generic;
using System.Linq;
using OpenPoint = SyneLin.OpenModel.Geometry3D.Point3D;
using Vector3D = CI.Geometry3D.Vector3D;
using SyneLin.OpenModel.Connection;
using System.Windows.Media.Media3D;

namespace PrideZa.ConnectionChecks.Service.ConnectionToIFC
{
    /// <summary>
    /// An <see cref="IEqualityComparer"/> that uses <see cref="IModelItem"/> ids as a basis for comparison.
    /// </summary>
    public class IModelItemComparer : IEqualityComparer<object>
    {
        /// <summary>
        /// Checks whether objects have the same ids.
        /// </summary>
        public bool Equals(object x, object y)
        {
            // Checks run in order, so an object that is both an IModelItem and an IConnectionPart
            // is compared by its IModelItem id. Two objects of different kinds never match, even
            // with equal ids.
            if (x is IModelItem iX && y is IModelItem iY) return object.Equals(iX.Id, iY.Id);
            else if (x is IConnectionPart conX && y is IConnectionPart conY) return object.Equals(conX.Id, conY.Id);
            else if (x is Vector3D xVector && y is Vector3D yVector) return GeomOperation.Format(xVector, 3) == GeomOperation.Format(yVector, 3);
            return false;
        }

        /// <summary>
        /// Gets the id's hashcode from the given object.
        /// </summary>
        public int GetHashCode(object obj)
        {
            if (obj is IModelItem iModelItem) return (iModelItem.Id as object)?.GetHashCode() ?? 0;
            if (obj is IConnectionPart icp) return (icp.Id as object)?.GetHashCode() ?? 0;
            // Hashes the same three-decimal text that Equals compares, so vectors that round alike
            // land in the same bucket.
            if (obj is Vector3D v) return GeomOperation.Format(v, 3).GetHashCode();
            // Unmatched objects all hash to 0, which is consistent because Equals never matches
            // them.
            return 0;
        }
    }
}
