namespace SyneLin.Connections.Data.PlateEditor
{
	/// <summary>Editor settings of a bolt grid: display and check flags.</summary>
	public class BoltGridEditorData
	{
		[System.Flags]
		public enum Flags
		{
			None = 0,
			Show_shear_check = 1,
			ShearInThread = 2,
			Exploded = 4,
		}

		public Flags MyFlags { get; set; }

		/// <summary>Bolt positions the user placed by hand.</summary>
		public System.Collections.Generic.List<BoltData> UserBolts { get; set; }

		/// <summary>A new editor data with no flag set.</summary>
		public static BoltGridEditorData Default => new BoltGridEditorData();
	}
}
