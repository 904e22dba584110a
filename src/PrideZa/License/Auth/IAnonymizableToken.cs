namespace PrideZa.License.Auth
{
	/// <summary>A token that can be written to logs only in anonymized form.</summary>
	public interface IAnonymizableToken
	{
		string PlainTextValue { get; }

		string AnonymizedValue { get; }
	}
}
