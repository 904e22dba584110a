using PrideZa.Api.Connection.Model;

namespace PrideZa.ConnectionParamSet
{
	/// <summary>
	/// Carries the new value for a parameter update together with a scale factor.
	/// </summary>
	public class IdeaParameterExtend : IdeaParameterUpdate
	{
		/// <summary>
		/// Gets or sets the value of the parameter.
		/// </summary>
		public required object Value { get; set; }

		/// <summary>
		/// Defaults to 0 when not set.
		/// </summary>
		public double Scale { get; set; }
	}
}
