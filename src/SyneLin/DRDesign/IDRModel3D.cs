using System.Collections.Generic;
using System.Windows.Media;
using CI.Geometry2D;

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

        /// <summary>The members of the reinforcement class (reinforcements placed as members); each may own a material diagram.</summary>
        IEnumerable<ModelBase> GetReinforcementClassMemberReinforcements();

        /// <summary>The nonconformities found in the model.</summary>
        Nonconformity.DRModelNonConformities Issues { get; }

        /// <summary>The 2D centre line of the member the part of the id belongs to; null when it has none.</summary>
        IPolyLine2D GetMember2D(int partId);

        /// <summary>The local coordinate system of the member part of the index.</summary>
        Matrix GetLocalCoordinateSystem(int partIndex);

        /// <summary>The outline of the member part of the index that design input points are placed on.</summary>
        IPolyLine2D GetDesignInputPointPolyline2D(int partIndex);

        /// <summary>The local coordinate system of the opening.</summary>
        Matrix GetMemberOpeningLocalCoordinateSystem(IOpeningParam opening);

        /// <summary>The contour of the opening that design input points are placed on.</summary>
        IPolyLine2D GetMemberOpeningContourInputPoint(IOpeningParam opening);

        /// <summary>The local coordinate system of the dapped end.</summary>
        Matrix GetDappedEndLocalCoordinateSystem(IDappedEndParam dappedEnd);

        /// <summary>The constant elements of the model's nodes (swept solids, ...).</summary>
        IEnumerable<ModelBase> GetNodeElementConstList();

        /// <summary>Total width of the model including its expansion joints [m].</summary>
        double GetTotalWidthWithExpansionJoint();
    }
}
