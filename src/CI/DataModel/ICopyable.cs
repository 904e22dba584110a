namespace CI.DataModel
{
	/// <summary>
	/// An element that can make a copy of itself which shares the objects it refers to
	/// (a reference copy) instead of copying them too.
	/// </summary>
	public interface ICopyable
	{
		/// <summary>A new element with the same values, referring to the same objects as this one.</summary>
		object ReferenceCopy();
	}
}
