/*
 * A WPF user control shows connection check results on Telerik tabs, one tab per kind of check
 * table, and keeps the selected tab and the view model's SelectedTable in step. The constructor
 * subscribes to the view model's PropertyChanged and makes the view model the DataContext. When
 * SelectedTable changes, the handler selects the matching tab item. When a tab is picked, the tab
 * control's SelectionChanged handler writes SelectedTable and ActualItemTable back to the view
 * model, feeds some grids their DiViewModelList, and shows or hides grid columns through
 * VisibilityManager. Dispose detaches the PropertyChanged handler.
 */
using System;
using SyneLin.Controls;
using System.ComponentModel;

namespace ConModeler.ConnectionPlugIn.View.IND
{
	/// <summary>
	/// Interaction logic for CheckViewIND.xaml
	/// </summary>
	public partial class CheckViewIND : System.Windows.Controls.UserControl, IDisposable
	{
		/// <summary>
		/// The view model passed to the constructor; it is also the DataContext, is read by both
		/// event handlers, and is unsubscribed from in Dispose.
		/// </summary>
		private TaskCheckVM myVm;
		private bool disposed = false;

		public CheckViewIND(TaskCheckVM vm)
		{
			this.myVm = vm;
			// While this subscription exists, the view model's event holds a reference to this
			// control, so Dispose has to remove it.
			myVm.PropertyChanged += myVm_PropertyChanged;
			// The DataContext is assigned before InitializeComponent, so bindings declared in the
			// XAML resolve against vm as the elements are created.
			this.DataContext = vm;
			this.InitializeComponent();
		}

		/// <summary>
		/// Only SelectedTable changes are handled. Each TypeTable value maps to exactly one tab
		/// item, and setting IsSelected on that tab can in turn raise the tab control's
		/// SelectionChanged handled below.
		/// </summary>
		void myVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "SelectedTable")
			{
				switch (myVm.SelectedTable)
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

					case CheckSetupData.TypeTable.BoltTimber:
						this.myBoltTimberTab.IsSelected = true;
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

					case CheckSetupData.TypeTable.StiffnessBending:
						this.myStiffnessTab.IsSelected = true;
						break;
					
					case CheckSetupData.TypeTable.StiffnessAxial:
						this.myStiffnessAxialTab.IsSelected = true;
						break;

					case CheckSetupData.TypeTable.Buckling:
						this.myBucklingTab.IsSelected = true;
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
					case CheckSetupData.TypeTable.FatigueWelds:
						this.myFatigueWeldsTab.IsSelected = true;
						break;

					// A TypeTable value with no case here throws, so every new enum value needs a
					// matching tab.
					default:
						throw new NotImplementedException();
				}
			}
		}

		/// <summary>
		/// Only the first newly selected item is compared against the tab fields, which assumes
		/// AddedItems is not empty. Each branch runs only when its view model collection is
		/// non-null; otherwise the tab changes but the view model state stays as it was.
		/// </summary>
		private void radTabControl_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
		{
			if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myPlatesTab)
			{
				if (this.myVm.Plates != null)
				{
					// ActualItemTable is cleared before SelectedTable changes and set afterwards.
					// For example, moving from bolts with ActualId 3 to plates with ActualId 5
					// gives ActualItemTable 3, then 0, then SelectedTable Plate, then 5, so a
					// reaction to SelectedTable never sees the old table's id.
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.Plate;
					this.myVm.ActualItemTable = myVm.Plates.ActualId;
					SetColumnVisibility(myPlatesGrid, myVm.CfVisible, "Cf");
					// MaterialDesignFy is the inverse of the two gamma columns: when
					// PlatesMaterialGamaVisible is true, MaterialFyGammaOv and Gammash show and
					// MaterialDesignFy hides; when it is false, the reverse holds.
					SetColumnVisibility(myPlatesGrid, !myVm.PlatesMaterialGamaVisible, "MaterialDesignFy");
					SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialGamaVisible, "MaterialFyGammaOv");
					SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialGamaVisible, "Gammash");
					// LimitCheckStatus shows only while the fatigue tables are visible.
					SetColumnVisibility(myPlatesGrid, myVm.VisibilityTableFatigues == System.Windows.Visibility.Visible, "LimitCheckStatus");
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myPlatesTabFr)
			{
				if (myVm.Plates != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.PlateFire;
					this.myVm.ActualItemTable = myVm.Plates.ActualId;
					// The fire plate grid follows the same column rules as the plate grid above.
					SetColumnVisibility(myPlatesGridFr, myVm.CfVisible, "Cf");
					SetColumnVisibility(myPlatesGridFr, !myVm.PlatesMaterialGamaVisible, "MaterialDesignFy");
					SetColumnVisibility(myPlatesGridFr, myVm.PlatesMaterialGamaVisible, "MaterialFyGammaOv");
					SetColumnVisibility(myPlatesGridFr, myVm.PlatesMaterialGamaVisible, "Gammash");
					SetColumnVisibility(myPlatesGridFr, myVm.VisibilityTableFatigues == System.Windows.Visibility.Visible, "LimitCheckStatus");
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == myPlatesDeformationTab)
			{
				if (this.myVm.PlatesDeformation != null)
				{
					// The deformation tab sets only SelectedTable; ActualItemTable keeps its
					// previous value.
					this.myVm.SelectedTable = CheckSetupData.TypeTable.PlateDeformation;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myBoltsTab)
			{
				if (this.myVm.Bolts != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.Bold;
					this.myVm.ActualItemTable = myVm.Bolts.ActualId;

					// The lists are reassigned on every visit to the tab, so the grids always show
					// the view model's current collections.
					this.myBoltsGrid.DiViewModelList = myVm.Bolts;
					this.myBoltsGridInfo.DiViewModelList = myVm.BoltsInfo;
					SetColumnVisibility_Bolts();
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myBoltsTabFr)
			{
				if (this.myVm.Bolts != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.BoltFire;
					this.myVm.ActualItemTable = myVm.Bolts.ActualId;

					// This branch assigns myBoltsGrid and myBoltsGridInfo, the same grids as the
					// bolt tab, while the column visibility changes go to myBoltsGridFr.
					this.myBoltsGrid.DiViewModelList = myVm.Bolts;
					this.myBoltsGridInfo.DiViewModelList = myVm.BoltsInfo;
					this.SetColumnVisibility_BoltsFire();
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myBoltsTab_pretension)
			{
				if (this.myVm.PreBolts != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.PreBold;
					this.myVm.ActualItemTable = myVm.PreBolts.ActualId;

					this.myPreBoltsGrid.DiViewModelList = myVm.PreBolts;
					// SetColumnVisibility_Bolts also sets the Detailing column of myPreBoltsGrid,
					// which is why this tab reuses it.
					this.SetColumnVisibility_Bolts();
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myBoltsTab_anchors)
			{
				// This branch is entered when either anchor collection is non-null. The ActualId
				// is read from BoltsAnchor when it is present.
				if (this.myVm.BoltsAnchor != null || this.myVm.BoltsAnchorCompression != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.Anchor;
					// No grid list or column visibility is set for the anchor tab.
					this.myVm.ActualItemTable = myVm.BoltsAnchor != null ? myVm.BoltsAnchor.ActualId : 0;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myBoltTimberTab)
			{
				if (this.myVm.BoltsTimber != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.BoltTimber;
					this.myVm.ActualItemTable = myVm.BoltsTimber.ActualId;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myWeldsTab)
			{
				if (this.myVm.Welds != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.Weld;
					this.myVm.ActualItemTable = myVm.Welds.ActualId;

					this.myWeldsGrid.DiViewModelList = myVm.Welds;
					// PlasticStrain and PlasticCapacity are always shown or hidden together,
					// following WeldStrainVisible; Detailing follows IsDetailing.
					SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
					SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
					SetColumnVisibility(myWeldsGrid, myVm.IsDetailing, "Detailing");
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myWeldsTabFr)
			{
				if (this.myVm.Welds != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.WeldFire;
					this.myVm.ActualItemTable = myVm.Welds.ActualId;

					// The list goes to myWeldsGrid, and the column changes go to myWeldsGridFr.
					this.myWeldsGrid.DiViewModelList = myVm.Welds;
					SetColumnVisibility(myWeldsGridFr, myVm.WeldStrainVisible, "PlasticStrain");
					SetColumnVisibility(myWeldsGridFr, myVm.WeldStrainVisible, "PlasticCapacity");
					SetColumnVisibility(myWeldsGridFr, myVm.IsDetailing, "Detailing");
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myCBlocksTab)
			{
				if (this.myVm.ConcreteBlocks != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.ConBlock;
					this.myVm.ActualItemTable = myVm.ConcreteBlocks.ActualId;

					this.myConcreteBlockGrid.DiViewModelList = myVm.ConcreteBlocks;
					SetColumnVisibility_CrtBlock();
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myAnalysisTab)
			{
				if (this.myVm.Analysis != null)
				{
					// The analysis tab leaves ActualItemTable unchanged, and the Message column
					// follows SolverMessageVisible.
					this.myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;
					this.myAnalysisGrid.DiViewModelList = myVm.Analysis;
					SetColumnVisibility(myAnalysisGrid, myVm.SolverMessageVisible, "Message");
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myStiffnessTab)
			{
				if (this.myVm.Stiffnesess != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessBending;
					this.myVm.ActualItemTable = myVm.Stiffnesess.ActualId;

					// Both stiffness grids are assigned here. The axial tab below assigns
					// StiffnesessAxial to both.
					this.myStiffnessGrid.DiViewModelList = myVm.Stiffnesess;
					this.myStiffnessGridAxial.DiViewModelList = myVm.StiffnesessAxial;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myStiffnessAxialTab)
			{
				if (this.myVm.StiffnesessAxial != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessAxial;
					this.myVm.ActualItemTable = myVm.StiffnesessAxial.ActualId;

					this.myStiffnessGrid.DiViewModelList = myVm.StiffnesessAxial;
					this.myStiffnessGridAxial.DiViewModelList = myVm.StiffnesessAxial;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myBucklingTab)
			{
				if (this.myVm.Bucklings != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.Buckling;
					this.myVm.ActualItemTable = myVm.Bucklings.ActualId;

					this.myBucklingGrid.DiViewModelList = myVm.Bucklings;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myTotalCapacityTab)
			{
				if (this.myVm.TotalCapacity != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.TotalCapacity;
					this.myVm.ActualItemTable = myVm.TotalCapacity.ActualId;

					this.myTotalCapacityGrid.DiViewModelList = myVm.TotalCapacity;
					// The Message column of the total capacity grid uses the same
					// SolverMessageVisible flag as the analysis grid.
					SetColumnVisibility(myTotalCapacityGrid, myVm.SolverMessageVisible, "Message");
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myFatigueWeldsTab)
			{
				if (this.myVm.FatigueWelds != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWelds;
					this.myVm.ActualItemTable = myVm.FatigueWelds.ActualId;
					// Fatigue welds add a MaterialName column driven by WeldMaterialVisible,
					// alongside the two plastic columns.
					SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldMaterialVisible, "MaterialName");
					SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
					SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myFatigueTab)
			{
				if (this.myVm.Fatigues != null)
				{
					// The three remaining fatigue tabs update only view model state; no grid list
					// or column is touched.
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWeldSection;
					this.myVm.ActualItemTable = myVm.Fatigues.ActualId;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myFatigueSectionTab)
			{
				if (this.myVm.FatigueSections != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueSections;
					this.myVm.ActualItemTable = myVm.FatigueSections.ActualId;
				}
			}
			else if ((Telerik.Windows.Controls.RadTabItem)e.AddedItems[0] == this.myFatigueBoltTab)
			{
				if (this.myVm.FatigueBolts != null)
				{
					this.myVm.ActualItemTable = 0;
					this.myVm.SelectedTable = CheckSetupData.TypeTable.FatigueBolts;
					this.myVm.ActualItemTable = myVm.FatigueBolts.ActualId;
				}
			}
		}

		/// <summary>
		/// Shared by the Bold and PreBold branches. It updates the bolt grid and the pretension
		/// grid in one call.
		/// </summary>
		private void SetColumnVisibility_Bolts()
		{
			SetColumnVisibility(myBoltsGrid, myVm.BoltMaterialVisible, "BoltAssemblyName");
			SetColumnVisibility(myBoltsGrid, myVm.IsDetailing, "Detailing");
			SetColumnVisibility(myPreBoltsGrid, myVm.IsDetailing, "Detailing");
		}
		/// <summary>
		/// The fire variant updates only myBoltsGridFr; the pretension grid is not touched.
		/// </summary>
		private void SetColumnVisibility_BoltsFire()
		{
			SetColumnVisibility(myBoltsGridFr, myVm.BoltMaterialVisible, "BoltAssemblyName");
			SetColumnVisibility(myBoltsGridFr, myVm.IsDetailing, "Detailing");
		}


		/// <summary>
		/// The effective-area columns are exclusive. When IsIS800 is true, EffAreaOffset and Aeff
		/// show and Aeff2 hides; when it is false, only Aeff2 of the three shows.
		/// </summary>
		private void SetColumnVisibility_CrtBlock()
		{
			SetColumnVisibility(myConcreteBlockGrid, myVm.IsIS800, "EffAreaOffset");
			SetColumnVisibility(myConcreteBlockGrid, myVm.IsIS800, "Aeff");
			SetColumnVisibility(myConcreteBlockGrid, !myVm.IsIS800, "Aeff2");
		}

		/// <summary>
		/// Runs the managed cleanup, then asks the runtime not to finalize this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Work is done only when disposing is true and the disposed flag is still false; a call
		/// with false does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					myVm.PropertyChanged -= myVm_PropertyChanged;
				}
			}
		}

		/// <summary>
		/// Passes the grid, the flag and the column name through unchanged to the shared
		/// VisibilityManager, so every branch applies the same visibility logic.
		/// </summary>
		private void SetColumnVisibility(Telerik.Windows.Controls.RadGridView radGridView, bool isvisible, string itemName)
		{
			ConModeler.ConnectionPlugIn._04_Check.View.VisibilityManager.SetColumnVisibility(radGridView, isvisible, itemName);
		}

		/// <summary>
		/// Forwards sorting state changes to VisibilityManager with the original sender and
		/// arguments.
		/// </summary>
		private void OnSortingStateChanged(object sender, Telerik.Windows.RadRoutedPropertyChangedEventArgs<Telerik.Windows.Controls.SortingState> e)
		{
			ConModeler.ConnectionPlugIn._04_Check.View.VisibilityManager.OnSortingStateChanged(sender, e);
		}
	}
}
