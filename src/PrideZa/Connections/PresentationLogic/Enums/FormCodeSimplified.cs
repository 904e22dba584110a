namespace PrideZa.Connections.PresentationLogic.Enums
{
	/// <summary>
	/// Cross-section shape group a wizard member filter chooses.
	/// </summary>
	public enum FormCodeSimplified
	{
	}
}
