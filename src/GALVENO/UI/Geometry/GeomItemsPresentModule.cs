/*
 * Registers, each under a string name, the WPF Control that edits a geometry shape, cell or
 * opening type, so a caller can resolve an editor from the full type name of the object being
 * edited. RegisterTypes fills the Unity container given to the constructor, not the Prism registry
 * passed to it. Several shape names share one control class. OnInitialized does nothing, so these
 * registrations are the module's whole effect.
 */
using CI.DataModel.EC.Geometry.Shapes.Bridge;
using CI.DataModel.EC.Geometry.Shapes.Composite;
using CI.DataModel.EC.Geometry.Shapes.Concrete;
using CI.DataModel.ECtoModel.Convertors.EC.Geometry;
using CI.DataModel.ECtoModel.Convertors.Structure;
using CI.DataModel.UI.UserControls;
using CI.DataModel.UI.UserControls.Steel;
using CI.Geometry2D;
using CI.Presentation2D.Settings;
using CI.SceneDrw2D;
using GALVENO.UI.Geometry;
using GALVENO.UI.Geometry.Shapes;
using GALVENO.UI.Presentation.Beam;
using GALVENO.UI.Presentation2D.CrossSection;
using Prism.Ioc;
using Prism.Modularity;
using System.Windows.Controls;
using System.Windows.Media;
using Unity;
using Unity.Builder;
using Unity.Extension;

namespace GALVENO.UI.Geometry
{
	public class GeomItemsPresentModule : IModule
    {
        /// <summary>
        /// Unity container supplied at construction; every editor mapping is added to it.
        /// </summary>
        private readonly IUnityContainer container;

		//// you can register type with type name, type is resolved by previous conversion name to type!
		public GeomItemsPresentModule(IUnityContainer container)
        {
            // The container must be set before RegisterTypes runs, because that method uses only
            // this field.
            this.container = container;
		}
		/// <summary>
		/// Nothing runs after initialization; all the work happens during type registration.
		/// </summary>
		public void OnInitialized(IContainerProvider containerProvider)
        {
		}

		public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // containerRegistry is ignored; registration goes through the stored Unity container
            // instead.
            RegisterViewsAndServices();
		}

		protected void RegisterViewsAndServices()
        {
			// Each call maps the base type Control plus a name to a concrete control. For example,
			// resolving Control with the name CI.Geometry2D.Rectangle2D yields a RectangleControl.
			// A name with no mapping here gets no editor from this module.
			container.RegisterType<Control, GeneralShapeControl>("CI.Geometry2D.Region2D");
			container.RegisterType<Control, RectangleControl>("CI.Geometry2D.Rectangle2D");
            container.RegisterType<Control, ShapeTControl>("CI.Geometry2D.ShapeT");
            container.RegisterType<Control, ShapeTTopFlangeHaunchControl>("CI.Geometry2D.ShapeT1");
            container.RegisterType<Control, ShapeTWallHaunchControl>("CI.Geometry2D.ShapeT2");
            container.RegisterType<Control, ShapeTrevControl>("CI.Geometry2D.ShapeTrev");
            container.RegisterType<Control, ShapeTrevBottomFlangeHaunchControl>("CI.Geometry2D.ShapeTrev1");
            container.RegisterType<Control, ShapeTrevWallHaunchControl>("CI.Geometry2D.ShapeTrev2");
            container.RegisterType<Control, ShapeIControl>("CI.Geometry2D.ShapeI");
            // The name ShapeL maps to ShapeLrControl, while ShapeLl maps to ShapeLlControl.
            container.RegisterType<Control, ShapeLrControl>("CI.Geometry2D.ShapeL");
            container.RegisterType<Control, ShapeLlControl>("CI.Geometry2D.ShapeLl");
            container.RegisterType<Control, ShapeOControl>("CI.Geometry2D.ShapeO");
            container.RegisterType<Control, ShapeOHollowControl>("CI.Geometry2D.ShapeOHollow");
            container.RegisterType<Control, ShapeOvalControl>("CI.Geometry2D.ShapeOval");
			// Steel channel is the only mapping here whose key lies in the
			// CI.Geometry2D.Shapes.Steel namespace.
			container.RegisterType<Control, ShapeSteelChannelControl>("CI.Geometry2D.Shapes.Steel.CssSteelChannel");
            // The slab, compression-member and two-way-slab rectangle names all reuse
            // RectangleControl, the same editor as CI.Geometry2D.Rectangle2D.
            container.RegisterType<Control, RectangleControl>("CI.Geometry2D.Rectangle2DSlab");
            container.RegisterType<Control, RectangleControl>("CI.Geometry2D.Rectangle2DCompressionMember");
            container.RegisterType<Control, RectangleControl>("CI.Geometry2D.RectangleTwoWaySlab");
            container.RegisterType<Control, ShapeIbaseControl>("CI.Geometry2D.ShapeIBase");
            container.RegisterType<Control, RectOnTrapezoidSheetControl>("CI.Geometry2D.RectOnTrapezoidSheet");
            container.RegisterType<Control, RectOnTrapezoidSheetNegControl>("CI.Geometry2D.RectOnTrapezoidSheetNeg");
            // The ShapeTT and ShapeTT1 names map to the double-T controls.
            container.RegisterType<Control, ShapeDoubleTControl>("CI.Geometry2D.ShapeTT");
            container.RegisterType<Control, ShapeDoubleT1Control>("CI.Geometry2D.ShapeTT1");
            container.RegisterType<Control, ShapeTchamfer1Control>("CI.Geometry2D.ShapeTChamfer1");
            container.RegisterType<Control, ShapeTchamfer2Control>("CI.Geometry2D.ShapeTChamfer2");
            container.RegisterType<Control, ShapeRectHollowControl>("CI.Geometry2D.Rectangle2DHollow");
            container.RegisterType<Control, ShapeUControl>("CI.Geometry2D.ShapeU");
            container.RegisterType<Control, ShapeZControl>("CI.Geometry2D.ShapeZ");
            container.RegisterType<Control, ShapeSControl>("CI.Geometry2D.ShapeS");
            container.RegisterType<Control, ShapeTrapezoidControl>("CI.Geometry2D.Trapezoid1");

			// These keys name opening view-model types in the CI.UI.Geometry namespace rather than
			// Geometry2D shapes.
			container.RegisterType<Control, OpeningGeneralShapeControl>("CI.UI.Geometry.OpeningGeneralShapeVM");
            container.RegisterType<Control, OpeningRectangleControl>("CI.UI.Geometry.OpeningRectangleVM");
            container.RegisterType<Control, OpeningShapeOControl>("CI.UI.Geometry.OpeningShapeOVM");

			// The cell regions get controls that also draw a live cross-section preview on their
			// second tab.
			container.RegisterType<Control, CellOneControl>("CI.Geometry2D.CellOne");
            container.RegisterType<Control, CellTwoControl>("CI.Geometry2D.CellTwo");

			// Octagon and BeamShapeBox1 use controls that only bind the cloned region and expose a
			// picture path.
			container.RegisterType<Control, OctagonControl>("CI.Geometry2D.ShapeOctagon");
            container.RegisterType<Control, BeamShapeBoxControl>("CI.Geometry2D.BeamShapeBox");
            container.RegisterType<Control, BeamShapeBox1Control>("CI.Geometry2D.BeamShapeBox1");
            container.RegisterType<Control, BeamShapeRevUControl>("CI.Geometry2D.BeamShapeRevU");
            container.RegisterType<Control, BeamShapeIHaunchChamferAssymControl>("CI.Geometry2D.BeamShapeIHaunchChamferAssym");
            container.RegisterType<Control, BeamShapeIHaunchChamferControl>("CI.Geometry2D.BeamShapeIHaunchChamfer");
            container.RegisterType<Control, BeamShapeTrevChamferHaunchSControl>("CI.Geometry2D.BeamShapeTrevChamferHaunchS");
            container.RegisterType<Control, BeamShapeTrevChamferHaunchDControl>("CI.Geometry2D.BeamShapeTrevChamferHaunchD");
            // The composite beam shapes, from CompositeBeamTrapezoid through CompositeBeamTresT,
            // each map to a control with a matching name.
            container.RegisterType<Control, CompositeBeamTrapezoidControl>("CI.Geometry2D.CompositeBeamTrapezoid");
            container.RegisterType<Control, CompositeBeamBoxControl>("CI.Geometry2D.CompositeBeamBox");
            container.RegisterType<Control, CompositeBeamBox1Control>("CI.Geometry2D.CompositeBeamBox1");
            container.RegisterType<Control, CompositeBeamShapeChamfControl>("CI.Geometry2D.CompositeBeamShapeChamf");
            container.RegisterType<Control, CompositeBeamShapeChamfAssymControl>("CI.Geometry2D.CompositeBeamShapeChamfAssym");
            container.RegisterType<Control, CompositeBeamIgenTControl>("CI.Geometry2D.CompositeBeamIgenT");
            container.RegisterType<Control, CompositeBeamPlateControl>("CI.Geometry2D.CompositeBeamPlate");
            container.RegisterType<Control, CompositeBeamShapeIgenControl>("CI.Geometry2D.CompositeBeamShapeIgen");
            container.RegisterType<Control, CompositeBeamShapeITControl>("CI.Geometry2D.CompositeBeamShapeIT");
            container.RegisterType<Control, CompositeBeamShapeITAssymControl>("CI.Geometry2D.CompositeBeamShapeITAssym");
            container.RegisterType<Control, CompositeBeamTresTControl>("CI.Geometry2D.CompositeBeamTresT");
        }
	}
}
