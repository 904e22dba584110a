using PrideZa.License.Auth;
using System.Collections.Generic;

namespace PrideZa.License.Tools
{
	/// <summary>Data exchange of the licence state with the rest of the program, keyed by number (see <see cref="MiscInfo"/>).</summary>
	public interface IDE
	{
		IDictionary<int, object> Data { get; }
	}
}
