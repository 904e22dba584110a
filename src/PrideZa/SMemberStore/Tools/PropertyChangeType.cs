namespace PrideZa.SMemberStore.Tools
{
	/// <summary>How an item of the model was changed, as the change log tells it.</summary>
	public enum PropertyChangeType
	{
		Updated,
	}
}
