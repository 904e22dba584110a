namespace GALVENO.Services.Common
{
	/// <summary>A cache of values by key that several calculation threads share.</summary>
	public interface ISynchronizedCache<TKey, TValue>
	{
	}
}
