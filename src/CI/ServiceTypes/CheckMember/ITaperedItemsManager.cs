namespace CI.ServiceTypes.CheckMember
{
	/// <summary>
	/// Cache of the items (cross-sections) of a tapered member, one for each checked position; the
	/// steel checks receive it with the member they check.
	/// </summary>
	public interface ITaperedItemsManager<T>
	{
	}
}
