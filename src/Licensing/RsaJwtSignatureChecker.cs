/*
 * Checks that a seat token's JWT was signed by the holder of the private key matching the embedded
 * RSA public key. The constructor parses that PEM key once and wraps it as a signing key. Every
 * later call to EnsureSeatTokenIsTrusted reuses that key. Only the signature is checked. Any
 * failure is rethrown as an InvalidTokenException that asks the caller to dispose of the token.
 */
using System.IO;
using Microsoft.IdentityModel.Tokens;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using PrideZa.Diagnostics;
using System.IdentityModel.Tokens.Jwt;
using System;
using BouncyCastleCryptoImpl = Org.BouncyCastle.Security.DotNetUtilities;
using PrideZa.License.Seat;
using PrideZa.License.Tools;

namespace Licensing
{
    class RsaJwtSignatureChecker :  IJwtSignatureChecker
    {
        private readonly SecurityKey _signingKey;

        public RsaJwtSignatureChecker()
        {

            using (var publicKeyReader = new StringReader(PublicKeyPem))
            {
                // The cast expects the PEM to hold an RSA public key; any other kind of PEM object
                // makes the constructor throw.
                var bounceCastleKey = (RsaKeyParameters)new PemReader(publicKeyReader).ReadObject();

                var parameters = BouncyCastleCryptoImpl.ToRSAParameters(bounceCastleKey);

                _signingKey = new RsaSecurityKey(parameters);
            }
        }

        /// <summary>
        /// SubjectPublicKeyInfo text read by the constructor; changing it changes which signer's
        /// tokens are accepted.
        /// </summary>
        private static readonly string PublicKeyPem = 
@"-----BEGIN PUBLIC KEY-----
MIICIjANBgkqhkiG9w0BAQEFAAOCAg8AMIICCgKCAgEAqYpXGs46n1m9w9WS4m4V
W2t9ORMvGqkAsyx2bK+NqljIX4wS4OwtCSLopOrlFuFqM0pGZnEsQMSgA1sOqMbs
QmyP6b6ew6BrZDjiCqUF1ipSSxWWI/QughLQ2AsK0UkuOV9Y5kuo8LWyWoc2KT1A
chDeJbgOBLV2YCXN67fhKV5y2yYS6IXFiFCK64NddjrNc1uGYoMTgpfam5ippetR
hk8C4XA0lndQzMjic6RB1OsQuRlK9E5sossq9W59r7bmlyCX2UXN5L/A3EbnhyGE
eCVZM/VxZNNgf1SA/wAB5A4xRJhvnRDdH13Pmnh1dYHB31kv3gWZ+QxoiDl6KTt6
vkcGflYXXR4U7ie7HLkCA9BlqbQfpRhNCwjZJVpMssETyb/Kk4s5N2Z/rsvCkCla
2R4cVrKv/PZT8qr75JWKFQL3ZW18gBM6d6F4Xgb3/R8wB2xJB8wzxP3oqZOZOsxT
e4FH3Vt62V9TakOZpl+0ewfvGG4hXD0lcFMdJ98k5PUA9N1Cf1FkaVhC8XAwbgme
l7A64/xr1S0kVI7VIUTpG/s7vstMgD75kOikMHXo4nG7cq/niZfhQPb7Jp45qhNr
1Zh5h4h3HWu8ugYZKdprhR2l1OxL4IdJDCBumlvFoFUgdoHW7p9E+8IVv2XL5FIu
CuQEAMLRG85NH0+SaMbUES8CAwEAAQ==
-----END PUBLIC KEY-----
";

        public void EnsureSeatTokenIsTrusted(SeatToken seatToken)
        {

            // Issuer, audience and lifetime checks are off, so a correctly signed token is
            // accepted whatever those claims say.
            var tokenParameters = new TokenValidationParameters
            {

                IssuerSigningKey = _signingKey,

                ValidateIssuer = false,

                ValidateAudience = false,

                ValidateLifetime = false,

            };

            JwtSecurityTokenHandler jwth = new JwtSecurityTokenHandler();

            try
            {
                SecurityToken validatedToken;
                // Failure shows up only as an exception, so the validated token output is not
                // used.
                jwth.ValidateToken(seatToken.PlainTextValue, tokenParameters, out validatedToken);
            }
            catch (Exception e)
            {
                throw new InvalidTokenException(e.Message, InvalidTokenRecoveryType.DisposeToken, seatToken, e);
            }
        }
    }
}
