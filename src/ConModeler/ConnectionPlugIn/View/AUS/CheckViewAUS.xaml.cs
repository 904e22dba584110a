/*
 * Keeps a tabbed view of check result tables in step with a TaskCheckVM view model, in both
 * directions. When the view model reports a new SelectedTable, the matching tab is selected. When
 * the user selects a tab, the handler writes the table kind and that list's current item id back
 * to the view model, then shows or hides grid columns from the view model's flags. Column work
 * goes either through VisibilityManager, one column at a time, or through a local pass that shows
 * exactly a named set. The view holds a PropertyChanged subscription on the view model from
 * construction until Dispose removes it.
 */
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TabControl;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Controls;
using SyneLin.WsBase;
using ConModeler.ConnectionPlugIn.Services.Contracts;
using ConModeler.ConnectionPlugIn._04_Check.View;
using ConModeler.ConnectionPlugIn._04_Check.Model;

namespace ConModeler.ConnectionPlugIn.View.AUS
{
    /// <summary>
    /// Interaction logic for CheckViewAUS.xaml
    /// </summary>
    public partial class CheckViewAUS : UserControl, IDisposable
    {
        /// <summary>
        /// Shared with the XAML as DataContext; every handler reads its flags and lists, and the
        /// tab handler writes SelectedTable and ActualItemTable to it.
        /// </summary>
        private readonly TaskCheckVM myVm;
        /// <summary>
        /// Set once by Dispose(bool), which makes every later Dispose call a no-op.
        /// </summary>
        private bool disposed = false;

        public CheckViewAUS(TaskCheckVM vm)
        {
            myVm = vm;
            // Subscribed before InitializeComponent, yet the handler writes to tab fields that the
            // XAML creates in that call, so a SelectedTable change raised before it would
            // dereference null tabs.
            myVm.PropertyChanged += MyVm_PropertyChanged;
            // DataContext is set before InitializeComponent, so bindings in the markup resolve
            // against vm as soon as they are created.
            this.DataContext = vm;
            InitializeComponent();


        }

        /// <summary>
        /// Maps each TypeTable value to one tab and selects it. Only the SelectedTable property is
        /// acted on; any other property name is ignored. A TypeTable value with no case here throws
        /// NotImplementedException from inside the event raise, so every table kind the view model
        /// can select needs a case.
        /// </summary>
        private void MyVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTable")
            {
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
                    case CheckSetupData.TypeTable.BoltTimber:
                        myBoltTimberTab.IsSelected = true;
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
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Opposite direction to MyVm_PropertyChanged. The first newly selected item is compared by
        /// reference with each tab, and the first match runs its branch. A tab not listed here, or
        /// one whose list on the view model is null, leaves the view model untouched. Most branches
        /// follow three steps in order: clear ActualItemTable to 0, set SelectedTable, then load
        /// that list's ActualId. This way the new table is never paired with the previous table's
        /// item id.
        /// </summary>
        private void RadTabControl_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            if (e.AddedItems[0] == myPlatesTab)
            {
                if (myVm.Plates != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Plate;
                    myVm.ActualItemTable = myVm.Plates.ActualId;
                    // Plates column rules put material and fatigue limit status on the main grid,
                    // and the two gamma columns and Cf on the info grid. LimitCheckStatus shows
                    // only when VisibilityTableFatigues is exactly Visible; Collapsed and Hidden
                    // both hide it.
                    SetColumnVisibility(myPlatesGrid, myVm.PlatesMaterialVisible, "MaterialName");
                    SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, "Gammaov");
                    SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, "Gammash");
                    SetColumnVisibility(myPlatesGridInfo, myVm.CfVisible, "Cf");
                    SetColumnVisibility(myPlatesGrid, myVm.VisibilityTableFatigues == Visibility.Visible, "LimitCheckStatus");
                }
            }
            else if (e.AddedItems[0] == myPlatesTabFr)
            {
                if (myVm.Plates != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.PlateFire;
                    myVm.ActualItemTable = myVm.Plates.ActualId;
                    SetColumnVisibility(myPlatesGridFr, myVm.PlatesMaterialVisible, "MaterialName");
                    SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, "Gammaov");
                    SetColumnVisibility(myPlatesGridInfo, myVm.PlatesMaterialGamaVisible, "Gammash");
                    // The fire tab shares myPlatesGridInfo with the plain plates tab. The other
                    // columns are set on the fire grid itself.
                    SetColumnVisibility(myPlatesGridFr, myVm.CfVisible, "Cf");

                    SetColumnVisibility(myPlatesGridFr, myVm.VisibilityTableFatigues == Visibility.Visible, "LimitCheckStatus");

                }
            }
            else if (e.AddedItems[0] == myPlatesDeformationTab)
            {
                // Unlike most branches, plate deformation only switches SelectedTable.
                // ActualItemTable keeps whatever value the previous tab left, and no columns are
                // changed.
                if (myVm.PlatesDeformation != null)
                {
                    myVm.SelectedTable = CheckSetupData.TypeTable.PlateDeformation;
                }
            }
            else if (e.AddedItems[0] == myBoltsTab)
            {
                if (myVm.Bolts != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Bold;
                    myVm.ActualItemTable = myVm.Bolts.ActualId;
                    // The pretension tab reuses these same bolt column rules.
                    SetColumnVisibility_Bolts();
                }
            }
            else if (e.AddedItems[0] == myBoltsTabFr)
            {
                if (myVm.Bolts != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.BoltFire;
                    myVm.ActualItemTable = myVm.Bolts.ActualId;
                    SetColumnVisibility_BoltsFire();
                }
            }
            else if (e.AddedItems[0] == myBoltTimberTab)
            {
                // The guard tests BoltsTimber, the list the id below is read from.
                if (myVm.BoltsTimber != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.BoltTimber;
                    myVm.ActualItemTable = myVm.BoltsTimber.ActualId;
                }
            }
            else if (e.AddedItems[0] == myBoltsTab_anchors)
            {
                // Entered when either anchor list exists. ActualItemTable is only loaded from
                // BoltsAnchor, so with just a compression list it stays 0.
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
            else if (e.AddedItems[0] == myBoltsTab_pretension)
            {
                if (myVm.PreBolts != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.PreBold;
                    if (myVm.BoltsAnchor != null)
                    {
                        myVm.ActualItemTable = myVm.BoltsAnchor.ActualId;
                    }
                    // Shares the bolt column rules, which also set Detailing on myPreBoltsGrid.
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
                    // The strain flag drives both PlasticStrain and PlasticCapacity, so those two
                    // columns are always shown or hidden together.
                    SetColumnVisibility(myWeldsGrid, myVm.WeldMaterialVisible, "MaterialName");
                    SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
                    SetColumnVisibility(myWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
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
                    // Same three weld columns as the plain weld tab, applied to the fire grid;
                    // after them only Detailing is set.
                    SetColumnVisibility(myWeldsGridFr, myVm.WeldMaterialVisible, "MaterialName");
                    SetColumnVisibility(myWeldsGridFr, myVm.WeldStrainVisible, "PlasticStrain");
                    SetColumnVisibility(myWeldsGridFr, myVm.WeldStrainVisible, "PlasticCapacity");
                    SetColumnVisibility_WeldsFire();


                }
            }
            else if (e.AddedItems[0] == myCBlocksTab)
            {
                // Concrete block, timber bolt, stiffness, axial stiffness, buckling, total
                // capacity and the fatigue weld-section, section, bolt and anchor tabs only sync
                // the table kind and item id. None of them change columns.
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
                    // Analysis has no ActualItemTable reset or load; only the solver message
                    // column is toggled.
                    myVm.SelectedTable = CheckSetupData.TypeTable.Analysis;
                    SetColumnVisibility(myAnalysisGrid, myVm.SolverMessageVisible, "Message");
                }
            }
            else if (e.AddedItems[0] == myShearResistanceTab)
            {
                if (myVm.BasePlateShear != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.BasePlateShear;
                    myVm.ActualItemTable = myVm.BasePlateShear.ActualId;
                    // The column set depends on IsAnyShearIron as read at the moment the tab is
                    // selected.
                    SetColumnVisivility_BasePlateShear();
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
                }
            }
            else if (e.AddedItems[0] == myBucklingTab)
            {
                if (myVm.Bucklings != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.Buckling;
                    myVm.ActualItemTable = myVm.Bucklings.ActualId;
                }
            }
            else if (e.AddedItems[0] == myTotalCapacityTab)
            {
                if (myVm.TotalCapacity != null)
                {
                    myVm.ActualItemTable = 0;
                    myVm.SelectedTable = CheckSetupData.TypeTable.TotalCapacity;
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
                    // The fatigue weld grid reuses the weld flags for its material and strain
                    // columns.
                    SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldMaterialVisible, "MaterialName");
                    SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticStrain");
                    SetColumnVisibility(myFatigueWeldsGrid, myVm.WeldStrainVisible, "PlasticCapacity");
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
        /// Column rules for the plain bolt grid and two sibling grids. Detailing is also set on the
        /// anchor grid and the pretension grid here, so it updates for both the bolts tab and the
        /// pretension tab. ConeBreakoutResistance needs both IsBp and IsConeBreakout; the anchor
        /// interaction needs shear available and IsBp.
        /// </summary>
        private void SetColumnVisibility_Bolts()
        {
            SetColumnVisibility(myBoltsGrid, myVm.IsBp && myVm.IsConeBreakout, "ConeBreakoutResistance");
            SetColumnVisibility(myBoltsGrid, myVm.IsBoltShearAvailable, "BoltShearForceString");
            SetColumnVisibility(myBoltsGrid, myVm.IsBoltShearAvailable, "UnityCheckShear");
            SetColumnVisibility(myBoltsGrid, myVm.IsBolts, "InteractionTensionShear");
            SetColumnVisibility(myBoltsGrid, myVm.BoltMaterialVisible, "BoltAssemblyName");
            SetColumnVisibility(myBoltsGrid, myVm.IsDetailing, "Detailing");
            SetColumnVisibility(myBoltsAnchorGrid, myVm.IsDetailing, "Detailing");
            SetColumnVisibility(myBoltsGrid, myVm.IsBoltShearAvailable && myVm.IsBp, "InteractionTensionShearAnchor");
            // BoltShearResistanceAnchor appears only on the info grid. It shows there under the
            // same condition as the anchor interaction column, and the next line forces it hidden
            // on the main grid.
            SetColumnVisibility(myBoltsGridInfo, myVm.IsBoltShearAvailable && myVm.IsBp, "BoltShearResistanceAnchor");
            SetColumnVisibility(myBoltsGrid, false, "BoltShearResistanceAnchor");
            SetColumnVisibility(myPreBoltsGrid, myVm.IsDetailing, "Detailing");

        }

        /// <summary>
        /// Mirrors SetColumnVisibility_Bolts on the fire grid alone. The info, anchor and
        /// pretension grids are not touched, so switching to the fire tab leaves them as they were.
        /// </summary>
        private void SetColumnVisibility_BoltsFire()
        {
            SetColumnVisibility(myBoltsGridFr, myVm.IsBp && myVm.IsConeBreakout, "ConeBreakoutResistance");
            SetColumnVisibility(myBoltsGridFr, myVm.IsBoltShearAvailable, "BoltShearForceString");
            SetColumnVisibility(myBoltsGridFr, myVm.IsBoltShearAvailable, "UnityCheckShear");
            SetColumnVisibility(myBoltsGridFr, myVm.IsBolts, "InteractionTensionShear");
            SetColumnVisibility(myBoltsGridFr, myVm.BoltMaterialVisible, "BoltAssemblyName");
            SetColumnVisibility(myBoltsGridFr, myVm.IsDetailing, "Detailing");
            SetColumnVisibility(myBoltsGridFr, myVm.IsBoltShearAvailable && myVm.IsBp, "InteractionTensionShearAnchor");
            SetColumnVisibility(myBoltsGridFr, false, "BoltShearResistanceAnchor");


        }


        /// <summary>
        /// Anchor columns are set first by the calculation types of the listed anchors, then by the
        /// standoff and lever-arm flags. For any column both passes touch, the flag calls win
        /// because they run last. The tension pair has opposite conditions, so exactly one of it
        /// shows. With IsLeverArm set and no standoff anchors, both shear resistance columns on the
        /// info grid hide and the lever-arm column on the main grid shows instead.
        /// </summary>
        private void SetColumnVisibility_Anchors()
        {
            // Collects the union of view property names over both anchor lists, in first-seen
            // order.
            List<string> viewProperties = new List<string>();
            AnchorageViewPropertiesCollector(viewProperties, myVm.BoltsAnchor);
            AnchorageViewPropertiesCollector(viewProperties, myVm.BoltsAnchorCompression);

            SetColumnVisibilityByAnchorageCalculationType(viewProperties, myBoltsAnchorGrid, myBoltsAnchorCompressionGrid, myBoltsAnchorGridInfo);

            SetColumnVisibility(myBoltsAnchorGridInfo, !myVm.AreStandoffAnchors, "BoltTensionResistance");
            SetColumnVisibility(myBoltsAnchorGridInfo, myVm.AreStandoffAnchors, "BoltTensionResistanceStandOffAnchor");
            SetColumnVisibility(myBoltsAnchorGridInfo, !myVm.IsLeverArm && !myVm.AreStandoffAnchors, "BoltShearResistanceAnchor");
            SetColumnVisibility(myBoltsAnchorGridInfo, myVm.AreStandoffAnchors, "BoltShearResistanceStandOffAnchor");
            SetColumnVisibility(myBoltsAnchorGrid, myVm.IsLeverArm, "BoltShearResistanceAnchorLeverArm");
            SetColumnVisibility(myBoltsAnchorGrid, myVm.IsDetailing, "Detailing");
            SetColumnVisibility(myBoltsAnchorCompressionGrid, myVm.IsDetailing, "Detailing");
        }

        /// <summary>
        /// Adds to viewProperties each property name reported by the anchorage calculation of every
        /// bolt in the list, when the name is not already present. A null wrapper, null inner list
        /// or empty list adds nothing. Example: if the first bolt reports A and B and the second
        /// reports B and C, the list ends as A, B, C.
        /// </summary>
        private void AnchorageViewPropertiesCollector(List<string> viewProperties, DiViewModelList<BoltCheckResDataVM> boltAnchor)
        {
            if (boltAnchor != null && boltAnchor.List != null && !(boltAnchor.List.Count == 0))
            {
                foreach (BoltCheckResDataVM boltCheckResVm in boltAnchor.List)
                {
                    // The clone of the wrapped source is cast straight to IAnchorCheckResData, so
                    // a bolt whose source does not implement it throws InvalidCastException here.
                    IAnchorCheckResData anchorWs = (IAnchorCheckResData)boltCheckResVm.Wrapper.CloneSource();
                    PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes.IAnchorageCalculation anchorageCalc = myVm.AnchorageTypeFactory.GetAnchorageCalculation(anchorWs);
                    // Materialised with ToList before AddRange, so viewProperties is not changed
                    // while Any is still reading it.
                    IList<string> calcTypeVisableVm = (
                        from p in anchorageCalc.GetViewProperties()
                        where !viewProperties.Any(v => v.Equals(p))
                        select p).ToList();

                    viewProperties.AddRange(calcTypeVisableVm);
                }
            }
        }

        private void SetColumnVisibility_Welds()
        {
            SetColumnVisibility(myWeldsGrid, myVm.IsDetailing, "Detailing");
        }

        private void SetColumnVisibility_WeldsFire()
        {
            SetColumnVisibility(myWeldsGridFr, myVm.IsDetailing, "Detailing");
        }


        /// <summary>
        /// Picks one of two fixed column sets for the shear grid: lug and cone breakout values when
        /// IsAnyShearIron is set, friction values otherwise. Both lists repeat Status, Name,
        /// LoadCase and UnityCheck, because the show-exactly overload hides every SyneLin column
        /// left out.
        /// </summary>
        private void SetColumnVisivility_BasePlateShear()
        {
            if (myVm.IsAnyShearIron)
            {
                SetColumnVisibility(myShearResistanceGrid,
                    "Status",
                    "Name",
                    "LoadCase",
                    "ShearLugForce",
                    "ShearLugProjectionArea",
                    "AvcConeBreakoutArea",
                    "Pbr",
                    "Vcb",
                    "UnityCheck");
            }
            else
            {
                SetColumnVisibility(myShearResistanceGrid,
                    "Status",
                    "Name",
                    "LoadCase",
                    "V",
                    "Nsd",
                    "FrictionCoefficient",
                    "Vr",
                    "UnityCheck");
            }
        }

        /// <summary>
        /// Overload resolution decides which pass runs. A call whose second argument is a bool
        /// binds to the single-column overload that delegates to VisibilityManager, while a call
        /// passing only strings binds here. Matching uses whole-string Equals: a column bound to Vr
        /// stays hidden when the list holds V but not Vr.
        /// </summary>
        private void SetColumnVisibility(Telerik.Windows.Controls.RadGridView radGridView, params string[] visiblePropNames)
        {
            // Shows exactly the named columns. Every SyneLin column whose binding path, or header,
            // is not in visiblePropNames is hidden, so callers must list all columns they want,
            // including Status, Name and LoadCase.
            foreach (var column in radGridView.Columns)
            {
                // Columns of any other type are always left visible, so only SyneLin data and
                // convert columns take part in the name match.
                column.IsVisible = false;
                if (column is SyneLin.Controls.GridViewDataColumn)
                {
                    var dc = column as SyneLin.Controls.GridViewDataColumn;
                    if (((GridViewBoundColumnBase)dc).DataMemberBinding != null && ((GridViewBoundColumnBase)dc).DataMemberBinding.Path != null)
                    {
                        column.IsVisible = visiblePropNames.Any(p => p.Equals(((GridViewBoundColumnBase)dc).DataMemberBinding.Path.Path));
                    }
                    else
                    {
                        // Falls back to the header text. Header is dereferenced with ToString, so
                        // a data column with neither a binding path nor a header throws
                        // NullReferenceException.
                        column.IsVisible = visiblePropNames.Any(p => p.Equals(dc.Header.ToString()));
                    }
                }
                else if (column is SyneLin.Controls.GridViewConvertDataColumn)
                {
                    // A convert column has no header fallback: without a binding path it keeps the
                    // false set above and stays hidden.
                    var dc = column as SyneLin.Controls.GridViewConvertDataColumn;
                    if (((GridViewBoundColumnBase)dc).DataMemberBinding != null && ((GridViewBoundColumnBase)dc).DataMemberBinding.Path != null)
                    {
                        column.IsVisible = visiblePropNames.Any(p => p.Equals(((GridViewBoundColumnBase)dc).DataMemberBinding.Path.Path));
                    }
                }
                else
                    column.IsVisible = true;
            }
        }

        /// <summary>
        /// Dispose method of IDisposeable
        /// </summary>
        public void Dispose()
        {
            // Delegates to the private overload with disposing set to true.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs its body once, guarded by the disposed flag. Only the disposing path removes the
        /// PropertyChanged handler, which ends the view model's hold on this view through that
        /// event.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.myVm.PropertyChanged -= this.MyVm_PropertyChanged;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Single-column overload; the actual show or hide happens in VisibilityManager.
        /// </summary>
        private void SetColumnVisibility(RadGridView radGridView, bool isvisible, string itemName)
        {
            VisibilityManager.SetColumnVisibility(radGridView, isvisible, itemName);
        }

        /// <summary>
        /// Forwards the collected property names and all given grids to VisibilityManager in one
        /// call.
        /// </summary>
        private void SetColumnVisibilityByAnchorageCalculationType(IList<string> visiblePropNames, params RadGridView[] radGridViews)
        {
            VisibilityManager.SetColumnVisibilityByAnchorageCalculationType(visiblePropNames, radGridViews);
        }

        /// <summary>
        /// Passes sorting-state change events unchanged to VisibilityManager.
        /// </summary>
        private void OnSortingStateChanged(object sender, RadRoutedPropertyChangedEventArgs<SortingState> e)
        {
            VisibilityManager.OnSortingStateChanged(sender, e);
        }
    }
}
