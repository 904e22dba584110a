/*
 * Sends projects and invitations to a viewer web API over an injected HttpClient, which needs a
 * base address for the relative request paths to resolve. OpenProjectAsync posts the raw project
 * bytes and deserializes the JSON reply into a ConnectionToViewerDto. InviteUsersAsync posts a
 * JSON InvitationRequest and turns an unsuccessful reply into an ApiTooManyRequestsException
 * carrying the parsed body. Both calls pass the caller's user id in a request header.
 */
using Newtonsoft.Json;
using System.Net.Http;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository;

public class ConnectionToViewerService : IConnectionToViewerService
{
	private readonly HttpClient httpClient;

	public ConnectionToViewerService(HttpClient httpClient)
	{
		this.httpClient = httpClient;
	}

	public async Task<ConnectionToViewerDto> OpenProjectAsync(byte[] project, string userId, bool excludeFromAnalytics, CancellationToken token)
	{
		// bool.ToString yields "True" or "False", so lower-casing makes the query value "true" or
		// "false".
		using (var request = new HttpRequestMessage(HttpMethod.Post, $"api/v3/viewer/connection-to-viewer?excludeFromAnalytics={excludeFromAnalytics.ToString().ToLower()}"))
		{
			request.Content = new ByteArrayContent(project);
			request.Headers.Add("x-viewer-user-email", userId);

			var response = await this.httpClient.SendAsync(request, token);
			// A non-success status throws HttpRequestException here, before the body is read, so
			// no DTO is built from an error reply.
			response.EnsureSuccessStatusCode();
			return JsonConvert.DeserializeObject<ConnectionToViewerDto>(await response.Content.ReadAsStringAsync());
		}
	}

	public async Task InviteUsersAsync(string projectId, List<string> userEmails, string locale, string userId, CancellationToken token)
	{
		var requestContent = new StringContent(JsonConvert.SerializeObject(new InvitationRequest { ProjectId = projectId, InvitedUserEmails = userEmails, Locale = locale }), System.Text.Encoding.UTF8, "application/json");
		using (var request = new HttpRequestMessage(HttpMethod.Post, "api/v2/link/invite-users"))
		{
			request.Headers.Add("x-viewer-user-email", userId);
			request.Content = requestContent;

			var response = await this.httpClient.SendAsync(request, token);
			// The body is read before the status check because the error path needs it to build
			// the exception.
			var responseMessage = await response.Content.ReadAsStringAsync();
			// Any non-success status takes this branch, whatever its code; Message and Limit are
			// filled only if the body is JSON with those fields.
			if (!response.IsSuccessStatusCode)
			{
				throw new ApiTooManyRequestsException(JsonConvert.DeserializeObject<ApiTooManyRequestsResponse>(responseMessage));
			}
		}
	}
}

public class ConnectionToViewerDto
{
	public string ProjectUri { get; set; }
	public string ProjectId { get; set; }
}

public class InvitationRequest
{
	/// <summary>
	/// The JsonProperty names fix the camelCase field names on the wire, whatever the serializer's
	/// default naming.
	/// </summary>
	[JsonProperty("projectId")]
	public string ProjectId { get; set; }

	[JsonProperty("invitedUserEmails")]
	public List<string> InvitedUserEmails { get; set; }

	[JsonProperty("locale")]
	public string Locale { get; set; }
}

public class ApiTooManyRequestsResponse
{
	[JsonProperty("message")]
	public string Message { get; set; }

	[JsonProperty("limit")]
	public int Limit { get; set; }
}

/// <summary>
/// Exposes the parsed error body so callers can read the server's message and its limit value.
/// </summary>
public class ApiTooManyRequestsException : Exception
{
	public ApiTooManyRequestsResponse Response { get; }

	public ApiTooManyRequestsException(ApiTooManyRequestsResponse response)
	{
		Response = response;
	}
}
