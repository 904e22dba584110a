using PrideZa.AppErrorHandler;
using PrideZa.AppErrorHandler.Services;
using PrideZa.Diagnostics;
using Xunit;

namespace Tests.ErrorHandler
{
    public class SeveritySelectorTests
    {
        // a message shows the error design for errors and critical ones, the warning design for
        // warnings and for information too; levels without their own case (trace, debug) fall back
        // to the error design
        [Fact]
        public void EachSeverityGetsItsMessageDesign()
        {
            var selector = new SeveritySelector();

            Assert.Equal(MessageDesigns.Error, selector.GetMessageDesign(LogLevel.Error));
            Assert.Equal(MessageDesigns.Error, selector.GetMessageDesign(LogLevel.Critical));
            Assert.Equal(MessageDesigns.Warning, selector.GetMessageDesign(LogLevel.Warning));
            Assert.Equal(MessageDesigns.Warning, selector.GetMessageDesign(LogLevel.Information));
            Assert.Equal(MessageDesigns.Error, selector.GetMessageDesign(LogLevel.Debug));
            Assert.Equal(MessageDesigns.Error, selector.GetMessageDesign(LogLevel.Trace));
        }
    }
}
