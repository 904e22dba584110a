/*
 * Two label point kinds; PointFd is zero, making it the enum's default.
 */
namespace GALVENO.UI.Presentation2D
{
	public enum LabelPointType
	{
		PointFd = 0,
		PointFu = 1
	}
}
