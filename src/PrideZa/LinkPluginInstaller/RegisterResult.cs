namespace PrideZa.LinkPluginInstaller
{
	/// <summary>
	/// Outcome of registering or unregistering a link plugin: success, or failure with the message
	/// to show the user.
	/// </summary>
	public sealed class RegisterResult
	{
		private RegisterResult(bool isSuccess, string message)
		{
			IsSuccess = isSuccess;
			Message = message;
		}

		public bool IsSuccess { get; }

		public string Message { get; }

		public static RegisterResult Success()
		{
			return new RegisterResult(true, string.Empty);
		}

		public static RegisterResult Failed(string message)
		{
			return new RegisterResult(false, message);
		}
	}
}
