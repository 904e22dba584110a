/*
 * Holds the shared, named keys through which property grid controls exchange material data and
 * commands. Three data feeds carry material collections: two are dictionaries keyed by int and one
 * is a sequence of model materials. A parameter carries the slot type, and two commands carry a
 * material type with a callback.
 */
using SyneLin.WsLibCssService;
using PrideZa.CssData.Shapes;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.DataFeeds;
using PrideZa.PropertyGrid.Commands;
using System;
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;

namespace PrideZa.CssDialogService
    {

    public static class MaterialHandlerHelpers
    {
        /// <summary>
        /// Each key is created once, in a static readonly field, from a fixed string name, so every
        /// user of a field shares that one instance.
        /// </summary>
        public static readonly Parameter<MaterialSlotType> SlotTypeParameter = new("material_control_slot_type");

        public static readonly DataFeed<Dictionary<int, MyMaterialData>> MaterialsFeed = new("materials_feed");

        public static readonly DataFeed<IEnumerable<IMaterial>> SMMaterialsFeed = new("sm_materials_feed");

        public static readonly DataFeed<Dictionary<int, MyMaterialData>> WeldMaterialsFeed = new("weld_materials_feed");

        /// <summary>
        /// The tuple pairs the material type with setSelectedId, a callback that takes an int.
        /// </summary>
        public static readonly Command<(MaterialType materialType, Action<int> setSelectedId)> AddMaterialCommand = new("add_material_command");

        public static readonly Command<(MaterialType materialType, Action<int> setSelectedId)> EditMaterialCommand = new("edit_material_command");
    }
}
