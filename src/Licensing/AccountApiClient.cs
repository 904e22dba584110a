/*
 * Talks to the account and licensing web service over HTTP: it reads the features a license or
 * machine has, and it reserves, refreshes and releases seat tokens for a hardware id. It also
 * fetches the signed-in user. Every request goes through ExecuteGetAsync or ExecutePostAsync,
 * which run the call inside ServiceAvailabilityGuard and pass the response to
 * ResponseErrorHandling.EnsureSuccessAsync before returning it. Request bodies are serialized with
 * one shared camel-case settings object. Response bodies are read as strings, either directly or
 * through GetJsonOrThrowAsync, and then deserialized. RefreshSeatAsync does not change the token
 * it is given; it returns a new SeatToken built from the reservation token in the response.
 */
using PrideZa.Common;
using PrideZa.Diagnostics;
using PrideZa.License;
using PrideZa.License.Auth;
using PrideZa.License.Exceptions;
using PrideZa.License.Seat;
using PrideZa.SupportCenterConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Licensing
{
	internal class AccountApiClient : IAccountApiWebServiceClient
	{
		/// <summary>
		/// Static, so one logger serves every client instance; the static constructor sets it up.
		/// </summary>
		private static readonly IIdeaLogger _logger;
		private readonly HttpClient _httpClient;
		private static readonly JsonSerializerSettings _jsonSerializerSettings;

		static AccountApiClient()
		{
			_logger = LoggerFactory.Create(nameof(AccountApiClient), LoggerCreationOptions.UseStaticContextProperties);
			// Camel-case naming turns ProductVersion into "productVersion" in request bodies.
			// ProcessDictionaryKeys is false, so dictionary keys such as "hardwareId" are sent
			// exactly as written.
			_jsonSerializerSettings = new JsonSerializerSettings
			{
				ContractResolver = new DefaultContractResolver
				{
					NamingStrategy = new CamelCaseNamingStrategy
					{
						ProcessDictionaryKeys = false
					},
				}
			};
		}

		public AccountApiClient(HttpClient httpClient)
		{
			// Paths passed to GetAsync and PostAsync are relative, so they are resolved against
			// this client's BaseAddress.
			_httpClient = httpClient;
		}

		/// <summary>
		/// Makes two GETs. The first returns every feature name, and repeated names are counted.
		/// The second returns the statuses for licenseId. A status with AvailableSeats &gt; 0 gets
		/// AvaiableOnCloudAndPhysicalServer set to the count for its name. For example, names
		/// ["A","A","B"] give A a count of 2, and a name that never appears gets 0 from
		/// FirstOrDefault. Any failure is logged and rethrown as ServiceNotAvailableException
		/// tagged License and Connection.
		/// </summary>
		public async Task<List<IFeatureSeatStatus>> GetAllAvailableFeaturesSeatStatus(string licenseId)
		{
			Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();

			try
			{
				HttpResponseMessage allFeaturesResponse = await ExecuteGetAsync($"{ApiConfig.ApplicationApiPath}?query=SeatFeature", CancellationToken.None)
					.ConfigureAwait(false);
				allFeaturesResponse.EnsureSuccessStatusCode();
				string allFeaturesString = await allFeaturesResponse.Content.ReadAsStringAsync().ConfigureAwait(false);

				JObject allFeaturesObject = JObject.Parse(allFeaturesString);
				// If an entry has no "name" property, ToString on the null token throws, and the
				// catch below wraps that exception.
				List<string> allFeatures = allFeaturesObject["allFeatures"].Select(token => token["name"].ToString()).ToList();
				var grouped = allFeatures.GroupBy(x => x)
					   .Select(g => new { Value = g.Key, Count = g.Count() })
					   .ToList();

				HttpResponseMessage response = await ExecuteGetAsync($"{ApiConfig.ApplicationApiPath}?query=SeatFeature&licenseId={licenseId}", CancellationToken.None)
					.ConfigureAwait(false);
				response.EnsureSuccessStatusCode();
				string responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

				JObject jsonObject = JObject.Parse(responseString);
				List<FeatureSeatStatus> result = jsonObject["allFeatures"].ToObject<List<FeatureSeatStatus>>();
				foreach (FeatureSeatStatus featureSeatStatus in result)
				{
					// Statuses with zero or fewer available seats keep whatever value was
					// deserialized for this property.
					if (featureSeatStatus.AvailableSeats > 0)
					{
						IFeatureSeatStatus featureSeatStatus2 = featureSeatStatus;
						int num = grouped.Where(c => c.Value == featureSeatStatus.Name).Select(c => c.Count).FirstOrDefault(
							);
						featureSeatStatus2.AvaiableOnCloudAndPhysicalServer = num;
					}
				}

				sw.Stop();
				_logger.Trace("GetAvailableFeaturesAsync received {0} features. Values: {1}. Time: {2}",
					result.Count(), result.Select(x => x.Name).ToList(), sw.ElapsedMilliseconds);
				return result.Cast<IFeatureSeatStatus>().ToList();
			}
			catch (Exception ex)
			{
				sw.Stop();
				_logger.Error(ex, "GetAllAvailableFeaturesSeatStatus failed. elapsedMilliseconds: {0}", sw.ElapsedMilliseconds);
				throw new ServiceNotAvailableException(Resources.ServiceNotAvailable, ex)
				{
					SupportCenterTags = new List<SupportCenterTag> { SupportCenterTag.License, SupportCenterTag.Connection }
				};
			}
		}

		/// <summary>
		/// Posts {"hardwareId": id} and expects a JSON array of feature names. Unlike the
		/// seat-status method, it rethrows failures unchanged.
		/// </summary>
		public async Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, CancellationToken cancellationToken)
		{
			_logger.Trace("GetAvailableFeaturesAsync HardwareId={0}", hardwareId);
			Stopwatch sw = Stopwatch.StartNew();

			try
			{
				Dictionary<string, string> dictionaryPayload = new Dictionary<string, string>();
				dictionaryPayload.Add("hardwareId", hardwareId);

				StringContent objectPayload = new StringContent(
						JsonConvert.SerializeObject(dictionaryPayload, _jsonSerializerSettings),
						UTF8Encoding.UTF8,
						Constants.JsonContentType
				);

				HttpResponseMessage response = await ExecutePostAsync($"{ApiConfig.ApplicationApiPath}/get-licensed-features", objectPayload, hardwareId, cancellationToken).ConfigureAwait(false);

				string responseString = await GetJsonOrThrowAsync(response).ConfigureAwait(false);
				sw.Stop();

				// A body of the JSON literal null deserializes to a null array, which the check
				// below turns into an exception.
				string[] available = JsonConvert.DeserializeObject<string[]>(responseString);
				if (available == null)
				{
					_logger.Error("Received null response result GetAvailableFeaturesAsync. ResponseContent={0}", GetRequestContent(response));
					throw new NullReferenceException("Response content was null when deserializing");
				}

				_logger.Trace("GetAvailableFeaturesAsync received {0} features. Values: {1}. Time: {2}",
					available.Length, available, sw.ElapsedMilliseconds);

				// Names for which SeatFeature.Get returns null are dropped. For example, ["x","y"]
				// where only "x" resolves gives a one-item list.
				List<IFeature> features = available.Select(SeatFeature.Get).Where(x => x != null).ToList<IFeature>();
				return features;
			}
			catch (Exception ex)
			{
				sw.Stop();
				_logger.Error(ex, "Failed GetAvailableFeaturesAsync. Time: {0}", sw.ElapsedMilliseconds);
				throw;
			}
		}

		/// <summary>
		/// Reserves the seat - <see cref="SeatToken"/>.
		///
		/// <para>
		/// If successful, has seat details.
		/// </para>
		/// </summary>
		public async Task<SeatToken> ReserveSeatAsync(List<IFeature> requestedFeatures, ProductMajorVersion productVersion,
			string hardwareId, AnalyticsData analyticsDataModel, CancellationToken cancellationToken)
		{
			// Distinct collapses repeated names, so two requested features that share a name are
			// sent only once.
			List<string> seatFeatures = requestedFeatures.Select(x => x.Name.ToString()).Distinct().ToList();
			_logger.Trace("ReserveSeatAsync Features={0}; ProductVersion={1}; HardwareId={2}", seatFeatures, productVersion, hardwareId);

			Stopwatch sw = Stopwatch.StartNew();
			// Holds the raw response body so the catch block can log it. It stays empty if the
			// request fails before any response arrives.
			string responseReservationToken = string.Empty;

			try
			{
				ReserveSeatRequest requestBody = new ReserveSeatRequest
				{
					ProductVersion = productVersion.ToString(),
					SeatFeatures = seatFeatures,
					HardwareId = hardwareId,
					AnalyticsData = analyticsDataModel
				};
				StringContent requestBodyJson = new(
							JsonConvert.SerializeObject(requestBody, _jsonSerializerSettings),
							UTF8Encoding.UTF8,
							Constants.JsonContentType);

				HttpResponseMessage response = await ExecutePostAsync(ApiConfig.ReserveTokenApiPath, requestBodyJson, hardwareId, cancellationToken).ConfigureAwait(false);

				// The body is captured for logging before GetJsonOrThrowAsync reads it for
				// parsing.
				responseReservationToken = GetRequestContent(response);
				string responseString = await GetJsonOrThrowAsync(response).ConfigureAwait(false);

				// A body that deserializes to null makes this line throw. The catch logs that
				// exception and rethrows it.
				SeatToken result = new SeatToken(JsonConvert.DeserializeObject<SeatTokenResponse>(responseString).ReservationToken);
				sw.Stop();
				_logger.Trace("Seat reserved: {result}. Time: {0}", result.ReservationToken, hardwareId, responseReservationToken, sw.ElapsedMilliseconds);

				return result;
			}
			catch (Exception exc)
			{
				sw.Stop();
				_logger.Error("Failed ReserveSeatAsync {0}: Features={1};{2}. Time: {3}",
					hardwareId, exc.Message, responseReservationToken, sw.ElapsedMilliseconds);
				throw;
			}
		}

		/// <summary>
		/// Release the token.
		/// </summary>
		public async Task ReleaseSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken)
		{
			_logger.Trace("Going to release seat={result}; Reservation Token={0}", seatToken.HardwareId, seatToken.ReservationToken);

			Stopwatch sw = Stopwatch.StartNew();
			string responseReservationToken = string.Empty;

			try
			{
				// The body carries only the reservation token and analytics data. The response
				// body is logged but never parsed, so success is decided entirely inside
				// ExecutePostAsync.
				RefreshSeatRequest objectPayload = new RefreshSeatRequest
				{
					ReservationToken = seatToken.ReservationToken,
					AnalyticsData = analyticsDataModel,
				};
				StringContent apiRequest = new(
							JsonConvert.SerializeObject(objectPayload, _jsonSerializerSettings),
							UTF8Encoding.UTF8,
							Constants.JsonContentType);

				HttpResponseMessage response = await ExecutePostAsync(ApiConfig.ReleaseApiPath, apiRequest, seatToken.HardwareId, cancellationToken).ConfigureAwait(false);

				responseReservationToken = GetRequestContent(response);

				sw.Stop();
				_logger.Trace("Successfully released seat = {result}; Reservation Token = {0}. Time: {1}",
					seatToken.ReservationToken, seatToken.HardwareId, responseReservationToken, sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				sw.Stop();
				_logger.Error("Failed ReleaseSeatAsync seat = {result}, Reservation Token = {0}. Time: {1}",
					ex.Message, seatToken.HardwareId, seatToken.ReservationToken, responseReservationToken, sw.ElapsedMilliseconds);
				throw;
			}
		}

		/// <summary>
		/// Posts the current reservation token and returns a SeatToken built from the reservation
		/// token in the response. The seatToken passed in is left unchanged.
		/// </summary>
		public async Task<SeatToken> RefreshSeatAsync(SeatToken seatToken, AnalyticsData analyticsDataModel, CancellationToken cancellationToken)
		{
			_logger.Trace("RefreshSeatAsync seat={result}; reservationToken={0}; hardwareId={1}",
				seatToken.HardwareId, seatToken.ReservationToken);

			Stopwatch sw = Stopwatch.StartNew();
			string responseReservationToken = string.Empty;

			try
			{
				// The payload has the same two fields as the one used when releasing a seat: the
				// reservation token and the analytics data.
				ReleaseSeatRequest requestBody = new ReleaseSeatRequest
				{
					ReservationToken = seatToken.ReservationToken,
					AnalyticsData = analyticsDataModel
				};

				StringContent requestBodyJson = new(
							JsonConvert.SerializeObject(requestBody, _jsonSerializerSettings),
							UTF8Encoding.UTF8,
							Constants.JsonContentType);

				HttpResponseMessage response = await ExecutePostAsync(ApiConfig.RefreshSeatTokenApiPath, requestBodyJson, seatToken.HardwareId, cancellationToken).ConfigureAwait(false);

				responseReservationToken = GetRequestContent(response);
				string responseString = await GetJsonOrThrowAsync(response).ConfigureAwait(false);

				// The new token's HardwareId comes only from the SeatToken constructor, because it
				// is built from the reservation token string alone.
				var newSeatToken = new SeatToken(JsonConvert.DeserializeObject<SeatTokenResponse>(responseString).ReservationToken);

				sw.Stop();
				_logger.Trace("RefreshSeatAsync successful. newReservationToken={0}; reservationToken={1}; hardwareId={2}; Time: {3}",
					newSeatToken.ReservationToken, seatToken.HardwareId, responseReservationToken, sw.ElapsedMilliseconds);

				return newSeatToken;
			}
			catch (Exception ex)
			{
				sw.Stop();
				_logger.Error("Failed RefreshSeatAsync for reservationToken = {0}; hardwareId={1}. Time: {2}",
					seatToken.ReservationToken, seatToken.HardwareId, ex.Message, responseReservationToken, sw.ElapsedMilliseconds);
				throw;
			}
		}

		/// <summary>
		/// Reads the whole body as a string and returns it without parsing; callers deserialize it.
		/// Only a null body is treated as an error, and it surfaces as
		/// ServiceNotAvailableException.
		/// </summary>
		private static async Task<string> GetJsonOrThrowAsync(HttpResponseMessage httpResponseMessage)
		{
			string content = await httpResponseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

			if (content == null)
			{
				_logger.Error("GetJsonOrThrowAsync failed. HttpResponseMessage content is null", GetRequestContent(httpResponseMessage));
				throw new ServiceNotAvailableException("Internet connection is broken.");
			}

			_logger.Trace("GetJsonOrThrowAsync OK: ResultContent={0}", content.Length, content, GetRequestContent(httpResponseMessage));
			return content;
		}

		public async Task<User> GetMeAsync(CancellationToken cancellationToken)
		{
			_logger.Trace("GetMeAsync");
			// The URI is built from Config.AuthBaseAddress and MeApiPath instead of
			// ApplicationApiPath like the other calls.
			var result = await ExecuteGetAsync($"{Config.AuthBaseAddress}{ApiConfig.MeApiPath}", cancellationToken).ConfigureAwait(false);
			var r = await GetJsonOrThrowAsync(result).ConfigureAwait(false);
			// Returns null when the body is the JSON literal null.
			var meResult = JsonConvert.DeserializeObject<User>(r);
			return meResult;
		}

		private async Task<HttpResponseMessage> ExecuteGetAsync(string requestUri, CancellationToken cancellationToken)
		{
			// This URL is only used in log messages; the request itself is sent with requestUri.
			string url = _httpClient.BaseAddress?.ToString() + requestUri;
			_logger.Trace("ExecuteGetAsync '{0}' started. Url={1}", "GetAsync", url);

			HttpResponseMessage httpResponseMessage = null;
			// RunGuardedAsync takes a delegate, so the response is captured in a local variable
			// and returned once the guarded call completes.
			await ServiceAvailabilityGuard.RunGuardedAsync(async () =>
			{
				httpResponseMessage = await _httpClient.GetAsync(requestUri, cancellationToken).ConfigureAwait(false);
				_logger.Trace("ExecuteGetAsync received HttpResponseMessage. StatusCode={0} {1} {2}; Method={3}; Url={4}; ResponseContext={5}",
					(int)httpResponseMessage.StatusCode, httpResponseMessage.StatusCode, httpResponseMessage.ReasonPhrase, "GetAsync", url, GetRequestContent(httpResponseMessage));
				// Runs inside the guard, so failures from the error handler are raised through
				// ServiceAvailabilityGuard like other request failures.
				await ResponseErrorHandling.EnsureSuccessAsync(httpResponseMessage).ConfigureAwait(false);
			}).ConfigureAwait(false);

			return httpResponseMessage;
		}

		private async Task<HttpResponseMessage> ExecutePostAsync(string requestUri, StringContent stringContent, string hardwareId, CancellationToken cancellationToken)
		{
			// hardwareId and the combined URL are used only for log messages.
			string url = _httpClient.BaseAddress?.ToString() + requestUri;
			_logger.Trace("ExecutePostAsync '{0}' started. Url={1}; HardwareId={2}", "PostAsync", url, hardwareId);

			HttpResponseMessage result = null;
			await ServiceAvailabilityGuard.RunGuardedAsync(async () =>
			{
				result = await _httpClient.PostAsync(requestUri, stringContent, cancellationToken).ConfigureAwait(false);
				_logger.Trace("ExecutePostAsync done. StatusCode={0} {1} {2}; Method={3}; Url={4}; HardwareId={5}; ResponseContext={6}",
					(int)result.StatusCode, result.StatusCode, result.ReasonPhrase, "PostAsync", url, hardwareId, GetRequestContent(result));
				await ResponseErrorHandling.EnsureSuccessAsync(result).ConfigureAwait(false);
			}).ConfigureAwait(false);

			return result;
		}

		/// <summary>
		/// Waits synchronously on ReadAsStringAsync so the body can be passed straight into log
		/// arguments. A null response gives null instead of an exception.
		/// </summary>
		private static string GetRequestContent(HttpResponseMessage result)
		{
			if (result != null)
			{
				return result.Content.ReadAsStringAsync().Result;
			}

			return null;
		}

		/// <summary>
		/// Serialized with the camel-case settings as productVersion, seatFeatures, hardwareId and
		/// analyticsData.
		/// </summary>
		private class ReserveSeatRequest
		{
			public string ProductVersion { get; set; }

			public List<string> SeatFeatures { get; set; }

			public string HardwareId { get; set; }

			public AnalyticsData AnalyticsData { get; set; }
		}

		private class ReleaseSeatRequest
		{
			public string ReservationToken { get; set; }

			public AnalyticsData AnalyticsData { get; set; }
		}

		private class RefreshSeatRequest
		{
			public string ReservationToken { get; set; }

			public AnalyticsData AnalyticsData { get; set; }
		}

		/// <summary>
		/// Json.NET matches property names case-insensitively when deserializing, so a
		/// "reservationToken" field in the response fills this property.
		/// </summary>
		private class SeatTokenResponse
		{
			public string ReservationToken { get; set; }
		}
	}
}
