/*
 * Serves cross-sections, steel and weld materials and bolt assemblies in both directions from four
 * in-memory dictionaries keyed by integer id. The id-to-object methods create and cache a default
 * object the first time an id is seen, and return that same instance on every later call with that
 * id. The object-to-id methods search those caches by the object's Id, so they only find objects
 * with the same Id as one the forward methods already cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using SyneLin.OpenModel;
using SyneLin.WsLibCssService;
using PrideZa.DataModel.Connection.Fasteners;
using PrideZa.DataModel.CrossSections;
using PrideZa.DataModel.CrossSections.Shapes;
using PrideZa.DataModel.CrossSections.Shapes.SteelWelded;
using PrideZa.DataModel.Materials;
using PrideZa.DataModel.Materials.Steel;
using PrideZa.DataModel.Materials.Welding;

namespace PrideZa.DataModel.Connection.Converters
{
    public class LibraryDataMock : IModelCrossSectionProvider, IDataContractCrossSectionProvider,
    IModelMaterialProvider, IDataContractMaterialProvider, IModelBoltAssemblyProvider, IDataContractBoltAssemblyProvider
    {
        private readonly Dictionary<int, CrossSection> crossSections = new();

        private readonly Dictionary<int, MaterialSteel> steelMaterials = new();

        private readonly Dictionary<int, MaterialWelding> weldingMaterials = new();

        private readonly Dictionary<int, BoltAssembly> boltAssemblies = new();

        /// <summary>
        /// Every unseen CssId gets its own new cross-section with the same fixed welded-I sizes:
        /// 0.01 flange thickness, 0.09 flange width, 0.2 web height and 0.006 web thickness.
        /// </summary>
        public CrossSection GetCrossSection(CssOpCmdProp cssOpCmdProp)
        {
            if (crossSections.TryGetValue(cssOpCmdProp.CssId, out var crossSection))
            {
                return crossSection;
            }

            crossSection = new SingleComponentCrossSection
            {
                Shape = new SteelWeldedI
                {
                    FlangeThickness = 0.01,
                    FlangeWidth = 0.09,
                    WebHeight = 0.2,
                    WebThickness = 0.006,
                },
                Material = new MaterialSteelEN { Name = string.Empty },
            };

            crossSections[cssOpCmdProp.CssId] = crossSection;

            return crossSection;
        }

        public CssOpCmdProp GetCrossSection(CrossSection crossSection)
        {
            // Single throws when no cached entry, or more than one, has this Id.
            var key = crossSections.Single(kvp => kvp.Value.Id == crossSection.Id).Key;
            return new CssOpCmdProp { CssId = key };
        }

        public MaterialSteel GetSteelMaterial(MatOpCmdProp matOpCmd)
        {
            if (steelMaterials.TryGetValue(matOpCmd.MatId, out var material))
            {
                return material;
            }

            material = new MaterialSteelEN { Name = string.Empty };
            steelMaterials[matOpCmd.MatId] = material;

            return material;
        }

        /// <summary>
        /// Weld materials are cached by the MaterialMprlData Id, separately from steel materials,
        /// so one number can name both a steel and a weld material.
        /// </summary>
        public MaterialWelding GetWeldMaterial(MaterialMprlData matOpCmd)
        {
            if (weldingMaterials.TryGetValue(matOpCmd.Id, out var material))
            {
                return material;
            }

            material = new MaterialWeldingEN { Name = string.Empty };
            weldingMaterials[matOpCmd.Id] = material;

            return material;
        }

        public MatOpCmdProp GetSteelMaterial(MaterialSteel materialSteel)
        {
            var key = steelMaterials.Single(kvp => kvp.Value.Id == materialSteel.Id).Key;
            return new MatOpCmdProp { MatId = key };
        }

        public MaterialMprlData GetWeldMaterial(MaterialWelding materialWelding)
        {
            var key = weldingMaterials.Single(kvp => kvp.Value.Id == materialWelding.Id).Key;
            return new MaterialMprlData { Id = key };
        }

        public BoltAssembly GetBoltAssembly(BoltAssemblyOpCmdProp baProp)
        {
            if (boltAssemblies.TryGetValue(baProp.Id, out var boltAssembly))
            {
                return boltAssembly;
            }

            // OriginalId keeps the requested key, but the reverse lookup below matches on Id, not
            // OriginalId.
            boltAssembly = new BoltAssembly
            {
                OriginalId = baProp.Id
            };

            boltAssemblies[baProp.Id] = boltAssembly;

            return boltAssembly;
        }

        public BoltAssemblyOpCmdProp GetBoltAssembly(BoltAssembly boltAssembly)
        {
            // This throws unless exactly one cached assembly shares this assembly's Id.
            var key = boltAssemblies.Single(kvp => kvp.Value.Id == boltAssembly.Id).Key;
            return new BoltAssemblyOpCmdProp { Id = key };
        }
    }
}
