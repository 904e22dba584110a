using PrideZa.Common;

namespace PrideZa.License.Tools
{
	/// <summary>Starts the licence program.</summary>
	public interface ILicenseAppRunner
	{
		void RunLicenseProcess(LicenseRunMode runMode);
	}
}
