/*
 * Checks that a seat token's JWT is signed by the key pair whose RSA public key is embedded here.
 * The constructor parses the PEM text once with BouncyCastle and converts it into an
 * RsaSecurityKey. EnsureSeatTokenIsTrusted validates each token's PlainTextValue against that key
 * and turns any failure into InvalidTokenException.
 */
using System;
using System.IO;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using PrideZa.License.Tools;
using Microsoft.IdentityModel.Tokens;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Checks signature of seat token signed by private key.
	/// </summary>
	internal class SeatTokenSignatureChecker : IJwtSignatureChecker
	{
		private readonly SecurityKey issuerSigningKey;

		private static readonly string publicKeyForTokenSignatureVerification = @"-----BEGIN PUBLIC KEY-----
MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAsZddVHaaeGMWJFGsgj8P
zf4SAjsinMXtcrwIcPpmQt88JtV2eyczDIzfAf8/WjF8tSXcd/h5PfrpqtEv+0CF
5io82504/BSMc9v9QuNR8gkWGt/g7HH50utskI8dXDkW6VcxzxnR8dFql5aX7XH8
Y0wSyZg6PhjruBnFyKmEaaq0ePNrcvIyUuF2bHX9STa9cNdXXO1Yy+JRb24hDczd
1/m4ZJb/a+xcA3dc1Pv3PNHm7pd9ziP/kjB6NiQrBEtNP5e47/b4E+auBlzRJgXw
TjqO2qThLITCF3kjNi8Y/PXhtK/kj9RjRfEsvDqqKfEmS7tD4UtDeyNONz9nRb6u
rQIDAQAB
-----END PUBLIC KEY-----";

		public SeatTokenSignatureChecker()
		{
			using TextReader textReader = new StringReader(publicKeyForTokenSignatureVerification);
			// The PEM object is cast to RsaKeyParameters, so a key of another type would make the
			// constructor throw.
			RsaKeyParameters rsaKey = (RsaKeyParameters)new PemReader(textReader).ReadObject();
			RSAParameters parameters = DotNetUtilities.ToRSAParameters(rsaKey);
			issuerSigningKey = new RsaSecurityKey(parameters);
		}

		public void EnsureSeatTokenIsTrusted(SeatToken seatToken)
		{
			// Only the signature is verified: audience and issuer are not checked, and lifetime is
			// handled by the grace-period checks in SeatTokenHandlerBase.ValidateToken.
			TokenValidationParameters validationParameters = new TokenValidationParameters
			{
				IssuerSigningKey = issuerSigningKey,
				ValidateAudience = false,
				ValidateIssuer = false,
				ValidateLifetime = false
			};
			JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();
			try
			{
				tokenHandler.ValidateToken(seatToken.PlainTextValue, validationParameters, out var _);
			}
			catch (Exception ex)
			{
				// Every validation failure becomes DisposeToken recovery with the original
				// exception attached, so callers drop the token locally without a server release.
				throw new InvalidTokenException(ex.Message, InvalidTokenRecoveryType.DisposeToken, seatToken, ex);
			}
		}
	}
}
