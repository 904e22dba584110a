/*
 * Code-behind for a tabbed check-results view that keeps the selected tab and the view model's
 * SelectedTable in step in both directions. When the user picks a tab,
 * radTabControl_SelectionChanged maps it to a CheckSetupData.TypeTable value, resets and then
 * restores ActualItemTable from that table's collection, hands collections to some grids and shows
 * or hides grid columns from view-model flags through VisibilityManager. When the view model
 * reports a SelectedTable change, myVm_PropertyChanged selects the matching tab. The view model
 * passed to the constructor is the one piece of shared state, and Dispose detaches the
 * property-change handler from it.
 */
using ConModeler.ConnectionPlugIn._04_Check.View;
using ConModeler.DataProviderService.RelatedToCHN;
using System.Windows;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    /// <summary>
    /// Xaml Design For Check Result.
    /// </summary>
    public partial class CheckViewCHN : System.Windows.Controls.UserControl , System.IDisposable
    {
        /// <summary>
        /// View model given to the constructor, kept so that Dispose can detach the same handler
        /// the constructor attached.
        /// </summary>
        private TaskCheckVM myVm;
        /// <summary>
        /// Checked by Dispose(bool); when it is true the unsubscription is skipped.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Proides the constructor.
        /// </summary>
        public CheckViewCHN(TaskCheckVM vm)
        {
            // The handler is attached before DataContext is assigned and the XAML is loaded, so
            // SelectedTable changes raised from this point on reach myVm_PropertyChanged.
            this.myVm = vm;
            this.myVm.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(myVm_PropertyChanged);
            // DataContext is set before InitializeComponent, so the controls it creates inherit vm
            // as their data context.
            this.DataContext = vm;
            InitializeComponent();
        }

        /// <summary>
        /// This event is Tiggered when a value is changed.
        /// </summary>
        /// <param name="sender">This is a Object.</param>
        /// <param name="e">This provides value,it is changes.</param>
        private void myVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only SelectedTable changes are handled and every other property name is ignored.
            // When the view model raises this after radTabControl_SelectionChanged has set
            // SelectedTable, the tab selected here is the one the user just picked.
            if (e.PropertyName == nameof(TaskCheckVM.SelectedTable))
            {
                CheckSetupData.TypeTable t = this.myVm.SelectedTable;
                // Each listed TypeTable value maps to exactly one tab. For example, PlateFire
                // selects myPlatesTabFr and BoltTimber selects myBoltTimberTab. Selecting a tab
                // can in turn run radTabControl_SelectionChanged, which writes SelectedTable back.
                switch (t)
                {
                    case (CheckSetupData.TypeTable.Analysis):
                        this.myAnalysisTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.TotalCapacity):
                        this.myTotalCapacityTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.PlateDeformation):
                        this.myPlatesDeformationTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.Plate):
                        this.myPlatesTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.PlateFire):
                        this.myPlatesTabFr.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.Bold):
                        this.myBoltsTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.BoltFire):
                        this.myBoltsTabFr.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.BoltTimber):
                        this.myBoltTimberTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.Anchor):
                        this.myBoltsTab_anchors.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.PreBold):
                        this.myBoltsTab_pretension.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.Weld):
                        this.myWeldsTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.WeldFire):
                        this.myWeldsTabFr.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.ConBlock):
                        this.myCBlocksTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.BasePlateShear):
                        this.myShearResistanceTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.StiffnessBending):
                        this.myStiffnessTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.StiffnessAxial):
                        this.myStiffnessAxialTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.Buckling):
                        this.myBucklingTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.FatigueWeldSection):
                        this.myFatigueTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.FatigueSections):
                        this.myFatigueSectionTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.FatigueBolts):
                        this.myFatigueBoltTab.IsSelected = true;
                        break;
                    case (CheckSetupData.TypeTable.FatigueWelds):
                        this.myFatigueWeldsTab.IsSelected = true;
                        break;
                    // Any TypeTable value not listed above throws NotImplementedException from
                    // inside the view model's PropertyChanged notification. A new table type
                    // therefore needs both a case here and a branch in
                    // radTabControl_SelectionChanged.
                    default:
                        throw new System.NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Event gets Triggered when Tab is Changed.
        /// </summary>
        /// <param name="sender">This is a Object.</param>
        /// <param name="e">This provides the SelectionChangedEventArgs.</param>
        private void radTabControl_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            // Only the first added item is compared, by reference, against each tab field. Every
            // branch ends in return, so at most one runs, and a tab that matches none leaves the
            // view model unchanged. Each branch also returns early, without touching the view
            // model, when that tab's collection is null.
            if (e.AddedItems[0] == myPlatesTab)
            {
                if (this.myVm.Plates == null)
                {
                    return;
                }

                // ActualItemTable is zeroed before SelectedTable switches, so the newly chosen
                // table never carries the previous table's item id. It is then set to the chosen
                // collection's ActualId. Most branches below repeat this three-step order.
                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.Plate;
                this.myVm.ActualItemTable = this.myVm.Plates.ActualId;

                // The column keys come from nameof, so they follow any rename of the PlateVM
                // properties.
                SetColumnVisibility(myPlatesGrid, this.myVm.PlatesMaterialVisible, nameof(PlateVM.MaterialName));
                SetColumnVisibility(myPlatesGrid, this.myVm.CfVisible, nameof(PlateVM.Cf));
                // MaterialFy is the opposite of MaterialFyGammaOv and Gammash. With
                // PlatesMaterialGamaVisible true, those two show and MaterialFy hides; with it
                // false, MaterialFy is the only one of the three that shows.
                SetColumnVisibility(myPlatesGrid, !this.myVm.PlatesMaterialGamaVisible, nameof(PlateVM.MaterialFy));
                SetColumnVisibility(myPlatesGrid, this.myVm.PlatesMaterialGamaVisible, nameof(PlateVM.MaterialFyGammaOv));
                SetColumnVisibility(myPlatesGrid, this.myVm.PlatesMaterialGamaVisible, nameof(PlateVM.Gammash));
                // LimitCheckStatus shows only when VisibilityTableFatigues is exactly Visible;
                // Hidden and Collapsed both hide it.
                SetColumnVisibility(myPlatesGrid, this.myVm.VisibilityTableFatigues == Visibility.Visible, nameof(PlateVM.LimitCheckStatus));
                return;
            }
            // The fire branch repeats the plate steps with PlateFire. It reads the same Plates
            // collection and applies the same column rules to myPlatesGridFr.
            if (e.AddedItems[0] == myPlatesTabFr)
            {
                if (this.myVm.Plates == null)
                {
                    return;
                }

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.PlateFire;
                this.myVm.ActualItemTable = this.myVm.Plates.ActualId;

                SetColumnVisibility(myPlatesGridFr, this.myVm.PlatesMaterialVisible, nameof(PlateVM.MaterialName));
                SetColumnVisibility(myPlatesGridFr, this.myVm.CfVisible, nameof(PlateVM.Cf));
                SetColumnVisibility(myPlatesGridFr, !this.myVm.PlatesMaterialGamaVisible, nameof(PlateVM.MaterialFy));
                SetColumnVisibility(myPlatesGridFr, this.myVm.PlatesMaterialGamaVisible, nameof(PlateVM.MaterialFyGammaOv));
                SetColumnVisibility(myPlatesGridFr, this.myVm.PlatesMaterialGamaVisible, nameof(PlateVM.Gammash));
                SetColumnVisibility(myPlatesGridFr, this.myVm.VisibilityTableFatigues == Visibility.Visible, nameof(PlateVM.LimitCheckStatus));
                return;
            }
            if (e.AddedItems[0] == myPlatesDeformationTab)
            {
                if (this.myVm.PlatesDeformation == null)
                {
                    return;
                }

                // The deformation table leaves ActualItemTable as it is and changes only
                // SelectedTable.
                this.myVm.SelectedTable = CheckSetupData.TypeTable.PlateDeformation;
                return;
            }
            if (e.AddedItems[0] == myBoltsTab)
            {
                if (this.myVm.Bolts == null)
                {
                    return;
                }

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.Bold;
                this.myVm.ActualItemTable = this.myVm.Bolts.ActualId;
                // The bolt grid and its info grid receive Bolts and BoltsInfo through
                // DiViewModelList each time this tab is chosen.
                this.myBoltsGrid.DiViewModelList = this.myVm.Bolts;
                this.myBoltsGridInfo.DiViewModelList = this.myVm.BoltsInfo;

                // SetColumnVisibility_Bolts also sets the Detailing column on the pretension grid,
                // so the bolt and pretension tabs share one set of column rules.
                SetColumnVisibility_Bolts();
                return;
            }
            if (e.AddedItems[0] == myBoltsTabFr)
            {
                if (this.myVm.Bolts == null)
                {
                    return;
                }

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.BoltFire;
                this.myVm.ActualItemTable = this.myVm.Bolts.ActualId;
                this.myBoltsGrid.DiViewModelList = this.myVm.Bolts;
                this.myBoltsGridInfo.DiViewModelList = this.myVm.BoltsInfo;

                // Here only the fire grid's columns are adjusted, through
                // SetColumnVisibility_BoltsFire.
                SetColumnVisibility_BoltsFire();
                return;
            }
            if (e.AddedItems[0] == myBoltTimberTab)
            {
                if (this.myVm.BoltsTimber == null)
                {
                    return;
                }

                // Timber bolts only switch the table and the item id; no grid list or column
                // changes.
                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.BoltTimber;
                this.myVm.ActualItemTable = this.myVm.BoltsTimber.ActualId;
                return;
            }
            if (e.AddedItems[0] == myBoltsTab_anchors)
            {
                // The anchor tab proceeds when either BoltsAnchor or BoltsAnchorCompression
                // exists. ActualItemTable takes BoltsAnchor.ActualId when BoltsAnchor is present;
                // with only the compression list it stays at the 0 set below.
                if (this.myVm.BoltsAnchor == null && this.myVm.BoltsAnchorCompression == null)
                {
                    return;
                }

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.Anchor;
                if (this.myVm.BoltsAnchor != null)
                {
                    this.myVm.ActualItemTable = this.myVm.BoltsAnchor.ActualId;
                }
                return;
            }
            if (e.AddedItems[0] == myBoltsTab_pretension)
            {
                if (this.myVm.PreBolts == null)
                {
                    return;
                }

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.PreBold;
                this.myVm.ActualItemTable = this.myVm.PreBolts.ActualId;
                // Only the pretension grid gets a new list here, and SetColumnVisibility_Bolts
                // then adjusts the columns of both bolt grids.
                this.myPreBoltsGrid.DiViewModelList = this.myVm.PreBolts;

                SetColumnVisibility_Bolts();
                return;
            }
            if (e.AddedItems[0] == myWeldsTab)
            {
                if (this.myVm.Welds == null)
                {
                    return;
                }

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.Weld;
                this.myVm.ActualItemTable = this.myVm.Welds.ActualId;
                this.myWeldsGrid.DiViewModelList = this.myVm.Welds;

                // The plastic strain and plastic capacity columns share the WeldStrainVisible
                // flag, so they show or hide together, while the Detailing column follows
                // IsDetailing.
                SetColumnVisibility(myWeldsGrid, this.myVm.WeldStrainVisible, nameof(WeldVM.PlasticStrain));
                SetColumnVisibility(myWeldsGrid, this.myVm.WeldStrainVisible, nameof(WeldVM.PlasticCapacity));
                SetColumnVisibility(myWeldsGrid, this.myVm.IsDetailing, nameof(BoltVM.Detailing));
                return;
            }
            if (e.AddedItems[0] == myWeldsTabFr)
            {
                if (this.myVm.Welds == null)
                {
                    return;
                }

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.WeldFire;
                this.myVm.ActualItemTable = this.myVm.Welds.ActualId;
                this.myWeldsGrid.DiViewModelList = this.myVm.Welds;

                // The columns on the fire welds grid follow the same flags as those on the welds
                // grid.
                SetColumnVisibility(myWeldsGridFr, this.myVm.WeldStrainVisible, nameof(WeldVM.PlasticStrain));
                SetColumnVisibility(myWeldsGridFr, this.myVm.WeldStrainVisible, nameof(WeldVM.PlasticCapacity));
                SetColumnVisibility(myWeldsGridFr, this.myVm.IsDetailing, nameof(BoltVM.Detailing));
                return;
            }
            if (e.AddedItems[0] == myCBlocksTab)
            {
                if (this.myVm.ConcreteBlocks == null)
                {
                    return;
                }

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.ConBlock;
                this.myVm.ActualItemTable = this.myVm.ConcreteBlocks.ActualId;
                this.myConcreteBlockGrid.DiViewModelList = this.myVm.ConcreteBlocks;

                // Exactly one of AeffNet and Aeff shows: AeffNet when ReinforcedConcretePad is
                // true and Aeff when it is false.
                SetColumnVisibility(myConcreteBlockGrid, this.myVm.ReinforcedConcretePad, nameof(ConcreteBlockVM.AeffNet));
                SetColumnVisibility(myConcreteBlockGrid, !this.myVm.ReinforcedConcretePad, nameof(ConcreteBlockVM.Aeff));
                return;
            }
            if (e.AddedItems[0] == myAnalysisTab)
            {
                if (this.myVm.Analysis == null)
                {
                    return;
                }

                // Like plate deformation, analysis does not reset ActualItemTable. It only
                // switches the table, gives the grid its list and shows the Message column when
                // SolverMessageVisible is true.
                this.myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;
                this.myAnalysisGrid.DiViewModelList = this.myVm.Analysis;
                SetColumnVisibility(myAnalysisGrid, this.myVm.SolverMessageVisible, nameof(AnalysisResultVM.Message));
                return;
            }

            if (e.AddedItems[0] == myStiffnessTab)
            {
                if (this.myVm.Stiffnesess == null)
                {
                    return;
                }

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessBending;
                this.myVm.ActualItemTable = this.myVm.Stiffnesess.ActualId;
                // The bending branch gives myStiffnessGrid the bending list and
                // myStiffnessGridAxial the axial list.
                this.myStiffnessGrid.DiViewModelList = this.myVm.Stiffnesess;
                this.myStiffnessGridAxial.DiViewModelList = this.myVm.StiffnesessAxial;
                return;
            }
         
            if (e.AddedItems[0] == myStiffnessAxialTab)
            {
                // This branch checks only StiffnesessAxial; the bending collection may be null
                // here.
                if (this.myVm.StiffnesessAxial == null)
                {
                    return;
                }

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessAxial;
                this.myVm.ActualItemTable = this.myVm.StiffnesessAxial.ActualId;
                this.myStiffnessGrid.DiViewModelList = this.myVm.StiffnesessAxial;
                this.myStiffnessGridAxial.DiViewModelList = this.myVm.StiffnesessAxial;
                return;
            }

            if (e.AddedItems[0] == myBucklingTab)
            {
                if (this.myVm.Bucklings == null)
                {
                    return;
                }

                // Buckling follows the plain pattern: reset the item id, switch the table, restore
                // ActualId and hand the list to the grid.
                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.Buckling;
                this.myVm.ActualItemTable = this.myVm.Bucklings.ActualId;
                this.myBucklingGrid.DiViewModelList = this.myVm.Bucklings;
                return;
            }

            if (e.AddedItems[0] == myTotalCapacityTab)
            {
                if (this.myVm.TotalCapacity == null)
                {
                    return;
                }

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.TotalCapacity;
                this.myVm.ActualItemTable = this.myVm.TotalCapacity.ActualId;
                this.myTotalCapacityGrid.DiViewModelList = this.myVm.TotalCapacity;
                // TotalCapacity shows its Message column on the same SolverMessageVisible flag as
                // the analysis grid.
                SetColumnVisibility(myTotalCapacityGrid, this.myVm.SolverMessageVisible, nameof(TotalCapacityVM.Message));
                return;
            }

            if (e.AddedItems[0] == myFatigueWeldsTab)
            {
                if (this.myVm.FatigueWelds == null) return;

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWelds;
                this.myVm.ActualItemTable = this.myVm.FatigueWelds.ActualId;
                // The fatigue welds grid gets no new list here. Only its material and
                // plastic-result columns are toggled, with strain and capacity sharing
                // WeldStrainVisible.
                SetColumnVisibility(myFatigueWeldsGrid, this.myVm.WeldMaterialVisible, nameof(FatigueWeldVM.MaterialName));
                SetColumnVisibility(myFatigueWeldsGrid, this.myVm.WeldStrainVisible, nameof(FatigueWeldVM.PlasticStrain));
                SetColumnVisibility(myFatigueWeldsGrid, this.myVm.WeldStrainVisible, nameof(FatigueWeldVM.PlasticCapacity));
                return;
            }

            if (e.AddedItems[0] == myFatigueTab)
            {
                if (this.myVm.Fatigues == null) return;

                // This tab and the two fatigue tabs after it only switch the table and restore the
                // item id from their own collection.
                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWeldSection;
                this.myVm.ActualItemTable = this.myVm.Fatigues.ActualId;
                return;
            }

            if (e.AddedItems[0] == myFatigueSectionTab)
            {
                if (this.myVm.FatigueSections == null) return;

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueSections;
                this.myVm.ActualItemTable = this.myVm.FatigueSections.ActualId;
                return;
            }

            if (e.AddedItems[0] == myFatigueBoltTab)
            {
                if (this.myVm.FatigueBolts == null) return;

                this.myVm.ActualItemTable = 0;
                this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueBolts;
                this.myVm.ActualItemTable = this.myVm.FatigueBolts.ActualId;
                return;
            }
        }

        /// <summary>
        /// This visibility aligns the bolts model.
        /// </summary>
        private void SetColumnVisibility_Bolts()
        {
            // BoltAssemblyName follows BoltMaterialVisible. Detailing on both the bolt grid and
            // the pretension grid follows IsDetailing, so calling this from either tab keeps the
            // two grids consistent.
            SetColumnVisibility(myBoltsGrid, this.myVm.BoltMaterialVisible, nameof(BoltVM.BoltAssemblyName));
            SetColumnVisibility(myBoltsGrid, this.myVm.IsDetailing, nameof(BoltVM.Detailing));
            SetColumnVisibility(myPreBoltsGrid, this.myVm.IsDetailing, nameof(BoltVM.Detailing));
        }

        /// <summary>
        /// This visibility aligns the fire bolts model.
        /// </summary>
        private void SetColumnVisibility_BoltsFire()
        {
            // Unlike SetColumnVisibility_Bolts, this changes only myBoltsGridFr and leaves the
            // pretension grid alone.
            SetColumnVisibility(myBoltsGridFr, this.myVm.BoltMaterialVisible, nameof(BoltVM.BoltAssemblyName));
            SetColumnVisibility(myBoltsGridFr, this.myVm.IsDetailing, nameof(BoltVM.Detailing));
        }

        #region Dispose
        public void Dispose()
        {
            // Dispose(true) detaches from the view model, and SuppressFinalize then stops the
            // runtime from queuing a finalizer for this object.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // A new delegate for the same method and target compares equal to the one
                    // added in the constructor. It therefore removes that delegate, and the view
                    // model's event no longer references this view.
                    this.myVm.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(myVm_PropertyChanged);
                }
            }
        }
        #endregion Dispose


        #region Columns-Items-Visibility
        /// <summary>
        ///  Adds or remove the column in the Different Tables.
        /// </summary>
        /// <param name="radGridView"> RadTables Like BoltGridEditorInfo...</param>
        /// <param name="isvisible"> !IsVisibile </param >
        /// <param name="itemName"> Item Names which is Visible.</param>
        private void SetColumnVisibility(Telerik.Windows.Controls.RadGridView radGridView, bool isvisible, string itemName)
        {
            // Passes the grid, the flag and the column key through unchanged, so every tab uses
            // the one shared VisibilityManager routine.
            VisibilityManager.SetColumnVisibility(radGridView, isvisible, itemName);
        }

        /// <summary>
        /// Sorting
        /// </summary>
        private void OnSortingStateChanged(object sender, Telerik.Windows.RadRoutedPropertyChangedEventArgs<Telerik.Windows.Controls.SortingState> e)
        {
            // Forwards the grid's sorting-state change, sender and arguments unchanged, to
            // VisibilityManager.
            VisibilityManager.OnSortingStateChanged(sender, e);
        }
        #endregion Columns-Items-Visibility
    }
}
