namespace PrideZa.License.Tools
{
	/// <summary>What to do with a token found invalid.</summary>
	public enum InvalidTokenRecoveryType
	{
		NoAction,
		ReleaseToken,
		DisposeToken,
	}
}
