/*
 * Copies EC2 concrete input from the exchange model into calculation objects that already exist,
 * writing values onto them instead of building new ones. ConvertSetup fills the setup values and
 * the national annex. ConvertMemberData fills the member type, time axis, column, exposure, beam
 * and check-selection data. The two section methods fill a standard or a staged check section
 * through shared private helpers: extremes are matched by position, their combination flags are
 * cleared and set again, and each non-null force block is upserted into the extreme's load list by
 * FillInternalForcesBase. The class keeps no fields, and the remaining private methods translate
 * enumerations value by value, with a fallback for values they do not list.
 */
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Concrete.Load;
using SyneLin.OpenModel.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using ConcreteCalculation = GALVENO;

namespace PrideZa.RcsController
{
    /// <summary>
    /// Copies values from the exchange model into the internal concrete calculation objects. Every
    /// public entry point returns without doing anything when either side is null. Output objects
    /// are updated in place rather than rebuilt.
    /// </summary>
    internal static class ConcreteConverter
    {
        /// <summary>
        /// When reset is true, all setup values go back to their defaults first, and any national
        /// annex object is created fresh. Only values present in the input are then overwritten.
        /// </summary>
        internal static void ConvertSetup(ConcreteSetupEc2 lorderelSetup, ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2 setup, bool reset)
        {
            // This check comes before the reset, so a null target is never touched.
            if (setup == null)
                return;

            // The reset happens before the null check on the input. A reset with no input
            // therefore still restores the defaults.
            if (reset)
                setup.RestoreValues();

            // Without reset, a null input leaves the target exactly as it was, because nothing
            // above this point has written to it.
            if (lorderelSetup == null)
                return;

            // ToDictionary throws on a duplicate Id, so every local setup value must have a unique
            // Id. Null entries are dropped so they cannot take part in the lookup.
            var localSetupDict = setup.ValuesArray.Where(it => it != null).ToDictionary(it => it.Id, it => it);

            // SetupValues is enumerated directly, so it must not be null. Each entry must also be
            // non-null, because its Id is read before any type test. Entries are applied in list
            // order, so when two entries map to the same id, the later one decides the final
            // value.
            foreach (SetupValue lorderelItem in lorderelSetup.SetupValues)
            {
                // Ids with no internal counterpart map to null and are skipped without any error.
                var setupType = GetSetupValueEc2((SetupValueEc2)lorderelItem.Id);

                // The input Id is cast to the exchange enumeration, and that cast does not check
                // the number, so a number that names no member reaches the default branch of
                // GetSetupValueEc2 and comes back null. The mapped internal member is then cast to
                // int, and that integer must equal the Id of the local value. For example, an
                // input mapped to the internal Fyk member updates the local value whose Id is the
                // numeric value of Fyk.
                if (setupType.HasValue)
                {
                    // The indexer throws KeyNotFoundException if a mapped id has no local value in
                    // ValuesArray.
                    ConcreteCalculation.Services.Setup.SetupValueBase localItem = localSetupDict[(int)setupType.Value];

                    // An item of any other value type is ignored, and the local value keeps what
                    // it had.
                    if (lorderelItem is SetupValueDouble)
                    {
                        // The typed Value is boxed into ValueObject, so the branch chosen decides
                        // which runtime type the local value is handed, here the type declared by
                        // SetupValueDouble.
                        localItem.ValueObject = (lorderelItem as SetupValueDouble).Value;
                    }
                    else if (lorderelItem is SetupValueBool)
                    {
                        // Only the input's type is tested here, never the local value's, so a
                        // local value may be handed a bool or a number depending only on which
                        // input class carried it.
                        localItem.ValueObject = (lorderelItem as SetupValueBool).Value;
                    }
                    else if (lorderelItem is SetupValueFloat)
                    {
                        // A SetupValueFloat is handled in its own branch, and its Value is boxed
                        // with its own declared type; nothing in this method widens or narrows it.
                        localItem.ValueObject = (lorderelItem as SetupValueFloat).Value;
                    }
                    else if (lorderelItem is SetupValueInt)
                    {
                        // The type tests run from top to bottom and stop at the first match. If
                        // one of these input classes derived from one tested earlier, the earlier
                        // branch would take it.
                        localItem.ValueObject = (lorderelItem as SetupValueInt).Value;
                    }
                    else if (lorderelItem is SetupValueLong)
                    {
                        // Long and short values are boxed as they are, with no range check against
                        // the local value here.
                        localItem.ValueObject = (lorderelItem as SetupValueLong).Value;
                    }
                    else if (lorderelItem is SetupValueShort)
                    {
                        localItem.ValueObject = (lorderelItem as SetupValueShort).Value;
                    }
                }
            }

            // If the annex code is not listed below, nad keeps the current annex. The national
            // values are then written into that existing annex object.
            var nad = setup.Nad;
            // Annex decides which national annex class the setup should end up holding. In each
            // listed case the is-test also accepts subclasses. Example: setup.Nad is a
            // NadConcGerman, Annex is German and reset is false, so nad stays the same object and
            // keeps its values. With Annex set to Polish instead, nad becomes a new NadConcPolish
            // with its own defaults.
            switch (lorderelSetup.Annex)
            {
                // The annex object is rebuilt only on reset or when its type changes. Otherwise
                // the existing instance is kept, so values not in the input stay as they were.
                case NationalAnnexCode.Czech: nad = reset || !(setup.Nad is ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcCzech) ? new ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcCzech() : nad; break;
                case NationalAnnexCode.Slovak: nad = reset || !(setup.Nad is ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcSlovak) ? new ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcSlovak() : nad; break;
                case NationalAnnexCode.Singapore: nad = reset || !(setup.Nad is ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcSingapore) ? new ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcSingapore() : nad; break;
                case NationalAnnexCode.Dutch: nad = reset || !(setup.Nad is ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcDutch) ? new ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcDutch() : nad; break;
                case NationalAnnexCode.Austrian: nad = reset || !(setup.Nad is ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcAustrian) ? new ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcAustrian() : nad; break;
                case NationalAnnexCode.Belgian: nad = reset || !(setup.Nad is ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcBelgian) ? new ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcBelgian() : nad; break;
                case NationalAnnexCode.German: nad = reset || !(setup.Nad is ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcGerman) ? new ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcGerman() : nad; break;
                case NationalAnnexCode.Polish: nad = reset || !(setup.Nad is ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcPolish) ? new ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcPolish() : nad; break;
                // With reset, every listed case builds a new object even when the class does not
                // change, so the new annex starts from its own defaults before the input values
                // are written.
                case NationalAnnexCode.British: nad = reset || !(setup.Nad is ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcBritish) ? new ConcreteCalculation.Services.Setup.Concrete.Ec2.NadConcBritish() : nad; break;
                // With None, nad becomes null and the block below is skipped. The setup's current
                // annex is left as it is.
                case NationalAnnexCode.None: nad = null; break;
            }

            // nad is null here only for None, or when the annex code is not listed and the setup
            // held no annex before. A listed code always yields an object, either the existing one
            // that passed the is-test or a new one.
            if (nad != null)
            {
                // The national values are written into nad while it is still a local variable, and
                // setup.Nad is replaced only after the loop ends. An exception inside the loop
                // therefore leaves the setup's previous annex in place.
                if (lorderelSetup.Nad != null)
                {
                    // The annex must be a NadStrategy, or this cast throws. As with the setup
                    // values, duplicate Ids throw and null entries are dropped.
                    var localNadDict = ((IEnumerable<ConcreteCalculation.Services.Setup.NadValueBase>)((ConcreteCalculation.Services.Setup.NadStrategy)nad).Values).Where(it => it != null).ToDictionary(it => it.Id, it => it);

                    // The national block's SetupValues must not be null, and each item's Id is
                    // read before any type test. As in the general loop, a later item with the
                    // same id overwrites an earlier one.
                    foreach (NadSetupValue lorderelItem in lorderelSetup.Nad.SetupValues)
                    {
                        // The national values use the same id enumeration as the general setup
                        // values. Unmapped ids are skipped.
                        if (GetSetupValueEc2((SetupValueEc2)lorderelItem.Id) is ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue id)
                        {
                            // A mapped id that the chosen annex does not define throws
                            // KeyNotFoundException.
                            ConcreteCalculation.Services.Setup.NadValueBase localItem = localNadDict[(int)id];
                            // The national value kinds mirror the general ones, using
                            // NadSetupValue subclasses in place of SetupValue ones, and the first
                            // matching type test wins.
                            if (lorderelItem is NadSetupValueDouble)
                            {
                                // Annex values that the input does not name keep what the annex
                                // object holds. For a reused annex that is its previous setting,
                                // and for a new one it is the class's default.
                                localItem.ValueObject = (lorderelItem as NadSetupValueDouble).Value;
                            }
                            else if (lorderelItem is NadSetupValueBool)
                            {
                                localItem.ValueObject = (lorderelItem as NadSetupValueBool).Value;
                            }
                            else if (lorderelItem is NadSetupValueFloat)
                            {
                                localItem.ValueObject = (lorderelItem as NadSetupValueFloat).Value;
                            }
                            else if (lorderelItem is NadSetupValueInt)
                            {
                                localItem.ValueObject = (lorderelItem as NadSetupValueInt).Value;
                            }
                            else if (lorderelItem is NadSetupValueLong)
                            {
                                localItem.ValueObject = (lorderelItem as NadSetupValueLong).Value;
                            }
                            else if (lorderelItem is NadSetupValueShort)
                            {
                                // An item of any other NadSetupValue kind matches no branch, and
                                // the annex value keeps its current content.
                                localItem.ValueObject = (lorderelItem as NadSetupValueShort).Value;
                            }
                        }
                    }
                }
                // The annex is assigned even when the input carries no national values. A newly
                // created annex then keeps its own defaults.
                setup.Nad = nad;
            }
        }

        /// <summary>
        /// The type enumerations are set first, and then each sub-block is copied. Each sub-block
        /// returns on its own when either side of it is null, so a missing part leaves the rest
        /// unaffected.
        /// </summary>
        internal static void ConvertMemberData(ConcreteMemberDataEc2 lorderelMemberData, ConcreteCalculation.Services.MemberData.Concrete.Ec2.ConcreteMemberDataEc2 memberData)
        {
            // Both top-level objects are checked once here. The helpers below repeat their own
            // checks for the sub-block each copies, so the two enum assignments and the scalar
            // copies run whenever both top-level objects exist.
            if (lorderelMemberData == null || memberData == null)
                return;

            // GetMemberType and GetTwoWaySlabType never fail, and unlisted values become Beam and
            // TwoWaySlabCCCC. The slab type is written for every member type, not only for two-way
            // slabs.
            memberData.MemberType = GetMemberType(lorderelMemberData.MemberType);
            memberData.TwoWaySlabType = GetTwoWaySlabType(lorderelMemberData.TwoWaySlabType);

            // The time axis is copied through the code-independent member data types.
            ConvertTimeAxisData(lorderelMemberData, memberData);
            // These helpers are independent. Each reads one property of the input and writes one
            // sub-object of the target, and none reads what another has written, so their order
            // does not change the result.
            ConvertColumnData(lorderelMemberData, memberData);
            ConvertExposureClassData(lorderelMemberData, memberData);
            ConvertBeamData(lorderelMemberData, memberData);
            ConvertCalculationSetupData(lorderelMemberData, memberData);

            // The remaining scalars are copied as they are, with no range checks. Enumerations go
            // through the Get mappers and their fallbacks.
            memberData.RelativeHumidity = lorderelMemberData.RelativeHumidity;
            // The input kind and the coefficient are copied separately, so the stored coefficient
            // is overwritten even when the kind is Automatic.
            memberData.CreepCoeffInfinityValue = GetInputValueType(lorderelMemberData.CreepCoeffInfinityValue);
            memberData.CreepCoeffInfinity = lorderelMemberData.CreepCoeffInfinity;
            // Unknown importance values become Normal, and unknown deflection requirements become
            // General.
            memberData.MemberImportance = GetMemberImportanceType(lorderelMemberData.MemberImportance);
            memberData.CoeffKxForWmax = lorderelMemberData.CoeffKxForWmax;
            memberData.DeflectionRequirement = GetDeflectionRequirementType(lorderelMemberData.DeflectionRequirement);
        }

        /// <summary>
        /// Non-staged section. Each combination present in the input is written into a single load
        /// of type All. It also gets end-moment, second-order and imperfection loads.
        /// </summary>
        internal static void ConvertStandardSectionData(StandardCheckSection lorderelStandardCheckSection, ConcreteCalculation.Concrete.SingleCheckProject.StandardSection standardCheckSection)
        {
            // A standard section needs both objects. Nothing is cleared up front, so loads from
            // earlier conversions stay in each extreme's Loads list unless the same load type and
            // combination type is written again.
            if (lorderelStandardCheckSection == null || standardCheckSection == null)
                return;

            standardCheckSection.Description = lorderelStandardCheckSection.Description;

            // Extremes are matched to existing ones by position. Missing ones are created.
            // Existing extremes beyond the input count are neither removed nor changed.
            int index = 0;
            // The Extremes list and each element in it must not be null. Each element's
            // combination properties decide which flags are switched on below.
            foreach (CheckSectionExtreme lorderelExt in lorderelStandardCheckSection.Extremes)
            {
                // standardExt is set on both branches below. The as-cast gives null when the item
                // is not a StandardSectionExtreme, and the SetOffLoading call that follows would
                // then throw.
                ConcreteCalculation.Concrete.SingleCheckProject.StandardSectionExtreme standardExt = null;

                // Count < index + 1 means that no extreme exists yet at this position.
                if (standardCheckSection.SectionExtremes.Count < index + 1)
                {
                    // Example: with no extremes yet, index 0 gives Count 0 < 1, so a new extreme
                    // is requested from the section's factory method.
                    standardExt = standardCheckSection.CreateSectionExtreme() as ConcreteCalculation.Concrete.SingleCheckProject.StandardSectionExtreme;
                    // All combination flags are cleared first, so that only the combinations
                    // present in this input end up switched on. Permanent ULS and SLS are always
                    // left on.
                    SetOffLoading(standardExt.LoadingInSection);
                }
                else
                {
                    // Example: with two extremes and index 1, Count 2 is not less than 2, so the
                    // second existing extreme is reused. Only its flags, its description and the
                    // loads matching the written load types change.
                    standardExt = standardCheckSection.SectionExtremes[index] as ConcreteCalculation.Concrete.SingleCheckProject.StandardSectionExtreme;
                    // Reused extremes are cleared the same way, so flags from an earlier
                    // conversion do not linger.
                    SetOffLoading(standardExt.LoadingInSection);
                }

                // The description is overwritten even when the input's description is null.
                standardExt.Description = lorderelExt.Description;

                // A null combination leaves its flag off. Loads already stored for that
                // combination are not removed, but they are disabled.
                if (lorderelExt.Fundamental != null)
                {
                    // The flag is set before the forces are filled, and the two steps are
                    // independent. A combination whose force parts are all null is still switched
                    // on, but no new loads are added for it.
                    SetOnLoading(standardExt.LoadingInSection, CI.Analysis.CombinationType.Fundamental);
                    // The FillAllInternalForces overload is chosen from the declared type of the
                    // combination property. With false, a LoadingULS gets the All load plus end,
                    // second-order and imperfection loads, and a LoadingSLS gets the All load and
                    // the imperfection load.
                    FillAllInternalForces(lorderelExt.Fundamental, standardExt.LoadingInSection.Loads, CI.Analysis.CombinationType.Fundamental, false);
                }
                if (lorderelExt.Accidental != null)
                {
                    SetOnLoading(standardExt.LoadingInSection, CI.Analysis.CombinationType.Accidental);
                    FillAllInternalForces(lorderelExt.Accidental, standardExt.LoadingInSection.Loads, CI.Analysis.CombinationType.Accidental, false);
                }
                if (lorderelExt.Characteristic != null)
                {
                    SetOnLoading(standardExt.LoadingInSection, CI.Analysis.CombinationType.Characteristic);
                    // Every load carries its own CombiType, so Characteristic loads never
                    // overwrite Fundamental or Frequent ones, even when they share a load type in
                    // the same list.
                    FillAllInternalForces(lorderelExt.Characteristic, standardExt.LoadingInSection.Loads, CI.Analysis.CombinationType.Characteristic, false);
                }
                if (lorderelExt.QuasiPermanent != null)
                {
                    SetOnLoading(standardExt.LoadingInSection, CI.Analysis.CombinationType.QuasiPermanent);
                    FillAllInternalForces(lorderelExt.QuasiPermanent, standardExt.LoadingInSection.Loads, CI.Analysis.CombinationType.QuasiPermanent, false);
                }
                if (lorderelExt.Frequent != null)
                {
                    SetOnLoading(standardExt.LoadingInSection, CI.Analysis.CombinationType.Frequent);
                    FillAllInternalForces(lorderelExt.Frequent, standardExt.LoadingInSection.Loads, CI.Analysis.CombinationType.Frequent, false);
                }
                // Fatigue switches on a single flag, which both FatigueMax and FatigueMin set. Max
                // and min loads are then filled from MaxLoading and MinLoading.
                if (lorderelExt.Fatigue != null)
                {
                    SetOnLoading(standardExt.LoadingInSection, CI.Analysis.CombinationType.FatigueMax);
                    SetOnLoading(standardExt.LoadingInSection, CI.Analysis.CombinationType.FatigueMin);
                    // Loads are keyed by load type and combination type, so the max and min halves
                    // never overwrite each other. MaxLoading and MinLoading must both be non-null,
                    // because their members are read directly.
                    FillAllInternalForces(lorderelExt.Fatigue, standardExt.LoadingInSection.Loads, false);
                }
                // index advances once per input extreme, so the order of the input list decides
                // which existing extreme each input overwrites.
                index++;
            }
        }
        /// <summary>
        /// Staged section. This maps tendon, component, permanent and prestress loads along the
        /// time axis, and then the extremes. Load lists are appended to and never cleared, so
        /// converting twice into the same section duplicates entries.
        /// </summary>
        internal static void ConvertStagedSectionData(StagedCheckSection lorderelStagedCheckSection, ConcreteCalculation.Concrete.SingleCheckProject.StagedSection stagedCheckSection)
        {
            // The staged lists are reached through ActionStages, which must already exist on the
            // target, and every list below is added to without searching for an existing entry.
            if (lorderelStagedCheckSection == null || stagedCheckSection == null)
                return;

            stagedCheckSection.Description = lorderelStagedCheckSection.Description;
            // StagesLoading must not be null; it is dereferenced here and in every loop below.
            stagedCheckSection.ActionStages.CssEffectType = GetCssEffectType(lorderelStagedCheckSection.StagesLoading.CssEffectType);
            // PrestressInputType is stored here, but it does not steer the tendon loop below. That
            // loop picks its branch from the runtime type of each tendon loading instead.
            stagedCheckSection.ActionStages.PrestressInputType = GetPrestressInputType(lorderelStagedCheckSection.StagesLoading.PrestressInputType);

            // The initial state is always taken from the cross-section, with full reinforcement,
            // whatever the input says.
            stagedCheckSection.ActionStages.InitialDetermination = ConcreteCalculation.Concrete.SingleCheckProject.InitialDetermination.FromCrossSection;
            stagedCheckSection.ActionStages.ReinfInitialType = ConcreteCalculation.Concrete.SingleCheckProject.ReinfInitialType.FullReinforcement;
            // reinfSection supplies the tendon layers and, through CrossSection, the components
            // that the Ids below are matched against, so it and those members must not be null.
            var reinfSection = stagedCheckSection.ReinfSection;

            // Each tendon loading is matched by Id to the first tendon bar found across all tendon
            // layers. Loadings with no match are ignored.
            foreach (TendonComponentLoading tendonComponentLoading in lorderelStagedCheckSection.StagesLoading.TendonComponentLoad)
            {
                // tendonLayer ends up holding the matched bar itself, not its layer. That bar
                // becomes the single component of each tendon entry.
                ElementBase tendonLayer = null;
                // The search walks every bar of every layer for each tendon loading, so its cost
                // grows with the number of layers times the number of bars.
                foreach (ConcreteCalculation.Services.Concrete.ReinforcedSection.IReinfBarsGroupBase layer in reinfSection.TendonLayers)
                {
                    foreach (ConcreteCalculation.Services.Concrete.ReinforcedSection.IReinfBarBase bar in layer.Bars)
                    {
                        // Ids are compared with ==, so the first bar found with an equal Id wins.
                        // A later bar with the same Id, in this layer or another, is never
                        // reached.
                        if (bar.Id == tendonComponentLoading.Id)
                        {
                            // If the matching bar is not an ElementBase, this cast gives null. The
                            // inner loop still breaks, but the outer check then fails, so the
                            // search goes on in the next layer.
                            tendonLayer = bar as ElementBase;
                            break;
                        }
                    }
                    // This stops the outer loop as soon as the inner one has found the bar.
                    if (tendonLayer != null)
                        break;
                }

                // A tendon loading whose Id matches no bar adds nothing and raises no error.
                if (tendonLayer != null)
                {
                    // A losses loading yields one entry of type PrestressAll. A stress loading
                    // yields one PrestressStress entry per stage.
                    if (tendonComponentLoading.Loading is TendonLossesLoading)
                    {
                        // Only Time is read from the losses loading.
                        var loadingLosses = tendonComponentLoading.Loading as TendonLossesLoading;
                        ConcreteCalculation.Services.Prestress.IShortTermLosses shortTermLosses = null;

                        // Each entry applies to exactly one component, held in a one-element
                        // array.
                        var loadingInStressPerStage = new ConcreteCalculation.Concrete.SingleCheckProject.InputLoadInComponent() { Components = new ElementBase[1] };
                        loadingInStressPerStage.LoadImpulse = new ConcreteCalculation.Concrete.SingleCheckProject.InputLoadLosses() { ShortTermLosses = shortTermLosses };
                        // Every entry made in this method, whether for tendons, components,
                        // permanent loads or prestress, is tagged with the Prestressing
                        // combination.
                        loadingInStressPerStage.CombiType = CI.Analysis.CombinationType.Prestressing;
                        loadingInStressPerStage.LoadType = CI.Analysis.LoadType.PrestressAll;
                        loadingInStressPerStage.LoadDistribution = CI.Analysis.LoadDistribution.Uniform;
                        loadingInStressPerStage.Time = loadingLosses.Time;

                        // Components was created with length one, so index 0 is its only slot.
                        loadingInStressPerStage.Components[0] = tendonLayer;

                        // Entries are appended in input order, and a second conversion of the same
                        // input appends them again.
                        stagedCheckSection.ActionStages.TendonStress.Add(loadingInStressPerStage);
                    }
                    else if (tendonComponentLoading.Loading is TendonStressLoading)
                    {
                        // Stresses must not be null, and an empty list adds no entries for this
                        // tendon.
                        var stressLoading = tendonComponentLoading.Loading as TendonStressLoading;
                        // Each stage stress becomes an axial-only InternalStress at that stage's
                        // time.
                        foreach (TendonTimeStressLoading stressPerStage in stressLoading.Stresses)
                        {
                            var loadingInStressPerStage = new ConcreteCalculation.Concrete.SingleCheckProject.InputLoadInComponent() { Components = new ElementBase[1] };
                            // Only X of the new InternalStress is set. Example: stresses s1 at
                            // time t1 and s2 at time t2 give two PrestressStress entries, one for
                            // each time, both pointing at the same bar.
                            loadingInStressPerStage.LoadImpulse = new CI.Common.InternalStress() { X = stressPerStage.Stress };
                            loadingInStressPerStage.CombiType = CI.Analysis.CombinationType.Prestressing;
                            loadingInStressPerStage.LoadType = CI.Analysis.LoadType.PrestressStress;
                            loadingInStressPerStage.LoadDistribution = CI.Analysis.LoadDistribution.Uniform;
                            loadingInStressPerStage.Time = stressPerStage.Time;

                            loadingInStressPerStage.Components[0] = tendonLayer;

                            stagedCheckSection.ActionStages.TendonStress.Add(loadingInStressPerStage);
                        }
                    }
                }
            }

            // Components are matched by Id to the first cross-section component. Loadings with no
            // match are ignored.
            foreach (CssComponentLoading cssComponentLoading in lorderelStagedCheckSection.StagesLoading.CssComponentLoad)
            {
                // cssComponent is set only when an Id matches and that component is an
                // ElementBase. Otherwise the whole loading is dropped, and no error is raised.
                ElementBase cssComponent = null;
                // The first component with an equal Id is taken. A later component with the same
                // Id is never used.
                foreach (ICssComponent component in reinfSection.CrossSection.Components.Items)
                {
                    if (cssComponentLoading.Id == component.Id)
                    {
                        cssComponent = component as ElementBase;
                        break;
                    }
                }
                if (cssComponent != null)
                {
                    // Loading must not be null. Each time entry yields at most one ConcreteForces
                    // item, because the two type tests are exclusive.
                    foreach (CssComponentTimeLoading timeLoading in cssComponentLoading.Loading)
                    {
                        // Both force and deformation inputs are stored as InteractionForces in
                        // ConcreteForces. Other loading kinds are skipped.
                        if (timeLoading.Loading is ResultOfInternalForces)
                        {
                            // A new InternalForce is made for each entry, so entries never share a
                            // force object.
                            var concreteForces = new CI.Common.InternalForce();
                            // The as-cast cannot give null here, because the is-test above has
                            // already passed.
                            ConvertInternalForces(timeLoading.Loading as SyneLin.OpenModel.Result.ResultOfInternalForces, concreteForces);

                            var loadingInStressPerStage = new ConcreteCalculation.Concrete.SingleCheckProject.InputLoadInComponent() { Components = new ElementBase[1] };
                            loadingInStressPerStage.LoadImpulse = concreteForces;
                            loadingInStressPerStage.CombiType = CI.Analysis.CombinationType.Prestressing;
                            // Forces are tagged InteractionForces, and the deformation branch
                            // below uses the same tag. Only the runtime type of LoadImpulse tells
                            // the two kinds apart.
                            loadingInStressPerStage.LoadType = CI.Analysis.LoadType.InteractionForces;
                            loadingInStressPerStage.LoadDistribution = CI.Analysis.LoadDistribution.Uniform;
                            loadingInStressPerStage.Time = timeLoading.Time;

                            loadingInStressPerStage.Components[0] = cssComponent;

                            stagedCheckSection.ActionStages.ConcreteForces.Add(loadingInStressPerStage);
                        }
                        else if (timeLoading.Loading is ResultOfDeformation)
                        {
                            var deformationLoading = timeLoading.Loading as ResultOfDeformation;
                            // Only Ux, Fiy and Fiz are read from the deformation result.
                            var concreteDeformations = new CI.Common.PlaneDeformation();
                            // The deformation axes cross over. Fiy feeds EpsZ and Fiz feeds EpsY,
                            // and a maintainer must keep this pairing when editing.
                            concreteDeformations.EpsX = deformationLoading.Ux;
                            concreteDeformations.EpsZ = deformationLoading.Fiy;
                            concreteDeformations.EpsY = deformationLoading.Fiz;

                            var loadingInStressPerStage = new ConcreteCalculation.Concrete.SingleCheckProject.InputLoadInComponent() { Components = new ElementBase[1] };
                            loadingInStressPerStage.LoadImpulse = concreteDeformations;
                            loadingInStressPerStage.CombiType = CI.Analysis.CombinationType.Prestressing;
                            loadingInStressPerStage.LoadType = CI.Analysis.LoadType.InteractionForces;
                            loadingInStressPerStage.LoadDistribution = CI.Analysis.LoadDistribution.Uniform;
                            loadingInStressPerStage.Time = timeLoading.Time;

                            loadingInStressPerStage.Components[0] = cssComponent;

                            stagedCheckSection.ActionStages.ConcreteForces.Add(loadingInStressPerStage);
                        }
                    }
                }
            }

            // One Permanent load is added per stage entry. PermanentForces must not be null,
            // because ConvertInternalForces reads it directly.
            foreach (StageLoading stageLoading in lorderelStagedCheckSection.StagesLoading.PermanentLoad)
            {
                var concreteForces = new CI.Common.InternalForce();
                ConvertInternalForces(stageLoading.PermanentForces, concreteForces);

                // A new permanent load is created for every stage entry, with that stage's time.
                var permanentLoad = ConcreteCalculation.Concrete.SingleCheckProject.InputLoad.CreateInputLoad(CI.Analysis.LoadType.Permanent, CI.Analysis.CombinationType.Prestressing, stageLoading.Time);
                // The factory's impulse is replaced outright by the converted forces.
                permanentLoad.LoadImpulse = concreteForces;

                stagedCheckSection.ActionStages.PermanentLoad.Add(permanentLoad);
            }

            // PrimaryForces and SecondaryForces must both be non-null for every prestress entry.
            foreach (PrestressLoading prestressLoading in lorderelStagedCheckSection.StagesLoading.PrestressLoad)
            {
                var concreteForces = new CI.Common.InternalForce();
                ConvertInternalForces(prestressLoading.PrimaryForces, concreteForces);

                // Every prestress loading adds two entries with the same time, primary first and
                // then secondary.
                var prestressPrimLoad = ConcreteCalculation.Concrete.SingleCheckProject.InputLoad.CreateInputLoad(CI.Analysis.LoadType.PrestressPrim, CI.Analysis.CombinationType.Prestressing, prestressLoading.Time);
                prestressPrimLoad.LoadImpulse = concreteForces;

                stagedCheckSection.ActionStages.PrestressLoad.Add(prestressPrimLoad);

                // A new InternalForce is made for the secondary part, so the primary load keeps
                // its own force object.
                concreteForces = new CI.Common.InternalForce();
                ConvertInternalForces(prestressLoading.SecondaryForces, concreteForces);

                var prestressSecLoad = ConcreteCalculation.Concrete.SingleCheckProject.InputLoad.CreateInputLoad(CI.Analysis.LoadType.PrestressSec, CI.Analysis.CombinationType.Prestressing, prestressLoading.Time);
                prestressSecLoad.LoadImpulse = concreteForces;

                // Example: two prestress loadings add four entries in the order primary,
                // secondary, primary, secondary.
                stagedCheckSection.ActionStages.PrestressLoad.Add(prestressSecLoad);
            }

            // As in the standard case, extremes are matched by position and reused when they
            // exist.
            int index = 0;
            // Staged extremes follow the same position rule as standard ones: an extreme is reused
            // where one exists at that index, and created otherwise.
            foreach (CheckSectionExtreme lorderelExt in lorderelStagedCheckSection.Extremes)
            {
                // Every extreme must be a StagedCheckSectionExtreme. Otherwise this is null, and
                // reading its Description throws.
                StagedCheckSectionExtreme stagedExtreme = lorderelExt as StagedCheckSectionExtreme;

                // The as-cast gives null when the existing item is not a StagedSectionExtreme, and
                // the SetOffLoading call below would then throw.
                ConcreteCalculation.Concrete.SingleCheckProject.StagedSectionExtreme concreteExt = null;

                if (stagedCheckSection.SectionExtremes.Count < index + 1)
                {
                    concreteExt = stagedCheckSection.CreateSectionExtreme() as ConcreteCalculation.Concrete.SingleCheckProject.StagedSectionExtreme;
                    // The staged load set has no permanent ULS/SLS flags, so only the combination
                    // flags are cleared.
                    SetOffLoading(concreteExt.LoadingInSection);
                }
                else
                {
                    concreteExt = stagedCheckSection.SectionExtremes[index] as ConcreteCalculation.Concrete.SingleCheckProject.StagedSectionExtreme;
                    SetOffLoading(concreteExt.LoadingInSection);
                }

                // Description and Time come from the cast input extreme, while the combination
                // blocks below are read through the base-typed lorderelExt.
                concreteExt.Description = stagedExtreme.Description;
                // Time is copied onto the extreme itself. Loads created below still get the fixed
                // time that FillInternalForcesBase gives to new loads.
                concreteExt.Time = stagedExtreme.Time;

                if (lorderelExt.Fundamental != null)
                {
                    SetOnLoading(concreteExt.LoadingInSection, CI.Analysis.CombinationType.Fundamental);
                    // With staged set, only the permanent and variable parts are filled. No end,
                    // second-order or imperfection loads are created.
                    FillAllInternalForces(lorderelExt.Fundamental, concreteExt.LoadingInSection.Loads, CI.Analysis.CombinationType.Fundamental, true);
                }
                if (lorderelExt.Accidental != null)
                {
                    SetOnLoading(concreteExt.LoadingInSection, CI.Analysis.CombinationType.Accidental);
                    // When staged, each ULS or SLS combination yields at most two loads: Permanent
                    // from InternalForces and Variable from InternalForcesVariable.
                    FillAllInternalForces(lorderelExt.Accidental, concreteExt.LoadingInSection.Loads, CI.Analysis.CombinationType.Accidental, true);
                }
                if (lorderelExt.Characteristic != null)
                {
                    SetOnLoading(concreteExt.LoadingInSection, CI.Analysis.CombinationType.Characteristic);
                    FillAllInternalForces(lorderelExt.Characteristic, concreteExt.LoadingInSection.Loads, CI.Analysis.CombinationType.Characteristic, true);
                }
                if (lorderelExt.QuasiPermanent != null)
                {
                    SetOnLoading(concreteExt.LoadingInSection, CI.Analysis.CombinationType.QuasiPermanent);
                    FillAllInternalForces(lorderelExt.QuasiPermanent, concreteExt.LoadingInSection.Loads, CI.Analysis.CombinationType.QuasiPermanent, true);
                }
                if (lorderelExt.Frequent != null)
                {
                    SetOnLoading(concreteExt.LoadingInSection, CI.Analysis.CombinationType.Frequent);
                    FillAllInternalForces(lorderelExt.Frequent, concreteExt.LoadingInSection.Loads, CI.Analysis.CombinationType.Frequent, true);
                }
                if (lorderelExt.Fatigue != null)
                {
                    SetOnLoading(concreteExt.LoadingInSection, CI.Analysis.CombinationType.FatigueMax);
                    SetOnLoading(concreteExt.LoadingInSection, CI.Analysis.CombinationType.FatigueMin);
                    // Staged fatigue adds up to four loads: Permanent and Variable under
                    // FatigueMax, and Permanent and Variable under FatigueMin.
                    FillAllInternalForces(lorderelExt.Fatigue, concreteExt.LoadingInSection.Loads, true);
                }
                index++;
            }
        }

        /// <summary>
        /// Non-staged variant. Every combination flag is turned off and both permanent flags are
        /// forced on.
        /// </summary>
        private static void SetOffLoading(ConcreteCalculation.Concrete.SingleCheckProject.InputLoads loadingInSection)
        {
            loadingInSection.UseFundamental = false;
            loadingInSection.UseAccidental = false;
            loadingInSection.UseFatigue = false;
            loadingInSection.UseCharacteristic = false;
            loadingInSection.UseFrequent = false;
            loadingInSection.UseQuasiPermanent = false;
            // The permanent flags are set to true on every call, for new and reused extremes
            // alike, whatever the input holds.
            loadingInSection.UsePermanentULS = true;
            loadingInSection.UsePermanentSLS = true;
        }

        /// <summary>
        /// Staged variant. It has no permanent flags to set.
        /// </summary>
        private static void SetOffLoading(ConcreteCalculation.Concrete.SingleCheckProject.InputLoadsStagedSectionExtreme loadingInSection)
        {
            loadingInSection.UseFundamental = false;
            loadingInSection.UseAccidental = false;
            loadingInSection.UseFatigue = false;
            loadingInSection.UseCharacteristic = false;
            loadingInSection.UseFrequent = false;
            loadingInSection.UseQuasiPermanent = false;
        }

        /// <summary>
        /// Only the seven listed combination types are accepted; any other throws
        /// NotSupportedException.
        /// </summary>
        private static void SetOnLoading(ConcreteCalculation.Concrete.SingleCheckProject.InputLoads loadingInSection, CI.Analysis.CombinationType combiType)
        {
            // Any type not listed, such as the Prestressing combination used for staged loads,
            // reaches default and throws.
            switch (combiType)
            {
                case CI.Analysis.CombinationType.Fundamental:
                    loadingInSection.UseFundamental = true;
                    break;
                case CI.Analysis.CombinationType.Accidental:
                    loadingInSection.UseAccidental = true;
                    break;
                // FatigueMax and FatigueMin share one flag.
                case CI.Analysis.CombinationType.FatigueMax:
                    loadingInSection.UseFatigue = true;
                    break;
                case CI.Analysis.CombinationType.FatigueMin:
                    loadingInSection.UseFatigue = true;
                    break;
                case CI.Analysis.CombinationType.Characteristic:
                    loadingInSection.UseCharacteristic = true;
                    break;
                case CI.Analysis.CombinationType.Frequent:
                    loadingInSection.UseFrequent = true;
                    break;
                case CI.Analysis.CombinationType.QuasiPermanent:
                    loadingInSection.UseQuasiPermanent = true;
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// This is the same mapping as the standard overload, applied to the staged flag set.
        /// Unlisted types also throw NotSupportedException here.
        /// </summary>
        private static void SetOnLoading(ConcreteCalculation.Concrete.SingleCheckProject.InputLoadsStagedSectionExtreme loadingInSection, CI.Analysis.CombinationType combiType)
        {
            switch (combiType)
            {
                case CI.Analysis.CombinationType.Fundamental:
                    loadingInSection.UseFundamental = true;
                    break;
                case CI.Analysis.CombinationType.Accidental:
                    loadingInSection.UseAccidental = true;
                    break;
                case CI.Analysis.CombinationType.FatigueMax:
                    loadingInSection.UseFatigue = true;
                    break;
                case CI.Analysis.CombinationType.FatigueMin:
                    loadingInSection.UseFatigue = true;
                    break;
                case CI.Analysis.CombinationType.Characteristic:
                    loadingInSection.UseCharacteristic = true;
                    break;
                case CI.Analysis.CombinationType.Frequent:
                    loadingInSection.UseFrequent = true;
                    break;
                case CI.Analysis.CombinationType.QuasiPermanent:
                    loadingInSection.UseQuasiPermanent = true;
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// When staged, the permanent forces go to a Permanent load and the variable forces to a
        /// Variable load. Otherwise InternalForces alone go to an All load, and
        /// InternalForcesVariable is not read.
        /// </summary>
        private static void FillInternalForces(LoadingULS loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, CI.Analysis.CombinationType combiType, bool staged)
        {
            // Example: staged, with InternalForces and InternalForcesVariable both set, gives a
            // Permanent and a Variable load. Non-staged, the same input gives one All load.
            if (staged)
            {
                // Each part is upserted on its own. A null InternalForcesVariable leaves any
                // Variable load already in the list unchanged, with its old forces.
                FillInternalForcesBase(loading.InternalForces, loads, combiType, CI.Analysis.LoadType.Permanent);
                FillInternalForcesBase(loading.InternalForcesVariable, loads, combiType, CI.Analysis.LoadType.Variable);
            }
            else
            {
                FillInternalForcesBase(loading.InternalForces, loads, combiType, CI.Analysis.LoadType.All);
            }
        }

        /// <summary>
        /// The begin and end forces are stored as two separate load types, ConstMomentL1 and
        /// ConstMomentL2.
        /// </summary>
        private static void FillEndsInternalForce(LoadingULS loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, CI.Analysis.CombinationType combiType)
        {
            // Begin and end are upserted separately, so when one of them is null, only the other
            // is written.
            FillInternalForcesBase(loading.InternalForcesBegin, loads, combiType, CI.Analysis.LoadType.ConstMomentL1);
            FillInternalForcesBase(loading.InternalForcesEnd, loads, combiType, CI.Analysis.LoadType.ConstMomentL2);
        }
        /// <summary>
        /// Second-order forces are upserted as a Moment2ndOrder load under the given combination
        /// type.
        /// </summary>
        private static void FillInternalForcesSecondOrder(LoadingULS loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, CI.Analysis.CombinationType combiType)
        {
            FillInternalForcesBase(loading.InternalForces2ndOrder, loads, combiType, CI.Analysis.LoadType.Moment2ndOrder);
        }

        /// <summary>
        /// Imperfection forces are upserted as an InitialCurvature load. The SLS overload below
        /// does the same.
        /// </summary>
        private static void FillInternalForcesImperfection(LoadingULS loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, CI.Analysis.CombinationType combiType)
        {
            FillInternalForcesBase(loading.InternalForcesImperfection, loads, combiType, CI.Analysis.LoadType.InitialCurvature);
        }

        /// <summary>
        /// Same split as the ULS overload, applied to an SLS loading.
        /// </summary>
        private static void FillInternalForces(LoadingSLS loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, CI.Analysis.CombinationType combiType, bool staged)
        {
            if (staged)
            {
                FillInternalForcesBase(loading.InternalForces, loads, combiType, CI.Analysis.LoadType.Permanent);
                FillInternalForcesBase(loading.InternalForcesVariable, loads, combiType, CI.Analysis.LoadType.Variable);
            }
            else
            {
                FillInternalForcesBase(loading.InternalForces, loads, combiType, CI.Analysis.LoadType.All);
            }
        }

        private static void FillInternalForcesImperfection(LoadingSLS loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, CI.Analysis.CombinationType combiType)
        {
            FillInternalForcesBase(loading.InternalForcesImperfection, loads, combiType, CI.Analysis.LoadType.InitialCurvature);
        }

        /// <summary>
        /// Non-staged ULS adds end, second-order and imperfection loads. Staged ULS adds only the
        /// base forces.
        /// </summary>
        private static void FillAllInternalForces(LoadingULS loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, CI.Analysis.CombinationType combiType, bool staged)
        {
            // Example: non-staged, with all five parts set and combiType Fundamental, this gives
            // five loads (All, ConstMomentL1, ConstMomentL2, Moment2ndOrder and InitialCurvature),
            // each with CombiType Fundamental.
            FillInternalForces(loading, loads, combiType, staged);
            if (!staged)
            {
                FillEndsInternalForce(loading, loads, combiType);
                FillInternalForcesSecondOrder(loading, loads, combiType);
                FillInternalForcesImperfection(loading, loads, combiType);
            }
        }

        /// <summary>
        /// SLS has no end or second-order parts, so only the imperfection is added, and only when
        /// not staged.
        /// </summary>
        private static void FillAllInternalForces(LoadingSLS loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, CI.Analysis.CombinationType combiType, bool staged)
        {
            // Example: non-staged, with InternalForces and InternalForcesImperfection set, this
            // gives two loads, All and InitialCurvature.
            FillInternalForces(loading, loads, combiType, staged);
            if (!staged)
            {
                FillInternalForcesImperfection(loading, loads, combiType);
            }
        }

        /// <summary>
        /// Fatigue is treated as two ULS loadings, max and min, each under its own combination
        /// type.
        /// </summary>
        private static void FillAllInternalForces(FatigueLoading loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, bool staged)
        {
            // Example: non-staged, with all five parts set in both MaxLoading and MinLoading, this
            // gives ten loads, five under FatigueMax and five under FatigueMin.
            FillInternalForces(loading, loads, staged);
            if (!staged)
            {
                FillEndsInternalForce(loading, loads);
                FillInternalForcesSecondOrder(loading, loads);
                FillInternalForcesImperfection(loading, loads);
            }
        }

        /// <summary>
        /// These two-argument fatigue helpers split the loading into its max and min halves and
        /// pass each one on with its own combination type.
        /// </summary>
        private static void FillEndsInternalForce(FatigueLoading loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads)
        {
            FillEndsInternalForce(loading.MaxLoading, loads, CI.Analysis.CombinationType.FatigueMax);
            FillEndsInternalForce(loading.MinLoading, loads, CI.Analysis.CombinationType.FatigueMin);
        }
        private static void FillInternalForcesSecondOrder(FatigueLoading loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads)
        {
            FillInternalForcesSecondOrder(loading.MaxLoading, loads, CI.Analysis.CombinationType.FatigueMax);
            FillInternalForcesSecondOrder(loading.MinLoading, loads, CI.Analysis.CombinationType.FatigueMin);
        }
        private static void FillInternalForcesImperfection(FatigueLoading loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads)
        {
            FillInternalForcesImperfection(loading.MaxLoading, loads, CI.Analysis.CombinationType.FatigueMax);
            FillInternalForcesImperfection(loading.MinLoading, loads, CI.Analysis.CombinationType.FatigueMin);
        }
        /// <summary>
        /// Max is filled before min. Their combination types differ, so that order does not change
        /// which loads are written.
        /// </summary>
        private static void FillInternalForces(FatigueLoading loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, bool staged)
        {
            FillInternalForces(loading.MaxLoading, loads, CI.Analysis.CombinationType.FatigueMax, staged);
            FillInternalForces(loading.MinLoading, loads, CI.Analysis.CombinationType.FatigueMin, staged);
        }

        /// <summary>
        /// The combiType argument is ignored. Max and min always use FatigueMax and FatigueMin.
        /// </summary>
        private static void FillEndsInternalForce(FatigueLoading loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, CI.Analysis.CombinationType combiType)
        {
            FillEndsInternalForce(loading.MaxLoading, loads, CI.Analysis.CombinationType.FatigueMax);
            FillEndsInternalForce(loading.MinLoading, loads, CI.Analysis.CombinationType.FatigueMin);
        }

        /// <summary>
        /// As in the end-force overload, combiType is not read here, and max and min use FatigueMax
        /// and FatigueMin.
        /// </summary>
        private static void FillInternalForcesSecondOrder(FatigueLoading loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, CI.Analysis.CombinationType combiType)
        {
            FillInternalForcesSecondOrder(loading.MaxLoading, loads, CI.Analysis.CombinationType.FatigueMax);
            FillInternalForcesSecondOrder(loading.MinLoading, loads, CI.Analysis.CombinationType.FatigueMin);
        }
        private static void FillInternalForcesImperfection(FatigueLoading loading, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, CI.Analysis.CombinationType combiType)
        {
            FillInternalForcesImperfection(loading.MaxLoading, loads, CI.Analysis.CombinationType.FatigueMax);
            FillInternalForcesImperfection(loading.MinLoading, loads, CI.Analysis.CombinationType.FatigueMin);
        }

        /// <summary>
        /// This upserts the load for the pair of load type and combination. The first matching load
        /// is updated in place; if there is none, one is created and added.
        /// </summary>
        private static void FillInternalForcesBase(ResultOfInternalForces internalForce, IList<ConcreteCalculation.Concrete.SingleCheckProject.InputLoad> loads, CI.Analysis.CombinationType combiType, CI.Analysis.LoadType loadType)
        {
            // A null force leaves any existing load untouched, with its old values.
            if (internalForce == null)
                return;

            // The key is load type plus combination type only, and time is not part of it. An
            // existing load is updated even when its time differs, and no second load is added.
            var loadItem = loads.FirstOrDefault(ill => ill.LoadType == loadType && ill.CombiType == combiType);

            if (loadItem == null)
            {
                // New loads get this fixed time. Existing loads keep the time they already have.
                loadItem = ConcreteCalculation.Concrete.SingleCheckProject.InputLoad.CreateInputLoad(loadType, combiType, 2419200.0);

                // The factory's impulse may be null or of another kind, and in both cases the
                // as-cast gives null.
                var concreteInternalForces = loadItem.LoadImpulse as CI.Common.InternalForce;
                // If the factory's impulse is not an InternalForce, it is replaced, so the six
                // components can be written.
                if (concreteInternalForces == null)
                {
                    loadItem.LoadImpulse = new CI.Common.InternalForce();
                    concreteInternalForces = loadItem.LoadImpulse as CI.Common.InternalForce;
                }
                // The forces are written before the load is added, so the list never holds a new
                // load whose forces are still unset.
                ConvertInternalForces(internalForce, concreteInternalForces);

                loads.Add(loadItem);
            }
            else
            {
                // An existing load keeps its time and other settings, and only its impulse values
                // change.
                var concreteInternalForces = loadItem.LoadImpulse as CI.Common.InternalForce;
                // An existing load whose impulse is of another kind is overwritten with a new
                // InternalForce.
                if (concreteInternalForces == null)
                {
                    loadItem.LoadImpulse = new CI.Common.InternalForce();
                    concreteInternalForces = loadItem.LoadImpulse as CI.Common.InternalForce;
                }
                ConvertInternalForces(internalForce, concreteInternalForces);
            }
        }

        /// <summary>
        /// Only the six force components are copied. The source must not be null.
        /// </summary>
        private static void ConvertInternalForces(ResultOfInternalForces lorderelIF, CI.Common.InternalForce iF)
        {
            // All six target values are overwritten on every call, so nothing from an earlier
            // conversion survives in them.
            iF.N = lorderelIF.N;
            iF.Qy = lorderelIF.Qy;
            iF.Qz = lorderelIF.Qz;
            iF.Mx = lorderelIF.Mx;
            iF.My = lorderelIF.My;
            iF.Mz = lorderelIF.Mz;
        }

        /// <summary>
        /// Only time axis 0 is updated.
        /// </summary>
        private static void ConvertTimeAxisData(ConcreteMemberData lorderelMemberData, ConcreteCalculation.Services.MemberData.Concrete.ConcreteMemberData memberData)
        {
            var lorderelTimeAxisData = lorderelMemberData.TimeAxis;
            var timeAxisData = memberData.GetTimeAxis(0) as ConcreteCalculation.Services.MemberData.Concrete.TimeAxis;
            // If the target's axis 0 is not a TimeAxis, the cast gives null and the input axis is
            // ignored.
            if (lorderelTimeAxisData == null || timeAxisData == null)
                return;

            timeAxisData.CreepTime = lorderelTimeAxisData.CreepTime;
            // Existing times are cleared and then rebuilt in input order, so any time left out of
            // the input is lost.
            timeAxisData.Times.Clear();
            // Times must not be null. Each point is added through AddTime, not placed in Times
            // directly.
            foreach (TimePoint lorderelTime in lorderelTimeAxisData.Times)
            {
                // The arguments are passed by position, so they must follow AddTime's parameter
                // order.
                timeAxisData.AddTime(lorderelTime.Name, lorderelTime.Time, lorderelTime.Description, lorderelTime.Stage, lorderelTime.Age, lorderelTime.Prestressing, lorderelTime.LastConstructionStage, lorderelTime.AllowCheckInAgeLess3Days, lorderelTime.Fix2DRotation);
            }
        }

        /// <summary>
        /// Only column data 0 is updated. If the target is not ColumnDataEc2, the cast gives null
        /// and nothing is copied.
        /// </summary>
        private static void ConvertColumnData(ConcreteMemberDataEc2 lorderelMemberData, ConcreteCalculation.Services.MemberData.Concrete.Ec2.ConcreteMemberDataEc2 memberData)
        {
            var lorderelColumnData = lorderelMemberData.ColumnData;
            var columnData = memberData.GetColumnData(0) as ConcreteCalculation.Services.MemberData.Concrete.Ec2.ColumnDataEc2;
            if (lorderelColumnData == null || columnData == null)
                return;

            // Both input kinds go through GetInputValueType, so unknown kinds become Automatic.
            columnData.ImperfectionsInput = GetInputValueType(lorderelColumnData.ImperfectionsInput);
            columnData.SecondOrderEffectInput = GetInputValueType(lorderelColumnData.SecondOrderEffectInput);

            columnData.CalculateY = lorderelColumnData.CalculateY;
            columnData.CalculateZ = lorderelColumnData.CalculateZ;
            // L and the length values below are copied whatever kind EffectiveLength is set to.
            columnData.L = lorderelColumnData.L;
            columnData.EffectiveLength = GetInputValueType(lorderelColumnData.EffectiveLength);
            columnData.L0Y = lorderelColumnData.L0Y;
            columnData.L0Z = lorderelColumnData.L0Z;
            columnData.FEMLenghtFromFlexibleSupport = lorderelColumnData.FemLenghtFromFlexibleSupport;
            columnData.FEML0Y = lorderelColumnData.FemL0Y;
            columnData.FEML0Z = lorderelColumnData.FemL0Z;
            // Each end and direction is mapped on its own, and unknown support types become Fixed.
            columnData.SupportTopY = GetSupportType(lorderelColumnData.SupportTopY);
            columnData.SupportTopZ = GetSupportType(lorderelColumnData.SupportTopZ);
            columnData.SupportBottomY = GetSupportType(lorderelColumnData.SupportBottomY);
            columnData.SupportBottomZ = GetSupportType(lorderelColumnData.SupportBottomZ);

            // An unknown direction becomes InYDirection.
            columnData.ImperfectionDirection = GetImperfectionDirectionType(lorderelColumnData.ImperfectionDirection);
            columnData.BracedY = lorderelColumnData.BracedY;
            columnData.BracedZ = lorderelColumnData.BracedZ;
            columnData.GeometricImperfectionsULS = lorderelColumnData.GeometricImperfectionsULS;
            columnData.GeometricImperfectionsSLS = lorderelColumnData.GeometricImperfectionsSLS;
            // EffectConsidered falls back to SidesSway, and SecondOrderEffectMethod falls back to
            // Nominal.
            columnData.EffectConsidered = GetEffectConsideredType(lorderelColumnData.EffectConsidered);
            columnData.TotalL = lorderelColumnData.TotalL;
            columnData.NumberOfVerticalMembersY = lorderelColumnData.NumberOfVerticalMembersY;
            columnData.NumberOfVerticalMembersZ = lorderelColumnData.NumberOfVerticalMembersZ;
            columnData.Calculation2ndOrderEffect = lorderelColumnData.Calculation2ndOrderEffect;
            columnData.SecondOrderEffectMethod = GetSecondOrderEffectMethodEc2Type(lorderelColumnData.SecondOrderEffectMethod);
            // Each coefficient comes as a kind plus a user value, and the user value is copied
            // even when the kind is not Manual.
            columnData.ValueTypeOfc0Y = GetValueTypec0Type(lorderelColumnData.ValueTypeOfc0Y);
            columnData.UserValuec0Y = lorderelColumnData.UserValuec0Y;
            columnData.ValueTypeOfc0Z = GetValueTypec0Type(lorderelColumnData.ValueTypeOfc0Z);
            columnData.UserValuec0Z = lorderelColumnData.UserValuec0Z;
            columnData.ValueTypeOfcY = GetValueTypecType(lorderelColumnData.ValueTypeOfcY);
            columnData.UserValuecY = lorderelColumnData.UserValuecY;
            columnData.ValueTypeOfcZ = GetValueTypecType(lorderelColumnData.ValueTypeOfcZ);
            columnData.UserValuecZ = lorderelColumnData.UserValuecZ;
        }

        /// <summary>
        /// If the target does not implement IExposureClassesDataEc2, nothing is copied.
        /// </summary>
        private static void ConvertExposureClassData(ConcreteMemberDataEc2 lorderelMemberData, ConcreteCalculation.Services.MemberData.Concrete.Ec2.ConcreteMemberDataEc2 memberData)
        {
            var lorderelExposureClassesData = lorderelMemberData.ExposureClassesData;
            var exposureClassesData = memberData.ExposureClassesData as ConcreteCalculation.Services.Concrete.Ec2.IExposureClassesDataEc2;
            if (lorderelExposureClassesData == null || exposureClassesData == null)
                return;

            // Each exposure group has a check flag and a class, and the class is copied even when
            // its flag is false.
            exposureClassesData.NoCorrosionCheck = lorderelExposureClassesData.NoCorrosionCheck;
            exposureClassesData.CarbonationCheck = lorderelExposureClassesData.CarbonationCheck;
            // Unknown classes in any of the five groups map to X0.
            exposureClassesData.Carbonation = GetExposureClassEc2Type(lorderelExposureClassesData.Carbonation);
            exposureClassesData.ChloridesCheck = lorderelExposureClassesData.ChloridesCheck;
            exposureClassesData.Chlorides = GetExposureClassEc2Type(lorderelExposureClassesData.Chlorides);
            exposureClassesData.ChloridesFromSeaCheck = lorderelExposureClassesData.ChloridesFromSeaCheck;
            exposureClassesData.ChloridesFromSea = GetExposureClassEc2Type(lorderelExposureClassesData.ChloridesFromSea);
            exposureClassesData.FreezeAttackCheck = lorderelExposureClassesData.FreezeAttackCheck;
            exposureClassesData.FreezeAttack = GetExposureClassEc2Type(lorderelExposureClassesData.FreezeAttack);
            exposureClassesData.ChemicalAttackCheck = lorderelExposureClassesData.ChemicalAttackCheck;
            exposureClassesData.ChemicalAttack = GetExposureClassEc2Type(lorderelExposureClassesData.ChemicalAttack);
        }

        private static void ConvertBeamData(ConcreteMemberDataEc2 lorderelMemberData, ConcreteCalculation.Services.MemberData.Concrete.Ec2.ConcreteMemberDataEc2 memberData)
        {
            var lorderelBeamData = lorderelMemberData.BeamData;
            // Only beam data 0 is updated.
            var beamData = memberData.GetBeamData(0, false) as ConcreteCalculation.Services.MemberData.Concrete.Ec2.BeamDataEc2;
            // Nothing is copied when the input has no beam data or the target's beam data 0 is not
            // BeamDataEc2.
            if (lorderelBeamData == null || beamData == null)
                return;

            // Unknown calculation types become Instant, unknown support conditions become None,
            // and unknown deflection schemes become Cantilever.
            beamData.TypeOfCalculation = GetTypeOfCalculationDeflection(lorderelBeamData.TypeOfCalculation);
            beamData.Ln = lorderelBeamData.Ln;
            beamData.BeamSpanLength = lorderelBeamData.BeamSpanLength;
            beamData.TypeOfSupportLeft = GetTypeOfSupportConditions(lorderelBeamData.TypeOfSupportLeft);
            beamData.TypeOfSupportRight = GetTypeOfSupportConditions(lorderelBeamData.TypeOfSupportRight);
            beamData.WidthOfSupportLeft = lorderelBeamData.WidthOfSupportLeft;
            beamData.WidthOfSupportRight = lorderelBeamData.WidthOfSupportRight;
            beamData.DeflectionSheme = GetTypeDeflectionShemeType(lorderelBeamData.DeflectionSheme);
            beamData.CheckLimitDeflection = lorderelBeamData.CheckLimitDeflection;
            beamData.IsUserLimitDeflection = lorderelBeamData.IsUserLimitDeflection;
            // UserLimitDeflection is copied even when IsUserLimitDeflection is false.
            beamData.UserLimitDeflection = lorderelBeamData.UserLimitDeflection;
            beamData.CheckLimitDeflRheoEffects = lorderelBeamData.CheckLimitDeflRheoEffects;
            beamData.UserLimitDeflRheoEffects = lorderelBeamData.UserLimitDeflRheoEffects;
            beamData.IsAbsValueLimitDeflection = lorderelBeamData.IsAbsValueLimitDeflection;
            beamData.RequiredCamber = lorderelBeamData.RequiredCamber;
            beamData.IsYDirectionData = lorderelBeamData.IsYDirectionData;
        }

        private static void ConvertCalculationSetupData(ConcreteMemberDataEc2 lorderelMemberData, ConcreteCalculation.Services.MemberData.Concrete.Ec2.ConcreteMemberDataEc2 memberData)
        {
            // Nothing is copied unless the input is a CalculationSetup and the target is an
            // ICalculationSetupEc2.
            var lorderelCalculationSetup = lorderelMemberData.CalculationSetup as CalculationSetup;
            var calculationSetup = memberData.CalculationSetup as ConcreteCalculation.Services.MemberData.Concrete.Ec2.ICalculationSetupEc2;
            if (lorderelCalculationSetup == null || calculationSetup == null)
                return;

            // Thirteen check switches are copied one to one, and the target names differ from the
            // input names only in letter case.
            calculationSetup.ULSresponse = lorderelCalculationSetup.UlsResponse;
            calculationSetup.ULSdiagram = lorderelCalculationSetup.UlsDiagram;
            calculationSetup.ULSShear = lorderelCalculationSetup.UlsShear;
            calculationSetup.ULSTorsion = lorderelCalculationSetup.UlsTorsion;
            calculationSetup.ULSInteraction = lorderelCalculationSetup.UlsInteraction;
            calculationSetup.SLScrack = lorderelCalculationSetup.SlsCrack;
            calculationSetup.SLSstressLimitation = lorderelCalculationSetup.SlsStressLimitation;
            calculationSetup.Detailing = lorderelCalculationSetup.Detailing;
            calculationSetup.MNKappaDiagram = lorderelCalculationSetup.MNKappaDiagram;
            calculationSetup.Fatigue = lorderelCalculationSetup.Fatigue;
            calculationSetup.CrossSectionCharacteristics = lorderelCalculationSetup.CrossSectionCharacteristics;
            calculationSetup.SLSdeflections = lorderelCalculationSetup.SlsDeflections;
            calculationSetup.SLSstiffnesses = lorderelCalculationSetup.SlsStiffnesses;
        }

        /// <summary>
        /// Unknown member types fall back to Beam.
        /// </summary>
        private static GALVENO.StructModel.Structure.MemberType GetMemberType(ConcreteMemberType lorderelType)
        {
            switch (lorderelType)
            {
                case ConcreteMemberType.Beam: return GALVENO.StructModel.Structure.MemberType.Beam;
                case ConcreteMemberType.Column: return GALVENO.StructModel.Structure.MemberType.Column;
                case ConcreteMemberType.Footing: return GALVENO.StructModel.Structure.MemberType.Footing;
                case ConcreteMemberType.Pile: return GALVENO.StructModel.Structure.MemberType.Pile;
                case ConcreteMemberType.Slab: return GALVENO.StructModel.Structure.MemberType.Slab;
                case ConcreteMemberType.TwoWaySlab: return GALVENO.StructModel.Structure.MemberType.TwoWaySlab;
                case ConcreteMemberType.Wall: return GALVENO.StructModel.Structure.MemberType.Wall;
                case ConcreteMemberType.Other: return GALVENO.StructModel.Structure.MemberType.Other;
            }

            return GALVENO.StructModel.Structure.MemberType.Beam;
        }

        /// <summary>
        /// Each listed slab type maps to the target value with the same name.
        /// </summary>
        private static GALVENO.StructModel.Structure.TwoWaySlabType GetTwoWaySlabType(TwoWaySlabType lorderelType)
        {
            switch (lorderelType)
            {
                case TwoWaySlabType.TwoWaySlabCCCC: return GALVENO.StructModel.Structure.TwoWaySlabType.TwoWaySlabCCCC;
                case TwoWaySlabType.TwoWaySlabSSCC: return GALVENO.StructModel.Structure.TwoWaySlabType.TwoWaySlabSSCC;
                case TwoWaySlabType.TwoWaySlabCCSS: return GALVENO.StructModel.Structure.TwoWaySlabType.TwoWaySlabCCSS;
                case TwoWaySlabType.TwoWaySlabSSSC: return GALVENO.StructModel.Structure.TwoWaySlabType.TwoWaySlabSSSC;
                case TwoWaySlabType.TwoWaySlabSSSS: return GALVENO.StructModel.Structure.TwoWaySlabType.TwoWaySlabSSSS;
            }

            // Unknown slab types fall back to TwoWaySlabCCCC.
            return GALVENO.StructModel.Structure.TwoWaySlabType.TwoWaySlabCCCC;
        }

        /// <summary>
        /// This mapper is used for the creep coefficient, imperfections, second-order effect and
        /// effective length input kinds.
        /// </summary>
        private static ConcreteCalculation.Services.MemberData.Concrete.InputValue GetInputValueType(InputValue lorderelType)
        {
            switch (lorderelType)
            {
                case InputValue.Automatic: return ConcreteCalculation.Services.MemberData.Concrete.InputValue.Automatic;
                case InputValue.Manual: return ConcreteCalculation.Services.MemberData.Concrete.InputValue.Manual;
                case InputValue.MinimumValue: return ConcreteCalculation.Services.MemberData.Concrete.InputValue.MinimumValue;
            }
            // Unknown input value kinds fall back to Automatic.
            return ConcreteCalculation.Services.MemberData.Concrete.InputValue.Automatic;
        }

        /// <summary>
        /// Only Normal and Big are listed, and any other value becomes Normal.
        /// </summary>
        private static ConcreteCalculation.StructModel.Structure.MemberImportance GetMemberImportanceType(MemberImportance lorderelType)
        {
            switch (lorderelType)
            {
                case MemberImportance.Normal: return ConcreteCalculation.StructModel.Structure.MemberImportance.Normal;
                case MemberImportance.Big: return ConcreteCalculation.StructModel.Structure.MemberImportance.Big;
            }
            return ConcreteCalculation.StructModel.Structure.MemberImportance.Normal;
        }

        /// <summary>
        /// Only General and Brittle are listed, and any other value becomes General.
        /// </summary>
        private static ConcreteCalculation.Services.MemberData.Concrete.Ec2.DeflectionRequirementEc2 GetDeflectionRequirementType(DeflectionRequirementEc2 lorderelType)
        {
            switch (lorderelType)
            {
                case DeflectionRequirementEc2.General: return ConcreteCalculation.Services.MemberData.Concrete.Ec2.DeflectionRequirementEc2.General;
                case DeflectionRequirementEc2.Brittle: return ConcreteCalculation.Services.MemberData.Concrete.Ec2.DeflectionRequirementEc2.Brittle;
            }
            return ConcreteCalculation.Services.MemberData.Concrete.Ec2.DeflectionRequirementEc2.General;
        }

        /// <summary>
        /// Only SidesSway and TotalLength are listed, and any other value becomes SidesSway.
        /// </summary>
        private static ConcreteCalculation.Services.Concrete.Ec2.EffectConsideredType GetEffectConsideredType(EffectConsideredType lorderelType)
        {
            switch (lorderelType)
            {
                case EffectConsideredType.SidesSway: return ConcreteCalculation.Services.Concrete.Ec2.EffectConsideredType.SidesSway;
                case EffectConsideredType.TotalLength: return ConcreteCalculation.Services.Concrete.Ec2.EffectConsideredType.TotalLength;
            }
            return ConcreteCalculation.Services.Concrete.Ec2.EffectConsideredType.SidesSway;
        }

        /// <summary>
        /// Only Nominal and Nominalstiffness are listed, and any other value becomes Nominal.
        /// </summary>
        private static ConcreteCalculation.Services.Concrete.Ec2.SecondOrderEffectMethodEc2 GetSecondOrderEffectMethodEc2Type(SecondOrderEffectMethodEc2 lorderelType)
        {
            switch (lorderelType)
            {
                case SecondOrderEffectMethodEc2.Nominal: return ConcreteCalculation.Services.Concrete.Ec2.SecondOrderEffectMethodEc2.Nominal;
                case SecondOrderEffectMethodEc2.Nominalstiffness: return ConcreteCalculation.Services.Concrete.Ec2.SecondOrderEffectMethodEc2.Nominalstiffness;
            }
            return ConcreteCalculation.Services.Concrete.Ec2.SecondOrderEffectMethodEc2.Nominal;
        }

        /// <summary>
        /// This mapper is used for ValueTypeOfc0Y and ValueTypeOfc0Z. Values outside the four
        /// listed ones become Automatic.
        /// </summary>
        private static ConcreteCalculation.Services.Concrete.Ec2.ValueTypec0 GetValueTypec0Type(ValueTypec0 lorderelType)
        {
            switch (lorderelType)
            {
                case ValueTypec0.Automatic: return ConcreteCalculation.Services.Concrete.Ec2.ValueTypec0.Automatic;
                case ValueTypec0.Manual: return ConcreteCalculation.Services.Concrete.Ec2.ValueTypec0.Manual;
                case ValueTypec0.MinValue1: return ConcreteCalculation.Services.Concrete.Ec2.ValueTypec0.MinValue1;
                case ValueTypec0.MinValue2: return ConcreteCalculation.Services.Concrete.Ec2.ValueTypec0.MinValue2;
            }
            return ConcreteCalculation.Services.Concrete.Ec2.ValueTypec0.Automatic;
        }

        /// <summary>
        /// This mapper is used for ValueTypeOfcY and ValueTypeOfcZ. Values outside the three listed
        /// ones become Automatic.
        /// </summary>
        private static ConcreteCalculation.Services.Concrete.Ec2.ValueTypec GetValueTypecType(ValueTypec lorderelType)
        {
            switch (lorderelType)
            {
                case ValueTypec.Automatic: return ConcreteCalculation.Services.Concrete.Ec2.ValueTypec.Automatic;
                case ValueTypec.Manual: return ConcreteCalculation.Services.Concrete.Ec2.ValueTypec.Manual;
                case ValueTypec.MinValue: return ConcreteCalculation.Services.Concrete.Ec2.ValueTypec.MinValue;
            }
            return ConcreteCalculation.Services.Concrete.Ec2.ValueTypec.Automatic;
        }

        /// <summary>
        /// This mapper is used for all four column support ends, and unlisted values become Fixed.
        /// </summary>
        private static ConcreteCalculation.Services.MemberData.Concrete.SupportType GetSupportType(SupportType lorderelType)
        {
            switch (lorderelType)
            {
                case SupportType.Fixed: return ConcreteCalculation.Services.MemberData.Concrete.SupportType.Fixed;
                case SupportType.Pinned: return ConcreteCalculation.Services.MemberData.Concrete.SupportType.Pinned;
                case SupportType.Sway: return ConcreteCalculation.Services.MemberData.Concrete.SupportType.Sway;
            }

            return ConcreteCalculation.Services.MemberData.Concrete.SupportType.Fixed;
        }

        /// <summary>
        /// This mapper is used for the ImperfectionDirection of column data 0.
        /// </summary>
        private static ConcreteCalculation.Services.Setup.Concrete.ImperfectionDirection GetImperfectionDirectionType(ImperfectionDirection lorderelType)
        {
            switch (lorderelType)
            {
                case ImperfectionDirection.InYDirection: return ConcreteCalculation.Services.Setup.Concrete.ImperfectionDirection.InYDirection;
                case ImperfectionDirection.InZDirection: return ConcreteCalculation.Services.Setup.Concrete.ImperfectionDirection.InZDirection;
                case ImperfectionDirection.InYZDirection: return ConcreteCalculation.Services.Setup.Concrete.ImperfectionDirection.InYZDirection;
                case ImperfectionDirection.InZYDirection: return ConcreteCalculation.Services.Setup.Concrete.ImperfectionDirection.InZYDirection;
                case ImperfectionDirection.Automatic: return ConcreteCalculation.Services.Setup.Concrete.ImperfectionDirection.Automatic;
            }
            // Unknown directions fall back to InYDirection, not to Automatic.
            return ConcreteCalculation.Services.Setup.Concrete.ImperfectionDirection.InYDirection;
        }

        /// <summary>
        /// This mapper is used for all five exposure groups, and each class maps to the target
        /// value with the same name.
        /// </summary>
        private static ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2 GetExposureClassEc2Type(ExposureClassEc2 lorderelType)
        {
            switch (lorderelType)
            {
                case ExposureClassEc2.X0: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.X0;
                case ExposureClassEc2.XC1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XC1;
                case ExposureClassEc2.XC2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XC2;
                case ExposureClassEc2.XC3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XC3;
                case ExposureClassEc2.XC4: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XC4;
                case ExposureClassEc2.XD1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XD1;
                case ExposureClassEc2.XD2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XD2;
                case ExposureClassEc2.XD3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XD3;
                case ExposureClassEc2.XS1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XS1;
                case ExposureClassEc2.XS2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XS2;
                case ExposureClassEc2.XS3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XS3;
                case ExposureClassEc2.XF1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XF1;
                case ExposureClassEc2.XF2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XF2;
                case ExposureClassEc2.XF3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XF3;
                case ExposureClassEc2.XF4: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XF4;
                case ExposureClassEc2.XA1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XA1;
                case ExposureClassEc2.XA2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XA2;
                case ExposureClassEc2.XA3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.XA3;
            }

            // Unknown exposure classes fall back to X0.
            return ConcreteCalculation.Services.Setup.Concrete.Ec2.ExposureClassEc2.X0;
        }

        /// <summary>
        /// This mapper is used for the TypeOfCalculation of beam data 0.
        /// </summary>
        private static ConcreteCalculation.Services.Concrete.Ec2.TypeOfCalculationDeflection GetTypeOfCalculationDeflection(TypeOfCalculationDeflection lorderelType)
        {
            switch (lorderelType)
            {
                case TypeOfCalculationDeflection.Total: return ConcreteCalculation.Services.Concrete.Ec2.TypeOfCalculationDeflection.Total;
                case TypeOfCalculationDeflection.Instant: return ConcreteCalculation.Services.Concrete.Ec2.TypeOfCalculationDeflection.Instant;
                case TypeOfCalculationDeflection.Shrinkage: return ConcreteCalculation.Services.Concrete.Ec2.TypeOfCalculationDeflection.Shrinkage;
                case TypeOfCalculationDeflection.Creep: return ConcreteCalculation.Services.Concrete.Ec2.TypeOfCalculationDeflection.Creep;
            }

            // Unknown kinds fall back to Instant, not to the first case, Total.
            return ConcreteCalculation.Services.Concrete.Ec2.TypeOfCalculationDeflection.Instant;
        }

        /// <summary>
        /// This mapper is used for both beam support sides.
        /// </summary>
        private static ConcreteCalculation.Services.MemberData.Concrete.TypeOfSupportConditions GetTypeOfSupportConditions(TypeOfSupportConditions lorderelType)
        {
            switch (lorderelType)
            {
                case TypeOfSupportConditions.Cantilever: return ConcreteCalculation.Services.MemberData.Concrete.TypeOfSupportConditions.Cantilever;
                case TypeOfSupportConditions.MiddleSpan: return ConcreteCalculation.Services.MemberData.Concrete.TypeOfSupportConditions.MiddleSpan;
                case TypeOfSupportConditions.Continuous: return ConcreteCalculation.Services.MemberData.Concrete.TypeOfSupportConditions.Continuous;
                case TypeOfSupportConditions.Simple: return ConcreteCalculation.Services.MemberData.Concrete.TypeOfSupportConditions.Simple;
                case TypeOfSupportConditions.None: return ConcreteCalculation.Services.MemberData.Concrete.TypeOfSupportConditions.None;
            }

            // Unknown support conditions fall back to None.
            return ConcreteCalculation.Services.MemberData.Concrete.TypeOfSupportConditions.None;
        }

        /// <summary>
        /// This mapper is used for the DeflectionSheme of beam data 0.
        /// </summary>
        private static ConcreteCalculation.Services.Concrete.Ec2.TypeDeflectionSheme GetTypeDeflectionShemeType(TypeDeflectionSheme lorderelType)
        {
            switch (lorderelType)
            {
                case TypeDeflectionSheme.Cantilever: return ConcreteCalculation.Services.Concrete.Ec2.TypeDeflectionSheme.Cantilever;
                case TypeDeflectionSheme.MiddleSpan: return ConcreteCalculation.Services.Concrete.Ec2.TypeDeflectionSheme.MiddleSpan;
                case TypeDeflectionSheme.FixedRigidEnd: return ConcreteCalculation.Services.Concrete.Ec2.TypeDeflectionSheme.FixedRigidEnd;
                case TypeDeflectionSheme.FixedElasticEnd: return ConcreteCalculation.Services.Concrete.Ec2.TypeDeflectionSheme.FixedElasticEnd;
                case TypeDeflectionSheme.ContinuousEqSpans: return ConcreteCalculation.Services.Concrete.Ec2.TypeDeflectionSheme.ContinuousEqSpans;
                case TypeDeflectionSheme.ContinuousUneqSpans: return ConcreteCalculation.Services.Concrete.Ec2.TypeDeflectionSheme.ContinuousUneqSpans;
                case TypeDeflectionSheme.ContinuousColumn: return ConcreteCalculation.Services.Concrete.Ec2.TypeDeflectionSheme.ContinuousColumn;
                case TypeDeflectionSheme.CantileverSpanP: return ConcreteCalculation.Services.Concrete.Ec2.TypeDeflectionSheme.CantileverSpanP;
                case TypeDeflectionSheme.ContinuousColPonC1: return ConcreteCalculation.Services.Concrete.Ec2.TypeDeflectionSheme.ContinuousColPonC1;
                case TypeDeflectionSheme.ContinuousColAandB: return ConcreteCalculation.Services.Concrete.Ec2.TypeDeflectionSheme.ContinuousColAandB;
                case TypeDeflectionSheme.FlatSlabContinuous: return ConcreteCalculation.Services.Concrete.Ec2.TypeDeflectionSheme.FlatSlabContinuous;
            }

            // Unknown deflection schemes fall back to Cantilever.
            return ConcreteCalculation.Services.Concrete.Ec2.TypeDeflectionSheme.Cantilever;
        }

        /// <summary>
        /// This is a one-to-one mapping by name. It returns null for any value not listed, and the
        /// callers skip null ids without raising an error.
        /// </summary>
        private static ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue? GetSetupValueEc2(SetupValueEc2 setupValue)
        {
            switch (setupValue)
            {
                // These first cases map the general setup values. ConvertSetup uses this same
                // mapping for national values too, so any case here can be reached from either
                // loop.
                case SetupValueEc2.GammaConcrete: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.GammaConcrete;
                case SetupValueEc2.GammaSteel: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.GammaSteel;
                case SetupValueEc2.FcConcrete: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.FcConcrete;
                case SetupValueEc2.EcConcrete: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.EcConcrete;
                case SetupValueEc2.Fyk: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.Fyk;
                case SetupValueEc2.FsK: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.FsK;
                case SetupValueEc2.Fp01K: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.Fp01K;
                case SetupValueEc2.AlphaCC: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.AlphaCC;
                case SetupValueEc2.AlphaCT: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.AlphaCT;
                case SetupValueEc2.ESalpha: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ESalpha;
                case SetupValueEc2.Epsilon02: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.Epsilon02;
                case SetupValueEc2.Epsilon2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.Epsilon2;
                case SetupValueEc2.Epsilonc2_Un: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.Epsilonc2_Un;
                case SetupValueEc2.Epsiloncu_a: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.Epsiloncu_a;
                case SetupValueEc2.Epsiloncu_un: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.Epsiloncu_un;
                case SetupValueEc2.Epsilons: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.Epsilons;
                case SetupValueEc2.EpsilonLE: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.EpsilonLE;
                case SetupValueEc2.K1_a: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.K1_a;
                case SetupValueEc2.K1_un: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.K1_un;
                case SetupValueEc2.K3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.K3;
                case SetupValueEc2.K4: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.K4;
                case SetupValueEc2.KE: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.KE;
                case SetupValueEc2.KFi: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.KFi;
                case SetupValueEc2.ShearCutStrutInclination: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ShearCutStrutInclination;
                case SetupValueEc2.TorsionCutStrutInclination: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.TorsionCutStrutInclination;
                case SetupValueEc2.ShearCompressionStrutInclination: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ShearCompressionStrutInclination;
                case SetupValueEc2.AlphaFcm: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.AlphaFcm;
                case SetupValueEc2.Alpha2T: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.Alpha2T;
                case SetupValueEc2.CuttedStirrups: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.CuttedStirrups;
                case SetupValueEc2.AlphaCw: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.AlphaCw;
                case SetupValueEc2.AlphaBeta: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.AlphaBeta;
                case SetupValueEc2.ShearCuttedStrutRatio: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ShearCuttedStrutRatio;
                case SetupValueEc2.TorsionCuttedStrutRatio: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.TorsionCuttedStrutRatio;
                case SetupValueEc2.KFAi_cr: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.KFAi_cr;
                // The cases from here on carry the ND_ prefix and map by identical name like the
                // rest. Which local dictionary they are looked up in depends on the loop that
                // calls the method.
                case SetupValueEc2.ND_LatereneRuzneUhlyII_AnalMNk: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_LatereneRuzneUhlyII_AnalMNk;
                case SetupValueEc2.ND_LatereneRuzneUhlyII_DiagMNk: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_LatereneRuzneUhlyII_DiagMNk;
                case SetupValueEc2.ND_LatereneRuzneUhlyII_Epsc2_un: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_LatereneRuzneUhlyII_Epsc2_un;
                case SetupValueEc2.ND_LatereneRuzneUhlyII_Epscu_a: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_LatereneRuzneUhlyII_Epscu_a;
                case SetupValueEc2.ND_LatereneRuzneUhlyII_Epscu_un: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_LatereneRuzneUhlyII_Epscu_un;
                case SetupValueEc2.ND_M0zTestovania: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_M0zTestovania;
                case SetupValueEc2.ND_RankineKinkINapatieSNasOhyOnd: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_RankineKinkINapatieSNasOhyOnd;
                case SetupValueEc2.ND_RankineKinkINapatieSNasOhy: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_RankineKinkINapatieSNasOhy;
                case SetupValueEc2.ND_NOSK_KapsaRandxALfaR: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NOSK_KapsaRandxALfaR;
                case SetupValueEc2.ND_NOSK_KapsaRandyALfaR: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NOSK_KapsaRandyALfaR;
                case SetupValueEc2.ND_NOSK_KapsaRandxBetaR: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NOSK_KapsaRandxBetaR;
                case SetupValueEc2.ND_NOSK_KapsaRandyBetaR: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NOSK_KapsaRandyBetaR;
                case SetupValueEc2.ND_NOSK_RovinaOhybuxRatioALfaR: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NOSK_RovinaOhybuxRatioALfaR;
                case SetupValueEc2.ND_NOSK_RovinaOhybuyRatioALfaR: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NOSK_RovinaOhybuyRatioALfaR;
                case SetupValueEc2.ND_NOSK_RovinaOhybuxRatioBetaR: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NOSK_RovinaOhybuxRatioBetaR;
                case SetupValueEc2.ND_NOSK_RovinaOhybuyRatioBetaR: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NOSK_RovinaOhybuyRatioBetaR;
                case SetupValueEc2.ND_NOSK_UhlovaDeformaciaAnal: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NOSK_UhlovaDeformaciaAnal;
                case SetupValueEc2.ND_NOSK_UhlovaDeformaciaDiag: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NOSK_UhlovaDeformaciaDiag;
                case SetupValueEc2.ND_NDCZ_Gamma_Inf: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDCZ_Gamma_Inf;
                case SetupValueEc2.ND_NDCZ_J_ot: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDCZ_J_ot;
                case SetupValueEc2.ND_NDCZ_J_tk: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDCZ_J_tk;
                case SetupValueEc2.ND_NDCZ_R___50_tk: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDCZ_R___50_tk;
                case SetupValueEc2.ND_NDCZ_R___tcube_tk: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDCZ_R___tcube_tk;
                case SetupValueEc2.ND_NDCZ_K1_fcm: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDCZ_K1_fcm;
                case SetupValueEc2.ND_NDCZ_SureqkFk: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDCZ_SureqkFk;
                case SetupValueEc2.ND_NDCZ_SureqkFyk: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDCZ_SureqkFyk;
                case SetupValueEc2.ND_NDCZ_K1_ladzaHlohy: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDCZ_K1_ladzaHlohy;
                case SetupValueEc2.ND_NDDE_NDP_7: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_7;
                case SetupValueEc2.ND_NDDE_NDP_9: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_9;
                case SetupValueEc2.ND_NDDE_NDP_E_105_5: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_105_5;
                case SetupValueEc2.ND_NDDE_NDP_E_109_1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_1;
                case SetupValueEc2.ND_NDDE_NDP_E_109_2_a: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_2_a;
                case SetupValueEc2.ND_NDDE_NDP_E_109_2_b: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_2_b;
                case SetupValueEc2.ND_NDDE_NDP_E_109_3_1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_3_1;
                case SetupValueEc2.ND_NDDE_NDP_E_109_3_2a_1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_3_2a_1;
                case SetupValueEc2.ND_NDDE_NDP_E_109_3_2a_2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_3_2a_2;
                case SetupValueEc2.ND_NDDE_NDP_E_109_3_2b: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_3_2b;
                case SetupValueEc2.ND_NDDE_NDP_E_109_4: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_4;
                case SetupValueEc2.ND_NDDE_NDP_E_109_5: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_5;
                case SetupValueEc2.ND_NDDE_NDP_E_109_6: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_6;
                case SetupValueEc2.ND_NDDE_NDP_E_109_7_a: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_7_a;
                case SetupValueEc2.ND_NDDE_NDP_E_109_7_b: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_7_b;
                case SetupValueEc2.ND_NDDE_NDP_E_109_8: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_8;
                case SetupValueEc2.ND_NDDE_NDP_E_109_9: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_9;
                case SetupValueEc2.ND_NDDE_NDP_E_109_10: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_10;
                case SetupValueEc2.ND_NDDE_NDP_E_109_11_a: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_11_a;
                case SetupValueEc2.ND_NDDE_NDP_E_109_11_b: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_E_109_11_b;
                case SetupValueEc2.ND_NDDE_NDP_NA_NA_E_2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_NA_NA_E_2;
                case SetupValueEc2.ND_NDDE_NDP_NA_NA_E_3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDDE_NDP_NA_NA_E_3;
                case SetupValueEc2.ND_NDNO_DefaultNad: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDNO_DefaultNad;
                case SetupValueEc2.ND_NDAT_eta_lcc: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_eta_lcc;
                case SetupValueEc2.ND_NDAT_eta_lct: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_eta_lct;
                case SetupValueEc2.ND_NDAT_k1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_k1;
                case SetupValueEc2.ND_NDAT_RO: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_RO;
                case SetupValueEc2.ND_NDAT_RP: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_RP;
                case SetupValueEc2.ND_NDAT_PC: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_PC;
                case SetupValueEc2.ND_NDAT_PK: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_PK;
                case SetupValueEc2.ND_NDAT_Pmc: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_Pmc;
                case SetupValueEc2.ND_NDAT_Pmt: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_Pmt;
                case SetupValueEc2.ND_NDAT_cM: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_cM;
                case SetupValueEc2.ND_NDAT_cREP: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_cREP;
                case SetupValueEc2.ND_NDAT_Pv: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_Pv;
                case SetupValueEc2.ND_NDAT_kv: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_kv;
                case SetupValueEc2.ND_NDAT_Pr: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_Pr;
                case SetupValueEc2.ND_NDAT_kr: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_kr;
                case SetupValueEc2.ND_NDAT_PcsA: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_PcsA;
                case SetupValueEc2.ND_NDAT_PctA: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_PctA;
                case SetupValueEc2.ND_NDAT_PctC: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_PctC;
                case SetupValueEc2.ND_NDAT_PctT: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_PctT;
                case SetupValueEc2.ND_NDAT_sus_fcd: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_sus_fcd;
                case SetupValueEc2.ND_NDAT_sus_fsd: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_sus_fsd;
                case SetupValueEc2.ND_NDAT_sus_Ka: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_sus_Ka;
                case SetupValueEc2.ND_NDAT_PH2_CtPA_fsd: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_PH2_CtPA_fsd;
                case SetupValueEc2.ND_NDAT_PH2_CtPA_fpd: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_PH2_CtPA_fpd;
                case SetupValueEc2.ND_NDAT_PH2_CtPA_k1s: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_PH2_CtPA_k1s;
                case SetupValueEc2.ND_NOSK_DefaultInternet: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NOSK_DefaultInternet;
                case SetupValueEc2.ND_NDAT_CheckCrossSection: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_CheckCrossSection;
                case SetupValueEc2.ND_NDAT_MaxMLimitReached: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_MaxMLimitReached;
                case SetupValueEc2.ND_NDAT_ScsQkDecreasedQkpost: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDAT_ScsQkDecreasedQkpost;
                case SetupValueEc2.ND_NDHU_gamma_c: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_gamma_c;
                case SetupValueEc2.ND_NDHU_gamma_s: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_gamma_s;
                case SetupValueEc2.ND_NDHU_gamma_cE: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_gamma_cE;
                case SetupValueEc2.ND_NDHU_alfacc: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_alfacc;
                case SetupValueEc2.ND_NDHU_alfact: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_alfact;
                case SetupValueEc2.ND_NDHU_epsilon_c2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_epsilon_c2;
                case SetupValueEc2.ND_NDHU_epsilon_c2un: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_epsilon_c2un;
                case SetupValueEc2.ND_NDHU_epsilon_c3un: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_epsilon_c3un;
                case SetupValueEc2.ND_NDHU_epsilon_cu2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_epsilon_cu2;
                case SetupValueEc2.ND_NDHU_epsilon_cu2un: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_epsilon_cu2un;
                case SetupValueEc2.ND_NDHU_epsilon_cu3un: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_epsilon_cu3un;
                case SetupValueEc2.ND_NDHU_alfa_k5: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_alfa_k5;
                case SetupValueEc2.ND_NDHU_alfa_k6: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_alfa_k6;
                case SetupValueEc2.ND_NDHU_epsilon_csmean: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_epsilon_csmean;
                case SetupValueEc2.ND_NDHU_epsilon_uk: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_epsilon_uk;
                case SetupValueEc2.ND_NDHU_k1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_k1;
                case SetupValueEc2.ND_NDHU_k3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_k3;
                case SetupValueEc2.ND_NDHU_k4: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_k4;
                case SetupValueEc2.ND_NDHU_k_coef: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_k_coef;
                case SetupValueEc2.ND_NDHU_KFi: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_KFi;
                case SetupValueEc2.ND_NDHU_cot_theta: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_cot_theta;
                case SetupValueEc2.ND_NDHU_gamma: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_gamma;
                case SetupValueEc2.ND_NDHU_gamma1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_gamma1;
                case SetupValueEc2.ND_NDHU_gamma2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_gamma2;
                case SetupValueEc2.ND_NDHU_gamma3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_gamma3;
                case SetupValueEc2.ND_NDHU_gamma_d1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_gamma_d1;
                case SetupValueEc2.ND_NDHU_gamma_d2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_gamma_d2;
                case SetupValueEc2.ND_NDHU_gamma_d3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_gamma_d3;
                case SetupValueEc2.ND_NDHU_lambda: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_lambda;
                case SetupValueEc2.ND_NDHU_tau_rd1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_tau_rd1;
                case SetupValueEc2.ND_NDHU_tau_rd2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_tau_rd2;
                case SetupValueEc2.ND_NDHU_tau_rd3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_tau_rd3;
                case SetupValueEc2.ND_NDHU_k1_fcm: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_k1_fcm;
                case SetupValueEc2.ND_NDHU_k_flange1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_k_flange1;
                case SetupValueEc2.ND_NDHU_k_flange2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_k_flange2;
                case SetupValueEc2.ND_NDHU_xi: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_xi;
                case SetupValueEc2.ND_NDHU_f1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_f1;
                case SetupValueEc2.ND_NDHU_f2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_f2;
                case SetupValueEc2.ND_NDHU_f3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_f3;
                case SetupValueEc2.ND_NDHU_f4: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_f4;
                case SetupValueEc2.ND_NDHU_f5: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_f5;
                case SetupValueEc2.ND_NDHU_f6: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_f6;
                case SetupValueEc2.ND_NDHU_x1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_x1;
                case SetupValueEc2.ND_NDHU_x2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_x2;
                case SetupValueEc2.ND_NDHU_NchFtk1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchFtk1;
                case SetupValueEc2.ND_NDHU_NchFtk2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchFtk2;
                case SetupValueEc2.ND_NDHU_NchFtk3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchFtk3;
                case SetupValueEc2.ND_NDHU_NchFtk4: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchFtk4;
                case SetupValueEc2.ND_NDHU_NchFck1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchFck1;
                case SetupValueEc2.ND_NDHU_NchFck2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchFck2;
                case SetupValueEc2.ND_NDHU_NchFck3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchFck3;
                case SetupValueEc2.ND_NDHU_NchFck4: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchFck4;
                case SetupValueEc2.ND_NDHU_NchSigma1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchSigma1;
                case SetupValueEc2.ND_NDHU_NchSigma2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchSigma2;
                case SetupValueEc2.ND_NDHU_NchSigma3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchSigma3;
                case SetupValueEc2.ND_NDHU_NchSigma4: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchSigma4;
                case SetupValueEc2.ND_NDHU_NchSigma5: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchSigma5;
                case SetupValueEc2.ND_NDHU_NchSigma6: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_NchSigma6;
                case SetupValueEc2.ND_NDHU_K1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_K1;
                case SetupValueEc2.ND_NDHU_K2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_K2;
                case SetupValueEc2.ND_NDHU_K3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_K3;
                case SetupValueEc2.ND_NDHU_rohw_min: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_rohw_min;
                case SetupValueEc2.ND_NDHU_Long_k: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_NDHU_Long_k;
                case SetupValueEc2.ND_GENERAL_NDP_8_EXPOSURE_CLASSES: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_8_EXPOSURE_CLASSES;
                case SetupValueEc2.ND_GENERAL_NDP_3_CONCRETE_COVER: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_3_CONCRETE_COVER;
                case SetupValueEc2.ND_GENERAL_alpha_cc: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_alpha_cc;
                case SetupValueEc2.ND_GENERAL_gamma_I: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_gamma_I;
                case SetupValueEc2.ND_GENERAL_k1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_k1;
                case SetupValueEc2.ND_GENERAL_k2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_k2;
                case SetupValueEc2.ND_GENERAL_kR: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_kR;
                case SetupValueEc2.ND_GENERAL_NDP_B5: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_B5;
                case SetupValueEc2.ND_GENERAL_NDP_6_10_MIN_CAMBER: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_6_10_MIN_CAMBER;
                case SetupValueEc2.ND_GENERAL_NDP_7_4_ELECTRIC_PARAMETRES: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_7_4_ELECTRIC_PARAMETRES;
                case SetupValueEc2.ND_GENERAL_DEFAULT_NAD: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_DEFAULT_NAD;
                case SetupValueEc2.ND_SL_k1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_SL_k1;
                case SetupValueEc2.ND_SL_k2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_SL_k2;
                case SetupValueEc2.ND_GENERAL_NDP_F1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_F1;
                case SetupValueEc2.ND_GENERAL_NDP_F2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_F2;
                case SetupValueEc2.ND_GENERAL_NDP_F3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_F3;
                case SetupValueEc2.ND_GENERAL_NDP_F4: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_F4;
                case SetupValueEc2.ND_GENERAL_NDP_F5: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_F5;
                case SetupValueEc2.ND_GENERAL_NDP_G1: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_G1;
                case SetupValueEc2.ND_GENERAL_NDP_G2: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_G2;
                case SetupValueEc2.ND_GENERAL_NDP_G3: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_G3;
                case SetupValueEc2.ND_GENERAL_NDP_G4: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_G4;
                case SetupValueEc2.ND_GENERAL_NDP_G5: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_G5;
                case SetupValueEc2.ND_GENERAL_NDP_G6: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_G6;
                case SetupValueEc2.ND_GENERAL_nMaxCycle: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_nMaxCycle;
                case SetupValueEc2.ND_GENERAL_RatioMinLimit: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_RatioMinLimit;
                case SetupValueEc2.ND_GENERAL_RatioMaxLimit: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_RatioMaxLimit;
                case SetupValueEc2.ND_GENERAL_VariableLoading: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_VariableLoading;
                case SetupValueEc2.ND_GENERAL_NDP_G5_4: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_G5_4;
                case SetupValueEc2.ND_GENERAL_SUSPENSIONSTRAND_fpkII: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_SUSPENSIONSTRAND_fpkII;
                case SetupValueEc2.ND_GENERAL_SUSPENSIONSTRAND_fpkIII: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_SUSPENSIONSTRAND_fpkIII;
                case SetupValueEc2.ND_GENERAL_SUSPENSIONSTRAND_SigmaMaxkIII: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_SUSPENSIONSTRAND_SigmaMaxkIII;
                case SetupValueEc2.ND_GENERAL_SUSPENSIONSTRAND_Klambda: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_SUSPENSIONSTRAND_Klambda;
                case SetupValueEc2.ND_GENERAL_SUSPENSIONSTRAND_alphaP: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_SUSPENSIONSTRAND_alphaP;
                case SetupValueEc2.ND_GENERAL_NDP_EN_199911_Annex_6_6: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_EN_199911_Annex_6_6;
                case SetupValueEc2.ND_GENERAL_NDP_EN_199911_Annex_6_7: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_EN_199911_Annex_6_7;
                case SetupValueEc2.ND_GENERAL_NDP_EN_199911_Annex_6_8: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_EN_199911_Annex_6_8;
                case SetupValueEc2.ND_GENERAL_NDP_EN_199911_Annex_7_4_DeflManual: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_EN_199911_Annex_7_4_DeflManual;
                case SetupValueEc2.ND_GENERAL_NDP_EN_199911_Annex_7_4_DeflReferToEN1990: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_EN_199911_Annex_7_4_DeflReferToEN1990;
                case SetupValueEc2.ND_GENERAL_NDP_Json: return ConcreteCalculation.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.ND_GENERAL_NDP_Json;
                // Null tells the callers to skip the value.
                default:
                    return null;
            }
        }

        /// <summary>
        /// This mapper is used for the staged section's PrestressInputType.
        /// </summary>
        private static ConcreteCalculation.Concrete.SingleCheckProject.PrestressInputType GetPrestressInputType(SyneLin.OpenModel.Concrete.Load.PrestressInputType lorderelType)
        {
            switch (lorderelType)
            {
                case SyneLin.OpenModel.Concrete.Load.PrestressInputType.StressPerStage: return ConcreteCalculation.Concrete.SingleCheckProject.PrestressInputType.StressPerStage;
                case SyneLin.OpenModel.Concrete.Load.PrestressInputType.Losses: return ConcreteCalculation.Concrete.SingleCheckProject.PrestressInputType.Losses;
            }
            // Unknown prestress input types fall back to StressPerStage.
            return ConcreteCalculation.Concrete.SingleCheckProject.PrestressInputType.StressPerStage;
        }

        /// <summary>
        /// This mapper is used for the staged section's CssEffectType.
        /// </summary>
        private static ConcreteCalculation.Concrete.SingleCheckProject.CssEffectType GetCssEffectType(SyneLin.OpenModel.Concrete.Load.CssEffectType lorderelType)
        {
            switch (lorderelType)
            {
                case SyneLin.OpenModel.Concrete.Load.CssEffectType.Sum: return ConcreteCalculation.Concrete.SingleCheckProject.CssEffectType.Sum;
                case SyneLin.OpenModel.Concrete.Load.CssEffectType.LoadProcessAnalysis: return ConcreteCalculation.Concrete.SingleCheckProject.CssEffectType.LoadProcessAnalysis;
            }
            // Unknown effect types fall back to Sum.
            return ConcreteCalculation.Concrete.SingleCheckProject.CssEffectType.Sum;
        }
    }
}
