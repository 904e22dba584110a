/*
 * Declares three named material values: All, Steel and Concrete.
 */
namespace SyneLin.SteelCheckPresentation.Drawing
{
	public enum MaterialFilter
	{
		/// <summary>
		/// As the first member, All is the enum's default value (0).
		/// </summary>
		All,
		Steel,
		Concrete
	}
}
