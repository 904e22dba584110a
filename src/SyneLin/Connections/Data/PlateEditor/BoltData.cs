namespace SyneLin.Connections.Data.PlateEditor
{
	/// <summary>One bolt the user placed by hand in a bolt grid editor: its position in the grid plane.</summary>
	public class BoltData
	{
		public System.Windows.Point Node { get; set; }
	}
}
