namespace CI.DataModel
{
	/// <summary>
	/// An object that carries attributes: extra data attached to it, one of each type.
	/// </summary>
	public interface IMemberAttributes
	{
		void AddAttribute(object attribute);

		/// <summary>The attached attribute of type T, or null.</summary>
		T GetAttribute<T>() where T : class;

		bool HasAttribute<T>() where T : class;
	}
}
