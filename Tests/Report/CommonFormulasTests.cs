using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.FormulaHelpers;
using Xunit;

namespace Tests.Report
{
    public class CommonFormulasTests
    {
        private static readonly FormulaTestUnits S = new FormulaTestUnits();

        // anchors of a note are named by the anchor label and id; no ids leave the note alone
        [Fact]
        public void GroupNoteNamesTheAnchorsByLabel()
        {
            Assert.Equal("Note A1, A3", CommonFormulas.GetNoteForGroupOfAnchors("Note", new[] { 1, 3 }));
            Assert.Equal("Note ", CommonFormulas.GetNoteForGroupOfAnchors("Note", null));
        }

        // interacting anchor grids: one message naming each concrete check left out, with the bulletin;
        // nothing when no check was left out
        [Theory]
        [InlineData(false, false, null)]
        [InlineData(true, false, "BasePlateAnchorGridsInteractWithEachOther ConcreteBreakoutInTensionAndConcretePryoutAreNotChecked<br/>(CEB_FIB_Bulletin58_interactingAnchors)")]
        [InlineData(true, true, "BasePlateAnchorGridsInteractWithEachOther ConcreteBreakoutInTensionAndConcretePryoutAreNotChecked ConcreteEdgeFailureIsNotChecked<br/>(CEB_FIB_Bulletin58_interactingAnchors)")]
        public void InteractingAnchorsNameTheChecksLeftOut(bool tension, bool shear, string expected)
        {
            var info = new List<string>();
            var anchor = new BoltCheckResData { IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate = tension, IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate = shear };

            CommonFormulas.AddMessageThatAnchorInteractsWithAnchorsOfAnotherBasePlate(info, anchor, S);

            Assert.Equal(expected == null ? new string[0] : new[] { expected }, info);
        }

        // anchors of different types: the message cites the bulletin and, when given, the code clause
        [Fact]
        public void DifferentAnchorTypesCiteTheClauseOnlyWhenGiven()
        {
            var info = new List<string>();
            CommonFormulas.AddMessageThatAnchorsAreOfDifferentTypes(info, new BoltCheckResData { AreBasePlatesAnchorsOfSameType = true }, "17.5", S);
            CommonFormulas.AddMessageThatAnchorsAreOfDifferentTypes(info, new BoltCheckResData(), "17.5", S);
            CommonFormulas.AddMessageThatAnchorsAreOfDifferentTypes(info, new BoltCheckResData(), "", S);

            Assert.Equal(new[] { "AnchorBasePlatesDiffTypesInfo<br/>(CEB_FIB_Bulletin58_sameTypeAnchors)<br/>(17.5)", "AnchorBasePlatesDiffTypesInfo<br/>(CEB_FIB_Bulletin58_sameTypeAnchors)" }, info);
        }
    }
}
