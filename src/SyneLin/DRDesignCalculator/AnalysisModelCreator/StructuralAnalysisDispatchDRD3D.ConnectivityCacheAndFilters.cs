/*
 * Links a 2D element to the first index shared by the Children lists of three keys derived from
 * it, and records that index in ParentOf. Also supplies small predicate holders for choosing
 * calculation cases and supports; each holder's public field must be set before its match method
 * is called.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using AnalysisModel;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD3D
    {
        private sealed partial class ConnectivityCache
        {
            /// <summary>
            /// Finds the elements shared by the three looked-up nodes of the element and remembers the first one
            /// </summary>
            internal void BindElementToTendon(IFemElement2D element)
            {
                List<int> firstElements;
                // If a derived key is missing from Children, the call ends and ParentOf is
                // unchanged; the next two lookups behave the same way.
                if (!Children.TryGetValue(InstanceHolder01811.Invoke(element), out firstElements))
                {
                    return;
                }

                List<int> secondElements;
                if (!Children.TryGetValue(Sentinel522.Invoke(element), out secondElements))
                {
                    return;
                }

                List<int> thirdElements;
                if (!Children.TryGetValue(InstanceHolder88.Invoke(element), out thirdElements))
                {
                    return;
                }

                // Intersect yields distinct values in the order of firstElements. For example,
                // [4,7,9], [9,7] and [7,9] give [7,9], and ElementAt(0) then picks 7.
                IEnumerable<int> commonElements = firstElements.Intersect(secondElements).Intersect(thirdElements);
                if (commonElements.Any())
                {
                    ParentOf.TryAdd(InstanceHolder803.Invoke(element), commonElements.ElementAt(0));
                }
            }
        }

        private sealed class CaseIdFilter
        {
            public int expectedCaseId;

            public CaseIdFilter()
            {
            }

            internal bool MatchesCaseId(SyneLin.DRDesign.IDRCalcCase3D calcCase)
            {
                // expectedCaseId is 0 until it is assigned, so an unset filter matches only cases
                // whose delegate result is 0.
                return InstanceHolder0022.Invoke(calcCase) == expectedCaseId;
            }
        }

        private sealed class SupportEntryFilter
        {
            public KeyValuePair<SyneLin.DRDesign.Support, IList<AnalysisModel.Node>> supportEntry;

            public SupportEntryFilter()
            {
            }

            internal bool MatchesSupportEntry(SyneLin.DRDesign.Support support)
            {
                // Matches by reference identity, not value equality, so a distinct Support with
                // equal data does not match; before supportEntry is set, only a null support
                // matches.
                return ReferenceEquals(support, supportEntry.Key);
            }
        }

        private enum ActivationState : int
        {
            Inactive = 0,
            Active = 1,
        }

        /// <summary>
        /// Auto layout lets the runtime order the fields, so this struct has no fixed layout for
        /// interop.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct LoadCaseContext
        {
            public SyneLin.DRDesign.DRDAnalysisModelSetup setup;
        }
    }
}
