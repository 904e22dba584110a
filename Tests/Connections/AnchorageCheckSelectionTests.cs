using System.Linq;
using ConModeler.ConnectionPlugIn;
using GALVENO.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests.Connections
{
    public class AnchorageCheckSelectionTests
    {
        private sealed class Editions : ICodeEditionData
        {
            public SteelCodeEdition SteelEdition { get; set; }
            public ConcreteCodeEdition ConcreteEdition { get; set; }
        }

        private static AnchorageTypeFactory Factory(CodeType code, bool asd = false, ConcreteCodeEdition concrete = ConcreteCodeEdition.Aci_318_19) =>
            new AnchorageTypeFactory(code, new Editions { SteelEdition = new SteelCodeEdition("edition", asd), ConcreteEdition = concrete });

        // an anchor pulled by 5 kN and sheared by 2 kN, alone on its plate, cone setting Both
        private static BoltCheckResData Loaded() => new BoltCheckResData
        {
            BasePlateContactType = BasePlateContactType.Direct,
            AnchorType = AnchorType.HeadedStud,
            BoltTensionForce = 5000,
            BoltShearForce = 2000,
            ShearForceTransfer = ShearForceTransferMethods.Anchors,
            AreBasePlatesAnchorsOfSameType = true,
            ConeBreakoutCheckType = ConeBreakoutCheckType.Both,
        };

        private static (bool cone, bool pryout, bool edge) Concrete(AnchorageTypeFactory f, BoltCheckResData a) =>
            (f.CalculateConcreteConeFailure(a), f.CalculateConcretePryoutFailure(a), f.CalculateConcreteEdgeFailure(a));

        // concrete failure modes: the tension cone needs a pull (> 0 after rounding below 100 N) and
        // the cone setting Tension/Both; pryout (shear) follows the same tension setting and tension
        // interaction; the shear edge needs Shear/Both, no shear interaction and shear carried by
        // the anchors; mixed anchor types or ASD switch all three off
        [Fact]
        public void ConcreteFailureModesFollowForcesConeSettingAndInteraction()
        {
            var en = Factory(CodeType.EurocodeCenEn);
            Assert.Equal((true, true, true), Concrete(en, Loaded()));

            var nearlyUnloaded = Loaded(); nearlyUnloaded.BoltTensionForce = 40;
            Assert.Equal((false, true, true), Concrete(en, nearlyUnloaded));

            var tensionOnly = Loaded(); tensionOnly.ConeBreakoutCheckType = ConeBreakoutCheckType.Tension;
            Assert.Equal((true, true, false), Concrete(en, tensionOnly));
            var shearOnly = Loaded(); shearOnly.ConeBreakoutCheckType = ConeBreakoutCheckType.Shear;
            Assert.Equal((false, false, true), Concrete(en, shearOnly));

            var pulledNextDoor = Loaded(); pulledNextDoor.IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate = true;
            Assert.Equal((false, false, true), Concrete(en, pulledNextDoor));
            var shearedNextDoor = Loaded(); shearedNextDoor.IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate = true;
            Assert.Equal((true, true, false), Concrete(en, shearedNextDoor));

            var lug = Loaded(); lug.ShearForceTransfer = ShearForceTransferMethods.ShearLug;
            Assert.Equal((true, true, false), Concrete(en, lug));

            var mixed = Loaded(); mixed.AreBasePlatesAnchorsOfSameType = false;
            Assert.Equal((false, false, false), Concrete(en, mixed));
            Assert.Equal((false, false, false), Concrete(Factory(CodeType.Aisc, asd: true), Loaded()));
        }

        // the steel shear check of an anchor: without lever arm on direct contact, with lever arm on
        // mortar (only when anchors carry the shear), the stand-off check on a gap; a shear lug
        // alone hides the anchor's shear force; no shear, no check
        [Fact]
        public void SteelShearCheckFollowsTheBasePlateContact()
        {
            var f = Factory(CodeType.EurocodeCenEn);
            var direct = Loaded();
            var mortar = Loaded(); mortar.BasePlateContactType = BasePlateContactType.Mortar;
            var gap = Loaded(); gap.BasePlateContactType = BasePlateContactType.Gap;

            Assert.Equal((true, false, false), (f.CalculateSteelFailureUnderShearWithoutLeverArm(direct), f.CalculateSteelFailureUnderShearWithLeverArm(direct), AnchorageTypeFactory.CalculateStandOffShearResistance(direct)));
            Assert.Equal((false, true, false), (f.CalculateSteelFailureUnderShearWithoutLeverArm(mortar), f.CalculateSteelFailureUnderShearWithLeverArm(mortar), AnchorageTypeFactory.CalculateStandOffShearResistance(mortar)));
            Assert.Equal((false, false, true), (f.CalculateSteelFailureUnderShearWithoutLeverArm(gap), f.CalculateSteelFailureUnderShearWithLeverArm(gap), AnchorageTypeFactory.CalculateStandOffShearResistance(gap)));

            mortar.ShearForceTransfer = ShearForceTransferMethods.ShearLug;
            Assert.False(f.CalculateSteelFailureUnderShearWithLeverArm(mortar));
            Assert.False(AnchorageTypeFactory.ShowShearForceInAnchor(mortar));
            mortar.ShearForceTransfer = ShearForceTransferMethods.Both;
            Assert.True(f.CalculateSteelFailureUnderShearWithLeverArm(mortar));
            Assert.True(AnchorageTypeFactory.ShowShearForceInAnchor(mortar));

            direct.BoltShearForce = 0;
            Assert.False(f.CalculateSteelFailureUnderShearWithoutLeverArm(direct));
            Assert.False(AnchorageTypeFactory.ShowShearForceInAnchor(direct));
        }

        // pullout needs an anchor that is neither straight nor a general anchor; blowout also skips
        // hooks and rebars and needs a pull
        [Fact]
        public void PulloutAndBlowoutNeedAHeadedAnchor()
        {
            var f = Factory(CodeType.EurocodeCenEn);
            foreach (var (type, pullout, blowout) in new[]
            {
                (AnchorType.HeadedStud, true, true), (AnchorType.Hook, true, false), (AnchorType.Reinforcement, true, false),
                (AnchorType.Straight, false, false), (AnchorType.GeneralAnchor, false, false),
            })
            {
                var a = Loaded(); a.AnchorType = type;
                Assert.Equal((pullout, blowout), (f.CalculatePulloutFailure(a), f.CalculateConcreteBlowoutFailure(a)));
            }
            var pushed = Loaded(); pushed.BoltTensionForce = -5000;
            Assert.False(f.CalculateConcreteBlowoutFailure(pushed));
        }

        // the tension-shear interaction of an anchor on mortar or in direct contact is shown by
        // exactly one unity-check variant (plain, Extended or SNIP) in every code and concrete
        // edition of a limit-state (not ASD) design
        [Fact]
        public void OneInteractionVariantPerCodeForDirectAndMortarAnchors()
        {
            foreach (var contact in new[] { BasePlateContactType.Direct, BasePlateContactType.Mortar })
            {
                var anchor = Loaded();
                anchor.BasePlateContactType = contact;
                foreach (CodeType code in System.Enum.GetValues(typeof(CodeType)))
                {
                    foreach (var concrete in new[] { ConcreteCodeEdition.Aci_318_19, ConcreteCodeEdition.Aci_318_25 })
                    {
                        var shown = Factory(code, concrete: concrete).GetAnchorageCalculation(anchor).GetViewProperties();
                        Assert.True(1 == shown.Count(p => p == nameof(BoltCheckResData.InteractionTensionShear)), $"{contact} {code} {concrete}");
                    }
                }
            }
        }
    }
}
