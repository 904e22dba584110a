namespace PrideZa.Api.Connection.Model
{
	/// <summary>
	/// A new value for one connection parameter, given as an expression.
	/// </summary>
	public class IdeaParameterUpdate
	{
		/// <summary>
		/// Identifier of the parameter.
		/// </summary>
		public string Key { get; set; }

		/// <summary>
		/// Expression giving the parameter's new value.
		/// </summary>
		public string Expression { get; set; }
	}
}
