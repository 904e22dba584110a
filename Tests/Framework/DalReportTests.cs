using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Common;
using Xunit;

namespace Tests.Framework
{
    public class DalReportTests
    {
        [DataContract]
        public class ReportData
        {
            [DataMember] public string Member { get; set; }
        }

        private class Pipe : IWsPipe
        {
            public List<string> Calls = new List<string>();
            public int Documents;

            public object GetService() => this;

            public void Invoke<T>(string instance, string method, object[] parameters, Action callback) where T : class
            {
                Calls.Add(method);
                callback();
            }

            public void Invoke<T, R>(string instance, string method, object[] parameters, Action<R> callback) where T : class
            {
                Calls.Add(method + ":" + DataSerializer<ReportData>.ReadBIN((byte[])parameters[0]).Member);
                Documents++;
                callback((R)(object)new DocumentIdentifierData { Url = "http://localhost/doc" + Documents + ".html" });
            }

            public void DoWithResolvedInterface<T>(Action<T> action) where T : class
            {
                throw new NotSupportedException();
            }
        }

        // regenerating a report that exists deletes it first and then creates it from the data
        // as it is then; the report's address follows the document (none once deleted)
        [Fact]
        public void RegenerateReplacesTheReportAndTheAddressFollowsIt()
        {
            var pipe = new Pipe();
            var vm = new DalReportVM<ReportData>(pipe);
            var changed = new List<string>();
            vm.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            vm.Data.Member = "B1";
            vm.Regenerate();
            Assert.Equal(new Uri("http://localhost/doc1.html"), vm.Url);

            vm.Data.Member = "B2";
            DocumentIdentifierData doc = null;
            vm.Regenerate(d => doc = d);
            Assert.Equal(new[] { "CreateReport:B1", "DeleteReport", "CreateReport:B2" }, pipe.Calls);
            Assert.Equal(new Uri("http://localhost/doc2.html"), vm.Url);
            Assert.Equal("http://localhost/doc2.html", doc.Url);

            vm.DeleteReport(null);
            Assert.Null(vm.Url);
            Assert.Equal(new[] { "Url", "Url", "Url", "Url" }, changed);
        }
    }
}
