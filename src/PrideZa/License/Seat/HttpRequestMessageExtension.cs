using PrideZa.License;
using PrideZa.License.Exceptions;
using PrideZa.License.Tools;
using PrideZa.SupportCenterConnector;
using PrideZa.Common.HttpCorrelationId;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using PrideZa.Diagnostics;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Writes the HTTP response data to the exception data.
	/// </summary>
	internal static class HttpRequestMessageExtension
	{
		/// <summary>
		/// Created thread-safe because this static logger is shared by all callers.
		/// </summary>
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.seat.httpresponseext", LoggerCreationOptions.ThreadSafe);


		#region Response body parsing

		public class BadRequestResponseBody
		{
			[JsonPropertyName("errorType")]
			public string? ErrorType { get; set; }

			[JsonPropertyName("errorMessage")]
			public string? ErrorMessage { get; set; }
		}

		public class LockedResponseBody
		{
			[JsonPropertyName("message")]
			public string? Message { get; set; }

			[JsonPropertyName("deviceResponseError")]
			public string? DeviceResponseError { get; set; }

			[JsonPropertyName("failedFeatures")]
			public List<string>? FailedFeatures { get; set; }
		}

		public enum ErrorType
		{
			Undefined = 0,
			TokenWasNull = 1,
			InvalidTokenSignature = 2,
			InvalidTokenUser = 3,
			TokenExpired = 4,
			TokenWasAlreadyUsed = 5,
			UserNotFound = 6,
		}

		/// <summary>
		/// Returns null when there is no content, reading fails or parsing fails; callers must
		/// handle a null result.
		/// </summary>
		public static async Task<BadRequestResponseBody?> ParseBadRequestResponseBody(HttpResponseMessage httpResponseMessage)
		{
			if (httpResponseMessage.Content != null)
			{
				try
				{
					string responseContentBody = await httpResponseMessage.Content
						.ReadAsStringAsync()
						.ConfigureAwait(false);
				
					try
					{
						// The whole body is logged at trace level only; at debug level only the
						// parsed fields are logged.
						ideaLogger.LogTrace("400 response body: '{ResponseContentBody}'.", responseContentBody);

						// Parse the response body into BadRequestResponseBody
						BadRequestResponseBody? badRequestResponseBody = JsonSerializer.Deserialize<BadRequestResponseBody>(
							responseContentBody,
							new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase });

						// Deserialize returns null for the JSON literal "null"; the null
						// dereference here is caught by the catch below, so the method returns
						// null.
						if (!string.IsNullOrEmpty(badRequestResponseBody.ErrorType))
						{
							ideaLogger.LogDebug("400 response body: error type  = {BadRequestResponseErrorType}.", badRequestResponseBody.ErrorType);
						}

						if (!string.IsNullOrEmpty(badRequestResponseBody.ErrorMessage))
						{
							ideaLogger.LogDebug("400 response body: error message = '{BadRequestResponseErrorMessage}'.", badRequestResponseBody.ErrorMessage);
						}

						return badRequestResponseBody;
					}
					catch (Exception ex)
					{
						// If parsing fails, log the response content body and the exception
						ideaLogger.LogDebug("Parsing of 400 response body '{ResponseContentBody}' failed with error: '{ResponseContentBodyParsingError}'.", responseContentBody, ex.Message);
					}
				}
				catch (Exception ex)
				{
					// If reading content fails, log the exception
					ideaLogger.LogDebug("Reading of the 400 response body failed with error: '{ResponseContentBodyReadingError}'.", ex.Message);
				}
			}

			// If anything fails, return null
			return null;
		}

		/// <summary>
		/// Returns null on missing content, read failure or parse failure, the same way as the 400
		/// parser.
		/// </summary>
		public static async Task<LockedResponseBody?> ParseLockedResponseBody(HttpResponseMessage httpResponseMessage)
		{
			if (httpResponseMessage.Content != null)
			{
				try
				{
					string responseContentBody = await httpResponseMessage.Content
						.ReadAsStringAsync()
						.ConfigureAwait(false);

					try
					{
						ideaLogger.LogTrace("423 response body: '{ResponseContentBody}'.", responseContentBody);

						// Parse the response body into LockedResponseBody
						LockedResponseBody? lockedResponseBody = JsonSerializer.Deserialize<LockedResponseBody>(
							responseContentBody,
							new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase });

						// A JSON "null" body gives a null result; the exception this causes is
						// caught below and the method returns null.
						if (!string.IsNullOrEmpty(lockedResponseBody.Message))
						{
							ideaLogger.LogDebug("423 response body: message = '{LockedResponseMessage}'.", lockedResponseBody.Message);
						}

						if (!string.IsNullOrEmpty(lockedResponseBody.DeviceResponseError))
						{
							ideaLogger.LogDebug("423 response body: device response error = '{LockedResponseDeviceError}'.", lockedResponseBody.DeviceResponseError);
						}

						if (lockedResponseBody.FailedFeatures != null)
						{
							ideaLogger.LogDebug("423 response body: failed features = {LockedResponseFailedFeatures}.", string.Join(", ", lockedResponseBody.FailedFeatures!));
						}

						return lockedResponseBody;
					}
					catch (Exception ex)
					{
						// If parsing fails, log the response content body and the exception
						ideaLogger.LogDebug("Parsing of 423 response body '{ResponseContentBody}' failed with error: '{ResponseContentBodyParsingError}'.", responseContentBody, ex.Message);
					}
				}
				catch (Exception ex)
				{
					// If reading content fails, log the exception
					ideaLogger.LogDebug("Reading of the 423 response body failed with error: '{ResponseContentBodyReadingError}'.", ex.Message);
				}
			}

			// If anything fails, return null
			return null;
		}

		#endregion


		#region Exception enrichment

		/// <summary>
		/// A null body or empty fields leave the existing Data entries unchanged.
		/// </summary>
		public static void EnrichWithBadRequestResponseBody(this Exception ex, BadRequestResponseBody badRequestResponseBody)
		{
			// Check if we have valid response body we could have written
			if (badRequestResponseBody != null)
			{
				// Enrich the exception with the response body details
				if (!string.IsNullOrEmpty(badRequestResponseBody.ErrorType))
				{
					ex.Data["HttpResponseContentErrorType"] = badRequestResponseBody.ErrorType;
				}

				if (!string.IsNullOrEmpty(badRequestResponseBody.ErrorMessage))
				{
					ex.Data["HttpResponseContentErrorMessage"] = badRequestResponseBody.ErrorMessage;
				}
			}
		}

		public static void EnrichWithLockedResponseBody(this Exception ex, LockedResponseBody lockedResponseBody)
		{
			// Check if we have valid response body we could have written
			if (lockedResponseBody != null)
			{
				// Enrich the exception with the response body details
				if (!string.IsNullOrEmpty(lockedResponseBody.Message))
				{
					// This uses the same key as the 400 error message, so a later enrichment
					// overwrites the earlier value.
					ex.Data["HttpResponseContentErrorMessage"] = lockedResponseBody.Message;
				}

				if (!string.IsNullOrEmpty(lockedResponseBody.DeviceResponseError))
				{
					ex.Data["HttpResponseContentDeviceErrorMessage"] = lockedResponseBody.DeviceResponseError;
				}

				if (lockedResponseBody.FailedFeatures != null)
				{
					ex.Data["HttpResponseContentFailedFeatures"] = string.Join(", ", lockedResponseBody.FailedFeatures);
				}
			}
		}

		/// <summary>
		/// The correlation ID is written first, even when the response is null or is neither 400
		/// nor 423.
		/// </summary>
		public static async Task EnrichWithResponseDataWithAccountApiResponsesDetails(this Exception ex, HttpResponseMessage httpResponseMessage)
		{
			// 3) Write the correlation ID
			await ex.EnrichWithResponseDataWithCorrelationId(httpResponseMessage).ConfigureAwait(false);
		
			// Check we have received a HttpResponseMessage
			if (httpResponseMessage != null)
			{
				// Quoted in article: https://learn.microsoft.com/en-us/aspnet/web-api/overview/advanced/calling-a-web-api-from-a-net-client#handling-errors:
				// Usually we have OperationCanceledException from a cancelled HttpClient request and the HttpRequestException for server errors
				// Calling EnsureSuccessStatusCode throws a HttpRequestException with a default exception which contains:
				//  - the HTTP status code,
				//  - the status code name.
				// !!IMPORTANT: We could write the status code and name in our exception so the error customization logic would work. But we expect
				// that the error may be easily customized only for the 400 and 423 status codes.

				// 1) Write the HTTP response body for the 400 status code
				if (httpResponseMessage.StatusCode == HttpStatusCode.BadRequest)
				{
					BadRequestResponseBody? badRequestResponseBody = await ParseBadRequestResponseBody(httpResponseMessage).ConfigureAwait(false);
					ex.EnrichWithBadRequestResponseBody(badRequestResponseBody);
				}
				else if (httpResponseMessage.StatusCode == (HttpStatusCode)423)
				{
					// 2) Write the HTTP response body for the 423 status code
					LockedResponseBody? lockedResponseBody = await ParseLockedResponseBody(httpResponseMessage).ConfigureAwait(false);
					ex.EnrichWithLockedResponseBody(lockedResponseBody);
				}
			}
		}
		#endregion

		#region HttpResponseMessage extensions

		/// <summary>
		/// Runs the action and on throw the exception, enriches it with account API response details.
		/// </summary>
		public static async Task EnrichThrownExceptionWithAccountApiResponsesDetails(Func<Task> action, HttpResponseMessage httpResponseMessage)
		{
			// Any exception from the action is enriched and then rethrown with its original stack
			// trace.
			try
			{
				await action.Invoke().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				await ex.EnrichWithResponseDataWithAccountApiResponsesDetails(httpResponseMessage).ConfigureAwait(false);
				throw;
			}
		}

		public static async Task<HttpResponseMessage> EnsureSuccessStatusCodeEnrichedWithAccountApiResponsesDetails(this HttpResponseMessage httpResponseMessage)
		{
			// Every exception leaving this lambda, including the custom ones, is enriched again by
			// the wrapper with the correlation ID and the parsed body details.
			await EnrichThrownExceptionWithAccountApiResponsesDetails(async () => 
			{
				// Check if we have 400 HTTP code (invalid request)
				if (httpResponseMessage.StatusCode == HttpStatusCode.BadRequest)
				{
					// The body is read before EnsureSuccessStatusCode because the catch block
					// below needs it to choose which exception to throw.
					BadRequestResponseBody? badRequestResponseBody = await ParseBadRequestResponseBody(httpResponseMessage).ConfigureAwait(false);

					// 1) Call EnsureSuccessStatusCode, if the HTTP code is not success, we enrich the exception with the response body details
					try
					{
						httpResponseMessage.EnsureSuccessStatusCode();
					}
					catch (Exception ex)
					{
						// Enrich the exception with the response body details
						ex.EnrichWithBadRequestResponseBody(badRequestResponseBody);

						// 2) Parse the error type our of the account API enriched exception and if the error type indicates invalid token, throw our custom exception that we need to handle

						ErrorType errorType = ErrorType.Undefined;
						if (badRequestResponseBody != null)
						{
							try
							{
								// Enum.Parse takes names like "TokenExpired" or numeric strings
								// like "4"; a null, unknown or empty ErrorType throws and is
								// swallowed, leaving Undefined, which is not mapped to a token
								// exception.
								errorType = (ErrorType)Enum.Parse(typeof(ErrorType), badRequestResponseBody.ErrorType);
							}
							catch
							{
								// Ignore parsing errors, we will just not handle the error type.
							}
						}

						// UserNotFound and Undefined are left out on purpose, so they fall through
						// to the message or original-exception path below.
						if (errorType == ErrorType.TokenWasNull ||
							errorType == ErrorType.InvalidTokenSignature ||
							errorType == ErrorType.InvalidTokenUser ||
							errorType == ErrorType.TokenExpired ||
							errorType == ErrorType.TokenWasAlreadyUsed)
						{
							ideaLogger.LogDebug("Throwing InvalidTokenException for 400 error type {BadRequestResponseErrorType}", badRequestResponseBody!.ErrorType);
							// The original HttpRequestException stays as the inner exception, so
							// the status code and the enriched Data entries are still reachable.
							throw new Tools.InvalidTokenException(badRequestResponseBody!.ErrorMessage ?? "Invalid token", Tools.InvalidTokenRecoveryType.NoAction, ex);
						}

						// 3) Parse the error message out of the exception and if the error message is not null, throw the original exception with the error message (so the user is informed)
						if (badRequestResponseBody != null && !string.IsNullOrEmpty(badRequestResponseBody!.ErrorMessage))
						{
							ideaLogger.LogDebug("Throwing Exception for 400 error message {BadRequestResponseErrorMessage}", badRequestResponseBody!.ErrorMessage);
							throw new Exception(badRequestResponseBody!.ErrorMessage, ex);
						}

						// 4) Throw the original exception
						ideaLogger.LogDebug("400 response error message is not available, throwing original HttpRequestException");
						// Rethrowing keeps the HttpRequestException and its stack trace as they
						// are, with the body details already added to Data.
						throw;
					}
				}
				else if (httpResponseMessage.StatusCode == (HttpStatusCode)423)
				{
					LockedResponseBody? lockedResponseBody = await ParseLockedResponseBody(httpResponseMessage).ConfigureAwait(false);

					// 1) Call EnsureSuccessStatusCode, if the HTTP code is not success, we enrich the exception with the response body details
					try
					{
						httpResponseMessage.EnsureSuccessStatusCode();
					}
					catch (Exception ex)
					{
						// Enrich the exception with the response body details
						ex.EnrichWithLockedResponseBody(lockedResponseBody);

						// 2) Parse the error message out of the exception and if the error message is not null, throw the original exception with the error message (so the user is informed)
						if (lockedResponseBody != null && !string.IsNullOrEmpty(lockedResponseBody.Message))
						{
							ideaLogger.LogDebug("Throwing SeatNotAvailableException for 423 message {LockedResponseMessage}", lockedResponseBody!.Message);

							string? errorMessage = null;
							List<SupportCenterTag>? supportCentrumTags = null;
							bool showLicenseButton = false;

							// The server messages are matched by exact text and are
							// case-sensitive, so any change in the server wording falls through to
							// the last branch, which shows the raw message.
							if (lockedResponseBody!.Message == "Signed in user does not have license")
							{
								errorMessage = PrideZa.Translation.Resources.UserDoesNotHaveLicense;
								supportCentrumTags = new List<SupportCenterTag> { SupportCenterTags.Licensing };
								showLicenseButton = true;
							}
							else if (lockedResponseBody!.Message == "Subscription Expired")
							{
								errorMessage = PrideZa.Translation.Resources.NSLLicenseExpired;
								supportCentrumTags = new List<SupportCenterTag> { SupportCenterTags.Licensing };
							}
							else if (lockedResponseBody!.Message == "License code is inactive")
							{
								errorMessage = PrideZa.Translation.Resources.LicenseIsInactive;
								supportCentrumTags = new List<SupportCenterTag> { SupportCenterTags.Licensing };
							}
							else if (lockedResponseBody!.Message == "Number of allowed activations exceeded")
							{
								errorMessage = PrideZa.Translation.Resources.NumberAllowedActivationsExceeded;
								supportCentrumTags = new List<SupportCenterTag> { SupportCenterTags.Licensing, SupportCenterTags.LicenseSeatNotAvailable };
								showLicenseButton = true;
							}
							else if (lockedResponseBody!.Message.StartsWith("Version V") && lockedResponseBody!.Message.Contains("is not available for this license"))
							{
								// Only the two characters after "Version V" are taken as the
								// version, so "Version V21 is not available for this license"
								// yields "21"; a shorter message makes Substring throw.
								string requestedVersion = lockedResponseBody!.Message.Substring("Version V".Length, 2);
								errorMessage = string.Format(PrideZa.Translation.Resources.VersionIsNotAllowedInLicense, requestedVersion);
								supportCentrumTags = new List<SupportCenterTag> { SupportCenterTags.Licensing, SupportCenterTags.LicenseAppVersion };
							}
							else if (lockedResponseBody!.Message.StartsWith("Failed to reserve. Products not available:"))
							{
								// FailedFeatures is joined without a null check; if the server
								// sends this message without the list, string.Join throws
								// ArgumentNullException instead of this exception.
								errorMessage = PrideZa.Translation.Resources.FailedToReserveError + " " + string.Join(", ", lockedResponseBody.FailedFeatures!);
								supportCentrumTags = new List<SupportCenterTag> { SupportCenterTags.Licensing, SupportCenterTags.LicenseSeatNotAvailable};
								showLicenseButton = true;
							}
							else
							{
								errorMessage = lockedResponseBody!.Message;
								supportCentrumTags = new List<SupportCenterTag> { SupportCenterTags.Licensing };
							}

							throw new SeatNotAvailableException(errorMessage, ex)
							{
								SupportCentrumTags = supportCentrumTags,
								ShowLicenseButton = showLicenseButton
							};
						}

						// 3) Throw the original exception
						ideaLogger.LogDebug("423 response message is not available, throwing original HttpRequestException");
						throw;
					}
				}

				// Call EnsureSuccessStatusCode, if the HTTP code is not success, we will throw HttpRequestException with basic exception data initialized by the .NET framework
				httpResponseMessage.EnsureSuccessStatusCode();
			}, httpResponseMessage).ConfigureAwait(false);

			// On success the same response is returned, so calls can be chained.
			return httpResponseMessage;
		}
		#endregion
	}
}
