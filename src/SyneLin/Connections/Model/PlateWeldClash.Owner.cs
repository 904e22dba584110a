namespace SyneLin.Connections.Model
{
	public partial class PlateWeldClash
	{
		/// <summary>Repository the clash is registered in.</summary>
		public object Owner { get; set; }

		/// <summary>True while the clash is in force; a clash made by the repository starts inactive.</summary>
		public bool ClashActive { get; set; }
	}
}
