namespace SyneLin.Connections
{
	public partial interface ICutBeamByBeamParam
	{
		/// <summary>
		/// Numeric parameter of the cut: the angle of a mitre cut; the other methods use it as the offset of the
		/// cutting plane (a member without overlap is extended by it).
		/// </summary>
		double ParamAngle { get; }

		/// <summary>
		/// Part of a multi-part crossing beam that a mitre cut keeps: 1 the back part, any other value the front part.
		/// </summary>
		int ParamInt { get; }

		/// <summary>
		/// Weld on the front face of the cut; null or WeldTypeNone when there is none.
		/// </summary>
		IWeldDataParam WeldFrontWeldParam { get; }

		/// <summary>
		/// Weld on the back face of the cut, also laid between the two beams of a mitre; null or WeldTypeNone when there is none.
		/// </summary>
		IWeldDataParam WeldBackWeldParam { get; }

		/// <summary>Whether the cut planes taken from the cutting member's solids are shown.</summary>
		bool CutPlaneVisible { get; }
	}
}
