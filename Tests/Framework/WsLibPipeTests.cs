using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using Xunit;

namespace Tests.Framework
{
    public class WsLibPipeTests
    {
        [DataContract]
        public class Setup
        {
            [DataMember] public string Title { get; set; }
        }

        // records each call that goes over the pipe and answers with a canned result
        private class Pipe : IWsPipe
        {
            public object Service = new object();
            public List<string> Calls = new List<string>();
            public object[] LastParameters;
            public object Answer;

            public object GetService() => Service;

            public void Invoke<T>(string instance, string method, object[] parameters, Action callback) where T : class
            {
                Calls.Add(instance + "." + method);
                LastParameters = parameters;
                callback();
            }

            public void Invoke<T, R>(string instance, string method, object[] parameters, Action<R> callback) where T : class
            {
                Calls.Add(instance + "." + method);
                LastParameters = parameters;
                callback((R)Answer);
            }

            public void DoWithResolvedInterface<T>(Action<T> action) where T : class
            {
                throw new NotSupportedException();
            }
        }

        // validation goes to the working instance with the id and the flag wrapped and the data as
        // is, and its result comes back; an info report's setup goes over as binary and the
        // report's address comes back as a Uri (none when the service gives none)
        [Fact]
        public void RequestsGoToTheInstanceAndAnswersComeBack()
        {
            var pipe = new Pipe();
            var dal = new DalWsLibMulti<IWsLib>(pipe, "lib7");
            var id = Guid.NewGuid();
            var data = new LibItemData();
            var valid = new ValidateResult();
            pipe.Answer = valid;

            ValidateResult got = null;
            dal.Validate(id, true, data, r => got = r);
            Assert.Equal(new[] { "lib7.Validate" }, pipe.Calls);
            Assert.Same(valid, got);
            Assert.Equal(id, ((GuidParam)pipe.LastParameters[0]).Value);
            Assert.True(((BoolParam)pipe.LastParameters[1]).Value);
            Assert.Same(data, pipe.LastParameters[2]);

            pipe.Answer = new DocumentIdentifierData { Url = "http://localhost/report/1.html" };
            Uri uri = null;
            dal.CreateInfoReport(id, new Setup { Title = "Bolts" }, u => uri = u);
            Assert.Equal("lib7.CreateInfoReport", pipe.Calls[1]);
            Assert.Equal("Bolts", DataSerializer<Setup>.ReadBIN((byte[])pipe.LastParameters[1]).Title);
            Assert.Equal(new Uri("http://localhost/report/1.html"), uri);

            pipe.Answer = new DocumentIdentifierData();
            dal.CreateInfoReport(id, new Setup(), u => uri = u);
            Assert.Null(uri);
        }

        // with no service behind the pipe an item is not opened and nobody is called back;
        // closing reports true once the service has closed it
        [Fact]
        public void NoServiceDropsTheRequestAndCloseReportsDone()
        {
            var pipe = new Pipe();
            var dal = new DalWsLibMulti<IWsLib>(pipe);
            bool? closed = null;
            dal.CloseLibItem(Guid.NewGuid(), b => closed = b);
            Assert.True(closed);
            Assert.IsType<GuidParam>(pipe.LastParameters[0]);

            pipe.Service = null;
            bool called = false;
            dal.OpenLibItem(new byte[] { 1 }, d => called = true);
            Assert.False(called);
            Assert.Single(pipe.Calls);
        }
    }
}
