using System;
namespace PrideZa.CssData.Data
{
	/// <summary>
	/// Represent a reference to a CSS.
	/// </summary>
	public abstract record CssRef
	{
		/// <summary>
		/// Reference to CSS stored in IdeaCodeManager with SyneLin.MprlModel contract.
		/// </summary>
		public sealed record Mprl(Guid TableId, string ElementName) : CssRef;

		/// <summary>
		/// Reference to CSS stored in IdeaCodeManager with SyneLin.WsLibCssService contract.
		/// </summary>
		public sealed record Custom(Guid Id, bool IsGeneralCss = false) : CssRef;
	}
}
