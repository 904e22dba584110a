using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.BimApi;
using PrideZa.TeklaStructuresPlugin.BimApi;
using PrideZa.TeklaStructuresPlugin.Importers;
using Xunit;

namespace Tests.Links
{
    public class ConnectionPointImporterTests
    {
        // hands out one node and one plate per key; knows no welds
        private sealed class Context : IImportContext
        {
            private readonly Dictionary<string, IIdeaObject> made = new Dictionary<string, IIdeaObject>();

            public UnitsSystem BaseUnit => default;

            public IIdeaObject GetIdeaObject(Type type, object no)
            {
                string key = type.Name + "/" + no;
                if (!made.TryGetValue(key, out IIdeaObject obj))
                {
                    if (type == typeof(IIdeaNode)) obj = new Node((string)no, null);
                    else if (type == typeof(IIdeaPlate)) obj = new Plate(this, (string)no);
                    else return null;
                    made[key] = obj;
                }

                return obj;
            }
        }

        private static PersistenceToken Token(string type, string no) => new PersistenceToken { Type = type, No = no };

        // stored tokens are routed by their type: the node token sets the node, plate tokens fill
        // the plates once each (p1 twice -> one); a weld the context can't make, a type name not
        // in the model and a token without a value are skipped
        [Fact]
        public void TokensAreRoutedByTypeAndRepeatsAndUnknownsAreDropped()
        {
            var context = new Context();
            var importer = new ConnectionPointImporter(context);
            var tokens = new List<IIdeaPersistenceToken>
            {
                Token(typeof(IIdeaNode).FullName, "n1"),
                Token(typeof(IIdeaPlate).FullName, "p1"),
                Token(typeof(IIdeaPlate).FullName, "p2"),
                Token(typeof(IIdeaPlate).FullName, "p1"),
                Token(typeof(IIdeaWeld).FullName, "w1"),
                Token("PrideZa.BimApi.NoSuchType", "x"),
                Token(typeof(IIdeaPlate).FullName, null),
            };

            var point = Assert.IsType<ConnectionPoint>(importer.GetIdeaObject(tokens));

            Assert.Same(context.GetIdeaObject(typeof(IIdeaNode), "n1"), point.Node);
            Assert.Equal(new[] { context.GetIdeaObject(typeof(IIdeaPlate), "p1"), context.GetIdeaObject(typeof(IIdeaPlate), "p2") },
                point.Plates.Cast<IIdeaObject>().ToArray());
            Assert.Empty(point.Welds);
            Assert.Empty(point.Cuts);

            // anything but a token list is not imported
            Assert.Null(importer.GetIdeaObject("n1"));
        }
    }
}
