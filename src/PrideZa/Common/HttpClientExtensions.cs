using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Common
{
	/// <summary>
	/// Requests that tell a timeout from a cancellation: HttpClient reports both as a canceled task; a
	/// cancellation that the caller did not ask for is thrown as a TimeoutException.
	/// </summary>
	public static class HttpClientExtensions
	{
		public static Task<HttpResponseMessage> GetWithCanceledTaskHandlingAsync(this HttpClient client, string requestUri, CancellationToken cancellationToken)
		{
			return HandleCanceledTask(() => client.GetAsync(requestUri, cancellationToken), client, requestUri, cancellationToken);
		}

		public static Task<HttpResponseMessage> PostWithCanceledTaskHandlingAsync(this HttpClient client, string requestUri, HttpContent content, CancellationToken cancellationToken)
		{
			return HandleCanceledTask(() => client.PostAsync(requestUri, content, cancellationToken), client, requestUri, cancellationToken);
		}

		private static async Task<HttpResponseMessage> HandleCanceledTask(Func<Task<HttpResponseMessage>> send, HttpClient client, string requestUri, CancellationToken cancellationToken)
		{
			try
			{
				return await send().ConfigureAwait(false);
			}
			catch (TaskCanceledException ex) when (!cancellationToken.IsCancellationRequested)
			{
				throw new TimeoutException($"The request to '{client.BaseAddress}{requestUri}' timed out after {client.Timeout.TotalSeconds} s.", ex);
			}
		}
	}
}
