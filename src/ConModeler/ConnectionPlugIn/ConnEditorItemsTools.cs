/*
 * Static helpers for the connection editor: parse "#"-prefixed numeric ids, read a
 * module-availability flag from shared application data, and resolve a list of part selections
 * into model items of the given connection model. The methods share no state except the cached
 * flag written by IsAdvancedModuleAvailable.
 */
namespace ConModeler.ConnectionPlugIn
{
    using CI.ArithmeticExpressions;
    using CI.ArithmeticVectorExpressions;
    using CI.ApplicationSettings.PreDesign;
    using CI.Catalogue;
    using CI.Common;
    using CI.DataModel;
    using CI.DataModel.Selection;
    using CI.DataModel.Setup;
    using CI.DataModel.Settings.Transformations;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using CI.JOM.Physical.Math3D;
    using CI.Mail;
    using CI.Math;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Settings;
    using GALVENO.StructModel.Structure.CrossSection;
    using GALVENO.UI;
    using ConModeler.ConnectionPlugIn;
    using DataModelExtensions.Selection;
    using SyneLin.Connections;
    using SyneLin.Connections.Model;
    using SyneLin.OpenModel;
    using SyneLin.OpenModel.Connection;
    using SyneLin.OpenModel.Geometry3D;
    using SyneLin.OpenModel.Loading;
    using SyneLin.OpenModel.Result;
    using SyneLin.WsBasicTypes;
    using SyneLin.WsLibCssService;
    using PrideZa.Plugin;
    using PrideZa.ConDesignProposer.Applicability;
    using PrideZa.ConnectionChecks;
    using PrideZa.ConnectionChecks.BasicObjects;
    using PrideZa.ConnectionChecks.Services;
    using PrideZa.SettingsStore.Types;
    using PropertyObjects.Forms;
    using Service.CrossSection.TimberJointSettings;
    using Service.Loads;
    using Service.PDesign;
    using Service.Service;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using MathNet.Numerics;


    using MathOps = CI.Common.MathOps;

    public static class ConnEditorItemsTools
    {
        /// <summary>
        /// Key under which DE.Instance.Data is queried by IsAdvancedModuleAvailable.
        /// </summary>
        private const int AdvancedModuleDataKey = 1029;

        /// <summary>
        /// Written by IsAdvancedModuleAvailable on every call; it is assigned before it is read
        /// there.
        /// </summary>
        static bool? IsAdvancedModule;

        public static int ParseID(string name)
        {
            // Names without a leading '#' give 0, e.g. "#12" yields 12 but "12" yields 0. An empty
            // string throws on name[0], and non-numeric text after '#' makes int.Parse throw.
            int iRet = 0;
            if (name[0] == '#')
            {
                iRet = int.Parse(name.Substring(1));
            }

            return iRet;
        }

        /// <summary>
		/// IsAdvancedModuleAvailable
		/// </summary>
		public static bool IsAdvancedModuleAvailable()
        {
            IsAdvancedModule = false;
            // The stored value is unboxed as UInt32, so it must be a boxed uint; any nonzero value
            // counts as available, a missing or null entry as not.
            if (DE.Instance.Data.TryGetValue(AdvancedModuleDataKey, out var val) == true && val != null && (UInt32)val > 0)
            {
                IsAdvancedModule = true;
            }

            return (bool)IsAdvancedModule;
        }

        public static IEnumerable<IModelItem> ParseSelectionList(
            IEnumerable<SelectOpCmdWithFilterSwitchProp> selection, IConnectionModel model)
        {
            // Select and Where are deferred, so the lookups below run only when the caller
            // enumerates the result, against the model as it is at that moment.
            var res = selection.Select(selPltProp =>
            {
                if (selPltProp.PartType == RequiredPartType.PlateOfBeam)
                {
                    int beamOpId;
                    int plateIndex;
                    // For plates of a beam the selection id carries both the beam operation id and
                    // the plate's index, which are split apart here.
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(selPltProp.ActualId, out beamOpId, out plateIndex);
                    
                    // The plate is chosen by position in the beam's Plates values, so the index
                    // must match the order in which that collection enumerates.
                    return model.BeamByOperationId(beamOpId).Plates.Values.ToList()[plateIndex] as IModelItem;
                }
                else if (selPltProp.PartType == RequiredPartType.Plate)
                {
                    return model.PartByOperationId(selPltProp.ActualId) as IModelItem;
                }
                else if (selPltProp.PartType == RequiredPartType.Beam)
                {
                    return model.BeamByOperationId(selPltProp.ActualId) as IModelItem;
                }

                // Unsupported part types give null, and the Where below drops them together with
                // any lookup that returned null.
                return null;
            }).Where(i => i != null);

            return res;
        }
    }
}
