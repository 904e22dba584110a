using PrideZa.Services.Detail;
using Xunit;

namespace Tests.Detail
{
    public class DetailMembersValidatorTests
    {
        // sums per wall and load case: wall 1 / LC1 = 6 + 3 = 9 kN, wall 2 / LC2 = -4 - 5 = -9 kN; both
        // magnitudes stay within a 10 kN limit, so no message (the units provider is never asked)
        [Fact]
        public void OutOfPlaneSumsWithinLimitGiveNoWarning()
        {
            var validator = new DetailMembersValidator(null);
            validator.AddForceForSumValidation(1, "LC1", 6000.0);
            validator.AddForceForSumValidation(1, "LC1", 3000.0);
            validator.AddForceForSumValidation(2, "LC2", -4000.0);
            validator.AddForceForSumValidation(2, "LC2", -5000.0);

            validator.ValidateSumForces(10000.0);

            Assert.Empty(validator.ValidationMessages);
            Assert.False(validator.IsThereAnyErrorOrWarning());
        }
    }
}
