using CI.ApplicationSettings.PreDesign;
using SyneLin.WsLib;

namespace GALVENO.StructModel.Sync
{
	/// <summary>
	/// A cross-section item of the library: the entries it is edited with and their check.
	/// </summary>
	public interface ICssItem
	{
		/// <summary>
		/// Declares the editable entries of the item, their defaults following the rounding.
		/// </summary>
		LibItemDefine Define(PreferredRounding preferredRounding);

		/// <summary>
		/// Checks the entries of the item data.
		/// </summary>
		ValidateResult Validate(LibItemData data);
	}
}
