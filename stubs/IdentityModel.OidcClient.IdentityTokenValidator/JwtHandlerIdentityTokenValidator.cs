// Stand-in for the sign-in identity token validator (a sign-in service is not rebuilt): it accepts
// no token, so every sign-in that needs one is refused.
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient.Results;

namespace IdentityModel.OidcClient
{
    public class JwtHandlerIdentityTokenValidator : IIdentityTokenValidator
    {
        public Task<IdentityTokenValidationResult> ValidateAsync(string identityToken, OidcClientOptions options, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(new IdentityTokenValidationResult { Error = "identity token validation is not available" });
        }
    }
}
