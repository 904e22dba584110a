/*
 * Two predicates for filtering connection parts: one keeps welds whose weldables intersect the
 * filter's plates, the other keeps plates whose AdaptedWeldKeyGetter value exceeds a reference
 * plate's.
 */
using SyneLin.Connections.Model;
using Singletons;
using System.Linq;

namespace SyneLin.Connections.Commands
{
    public static partial class ConnectedBeamTools
    {
        private sealed partial class WeldSharingFilter
        {
            internal bool SharesWeldableWithPlates(IWeld weld)
            {
                return SingletonHolder74.Invoke(weld).Intersect<IWeldable>(Plates).Any();
            }
        }

        private sealed class LargerPlateFilter
        {
            public IPlate ReferencePlate;

            internal bool IsLargerThanReference(IPlate plate)
            {
                // The comparison is strict, so a plate whose key equals the reference's is
                // rejected, and ReferencePlate must be assigned first.
                return AdaptedWeldKeyGetter.Invoke(plate) > AdaptedWeldKeyGetter.Invoke(ReferencePlate);
            }
        }
    }
}
