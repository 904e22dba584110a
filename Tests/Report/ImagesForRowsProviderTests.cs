using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.Connections.Report.Providers;
using PrideZa.Public;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.Report
{
    public class ImagesForRowsProviderTests
    {
        // a fake of any interface: members give their value by name, else the default; calls are recorded
        private sealed class Fake : RealProxy, IRemotingTypeInfo
        {
            private readonly Dictionary<string, object> v;
            private readonly List<(string, object[])> calls;
            private Fake(Type t, Dictionary<string, object> v, List<(string, object[])> calls) : base(t) { this.v = v; this.calls = calls; }
            public string TypeName { get; set; }
            public bool CanCastTo(Type t, object o) => t.IsInterface;

            public static T Of<T>(List<(string, object[])> calls, params (string, object)[] p) => (T)new Fake(typeof(T), p.ToDictionary(x => x.Item1, x => x.Item2), calls).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var m = (IMethodCallMessage)msg;
                var mi = (System.Reflection.MethodInfo)m.MethodBase;
                string n = mi.Name.StartsWith("get_") ? mi.Name.Substring(4) : mi.Name;
                calls.Add((n, m.Args));
                if (!v.TryGetValue(n, out object r) && mi.ReturnType.IsValueType && mi.ReturnType != typeof(void)) r = Activator.CreateInstance(mi.ReturnType);
                return new ReturnMessage(r, null, 0, m.LogicalCallContext, m);
            }
        }

        // each plate's rows get one image entry placed at the plate's first row and spanning its rows;
        // a plate the model lacks gets an empty path and nothing is drawn or stored for it (drawing a
        // plate needs the WPF colour types of the scene, which do not load under Mono)
        [Fact]
        public void EachPlateGetsOneImageEntrySpanningItsRows()
        {
            var calls = new List<(string, object[])>();
            var model = Fake.Of<IConnectionModel>(calls,
                ("AllPlates", (IDictionary<int, IPlate>)new Dictionary<int, IPlate>()),
                ("ConnectorGrids", (IDictionary<int, IFastenerGrid>)new Dictionary<int, IFastenerGrid>()));
            var renderer = Fake.Of<IScene2DRenderer>(calls);
            var storage = Fake.Of<IBlobStorage>(calls);
            IEnumerable<BaseCheckResData> Rows(int n) => Enumerable.Range(0, n).Select(i => new BaseCheckResData()).ToList();

            var images = new ImagesForRowsProvider(storage, Guid.NewGuid(), renderer, CultureInfo.InvariantCulture).GetImages("Plates",
                new Dictionary<int, IEnumerable<BaseCheckResData>> { [3] = Rows(6), [9] = Rows(1), [4] = Rows(2) }, model);

            Assert.Equal("Plates", images.Header);
            Assert.Equal(new[] { (1, 6), (7, 1), (8, 2) }, images.Images.Select(i => (i.RowIndex, i.RowCount)));
            Assert.All(images.Images, i => Assert.Equal(string.Empty, i.ImagePath));
            Assert.DoesNotContain(calls, c => c.Item1 == "RenderScene2D" || c.Item1 == "Write");
        }
    }
}
