namespace PrideZa.BimApi
{
	// Kind of material an exchange material stands for.
	public enum MaterialType
	{
		Concrete,
		Steel,
		Timber,
		Reinforcement,
	}
}
