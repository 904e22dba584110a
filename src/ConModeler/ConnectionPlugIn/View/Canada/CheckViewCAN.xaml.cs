/*
 * Code-behind for a WPF user control that shows connection check results in a Telerik tab control,
 * with a tab for each result table, kept in step with a TaskCheckVM in both directions. When the
 * view model reports a new SelectedTable, myVm_PropertyChanged selects the matching tab. When the
 * user picks a tab, radTabControl_SelectionChanged writes SelectedTable and ActualItemTable back
 * to the view model and sets which grid columns are visible from the view model's flags. Column
 * work is handed to VisibilityManager, and the anchor grids get their columns from the combined
 * view properties of every anchor result. Dispose detaches the view model handler and clears grid
 * data sources, and a second call does nothing.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    using ConModeler.ConnectionPlugIn._04_Check.View;
    using ConModeler.ConnectionPlugIn.ViewModel;
    using SyneLin.Controls;
    using SyneLin.WsBase;
    using PrideZa.ConnectionBasicTypes;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for CheckViewCAN.xaml
    /// </summary>
    public partial class CheckViewCAN : UserControl, IDisposable
    {
        /// <summary>
        /// View model this control reads from and writes to. It is subscribed to in the constructor
        /// and unsubscribed in Dispose.
        /// </summary>
        private TaskCheckVM myVm;
        /// <summary>
        /// Set once Dispose(bool) has run, so later calls skip the cleanup.
        /// </summary>
        private bool disposed = false;
        public CheckViewCAN(TaskCheckVM vm)
        {
            // The handler is attached before InitializeComponent, so a SelectedTable change raised
            // while the XAML loads already reaches myVm_PropertyChanged.
            this.myVm = vm;
            this.myVm.PropertyChanged += this.myVm_PropertyChanged;
            // DataContext is assigned before InitializeComponent, so the XAML bindings find the
            // view model as soon as they are created.
            this.DataContext = vm;
            this.InitializeComponent();
            // This must come after InitializeComponent, because the grid fields it uses are only
            // assigned by the XAML load.
            this.SetDataContextForComplexSymbolControlHeaders(vm);
        }

        /// <summary>
        /// Gives the header of each of the eight listed bolt, anchor and weld grids the view model
        /// as its data context, one grid per call to a shared DataContextManager. Grids not listed
        /// here are left untouched.
        /// </summary>
        private void SetDataContextForComplexSymbolControlHeaders(TaskCheckVM vm)
        {
            DataContextManager dataContextManager = new DataContextManager();
            dataContextManager.SetDataContextForComplexSymbolControlHeader(this.myBoltsGrid, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(this.myBoltsGridInfo, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(this.myBoltsGridFr, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(this.myPreBoltsGrid, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(this.myBoltsAnchorGrid, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(this.myBoltsAnchorCompressionGrid, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(this.myWeldsGrid, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(this.myWeldsGridFr, vm);
        }

        /// <summary>
        /// Turns a view model change of SelectedTable into a tab selection. Other property names
        /// are ignored. Selecting a tab can raise the tab control's selection event, which writes
        /// SelectedTable back, so the two handlers may feed each other. The tab picked here is the
        /// one that event maps back to the same table.
        /// </summary>
        private void myVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTable")
            {
                // Each TypeTable value maps to exactly one tab. For example, TypeTable.BoltFire
                // selects myBoltsTabFr.
                switch ((CheckSetupData.TypeTable)this.myVm.SelectedTable)
                {
                    case CheckSetupData.TypeTable.Analysis:
                        this.myAnalysisTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.TotalCapacity:
                        this.myTotalCapacityTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.PlateDeformation:
                        this.myPlatesDeformationTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Plate:
                        this.myPlatesTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.PlateFire:
                        this.myPlatesTabFr.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Bold:
                        this.myBoltsTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BoltFire:
                        this.myBoltsTabFr.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Anchor:
                        this.myBoltsTab_anchors.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.PreBold:
                        this.myBoltsTab_pretension.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Weld:
                        this.myWeldsTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.WeldFire:
                        this.myWeldsTabFr.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.ConBlock:
                        this.myCBlocksTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BasePlateShear:
                        this.myShearResistanceTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.StiffnessBending:
                        this.myStiffnessTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.StiffnessAxial:
                        this.myStiffnessAxialTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Buckling:
                        this.myBucklingTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BoltTimber:
                        this.myBoltTimberTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueWeldSection:
                        this.myFatigueTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueSections:
                        this.myFatigueSectionTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueBolts:
                        this.myFatigueBoltTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueAnchors:
                        this.myFatigueAnchorTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueWelds:
                        this.myFatigueWeldsTab.IsSelected = true;
                        break;
                    // Any TypeTable value without a case here throws. A new table type therefore
                    // needs its own case before the view model may select it.
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Handles a user or programmatic tab switch. Only the first added item is read, and it is
        /// cast to RadTabItem. Each branch first checks that the tab's result collection is not
        /// null. If it is null, nothing changes, and the view model keeps its previous
        /// SelectedTable and ActualItemTable.
        /// </summary>
        private void radTabControl_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            if ((RadTabItem)e.AddedItems[0] == this.myPlatesTab)
            {
                if (this.myVm.Plates != null)
                {
                    // ActualItemTable is cleared before SelectedTable switches, then set to the
                    // new table's ActualId. The id from the previous table is never left in place
                    // alongside the new table. The same three-step order is used in every branch
                    // that tracks a current item.
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Plate;
                    this.myVm.ActualItemTable = this.myVm.Plates.ActualId;
                    // Column visibility is applied each time the tab is entered, so flags that
                    // changed on the view model since the last visit are picked up.
                    SetColumnVisibility(this.myPlatesGrid, this.myVm.PlatesMaterialVisible, "MaterialName");
                    SetColumnVisibility(this.myPlatesGridInfo, this.myVm.PlatesMaterialGamaVisible, "Gammaov");
                    SetColumnVisibility(this.myPlatesGridInfo, this.myVm.PlatesMaterialGamaVisible, "Gammash");
                    SetColumnVisibility(this.myPlatesGridInfo, this.myVm.CfVisible, "Cf");
                    // LimitCheckStatus is shown only while the view model shows its fatigue
                    // tables.
                    SetColumnVisibility(this.myPlatesGrid, myVm.VisibilityTableFatigues == Visibility.Visible, "LimitCheckStatus");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myPlatesTabFr)
            {
                // The fire tab shares the Plates collection and its ActualId with the normal
                // plates tab; only SelectedTable differs.
                if (this.myVm.Plates != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.PlateFire;
                    this.myVm.ActualItemTable = this.myVm.Plates.ActualId;
                    SetColumnVisibility(this.myPlatesGridFr, this.myVm.PlatesMaterialVisible, "MaterialName");
                    // The Gamma columns are set on myPlatesGridInfo, the same info grid the normal
                    // plates tab uses.
                    SetColumnVisibility(this.myPlatesGridInfo, this.myVm.PlatesMaterialGamaVisible, "Gammaov");
                    SetColumnVisibility(this.myPlatesGridInfo, this.myVm.PlatesMaterialGamaVisible, "Gammash");
                    SetColumnVisibility(this.myPlatesGridFr, this.myVm.CfVisible, "Cf");
                    SetColumnVisibility(this.myPlatesGridFr, myVm.VisibilityTableFatigues == Visibility.Visible, "LimitCheckStatus");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myPlatesDeformationTab)
            {
                // Plate deformation and analysis have no current item, so only SelectedTable is
                // written and ActualItemTable keeps its value.
                if (this.myVm.PlatesDeformation != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.PlateDeformation;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myBoltsTab)
            {
                if (this.myVm.Bolts != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Bold;
                    this.myVm.ActualItemTable = this.myVm.Bolts.ActualId;
                    // The bolt grid's columns depend on several view model flags, so they are set
                    // in a helper that the pretension tab also calls.
                    this.SetColumnVisibility_Bolts();
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myBoltsTabFr)
            {
                if (this.myVm.Bolts != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.BoltFire;
                    this.myVm.ActualItemTable = this.myVm.Bolts.ActualId;
                    // Fire bolts use their own grid but the same Bolts collection as the normal
                    // bolt tab.
                    this.SetColumnVisibility_BoltsFire();
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myBoltTimberTab)
            {
                if (this.myVm.BoltsTimber != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.BoltTimber;
                    this.myVm.ActualItemTable = this.myVm.BoltsTimber.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myBoltsTab_anchors)
            {
                if (this.myVm.BoltsAnchor != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Anchor;
                    this.myVm.ActualItemTable = this.myVm.BoltsAnchor.ActualId;
                    // Anchor columns depend on the anchorage calculation of each anchor result,
                    // not on fixed flags.
                    this.SetColumnVisibility_Anchors();
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myBoltsTab_pretension)
            {
                if (this.myVm.PreBolts != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.PreBold;
                    this.myVm.ActualItemTable = this.myVm.PreBolts.ActualId;
                    // The pretension tab calls the same helper as the bolt tab. That helper also
                    // sets the Detailing column of myPreBoltsGrid.
                    this.SetColumnVisibility_Bolts();
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myWeldsTab)
            {
                if (this.myVm.Welds != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Weld;
                    this.myVm.ActualItemTable = this.myVm.Welds.ActualId;
                    this.SetColumnVisibility(this.myWeldsGrid, this.myVm.WeldMaterialVisible, "MaterialName");
                    this.SetColumnVisibility(this.myWeldsGrid, this.myVm.WeldStrainVisible, "PlasticStrain");
                    this.SetColumnVisibility(this.myWeldsGrid, this.myVm.WeldStrainVisible, "PlasticCapacity");
                    this.SetColumnVisibility(this.myWeldsGrid, this.myVm.IsDetailing, "Detailing");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myWeldsTabFr)
            {
                if (this.myVm.Welds != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.WeldFire;
                    this.myVm.ActualItemTable = this.myVm.Welds.ActualId;
                    // In the fire weld grid the material column is always shown, unlike the normal
                    // weld grid where WeldMaterialVisible decides.
                    this.SetColumnVisibility(this.myWeldsGridFr, true, "MaterialName");
                    this.SetColumnVisibility(this.myWeldsGridFr, this.myVm.WeldStrainVisible, "PlasticStrain");
                    this.SetColumnVisibility(this.myWeldsGridFr, this.myVm.WeldStrainVisible, "PlasticCapacity");
                    this.SetColumnVisibility(this.myWeldsGridFr, this.myVm.IsDetailing, "Detailing");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == myFatigueWeldsTab)
            {
                if (myVm.FatigueWelds != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWelds;
                    myVm.ActualItemTable = myVm.FatigueWelds.ActualId;
                    // The fatigue weld grid uses the same weld flags as the weld grid, but has no
                    // Detailing column handled here.
                    SetColumnVisibility(this.myFatigueWeldsGrid, myVm.WeldMaterialVisible, "MaterialName");
                    SetColumnVisibility(this.myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
                    SetColumnVisibility(this.myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myCBlocksTab)
            {
                if (this.myVm.ConcreteBlocks != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.ConBlock;
                    this.myVm.ActualItemTable = this.myVm.ConcreteBlocks.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myAnalysisTab)
            {
                if (this.myVm.Analysis != null)
                {
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;
                    // The solver message column is shown only when the view model says solver
                    // messages are visible.
                    this.SetColumnVisibility(this.myAnalysisGrid, this.myVm.SolverMessageVisible, "Message");
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myShearResistanceTab)
            {
                if (this.myVm.BasePlateShear != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.BasePlateShear;
                    this.myVm.ActualItemTable = this.myVm.BasePlateShear.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myStiffnessTab)
            {
                if (this.myVm.Stiffnesess != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessBending;
                    this.myVm.ActualItemTable = this.myVm.Stiffnesess.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myStiffnessAxialTab)
            {
                if (this.myVm.StiffnesessAxial != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessAxial;
                    this.myVm.ActualItemTable = this.myVm.StiffnesessAxial.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myBucklingTab)
            {
                if (this.myVm.Bucklings != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.Buckling;
                    this.myVm.ActualItemTable = this.myVm.Bucklings.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myTotalCapacityTab)
            {
                if (this.myVm.TotalCapacity != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.TotalCapacity;
                    this.myVm.ActualItemTable = this.myVm.TotalCapacity.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myFatigueTab)
            {
                if (this.myVm.Fatigues != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWeldSection;
                    this.myVm.ActualItemTable = this.myVm.Fatigues.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myFatigueSectionTab)
            {
                if (this.myVm.FatigueSections != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueSections;
                    this.myVm.ActualItemTable = this.myVm.FatigueSections.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myFatigueBoltTab)
            {
                if (this.myVm.FatigueBolts != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueBolts;
                    this.myVm.ActualItemTable = this.myVm.FatigueBolts.ActualId;
                }
            }
            else if ((RadTabItem)e.AddedItems[0] == this.myFatigueAnchorTab)
            {
                if (this.myVm.FatigueAnchors != null)
                {
                    this.myVm.ActualItemTable = 0;
                    this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueAnchors;
                    this.myVm.ActualItemTable = this.myVm.FatigueAnchors.ActualId;
                }
            }
        }

        /// <summary>
        /// Sets myBoltsGrid columns from view model flags. Some columns need two flags:
        /// ConeBreakoutResistance appears only when IsBp and IsConeBreakout are both true, so IsBp
        /// true with IsConeBreakout false hides it.
        /// </summary>
        private void SetColumnVisibility_Bolts()
        {
            SetColumnVisibility(this.myBoltsGrid, this.myVm.IsBp && this.myVm.IsConeBreakout, "ConeBreakoutResistance");
            SetColumnVisibility(this.myBoltsGrid, this.myVm.IsBoltShearAvailable, "BoltShearForceString");
            SetColumnVisibility(this.myBoltsGrid, this.myVm.IsBoltShearAvailable, "UnityCheckShear");
            SetColumnVisibility(this.myBoltsGrid, this.myVm.IsBolts, "InteractionTensionShear");
            SetColumnVisibility(this.myBoltsGrid, this.myVm.BoltMaterialVisible, "BoltAssemblyName");
            SetColumnVisibility(this.myBoltsGrid, this.myVm.IsDetailing, "Detailing");

            SetColumnVisibility(this.myBoltsGrid, this.myVm.IsBoltShearAvailable && this.myVm.IsBp, "InteractionTensionShearAnchor");
            // BoltShearResistanceAnchor is shown in the info grid when shear is available on a
            // base plate, but the next line always hides it in the main grid.
            SetColumnVisibility(this.myBoltsGridInfo, this.myVm.IsBoltShearAvailable && this.myVm.IsBp, "BoltShearResistanceAnchor");
            SetColumnVisibility(this.myBoltsGrid, false, "BoltShearResistanceAnchor");
            // The pretension grid's Detailing column is set here as well, so entering either the
            // bolt tab or the pretension tab refreshes it.
            SetColumnVisibility(this.myPreBoltsGrid, this.myVm.IsDetailing, "Detailing");
        }

        /// <summary>
        /// Applies the same two-flag and single-flag rules to the fire bolt grid. This grid has no
        /// separate info grid, and BoltShearResistanceAnchor is always hidden.
        /// </summary>
        private void SetColumnVisibility_BoltsFire()
        {
            SetColumnVisibility(this.myBoltsGridFr, this.myVm.IsBp && this.myVm.IsConeBreakout, "ConeBreakoutResistance");
            SetColumnVisibility(this.myBoltsGridFr, this.myVm.IsBoltShearAvailable, "BoltShearForceString");
            SetColumnVisibility(this.myBoltsGridFr, this.myVm.IsBoltShearAvailable, "UnityCheckShear");
            SetColumnVisibility(this.myBoltsGridFr, this.myVm.IsBolts, "InteractionTensionShear");
            SetColumnVisibility(this.myBoltsGridFr, this.myVm.BoltMaterialVisible, "BoltAssemblyName");
            SetColumnVisibility(this.myBoltsGridFr, this.myVm.IsDetailing, "Detailing");
            SetColumnVisibility(this.myBoltsGridFr, this.myVm.IsBoltShearAvailable && this.myVm.IsBp, "InteractionTensionShearAnchor");
            SetColumnVisibility(this.myBoltsGridFr, false, "BoltShearResistanceAnchor");
        }

        /// <summary>
        /// Builds one list of view property names from both the tension and compression anchor
        /// results, then applies it to all three anchor grids in a single call.
        /// </summary>
        private void SetColumnVisibility_Anchors()
        {
            List<string> anchorVisibleProperties = new List<string>();
            this.AnchorageViewPropertiesCollector(anchorVisibleProperties, this.myVm.BoltsAnchor);
            this.AnchorageViewPropertiesCollector(anchorVisibleProperties, this.myVm.BoltsAnchorCompression);
            SetColumnVisibilityByAnchorageCalculationType(anchorVisibleProperties, this.myBoltsAnchorGrid, this.myBoltsAnchorCompressionGrid, this.myBoltsAnchorGridInfo);
            // Detailing is set after the list-based pass, so the IsDetailing decision is the last
            // one applied to that column in both anchor grids.
            this.SetColumnVisibility(this.myBoltsAnchorGrid, this.myVm.IsDetailing, "Detailing");
            this.SetColumnVisibility(this.myBoltsAnchorCompressionGrid, this.myVm.IsDetailing, "Detailing");
        }

        /// <summary>
        /// Appends to viewProperties each view property name of every bolt's anchorage calculation
        /// that is not yet in the list. Nothing is added when the list is null or empty. For
        /// example, with viewProperties holding A and a calculation returning A and B, only B is
        /// added.
        /// </summary>
        private void AnchorageViewPropertiesCollector(List<string> viewProperties, DiViewModelList<BoltCheckResDataVM> boltAnchor)
        {
            if (boltAnchor.List != null && boltAnchor.List.Count > 0)
            {
                IList<string> anchorVisibleProperties;
                foreach (BoltCheckResDataVM bolt in boltAnchor.List)
                {
                    // The wrapped source is cloned and cast to IAnchorCheckResData, and the
                    // factory picks the anchorage calculation for that clone. Names are filtered
                    // only against what the list held before this bolt, so a name repeated within
                    // one calculation's result would be added twice.
                    anchorVisibleProperties = myVm.AnchorageTypeFactory.GetAnchorageCalculation((IAnchorCheckResData)bolt.Wrapper.CloneSource()).GetViewProperties().Where(v => !viewProperties.Any(v.Equals)).ToList();
                    viewProperties.AddRange(anchorVisibleProperties);
                }
            }
        }

        /// <summary>
        /// Standard dispose pattern. Managed cleanup runs only when disposing is true, and the
        /// disposed flag turns any later call into a no-op.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The view model's event holds a reference to this control. Detaching the
                    // handler stops the view model from keeping the control alive and from calling
                    // into a disposed view.
                    this.myVm.PropertyChanged -= this.myVm_PropertyChanged;

                    // Grid data sources are cleared so the grids drop their references to view
                    // model lists. myBoltsGrid and myBoltsGridInfo are cleared first, because
                    // their fields are nulled just below.
                    this.myBoltsGrid.DiViewModelList = null;
                    this.myBoltsGridInfo.DiViewModelList = null;
                    this.myPreBoltsGrid.DiViewModelList = null;
                    this.myPlatesGrid.DiViewModelList = null;
                    this.myPlatesGridInfo.DiViewModelList = null;
                    this.myWeldsGrid.DiViewModelList = null;
                    this.myBucklingGrid.DiViewModelList = null;
                    this.myStiffnessGridAxial.DiViewModelList = null;
                    this.myStiffnessGrid.DiViewModelList = null;
                    this.myAnalysisGrid.DiViewModelList = null;
                    this.myBoltsGrid = null;
                    this.myBoltsGridInfo = null;
                    this.myTotalCapacityGrid.DiViewModelList = null;
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// Public entry point: runs managed cleanup and tells the garbage collector this instance
        /// needs no finalization.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Forwards to VisibilityManager, which shows or hides the grid column identified by
        /// itemName.
        /// </summary>
        private void SetColumnVisibility(Telerik.Windows.Controls.RadGridView radGridView, bool isvisible, string itemName)
        {
            VisibilityManager.SetColumnVisibility(radGridView, isvisible, itemName);
        }

        /// <summary>
        /// Forwards the collected property names and any number of grids to VisibilityManager,
        /// which sets column visibility from the names.
        /// </summary>
        private void SetColumnVisibilityByAnchorageCalculationType(IList<string> visiblePropNames, params Telerik.Windows.Controls.RadGridView[] radGridViews)
        {
            VisibilityManager.SetColumnVisibilityByAnchorageCalculationType(visiblePropNames, radGridViews);
        }

        /// <summary>
        /// Grid sorting-state changes are passed unchanged to VisibilityManager.
        /// </summary>
        private void OnSortingStateChanged(object sender, RadRoutedPropertyChangedEventArgs<SortingState> e)
        {
            VisibilityManager.OnSortingStateChanged(sender, e);
        }
    }
}
