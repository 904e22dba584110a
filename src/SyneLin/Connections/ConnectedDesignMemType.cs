namespace SyneLin.Connections {
	using System;

	/// <summary>
	/// Flags enum so member kinds can be combined with bitwise OR.
	/// </summary>
	[Flags]
	public enum ConnectedDesignMemType
	{
		/// <summary>
		/// Beam or diagonal
		/// </summary>
		Beam = 1,
		/// <summary>
		/// Column or diagonal
		/// </summary>
		Column = 1 << 1,
		/// <summary>
		/// All bits set, so this matches every kind, including future ones.
		/// </summary>
		AllTypes = -1
	}
}
