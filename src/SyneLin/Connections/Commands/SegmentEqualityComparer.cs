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
        /// All segments share one hash code, because Equals compares geometry, so segments that
        /// count as equal always land in the same hash bucket.
        /// </summary>
        public int GetHashCode(ISegment3D obj)
        {
            return 0;
        }
    }
}
