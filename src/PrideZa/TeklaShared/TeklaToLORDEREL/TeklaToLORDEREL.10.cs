/*
 * Converts a Tekla beam into a cross-section and a material for the structural engineering model.
 * GetCrossSection looks up the beam's profile string in the Tekla catalog and copies the profile's
 * parameters into a hashtable. It gets the material through GetMaterial2, then sends the profile
 * to a builder method chosen by its catalog type. Profiles of unknown type are looked up again as
 * parametric profiles, and anything still unmatched becomes a section of type UniqueName that
 * carries only the profile name. GetMaterial2 caches materials by material string in materialCache
 * and creates missing ones through ResolveMaterial. New ids come from the shared componentCounter
 * and materialCounter, and a CrossSectionLog, when set, replaces the section id.
 */
using System.Collections;
using System.Collections.Generic;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Model;
using Material = SyneLin.OpenModel.Material.Material;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    /// <summary>
    /// Converts Tekla model to LORDEREL format
    /// </summary>
    public partial class TeklaToLORDEREL
    {
        /// <summary>
        /// The method returns Engineering model steel member cross-section by Tekla object. Steel member properties like profile type or cross-section dimensions are used for retriving cross-section.
        /// </summary>
        /// <param name="openStructModel">Structural engineering model where the cross-section will be added.</param>
        /// <param name="beam">Steel member whose cross-section needs to be retrived.</param>
        /// <returns>Structural engineering model cross-section.</returns>
        public CrossSection GetCrossSection(OpenModel openStructModel, Beam beam)
        {
            // Every branch of the profile switch below assigns this variable, so it is set before
            // the id lookup at the end.
            CrossSection section = null;

            // The profile string does two jobs: it is the key for the catalog lookups and the name
            // given to fallback sections.
            string profileName = beam.Profile.ProfileString;

            LibraryProfileItem profile = new LibraryProfileItem();
            // The dispatch below reads ProfileItemType and the parameter list of this item rather
            // than the return value of Select.
            bool success = profile.Select(profileName);

            // Maps each catalog parameter's property to its value so that the builders can read
            // dimensions by property.
            Hashtable propertiesHash = new Hashtable();
            foreach (ProfileItemParameter param in profile.aProfileItemParameters)
            {
                // When two parameters share a property, the later value overwrites the earlier
                // one, so the last one wins. Calling Hashtable.Add on a key that already exists
                // would throw ArgumentException, which is why the key is checked first.
                if (propertiesHash.ContainsKey(param.Property))
                {
                    propertiesHash[param.Property] = param.Value;
                }
                else
                {
                    propertiesHash.Add(param.Property, param.Value);
                }
            }

            // The material is resolved before the dispatch because every branch references it. Its
            // Name also becomes part of the CrossSectionLog key at the end.
            Material realMaterial = GetMaterial2(openStructModel, beam.Material);

            // Passed by ref to the builders so they can report the section size; this method does
            // not read them after the switch.
            double height = 0;
            double width = 0;

            // Each catalog profile type is paired with one builder. Types not listed here, other
            // than PROFILE_UNKNOWN, fall to the UniqueName fallback at the bottom.
            switch (profile.ProfileItemType)
            {
                case ProfileItem.ProfileItemTypeEnum.PROFILE_I:
                    section = CreateCoupledSection(profile, propertiesHash, realMaterial, ref width, ref height);
                    break;

                // U and C profiles share one builder.
                case ProfileItem.ProfileItemTypeEnum.PROFILE_U:
                case ProfileItem.ProfileItemTypeEnum.PROFILE_C:
                    section = CreateBoxSection(profile, propertiesHash, realMaterial, ref width, ref height);
                    break;

                case ProfileItem.ProfileItemTypeEnum.PROFILE_P:
                    section = CreateTaperedSection(profile, propertiesHash, realMaterial, ref width, ref height);
                    break;

                case ProfileItem.ProfileItemTypeEnum.PROFILE_L:
                    section = CreateTubeSection(profile, propertiesHash, realMaterial, ref width, ref height);
                    break;

                case ProfileItem.ProfileItemTypeEnum.PROFILE_CU:
                    section = CreateRoundSection(profile, propertiesHash, realMaterial, ref width, ref height);
                    break;

                case ProfileItem.ProfileItemTypeEnum.PROFILE_PD:
                    section = CreateAngleSection(profile, propertiesHash, realMaterial, ref width, ref height);
                    break;

                case ProfileItem.ProfileItemTypeEnum.PROFILE_PL:
                    section = CreateChannelSection(profile, propertiesHash, realMaterial, ref width, ref height);
                    break;

                case ProfileItem.ProfileItemTypeEnum.PROFILE_D:
                    section = CreateFlatBarSection(profile, propertiesHash, realMaterial, ref width, ref height);
                    break;

                case ProfileItem.ProfileItemTypeEnum.PROFILE_T:
                    section = CreateIShapeSection(profile, propertiesHash, realMaterial, ref width, ref height);
                    break;

                // The catalog item reports no known type, so the same profile string is selected
                // again as a parametric profile. That profile's type and subtype then pick the
                // builder.
                case ProfileItem.ProfileItemTypeEnum.PROFILE_UNKNOWN:
                    //may be I/H/U, check first
                    var paramProfile = new ParametricProfileItem();

                    // If the parametric lookup fails, the else branch below produces the
                    // UniqueName fallback.
                    if (paramProfile.Select(profileName))
                    {
                        var paramProfileTypeNum = paramProfile.ProfileItemType;
                        var paramProfileSubType = paramProfile.ProfileItemSubType;

                        // Builders in this switch also receive the parametric profile. Most of
                        // them also receive the subtype. The pipe builder gets no subtype, and the
                        // PROFILE_CU builder gets no parameter hashtable.
                        switch (paramProfileTypeNum)
                        {
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_PD:
                                section = BuildParametricPipeSection(profile, propertiesHash, realMaterial, paramProfile, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_P:
                                section = BuildParametricTubeSection(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_D:
                                section = BuildParametricRoundBarSection(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_CU:
                                section = CreateCrossSection(profile, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_PL:
                                section = BuildParametricPlateSection(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_L:
                                section = BuildSectionFromIndexedParameters(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_I:
                                section = BuildSectionBySubType(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_HK:
                                section = BuildFlangedSection(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_CW:
                                section = BuildSolidSection(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_EB:
                                section = BuildSubtype17001Section(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_BF:
                                section = BuildSubtype18001Section(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_SPD:
                                section = BuildSubtype19001Section(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_EZ:
                                section = CreateSubTypeCrossSection(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_EW:
                                section = CreateRectangularCrossSection(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_EP:
                                section = CreateExtendedCrossSection(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_EPL:
                                section = CreateSectionBasic(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_ED:
                                section = CreateSectionWithWebScaling(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_EPD:
                                section = CreateSectionWithExtraOffset(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_Z:
                                section = CreateSectionSingleFlange(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            // The same builder also handles the IPEN_DEF user-defined case below.
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_T:
                                section = CreateAsymmetricProfileSection(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                break;
                            // User-defined profiles are matched by comparing ProfileName with the
                            // description of each LibraryProfile entry. string.Equals on two
                            // strings is an exact, case-sensitive ordinal comparison, so a name
                            // differing only in case falls through to the fallback.
                            case ProfileItem.ProfileItemTypeEnum.PROFILE_USER_DEFINED:
                                if (string.Equals(paramProfile.ProfileName, LibraryProfile.HEAN_DEF.GetDescription())) 
                                {
                                    section = CreateHollowSection(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                }
                                else if (string.Equals(paramProfile.ProfileName, LibraryProfile.HEBN_DEF.GetDescription()))
                                {
                                    section = CreateSymmetricProfileSection(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                }

                                else if (string.Equals(paramProfile.ProfileName, LibraryProfile.IPEN_DEF.GetDescription()))
                                {
                                    section = CreateAsymmetricProfileSection(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                }
                                else if (string.Equals(paramProfile.ProfileName, LibraryProfile.NPUN_DEF.GetDescription()))
                                {
                                    section = CreateChannelProfileSection(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                }
                                else if (string.Equals(paramProfile.ProfileName, LibraryProfile.UPEN_DEF.GetDescription()))
                                {
                                    section = BuildSectionFromParameters(profile, propertiesHash, realMaterial, paramProfile, paramProfileSubType, ref width, ref height);
                                }
                                else
                                {
                                    // No known user-defined name matched. The section is kept by
                                    // name only, with a fresh id, a reference to the resolved
                                    // material, and one string parameter holding the profile
                                    // string.
                                    var crossSecParam = new CrossSectionParameter();
                                    // Post-increment: the section takes the counter's current
                                    // value and the counter then advances. For example, a counter
                                    // of 7 gives Id 7 and leaves the counter at 8.
                                    crossSecParam.Id = componentCounter++;
                                    crossSecParam.Material = new ReferenceElement(realMaterial);
                                    crossSecParam.Name = profileName;
                                    List<Parameter> parList = crossSecParam.Parameters;
                                    ParameterString profileParam = new ParameterString();
                                    // The parameter is named with the sectionTubeProperty constant
                                    // and holds the raw profile string as its value.
                                    profileParam.Name = CrossSectionConst.sectionTubeProperty;
                                    profileParam.Value = profileName;
                                    parList.Add(profileParam);
                                    // UniqueName marks a section described only by its name, not
                                    // by dimensions.
                                    crossSecParam.CrossSectionType = CrossSectionType.UniqueName;

                                    section = crossSecParam;
                                }
                                break;
                            // Any other parametric type gets the same name-only section as an
                            // unmatched user-defined profile.
                            default:
                                {
                                    CrossSectionParameter crossSecParam = new CrossSectionParameter();
                                    crossSecParam.Id = componentCounter++;
                                    crossSecParam.Material = new ReferenceElement(realMaterial);
                                    crossSecParam.Name = profileName;
                                    List<Parameter> parList = crossSecParam.Parameters;
                                    ParameterString profileParam = new ParameterString();
                                    profileParam.Name = CrossSectionConst.sectionTubeProperty;
                                    profileParam.Value = profileName;
                                    parList.Add(profileParam);
                                    crossSecParam.CrossSectionType = CrossSectionType.UniqueName;

                                    section = crossSecParam;
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // The string is neither a recognised catalog profile nor a selectable
                        // parametric one, so it gets the name-only section.
                        CrossSectionParameter crossSecParam = new CrossSectionParameter();
                        crossSecParam.Id = componentCounter++;
                        crossSecParam.Material = new ReferenceElement(realMaterial);
                        crossSecParam.Name = profileName;
                        List<Parameter> parList = crossSecParam.Parameters;
                        ParameterString profileParam = new ParameterString();
                        profileParam.Name = CrossSectionConst.sectionTubeProperty;
                        profileParam.Value = profileName;
                        parList.Add(profileParam);
                        crossSecParam.CrossSectionType = CrossSectionType.UniqueName;

                        section = crossSecParam;
                    }

                    break;

                default:
                    // Catalog types that the outer switch does not list get the same name-only
                    // section. It draws its id from componentCounter in the same way.
                    CrossSectionParameter crossSecParam2 = new CrossSectionParameter();
                    crossSecParam2.Id = componentCounter++;
                    crossSecParam2.Material = new ReferenceElement(realMaterial);
                    crossSecParam2.Name = profileName;
                    List<Parameter> parList2 = crossSecParam2.Parameters;
                    ParameterString profileParam2 = new ParameterString();
                    profileParam2.Name = CrossSectionConst.sectionTubeProperty;
                    profileParam2.Value = profileName;
                    parList2.Add(profileParam2);
                    crossSecParam2.CrossSectionType = CrossSectionType.UniqueName;

                    section = crossSecParam2;
                    break;
            }

            // When a log is present, the counter-based id is replaced by one obtained from the
            // section name joined directly to the material name. For example, a section name "A"
            // and a material name "B" give the key "AB". For builder sections, the Name used here
            // is whatever the builder assigned.
            if (this.CrossSectionLog != null)
            {
                section.Id = this.CrossSectionLog.GetId(string.Concat(section.Name, realMaterial.Name));
            }
            // Each call builds a new section object. This method does not add it to the model.
            return section;
        }

        /// <summary>
        /// The method returns the model material matching the Tekla material, creating it when it is not in the model yet
        /// </summary>
        /// <param name="openStructModel">Structural engineering model where the material will be added.</param>
        /// <param name="beamMaterial">beamMaterial from tekla</param>
        /// <returns>Structural engineering Result Material.</returns>
        public Material GetMaterial2(OpenModel openStructModel, global::Tekla.Structures.Model.Material beamMaterial)
        {
            Material resultMaterial;
            // The cache is keyed by the Tekla material string. On a hit the earlier result is
            // returned, so the model lists are not searched again and no new material or id is
            // created.
            if (!materialCache.TryGetValue(beamMaterial.MaterialString, out resultMaterial))
            {
                // The lists are searched in the order steel, concrete, reinforcement, and the
                // first one with an entry of the same name supplies the material. This finds
                // materials that were already added to the model but are not yet in the cache.
                Material result = openStructModel.MatSteel.Find(p => p.Name == beamMaterial.MaterialString);
                if (result == null)
                {
                    result = openStructModel.MatConcrete.Find(p => p.Name == beamMaterial.MaterialString);
                    if (result == null)
                    {
                        result = openStructModel.MatReinforcement.Find(p => p.Name == beamMaterial.MaterialString);
                    }
                }
                resultMaterial = result;

                // A new material is created only when none of the three lists holds this name.
                if (resultMaterial == null)
                {
                    resultMaterial = ResolveMaterial(openStructModel, beamMaterial);
                }
                // Both the found and the created material are cached under the material string.
                // The TryGetValue miss above means the key is absent, so this Add does not hit a
                // duplicate key within a single call.
                materialCache.Add(beamMaterial.MaterialString, resultMaterial);
            }
            return resultMaterial;
        }

        /// <summary>
        /// Picks the kind of model material to create from the Tekla catalog's material type. Rebar
        /// becomes reinforcement, concrete becomes concrete, and every other type becomes steel.
        /// </summary>
        private Material ResolveMaterial(OpenModel openStructModel, global::Tekla.Structures.Model.Material beamMaterial)
        {
            string materialName = beamMaterial.MaterialString;

            MaterialItem material = new MaterialItem();
            // Only MaterialItemType drives the branches below; the return value of Select is not
            // consulted.
            bool success = material.Select(materialName);

            if (material.MaterialItemType == MaterialItem.MaterialItemTypeEnum.MATERIAL_REBAR)
            {
                return CreateReinforcementMaterial(openStructModel, beamMaterial);
            }
            else if (material.MaterialItemType == MaterialItem.MaterialItemTypeEnum.MATERIAL_CONCRETE)   //concrete material
            {
                return CreateConcreteMaterial(openStructModel, beamMaterial);
            }
            else
            {
                // Any type other than rebar or concrete, including the type left after an
                // unsuccessful lookup, is created as steel.
                return CreateSteelMaterial(openStructModel, beamMaterial);
            }
        }

        /// <summary>
        /// Creates a reinforcement material from a fixed grade chosen by CountryCode. The material
        /// is renamed after the Tekla material, given an id and added to the model.
        /// </summary>
        private MatReinforcement CreateReinforcementMaterial(OpenModel openStructModel, global::Tekla.Structures.Model.Material beamMaterial)
        {
            MatReinforcement matReinforcement;
            // Each listed country maps to one predefined grade. Any other country code gets the
            // same grade as AT.
            switch (CountryCode)
            {
                case CountryCode.AT: matReinforcement = ReinforcementAT.B500B(); break;
                case CountryCode.CA: matReinforcement = ReinforcementCA.CSAG30_3004400R(); break;
                case CountryCode.CZ: matReinforcement = ReinforcementCZ.B500A(); break;
                case CountryCode.DE: matReinforcement = ReinforcementDE.B500B(); break;
                case CountryCode.ES: matReinforcement = ReinforcementES.B500S(); break;
                case CountryCode.FR: matReinforcement = ReinforcementFR.FeE500(); break;
                case CountryCode.GB: matReinforcement = ReinforcementGB.S460(); break;
                case CountryCode.HU: matReinforcement = ReinforcementHU.B500A(); break;
                default: matReinforcement = ReinforcementAT.B500B(); break;
            }

            string name = beamMaterial.MaterialString;

            // Takes the current materialCounter value as the id and advances the counter. Material
            // ids therefore come from a counter that is separate from the section ids.
            matReinforcement.Id = materialCounter++;
            // The grade's own name is replaced by the Tekla material string, so a later
            // GetMaterial2 search of MatReinforcement finds this entry by the same name.
            matReinforcement.Name = beamMaterial.MaterialString;
            matReinforcement.UpdateFactors = true;

            // Adding the material to the model makes it part of the output. The returned instance
            // is this same object, which the caller then caches.
            openStructModel.MatReinforcement.Add(matReinforcement);
            return matReinforcement;
        }
    }
}
