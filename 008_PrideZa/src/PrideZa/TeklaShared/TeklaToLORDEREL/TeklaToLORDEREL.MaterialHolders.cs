/*
 * Checks OpenModel reinforcement and steel materials against the materials held for beams,
 * comparing by name only.
 */
using SyneLin.OpenModel.Material;
using Singletons;


namespace PrideZa.TeklaShared.TeklaToLORDEREL
{


    public partial class TeklaToLORDEREL
    {
        private sealed partial class BeamMaterialHolder
        {
            internal bool MatchesMaterial(MatReinforcement reinforcement)
            {
                if (reinforcement.Name == material.MaterialString)
                {
                    return true;
                }

                // If the names differ, the name can still match in a second form: the material
                // string placed between resource strings 6210 and 6239. Any other name is
                // rejected.
                return reinforcement.Name == ResourceStrings.Get(6210) + material.MaterialString + ResourceStrings.Get(6239);
            }
        }

        private sealed class SteelHolder
        {
            public MatSteel steelMaterial;

            public SteelHolder()
            {
            }

            internal bool IsSameSteel(MatSteel steel)
            {
                // Equality is by name alone. steelMaterial must be assigned before this call,
                // because the constructor leaves it unset.
                return steel.Name == steelMaterial.Name;
            }
        }
    }
}
