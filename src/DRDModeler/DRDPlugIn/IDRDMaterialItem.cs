using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using System;
using System.Linq;
using Unity;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interface for items of dynamic library - represents representation of one item item of dynamic library
    /// </summary>
    public interface IDRDMaterialItem : IWsLibItem, IDisposable
    {
        /// <summary>
        /// Initializes item with specified object factory
        /// </summary>
        /// <param name="factory">object factory</param>
        void Initialize(DRDMaterialFactory factory);

        /// <summary>
        /// Converts DRD command data <paramref name="externData"/> to library item data
        /// </summary>        
        /// <param name="externData"></param>
        /// <param name="context"></param>
        /// <returns>converted data</returns>
        LibItemData FromDRD(IDRDesignCmdData externData, IDRDEditorContext context = null);

        /// <summary>
        /// Updates this item from another DRD command data
        /// </summary>
        /// <param name="libItemData">this item data</param>
        /// <param name="commandData">DRD command data used to update this item data</param>
        /// <param name="context"></param>
        void UpdateLibItemData(LibItemData libItemData, IDRDesignCmdData commandData, IDRDEditorContext context = null);

        /// <summary>
        /// Converts <paramref name="libData"/> to a model data. 
        /// </summary>
        /// <param name="libData"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        DRDesignCmdData ToDRD(LibItemData libData, IDRDEditorContext context = null);

        /// <summary>
        /// Returns default version of item's data
        /// </summary>
        /// <returns>default version of item's data</returns>
        LibItemData GetDefaultLibData();

        /// <summary>
        /// Returns default version of DRD item's data
        /// </summary>
        /// <returns>default version of DRD item's data</returns>
        IDRDesignCmdData GetDefaultDRDesignData();

        /// <summary>
        /// Returns guid of command assigned to editor item, this guid should be preserved even when library item is modified
        /// </summary>
        /// <returns>associated command's guid</returns>
        Guid GetCommandGuid();

        /// <summary>
        /// Model - edited from the current version to the <paramref name="updateToVersion"/>
        /// </summary>
        /// <param name="libData"></param>
        /// <param name="globalVersion">version in the file</param>
        /// <param name="updateToVersion"></param>
        void VersionUpdate(LibItemData libData, int globalVersion, int updateToVersion);
    }
}
