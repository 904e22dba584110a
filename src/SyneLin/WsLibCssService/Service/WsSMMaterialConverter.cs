/*
 * Converts a web-service material description into a structural-model material, and classifies
 * existing structural-model materials back into a service material type and a country code.
 * CreateSMFromWS builds a library filter from the request's type and design code. For non-custom
 * materials it looks the name up in the library, and if that fails it rebuilds the library element
 * from serialized data carried in the request. When no library element results, a country-specific
 * factory creates a default material of the requested type; otherwise the element's own country
 * picks the factory that materializes it. The result then receives the request's name and id, and
 * the manager's project-local repositories are reset before returning. GetMaterialType and
 * IdentifyDesignCodeOfMaterial are pure interface checks evaluated in a fixed order, where the
 * first match wins.
 */
using System;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.CHN;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.IND;
using SyneLin.MprlManager;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.Material;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.StructModel.Libraries.Material.Canadian;
using SyneLin.MprlModel.Section;
using CI.SectionLib;
using GALVENO.StructModel.Libraries.Material.AUS;
using GALVENO.StructModel.Libraries.Material.RUS;
using GALVENO.StructModel.Libraries.Material.American;
using GALVENO.StructModel.Libraries.Material.HKG;

namespace SyneLin.WsLibCssService.Service
{
    /// <summary>
    /// Stateless helper: every CreateSMFromWS call obtains its own manager, filter and factory
    /// instances, so nothing is shared between calls through this class.
    /// </summary>
    public static class WsSMMaterialConverter
    {
        /// <summary>
        /// Resolves the material in two stages: first find or build a library element, then turn it
        /// into an IMaterial with the factory matching its country. The EUR, GBR and USA default
        /// branches throw the resource exception for an unsupported type. The CAN, AUS, RUS, CHN,
        /// IND and HKG branches have no else, so an unsupported type there (for example
        /// Reinforcing) leaves smMaterial unassigned, as does a country with no branch at all.
        /// </summary>
        public static IMaterial CreateSMFromWS(MaterialData wsMat)
        {
            // The same manager instance serves the filter creation, both lookups, the
            // custom-material removal and the final repository reset below.
            MprlManager.MprlManager mpManager = MprlManager.MprlManager.CreateInstance();

            IMprlFilter factoryFilter = mpManager.CreateFilter();
            // Prestressing steel is searched in the Nds table container, and every other type in
            // IdeaDefaults. The fallback creation further down always uses IdeaDefaults, even for
            // prestressing steel.
            if (wsMat.Type == MaterialType.PrestressingSteel)
                factoryFilter.SetPropertyValue(IdeaMprlProperty.TableConteinerKey, TableContainerType.Nds);
            else
                factoryFilter.SetPropertyValue(IdeaMprlProperty.TableConteinerKey, TableContainerType.IdeaDefaults);

            MprlModel.MaterialType factoryMaterialType;
            // Maps the service enum to the library enum by member name, so both enums must keep
            // identically spelled members. A service type with no same-named library member makes
            // the filter accept any applicable type instead of failing.
            if (Enum.TryParse(wsMat.Type.ToString(), out factoryMaterialType))
                factoryFilter.SetPropertyValue(IdeaMprlProperty.MaterialType, factoryMaterialType);
            else
                factoryFilter.SetPropertyValue(IdeaMprlProperty.MaterialType, MaterialRepositoryBase.AnyApplicableType);

            // DesignCode is cast numerically to CI.CountryCode, so its integer values must line up
            // with that enum. The country stored here is what GetCountryCode returns in the
            // default-material branches.
            factoryFilter.SetPropertyValue(IdeaMprlProperty.MaterialRef, ((CI.CountryCode)wsMat.DesignCode).MaterialCountryCode());

            // All nine factories are built up front with null arguments, whichever branch runs,
            // and at most one of them is used per call.
            MaterialFactoryECEN mfactoryECEN = new MaterialFactoryECEN(null, null);
            MaterialFactorySIA mfactorySIA = new MaterialFactorySIA(null, null);
            MaterialFactoryAmerican mfactoryAmerican = new MaterialFactoryAmerican(null, null);
            MaterialFactoryCAN mfactoryCAN = new MaterialFactoryCAN(null, null);
            MaterialFactoryAUS mfactoryAUS = new MaterialFactoryAUS(null, null);
            MaterialFactoryRUS mfactoryRUS = new MaterialFactoryRUS(null, null);
            MaterialFactoryCHN mfactoryCHN = new MaterialFactoryCHN(null, null);
            MaterialFactoryIND mfactoryIND = new MaterialFactoryIND(null, null);
            MaterialFactoryHKG mfactoryHKG = new MaterialFactoryHKG(null, null);
            IMaterial smMaterial = null;

            IMprlElement mpElem = null;

            // Custom materials skip both library lookups and always fall through to the
            // default-factory path, since mpElem stays null for them.
            if (!wsMat.IsCustomMaterial)
            {
                // Lookup is by material name only, with an empty Guid, restricted by the
                // container, type and country set on the filter.
                mpElem = mpManager.GetMprlElement(wsMat.MaterialName, Guid.Empty, factoryFilter, null);
                if (mpElem == null)
                {
                    // Fallback for names the library does not know: the request may carry the
                    // element serialized in MaterialData. A missing payload or a null
                    // deserialization result leaves mpElem null.
                    if (wsMat.MaterialData != null)
                    {
                        MprlElementData mprData = wsMat.MaterialData.Deserialize<MprlElementData>();
                        if (mprData != null)
                        {
                            mpElem = mpManager.CreateMprlElement(mprData, TableContainerType.IdeaDefaults);
                        }
                    }
                }
            }

            // No library element, so a default material of the requested type is created for the
            // filter's country. Example: a custom EUR Concrete request calls
            // CreateMaterialConcreteECEN(0), then gets the request's name and id further down.
            if (mpElem == null)
            {
                if (factoryFilter.GetCountryCode() == CI.CountryCode.EUR)
                {
                    if (wsMat.Type == MaterialType.Steel)
                    {
                        smMaterial = mfactoryECEN.CreateMaterialSteelECEN(0);
                    }
                    else if (wsMat.Type == MaterialType.WeldingProperties)
                    {
                        smMaterial = mfactoryECEN.CreateMatWeldingProperties();
                    }
                    else if (wsMat.Type == MaterialType.Concrete)
                    {
                        smMaterial = mfactoryECEN.CreateMaterialConcreteECEN(0);
                    }
                    else if (wsMat.Type == MaterialType.Reinforcing)
                    {
                        smMaterial = mfactoryECEN.CreateMaterialReinforcingECEN(0);
                    }
                    else if (wsMat.Type == MaterialType.Bolt)
                    {
                        smMaterial = mfactoryECEN.CreateMaterialBoltECEN(0);
                    }
                    else if (wsMat.Type == MaterialType.TimberEn)
                    {
                        smMaterial = mfactoryECEN.CreateMaterialTimberECEN();
                    }
                    else if (wsMat.Type == MaterialType.PrestressingSteel)
                    {
                        smMaterial = mfactoryECEN.CreateMaterialPrestressingsteelECEN(0);
                    }
                    else
                    {
                        throw new Exception(CssServiceResources.Resources.CreateSMFromWSException);
                    }
                }
                else if (factoryFilter.GetCountryCode() == CI.CountryCode.GBR)
                {
                    if (wsMat.Type == MaterialType.Steel)
                    {
                        smMaterial = mfactorySIA.CreateMaterialSteelSIA(0);
                    }
                    else if (wsMat.Type == MaterialType.WeldingProperties)
                    {
                        smMaterial = mfactorySIA.CreateMatWeldingProperties();
                    }
                    else if (wsMat.Type == MaterialType.Concrete)
                    {
                        smMaterial = mfactorySIA.CreateMaterialConcreteSIA(0);
                    }
                    else if (wsMat.Type == MaterialType.Reinforcing)
                    {
                        smMaterial = mfactorySIA.CreateMaterialReinforcingSIA(0);
                    }
                    else if (wsMat.Type == MaterialType.Bolt)
                    {
                        smMaterial = mfactorySIA.CreateMaterialBoltSIA(0);
                    }
                    else if (wsMat.Type == MaterialType.TimberEn)
                    {
                        smMaterial = mfactorySIA.CreateMaterialTimberSIA();
                    }
                    else
                    {
                        throw new Exception(CssServiceResources.Resources.CreateSMFromWSException);
                    }
                }
                else if (factoryFilter.GetCountryCode() == CI.CountryCode.USA)
                {
                    if (wsMat.Type == MaterialType.Steel)
                    {
                        smMaterial = mfactoryAmerican.CreateMaterialSteelAmerican(0);
                    }
                    else if (wsMat.Type == MaterialType.WeldingProperties)
                    {
                        smMaterial = mfactoryAmerican.CreateMatWeldingProperties();
                    }
                    else if (wsMat.Type == MaterialType.Concrete)
                    {
                        smMaterial = mfactoryAmerican.CreateMaterialConcreteAmerican(0);
                    }
                    else if (wsMat.Type == MaterialType.Bolt)
                    {
                        smMaterial = mfactoryAmerican.CreateMaterialBoltAmerican(0);
                    }
                    else if (wsMat.Type == MaterialType.Reinforcing)
                    {
                        smMaterial = mfactoryAmerican.CreateMaterialReinforcingAmerican(0);
                    }
                    else if (wsMat.Type == MaterialType.TimberEn)
                    {
                        smMaterial = mfactoryAmerican.CreateMaterialTimberAmerican();
                    }
                    else
                    {
                        throw new Exception(CssServiceResources.Resources.CreateSMFromWSException);
                    }
                }
                else if (factoryFilter.GetCountryCode() == CI.CountryCode.CAN)
                {
                    if (wsMat.Type == MaterialType.Steel)
                    {
                        smMaterial = mfactoryCAN.CreateMaterialSteelCAN(0);
                    }
                    else if (wsMat.Type == MaterialType.WeldingProperties)
                    {
                        smMaterial = mfactoryCAN.CreateMatWeldingProperties();
                    }
                    else if (wsMat.Type == MaterialType.Concrete)
                    {
                        smMaterial = mfactoryCAN.CreateMaterialConcreteCAN(0);
                    }
                    else if (wsMat.Type == MaterialType.Bolt)
                    {
                        smMaterial = mfactoryCAN.CreateMaterialBoltCAN(0);
                    }
                    else if (wsMat.Type == MaterialType.TimberEn)
                    {
                        smMaterial = mfactoryCAN.CreateMaterialTimberCAN();
                    }
                }
                else if (factoryFilter.GetCountryCode() == CI.CountryCode.AUS)
                {
                    if (wsMat.Type == MaterialType.Steel)
                    {
                        smMaterial = mfactoryAUS.CreateMaterialSteelAUS(0);
                    }
                    else if (wsMat.Type == MaterialType.WeldingProperties)
                    {
                        smMaterial = mfactoryAUS.CreateMatWeldingProperties();
                    }
                    else if (wsMat.Type == MaterialType.Concrete)
                    {
                        smMaterial = mfactoryAUS.CreateMaterialConcreteAUS(0);
                    }
                    else if (wsMat.Type == MaterialType.Bolt)
                    {
                        smMaterial = mfactoryAUS.CreateMaterialBoltAUS(0);
                    }
                    else if (wsMat.Type == MaterialType.TimberEn)
                    {
                        smMaterial = mfactoryAUS.CreateMaterialTimberAUS();
                    }
                }
                else if (factoryFilter.GetCountryCode() == CI.CountryCode.RUS)
                {
                    if (wsMat.Type == MaterialType.Steel)
                    {
                        smMaterial = mfactoryRUS.CreateMaterialSteelRUS(0);
                    }
                    else if (wsMat.Type == MaterialType.WeldingProperties)
                    {
                        smMaterial = mfactoryRUS.CreateMatWeldingProperties();
                    }
                    else if (wsMat.Type == MaterialType.Concrete)
                    {
                        smMaterial = mfactoryRUS.CreateMaterialConcreteRUS(0);
                    }
                    else if (wsMat.Type == MaterialType.Bolt)
                    {
                        smMaterial = mfactoryRUS.CreateMaterialBoltRUS(0);
                    }
                    else if (wsMat.Type == MaterialType.TimberEn)
                    {
                        smMaterial = mfactoryRUS.CreateMaterialTimberRUS();
                    }
                }
                else if (factoryFilter.GetCountryCode() == CI.CountryCode.CHN)
                {
                    if (wsMat.Type == MaterialType.Steel)
                    {
                        smMaterial = mfactoryCHN.CreateMaterialSteelCHN(0);
                    }
                    else if (wsMat.Type == MaterialType.WeldingProperties)
                    {
                        smMaterial = mfactoryCHN.CreateMatWeldingProperties();
                    }
                    else if (wsMat.Type == MaterialType.Concrete)
                    {
                        smMaterial = mfactoryCHN.CreateMaterialConcreteCHN(0);
                    }
                    else if (wsMat.Type == MaterialType.Bolt)
                    {
                        smMaterial = mfactoryCHN.CreateMaterialBoltCHN(0);
                    }
                    else if (wsMat.Type == MaterialType.TimberEn)
                    {
                        smMaterial = mfactoryCHN.CreateMaterialTimberCHN();
                    }
                }
                else if (factoryFilter.GetCountryCode() == CI.CountryCode.IND)
                {
                    if (wsMat.Type == MaterialType.Steel)
                    {
                        smMaterial = mfactoryIND.CreateMaterialSteelIND(0);
                    }
                    else if (wsMat.Type == MaterialType.WeldingProperties)
                    {
                        smMaterial = mfactoryIND.CreateMatWeldingProperties();
                    }
                    else if (wsMat.Type == MaterialType.Concrete)
                    {
                        smMaterial = mfactoryIND.CreateMaterialConcreteIND(0);
                    }
                    else if (wsMat.Type == MaterialType.Bolt)
                    {
                        smMaterial = mfactoryIND.CreateMaterialBoltIND(0);
                    }
                    else if (wsMat.Type == MaterialType.TimberEn)
                    {
                        smMaterial = mfactoryIND.CreateMaterialTimberIND();
                    }
                }
                else if (factoryFilter.GetCountryCode() == CI.CountryCode.HKG)
                {
                    if (wsMat.Type == MaterialType.Steel)
                    {
                        smMaterial = mfactoryHKG.CreateMaterialSteelHKG(0);
                    }
                    else if (wsMat.Type == MaterialType.WeldingProperties)
                    {
                        smMaterial = mfactoryHKG.CreateMatWeldingProperties();
                    }
                    else if (wsMat.Type == MaterialType.Concrete)
                    {
                        smMaterial = mfactoryHKG.CreateMaterialConcreteHKG(0);
                    }
                    else if (wsMat.Type == MaterialType.Bolt)
                    {
                        smMaterial = mfactoryHKG.CreateMaterialBoltHKG(0);
                    }
                    else if (wsMat.Type == MaterialType.TimberEn)
                    {
                        smMaterial = mfactoryHKG.CreateMaterialTimberHKG();
                    }
                }

            }
            else if (mpElem is IMprlMaterial)
            {
                if ((mpElem as IMprlMaterial).GetCountryCode() == CI.CountryCode.EUR)
                {
                    smMaterial = mpElem.CreateMaterialFromMprl(mfactoryECEN);
                }
                else if ((mpElem as IMprlMaterial).GetCountryCode() == CI.CountryCode.GBR)
                {
                    smMaterial = mpElem.CreateMaterialFromMprl(mfactorySIA);
                }
                else if ((mpElem as IMprlMaterial).GetCountryCode() == CI.CountryCode.USA)
                {
                    smMaterial = mpElem.CreateMaterialFromMprl(mfactoryAmerican);
                }
                else if ((mpElem as IMprlMaterial).GetCountryCode() == CI.CountryCode.CAN)
                {
                    smMaterial = mpElem.CreateMaterialFromMprl(mfactoryCAN);
                }
                else if ((mpElem as IMprlMaterial).GetCountryCode() == CI.CountryCode.AUS)
                {
                    smMaterial = mpElem.CreateMaterialFromMprl(mfactoryAUS);
                }
                else if ((mpElem as IMprlMaterial).GetCountryCode() == CI.CountryCode.RUS)
                {
                    smMaterial = mpElem.CreateMaterialFromMprl(mfactoryRUS);
                }
                else if ((mpElem as IMprlMaterial).GetCountryCode() == CI.CountryCode.CHN)
                {
                    smMaterial = mpElem.CreateMaterialFromMprl(mfactoryCHN);
                }
                else if ((mpElem as IMprlMaterial).GetCountryCode() == CI.CountryCode.IND)
                {
                    smMaterial = mpElem.CreateMaterialFromMprl(mfactoryIND);
                }
                else if ((mpElem as IMprlMaterial).GetCountryCode() == CI.CountryCode.HKG)
                {
                    smMaterial = mpElem.CreateMaterialFromMprl(mfactoryHKG);
                }
            }

            // The request's name replaces whatever name the factory or library element supplied,
            // including the placeholder names of default-created materials.
            smMaterial.SetMaterialName(wsMat.MaterialName);

            // For custom materials, the library material registered under the request's Id is
            // passed to RemoveMprlMaterial together with the request's name. The returned material
            // is then renamed and flagged as not custom.
            if (wsMat.IsCustomMaterial)
            {
                mpManager.RemoveMprlMaterial(mpManager.GetMprlMaterial(wsMat.Id, Guid.Empty), wsMat.MaterialName);
                smMaterial.SetMaterialName(wsMat.MaterialName);
                smMaterial.SetIsCustomMaterial(false);
            }
            // The returned material carries the request's Id as its uid, whichever path created
            // it.
            smMaterial.SetMaterialUid(wsMat.Id);

            // The reset runs after every lookup, creation and removal above and just before
            // returning. It is not reached when an exception is thrown earlier.
            mpManager.ProjectLocalResetRepositories();

            return smMaterial;
        }

        /// <summary>
        /// Checks run in a fixed order and the first match wins: a material implementing both
        /// IMatSteel and IWeldingMaterial reports Steel. A null reference, or a material matching
        /// none of the six interfaces, yields None. PrestressingSteel is never returned.
        /// </summary>
        public static MaterialType GetMaterialType(IMaterial smMaterial)
        {
            if (smMaterial is GALVENO.StructModel.Libraries.Material.IMatSteel)
            {
                return MaterialType.Steel;
            }

            if (smMaterial is IWeldingMaterial)
            {
                return MaterialType.WeldingProperties;
            }

            if (smMaterial is IMatBoltGrade)
            {
                return MaterialType.Bolt;
            }

            if (smMaterial is IMatConcrete)
            {
                return MaterialType.Concrete;
            }

            if (smMaterial is IMatReinforcement)
            {
                return MaterialType.Reinforcing;
            }

            if (smMaterial is GALVENO.StructModel.Libraries.Material.IMatTimber)
            {
                return MaterialType.TimberEn;
            }

            return MaterialType.None;
        }

        /// <summary>
        /// Infers the country from which code-specific interface the material implements, trying
        /// USA, EUR, AUS, RUS, CAN, CHN, HKG, IND and then GBR. The first matching group decides. A
        /// null reference, or a material implementing none of the listed interfaces, yields
        /// Unknown.
        /// </summary>
        public static CI.CountryCode IdentifyDesignCodeOfMaterial(GALVENO.StructModel.Libraries.Material.IMaterial smMaterial)
        {
            // For USA only ASTM steel, ACI concrete and ACI reinforcement are recognized. Other
            // American materials fall through to the later checks.
            if (smMaterial is IMatSteelASTM || smMaterial is IMatConcreteACI || smMaterial is IMatReinforcementACI)
            {
                return CI.CountryCode.USA;
            }

            // EUR is the only group that includes prestressing steel and timber interfaces. Timber
            // from other codes ends as Unknown unless it also implements one of the listed
            // interfaces.
            if (smMaterial is IMatSteelECEN || smMaterial is IMatConcreteECEN || smMaterial is IMatReinforcementECEN || smMaterial is IMatPrestressSteelECEN || smMaterial is IMatTimberECEN)
            {
                return CI.CountryCode.EUR;
            }

            // AUS, RUS, CAN, CHN, HKG and IND are recognized only through their steel and concrete
            // interfaces.
            if (smMaterial is IMatSteelAUS || smMaterial is IMatConcreteAUS)
            {
                return CI.CountryCode.AUS;
            }

            if (smMaterial is IMatSteelRUS || smMaterial is IMatConcreteRUS)
            {
                return CI.CountryCode.RUS;
            }

            if (smMaterial is IMatSteelCAN || smMaterial is IMatConcreteCAN)
            {
                return CI.CountryCode.CAN;
            }

            if (smMaterial is IMatSteelCHN || smMaterial is IMatConcreteCHN)
            {
                return CI.CountryCode.CHN;
            }

            if (smMaterial is IMatSteelHKG || smMaterial is IMatConcreteHKG)
            {
                return CI.CountryCode.HKG;
            }

            if (smMaterial is IMatSteelIND || smMaterial is IMatConcreteIND)
            {
                return CI.CountryCode.IND;
            }

            // GBR is identified through the SIA interfaces, matching CreateSMFromWS, which builds
            // GBR materials with the SIA factory. Because this check comes last, any earlier group
            // also implemented by the material takes precedence.
            if (smMaterial is IMatSteelSIA || smMaterial is IMatConcreteSIA || smMaterial is IMatReinforcementSIA || smMaterial is IMatPrestressSteelSIA)
            {
                return CI.CountryCode.GBR;
            }

            return CI.CountryCode.Unknown;
        }
    }
}
