namespace PrideZa.Connections.Report.Properties
{
	/// <summary>
	/// Resources of the report: <see cref="Id"/> names the keys of the texts the report reads through
	/// its resource providers.
	/// </summary>
	public class Resources
	{
		public static class Id
		{
			public const string AnalysedMemberCaption = nameof(AnalysedMemberCaption);
			public const string BOMTitle = nameof(BOMTitle);
			public const string DesignCode = nameof(DesignCode);
			public const string LoadFactor = nameof(LoadFactor);
			public const string Name = nameof(Name);
			public const string Parameters = nameof(Parameters);
			public const string Results = nameof(Results);
			public const string Summary = nameof(Summary);
		}
	}
}
