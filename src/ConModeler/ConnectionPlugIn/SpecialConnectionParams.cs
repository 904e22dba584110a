/*
 * Holds the string keys of special-connection parameters and two integer constants for beam ids.
 * Because they are const, their values are compiled into every caller.
 */
namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Parameter identifiers of special connections
	/// </summary>
	public static class SpecialConnectionParams
	{
		public const string IsActiveParamId = "IsActive";
		public const string Beam = "Beam";
		public const string BeamCss = "BeamCss";
		public const string Material = "MaterialSteel";
		public const string BoltAssembly = "BoltAssemblySteel";
		public const int BeamIdMask = 2096128;
		public const int BeamIdMultiplier = 1024;
	}
}
