/*
 * Defines the contents of a cross-section picker dialog as two static read-only tables: one of
 * tabs and one of shape buttons. Each button names its tab through a CssDialogTabs value, and that
 * enum value is the only link between the two arrays; nothing here filters or groups them. Most
 * buttons take their identity and label from a shape class's static Id and TypeName members. Two
 * buttons take a localized resource string as their label instead, and one of those also uses the
 * local GeneralConcreteCss Guid as its Id. All values are built once, when the type is first used,
 * and are kept for the rest of the process.
 */
using PrideZa.CssData.Shapes;
using System;

namespace PrideZa.LibItemsInProjectEditor.ViewModels
{
    /// <summary>
    /// Holds no instance state, only static readonly fields, and their initializers run in the
    /// order they are written. Readonly only stops the array references from being reassigned. The
    /// array elements stay writable, so any caller that replaces an entry changes it for every
    /// other reader of Tabs or Buttons.
    /// </summary>
    public static class CssDialogData
    {
        /// <summary>
        /// A Guid with no shape class behind it in this file, used as the Id of the last
        /// advanced-concrete button. It must stay declared above Buttons, because static
        /// initializers run from top to bottom; if it were moved below, Buttons would capture
        /// Guid.Empty. Guid.Parse throws FormatException on malformed text. Inside a static
        /// initializer that failure would surface as a TypeInitializationException on the first
        /// access to any member of this class, so Tabs and Buttons would become unusable too.
        /// </summary>
        public static readonly Guid GeneralConcreteCss = Guid.Parse("7cd10851-28b7-4212-887F-b0e2d23ba13d");
        /// <summary>
        /// Eight entries, one for each CssDialogTabs value that Buttons uses, in the order written
        /// here. Each entry pairs the enum value with a localized caption and a string identifier.
        /// A button added under a new tab value needs a matching entry here, or no tab record will
        /// describe it. Captions are read from the resource properties once, during type
        /// initialization; the value returned at that moment is stored and never read again.
        /// </summary>
        public static readonly CssDialogTab[] Tabs =
        [
            new(CssDialogTabs.ConcreteBasic, PrideZa.Translation.Resources.CssTypeNavigator_basic, "concreteBasicTab"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.Translation.Resources.CssTypeNavigator_advanced, "concreteAdvancedTab"),
            new(CssDialogTabs.SteelRolled, PrideZa.Translation.Resources.CssTypeNavigator_rolled, "steelRolledTab"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.Translation.Resources.CssTypeNavigator_rolled_c, "steelWeldedComposedTab"),
            new(CssDialogTabs.ColdFormed, PrideZa.Translation.Resources.CssTypeNavigator_coldformed, "coldFormedTab"),
            new(CssDialogTabs.Composite, PrideZa.Translation.Resources.CssTypeNavigator_composite, "compositeTab"),
            new(CssDialogTabs.DRD, PrideZa.Translation.Resources.CssTypeNavigator_drdCss, "drdTab"),
            new(CssDialogTabs.Timber, PrideZa.Translation.Resources.CssTypeNavigator_timber, "timberTab"),
        ];
        public static readonly CssDialogButton[] Buttons =
        [
            // BASIC CONCRETE
            new(CssDialogTabs.ConcreteBasic, ShapeConcreteRectangle.Id, ShapeConcreteRectangle.TypeName, "Geom/REC.png"),
            new(CssDialogTabs.ConcreteBasic, ShapeConcreteO.Id, ShapeConcreteO.TypeName, "Geom/CIRC.png"),
            new(CssDialogTabs.ConcreteBasic, ShapeConcreteI.Id, ShapeConcreteI.TypeName, "Geom/ISHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, ShapeConcreteT.Id, ShapeConcreteT.TypeName, "Geom/TSHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, ShapeConcreteTInverted.Id, ShapeConcreteTInverted.TypeName, "Geom/TSHAPE-.png"),
            new(CssDialogTabs.ConcreteBasic, ShapeConcreteL.Id, ShapeConcreteL.TypeName, "Geom/LSHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, ShapeConcreteLInverted.Id, ShapeConcreteLInverted.TypeName, "Geom/LSHAPE-.png"),
            new(CssDialogTabs.ConcreteBasic, ShapeConcreteS.Id, ShapeConcreteS.TypeName, "Geom/SSHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, ShapeConcreteZ.Id, ShapeConcreteZ.TypeName, "Geom/ZSHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, ShapeConcreteU.Id, ShapeConcreteU.TypeName, "Geom/USHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, ShapeConcreteRectangleHollow.Id, ShapeConcreteRectangleHollow.TypeName, "Geom/ROSHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, ShapeConcreteOHollow.Id, ShapeConcreteOHollow.TypeName, "Geom/OSHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, ShapeConcreteOval.Id, ShapeConcreteOval.TypeName, "Geom/OVALSHAPE.png"),

            // ADVANCED CONCRETE
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteIHaunched.Id, ShapeConcreteIHaunched.TypeName, "Bridge/BeamShapeIgen.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteTChamfer1.Id, ShapeConcreteTChamfer1.TypeName, "Bridge/BeamShapeTChamf1.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteTChamfer2.Id, ShapeConcreteTChamfer2.TypeName, "Bridge/BeamShapeTChamf2.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteTrapezoid.Id, ShapeConcreteTrapezoid.TypeName, "Bridge/BeamShapeTrapezoid.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteTrev1.Id, ShapeConcreteTrev1.TypeName, "Bridge/BeamShapeTrev1.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteTrev2.Id, ShapeConcreteTrev2.TypeName, "Bridge/BeamShapeTrev2.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteTT.Id, ShapeConcreteTT.TypeName, "Bridge/BeamShapeTT.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteTT1.Id, ShapeConcreteTT1.TypeName, "Bridge/BeamShapeTT1.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteT1.Id, ShapeConcreteT1.TypeName, "Bridge/BeamShapeTtfh.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteT2.Id, ShapeConcreteT2.TypeName, "Bridge/BeamShapeTwh.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteBox.Id, ShapeConcreteBox.TypeName, "Composite/BeamShapeBoxWs.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteBox1.Id, ShapeConcreteBox1.TypeName, "Composite/BeamShapeBox1Ws.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteRevU.Id, ShapeConcreteRevU.TypeName, "Composite/BeamShapeRevUWs.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteIHaunchChamferAsym.Id, ShapeConcreteIHaunchChamferAsym.TypeName, "Composite/BeamShapeIHaunchChamferAssymWs.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteRectOnTrapezoidSheet.Id, ShapeConcreteRectOnTrapezoidSheet.TypeName, "Geom/SlabOnTrapezoidSheet.png"),
            new(CssDialogTabs.ConcreteAdvanced, ShapeConcreteRectOnTrapezoidSheetNeg.Id, ShapeConcreteRectOnTrapezoidSheetNeg.TypeName, "Geom/SlabOnTrapezoidSheetNeg.png"),
            new(CssDialogTabs.ConcreteAdvanced, GeneralConcreteCss, PrideZa.Translation.Resources.CssTypeNavigator_gcssC, "Gcss/Gcss_concrete.png"),

            // ROLLED SECTIONS
            new(CssDialogTabs.SteelRolled, ShapeSteelI.Id, ShapeSteelI.TypeName, "Rolled/ISection.png", "cssRolledIBtn"),
            new(CssDialogTabs.SteelRolled, ShapeSteelChannel.Id, ShapeSteelChannel.TypeName, "Rolled/Channel.png", "cssRolledCBtn"),
            new(CssDialogTabs.SteelRolled, ShapeSteelAngle.Id, ShapeSteelAngle.TypeName, "Rolled/Angle.png", "cssRolledAngleBtn"),
            new(CssDialogTabs.SteelRolled, ShapeSteelRectangularHollow.Id, ShapeSteelRectangularHollow.TypeName, "Rolled/SquareHollow.png", "cssRolledSquareHollowBtn"),
            new(CssDialogTabs.SteelRolled, ShapeSteelCircularHollow.Id, ShapeSteelCircularHollow.TypeName, "Rolled/CircularHollow.png", "cssRolledCircHollowBtn"),
            new(CssDialogTabs.SteelRolled, ShapeSteelRectangle.Id, ShapeSteelRectangle.TypeName, "Rolled/WideFlatPlate.png", "cssRolledPlateBtn"),
            new(CssDialogTabs.SteelRolled, ShapeSteelTICut.Id, ShapeSteelTICut.TypeName, "Rolled/TICut.png", "cssTIbtn"),
            new(CssDialogTabs.SteelRolled, ShapeSteelT.Id, ShapeSteelT.TypeName, "Rolled/RolledT.png", "cssTbtn"),
            new(CssDialogTabs.SteelRolled, ShapeSteelRound.Id, ShapeSteelRound.TypeName, "Rolled/STEELCIRCLE.png", "cssCircleSteelBtn"),

            // WELDED/COMPOSED SECTIONS
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelPairI.Id, ShapeSteelPairI.TypeName, "Pair/_2I.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelPairUo.Id, ShapeSteelPairUo.TypeName, "Pair/_2Uo.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelPairUc.Id, ShapeSteelPairUc.TypeName, "Pair/_2Uc.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelPairLt.Id, ShapeSteelPairLt.TypeName, "Pair/_2Lt.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelPairLu.Id, ShapeSteelPairLu.TypeName, "Pair/_2Lu.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelWeldedI.Id, ShapeSteelWeldedI.TypeName, "Welded/Iw.png", "IwBtn"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelWeldedIAsym.Id, ShapeSteelWeldedIAsym.TypeName, "Welded/Iwn.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelWeldedT.Id, ShapeSteelWeldedT.TypeName, "Welded/Tw.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelBoxFl.Id, ShapeSteelBoxFl.TypeName, "Box/BoxFl.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelBoxWeb.Id, ShapeSteelBoxWeb.TypeName, "Box/BoxWeb.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelBox2I.Id, ShapeSteelBox2I.TypeName, "Box/Box2I.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelBox2U.Id, ShapeSteelBox2U.TypeName, "Box/Box2U.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelBox2L.Id, ShapeSteelBox2L.TypeName, "Box/Box2L.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelBox4L.Id, ShapeSteelBox4L.TypeName, "Box/Box4L.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelBoxDelta.Id, ShapeSteelBoxDelta.TypeName, "Box/BoxDelta.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelBoxTriangle.Id, ShapeSteelBoxTriangle.TypeName, "Box/BoxTriangle.png"),
            new(CssDialogTabs.SteelWeldedComposed, ShapeSteelGcss.Id, ShapeSteelGcss.TypeName, "Gcss/Gcss_steel.png", "GeneeralSteelCss"),

            // COLD FORMED SECTIONS
            new(CssDialogTabs.ColdFormed, ShapeThinWalledOmega.Id, ShapeThinWalledOmega.TypeName, "ColdFormed/CFOmega.png"),
            new(CssDialogTabs.ColdFormed, ShapeThinWalledC.Id, ShapeThinWalledC.TypeName, "ColdFormed/CFC.png"),
            new(CssDialogTabs.ColdFormed, ShapeThinWalledCp.Id, ShapeThinWalledCp.TypeName, "ColdFormed/CFCp.png"),
            new(CssDialogTabs.ColdFormed, ShapeThinWalledL.Id, ShapeThinWalledL.TypeName, "ColdFormed/CFL.png"),
            new(CssDialogTabs.ColdFormed, ShapeThinWalledLgen.Id, ShapeThinWalledLgen.TypeName, "ColdFormed/CFLgen.png"),
            new(CssDialogTabs.ColdFormed, ShapeThinWalledZ.Id, ShapeThinWalledZ.TypeName, "ColdFormed/CFZ.png"),
            new(CssDialogTabs.ColdFormed, ShapeThinWalledRegPolygon.Id, ShapeThinWalledRegPolygon.TypeName, "ColdFormed/CFRegPolygon.png"),
            new(CssDialogTabs.ColdFormed, ShapeThinWalledSigma.Id, ShapeThinWalledSigma.TypeName, "ColdFormed/CFSigma.png"),
            new(CssDialogTabs.ColdFormed, ShapeThinWalledU.Id, ShapeThinWalledU.TypeName, "ColdFormed/CFU.png"),
            new(CssDialogTabs.ColdFormed, ShapeThinWalledZed.Id, ShapeThinWalledZed.TypeName, "ColdFormed/CFZed.png"),
            new(CssDialogTabs.ColdFormed, ShapeThinWalledRectangularHollow.Id, ShapeThinWalledRectangularHollow.TypeName, "ColdFormed/CFRhs.png"),
            new(CssDialogTabs.ColdFormed, ShapeSteelCircularHollow.Id, ShapeSteelCircularHollow.TypeName, "Rolled/CircularHollow.png"),
            new(CssDialogTabs.ColdFormed, ShapeThinWalled2Co.Id, ShapeThinWalled2Co.TypeName, "ColdFormed/CF2Co.png"),
            new(CssDialogTabs.ColdFormed, ShapeThinWalled2Cpo.Id, ShapeThinWalled2Cpo.TypeName, "ColdFormed/CF2Cpo.png"),
            new(CssDialogTabs.ColdFormed, ShapeThinWalledGeneral.Id, ShapeThinWalledGeneral.TypeName, "ColdFormed/CFGeneral.png"),

            // COMPOSITE SECTIONS
            new(CssDialogTabs.Composite, ShapeConcreteCompositeBox.Id, ShapeConcreteCompositeBox.TypeName, "Composite/CompositeBeamBoxWs.png"),
            new(CssDialogTabs.Composite, ShapeConcreteCompositeBox1.Id, ShapeConcreteCompositeBox1.TypeName, "Composite/CompositeBeamBox1Ws.png"),
            new(CssDialogTabs.Composite, ShapeConcreteCompositeIgenT.Id, ShapeConcreteCompositeIgenT.TypeName, "Composite/CompositeBeamIgenTWs.png"),
            new(CssDialogTabs.Composite, ShapeConcreteCompositePlate.Id, ShapeConcreteCompositePlate.TypeName, "Composite/CompositeBeamPlateWs.png"),
            new(CssDialogTabs.Composite, ShapeConcreteCompositeChamf.Id, ShapeConcreteCompositeChamf.TypeName, "Composite/CompositeBeamShapeChamfWs.png"),
            new(CssDialogTabs.Composite, ShapeConcreteCompositeChamfAssym.Id, ShapeConcreteCompositeChamfAssym.TypeName, "Composite/CompositeBeamShapeChamfAssymWs.png"),
            new(CssDialogTabs.Composite, ShapeConcreteCompositeIgen.Id, ShapeConcreteCompositeIgen.TypeName, "Composite/CompositeBeamShapeIgenWs.png"),
            new(CssDialogTabs.Composite, ShapeConcreteCompositeIT.Id, ShapeConcreteCompositeIT.TypeName, "Composite/CompositeBeamShapeITWs.png"),
            new(CssDialogTabs.Composite, ShapeConcreteCompositeITAssym.Id, ShapeConcreteCompositeITAssym.TypeName, "Composite/CompositeBeamShapeITAssymWs.png"),
            new(CssDialogTabs.Composite, ShapeConcreteCompositeTrapezoid.Id, ShapeConcreteCompositeTrapezoid.TypeName, "Composite/CompositeBeamTrapezoidWs.png"),
            new(CssDialogTabs.Composite, ShapeConcreteCompositeTresT.Id, ShapeConcreteCompositeTresT.TypeName, "Composite/CompositeBeamTresTWs.png"),
            
            // DRD sections
            new(CssDialogTabs.DRD, ShapeConcreteRectangle.Id, ShapeConcreteRectangle.TypeName, "Geom/REC.png"),
            new(CssDialogTabs.DRD, ShapeConcreteI.Id, ShapeConcreteI.TypeName, "Geom/ISHAPE.png"),
            new(CssDialogTabs.DRD, ShapeConcreteT.Id, ShapeConcreteT.TypeName, "Geom/TSHAPE.png"),
            new(CssDialogTabs.DRD, ShapeConcreteTInverted.Id, ShapeConcreteTInverted.TypeName, "Geom/TSHAPE-.png"),
            new(CssDialogTabs.DRD, ShapeConcreteIHaunched.Id, ShapeConcreteIHaunched.TypeName, "Bridge/BeamShapeIgen.png"),
            new(CssDialogTabs.DRD, ShapeConcreteTChamfer1.Id, ShapeConcreteTChamfer1.TypeName, "Bridge/BeamShapeTChamf1.png"),
            new(CssDialogTabs.DRD, ShapeConcreteTChamfer2.Id, ShapeConcreteTChamfer2.TypeName, "Bridge/BeamShapeTChamf2.png"),
            new(CssDialogTabs.DRD, ShapeConcreteTrapezoid.Id, ShapeConcreteTrapezoid.TypeName, "Bridge/BeamShapeTrapezoid.png"),
            new(CssDialogTabs.DRD, ShapeConcreteTrev1.Id, ShapeConcreteTrev1.TypeName, "Bridge/BeamShapeTrev1.png"),
            new(CssDialogTabs.DRD, ShapeConcreteTrev2.Id, ShapeConcreteTrev2.TypeName, "Bridge/BeamShapeTrev2.png"),
            new(CssDialogTabs.DRD, ShapeConcreteT1.Id, ShapeConcreteT1.TypeName, "Bridge/BeamShapeTtfh.png"),
            new(CssDialogTabs.DRD, ShapeConcreteT2.Id, ShapeConcreteT2.TypeName, "Bridge/BeamShapeTwh.png"),
            new(CssDialogTabs.DRD, ShapeConcreteIHaunchChamfer.Id, ShapeConcreteIHaunchChamfer.TypeName, "Composite/BeamShapeIHaunchChamferWs.png"),
            
            // TIMBER sections
            new(CssDialogTabs.Timber, ShapeTimberRectangle.Id, PrideZa.Translation.Resources.UserMprl_TimberRect, "Geom/REC.png"),
        ];
    }
}
