namespace PrideZa.PropertyGrid.DataAccess
{
	/// <summary>
	/// One reason a value of the property grid is not accepted.
	/// </summary>
	public class ValidationError
	{
		public ValidationError(string message)
		{
			this.Message = message;
		}

		public string Message { get; }

		public override string ToString() => this.Message;
	}
}
