namespace PrideZa.Plugin
{
	using System.Collections.Generic;

	/// <summary>
	/// Numbers the host's string keys (cross-section and material names, reinforcement keys) for
	/// the exported model: each key gets the next number, from 1, the first time it is asked for,
	/// and the same number afterwards.
	/// </summary>
	public class ConversionDictionaryString
	{
		private readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		public int GetId(string key)
		{
			if (!ids.TryGetValue(key, out int id))
			{
				id = ids.Count + 1;
				ids.Add(key, id);
			}

			return id;
		}
	}
}
