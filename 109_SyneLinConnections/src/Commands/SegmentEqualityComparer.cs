using CI.Geometry3D;
using System.Collections.Generic;

namespace SyneLin.Connections.Commands
{
    internal sealed class SegmentEqualityComparer : IEqualityComparer<ISegment3D>
    {
        private static SegmentEqualityComparer instance;
        /// <summary>
        /// Lazy singleton. It is not thread-safe, but a second instance would behave the same, so
        /// the race does no harm.
        /// </summary>
        public static SegmentEqualityComparer Instance
        {
            get
            {
                return instance = instance ?? new SegmentEqualityComparer();
            }
        }

        public bool Equals(ISegment3D x, ISegment3D y)
        {
            return x.IsEqual(y);
        }

        /// <summary>
        /// This uses the object's own hash code while Equals compares geometry, so segments that
        /// count as equal can still land in different hash buckets.
        /// </summary>
        public int GetHashCode(ISegment3D obj)
        {
            return obj.GetHashCode();
        }
    }
}
