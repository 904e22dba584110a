namespace GALVENO.UI.Common.SDL
{
	/// <summary>
	/// Keys of the entries of the string table that <see cref="OldValueHelper"/> reads.
	/// </summary>
	public enum KeyField
	{
		P48359,
		P48929,
		P48934,
		P48960,
		P48972,
		P48977,
		P48982,
		P49013,
		P49034,
		P49050,
		P49057,
		P49066,
		P49098,
		P49141,
		P49175,
	}
}
