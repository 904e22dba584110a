/*
 * Adds cancellable get-as-stream and get-as-string helpers to HttpClient. The string overloads
 * parse the text into a Uri and forward to the Uri overloads. Those send a GET with the token,
 * throw on a non-success status, and then read the body. The token covers only the GET itself; the
 * body read that follows is not passed the token.
 */
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System;

namespace PrideZa.AppErrorHandler.Extensions;

/// <summary>
/// HTTP Extensions
/// </summary>
internal static class HttpClientExtensions
{
    /// <inheritdoc cref="HttpClient.GetStreamAsync(Uri)" />
    public static async Task<Stream> GetStreamAsync(this HttpClient httpClient, string requestUri, CancellationToken ct)
    {
        // new Uri(string) throws on a null or relative string, so only absolute addresses get
        // through. By C# rules, if HttpClient has its own (Uri, CancellationToken) overload, that
        // instance method is called instead of the extension below.
        return await httpClient.GetStreamAsync(new Uri(requestUri), ct);
    }

    /// <inheritdoc cref="HttpClient.GetStreamAsync(Uri)" />
    public static async Task<Stream> GetStreamAsync(this HttpClient httpClient, Uri? requestUri, CancellationToken ct)
    {
#pragma warning disable CA1849 // Could not use await with CancellationToken in older .NET Framework
        // GetAsync without a completion option buffers the whole response body before it returns,
        // so the stream read afterwards comes from memory, not the network.
        HttpResponseMessage response = await httpClient.GetAsync(requestUri, ct);
#pragma warning restore CA1849
        // A status outside 2xx throws HttpRequestException here, before any body is read.
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStreamAsync();
    }

    /// <inheritdoc cref="HttpClient.GetStringAsync(Uri)" />
    public static async Task<string> GetStringAsync(this HttpClient httpClient, string requestUri, CancellationToken ct)
    {
        return await httpClient.GetStringAsync(new Uri(requestUri), ct);
    }

    /// <inheritdoc cref="HttpClient.GetStringAsync(Uri)" />
    public static async Task<string> GetStringAsync(this HttpClient httpClient, Uri? requestUri, CancellationToken ct)
    {
#pragma warning disable CA1849 // Could not use await with CancellationToken in older .NET Framework
        HttpResponseMessage response = await httpClient.GetAsync(requestUri, ct);
#pragma warning restore CA1849
        response.EnsureSuccessStatusCode();
        // No token is passed to this read, so cancellation cannot interrupt it once the response
        // has arrived.
        return await response.Content.ReadAsStringAsync();
    }
}
