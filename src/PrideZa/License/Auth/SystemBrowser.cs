using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient.Browser;

namespace PrideZa.License.Auth
{
	/// <summary>
	/// Opens the sign-in page of the identity server in the system browser and waits on a free
	/// loopback <see cref="port"/> for the redirect that carries the sign-in result.
	/// </summary>
	public class SystemBrowser : IBrowser
	{
		public readonly int port;

		/// <param name="authority">Address of the identity server whose sign-in page is shown.</param>
		public SystemBrowser(string authority)
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
		}

		public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
		{
			using (var listener = new HttpListener())
			{
				listener.Prefixes.Add($"http://127.0.0.1:{port}/");
				listener.Start();
				Process.Start(new ProcessStartInfo(options.StartUrl) { UseShellExecute = true });

				var contextTask = listener.GetContextAsync();
				var timeout = Task.Delay(options.Timeout, cancellationToken);
				if (await Task.WhenAny(contextTask, timeout).ConfigureAwait(false) != contextTask)
				{
					return new BrowserResult { ResultType = BrowserResultType.Timeout, Error = "Sign-in in the browser timed out." };
				}

				var context = await contextTask.ConfigureAwait(false);
				context.Response.Close();
				return new BrowserResult { ResultType = BrowserResultType.Success, Response = context.Request.Url.ToString() };
			}
		}
	}
}
