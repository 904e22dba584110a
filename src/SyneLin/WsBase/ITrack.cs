/*
 * Contract for sending tracking events and application views; each call returns the HTTP response
 * as a task.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace SyneLin.WsBase
{
	public interface ITrack
	{
        Task<HttpResponseMessage> TrackEvent(string category, string action, string label);
        Task<HttpResponseMessage> TrackApplication(string appName, string screenView, string appVer);
    }
}
