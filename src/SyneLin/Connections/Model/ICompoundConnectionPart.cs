namespace SyneLin.Connections.Model
{
    using System.Collections.Generic;
    using CI.Geometry3D;
    using GALVENO.StructModel.Libraries.CrossSection;

    public interface ICompoundConnectionPart : IConnectionPart
    {
        ICompoundPartFactory Factory { get; }

        /// <summary>
        /// Welds, plates and rebars are each keyed by int, and each dictionary can be replaced
        /// whole.
        /// </summary>
        IDictionary<int, IWeld> InternalWelds { get; set; }
        
        /// <summary>
        /// Plates in coordiate system of assembly.
        /// </summary>
        IDictionary<int, IPlate> Plates { get; set; }

        IDictionary<int, IRebar> Rebars { get; set; }
        
        /// <summary>
        /// This assembly was created only as a uncoiled assembly without plate geometry.
        /// Geometry is created on demand. 
        /// </summary>
        bool IsUncoiled { get; set; }

        IMatrix44 LCS { get; set; }

        /// <summary>
        /// GetPlate and GetIndexPlate both take an int key, and their lookup rules are set by the
        /// implementer.
        /// </summary>
        IPlate GetPlate(int key);

        IPlate GetIndexPlate(int key);

        IList<IUncoiledSegment> UncoiledSegments { get; set; }

        bool IsAnyCutBegin { get; set; }
        
        bool IsAnyCutEnd { get; set; }

        void RemoveWeld(IWeld weld);
    }
}
