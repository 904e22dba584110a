/*
 * Code-behind for a view that shows connection check results as tables on a tab control and keeps
 * the selected tab in step with the view model's SelectedTable property. The constructor
 * subscribes to the view model's PropertyChanged, makes the view model the DataContext before
 * InitializeComponent, and then hands it to the symbol headers of several grids. A SelectedTable
 * change in the view model selects the matching tab. A tab selection writes SelectedTable and
 * ActualItemTable back to the view model and shows or hides grid columns from its flags. Dispose
 * unhooks the event handler and clears the lists bound to the grids.
 */
using ConModeler.ConnectionPlugIn._04_Check.View;
using SyneLin.Controls;
using SyneLin.WsBase;
using PrideZa.ConnectionBasicTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TabControl;

namespace ConModeler.ConnectionPlugIn.View.AISC
{
    /// <summary>
    /// Interaction logic for CheckViewAISC.xaml.
    /// </summary>
    public partial class CheckViewAISC : IDisposable
    {
        #region Members

        /// <summary>
        /// View model given to the constructor; the event handlers and column helpers read it, and
        /// Dispose unsubscribes from it, so it must stay the same instance for the life of the
        /// view.
        /// </summary>
        TaskCheckVM myVm;

        #endregion Members

        public CheckViewAISC(TaskCheckVM vm)
        {
            myVm = vm; 
            // The handler is removed again in Dispose; until then the view model holds a reference
            // to this view through the delegate.
            myVm.PropertyChanged += myVm_PropertyChanged;

            // Set before InitializeComponent so the elements built from XAML inherit the view
            // model as their data context from the start.
            DataContext = vm;
            InitializeComponent();
            // Must come after InitializeComponent, because the named grid fields are only assigned
            // while the XAML is loaded.
            SetDataContextForComplexSymbolControlHeaders(vm);
        }

        #region Private Methods

        /// <summary>
        /// Sets the data context of the complex symbol headers of the grids.
        /// </summary>
        private void SetDataContextForComplexSymbolControlHeaders(TaskCheckVM vm)
        {
            // One manager instance serves every grid passed below; each call only pairs that
            // grid's complex symbol headers with the view model.
            DataContextManager dataContextManager = new DataContextManager();
            dataContextManager.SetDataContextForComplexSymbolControlHeader(myBoltsGrid, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(myBoltsGrid, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(myBoltsGridInfo, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(myBoltsGridFr, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(myPreBoltsGrid, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(myPreBoltsGridInfo, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(myWeldsGrid, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(myWeldsGridFr, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(myBoltsAnchorGridInfo, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(myStandoffAnchorGridInfo, vm);
            dataContextManager.SetDataContextForComplexSymbolControlHeader(myConcreteBlockGrid, vm);
        }

        /// <summary>
        /// Callback from subsequent properties of viewmodel.
        /// Handles action on data context property changed.
        /// </summary>
        private void myVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SelectedTable is handled here; changes to any other property name are ignored.
            if (e.PropertyName == nameof(TaskCheckVM.SelectedTable))
            {
                // The value is read once, so the switch works on a single snapshot even if the
                // property changes while tabs are being selected.
                CheckSetupData.TypeTable selectedTable = myVm.SelectedTable;

                switch (selectedTable)
                {
                    case CheckSetupData.TypeTable.Analysis:
                        // Each case maps exactly one TypeTable value to one tab by setting that
                        // tab's IsSelected.
                        myAnalysisTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.TotalCapacity:
                        myTotalCapacityTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.PlateDeformation:
                        myPlatesDeformationTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Plate:
                        myPlatesTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.PlateFire:
                        myPlatesTabFr.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BoltTimber:
                        myBoltTimberTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Bold:
                        myBoltsTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BoltFire:
                        myBoltsTabFire.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Anchor:
                        myBoltsTab_anchors.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.PreBold:
                        myBoltsTab_pretension.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Weld:
                        myWeldsTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.WeldFire:
                        myWeldsTabFr.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.ConBlock:
                        myCBlocksTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.BasePlateShear:
                        myShearResistanceTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.StiffnessBending:
                        myStiffnessTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.StiffnessAxial:
                        myStiffnessAxialTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.Buckling:
                        myBucklingTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueWeldSection:
                        myFatigueTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueSections:
                        myFatigueSectionTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueBolts:
                        myFatigueBoltTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueAnchors:
                        myFatigueAnchorTab.IsSelected = true;
                        break;
                    case CheckSetupData.TypeTable.FatigueWelds:
                        myFatigueWeldsTab.IsSelected = true;
                        break;
                    default:
                        // Any TypeTable value without a case here throws, so a new table kind
                        // needs its own case before the view model can select it.
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Handles a change of selected tab. The first added item is compared by reference with the
        /// named tabs, and a tab that matches none of them changes nothing. For most tabs the
        /// pattern is: reset ActualItemTable to 0, set SelectedTable, then set ActualItemTable to
        /// the ActualId of that tab's collection. When the collection is null, the branch does
        /// nothing and SelectedTable keeps its previous value.
        /// </summary>
        private void radTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            if (e.AddedItems[0] == myPlatesTab)
            {
                if (myVm.Plates != null)
                {
                    // The item index is cleared to 0 before the table kind changes and restored
                    // afterwards, so the switch of SelectedTable happens with item 0 rather than
                    // the previous table's index.
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Plate;
                    myVm.ActualItemTable = myVm.Plates.ActualId;

                    // The material column of the plate grid follows PlatesMaterialVisible. The
                    // info grid columns below follow the gamma flag, except Cf, which has its own
                    // flag.
                    SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialVisible, nameof(PlateCheckResDataVM.MaterialName));

                    SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataInfoVM.Gammaov));
                    SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataInfoVM.Gammash));
                    SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataInfoVM.ResSafetyFactor));
                    SetColumnVisibility(myPlatesGridInfo, myVm.CfVisible, nameof(PlateCheckResDataInfoVM.Cf));
                    SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataInfoVM.MaterialFyFEM));

                    // The limit check status column is shown only while the fatigue tables are
                    // Visible; Hidden or Collapsed both hide it.
                    SetColumnVisibility(myPlatesGrid, myVm.VisibilityTableFatigues == System.Windows.Visibility.Visible, nameof(PlateCheckResDataVM.LimitCheckStatus));
                }
            }
            else if (e.AddedItems[0] == myPlatesTabFr)
            {
                // The fire plate tab reads the same Plates collection and ActualId as the ordinary
                // plate tab and differs only in the table kind and the grid it adjusts.
                if (myVm.Plates != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.PlateFire;
                    myVm.ActualItemTable = myVm.Plates.ActualId;

                    SetColumnVisibility(myPlatesGridFr, myVm.PlatesMaterialVisible, nameof(PlateCheckResDataVM.MaterialName));

                    SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataInfoVM.Gammaov));
                    SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataInfoVM.Gammash));
                    SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataInfoVM.ResSafetyFactor));
                    SetColumnVisibility(myPlatesGridFr, myVm.CfVisible, nameof(PlateCheckResDataInfoVM.Cf));
                    SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataInfoVM.MaterialFyFEM));

                    SetColumnVisibility(myPlatesGridFr, myVm.VisibilityTableFatigues == System.Windows.Visibility.Visible, nameof(PlateCheckResDataVM.LimitCheckStatus));
                }
            }
            else if (e.AddedItems[0] == myPlatesDeformationTab)
            {
                // The deformation tab sets only SelectedTable and leaves ActualItemTable as it
                // was.
                if (myVm.PlatesDeformation != null)
                {
                    myVm.SelectedTable = CheckSetupData.TypeTable.PlateDeformation;
                }
            }
            else if (e.AddedItems[0] == myBoltTimberTab)
            {
                if (myVm.BoltsTimber != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.BoltTimber;
                    myVm.ActualItemTable = myVm.BoltsTimber.ActualId;
                }
            }
            else if (e.AddedItems[0] == myBoltsTab)
            {
                if (myVm.Bolts != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Bold;
                    myVm.ActualItemTable = myVm.Bolts.ActualId;

                    SetColumnVisibility_Bolts();
                }
            }
            else if (e.AddedItems[0] == myBoltsTabFire)
            {
                // The fire bolt tab shares the Bolts collection with the ordinary bolt tab but
                // adjusts the columns of the fire grid.
                if (myVm.Bolts != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.BoltFire;
                    myVm.ActualItemTable = myVm.Bolts.ActualId;

                    SetColumnVisibility_BoltsFire();
                }
            }
            else if (e.AddedItems[0] == myBoltsTab_anchors)
            {
                if (myVm.BoltsAnchor != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Anchor;
                    myVm.ActualItemTable = myVm.BoltsAnchor.ActualId;

                    // Both anchor grids are bound to their lists here on each selection, before
                    // SetColumnVisibility_Anchors inspects the anchor results to decide which
                    // columns to show.
                    myBoltsAnchorGrid.DiViewModelList = myVm.BoltsAnchor;
                    myBoltsAnchorGridInfo.DiViewModelList = myVm.BoltsAnchorInfo;
                    SetColumnVisibility_Anchors();
                }
            }
            else if (e.AddedItems[0] == myBoltsTab_pretension)
            {
                if (myVm.PreBolts != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.PreBold;
                    myVm.ActualItemTable = myVm.PreBolts.ActualId;

                    // The pretension tab reuses SetColumnVisibility_Bolts, which updates the
                    // pretension grid along with the ordinary bolt grid.
                    SetColumnVisibility_Bolts();
                }
            }
            else if (e.AddedItems[0] == myWeldsTab)
            {
                if (myVm.Welds != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Weld;
                    myVm.ActualItemTable = myVm.Welds.ActualId;

                    // PlasticWelds controls only the LengthElem column; the material name column
                    // is shown whatever it returns.
                    bool steelMaterialVisibility = myVm.PlasticWelds();

                    SetColumnVisibility(myWeldsGrid, true, nameof(WeldCheckResDataVM.MaterialName));
                    SetColumnVisibility(myWeldsGrid, steelMaterialVisibility, nameof(WeldCheckResDataVM.LengthElem));

                    SetColumnVisibility_Welds();
                }
            }
            else if (e.AddedItems[0] == myWeldsTabFr)
            {
                if (myVm.Welds != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.WeldFire;
                    myVm.ActualItemTable = myVm.Welds.ActualId;

                    bool steelMaterialVisibility = myVm.PlasticWelds();

                    SetColumnVisibility(myWeldsGridFr, true, nameof(WeldCheckResDataVM.MaterialName));
                    SetColumnVisibility(myWeldsGridFr, steelMaterialVisibility, nameof(WeldCheckResDataVM.LengthElem));

                    SetColumnVisibility_WeldsFire();
                }
            }
            else if (e.AddedItems[0] == myCBlocksTab)
            {
                if (myVm.ConcreteBlocks != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.ConBlock;
                    myVm.ActualItemTable = myVm.ConcreteBlocks.ActualId;
                }
            }
            else if (e.AddedItems[0] == myAnalysisTab)
            {
                if (myVm.Analysis != null)
                {
                    // The analysis tab sets only SelectedTable; its Message column follows
                    // SolverMessageVisible.
                    myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;

                    SetColumnVisibility(myAnalysisGrid, myVm.SolverMessageVisible, nameof(AnalysisCheckResDataVM.Message));
                }
            }
            else if (e.AddedItems[0] == myShearResistanceTab)
            {
                if (myVm.BasePlateShear != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.BasePlateShear;
                    myVm.ActualItemTable = myVm.BasePlateShear.ActualId;

                    SetColumnVisibility_BasePlateShear();
                }
            }
            else if (e.AddedItems[0] == myStiffnessTab)
            {
                if (myVm.Stiffnesess != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessBending;
                    myVm.ActualItemTable = myVm.Stiffnesess.ActualId;
                }
            }
            else if (e.AddedItems[0] == myStiffnessAxialTab)
            {
                if (myVm.StiffnesessAxial != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessAxial;
                    myVm.ActualItemTable = myVm.StiffnesessAxial.ActualId;
                    // The axial stiffness grid is bound to its list after the item index has been
                    // restored.
                    myStiffnessGridAxial.DiViewModelList = myVm.StiffnesessAxial;
                }
            }
            else if (e.AddedItems[0] == myBucklingTab)
            {
                if (myVm.Bucklings != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Buckling;
                    myVm.ActualItemTable = myVm.Bucklings.ActualId;
                    myBucklingGrid.DiViewModelList = myVm.Bucklings;
                }
            }
            else if (e.AddedItems[0] == myTotalCapacityTab)
            {
                if (myVm.TotalCapacity != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.TotalCapacity;
                    // Here the grid is bound between resetting the item index and restoring it,
                    // unlike the stiffness and buckling tabs, which bind after restoring it.
                    myTotalCapacityGrid.DiViewModelList = myVm.TotalCapacity;
                    myVm.ActualItemTable = myVm.TotalCapacity.ActualId;
                }
            }
            else if (e.AddedItems[0] == myFatigueWeldsTab)
            {
                if (myVm.FatigueWelds != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWelds;
                    myVm.ActualItemTable = myVm.FatigueWelds.ActualId;

                    // Material name and the two plastic columns follow separate flags; the strain
                    // flag governs both PlasticStrain and PlasticCapacity.
                    SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldMaterialVisible, nameof(WeldCheckResDataVM.MaterialName));
                    SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible,   nameof(WeldCheckResDataVM.PlasticStrain));
                    SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible,   nameof(WeldCheckResDataVM.PlasticCapacity));
                }
            }
            else if (e.AddedItems[0] == myFatigueTab)
            {
                if (myVm.Fatigues != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWeldSection;
                    myVm.ActualItemTable = myVm.Fatigues.ActualId;
                }
            }
            else if (e.AddedItems[0] == myFatigueSectionTab)
            {
                if (myVm.FatigueSections != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueSections;
                    myVm.ActualItemTable = myVm.FatigueSections.ActualId;
                }
            }
            else if (e.AddedItems[0] == myFatigueBoltTab)
            {
                if (myVm.FatigueBolts != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueBolts;
                    myVm.ActualItemTable = myVm.FatigueBolts.ActualId;
                }
            }
            else if (e.AddedItems[0] == myFatigueAnchorTab)
            {
                if (myVm.FatigueAnchors != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueAnchors;
                    myVm.ActualItemTable = myVm.FatigueAnchors.ActualId;
                }
            }
        }

        /// <summary>
        /// Updates both the bolt grid and the pretension bolt grid, so a call from either tab
        /// leaves the two grids' columns matching the current flags.
        /// </summary>
        private void SetColumnVisibility_Bolts()
        {
            // The tension-shear interaction column is shown only when IsBolts is true.
            SetColumnVisibility(myBoltsGrid, myVm.IsBolts,               nameof(BoltCheckResDataVM.InteractionTensionShear));
            SetColumnVisibility(myBoltsGrid, myVm.BoltMaterialVisible,   nameof(CheckResDataVM.BoltAssemblyName));
            SetColumnVisibility( myBoltsGrid, myVm.IsDetailing,   nameof(CheckResDataVM.Detailing));

            SetColumnVisibility( myPreBoltsGrid, myVm.PreBoltMaterialVisible, nameof(CheckResDataVM.BoltAssemblyName));
            SetColumnVisibility( myPreBoltsGrid, myVm.IsDetailing, nameof(CheckResDataVM.Detailing));
        }

        /// <summary>
        /// Counterpart of SetColumnVisibility_Bolts for the fire bolt grid. The same three flags
        /// are applied, but the pretension grid is not touched.
        /// </summary>
        private void SetColumnVisibility_BoltsFire()
        {
            SetColumnVisibility(myBoltsGridFr, myVm.IsBolts, nameof(BoltCheckResDataVM.InteractionTensionShear));
            SetColumnVisibility(myBoltsGridFr, myVm.BoltMaterialVisible, nameof(CheckResDataVM.BoltAssemblyName));
            SetColumnVisibility(myBoltsGridFr, myVm.IsDetailing, nameof(CheckResDataVM.Detailing));
        }

        /// <summary>
        /// Builds one list of property names from the tension and the compression anchor results,
        /// then applies it to both anchor grids and the info grid in a single call. A column stays
        /// visible if any anchor in either collection reports its property.
        /// </summary>
        private void SetColumnVisibility_Anchors()
        {
            var visibleItems = new List<string>();

            // gets visible properties of the items in anchorage collection
            AnchorageViewPropertiesCollector(visibleItems, myVm.BoltsAnchor);
            // Because the same list is passed again, names from the compression results are added
            // only if the tension results did not already supply them.
            AnchorageViewPropertiesCollector(visibleItems, myVm.BoltsAnchorCompression);

            SetColumnVisibilityByAnchorageCalculationType(visibleItems, myBoltsAnchorGrid, myBoltsAnchorCompressionGrid, myBoltsAnchorGridInfo);

            // The shear force column is hidden when every anchor is a shear iron, and shown
            // otherwise.
            SetColumnVisibility(myBoltsAnchorGrid, !myVm.IsAllShearIron, nameof(BoltCheckResDataVM.BoltShearForceString));
            SetColumnVisibility(myBoltsAnchorGrid, myVm.IsDetailing, nameof(CheckResDataVM.Detailing));
            SetColumnVisibility(myBoltsAnchorCompressionGrid, myVm.IsDetailing, nameof(CheckResDataVM.Detailing));

            // Limit check for stand-off anchor shows only in AISC design code with LRFD subcode. Also the anchor limit check could be affected by the stand-off re-check.
            SetColumnVisbilityByHeader(myBoltsAnchorGrid, myVm.IsAISCSubcodeLRFD || myVm.AreStandoffAnchors, "Status");
        }

        /// <summary>
        /// Adds properties that can be potentially visible in <paramref name="viewProperties"/>
        /// </summary>
        private void AnchorageViewPropertiesCollector(List<string> viewProperties, SyneLin.WsBase.DiViewModelList<BoltCheckResDataVM> boltAnchor)
        {
            // A null or empty List adds nothing, which leaves viewProperties as it was. The
            // collection object itself is dereferenced here and must be present.
            if (boltAnchor.List != null && boltAnchor.List.Count > 0)
            {
                foreach (BoltCheckResDataVM anchorRes in boltAnchor.List)
                {
                    // Each result's wrapped source is cloned and cast to IAnchorCheckResData, and
                    // the factory picks the anchorage calculation whose view properties apply to
                    // it. Names already in viewProperties are dropped. Example: if the first
                    // anchor reports A and B and the second reports B and C, the list ends as A,
                    // B, C.
                    var visibleItems = myVm.AnchorageTypeFactory.GetAnchorageCalculation((IAnchorCheckResData)anchorRes.Wrapper.CloneSource()).GetViewProperties().Where(v => !viewProperties.Any(v2 => v2.Equals(v))).ToList();
                    viewProperties.AddRange(visibleItems);
                }
            }
        }

        /// <summary>
        /// The weld grid and the fire weld grid each have their own helper, and both apply only the
        /// Detailing flag.
        /// </summary>
        private void SetColumnVisibility_Welds()
        {
            SetColumnVisibility(myWeldsGrid, myVm.IsDetailing, nameof(CheckResDataVM.Detailing));
        }

        private void SetColumnVisibility_WeldsFire()
        {
            SetColumnVisibility(myWeldsGridFr, myVm.IsDetailing, nameof(CheckResDataVM.Detailing));
        }

        /// <summary>
        /// Columns depend on two conditions, whether shear irons exist and whether the subcode is
        /// LRFD. Example: with shear irons and a subcode other than LRFD, Pbr and Vcb are hidden
        /// because both conditions are needed. UnityCheck is hidden because the value is false ||
        /// false. The ShearIronCss column is shown, and Status is hidden because LRFD ||
        /// !IsAnyShearIron is false.
        /// </summary>
        private void SetColumnVisibility_BasePlateShear()
        {
            // The Vr column, like the friction coefficient info column, appears only when at least
            // one base plate transfers shear via friction.
            SetColumnVisibility(myShearResistanceGrid, myVm.IsAnyBasePlateShearViaFriction,                          nameof(BasePlateShearCheckResDataVM.Vr));
            SetColumnVisibility(myShearResistanceGrid, myVm.IsAnyShearIron && myVm.IsAISCSubcodeLRFD,                nameof(BasePlateShearCheckResDataVM.Pbr));
            SetColumnVisibility(myShearResistanceGrid, myVm.IsAnyShearIron && myVm.IsAISCSubcodeLRFD,                nameof(BasePlateShearCheckResDataVM.Vcb));
            SetColumnVisibility(myShearResistanceGrid, !myVm.IsAnyShearIron || myVm.IsAISCSubcodeLRFD,               nameof(BasePlateShearCheckResDataVM.UnityCheck));

            SetColumnVisibility(myShearResistanceGridInfo, myVm.IsAnyShearIron,                                      nameof(BasePlateShearCheckResDataInfoVM.ShearIronCss));
            SetColumnVisibility(myShearResistanceGridInfo, myVm.IsAnyBasePlateShearViaFriction,                      nameof(BasePlateShearCheckResDataInfoVM.FrictionCoefficient));

            // Status is matched by its header text, unlike the columns above, which are matched by
            // property name through SetColumnVisibility.
            SetColumnVisbilityByHeader(myShearResistanceGrid, myVm.IsAISCSubcodeLRFD || !myVm.IsAnyShearIron, "Status");
        }

        /// <summary>
        /// Columns are matched here by header text rather than by property name. Only SyneLin
        /// GridViewDataColumn instances are considered, and every column whose header matches is
        /// changed.
        /// </summary>
        private void SetColumnVisbilityByHeader(RadGridView radGridView, bool isvisible, string itemName)
        {
            // Every column is visited, so all columns whose header text matches are changed, not
            // just the first one.
            foreach (GridViewColumn col in radGridView.Columns)
            {
                // The header is compared through ToString with ordinal, case-sensitive string
                // equality, so the caller's text must match the header exactly.
                if (col is SyneLin.Controls.GridViewDataColumn && (col as SyneLin.Controls.GridViewDataColumn).Header.ToString() == itemName)
                {
                    col.IsVisible = isvisible;
                }
            }
        }

        #endregion Private Methods

        #region Dispose

            /// <summary>
            /// Set once cleanup has run, so that later calls to Dispose return at once.
            /// </summary>
            private bool disposed = false;

            public void Dispose()
            {
                Dispose(true);
                // Tells the runtime not to finalize this instance, because cleanup has already
                // been done.
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (disposed)
                    return;

                // Event unhooking and list clearing happen only on an explicit Dispose call, where
                // disposing is true.
                if (disposing)
                {
                    // Without this the view model would keep a delegate referencing this view and
                    // keep the view alive as long as the view model lives.
                    myVm.PropertyChanged -= myVm_PropertyChanged;

                    // Setting the lists to null detaches the grids from the view model's result
                    // collections.
                    myBoltsGrid.DiViewModelList   = null;
                    myBoltsGridInfo.DiViewModelList   = null;
                    myBoltsAnchorGrid.DiViewModelList   = null;
                    myPreBoltsGrid.DiViewModelList       = null;

                    myPlatesGrid.DiViewModelList       = null;
                    myPlatesGridInfo.DiViewModelList = null;
                    myWeldsGrid.DiViewModelList   = null;
                    myConcreteBlockGrid.DiViewModelList = null;
                    myAnalysisGrid.DiViewModelList = null;
                    myShearResistanceGrid.DiViewModelList = null;
                    myShearResistanceGridInfo.DiViewModelList = null;
                    myStiffnessGrid.DiViewModelList = null;
                    myStiffnessGridAxial.DiViewModelList = null;
                    myBucklingGrid.DiViewModelList = null;
                    myTotalCapacityGrid.DiViewModelList = null;
                    myBoltTimberGrid.DiViewModelList = null;
                }

                #endregion Dispose
            }

        /// <summary>
        /// Matches columns by the property name given in itemName, normally built with nameof, and
        /// leaves the work to the shared VisibilityManager.
        /// </summary>
        private void SetColumnVisibility(Telerik.Windows.Controls.RadGridView radGridView, bool isvisible, string itemName) => VisibilityManager.SetColumnVisibility(radGridView, isvisible, itemName);

        /// <summary>
        /// The params array lets the anchor code pass several grids with one list of visible
        /// property names.
        /// </summary>
        private void SetColumnVisibilityByAnchorageCalculationType(IList<String> visiblePropNames, params Telerik.Windows.Controls.RadGridView[] radGridViews) => VisibilityManager.SetColumnVisibilityByAnchorageCalculationType(visiblePropNames, radGridViews);
            
        /// <summary>
        /// Sorting state changes from the grids are forwarded to the shared VisibilityManager
        /// handler.
        /// </summary>
        private void OnSortingStateChanged(object sender, RadRoutedPropertyChangedEventArgs<SortingState> e) => VisibilityManager.OnSortingStateChanged(sender, e);
    }
}
