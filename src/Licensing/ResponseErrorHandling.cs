/*
 * Turns failed licensing HTTP responses into exceptions that carry the server's error details. The
 * body of a 400 response is parsed as camel-case JSON into ErrorResponse, and the body of a 423
 * response into DeviceErrorResponse. Read or parse failures are logged and give null instead of
 * throwing. Two extension methods copy the parsed fields into Exception.Data. EnsureSuccessAsync
 * runs its status check through ExecuteWithRetryAsync, so any exception that escapes is enriched
 * with the response before it is rethrown, including the translated RetriveLicenseException or
 * SeatNotAvailableException.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using PrideZa.Diagnostics;
using PrideZa.License.Tools;
using System.Text;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using System.Text.Json;
using System.Linq;
using PrideZa.License.Exceptions;
using PrideZa.License.Helpers;
using PrideZa.SupportCenterConnector;
using PrideZa.SupportCenterConnector.Factories;

namespace Licensing
{
  internal static class ResponseErrorHandling
  {
    /// <summary>
    /// Status 423 (Locked) selects the device/seat error path, with its own body shape and
    /// exception type.
    /// </summary>
    private const HttpStatusCode LockedStatusCode = (HttpStatusCode)423;

    /// <summary>
    /// Created once, when the class is first used, and shared by every method here.
    /// </summary>
    private static readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger(MessageCatalog.GetString(2043), LoggerCreationOptions.Default);

    /// <summary>
    /// Gives null when there is no content, when reading fails or when deserializing fails. It does
    /// not throw for any of these. A body of the JSON literal null deserializes to null, so the
    /// property access below throws and the inner catch returns null as well.
    /// </summary>
    public static async Task<ErrorResponse> ReadErrorAsync(HttpResponseMessage response)
    {
      if (response.Content == null)
        return null;

      try
      {
        string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        // The inner try is separate from the read so that its warning can include the raw content
        // that failed to parse.
        try
        {
          Logger.LogDebug(MessageCatalog.GetString(22583), content);
          // The explicit JsonPropertyName attributes on ErrorResponse already fix the names, so
          // the camel-case policy only affects properties without them. The options object is
          // built anew on each call.
          ErrorResponse errorResponse = JsonSerializer.Deserialize<ErrorResponse>(content, new JsonSerializerOptions
          {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
          });
          if (!string.IsNullOrWhiteSpace(errorResponse.ErrorType))
            Logger.LogWarning("ErrorType was null - with latest server version and new features set is this an error?", errorResponse.ErrorType);
          if (!string.IsNullOrWhiteSpace(errorResponse.ErrorMessage))
            Logger.LogWarning("ErrorMessage was null - with latest server version and new features set is this an error?", errorResponse.ErrorMessage);
          return errorResponse;
        }
        catch (Exception ex)
        {
          Logger.LogWarning(MessageCatalog.GetString(22939), content, ex.Message);
        }
      }
      catch (Exception ex)
      {
        Logger.LogWarning("Smart cast.", ex.Message);
      }
      return null;
    }

    /// <summary>
    /// Follows the same read, log, parse and null-on-failure path as ReadErrorAsync, but for the
    /// 423 body shape.
    /// </summary>
    public static async Task<DeviceErrorResponse> ReadDeviceErrorAsync(HttpResponseMessage response)
    {
      if (response.Content == null)
        return null;

      try
      {
        string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        try
        {
          Logger.LogDebug(MessageCatalog.GetString(23335), content);
          DeviceErrorResponse errorResponse = JsonSerializer.Deserialize<DeviceErrorResponse>(content, new JsonSerializerOptions
          {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
          });
          if (!string.IsNullOrWhiteSpace(errorResponse.Message))
            Logger.LogWarning(MessageCatalog.GetString(23422), errorResponse.Message);
          if (!string.IsNullOrWhiteSpace(errorResponse.DeviceResponseError))
            Logger.LogWarning(MessageCatalog.GetString(23533), errorResponse.DeviceResponseError);
          // Failed features are joined with the catalog separator into a single log argument.
          if (errorResponse.FailedFeatures != null)
            Logger.LogWarning(MessageCatalog.GetString(23681), string.Join(MessageCatalog.GetString(163), errorResponse.FailedFeatures));
          return errorResponse;
        }
        catch (Exception ex)
        {
          Logger.LogWarning(MessageCatalog.GetString(23819), content, ex.Message);
        }
      }
      catch (Exception ex)
      {
        Logger.LogWarning("Smart cast.", ex.Message);
      }
      return null;
    }

    /// <summary>
    /// Copies the non-blank fields into exception.Data, which travels with the exception to whoever
    /// catches it. Blank fields leave any existing entries untouched.
    /// </summary>
    public static void LogErrorResponse(this Exception exception, ErrorResponse errorResponse)
    {
      if (errorResponse == null)
        return;
      if (!string.IsNullOrWhiteSpace(errorResponse.ErrorType))
        exception.Data[MessageCatalog.GetString(1781)] = errorResponse.ErrorType;
      if (!string.IsNullOrWhiteSpace(errorResponse.ErrorMessage))
        exception.Data[MessageCatalog.GetString(1838)] = errorResponse.ErrorMessage;
    }

    /// <summary>
    /// Message is stored under the same Data key that LogErrorResponse uses for ErrorMessage. An
    /// empty FailedFeatures list still writes an entry, with an empty joined value.
    /// </summary>
    public static void LogDeviceErrorResponse(this Exception exception, DeviceErrorResponse deviceErrorResponse)
    {
      if (deviceErrorResponse == null)
        return;
      if (!string.IsNullOrWhiteSpace(deviceErrorResponse.Message))
        exception.Data[MessageCatalog.GetString(1838)] = deviceErrorResponse.Message;
      if (!string.IsNullOrWhiteSpace(deviceErrorResponse.DeviceResponseError))
        exception.Data[MessageCatalog.GetString(1901)] = deviceErrorResponse.DeviceResponseError;
      if (deviceErrorResponse.FailedFeatures == null)
        return;
      exception.Data[MessageCatalog.GetString(1976)] = string.Join(MessageCatalog.GetString(163), deviceErrorResponse.FailedFeatures);
    }

    /// <summary>
    /// The response is logged through ExceptionHandlingHelper even when it is null. Only 400 and
    /// 423 bodies are then parsed and attached; other statuses get the helper's logging alone.
    /// </summary>
    public static async Task HandleErrorResponseAsync(
      this Exception exception,
      HttpResponseMessage response)
    {
      await ExceptionHandlingHelper.LogResponseAsync(exception, response).ConfigureAwait(false);
      if (response == null)
        return;
      if (response.StatusCode == HttpStatusCode.BadRequest)
      {
        ErrorResponse errorResponse = await ReadErrorAsync(response).ConfigureAwait(false);
        exception.LogErrorResponse(errorResponse);
      }
      if (response.StatusCode == LockedStatusCode)
      {
        DeviceErrorResponse errorResponse = await ReadDeviceErrorAsync(response).ConfigureAwait(false);
        exception.LogDeviceErrorResponse(errorResponse);
      }
    }

    /// <summary>
    /// Runs the action once and does not repeat it. On any exception it attaches the response
    /// details, then uses a bare throw so the original stack trace and exception type are kept.
    /// </summary>
    public static async Task ExecuteWithRetryAsync(
      Func<Task> retryAction,
      HttpResponseMessage response)
    {
      try
      {
        await retryAction().ConfigureAwait(false);
      }
      catch (Exception ex)
      {
        await HandleErrorResponseAsync(exception: ex, response: response).ConfigureAwait(false);
        throw;
      }
    }

    /// <summary>
    /// Returns the same response when the status is success. Otherwise 400 and 423 failures are
    /// converted into domain exceptions, and other failures surface as the HttpRequestException
    /// thrown by EnsureSuccessStatusCode.
    /// </summary>
    public static async Task<HttpResponseMessage> EnsureSuccessAsync(
      this HttpResponseMessage response)
    {
      await ExecuteWithRetryAsync(async () =>
      {
        if (response.StatusCode == HttpStatusCode.BadRequest)
        {
          // The body is read before the status check so that the parsed error is available inside
          // the catch.
          ErrorResponse errorResponse = await ReadErrorAsync(response).ConfigureAwait(false);
          try
          {
            // For a 400 response this always throws. The try exists to obtain that exception so it
            // can become the inner exception.
            response.EnsureSuccessStatusCode();
          }
          catch (Exception ex)
          {
            ex.LogErrorResponse(errorResponse);
            // Stays Undefined when there is no parsed body or when ErrorType does not name a
            // member.
            ErrorType errorType = ErrorType.Undefined;
            if (errorResponse != null)
            {
              try
              {
                // Enum.Parse here is case-sensitive, and a null, blank or unknown name throws,
                // which is swallowed. For example, "TokenExpired" gives TokenExpired, while
                // "tokenexpired" leaves Undefined.
                errorType = (ErrorType)Enum.Parse(typeof(ErrorType), errorResponse.ErrorType);
              }
              catch
              {
              }
            }
            // A token case can only be reached after a non-null errorResponse was parsed, so
            // dereferencing it in this case is covered. UserNotFound and Undefined fall through to
            // the generic handling.
            switch (errorType)
            {
              case ErrorType.TokenWasNull:
              case ErrorType.InvalidTokenSignature:
              case ErrorType.InvalidTokenUser:
              case ErrorType.TokenExpired:
              case ErrorType.TokenWasAlreadyUsed:
                Logger.LogWarning("Unable to retrieve license because there is a problem with the token.", errorResponse.ErrorType);
                throw new RetriveLicenseException(errorResponse.ErrorMessage ?? "Unhandled exception.", InvalidTokenRecoveryType.NoAction, ex);
            }
            // Any other server message becomes a plain Exception that wraps the HTTP error.
            if (errorResponse != null && !string.IsNullOrWhiteSpace(errorResponse.ErrorMessage))
            {
              Logger.LogWarning("Unhandled exception {errorMessage}.", errorResponse.ErrorMessage);
              throw new Exception(errorResponse.ErrorMessage, ex);
            }
            Logger.LogError("Unhandled exception.");
            // With no usable message, the original HttpRequestException propagates unchanged.
            throw;
          }
        }
        else if (response.StatusCode == LockedStatusCode)
        {
          DeviceErrorResponse errorResponse = await ReadDeviceErrorAsync(response).ConfigureAwait(false);
          try
          {
            response.EnsureSuccessStatusCode();
          }
          catch (Exception ex)
          {
            ex.LogDeviceErrorResponse(errorResponse);
            // Without a non-blank Message, the original exception is rethrown at the bottom.
            if (errorResponse != null && !string.IsNullOrWhiteSpace(errorResponse.Message))
            {
              Logger.LogWarning("Unhandled exception {errorMessage}.", errorResponse.Message);
              string updateSeatHelpMethod = null;
              List<SupportCenterTag> tags = null;
              // Becomes ShouldTakeScreenshot. It is set for "Wrong request.", the license-upgrade
              // message and the failed-features prefix.
              bool flag = false;
              // Matches are exact and case-sensitive. Each branch starts from GetScTags and adds
              // WrongHardwareFingerprint, and some branches add one more tag.
              if (string.Equals(errorResponse.Message, "Wrong request."))
              {
                updateSeatHelpMethod = UpdateSeatHelpMethod.GetScrambledId();
                List<SupportCenterTag> scTags = SupportCenterTagHelper.GetScTags();
                scTags.Add(SupportCenterTagFactory.WrongHardwareFingerprint());
                tags = scTags;
                flag = true;
              }
              else if (string.Equals(errorResponse.Message, "Unable to retrieve all features."))
              {
                updateSeatHelpMethod = UpdateSeatHelpMethod.GetFeaturesMissing();
                List<SupportCenterTag> scTags = SupportCenterTagHelper.GetScTags();
                scTags.Add(SupportCenterTagFactory.WrongHardwareFingerprint());
                tags = scTags;
              }
              else if (string.Equals(errorResponse.Message, "User not found."))
              {
                updateSeatHelpMethod = UpdateSeatHelpMethod.GetUserNotFound();
                List<SupportCenterTag> scTags = SupportCenterTagHelper.GetScTags();
                scTags.Add(SupportCenterTagFactory.WrongHardwareFingerprint());
                tags = scTags;
              }
              else if (string.Equals(errorResponse.Message, "License upgrade feature is required."))
              {
                updateSeatHelpMethod = UpdateSeatHelpMethod.GetInstalationOutdated();
                List<SupportCenterTag> scTags = SupportCenterTagHelper.GetScTags();
                scTags.Add(SupportCenterTagFactory.WrongHardwareFingerprint());
                scTags.Add(SupportCenterTagFactory.UpgradeIsNeeded());
                tags = scTags;
                flag = true;
              }
              else if (errorResponse.Message.StartsWith("Tags are missing from request.") && errorResponse.Message.Contains(MessageCatalog.GetString(40127)))
              {
                // Splitting on the prefix with a count of 2 leaves everything after its first
                // occurrence in element 1. For example, "Tags are missing from request.X" gives
                // "X", which is formatted into the help text as the app version.
                string appVersion = errorResponse.Message.Split(new[] { "Tags are missing from request." }, 2, StringSplitOptions.None)[1];
                updateSeatHelpMethod = string.Format(UpdateSeatHelpMethod.GetWrongAppVersion(), appVersion);
                List<SupportCenterTag> scTags = SupportCenterTagHelper.GetScTags();
                scTags.Add(SupportCenterTagFactory.WrongHardwareFingerprint());
                scTags.Add(SupportCenterTagFactory.SoftwareRequiredUpgrade());
                tags = scTags;
              }
              else if (errorResponse.Message.StartsWith(MessageCatalog.GetString(40194)))
              {
                // The help text combines a catalog string with the failed features joined by the
                // catalog separator.
                updateSeatHelpMethod = string.Format(UpdateSeatHelpMethod.GetFailedFeatures(), MessageCatalog.GetString(40279), string.Join(MessageCatalog.GetString(163), errorResponse.FailedFeatures));
                List<SupportCenterTag> scTags = SupportCenterTagHelper.GetScTags();
                scTags.Add(SupportCenterTagFactory.WrongHardwareFingerprint());
                scTags.Add(SupportCenterTagFactory.UpgradeIsNeeded());
                tags = scTags;
                flag = true;
              }
              else
              {
                // An unrecognised message is used directly as the help text.
                updateSeatHelpMethod = errorResponse.Message;
                List<SupportCenterTag> scTags = SupportCenterTagHelper.GetScTags();
                scTags.Add(SupportCenterTagFactory.WrongHardwareFingerprint());
                tags = scTags;
              }
              // The HTTP exception is kept as the inner exception, and the tags and screenshot
              // flag chosen above travel with it.
              SeatNotAvailableException availableException = new SeatNotAvailableException(updateSeatHelpMethod, ex);
              availableException.Tags = tags;
              availableException.ShouldTakeScreenshot = flag;
              throw availableException;
            }
            Logger.LogError("Unhandled exception.");
            throw;
          }
        }
        // Reached for statuses other than 400 and 423. It throws only on non-success, and
        // ExecuteWithRetryAsync then enriches that exception.
        response.EnsureSuccessStatusCode();
      }, response).ConfigureAwait(false);
      return response;
    }

    /// <summary>
    /// Body of a 400 response. Both fields may be null when the JSON omits them.
    /// </summary>
    public class ErrorResponse
    {
      private string errorType;
      private string errorMessage;

      [JsonPropertyName("errorType")]
      public string ErrorType
      {
        get
        {
          return errorType;
        }
        set
        {
          errorType = value;
        }
      }

      [JsonPropertyName("errorMessage")]
      public string ErrorMessage
      {
        get
        {
          return errorMessage;
        }
        set
        {
          errorMessage = value;
        }
      }
    }

    /// <summary>
    /// Body of a 423 response. FailedFeatures is null when the JSON has no failedFeatures entry.
    /// </summary>
    public class DeviceErrorResponse
    {
      private string message;
      private string deviceResponseError;
      private List<string> failedFeatures;

      [JsonPropertyName("message")]
      public string Message
      {
        get
        {
          return message;
        }
        set
        {
          message = value;
        }
      }

      [JsonPropertyName("deviceResponseError")]
      public string DeviceResponseError
      {
        get
        {
          return deviceResponseError;
        }
        set
        {
          deviceResponseError = value;
        }
      }

      [JsonPropertyName("failedFeatures")]
      public List<string> FailedFeatures
      {
        get
        {
          return failedFeatures;
        }
        set
        {
          failedFeatures = value;
        }
      }
    }

    /// <summary>
    /// Members are matched by name against ErrorResponse.ErrorType. Undefined is the fallback when
    /// parsing fails, and only the five token members lead to RetriveLicenseException.
    /// </summary>
    public enum ErrorType
    {
      Undefined,
      TokenWasNull,
      InvalidTokenSignature,
      InvalidTokenUser,
      TokenExpired,
      TokenWasAlreadyUsed,
      UserNotFound,
    }
  }
}
