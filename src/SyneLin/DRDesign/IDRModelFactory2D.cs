using SyneLin.DRDesignDRModel2DClearSript;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Makes the elements of a 2D design model; loads and members are added to the given calc case
    /// and group.
    /// </summary>
    public interface IDRModelFactory2D
    {
        Model2DGroup NewModel2DGroup(IScriptExecutionContext context, object owner);

        Model2DGroup Create2DModel(IScriptExecutionContext context, object owner);

        SolverData CreatePoint(IScriptExecutionContext context);

        SolverData CreatePoint2D(IScriptExecutionContext context);

        SolverData CreateLine(IScriptExecutionContext context);

        SolverData CreateSegmentLine2D(IScriptExecutionContext context);

        /// <summary>A new point of the model.</summary>
        ModelBase ModelElement(IScriptExecutionContext context);

        /// <summary>A new point load in the calc case, in the group.</summary>
        ModelBase ModelElement(IScriptExecutionContext context, IDRCalcCase2D calcCase, Model2DGroup group);

        LoadImpulse2D CreatePointLoadImpulse(IScriptExecutionContext context, IDRCalcCase2D calcCase, Model2DGroup group);

        LoadImpulse2D CreatePointLoadImpulseToLine(IScriptExecutionContext context, IDRCalcCase2D calcCase, Model2DGroup group);

        LoadImpulse2D CreateLineLoad(IScriptExecutionContext context, IDRCalcCase2D calcCase, Model2DGroup group);

        ModelBase CreateHangingReference(IScriptExecutionContext context, Model2DGroup group);

        Reinforcement2D CreateReinforcement2D(IScriptExecutionContext context, Model2DGroup group);

        FixingDevicePoint2D NewFixingDevice(IScriptExecutionContext context, Model2DGroup group);

        Support NewSupport(IScriptExecutionContext context, Model2DGroup group);

        /// <summary>Creates the anchor link (a point-to-point link solved by its points) of a reinforcement.</summary>
        ModelBase CreateReinforcement2DLink3(IScriptExecutionContext context);

        /// <summary>Creates a new model item of type <typeparamref name="T"/> (a group, a support, ...) in the owner group; a null owner puts it in the model.</summary>
        T DoModelMethodIfIs<T>(IScriptExecutionContext context, ModelBase owner) where T : ModelBase;
    }
}
