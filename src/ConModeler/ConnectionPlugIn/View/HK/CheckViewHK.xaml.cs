/*
 * Keeps a tabbed set of check-result grids and a TaskCheckVM in step in both directions. The
 * constructor binds the control to the view-model and listens to its PropertyChanged event, so a
 * change of SelectedTable selects the matching tab. When the user picks a tab, the selection
 * handler writes the table type and the current item id back to the view-model, hands the matching
 * result list to the grid, and shows or hides grid columns from view-model flags. All column
 * changes go through one helper to VisibilityManager, and Dispose detaches the view-model
 * listener.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using ConModeler.ConnectionPlugIn._04_Check.View;

namespace ConModeler.ConnectionPlugIn.View.HK
{
    /// <summary>
    /// Interaction logic for CheckViewHK.xaml
    /// </summary>
    public partial class CheckViewHK : UserControl , IDisposable
    {
        /// <summary>
        /// Read by the property-change handler, the tab handler and Dispose; it is the same object
        /// set as DataContext, so markup bindings and this code-behind work on one view-model.
        /// </summary>
        TaskCheckVM myVm;
        /// <summary>
        /// Checked by Dispose(bool) before the view-model handler is unhooked.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// vm must not be null, because the subscription below dereferences it at once.
        /// </summary>
        public CheckViewHK(TaskCheckVM vm)
        {
            myVm = vm;
            myVm.PropertyChanged += myVm_PropertyChanged;
            // DataContext is set before InitializeComponent, so bindings declared in the markup
            // find the view-model as soon as the elements are created.
            this.DataContext = vm;
            this.InitializeComponent();
        }

        /// <summary>
        /// Maps the view-model's SelectedTable onto a tab. Every other property name is ignored, so
        /// only a change raised with exactly the name "SelectedTable" moves the tab control.
        /// </summary>
        private void myVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTable")
            {
                // Each TypeTable value selects exactly one tab; for example TypeTable.Weld sets
                // myWeldsTab.IsSelected and leaves the others to the tab control.
                switch (myVm.SelectedTable)
                {
                    case CheckSetupData.TypeTable.Analysis:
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

                    case CheckSetupData.TypeTable.Bold:
                        myBoltsTab.IsSelected = true;
                        break;

                    case CheckSetupData.TypeTable.BoltFire:
                        myBoltsTabFr.IsSelected = true;
                        break;

                    case CheckSetupData.TypeTable.BoltTimber:
                        myBoltTimberTab.IsSelected = true;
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

                    case CheckSetupData.TypeTable.FatigueWelds:
                        myFatigueWeldsTab.IsSelected = true;
                        break;

                    // A TypeTable value without a case here throws NotImplementedException out of
                    // the PropertyChanged event, so every table type the view-model can select
                    // needs a tab and a case.
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Reacts to a tab change by telling the view-model which table is shown and which item is
        /// current. It reads only the first added item and casts it to RadTabItem, so it expects at
        /// least one added item and that item must be a tab. Each branch first checks its result
        /// list for null; when the list is null nothing is written, and SelectedTable keeps its
        /// previous value.
        /// </summary>
        private void radTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            RadSelectionChangedEventArgs a = e;
            // Tabs are compared by reference against the named tab items from the markup; a tab
            // that matches no branch is ignored.
            if ((RadTabItem)a.AddedItems[0] == myPlatesTab)
            {
                if (myVm.Plates != null)
                {
                    // ActualItemTable is cleared before SelectedTable changes and set from the new
                    // list afterwards, so at the moment the table type switches the id does not
                    // still point into the previous table's list. Most branches below repeat this
                    // three-step order.
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Plate;
                    myVm.ActualItemTable = myVm.Plates.ActualId;



                    SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialVisible, "MaterialName");
                    SetColumnVisibility(myPlatesGrid, myVm.CfVisible, "Cf");
                    // MaterialFy and the pair MaterialFyGammaOv and Gammash take opposite values
                    // of PlatesMaterialGamaVisible, so only one view of yield strength is shown:
                    // with the flag true the gamma columns show and MaterialFy hides.
                    SetColumnVisibility(myPlatesGrid, !myVm.PlatesMaterialGamaVisible, "MaterialFy");
                    SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialGamaVisible, "MaterialFyGammaOv");
                    SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialGamaVisible, "Gammash");

                    // LimitCheckStatus follows the fatigue tables: it shows only while
                    // VisibilityTableFatigues equals Visibility.Visible, so both Hidden and
                    // Collapsed hide it.
                    SetColumnVisibility(myPlatesGrid, myVm.VisibilityTableFatigues == Visibility.Visible, "LimitCheckStatus");
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myPlatesTabFr)
            {
              // The fire tab reads the same Plates list and id as the plain plate tab; only the
              // table type and the target grid differ.
              if(myVm.Plates != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.PlateFire;
                    myVm.ActualItemTable = myVm.Plates.ActualId;

                    SetColumnVisibility(myPlatesGridFr, myVm.PlatesMaterialVisible, "MaterialName");
                    SetColumnVisibility(myPlatesGridFr, myVm.CfVisible, "Cf");
                    SetColumnVisibility(myPlatesGridFr, !myVm.PlatesMaterialGamaVisible, "MaterialFy");
                    SetColumnVisibility(myPlatesGridFr, myVm.PlatesMaterialGamaVisible, "MaterialFyGammaOv");
                    SetColumnVisibility(myPlatesGridFr, myVm.PlatesMaterialGamaVisible, "Gammash");

                    SetColumnVisibility(myPlatesGridFr, myVm.VisibilityTableFatigues == Visibility.Visible, "LimitCheckStatus");
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myPlatesDeformationTab)
            {
                if (myVm.PlatesDeformation != null)
                {
                    // Only the table type is set here; ActualItemTable keeps whatever value it
                    // had, unlike the branches that reset it.
                    myVm.SelectedTable = CheckSetupData.TypeTable.PlateDeformation;
   

                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myBoltsTab)
            {
                if (myVm.Bolts != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Bold;
                    myVm.ActualItemTable = myVm.Bolts.ActualId;
                    // The result grid and its info grid are both refilled from the view-model each
                    // time this tab is chosen.
                    myBoltsGrid.DiViewModelList = myVm.Bolts;
                    myBoltsGridInfo.DiViewModelList = myVm.BoltsInfo;

                    // For bolts, only the Detailing column depends on a flag.
                    SetColumnVisibility_Bolts();
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myBoltsTabFr)
            {
              // Guarded by Bolts like the plain bolt tab, since the id comes from the same list.
              if(myVm.Bolts != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.BoltFire;
                    myVm.ActualItemTable = myVm.Bolts.ActualId;
                    myBoltsGrid.DiViewModelList = myVm.Bolts;
                    myBoltsGridInfo.DiViewModelList = myVm.BoltsInfo;
                    SetColumnVisibility_BoltsFire();
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myBoltTimberTab)
            {
                // The guard checks BoltsTimber, whose ActualId the next lines read.
                if (myVm.BoltsTimber != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.BoltTimber;
                    myVm.ActualItemTable = myVm.BoltsTimber.ActualId;
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myBoltsTab_anchors)
            {
                // The branch runs when either anchor list exists; only BoltsAnchor gives the id,
                // so with only the compression list set the id stays 0.
                if (myVm.BoltsAnchor != null || myVm.BoltsAnchorCompression != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Anchor;
                    myVm.ActualItemTable = myVm.BoltsAnchor != null ? myVm.BoltsAnchor.ActualId : 0;

                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myBoltsTab_pretension)
            {
                if (myVm.PreBolts != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.PreBold;
                    myVm.ActualItemTable = myVm.PreBolts.ActualId;
                    myPreBoltsGrid.DiViewModelList = myVm.PreBolts;
                    // SetColumnVisibility_Bolts updates the Detailing column on both the bolt grid
                    // and this pretension grid.
                    SetColumnVisibility_Bolts();
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myWeldsTab)
            {
                if (myVm.Welds != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Weld;
                    myVm.ActualItemTable = myVm.Welds.ActualId;
                    myWeldsGrid.DiViewModelList = myVm.Welds;
                    SetColumnVisibility_Welds();
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myWeldsTabFr)
            {
                if ((myVm.Welds != null))
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.WeldFire;
                    myVm.ActualItemTable = myVm.Welds.ActualId;
                    myWeldsGrid.DiViewModelList = myVm.Welds;
                    SetColumnVisibility_WeldsFire();
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myCBlocksTab)
            {
                if (myVm.ConcreteBlocks != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.ConBlock;
                    myVm.ActualItemTable = myVm.ConcreteBlocks.ActualId;
                    myConcreteBlockGrid.DiViewModelList = myVm.ConcreteBlocks;
                    // The two area columns take opposite values of ReinforcedConcretePad: a
                    // reinforced pad shows AeffNet and hides Aeff, otherwise Aeff shows and
                    // AeffNet hides.
                    SetColumnVisibility(myConcreteBlockGrid, myVm.ReinforcedConcretePad, "AeffNet");
                    SetColumnVisibility(myConcreteBlockGrid, !myVm.ReinforcedConcretePad, "Aeff");
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myAnalysisTab)
            {
                if (myVm.Analysis != null)
                {
                    // As with plate deformation, the analysis tab sets no item id.
                    myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;
                    myAnalysisGrid.DiViewModelList = myVm.Analysis;
                    // The solver Message column shows only when SolverMessageVisible is true; the
                    // total-capacity tab applies the same rule to its grid.
                    SetColumnVisibility(myAnalysisGrid, myVm.SolverMessageVisible, "Message");
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myStiffnessTab)
            {
                if (myVm.Stiffnesess != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessBending;
                    myVm.ActualItemTable = myVm.Stiffnesess.ActualId;
                    // Both stiffness grids get their lists on this tab, so the axial grid is
                    // filled even before its own tab is opened.
                    myStiffnessGrid.DiViewModelList = myVm.Stiffnesess;
                    myStiffnessGridAxial.DiViewModelList = myVm.StiffnesessAxial;
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myStiffnessAxialTab)
            {
                if (myVm.StiffnesessAxial != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessAxial;
                    myVm.ActualItemTable = myVm.StiffnesessAxial.ActualId;
                    myStiffnessGrid.DiViewModelList = myVm.StiffnesessAxial;
                    myStiffnessGridAxial.DiViewModelList = myVm.StiffnesessAxial;
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myBucklingTab)
            {
                if (myVm.Bucklings != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Buckling;
                    myVm.ActualItemTable = myVm.Bucklings.ActualId;
                    myBucklingGrid.DiViewModelList = myVm.Bucklings;
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myTotalCapacityTab)
            {
                if (myVm.TotalCapacity != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.TotalCapacity;
                    myVm.ActualItemTable = myVm.TotalCapacity.ActualId;
                    myTotalCapacityGrid.DiViewModelList = myVm.TotalCapacity;
                    SetColumnVisibility(myTotalCapacityGrid, myVm.SolverMessageVisible, "Message");
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myFatigueWeldsTab)
            {
                if (myVm.FatigueWelds != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWelds;
                    myVm.ActualItemTable = myVm.FatigueWelds.ActualId;

                    // Fatigue-weld columns use the same flags as the ordinary weld grid: material
                    // name follows WeldMaterialVisible, and both plastic columns follow
                    // WeldStrainVisible.
                    SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldMaterialVisible, "MaterialName");

                    SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
                    SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myFatigueTab)
            {
                if (myVm.Fatigues != null)
                {
                    // This and the two fatigue tabs after it only set the table type and the item
                    // id; no grid list or column is touched.
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWeldSection;
                    myVm.ActualItemTable = myVm.Fatigues.ActualId;
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myFatigueSectionTab)
            {
                if (myVm.FatigueSections != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueSections;
                    myVm.ActualItemTable = myVm.FatigueSections.ActualId;
                }
            }
            else if ((RadTabItem)a.AddedItems[0] == myFatigueBoltTab)
            {
                if (myVm.FatigueBolts != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.FatigueBolts;
                    myVm.ActualItemTable = myVm.FatigueBolts.ActualId;
                }
            }
        }

        /// <summary>
        /// Used by the bolt and pretension branches; it sets Detailing on both grids whichever of
        /// the two tabs was chosen.
        /// </summary>
        private void SetColumnVisibility_Bolts()
        {

            SetColumnVisibility(myBoltsGrid, myVm.IsDetailing, "Detailing");
            SetColumnVisibility(myPreBoltsGrid, myVm.IsDetailing, "Detailing");

        }
        /// <summary>
        /// The fire bolt grid has its own Detailing column, driven by the same IsDetailing flag.
        /// </summary>
        private void SetColumnVisibility_BoltsFire()
        {
            SetColumnVisibility(myBoltsGridFr, myVm.IsDetailing, "Detailing");

        }

        /// <summary>
        /// Two groups of weld columns follow the calculation method: when
        /// IsWeldCalcualtionMethodHKSimplified is true, Fn and Rnd show and the four longitudinal
        /// and transverse force and resistance columns hide; when false, the reverse. PlasticStrain
        /// and PlasticCapacity always move together with WeldStrainVisible.
        /// </summary>
        private void SetColumnVisibility_Welds()
        {
            SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
            SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
            SetColumnVisibility(myWeldsGrid, myVm.IsDetailing, "Detailing");

            SetColumnVisibility(myWeldsGrid, myVm.IsWeldCalcualtionMethodHKSimplified, "Fn");
            SetColumnVisibility(myWeldsGrid, myVm.IsWeldCalcualtionMethodHKSimplified, "Rnd");
            SetColumnVisibility(myWeldsGrid, !myVm.IsWeldCalcualtionMethodHKSimplified, "WeldLongitudinalForce");
            SetColumnVisibility(myWeldsGrid, !myVm.IsWeldCalcualtionMethodHKSimplified, "WeldTransversalForce");
            SetColumnVisibility(myWeldsGrid, !myVm.IsWeldCalcualtionMethodHKSimplified, "WeldLongitudinalResistance");
            SetColumnVisibility(myWeldsGrid, !myVm.IsWeldCalcualtionMethodHKSimplified, "WeldTransverseResistance");

        }

        /// <summary>
        /// Applies the same column rules as SetColumnVisibility_Welds to the fire weld grid.
        /// </summary>
        private void SetColumnVisibility_WeldsFire()
        {
            SetColumnVisibility(myWeldsGridFr, myVm.WeldStrainVisible, "PlasticStrain");
            SetColumnVisibility(myWeldsGridFr, myVm.WeldStrainVisible, "PlasticCapacity");
            SetColumnVisibility(myWeldsGridFr, myVm.IsDetailing, "Detailing");

            SetColumnVisibility(myWeldsGridFr, myVm.IsWeldCalcualtionMethodHKSimplified, "Fn");
            SetColumnVisibility(myWeldsGridFr, myVm.IsWeldCalcualtionMethodHKSimplified, "Rnd");
            SetColumnVisibility(myWeldsGridFr, !myVm.IsWeldCalcualtionMethodHKSimplified, "WeldLongitudinalForce");
            SetColumnVisibility(myWeldsGridFr, !myVm.IsWeldCalcualtionMethodHKSimplified, "WeldTransversalForce");
            SetColumnVisibility(myWeldsGridFr, !myVm.IsWeldCalcualtionMethodHKSimplified, "WeldLongitudinalResistance");
            SetColumnVisibility(myWeldsGridFr, !myVm.IsWeldCalcualtionMethodHKSimplified, "WeldTransverseResistance");

        }

        /// <summary>
        /// Detaches this view from the view-model, after which SelectedTable changes no longer
        /// select tabs here. While the handler stays attached, the view-model's event holds a
        /// reference to this control and keeps it reachable as long as the view-model lives.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Work is done only when disposed is false and disposing is true; called with false it
        /// does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Must remove the same handler the constructor added, or the view-model keeps
                    // calling into this control.
                    myVm.PropertyChanged -= myVm_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// All column changes in this class pass through here to VisibilityManager, with the grid,
        /// the wanted visibility and the column's name.
        /// </summary>
        private void SetColumnVisibility(RadGridView radGridView, bool isvisible, string itemName)
        {
            VisibilityManager.SetColumnVisibility(radGridView, isvisible, itemName);
        }

        /// <summary>
        /// Handler for a grid's sorting-state change; it passes sender and arguments unchanged to
        /// VisibilityManager.
        /// </summary>
        private void OnSortingStateChanged(object sender, RadRoutedPropertyChangedEventArgs<SortingState> e)
        {
            VisibilityManager.OnSortingStateChanged( sender,   e);
        }
    }
}
