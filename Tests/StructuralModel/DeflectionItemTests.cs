using GALVENO.Results.Checks;
using GALVENO.StructuralModelPresenterGUI.StructuralPresenterViewModel.MemberInfo;
using Xunit;

namespace Tests.StructuralModel
{
    // a row of the member deflection table: the check value against its limit
    public class DeflectionItemTests
    {
        private static CheckResult Result(double check, double limit)
        {
            return new DGDeflectionItemVM { CheckValue = check, LimitValue = limit }.CheckRes;
        }

        // a value below the limit passes, one above fails
        [Fact]
        public void CheckValueAgainstLimit()
        {
            Assert.Equal(CheckResult.Ok, Result(0.8, 1.0));
            Assert.Equal(CheckResult.Fail, Result(1.2, 1.0));
        }

        // a value equal to the limit passes (less or equal); a zero value is not applicable, even
        // against a zero limit, and a value far below the zero tolerance counts as zero
        [Fact]
        public void LimitItselfPassesAndZeroIsNotApplicable()
        {
            Assert.Equal(CheckResult.Ok, Result(1.0, 1.0));
            Assert.Equal(CheckResult.Ok, Result(0.25, 0.25));
            Assert.Equal(CheckResult.NotApplicable, Result(0.0, 1.0));
            Assert.Equal(CheckResult.NotApplicable, Result(0.0, 0.0));
            Assert.Equal(CheckResult.NotApplicable, Result(1e-12, 1.0));
        }
    }
}
