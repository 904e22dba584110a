using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SolutionRepository;
using Xunit;

namespace Tests.Misc
{
    // the calls of the online viewer, answered by a local handler (no network)
    public class ConnectionToViewerServiceTests
    {
        private class Handler : HttpMessageHandler
        {
            private readonly HttpStatusCode status;
            private readonly string body;
            public HttpRequestMessage Request;
            public string Content;

            public Handler(HttpStatusCode status, string body)
            {
                this.status = status;
                this.body = body;
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Request = request;
                Content = request.Content == null ? null : await request.Content.ReadAsStringAsync();
                return new HttpResponseMessage(status) { Content = new StringContent(body) };
            }
        }

        private static ConnectionToViewerService Service(Handler handler) =>
            new ConnectionToViewerService(new HttpClient(handler) { BaseAddress = new System.Uri("http://viewer.test/") });

        // the project bytes are posted with the user's e-mail header and a lower-case flag, and
        // the answer gives the viewer link
        [Fact]
        public async Task OpenProjectPostsTheProjectAndReturnsTheViewerLink()
        {
            var handler = new Handler(HttpStatusCode.OK, "{\"ProjectUri\":\"http://viewer.test/p/1\",\"ProjectId\":\"1\"}");

            ConnectionToViewerDto dto = await Service(handler).OpenProjectAsync(new byte[] { 65, 66 }, "a@b.c", true, CancellationToken.None);

            Assert.Equal(HttpMethod.Post, handler.Request.Method);
            Assert.Equal("http://viewer.test/api/v3/viewer/connection-to-viewer?excludeFromAnalytics=true", handler.Request.RequestUri.ToString());
            Assert.Equal(new[] { "a@b.c" }, handler.Request.Headers.GetValues("x-viewer-user-email"));
            Assert.Equal("AB", handler.Content);
            Assert.Equal(("http://viewer.test/p/1", "1"), (dto.ProjectUri, dto.ProjectId));

            await Assert.ThrowsAsync<HttpRequestException>(() =>
                Service(new Handler(HttpStatusCode.InternalServerError, "")).OpenProjectAsync(new byte[0], "a@b.c", false, CancellationToken.None));
        }

        // an invitation sends the project, e-mails and locale as JSON; a refusal carries the
        // server's message and limit
        [Fact]
        public async Task InviteUsersSendsTheInvitationAndReportsARefusal()
        {
            var ok = new Handler(HttpStatusCode.OK, "");
            await Service(ok).InviteUsersAsync("p1", new List<string> { "x@y.z" }, "cs", "a@b.c", CancellationToken.None);
            Assert.Equal("http://viewer.test/api/v2/link/invite-users", ok.Request.RequestUri.ToString());
            Assert.Equal("{\"projectId\":\"p1\",\"invitedUserEmails\":[\"x@y.z\"],\"locale\":\"cs\"}", ok.Content);

            var refused = new Handler((HttpStatusCode)429, "{\"message\":\"too many\",\"limit\":5}");
            var ex = await Assert.ThrowsAsync<ApiTooManyRequestsException>(() =>
                Service(refused).InviteUsersAsync("p1", new List<string>(), "en", "a@b.c", CancellationToken.None));
            Assert.Equal(("too many", 5), (ex.Response.Message, ex.Response.Limit));
        }
    }
}
