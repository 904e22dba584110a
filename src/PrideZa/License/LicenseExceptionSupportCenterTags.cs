using PrideZa.SupportCenterConnector;

namespace PrideZa.License
{
	/// <summary>Support centre topics of the licence errors.</summary>
	public static class LicenseExceptionSupportCenterTags
	{
		/// <summary>The error needs no action of the user.</summary>
		public static readonly SupportCenterTag NoAction = new SupportCenterTag(nameof(NoAction));
	}
}
