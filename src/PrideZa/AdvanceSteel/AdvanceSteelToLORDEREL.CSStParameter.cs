namespace PrideZa.AdvanceSteel
{
	public partial class AdvanceSteelToLORDEREL
	{
		public partial class CSStParameter
		{
			/// <summary>The member made for the profile and size, added once to the open model.</summary>
			public SyneLin.OpenModel.Model.Member1D MemberData { get; set; }
		}
	}
}
