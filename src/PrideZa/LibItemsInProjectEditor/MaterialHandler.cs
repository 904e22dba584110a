/*
 * Keeps the project's materials in one dictionary keyed by id and hands out new ids above the
 * highest id it was given. On construction it may add a weld material. It exposes the dictionary
 * to the property grid as a data feed, with a command that opens a material dialog and adds the
 * chosen material. When a type has no material, it creates and stores a default for that type on
 * first request. Later, it reports which materials are new or edited and builds a conversion table
 * from all of them.
 */
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss.Service;
using PrideZa.CssDialogService;
using PrideZa.Diagnostics;
using PrideZa.PropertyGrid;
using PrideZa.PropertyGrid.DataFeeds;
using PrideZa.Translation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.LibItemsInProjectEditor
{
    internal class MaterialHandler
    {
        /// <summary>
        /// `_firstId` is the highest id in the input, and ids at or below it count as original.
        /// `_nextId` numbers new materials: for input ids {3, 7}, `_firstId` is 7 and new materials
        /// get 8, 9 and so on.
        /// </summary>
        int _nextId;
        readonly int _firstId;
        readonly CodeType _codeType;
        readonly Dictionary<int, MyMaterialData> _materials;
        readonly ValueDataFeed<Dictionary<int, MyMaterialData>> _materialsFeed;

        /// <summary>
        /// Each default is built only on first access, and building it adds or reuses an entry in
        /// `_materials`, so the dictionary can grow while a default is being read.
        /// </summary>
        readonly Lazy<MaterialMprlData> _defaultSteel;
        readonly Lazy<MaterialMprlData> _defaultConcrete;
        readonly Lazy<MaterialMprlData> _defaultTimber;
        readonly Lazy<MaterialMprlData> _defaultWeld;
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("mprl.mprlv2.materialhandler");

        public IReadOnlyDictionary<int, MyMaterialData> Materials => _materials;
    
        /// <summary>
        /// Negative ids, such as the automatic weld at -1, also pass the `id &lt;= _firstId` test
        /// and are listed here.
        /// </summary>
        public IEnumerable<MaterialMprlData> OriginalMaterials => _materials.Values.Where(x => IsExistingMaterialId(x.Id)).Select(x => x.Material);

        public CodeType CodeType => _codeType;

        public CI.CountryCode CountryCode => _codeType.ToCountryCode();

        public MaterialHandler(IMaterials materials)
        {
            _materials = materials.Materials.ToDictionary(x => x.Id, x => new MyMaterialData(x));
            // With no input materials, `_firstId` is 0 and new ids start at 1.
            _firstId = _materials.Count > 0 ? _materials.Keys.Max() : 0;
            _nextId = _firstId + 1;

            _materialsFeed = new ValueDataFeed<Dictionary<int, MyMaterialData>>(_materials);
            _codeType = materials.CodeType;
            _defaultSteel = new Lazy<MaterialMprlData>(CreateLazyDefaultMaterial(MaterialMprlData.DefaultSteel));
            _defaultConcrete = new Lazy<MaterialMprlData>(CreateLazyDefaultMaterial(MaterialMprlData.DefaultConcrete));
            _defaultTimber = new Lazy<MaterialMprlData>(CreateLazyDefaultMaterial(MaterialMprlData.DefaultTimber));
            _defaultWeld = new Lazy<MaterialMprlData>(CreateLazyDefaultMaterial(MaterialMprlData.DefaultWeldingMaterial));

            // A weld material is added only when at least one non-welding material exists. The
            // automatic weld at -1 falls at or below `_firstId`, so it counts as original. A
            // default welding material takes `_nextId` and counts as new, so `GetMaterialChanges`
            // reports it.
            if (_materials.Any(x => x.Value.Material.Type != MaterialType.Welding))
            {
                if (_codeType.UsesAutomaticWeld())
                {
                    //-1 and -2 are reserved for automatic welds - see AutomaticWeldMin and AutomaticWeldMax in MaterialMprlData
                    MaterialMprlData m = new MaterialMprlData { CountryCode = _codeType, Name = PrideZa.Translation.Resources.EnumValue_Automatic, Type = MaterialType.Welding, Id = -1 };
                    // The override id leaves `_nextId` unchanged.
                    AddMaterial(m, -1);
                }
                else
                {
                    AddMaterial(MaterialMprlData.DefaultWeldingMaterial(_codeType));
                }
            }
        }

        public void RegisterToPropertyGrid(IPropertyGridConfigurate pg)
        {
            pg.DelegateCommandHandler.Register<MaterialType, Action<int>>(MaterialHandlerHelpers.AddMaterialCommand, ShowAddMaterialDialog);
            pg.RegisterDataFeed(MaterialHandlerHelpers.MaterialsFeed, _materialsFeed);
        }

        public void ShowAddMaterialDialog(MaterialType type, Action<int> materialAdded)
        {
            // A null result from the dialog is ignored. For a real choice, an equal unedited
            // material is reused, and only its id is passed to `materialAdded`.
            MprlNavigator.MaterialTypeDialog(type, delegate (MaterialMprlData material)
            {
                if (material is not null)
                {
                    materialAdded(AddOrReuseMaterial(material).Id);
                }
            }, _codeType);
        }

        public MaterialMprlData GetMaterialOrDefault(IMaterial material, MaterialType materialType)
        {
            // A missing material, or the id -1, resolves to the default material of the requested
            // type.
            if (material == null || material.Id == -1)
            {
                return GetDefaultMaterial(materialType);
            }

            // A welding request for id 1 is first checked by name. If no welding material has that
            // name, the code falls through to the plain lookup of id 1.
            if (materialType == MaterialType.Welding && material.Id == 1)
            {
                if (!Materials.ContainsKey(1) || Materials[1].Material.Type!= MaterialType.Welding)
                {
                    ideaLogger.LogWarning("MaterialHandler.GetMaterialOrDefault incorrect welding material. Looking for welding material with matching name");
                    //old project might contain material with id 1 which is not a welding material in database
                    //in this case we will try to find a welding material with the same name
                    var welding = Materials.Values.Select(e => e.Material).FirstOrDefault(e => e.Type == MaterialType.Welding && e.Name == material.Name);
                    if (welding == null)
                    {
                        string logMessage = $"{nameof(MaterialHandler)}.{nameof(GetMaterialOrDefault)} Could not find welding material with matching name {material.Name}";
                        ideaLogger.LogWarning(logMessage);
                    }
                    else
                    {
                        ideaLogger.LogWarning($"{nameof(MaterialHandler)}.{nameof(GetMaterialOrDefault)} Found matching weld material {welding.Name} id: {welding.Id}");
                        return welding;
                    }
                }
            }

            // An unknown id also resolves to the default of the requested type.
            if (!Materials.TryGetValue(material.Id, out var definitionMat))
            {
                return GetDefaultMaterial(materialType);
            }

            return definitionMat.Material;
        }

        /// <summary>
        /// The factory reads `_codeType` when the lazy value is first needed, not when the lambda
        /// is created.
        /// </summary>
        Func<MaterialMprlData> CreateLazyDefaultMaterial(Func<CodeType, MaterialMprlData> materialFactory) => () => AddOrReuseMaterial(materialFactory(_codeType)).Material;

        MyMaterialData AddMaterial(MaterialMprlData material, int? overrideId = null)
        {
            // `Dictionary.Add` throws on a duplicate id. This method does not notify the feed,
            // while `AddOrReuseMaterial` does.
            int id = overrideId ?? _nextId++;
            material.Id = id;

            var mat = new MyMaterialData(material);
            _materials.Add(id, mat);

            return mat;
        }

        MyMaterialData AddOrReuseMaterial(MaterialMprlData material)
        {
            // A match needs the same name, country code and type, and must not be user-edited. The
            // first such entry in dictionary order wins.
            var existingMat = _materials.Values
                .FirstOrDefault(x =>
            {
                var m = x.Material;
                return m.Name == material.Name
                    && m.CountryCode == material.CountryCode
                    && m.Type == material.Type
                    && !m.UserEdit;
            });

            if (existingMat != null)
                return existingMat;

            var mat = AddMaterial(material);
            _materialsFeed.Notify();

            return mat;
        }

        internal MyMaterialData ForceAddMaterial(MaterialData material)
        {
            int id = material.Id;
            // `_nextId` moves past the forced id so later additions do not collide: with `_nextId`
            // 5 and id 9 it becomes 10. `_firstId` is unchanged, so an id above it counts as new.
            _nextId = Math.Max(_nextId, id + 1);

            var mat = new MyMaterialData(material);
            _materials.Add(id, mat);

            return mat;
        }

        public MaterialMprlData GetDefaultMaterial(MaterialType materialType)
        {
            // The lowest-id material of the type is preferred. Otherwise the lazy default is used,
            // which may add a material. Types other than the four listed throw
            // `NotImplementedException`.
            var material = Materials.Values.OrderBy(e=>e.Id).FirstOrDefault(x => x.Material.Type == materialType);
            if (material != null)
            {
                return material.Material;
            }

            return materialType switch
            {
                MaterialType.Steel => _defaultSteel.Value,
                MaterialType.Concrete => _defaultConcrete.Value,
                MaterialType.Timber => _defaultTimber.Value,
                MaterialType.Welding => _defaultWeld.Value,
                _ => throw new NotImplementedException($"Unsupported material type {materialType}"),
            };
        }

        public int GetDefaultMaterialId(MaterialType materialType)
        {
            return GetDefaultMaterial(materialType).Id;
        }
  
        public IEnumerable<MyMaterialData> GetMaterialChanges()
        {
            // New materials are always yielded. Original ones are yielded only when both
            // `UserEdit` and `Edited` are set.
            foreach (var (id, material) in _materials)
            {
                if (IsExistingMaterialId(id))
                {
                    //Id <= _firstId - this material is from materials which were obtained from the original request
                    //otherway this is newly added material
                    if (material.Material.UserEdit && material.Edited)
                        yield return material;
                }
                else
                    yield return material;
            }
        }

        bool IsExistingMaterialId(int id) => id <= _firstId;

        /// <summary>
        /// Get conversion table for GCSS conversion.
        /// </summary>
        public IMaterialContainerConversionTable GetConversionTable()
        {
            // Each entry becomes a `MaterialData` carrying its id, MPRL material and library data,
            // keyed by id in the adapter.
            return new ConversionTableAdapter(_materials.Values.Select(e => new MaterialData()
            {
                Id = e.Id,
                IdMprl = e.Material,
                LibData = e.Data.LibData
            }).ToDictionary(e => e.Id, e => e));
        }
    }
}
