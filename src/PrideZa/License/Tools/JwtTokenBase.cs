using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using PrideZa.License.Auth;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// A JSON web token issued by the licence server, read (not validated) from its plain text;
	/// the signature is checked separately (<see cref="PrideZa.License.Seat.IJwtSignatureChecker"/>).
	/// </summary>
	public abstract class JwtTokenBase : IAnonymizableToken
	{
		protected JwtTokenBase(string plainTextValue)
		{
			PlainTextValue = plainTextValue;
			Jwt = new JwtSecurityTokenHandler().ReadJwtToken(plainTextValue);
		}

		public string PlainTextValue { get; }

		public string AnonymizedValue => StringTools.Anonymize(this);

		/// <summary>The token id (jti).</summary>
		public string Id => Jwt.Id;

		public DateTime ValidFrom => Jwt.ValidFrom;

		public DateTime ValidTo => Jwt.ValidTo;

		public string LicenseId => Claim("licenseId");

		public string UserAccountId => Claim("userAccountId");

		protected JwtSecurityToken Jwt { get; }

		protected string Claim(string type) => Jwt.Claims.FirstOrDefault(c => c.Type == type)?.Value;

		public override string ToString() => AnonymizedValue;
	}
}
