/*
 * Holds the state and lookups shared by commands while a connection script runs;
 * IConnectionCommand.ExecuteCommand receives it. It carries numeric settings (segment length, tube
 * divisions, length and extension ratios), the connection point LCS, the set of deactivated beam
 * ids and a non-conformity issue collection. It also resolves materials, cross-sections and
 * connectors by name. BeginOperation, CurrentOperationId, GetPartId and Reset expose operation and
 * part numbering.
 */
namespace SyneLin.Connections
{
    using System.Collections.Generic;
    using CI.ApplicationSettings.PreDesign;
    using CI.Geometry3D;
    using GALVENO.Services.NonConformity;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Material;
    using SyneLin.Connections.Model;
    using SyneLin.WsLibCssService;

    public interface IScriptExecutionContext
    {
        double DefaultBeamSegmentLength { set; get; }

        double MaxDiameterCHS { set; get; }

        int SupportedMemberId { get; set; }

        INonConformityIssues NonConformityIssues { get; set; }

        int CurrentOperationId { get; }

        /// <summary>
        /// An ISet holds each beam id at most once, and the property has no setter, so the set
        /// reference cannot be replaced through this interface.
        /// </summary>
        ISet<int> DeactivatedBeams { get; }

        int DivisionCylindricalTubes { get; }

        int DivisionRectangularTubes { get; }

        double MemberLengthRatio { get; }

        double ExtensionLengthRationOpenSections { get; }

        double ExtensionLengthRationCloseSections { get; }

        IMatrix44 ConnectionPointLCS { get;  }

        /// <summary>
        /// matType defaults to MaterialType.Steel, so a call with only a name passes Steel.
        /// </summary>
        IMaterial GetMaterialByName(string materialName, MaterialType matType = MaterialType.Steel);

        ICrossSection GetCrossSectionByName(string cssName, string materialName);

        IConnectorProperties GetConnectorByName(string connectorName);

        void BeginOperation(int operationId);

        int GetPartId();
        
        void Reset();

        IMaterial GetMaterialByType(MaterialType materialType);

        PreferredRounding GetPreferredRounding();

        bool PlateWeldClashCheck { get; }
    }
}
