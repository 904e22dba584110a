/*
 * Chooses the concrete AISC check implementation for a requested check interface by first testing
 * whether the code edition uses LRFD or ASD and then matching the interface type, building a new
 * instance on every call and throwing when no pair matches.
 */
using GALVENO.StructModel.CodeEditions;
using PrideZa.ConnectionCheckAISC;
using PrideZa.ConnectionCheckAISC.Calculators_Refactored;
using PrideZa.ConnectionCheckAISC.Calculators_Refactored.Bolt;
using PrideZa.ConnectionCheckAISC.Calculators_Refactored.SlipResistantBolt;
using System;

namespace PrideZa.ConnectionCheckAISC
{
    public static class AiscSubcodeChecksFactory
    {
        /// <summary>
        /// T must equal one of the listed interfaces exactly, since typeof equality ignores
        /// inheritance; for example, GetChecks&lt;IWeldSubcodeChecksAISC&gt; with an LRFD edition
        /// returns WeldChecksLRFD.
        /// </summary>
        public static T GetChecks<T>(SteelCodeEdition subcode)
        {
            // LRFD is tested first, so an edition reporting both LRFD and ASD always gets LRFD
            // classes, and an unmatched T there goes straight to the throw without trying ASD.
            if (subcode.IsLRFD())
            {
                if (typeof(T) == typeof(IBoltSubcodeChecksAISC))
                {
                    // Casting through object lets the concrete class convert to the open generic
                    // T, which a direct cast would not compile.
                    return (T)(object)new BoltChecksLRFD();
                }
                if (typeof(T) == typeof(ISlipResistantBoltSubcodeChecksAISC))
                {
                    return (T)(object)new SlipResistantBoltChecksLRFD();
                }
                if (typeof(T) == typeof(IWeldSubcodeChecksAISC))
                {
                    return (T)(object)new WeldChecksLRFD();
                }
                if (typeof(T) == typeof(ICrtBlockSubcodeChecksAISC))
                {
                    return (T)(object)new CrtBlockChecksLRFD();
                }
                if (typeof(T) == typeof(IBasePlateShearSubcodeChecksAISC))
                {
                    return (T)(object)new BasePlateShearChecksLRFD();
                }
            }
            else if (subcode.IsASD())
            {
                if (typeof(T) == typeof(IBoltSubcodeChecksAISC))
                {
                    return (T)(object)new BoltChecksASD();
                }
                if (typeof(T) == typeof(ISlipResistantBoltSubcodeChecksAISC))
                {
                    return (T)(object)new SlipResistantBoltChecksASD();
                }
                if (typeof(T) == typeof(IWeldSubcodeChecksAISC))
                {
                    return (T)(object)new WeldChecksASD();
                }
                if (typeof(T) == typeof(ICrtBlockSubcodeChecksAISC))
                {
                    return (T)(object)new CrtBlockChecksASD();
                }
                if (typeof(T) == typeof(IBasePlateShearSubcodeChecksAISC))
                {
                    return (T)(object)new BasePlateShearChecksASD();
                }
            }
            // Reached when the edition is neither LRFD nor ASD, or when T matches none of the
            // checked interfaces.
            throw new InvalidOperationException($"Cannot get checks for type '{typeof(T).Name}' with subcode '{subcode}'.");
        }
    }
}
