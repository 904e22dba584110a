using System.Collections.Generic;
using SyneLin.DRDesignDRModel2DClearSript;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Makes the elements of a 3D design model, each added to the given group.
    /// </summary>
    public interface IDRModelFactory3D
    {
        ModelBase CreateSweptSolidInstance(IScriptExecutionContext context, Model3DGroup group);

        ModelBase CreateWallInstance(IScriptExecutionContext context, Model3DGroup group);

        /// <summary>A new group holding the given physical parameters.</summary>
        Model3DGroup createModel3DGroup(IScriptExecutionContext context, IEnumerable<PhysicalParameter> physicalParameters);

        /// <summary>A new calc case of the group's loads, with the given physical parameters.</summary>
        IDRCalcCase3D createLoadCaseModel3D(IScriptExecutionContext context, bool isInitial, IList<PhysicalParameter> physicalParameters, Model3DGroup group);

        /// <summary>Creates the anchor link (a point-to-point link solved by its points) of a reinforcement.</summary>
        ModelBase CreateReinforcement3DLink(IScriptExecutionContext context);

        /// <summary>Creates a new model item of type <typeparamref name="T"/> (a group, a support, ...) in the owner group; a null owner puts it in the model.</summary>
        T DoModelMethodIfIs<T>(IScriptExecutionContext context, ModelBase owner) where T : ModelBase;
    }
}
