using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    public interface IDRModel3D : IDRModel
    {
        /// <summary>The model's member with its parts and 3D groups.</summary>
        DRMember3D Get3DMember();

        DRMember3D Model3D { get; }

        /// <summary>Factory of the model's elements (an <see cref="IDRModelFactory3D"/>).</summary>
        object DRModelFactory { get; }

        IList<IDRCalcCase> CalcCases { get; }

        /// <summary>The model's members (walls, bars, tendons, ...).</summary>
        IList<ModelBase> GetMembers();

        /// <summary>The model's physical parameters (material diagrams, ...).</summary>
        IList<PhysicalParameter> getPhysicalParameters();

        /// <summary>The nonconformities found in the model.</summary>
        Nonconformity.DRModelNonConformities Issues { get; }
    }
}
