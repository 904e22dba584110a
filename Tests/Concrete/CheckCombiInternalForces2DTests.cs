using System;
using System.Collections.Generic;
using System.Globalization;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.StructModel.Loading;
using Xunit;

namespace Tests.Concrete
{
    public class CheckCombiInternalForces2DTests
    {
        private sealed class LoadCase : ILoadCase
        {
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public LoadCaseType LoadType => default;
            public bool IsPermanentRheoligical => false;
            public IList<ILoadOnSurface> LoadsOnSurface => null;
            public IList<ILoadOnLine> LoadsOnLine => null;
            public SyneLin.OpenModel.Loading.LoadCaseSubType SubType => default;
            public void Modify() { }
            public void NotifyAllChanges() { }
        }

        private sealed class CombiInput : ICombiInput
        {
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public TypeOfCombi CombiType() => default;
            public void Modify() { }
            public void NotifyAllChanges() { }
        }

        private static CombiCoefficient Term(double factor, string loadCase) =>
            new CombiCoefficient { LcCoeff = factor, Lc = loadCase == null ? null : new LoadCase { Name = loadCase } };

        private static CheckCombiInternalForces2D Extreme(CombiDescription combi, params CombiCoefficient[] rule)
        {
            foreach (var term in rule)
                combi.CombiRule.Add(term);
            return new CheckCombiInternalForces2D(new CheckCombi { Combi = combi }, null);
        }

        // the section extreme names its combination "input(id)" and writes its rule as
        // |factor| with 2 decimals * load case, joined by the factor's sign (zero counts as +);
        // terms without a load case are left out
        [Fact]
        public void CombinationRuleIsWrittenWithSignsBetweenTheTerms()
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var uls = Extreme(new CombiDescription { Id = 3, Name = "C3", CombinationInput = new CombiInput { Name = "ULS" } },
                    Term(1.35, "G1"), Term(2.0, null), Term(-0.5, "Q2"), Term(0.0, "W")).CreateSectionExtremeAttribute();
                Assert.Equal("ULS(3)", uls.CombiName);
                Assert.Equal("1.35*G1 - 0.50*Q2 + 0.00*W", uls.Factors);
                Assert.Equal(3, uls.IdCombi);

                // a negative first term starts with "- "; no input: the description's own name
                var negative = Extreme(new CombiDescription { Id = 4, Name = "C4" }, Term(-1.0, "Q1")).CreateSectionExtremeAttribute();
                Assert.Equal("C4", negative.CombiName);
                Assert.Equal("- 1.00*Q1", negative.Factors);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
