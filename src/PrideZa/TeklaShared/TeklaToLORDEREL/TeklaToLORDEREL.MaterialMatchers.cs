/*
 * Two private nested classes each keep a target material in a public field and offer one predicate
 * that tests another material against it. The field is read when the predicate runs, so it must be
 * assigned before the predicate is called.
 */
using App.Singletons;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL
    {
        #region Private Inner Classes

        private sealed class MaterialMatcher
        {
            public global::Tekla.Structures.Model.Material material;

            internal bool IsMaterialCompatible(SyneLin.OpenModel.Material.MatReinforcement reinforcement)
            {
                // Compares the reinforcement's value through Sentinel067 twice. The first
                // comparison uses the Tekla material's value as it is. Only if that fails, the
                // second uses that value combined with two resource strings by InstanceHolder933.
                return Sentinel067.Invoke(
                        InstanceHolder070.Get(reinforcement),
                        InstanceHolder1065.Get(material)) ||
                    Sentinel067.Invoke(
                        InstanceHolder070.Get(reinforcement),
                        InstanceHolder933.Invoke(ResourceStrings.GetString(7309), InstanceHolder1065.Get(material), ResourceStrings.GetString(7338)));
            }
        }

        private sealed class SteelMaterialFilter
        {
            public SyneLin.OpenModel.Material.MatSteel steel;

            internal bool IsSameSteel(SyneLin.OpenModel.Material.MatSteel candidate)
            {
                // Matches when SingletonHolder042 gives equal values, compared with ==, for the
                // candidate and the stored steel.
                return SingletonHolder042.Get(candidate) == SingletonHolder042.Get(steel);
            }
        }

        #endregion
    }
}
