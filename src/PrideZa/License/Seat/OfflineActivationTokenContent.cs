/*
 * Settable holder for the user, account, license and seat token text of an offline activation
 * token.
 */
using System.Text.Json;

namespace PrideZa.License.Seat;

public class OfflineActivationTokenContent
{
	public string UserName { get; set; }
	public string UserAccountId { get; set; }
	public string LicenseId { get; set; }
	public string SeatTokenPlainText { get; set; }
}
