namespace CI.TreeDescriptor
{
	/// <summary>An item of a tree of the project that the user can pick.</summary>
	public interface ITreeDescriptor
	{
	}
}
