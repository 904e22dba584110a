namespace CI.DataModel
{
	/// <summary>Helpers on model items.</summary>
	public static class ModelItemExtensions
	{
		/// <summary>The Id of the item within its container.</summary>
		public static int GetID(this IModelItem item) => item.Id;
	}
}
