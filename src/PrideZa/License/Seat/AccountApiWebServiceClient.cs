/*
 * Talks to the account web API over the injected HttpClient: it lists the features available for a
 * hardware id, reserves, refreshes and releases seats, reads the signed-in user, and merges seat
 * usage into license feature limits. Every request goes through GetHttpRequest or PostHttpRequest.
 * These log the request and response, run the call inside
 * CustomErrorMessageHandler.ConvertCustomExceptionAsync and run the status check before handing
 * the response back. Request bodies are serialized with the shared camel-case settings, and
 * response bodies are read through ExtractResponseContentAsString before deserialization. Reserve
 * and refresh return a SeatToken, and refresh and release take one; only its anonymized value is
 * ever logged, while its plain value is sent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common;
using PrideZa.Common.HttpCorrelationId;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Exceptions;
using PrideZa.License.Tools;
using PrideZa.SupportCenterConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace PrideZa.License.Seat
{
	internal class AccountApiWebServiceClient : IAccountApiWebServiceClient
	{
		public AccountApiWebServiceClient(HttpClient httpClient)
		{
			this.httpClient = httpClient;
		}
		/// <summary>
		/// Makes two GET calls and joins them: seat-usage analytics gives one entry per active
		/// feature use, and the license call gives that license's features with their limits. Both
		/// requests run with CancellationToken.None, so callers cannot cancel them.
		/// </summary>
		public async Task<List<IFeatureSeatStatus>> GetAllAvailableFeaturesSeatStatus(string licenseId)
		{
			var sw = Stopwatch.StartNew();

			try
			{
				HttpResponseMessage response = await GetHttpRequest("api/3.0/analytics/seat-usage", CancellationToken.None).ConfigureAwait(continueOnCapturedContext: false);
				response.EnsureSuccessStatusCode();
				var jObject = JObject.Parse(await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false));
				// Each element of the usage array contributes its name once, so a name that
				// repeats stands for repeated activations.
				var detailedFeatures = jObject["features"].Select(x => x["name"].ToString()).ToList();

				// Counts uses per name; for the names [A, A, B] this gives A:2 and B:1.
				var numberOfCurrentlyActiveFeatures = detailedFeatures.GroupBy(x => x).Select(x => new { Name = x.Key, Count = x.Count() }).ToList();

				HttpResponseMessage response2 = await GetHttpRequest($"api/3.0/licenses/{licenseId}", CancellationToken.None).ConfigureAwait(continueOnCapturedContext: false);
				response2.EnsureSuccessStatusCode();
				var jObject2 = JObject.Parse(await response2.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false));
				// Newtonsoft's default settings match JSON property names to members without
				// regard to case.
				var ss = jObject2["features"].ToObject<List<FeatureSeatStatus>>();

				foreach (var status in ss)
				{
					// Only features with a positive activation limit get a usage count; the others
					// keep the value read from the license response.
					if (status.MaxActivations > 0)
					{
						// A limited feature missing from the usage data gets 0, because
						// FirstOrDefault over ints yields 0; with the counts above, a feature with
						// id B gets 1 and one with id C gets 0.
						status.CurrentActivations = numberOfCurrentlyActiveFeatures.Where(x => x.Name == status.Id).Select(x => x.Count).FirstOrDefault();
					}
				}
				sw.Stop();
				ideaLogger.LogDebug("Obtained {Count} available features {@Features}. Elapsed {Elapsed} ms.", ss.Count(), ss.Select(x => x.Id).ToList(), sw.ElapsedMilliseconds);

				// Casts each status to the interface to match the declared return type.
				return ss.Cast<IFeatureSeatStatus>().ToList();
			}
			catch (Exception ex)
			{
				sw.Stop();
				ideaLogger.LogDebug("Getting of the license details failed. Elapsed {Elapsed} ms.", ex, sw.ElapsedMilliseconds);
				// Any failure in either call, in parsing or in counting is rethrown as this
				// exception with the licensing support-center tags and the original as inner
				// exception, so callers get this type rather than the raw HTTP or JSON error.
				throw new ServiceNotAvailableException(PrideZa.Translation.Resources.UnableToConnectToLicenseServerError, ex)
				{
					SupportCentrumTags = new List<SupportCenterTag> { SupportCenterTags.Licensing, SupportCenterTags.LicenseConnection }
				};
			}
		}

		/// <summary>
		/// POSTs the hardware id and expects a JSON array of feature id strings back. Ids for which
		/// Feature.TryCreateFromFeatureIdString returns null are dropped, so an unrecognized id
		/// does not fail the call. Failures are logged with the elapsed time and rethrown
		/// unchanged.
		/// </summary>
		public async Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Getting available features for hardware id '{HardwareId}'...", hardwareId);

			var sw = Stopwatch.StartNew();
			var correlationId = string.Empty;

			try
			{
				// The camel-case strategy leaves dictionary keys as written by default, so the
				// body is {"hardwareId": ...} exactly.
				var stringContent = new StringContent(JsonConvert.SerializeObject(
					new Dictionary<string, string> { { "hardwareId", hardwareId } }, jsonSerializerOptions), Encoding.UTF8, "application/json");

				var response = await PostHttpRequest("api/6.0/seat/available", stringContent, hardwareId, cancellationToken).ConfigureAwait(false);
				correlationId = response.GetCorrelationId();

				var responseString = await ExtractResponseContentAsString(response).ConfigureAwait(continueOnCapturedContext: false);

				// Timing stops once the body is read, so the logged time covers the round trip but
				// not parsing.
				sw.Stop();

				var featureIds = JsonConvert.DeserializeObject<string[]>(responseString);

				// A body holding the JSON literal null deserializes to null instead of throwing,
				// so it needs this explicit check; malformed JSON throws inside DeserializeObject
				// and reaches the catch directly.
				if (featureIds == null)
				{
					ideaLogger.LogDebug("The request returned response which could not be deserialized. Correlation id '{CorrelationId}'", response.GetCorrelationId());
					throw new Exception("Invalid response: invalid response body.");
				}

				ideaLogger.LogDebug("Obtained {Count} available features {@Features}. Elapsed {Elapsed} ms.", featureIds.Length, featureIds, sw.ElapsedMilliseconds);

				return featureIds
					.Select(featureIdString => Feature.TryCreateFromFeatureIdString(featureIdString))
					.Where(feature => feature != null)
					.ToList();
			}
			catch (Exception ex)
			{
				sw.Stop();
				ideaLogger.LogDebug("Getting of the available features failed. Elapsed {Elapsed} ms.", ex, sw.ElapsedMilliseconds);
				throw;
			}
		}


		/// <summary>
		/// Sends the distinct requested feature ids with the product version, hardware id and
		/// analytics data, and wraps the returned reservation token in a new SeatToken.
		/// </summary>
		public async Task<SeatToken> ReserveSeatAsync(List<IFeature> requestedFeatures, ProductMajorVersion productVersion, string hardwareId, AnalyticsData analyticsDataModel, CancellationToken cancellationToken)
		{
			// Duplicates are removed so each id is sent once; two requested features whose ids
			// both print as X yield a single X.
			var listStringFeatures = requestedFeatures.Select(x => x.Id.ToString()).Distinct().ToList();
			ideaLogger.LogDebug("Reserving seat, requested features = '{@Features}', version = '{ProductVersion}', hardware id = '{HardwareId}'...", listStringFeatures, productVersion, hardwareId);

			var sw = Stopwatch.StartNew();
			// Starts empty so the failure log still has a value when the request throws before any
			// response exists.
			var correlationId = string.Empty;

			try
			{
				var seatRequestObj = new SeatReservationData() { ProductVersion = productVersion.ToString(), SeatFeatures = listStringFeatures, HardwareId = hardwareId, AnalyticsData = analyticsDataModel };
				// With the shared settings the body uses names such as productVersion,
				// seatFeatures and hardwareId.
				var stringContent = new StringContent(JsonConvert.SerializeObject(seatRequestObj, jsonSerializerOptions), Encoding.UTF8, "application/json");

				var response = await PostHttpRequest("/api/6.0/seat/reserve", stringContent, hardwareId, cancellationToken).ConfigureAwait(false);
				correlationId = response.GetCorrelationId();

				var responseString = await ExtractResponseContentAsString(response).ConfigureAwait(continueOnCapturedContext: false);
				// Deserialized with default settings, which still bind the reply's
				// reservationToken to ReservationToken because matching ignores case.
				var responseData = JsonConvert.DeserializeObject<SeatReservationResponse>(responseString);

				var seatToken = new SeatToken(responseData.ReservationToken);

				sw.Stop();
				ideaLogger.LogDebug("Reserved seat via Idea backend, obtained token '{SeatToken}'. Hardware id '{HardwareId}', correlation id {CorrelationId}. Elapsed {Elapsed} ms.", seatToken.AnonymizedValue, hardwareId, correlationId, sw.ElapsedMilliseconds);

				return seatToken;
			}
			catch (Exception ex)
			{
				sw.Stop();
				ideaLogger.LogDebug("Reservation of seat for hardware id '{HardwareId}' failed with '{ExceptionMessage}'. Correlation Id {CorrelationId}. Elapsed {Elapsed} ms.", hardwareId, ex.Message, correlationId, sw.ElapsedMilliseconds);
				throw;
			}
		}



		/// <summary>
		/// Sends the plain reservation token. The response body is not read, so success is decided
		/// only by the status check in PostHttpRequest.
		/// </summary>
		public async Task ReleaseSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Releasing seat, hardware id = '{HardwareId}', seat token = '{SeatToken}'...", seatToken.HardwareId, seatToken.AnonymizedValue);

			var sw = Stopwatch.StartNew();
			var correlationId = string.Empty;

			try
			{
				var seatReleaseRequest = new SeatReleaseRequest { ReservationToken = seatToken.PlainTextValue, AnalyticsData = analyticsDataModel };
				var stringContent = new StringContent(JsonConvert.SerializeObject(seatReleaseRequest, jsonSerializerOptions), Encoding.UTF8, "application/json");

				var response = await PostHttpRequest("/api/6.0/seat/release", stringContent, seatToken.HardwareId, cancellationToken).ConfigureAwait(false);
				correlationId = response.GetCorrelationId();

				sw.Stop();
				ideaLogger.LogDebug("Seat released via Idea backend. Seat token '{SeatToken}'. hardware id '{HardwareId}', correlation id {CorrelationId}. Elapsed {Elapsed} ms.", seatToken.AnonymizedValue, seatToken.HardwareId, correlationId, sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				sw.Stop();
				ideaLogger.LogDebug("Release of seat failed with '{ExceptionMessage}'. Hardware id = '{HardwareId}', seat token = '{SeatToken}', correlation Id : '{CorrelationId}'. Elapsed {Elapsed} ms.", ex.Message, seatToken.HardwareId, seatToken.AnonymizedValue, correlationId, sw.ElapsedMilliseconds);
				throw;
			}
		}


		/// <summary>
		/// Builds a new SeatToken from the reply and returns it; the passed token is only read, so
		/// holding on to the newer token is up to the caller.
		/// </summary>
		public async Task<SeatToken> RefreshSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Refreshing seat, hardware id = '{HardwareId}', seat token = '{SeatToken}'...", seatToken.HardwareId, seatToken.AnonymizedValue);

			var sw = Stopwatch.StartNew();
			var correlationId = string.Empty;

			try
			{
				var seatRefreshRequest = new SeatRefreshRequest { ReservationToken = seatToken.PlainTextValue, AnalyticsData = analyticsDataModel };
				var stringContent = new StringContent(JsonConvert.SerializeObject(seatRefreshRequest, jsonSerializerOptions), Encoding.UTF8, "application/json");

				var response = await PostHttpRequest("/api/6.0/seat/refresh", stringContent, seatToken.HardwareId, cancellationToken).ConfigureAwait(false);
				correlationId = response.GetCorrelationId();

				var responseString = await ExtractResponseContentAsString(response).ConfigureAwait(continueOnCapturedContext: false);
				// The refresh reply has the same shape as a reservation reply, so the same type is
				// reused.
				var responseData = JsonConvert.DeserializeObject<SeatReservationResponse>(responseString);

				var newSeatToken = new SeatToken(responseData.ReservationToken);

				sw.Stop();
				// The hardware id is logged from the passed token, the one the request was sent
				// with.
				ideaLogger.LogDebug("Seat refreshed via Idea backend, obtained new seat token '{SeatToken}' for hardware id '{HardwareId}' and correlation id '{CorrelationId}'. Elapsed {Elapsed} ms.", newSeatToken.AnonymizedValue, seatToken.HardwareId, correlationId, sw.ElapsedMilliseconds);

				return newSeatToken;
			}
			catch (Exception ex)
			{
				sw.Stop();
				ideaLogger.LogDebug("Refresh of seat token '{SeatToken}' for hardware id '{HardwareId}' failed with '{ExceptionMessage}'. Correlation Id '{CorrelationId}'. Elapsed {Elapsed} ms.", seatToken.AnonymizedValue, seatToken.HardwareId, ex.Message, correlationId, sw.ElapsedMilliseconds);
				throw;
			}
		}


		/// <summary>
		/// Has no try/catch, so failures propagate without the timing log that the seat methods
		/// write.
		/// </summary>
		public async Task<User> GetMeAsync(CancellationToken cancellationToken)
		{
			ideaLogger.LogInformation("Getting user information for sign in");

			// Unlike the seat calls, this path starts with a slash and takes the caller's
			// cancellation token.
			var response = await GetHttpRequest("/api/5.0/me", cancellationToken).ConfigureAwait(false);
			var correlationId = response.GetCorrelationId();

			var responseString = await ExtractResponseContentAsString(response).ConfigureAwait(continueOnCapturedContext: false);

			return JsonConvert.DeserializeObject<User>(responseString);
		}


		/// <summary>
		/// The response is captured in a local because the delegate given to
		/// ConvertCustomExceptionAsync returns no value; exceptions thrown inside it pass through
		/// that handler.
		/// </summary>
		private async Task<HttpResponseMessage> GetHttpRequest(string requestPath, CancellationToken cancellationToken)
		{
			// The full URI is built only for logging; with no base address it is just the path.
			var requestUri = httpClient.BaseAddress?.ToString() + requestPath;
			ideaLogger.LogDebug("Sending HTTP request {RequestMethod} '{RequestUri}'...", HttpMethod.Get.Method, requestUri);

			HttpResponseMessage response = null;
			await CustomErrorMessageHandler.ConvertCustomExceptionAsync(async () =>
			{
				response = await httpClient.GetWithCanceledTaskHandlingAsync(requestPath, cancellationToken).ConfigureAwait(false);
				// Status and correlation id are logged before the status check, so failed
				// responses are recorded as well.
				ideaLogger.LogDebug("Response status code {StatusCode} ({StatusMessage}) and reason '{ResponseReason}' of {RequestMethod} request to {RequestUri}. correlation id '{CorrelationId}'.", (int)response.StatusCode, response.StatusCode, response.ReasonPhrase, HttpMethod.Get.Method, requestUri, response.GetCorrelationId());

				await response.EnsureSuccessStatusCodeEnrichedWithAccountApiResponsesDetails().ConfigureAwait(continueOnCapturedContext: false);
			}).ConfigureAwait(false);
	
			return response;
		}

		/// <summary>
		/// Follows the same flow as GetHttpRequest, with a body sent and the hardware id added to
		/// both log lines.
		/// </summary>
		private async Task<HttpResponseMessage> PostHttpRequest(string requestPath, StringContent requestContent, string hardwareId, CancellationToken cancellationToken)
		{
			var requestUri = httpClient.BaseAddress?.ToString() + requestPath;
			ideaLogger.LogDebug("Sending HTTP request {RequestMethod} '{RequestUri}', hardware id = '{HardwareId}'...", HttpMethod.Post.Method, requestUri, hardwareId);

			HttpResponseMessage response = null;
			await CustomErrorMessageHandler.ConvertCustomExceptionAsync(async () =>
			{
				response = await httpClient.PostWithCanceledTaskHandlingAsync(requestPath, requestContent, cancellationToken).ConfigureAwait(false);
				ideaLogger.LogDebug("Response status code {StatusCode} ({StatusMessage}) and reason '{ResponseReason}' of {RequestMethod} request to {RequestUri}. hardware id = '{HardwareId}', correlation id '{CorrelationId}'.", (int)response.StatusCode, response.StatusCode, response.ReasonPhrase, HttpMethod.Post.Method, requestUri, hardwareId, response.GetCorrelationId());

				await response.EnsureSuccessStatusCodeEnrichedWithAccountApiResponsesDetails().ConfigureAwait(continueOnCapturedContext: false);
			}).ConfigureAwait(false);

			return response;
		}

		/// <summary>
		/// Reads the whole body as one string and logs its size at trace level before returning it.
		/// </summary>
		private async Task<string> ExtractResponseContentAsString(HttpResponseMessage response)
		{
			var responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);

			if (responseString == null)
			{
				ideaLogger.LogDebug("The request returned response with empty body. Correlation id '{CorrelationId}'", response.GetCorrelationId());
				throw new Exception("Invalid response: empty response body.");
			}

			// The logged count is responseString.Length, the number of UTF-16 characters in the
			// decoded text.
			ideaLogger.LogTrace("Processing the response body of {Count} bytes, correlation id '{CorrelationId}'", responseString.Length, response.GetCorrelationId());

			return responseString;
		}

		/// <summary>
		/// Reservation request body, serialized as productVersion, seatFeatures, hardwareId and
		/// analyticsData.
		/// </summary>
		private class SeatReservationData
		{
			public string ProductVersion { get; set; }

			public List<string> SeatFeatures { get; set; }

			public string HardwareId { get; set; }

			public AnalyticsData AnalyticsData { get; set; }
		}

		/// <summary>
		/// Refresh request body: the current plain token plus analytics data.
		/// </summary>
		private class SeatRefreshRequest
		{
			public string ReservationToken { get; set; }

			public AnalyticsData AnalyticsData { get; set; }
		}

		/// <summary>
		/// Release request body, with the same two fields as the refresh body.
		/// </summary>
		private class SeatReleaseRequest
		{
			public string ReservationToken { get; set; }

			public AnalyticsData AnalyticsData { get; set; }
		}

		/// <summary>
		/// Reply of both reserve and refresh; only reservationToken is read from it.
		/// </summary>
		private class SeatReservationResponse
		{
			public string ReservationToken { get; set; }
		}

		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.seat.webcli");

		private readonly HttpClient httpClient;
		/// <summary>
		/// Shared settings for request bodies: member names become camel case, while names set
		/// explicitly on members stay as given because OverrideSpecifiedNames is false.
		/// </summary>
		private static readonly JsonSerializerSettings jsonSerializerOptions = new JsonSerializerSettings()
		{
			ContractResolver = new DefaultContractResolver
			{
				NamingStrategy = new CamelCaseNamingStrategy
				{
					OverrideSpecifiedNames = false
				}
			}
		};
	}
}
