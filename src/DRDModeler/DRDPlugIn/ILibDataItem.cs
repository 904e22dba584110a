using System;
using System.Collections.Generic;
using SyneLin.WsLib;
using SyneLin.DRDesign.Data;
using SyneLin.WsLib.PlugIn;
using ConModeler.ConnectionPlugIn;

namespace DRDModeler.DRDPlugIn {

    /// <summary>
    /// Chooses how the 3D design scene is rendered.
    /// </summary>
    public enum eDRDesignTransparency { AllSolid, AllTransparent, WireFrame };
    /// <summary>
    /// These members are bit flags, so several methods can be combined; for example Linear | Area
    /// is 5. A new member must use the next unused power of two (16).
    /// </summary>
    [Flags]
    public enum eDRDesignOptimization { None = 0, Linear = 1, Topology = 2, Area = 4, NonlinearTopology = 8 };
    /// <summary>
    /// None is 0, Compression 1 and Tension 2, so Both (3) equals Compression | Tension.
    /// </summary>
    [Flags] 
    public enum eDRSettingsOptimizationDraw { None, Compression, Tension, Both };

    public enum eDRReinforcementMode { None, Reinforcement, Design }

    /// <summary>
    /// Converts between library items and DRDesign command data in both directions. Implementations
    /// are disposable, and Initialize must be called with the factory before the item is used.
    /// </summary>
    public interface ILibDataItem : IWsLibItem , IDisposable
    {
        void Initialize(LibDataFactory factory);

        /// <summary>
        /// Create a new library data item from a DRDesign data item
        /// </summary>
        /// <param name="externData">DRD data</param>
        /// <returns>New library data</returns>
        LibItemData FromDRD(IDRDesignCmdData externData, IDRDEditorContext context = null);

        /// <summary>
        /// Update the library data item from a DRDesign data item
        /// </summary>
        /// <param name="libItemData">Library data item</param>
        /// <param name="commandData">DRD data item</param>
        /// <param name="context">Update context</param>
        void UpdateLibItemData(LibItemData libItemData, IDRDesignCmdData commandData, IDRDEditorContext context = null);

        /// <summary>
        /// Create a new DRD data item from a library item
        /// </summary>
        /// <param name="libData">Library data</param>
        /// <returns>New DRD data</returns>
        DRDesignCmdData ToDRD(LibItemData libData, IDRDEditorContext context = null);
        
        /// <summary>
        /// Gives the default library data and the default DRDesign data, so a new item can be
        /// created without an existing source.
        /// </summary>
        LibItemData GetDefaultLibData();
        IDRDesignCmdData GetDefaultDRDesignData();
        
        /// <summary>
        /// Lists the external references held by a library item in the given editor context.
        /// </summary>
        IList<ExternalRefData> GetExternalRefs(LibItemData libData,IDRDEditorContext context);
        
        /// <summary>
        /// Migrates stored library data from globalVersion up to updateToVersion.
        /// </summary>
        void VersionUpdate(LibItemData libData, int globalVersion, int updateToVersion);
        
        /// <summary>
        /// Reads and writes the operation id stored inside the library data; GetOperationID and
        /// SetOperationID should agree for the same item.
        /// </summary>
        int GetOperationID(LibItemData libData);
        void SetOperationID(int id, LibItemData libData);
        
        /// <summary>
        /// Returns a short enought name for a property or null if not defined
        /// </summary>
        /// <param name="propertyId"></param>
        /// <returns></returns>
        string GetPropertyShortName(int propertyId);
    }

    /// <summary>
    /// Exposes the id of the currently selected operation for a command property.
    /// </summary>
    public interface ISelectOpCmdProp
    {
        int ActualId { get; set; }
    }
}
