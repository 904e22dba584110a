using System;

namespace SyneLin.TeklaLink
{
	/// <summary>A step of the Tekla link can't go on; the message tells the user why.</summary>
	[Serializable]
	public class UserInfoException : Exception
	{
		public UserInfoException(string message)
			: base(message)
		{
		}
	}
}
