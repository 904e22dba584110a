using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.BimApi;
using PrideZa.TeklaStructuresPlugin.BimApi;
using PrideZa.TeklaStructuresPlugin.Importers;
using Xunit;

namespace Tests.Links
{
    public class ConnectionPointTokenTests
    {
        // routes as the plug-in's dispatcher does: connected members to ConnectedMemberImporter,
        // members made once per key
        private sealed class Context : IImportContext
        {
            private readonly Dictionary<object, IIdeaObject> members = new Dictionary<object, IIdeaObject>();

            public UnitsSystem BaseUnit => default;

            public IIdeaObject GetIdeaObject(Type type, object no)
            {
                if (type == typeof(IIdeaConnectedMember)) return new ConnectedMemberImporter(this).GetIdeaObject(no);
                if (type != typeof(IIdeaMember1D)) return null;
                if (!members.TryGetValue(no, out IIdeaObject m))
                {
                    members[no] = m = new Member1D(this, (string)no, new List<IIdeaElement1D>(), null);
                }

                return m;
            }
        }

        // a connection point's stored tokens bring its connected member back through the importers
        [Fact]
        public void ConnectedMemberSurvivesTheConnectionPointTokens()
        {
            var context = new Context();
            var member = (IIdeaMember1D)context.GetIdeaObject(typeof(IIdeaMember1D), "M7");
            var point = new ConnectionPoint();
            ((IList<IIdeaConnectedMember>)point.ConnectedMembers).Add(
                new ConnectedMemberTS(member) { Type = IdeaConnectedMemberType.Beam, BeamRefStart = true });

            var imported = Assert.IsType<ConnectionPoint>(new ConnectionPointImporter(context).GetIdeaObject(point.No));

            var cm = Assert.IsType<ConnectedMemberTS>(Assert.Single(imported.ConnectedMembers));
            Assert.Same(member, cm.Member1D);
            Assert.Equal(IdeaConnectedMemberType.Beam, cm.Type);
            Assert.True(cm.BeamRefStart);
        }
    }
}
