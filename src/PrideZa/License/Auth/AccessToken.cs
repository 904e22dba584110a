using PrideZa.License.Tools;

namespace PrideZa.License.Auth
{
	/// <summary>Access token of the signed-in user.</summary>
	public class AccessToken : JwtTokenBase
	{
		public AccessToken(string plainTextValue)
			: base(plainTextValue)
		{
		}
	}
}
