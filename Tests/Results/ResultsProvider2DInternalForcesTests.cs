using CI.DataModel;
using GALVENO.Results;
using GALVENO.StructModel.Loading;
using Xunit;

namespace Tests.Results
{
    // the internal forces of a 2D member are read as member forces at position 0 of the section
    // and taken from the result array in the order M1, M2, N1, N2, V1, V2, M, V; the repo holds
    // no FEM result store, so a minimal one hands back a known array
    public class ResultsProvider2DInternalForcesTests
    {
        private sealed class FemResults : IFemResultsProvider
        {
            public TypeResults Type;
            public double X = -1;
            public FEMIdent Sec;
            public float[] Values;

            public void GetResultValuesForItem(TypeResults typeResults, IModelItem item, FEMIdent sec, double x, ref CombiDescription combiDescription, ref float[] res)
            {
                Type = typeResults;
                Sec = sec;
                X = x;
                res = Values;
            }
        }

        [Fact]
        public void MemberForcesAreMappedInTheirFixedOrder()
        {
            var fem = new FemResults { Values = new[] { 1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f } };
            var sec = new FEMIdent();
            var combi = new CombiDescription();

            new ResultsProvider2DInternalForces(fem).GetResultsVal(null, sec, ref combi, out Member2DInternalForces f);

            Assert.Equal(TypeResults.MemberForces, fem.Type);
            Assert.Same(sec, fem.Sec);
            Assert.Equal(0.0, fem.X);
            Assert.Equal(new[] { 1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f }, new[] { f.M1, f.M2, f.N1, f.N2, f.V1, f.V2, f.M, f.V });
        }
    }
}
