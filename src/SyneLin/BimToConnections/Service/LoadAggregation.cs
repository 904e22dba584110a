namespace SyneLin.BimToConnections.Service
{
	/// <summary>Gathers the loading of the connections of a design group, to find its load extremes.</summary>
	public class LoadAggregation
	{
		/// <summary>One loading gathered for a design group.</summary>
		public class LoadingInGroup
		{
		}
	}
}
