using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrideZa.AppAutomation;
using PrideZa.Communication;
using PrideZa.Plugin.Grpc;
using Prism.Ioc;
using Xunit;

namespace Tests.Misc
{
    // start of the automation channels from the start-up settings; the gRPC channel and the
    // hosting are outside the build, so recorders answer for them
    public class GrpcClientInitializerTests
    {
        private class Config : IApplicationConfig
        {
            public string GrpcControlPort { get; set; }
            public string AutomationClientId { get; set; }
            public string ProjectDirectory { get; set; }
        }

        private class Recorder : IContainerProvider, IGrpcCommunicator, IGrpcCommunicationCommonInterface, IEventAggregatorWrapper
        {
            public readonly List<string> Calls = new List<string>();
            public object Resolve(Type type) => this;
            public object Resolve(Type type, string name) => this;
            public Task StartAsync(string clientId, int port) { Calls.Add($"start {clientId} {port}"); return Task.CompletedTask; }
            public Task RunAsync(string clientId) { Calls.Add($"run {clientId}"); return Task.CompletedTask; }
            public void GetAndPublish() => Calls.Add("error");
        }

        private static List<string> Start(string port, string clientId)
        {
            var recorder = new Recorder();
            new GrpcClientInitializer(new Config { GrpcControlPort = port, AutomationClientId = clientId }, recorder, recorder).StartAutomationService();
            return recorder.Calls;
        }

        // a port starts the gRPC channel on it, a client id starts the hosting, each on its own;
        // without either nothing starts, and a port that is not a number is refused
        [Fact]
        public void ChannelsStartFromPortAndClientId()
        {
            Assert.Equal(new[] { "start c1 5001", "run c1" }, Start("5001", "c1"));
            Assert.Equal(new[] { "start  5002" }, Start("5002", ""));
            Assert.Equal(new[] { "run c2" }, Start(null, "c2"));
            Assert.Empty(Start("", null));
            Assert.Throws<FormatException>(() => Start("port", "c3"));
        }
    }
}
