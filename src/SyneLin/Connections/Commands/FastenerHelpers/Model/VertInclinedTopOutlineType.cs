/*
 * Says whether the top outline is inclined, and at which top corner.
 */
namespace SyneLin.Connections.Commands.FastenerHelpers.Model
{
	public enum VertInclinedTopOutlineType
	{
		NotInclined,
		TopLeftCorner,
		TopRightCorner,
	}
}
