namespace SyneLin.Connections.Model
{
	public partial class LateralTorsionalRestraintArea
	{
		/// <summary>Repository the area is registered in.</summary>
		public object Owner { get; set; }
	}
}
