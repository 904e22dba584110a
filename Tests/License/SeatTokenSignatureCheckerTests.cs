using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Xunit;

namespace Tests.License
{
    public class SeatTokenSignatureCheckerTests
    {
        // a seat token that claims features but carries no signature of the licence server is
        // refused, and the seat handler is told to drop it
        [Fact]
        public void UnsignedSeatTokenIsRefused()
        {
            var unsigned = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(
                claims: new[] { new Claim("feature", "V24"), new Claim("hardwareId", "hw") }));
            var token = new SeatToken(unsigned);

            var refused = Assert.Throws<InvalidTokenException>(() => new SeatTokenSignatureChecker().EnsureSeatTokenIsTrusted(token));
            Assert.Equal(InvalidTokenRecoveryType.DisposeToken, refused.RecoveryType);
        }
    }
}
