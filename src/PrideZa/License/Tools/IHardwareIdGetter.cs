using PrideZa.License.Auth;
using System.Threading.Tasks;

namespace PrideZa.License.Tools
{
	/// <summary>Tells the id of this machine that seats are bound to.</summary>
	public interface IHardwareIdGetter
	{
		Task<string> GetHardwareIdAsync();
	}
}
