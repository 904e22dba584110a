namespace GALVENO.UI.Common.SDL
{
	/// <summary>
	/// Descriptions of the <see cref="KeyField"/> entries. The code keeps their texts in its own
	/// encoded string table, which is not decoded here: the description handed back is the key's
	/// name.
	/// </summary>
	public static class OldValueHelper
	{
		public static string GetDescriptionOLD(KeyField key)
		{
			return key.ToString();
		}
	}
}
