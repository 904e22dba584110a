/*
 * A WPF user control that shows connection check results in tabbed Telerik grids and keeps the
 * selected tab in step with the view model's SelectedTable in both directions. When the view model
 * reports a SelectedTable change, the matching tab is selected. When the user picks a tab, the
 * selection handler writes SelectedTable and ActualItemTable back to the view model and shows or
 * hides grid columns from the view model's flags. All column visibility work is passed to
 * VisibilityManager. Dispose unsubscribes from the view model and detaches the grids' lists, and
 * it must run once the control is no longer used.
 */
using CI.ApplicationSettings.PreDesign;
using ConModeler.ConnectionPlugIn._04_Check;
using ConModeler.ConnectionPlugIn._04_Check.View;
using SyneLin.WsBase;
using PrideZa.ConnectionBasicTypes;
using Telerik.Windows.Controls;

using System;
using System.Windows.Controls;

using System.Windows;
using System.Linq;

using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn.View.EN
{
	public partial class CheckViewEN : UserControl, IDisposable
	{
		/// <summary>
		/// View model given to the constructor; it is subscribed to there and unsubscribed in
		/// Dispose, so both must refer to the same instance.
		/// </summary>
		private readonly TaskCheckVM myVm;
		/// <summary>
		/// Set by Dispose so that a repeated call returns early instead of touching grid fields
		/// that were already set to null.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// DataContext is assigned before InitializeComponent, so the XAML bindings are created
		/// against the view model from the start; a null vm throws at the subscription line.
		/// </summary>
		public CheckViewEN(TaskCheckVM vm)
		{
			myVm = vm;
            myVm.PropertyChanged += MyVm_PropertyChanged;
			DataContext = vm;
			InitializeComponent();
		}

		/// <summary>
		/// Reacts only to SelectedTable and selects the tab that matches it; every other property
		/// change is ignored.
		/// </summary>
		private void MyVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName != nameof(myVm.SelectedTable))
				return;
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
					this.myBoltsTabFire.IsSelected = true;
					break;
				case CheckSetupData.TypeTable.BoltTimber:
					this.myBoltTimberTab.IsSelected = true;
					break;
				// The braces only add a scope and do not change the behaviour of this case.
				case CheckSetupData.TypeTable.Anchor:
					{
						this.myBoltsTab_anchors.IsSelected = true;
						break;
					}
				case CheckSetupData.TypeTable.PreBold:
					this.myBoltsTab_pretension.IsSelected = true;
					break;
				case CheckSetupData.TypeTable.Weld:
					this.myWeldsTab.IsSelected = true;
					break;
				case CheckSetupData.TypeTable.WeldFire:
					this.myWeldsTabFire.IsSelected = true;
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
                // Any TypeTable value without a case here throws, so each new table kind needs a
                // matching tab added to this switch.
                default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Compares the first newly selected item, by reference, with each tab field in turn. Each
		/// branch acts only when that tab's result list exists; otherwise the view model is left as
		/// it was.
		/// </summary>
		void RadTabControl_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
		{

			if ((RadTabItem)e.AddedItems[0] == myPlatesTab)
			{
				if (myVm.Plates != null)
				{
					// ActualItemTable is cleared before the table switches and set again
					// afterwards. So when SelectedTable changes, it holds 0 rather than the
					// previous table's id, then takes the new list's ActualId.
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Plate;
					myVm.ActualItemTable = myVm.Plates.ActualId;
					SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialVisible, nameof(PlateCheckResDataVM.MaterialName));
					SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataInfoVM.Gammaov));
					SetColumnVisibility(myPlatesGridInfo, myVm.PlatesDesignDataMaterialFuVisible, nameof(PlateCheckResDataInfoVM.MaterialFu));
					SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataInfoVM.Gammash));
					SetColumnVisibility(myPlatesGridInfo, myVm.CfVisible, nameof(PlateCheckResDataInfoVM.Cf));
					// The fatigue limit status column is shown only when the fatigue table
					// visibility is exactly Visible; Hidden and Collapsed both hide it.
					SetColumnVisibility(myPlatesGrid, myVm.VisibilityTableFatigues == Visibility.Visible, nameof(PlateCheckResDataVM.LimitCheckStatus));
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myPlatesTabFr)
			{
				if (myVm.Plates != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.PlateFire;
					// The fire plate tab uses the same Plates list and ActualId as the normal
					// plate tab.
					myVm.ActualItemTable = myVm.Plates.ActualId;
					SetColumnVisibility(myPlatesGridFr, myVm.PlatesMaterialVisible, nameof(PlateCheckResDataVM.MaterialName));
					SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataInfoVM.Gammaov));
					SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, nameof(PlateCheckResDataInfoVM.Gammash));
					// Unlike the normal plate tab, the Cf column is toggled on the fire grid here,
					// while the gamma calls still target the normal plate info grid.
					SetColumnVisibility(myPlatesGridFr, myVm.CfVisible, nameof(PlateCheckResDataInfoVM.Cf));
					SetColumnVisibility(myPlatesGridFr, myVm.VisibilityTableFatigues == Visibility.Visible, nameof(PlateCheckResDataVM.LimitCheckStatus));
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myPlatesDeformationTab)
			{
				// ActualItemTable is not touched here, so it keeps whatever value the previously
				// selected tab left.
				if (myVm.PlatesDeformation != null)
				{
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
			else if ((RadTabItem)e.AddedItems[0] == myBoltsTabFire)
			{
				if (myVm.Bolts != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.BoltFire;
					// Fire bolts reuse the Bolts list and its ActualId, and the fire grid's
					// columns are set by a separate helper.
					myVm.ActualItemTable = myVm.Bolts.ActualId;
					SetColumnVisibility_BoltsFire();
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
			else if ((RadTabItem)e.AddedItems[0] == myBoltsTab_anchors)
			{
                // The branch runs when either anchor list exists. If only the compression list is
                // present, ActualItemTable stays at 0 because no ActualId is read.
                if (myVm.BoltsAnchor != null || myVm.BoltsAnchorCompression != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Anchor;
                    if (myVm.BoltsAnchor != null)
                    {
                        myVm.ActualItemTable = myVm.BoltsAnchor.ActualId;
                    }
					SetColumnVisibility_Anchors();
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myBoltsTab_pretension)
			{
				if (myVm.PreBolts != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.PreBold;
					myVm.ActualItemTable = myVm.PreBolts.ActualId;
					// The pretension tab shares the bolt visibility helper, which also sets the
					// Detailing column on myPreBoltsGrid.
					SetColumnVisibility_Bolts();
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myWeldsTab)
			{
				if (myVm.Welds != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.Weld;
					myVm.ActualItemTable = myVm.Welds.ActualId;
					SetColumnVisibility(myWeldsGrid, myVm.WeldMaterialVisible, nameof(WeldCheckResDataVM.MaterialName));
					// The normal weld tab always shows the plastic strain and capacity columns,
					// without checking WeldStrainVisible.
					SetColumnVisibility(myWeldsGrid, true, nameof(WeldCheckResDataVM.PlasticStrain));
					SetColumnVisibility(myWeldsGrid, true, nameof(WeldCheckResDataVM.PlasticCapacity));
					SetColumnVisibility(myWeldsGrid, myVm.IsDetailing, nameof(WeldCheckResDataVM.Detailing));
					// The leg size column depends on the global PDSettings weld size type, not on
					// the view model.
					SetColumnVisibility(myWeldsGrid, PDSettings.CurrentWeldSizeType == WeldSizeType.LegSize, nameof(WeldCheckResDataVM.LegSize));
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myWeldsTabFire)
			{
				if (myVm.Welds != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.WeldFire;
					myVm.ActualItemTable = myVm.Welds.ActualId;
					// The fire branch sets the material and strain columns on myWeldsGrid, the
					// normal weld grid; only Detailing is set on myWeldsGridFire.
					SetColumnVisibility(myWeldsGrid, myVm.WeldMaterialVisible, nameof(WeldCheckResDataVM.MaterialName));
					SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, nameof(WeldCheckResDataVM.PlasticStrain));
					SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, nameof(WeldCheckResDataVM.PlasticCapacity));
					SetColumnVisibility(myWeldsGridFire, myVm.IsDetailing, nameof(WeldCheckResDataVM.Detailing));
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myFatigueWeldsTab)
			{
				if (myVm.FatigueWelds != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.FatigueWelds;
					myVm.ActualItemTable = myVm.FatigueWelds.ActualId;
					// The fatigue weld grid uses column names taken from WeldCheckResDataVM.
					SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldMaterialVisible, nameof(WeldCheckResDataVM.MaterialName));
					SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, nameof(WeldCheckResDataVM.PlasticStrain));
					SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, nameof(WeldCheckResDataVM.PlasticCapacity));
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myFatigueTab)
			{
				if(myVm.Fatigues != null)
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
            else if ((RadTabItem)e.AddedItems[0] == myCBlocksTab)
			{
				if(myVm.ConcreteBlocks != null)
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.ConBlock;
					myVm.ActualItemTable = myVm.ConcreteBlocks.ActualId;
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myAnalysisTab)
			{
				if(myVm.Analysis != null)
				{
					myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;
					// The analysis tab changes only SelectedTable, then shows the solver message
					// column when the view model allows it.
					SetColumnVisibility(myAnalysisGrid, myVm.SolverMessageVisible, nameof(AnalysisCheckResDataVM.Message));
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myShearResistanceTab)
			{
				if(myVm.BasePlateShear != null )
				{
					myVm.ActualItemTable = 0;
					myVm.SelectedTable = CheckSetupData.TypeTable.BasePlateShear;
					myVm.ActualItemTable = myVm.BasePlateShear.ActualId;
					// The shear iron cross-section column in the info grid and the bearing
					// resistance column in the main grid both follow IsShearIronVisible.
					SetColumnVisibility(myShearResistanceGridInfo, myVm.IsShearIronVisible, nameof(BasePlateShearCheckResDataInfoVM.ShearIronCss));
					SetColumnVisibility(myShearResistanceGrid, myVm.IsShearIronVisible, nameof(BasePlateShearCheckResDataVM.BearingResistance));
				}
			}
			else if ((RadTabItem)e.AddedItems[0] == myStiffnessTab)
			{
				if(myVm.Stiffnesess != null)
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
		/// First gathers the combined view property names of both anchor lists and applies them to
		/// the three anchor grids. The later calls then set specific columns explicitly. For
		/// example, with IsLeverArm true and AreStandoffAnchors false, both info shear columns are
		/// hidden and the main grid's lever arm shear column is shown.
		/// </summary>
		private void SetColumnVisibility_Anchors()
		{
			var visiblePropNames = new List<string>();
			AnchorageViewPropertiesCollector(visiblePropNames, myVm.BoltsAnchor);
			AnchorageViewPropertiesCollector(visiblePropNames, myVm.BoltsAnchorCompression);
			SetColumnVisibilityByAnchorageCalculationType(visiblePropNames, myBoltsAnchorGrid, myBoltsAnchorCompressionGrid, myBoltsAnchorGridInfo);

			// Exactly one of the two tension resistance columns is shown, chosen by
			// AreStandoffAnchors.
			SetColumnVisibility(myBoltsAnchorGridInfo, !myVm.AreStandoffAnchors, nameof(BoltCheckResDataInfoVM.BoltTensionResistance));
			SetColumnVisibility(myBoltsAnchorGridInfo, myVm.AreStandoffAnchors, nameof(BoltCheckResDataInfoVM.BoltTensionResistanceStandOffAnchor));

			SetColumnVisibility(myBoltsAnchorGridInfo, !myVm.IsLeverArm && !myVm.AreStandoffAnchors, nameof(BoltCheckResDataInfoVM.BoltShearResistanceAnchor));
			SetColumnVisibility(myBoltsAnchorGridInfo, myVm.AreStandoffAnchors, nameof(BoltCheckResDataInfoVM.BoltShearResistanceStandOffAnchor));

			SetColumnVisibility(myBoltsAnchorGrid, myVm.IsLeverArm, nameof(BoltCheckResDataVM.BoltShearResistanceAnchorLeverArm));

			SetColumnVisibility(myBoltsAnchorGrid, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
			SetColumnVisibility(myBoltsAnchorCompressionGrid, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
		}

		/// <summary>
		/// Adds to viewProperties the names that each anchor's calculation type reports, skipping
		/// names already in the list. A null or empty list adds nothing. Each anchor's wrapped
		/// source is cloned and cast to IAnchorCheckResData, so an item of another type throws
		/// InvalidCastException.
		/// </summary>
		private void AnchorageViewPropertiesCollector(List<string> viewProperties, DiViewModelList<BoltCheckResDataVM> boltAnchor)
		{
			if (boltAnchor?.List == null || boltAnchor.List.Count == 0)
				return;
			foreach (var anchor in boltAnchor.List)
			{
				var typeObj = (IAnchorCheckResData)anchor.Wrapper.CloneSource();
				var anchorageType = myVm.AnchorageTypeFactory.GetAnchorageCalculation(typeObj);
				// ToList runs before AddRange, so names are checked only against entries present
				// before this anchor. For example, [A,B] then [B,C] gives [A,B,C].
				var models = anchorageType.GetViewProperties().Where(v => !viewProperties.Any(v2 => v2.Equals(v))).ToList();
				viewProperties.AddRange(models);
			}
		}

		/// <summary>
		/// Besides the main bolts grid, this also sets the Detailing column on the anchor and
		/// pretension grids. The anchor shear resistance column is always hidden in the main grid,
		/// while the info grid shows it only when bolt shear is available and IsBp is set.
		/// </summary>
		private void SetColumnVisibility_Bolts()
		{
			SetColumnVisibility(myBoltsGrid, myVm.IsBolts, nameof(BoltCheckResDataVM.InteractionTensionShear));
			SetColumnVisibility(myBoltsGrid, myVm.BoltMaterialVisible, nameof(BoltCheckResDataVM.BoltAssemblyName));
			SetColumnVisibility(myBoltsGrid, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
			SetColumnVisibility(myBoltsAnchorGrid, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
			SetColumnVisibility(myBoltsGrid, myVm.IsBoltShearAvailable && myVm.IsBp, nameof(BoltCheckResDataVM.InteractionTensionShearAnchor));
			SetColumnVisibility(myBoltsGridInfo, myVm.IsBoltShearAvailable && myVm.IsBp, nameof(BoltCheckResDataInfoVM.BoltShearResistanceAnchor));
			SetColumnVisibility(myBoltsGrid, false, nameof(BoltCheckResDataVM.BoltShearResistanceAnchor));
			SetColumnVisibility(myPreBoltsGrid, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
		}
		/// <summary>
		/// The fire variant sets four columns on the fire bolts grid only and leaves the info and
		/// anchor grids unchanged.
		/// </summary>
		private void SetColumnVisibility_BoltsFire()
		{
			SetColumnVisibility(myBoltsGridFr, myVm.IsBolts, nameof(BoltCheckResDataVM.InteractionTensionShear));
			SetColumnVisibility(myBoltsGridFr, myVm.BoltMaterialVisible, nameof(BoltCheckResDataVM.BoltAssemblyName));
			SetColumnVisibility(myBoltsGridFr, myVm.IsDetailing, nameof(BoltCheckResDataVM.Detailing));
			SetColumnVisibility(myBoltsGridFr, myVm.IsBoltShearAvailable && myVm.IsBp, nameof(BoltCheckResDataVM.InteractionTensionShearAnchor));
		}

		/// <summary>
		/// Runs the managed cleanup and tells the runtime that no finalizer call is needed for this
		/// instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The disposing path removes the view model subscription, so the view model stops calling
		/// back into this control. It then detaches each grid's list and sets some grid fields to
		/// null.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				myVm.PropertyChanged -= MyVm_PropertyChanged;

				myBoltsGrid.DiViewModelList = null;
				myBoltTimberGrid.DiViewModelList = null;
				myBoltsGridInfo.DiViewModelList = null;
				myBoltsAnchorGrid.DiViewModelList = null;
				myBoltsAnchorGridInfo.DiViewModelList = null;
				myPreBoltsGrid.DiViewModelList = null;
				myPlatesGrid.DiViewModelList = null;
				myPlatesGridInfo.DiViewModelList = null;
				myWeldsGrid.DiViewModelList = null;
				myWeldsGridInfo.DiViewModelList = null;
				myBucklingGrid.DiViewModelList = null;
				myStiffnessGridAxial.DiViewModelList = null;
				myStiffnessGrid.DiViewModelList = null;
				myShearResistanceGrid.DiViewModelList = null;
				myShearResistanceGridInfo.DiViewModelList = null;
				myAnalysisGrid.DiViewModelList = null;
				myConcreteBlockGrid.DiViewModelList = null;
				myBoltsAnchorCompressionGrid.DiViewModelList = null;
				myPlatesDeformationGrid.DiViewModelList = null;

				// These fields are set to null only after their lists were detached above, because
				// the detach needs the field to be non-null.
				myBoltsGrid = null;
				myBoltsGridInfo = null;
				myBoltsAnchorGrid = null;
				myBoltsAnchorGridInfo = null;
				myTotalCapacityGrid.DiViewModelList = null;
				myBoltsAnchorCompressionGrid = null;
				myBoltTimberGrid = null;
			}
			disposed = true;
		}

		/// <summary>
		/// Thin wrapper so each call in this class states the grid, the visibility flag and the
		/// column property name.
		/// </summary>
		private void SetColumnVisibility(RadGridView radGridView, bool isVisible, string itemName)
		{
			VisibilityManager.SetColumnVisibility(radGridView, isVisible, itemName);
		}

		/// <summary>
		/// Public, and takes any number of grids, so one list of property names can be applied to
		/// several grids in a single call.
		/// </summary>
		public void SetColumnVisibilityByAnchorageCalculationType(IList<string> visiblePropNames, params RadGridView[] radGridViews)
		{
			VisibilityManager.SetColumnVisibilityByAnchorageCalculationType(visiblePropNames, radGridViews);
		}

		/// <summary>
		/// Passes grid sorting state changes on to VisibilityManager unchanged.
		/// </summary>
		private void OnSortingStateChanged(object sender, Telerik.Windows.RadRoutedPropertyChangedEventArgs<SortingState> e)
		{
			VisibilityManager.OnSortingStateChanged(sender, e);
		}
	}
}
