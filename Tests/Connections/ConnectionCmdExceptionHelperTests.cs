using SyneLin.Connections;
using Xunit;

namespace Tests.Connections
{
    public class ConnectionCmdExceptionHelperTests
    {
        // an internal error names the method that raised it (the caller of the helper), after the general text
        [Fact]
        public void InternalErrorNamesTheCallingMethod()
        {
            var ex = ConnectionCmdExceptionHelper.NotImplementedException();

            Assert.EndsWith("\r\nTests.Connections.ConnectionCmdExceptionHelperTests.InternalErrorNamesTheCallingMethod", ex.Message);
        }
    }
}
