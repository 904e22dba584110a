/*
 * Declares the grid types for the result tables of the results editor. Each class closes
 * DiGridView over one row view-model type and adds nothing, which gives markup or code a plain
 * non-generic type to name. Several classes share a row type but are still separate types, so each
 * table can be told apart by its type.
 */
namespace ConModeler.ConnectionPlugIn.View.AUS
{
    using System.Windows.Controls;
    using ConModeler.ConnectionPlugIn.ViewModel;
    using SyneLin.OpenModel.Connection;
    using SyneLin.WsBase.Controls.ViewModel.ComboGrid;
    using SyneLin.WsBase.Controls;
    using ConModeler.ConnectionPlugIn.View.Details.Results;
    using System.Resources;
    using SyneLin.WsBase.Controls.ResultsDataTableView;
    using SyneLin.OpenModel.Model;
    using ConModeler.ConnectionPlugIn.Commands;
    using System.Windows;
    using CI.CommonUI;
    using SyneLin.WsBase.Presenters;
    using ConModeler.ConnectionPlugIn.Details.AUS.Results;



    public class AnalysisGridEditor : DiGridView<AnalysisCheckResDataVM> { }

    /// <summary>
    /// This class uses the same row type as AnalysisGridEditor but is a separate class, so its
    /// table can be targeted apart from that one.
    /// </summary>
    public class TotalCapacityGridEditor : DiGridView<AnalysisCheckResDataVM> { }

    public class SummaryGridEditor : DiGridView<SummaryCheckResDataVM> { }

    public class PlateGridEditor : DiGridView<PlateCheckResDataVM> { }

    /// <summary>
    /// Plate rows come in three forms (results, local deformation and info), and each form gets its
    /// own grid type.
    /// </summary>
    public class PlateLdGridEditor : DiGridView<PlateCheckLocalDeformationVM> { }

    public class PlateGridEditorInfo : DiGridView<PlateCheckResDataInfoVM> { }

    public class BoltGridEditor : DiGridView<BoltCheckResDataVM> { }
    public class BoltGridEditorInfo : DiGridView<BoltCheckResDataInfoVM> { }

    /// <summary>
    /// WeldGridEditor
    /// </summary>
    public class WeldGridEditor : DiGridView<WeldCheckResDataVM> { }

    /// <summary>
    /// ConcreteBlockGridEditor
    /// </summary>
    public class ConcreteBlockGridEditor : DiGridView<ConcreteBlockCheckResDataVM> { }

    public class ShearResistanceGridEditor : DiGridView<BasePlateShearCheckResDataVM> { }
    /// <summary>
    /// The plain and Info grids here share BasePlateShearCheckResDataVM, so only the class tells
    /// them apart.
    /// </summary>
    public class ShearResistanceGridEditorInfo : DiGridView<BasePlateShearCheckResDataVM> { }

    public class WeldGridEditorInfo : DiGridView<WeldCheckResDataInfoVM> { }

    public class StiffnessChekDataGridEditor : DiGridView<StiffnessChekDataVM> { }

    /// <summary>
    /// Axial stiffness rows reuse StiffnessChekDataVM, and the separate class keeps them apart from
    /// the general stiffness grid.
    /// </summary>
    public class StiffnessAxialChekDataGridEditor : DiGridView<StiffnessChekDataVM> { }

    public class BucklingChekDataGridEditor : DiGridView<BucklingChekDataVM> { }

    public class BoltTimberGridEditor : DiGridView<BoltCheckResDataTimberVM> { }
    /// <summary>
    /// Fatigue weld rows reuse WeldCheckResDataVM, the same row type that WeldGridEditor uses.
    /// </summary>
    public class FatigueWeldGridEditor : DiGridView<WeldCheckResDataVM> { }
    public class FatigueWeldSectionGridEditor : DiGridView<FatigueCheckResDataVM> { }
    /// <summary>
    /// This grid shares FatigueCheckResDataVM with FatigueWeldSectionGridEditor.
    /// </summary>
    public class FatigueSectionsGridEditor : DiGridView<FatigueCheckResDataVM> { }
    public class FatigueBoltGridEditor : DiGridView<FatigueBoltCheckResDataVM> { }
    /// <summary>
    /// Anchor fatigue rows use the bolt fatigue view model, so this grid differs from
    /// FatigueBoltGridEditor only by type.
    /// </summary>
    public class FatigueAnchorGridEditor : DiGridView<FatigueBoltCheckResDataVM> { }
}
