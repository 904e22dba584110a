/*
 * Code-behind for a tabbed check-results view that keeps the selected tab and the view model's
 * SelectedTable in step in both directions. When SelectedTable changes on the view model, the
 * matching tab is selected. When a tab is selected, the selection handler writes SelectedTable and
 * ActualItemTable back to the view model and shows or hides grid columns based on the view model's
 * flags. Column visibility and sort-state handling are forwarded to VisibilityManager. Both
 * handlers read and write the one view model passed to the constructor.
 */
using Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ConModeler.ConnectionPlugIn._04_Check.View;
using System.Windows.Controls;
using Telerik.Windows;
using PrideZa.ConnectionBasicTypes;
using Telerik.Windows.Controls.TabControl;
using Telerik.Windows.Controls.GridView;
using SyneLin.WsBase;

namespace ConModeler.ConnectionPlugIn.View.RUS
{
	/// <summary>
	///     Interaction logic for CheckViewRUS.xaml
	/// </summary>
	public partial class CheckViewRUS : System.Windows.Controls.UserControl, IDisposable
	{
		/// <summary>
		/// View model shared by the property-change handler, the tab selection handler and every
		/// column-visibility helper.
		/// </summary>
		TaskCheckVM myVm;


		public CheckViewRUS(TaskCheckVM vm)
		{
			myVm = vm;
			// The handler sets tab fields that InitializeComponent creates, so it relies on no
			// SelectedTable notification arriving before that call finishes.
			myVm.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(myVm_PropertyChanged);
			// The DataContext is assigned before InitializeComponent, so XAML bindings resolve
			// against the view model as soon as they are built.
			DataContext = vm;

			InitializeComponent();
		}

		void myVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only SelectedTable changes are handled here; any other property notification is
			// ignored.
			if (e.PropertyName == nameof(TaskCheckVM.SelectedTable))
			{
				// Each TypeTable value maps to exactly one tab. A value with no case reaches the
				// default branch and throws from inside the property-change notification.
				switch (myVm.SelectedTable)
				{
					case CheckSetupData.TypeTable.Analysis:
						myAnalysisTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.TotalCapacity:
						myTotalCapacityTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Plate:
						myPlatesTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.PlateFire:
						myPlatesTabFr.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.PlateDeformation:
						myPlatesDeformationTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Bold:
						myBoltsTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.BoltFire:
						myBoltsTabFr.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.Anchor:
						myBoltsTab_anchors.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.BoltTimber:
						myBoltTimberTab.IsSelected = true;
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
					case CheckSetupData.TypeTable.FatigueAnchors:
						myFatigueAnchorTab.IsSelected = true;
						break;
					case CheckSetupData.TypeTable.FatigueWelds:
						myFatigueWeldsTab.IsSelected = true;
						break;
					default:
						throw new ArgumentOutOfRangeException(nameof(TaskCheckVM.SelectedTable));
				}
			}
		}

		/// <summary>
		/// Only the first added item is inspected. It must exist and be a RadTabItem, otherwise the
		/// index or the cast throws. Each branch does nothing when its result list on the view
		/// model is null.
		/// </summary>
		private void radTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
		{
			if ((RadTabItem)e.AddedItems[0] == myPlatesTab)
			{
				if (myVm.Plates != null)
				{
					// ActualItemTable is set to zero before SelectedTable changes and to the
					// list's ActualId afterwards. While SelectedTable switches, the row index is
					// therefore 0 rather than the previous table's. For example, moving from bolts
					// at row 3 to plates at row 1 goes 3, 0, 1.
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Plate;
					myVm.ActualItemTable = myVm.Plates.ActualId;
					SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialVisible, nameof(PlateCheckResDataVM.MaterialName));
					// Both gamma columns sit in the shared plate info grid and follow a single
					// flag.
					SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataVM.Gammaov));
					SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataVM.Gammash));
					SetColumnVisibility(myPlatesGridInfo, myVm.CfVisible, nameof(PlateCheckResDataVM.Cf));
					// The limit-status column is shown only when the fatigue table visibility is
					// exactly Visible; Hidden and Collapsed both hide it.
					SetColumnVisibility(myPlatesGrid, myVm.VisibilityTableFatigues == System.Windows.Visibility.Visible, "LimitCheckStatus");
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myPlatesTabFr)
			{
				// The fire tab reads the same Plates list and ActualId as the plain plate tab, but
				// it adjusts the fire grid and still updates the shared info grid.
				if (myVm.Plates != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.PlateFire;
					myVm.ActualItemTable = myVm.Plates.ActualId;
					SetColumnVisibility(myPlatesGridFr, myVm.PlatesMaterialVisible, nameof(PlateCheckResDataVM.MaterialName));
					SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataVM.Gammaov));
					SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataVM.Gammash));
					SetColumnVisibility(myPlatesGridFr, myVm.CfVisible, nameof(PlateCheckResDataVM.Cf));
					SetColumnVisibility(myPlatesGridFr, myVm.VisibilityTableFatigues == System.Windows.Visibility.Visible, "LimitCheckStatus");
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myPlatesDeformationTab)
			{
				if (myVm.PlatesDeformation != null)
				{
					// Only the table kind changes here, so ActualItemTable keeps whatever value
					// the previous tab left.
					myVm.SelectedTable = CheckSetupData.TypeTable.PlateDeformation;
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myBoltsTab)
			{
				if (myVm.Bolts != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Bold;
					myVm.ActualItemTable = myVm.Bolts.ActualId;
					SetColumnVisibility_Bolts();
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myBoltsTabFr)
			{
				// Bolt fire results reuse the Bolts list and its ActualId.
				if (myVm.Bolts != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.BoltFire;
					myVm.ActualItemTable = myVm.Bolts.ActualId;
					SetColumnVisibility_Bolts();
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myBoltTimberTab)
			{
				if (myVm.BoltsTimber != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.BoltTimber;
					myVm.ActualItemTable = myVm.BoltsTimber.ActualId;
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myBoltsTab_pretension)
			{
				if (myVm.PreBolts != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.PreBold;
					myVm.ActualItemTable = myVm.PreBolts.ActualId;
					// Pretensioned bolts run the same bolt column setup, which also sets the
					// detailing column in the pretension grid.
					SetColumnVisibility_Bolts();
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myBoltsTab_anchors)
			{
				if (myVm.BoltsAnchor != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Anchor;
					myVm.ActualItemTable = myVm.BoltsAnchor.ActualId;
					// Anchor columns are rebuilt from both anchor result lists each time this tab
					// is chosen.
					SetColumnVisibility_Anchors();
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myWeldsTab)
			{
				if (myVm.Welds != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Weld;
					myVm.ActualItemTable = myVm.Welds.ActualId;
					// Plastic strain and plastic capacity columns appear or disappear together
					// under one flag.
					SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, nameof(WeldCheckResDataVM.PlasticStrain));
					SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, nameof(WeldCheckResDataVM.PlasticCapacity));
					SetColumnVisibility_Welds();
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myWeldsTabFr)
			{
				if (myVm.Welds != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.WeldFire;
					myVm.ActualItemTable = myVm.Welds.ActualId;
					SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, nameof(WeldCheckResDataVM.PlasticStrain));
					SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, nameof(WeldCheckResDataVM.PlasticCapacity));
					SetColumnVisibility_Welds();
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myCBlocksTab)
			{
				if (myVm.ConcreteBlocks != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.ConBlock;
					myVm.ActualItemTable = myVm.ConcreteBlocks.ActualId;
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myAnalysisTab)
			{
				if (myVm.Analysis != null)
				{
					// Analysis results are not row-indexed, so ActualItemTable is left unchanged;
					// only the solver message column is toggled.
					myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;
					SetColumnVisibility(myAnalysisGrid, myVm.SolverMessageVisible, nameof(AnalysisData.Message));
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myStiffnessTab)
			{
				if (myVm.Stiffnesess != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessBending;
					myVm.ActualItemTable = myVm.Stiffnesess.ActualId;
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myStiffnessAxialTab)
			{
				if (myVm.StiffnesessAxial != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.StiffnessAxial;
					myVm.ActualItemTable = myVm.StiffnesessAxial.ActualId;
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myBucklingTab)
			{
				if (myVm.Bucklings != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Buckling;
					myVm.ActualItemTable = myVm.Bucklings.ActualId;
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myTotalCapacityTab)
			{
				if (myVm.TotalCapacity != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.TotalCapacity;
					myVm.ActualItemTable = myVm.TotalCapacity.ActualId;
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myFatigueWeldsTab)
			{
				if (myVm.FatigueWelds != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWelds;
					myVm.ActualItemTable = myVm.FatigueWelds.ActualId;
					// The fatigue weld grid uses the weld material flag and the weld strain flag.
					SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldMaterialVisible, nameof(WeldCheckResDataVM.MaterialName));
					SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, nameof(WeldCheckResDataVM.PlasticStrain));
					SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, nameof(WeldCheckResDataVM.PlasticCapacity));
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myFatigueTab)
			{
				if (myVm.Fatigues != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWeldSection;
					myVm.ActualItemTable = myVm.Fatigues.ActualId;
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myFatigueSectionTab)
			{
				if (myVm.FatigueSections != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.FatigueSections;
					myVm.ActualItemTable = myVm.FatigueSections.ActualId;
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myFatigueBoltTab)
			{
				if (myVm.FatigueBolts != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.FatigueBolts;
					myVm.ActualItemTable = myVm.FatigueBolts.ActualId;
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myFatigueAnchorTab)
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
		/// Sets column visibility across the bolt grids from view model flags. The cone breakout
		/// column needs both IsBp and IsConeBreakout. For example, with shear available and IsBp
		/// false, the shear force and shear unity columns show, but the anchor interaction column
		/// and the info grid's anchor shear resistance column stay hidden.
		/// </summary>
		private void SetColumnVisibility_Bolts()
		{
			SetColumnVisibility(myBoltsGrid, myVm.IsBp && myVm.IsConeBreakout, nameof(BoltCheckResDataVM.ConeBreakoutResistance));
			SetColumnVisibility(myBoltsGrid, myVm.IsBoltShearAvailable, nameof(BoltCheckResDataVM.BoltShearForceString));
			SetColumnVisibility(myBoltsGrid, myVm.IsBoltShearAvailable, nameof(BoltCheckResDataVM.UnityCheckShear));
			SetColumnVisibility(myBoltsGrid, myVm.IsBolts, nameof(BoltCheckResDataVM.InteractionTensionShear));
			SetColumnVisibility(myBoltsGrid, myVm.BoltMaterialVisible, nameof(BoltCheckResDataVM.BoltAssemblyName));
			SetColumnVisibility(myBoltsGrid, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
			SetColumnVisibility(myBoltsGrid, (myVm.IsBoltShearAvailable && myVm.IsBp), nameof(BoltCheckResDataVM.InteractionTensionShearAnchor));

			SetColumnVisibility(myBoltsGridInfo, (myVm.IsBoltShearAvailable && myVm.IsBp), nameof(BoltCheckResDataVM.BoltShearResistanceAnchor));
			// The anchor shear resistance column is always hidden in the main bolt grid; it
			// appears only in the info grid.
			SetColumnVisibility(myBoltsGrid, false, nameof(BoltCheckResDataVM.BoltShearResistanceAnchor));

			// The detailing column of the pretension and fire grids is set here too, so any
			// bolt-family tab refreshes all three.
			SetColumnVisibility(myPreBoltsGrid, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
			SetColumnVisibility(myBoltsGridFr, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
		}

		/// <summary>
		/// Applies the detailing flag to both the plain and fire weld grids, whichever weld tab was
		/// chosen.
		/// </summary>
		private void SetColumnVisibility_Welds()
		{
			SetColumnVisibility(myWeldsGrid, myVm.IsDetailing, nameof(WeldCheckResDataVM.Detailing));
			SetColumnVisibility(myWeldsGridFr, myVm.IsDetailing, nameof(WeldCheckResDataVM.Detailing));
		}

		/// <summary>
		/// Builds one list of property names from the tension and compression anchor results, then
		/// applies it to the three anchor grids in a single call.
		/// </summary>
		private void SetColumnVisibility_Anchors()
		{
			var viewProperties = new List<string>();

			AnchorageViewPropertiesCollector(viewProperties, myVm.BoltsAnchor);
			AnchorageViewPropertiesCollector(viewProperties, myVm.BoltsAnchorCompression);

			SetColumnVisibilityByAnchorageCalculationType(viewProperties, myBoltsAnchorGrid, myBoltsAnchorCompressionGrid, myBoltsAnchorGridInfo);

			// This runs after the calculation-type pass, so for this column the standoff or
			// straight-anchor flag has the final say in the info grid.
			SetColumnVisibility(myBoltsAnchorGridInfo, (myVm.AreStandoffAnchors || myVm.AreAnchorsStraight), nameof(BoltCheckResDataVM.BoltShearResistanceAnchor));

			SetColumnVisibility(myBoltsAnchorGrid, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
			SetColumnVisibility(myBoltsAnchorCompressionGrid, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
		}

		/// <summary>
		/// Appends to viewProperties the property names reported for each anchor result that the
		/// list does not already hold. For example, items reporting [A, B] and then [B, C] give [A,
		/// B, C]. A null or empty List is skipped, but a null boltAnchor throws. Names repeated
		/// within one item's result are all kept, because they are checked only against names added
		/// earlier.
		/// </summary>
		private void AnchorageViewPropertiesCollector(List<string> viewProperties, DiViewModelList<BoltCheckResDataVM> boltAnchor)
		{
			if (boltAnchor.List != null && boltAnchor.List.Count != 0)
			{
				foreach (var boltAnchorListItem in boltAnchor.List)
				{
					// The anchorage calculation is obtained from a clone of the wrapped source.
					// The cast throws if that clone does not implement IAnchorCheckResData.
					var anchorage = myVm.AnchorageTypeFactory.GetAnchorageCalculation((IAnchorCheckResData)boltAnchorListItem.Wrapper.CloneSource());
					var viewPropertiesUnique = anchorage.GetViewProperties().Where(x => !viewProperties.Any(v => v.Equals(x))).ToList();
					viewProperties.AddRange(viewPropertiesUnique);
				}
			}
		}




		#region Implementation of IDisposable

		/// <summary>
		/// Uses the standard dispose pattern: the bool overload holds the work, and
		/// GC.SuppressFinalize skips finalization for this instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// A repeated call returns at once once the flag is set.
			if (disposed)
			{
				return;
			}

		}

		private bool disposed;

		#endregion

		#region Column visibility methods

		/// <summary>
		/// Set visibility of a column in GridView.
		/// </summary>
		/// <param name="radGridView">GridView in which a column is located.</param>
		/// <param name="isvisible">Condition of columns visibility.</param>
		/// <param name="itemName">Column to be either hidden or visible.</param>
		private void SetColumnVisibility(RadGridView radGridView, bool isvisible, string itemName)
		{
			// Columns are matched by name string, so literal names such as "LimitCheckStatus" must
			// match the grid's column naming exactly.
			VisibilityManager.SetColumnVisibility(radGridView, isvisible, itemName);
		}

		/// <summary>
		/// The params array lets one name list drive several grids at once, as the anchor setup
		/// does with three.
		/// </summary>
		public void SetColumnVisibilityByAnchorageCalculationType(IList<string> visiblePropNames, params RadGridView[] radGridViews)
		{
			VisibilityManager.SetColumnVisibilityByAnchorageCalculationType(visiblePropNames, radGridViews);
		}

		/// <summary>
		/// Forwards a grid's sorting-state change, with its sender, to VisibilityManager.
		/// </summary>
		void OnSortingStateChanged(object sender, RadRoutedPropertyChangedEventArgs<SortingState> e)
		{
			VisibilityManager.OnSortingStateChanged(sender, e);
		}
		#endregion
	}
}
