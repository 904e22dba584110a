using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace PrideZa.Common.HttpCorrelationId
{
	/// <summary>
	/// Correlation ids of HTTP requests: a request carries a unique id in the X-Correlation-ID header, and
	/// failures are enriched with the id, the status and the body of the response, in Exception.Data.
	/// </summary>
	public static class CorrelationIdExtensions
	{
		public const string CorrelationIdHeaderName = "X-Correlation-ID";

		/// <summary>Gives the request a new unique correlation id and returns it.</summary>
		public static string EnrichWithUniqueCorrelationId(this HttpRequestMessage request)
		{
			var correlationId = Guid.NewGuid().ToString();
			request.Headers.Remove(CorrelationIdHeaderName);
			request.Headers.Add(CorrelationIdHeaderName, correlationId);
			return correlationId;
		}

		/// <summary>The correlation id of the request, or an empty string.</summary>
		public static string GetCorrelationId(this HttpRequestMessage request)
		{
			return request != null && request.Headers.TryGetValues(CorrelationIdHeaderName, out var values) ? values.FirstOrDefault() ?? string.Empty : string.Empty;
		}

		/// <summary>The correlation id of the response, else of its request, or an empty string.</summary>
		public static string GetCorrelationId(this HttpResponseMessage response)
		{
			if (response == null)
			{
				return string.Empty;
			}

			return response.Headers.TryGetValues(CorrelationIdHeaderName, out var values) ? values.FirstOrDefault() ?? string.Empty : response.RequestMessage.GetCorrelationId();
		}

		/// <summary>Adds the correlation id, the status and the body of <paramref name="response"/> to the data of <paramref name="ex"/>.</summary>
		public static async Task EnrichWithResponseDataWithCorrelationId(this Exception ex, HttpResponseMessage response)
		{
			ex.Data["Correlation id"] = response.GetCorrelationId();
			if (response == null)
			{
				return;
			}

			ex.Data["Request"] = $"{response.RequestMessage?.Method} {response.RequestMessage?.RequestUri}";
			ex.Data["Status code"] = $"{(int)response.StatusCode} {response.ReasonPhrase}";
			if (response.Content != null)
			{
				// EnsureSuccessStatusCode (net48) disposes the content of a failed response
				try { ex.Data["Response content"] = await response.Content.ReadAsStringAsync().ConfigureAwait(false); } catch (ObjectDisposedException) { }
			}
		}

		/// <summary>Runs <paramref name="action"/>; an exception it throws is enriched with the data of <paramref name="response"/> and rethrown.</summary>
		public static async Task EnrichThrownExceptionWithCorrelationId(Action action, HttpResponseMessage response)
		{
			Exception thrown;
			try
			{
				action();
				return;
			}
			catch (Exception ex)
			{
				thrown = ex;
			}

			await thrown.EnrichWithResponseDataWithCorrelationId(response).ConfigureAwait(false);
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(thrown).Throw();
		}

		/// <summary>Throws an HttpRequestException enriched with the response data when the status is not a success.</summary>
		public static async Task<HttpResponseMessage> EnsureSuccessStatusCodeEnrichedWithCorrelationId(this HttpResponseMessage response)
		{
			if (response.IsSuccessStatusCode)
			{
				return response;
			}

			var ex = new HttpRequestException($"Response status code does not indicate success: {(int)response.StatusCode} ({response.ReasonPhrase}).");
			await ex.EnrichWithResponseDataWithCorrelationId(response).ConfigureAwait(false);
			throw ex;
		}
	}
}
