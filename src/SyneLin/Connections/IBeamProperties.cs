/*
 * Mutable placement data for a beam: insertion point, rigid links, direction and local axis
 * components, angles, and eccentricities at both ends. It also holds length, rotation, support
 * code, material, theoretical lengths and mirroring. Code holding the interface can adjust a beam
 * in place.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System.Windows.Media.Media3D;

namespace SyneLin.Connections
{
	public interface IBeamProperties
	{
		double InsertPointOnRefLine { get; set; }

		double RigidLinkX { get; set; }

		double RigidLinkY { get; set; }

		double RigidLinkZ { get; set; }

		PlacementDefinitionType PlacementDefinition { get; set; }

		double DirVectX { get; set; }

		double DirVectY { get; set; }

		double DirVectZ { get; set; }

		double LCSYVectX { get; set; }

		double LCSYVectY { get; set; }

		double LCSYVectZ { get; set; }

		double LCSZVectX { get; set; }

		double LCSZVectY { get; set; }

		double LCSZVectZ { get; set; }

		double AngleAlpha { get; set; }

		double AngleBeta { get; set; }

		double EccentricityBeginX { get; set; }

		double EccentricityBeginY { get; set; }

		double EccentricityBeginZ { get; set; }

		double EccentricityEndX { get; set; }

		double EccentricityEndY { get; set; }

		double EccentricityEndZ { get; set; }

		double Length { get; set; }

		double RotationRx { get; set; }

		int SupportCode { get; set; }

		/// <summary>
		/// Unlike every other property here, this one has no setter, so code holding only this
		/// interface cannot change it.
		/// </summary>
		BeamSegmentEndFlags SegmentEndBehavior { get; }

		string MaterialName { get; set; }

		double TheoreticalLengthY { get; set; }

		double TheoreticalLengthZ { get; set; }

		bool MirrorZ { get; set; }

		bool MirrorY { get; set; }

		/// <summary>
		/// Returns a WPF Media3D vector, and the interface does not tie it to DirVectX, DirVectY or
		/// DirVectZ.
		/// </summary>
		Vector3D GetDirVector();
	}
}
