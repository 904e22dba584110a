namespace PrideZa.TeklaStructuresPlugin.Results
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.TeklaStructuresPlugin.BimApi;

	/// <summary>
	/// Persistence token of a connection point: the tokens of the objects it is made of, keyed by
	/// the sorted tokens of its members.
	/// </summary>
	internal class ConnectionPointID : IIdeaPersistenceToken
	{
		private readonly string key;

		public ConnectionPointID(ConnectionPoint connectionPoint)
		{
			this.Tokens = connectionPoint.No as List<PersistenceToken>;
			this.key = connectionPoint.NoToString;
		}

		public List<PersistenceToken> Tokens { get; }

		public override string ToString()
		{
			return this.key;
		}
	}
}
