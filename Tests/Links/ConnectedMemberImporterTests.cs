using System;
using System.Collections.Generic;
using PrideZa.BimApi;
using PrideZa.TeklaStructuresPlugin.BimApi;
using PrideZa.TeklaStructuresPlugin.Importers;
using Xunit;

namespace Tests.Links
{
    public class ConnectedMemberImporterTests
    {
        // hands out a member for the key it is given; nothing else is asked for
        private sealed class Context : IImportContext
        {
            public UnitsSystem BaseUnit => default;

            public IIdeaObject GetIdeaObject(Type type, object no) =>
                type == typeof(IIdeaMember1D) ? new Member1D(this, (string)no, new List<IIdeaElement1D>(), null) : null;
        }

        private static PersistenceToken Token(string type, object value) => new PersistenceToken { Type = type, No = value };

        // each token sets one property by its type name: enums parsed from their names, the member
        // asked of the context by its key, the two reference flags by their own names; anything
        // that is no token list is not imported
        [Fact]
        public void StoredTokensRebuildTheConnectedMember()
        {
            var importer = new ConnectedMemberImporter(new Context());
            var tokens = new List<IIdeaPersistenceToken>
            {
                Token(typeof(IdeaGeometricalType).FullName, "Continuous"),
                Token(typeof(IIdeaMember1D).FullName, "M7"),
                Token(typeof(IdeaConnectedMemberType).FullName, "Beam"),
                Token(typeof(IdeaForcesIn).FullName, "Bolts"),
                Token("p_BeamRefStart", true),
                Token("p_BeamRefEnd", false),
            };

            var member = Assert.IsType<ConnectedMemberTS>(importer.GetIdeaObject(tokens));
            Assert.Equal(IdeaGeometricalType.Continuous, member.GeometricalType);
            Assert.Equal("M7", Assert.IsType<Member1D>(member.Member1D).Name);
            Assert.Equal(IdeaConnectedMemberType.Beam, member.Type);
            Assert.Equal(IdeaForcesIn.Bolts, member.IdeaForcesOut);
            Assert.True(member.BeamRefStart);
            Assert.False(member.BeamRefEnd);

            Assert.Null(importer.GetIdeaObject("not tokens"));
        }
    }
}
