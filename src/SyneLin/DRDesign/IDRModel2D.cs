using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    public interface IDRModel2D : IDRModel
    {
        DRMember2D Member { get; }

        /// <summary>The model's member; the callers name it two ways.</summary>
        DRMember2D Model2D { get; }

        IDRModel3D Model3D { get; }

        DRModel2DSettings Settings { get; }

        /// <summary>The model's supports, members and tendons as they are joined to each other.</summary>
        DRModel2DConnectivity Connectivity { get; }

        /// <summary>The model's solver items (points and lines).</summary>
        IList<SolverData> Points { get; }

        /// <summary>The model's physical parameters (material diagrams, ...); the callers read them two ways.</summary>
        IList<PhysicalParameter> PhysicalParameters { get; }

        IList<PhysicalParameter> GetPhysicalParameters();

        /// <summary>Factory of the model's elements (an <see cref="IDRModelFactory2D"/>); the callers name it three ways.</summary>
        object Factory { get; }

        object ModelFactory { get; }

        object Create { get; }

        /// <summary>The nonconformities found in the model; the callers name them two ways.</summary>
        Nonconformity.DRModelNonConformities Checking { get; }

        Nonconformity.DRModelNonConformities Issues { get; }

        object GetModelRelation(TendonEnd2D end);
    }
}
