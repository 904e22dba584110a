using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using PrideZa.License.Exceptions;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using PrideZa.Translation;
using Xunit;

namespace Tests.License
{
    // how the account API's refusals reach the user (AccountApiWebServiceClient checks each answer so)
    public class AccountApiResponseTests
    {
        private static HttpResponseMessage Answer(int status, string body) => new HttpResponseMessage((HttpStatusCode)status)
        {
            Content = body == null ? null : new StringContent(body),
            RequestMessage = new HttpRequestMessage()
        };

        private static Task Check(HttpResponseMessage answer) => answer.EnsureSuccessStatusCodeEnrichedWithAccountApiResponsesDetails();

        // a 400 naming an invalid token becomes InvalidTokenException with the server's message and no
        // recovery; the HTTP error inside keeps the error type; a success passes the answer back
        [Fact]
        public async Task ExpiredTokenIsRefusedAsInvalidToken()
        {
            var refused = await Assert.ThrowsAsync<InvalidTokenException>(() => Check(Answer(400, "{\"errorType\":\"TokenExpired\",\"errorMessage\":\"Token expired\"}")));
            Assert.Equal("Token expired", refused.Message);
            Assert.Equal(InvalidTokenRecoveryType.NoAction, refused.RecoveryType);
            Assert.Equal("TokenExpired", Assert.IsType<HttpRequestException>(refused.InnerException).Data["HttpResponseContentErrorType"]);

            var ok = Answer(200, "{}");
            Assert.Same(ok, await ok.EnsureSuccessStatusCodeEnrichedWithAccountApiResponsesDetails());
        }

        // UserNotFound is no token error: its message is shown (a plain Exception over the HTTP one);
        // a body without a message, or "null", leaves the HTTP error itself
        [Theory]
        [InlineData("{\"errorType\":\"UserNotFound\",\"errorMessage\":\"No such user\"}", "No such user")]
        [InlineData("{\"errorType\":\"TokenGone\"}", null)]
        [InlineData("null", null)]
        public async Task OtherBadRequestsShowTheServerMessageOrTheHttpError(string body, string message)
        {
            var thrown = await Assert.ThrowsAnyAsync<Exception>(() => Check(Answer(400, body)));
            if (message == null)
            {
                Assert.IsType<HttpRequestException>(thrown);
            }
            else
            {
                Assert.Equal(typeof(Exception), thrown.GetType());
                Assert.Equal(message, thrown.Message);
                Assert.IsType<HttpRequestException>(thrown.InnerException);
            }
        }

        // 423: known server texts become the licence texts; "Version V24 ..." gives Substring(9, 2) = "24";
        // failed products are appended joined by ", "; an unknown text is shown as it is
        [Theory]
        [InlineData("Version V24 is not available for this license", null, "VersionIsNotAllowedInLicense", "24", false, "LicenseAppVersion")]
        [InlineData("Number of allowed activations exceeded", null, "NumberAllowedActivationsExceeded", null, true, "LicenseSeatNotAvailable")]
        [InlineData("Failed to reserve. Products not available: x", "[\"CEx\",\"SEn\"]", "FailedToReserveError", " CEx, SEn", true, "LicenseSeatNotAvailable")]
        [InlineData("Subscription Expired", null, "NSLLicenseExpired", null, false, null)]
        [InlineData("Server busy", null, null, "Server busy", false, null)]
        public async Task LockedSeatIsRefusedWithTheLicenceText(string serverText, string failed, string text, string arg, bool licenseButton, string secondTag)
        {
            string body = "{\"message\":\"" + serverText + "\"" + (failed == null ? "" : ",\"failedFeatures\":" + failed) + "}";

            var refused = await Assert.ThrowsAsync<SeatNotAvailableException>(() => Check(Answer(423, body)));

            string expected = text == null ? arg : text == "VersionIsNotAllowedInLicense" ? string.Format(Resources.ResourceManager.GetString(text), arg) : Resources.ResourceManager.GetString(text) + arg;
            Assert.Equal(expected, refused.Message);
            Assert.Equal(licenseButton, refused.ShowLicenseButton);
            Assert.Equal(secondTag == null ? new[] { "Licensing" } : new[] { "Licensing", secondTag }, refused.SupportCentrumTags.Select(tag => tag.ToString()));
            Assert.Equal(serverText, refused.InnerException.Data["HttpResponseContentErrorMessage"]);
        }

        // a 423 without a message stays the HTTP error, with the device error kept in its data
        [Fact]
        public async Task LockedSeatWithoutMessageKeepsTheHttpError()
        {
            var thrown = await Assert.ThrowsAsync<HttpRequestException>(() => Check(Answer(423, "{\"deviceResponseError\":\"HW mismatch\"}")));
            Assert.Equal("HW mismatch", thrown.Data["HttpResponseContentDeviceErrorMessage"]);
        }
    }
}
