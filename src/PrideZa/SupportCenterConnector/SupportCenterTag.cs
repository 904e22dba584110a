namespace PrideZa.SupportCenterConnector
{
	/// <summary>A topic of the support centre that an error links to.</summary>
	public class SupportCenterTag
	{
		public SupportCenterTag(string name)
		{
			Name = name;
		}

		public string Name { get; }

		public override string ToString() => Name;
	}
}
