/*
 * Enumerates where a center line lies relative to the main member, with -1 as the none value.
 */
namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	public enum CenterLinePosition
	{
		None = -1,
		LeftOfMainMember = 0,
		RightOfMainMember = 1,
		OnTheMainMember = 2
	}
}
