/*
 * Registers, under string keys, which WPF controls, FlowDocument blocks and edit view models the
 * container builds for cross-section, material and prestress objects. The Prism entry points
 * Initialize and RegisterTypes both run the same registration routine against the Unity container
 * given to the constructor. The keys are shaped like full type names, and a single key can carry
 * several mappings because Unity keys each one by service type plus name. For example, the key
 * ending in CrossSection2Lt gives CrossSectionControl as a Control and NewEditPairLCssVM as a
 * NewEditCssVMBase.
 */
using Prism.Modularity;
using Prism.Ioc;
using Unity;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using GALVENO.UI.StructModel.Controls;

namespace GALVENO.UI.StructModel.Libraries
{
	using Windows = System.Windows;

	/// <summary>
	/// Module for rolled cross-sections
	/// </summary>
	public class LibrariesUIModule : IModule
	{
		/// <summary>
		/// Unity container that receives every registration in this class; RegisterTypes writes
		/// here too, not into the registry Prism passes in.
		/// </summary>
		private readonly IUnityContainer container;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="container"></param>
		public LibrariesUIModule(IUnityContainer container)
		{
			// Only stores the container; nothing is registered until Initialize or RegisterTypes
			// runs.
			this.container = container;
		}

		/// <summary>
		/// Initialize the cross-sections library UI
		/// </summary>
		public void Initialize()
		{
			// Does the same work as RegisterTypes. If both run, each named mapping is written
			// twice, and in Unity the second write replaces the first with the same target type,
			// so the result does not change.
			RegisterViewsAndServices();
		}

		/// <summary>
		/// Initializes the modules within the application.
		/// </summary>
		/// <param name="containerProvider">Provider of dependency indection container instances.</param>
		public void OnInitialized(IContainerProvider containerProvider)
		{
		}

		/// <summary>
		/// Method for registration modules
		/// </summary>
		/// <param name="containerRegistry">registration</param>
		public void RegisterTypes(IContainerRegistry containerRegistry)
		{
			// The containerRegistry argument is not used; all mappings go into the stored Unity
			// container.
			RegisterViewsAndServices();
		}

		#region

		/// <summary>
		/// Each service type and key pair appears once in this method, so the order of the calls
		/// does not affect the outcome. None of the calls gives a lifetime manager, so under
		/// Unity's default each resolve builds a new instance.
		/// </summary>
		protected void RegisterViewsAndServices()
		{
			// The component-list and single-component controls are keyed by view-model-style names
			// in the UI namespace, not by model names.
			container.RegisterType<Windows.Controls.Control, CssComponentsControl>("GALVENO.UI.StructModel.Libraries.CrossSection.CssComponentsViewModel");

			container.RegisterType<Windows.Controls.Control, CssComponentControl>("GALVENO.UI.StructModel.Libraries.CrossSection.CssComponentViewModel");

			// All sixteen model keys that follow map to one shared CrossSectionControl, so
			// changing that control changes the display of every one of these section kinds.
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSection");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSection2Uc");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSection2Uo");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSection2Lt");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSection2Lu");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSection2I");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBoxFl");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBoxWeb");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBox2I");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBox2U");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBox2U2PI");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBox2L");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBox4L");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionWeldedI");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionWeldedIAsym");
			container.RegisterType<Windows.Controls.Control, CrossSectionControl>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionWeldedT");

			// The three pair view models share one edit control. Each key matches the short type
			// name registered as a view model further down, with the CrossSection namespace prefix
			// added; for example NewEditPairLCssVM maps to CrossSection2UControlEditNew.
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.CrossSection2UControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditPairCssVM");
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.CrossSection2UControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditPairLCssVM");
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.CrossSection2UControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditPairICssVM");

			// Several keys share one edit view here. The keys for Box2U, Box2L and Box4L all map
			// to CrossSectionBox2IControlEditNew, and the key for WeldedT maps to
			// CrossSectionWeldedIControlEditNew.
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.View.CrossSectionRolledControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditRolledCssVM");
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.View.CrossSectionBoxFlControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditBoxFlCssVM");
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.View.CrossSectionBoxWebControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditBoxWebCssVM");
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.View.CrossSectionBox2IControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditBox2ICssVM");
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.View.CrossSectionBox2IControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditBox2UCssVM");
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.View.CrossSectionBox2U2PIControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditBox2U2PICssVM");
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.View.CrossSectionBox2IControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditBox2LCssVM");
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.View.CrossSectionBox2IControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditBox4LCssVM");
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.View.CrossSectionWeldedIAsymControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditWeldedIAsymCssVM");
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.View.CrossSectionWeldedIControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditWeldedICssVM");
			container.RegisterType<Windows.Controls.Control, CrossSectionEditNew.View.CrossSectionWeldedIControlEditNew>("GALVENO.UI.StructModel.Libraries.CrossSection.NewEditWeldedTCssVM");

			// These keys are model names, and each maps to the NewEditCssVMBase subtype that edits
			// that section. Open and closed double U (2Uo, 2Uc) share NewEditPairCssVM, and both
			// double L keys (2Lt, 2Lu) share NewEditPairLCssVM. Unlike the edit views above,
			// Box2U, Box2L, Box4L and WeldedT each get their own view model here.
			container.RegisterType<NewEditCssVMBase, NewEditPairCssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSection2Uo");
			container.RegisterType<NewEditCssVMBase, NewEditPairCssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSection2Uc");
			container.RegisterType<NewEditCssVMBase, NewEditPairLCssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSection2Lt");
			container.RegisterType<NewEditCssVMBase, NewEditPairLCssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSection2Lu");
			container.RegisterType<NewEditCssVMBase, NewEditPairICssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSection2I");
			// The plain rolled cross-section key and the two geometry keys further down all
			// resolve to NewEditRolledCssVM.
			container.RegisterType<NewEditCssVMBase, NewEditRolledCssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSection");
			container.RegisterType<NewEditCssVMBase, NewEditBoxFlCssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBoxFl");
			container.RegisterType<NewEditCssVMBase, NewEditBoxWebCssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBoxWeb");
			container.RegisterType<NewEditCssVMBase, NewEditBox2ICssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBox2I");
			container.RegisterType<NewEditCssVMBase, NewEditBox2UCssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBox2U");
			container.RegisterType<NewEditCssVMBase, NewEditBox2U2PICssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBox2U2PI");
			container.RegisterType<NewEditCssVMBase, NewEditBox2LCssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBox2L");
			container.RegisterType<NewEditCssVMBase, NewEditBox4LCssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionBox4L");
			container.RegisterType<NewEditCssVMBase, NewEditWeldedICssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionWeldedI");
			container.RegisterType<NewEditCssVMBase, NewEditWeldedIAsymCssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionWeldedIAsym");
			container.RegisterType<NewEditCssVMBase, NewEditWeldedTCssVM>("GALVENO.StructModel.Libraries.CrossSection.CrossSectionWeldedT");
			
			// These two keys are not cross-section model names, yet they reuse the rolled-section
			// view model, so any change to NewEditRolledCssVM affects them as well.
			container.RegisterType<NewEditCssVMBase, NewEditRolledCssVM>("GALVENO.Geometry2D.Rectangle2DMPRL");
			container.RegisterType<NewEditCssVMBase, NewEditRolledCssVM>("GALVENO.Geometry2D.ShapeOMPRL");

			#region Material - Concrete: EC2

			// Each EC2 material key gets a Control presenter here and a Block of the same name
			// just below. The steel key uses the EN1993 presenter, which the SIA steel key also
			// uses.
			container.RegisterType<Windows.Controls.Control, Material.Ec2.MatConcreteEc2Presenter>("GALVENO.StructModel.Libraries.Material.ECEN.MatConcreteECEN");
			container.RegisterType<Windows.Controls.Control, Material.Ec2.MatReinforcementEc2Presenter>("GALVENO.StructModel.Libraries.Material.ECEN.MatReinforcementECEN");
			container.RegisterType<Windows.Controls.Control, Material.Ec2.MatPrestressSteelEc2Presenter>("GALVENO.StructModel.Libraries.Material.ECEN.MatPrestressSteelECEN");
			container.RegisterType<Windows.Controls.Control, Material.EN1993.MatSteelENPresenter>("GALVENO.StructModel.Libraries.Material.ECEN.MatSteelECEN");

			// Block is the WPF FlowDocument element type, which is separate from the Control
			// mappings that share these keys. In this method only these three EC2 keys and the
			// GFRP reinforcement key get a Block mapping, and EC2 steel gets none.
			container.RegisterType<Windows.Documents.Block, Material.Ec2.MatConcreteEc2Block>("GALVENO.StructModel.Libraries.Material.ECEN.MatConcreteECEN");
			container.RegisterType<Windows.Documents.Block, Material.Ec2.MatReinforcementEc2Block>("GALVENO.StructModel.Libraries.Material.ECEN.MatReinforcementECEN");
			container.RegisterType<Windows.Documents.Block, Material.Ec2.MatPrestressSteelEc2Block>("GALVENO.StructModel.Libraries.Material.ECEN.MatPrestressSteelECEN");

			#endregion

			#region Material - Concrete: SIA262

			// The SIA keys get Control presenters only. The SIA steel key maps to the same EN1993
			// presenter type as the EC2 steel key.
			container.RegisterType<Windows.Controls.Control, Material.SIA.MatConcreteSIAPresenter>("GALVENO.StructModel.Libraries.Material.SIA.MatConcreteSIA");
			container.RegisterType<Windows.Controls.Control, Material.SIA.MatReinforcementSIAPresenter>("GALVENO.StructModel.Libraries.Material.SIA.MatReinforcementSIA");
			container.RegisterType<Windows.Controls.Control, Material.SIA.MatPrestressSteelSIAPresenter>("GALVENO.StructModel.Libraries.Material.SIA.MatPrestressSteelSIA");
			container.RegisterType<Windows.Controls.Control, Material.EN1993.MatSteelENPresenter>("GALVENO.StructModel.Libraries.Material.SIA.MatSteelSIA");

			#endregion

			#region Prestress

			// One stressing-bed presenter is registered for each standard, EC2 and SIA, each under
			// its own model key.
			container.RegisterType<Windows.Controls.Control, Prestress.Ec2.StressingBedEc2Presenter>("GALVENO.StructModel.Libraries.Prestress.StressingBedEc2");
			container.RegisterType<Windows.Controls.Control, Prestress.SIA.StressingBedSIAPresenter>("GALVENO.StructModel.Libraries.Prestress.StressingBedSIA");

			// This key names a view model in the UI namespace rather than a model class, following
			// the same pattern as the edit controls.
			container.RegisterType<Windows.Controls.Control, Material.Ec2.RelaxationTableEc2Control>("GALVENO.UI.StructModel.Libraries.Material.Ec2.RelaxationTableEc2VM");

			#endregion

			#region Material GFRP

			// GFRP concrete gets only a Control mapping, with no Block.
			container.RegisterType<Windows.Controls.Control, Material.GFRP.MatConcreteGFRPPresenter>
				("GALVENO.StructModel.Libraries.Material.GFRP.MatConcreteGFRP");

			container.RegisterType<Windows.Controls.Control, Material.GFRP.MatReinforcementGFRPPresenter>
				("GALVENO.StructModel.Libraries.Material.GFRP.MatReinforcementGFRP");

			// This Block uses the same key as the GFRP reinforcement presenter above, so one key
			// resolves to a presenter or a block depending on which service type is requested.
			container.RegisterType<Windows.Documents.Block, Material.GFRP.MatReinforcementGFRPBlock>
				("GALVENO.StructModel.Libraries.Material.GFRP.MatReinforcementGFRP");

			#endregion
		}

		#endregion
	}
}
