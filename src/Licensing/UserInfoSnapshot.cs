namespace Licensing
{
	/// <summary>
	/// Information on the signed-in user as it stood when it was taken.
	/// </summary>
	internal sealed class UserInfoSnapshot
	{
	}
}
