/*
 * Finds the display name of the prestressing tendon behind a min/max 1D result value, for 2D
 * models only. It matches the tendon's parent group GUID against the groups of the current model's
 * member, then reads the name from that group's tendon attribute.
 */
namespace DRDModeler.DRDPlugIn;
using System;
using System.Linq;
using CI.BasicTypes;
using General.CommonUI;
using CI.ControlLibraryWpf.Windows;
using SyneLin.CCChecker;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Calculation;
using SyneLin.DRDesign.RFEM;
using SyneLin.DRDesignBuilder;
using SyneLin.DRDesignBuilder.Dto;
using SyneLin.DRDesignCalculator.GlobalAnalysis;
using SyneLin.DRDesignCalculator.Model;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter.Checking;
using SyneLin.DRDesignPresenter.Checking.Dto;
using SyneLin.DRFEMService.RFEM;
using SyneLin.Open;
using SyneLin.OpenModel.Connection;
using SyneLin.WsBase;
using SyneLin.WsBasicTypes;
using SyneLin.WsCommon;
using PrideZa.BlockParams;
using PrideZa.Classes.ConnectionData;
using PrideZa.ManagerApi;
using PrideZa.PluginsExtension;
using PrideZa.ReportTools.CheckReport;
using PrideZa.ReportTools.Generators;
using PrideZa.SharedSettings.Rcs;
using Microsoft.Win32;
using ModelModification;
using ObjectModelCpp;
using ObjModel;
using RCSModule;

/// <summary>
/// Check dispatcher.
/// </summary>
public partial class CheckDispatcher
{
    /// <summary>
    /// Supplies the current model; only its ModelDR is read here.
    /// </summary>
    private DRDModelProvider ModelProvider { get; }

    /// <summary>
    /// Gets min max value for item.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <returns>Name of tendon.</returns>
    private string GetMinMaxValue1DItem(MinMaxTendonValue1D value)
    {
        // Models that are not 2D fall through to the empty-string return.
        if (ModelProvider.ModelDR is IDRModel2D model2D)
        {
            // A missing value or a value with no tendon also yields an empty string.
            if (value != null && value.Tendon != null && model2D != null)
            {
                // The first group whose Guid equals the tendon's ParentGroup is used; no match
                // returns empty.
                Model2DGroup group = model2D.Member.Groups.FirstOrDefault(g => g.Guid == value.Tendon.ParentGroup);
                if (group != null)
                {
                    if (group.HasAttribute<IPrestressingTendonDataParam>())
                    {
                        // If a group carries several tendon attributes, only the first one's name
                        // is returned.
                        IPrestressingTendonDataParam attributeTendonLoad = group.GetAttributesOfType<IPrestressingTendonDataParam>().FirstOrDefault();
                        if (attributeTendonLoad == null)
                            return string.Empty;

                        return attributeTendonLoad.Name;
                    }
                    // A matched group without a tendon attribute throws instead of returning
                    // empty, so callers see an exception in that case.
                    throw new NotImplementedException("GetMinMaxValue1DItem");
                }
            }
        }
        return string.Empty;
    }
}
